/*
 * Constructing an instance starts one thread that forces a garbage collection, processes pending
 * Windows Forms messages and sleeps half a second before ending; exceptions are only logged.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Webweaver
{
	public class MacOSThread
    {
		public MacOSThread()
        {
			Thread thread = new Thread(HandleThread);
			thread.Start();
		}


		private void HandleThread()
        {
            try
            {
				GC.Collect();
				Application.DoEvents();
				Thread.Sleep(500);
			}
            catch (Exception ex)
            {
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
			}			
		}
	}
}
