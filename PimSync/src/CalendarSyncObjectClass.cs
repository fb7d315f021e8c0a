/*
 * Pairs a login and name with a destination folder name and id, and ToString shows them as "Name
 * (Login)  <-> Folder".
 */
namespace PimSync
{
	public class CalendarSyncObjectClass
	{
		public string Login;
		public string Name;
		public string DestinationFolder;
		public string DestinationFolderId;
		
		public CalendarSyncObjectClass()
		{
		}
		
		public override string ToString()
		{
			return this.Name + " (" + this.Login + ")  <-> " + this.DestinationFolder;
		}
	}
}
