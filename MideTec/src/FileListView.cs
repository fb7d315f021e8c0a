/*
 * ListView that raises NewFilesUploaded when told new files were uploaded.
 */
using System;
using System.Windows.Forms;

namespace MideTec
{
	public class FileListView : ListView
	{
		public event EventHandler NewFilesUploaded;
		public FileListView()
		{
		}

		public virtual void RaiseNewFildesUploadedEvent()
		{
			// Local copy keeps the null check and the call on one delegate.
			EventHandler handler = NewFilesUploaded;
			if (handler != null)
				handler(this, new EventArgs());
		}
	}
}
