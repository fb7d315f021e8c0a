/*
 * A property bag for one tracked file: local path, server id and login, hash, last write time,
 * rights text and a timer.
 */
using System;
using System.Threading;
namespace MideTec
{
	public class ThreadObject
	{
		/// <summary>
		/// The ownership, exclusive-check and first-use flags start true and the strings start
		/// empty; CanWriteBack starts false and MemberRightsInFilestorage starts null.
		/// </summary>
		public ThreadObject ()
		{
			ExclusiveCheck = true;
			FirstUse = true;
			IsOwnerOfFile = true;
			Description = string.Empty;
			FilePath = string.Empty;
			MD5Hash = string.Empty;
			ServerFileId = string.Empty;
			ServerLogin = string.Empty;
		}

		#region Public Properties

		public bool CanWriteBack {
			get; set;
		}
		public bool ExclusiveCheck {
			get; set;
		}

		public bool FirstUse {
			get; set;
		}
		public bool IsOwnerOfFile {
			get; set;
		}


		public string Description {
			get; set;
		}

		public string FilePath {
			get; set;
		}

		public string MemberRightsInFilestorage {
			get; set;
		}

		public string MD5Hash {
			get; set;
		}

		public string ServerFileId {
			get; set;
		}

		public string ServerLogin {
			get; set;
		}

		public DateTime LastWriteTime {
			get; set;
		}

		public System.Threading.Timer FileTimer {
			get; set;
		}


		#endregion Public Properties
	}
}
