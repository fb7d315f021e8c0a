/*
 * Shows the planned synchronisation actions for one kind of item (addresses, calendar entries,
 * notes or tasks) between a server account and a local PIM program, and lets the user adjust them
 * before they run. SetForm must be called first. It turns each SingleSyncObject into a list row
 * that shows the localized mode text and keeps the object in its Tag, and it can park unchanged or
 * excluded rows out of view. OkButtonClick maps each checked row's text back to a SyncMode and
 * hands the resulting list, with the parked objects appended, to the plugin's main form.
 */
using System;
using System.Resources;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using DDay.iCal;
using DDay.iCal.Serialization;
using DDay.iCal.Serialization.iCalendar;
using Webweaver;
using WebWeaver;

namespace PimSync
{
	/// <summary>
	/// Modal dialog form. The constructor used fixes PIMProgramName, and every later choice between
	/// the Outlook and Thunderbird mode texts depends on it.
	/// </summary>
	public class ControlSyncItemsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Keeps the list handed to SetForm. The rows refer to its objects through their Tag.
		/// </summary>
		private ArrayList Items;
		private Label SeparatorLabel;
		private ComboBox SyncOnlyToOneSideComboBox;
		private CheckBox SyncOnlyToOneSideCheckBox;
		private CheckBox SelectAllSyncItemsCheckBox;
		private PictureBox ServerIconPictureBox;
		private PictureBox PIMIconPictureBox;
		private Label PlattformInformationLabel;
		private Label PIMInformationLabel;
		private Panel SyncInformationPanel;
		private Label NumberOfItemsLabel;
		private ColumnHeader SyncModusColumnHeader;
		private ColumnHeader TypeColumnHeader;
		private ColumnHeader PimElementNameColumnHeader;
		/// <summary>
		/// Static, so it is shared by every instance. It counts how many dialogs have been prepared
		/// during the current round of automatic syncs, so that SetForm can show the step number in
		/// the title. SetForm sets it back to 0 after the last step.
		/// </summary>
		public static int ActualAutomaticSync = 0;
		
		/// <summary>
		/// Item kind stored by SetForm: 0 addresses, 1 calendar entries, 2 notes, 3 tasks. It
		/// decides which SyncObjectType rows are built from and which main-form list OkButtonClick
		/// replaces. Any other value builds no rows and writes no list.
		/// </summary>
		private int SyncItemType = 0;
		/// <summary>
		/// Rows whose objects have nothing to do. They are kept here instead of in the list view
		/// when the main form asks for changed entries only. OkButtonClick still passes their
		/// objects on, with the mode they came with.
		/// </summary>
		private ArrayList NotChangedItems = new ArrayList();
		/// <summary>
		/// Rows whose objects are excluded from synchronisation (SyncMode.NoSync). They are parked
		/// here under the same changed-entries-only rule and also passed on unchanged by
		/// OkButtonClick.
		/// </summary>
		private ArrayList NoSyncItems = new ArrayList();
		/// <summary>
		/// Default used by the parameterless constructor, which always fills the mode combo with
		/// the Outlook texts. Every mode lookup tests for exactly "Outlook" or "Thunderbird". With
		/// any other name, the PIM-side mode texts are never set.
		/// </summary>
		private string PIMProgramName = "Outlook";
		/// <summary>
		/// Mirrors whether the one-direction checkbox is checked;
		/// SyncOnlyToOneSideCheckBoxCheckedChanged keeps it in step.
		/// </summary>
		private bool SyncOnlyToOneSide = false;
		
