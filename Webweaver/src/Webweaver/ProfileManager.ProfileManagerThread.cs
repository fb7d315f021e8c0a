/*
 * Opens the profile manager as a topmost modal dialog shortly after construction, using a 100 ms
 * WinForms timer whose first tick shows the window; a Yes result passes the chosen name to the
 * main form's login.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Webweaver
{
    public class StartProfileManagerFirstThread 
    {

        public static Thread ProfileManagerThread { get; set; }
        public static System.Windows.Forms.Timer ProfileManagerTimer { get; set; } 
    

        public StartProfileManagerFirstThread()
        {
            ProfileManagerTimer = new System.Windows.Forms.Timer();
            ProfileManagerTimer.Interval = 100;
            ProfileManagerTimer.Tick += new System.EventHandler(StartProfileManagerFirstTime);
            ProfileManagerTimer.Start();
        }

     
        void StartProfileManagerFirstTime(object sender, EventArgs e)
        {
            // Stopped before ShowDialog, because the modal loop keeps dispatching timer ticks and
            // would otherwise open another dialog every 100 ms.
            ProfileManagerTimer.Stop();

            
            ProfileManager thisProfileWindow = new ProfileManager();
            thisProfileWindow.TopMost = true;
            thisProfileWindow.ShowDialog();

            if (thisProfileWindow.DialogResult == DialogResult.Yes)
            {
                MainForm.StartForm.DoLoginAs(thisProfileWindow.doLoginForName);
            }

        }




    }              
}
