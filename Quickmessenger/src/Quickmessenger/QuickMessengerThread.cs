/*
 * Polls the messenger web service on a timer. Each tick sends one request that always reads new
 * quick messages, and on every fourth completed poll, while the plugin reports messenger rights,
 * it also fetches the user list with miniature pictures. Received users are parsed into a new
 * array in the shared session information and compared with the current list to set a GUI change
 * flag. Received messages are added to the session's received list. After each poll the timer
 * callback waits for the dialog to exist and queues MainForm.UpdateUI on its thread. All state
 * kept across ticks lives in static fields, so every instance shares it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PriveTix;
using MideTec;

namespace Quickmessenger
{
    public class QuickMessengerThread
    {
        /// <summary>
        /// Timer period in milliseconds: a poll starts about every 10 seconds, after a first one at
        /// 500 ms.
        /// </summary>
        private const int CHECKFORNEWMESSAGETIME = 10000;
        /// <summary>
        /// Highest value of getUserListMarker before it wraps to 0. The marker runs 0, 1, 2, 3, 0,
        /// so users are requested on one poll in four, roughly every 40 seconds at the 10-second
        /// period.
        /// </summary>
        private const int GETUSERLISTINTERVAL = 3;

        /// <summary>
        /// Set while a tick is running the poll, so a tick that fires during a slow poll does
        /// nothing instead of overlapping it.
        /// </summary>
        private static bool active;
        /// <summary>
        /// Counts completed polls since the last user-list request; 0 means the next request
        /// includes get_users. A failed call does not advance it, so the user request is sent again
        /// on the next tick.
        /// </summary>
        private static int getUserListMarker;
        /// <summary>
        /// Whether the previous web-service call threw; it is set back to false by any call that
        /// returns a response.
        /// </summary>
        private static bool wasConnectionFailureBefore;
        /// <summary>
        /// Set during the one immediate repeat after a RETRY result, so a RETRY inside that repeat
        /// is not repeated again.
        /// </summary>
        private static bool retrying;
        /// <summary>
        /// The server error last shown in a box; the same error is shown again only after a poll went through.
        /// </summary>
        private static string shownError;

        /// <summary>
        /// False until a user list has been parsed, and while false get_users asks the server for
        /// miniatures. It is reset to false when user names or the user count change, so the
        /// pictures are fetched again.
        /// </summary>
        public static bool MiniaturesLoaded { get; set; }
        public System.Threading.Timer GUITimer { get; set; }

        /// <summary>
        /// Resets the static marker and the shown error, then starts the timer, whose first tick
        /// comes 500 ms later.
        /// </summary>
        public QuickMessengerThread()
        {
            try
            {
                getUserListMarker = 0;
                shownError = null;
                GUITimer = new System.Threading.Timer(DoThread, null, 500, CHECKFORNEWMESSAGETIME);
            }
            catch (Exception)
            {

            }
            // Cleared for each new instance, so the first user request asks for miniatures.
            QuickMessengerThread.MiniaturesLoaded = false;
        }


        /// <summary>
        /// Runs one poll synchronously on the timer thread. The end of the method and the outer
        /// catch both clear SessionInformation.ThreadIsInWork, while a failed call returns before
        /// either.
        /// </summary>
        private static void WebServiceCommunicationThread()
        {
            // Captured before the poll, because parsing the users sets MiniaturesLoaded; true here
            // lets this poll's list replace the current one directly.
            var isFirstReload = !MiniaturesLoaded;
            try
            {
                string[][][] dataObject = null;
                // Request parts are session, options and messenger focus, followed by one method
                // block per call. Example: with the marker at 0 and rights granted the array has
                // five parts, get_users then read_quick_messages; otherwise it has four parts with
                // only read_quick_messages.
                if (getUserListMarker == 0 && Plugin.PluginClass.MessengerRightsOK)
                {
                    dataObject = new string[5][][];
                    dataObject[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                    dataObject[1] = DataTypes.SetOptions(string.Empty);
                    dataObject[2] = DataTypes.SetFocus("messenger", string.Empty);
                    dataObject[3] = new string[2][];
                    dataObject[3][0] = new string[] { "method", "get_users" };
                    // "1" asks for the pictures only while they are not loaded yet.
                    dataObject[3][1] = new string[] { "get_miniatures", MiniaturesLoaded ? "0" : "1" };
                    dataObject[4] = new string[2][];
                    dataObject[4][0] = new string[] { "method", "read_quick_messages" };
                    dataObject[4][1] = new string[] { "export_session_file", "1" };
                }
                else
                {
                    dataObject = new string[4][][];
                    dataObject[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                    dataObject[1] = DataTypes.SetOptions(string.Empty);
                    dataObject[2] = DataTypes.SetFocus("messenger", string.Empty);
                    dataObject[3] = new string[2][];
                    dataObject[3][0] = new string[] { "method", "read_quick_messages" };
                    dataObject[3][1] = new string[] { "export_session_file", "1" };
                }


                HandleWebWeaverWebServiceResponse result = null;

                WebServiceCaller webcall = new WebServiceCaller();
                try
                {
                    result = new HandleWebWeaverWebServiceResponse(webcall.RequestFunctionFromWebServiceResultObject(dataObject));
                }
                catch (Exception)
                {
                    // A failed call is retried by the next timer tick. Returning here skips the
                    // marker advance and the ThreadIsInWork reset.
                    if (!wasConnectionFailureBefore)
                    {
                        wasConnectionFailureBefore = true;
                    }
                    return;
                }
                wasConnectionFailureBefore = false;
                if (result.GetParameterBoolFromHashTable("result"))
                {
                    shownError = null;
                    //set SessionId
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)result.GetParameterValueFromHashTable("session_id");

                    if (getUserListMarker == 0 && Plugin.PluginClass.MessengerRightsOK)
                    {
                        List<System.Collections.Hashtable> userList = new List<System.Collections.Hashtable>();
                        // A users value of any type other than ArrayList leaves the list empty,
                        // which yields a zero-length new array.
                        if (result.GetParameterValueFromHashTable("users").GetType() == typeof(System.Collections.ArrayList))
                        {
                            userList = ((System.Collections.ArrayList)result.GetParameterValueFromHashTable("users")).Cast<System.Collections.Hashtable>().ToList();
                        }
                        Plugin.PluginClass.SessionInformation.NewRecievedUserList = new QuickMessengerUser[userList.Count];

                        foreach (System.Collections.Hashtable user in userList)
                        {
                            QuickMessengerUser newUser = new QuickMessengerUser();
                            string login = (string)user["login"];
                            // An empty login is stored as null.
                            newUser.Login = (login == null || string.IsNullOrEmpty(login)) ? null : login;
                            newUser.IsOnline = (user["is_online"].ToString() == "1") ? true : false;
                            newUser.RealUserName = (string)user["name_hr"];
                            // A missing miniature is an empty string, which decodes to an empty
                            // array. Data that fails to decode leaves MiniatureData unset, and the
                            // user is still added.
                            try
                            {
                                string miniature = string.Empty;
                                var tempMiniature = (Hashtable)user["miniature"];
                                if (tempMiniature != null)
                                {
                                    miniature = tempMiniature["data"].ToString();
                                }

                                newUser.MiniatureData = Convert.FromBase64String(miniature);
                            }
                            catch (Exception)
                            {

                            }

                            newUser.SetImage();

                            // The slot is the user's position in the server's order, so the array
                            // matches userList before any sorting.
                            Plugin.PluginClass.SessionInformation.NewRecievedUserList[userList.IndexOf(user)] = newUser;
                        }
                        MiniaturesLoaded = true;

                        var hasChanged = false;

                        var oldList = Plugin.PluginClass.SessionInformation.MessengerUserList;
                        var newList = Plugin.PluginClass.SessionInformation.NewRecievedUserList;
                        // Both lists are compared in sorted order, so a different order from the
                        // server is not counted as a change; lists of zero or one entry are used
                        // as they are.
                        if (oldList != null && oldList.Length > 1)
                        {
                            oldList = QuickMessengerUser.Sort(Plugin.PluginClass.SessionInformation.MessengerUserList);
                        }
                        if (newList != null && newList.Length > 1)
                        {
                            newList = QuickMessengerUser.Sort(Plugin.PluginClass.SessionInformation.NewRecievedUserList);
                        }
                        if (getUserListMarker == 0 && Plugin.PluginClass.MessengerRightsOK)
                        {
                            if (oldList != null && newList != null)
                            {
                                // With equal lengths, entries are compared pairwise by display
                                // name and online state. Example: three users before and after,
                                // with the second now offline, sets hasChanged but keeps
                                // MiniaturesLoaded. A renamed user, or a different count, also
                                // clears MiniaturesLoaded so the next user request fetches
                                // pictures again.
                                if (newList.Length == oldList.Length)
                                {
                                    for (int i = 0; i < newList.Length; i++)
                                    {
                                        if (newList[i].RealUserName != oldList[i].RealUserName)
                                        {
                                            QuickMessengerThread.MiniaturesLoaded = false;
                                            hasChanged = true;
                                            break;
                                        }
                                        if(newList[i].IsOnline != oldList[i].IsOnline)
                                        {
                                            hasChanged = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    QuickMessengerThread.MiniaturesLoaded = false;
                                    hasChanged = true;
                                }
                            }
                            else
                            {
                                // With no previous list or no new list, the GUI is always marked
                                // as changed.
                                hasChanged = true;
                            }

                            // Rewritten on every user-list poll, so it reflects only the latest
                            // comparison.
                            QuickmessengerData.GUIChange = hasChanged;

                            // The current list is replaced directly only when there is none yet or
                            // this poll was the first with miniatures; otherwise the new list
                            // stays in NewRecievedUserList.
                            if (oldList == null || oldList.Length == 0 || isFirstReload)
                            {
                                Plugin.PluginClass.SessionInformation.MessengerUserList = newList;
                            }
                        }
                    }

                    //Look for new quick messages
                    List<System.Collections.Hashtable> messages = new List<System.Collections.Hashtable>();
                    // As with users, a value that is not an ArrayList means no messages.
                    if (result.GetParameterValueFromHashTable("messages").GetType() == typeof(System.Collections.ArrayList))
                    {
                        messages = ((System.Collections.ArrayList)result.GetParameterValueFromHashTable("messages")).Cast<System.Collections.Hashtable>().ToList();
                    }
                    if (messages.Count > 0)
                    {
                        foreach (System.Collections.Hashtable quickMessage in messages)
                        {
                            string body = quickMessage["text"].ToString();
                            QuickMessage newMessage = new QuickMessage();
                            // flags "1" marks a system message, which is shown under a localized
                            // sender label instead of a login.
                            newMessage.SystemMessage = (quickMessage["flags"].ToString() == "1") ? true : false;
                            if (newMessage.SystemMessage)
                            {
                                newMessage.SenderLogin = WebweaverResources.GetString("Messenger.Systemmessage.Text");
                                newMessage.MessageText = body;
                                newMessage.TimeStamp = DateTimeHandler.GetLocalDateTimeFromUnix(quickMessage["date"].ToString());

                                Plugin.PluginClass.SessionInformation.RecievedMessageList.Add(newMessage);
                            }
                            else
                            {
                                Hashtable senderAttributes = (Hashtable)quickMessage["from"];
                                string login = (string)senderAttributes["login"];
                                string hrName = (string)senderAttributes["name_hr"];
                                string senderName = hrName + " (" + login + ")";
                                newMessage.SenderLogin = (string)senderAttributes["login"];
                                newMessage.MessageText = body;
                                newMessage.TimeStamp = DateTimeHandler.GetLocalDateTimeFromUnix(quickMessage["date"].ToString());
                                // An attachment adds its name, id and size; the size must parse as
                                // a long, or the poll ends in the outer catch without advancing
                                // the marker.
                                if (quickMessage["file"] != null)
                                {
                                    var fileAttributes = (Hashtable)quickMessage["file"];
                                    newMessage.MessageFile = fileAttributes["name"].ToString();
                                    newMessage.MessageFileID = fileAttributes["id"].ToString();
                                    newMessage.MessageFileSize = long.Parse(fileAttributes["size"].ToString());
                                    newMessage.MessageFileText = "file: " + newMessage.MessageFile + " { " + StringHandler.GetSizeLabel(string.Empty, newMessage.MessageFileSize) + " }";
                                }
                                Plugin.PluginClass.SessionInformation.RecievedMessageList.Add(newMessage);
                            }
                            QuickmessengerData.HasMessageRecieved = true;
                        }
                    }
                    else
                    {
                        // The flag reflects only the latest successful poll: false when that poll
                        // brought no messages.
                        QuickmessengerData.HasMessageRecieved = false;
                    }
                }
                else if (result.GetParameterValueFromHashTable("result").ToString() == "RETRY" && !retrying)
                {
                    // On RETRY the whole request is repeated once, at once, by calling this method
                    // again, which advances the marker itself.
                    retrying = true;
                    WebServiceCommunicationThread();
                    retrying = false;
                    return;
                }
                else if ((result.GetParameterValueFromHashTable("result").ToString() == "ERROR" || result.GetParameterValueFromHashTable("result").ToString() == "FATAL") && (string)result.GetParameterValueFromHashTable("error") != shownError)
                {
                    // The error box is shown on the dialog's thread, as UpdateUI is, and once while the
                    // same error lasts.
                    string error = (string)result.GetParameterValueFromHashTable("error");
                    Plugin.PluginClass.QuickMessengerDialog.BeginInvoke(new MethodInvoker(() => MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(error), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error)));
                    // Remembered so the same error text is not shown again on the following polls.
                    shownError = error;
                }
            }
            catch (Exception)
            {
                // An exception while building the request or parsing the reply clears the busy
                // flag but does not advance the marker.
                Plugin.PluginClass.SessionInformation.ThreadIsInWork = false;
                return;
            }
            // Advances the user-list cycle 0 → 1 → 2 → 3, then back to 0. Any result that is not a
            // handled RETRY also reaches this point, including ERROR and other non-success
            // results.
            if(getUserListMarker < QuickMessengerThread.GETUSERLISTINTERVAL)
            {
                getUserListMarker++;
            }
            else
            {
                getUserListMarker = 0;
            }
            Plugin.PluginClass.SessionInformation.ThreadIsInWork = false;
        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread. It polls only while the user is in the
        /// system; otherwise it stops the timer.
        /// </summary>
        private void DoThread(object obj)
        {
            try
            {
                if (ConfigurationClass.SingleServerAuthentification.IsInSystem)
                {
                    if (!active)
                    {
                        active = true;
                        WebServiceCommunicationThread();
                        // UpdateUI is marshalled through the dialog, so the tick blocks, checking
                        // every 100 ms, until the dialog exists.
                        while(Plugin.PluginClass.QuickMessengerDialog == null)
                        {
                            Thread.Sleep(100);
                        }
                        Plugin.PluginClass.QuickMessengerDialog.BeginInvoke(new MethodInvoker(MainForm.UpdateUI));
                        active = false;
                    }
                }
                else
                {
                    // Change(Timeout.Infinite, 0) disables further ticks. The timer is reached
                    // through the dialog's CommThread rather than through this instance.
                    Plugin.PluginClass.QuickMessengerDialog.CommThread.GUITimer.Change(Timeout.Infinite, 0);
                }
            }
            catch (Exception)
            {
            }
            // Forces a full garbage collection after every tick, whichever path the tick took.
            GC.Collect();
        }
    }
}
