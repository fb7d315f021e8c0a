/*
 * Keeps the server session alive from a background timer. Every minute DoThread sends a
 * set_session request with the current session id and stores the id the server returns. A rejected
 * renewal, or repeated exceptions, logs the client out, stops the timer, clears server-supplied
 * translations and shows a message on the UI thread through RunOnUiThread. The Connecting flag
 * keeps overlapping ticks from sending parallel requests, and the static attempt counter is shared
 * by all instances.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;

namespace Webweaver
{
	/// <summary>
	/// Handles the time out session form the webweaver web service to keep the session alive.
	/// This timer makes sure that every minute the session is renewed so the session is kept alive
	/// </summary>
	public class SessionThreadClass
	{

		/// <summary>
		/// Both the first tick and the interval are one minute, so nothing is sent right after
		/// construction.
		/// </summary>
		long KEEPALIVETIME = 1000 * 60;
		private  Timer SessionTimer;
		private bool QuickmessengerAvaiable = false;
		/// <summary>
		/// Number of failed attempts connecting to the Webweaver Server
		/// </summary>
		private static int ConnectionAttempt = 0;
		/// <summary>
		/// Retries allowed after a first failure. With 2, one tick tries the request up to three
		/// times, 5 seconds apart.
		/// </summary>
		private static int MAXATTEMPTS = 2;
		private bool Connecting = false;
		
		public SessionThreadClass()
		{
			try
			{
				TimerCallback CallBack = new TimerCallback(this.DoThread);
				// Callbacks run on thread-pool threads, not the UI thread. If creating the timer
				// fails, the exception is swallowed and SessionTimer stays null.
				SessionTimer = new Timer(CallBack, null, KEEPALIVETIME, KEEPALIVETIME );
            }
            catch (Exception)
            {
            }

		}

        
		public void DoThread(object Obj)
		{
			// Runs only while logged in and while no other tick is renewing the session.
			if (Webweaver.MainForm.ServerAuthentification.IsInSystem.Equals(true) && Connecting.Equals(false)) 
			{
				Connecting = true;
				try
				{
					// The request holds two groups of name/value pairs: the first calls
					// set_session with the session id, the second asks for serialized output.
					string[][][] RequestArray = new string[2][][];
					
					RequestArray[0] = new string[2][];
					RequestArray[1] = new string[2][];
					
					RequestArray[0][0] = new string[2];
					RequestArray[0][0][0] = "method";
					RequestArray[0][0][1] = "set_session";
					
					RequestArray[0][1] = new string[2];
					RequestArray[0][1][0] = "session_id";
					RequestArray[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
					
					RequestArray[1][0] = new string[2];
					RequestArray[1][0][0] = "method";
					RequestArray[1][0][1] = "set_options";
					
					RequestArray[1][1] = new string[2];
					RequestArray[1][1][0] = "output";
					RequestArray[1][1][1] = "serialized";
					
					
					WebServiceCallerClass WebWeaverWebService = new WebServiceCallerClass();
					HandleWebWeaverWebServiceResponseClass ResponseObject = null;
				
					ResponseObject = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebWeaverWebService.RequestFunctionFromWebServiceResultObject(RequestArray));
				
					// On success the server's session_id replaces the configured one, and the
					// shared failure counter starts again from zero.
					if (ResponseObject.GetParameterValueFromHashTable("result").Equals(true))
					{
						Webweaver.MainForm.WebweaverConfiguration.SessionId = (string)ResponseObject.GetParameterValueFromHashTable("session_id");
						Connecting = false;
						ResponseObject = null;
						ConnectionAttempt = 0;
						GC.Collect();
					}
					else
					{
						// The server refused the session, so the client is marked as logged out
						// and the timer is stopped before the user is told, and later ticks do not
						// try again.
						Webweaver.MainForm.ServerAuthentification.IsInSystem=false;
						this.Stop();
						Webweaver.MainForm.LostConnection =true;
						
						this.RunOnUiThread(new System.Windows.Forms.MethodInvoker(this.ShowSessionNotValid));
                        for (int HatschiDeluxe = 0; HatschiDeluxe <= System.GC.MaxGeneration; HatschiDeluxe++)
                        {
                            System.GC.Collect(HatschiDeluxe);
                        }
                        // Also drops the translations loaded from the server and forgets their
                        // URL.
                        WebweaverResourcesClass.ClearAdditionalResources();   
					}
				}
				catch(Exception)
				{
					// Any exception counts as a failed attempt, whether it is a network error or a
					// response that is not a Hashtable.
					ConnectionAttempt = ConnectionAttempt+1;
					if (ConnectionAttempt<=MAXATTEMPTS)
					{
						Thread.Sleep(5000);
						Connecting = false;
						// Retries by calling itself on the same thread. Connecting must be reset
						// first, or the guard at the top would skip the retry. With MAXATTEMPTS 2,
						// failures raise the count to 1 and then 2, each followed by a retry; a
						// third failure gives 3 and takes the lost-connection path.
						this.DoThread(new object());

					}
					else
					{
						// The counter is reset so that a later login starts with the full retry
						// budget.
						ConnectionAttempt = 0;
						Webweaver.MainForm.ServerAuthentification.IsInSystem=false;
						this.Stop();
						Webweaver.MainForm.ConnectionLost();
						Webweaver.MainForm.LostConnection = true;
						this.RunOnUiThread(new System.Windows.Forms.MethodInvoker(this.ShowConnectionLost));
						for (int HatschiDeluxe = 0; HatschiDeluxe <= System.GC.MaxGeneration; HatschiDeluxe++)
                        {
                            System.GC.Collect(HatschiDeluxe);
                        }
                        WebweaverResourcesClass.ClearAdditionalResources();        
					}
				}
			}
		}
		/// <summary>
		/// Moves UI work onto the start form's thread with the synchronous Invoke, so the timer
		/// thread waits until the message box is closed. If there is no form, or the caller is
		/// already on its thread, the work runs directly.
		/// </summary>
		private void RunOnUiThread(System.Windows.Forms.MethodInvoker Work)
		{
			System.Windows.Forms.Control UiControl = (object)Webweaver.MainForm.StartForm as System.Windows.Forms.Control;
			if (UiControl != null && UiControl.InvokeRequired)
			{
				UiControl.Invoke(Work);
			}
			else
			{
				Work();
			}
		}

		/// <summary>
		/// Puts the start form's context menu into the logged-out state, then reports the invalid
		/// session.
		/// </summary>
		private void ShowSessionNotValid()
		{
			Webweaver.MainForm.StartForm.LoginAsContextMenuItem.Enabled = true;
			Webweaver.MainForm.StartForm.LogoffContextMenuItem.Enabled = false;
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(Webweaver.SessionThreadClass));
			Webweaver.MainForm.StartForm.LoginNameContextMenuItem.Text = WebweaverResources.GetString("Main.NotSignedInContextMenuItem.Text");
			System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Thread.ConnectionNotValid.Text"),WebweaverResources.GetString("Thread.ConnectionNotValid.Title"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
		}

		/// <summary>
		/// Reports the lost connection first, then puts the start form's context menu into the
		/// logged-out state.
		/// </summary>
		private void ShowConnectionLost()
		{
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(Webweaver.SessionThreadClass));
			System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Thread.ConnectionLost.Text"),WebweaverResources.GetString("Thread.ConnectionLost.Title"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			Webweaver.MainForm.StartForm.LoginAsContextMenuItem.Enabled = true;
			Webweaver.MainForm.StartForm.LogoffContextMenuItem.Enabled = false;
			Webweaver.MainForm.StartForm.LoginNameContextMenuItem.Text = WebweaverResources.GetString("Main.NotSignedInContextMenuItem.Text");
		}

		/// <summary>
		/// Stops the timer that is keeping the session alive
		/// </summary>
		public void Stop()
		{
			try
			{
				// Repeated calls do nothing, because the timer field is set to null after
				// disposal.
				if(SessionTimer != null)
				{
					SessionTimer.Dispose();
					SessionTimer = null;
					GC.Collect();
				}
			}
			catch(Exception)
			{
				
			}
		}
	}
}
