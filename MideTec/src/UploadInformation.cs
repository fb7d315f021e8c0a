/*
 * Carries the settings for one upload: folder id, file name, login, description, an automatic flag
 * and an older-versions setting.
 */
namespace MideTec
{
	public class UploadInformation
	{
			#region Constructors

		public UploadInformation()
		{
			// DeleteOlderVersions starts at -99 instead of 0, and every string starts empty.
			DeleteOlderVersions = -99;
			Description = string.Empty;
			FileName = string.Empty;
			FolderId = string.Empty;
			Login = string.Empty;
		}
		
		#endregion Constructors
		
		#region Public Properties

		public bool IsAutomaticUpload {
			get; set;
		}
		
		public int DeleteOlderVersions {
			get; set;
		}

		public string FileName {
			get; set;
		}
		
		public string FolderId {
			get; set;
		}
		
		public string Login {
			get; set;
		}
		
		public string Description {
			get; set;
		}
		
		#endregion Public Properties
	}
}
