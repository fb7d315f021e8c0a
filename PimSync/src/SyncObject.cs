/*
 * Plain holder for one pairing of a server login with a PIM destination. The constructor defaults
 * PIMName to "Outlook", and ToString builds a display line for the Outlook and Thunderbird names
 * only.
 */
using System;

namespace PimSync
{
	public class SyncObject
	{
        public string CurrentUserLogin;
		public string Login;
		public string Name;
		public string DestinationFolder;
		public string DestinationFolderId;
		public string ObjectType;
		public string ObjectRight;
		public string PIMName;
		public bool Selected;
		
		public SyncObject()
		{
			this.PIMName = "Outlook";
		}
		
		
		public override string ToString()
		{
			if(this.PIMName.Equals("Outlook")){
				return this.Name + " (" + this.Login + ")  <-> " + this.DestinationFolder + " (Microsoft Outlook)";
			}else if(this.PIMName.Equals("Thunderbird")){
				return this.Name + " (" + this.Login + ")  <-> " + this.DestinationFolder + " (Mozilla Thunderbird)";
			}
			// Any other PIMName gives an empty display string.
			return "";
			
		}
	}
}
