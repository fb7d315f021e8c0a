/*
 * Builds a small fixed window whose title comes from the localized resources and whose read-only
 * multiline text box is public.
 */
using System.Data;
using System.Windows.Forms;
using System.Resources;
using Webweaver;
namespace PimSync
{
	public partial class GenerateDatabaseProcessForm : Form
	{
		public GenerateDatabaseProcessForm()
		{
			InitializeComponent();
			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(PimSync.GenerateDatabaseProcessForm));
			this.Text = resources.GetString("PimSync.GenerateDatabaseProccessFormTitle.Text");
		}
	}
}
