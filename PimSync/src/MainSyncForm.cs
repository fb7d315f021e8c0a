/*
 * Lets the user tick address books, calendars, notes and tasks on four tabs and start a sync for
 * the ticked items, and fetches the matching entries from the Webweaver web service. The start
 * handler checks that something is ticked, shows a progress form in automatic mode, and runs the
 * category syncs in a fixed order. Five fetch methods each send the same four-step request
 * (set_session, set_options, set_focus, get_entries) and differ only in the target object and in
 * where the entries are stored. Every response branch stores the returned session_id in
 * MainForm.WebweaverConfiguration.SessionId, and the next request reads it, so the calls form a
 * chain. Fetched entries are added to the form's public lists and hashtables without clearing them
 * first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using Webweaver;

namespace PimSync
{

	public partial class MainSyncForm : System.Windows.Forms.Form
	{
		#region Private Fields
		/// <summary>
		/// Its caption is set from resources in the constructor.
		/// </summary>
		private System.Windows.Forms.CheckBox ShowOnlyChangesCheckBox;
		private System.Windows.Forms.CheckBox ControlSyncChangesCheckBox;
		private System.Windows.Forms.CheckedListBox TasksCheckedListBox;
		private System.Windows.Forms.TabPage TasksTabPage;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.CheckedListBox checkedListBox4;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.CheckedListBox checkedListBox3;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckedListBox checkedListBox2;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.CheckedListBox NotesCheckedListBox;
		private System.Windows.Forms.TabPage NotesTabPage;
		private System.Windows.Forms.CheckedListBox CalendarsCheckedListBox;
		private System.Windows.Forms.TabPage CalendarTabPage;
		private System.Windows.Forms.TabPage AddressbooksTabPage;
		private System.Windows.Forms.TabControl MainTabControl;
		private System.Windows.Forms.TextBox StatusTextBox;
		/// <summary>
		/// The number of checked items here decides whether the address sync runs and how far it
		/// moves the progress bar.
		/// </summary>
		private System.Windows.Forms.CheckedListBox AddressBooksCheckedListBox;
		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.GroupBox StatusGroupBox;
		private System.Windows.Forms.Button StartSyncButton;
		/// <summary>
		/// Holds components that need disposing; it stays null until something assigns it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion Private Fields

		#region Public Fields
		/// <summary>
		/// Filled by GetContacts, one item per returned entry. Unlike the other fetch methods,
		/// GetContacts does not filter nulls, so null items can appear here.
		/// </summary>
		public ArrayList AddressArrayList = new ArrayList();
		/// <summary>
		/// Filled by GetCalendarDates in server order, keeping only entries that
		/// CreateCalendarEntry does not turn into null.
		/// </summary>
		public ArrayList CalendarEntriesArrayList = new ArrayList();
		/// <summary>
		/// Filled by GetNotes in server order, keeping only non-null results of CreateNoteEntry.
		/// </summary>
		public ArrayList NotesEntriesArrayList = new ArrayList();
		public ArrayList TasksEntriesArrayList = new ArrayList();
		public Hashtable AddressEntriesHashtable = new Hashtable();
		/// <summary>
		/// Filled by GetCalendarDatesHashtable and keyed by EntryId. A second entry with the same
		/// key makes Hashtable.Add throw, so the keys stay unique.
		/// </summary>
		public Hashtable CalendarEntriesHashtable = new Hashtable();
		public Hashtable NotesEntriesHashtable = new Hashtable();
		/// <summary>
		/// Filled by GetTasksHashtable and keyed by EntryId, so it follows the same unique-key rule
		/// as the calendar table.
		/// </summary>
		public Hashtable TasksEntriesHashtable = new Hashtable();
		public bool GotIntialized = false;
		/// <summary>
		/// When true, StartSyncButtonClick shows and advances an AutomaticSyncProgressForm during
		/// the sync.
		/// </summary>
		public bool AutomaticSyncModusActive = false;
		public int NumberOfAutomaticSyncs = 0;
		public bool NormalViewModus = false;  
		public bool ShowOnlyChangedEntries = true;
		public int NumberOfActualEntries = 50;
		#endregion Public Fields
	
		#region Constructors
		public MainSyncForm()
		{
			// Must run before the assignments below, because they dereference the control fields.
			InitializeComponent();

			// Resource keys are full dotted strings resolved against this form's type. The same
			// lookup is repeated wherever a message box needs a localized title.
			WebweaverResourcesClass WebweaverRes = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));

			this.Text = WebweaverRes.GetString("PimSync.MainSyncFormTitle.Text");
			this.AddressbooksTabPage.Text = WebweaverRes.GetString("PimSync.MainSyncForm.AddressbooksTabPage.Text");
			this.CalendarTabPage.Text = WebweaverRes.GetString("PimSync.MainSyncForm.CalendarTabPage.Text");
			this.NotesTabPage.Text = WebweaverRes.GetString("PimSync.MainSyncForm.NotesTabPage.Text");
			this.TasksTabPage.Text = WebweaverRes.GetString("PimSync.MainSyncForm.TasksTabPage.Text");
			this.ControlSyncChangesCheckBox.Text = WebweaverRes.GetString("PimSync.MainSyncForm.ControlSyncChangesCheckBox.Text");
			this.ShowOnlyChangesCheckBox.Text = WebweaverRes.GetString("PimSync.MainSyncForm.ShowOnlyChangesCheckBox.Text");
			this.StatusGroupBox.Text = WebweaverRes.GetString("PimSync.MainSyncForm.StatusGroupBox.Text"); 
			this.StartSyncButton.Text = WebweaverRes.GetString("PimSync.MainSyncForm.StartSyncButton.Text"); 
			
 
			// The handlers are attached after the texts are set, so the text changes above cannot
			// trigger them.
			this.VisibleChanged += new EventHandler(this.AddressSyncFormVisibleChanged);
			// Closing uses a CancelEventHandler, so the handler gets CancelEventArgs and can stop
			// the form from closing.
			this.Closing += new CancelEventHandler(this.AddressSyncFormClosed);
			// Reuses the static icon shared with MainForm rather than loading one for this form.
			this.Icon = MainForm.StandardIconForModules;
        }
        #endregion Constructors


		#region Event-Handlers

		private void MainStatusBarItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			
		}
		/// <summary>
		/// Hiding instead of closing keeps this instance alive, so its fields and collected entries
		/// are still there when the form is shown again.
		/// </summary>
		private void CloseButtonClick(object sender, System.EventArgs e)
		{
			// Clears the plugin's static state flag before hiding, so code reading that flag sees
			// the plugin as inactive once the window is gone.
			Plugin.PluginClass.PluginState = false;
			this.Hide();
		}

		#endregion Event-Handlers

		#region Webservice connection

		/// <summary>
		/// Fetches the calendar entries for Login and appends the accepted ones to
		/// CalendarEntriesArrayList. It returns true on success and also when the result matches
		/// none of the known values, in which case nothing is added. ERROR and FATAL return false
		/// after a message box. Any exception returns false silently, and entries appended before
		/// the exception stay in the list.
		/// </summary>
		private bool GetCalendarDates(string Login)
		{
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponse = null;
			
			try
			{
				// The first index is one call in send order, the second is one name/value pair of
				// that call, and the third picks the name [0] or the value [1]. The first pair of
				// each call is always method.
				string[][][] Functions = null;
				
				// The inner sizes 2, 2, 3 and 1 must match the number of pairs filled below. An
				// extra slot would be sent as a null inner array.
				Functions = new string[4][][];
				Functions[0] = new string[2][];
				Functions[1] = new string[2][];
				Functions[2] = new string[3][];
				Functions[3] = new string[1][];
				
				Functions[0][0] = new string[2];   
				Functions[0][0][0]="method";   
				Functions[0][0][1]="set_session";
				
				Functions[0][1] = new string[2];   
				Functions[0][1][0]="session_id";   
				// Read when the request is built, so the request carries whatever session id the
				// previous response stored.
				Functions[0][1][1]=MainForm.WebweaverConfiguration.SessionId;
				
				Functions[1][0] = new string[2];   
				Functions[1][0][0]="method";   
				Functions[1][0][1]="set_options";
				
				Functions[1][1] = new string[2];   
				Functions[1][1][0]="output";   
				// Asks for serialized output, which the response wrapper turns into values read by
				// key.
				Functions[1][1][1]="serialized";
				
				Functions[2][0] = new string[2];   
				Functions[2][0][0]="method";   
				Functions[2][0][1]="set_focus";
				
				Functions[2][1] = new string[2];   
				Functions[2][1][0]="object";   
				// Together with the login pair, this selects whose data and which object
				// get_entries returns. Here it is the calendar of Login.
				Functions[2][1][1]="calendar";
				
				Functions[2][2] = new string[2];   
				Functions[2][2][0]="login";   
				Functions[2][2][1]=Login;
				
				Functions[3][0] = new string[2];   
				Functions[3][0][0]="method";   
				Functions[3][0][1]="get_entries";


				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();

				// Sends all four calls as one request and wraps the reply so that each field can
				// be read by name.
				HandleWebWeaverWebServiceResponse=new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

				// The result is compared with the boxed boolean true, so a string "true" does not
				// match this branch. A missing result gives null, and calling Equals on it throws
				// into the catch, which returns false.
				if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					// The new session id is saved before the entries are read, so it is kept even
					// if a cast below throws.
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					// The entries field must be an ArrayList of Hashtable items. Any other shape
					// throws InvalidCastException and ends in the catch with false.
					ArrayList CalendarEntries=(ArrayList)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("entries");        

					// The condition i<=Count-1 is the same as i<Count. An empty list runs no
					// iterations and the method returns true with nothing added.
					for (int i=0;i<=CalendarEntries.Count-1;i++)
					{     
						Hashtable CalendarEntry=(Hashtable)CalendarEntries[i];
						CalendarEntryClass NewCalendarEntry=CalendarEntryClass.CreateCalendarEntry(CalendarEntry);
						// Entries for which CreateCalendarEntry returns null are dropped rather
						// than stored.
						if(NewCalendarEntry!=null)
						{
							this.CalendarEntriesArrayList.Add(NewCalendarEntry);
						}
					}
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					return GetCalendarDates(Login);

				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					return GetCalendarDates(Login);
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
		
					string Error=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");

					WebweaverResourcesClass WebweaverRes = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),WebweaverRes.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
					
					return false;
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
		
					string Error=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");

					WebweaverResourcesClass WebweaverRes = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),WebweaverRes.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
					return false;
				}


		
		
			}
			catch (Exception Ex)
			{
				return false;
			}
			// Reached after a true result, or when the result matches none of the strings above.
			return true;
		}


		/// <summary>
		/// Same request and result handling as GetCalendarDates, but focused on addresses. Entries
		/// go to AddressArrayList.
		/// </summary>
		private bool GetContacts(string Login)
		{
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponse = null;
			
			try
			{
				string[][][] Functions = null;
				
				Functions = new string[4][][];
				Functions[0] = new string[2][];
				Functions[1] = new string[2][];
				Functions[2] = new string[3][];
				Functions[3] = new string[1][];
				
				Functions[0][0] = new string[2];   
				Functions[0][0][0]="method";   
				Functions[0][0][1]="set_session";
				
				Functions[0][1] = new string[2];   
				Functions[0][1][0]="session_id";   
				Functions[0][1][1]=MainForm.WebweaverConfiguration.SessionId;
				
				Functions[1][0] = new string[2];   
				Functions[1][0][0]="method";   
				Functions[1][0][1]="set_options";
				
				Functions[1][1] = new string[2];   
				Functions[1][1][0]="output";   
				Functions[1][1][1]="serialized";
				
				Functions[2][0] = new string[2];   
				Functions[2][0][0]="method";   
				Functions[2][0][1]="set_focus";
				
				Functions[2][1] = new string[2];   
				Functions[2][1][0]="object";   
				// Selects the address object, so get_entries returns contact records.
				Functions[2][1][1]="addresses";
				
				Functions[2][2] = new string[2];   
				Functions[2][2][0]="login";   
				Functions[2][2][1]=Login;
				
				Functions[3][0] = new string[2];   
				Functions[3][0][0]="method";   
				Functions[3][0][1]="get_entries";


				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();

				HandleWebWeaverWebServiceResponse=new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

				// A true result appends every entry. Other results follow the same RETRY, RESUME,
				// ERROR and FATAL rules as the calendar fetch.
				if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
					
					ArrayList AddressEntries=(ArrayList)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("entries");        

					for (int i=0;i<=AddressEntries.Count-1;i++)
					{     
						Hashtable AddressEntry=(Hashtable)AddressEntries[i];
						// The result of CreateAddressEntry is added without a null check. Every
						// server entry therefore takes one slot, even when the factory returns
						// null.
						this.AddressArrayList.Add(AddressEntryClass.CreateAddressEntry(AddressEntry));
					}
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					return GetContacts(Login);

				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					return GetContacts(Login);
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
		
					string Error=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");

					WebweaverResourcesClass WebweaverRes = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),WebweaverRes.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
					return false;
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
		
					string Error=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");

					WebweaverResourcesClass WebweaverRes = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),WebweaverRes.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
					return false;
				}


		
		
			}
			catch (Exception Ex)
			{
				// Any exception gives false. Contacts added before the failure remain in
				// AddressArrayList.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Fetches the same calendar data as GetCalendarDates but stores it in
		/// CalendarEntriesHashtable keyed by EntryId, which allows lookup by id instead of a scan.
		/// </summary>
		public bool GetCalendarDatesHashtable(string Login)
		{
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponse = null;
			
			try
			{
				string[][][] Functions = null;
				
				Functions = new string[4][][];
				Functions[0] = new string[2][];
				Functions[1] = new string[2][];
				Functions[2] = new string[3][];
				Functions[3] = new string[1][];
				
				Functions[0][0] = new string[2];   
				Functions[0][0][0]="method";   
				Functions[0][0][1]="set_session";
				
				Functions[0][1] = new string[2];   
				Functions[0][1][0]="session_id";   
				Functions[0][1][1]=MainForm.WebweaverConfiguration.SessionId;
				
				Functions[1][0] = new string[2];   
				Functions[1][0][0]="method";   
				Functions[1][0][1]="set_options";
				
				Functions[1][1] = new string[2];   
				Functions[1][1][0]="output";   
				Functions[1][1][1]="serialized";
				
				Functions[2][0] = new string[2];   
				Functions[2][0][0]="method";   
				Functions[2][0][1]="set_focus";
				
				Functions[2][1] = new string[2];   
				Functions[2][1][0]="object";   
				Functions[2][1][1]="calendar";
				
				Functions[2][2] = new string[2];   
				Functions[2][2][0]="login";   
				Functions[2][2][1]=Login;
				
				Functions[3][0] = new string[2];   
				Functions[3][0][0]="method";   
				Functions[3][0][1]="get_entries";


				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();

				HandleWebWeaverWebServiceResponse=new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

				// Only a boxed true counts as success. The other result values are handled the
				// same way as in the list-based calendar fetch.
				if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					ArrayList CalendarEntries=(ArrayList)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("entries");        

					for (int i=0;i<=CalendarEntries.Count-1;i++)
					{     
						Hashtable CalendarEntry=(Hashtable)CalendarEntries[i];
						CalendarEntryClass NewCalendarEntry=CalendarEntryClass.CreateCalendarEntry(CalendarEntry);
						if(NewCalendarEntry!=null)
						{
							// Hashtable.Add throws on a duplicate or null EntryId. The catch then
							// returns false, and the entries added before that point stay in the
							// table. Calling this method a second time without clearing the table
							// therefore fails on the first entry that is already stored.
							this.CalendarEntriesHashtable.Add(NewCalendarEntry.EntryId,NewCalendarEntry);
						}
					}
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					// The repeated call adds to the same table. A partial fill from this attempt
					// cannot happen, because this branch is only reached when no entries were
					// processed.
					return GetCalendarDatesHashtable(Login);

				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					return GetCalendarDatesHashtable(Login);
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
		
					string Error=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");

					WebweaverResourcesClass WebweaverRes = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),WebweaverRes.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
					return false;
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
		
					string Error=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");

					WebweaverResourcesClass WebweaverRes = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),WebweaverRes.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
					return false;
				}


		
		
			}
			catch (Exception Ex)
			{
				// False after any exception, including a duplicate key raised by Add above.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Fetches Login's tasks and stores each non-null result of CreateTaskEntry in
		/// TasksEntriesHashtable, keyed by EntryId. The return values follow the same rules as the
		/// other fetch methods.
		/// </summary>
		public bool GetTasksHashtable(string Login)
		{
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponse = null;
			
			try
			{
				string[][][] Functions = null;
				
				Functions = new string[4][][];
				Functions[0] = new string[2][];
				Functions[1] = new string[2][];
				Functions[2] = new string[3][];
				Functions[3] = new string[1][];
				
				Functions[0][0] = new string[2];   
				Functions[0][0][0]="method";   
				Functions[0][0][1]="set_session";
				
				Functions[0][1] = new string[2];   
				Functions[0][1][0]="session_id";   
				Functions[0][1][1]=MainForm.WebweaverConfiguration.SessionId;
				
				Functions[1][0] = new string[2];   
				Functions[1][0][0]="method";   
				Functions[1][0][1]="set_options";
				
				Functions[1][1] = new string[2];   
				Functions[1][1][0]="output";   
				Functions[1][1][1]="serialized";
				
				Functions[2][0] = new string[2];   
				Functions[2][0][0]="method";   
				Functions[2][0][1]="set_focus";
				
				Functions[2][1] = new string[2];   
				Functions[2][1][0]="object";   
				// Selects the tasks object for get_entries.
				Functions[2][1][1]="tasks";
				
				Functions[2][2] = new string[2];   
				Functions[2][2][0]="login";   
				Functions[2][2][1]=Login;
				
				Functions[3][0] = new string[2];   
				Functions[3][0][0]="method";   
				Functions[3][0][1]="get_entries";


				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();

				HandleWebWeaverWebServiceResponse=new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

				if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					ArrayList TasksEntries=(ArrayList)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("entries");        

					for (int i=0;i<=TasksEntries.Count-1;i++)
					{     
						Hashtable TasksEntry=(Hashtable)TasksEntries[i];
						TasksEntryClass NewTasksEntry=TasksEntryClass.CreateTaskEntry(TasksEntry);
						if(NewTasksEntry!=null)
						{
							// As with the calendar table, a duplicate or null EntryId throws,
							// which ends the method with false.
							this.TasksEntriesHashtable.Add(NewTasksEntry.EntryId,NewTasksEntry);
						}
					}
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					// Retries with the session id just stored. The result of the repeated call
					// becomes this method's result.
					return GetTasksHashtable(Login);

				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
					
					return GetTasksHashtable(Login);
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
		
					string Error=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");

					WebweaverResourcesClass WebweaverRes = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),WebweaverRes.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
					return false;
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
		
					string Error=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");

					WebweaverResourcesClass WebweaverRes = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),WebweaverRes.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
					return false;
				}


		
		
			}
			catch (Exception Ex)
			{
				// Tasks added before an exception remain in the table.
				return false;
			}
			return true;
		}

		#endregion Webservice connection
		/// <summary>
		/// Starts one sync per category that has checked items, in the order addresses, calendars,
		/// notes, tasks. In automatic mode it also drives a progress bar. Any exception hides the
		/// progress form and shows the exception message, and the later categories are skipped.
		/// </summary>
		private void StartSyncButtonClick(object sender, System.EventArgs e)
		{
			// Looked up once here and reused for the warning and error box titles below.
			WebweaverResourcesClass Res = new WebweaverResourcesClass(typeof(MainSyncForm));
			AutomaticSyncProgressForm ProgressForm = null;
					
			try
			{
				// When nothing is checked on any of the four lists, the user gets a warning and
				// the method returns before any progress form is created.
				if(AddressBooksCheckedListBox.CheckedItems.Count.Equals(0) && CalendarsCheckedListBox.CheckedItems.Count.Equals(0) && NotesCheckedListBox.CheckedItems.Count.Equals(0) && TasksCheckedListBox.CheckedItems.Count.Equals(0))
				{
					MessageBox.Show(Res.GetString("PimSync.MainSyncForm.NoSyncsSelected.Text"),Res.GetString("PimSync.MainSyncForm.NoSyncsSelected.Title"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				ProgressForm = null;

				// The progress form exists only in automatic mode. Every later progress update
				// checks for null, so the normal mode skips them.
				if(AutomaticSyncModusActive.Equals(true))
				{
					// The bar's range is the total number of checked items. For example, 2 address
					// books, 1 calendar, 0 notes and 3 task lists give a Maximum of 6.
					int NumberOfSyncs=AddressBooksCheckedListBox.CheckedItems.Count+CalendarsCheckedListBox.CheckedItems.Count+NotesCheckedListBox.CheckedItems.Count+TasksCheckedListBox.CheckedItems.Count;
					ProgressForm = new AutomaticSyncProgressForm();
					ProgressForm.MainProgressBar.Maximum=NumberOfSyncs;
					ProgressForm.Show();
					// Refresh forces an immediate repaint. The sync calls that follow run on the
					// UI thread, so the form would otherwise stay unpainted until they finish.
					ProgressForm.Refresh();
				}

				// Each category runs only when it has checked items, and the bar then moves by
				// that count. In the example, the value goes to 2 after addresses and 3 after
				// calendars, skips notes, and reaches 6 after tasks.
				if(AddressBooksCheckedListBox.CheckedItems.Count>0)
				{
					StartAddressSync();
					if(ProgressForm!=null)
					{
						// The increments use the same counts as Maximum, so their sum equals
						// Maximum and Value stays within range. ProgressBar throws when Value is
						// set above Maximum.
						ProgressForm.MainProgressBar.Value=ProgressForm.MainProgressBar.Value+AddressBooksCheckedListBox.CheckedItems.Count;
					}
				}

				if(CalendarsCheckedListBox.CheckedItems.Count>0)
				{
					StartCalendarSync();
					if(ProgressForm!=null)
					{
						ProgressForm.MainProgressBar.Value=ProgressForm.MainProgressBar.Value+CalendarsCheckedListBox.CheckedItems.Count;
					}
				}

				if(NotesCheckedListBox.CheckedItems.Count>0)
				{
					StartNotesSync();
					if(ProgressForm!=null)
					{
						ProgressForm.MainProgressBar.Value=ProgressForm.MainProgressBar.Value+NotesCheckedListBox.CheckedItems.Count;
					}
				}

				if(TasksCheckedListBox.CheckedItems.Count>0)
				{
					StartTasksSync();
					if(ProgressForm!=null)
					{
						ProgressForm.MainProgressBar.Value=ProgressForm.MainProgressBar.Value+TasksCheckedListBox.CheckedItems.Count;
					}
				}
				if(ProgressForm!=null)
				{
					// Keeps the full bar visible for half a second before hiding it. This blocks
					// the UI thread for that time.
					Thread.Sleep(500);
					ProgressForm.Hide();
				}

			}
			catch (Exception Ex)
			{
				// The progress form is hidden first, so it does not stay on screen behind the
				// error box.
				if(ProgressForm!=null)
				{
					ProgressForm.Hide();
				}
				// The raw exception message is shown, unlike the fetch methods, which translate
				// server error codes.
				MessageBox.Show(Ex.Message,Res.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
			}		
		}

		
		//Webservice  
		private bool GetNotes(string Login)
		{
			// Fetches Login's notes and appends each non-null result of CreateNoteEntry to
			// NotesEntriesArrayList. The result codes, session id handling and return values
			// follow the same rules as the other fetch methods.
			HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponse = null;
			
			try
			{
				string[][][] Functions = null;
				
				Functions = new string[4][][];
				Functions[0] = new string[2][];
				Functions[1] = new string[2][];
				Functions[2] = new string[3][];
				Functions[3] = new string[1][];
				
				Functions[0][0] = new string[2];   
				Functions[0][0][0]="method";   
				Functions[0][0][1]="set_session";
				
				Functions[0][1] = new string[2];   
				Functions[0][1][0]="session_id";   
				Functions[0][1][1]=MainForm.WebweaverConfiguration.SessionId;
				
				Functions[1][0] = new string[2];   
				Functions[1][0][0]="method";   
				Functions[1][0][1]="set_options";
				
				Functions[1][1] = new string[2];   
				Functions[1][1][0]="output";   
				Functions[1][1][1]="serialized";
				
				Functions[2][0] = new string[2];   
				Functions[2][0][0]="method";   
				Functions[2][0][1]="set_focus";
				
				Functions[2][1] = new string[2];   
				Functions[2][1][0]="object";   
				// Selects the notes object for get_entries.
				Functions[2][1][1]="notes";
				
				Functions[2][2] = new string[2];   
				Functions[2][2][0]="login";   
				Functions[2][2][1]=Login;
				
				Functions[3][0] = new string[2];   
				Functions[3][0][0]="method";   
				Functions[3][0][1]="get_entries";


				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();

				HandleWebWeaverWebServiceResponse=new HandleWebWeaverWebServiceResponseClass(WebServiceCaller.RequestFunctionFromWebServiceResultObject(Functions));

				// Only a boxed true counts as success. Its entries are appended in server order.
				if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					ArrayList NotesEntries=(ArrayList)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("entries");        

					for (int i=0;i<=NotesEntries.Count-1;i++)
					{     
						Hashtable NoteEntry=(Hashtable)NotesEntries[i];
						NoteEntryClass NewNoteEntry=NoteEntryClass.CreateNoteEntry(NoteEntry);
						if(NewNoteEntry!=null)
						{
							// Appended without checking for duplicates, so calling this method
							// again adds the same notes a second time.
							this.NotesEntriesArrayList.Add(NewNoteEntry);
						}
					}
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					// Retries with the updated session id and passes the repeated call's result
					// up.
					return GetNotes(Login);

				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;

					return GetNotes(Login);
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
		
					string Error=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");

					WebweaverResourcesClass WebweaverRes = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					
					// The box is modal, so the method returns false only after the user dismisses
					// it.
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),WebweaverRes.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
					return false;
				}
				else if(HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
				{
					string SessionId=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
		
					string Error=(string)HandleWebWeaverWebServiceResponse.GetParameterValueFromHashTable("error");

					WebweaverResourcesClass WebweaverRes = new WebweaverResourcesClass(typeof(PimSync.MainSyncForm));
					
					MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),WebweaverRes.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
					return false;
				}


		
		
			}
			catch (Exception Ex)
			{
				// Any exception gives false without a message. Notes appended before it stay in
				// the list.
				return false;
			}
			// Reached after a true result, or when the result matches none of the handled strings.
			return true;
		}
	}
}
