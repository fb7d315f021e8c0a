/*
 * Carries one download request's settings: login, file ID list, part size, local path, rights
 * string, and flags for opening or dragging files.
 */
using System.Collections;
using Filestorage;

namespace Filestorage
{
	public class DownloadInformationClass
	{
		public string Login = "";
		public ArrayList FileIdList;
		public ArrayList LocalPathListForDragFiles;
		public long PartSize;
		public bool OpenFile;
		public bool DragFile;
		public string LocalPath = "";
		public string MemberRightsInFilestorage;

		public DownloadInformationClass()
		{
		}
	}
}
