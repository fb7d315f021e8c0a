using Plugin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MideTec;

namespace PimSync
{

  /// <summary>
  /// Review dialog for one kind of entry. SetForm fills it from a list of SingleSyncObject.
  /// OkButtonClick writes the confirmed entries to the matching list on PluginClass.mainForm, with
  /// ActualSyncMode set from the chosen text. A sync mode travels through the list as localized
  /// display text, so every mode string compared in this class must come from the same resource
  /// keys, and those strings must differ from each other.
  /// </summary>
  public class ControlSyncItems : System.Windows.Forms.Form
  {

    /// <summary>
    /// Container for designer components. InitializeComponent never assigns it, so the null check
    /// in Dispose decides whether anything is released through it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    
    
    /// <summary>
    /// A two-pixel-high label with a 3D border. It draws a horizontal rule between the option check
    /// boxes and NumberOfItemsLabel.
    /// </summary>
    private System.Windows.Forms.Label
        SeparatorLabel;


    /// <summary>
    /// A DropDownList combo with two fixed items, hidden until SyncOnlyToOneSideCheckBox is
    /// checked. Index 0 marks the rows that send something to the server, and index 1 marks the
    /// rows that change the client.
    /// </summary>
    private System.Windows.Forms.ComboBox
        SyncOnlyToOneSideComboBox;

    
    /// <summary>
    /// Checking it shows SyncOnlyToOneSideComboBox, forces the combo to index 0 and clears
    /// SelectAllSyncItemsCheckBox. Unchecking hides the combo and leaves the check marks alone.
    /// </summary>
    private System.Windows.Forms.CheckBox
        SyncOnlyToOneSideCheckBox;

    
    /// <summary>
    /// Checking it checks every row currently in the list. Rows held in notChangedItems or
    /// noSyncItems are not in the list, so it does not affect them.
    /// </summary>
    private System.Windows.Forms.CheckBox
        SelectAllSyncItemsCheckBox;

    
    /// <summary>
    /// Shows the image from the form's resources beside PlattformInformationLabel in the top row of
    /// SyncInformationPanel. Nothing in this class changes it after InitializeComponent.
    /// </summary>
    private System.Windows.Forms.PictureBox
        ServerIconPictureBox;

    
    /// <summary>
    /// Starts with the image from the form's resources. Only the constructor that takes a name
    /// replaces it, and only when that name is Thunderbird.
    /// </summary>
    private System.Windows.Forms.PictureBox
        PIMIconPictureBox;

    
    /// <summary>
    /// Top label of the info panel. SetForm fills it with the sync object's Name and Login for the
    /// four known item types, and AutoEllipsis shortens text that does not fit.
    /// </summary>
    private System.Windows.Forms.Label
        PlattformInformationLabel;


    /// <summary>
    /// Second label of the info panel. It shows the destination folder once SetForm has run with
    /// the client name Outlook or Thunderbird, and otherwise keeps the designer text.
    /// </summary>
    private System.Windows.Forms.Label
        PIMInformationLabel;


    /// <summary>
    /// A white panel with a single border at the top of the form. It groups the two icons and the
    /// two information labels.
    /// </summary>
    private System.Windows.Forms.Panel
        SyncInformationPanel;


    /// <summary>
    /// Filled once at the end of SetForm. Which resource text it uses, and how many placeholders
    /// that text gets filled, depends on ShowOnlyChangedEntries.
    /// </summary>
    private System.Windows.Forms.Label
        NumberOfItemsLabel;

    
    /// <summary>
    /// Third column. Its cells, SubItems[2] of each row, hold the localized mode text that
    /// OkButtonClick turns back into a SyncMode.
    /// </summary>
    private System.Windows.Forms.ColumnHeader
        SyncModusColumnHeader;

    
    /// <summary>
    /// Second column. It holds the localized type name of the item kind, which is the same text for
    /// every row of one dialog.
    /// </summary>
    private System.Windows.Forms.ColumnHeader
        TypeColumnHeader;

    
    /// <summary>
    /// First column. Its cell is the row's item text, the entry's name or title, and the ascending
    /// sort at the end of SetForm orders rows by it.
    /// </summary>
    private System.Windows.Forms.ColumnHeader
        PimElementNameColumnHeader;


    /// <summary>
    /// The columns are name, type and mode in that order. SetForm, OkButtonClick and the combo
    /// handler all depend on the mode being SubItems[2].
    /// </summary>
    public EditListView
        PimItemsListView;


    /// <summary>
    /// Set as the form's CancelButton, so pressing Escape triggers it just as a click does.
    /// </summary>
    private System.Windows.Forms.Button
        DismissButton;


    /// <summary>
    /// Set as the form's AcceptButton, so pressing Enter runs OkButtonClick just as a click does.
    /// </summary>
    private System.Windows.Forms.Button
        OkButton;

    
    /// <summary>
    /// Standard dispose pattern. The components container is released only when disposing is true
    /// and it exists, and the base form then releases its own window and controls in both cases.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Mirrors SyncOnlyToOneSideCheckBox.Checked. The check box handler writes it together with the
    /// combo's visibility, and it starts false like the unchecked box.
    /// </summary>
    private bool
        syncOnlyToOneSide = false;


    /// <summary>
    /// Holds rows withheld from the list because ShowOnlyChangedEntries is on and their mode is
    /// NoChange. OkButtonClick still returns their entries. Nothing in this class removes from it.
    /// </summary>
    private List<ListViewItem>
        notChangedItems = new List<ListViewItem>();


    /// <summary>
    /// Holds rows withheld from the list because ShowOnlyChangedEntries is on and their mode is
    /// NoSync. OkButtonClick still returns them. Nothing in this class removes from it.
    /// </summary>
    private List<ListViewItem>
        noSyncItems = new List<ListViewItem>();

    
    /// <summary>
    /// Holds the list passed to SetForm. The rows are built from the syncItems argument itself, and
    /// each row's Tag is taken from one of its elements.
    /// </summary>
    private List<SingleSyncObject>
        items;
    
    
    /// <summary>
    /// Set by SetForm. It selects both the rows built and the main-form list that OkButtonClick
    /// writes.
    /// </summary>
    private SyncObjectType
      syncItemType;


    /// <summary>
    /// Saves the Kind of PIM.
    /// </summary>
    private string
        pimProgramName = "Outlook";


