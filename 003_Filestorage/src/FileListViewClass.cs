using System;
using System.Windows.Forms;
using Filestorage;

namespace Filestorage
{
	public class FileListViewClass : ListView
	{
		public event EventHandler NewFilesUploaded;
		public FileListViewClass()
		{
		}

		/// <summary>
		/// Raises NewFilesUploaded with this control as sender and fresh empty event data.
		/// </summary>
		public virtual void RaiseNewFildesUploadedEvent()
		{
			NewFilesUploaded(this, new EventArgs());
		}
	}
}
