/*
 * Runs the notes synchronisation between an Outlook notes folder and the Webweaver server for each
 * sync profile the user has checked. StartNotesSync attaches to the running Outlook, checks the
 * profile's target folder, loads the server notes, reads the Outlook folder through
 * GetItemsInOutlookFolderHashtable and lets PimEntryClass.CheckSyncMode give each entry a
 * SyncMode. The resulting list can be reviewed in ControlSyncItemsForm, is then sorted into
 * per-action lists for the server and Outlook helpers, and their returned counts are written to
 * StatusTextBox. NotesEntriesArrayList and NotesEntriesHashtable are form fields shared with those
 * helpers and are cleared for every profile. AddWebWeaverNotesInParts splits server writes into
 * batches, while AddWebWeaverNote sends one note and keeps the stored session id current from
 * every reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Digionline.Outlook.Interop;

using Webweaver;
using AddinExpress.Outlook;


namespace PimSync
{
	public partial class MainSyncForm : System.Windows.Forms.Form
	{
		#region Methods of the class

		/// <summary>
		/// Builds a map from Outlook EntryID to the converted entry object for all items of a
		/// folder. The folder is fetched again by its EntryID, and its Items are walked with
		/// 1-based indexes as Outlook collections use. Each item is tried as appointment, contact,
		/// note and task in that order. A failed cast throws and moves on to the next type, and an
		/// item matching none of them is left out without any error.
		/// </summary>
		public Hashtable GetItemsInOutlookFolderHashtable(MAPIFolder OutlookFolder, Application Outlook)
		{
			Hashtable Items_Hashtable = new Hashtable();
			Items itms = Outlook.Session.GetFolderFromID(OutlookFolder.EntryID).Items;

            for (int i = 1; i <= itms.Count; i++)
            {
                AppointmentItem CalendarEntry;
                ContactItem AddressEntry;
                NoteItem NoteEntry;
                TaskItem TaskEntry;
                try
                {
                    CalendarEntry = (AppointmentItem)itms[i];
                    // Only appointments starting after the current time are kept. Past
                    // appointments cause no exception, so they are skipped without falling through
                    // to the other casts.
                    if (CalendarEntry.Start > DateTime.Now)
                    {
						// Hashtable.Add throws on a duplicate EntryID. That exception is caught
						// like a failed cast, the remaining casts then fail as well, and the item
						// is dropped.
						Items_Hashtable.Add(CalendarEntry.EntryID, CalendarEntryClass.CreateCalendarEntry(CalendarEntry));
					}
					if (CalendarEntry.IsRecurring.Equals(true))
                    {
                    }
                }
                catch (Exception)
                {
                    // Reached when the item is not an appointment, or when converting or adding it
                    // threw.
                    try
                    {
                        AddressEntry = (ContactItem)itms[i];
                        Items_Hashtable.Add(AddressEntry.EntryID, AddressEntryClass.CreateAddressEntry(AddressEntry));
                        AddressEntry = null;
                    }
                    catch (Exception)
                    {
                        try
                        {
                            NoteEntry = (NoteItem)itms[i];
                            Items_Hashtable.Add(NoteEntry.EntryID, NoteEntryClass.CreateNoteEntry(NoteEntry));
                        }
                        catch (Exception)
                        {
                            try
                            {
                                TaskEntry = (TaskItem)itms[i];
                                Items_Hashtable.Add(TaskEntry.EntryID, TasksEntryClass.CreateTaskEntry(TaskEntry));
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }
            // An empty folder gives an empty table. The caller reports its Count as the number of
            // items read from Outlook.
            return Items_Hashtable;
		}
		/// <summary>
		/// Synchronises every checked entry of NotesCheckedListBox in list order. Each pass
		/// attaches to Outlook, validates the folder, loads both sides, computes the plan and may
		/// let the user review it, then applies it and reports the counts. Failures inside a pass
		/// are caught for that pass, so the loop goes on with the next checked profile.
		/// </summary>
		private void StartNotesSync()
		{
			WebweaverResourcesClass Webweaver_Resources_Object = new WebweaverResourcesClass(typeof(MainSyncForm));
			NotesEntriesArrayList.Clear();
			NotesEntriesHashtable.Clear();

            Application SystemOutlook = null;
            SecurityManager OutlookSecurityManager = null;
            // Keeps the Outlook-unavailable message to one showing per call, however many profiles
            // fail.
            bool OutlookIsNotAvaiableShowed = false;
            for (int i = 0; i <= (NotesCheckedListBox.CheckedItems.Count - 1); i++)
            {
                try
                {
                    // Each checked item is a SyncObjectClass that carries the profile name, login
                    // and target folder used below.
                    SyncObjectClass SyncObject = (SyncObjectClass)NotesCheckedListBox.CheckedItems[i];
                    //Display the Status
                    string StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.HandleSync.Text");
                    // Every %1 and %2 in the localized status template is replaced by the profile
                    // name and login.
                    StatusText = StatusText.Replace("%1", SyncObject.Name);
                    StatusText = StatusText.Replace("%2", SyncObject.Login);
                    StatusTextBox.AppendText(StatusText);

                    //Open Outlook
                    SystemOutlook = (Application)Marshal.GetActiveObject("Outlook.Application");
                    // GetActiveObject above attaches only to an Outlook instance that is already
                    // running and throws otherwise. The outer catch turns that exception into the
                    // unavailable message.
                    System.Threading.Thread.Sleep(1000);
                    // The Add-in Express security manager is connected to this Outlook instance
                    // and turns off object model warnings for the pass. They are turned back on
                    // only when the pass reaches its end normally.
                    OutlookSecurityManager = new SecurityManager();
                    OutlookSecurityManager.ConnectTo(SystemOutlook);
                    System.Threading.Thread.Sleep(100);
                    OutlookSecurityManager.DisableOOMWarnings = true;

                    // Cleared again for each profile, so entries from an earlier profile are not
                    // carried into this one.
                    NotesEntriesArrayList.Clear();
                    NotesEntriesHashtable.Clear();

                    // Each return below leaves the whole method, not just this pass. Later checked
                    // profiles and the final unchecking step are then not reached.
                    if (SyncObject.DestinationFolder.Equals("").Equals(true))
                    {
                        MessageBox.Show(Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.NoSyncTargetSet.Text"), Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.NoSyncTargetSet.Title"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // The folder is resolved from DestinationFolderId, while the emptiness test
                    // above reads DestinationFolder.
                    MAPIFolder OutlookFolder = SystemOutlook.GetNamespace("MAPI").GetFolderFromID(SyncObject.DestinationFolderId);
                    if (OutlookFolder == null)
                    {
                        return;
                    }

                    // Only folders whose default item type is note are accepted.
                    if (OutlookFolder.DefaultItemType.Equals(OlItemType.olNoteItem).Equals(false))
                    {
                        MessageBox.Show(Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Text"), Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.WrongOutlookFolderSelected.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.LoadingNotesFrom Server");
                    StatusTextBox.AppendText(StatusText + "...");
                    StatusTextBox.ScrollToCaret();
                    //Load Notes on web server
                    if (GetNotesHashtable(SyncObject.Login).Equals(true))
                    {
                        // Reached only when GetNotesHashtable returns true. The count shown is
                        // that of NotesEntriesHashtable after the load.
                        StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesFrom ServerRead.Text");
                        StatusText = StatusText.Replace("%1", NotesEntriesHashtable.Count.ToString());
                        StatusTextBox.AppendText(StatusText + Environment.NewLine);

                        StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.ReadingEntriesFromOutlookFolder.Text");
                        StatusTextBox.AppendText(StatusText + " ..." + Environment.NewLine);
                        // Keys are Outlook EntryIDs and values are the converted entry objects,
                        // ready to be compared with the server table.
                        Hashtable Outlook_Item_Hashtable = GetItemsInOutlookFolderHashtable(OutlookFolder, SystemOutlook);

                        StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesFromOutlookRead.Text");
                        StatusText = StatusText.Replace("%1", Outlook_Item_Hashtable.Count.ToString());
                        StatusTextBox.AppendText(StatusText + Environment.NewLine);

                        StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.CalculateSync.Text");
                        StatusTextBox.AppendText(StatusText + " ... ");
                        // Starts empty, so a failed CheckSyncMode still leaves a list to hand on.
                        ArrayList SyncEntries_ArrayList = new ArrayList();
                        bool SyncModesComputed = true;
                        try
                        {
                            // Pairs the server notes with the Outlook items and returns the list
                            // of entries that the loop below reads as SingleSyncObject. If it
                            // throws, the list stays empty, the status says canceled and nothing
                            // is written.
                            SyncEntries_ArrayList = PimEntryClass.CheckSyncMode(NotesEntriesHashtable, Outlook_Item_Hashtable, SyncObject.Login, 1, 2);
                        }
                        catch (Exception)
                        {
                            SyncModesComputed = false;
                        }

                        if (SyncModesComputed)
                        {
                            StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.Ready.Text");
                        }
                        else
                        {
                            StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.SyncCanceled.Text");
                        }
                        StatusTextBox.AppendText(StatusText + Environment.NewLine);

                        // DoSync starts from whether the plan was computed, and the review dialog
                        // can only switch it off.
                        bool DoSync = SyncModesComputed;
                        // With review on, the plan is loaded into ControlSyncItemsForm. The dialog
                        // is skipped when its list view holds no items, and the computed list is
                        // then used as it is.
                        if (ControlSyncChangesCheckBox.Checked.Equals(true))
                        {
                            ControlSyncItemsForm ControlSyncItems_Form = new ControlSyncItemsForm();
                            ControlSyncItems_Form.SetForm(SyncEntries_ArrayList, SyncObject, 2);
                            if (ControlSyncItems_Form.PimItemsListView.Items.Count > 0)
                            {
                                //Display the Form
                                if (ControlSyncItems_Form.ShowDialog().Equals(DialogResult.Cancel).Equals(true))
                                {
                                    // Cancel stops this profile's writes, but the pass still
                                    // continues to the cleanup below.
                                    StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.SyncCanceled.Text");
                                    StatusTextBox.AppendText(StatusText + Environment.NewLine);
                                    DoSync = false;
                                }
                                else
                                {
                                    // After the dialog is accepted, the computed list is taken
                                    // only if NotesEntriesArrayList is still empty at that point.
                                    if (NotesEntriesArrayList.Count.Equals(0))
                                    {
                                        NotesEntriesArrayList = SyncEntries_ArrayList;
                                    }
                                }
                                this.Refresh();
                            }
                            else
                            {
                                NotesEntriesArrayList = SyncEntries_ArrayList;
                            }
                        }
                        else
                        {
                            NotesEntriesArrayList = SyncEntries_ArrayList;
                        }


                        // Any exception while applying the plan is swallowed. It also skips the
                        // remaining steps and the count report for this profile.
                        try
                        {
                            //Do the Sync if needed
                            if (DoSync.Equals(true))
                            {
                                // One list per action. Only Outlook overrides are applied inside
                                // the loop; everything else runs after it.
                                ArrayList WriteToServer_ArrayList = new ArrayList();
                                ArrayList DeleteNotesOnServer = new ArrayList();
                                ArrayList OverrideNotesOnServer_ArrayList = new ArrayList();
                                ArrayList WriteToOutlook_ArrayList = new ArrayList();
                                ArrayList DeleteNotesInOutlook = new ArrayList();
                                ArrayList NoSyncSend = new ArrayList();

                                int NumberOfNotesAddedToOutlook = 0;
                                int NumberOfNotesAddedToServer = 0;
                                int NumberOfNotesOverriddenOutlook = 0;
                                int NumberOfNotesOverriddenServer = 0;
                                int NumberOfNotesDeletedInOutlook = 0;
                                int NumberOfNotesDeletedOnServer = 0;
                                int NumberOfNotesNotChanged = 0;
                                int NumberOfNotesNotUsedSync = 0;

                                // Sorts each entry into the list for its SyncMode. NothingToDo
                                // entries are only counted.
                                for (int SyncEntryCount = 0; SyncEntryCount <= (NotesEntriesArrayList.Count - 1); SyncEntryCount++)
                                {
                                    SingleSyncObject SSO = (SingleSyncObject)NotesEntriesArrayList[SyncEntryCount];
                                    // Every entry gets the profile login before any helper uses
                                    // it.
                                    SSO.ServerLogin = SyncObject.Login;
                                    if (SSO.SyncMode.Equals(SyncMode.NothingToDo))
                                    {
                                        ++NumberOfNotesNotChanged;
                                    }
                                    if (SSO.SyncMode.Equals(SyncMode.NoSync))
                                    {
                                        NoSyncSend.Add(SSO);
                                    }
                                    if (SSO.SyncMode.Equals(SyncMode.WriteToPIM))
                                    {
                                        WriteToOutlook_ArrayList.Add(SSO);
                                    }
                                    if (SSO.SyncMode.Equals(SyncMode.OverrideOnPIM))
                                    {
                                        // Overrides in Outlook are done here, one entry at a time.
                                        // The existing note is deleted first, and the new one is
                                        // added only if that delete returned true. The counter
                                        // grows only when both steps succeed.
                                        if (DeleteOutlookNoteEntry(SSO, OutlookFolder).Equals(true))
                                        {
                                            if (AddOutlookNoteEntry(SSO, OutlookFolder, SystemOutlook).Equals(true))
                                            {
                                                ++NumberOfNotesOverriddenOutlook;
                                            }
                                        }
                                    }
                                    if (SSO.SyncMode.Equals(SyncMode.WriteToServer))
                                    {
                                        WriteToServer_ArrayList.Add(SSO);
                                    }
                                    if (SSO.SyncMode.Equals(SyncMode.OverrideOnServer))
                                    {
                                        OverrideNotesOnServer_ArrayList.Add(SSO);
                                    }
                                    if (SSO.SyncMode.Equals(SyncMode.DeleteOnPIM))
                                    {
                                        DeleteNotesInOutlook.Add(SSO);
                                    }
                                    if (SSO.SyncMode.Equals(SyncMode.DeleteOnServer))
                                    {
                                        DeleteNotesOnServer.Add(SSO);
                                    }
                                }

                                //Add Web Weaver Notes
                                NumberOfNotesAddedToServer = AddWebWeaverNotesInParts(WriteToServer_ArrayList, SyncObject.Login);
                                // The server steps run in this order: batched add, delete, batched
                                // change, and then the NoSync entries passed to
                                // AddNoSyncDatabaseEntries. Each helper returns the number of
                                // entries it handled.
                                NumberOfNotesDeletedOnServer = DeleteWebWeaverNotes(DeleteNotesOnServer, SyncObject.Login);
                                NumberOfNotesOverriddenServer = ChangeWebWeaverNotesInParts(OverrideNotesOnServer_ArrayList, SyncObject.Login);

                                NumberOfNotesNotUsedSync = AddNoSyncDatabaseEntries(NoSyncSend);

                                //Add Outlook Items
                                NumberOfNotesAddedToOutlook = AddOutlookNoteEntries(WriteToOutlook_ArrayList, OutlookFolder, SystemOutlook);
                                // Outlook additions and deletions run after all the server steps.
                                NumberOfNotesDeletedInOutlook = DeleteOutlookNoteEntries(DeleteNotesInOutlook, OutlookFolder);

                                StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesAddedToOutlook.Text");
                                // A count of 3, for example, replaces every %1 in the localized
                                // template with 3.
                                StatusText = StatusText.Replace("%1", NumberOfNotesAddedToOutlook.ToString());
                                StatusTextBox.AppendText(StatusText + Environment.NewLine);

                                StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesOverriddenInOutlook.Text");
                                StatusText = StatusText.Replace("%1", NumberOfNotesOverriddenOutlook.ToString());
                                StatusTextBox.AppendText(StatusText + Environment.NewLine);

                                StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesAddedToServer.Text");
                                StatusText = StatusText.Replace("%1", NumberOfNotesAddedToServer.ToString());
                                StatusTextBox.AppendText(StatusText + Environment.NewLine);

                                StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesOverriddenOnServer.Text");
                                StatusText = StatusText.Replace("%1", NumberOfNotesOverriddenServer.ToString());
                                StatusTextBox.AppendText(StatusText + Environment.NewLine);

                                StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesDeletedInOutlook.Text");
                                StatusText = StatusText.Replace("%1", NumberOfNotesDeletedInOutlook.ToString());
                                StatusTextBox.AppendText(StatusText + Environment.NewLine);

                                StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncFormStatusTextBox.NumberOfNotesDeletedOnServer.Text");
                                StatusText = StatusText.Replace("%1", NumberOfNotesDeletedOnServer.ToString());
                                StatusTextBox.AppendText(StatusText);

                                StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesNotChanged.Text");
                                StatusText = StatusText.Replace("%1", NumberOfNotesNotChanged.ToString());
                                StatusTextBox.AppendText(StatusText + Environment.NewLine);

                                StatusText = Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.StatusTextBox.NumberOfNotesNotUsedSync.Text");
                                StatusText = StatusText.Replace("%1", NumberOfNotesNotUsedSync.ToString());
                                StatusTextBox.AppendText(StatusText + Environment.NewLine);
                                StatusTextBox.ScrollToCaret();
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        StatusTextBox.ScrollToCaret();
                    }

                    // Turns the Outlook warnings back on, drops this pass's references and forces
                    // a garbage collection before the next profile attaches again.
                    OutlookSecurityManager.DisableOOMWarnings = false;
                    OutlookSecurityManager = null;
                    SystemOutlook = null;
                    System.GC.Collect();
                }
                catch (Exception)
                {
                    // Catches any failure of the pass, including GetActiveObject when Outlook is
                    // not running. The message appears for the first failure only, and the loop
                    // continues with the next checked profile.
                    if (OutlookIsNotAvaiableShowed.Equals(false))
                    {
                        MessageBox.Show(Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Text"), Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.OutlookIsNotAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        OutlookIsNotAvaiableShowed = true;
                    }
                }
            }

            // Unless the plugin keeps selections, every profile is unchecked once all checked
            // profiles have run.
            if (PimSync.Plugin.PluginClass.SaveSelectedSyncsAtClosing.Equals(false))
            {
                for (int i = 0; i <= (NotesCheckedListBox.Items.Count - 1); i++)
                {
                    NotesCheckedListBox.SetItemChecked(i, false);
                }
            }
        }
        
        #endregion

        #region Funtions to access the web in Webweaver

        /// <summary>
        /// Sends one note to the server as a chain of four calls and returns whether it was stored.
        /// Each call is an array of name/value pairs whose first pair names the method: set_session
        /// with the current session id, set_options for serialized output, set_focus on the notes
        /// object of the login, and add_entry with title, text and color. A successful reply also
        /// records the server and Outlook entry pairing in XMLStoreClass.
        /// </summary>
        private bool AddWebWeaverNote(SingleSyncObject SyncObject, string Login)
        {
            // NE is the object held by SyncObject, so the text change below remains on it after
            // the call.
            NoteEntryClass NE = (NoteEntryClass)SyncObject.SyncObject;
            HandleWebWeaverWebServiceResponseClass XMLResponseObject = null;
            try
            {
                //Collector array list Array[LineCount] [Name,Value]
                string[][][] ParameterArrayList = null;
                // Four calls with two, two, three and four pairs. The pairs after method are that
                // call's arguments.
                ParameterArrayList = new string[4][][];

                ParameterArrayList[0] = new string[2][];
                ParameterArrayList[1] = new string[2][];
                ParameterArrayList[2] = new string[3][];
                ParameterArrayList[3] = new string[4][];

                ParameterArrayList[0][0] = new string[2];
                ParameterArrayList[0][0][0] = "method";
                ParameterArrayList[0][0][1] = "set_session";

                ParameterArrayList[0][1] = new string[2];
                ParameterArrayList[0][1][0] = "session_id";
                ParameterArrayList[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                ParameterArrayList[1][0] = new string[2];
                ParameterArrayList[1][0][0] = "method";
                ParameterArrayList[1][0][1] = "set_options";

                ParameterArrayList[1][1] = new string[2];
                ParameterArrayList[1][1][0] = "output";
                ParameterArrayList[1][1][1] = "serialized";

                ParameterArrayList[2][0] = new string[2];
                ParameterArrayList[2][0][0] = "method";
                ParameterArrayList[2][0][1] = "set_focus";

                ParameterArrayList[2][1] = new string[2];
                ParameterArrayList[2][1][0] = "object";
                ParameterArrayList[2][1][1] = "notes";

                ParameterArrayList[2][2] = new string[2];
                ParameterArrayList[2][2][0] = "login";
                ParameterArrayList[2][2][1] = Login;

                ParameterArrayList[3][0] = new string[2];
                ParameterArrayList[3][0][0] = "method";
                ParameterArrayList[3][0][1] = "add_entry";

                ParameterArrayList[3][1] = new string[2];
                ParameterArrayList[3][1][0] = "title";
                ParameterArrayList[3][1][1] = NE.Title;

                // When the text begins with a non-empty title, the title and the whitespace after
                // it are cut from the text. For example, title "Shopping" with text
                // "Shopping\r\nmilk" leaves "\r\nmilk" after Remove, and then "milk" after
                // TrimStart.
                if (NE.Title.Equals("").Equals(false))
                {
                    if (NE.Text.StartsWith(NE.Title).Equals(true))
                    {
                        NE.Text = NE.Text.Remove(0, NE.Title.Length);
                        NE.Text = NE.Text.TrimStart();
                    }
                }

                ParameterArrayList[3][2] = new string[2];
                ParameterArrayList[3][2][0] = "text";
                // Filled after the trimming, so the server receives the shortened text.
                ParameterArrayList[3][2][1] = NE.Text;

                ParameterArrayList[3][3] = new string[2];
                ParameterArrayList[3][3][0] = "color";
                ParameterArrayList[3][3][1] = NE.Color.ToString();

                // The reply is parsed into a Hashtable, which
                // HandleWebWeaverWebServiceResponseClass reads by parameter name.
                WebServiceCallerClass WebCall = new WebServiceCallerClass();
                XMLResponseObject = new
                    HandleWebWeaverWebServiceResponseClass((Hashtable)WebCall.RequestFunctionFromWebServiceResultObject(ParameterArrayList));

                // The result is compared with a boxed true first. Later branches cast it to
                // string, so a result that is neither true nor a string makes the cast throw, and
                // the catch returns false.
                if (XMLResponseObject.GetParameterValueFromHashTable("result").Equals(true).Equals(true))
                {
                    // Every reply branch stores the returned session_id in the shared
                    // configuration, so the next request sends it.
                    string SessionId = (string)(XMLResponseObject.GetParameterValueFromHashTable("session_id"));
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

                    // The entry returned by the server is parsed. Its id and its created and
                    // modified dates are stored together with the username, the login and the
                    // Outlook note's id and dates.
                    NoteEntryClass NoteEnt = NoteEntryClass.CreateNoteEntry((Hashtable)(XMLResponseObject.GetParameterValueFromHashTable("entry")));

                    XMLStoreClass XMLStore = new XMLStoreClass();
                    XMLStore.InsertSyncEntry(Webweaver.MainForm.WebweaverConfiguration.Username,
                                2,
                                Login,
                                NoteEnt.EntryId.ToString(),
                                NoteEnt.CreatedData.CreatedDate.ToString(),
                                NoteEnt.ModifiedData.ModifiedDate.ToString(),
                                NE.EntryId,
                                NE.CreatedData.CreatedDate.ToString(),
                                NE.ModifiedData.ModifiedDate.ToString());
                }
                else if (((string)XMLResponseObject.GetParameterValueFromHashTable("result")).Equals("RETRY").Equals(true))
                {
                    string SessionId = (string)(XMLResponseObject.GetParameterValueFromHashTable("session_id"));
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                    // RETRY and RESUME both store the new session and send the same note again
                    // through a recursive call. That call's result becomes the result here.
                    return AddWebWeaverNote(SyncObject, Login);
                }
                else if (((string)XMLResponseObject.GetParameterValueFromHashTable("result")).Equals("RESUME").Equals(true))
                {
                    string SessionId = (string)(XMLResponseObject.GetParameterValueFromHashTable("session_id"));
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                    return AddWebWeaverNote(SyncObject, Login);
                }
                else if (((string)XMLResponseObject.GetParameterValueFromHashTable("result")).Equals("ERROR").Equals(true))
                {
                    string SessionId = (string)(XMLResponseObject.GetParameterValueFromHashTable("session_id"));
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                    string ErrorCode = (string)(XMLResponseObject.GetParameterValueFromHashTable("error"));
                    WebweaverResourcesClass Webweaver_Resources_Object = new WebweaverResourcesClass(typeof(MainSyncForm));
                    // ERROR and FATAL show the localized message for the returned error code and
                    // report failure to the caller.
                    MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorCode), Webweaver_Resources_Object.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else if (((string)XMLResponseObject.GetParameterValueFromHashTable("result")).Equals("FATAL").Equals(true))
                {
                    string SessionId = (string)(XMLResponseObject.GetParameterValueFromHashTable("session_id"));
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
                    string ErrorCode = (string)(XMLResponseObject.GetParameterValueFromHashTable("error"));
                    WebweaverResourcesClass Webweaver_Resources_Object = new WebweaverResourcesClass(typeof(MainSyncForm));
                    MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorCode), Webweaver_Resources_Object.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception)
            {
                // Any exception, such as a failed web call or an unexpected reply type, gives
                // false.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Adds notes to the server in batches of NumberOfActualEntries entries and returns the sum
        /// of the counts from AddWebWeaverNotes. An empty list returns 0 before any write rights
        /// are checked.
        /// </summary>
        private int AddWebWeaverNotesInParts(ArrayList SyncObjects, string Login)
        {
            WebweaverResourcesClass Webweaver_Resources_Object = new WebweaverResourcesClass(typeof(MainSyncForm));
            int SyncObjects_Count = SyncObjects.Count;
            if (SyncObjects_Count.Equals(0))
            {
                return 0;
            }

			// Without write rights for the notes object on this login, a message is shown and
			// nothing is sent.
			if (CheckWebWeaverRightsForWrite(Login, "notes").Equals(false))
			{
				MessageBox.Show(Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"), Webweaver_Resources_Object.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

            int NumberOfNotesAddedToServer = 0;
            try
            {
                // Walks the list by batch start index. With 25 entries and a batch size of 10, the
                // ranges are 0–9, 10–19 and then 20–24. The last batch is cut short because 20 +
                // 10 is greater than the last index, 24. The counter then reaches 30 and the loop
                // ends.
                int SyncObjectsCounter = 0;
                while (SyncObjectsCounter <= (SyncObjects.Count - 1))
                {
                    ArrayList SOs = new ArrayList();
                    if (SyncObjectsCounter + NumberOfActualEntries > (SyncObjects.Count - 1))
                    {
                        SOs = SyncObjects.GetRange(SyncObjectsCounter, (SyncObjects.Count - SyncObjectsCounter));
                    }
                    else
                    {
                        SOs = SyncObjects.GetRange(SyncObjectsCounter, NumberOfActualEntries);
                    }
                    NumberOfNotesAddedToServer = NumberOfNotesAddedToServer + AddWebWeaverNotes(SOs, Login);
                    SyncObjectsCounter = SyncObjectsCounter + NumberOfActualEntries;
                }
            }
            catch (Exception)
            {
            }
            // The catch keeps the running total, so counts from batches that finished still hold
            // if a later batch throws.
            return NumberOfNotesAddedToServer;
		}

        #endregion
    }
}