    /// <summary>
    /// Konstruktor
    /// </summary>
    public ControlSyncItems()
    {
      // The parameterless form keeps pimProgramName "Outlook" and adds both Outlook-specific
      // texts. The choices are replaced per row once the editor combo is shown for a row with a
      // known mode.
      InitializeComponent();

      #region Übersetzungen

      // Eleven texts are added here. They include the Outlook write, override and delete texts and
      // no Thunderbird text. The editor combo offers this list until the first row edit clears and
      // rebuilds it.
      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
      
      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"));


      // These texts are set after InitializeComponent, so they overwrite the designer's fixed
      // captions, such as Abbrechen and Typ, with the resource texts.
      this.DismissButton.Text = 
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.DismissButton.Text");

      this.OkButton.Text = 
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.OkButton.Text");

      this.PimElementNameColumnHeader.Text =
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.PimElementNameColumnHeader.Text");

      this.SelectAllSyncItemsCheckBox.Text =
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SelectAllSyncItemsCheckBox.Text");

      this.SyncModusColumnHeader.Text =
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModusColumnHeader.Text");

      this.SyncOnlyToOneSideCheckBox.Text = 
        WebweaverResources.GetString("PimSync.ControlSyncItems.SyncOnlyToOneSideCheckBox.Text");

      // Title for a normal run. In automatic mode, SetForm replaces it with a numbered title built
      // from a different resource key.
      this.Text = 
        WebweaverResources.GetString("PimSync.ControlSyncItemsFormTitle.Text");

      this.TypeColumnHeader.Text = 
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.TypeColumnHeader.Text");

      #endregion

      // The handler reads SelectedItems[0], so it must only see the combo become visible while a
      // row is selected.
      this.PimItemsListView.SyncModeComboBox.VisibleChanged +=
          new EventHandler(this.SyncModeComboBoxVisibleChanged);


      // In automatic mode, CenterScreen replaces the designer's CenterParent.
      if (PluginClass.mainForm.AutomaticSyncModusActive == true)
      {
        this.StartPosition = FormStartPosition.CenterScreen;
      }

      // Adds 15 pixels of height, not width, when the configured OS string is exactly "MacOS".
      if (WebweaverConfigurationClass.osVersion == "MacOS")
      {
        this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 15);
      }

    }


    /// <summary>
    /// Konstruktor
    /// </summary>
    public ControlSyncItems(
        string pimName)
    {

      // This has the same setup as the parameterless constructor, except that the client-specific
      // texts and icon follow pimName.
      InitializeComponent();

      // Stored before any text is chosen. Every later client test in this class, here and in
      // SetForm, OkButtonClick and the editor combo handler, compares this field. A null name
      // matches neither known name and behaves like any unknown one.
      this.pimProgramName = pimName;
      // Hidden before the VisibleChanged handler is attached below, so this assignment cannot run
      // the handler while no row is selected.
      this.PimItemsListView.SyncModeComboBox.Visible = false;

      #region Übersetzungen

      // These nine texts are added for every client name, including the Outlook override text. The
      // client-specific write and delete texts are appended after them.
      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text"));

      this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"));

      // The comparison is case-sensitive. Any other name gets no client-side texts and keeps the
      // designer icon.
      if (pimProgramName == "Outlook")
      {
        // For Outlook, the combo ends up with the same eleven texts the parameterless constructor
        // adds, but with the write and delete texts moved to the end of the list.
        this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"));

        this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
      }
      else if (pimProgramName == "Thunderbird")
      {
        // For Thunderbird, the two client texts come from the Thunderbird keys. The override text
        // added above still comes from the Outlook key.
        this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"));

        this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));

