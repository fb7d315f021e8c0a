/*
 * Dialog asking whether the portable edition keeps the login profile on the stick or asks for it
 * at every start. Confirming with the temporary option checked writes a temp_login marker file
 * into the application directory and sets the shared IsTempLoginVersion flag. The other option and
 * Cancel change nothing here.
 */
#region Using directives

using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using static PriveTix.ConfigurationClass;
using MideTec;
#endregion

namespace Webweaver
{
    public partial class SelectTempLoginVersionInPortableVersion : Form
    {
        public SelectTempLoginVersionInPortableVersion()
        {
            InitializeComponent();
            this.MainLabel.Text = WebweaverResources.GetString("Main.SelectTempLoginInPortableVersionForm.MainLabel.Text");
            this.NormalEditionRadioButton.Text = WebweaverResources.GetString("Main.SelectTempLoginInPortableVersionForm.NormalEditionRadioButton.Text");
            this.TempEditionRadioButton.Text = WebweaverResources.GetString("Main.SelectTempLoginInPortableVersionForm.TempEditionRadioButton.Text");
            this.OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.Text = WebweaverResources.GetString("Main.SelectTempLoginInPortableVersionFormTitle.Text");
        }

        void OKButtonClick(object sender, EventArgs e)
        {
            if (this.TempEditionRadioButton.Checked == true)
            {
                // File.Create makes an empty file and truncates one that already exists. Closing
                // the stream at once releases the handle, so the file only serves as a marker.
                FileStream fsTemp = File.Create(WebweaverConfigurationClass.applicationPath + WebweaverResources.directorySeparator+"temp_login");
                fsTemp.Close ();
                PriveTix.ConfigurationClass.WebweaverConfiguration.IsTempLoginVersion = true;
            }
        }
    }
}
