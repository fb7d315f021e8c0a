using System;
using System.Threading;
using System.Windows.Forms;
using Plugin;

namespace PimSync
{
	/// <summary>
	/// Runs the automatic sync after a login (started by PluginClass.InitPlugin when
	/// "automatic sync at login" is set). The sync itself works on the MainSync window, so the
	/// thread only waits for the host to finish its login work and then hands
	/// MainSync.StartAutomaticSync to the window's own thread.
	/// </summary>
	public class AutomaticSyncThread
	{
		private MainSync syncForm;

		private Thread syncThread;

		public AutomaticSyncThread()
		{
			this.syncForm = PluginClass.mainForm;
			// The window handle is created here, on the UI thread, so that Invoke can reach it.
			IntPtr handle = this.syncForm.Handle;
			this.syncThread = new Thread(new ThreadStart(this.Run));
			this.syncThread.IsBackground = true;
			this.syncThread.Start();
		}

		private void Run()
		{
			try
			{
				Thread.Sleep(1000);
				this.syncForm.Invoke(new MethodInvoker(delegate { this.syncForm.StartAutomaticSync(); }));
			}
			catch (Exception ex)
			{
				// The window was closed at logoff before the sync started.
				ex.ToString();
			}
		}
	}
}
