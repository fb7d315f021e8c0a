using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

using PriveTix;
using MideTec;

namespace Webweaver
{
	/// <summary>
	/// Summary description for SessionThread.
	/// </summary>
	public class SessionThread
	{

        // --------------------------------------------------------------------
        #region Local Variables
        // --------------------------------------------------------------------
        private System.Threading.Timer SessionTimer;
        private bool connecting = false;
        private long KEEPALIVETIME = 60000;

        private static int connectionAttempt = 0;
        private static int MAXATTEMPTS = 3;
        #endregion

        // --------------------------------------------------------------------
        #region Constructor
        // --------------------------------------------------------------------
        public SessionThread()
        {
            try
            {
                // Create a delegate that invokes methods for the timer.
                var timerDelegate = new TimerCallback(DoThread);

                // Create a timer that calls a procedure every 60 seconds.
                SessionTimer = new System.Threading.Timer(timerDelegate, null, KEEPALIVETIME, KEEPALIVETIME);

            }
            catch (Exception err)
            {
#if DEBUG
                System.Diagnostics.Debug.WriteLine(err.Message + Environment.NewLine + err.StackTrace);
#endif

            }
        }

        #endregion

        // ********************************************************************
        // Public Functions
        // ********************************************************************
        #region Functions ...

        public void DoThread(Object Obj)
		{

            if (ConfigurationClass.SingleServerAuthentification.IsInSystem)
            {
                if (!connecting)
                {
                    connecting = true;

                    try
                    {

                        // ------------------------------------------------------------
                        string[][][] myRootArray = new string[2][][];
                        // ------------------------------------------------------------
                        myRootArray[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                        myRootArray[1] = DataTypes.SetOptions("");
                        // ------------------------------------------------------------
                        WebServiceCaller webServiceCaller = new WebServiceCaller();
                        HandleWebWeaverWebServiceResponse webWeaverWebServiceResponse =
                            new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(myRootArray));

                        if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result"))
						{
							ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");

							connecting = false;
							
							// -----------------------------------------
							// hier muessen alle nicht mehr benoetigten Speicher geloescht werden
							// die rekursiven Funktionen ruft immer wieder einen neuen Batch
							webWeaverWebServiceResponse = null;
							connectionAttempt = 0;

                            GC.Collect();
						}
						else
						{
							ConfigurationClass.SingleServerAuthentification.IsInSystem = false;

							Stop();

							// login as neuer user
							if (!MainForm.StartForm.DoLogin())
							{
                                MainForm.ConnectionLost();
                                MainForm.LostConnection = true;

                                ShowNotSignedIn("Thread.ConnectionNotValid.Text", "Thread.ConnectionNotValid.Title");

                                // hier muessen alle nicht mehr benoetigten Speicher geloescht werden
                                // die rekursiven Funktionen ruft immer wieder einen neuen Batch
                                // am Ende des Programms auch noch einmal alle Speicher loeschen

                                for (int i = 0; i <= GC.MaxGeneration; i++)
                                {
                                    GC.Collect(i);
                                }

                                WebweaverResources.ClearAdditionalResources();
							}
						}

					}
					catch(Exception err)
					{
#if DEBUG
					System.Diagnostics.Debug.WriteLine(err.Message + Environment.NewLine + err.StackTrace);
#endif

						connectionAttempt = connectionAttempt + 1;

						if (connectionAttempt <= MAXATTEMPTS)
						{
							Thread.Sleep(5000);
							connecting = false;
							DoThread(new Object());
						}
						else
						{
							ConfigurationClass.SingleServerAuthentification.IsInSystem = false;

							Stop();
      
							connectionAttempt = 0;

							MainForm.ConnectionLost();

							MainForm.LostConnection = true;

                            ShowNotSignedIn("Thread.ConnectionLost.Text", "Thread.ConnectionLost.Title");

                            // hier muessen alle nicht mehr benoetigten Speicher geloescht werden
                            // die rekursiven Funktionen ruft immer wieder einen neuen Batch
                            // am Ende des Programms auch noch einmal alle Speicher loeschen

                            for (int i = 0; i <= GC.MaxGeneration; i++)
                            {
                                GC.Collect(i);
                            }

                            WebweaverResources.ClearAdditionalResources();
                        }
					}
                }
            }
		}

		// the menu and the message belong to the main window's thread, not to the timer's
		private static void ShowNotSignedIn(string textKey, string titleKey)
		{
			if (MainForm.StartForm.InvokeRequired)
			{
				MainForm.StartForm.Invoke(new Action<string, string>(ShowNotSignedIn), textKey, titleKey);
				return;
			}
			MainForm.StartForm.LoginAsContextMenuItem.Enabled = true;
			MainForm.StartForm.TempLoginAsContextMenuItem.Enabled = true;
			MainForm.StartForm.LogoffContextMenuItem.Enabled = false;
			MainForm.StartForm.LoginNameContextMenuItem.Text = WebweaverResources.GetString("Main.NotSignedInContextMenuItem.Text");
			MessageBox.Show(WebweaverResources.GetString(textKey), WebweaverResources.GetString(titleKey), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public void Stop()
		{
			try
			{
                if (SessionTimer != null)
                {
                    SessionTimer.Dispose();
                    SessionTimer = null;
                    GC.Collect();
                }
            }
            catch (Exception err)
            {
#if DEBUG
                System.Diagnostics.Debug.WriteLine(err.Message + Environment.NewLine + err.StackTrace);
#endif

            }
        }
        #endregion

    }

}
