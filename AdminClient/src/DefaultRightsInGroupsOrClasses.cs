/*
 * Lets an administrator view and change, for one group or class login, the default rights that
 * each membership-capable role receives, and sends changed defaults to the web service. The
 * constructor finds the user, adds one tab per role and loads the stored defaults. SetTabPage then
 * fills each tab with rows built from the maximum base rights for the user's role number, narrowed
 * by the user's own base rights and preselected from the stored defaults. OKButtonClick reads
 * those rows from allRightsList and sends only roles whose checked rights differ from the stored
 * ones. The reset button reloads one role from the server and rebuilds its tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AdminClient
{
  public class DefaultRightsInGroupsOrClasses : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label ClassOrGroupLabel;
    private TabControl MainTabControl;
    private Label SeparatorLabel;
    private Label AdminLabel;
    private Label WriteLabel;
    private Label ActivateLabel;
    private Label DeactivateLabel;
    private Label FunctionLabel;
    private Button DismissButton;
    private Button OKButton;
    public RadioButton FunctionWriteRadioButton;
    public RadioButton FunctionAdminRadioButton;
    public RadioButton FunctionActiveRadioButton;
    public RadioButton FunctionDeactivatedRadioButton;
    public GroupBox FunctionGroupBox;

    /// <summary>
    /// Login of the group or class being edited; it is the focus of the save request and the target
    /// of the reset call.
    /// </summary>
    private readonly string login;

    /// <summary>
    /// Keyed by RoleId and never cleared. A role's entry is removed once its rights match the stored defaults.
    /// </summary>
    private readonly Dictionary<int, List<string>> newSetRightsDictionary = new Dictionary<int, List<string>>();
    /// <summary>
    /// One row list per tab, at the same index as its tab; OKButtonClick reads it by tab index, so
    /// entries must stay aligned with MainTabControl.TabPages.
    /// </summary>
    private readonly List<List<RightsFunction>> allRightsList = new List<List<RightsFunction>>();
    /// <summary>
    /// Rows of the tab built most recently; SetTabPage replaces it on every build and then stores
    /// it into allRightsList.
    /// </summary>
    private List<RightsFunction> avaiableRightsList;
    /// <summary>
    /// Stored defaults per role as loaded from the server; SetTabPage preselects from it,
    /// OKButtonClick compares against it and the reset handler replaces one role's entry in it.
    /// </summary>
    private List<DefaultMemberRightsEntry> defaultMemberRightsList;
    /// <summary>
    /// Roles whose tab is already built; SetTabPage builds nothing for these, so a role must be
    /// removed before its tab can be rebuilt.
    /// </summary>
    private readonly List<RoleEntry> handledRoleTabList = new List<RoleEntry>();
    /// <summary>
    /// User record for login, taken from MainForm.WebweaverUserList; its RoleNumber picks the
    /// maximum rights and its BaseRights narrow them.
    /// </summary>
    private WebweaverUser webWeaverUser;

    /// <summary>
    /// Initialize the Form with the data from the selected login
    /// </summary>
    /// <param name="groupOrClassLogin">The login of the selected group / class</param>
    public DefaultRightsInGroupsOrClasses(string groupOrClassLogin)
    {
      // The labels get their resource texts before any tab is built, because SetTabPage copies the
      // Text and Font of these four labels into the header labels of every tab.
      InitializeComponent();
      DeactivateLabel.Text = MideTec.WebweaverResources.GetString("Admin.MemberRightsForm.DeactivateLabel.Text");
      ActivateLabel.Text = MideTec.WebweaverResources.GetString("Admin.MemberRightsForm.ActivateLabel.Text");
      WriteLabel.Text = MideTec.WebweaverResources.GetString("Admin.MemberRightsForm.WriteLabel.Text");
      AdminLabel.Text = MideTec.WebweaverResources.GetString("Admin.MemberRightsForm.AdminLabel.Text");
      Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsInGroupsOrClassesFormTitle.Text");
      OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
      DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");

      login = groupOrClassLogin;

      // The loop does not stop at a match, so if several users share the login the last one wins.
      foreach (var webweaverUser in MainForm.WebweaverUserList)
      {
        if (webweaverUser.Login == groupOrClassLogin)
        {
          webWeaverUser = webweaverUser;
        }
      }

      // Every role that can have memberships gets a tab, except role ids 17 and 15; the tab's Tag
      // carries the RoleEntry that SetTabPage and the click handlers read back.
      foreach (var role in RoleEntry.RoleEntryList)
      {
        if (role.CanHaveMemberships && role.RoleId != 17 && role.RoleId != 15)
        {
          var tabPage = new TabPage(role.RoleName) { Tag = role };
          MainTabControl.TabPages.Add(tabPage);
        }
      }
      // Defaults must be loaded before the loop, which reads them for each role; building in index
      // order makes each tab's rows land at the same index in allRightsList.
      defaultMemberRightsList = WebweaverUser.GetDefaultRightsForRoleInGroupOrClass(groupOrClassLogin);
      for (var i = 0; i < MainTabControl.TabPages.Count; i++)
      {
        SetTabPage(i);
      }
      ClassOrGroupLabel.Text = webWeaverUser.Name + " (" + webWeaverUser.Login + ")";
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the fixed controls; the four bold header labels act as templates that SetTabPage
    /// copies into each tab, and the dismiss button closes the dialog through DialogResult.Cancel.
    /// </summary>
    private void InitializeComponent()
    {
      FunctionGroupBox = new GroupBox();
      FunctionLabel = new Label();
      FunctionAdminRadioButton = new RadioButton();
      FunctionWriteRadioButton = new RadioButton();
      FunctionActiveRadioButton = new RadioButton();
      FunctionDeactivatedRadioButton = new RadioButton();
      DismissButton = new Button();
      OKButton = new Button();
      DeactivateLabel = new Label();
      ActivateLabel = new Label();
      WriteLabel = new Label();
      AdminLabel = new Label();
      ClassOrGroupLabel = new Label();
      SeparatorLabel = new Label();
      MainTabControl = new TabControl();
      FunctionGroupBox.SuspendLayout();
      SuspendLayout();
      // 
      // FunctionGroupBox
      // 
      FunctionGroupBox.Controls.Add(FunctionLabel);
      FunctionGroupBox.Controls.Add(FunctionAdminRadioButton);
      FunctionGroupBox.Controls.Add(FunctionWriteRadioButton);
      FunctionGroupBox.Controls.Add(FunctionActiveRadioButton);
      FunctionGroupBox.Controls.Add(FunctionDeactivatedRadioButton);
      FunctionGroupBox.Location = new Point(12, 12);
      FunctionGroupBox.Name = "FunctionGroupBox";
      FunctionGroupBox.Size = new Size(569, 34);
      FunctionGroupBox.TabIndex = 0;
      FunctionGroupBox.TabStop = false;
      FunctionGroupBox.Visible = false;
      // 
      // FunctionLabel
      // 
      FunctionLabel.Location = new Point(6, 7);
      FunctionLabel.Name = "FunctionLabel";
      FunctionLabel.Size = new Size(121, 23);
      FunctionLabel.TabIndex = 4;
      FunctionLabel.Text = "label1";
      FunctionLabel.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // FunctionAdminRadioButton
      // 
      FunctionAdminRadioButton.Location = new Point(451, 9);
      FunctionAdminRadioButton.Name = "FunctionAdminRadioButton";
      FunctionAdminRadioButton.Size = new Size(100, 21);
      FunctionAdminRadioButton.TabIndex = 3;
      FunctionAdminRadioButton.TabStop = true;
      FunctionAdminRadioButton.Text = "Admin";
      FunctionAdminRadioButton.UseVisualStyleBackColor = true;
      // 
      // FunctionWriteRadioButton
      // 
      FunctionWriteRadioButton.Location = new Point(239, 9);
      FunctionWriteRadioButton.Name = "FunctionWriteRadioButton";
      FunctionWriteRadioButton.Size = new Size(100, 21);
      FunctionWriteRadioButton.TabIndex = 2;
      FunctionWriteRadioButton.TabStop = true;
      FunctionWriteRadioButton.Text = "Schreiben";
      FunctionWriteRadioButton.UseVisualStyleBackColor = true;
      // 
      // FunctionActiveRadioButton
      // 
      FunctionActiveRadioButton.Location = new Point(345, 9);
      FunctionActiveRadioButton.Name = "FunctionActiveRadioButton";
      FunctionActiveRadioButton.Size = new Size(100, 21);
      FunctionActiveRadioButton.TabIndex = 1;
      FunctionActiveRadioButton.TabStop = true;
      FunctionActiveRadioButton.Text = "Aktiv";
      FunctionActiveRadioButton.UseVisualStyleBackColor = true;
      // 
      // FunctionDeactivatedRadioButton
      // 
      FunctionDeactivatedRadioButton.Location = new Point(133, 9);
      FunctionDeactivatedRadioButton.Name = "FunctionDeactivatedRadioButton";
      FunctionDeactivatedRadioButton.Size = new Size(100, 21);
      FunctionDeactivatedRadioButton.TabIndex = 0;
      FunctionDeactivatedRadioButton.TabStop = true;
      FunctionDeactivatedRadioButton.Text = "Deaktiviert";
      FunctionDeactivatedRadioButton.UseVisualStyleBackColor = true;
      // 
      // DismissButton
      // 
      DismissButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      DismissButton.DialogResult = DialogResult.Cancel;
      DismissButton.Location = new Point(432, 336);
      DismissButton.Name = "DismissButton";
      DismissButton.Size = new Size(94, 23);
      DismissButton.TabIndex = 6;
      DismissButton.Text = "Abbrechen";
      DismissButton.UseVisualStyleBackColor = true;
      // 
      // OKButton
      // 
      OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      OKButton.Location = new Point(60, 336);
      OKButton.Name = "OKButton";
      OKButton.Size = new Size(94, 23);
      OKButton.TabIndex = 5;
      OKButton.Text = "OK";
      OKButton.UseVisualStyleBackColor = true;
      OKButton.Click += OKButtonClick;
      // 
      // DeactivateLabel
      // 
      DeactivateLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      DeactivateLabel.Location = new Point(144, 222);
      DeactivateLabel.Name = "DeactivateLabel";
      DeactivateLabel.Size = new Size(100, 23);
      DeactivateLabel.TabIndex = 1;
      DeactivateLabel.Text = "Deaktiviert";
      DeactivateLabel.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // ActivateLabel
      // 
      ActivateLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      ActivateLabel.Location = new Point(250, 222);
      ActivateLabel.Name = "ActivateLabel";
      ActivateLabel.Size = new Size(100, 23);
      ActivateLabel.TabIndex = 2;
      ActivateLabel.Text = "Aktiviert";
      ActivateLabel.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // WriteLabel
      // 
      WriteLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      WriteLabel.Location = new Point(356, 222);
      WriteLabel.Name = "WriteLabel";
      WriteLabel.Size = new Size(100, 23);
      WriteLabel.TabIndex = 3;
      WriteLabel.Text = "Schreiben";
      WriteLabel.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // AdminLabel
      // 
      AdminLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      AdminLabel.Location = new Point(462, 222);
      AdminLabel.Name = "AdminLabel";
      AdminLabel.Size = new Size(100, 23);
      AdminLabel.TabIndex = 4;
      AdminLabel.Text = "Administration";
      AdminLabel.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // ClassOrGroupLabel
      // 
      ClassOrGroupLabel.Location = new Point(12, 9);
      ClassOrGroupLabel.Name = "ClassOrGroupLabel";
      ClassOrGroupLabel.Size = new Size(503, 23);
      ClassOrGroupLabel.TabIndex = 1;
      // 
      // SeparatorLabel
      // 
      SeparatorLabel.BorderStyle = BorderStyle.Fixed3D;
      SeparatorLabel.Location = new Point(12, 24);
      SeparatorLabel.Name = "SeparatorLabel";
      SeparatorLabel.Size = new Size(574, 2);
      SeparatorLabel.TabIndex = 7;
      // 
      // MainTabControl
      // 
      MainTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      MainTabControl.ItemSize = new Size(104, 18);
      MainTabControl.Location = new Point(12, 35);
      MainTabControl.Name = "MainTabControl";
      MainTabControl.SelectedIndex = 0;
      MainTabControl.Size = new Size(565, 160);
      MainTabControl.SizeMode = TabSizeMode.Fixed;
      MainTabControl.TabIndex = 8;
      // 
      // DefaultRightsInGroupsOrClasses
      // 
      AcceptButton = OKButton;
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = DismissButton;
      ClientSize = new Size(597, 382);
      Controls.Add(MainTabControl);
      Controls.Add(SeparatorLabel);
      Controls.Add(ClassOrGroupLabel);
      Controls.Add(AdminLabel);
      Controls.Add(WriteLabel);
      Controls.Add(ActivateLabel);
      Controls.Add(DeactivateLabel);
      Controls.Add(DismissButton);
      Controls.Add(OKButton);
      FormBorderStyle = FormBorderStyle.FixedSingle;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "DefaultRightsInGroupsOrClasses";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Voreinstellungen";
      FunctionGroupBox.ResumeLayout(false);
      ResumeLayout(false);
    }

    /// <summary>
    /// Sends the new defaults for every role in the dictionary in one request and reports whether
    /// the server accepted them. The message holds the session, empty options and an administration
    /// focus on currentLogin, followed by one entry per role carrying its rights joined by
    /// BuildRightString, so two roles give five elements. The session id from the response is
    /// stored before the result is checked. A false result or any exception inside the try returns
    /// false, and the cursor returns to default on both paths.
    /// </summary>
    public static bool SetNewDefaultMemberRightsForRoleInGroupOrClass(string currentLogin, Dictionary<int, List<string>> memberRightsHashtable)
    {
      Cursor.Current = Cursors.WaitCursor;
      var newRightsList = new List<string>();
      var role = new List<int>();

      // Keys and right strings are collected in the same pass, so role[i] and newRightsList[i]
      // always belong to the same dictionary entry.
      foreach (var keyValuePair in memberRightsHashtable)
      {
        role.Add(keyValuePair.Key);
        var rightListAsString = MideTec.StringHandler.BuildRightString(keyValuePair.Value);
        newRightsList.Add(rightListAsString);
      }
      try
      {
        var message = new string[3 + role.Count][][];
        message[0] = MideTec.DataTypes.SetSession(PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId);
        message[1] = MideTec.DataTypes.SetOptions(string.Empty);
        message[2] = MideTec.DataTypes.SetFocus("administration", currentLogin);
        for (int i = 0; i < role.Count; i++)
        {
          message[3 + i] = MideTec.DataTypes.SetGroupClassDefaults(newRightsList[i], role[i].ToString());
        }
        var xmlDoc = new PriveTix.WebServiceCaller();
        var response = new PriveTix.HandleWebWeaverWebServiceResponse(
            (Hashtable)xmlDoc.RequestFunctionFromWebServiceResultObject(message));
        PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");

        if (response.GetParameterBoolFromHashTable("result"))
        {
          Cursor.Current = Cursors.Default;
          return true;
        }
      }
      catch (Exception)
      {
      }
      Cursor.Current = Cursors.Default;
      return false;
    }

    /// <summary>
    /// Rebuilds the tab at tabIndex. Each row is a RightsFunction whose group box is placed on the
    /// tab; the tab also gets column headers, a text saying whether the defaults come from the root
    /// and, for own defaults, a reset button. The form, tab control and buttons are resized to the
    /// row count.
    /// </summary>
    private void SetTabPage(int tabIndex)
    {
      var role = (RoleEntry)MainTabControl.TabPages[tabIndex].Tag;
      // Existing controls are removed and disposed before the handled check, so a call for a role
      // still in handledRoleTabList leaves its tab empty; the reset handler therefore removes the
      // role before calling.
      var oldControls = new Control[MainTabControl.TabPages[tabIndex].Controls.Count];
      MainTabControl.TabPages[tabIndex].Controls.CopyTo(oldControls, 0);
      MainTabControl.TabPages[tabIndex].Controls.Clear();
      foreach (var oldControl in oldControls)
      {
        oldControl.Dispose();
      }
      if (!handledRoleTabList.Contains(role))
      {
        List<string> definedRightsList = null;
        var definedRightFromRoot = false;
        // The last matching entry supplies both the rights list and the root flag.
        foreach (var defaultMemberRightsEntry in defaultMemberRightsList)
        {
          if (defaultMemberRightsEntry.MemberType == role.RoleId)
          {
            definedRightsList = defaultMemberRightsEntry.MemberRights;
            definedRightFromRoot = defaultMemberRightsEntry.DefaultsFromRoot;
          }
        }

        List<string> memberRights = new List<string>();

        // The entry whose type equals the user's RoleNumber gives the maximum rights, last match
        // winning; with no match the list stays empty and the tab gets no rows.
        foreach (var maxBaseRightsEntry in WebweaverUser.MaxBaseRightsList)
        {
          if (maxBaseRightsEntry.type == webWeaverUser.RoleNumber)
          {
            memberRights = new List<string>(maxBaseRightsEntry.MaxBaseRightsList);
          }
        }

        avaiableRightsList = new List<RightsFunction>(memberRights.Count);
        // A right is a function name with an optional level suffix: "forum_write" gives name
        // "forum" and level "write", "forum" gives name "forum" and no level, and "file_list"
        // keeps the whole string as name because its part after the last underscore holds neither
        // write nor admin.
        foreach (var rights in memberRights)
        {
          var rightsFunction = new RightsFunction();
          if (!rights.Contains("_"))
          {
            rightsFunction.FunctionName = rights;
          }
          else if (rights.Substring(rights.LastIndexOf("_")).Contains("write") ||
              rights.Substring(rights.LastIndexOf("_")).Contains("admin"))
          {
            rightsFunction.FunctionName = rights.Substring(0, rights.LastIndexOf("_"));
          }
          else
          {
            rightsFunction.FunctionName = rights;
          }
          // The label and deactivated state are set first, and MaxPossibleRight is assigned before
          // SetMaxPossibleRight is called.
          rightsFunction.FunctionLabel.Text = rightsFunction.FunctionName;
          rightsFunction.FunctionGroupBox.Visible = true;
          rightsFunction.SetCorrectLabel();
          rightsFunction.SetDeactivatedRight();
          var actualSelectedRight = String.Empty;
          if (rights.Contains("_"))
          {
            if (rights.Substring(rights.LastIndexOf("_")).Contains("write") ||
                rights.Substring(rights.LastIndexOf("_")).Contains("admin"))
            {
              actualSelectedRight = rights.Substring(rights.LastIndexOf("_") + 1);
            }
          }
          rightsFunction.MaxPossibleRight = actualSelectedRight;
          rightsFunction.SetMaxPossibleRight();
          avaiableRightsList.Add(rightsFunction);
        }
        // Each of the user's own base rights is split the same way and passed to the row with the
        // matching name; the passed value is the level for a suffixed right and the whole string
        // otherwise, so "forum_admin" passes "admin" and "forum" passes "forum".
        foreach (var webweaverUserRights in webWeaverUser.BaseRights)
        {
          string actualRights = String.Empty;
          string maxRights = String.Empty;
          if (!webweaverUserRights.Contains("_"))
          {
            actualRights = webweaverUserRights;
          }
          else if (webweaverUserRights.Substring(webweaverUserRights.LastIndexOf("_")).Contains("write") ||
              webweaverUserRights.Substring(webweaverUserRights.LastIndexOf("_")).Contains("admin"))
          {
            actualRights = webweaverUserRights.Substring(0, webweaverUserRights.LastIndexOf("_"));
          }
          else
          {
            actualRights = webweaverUserRights;
          }

          if (!webweaverUserRights.Contains("_"))
          {
            maxRights = webweaverUserRights;
          }
          else if (webweaverUserRights.Substring(webweaverUserRights.LastIndexOf("_")).Contains("write") ||
              webweaverUserRights.Substring(webweaverUserRights.LastIndexOf("_")).Contains("admin"))
          {
            maxRights = webweaverUserRights.Substring(webweaverUserRights.LastIndexOf("_") + 1);
          }
          else
          {
            maxRights = webweaverUserRights;
          }

          foreach (var rightsFunction in avaiableRightsList)
          {
            if (rightsFunction.FunctionName == actualRights)
            {
              rightsFunction.SetDeactivatedRadioButtons(maxRights);
            }
          }
        }

        // Runs only after every base right has been applied to the rows.
        foreach (var rightsFunction in avaiableRightsList)
        {
          rightsFunction.SetDeactivatedRightsRadioButtons();
        }
        // Stored defaults choose the selection: "mail_admin" selects "admin" on row "mail", while
        // "forum" or "file_list" select an empty level on the row of that whole name. Rights with
        // no matching row are ignored.
        foreach (var rights in definedRightsList)
        {
          string selectedRight = String.Empty;
          string actualRight = String.Empty;
          if (rights.Contains("_"))
          {
            selectedRight = rights.Substring(rights.LastIndexOf("_") + 1);
            if (selectedRight.Contains("admin") || selectedRight.Contains("write"))
            {
              actualRight = rights.Substring(0, rights.LastIndexOf("_"));
            }
            else
            {
              actualRight = rights;
              selectedRight = String.Empty;
            }
          }
          else
          {
            actualRight = rights;
          }
          foreach (var rightsFunction in avaiableRightsList)
          {
            if (rightsFunction.FunctionName == actualRight)
            {
              rightsFunction.ActualSelectedRight = selectedRight;
              rightsFunction.SetActualRight(false);
            }
          }
        }

        // Rows are stacked 23 pixels apart starting at 42, so row 0 sits at 42 and row 4 at 134.
        for (var j = 0; j < avaiableRightsList.Count; j++)
        {
          var rightsFunction = avaiableRightsList[j];
          rightsFunction.FunctionGroupBox.Location = new Point(10, j * 23 + 42);
          MainTabControl.TabPages[tabIndex].Controls.Add(rightsFunction.FunctionGroupBox);
        }
        var deactivateLabel = new Label();
        deactivateLabel.Text = DeactivateLabel.Text;
        deactivateLabel.Font = DeactivateLabel.Font;
        // Header labels size themselves only when osVersion equals "Windows"; otherwise they keep
        // the default label size.
        deactivateLabel.AutoSize = MideTec.WebweaverConfigurationClass.osVersion == "Windows";
        deactivateLabel.Location = new Point(176, 10);
        MainTabControl.TabPages[tabIndex].Controls.Add(deactivateLabel);

        var activateLabel = new Label();
        activateLabel.Text = ActivateLabel.Text;
        activateLabel.Font = ActivateLabel.Font;
        activateLabel.AutoSize = MideTec.WebweaverConfigurationClass.osVersion == "Windows";
        activateLabel.Location = new Point(292, 10);
        MainTabControl.TabPages[tabIndex].Controls.Add(activateLabel);

        var writeLabel = new Label();
        writeLabel.Text = WriteLabel.Text;
        writeLabel.Font = WriteLabel.Font;
        writeLabel.AutoSize = MideTec.WebweaverConfigurationClass.osVersion == "Windows";
        writeLabel.Location = new Point(382, 10);
        MainTabControl.TabPages[tabIndex].Controls.Add(writeLabel);

        var adminLabel = new Label();
        adminLabel.Text = AdminLabel.Text;
        adminLabel.Font = AdminLabel.Font;
        adminLabel.Location = new Point(500, 10);
        adminLabel.AutoSize = MideTec.WebweaverConfigurationClass.osVersion == "Windows";
        MainTabControl.TabPages[tabIndex].Controls.Add(adminLabel);
        // Marking the role here stops later calls from rebuilding this tab until the reset handler
        // removes it.
        handledRoleTabList.Add(role);

        var defaultText = new Label();
        // The text tells whether this role's defaults come from the root or are set for this group
        // or class.
        if (definedRightFromRoot)
        {
          defaultText.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsInGroupsOrClassesForm.StandardSettingsLabelDefaultsFromRoot.Text");
        }
        else
        {
          defaultText.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsInGroupsOrClassesForm.StandardSettingsLabelOwnSetRights.Text");
        }
        defaultText.AutoSize = MideTec.WebweaverConfigurationClass.osVersion == "Windows";
        // With five rows the tab control gets height 219, the default text y 170, the reset button
        // y 164, the form height 345 and the buttons y 268. The form and tab control are shared,
        // so the tab built last decides their size.
        MainTabControl.Size = new Size(MainTabControl.Width, avaiableRightsList.Count * 23 + 104);
        defaultText.Location = new Point(10, (avaiableRightsList.Count + 1) * 23 + 32);
        defaultText.Size = new Size(MainTabControl.Width - 20, 23);
        MainTabControl.TabPages[tabIndex].Controls.Add(defaultText);

        // The reset button exists only for roles with own defaults and is shown only to users
        // whose admin right in the current institution is admin_admin.
        if (!definedRightFromRoot)
        {
          var resetButton = new Button();
          resetButton.Size = new Size(130, resetButton.Height);
          resetButton.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsInGroupsOrClassesForm.ResetToDefaultsFromRootButton.Text");
          resetButton.Location = new Point(430, (avaiableRightsList.Count + 1) * 23 + 26);
          resetButton.Click += ResetToDefaultsFromRootButtonClick;
          if (MainForm.AdminRightInActualInstitution == "admin_admin")
          {
            MainTabControl.TabPages[tabIndex].Controls.Add(resetButton);
          }
        }
        Size = new Size(Size.Width, avaiableRightsList.Count * 23 + 230);
        OKButton.Location = new Point(OKButton.Location.X, Size.Height - 77);
        DismissButton.Location = new Point(DismissButton.Location.X, Size.Height - 77);
        // On a rebuild the tab's entry is replaced in place; on the first build it is appended,
        // which matches the tab index because the constructor builds tabs in order.
        if (tabIndex < allRightsList.Count)
        {
          allRightsList[tabIndex] = avaiableRightsList;
        }
        else
        {
          allRightsList.Add(avaiableRightsList);
        }
      }
    }

    /// <summary>
    /// Turns the checked radio buttons of every tab into a rights list per role, keeps only roles
    /// that differ from the stored defaults, saves them and closes. For users whose admin right in
    /// the current institution is not admin_admin the click does nothing and the dialog stays open.
    /// </summary>
    private void OKButtonClick(object sender, EventArgs e)
    {
      if (MainForm.AdminRightInActualInstitution != "admin_admin")
      {
        return;
      }
      for (var i = 0; i < MainTabControl.TabPages.Count; i++)
      {
        var role = (RoleEntry)MainTabControl.TabPages[i].Tag;
        var numberOfRightsSetToDeactive = 0;
        var currentRightsList = allRightsList[i];

        var newMemberRightsHashTable = new List<string>();

        // Active adds the bare name, Write adds name_write and Admin adds name_admin; a
        // deactivated row adds nothing and is only counted.
        foreach (var rightsFunction in currentRightsList)
        {
          if (rightsFunction.FunctionActiveRadioButton.Checked)
          {
            newMemberRightsHashTable.Add(rightsFunction.FunctionName);
          }
          if (rightsFunction.FunctionWriteRadioButton.Checked)
          {
            newMemberRightsHashTable.Add(rightsFunction.FunctionName + "_write");
          }
          if (rightsFunction.FunctionAdminRadioButton.Checked)
          {
            newMemberRightsHashTable.Add(rightsFunction.FunctionName + "_admin");
          }
          if (rightsFunction.FunctionDeactivatedRadioButton.Checked)
          {
            numberOfRightsSetToDeactive++;
          }
        }
        // A role may not have every row deactivated; returning before Close keeps the dialog open
        // for correction, while roles from earlier tabs stay in newSetRightsDictionary.
        if (numberOfRightsSetToDeactive == currentRightsList.Count)
        {
          MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.MemberRightsForm.NotAllRightsCanBeDeactivated.Text"), MideTec.WebweaverResources.GetString("Admin.MemberRightsForm.NotAllRightsCanBeDeactivated.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          DialogResult = DialogResult.None;
          return;
        }
        var rightsChanged = false;
        List<string> rolesActualDefinedRights = null;
        foreach (var defaultMemberRightsEntry in defaultMemberRightsList)
        {
          if (defaultMemberRightsEntry.MemberType == role.RoleId)
          {
            rolesActualDefinedRights = defaultMemberRightsEntry.MemberRights;
          }
        }
        // The lists count as equal when their counts match and every stored right appears in the
        // new list, in any order. Stored "forum" and "mail_write" against new "forum" and
        // "mail_admin" have equal counts but "mail_write" is missing, so the role is changed.
        if (newMemberRightsHashTable.Count == rolesActualDefinedRights.Count)
        {
          foreach (var allRights in rolesActualDefinedRights)
          {
            if (!newMemberRightsHashTable.Contains(allRights))
            {
              rightsChanged = true;
            }
          }
        }
        else
        {
          rightsChanged = true;
        }
        // Removing an unchanged role keeps a value stored by an earlier click that stopped at the
        // deactivation check from being sent.
        if (rightsChanged)
        {
          newSetRightsDictionary[role.RoleId] = newMemberRightsHashTable;
        }
        else
        {
          newSetRightsDictionary.Remove(role.RoleId);
        }

      }
      // Nothing is sent when no role changed; a failed save shows an error, but the dialog still
      // closes.
      if (newSetRightsDictionary.Count > 0)
      {
        if (!SetNewDefaultMemberRightsForRoleInGroupOrClass(login, newSetRightsDictionary))
        {
          MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.DefaultRightsInGroupOrClassesForm.ErrorOnChangingRights.Text"), MideTec.WebweaverResources.GetString("Admin.DefaultRightsInGroupOrClassesForm.ErrorOnChangingRights.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      // Close ends the modal dialog (Mono keeps a hidden modal form running and the main window
      // blocked), and DoEvents lets the owner repaint at once.
      Close();
      Application.DoEvents();
    }


    /// <summary>
    /// Asks the server to reset the selected tab's role to the root defaults; the button lives on
    /// the selected tab, so SelectedIndex names its role. On success the role's stored entry is
    /// replaced, the role leaves handledRoleTabList and the tab is rebuilt; on null an error is
    /// shown and the tab stays as it was.
    /// </summary>
    private void ResetToDefaultsFromRootButtonClick(object sender, EventArgs e)
    {
      var role = (RoleEntry)MainTabControl.TabPages[MainTabControl.SelectedIndex].Tag;
      DefaultMemberRightsEntry newMemberRights = WebweaverUser.ResetDefaultMemberRightsForRoleInGroupOrClass(login, role.RoleId);
      if (newMemberRights != null)
      {
        // RemoveAll before Add leaves exactly one entry for the role, so later lookups find the
        // new one.
        defaultMemberRightsList.RemoveAll(defaultMemberRightsEntry => defaultMemberRightsEntry.MemberType == role.RoleId);
        defaultMemberRightsList.Add(newMemberRights);
        handledRoleTabList.Remove(role);
        SetTabPage(MainTabControl.SelectedIndex);
      }
      else
      {
        MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.DefaultRightsInGroupOrClassesForm.ErrorOnSettingBackRightsToRoot.Text"), MideTec.WebweaverResources.GetString("Admin.DefaultRightsInGroupOrClassesForm.ErrorOnChangingRights.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
  }
}
