/*
 * Polls the messenger web service on a timer and moves the replies into shared session state. The
 * constructor starts a timer whose callback, DoThread, runs one request under a lock and then
 * posts MainForm.UpdateUI to the dialog's thread. WebServiceCommunicationThread builds a batch of
 * method calls and sends it. On success it copies the user list (on some ticks only) and the
 * incoming messages into PluginClass.SessionInformation, and sets MainForm.GUIChange and
 * MainForm.HasMessageRecieved for the UI. The static flags at the end carry retry, error and
 * miniature state from one tick to the next, so every instance shares them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Webweaver;
using Plugin;
using System.Resources;
using System.Collections;

namespace Quickmessenger
    {
    /// <summary>
    /// Klasse für Quickmessenger-Threads
    /// </summary>
    public class QuickMessengerThreadClass
        {
        /// <summary>
        /// Stays null if creating the timer throws; the shutdown paths reach it through
        /// PluginClass.QuickMessengerDialog.CommThread and swallow any exception that results.
        /// </summary>
        public System.Threading.Timer GUITimer = null;

        public QuickMessengerThreadClass()
            {
            // Timerthread einrichten
            try
                {
                // The timer fires first after 500 ms and then every CHECKFORNEWMESSAGETIME
                // milliseconds, each time on a thread-pool thread, so a tick can still be running
                // when the next one starts.
                TimerCallback TimerCBack = new TimerCallback(DoThread);
                // im Abstand von x Sekunden wird DoThread aufgerufen
                GUITimer = new System.Threading.Timer(TimerCBack, null, 500, PluginClass.SessionInformation.CHECKFORNEWMESSAGETIME);
                }
            catch (Exception E)
                {
                }
            // gibt an, ob die Miniaturbilder vom Server bereits geladen worden sind oder nicht
            MiniaturesLoaded = false;
            // Both fields are static, so constructing another instance also resets state seen by
            // earlier instances: the next user-list request asks for miniatures again, and a
            // server error already shown can be shown again.
            ShownError = null;
            }


        /// <summary>
        /// Mit dieser Methode findet die Kommunikation mit der WebService-Schnittstelle statt. Die Benutzerliste wird
        /// in Intervallen abgefragt, eingehende Nachrichten bei jedem Aufruf.
        /// </summary>
        public static void WebServiceCommunicationThread()
            {
            // Instanz für Rückgabe setzen
            HandleWebWeaverWebServiceResponseClass Parameter = null;

            // Serverauthentifizierung überprüfen
            if (MainForm.ServerAuthentification.IsInSystem.Equals(false))

                {
                // Timerthread beenden
                try
                    {
                    // Timer anhalten
                    PluginClass.QuickMessengerDialog.CommThread.GUITimer.Change(Timeout.Infinite, 0);
                    }
                catch (Exception E)
                    {
                    }

                // Leaves without advancing GetUserListMarker or clearing ThreadIsInWork.
                return;
                }

                    // Any exception inside this block ends the tick in the catch below. That catch
                    // clears ThreadIsInWork but leaves GetUserListMarker unchanged, so the next
                    // tick sends the same kind of request again.
                    try
                    {
                    // Anfrageparameter
                    string[][][] XmlArray;

                    // The request is a list of method calls; each call is a list of key/value
                    // pairs whose first pair names the method. This branch adds get_users and is
                    // taken only when the marker is 0 and messenger rights are granted. With
                    // GETUSERLISTINTERVAL 3 the marker runs 0, 1, 2, 3, 0, so users are fetched on
                    // every fourth completed tick.
                    if (PluginClass.SessionInformation.GetUserListMarker == 0 && PluginClass.SessionInformation.GetUserListMarker <= PluginClass.SessionInformation.GETUSERLISTINTERVAL && PluginClass.MessengerRightsOK.Equals(true))
                        {
                        // Benutzerliste (ggf. mit Miniaturen) und Nachrichten abfragen
                        XmlArray = new string[5][][];
                        // Four calls carry two pairs each; read_quick_messages needs only its
                        // method pair, so the last slot holds one.
                        XmlArray[0] = new string[2][];
                        XmlArray[1] = new string[2][];
                        XmlArray[2] = new string[2][];
                        XmlArray[3] = new string[2][];
                        XmlArray[4] = new string[1][];

                        // SessionID
                        XmlArray[0][0] = new string[2];
                        XmlArray[0][0][0] = "method";
                        XmlArray[0][0][1] = "set_session";

                        XmlArray[0][1] = new string[2];
                        XmlArray[0][1][0] = "session_id";
                        // Sends the current session id; each successful reply overwrites it
                        // further down, so the next request uses the id the server last returned.
                        XmlArray[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                        // Output
                        XmlArray[1][0] = new string[2];
                        XmlArray[1][0][0] = "method";
                        XmlArray[1][0][1] = "set_options";

                        XmlArray[1][1] = new string[2];
                        XmlArray[1][1][0] = "output";
                        XmlArray[1][1][1] = "serialized";

                        // Focus-Control der UserSite wird nun fest auf den Messenger-Controller gesetzt
                        XmlArray[2][0] = new string[2];
                        XmlArray[2][0][0] = "method";
                        XmlArray[2][0][1] = "set_focus";

                        // WebWeaver Standard
                        XmlArray[2][1] = new string[2];
                        XmlArray[2][1][0] = "object";
                        XmlArray[2][1][1] = "messenger";

                        XmlArray[3][0] = new string[2];
                        XmlArray[3][0][0] = "method";
                        XmlArray[3][0][1] = "get_users";

                        // Miniatures are requested ("1") only until a user list has been parsed
                        // once; after that the server is asked for none ("0"), and images come
                        // from MiniaturesHashtable.
                        if (MiniaturesLoaded.Equals(false))
                            {
                            XmlArray[3][1] = new string[2];
                            XmlArray[3][1][0] = "get_miniatures";
                            XmlArray[3][1][1] = "1";
                            }
                        else
                            {
                            XmlArray[3][1] = new string[2];
                            XmlArray[3][1][0] = "get_miniatures";
                            XmlArray[3][1][1] = "0";
                            }

                        // Sendnachrichten im Client abfragen
                        XmlArray[4][0] = new string[2];
                        XmlArray[4][0][0] = "method";
                        XmlArray[4][0][1] = "read_quick_messages";
                        }
                    else
                    {
                    // Userlist muss noch nicht aufgerufen werden, es werden nur Nachrichten ermittelt
                        XmlArray = new string[4][][];
                        XmlArray[0] = new string[2][];
                        XmlArray[1] = new string[2][];
                        XmlArray[2] = new string[2][];
                        // Same batch without get_users: three two-pair calls plus
                        // read_quick_messages.
                        XmlArray[3] = new string[1][];

                        // SessionID
                        XmlArray[0][0] = new string[2];
                        XmlArray[0][0][0] = "method";
                        XmlArray[0][0][1] = "set_session";

                        XmlArray[0][1] = new string[2];
                        XmlArray[0][1][0] = "session_id";
                        XmlArray[0][1][1] = MainForm.WebweaverConfiguration.SessionId;

                        // Output
                        XmlArray[1][0] = new string[2];
                        XmlArray[1][0][0] = "method";
                        XmlArray[1][0][1] = "set_options";

                        XmlArray[1][1] = new string[2];
                        XmlArray[1][1][0] = "output";
                        XmlArray[1][1][1] = "serialized";

                        // Focus-Control der UserSite wird nun fest auf den Messenger-Controller gesetzt
                        XmlArray[2][0] = new string[2];
                        XmlArray[2][0][0] = "method";
                        XmlArray[2][0][1] = "set_focus";

                        // WebWeaver Standard
                        XmlArray[2][1] = new string[2];
                        XmlArray[2][1][0] = "object";
                        XmlArray[2][1][1] = "messenger";

                        // Sendnachrichten im Client abfragen
                        XmlArray[3][0] = new string[2];
                        XmlArray[3][0][0] = "method";
                        XmlArray[3][0][1] = "read_quick_messages";
                        }

                    // Webservice-Schnittstelle aufrufen und Servicewert erhalten
                    try
                        {
                        WebServiceCallerClass WebService = new WebServiceCallerClass();
                        // Any exception from the call or from the Hashtable cast is treated as a
                        // network failure below.
                        Parameter = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebService.RequestFunctionFromWebServiceResultObject(XmlArray));
                        }
                    catch (Exception E)    // Netzwerkverbindungsfehler
                        {
                        // Falls die Miniaturbilder nicht geladen worden sind, dann soll noch einmal ein Anlauf gemacht werden, da anscheinend die Anzahl
                        // der möglichen Verbindungen ausgeschöpft wurde.
                        if (MiniaturesLoaded.Equals(false) && WasConnectionFailureBefore.Equals(false))
                            {
                            // Setting the flag before recursing limits this to one immediate
                            // retry. If the nested call fails too, the flag is already true there,
                            // so it just returns.
                            WasConnectionFailureBefore = true;
                            WebServiceCommunicationThread();
                            return;
                            }

                        // Flag auf true setzen, da scheinbar ein Verbindungsfehler beim letzten Request-Versuch auftrat
                        if (WasConnectionFailureBefore.Equals(false))
                            {
                            // Stays true until a request succeeds, and while it is true the
                            // immediate retry above is not taken.
                            WasConnectionFailureBefore = true;
                            }
                        // Returns without advancing the marker or clearing ThreadIsInWork, so the
                        // next tick repeats the same request type.
                        return;
                        }
                    // Flag auf FALSE setzen, da der Verbindungsversuch nun erfolgreich war.
                    WasConnectionFailureBefore = false;

                    // Servicewert prüfen
                    if (Parameter.GetParameterValueFromHashTable("result").Equals(true))
                        {
                        // A successful round trip forgets the last shown error, so the same server
                        // error code can be shown again after a later failure.
                        ShownError = null;
                        // Bisherige Userlist übernehmen
                        try
                            {
                            // Runs on every successful tick, so when a new user list is built
                            // below, MessengerUserList still refers to the list from the previous
                            // user-list tick, and the two are compared. On the first tick
                            // NewRecievedUserList may still be null.
                            PluginClass.SessionInformation.MessengerUserList = PluginClass.SessionInformation.NewRecievedUserList;
                            }
                        catch (Exception E)
                        {
                        }

                        // SessionID in Webweaver Configuration abspeichern
                        MainForm.WebweaverConfiguration.SessionId = (string)Parameter.GetParameterValueFromHashTable("session_id");

                        // Repeats the test used when the request was built; GetUserListMarker is
                        // only changed at the end of the method, so for the marker both tests
                        // agree.
                        if (PluginClass.SessionInformation.GetUserListMarker == 0 && PluginClass.SessionInformation.GetUserListMarker <= PluginClass.SessionInformation.GETUSERLISTINTERVAL && PluginClass.MessengerRightsOK.Equals(true))
                            {
                            // UserList-Daten in Userlist-Array speichern
                            ArrayList Userlist = (ArrayList)Parameter.GetParameterValueFromHashTable("users");
                            // A fresh array replaces the previous one instead of updating it in
                            // place, so the reference copied into MessengerUserList above keeps
                            // the old online states for the comparison.
                            PluginClass.SessionInformation.NewRecievedUserList = new QuickMessengerUserClass[Userlist.Count];

                            // Users keep the server's order, and the online-state comparison below
                            // matches old and new entries by index.
                            for (int i = 0; i <= Userlist.Count - 1; i++)
                                {
                                Hashtable ActUser = (Hashtable)Userlist[i];
                                PluginClass.SessionInformation.NewRecievedUserList[i] = new QuickMessengerUserClass();
                                PluginClass.SessionInformation.NewRecievedUserList[i].Login = (string)ActUser["login"];
                                // The value is compared as text, so a numeric 1 and the string "1"
                                // both mean online and every other value means offline; a missing
                                // entry makes ToString throw and ends the tick in the outer catch.
                                if (ActUser["is_online"].ToString().Equals("1"))
                                    {
                                    PluginClass.SessionInformation.NewRecievedUserList[i].IsOnline = true;
                                    }
                                else
                                    {
                                    PluginClass.SessionInformation.NewRecievedUserList[i].IsOnline = false;
                                    }
                                PluginClass.SessionInformation.NewRecievedUserList[i].RealUserName = (string)ActUser["name_hr"];
                                try
                                    {
                                    // Falls Miniatur da ist, dann verwende diese
                                    Hashtable ActUserMiniature = (Hashtable)ActUser["miniature"];
                                    // With no miniature entry the cast yields null and indexing it
                                    // throws, which leads to the cache fallback below.
                                    string ActBase64MiniatureString = ActUserMiniature["data"].ToString();
                                    PluginClass.SessionInformation.NewRecievedUserList[i].MiniatureData = Convert.FromBase64String(ActBase64MiniatureString);
                                    // Speichern der Miniatur im Hashtable Cachespeicher
                                    PluginClass.SessionInformation.MiniaturesHashtable.Add(PluginClass.SessionInformation.NewRecievedUserList[i].Login, PluginClass.SessionInformation.NewRecievedUserList[i].MiniatureData);
                                    }
                                catch (Exception E)
                                    {
                                    // Reached when the miniature is missing or not valid Base64.
                                    // It is also reached when the login is already cached, because
                                    // Hashtable.Add throws on a duplicate key; the decoded bytes
                                    // are then replaced by the cached ones. A login not in the
                                    // cache gets null.
                                    try
                                        {
                                        // Aus dem Miniaturen-Cachespeicher die entsprechende Miniatur für den betreffenden User entnehmen
                                        PluginClass.SessionInformation.NewRecievedUserList[i].MiniatureData = (byte[])PluginClass.SessionInformation.MiniaturesHashtable[PluginClass.SessionInformation.NewRecievedUserList[i].Login];
                                      }
                                    catch (Exception e)
                                        {
                                        // Hier besteht keine Möglichkeit, das Bild zu ermittlen
                                        }
                                    }
                                }
                            // wurden die Miniaturbilder geladen, so muss dies gekennzeichnet werden
                            MiniaturesLoaded = true;

                            // GUI-Änderung bestimmen
                            bool ChangeFlag = true;
                            // ChangeFlag ends true when there is no previous list, when the
                            // lengths differ, when any user at the same index changed IsOnline, or
                            // when both lists are empty and the loop never runs. Example: old
                            // [online, offline], new [online, online] gives false at index 0, then
                            // true at index 1, and the loop stops. Logins, names and images are
                            // not compared.
                            if (PluginClass.SessionInformation.MessengerUserList != null)
                                {
                                if (PluginClass.SessionInformation.NewRecievedUserList.Length.Equals(PluginClass.SessionInformation.MessengerUserList.Length))
                                    {
                                    for (int i = 0; i <= PluginClass.SessionInformation.NewRecievedUserList.Length - 1; i++)
                                        {
                                        if (PluginClass.SessionInformation.NewRecievedUserList[i].IsOnline.Equals(PluginClass.SessionInformation.MessengerUserList[i].IsOnline))
                                            {
                                            ChangeFlag = false;
                                            }
                                        else
                                            {
                                            ChangeFlag = true;
                                            break;
                                            }
                                        }
                                    }
                                else
                                    {
                                    ChangeFlag = true;
                                    }
                                }
                            else
                                {
                                ChangeFlag = true;
                                }

                            if (ChangeFlag.Equals(true))
                                {
                                // Only user-list ticks set MainForm.GUIChange; on message-only
                                // ticks it keeps its last value.
                                MainForm.GUIChange = true;
                                }
                            else
                                {
                                MainForm.GUIChange = false;
                                }


                            // im ersten Durchlauf die MessengerUserList überschreiben
                            if (PluginClass.SessionInformation.MessengerUserList == null)
                                {
                                // Without this, MessengerUserList would stay null until the copy
                                // at the start of the next successful tick.
                                PluginClass.SessionInformation.MessengerUserList = PluginClass.SessionInformation.NewRecievedUserList;
                                }
                            }
                        

                       // Nachrichten in PluginClass.SessionInformation.RecievedMessageList ablegen
                            ArrayList Messages = (ArrayList)Parameter.GetParameterValueFromHashTable("messages");
                            if (Messages.Count > 0)
                            {
                                for (int i = 0; i <= Messages.Count - 1; i++)
                                {
                                    // Each entry is a Hashtable with text, flags and date, plus a
                                    // from Hashtable for user messages.
                                    Hashtable ActMessage = (Hashtable)Messages[i];

                                    // Benötigte Variablen setzen
                                    string MessageText = "";
                                    string MessageTime = "";
                                    string Sender = "";
                                    string SenderLogin = "";
                                    string SenderRealName = "";
                                    string[] FormattedMessageContainer = new string[2];
                                    string SystemMessageFlag = "";
                                    // Start of the Unix epoch; adding the "date" seconds gives the
                                    // send time. For example, 90061 seconds yields 1970-01-02
                                    // 01:01:01. The DateTime has unspecified kind, so no time-zone
                                    // conversion happens here.
                                    DateTime TimeStamp = new DateTime(1970, 01, 01, 00, 00, 00, 000);

                                    // Daten aus Wurzel-Hashtable entnehmen
                                    MessageText = (string)ActMessage["text"];
                                    // Only the text "1" marks a system message; any other flags
                                    // value is handled as a user message and needs a from entry.
                                    SystemMessageFlag = ActMessage["flags"].ToString();

                                    // Falls SystemMessage gesetzt ist, wird die Nachricht als Systemnachricht abgelegt;
                                    // der Wert von "date" enthält die Sekunden seit 01.01.1970
                                    if (SystemMessageFlag.Equals("1"))
                                        {
                                        // Dateparsing durchführen in .NET-DateTime-Object
                                        Double D = Convert.ToDouble(ActMessage["date"]);
                                        TimeStamp = TimeStamp.AddSeconds(D);

                                        WebweaverResourcesClass GlobalResources = new WebweaverResourcesClass(typeof(MainForm));

                                        MessageClass Message = new MessageClass();
                                        // System messages have no sender, so the localized
                                        // system-message label is stored as SenderLogin, and
                                        // SystemMessage is set so they can be told apart.
                                        Message.SenderLogin = GlobalResources.GetString("Messenger.Systemmessage.Text");
                                        Message.MessageText = MessageText;
                                        Message.TimeStamp = TimeStamp;
                                        Message.SystemMessage = true;
                                        PluginClass.SessionInformation.RecievedMessageList.Add(Message);
                                        }
                                    else
                                        {
                                        Hashtable MessengerUser = (Hashtable)ActMessage["from"];
                                        SenderLogin = (string)MessengerUser["login"];
                                        SenderRealName = (string)MessengerUser["name_hr"];
                                        Sender = SenderRealName + " (" + SenderLogin + ")";

                                        // Dateparsing durchführen in .NET-DateTime-Object
                                        Double D = Convert.ToDouble(ActMessage["date"]);

                                        if (MainForm.WebweaverConfiguration.OSVersion.Equals("Windows") || MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
                                            {
                                            TimeStamp = TimeStamp.AddSeconds(D);
                                            }
                                        else
                                            {
                                            TimeStamp = TimeStamp.AddSeconds(D);
                                            }

                                        MessageClass Message = new MessageClass();
                                        // Only the login goes into the message; the real name read
                                        // from name_hr is not kept there.
                                        Message.SenderLogin = (string)MessengerUser["login"];
                                        Message.MessageText = MessageText;
                                        Message.TimeStamp = TimeStamp;
                                        Message.SystemMessage = false;
                                        PluginClass.SessionInformation.RecievedMessageList.Add(Message);
                                        }

                                    // Flag für Nachrichteneingang setzen
                                    MainForm.HasMessageRecieved = true;
                                    }
                                }
                            else
                            // Flag für Nachrichteneingang zurücksetzen
                                {
                                // Cleared only on a successful tick with zero messages; after a
                                // failed tick the flag keeps its previous value.
                                MainForm.HasMessageRecieved = false;
                                }
                        }
                    else
                        {
                        // Sonderbehandlung für Portalwechsel
                        if (Parameter.GetParameterValueFromHashTable("result").Equals("RETRY") && RetryInProgress.Equals(false))
                            {
                            // RETRY repeats the whole request right away in this thread, once per
                            // tick.
                            RetryInProgress = true;
                            // RetryInProgress stops the nested call from retrying again: a second
                            // RETRY there falls through to the checks below. The finally clears
                            // the flag even if the nested call throws. The return skips this
                            // call's marker step, because a nested call that completes has already
                            // done it.
                            try
                                {
                                WebServiceCommunicationThread();
                                }
                            finally
                                {
                                RetryInProgress = false;
                                }
                            return;
                            }

                        // A RESUME result takes no action and, like any other unhandled result,
                        // ends the tick with the marker advanced.
                        if (Parameter.GetParameterValueFromHashTable("result").Equals("RESUME"))
                            {
                            }

                        // Fehlermeldung des Servers anzeigen
                        if (Parameter.GetParameterValueFromHashTable("result").Equals("ERROR") && !Equals(Parameter.GetParameterValueFromHashTable("error"), ShownError))
                            {
                            // The closure captures Errorcode and GlobalResources, so the box uses
                            // these values even though it runs later on another thread. A code
                            // different from ShownError is shown at once and replaces it.
                            string Errorcode = (string)Parameter.GetParameterValueFromHashTable("error");
                            ResourceManager GlobalResources = new ResourceManager(typeof(MainForm));
                            // The error code is turned into text by the error message class; the
                            // box is shown on the dialog's thread, as UpdateUI is, and the same
                            // error again only after a request went through.
                            PluginClass.QuickMessengerDialog.BeginInvoke(new MethodInvoker(delegate { MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Errorcode), GlobalResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error); }));
                            ShownError = Errorcode;
                            }

                        // Schwerwiegende Fehlermeldung des Servers anzeigen
                        if (Parameter.GetParameterValueFromHashTable("result").Equals("FATAL") && !Equals(Parameter.GetParameterValueFromHashTable("error"), ShownError))
                            {
                            // FATAL is handled like ERROR and shares ShownError, so an ERROR and a
                            // FATAL carrying the same code produce only one box.
                            string Errorcode = (string)Parameter.GetParameterValueFromHashTable("error");
                            ResourceManager GlobalResources = new ResourceManager(typeof(MainForm));
                            PluginClass.QuickMessengerDialog.BeginInvoke(new MethodInvoker(delegate { MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Errorcode), GlobalResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error); }));
                            ShownError = Errorcode;
                            }
                        }

                        // Hashtable löschen
                    Parameter = null;

                }
                catch (Exception E)
                    {
                    // war die Abfrage der Benutzerliste noch nicht beendet, erzwinge die Abfrage dieser
                    PluginClass.SessionInformation.ThreadIsInWork = false;
                    return;
                    }

            // Zähler für die Abfrage der Benutzerliste weiterschalten
            if (PluginClass.SessionInformation.GetUserListMarker != PluginClass.SessionInformation.GETUSERLISTINTERVAL)
                {
                // Counts completed ticks since the last user-list fetch; 0 is the only value that
                // triggers get_users.
                PluginClass.SessionInformation.GetUserListMarker++;
                }
            else
                {
                // Reaching GETUSERLISTINTERVAL wraps to 0, so one cycle is GETUSERLISTINTERVAL + 1
                // ticks long.
                PluginClass.SessionInformation.GetUserListMarker = 0;
                }
            // Cleared only on paths that reach this line or the outer catch; the early returns
            // above leave it as it was.
            PluginClass.SessionInformation.ThreadIsInWork = false;
                }

        /// <summary>
        /// Die Methode dient als Callback-Methode des Timers; sie führt die Kommunikation aus und aktualisiert danach die GUI
        /// </summary>
        /// <param name="Obj"></param>
        public void DoThread(Object Obj)

            {
            // Serverauthentifizierung überprüfen
            if (MainForm.ServerAuthentification.IsInSystem.Equals(true))
                {
                // Webserviceaufruf und Verarbeitung der Antwort
                if (Monitor.TryEnter(CommunicationLock))
                    {
                    // TryEnter does not wait. If an earlier tick is still communicating, this tick
                    // skips the request but still queues the UI update below, so two ticks never
                    // change the static flags and shared lists at once. Recursive calls inside run
                    // on the thread that holds the lock.
                    try
                        {
                        WebServiceCommunicationThread();
                        }
                    finally
                        {
                        // Released in finally, so an exception from the communication cannot lock
                        // out all later ticks.
                        Monitor.Exit(CommunicationLock);
                        }
                    }

                // GUI im GUI-Thread aktualisieren
                try
                    {
                    // sicherstellen, daß der Messengerdialog erstellt worden ist
                    while (PluginClass.QuickMessengerDialog == null) {}

                    // The empty loop above spins this timer thread until
                    // PluginClass.QuickMessengerDialog is assigned. BeginInvoke then queues
                    // UpdateUI on the dialog's thread without waiting, even when this tick sent
                    // nothing. If the dialog has no window handle yet, BeginInvoke throws and the
                    // catch drops this update.
                    PluginClass.QuickMessengerDialog.BeginInvoke(new MethodInvoker(MainForm.UpdateUI));
                    }
                catch (Exception E)
                    {
                    }

                // Aufräumen des RAM-Speichers
                GC.Collect();
                // Two full collections run on every tick, so their cost recurs at the timer
                // interval.
                GC.Collect();
                 }
            else
                {
                // Timerthread beenden
                try
                    {
                    // Timer anhalten
                    PluginClass.QuickMessengerDialog.CommThread.GUITimer.Change(Timeout.Infinite, 0);
                    }
                catch (Exception E)
                    {
                    }
                }
             }


        // Zustandsflags
        private static bool WasConnectionFailureBefore = false;
        /// <summary>
        /// Set while a RETRY reply is being repeated; read only by the RETRY branch.
        /// </summary>
        private static bool RetryInProgress = false;
        // zuletzt angezeigte Fehlermeldung des Servers
        private static string ShownError = null;
        /// <summary>
        /// Guards the WebServiceCommunicationThread calls made from DoThread; it is static, so
        /// ticks from all instances share it.
        /// </summary>
        private static readonly object CommunicationLock = new object();

        // gibt an, ob die Miniaturbilder vom Server bereits geladen worden sind oder nicht
        public static bool MiniaturesLoaded = false;
        }
    }
