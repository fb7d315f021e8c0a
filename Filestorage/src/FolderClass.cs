/*
 * Holds one folder's name, login, descriptive entry and lists of file and subfolder entries, and
 * can duplicate itself.
 */
using System.Windows.Forms;
using System.Collections;

namespace Filestorage
{	public class FolderClass
	{	public FolderEntryClass FolderInformation;
		public string FolderName = "";
		public ArrayList FileEntries = new ArrayList();
		public ArrayList FolderEntries = new ArrayList();
		public string Login = "";
		public FolderClass()
		{
		}
		/// <summary>
		/// The copy shares the same two ArrayList instances with this object, so adding an entry
		/// through either object shows up in both.
		/// </summary>
		public FolderClass Copy() {
			FolderClass o = new FolderClass();
			o.FolderInformation = this.FolderInformation;
			o.FolderName = this.FolderName;
			o.FileEntries = this.FileEntries;
			o.FolderEntries = this.FolderEntries;
			o.Login = this.Login;
			return o;
		}
	}
}
