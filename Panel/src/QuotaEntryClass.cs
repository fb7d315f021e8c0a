using System;
using System.Text;
using System.Windows.Forms;


using System.Collections;

// Namespace for the class
namespace Panel
{
	public class QuotaEntryClass
	{
		// The login of the user that we want to get the quotas from
		public string Login;

		// Max quota for this entry
		public long MaxQuota = 0;

		// Free quota for this entry
		public long FreeQuota = 0;

		// Used quota for this entry
		public long UsedQuota = 0;

		// Base constructor
		public QuotaEntryClass()
		{
		}

		// Static method to get the quotas of a user from the webweaver api
		public static QuotaEntryClass GetActualQuotas(string Login) 
		{
			// Every failure path shows a dialog and returns null, so callers must check for null
			// and must run on the UI thread.
			try
			{
				Webweaver.HandleWebWeaverWebServiceResponseClass WSResponse = null;
				// The options to set for this request
				string[][][] options =
				{
					new string[][]
					{
						new string[]{"method","set_session"},
						new string[]{"session_id", Webweaver.MainForm.WebweaverConfiguration.SessionId}
					},
					new string[][]
					{
						new string[]{"method","set_options"},
						new string[]{"output", "serialized"}
					},
					new string[][]
					{
						new string[]{"method","set_focus"},
						new string[]{"object", "external"},
						new string[]{"login",Login}
					},
					new string[][]
					{
						new string[]{"method","get_quota"}
					}
				};
				// Make the call to the API
				Webweaver.WebServiceCallerClass WS = new Webweaver.WebServiceCallerClass();
				WSResponse = new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WS.RequestFunctionFromWebServiceResultObject(options));
				// Compare with Equals because "result" holds the boolean true on success but a
				// string code otherwise.
				if (WSResponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					// Get the new session Id
					string SID = (string)WSResponse.GetParameterValueFromHashTable("session_id");
					// Store the renewed session id before reading the quota, so later calls use
					// the current session even if parsing below throws.
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SID;
					QuotaEntryClass myentry = new QuotaEntryClass();
					Hashtable myhash = (Hashtable)WSResponse.GetParameterValueFromHashTable("quota");
					myentry.Login = Login;
					// Values are parsed through ToString, so they may arrive as strings or
					// numbers; a missing key throws NullReferenceException and the catch shows the
					// connection-failure dialog.
					myentry.UsedQuota = Convert.ToInt64(myhash["usage"].ToString());
					myentry.FreeQuota = Convert.ToInt64(myhash["free"].ToString());
					myentry.MaxQuota = Convert.ToInt64(myhash["limit"].ToString());
					return myentry;
				}
				else if (WSResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
				{
					// Get the new session Id
					string SID = (string)WSResponse.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SID;
					// The service asked for a retry: resend the whole batch with the refreshed
					// session id. There is no retry limit, so a service that keeps answering RETRY
					// recurses until the stack overflows, and that exception is not caught by the
					// handler below.
					return GetActualQuotas(Login);
				}
				else if (WSResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
				{
					// Get the new session Id
					string SID = (string)WSResponse.GetParameterValueFromHashTable("session_id");
					// RESUME only refreshes the session and falls through to return null, so
					// callers cannot tell it apart from a failure that shows no dialog.
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SID;
				}
				else if (WSResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
				{
					// Get the new session Id
					string SID = (string)WSResponse.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SID;
					string Error = (string)WSResponse.GetParameterValueFromHashTable("error");
					Webweaver.WebweaverResourcesClass resources = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
					MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(Error), resources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
				else if (WSResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
				{
					// Get the new session Id
					string SID = (string)WSResponse.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SID;
					string Error = (string)WSResponse.GetParameterValueFromHashTable("error");
					Webweaver.WebweaverResourcesClass resources = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
					MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(Error), resources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
			}
			catch (Exception e)
			{
				Webweaver.WebweaverResourcesClass resources = new Webweaver.WebweaverResourcesClass(typeof(WebweaverFileInformationClass));
				MessageBox.Show(resources.GetString("Admin.ConnectionFailure.Text"), resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
			// Reached for RESUME or any unrecognised result code.
			return null;
		}
	}
}
