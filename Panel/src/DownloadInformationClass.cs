/*
 * Holds settings for one download in public fields with defaults, and has no behaviour or
 * validation of its own.
 */
using System.Collections;
using Webweaver;

namespace Panel
{
	public class DownloadInformationClass
	{ 
		public string MemberRightsInFilestorage;
		
		public string Login = "";

		public string LocalPath = "";

		/// <summary>
		/// Both lists start null rather than empty, so callers must check them before use.
		/// </summary>
		public ArrayList FileIdList = null;

		public ArrayList LocalPathListForDragFiles = null;

		public long PartSize = 0;

		public bool OpenFile = false;

		public bool DragFile = false;

		public DownloadInformationClass()
		{
		}
	}
}