		/// <summary>
		/// Public list view with an embedded SyncModeComboBox for editing a row's mode. The
		/// constructors fill that combo and hook its VisibleChanged event.
		/// </summary>
		public EditListView PimItemsListView;
		private Button DismissButton;
		private Button OkButton;
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Builds the form for Outlook. InitializeComponent must run first, because every later
		/// line writes to controls it creates.
		/// </summary>
		public ControlSyncItemsForm()
		{
			InitializeComponent();
			
			// Localize
			Webweaver.WebweaverResourcesClass Resource = new Webweaver.WebweaverResourcesClass( typeof( PimSync.ControlSyncItemsForm ) );
			
			// These eleven entries are the exact strings that rows carry in their third column.
			// Changing one here without changing the matching texts in SetForm and OkButtonClick
			// would stop rows from mapping back to a SyncMode.
			this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"));
			this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
			this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"));
			this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"));
			this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"));
			this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
			this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
			// The three blocked-on-server texts are offered too, so a row that starts in one of
			// those modes can show its own text in the combo.
			this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text"));
			this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text"));
			this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text"));
			this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"));
			
			// Column captions replace the German designer defaults set in InitializeComponent.
			this.SyncModusColumnHeader.Text = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModusColumnHeader.Text");
			this.TypeColumnHeader.Text = Resource.GetString("PimSync.ControlSyncItemsForm.TypeColumnHeader.Text");
			this.PimElementNameColumnHeader.Text = Resource.GetString("PimSync.ControlSyncItemsForm.PimElementNameColumnHeader.Text");
			// Default title. SetForm replaces it with a numbered title while automatic sync is
			// active.
			this.Text = Resource.GetString("PimSync.ControlSyncItemsFormTitle.Text");
			this.OkButton.Text = Resource.GetString("PimSync.ControlSyncItemsForm.OkButton.Text");
			this.DismissButton.Text = Resource.GetString("PimSync.ControlSyncItemsForm.DismissButton.Text");
			// Only this constructor localizes the select-all checkbox. The named-PIM constructor
			// keeps the designer text.
			this.SelectAllSyncItemsCheckBox.Text = Resource.GetString("PimSync.ControlSyncItemsForm.SelectAllSyncItemsCheckBox.Text");
			// Both handlers are attached here rather than in InitializeComponent. The combo
			// handler is the one that narrows the choices to the selected row.
			this.VisibleChanged += new System.EventHandler(this.ControlSyncItemsFormVisibleChanged);
			this.PimItemsListView.SyncModeComboBox.VisibleChanged += new System.EventHandler(this.SyncModeComboBoxVisibleChanged);
			
			// Prüfen, ob automatische Synchronisation aktiv ist
			if(Plugin.PluginClass.MainForm.AutomaticSyncModusActive.Equals(true))
			{	
				// During automatic sync the dialog centres on the screen instead of on its parent,
				// overriding the CenterParent value set by InitializeComponent.
				this.StartPosition = FormStartPosition.CenterScreen;
			}
			
			// Sonderfall für MacOS
			if(Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				// On MacOS the window is made 15 pixels taller; the width is kept.
				this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 15);
			}
		}
		
		/// <summary>
		/// Builds the form for the named PIM program. Only "Outlook" and "Thunderbird" fill the
		/// mode combo. For any other name it stays empty, and the PIM-side mode texts in rows are
		/// left unset.
		/// </summary>
		public ControlSyncItemsForm(String PIMName)
		{
			InitializeComponent();
			
			// Stored before anything else, because the combo entries below and every later mode
			// lookup in the form branch on it.
			this.PIMProgramName = PIMName;
			
			//Localize
			this.PimItemsListView.SyncModeComboBox.Visible = false;
			Webweaver.WebweaverResourcesClass Resource = new Webweaver.WebweaverResourcesClass( typeof( PimSync.ControlSyncItemsForm ) );
			
			// The Outlook list has the same eleven entries in the same order as the parameterless
			// constructor.
			if(this.PIMProgramName.Equals("Outlook"))
			{
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"));
			}
			
			// The Thunderbird list mirrors the Outlook list position for position. Only the three
			// PIM-side texts (override, write, delete) are swapped for their Thunderbird forms.
			if(this.PIMProgramName.Equals("Thunderbird"))
			{
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text"));
				this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"));
				
				// Replaces the designer's PIM icon with an image embedded in the assembly under
				// this manifest name. The stream is left open, as Image.FromStream needs while the
				// image is in use.
				Stream strm = Assembly.GetExecutingAssembly().GetManifestResourceStream("PimSync.icon_thunderbird.gif");
				this.PIMIconPictureBox.Image = Image.FromStream(strm);
			}
			
			// Captions, title and button texts are localized after the combo is filled; the
			// select-all checkbox text is not set by this constructor.
			this.SyncModusColumnHeader.Text = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModusColumnHeader.Text");
			this.TypeColumnHeader.Text = Resource.GetString("PimSync.ControlSyncItemsForm.TypeColumnHeader.Text");
			this.PimElementNameColumnHeader.Text = Resource.GetString("PimSync.ControlSyncItemsForm.PimElementNameColumnHeader.Text");
			this.Text = Resource.GetString("PimSync.ControlSyncItemsFormTitle.Text");
			this.OkButton.Text = Resource.GetString("PimSync.ControlSyncItemsForm.OkButton.Text");
			this.DismissButton.Text = Resource.GetString("PimSync.ControlSyncItemsForm.DismissButton.Text");
			this.VisibleChanged += new System.EventHandler(this.ControlSyncItemsFormVisibleChanged);
			// Attached after the combo was hidden above, so that first change of Visible never
			// reaches SyncModeComboBoxVisibleChanged.
			this.PimItemsListView.SyncModeComboBox.VisibleChanged += new System.EventHandler(this.SyncModeComboBoxVisibleChanged);
			
			// Prüfen, ob automatische Synchronisation aktiv ist
			if(Plugin.PluginClass.MainForm.AutomaticSyncModusActive.Equals(true))
			{	
				// Same rule as the parameterless constructor: automatic sync centres the dialog on
				// the screen.
				this.StartPosition = FormStartPosition.CenterScreen;
			}
			
			// Sonderfall für MacOS
			if(Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				// Same MacOS height adjustment of 15 pixels.
				this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 15);
			}
		}
		
		/// <summary>
		/// Rebuilds the sync list for the kind stored by SetForm, writes it to the matching list on
		/// the main form, then closes the form. Only checked rows take part. Their third-column
		/// text is compared with the localized mode strings, and the match is written as a SyncMode
		/// onto the row's object. A checked row whose text matches none of the tested strings is
		/// left out, and so is every unchecked row. Parked rows follow at the end with their modes
		/// untouched.
		/// </summary>
		public void OkButtonClick(System.Object sender, System.EventArgs e)
		{
			Webweaver.WebweaverResourcesClass Resource = new Webweaver.WebweaverResourcesClass( typeof( PimSync.ControlSyncItemsForm ) );
			// Objects are added in three loops: list-view rows in their sorted order, then
			// unchanged objects, then excluded ones. The order of the loops decides the order of
			// the result.
			ArrayList SyncObjectArrayList = new ArrayList();
			
			// Addresses. Unlike the other three kinds, this branch has no test for the no-sync
			// text, so a checked address row showing it is not added.
			if(SyncItemType.Equals(0))
			{
				// Walks the rows by index; the bound is Count - 1, so an empty list view skips the
				// loop.
				for(int a = 0; a <= this.PimItemsListView.Items.Count - 1; a++)
				{
					ListViewItem CurrentItem = this.PimItemsListView.Items[a];
					
					// Unchecked rows are dropped completely, so their objects are absent from the
					// list handed back.
					if(CurrentItem.Checked.Equals(true))
					{
						// The Tag set by SetForm. The chosen mode is written onto this object
						// before it is added.
						SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
						
						if(this.PIMProgramName.Equals("Outlook"))
						{
							// Column 2 holds the mode text. The tests use the same resource
							// strings SetForm used to fill it, so a changed resource text changes
							// both sides alike.
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.WriteToPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							// The tests are separate ifs rather than else-ifs. A row is added once
							// only while its text equals just one of the tested strings.
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.OverrideOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text")))
							{
								// The cast requires the tagged object to be an AddressEntryClass.
								// Another type throws here, before the main form's list is
								// replaced.
								AddressEntryClass AddressEntryToDelete = (AddressEntryClass)AutomaticSyncList.SyncObject;
								AutomaticSyncList.SyncMode = SyncMode.DeleteOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
						}
						// The Thunderbird tests map the Thunderbird forms of the three PIM-side
						// texts to the same SyncMode values as the Outlook branch.
						if(this.PIMProgramName.Equals("Thunderbird"))
						{
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.WriteToPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.OverrideOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text")))
							{
								AddressEntryClass AddressEntryToDelete = (AddressEntryClass)AutomaticSyncList.SyncObject;
								AutomaticSyncList.SyncMode = SyncMode.DeleteOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
						}
						// Server-side texts are the same for both PIM programs, so these tests run
						// outside the program branches.
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.WriteToServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.OverrideOnServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.DeleteOnServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
					}
				}
				
				// Elemente, die sich nicht verändert haben
				for(int a = 0; a <= this.NotChangedItems.Count - 1; a++)
				{
					// NotChangedItems is filled only when the main form shows changed entries
					// only. These objects keep the NothingToDo mode SetForm found and are passed
					// on whether or not anything was checked.
					ListViewItem CurrentItem = (ListViewItem)this.NotChangedItems[a];
					
					SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
					SyncObjectArrayList.Add(AutomaticSyncList);
				}
				
				// Elemente, die von der Synchronisation ausgeschlossen sind
				for(int a = 0; a <= this.NoSyncItems.Count - 1; a++)
				{
					// Excluded objects likewise go back with their NoSync mode, so the main form's
					// list still holds every parked item.
					ListViewItem CurrentItem = (ListViewItem)this.NoSyncItems[a];
					
					SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
					SyncObjectArrayList.Add(AutomaticSyncList);
				}
				
				// The method returns nothing, so this assignment to the main form's address list
				// is its whole result.
				Plugin.PluginClass.MainForm.AddressArrayList = SyncObjectArrayList;
			}
			
			// Calendar entries follow the same mapping as addresses, plus a test for the no-sync
			// text. Here the Tag is read for every row, checked or not.
			if(SyncItemType.Equals(1))
			{
				for(int a = 0; a <= this.PimItemsListView.Items.Count - 1; a++)
				{
					ListViewItem CurrentItem = this.PimItemsListView.Items[a];
					SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
					
					if(CurrentItem.Checked.Equals(true))
					{
						// A checked row left on the no-sync text is kept, with SyncMode.NoSync
						// written onto its object.
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.NoSync;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
						if(this.PIMProgramName.Equals("Outlook"))
						{
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.WriteToPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.OverrideOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text")))
							{
								// The cast requires a CalendarEntryClass object; another type
								// throws here.
								CalendarEntryClass CalendarEntryToDelete = (CalendarEntryClass)AutomaticSyncList.SyncObject;
								AutomaticSyncList.SyncMode = SyncMode.DeleteOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
						}
						if(this.PIMProgramName.Equals("Thunderbird"))
						{
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.WriteToPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.OverrideOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text")))
							{
								CalendarEntryClass CalendarEntryToDelete = (CalendarEntryClass)AutomaticSyncList.SyncObject;
								AutomaticSyncList.SyncMode = SyncMode.DeleteOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
						}
						// The server-side texts map to WriteToServer, OverrideOnServer and
						// DeleteOnServer for every PIM program.
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.WriteToServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.OverrideOnServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.DeleteOnServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
					}
				}
				
				// Elemente, die sich nicht verändert haben
				for(int a = 0; a <= this.NotChangedItems.Count - 1; a++)
				{
					ListViewItem CurrentItem = (ListViewItem)this.NotChangedItems[a];
					
					SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
					SyncObjectArrayList.Add(AutomaticSyncList);
				}
				
				// Elemente, die von der Synchronisation ausgeschlossen sind
				for(int a = 0; a <= this.NoSyncItems.Count - 1; a++)
				{
					ListViewItem CurrentItem = (ListViewItem)this.NoSyncItems[a];
					
					SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
					SyncObjectArrayList.Add(AutomaticSyncList);
				}
				
				// The calendar result replaces the main form's calendar list.
				Plugin.PluginClass.MainForm.CalendarEntriesArrayList = SyncObjectArrayList;
			}
			
			// Notes follow the same steps as calendar entries, with NoteEntryClass as the object
			// type the delete-in-PIM cast expects.
			if(SyncItemType.Equals(2))
			{
				for(int a = 0; a <= this.PimItemsListView.Items.Count - 1; a++)
				{
					ListViewItem CurrentItem = this.PimItemsListView.Items[a];
					
					if(CurrentItem.Checked.Equals(true))
					{
						SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
						
						// As for calendar entries, a checked no-sync row is kept with
						// SyncMode.NoSync.
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.NoSync;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
						if(this.PIMProgramName.Equals("Outlook"))
						{
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.WriteToPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.OverrideOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text")))
							{
								NoteEntryClass NoteEntryToDelete = (NoteEntryClass)AutomaticSyncList.SyncObject;
								AutomaticSyncList.SyncMode = SyncMode.DeleteOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
						}
						if(this.PIMProgramName.Equals("Thunderbird"))
						{
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.WriteToPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.OverrideOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text")))
							{
								NoteEntryClass NoteEntryToDelete = (NoteEntryClass)AutomaticSyncList.SyncObject;
								AutomaticSyncList.SyncMode = SyncMode.DeleteOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
						}
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.WriteToServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.OverrideOnServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.DeleteOnServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
					}
				}
				
				// Elemente, die sich nicht verändert haben
				for(int a = 0; a <= this.NotChangedItems.Count - 1; a++)
				{
					ListViewItem CurrentItem = (ListViewItem)this.NotChangedItems[a];
					
					SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
					SyncObjectArrayList.Add(AutomaticSyncList);
				}
				
				// Elemente, die von der Synchronisation ausgeschlossen sind
				for(int a = 0; a <= this.NoSyncItems.Count - 1; a++)
				{
					ListViewItem CurrentItem = (ListViewItem)this.NoSyncItems[a];
					
					SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
					SyncObjectArrayList.Add(AutomaticSyncList);
				}
				
				// The notes result replaces the main form's notes list.
				Plugin.PluginClass.MainForm.NotesEntriesArrayList = SyncObjectArrayList;
			}
			
			// Tasks follow the same steps again, with TasksEntryClass as the expected object type.
			if(this.SyncItemType.Equals(3))
			{
				for(int a = 0; a <= this.PimItemsListView.Items.Count - 1; a++)
				{
					ListViewItem CurrentItem = this.PimItemsListView.Items[a];
					
					if(CurrentItem.Checked.Equals(true))
					{
						SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
						
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.NoSync;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
						if(this.PIMProgramName.Equals("Outlook"))
						{
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.WriteToPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.OverrideOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text")))
							{
								TasksEntryClass TasksEntryToDelete = (TasksEntryClass)AutomaticSyncList.SyncObject;
								AutomaticSyncList.SyncMode = SyncMode.DeleteOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
						}
						if(this.PIMProgramName.Equals("Thunderbird"))
						{
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.WriteToPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							// This test uses Contains instead of Equals, so any column text that
							// includes the Thunderbird override text also maps to OverrideOnPIM.
							if(CurrentItem.SubItems[2].Text.Contains(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text")))
							{
								AutomaticSyncList.SyncMode = SyncMode.OverrideOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
							if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text")))
							{
								TasksEntryClass TasksEntryToDelete = (TasksEntryClass)AutomaticSyncList.SyncObject;
								AutomaticSyncList.SyncMode = SyncMode.DeleteOnPIM;
								SyncObjectArrayList.Add(AutomaticSyncList);
							}
						}
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.WriteToServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.OverrideOnServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
						if(CurrentItem.SubItems[2].Text.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text")))
						{
							AutomaticSyncList.SyncMode = SyncMode.DeleteOnServer;
							SyncObjectArrayList.Add(AutomaticSyncList);
						}
					}
				}
				
				// Elemente, die sich nicht verändert haben
				for(int a = 0; a <= this.NotChangedItems.Count - 1; a++)
				{
					ListViewItem CurrentItem = (ListViewItem)this.NotChangedItems[a];
					
					SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
					SyncObjectArrayList.Add(AutomaticSyncList);
				}
				
				// Elemente, die von der Synchronisation ausgeschlossen sind
				for(int a = 0; a <= this.NoSyncItems.Count - 1; a++)
				{
					ListViewItem CurrentItem = (ListViewItem)this.NoSyncItems[a];
					
					SingleSyncObject AutomaticSyncList = (SingleSyncObject)CurrentItem.Tag;
					SyncObjectArrayList.Add(AutomaticSyncList);
				}
				
				// The tasks result replaces the main form's tasks list.
				Plugin.PluginClass.MainForm.TasksEntriesArrayList = SyncObjectArrayList;
			}
			
			// Runs after the list has been stored. The OK button's DialogResult setting makes a
			// modal ShowDialog return OK.
			this.Close();
		}
		
		/// <summary>
		/// Hides the form instead of closing it. A modal ShowDialog then returns Cancel, as set on
		/// the button, and no list on the main form is touched.
		/// </summary>
		private void DismissButtonClick(System.Object sender, System.EventArgs e)
		{
			this.Hide();
		}
		
		/// <summary>
		/// Fills the dialog for one sync job and must be called before it is shown. ItemType picks
		/// the header text and which objects become rows. Objects whose ObjectType does not match
		/// the kind are skipped silently. Neither the list view nor the two side lists are cleared,
		/// so a second call on the same form would add every row again.
		/// </summary>
		public void SetForm(ArrayList SyncItems, SyncObjectClass SyncObject, int ItemType)
		{
			Webweaver.WebweaverResourcesClass Resource = new Webweaver.WebweaverResourcesClass( typeof( PimSync.ControlSyncItemsForm ) );
			
			// Stored for OkButtonClick, which uses it to choose the mapping branch and the target
			// list.
			this.SyncItemType = ItemType;
			this.Items = SyncItems;
			
			string SyncInformation;
			
			if(ItemType.Equals(0))
			{
				// The header template's placeholders take the account name for %1 and the login
				// for %2. For example, a template "%1 (%2)" with Name "Team" and Login "user1"
				// becomes "Team (user1)".
				SyncInformation = Resource.GetString("PimSync.ControlSyncItemsForm.PlattformInformationLabelAsAdresses.Text");
				SyncInformation = SyncInformation.Replace("%1", SyncObject.Name);
				SyncInformation = SyncInformation.Replace("%2", SyncObject.Login);
				this.PlattformInformationLabel.Text = SyncInformation;
			}
			
			if(ItemType.Equals(1))
			{
				SyncInformation = Resource.GetString("PimSync.ControlSyncItemsForm.PlattformInformationLabelAsCalendar.Text");
				SyncInformation = SyncInformation.Replace("%1", SyncObject.Name);
				SyncInformation = SyncInformation.Replace("%2", SyncObject.Login);
				this.PlattformInformationLabel.Text = SyncInformation;
			}
			
			if(ItemType.Equals(2))
			{
				SyncInformation = Resource.GetString("PimSync.ControlSyncItemsForm.PlattformInformationLabelAsNotes.Text");
				SyncInformation = SyncInformation.Replace("%1", SyncObject.Name);
				SyncInformation = SyncInformation.Replace("%2", SyncObject.Login);
				this.PlattformInformationLabel.Text = SyncInformation;
			}
			
			if(ItemType.Equals(3))
			{
				SyncInformation = Resource.GetString("PimSync.ControlSyncItemsForm.PlattformInformationLabelAsTasks.Text");
				SyncInformation = SyncInformation.Replace("%1", SyncObject.Name);
				SyncInformation = SyncInformation.Replace("%2", SyncObject.Login);
				this.PlattformInformationLabel.Text = SyncInformation;
			}
			
			// The PIM line puts the destination folder in place of %1. Thunderbird uses a separate
			// template.
			if(this.PIMProgramName.Equals("Outlook"))
			{
				this.PIMInformationLabel.Text = Resource.GetString("PimSync.ControlSyncItemsForm.PIMInformationLabel.Text");
				this.PIMInformationLabel.Text = this.PIMInformationLabel.Text.Replace("%1", SyncObject.DestinationFolder);
			}
			
			if(this.PIMProgramName.Equals("Thunderbird"))
			{
				this.PIMInformationLabel.Text = Resource.GetString("PimSync.ControlSyncItemsForm.PIMInformationLabelThunderbirdCalendar.Text");
				this.PIMInformationLabel.Text = this.PIMInformationLabel.Text.Replace("%1", SyncObject.DestinationFolder);
			}
			
			// Überschrift ändern bei automatischer Synchronisation
			if(Plugin.PluginClass.MainForm.AutomaticSyncModusActive.Equals(true))
			{
				// Worked example with NumberOfAutomaticSyncs = 3: successive calls put 1, 2 and 3
				// in the title as %1, with 3 as %2. After the third call the counter returns to 0,
				// so the next round starts at 1 again.
				ActualAutomaticSync = ActualAutomaticSync + 1;
				
				this.Text = Resource.GetString("PimSync.ControlSyncItemsFormTitleForAutomaticSync.Text");
				this.Text = this.Text.Replace("%1", ActualAutomaticSync.ToString());
				this.Text = this.Text.Replace("%2", Plugin.PluginClass.MainForm.NumberOfAutomaticSyncs.ToString());
				
				if(ActualAutomaticSync.Equals(Plugin.PluginClass.MainForm.NumberOfAutomaticSyncs))
				{
					ActualAutomaticSync = 0;
				}
			}
			
			// Synchronisationselemente zur ListView hinzufügen
			for(int a = 0; a <= SyncItems.Count - 1; a++)
			{
				// Adressen
				if(ItemType.Equals(0))
				{
					// A fresh three-column array for each object: name, localized type, localized
					// mode text. The mode text also becomes the row's Name, so the mode combo
					// handler can tell which mode the row started in even if column 2 is edited
					// later.
					string[] ListItems = new string[3];
					SingleSyncObject ContentItem = (SingleSyncObject)SyncItems[a];
					
					// Objekte vom Typ Address abarbeiten
					if(ContentItem.ObjectType.Equals(SyncObjectType.AddressEntry))
					{
						// Nothing to do: the row starts unchecked. When ShowOnlyChangedEntries is
						// false it is shown. Otherwise it is kept only in NotChangedItems and
						// never appears in the list view.
						if(ContentItem.SyncMode.Equals(SyncMode.NothingToDo))
						{
							AddressEntryClass AddressEntry = (AddressEntryClass)ContentItem.SyncObject;
							// Address rows in action modes show first and last name joined by one
							// space.
							ListItems[0] = AddressEntry.FirstName + " " + AddressEntry.LastName;
							ListItems[1] = Resource.GetString("PimSync.AddressType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Tag = ContentItem;
							Items.Name = ListItems[2];
							if(Plugin.PluginClass.MainForm.ShowOnlyChangedEntries.Equals(false))
							{
								this.PimItemsListView.Items.Add(Items);
							}
							else
							{
								this.NotChangedItems.Add(Items);
							}
						}
						// Excluded objects follow the same visibility rule but are parked in
						// NoSyncItems.
						if(ContentItem.SyncMode.Equals(SyncMode.NoSync))
						{
							AddressEntryClass AddressEntry = (AddressEntryClass)ContentItem.SyncObject;
							ListItems[0] = AddressEntry.FirstName + " " + AddressEntry.LastName;
							ListItems[1] = Resource.GetString("PimSync.AddressType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							if(Plugin.PluginClass.MainForm.ShowOnlyChangedEntries.Equals(false))
							{
								this.PimItemsListView.Items.Add(Items);
							}
							else
							{
								this.NoSyncItems.Add(Items);
							}
						}
						// Action rows start checked, so pressing OK straight away carries them all
						// out. The PIM-side text depends on PIMProgramName. For another program
						// ListItems[2] stays null, and that row matches no mode text later.
						if(ContentItem.SyncMode.Equals(SyncMode.WriteToPIM))
						{
							AddressEntryClass AddressEntry = (AddressEntryClass)ContentItem.SyncObject;
							ListItems[0] = AddressEntry.FirstName + " " + AddressEntry.LastName;
							ListItems[1] = Resource.GetString("PimSync.AddressType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text");
							}
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Tag = ContentItem;
							Items.Name = ListItems[2];
							// Action rows are always added to the list view, whatever
							// ShowOnlyChangedEntries says.
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.WriteToServer))
						{
							AddressEntryClass AddressEntry = (AddressEntryClass)ContentItem.SyncObject;
							ListItems[0] = AddressEntry.FirstName + " " + AddressEntry.LastName;
							ListItems[1] = Resource.GetString("PimSync.AddressType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Tag = ContentItem;
							Items.Name = ListItems[2];
							this.PimItemsListView.Items.Add(Items);
						}
						// Override on server: checked, with the server-side text used for both PIM
						// programs.
						if(ContentItem.SyncMode.Equals(SyncMode.OverrideOnServer))
						{
							AddressEntryClass AddressEntry = (AddressEntryClass)ContentItem.SyncObject;
							ListItems[0] = AddressEntry.FirstName + " " + AddressEntry.LastName;
							ListItems[1] = Resource.GetString("PimSync.AddressType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Tag = ContentItem;
							Items.Name = ListItems[2];
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.OverrideOnPIM))
						{
							AddressEntryClass AddressEntry = (AddressEntryClass)ContentItem.SyncObject;
							ListItems[0] = AddressEntry.FirstName + " " + AddressEntry.LastName;
							ListItems[1] = Resource.GetString("PimSync.AddressType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text");
							}
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Tag = ContentItem;
							Items.Name = ListItems[2];
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.DeleteOnServer))
						{
							AddressEntryClass AddressEntry = (AddressEntryClass)ContentItem.SyncObject;
							ListItems[0] = AddressEntry.FirstName + " " + AddressEntry.LastName;
							ListItems[1] = Resource.GetString("PimSync.AddressType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Tag = ContentItem;
							Items.Name = ListItems[2];
							this.PimItemsListView.Items.Add(Items);
						}
						// Delete in the PIM: checked, with the delete text for the current PIM
						// program.
						if(ContentItem.SyncMode.Equals(SyncMode.DeleteOnPIM))
						{
							AddressEntryClass AddressEntry = (AddressEntryClass)ContentItem.SyncObject;
							ListItems[0] = AddressEntry.FirstName + " " + AddressEntry.LastName;
							ListItems[1] = Resource.GetString("PimSync.AddressType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text");
							}
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Tag = ContentItem;
							Items.Name = ListItems[2];
							this.PimItemsListView.Items.Add(Items);
						}
						// The three blocked-on-server modes start unchecked, and for addresses
						// they show the entry's Title instead of first and last name.
						if(ContentItem.SyncMode.Equals(SyncMode.NotChangeableOnServer))
						{
							AddressEntryClass AddressEntry = (AddressEntryClass)ContentItem.SyncObject;
							ListItems[0] = AddressEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.AddressType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Tag = ContentItem;
							Items.Name = ListItems[2];
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.NotWriteableToServer))
						{
							AddressEntryClass AddressEntry = (AddressEntryClass)ContentItem.SyncObject;
							ListItems[0] = AddressEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.AddressType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Tag = ContentItem;
							Items.Name = ListItems[2];
							this.PimItemsListView.Items.Add(Items);
						}
						// Blocked deletion on the server uses the NotErasableOnServer text and
						// also starts unchecked.
						if(ContentItem.SyncMode.Equals(SyncMode.NotEarsableOnServer))
						{
							AddressEntryClass AddressEntry = (AddressEntryClass)ContentItem.SyncObject;
							ListItems[0] = AddressEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.AddressType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Tag = ContentItem;
							Items.Name = ListItems[2];
							this.PimItemsListView.Items.Add(Items);
						}
					}
				}

				// Calender-Eintrag
				if(ItemType.Equals(1))
				{
					string[] ListItems = new string[3];
					SingleSyncObject ContentItem = (SingleSyncObject)SyncItems[a];
					
					// Objekte vom Typ CalendarEntry abarbeiten
					if(ContentItem.ObjectType.Equals(SyncObjectType.CalendarEntry))
					{
						// Calendar rows use the entry Title for the name column in every mode, and
						// follow the same checked and parking rules as addresses.
						if(ContentItem.SyncMode.Equals(SyncMode.NothingToDo))
						{
							CalendarEntryClass CalendarEntry = (CalendarEntryClass)ContentItem.SyncObject;
							ListItems[0] = CalendarEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.CalendarEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							if(Plugin.PluginClass.MainForm.ShowOnlyChangedEntries.Equals(false))
							{
								this.PimItemsListView.Items.Add(Items);
							}
							else
							{
								this.NotChangedItems.Add(Items);
							}
						}
						if(ContentItem.SyncMode.Equals(SyncMode.NoSync))
						{
							// Only this branch is guarded. Any exception while building the row,
							// such as a failed cast, is swallowed. The object then appears neither
							// in the list nor in NoSyncItems, so OkButtonClick does not pass it
							// on.
							try
							{
								ListItems = new string[3];
								CalendarEntryClass CalendarEntry = (CalendarEntryClass)ContentItem.SyncObject;
								ListItems[0] = CalendarEntry.Title;
								ListItems[1] = Resource.GetString("PimSync.CalendarEntryType.Text");
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text");
								
								ListViewItem Items = new ListViewItem(ListItems);
								Items.Checked = false;
								Items.Name = ListItems[2];
								Items.Tag = ContentItem;
								if(Plugin.PluginClass.MainForm.ShowOnlyChangedEntries.Equals(false))
								{
									this.PimItemsListView.Items.Add(Items);
								}
								else
								{
									this.NoSyncItems.Add(Items);
								}
							}
							catch(System.Exception)
							{
								// Do nothing
							}
						}
						// Calendar action modes start checked; their PIM-side text again depends
						// on the program name.
						if(ContentItem.SyncMode.Equals(SyncMode.WriteToPIM))
						{
							CalendarEntryClass CalendarEntry = (CalendarEntryClass)ContentItem.SyncObject;
							ListItems[0] = CalendarEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.CalendarEntryType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text");
							}
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.WriteToServer))
						{
							CalendarEntryClass CalendarEntry = (CalendarEntryClass)ContentItem.SyncObject;
							ListItems[0] = CalendarEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.CalendarEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.OverrideOnServer))
						{
							CalendarEntryClass CalendarEntry = (CalendarEntryClass)ContentItem.SyncObject;
							ListItems[0] = CalendarEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.CalendarEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.OverrideOnPIM))
						{
							CalendarEntryClass CalendarEntry = (CalendarEntryClass)ContentItem.SyncObject;
							ListItems[0] = CalendarEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.CalendarEntryType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text");
							}
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.DeleteOnServer))
						{
							CalendarEntryClass CalendarEntry = (CalendarEntryClass)ContentItem.SyncObject;
							ListItems[0] = CalendarEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.CalendarEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.DeleteOnPIM))
						{
							CalendarEntryClass CalendarEntry = (CalendarEntryClass)ContentItem.SyncObject;
							ListItems[0] = CalendarEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.CalendarEntryType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text");
							}
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						// Blocked modes for calendar entries start unchecked, like those for
						// addresses.
						if(ContentItem.SyncMode.Equals(SyncMode.NotChangeableOnServer))
						{
							CalendarEntryClass CalendarEntry = (CalendarEntryClass)ContentItem.SyncObject;
							ListItems[0] = CalendarEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.CalendarEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.NotWriteableToServer))
						{
							CalendarEntryClass CalendarEntry = (CalendarEntryClass)ContentItem.SyncObject;
							ListItems[0] = CalendarEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.CalendarEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.NotEarsableOnServer))
						{
							CalendarEntryClass CalendarEntry = (CalendarEntryClass)ContentItem.SyncObject;
							ListItems[0] = CalendarEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.CalendarEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text");
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
					}
				}

				// Notes-Eintrag
				if(ItemType.Equals(2))
				{
					// Notes mirror the calendar branch with NoteEntryClass and the notes type
					// label, without the try block around the no-sync case.
					string[] ListItems = new string[3];
					SingleSyncObject ContentItem = (SingleSyncObject)SyncItems[a];
					
					// Objekte vom Typ NoteEntry abarbeiten
					if(ContentItem.ObjectType.Equals(SyncObjectType.NotesEntry))
					{
						if(ContentItem.SyncMode.Equals(SyncMode.NothingToDo))
						{
							NoteEntryClass NotesEntry = (NoteEntryClass)ContentItem.SyncObject;
							ListItems[0] = NotesEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.NotesEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							if(Plugin.PluginClass.MainForm.ShowOnlyChangedEntries.Equals(false))
							{
								this.PimItemsListView.Items.Add(Items);
							}
							else
							{
								this.NotChangedItems.Add(Items);
							}
						}
						// No-sync notes are parked in NoSyncItems when only changed entries are
						// shown.
						if(ContentItem.SyncMode.Equals(SyncMode.NoSync))
						{
							NoteEntryClass NotesEntry = (NoteEntryClass)ContentItem.SyncObject;
							ListItems[0] = NotesEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.NotesEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							if(Plugin.PluginClass.MainForm.ShowOnlyChangedEntries.Equals(false))
							{
								this.PimItemsListView.Items.Add(Items);
							}
							else
							{
								this.NoSyncItems.Add(Items);
							}
						}
						// Note action rows start checked.
						if(ContentItem.SyncMode.Equals(SyncMode.WriteToPIM))
						{
							NoteEntryClass NotesEntry = (NoteEntryClass)ContentItem.SyncObject;
							ListItems[0] = NotesEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.NotesEntryType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text");
							}
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.WriteToServer))
						{
							NoteEntryClass NotesEntry = (NoteEntryClass)ContentItem.SyncObject;
							ListItems[0] = NotesEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.NotesEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.OverrideOnServer))
						{
							NoteEntryClass NotesEntry = (NoteEntryClass)ContentItem.SyncObject;
							ListItems[0] = NotesEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.NotesEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.OverrideOnPIM))
						{
							NoteEntryClass NotesEntry = (NoteEntryClass)ContentItem.SyncObject;
							ListItems[0] = NotesEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.NotesEntryType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text");
							}
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.DeleteOnServer))
						{
							NoteEntryClass NotesEntry = (NoteEntryClass)ContentItem.SyncObject;
							ListItems[0] = NotesEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.NotesEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.DeleteOnPIM))
						{
							NoteEntryClass NotesEntry = (NoteEntryClass)ContentItem.SyncObject;
							ListItems[0] = NotesEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.NotesEntryType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text");
							}
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						// Blocked note modes start unchecked.
						if(ContentItem.SyncMode.Equals(SyncMode.NotChangeableOnServer))
						{
							NoteEntryClass NotesEntry = (NoteEntryClass)ContentItem.SyncObject;
							ListItems[0] = NotesEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.NotesEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.NotWriteableToServer))
						{
							NoteEntryClass NotesEntry = (NoteEntryClass)ContentItem.SyncObject;
							ListItems[0] = NotesEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.NotesEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.NotEarsableOnServer))
						{
							NoteEntryClass NotesEntry = (NoteEntryClass)ContentItem.SyncObject;
							ListItems[0] = NotesEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.NotesEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
					}
				}
				
				// Task-Eintrag
				if(ItemType.Equals(3))
				{
					// Tasks follow the same pattern with TasksEntryClass and the task type label.
					string[] ListItems = new string[3];
					SingleSyncObject ContentItem = (SingleSyncObject)SyncItems[a];
					
					// Objekte vom Typ TasksModel abarbeiten
					if(ContentItem.ObjectType.Equals(SyncObjectType.TaskEntry))
					{
						if(ContentItem.SyncMode.Equals(SyncMode.NothingToDo))
						{
							TasksEntryClass TasksEntry = (TasksEntryClass)ContentItem.SyncObject;
							ListItems[0] = TasksEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.TaskEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							if(Plugin.PluginClass.MainForm.ShowOnlyChangedEntries.Equals(false))
							{
								this.PimItemsListView.Items.Add(Items);
							}
							else
							{
								this.NotChangedItems.Add(Items);
							}
						}
						// No-sync tasks are parked like the other kinds.
						if(ContentItem.SyncMode.Equals(SyncMode.NoSync))
						{
							TasksEntryClass TasksEntry = (TasksEntryClass)ContentItem.SyncObject;
							ListItems[0] = TasksEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.TaskEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							if(Plugin.PluginClass.MainForm.ShowOnlyChangedEntries.Equals(false))
							{
								this.PimItemsListView.Items.Add(Items);
							}
							else
							{
								this.NoSyncItems.Add(Items);
							}
						}
						// Task action rows start checked; PIM-side texts depend on the program
						// name.
						if(ContentItem.SyncMode.Equals(SyncMode.WriteToPIM))
						{
							TasksEntryClass TasksEntry = (TasksEntryClass)ContentItem.SyncObject;
							ListItems[0] = TasksEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.TaskEntryType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text");
							}
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.WriteToServer))
						{
							TasksEntryClass TasksEntry = (TasksEntryClass)ContentItem.SyncObject;
							ListItems[0] = TasksEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.TaskEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.OverrideOnServer))
						{
							TasksEntryClass TasksEntry = (TasksEntryClass)ContentItem.SyncObject;
							ListItems[0] = TasksEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.TaskEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.OverrideOnPIM))
						{
							TasksEntryClass TasksEntry = (TasksEntryClass)ContentItem.SyncObject;
							ListItems[0] = TasksEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.TaskEntryType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text");
							}
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.DeleteOnServer))
						{
							TasksEntryClass TasksEntry = (TasksEntryClass)ContentItem.SyncObject;
							ListItems[0] = TasksEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.TaskEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.DeleteOnPIM))
						{
							TasksEntryClass TasksEntry = (TasksEntryClass)ContentItem.SyncObject;
							ListItems[0] = TasksEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.TaskEntryType.Text");
							if(this.PIMProgramName.Equals("Outlook"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text");
							}
							if(this.PIMProgramName.Equals("Thunderbird"))
							{
								ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text");
							}
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = true;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						// Blocked task modes start unchecked.
						if(ContentItem.SyncMode.Equals(SyncMode.NotChangeableOnServer))
						{
							TasksEntryClass TasksEntry = (TasksEntryClass)ContentItem.SyncObject;
							ListItems[0] = TasksEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.TaskEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.NotWriteableToServer))
						{
							TasksEntryClass TasksEntry = (TasksEntryClass)ContentItem.SyncObject;
							ListItems[0] = TasksEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.TaskEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
						if(ContentItem.SyncMode.Equals(SyncMode.NotEarsableOnServer))
						{
							TasksEntryClass TasksEntry = (TasksEntryClass)ContentItem.SyncObject;
							ListItems[0] = TasksEntry.Title;
							ListItems[1] = Resource.GetString("PimSync.TaskEntryType.Text");
							ListItems[2] = Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text");
							
							ListViewItem Items = new ListViewItem(ListItems);
							Items.Checked = false;
							Items.Name = ListItems[2];
							Items.Tag = ContentItem;
							this.PimItemsListView.Items.Add(Items);
						}
					}
				}
			}
			
			// Sorts the rows ascending once all have been added, so row order no longer follows
			// SyncItems. OkButtonClick walks this sorted order.
			this.PimItemsListView.Sorting = SortOrder.Ascending;
			this.PimItemsListView.Sort();
			
			// In the count label, %1 is the total number of objects passed in, hidden ones
			// included. In changed-only mode %2 is the number of hidden unchanged objects. For
			// example, 12 objects of which 5 have nothing to do give 12 and 5, with 7 rows listed
			// if none is excluded. Objects parked in NoSyncItems are not counted in %2.
			if(Plugin.PluginClass.MainForm.ShowOnlyChangedEntries.Equals(false))
			{
				this.NumberOfItemsLabel.Text = Resource.GetString("PimSync.NumberOfItemsLabel.Text");
				this.NumberOfItemsLabel.Text = this.NumberOfItemsLabel.Text.Replace("%1", SyncItems.Count.ToString());
			}
			else
			{
				this.NumberOfItemsLabel.Text = Resource.GetString("PimSync.NumberOfItemsLabelWithOutNothingToDoElements.Text");
				this.NumberOfItemsLabel.Text = this.NumberOfItemsLabel.Text.Replace("%1", SyncItems.Count.ToString());
				this.NumberOfItemsLabel.Text = this.NumberOfItemsLabel.Text.Replace("%2", this.NotChangedItems.Count.ToString());
			}
		}
		
		/// <summary>
		/// Attached to Load in InitializeComponent. The body is empty; all setup happens in the
		/// constructors and SetForm.
		/// </summary>
		private void ControlSyncItemsFormLoad(object sender, System.EventArgs e)
		{			
		}
		
		/// <summary>
		/// Checking the box checks every row in the list view. Unchecking it leaves the rows as
		/// they are. Parked rows are not in the list view and are not affected.
		/// </summary>
		void SelectAllSyncItemsCheckBoxCheckedChanged(object sender, System.EventArgs e)
		{	
			// Alle Elemente markieren, wenn die "Alle Synchronisationspunkte markieren" Checkbox gecheckt wird
			bool IsChecked = this.SelectAllSyncItemsCheckBox.Checked;
			
			if(IsChecked.Equals(true))
			{
				for(int a = 0; a <= this.PimItemsListView.Items.Count - 1; a++)
				{
					ListViewItem CurrentItem = this.PimItemsListView.Items[a];
					
					CurrentItem.Checked = true;
				}
				
				// Unchecking the direction box hides its combo, so select-all and one-direction
				// mode never stay on together. Each handler clears the other only on its checked
				// path, so they do not call each other in a loop.
				this.SyncOnlyToOneSideCheckBox.Checked = false;
			}
		}
		
		/// <summary>
		/// Attached in both constructors; the body is empty.
		/// </summary>
		private void ControlSyncItemsFormVisibleChanged(System.Object Sender, System.EventArgs EvArgs)
		{	
			
		}
		
		/// <summary>
		/// Refills the embedded mode combo each time it is shown, so it offers only the choices
		/// that fit the selected row. The list starts with the row's starting mode, then NoChange,
		/// then the delete or write options the object's flags allow. A row must be selected,
		/// because SelectedItems[0] is read. The branch is chosen from the row's Name, which
		/// SetForm set to the starting mode text, not from the current text in column 2.
		/// </summary>
		private void SyncModeComboBoxVisibleChanged(System.Object Sender, System.EventArgs EvArgs)
		{
			// ComboBox bei asymetrischer Synchronisation Änden
			bool IsVisible = this.PimItemsListView.SyncModeComboBox.Visible;
			
			// Hiding the combo changes nothing; only becoming visible rebuilds it.
			if(IsVisible.Equals(true))
			{
				Webweaver.WebweaverResourcesClass Resource = new Webweaver.WebweaverResourcesClass( typeof( PimSync.ControlSyncItemsForm ) );
				
				string Item = this.PimItemsListView.SelectedItems[0].Name;
				
				// Nur Servereintrag schreiben
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text")))
				{
					// Each branch clears the combo first, so entries left from the previous row do
					// not remain.
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					
					// Write to server: the alternatives are no change or deleting the local copy
					// in the current PIM program.
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"));
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					if(this.PIMProgramName.Equals("Outlook"))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
					}
					if(this.PIMProgramName.Equals("Thunderbird"))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
					}
				}
				// Nur Serverelement überschreiben
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text")))
				{
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					
					// Override on server offers the same alternatives as write to server.
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"));
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					if(this.PIMProgramName.Equals("Outlook"))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
					}
					if(this.PIMProgramName.Equals("Thunderbird"))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
					}
				}
				// Nur Servereintrag löschen
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text")))
				{
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					
					// Delete on server: the alternative is to write the entry back into the PIM
					// program.
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					if(this.PIMProgramName.Equals("Outlook"))
                    {
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"));
                    }
					if(this.PIMProgramName.Equals("Thunderbird"))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"));
					}
				}
				// Ändern von "KeineÄnderung"
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text")))
				{
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					
					// No change: deleting on the server is offered only when the object is not
					// flagged NotDeleteableOnServer. Deleting in the PIM is always offered.
					SingleSyncObject CurrentItem = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;
					
					if(CurrentItem.NotDeleteableOnServer.Equals(false))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
					}
					
					if(this.PIMProgramName.Equals("Outlook"))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
					}
					if(this.PIMProgramName.Equals("Thunderbird"))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
					}
				}
				// nicht synchronisieren
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text")))
				{
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"));
					
					// No sync: each delete option needs an id on that side. An empty ServerEntryId
					// or PIMEntryId means there is no copy on that side, so no delete is offered
					// there.
					SingleSyncObject CurrentItem = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;
					
					// Server-Eintrag
					if(CurrentItem.ServerEntryId != "")
					{
						// Löschen nur anbieten, wenn der Eintrag auf dem Server gelöscht werden kann
						if(CurrentItem.NotDeleteableOnServer.Equals(false))
						{	
							this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
						}
					}
					
					// PIM-Eintrag
					if(CurrentItem.PIMEntryId != "")
					{
						// Outlook
						if(this.PIMProgramName.Equals("Outlook"))
						{
							this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
						}
						
						// Thunderbird
						if(this.PIMProgramName.Equals("Thunderbird"))
						{
							this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
						}
					}
				}
				// In Outlook schreiben
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text")))
				{
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"));
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					
					SingleSyncObject CurrentItem = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;
					
					// Deleting on the server is withheld for entries flagged as undeletable there
					// and for entries already marked as deleted in the PIM before.
					if(CurrentItem.NotDeleteableOnServer.Equals(false) && CurrentItem.DeletedOnPIMBefore.Equals(false))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
					}
				}
				// In Thunderbird schreiben
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text")))
				{
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"));
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					
					SingleSyncObject CurrentItem = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;
					
					// The Thunderbird write case applies the same two flags as the Outlook one.
					if(CurrentItem.NotDeleteableOnServer.Equals(false) && CurrentItem.DeletedOnPIMBefore.Equals(false))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
					}
				}
				// Outlook Eintrag überschreiben
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text")))
				{
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"));
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					
					SingleSyncObject CurrentItem = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;
					
					// Override in the PIM only checks NotDeleteableOnServer before offering server
					// deletion.
					if(CurrentItem.NotDeleteableOnServer.Equals(false))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
					}
				}
				// Thunderbird Eintrag überschreiben
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text")))
				{
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text"));
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					
					SingleSyncObject CurrentItem = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;
					
					if(CurrentItem.NotDeleteableOnServer.Equals(false))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
					}
				}
				// in Outlook löschen
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text")))
				{
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					
					SingleSyncObject CurrentItem = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;
					
					// Delete in the PIM may be swapped for deleting on the server, under the same
					// flag.
					if(CurrentItem.NotDeleteableOnServer.Equals(false))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
					}
				}
				// in Thunderbird löschen
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text")))
				{
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					
					SingleSyncObject CurrentItem = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;
					
					if(CurrentItem.NotDeleteableOnServer.Equals(false))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
					}
				}
				// Ändern des Servereintrags nicht möglich
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text")))
				{
					// When server changes are blocked, deleting locally is the only option besides
					// the two fixed entries.
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text"));
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					
					// Outlook
					if(this.PIMProgramName.Equals("Outlook"))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
					}
					
					// Thunderbird
					if(this.PIMProgramName.Equals("Thunderbird"))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
					}
				}
				// Löschung des Servereintrags nicht möglich
				if(Item.Equals(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text")))
				{
					// Blocked deletion on the server offers the same local-delete option.
					this.PimItemsListView.SyncModeComboBox.Items.Clear();
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text"));
					this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
					
					// Outlook
					if(this.PIMProgramName.Equals("Outlook"))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
					}
					
					// Thunderbird
					if(this.PIMProgramName.Equals("Thunderbird"))
					{
						this.PimItemsListView.SyncModeComboBox.Items.Add(Resource.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
					}
				}
			}
		}
		
		/// <summary>
		/// Checking the box shows the direction combo and sets its index to 0, the first entry. If
		/// the index changes, this raises SelectedIndexChanged, so the rows are checked for the
		/// server direction at once. Unchecking only hides the combo and leaves every row's check
		/// as it is.
		/// </summary>
		void SyncOnlyToOneSideCheckBoxCheckedChanged(object sender, System.EventArgs e)
		{	
			// ComboBox bei asymetrischer Synchronisation einblenden
			if(this.SyncOnlyToOneSideCheckBox.Checked.Equals(true))
			{
				this.SyncOnlyToOneSideComboBox.Visible = true;
				this.SyncOnlyToOneSideComboBox.SelectedIndex = 0;
				this.SelectAllSyncItemsCheckBox.Checked = false;
				
				SyncOnlyToOneSide = true;
			}
			else
			{
				this.SyncOnlyToOneSideComboBox.Visible = false;
				
				SyncOnlyToOneSide = false;
			}
		}
		
		/// <summary>
		/// Checks rows by the SyncMode stored on each row's object, not by column text. Index 0
		/// keeps only server-side actions checked (write, override, delete on server); index 1
		/// keeps only PIM-side actions checked. Every other row is unchecked. For example, a row
		/// loaded as WriteToPIM is checked for index 1 and unchecked for index 0, even if its
		/// column text was edited.
		/// </summary>
		void SyncOnlyToOneSideComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{	
			for(int a = 0; a <= this.PimItemsListView.Items.Count - 1; a++)
			{
				ListViewItem CurrentItem = this.PimItemsListView.Items[a];
				SingleSyncObject ContentItem = (SingleSyncObject)CurrentItem.Tag;
				
				// With no selection (index -1), neither test matches and every row keeps its
				// state.
				if(SyncOnlyToOneSideComboBox.SelectedIndex.Equals(0))
				{
					if(ContentItem.SyncMode.Equals(SyncMode.DeleteOnServer) || ContentItem.SyncMode.Equals(SyncMode.OverrideOnServer) || ContentItem.SyncMode.Equals(SyncMode.WriteToServer))
					{
						CurrentItem.Checked = true;
					}
					else
					{
						CurrentItem.Checked = false;
					}
				}
				
				if(SyncOnlyToOneSideComboBox.SelectedIndex.Equals(1))
				{
					if(ContentItem.SyncMode.Equals(SyncMode.DeleteOnPIM) || ContentItem.SyncMode.Equals(SyncMode.OverrideOnPIM) || ContentItem.SyncMode.Equals(SyncMode.WriteToPIM))
					{
						CurrentItem.Checked = true;
					}
					else
					{
						CurrentItem.Checked = false;
					}
				}
			}
		}
		
		/// <summary>
		/// The body is empty; a change of mode selection triggers nothing here.
		/// </summary>
		void SyncModeComboBoxSelectedIndexChanged(object Sender, System.EventArgs EvArgs)
		{	
		}
		
		/// <summary>
		/// Standard designer disposal: the component container is released only on explicit
		/// disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Base disposal runs in both cases, so the form's handle and child controls are freed.
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Designer layout. Most texts set here are placeholders the constructors replace with
		/// localized strings. The direction combo keeps its two designer entries, server platform
		/// first and local client second, and SyncOnlyToOneSideComboBoxSelectedIndexChanged relies
		/// on that order by index. The OK and dismiss buttons become the form's Enter and Escape
		/// buttons.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSyncItemsForm));
			this.OkButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.PimItemsListView = new PimSync.EditListView();
			this.PimElementNameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.TypeColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.SyncModusColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.NumberOfItemsLabel = new System.Windows.Forms.Label();
			this.SyncInformationPanel = new System.Windows.Forms.Panel();
			this.PIMIconPictureBox = new System.Windows.Forms.PictureBox();
			this.ServerIconPictureBox = new System.Windows.Forms.PictureBox();
			this.PIMInformationLabel = new System.Windows.Forms.Label();
			this.PlattformInformationLabel = new System.Windows.Forms.Label();
			this.SelectAllSyncItemsCheckBox = new System.Windows.Forms.CheckBox();
			this.SyncOnlyToOneSideCheckBox = new System.Windows.Forms.CheckBox();
			this.SyncOnlyToOneSideComboBox = new System.Windows.Forms.ComboBox();
			this.SeparatorLabel = new System.Windows.Forms.Label();
			this.SyncInformationPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PIMIconPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ServerIconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(95, 353);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(75, 23);
			this.OkButton.TabIndex = 6;
			this.OkButton.Text = "OK";
			this.OkButton.UseVisualStyleBackColor = true;
			this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(310, 353);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(75, 23);
			this.DismissButton.TabIndex = 7;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// PimItemsListView
			// 
			this.PimItemsListView.CheckBoxes = true;
			this.PimItemsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.PimElementNameColumnHeader,
									this.TypeColumnHeader,
									this.SyncModusColumnHeader});
			this.PimItemsListView.FullRowSelect = true;
			this.PimItemsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.PimItemsListView.Location = new System.Drawing.Point(12, 84);
			this.PimItemsListView.Name = "PimItemsListView";
			this.PimItemsListView.Size = new System.Drawing.Size(461, 169);
			this.PimItemsListView.TabIndex = 1;
			this.PimItemsListView.UseCompatibleStateImageBehavior = false;
			this.PimItemsListView.View = System.Windows.Forms.View.Details;
			// 
			// PimElementNameColumnHeader
			// 
			this.PimElementNameColumnHeader.Text = "Element";
			this.PimElementNameColumnHeader.Width = 150;
			// 
			// TypeColumnHeader
			// 
			this.TypeColumnHeader.Text = "Typ";
			this.TypeColumnHeader.Width = 90;
			// 
			// SyncModusColumnHeader
			// 
			this.SyncModusColumnHeader.Text = "Synchronisationsmodus";
			this.SyncModusColumnHeader.Width = 170;
			// 
			// NumberOfItemsLabel
			// 
			this.NumberOfItemsLabel.Location = new System.Drawing.Point(12, 314);
			this.NumberOfItemsLabel.Name = "NumberOfItemsLabel";
			this.NumberOfItemsLabel.Size = new System.Drawing.Size(461, 27);
			this.NumberOfItemsLabel.TabIndex = 4;
			this.NumberOfItemsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SyncInformationPanel
			// 
			this.SyncInformationPanel.BackColor = System.Drawing.Color.White;
			this.SyncInformationPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SyncInformationPanel.Controls.Add(this.PIMIconPictureBox);
			this.SyncInformationPanel.Controls.Add(this.ServerIconPictureBox);
			this.SyncInformationPanel.Controls.Add(this.PIMInformationLabel);
			this.SyncInformationPanel.Controls.Add(this.PlattformInformationLabel);
			this.SyncInformationPanel.Location = new System.Drawing.Point(12, 12);
			this.SyncInformationPanel.Name = "SyncInformationPanel";
			this.SyncInformationPanel.Size = new System.Drawing.Size(461, 66);
			this.SyncInformationPanel.TabIndex = 0;
			// 
			// PIMIconPictureBox
			// 
			this.PIMIconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("PIMIconPictureBox.Image")));
			this.PIMIconPictureBox.InitialImage = null;
			this.PIMIconPictureBox.Location = new System.Drawing.Point(14, 32);
			this.PIMIconPictureBox.Name = "PIMIconPictureBox";
			this.PIMIconPictureBox.Size = new System.Drawing.Size(20, 20);
			this.PIMIconPictureBox.TabIndex = 3;
			this.PIMIconPictureBox.TabStop = false;
			// 
			// ServerIconPictureBox
			// 
			this.ServerIconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("ServerIconPictureBox.Image")));
			this.ServerIconPictureBox.InitialImage = null;
			this.ServerIconPictureBox.Location = new System.Drawing.Point(14, 9);
			this.ServerIconPictureBox.Name = "ServerIconPictureBox";
			this.ServerIconPictureBox.Size = new System.Drawing.Size(20, 20);
			this.ServerIconPictureBox.TabIndex = 2;
			this.ServerIconPictureBox.TabStop = false;
			// 
			// PIMInformationLabel
			// 
			this.PIMInformationLabel.AutoEllipsis = true;
			this.PIMInformationLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PIMInformationLabel.Location = new System.Drawing.Point(40, 32);
			this.PIMInformationLabel.Name = "PIMInformationLabel";
			this.PIMInformationLabel.Size = new System.Drawing.Size(403, 23);
			this.PIMInformationLabel.TabIndex = 1;
			this.PIMInformationLabel.Text = "Text";
			this.PIMInformationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PlattformInformationLabel
			// 
			this.PlattformInformationLabel.AutoEllipsis = true;
			this.PlattformInformationLabel.Location = new System.Drawing.Point(40, 9);
			this.PlattformInformationLabel.Name = "PlattformInformationLabel";
			this.PlattformInformationLabel.Size = new System.Drawing.Size(403, 23);
			this.PlattformInformationLabel.TabIndex = 0;
			this.PlattformInformationLabel.Text = "Text";
			this.PlattformInformationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SelectAllSyncItemsCheckBox
			// 
			this.SelectAllSyncItemsCheckBox.Location = new System.Drawing.Point(12, 259);
			this.SelectAllSyncItemsCheckBox.Name = "SelectAllSyncItemsCheckBox";
			this.SelectAllSyncItemsCheckBox.Size = new System.Drawing.Size(461, 24);
			this.SelectAllSyncItemsCheckBox.TabIndex = 2;
			this.SelectAllSyncItemsCheckBox.Text = "Alle Elemente auswählen";
			this.SelectAllSyncItemsCheckBox.UseVisualStyleBackColor = true;
			this.SelectAllSyncItemsCheckBox.CheckedChanged += new System.EventHandler(this.SelectAllSyncItemsCheckBoxCheckedChanged);
			// 
			// SyncOnlyToOneSideCheckBox
			// 
			this.SyncOnlyToOneSideCheckBox.Location = new System.Drawing.Point(12, 285);
			this.SyncOnlyToOneSideCheckBox.Name = "SyncOnlyToOneSideCheckBox";
			this.SyncOnlyToOneSideCheckBox.Size = new System.Drawing.Size(269, 24);
			this.SyncOnlyToOneSideCheckBox.TabIndex = 3;
			this.SyncOnlyToOneSideCheckBox.Text = "Nur in ausgewählte Richtung synchronisieren";
			this.SyncOnlyToOneSideCheckBox.UseVisualStyleBackColor = true;
			this.SyncOnlyToOneSideCheckBox.CheckedChanged += new System.EventHandler(this.SyncOnlyToOneSideCheckBoxCheckedChanged);
			// 
			// SyncOnlyToOneSideComboBox
			// 
			this.SyncOnlyToOneSideComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SyncOnlyToOneSideComboBox.FormattingEnabled = true;
			this.SyncOnlyToOneSideComboBox.Items.AddRange(new object[] {
									"Internet-Plattform",
									"lokaler Client"});
			this.SyncOnlyToOneSideComboBox.Location = new System.Drawing.Point(287, 285);
			this.SyncOnlyToOneSideComboBox.Name = "SyncOnlyToOneSideComboBox";
			this.SyncOnlyToOneSideComboBox.Size = new System.Drawing.Size(186, 21);
			this.SyncOnlyToOneSideComboBox.TabIndex = 4;
			this.SyncOnlyToOneSideComboBox.Visible = false;
			this.SyncOnlyToOneSideComboBox.SelectedIndexChanged += new System.EventHandler(this.SyncOnlyToOneSideComboBoxSelectedIndexChanged);
			// 
			// SeparatorLabel
			// 
			this.SeparatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.SeparatorLabel.Location = new System.Drawing.Point(12, 312);
			this.SeparatorLabel.Name = "SeparatorLabel";
			this.SeparatorLabel.Size = new System.Drawing.Size(461, 2);
			this.SeparatorLabel.TabIndex = 5;
			// 
			// ControlSyncItemsForm
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(483, 391);
			this.Controls.Add(this.SeparatorLabel);
			this.Controls.Add(this.SyncOnlyToOneSideComboBox);
			this.Controls.Add(this.SyncOnlyToOneSideCheckBox);
			this.Controls.Add(this.SelectAllSyncItemsCheckBox);
			this.Controls.Add(this.SyncInformationPanel);
			this.Controls.Add(this.NumberOfItemsLabel);
			this.Controls.Add(this.PimItemsListView);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OkButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ControlSyncItemsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Synchronisationsaufgaben";
			this.Load += new System.EventHandler(this.ControlSyncItemsFormLoad);
			this.SyncInformationPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PIMIconPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ServerIconPictureBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