        // Set PIM-Icon
        Stream s = Assembly.GetExecutingAssembly().
          GetManifestResourceStream("PimSync.icon_thunderbird.gif");
        // Image.FromStream needs the stream to stay open for the image's lifetime, so it is not
        // disposed here. The name must match the embedded resource name exactly, because
        // GetManifestResourceStream returns null for an unknown name.
        this.PIMIconPictureBox.Image = System.Drawing.Image.FromStream(s);
      }


      // These captions use the same keys as in the parameterless constructor, so both forms read
      // alike apart from the client texts and the icon.
      this.DismissButton.Text = 
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.DismissButton.Text");

      this.OkButton.Text = 
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.OkButton.Text");

      this.PimElementNameColumnHeader.Text =
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.PimElementNameColumnHeader.Text");

      this.SelectAllSyncItemsCheckBox.Text =
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SelectAllSyncItemsCheckBox.Text");

      this.SyncModusColumnHeader.Text =
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModusColumnHeader.Text");

      this.SyncOnlyToOneSideCheckBox.Text = 
        WebweaverResources.GetString("PimSync.ControlSyncItems.SyncOnlyToOneSideCheckBox.Text");

      this.Text = 
        WebweaverResources.GetString("PimSync.ControlSyncItemsFormTitle.Text");

      this.TypeColumnHeader.Text = 
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.TypeColumnHeader.Text");

      #endregion

      this.PimItemsListView.SyncModeComboBox.VisibleChanged +=
          new EventHandler(this.SyncModeComboBoxVisibleChanged);

      // Placement and the MacOS height adjustment follow the same rules as in the parameterless
      // constructor.
      if (PluginClass.mainForm.AutomaticSyncModusActive == true)
      {
        this.StartPosition = FormStartPosition.CenterScreen;
      }

      if (WebweaverConfigurationClass.osVersion == "MacOS")
      {
        this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 15);
      }
    }


    /// <summary>
    /// Shared by all instances. It is incremented and reset only in SetForm while automatic mode is
    /// active.
    /// </summary>
    public static int ActualAutomaticSync { get; set; }    
        

    /// <summary>
    /// Mouse event was clicked for ok Button.
    /// </summary>
    public void OkButtonClick(object sender, EventArgs e)
    {

      // Builds the returned list from three sources, in this order: checked visible rows, then
      // hidden NoChange rows, then hidden NoSync rows. The mode is read back from the text in
      // SubItems[2], so that text must equal one of the resource strings compared below or the row
      // adds nothing. Visible unchecked rows are left out of the result. So are checked rows
      // showing NoChange or one of the Not... texts, and for addresses also NoSync.
      List<SingleSyncObject>
          syncList = new List<SingleSyncObject>();

      // Reused for each row. It only ever holds the entry of the row being mapped or appended.
      SingleSyncObject
          singleEntry;

      // Four separate tests on syncItemType, not an else chain. Only the block equal to the value
      // SetForm stored runs. If the value matches none of the four, every main-form list is left
      // untouched and the dialog still closes below.
      if (this.syncItemType == 
            SyncObjectType.AddressEntry)
      {

        // Only checked rows are mapped here. Hidden rows are appended after this loop.
        foreach (ListViewItem item in this.PimItemsListView.Items)
        {
          if (item.Checked)
          {
            // The row's Tag holds the SingleSyncObject that SetForm stored for it. ActualSyncMode
            // is overwritten below only when one of the known texts matches the mode cell.
            singleEntry = (SingleSyncObject)item.Tag;

            // The client-side texts differ per client name, so the same SyncMode is recognised
            // from either the Outlook or the Thunderbird strings. Any other name recognises no
            // client-side mode, and such rows are not returned.
            if (this.pimProgramName == "Outlook")
            {
              // Example: a checked row whose mode cell shows the WriteToOutlook text, whether
              // SetForm set it or the user picked it in the editor, leaves here as WriteToPIM. The
              // test is ordinary string equality, so case and whitespace must match the resource
              // text exactly.
              if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"))
              {
                // WriteToOutlook and WriteToThunderbird both map to WriteToPIM. The SyncMode
                // values are shared by both clients, and only the display text differs.
                singleEntry.ActualSyncMode = SyncMode.WriteToPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"))
              {
                // OverrideInOutlook maps to OverrideOnPIM, the client-side counterpart of
                // OverrideOnServer.
                singleEntry.ActualSyncMode = SyncMode.OverrideOnPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"))
              {
                // A row that started as WriteToServer, NoChange, NoSync or NotChangeableOnServer
                // ends here as DeleteOnPIM if the user switched it to DeleteInOutlook in the
                // editor.
                singleEntry.ActualSyncMode = SyncMode.DeleteOnPIM;
                syncList.Add(singleEntry);
              }
            }
            else if (this.pimProgramName == "Thunderbird")
            {
              // When the client name is Thunderbird, only the Thunderbird keys are tested in this
              // block.
              if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.WriteToPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text"))
              {
                // The editor offers this text for rows that start as OverrideOnServer. SetForm
                // also writes it as the starting text of OverrideOnPIM rows under this name, so an
                // unedited checked row of that kind maps here.
                singleEntry.ActualSyncMode = SyncMode.OverrideOnPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"))
              {
                // DeleteInThunderbird maps to DeleteOnPIM, the same value that DeleteInOutlook
                // gives.
                singleEntry.ActualSyncMode = SyncMode.DeleteOnPIM;
                syncList.Add(singleEntry);
              }
            }
            
            // This is a separate if, not else-if, so the server-side texts are tested whatever the
            // client name. A row shows one text, so with distinct resource strings at most one
            // branch adds it.
            if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"))
            {
              // The server-side texts do not depend on the client, so the same three keys serve
              // both client names.
              singleEntry.ActualSyncMode = SyncMode.WriteToServer;
              syncList.Add(singleEntry);
            }

            else if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"))
            {
              // OverrideOnServer keeps the same name as its SyncMode, and no translation between
              // sides happens.
              singleEntry.ActualSyncMode = SyncMode.OverrideOnServer;
              syncList.Add(singleEntry);
            }

            else if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"))
            {
              // Reached from a row that started as DeleteOnServer, or from NoChange, NoSync,
              // client-write, client-override or client-delete rows whenever the entry flags let
              // the editor offer the server delete.
              singleEntry.ActualSyncMode = SyncMode.DeleteOnServer;
              syncList.Add(singleEntry);
            }
          }


        }


        // Rows held back by ShowOnlyChangedEntries were never shown or checked. They go back with
        // the mode the entry already had, so the main form still receives every NoChange and
        // NoSync entry.
        foreach (ListViewItem item in this.notChangedItems)
        {
          // The entry keeps the ActualSyncMode it arrived with, NoChange, because nothing in this
          // class changes the mode of a hidden row.
          singleEntry = (SingleSyncObject)item.Tag;
          syncList.Add(singleEntry);
        }

        // Hidden NoSync rows come after the NoChange ones. The result order is therefore the
        // sorted checked rows first, then NoChange entries, then NoSync entries.
        foreach (ListViewItem item in this.noSyncItems)
        {
          singleEntry = (SingleSyncObject)item.Tag;
          syncList.Add(singleEntry);
        }

        // Replaces the main form's list instead of merging into it, so entries not added above are
        // absent from the new list.
        PluginClass.mainForm.AddressEntriesList = syncList; 
      }


      // Calendar rows use the address mapping, plus a NoSync test that runs before the client and
      // server tests.
      if (this.syncItemType == 
          SyncObjectType.CalendarEntry)
      {
        foreach (ListViewItem item in this.PimItemsListView.Items)
        {
          // Tag is read for every row here, checked or not, but it is used only when the row is
          // checked.
          singleEntry = (SingleSyncObject)item.Tag;

          if (item.Checked)
          {

            // A checked row left on NoSync is returned with NoSync, so the main form receives it
            // explicitly instead of losing it.
            if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"))
            {
              // The client and server tests below still run for this row. Because the resource
              // texts are distinct, none of them matches, so the entry is added once.
              singleEntry.ActualSyncMode = SyncMode.NoSync;
              syncList.Add(singleEntry);
            }

            // The client-name test is a separate if after the NoSync test, not part of an else
            // chain with it.
            if (this.pimProgramName == "Outlook")
            {
              if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.WriteToPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.OverrideOnPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.DeleteOnPIM;
                syncList.Add(singleEntry);
              }
            }
            else if (this.pimProgramName == "Thunderbird")
            {
              if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.WriteToPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.OverrideOnPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.DeleteOnPIM;
                syncList.Add(singleEntry);
              }
            }
            if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"))
            {
              singleEntry.ActualSyncMode = SyncMode.WriteToServer;
              syncList.Add(singleEntry);
            }

            else if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"))
            {
              singleEntry.ActualSyncMode = SyncMode.OverrideOnServer;
              syncList.Add(singleEntry);
            }

            else if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"))
            {
              singleEntry.ActualSyncMode = SyncMode.DeleteOnServer;
              syncList.Add(singleEntry);
            }

          }
        }

        #region Elemente hinzufügen, die nicht erlaubt sind

        // The Tag is added without going through the local variable. The effect is the same as in
        // the other blocks.
        foreach (ListViewItem item in this.notChangedItems)
        {
          syncList.Add((SingleSyncObject)item.Tag);
        }

        foreach (ListViewItem item in this.noSyncItems)
        {
          syncList.Add((SingleSyncObject)item.Tag);
        }

        #endregion


        // Replaces the calendar list on the main form. This dialog instance does not touch the
        // address, notes or task lists.
        PluginClass.mainForm.CalendarEntriesList = syncList; 
      }


      // Notes use the calendar mapping in the same order: the NoSync test, then the client texts
      // for the current name, then the server texts.
      if (this.syncItemType == 
          SyncObjectType.NotesEntry)
      {

        foreach (ListViewItem item in this.PimItemsListView.Items)
        {
          if (item.Checked)
          {
            singleEntry = (SingleSyncObject)item.Tag;


            // A checked NoSync note goes back as NoSync. The mode is set explicitly even when the
            // entry already carries it.
            if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"))
            {
              singleEntry.ActualSyncMode = SyncMode.NoSync;
              syncList.Add(singleEntry);
            }

            if (this.pimProgramName == "Outlook")
            {
              if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.WriteToPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.OverrideOnPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"))
              {
                // This cast runs before the mode is set. It throws InvalidCastException if
                // SyncObject is not a NoteEntry, which ends OkButtonClick before the notes list is
                // assigned or the dialog closes.
                NoteEntry entry = (NoteEntry)singleEntry.SyncObject;

                singleEntry.ActualSyncMode = SyncMode.DeleteOnPIM;
                syncList.Add(singleEntry);
              }
            }
            else if (this.pimProgramName == "Thunderbird")
            {
              if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.WriteToPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.OverrideOnPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.DeleteOnPIM;
                syncList.Add(singleEntry);
              }
            }

            if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"))
            {
              singleEntry.ActualSyncMode = SyncMode.WriteToServer;
              syncList.Add(singleEntry);
            }

            else if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"))
            {
              singleEntry.ActualSyncMode = SyncMode.OverrideOnServer;
              syncList.Add(singleEntry);
            }

            else if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"))
            {
              singleEntry.ActualSyncMode = SyncMode.DeleteOnServer;

              syncList.Add(singleEntry);
            }
          }
        }


        #region Elemente hinzufügen, die nicht errlaubt sind

        // Hidden rows are appended in the same order as for addresses and calendar entries,
        // NoChange before NoSync.
        foreach (ListViewItem item in this.notChangedItems)
        {
          singleEntry = (SingleSyncObject)item.Tag;
          syncList.Add(singleEntry);
        }

        foreach (ListViewItem item in this.noSyncItems)
        {
          singleEntry = (SingleSyncObject)item.Tag;
          syncList.Add(singleEntry);
        }

        #endregion
        
        // Replaces the notes list on the main form with the mapped checked rows and the hidden
        // entries.
        PluginClass.mainForm.NotesEntriesList = syncList; 
      }


      // Tasks follow the notes mapping, except that the Thunderbird override test below matches by
      // substring.
      if (this.syncItemType == 
          SyncObjectType.TaskEntry)
      {

        foreach (ListViewItem item in this.PimItemsListView.Items)
        {
          if (item.Checked)
          {
            singleEntry = (SingleSyncObject)item.Tag;


            if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"))
            {
              singleEntry.ActualSyncMode = SyncMode.NoSync;
              syncList.Add(singleEntry);
            }

            if (this.pimProgramName == "Outlook")
            {
              if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.WriteToPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.OverrideOnPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"))
              {
                  singleEntry.ActualSyncMode = SyncMode.DeleteOnPIM;
                  syncList.Add(singleEntry);
              }
            }
            else if (this.pimProgramName == "Thunderbird")
            {
              if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.WriteToPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text.Contains(
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text")))
              {
                // Reached when the mode text contains the Thunderbird override text anywhere, not
                // only when it equals that text. The WriteToThunderbird test above is checked
                // first.
                singleEntry.ActualSyncMode = SyncMode.OverrideOnPIM;
                syncList.Add(singleEntry);
              }

              else if (item.SubItems[2].Text == 
                  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"))
              {
                singleEntry.ActualSyncMode = SyncMode.DeleteOnPIM;
                syncList.Add(singleEntry);
              }
            }

            if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"))
            {
              singleEntry.ActualSyncMode = SyncMode.WriteToServer;
              syncList.Add(singleEntry);
            }

            else if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"))
            {
              singleEntry.ActualSyncMode = SyncMode.OverrideOnServer;
              syncList.Add(singleEntry);
            }

            else if (item.SubItems[2].Text == 
                WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"))
            {
              singleEntry.ActualSyncMode = SyncMode.DeleteOnServer;
              syncList.Add(singleEntry);
            }
          }
        }


        #region Elemente hinzufügen, die nicht errlaubt sind

        foreach (ListViewItem item in this.notChangedItems)
        {
          singleEntry = (SingleSyncObject)item.Tag;
          syncList.Add(singleEntry);
        }

        foreach (ListViewItem item in this.noSyncItems)
        {
          singleEntry = (SingleSyncObject)item.Tag;
          syncList.Add(singleEntry);
        }
        #endregion

        // Replaces the tasks list on the main form with the mapped checked rows and the hidden
        // entries.
        PluginClass.mainForm.TasksEntriesList = syncList; 

      }

      // The main form's list is assigned before Close, so the caller already sees the new list
      // when the dialog returns. OkButton also carries DialogResult OK.
      this.Close();
    }


    /// <summary>
    /// Dismiss Button was clicked.
    /// </summary>
    private void DismissButtonClick(object sender, EventArgs e)
    {
      // This hides instead of closing and writes nothing to the main form, so its entry lists keep
      // their previous contents. Because this button has DialogResult Cancel, a modal ShowDialog
      // returns Cancel.
      this.Hide();
      // Processes pending window messages, so the hidden form is repainted away before the handler
      // returns.
      Application.DoEvents();
    }


    /// <summary>
    /// Initializes ListBox with items for synchronization.
    /// </summary>
    /// 
    /// <param name="syncItems">List with items to synchronize.</param>
    /// 
    /// <param name="syncObject">Sync Object</param>
    /// 
    /// <param name="itemType">Type of items to synchronize.</param>
    public void SetForm(
        List<SingleSyncObject> syncItems,
        SyncObject syncObject,
        SyncObjectType itemType)
    {

      // syncItemType decides both which rows are built below and which main-form list
      // OkButtonClick writes.
      this.syncItemType = itemType;
      // Stored for the lifetime of the dialog. The loop below reads the syncItems argument
      // directly.
      this.items = syncItems;

      // An itemType outside these four leaves the designer text "Text" in
      // PlattformInformationLabel.
      if (itemType == SyncObjectType.AddressEntry)
      {
        // Example, assuming a resource text of "%1 / %2": a Name of "Projects" and a Login of
        // "user1" give "Projects / user1".
        string infotext1 = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.PlattformInformationLabelAsAdresses.Text");
        // String.Replace changes every occurrence of the placeholder. A null Name or Login removes
        // the placeholder instead of inserting text.
        infotext1 = infotext1.Replace("%1", syncObject.Name);
        // Login replaces %2 after Name has replaced %1. So if Name itself contains %2, that part
        // is replaced by Login as well.
        infotext1 = infotext1.Replace("%2", syncObject.Login);
        this.PlattformInformationLabel.Text = infotext1;
      }
      else if (itemType == SyncObjectType.CalendarEntry)
      {
        // Calendar entries use their own resource key. The placeholders are filled exactly as for
        // addresses.
        string infotext1 = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.PlattformInformationLabelAsCalendar.Text");
        infotext1 = infotext1.Replace("%1", syncObject.Name);
        infotext1 = infotext1.Replace("%2", syncObject.Login);
        this.PlattformInformationLabel.Text = infotext1;
      }
      else if (itemType == SyncObjectType.NotesEntry)
      {
        // Notes use their own key with the same %1 and %2 placeholders.
        string infotext1 = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.PlattformInformationLabelAsNotes.Text");
        infotext1 = infotext1.Replace("%1", syncObject.Name);
        infotext1 = infotext1.Replace("%2", syncObject.Login);
        this.PlattformInformationLabel.Text = infotext1;
      }
      else if (itemType == SyncObjectType.TaskEntry)
      {
        // Tasks use their own key with the same %1 and %2 placeholders.
        string infotext1 = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.PlattformInformationLabelAsTasks.Text");
        infotext1 = infotext1.Replace("%1", syncObject.Name);
        infotext1 = infotext1.Replace("%2", syncObject.Login);
        this.PlattformInformationLabel.Text = infotext1;
      }

      // DestinationFolder fills %1. For any client name other than these two, the label keeps the
      // designer text.
      if (this.pimProgramName == "Outlook")
      {
        // Outlook uses this one key for all four item types.
        this.PIMInformationLabel.Text = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.PIMInformationLabel.Text");
        this.PIMInformationLabel.Text = this.PIMInformationLabel.Text.Replace("%1", syncObject.DestinationFolder);
      }
      else if (this.pimProgramName == "Thunderbird")
      {
        // Thunderbird uses the key that has Calendar in its name for all four item types, not only
        // for calendar entries.
        this.PIMInformationLabel.Text = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.PIMInformationLabelThunderbirdCalendar.Text");
        this.PIMInformationLabel.Text = this.PIMInformationLabel.Text.Replace("%1", syncObject.DestinationFolder);
      }

      // ActualAutomaticSync is static, so it counts dialogs across instances during one automatic
      // run. Example: with NumberOfAutomaticSyncs = 3, %1 in the title reads 1, 2, 3 while %2
      // reads 3. After the third dialog the counter drops back to 0, so the next run starts at 1
      // again.
      if(PluginClass.mainForm.AutomaticSyncModusActive == true)
      {
        ControlSyncItems.ActualAutomaticSync += 1;

        // Replaces the title the constructor set. Outside automatic mode, the constructor's title
        // stays.
        this.Text = WebweaverResources.GetString("PimSync.ControlSyncItemsFormTitleForAutomaticSync.Text");
        this.Text = this.Text.Replace("%1", ControlSyncItems.ActualAutomaticSync.ToString());
        this.Text = this.Text.Replace("%2", PluginClass.mainForm.NumberOfAutomaticSyncs.ToString());


        // The reset happens only on exact equality with NumberOfAutomaticSyncs.
        if (ControlSyncItems.ActualAutomaticSync == PluginClass.mainForm.NumberOfAutomaticSyncs)
        {
          // If NumberOfAutomaticSyncs is 0, the counter is already at least 1 here, so equality
          // never holds and the counter keeps growing across dialogs.
          ControlSyncItems.ActualAutomaticSync = 0;
        }
      }
      
      // Initialize Lists.
      string[] sub_items;
      // Declared once and reassigned at the start of each item-type branch for the current index.
      SingleSyncObject single;
      // Each entry becomes one row of three texts: name, type and mode. An entry whose ObjectType
      // differs from itemType is skipped and appears nowhere, not even in the hidden lists, so
      // OkButtonClick never returns it.
      for (int i = 0; i < syncItems.Count; i++)
      {
        // Initializes ListBox for sync Addresses.
        if (itemType == SyncObjectType.AddressEntry)
        {
          // Rows whose mode changes something (write, override, delete) start checked. NoChange,
          // NoSync and the Not... modes start unchecked.
          sub_items = new string[3];
          // Every branch reads the same element. The ObjectType test below decides whether it
          // produces a row.
          single = syncItems[i];


          // An entry whose mode matches none of the branches below produces no row and no hidden
          // entry, so OkButtonClick never returns it.
          if (single.ObjectType == 
              SyncObjectType.AddressEntry)
          {
            if (single.ActualSyncMode == SyncMode.NoChange)
            {
              // Throws InvalidCastException if SyncObject is not an AddressEntry. Nothing in this
              // branch catches it.
              AddressEntry entry = (AddressEntry)single.SyncObject;

              // First and last name are joined with one space. For example, "A" and "B" give "A
              // B", and an empty first name leaves a leading space.
              sub_items[0] = entry.FirstName + " " + entry.LastName;
              // All address rows share this type text, whatever their mode.
              sub_items[1] = WebweaverResources.GetString("PimSync.AddressType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text");

              // ListViewItem(string[]) makes the first string the item text and the rest its
              // subitems. SubItems[0] repeats the item text, so sub_items[2] becomes SubItems[2],
              // the mode column.
              ListViewItem item = new ListViewItem(sub_items);
              // A shown NoChange row is returned by OkButtonClick only if the user checks it and
              // picks another mode. NoChange text has no mapping there.
              item.Checked = false;
              item.Tag = single;
              // Name keeps the starting mode text. SyncModeComboBoxVisibleChanged reads Name to
              // decide which choices to offer, while OkButtonClick reads SubItems[2]. Both must
              // hold texts from the same resource keys.
              item.Name = sub_items[2];


              // With ShowOnlyChangedEntries on, the row is withheld from the list but kept in
              // notChangedItems. This lets OkButtonClick return the entry unchanged.
              if (PluginClass.mainForm.ShowOnlyChangedEntries == false)
              {
                // Shown when ShowOnlyChangedEntries is off. The row then takes part in select-all
                // and the direction marks like any other row.
                this.PimItemsListView.Items.Add(item);
              }
              else
              {
                this.notChangedItems.Add(item);
              }
            }

            else if (single.ActualSyncMode == SyncMode.NoSync)
            {
              // Built like the NoChange row but with the NoSync text. When held back, it goes to
              // noSyncItems instead of notChangedItems.
              AddressEntry entry = (AddressEntry)single.SyncObject;

              sub_items[0] = entry.FirstName + " " + entry.LastName;
              sub_items[1] = WebweaverResources.GetString("PimSync.AddressType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;


              if (PluginClass.mainForm.ShowOnlyChangedEntries == false)
              {
                this.PimItemsListView.Items.Add(item);
              }
              else
              {
                this.noSyncItems.Add(item);
              }
            }

            else if (single.ActualSyncMode == SyncMode.WriteToPIM)
            {
              AddressEntry entry = (AddressEntry)single.SyncObject;

              sub_items[0] = entry.FirstName + " " + entry.LastName;
              sub_items[1] = WebweaverResources.GetString("PimSync.AddressType.Text");

              // For a client name other than these two, sub_items[2] stays null and the row
              // carries no mode text.
              if (this.pimProgramName == "Outlook")
              {
                // Example: for Outlook, a WriteToPIM entry shows the WriteToOutlook text, which
                // OkButtonClick maps back to WriteToPIM if the row stays checked.
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              // Rows that change something start checked, so confirming without edits returns them
              // with their input mode.
              item.Checked = true;
              item.Tag = single;
              // Name gets the client-specific text too, so the editor handler enters the matching
              // Outlook or Thunderbird branch for this row.
              item.Name = sub_items[2];

              // WriteToPIM rows are added to the list whatever ShowOnlyChangedEntries says. Only
              // NoChange and NoSync rows can be held back.
              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.WriteToServer)
            {
              // The WriteToServer text is the same for every client name, so this row looks alike
              // for Outlook and Thunderbird.
              AddressEntry entry = (AddressEntry)single.SyncObject;

              sub_items[0] = entry.FirstName + " " + entry.LastName;
              sub_items[1] = WebweaverResources.GetString("PimSync.AddressType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Tag = single;
              item.Name = sub_items[2];

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.OverrideOnServer)
            {
              AddressEntry entry = (AddressEntry)single.SyncObject;

              sub_items[0] = entry.FirstName + " " + entry.LastName;
              sub_items[1] = WebweaverResources.GetString("PimSync.AddressType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Tag = single;
              item.Name = sub_items[2];

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.OverrideOnPIM)
            {
              // The override text depends on the client name, as it does for WriteToPIM.
              AddressEntry entry = (AddressEntry)single.SyncObject;

              sub_items[0] = entry.FirstName + " " + entry.LastName;
              sub_items[1] = WebweaverResources.GetString("PimSync.AddressType.Text");

              if (this.pimProgramName == "Outlook")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                // This Thunderbird override text is not in the constructor's combo list, but both
                // the editor handler and OkButtonClick test for it.
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Tag = single;
              item.Name = sub_items[2];

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.DeleteOnServer)
            {
              AddressEntry entry = (AddressEntry)single.SyncObject;

              sub_items[0] = entry.FirstName + " " + entry.LastName;
              sub_items[1] = WebweaverResources.GetString("PimSync.AddressType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Tag = single;
              item.Name = sub_items[2];

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.DeleteOnPIM)
            {
              // DeleteOnPIM uses the client-specific delete text. The row starts checked, like the
              // other modes that change something.
              AddressEntry entry = (AddressEntry)single.SyncObject;

              sub_items[0] = entry.FirstName + " " + entry.LastName;
              sub_items[1] = WebweaverResources.GetString("PimSync.AddressType.Text");

              if (this.pimProgramName == "Outlook")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Tag = single;
              item.Name = sub_items[2];

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.NotChangeableOnServer)
            {
              AddressEntry entry = (AddressEntry)single.SyncObject;

              // Rows for the Not... modes take their name from Title. The other address rows join
              // the first and last name instead.
              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.AddressType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              // No mapping in OkButtonClick matches the Not... texts. Such a row is returned only
              // if the user picks another offered mode and checks it.
              item.Checked = false;
              item.Tag = single;
              item.Name = sub_items[2];

              // Not... rows are always shown. ShowOnlyChangedEntries holds back only NoChange and
              // NoSync rows.
              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.NotWriteableToServer)
            {
              AddressEntry entry = (AddressEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.AddressType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Tag = single;
              item.Name = sub_items[2];

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.NotEarsableOnServer)
            {
              AddressEntry entry = (AddressEntry)single.SyncObject;

              // The enum member NotEarsableOnServer is shown with the NotErasableOnServer resource
              // text, which the editor handler and the constructors also use.
              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.AddressType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Tag = single;
              item.Name = sub_items[2];

              this.PimItemsListView.Items.Add(item);
            }
          }
        }

        // Initializes ListBox for sync Calendar Entries.
        else if (itemType == SyncObjectType.CalendarEntry)
        {
          // Calendar rows mirror the address rows, with the entry's Title as the name and the
          // calendar type text in the second column.
          sub_items = new string[3];
          single = syncItems[i];

          if (single.ObjectType == 
              SyncObjectType.CalendarEntry)
          {
            if (single.ActualSyncMode == SyncMode.NoChange)
            {
              // The cast throws InvalidCastException for a SyncObject that is not a CalendarEntry.
              // Among the calendar branches, only the NoSync branch below catches it.
              CalendarEntry entry = (CalendarEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.CalendarEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;


              if (PluginClass.mainForm.ShowOnlyChangedEntries == false)
              {
                this.PimItemsListView.Items.Add(item);
              }
              else
              {
                this.notChangedItems.Add(item);
              }
            }

            else if (single.ActualSyncMode == SyncMode.NoSync)
            {
              // Any exception while building this row drops it entirely, for example SyncObject
              // not being a CalendarEntry. The row is neither shown nor kept in noSyncItems, so
              // OkButtonClick does not return it.
              try
              {
                // A fresh array is allocated inside the try, replacing the one made at the top of
                // this branch for the same entry.
                sub_items = new string[3];
                CalendarEntry entry = (CalendarEntry)single.SyncObject;

                sub_items[0] = entry.Title;
                sub_items[1] = WebweaverResources.GetString("PimSync.CalendarEntryType.Text");
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text");

                ListViewItem item = new ListViewItem(sub_items);
                item.Checked = false;
                item.Name = sub_items[2];
                item.Tag = single;


                if (PluginClass.mainForm.ShowOnlyChangedEntries == false)
                {
                  this.PimItemsListView.Items.Add(item);
                }
                else
                {
                  this.noSyncItems.Add(item);
                }
              }
              catch (Exception)
              {

              }
            }

            else if (single.ActualSyncMode == SyncMode.WriteToPIM)
            {
              CalendarEntry entry = (CalendarEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.CalendarEntryType.Text");

              if (this.pimProgramName == "Outlook")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.WriteToServer)
            {
              CalendarEntry entry = (CalendarEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.CalendarEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.OverrideOnServer)
            {
              CalendarEntry entry = (CalendarEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.CalendarEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.OverrideOnPIM)
            {
              CalendarEntry entry = (CalendarEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.CalendarEntryType.Text");

              if (this.pimProgramName == "Outlook")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.DeleteOnServer)
            {
              CalendarEntry entry = (CalendarEntry)single.SyncObject;

              sub_items[0] = entry.Title; 
              sub_items[1] = WebweaverResources.GetString("PimSync.CalendarEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.DeleteOnPIM)
            {
              CalendarEntry entry = (CalendarEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.CalendarEntryType.Text");

              if (this.pimProgramName == "Outlook")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.NotChangeableOnServer)
            {
              // Unlike addresses, every calendar row uses Title, so the Not... rows are named like
              // all the others.
              CalendarEntry entry = (CalendarEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.CalendarEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.NotWriteableToServer)
            {
              CalendarEntry entry = (CalendarEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.CalendarEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.NotEarsableOnServer)
            {
              CalendarEntry entry = (CalendarEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.CalendarEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }
          }
        }

        // Initializes ListBox for sync Notes. 
        else if (itemType == SyncObjectType.NotesEntry)
        {
          // Note rows follow the calendar pattern, but without a try block around the NoSync
          // branch.
          sub_items = new string[3];
          single = syncItems[i];

          
          if (single.ObjectType == SyncObjectType.NotesEntry)
          {
            if (single.ActualSyncMode == SyncMode.NoChange)
            {
              // Throws InvalidCastException if SyncObject is not a NoteEntry. Nothing here catches
              // it, so SetForm stops, the rows added so far stay in the list, and the count label
              // is not set.
              NoteEntry entry = (NoteEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              // Note rows carry the NotesEntryType text in the second column.
              sub_items[1] = WebweaverResources.GetString("PimSync.NotesEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;


              if (PluginClass.mainForm.ShowOnlyChangedEntries == false)
              {
                this.PimItemsListView.Items.Add(item);
              }
              else
              {
                this.notChangedItems.Add(item);
              }
            }

            else if (single.ActualSyncMode == SyncMode.NoSync)
            {
              NoteEntry entry = (NoteEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.NotesEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;


              if (PluginClass.mainForm.ShowOnlyChangedEntries == false)
              {
                this.PimItemsListView.Items.Add(item);
              }
              else
              {
                this.noSyncItems.Add(item);
              }
            }

            else if (single.ActualSyncMode == SyncMode.WriteToPIM)
            {
              NoteEntry entry = (NoteEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.NotesEntryType.Text");

              if (this.pimProgramName == "Outlook")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.WriteToServer)
            {
              NoteEntry entry = (NoteEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.NotesEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.OverrideOnServer)
            {
              NoteEntry entry = (NoteEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.NotesEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.OverrideOnPIM)
            {
              NoteEntry entry = (NoteEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.NotesEntryType.Text");

              if (this.pimProgramName == "Outlook")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.DeleteOnServer)
            {
              NoteEntry entry = (NoteEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.NotesEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.DeleteOnPIM)
            {
              NoteEntry entry = (NoteEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.NotesEntryType.Text");

              if (this.pimProgramName == "Outlook")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.NotChangeableOnServer)
            {
              NoteEntry entry = (NoteEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.NotesEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.NotWriteableToServer)
            {
              NoteEntry entry = (NoteEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.NotesEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.NotEarsableOnServer)
            {
              NoteEntry entry = (NoteEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.NotesEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }
          }
        }

        // Initializes ListBox for sync Tasks. 
        else if (itemType == SyncObjectType.TaskEntry)
        {
          // Task rows follow the same pattern, with TasksEntry titles and the TaskEntryType text.
          sub_items = new string[3];
          single = syncItems[i];

          if (single.ObjectType == 
              SyncObjectType.TaskEntry)
          {
            if (single.ActualSyncMode == SyncMode.NoChange)
            {
              // The cast names TasksEntry, so every task entry's SyncObject must be of that type
              // or SetForm throws here.
              TasksEntry entry = (TasksEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.TaskEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;


              if (PluginClass.mainForm.ShowOnlyChangedEntries == false)
              {
                this.PimItemsListView.Items.Add(item);
              }
              else
              {
                this.notChangedItems.Add(item);
              }
            }

            else if (single.ActualSyncMode == SyncMode.NoSync)
            {
              TasksEntry entry = (TasksEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.TaskEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;


              if (PluginClass.mainForm.ShowOnlyChangedEntries == false)
              {
                this.PimItemsListView.Items.Add(item);
              }
              else
              {
                this.noSyncItems.Add(item);
              }
            }

            else if (single.ActualSyncMode == SyncMode.WriteToPIM)
            {
              TasksEntry entry = (TasksEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.TaskEntryType.Text");

              if (this.pimProgramName == "Outlook")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.WriteToServer)
            {
              TasksEntry entry = (TasksEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.TaskEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.OverrideOnServer)
            {
              TasksEntry entry = (TasksEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.TaskEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.OverrideOnPIM)
            {
              TasksEntry entry = (TasksEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.TaskEntryType.Text");

              if (this.pimProgramName == "Outlook")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.DeleteOnServer)
            {
              TasksEntry entry = (TasksEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.TaskEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }

            else if (single.ActualSyncMode == SyncMode.DeleteOnPIM)
            {
              TasksEntry entry = (TasksEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.TaskEntryType.Text");

              if (this.pimProgramName == "Outlook")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text");
              }
              else if (this.pimProgramName == "Thunderbird")
              {
                sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text");
              }

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = true;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);

            }

            else if (single.ActualSyncMode == SyncMode.NotChangeableOnServer)
            {
              TasksEntry entry = (TasksEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.TaskEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);

            }

            else if (single.ActualSyncMode == SyncMode.NotWriteableToServer)
            {
              TasksEntry entry = (TasksEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.TaskEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotWriteableToServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);

            }

            else if (single.ActualSyncMode == SyncMode.NotEarsableOnServer)
            {
              TasksEntry entry = (TasksEntry)single.SyncObject;

              sub_items[0] = entry.Title;
              sub_items[1] = WebweaverResources.GetString("PimSync.TaskEntryType.Text");
              sub_items[2] = WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text");

              ListViewItem item = new ListViewItem(sub_items);
              item.Checked = false;
              item.Name = sub_items[2];
              item.Tag = single;

              this.PimItemsListView.Items.Add(item);
            }
          }
        }
      }
      
      // With no custom sorter, the ListView orders rows by their item text, the element name, and
      // keeps rows added later in order too. The order of syncItems is not kept.
      this.PimItemsListView.Sorting = SortOrder.Ascending;
      this.PimItemsListView.Sort();

      // Number of items information text.
      if (PluginClass.mainForm.ShowOnlyChangedEntries == false)
      {
        // %1 is the size of the whole input list. It includes entries skipped for another
        // ObjectType.
        this.NumberOfItemsLabel.Text = WebweaverResources.GetString("PimSync.NumberOfItemsLabel.Text");
        // Example: 7 entries in syncItems give %1 = 7, whether or not each of them produced a row.
        this.NumberOfItemsLabel.Text = this.NumberOfItemsLabel.Text.Replace("%1", syncItems.Count.ToString());
      }
      else
      {
        // %2 counts only notChangedItems, not noSyncItems. Example: take 10 entries with 3
        // NoChange and 2 NoSync while ShowOnlyChangedEntries is on. Then 5 rows are shown, %1 = 10
        // and %2 = 3.
        this.NumberOfItemsLabel.Text = WebweaverResources.GetString("PimSync.NumberOfItemsLabelWithOutNothingToDoElements.Text");
        this.NumberOfItemsLabel.Text = this.NumberOfItemsLabel.Text.Replace("%1", syncItems.Count.ToString());
        this.NumberOfItemsLabel.Text = this.NumberOfItemsLabel.Text.Replace("%2", this.notChangedItems.Count.ToString());
      }
    }


    /// <summary>
    /// Mouse event was clicked for select all sync items.
    /// </summary>
    private void SelectAllSyncItemsCheckBoxCheckedChanged(
        object sender, EventArgs e)
    {
      // Acts only when checked. Unchecking leaves every row's check mark as it is.
      if (this.SelectAllSyncItemsCheckBox.Checked)
      {
        // Iterates only the rows in the list. Rows held in notChangedItems or noSyncItems have no
        // check mark to set.
        foreach (ListViewItem item in this.PimItemsListView.Items)
        {
          item.Checked = true;
        }

        // If the value changes, that box's CheckedChanged handler runs and hides the direction
        // combo. Each box's handler only clears the other when it is itself checked, so the two
        // cannot toggle each other back and forth.
        this.SyncOnlyToOneSideCheckBox.Checked = false;
      }
    }


    /// <summary>
    /// Runs whenever the in-place editor combo is shown or hidden. Only on show does it replace the
    /// choices with those allowed for the selected row. It reads SelectedItems[0], so the combo may
    /// only become visible while a row is selected. The choice set is keyed by the row's Name,
    /// which this class sets only in SetForm to the starting mode text, not by the text currently
    /// in the mode column.
    /// </summary>
    private void SyncModeComboBoxVisibleChanged(object sender, EventArgs e)
    {
      // Bereitet für bestimmten Listenviewitem die ComboBox vor

      if(this.PimItemsListView.SyncModeComboBox.Visible)
      {
        // The offered list always starts with the row's own mode, then NoChange, then any further
        // option allowed by the entry's flags and the client name.
        string itemText = this.PimItemsListView.SelectedItems[0].Name;

        // A pending server write can be dropped or turned into a delete on the client side.
        if(itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"))
        {
          // Each branch clears the list first, so no choice left over from the previously edited
          // row survives. A Name that matches none of the branches skips the clearing and keeps
          // the earlier choices.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToServer.Text"));

          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

          // For a client name other than Outlook or Thunderbird, only the server write and
          // NoChange are offered.
          if(this.pimProgramName == "Outlook")
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
          }
          else if(this.pimProgramName == "Thunderbird")
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
          }
        }
        else if(itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"))
        {
          // An override on the server can be swapped for an override in the client.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideOnServer.Text"));

          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

          // Example under Outlook: the choices are OverrideOnServer, NoChange and
          // OverrideInOutlook, in that order.
          if (this.pimProgramName == "Outlook")
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"));
          }
          else if (this.pimProgramName == "Thunderbird")
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text"));
          }
        }
        else if(itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"))
        {
          // A server delete can be replaced by writing the entry back to the client.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));

          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

          // Offers the client write text for the current name. An unknown name leaves only
          // DeleteOnServer and NoChange.
          if(this.pimProgramName == "Outlook")
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"));
          }
          else if(this.pimProgramName == "Thunderbird")
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"));
          }
          
        }
        else if(itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"))
        {
          // A NoChange row may become a delete on either side. The server delete is offered only
          // when NotDeleteableOnServer is false.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

          // The row's entry supplies the NotDeleteableOnServer flag that decides whether the
          // server delete is offered.
          SingleSyncObject entry = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;

          // Example: with NotDeleteableOnServer true under Outlook, the choices are NoChange and
          // DeleteInOutlook only.
          if (entry.NotDeleteableOnServer == false)
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
          } 

          if (this.pimProgramName == "Outlook")
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
          }
          else if (this.pimProgramName == "Thunderbird")
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
          }

        }
        else if(itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"))
        {
          // A NoSync row offers a delete only on a side where the entry has an id. A server delete
          // needs a non-empty ServerEntryId and NotDeleteableOnServer false. A client delete needs
          // a non-empty PIMEntryId. A null id is not equal to string.Empty, so it counts as
          // present.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoSync.Text"));

          SingleSyncObject entry = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;

          if (entry.ServerEntryId != string.Empty && entry.NotDeleteableOnServer == false)
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
          }

          // Example: an entry with an empty ServerEntryId, a non-empty PIMEntryId and Outlook as
          // the client is offered NoSync and DeleteInOutlook.
          if (entry.PIMEntryId != string.Empty)
          {
            if (this.pimProgramName == "Outlook")
            {
              this.PimItemsListView.SyncModeComboBox.Items.Add(
              WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
            }
            else if (this.pimProgramName == "Thunderbird")
            {
              this.PimItemsListView.SyncModeComboBox.Items.Add(
              WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
            }
          }

        }
        else if(itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"))
        {
          // Writing to the client may become a server delete only when the entry is deletable
          // there and DeletedOnPIMBefore is false.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToOutlook.Text"));

          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

          SingleSyncObject entry = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;

          // Both flags must be false. If either is true, only WriteToOutlook and NoChange remain.
          if (entry.NotDeleteableOnServer == false 
              && entry.DeletedOnPIMBefore == false)
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
          }
        }
        else if (itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"))
        {
          // The same rule applies as for the Outlook write, with the Thunderbird texts.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.WriteToThunderbird.Text"));

          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

          SingleSyncObject entry = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;

          if (entry.NotDeleteableOnServer == false
              && entry.DeletedOnPIMBefore == false)
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
          }
        }
        else if(itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"))
        {
          // An override in the client may become a server delete when NotDeleteableOnServer is
          // false.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInOutlook.Text"));

          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

          SingleSyncObject entry = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;

          // Unlike the write branches, this one does not consult DeletedOnPIMBefore.
          if (entry.NotDeleteableOnServer == false)
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
          }
        }
        else if(itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text"))
        {
          // Offers the same choices as the Outlook override branch, with the Thunderbird override
          // text first.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.OverrideInThunderbird.Text"));

          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

          SingleSyncObject entry = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;

          if (entry.NotDeleteableOnServer == false)
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
          }
        }
        else if(itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"))
        {
          // A client delete may be swapped for a server delete when NotDeleteableOnServer is
          // false.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));

          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

          SingleSyncObject entry = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;

          if (entry.NotDeleteableOnServer == false)
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
          }
        }
        else if (itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"))
        {
          // Offers the same choices as the Outlook delete branch, with the Thunderbird delete text
          // first.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));

          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

          SingleSyncObject entry = (SingleSyncObject)this.PimItemsListView.SelectedItems[0].Tag;

          if (entry.NotDeleteableOnServer == false)
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteOnServer.Text"));
          }
        }
        else if(itemText ==  WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text"))
        {
          // A NotErasableOnServer row is offered only NoChange as an alternative.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          // This branch consults no flag and no client name.
          this.PimItemsListView.SyncModeComboBox.Items.Add(
        WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotErasableOnServer.Text"));
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));
        }
        else if(itemText == WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text"))
        {
          // A NotChangeableOnServer row may also be deleted in the client.
          this.PimItemsListView.SyncModeComboBox.Items.Clear();
          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NotChangeableOnServer.Text"));

          this.PimItemsListView.SyncModeComboBox.Items.Add(
          WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.NoChange.Text"));

          // The client delete is offered without any flag test. An unknown client name leaves only
          // NotChangeableOnServer and NoChange.
          if (this.pimProgramName == "Outlook")
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInOutlook.Text"));
          }
          else if (this.pimProgramName == "Thunderbird")
          {
            this.PimItemsListView.SyncModeComboBox.Items.Add(
            WebweaverResources.GetString("PimSync.ControlSyncItemsForm.SyncModeComboBox.DeleteInThunderbird.Text"));
          }
        }
      }
    }


    /// <summary>
    /// Mirrors the checkbox into the combo's visibility and into syncOnlyToOneSide. Checking starts
    /// at index 0 and clears SelectAll.
    /// </summary>
    private void SyncOnlyToOneSideCheckBoxCheckedChanged(
        object sender, EventArgs e)
    {

      // Unchecking hides the combo but leaves every row's check mark as the combo last set it.
      this.SyncOnlyToOneSideComboBox.Visible =
          this.SyncOnlyToOneSideCheckBox.Checked;

      // Kept in step with the box on every change, in both directions.
      this.syncOnlyToOneSide =
          this.SyncOnlyToOneSideCheckBox.Checked;

      if (this.SyncOnlyToOneSideCheckBox.Checked)
      {
        // Setting SelectedIndex to 0 raises SelectedIndexChanged only when the index was not
        // already 0. If it was already 0, the rows keep their current marks.
        this.SyncOnlyToOneSideComboBox.SelectedIndex = 0;
        // Clearing SelectAll leaves the rows checked. Only
        // SyncOnlyToOneSideComboBoxSelectedIndexChanged resets the marks.
        this.SelectAllSyncItemsCheckBox.Checked = false;
      }

    }


    /// <summary>
    /// Selected index of ComboBox was changed.
    /// </summary>
    private void SyncOnlyToOneSideComboBoxSelectedIndexChanged(
        object sender, EventArgs e)
    {

      // Index 0 checks exactly the rows whose entry sends something to the server. Index 1 checks
      // exactly the rows that change the client. Every other visible row is unchecked, overwriting
      // manual marks, and hidden rows are not touched. The test uses the mode stored on the entry,
      // not the text in the mode column.
      SingleSyncObject
          entry;

      // If SelectedIndex is -1, neither branch below runs and no check mark changes.
      foreach (ListViewItem item in this.PimItemsListView.Items)
      {

        // Every row in the list got its Tag from SetForm, so each cast here yields that row's
        // SingleSyncObject.
        entry = (SingleSyncObject)item.Tag;


        // The meaning of each index depends on the order of the combo items set in
        // InitializeComponent.
        if (this.SyncOnlyToOneSideComboBox.SelectedIndex == 0)
        {
          // Example: an entry with WriteToServer is checked at index 0 and unchecked at index 1.
          // NoChange, NoSync and the Not... modes are unchecked at both indices.
          item.Checked =
              (entry.ActualSyncMode == SyncMode.DeleteOnServer
              || entry.ActualSyncMode == SyncMode.OverrideOnServer 
              || entry.ActualSyncMode == SyncMode.WriteToServer);
        }
        else if (this.SyncOnlyToOneSideComboBox.SelectedIndex == 1)
        {
          item.Checked =
              (entry.ActualSyncMode == SyncMode.DeleteOnPIM
              || entry.ActualSyncMode == SyncMode.OverrideOnPIM 
              || entry.ActualSyncMode == SyncMode.WriteToPIM);
        }
      }
    }

    /// <summary>
    /// Designer code. The order of the SyncOnlyToOneSideComboBox items fixes the meaning of its
    /// indices. The order of the three columns fixes SubItems[2] as the mode column.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSyncItems));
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
        // ControlSyncItems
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
        this.SyncInformationPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.PIMIconPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ServerIconPictureBox)).EndInit();
        this.ResumeLayout(false);
    }
  }
}
