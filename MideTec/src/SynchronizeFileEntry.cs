/*
 * Links a local file path to a file id and login, with a save time stored as a long; the strings
 * start empty rather than null.
 */
namespace MideTec
{
	public class SynchronizeFileEntry
	{
		public SynchronizeFileEntry ()
		{
			FileId = string.Empty;
			LocalFilePath = string.Empty;
			Login = string.Empty;
		}
		#region Public Properties

		public long SaveTime {
			get; set;
		}

		public string LocalFilePath {
			get; set;
		}

		public string FileId {
			get; set;
		}

		public string Login {
			get; set;
		}

		#endregion Public Properties
	}
}
