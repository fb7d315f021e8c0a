/*
 * Runs a modal dialog that adds members to one group or class, named by its login, through the web
 * service. The user picks one of three sources: users chosen from a list filtered by role and by
 * up to two mappings, a single typed login, or logins found in clipboard text. OKButtonClick calls
 * the add method of the checked source. Each add method builds a request of session, options,
 * focus on the target login and one join entry per login, then turns each user hashtable in the
 * reply into a WebweaverUser. Results gather in NewMembersList and NewMemberListViewItemsList for
 * the caller to read after the dialog closes.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using MideTec;
using PriveTix;
using static PriveTix.ConfigurationClass;

using Plugin;

#endregion

namespace AdminClient
{
   public partial class AddMembersToGroupOrClass : Form
   {
	   #region Variables

      /// <summary>
      /// Current members of the target, filled by GetMemberList and read by the duplicate checks of
      /// the list and clipboard paths. CheckForCurrentMemberships clears it before fetching;
      /// GetMemberList itself only appends.
      /// </summary>
      private List<WebweaverUser> actualGroupOrClassMemberList;

      /// <summary>
      /// Login of the group or class that members are added to; every join request and member fetch
      /// focuses on it.
      /// </summary>
      private string groupOrClassLogin = string.Empty;

	   #endregion

	   #region Properties

      /// <summary>
      /// Users the server confirmed as joined, in reply order. An add path appends only after a
      /// successful reply, so the list stays empty when the dialog is cancelled or every request
      /// fails.
      /// </summary>
      public List<WebweaverUser> NewMembersList { get; set; }
      /// <summary>
      /// Display rows for the same users, one per entry of NewMembersList at the same index, with
      /// the columns full name, login and role.
      /// </summary>
      public List<ListViewItem> NewMemberListViewItemsList { get; set; }

	   #endregion

      #region Constructor

      /// <summary>
      /// Login names the target group or class and is stored after the role combo box is filled;
      /// the constructor also looks it up to fill the caption label.
      /// </summary>
      public AddMembersToGroupOrClass(string Login)
      {
         NewMembersList = new List<WebweaverUser>();
         NewMemberListViewItemsList = new List<ListViewItem>();
         this.groupOrClassLogin = string.Empty;
         actualGroupOrClassMemberList = new List<WebweaverUser>();

         InitializeComponent();
         
         // Captions from the resource table override the texts set by the designer.
         GroupOrClassGroupBox.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.GroupOrClassGroupBox.Text");
         ChoseNewMemberFromListRadioButton.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.ChoseNewMemberFromListRadioButton.Text");
         RoleGroupBox.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.RoleGroupBox.Text");
         MappingGroupBox.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.MappingGroupBox.Text");
         BothMappingRadioButton.Text = WebweaverResources.GetString("BothMappingRadioButton.Text");
         OnlyAMappingRadioButton.Text = WebweaverResources.GetString("OnlyAMappingRadioButton.Text");
         OnlyBMappingRadioButton.Text = WebweaverResources.GetString("OnlyBMappingRadioButton.Text");
         WithoutMappingRadioButton.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.WithoutMappingRadioButton.Text");
         MemberGroupBox.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.MemberGroupBox.Text");
         ChooseNewMemberFromTextBoxRadioButton.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.ChoseNewMemberFromTextBoxRadioButton.Text");
         LoginLabel.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.LoginLabel.Text");
         InsertMembersFromClipboardRadioButton.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.InsertMembersFromClipboardRadioButton.Text");
         OKButton.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassForm.OKButton.Text");
         DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");

         this.Text = WebweaverResources.GetString("Admin.AddMembersToGroupOrClassFormTitle.Text");

         // The role list holds only roles that can have memberships, and the role with id 16 is
         // left out as well. Entries are added as RoleEntry objects so the handlers can cast
         // SelectedItem back.
         foreach (RoleEntry entry in RoleEntry.RoleEntryList)
         {
            if (entry.CanHaveMemberships == true && entry.RoleId != 16)
            {
               RoleComboBox.Items.Add(entry);
            }
         }
         // The prompt string is inserted at index 0 after the roles, so every index above 0 is a
         // RoleEntry and the handlers test SelectedIndex > 0 before casting. Setting index 0
         // raises RoleComboBoxSelectedIndexChanged, which resets both mapping combo boxes to their
         // placeholder.
         RoleComboBox.Items.Insert(0, WebweaverResources.GetString("Messenger.FindOtherMembersForm.SelectText.Text"));
         RoleComboBox.SelectedIndex = 0;

         this.groupOrClassLogin = Login;

         // The caption shows the target's full name and login when the login is found in
         // MainForm.WebweaverUserList. Otherwise GroupOrClassLabel keeps its empty designer text.
         foreach (WebweaverUser user in MainForm.WebweaverUserList)
         {
            if (user.Login == this.groupOrClassLogin)
            {
               GroupOrClassLabel.Text = user.FullName + " (" + this.groupOrClassLogin + ")";
               break;
            }
         }
      }

      #endregion

      #region OKButton / DismissButton

      /// <summary>
      /// OKButton carries DialogResult.OK, and WinForms sets that on the form before this handler
      /// runs, so the dialog closes with OK unless an add method changes it. The three source
      /// buttons share the form as container, so at most one is checked; with none checked no add
      /// runs.
      /// </summary>
      private void OKButtonClick(object sender, EventArgs e)
      {
         if (ChooseNewMemberFromTextBoxRadioButton.Checked == true)
         {
            AddSingleUserFromTextBoxToGroupOrClass();
         }
         if (ChoseNewMemberFromListRadioButton.Checked == true)
         {
            AddMultipleUsersFromListBoxToGroupOrClass();
         }

         if (InsertMembersFromClipboardRadioButton.Checked == true)
         {
            AddLoginsFromClipboardToGroupOrClass();
         }

         // A result of None keeps the dialog open.
         if (this.DialogResult != DialogResult.None)
         {
            // DoEvents processes pending window messages right after hiding, so the hide takes
            // effect on screen at once.
            this.Hide();
            Application.DoEvents();
         }
      }

      /// <summary>
      /// DismissButton carries DialogResult.Cancel, so the dialog closes with Cancel.
      /// </summary>
      private void DismissButtonClick(object sender, EventArgs e)
      {
         this.Hide();
         Application.DoEvents();
      }

      #endregion

      #region radio buttons and combo boxes

      /// <summary>
      /// Switches to the typed-login source, where only the login label and text box stay active.
      /// Resetting the role to the prompt raises RoleComboBoxSelectedIndexChanged when the index
      /// changes, which empties the member list and returns the mapping controls to their
      /// placeholder state.
      /// </summary>
      private void ChooseNewMemberFromTextBoxRadioButtonCheckedChanged(object sender, EventArgs e)
      {
         if (ChooseNewMemberFromTextBoxRadioButton.Checked == true)
         {
            LoginLabel.Enabled = true;
            SingleLoginTextBox.Enabled = true;
            RoleGroupBox.Enabled = false;
            MappingGroupBox.Enabled = false;
            MemberGroupBox.Enabled = false;

            RoleComboBox.SelectedIndex = 0;

         }
      }

      /// <summary>
      /// Switches to the list source by enabling the role picker. The member and mapping boxes are
      /// enabled by RoleComboBoxSelectedIndexChanged when a role is chosen.
      /// </summary>
      private void ChoseNewMemberFromListRadioButtonCheckedChanged(object sender, EventArgs e)
      {
         if (ChoseNewMemberFromListRadioButton.Checked == true)
         {
            RoleGroupBox.Enabled = true;
            LoginLabel.Enabled = false;
            SingleLoginTextBox.Enabled = false;
         }
      }

      /// <summary>
      /// Rebuilds the mapping controls for the chosen role, then the member list. Index 0 is the
      /// prompt: mappings and members are disabled, and both combo boxes hold only the no-mapping
      /// placeholder.
      /// </summary>
      private void RoleComboBoxSelectedIndexChanged(object sender, EventArgs e)
      {
         MemberListBox.Items.Clear();

         if (RoleComboBox.SelectedIndex > 0)
         {
            MemberGroupBox.Enabled = true;

            RoleEntry selectedRole = (RoleEntry)RoleComboBox.SelectedItem;

            // Roles that support mappings get their A and B combo boxes filled from
            // WebweaverUser.MappingList, which GetMappingList refreshes just before. Entries whose
            // Type equals the role id go to A when SubType is 1 and to B when SubType is 2; other
            // subtypes are skipped.
            if (selectedRole.CanHaveMappings == true)
            {
               MappingAComboBox.Visible = true;
               MappingGroupBox.Visible = true;

               MappingAComboBox.Items.Clear();
               MappingAComboBox.Text = string.Empty;
               // Sorting is on while the entries are added, so each combo box lists them in sort
               // order.
               MappingAComboBox.Sorted = true;

               MappingBComboBox.Items.Clear();
               MappingBComboBox.Text = string.Empty;
               MappingBComboBox.Sorted = true;

               Int32 roleNumber = selectedRole.RoleId;

               WebweaverUser.GetMappingList();
               foreach (MappingEntry mappingEntry in WebweaverUser.MappingList.Values)
               {
                  if (mappingEntry.Type == roleNumber)
                  {
                     if (mappingEntry.SubType == 1)
                     {
                        MappingAComboBox.Items.Add(mappingEntry);
                     }
                     if (mappingEntry.SubType == 2)
                     {
                        MappingBComboBox.Items.Add(mappingEntry);
                     }

                  }
               }

               // Sorting is turned off before the placeholder is inserted, so it stays at index 0
               // and is not placed by sort order. Index 0 then means no mapping filter in
               // ShowMemberList.
               MappingAComboBox.Sorted = false;
               MappingBComboBox.Sorted = false;

               MappingAComboBox.Items.Insert(0, new MappingEntry(WebweaverResources.GetString("Admin.NoMapping.Text")));
               MappingBComboBox.Items.Insert(0, new MappingEntry(WebweaverResources.GetString("Admin.NoMapping.Text")));

               MappingAComboBox.SelectedIndex = 0;

               // The count includes the placeholder, so more than one item means the role has at
               // least one B mapping. For example, with three A entries and no B entry, B holds
               // one item: it is hidden, only OnlyAMappingRadioButton is enabled, and the B and
               // both modes are disabled.
               if (MappingBComboBox.Items.Count > 1)
               {
                  MappingBComboBox.Visible = true;
                  MappingBComboBox.SelectedIndex = 0;
                  OnlyAMappingRadioButton.Enabled = true;
                  OnlyBMappingRadioButton.Enabled = true;
                  BothMappingRadioButton.Enabled = true;

               }
               else
               {
                  MappingBComboBox.Visible = false;
                  OnlyAMappingRadioButton.Enabled = (MappingAComboBox.Items.Count > 1);
                  OnlyBMappingRadioButton.Enabled = false;
                  BothMappingRadioButton.Enabled = false;
               }

               MappingGroupBox.Enabled = true;

               // Each role change falls back to no mapping filter. When the check state changes,
               // this disables both combo boxes through WithoutMappingRadioButtonCheckedChanged.
               WithoutMappingRadioButton.Checked = true;
            }
            else
            {
               MappingGroupBox.Enabled = false;
               WithoutMappingRadioButton.Checked = true;
            }
         }
         else
         {
            MappingGroupBox.Enabled = false;
            MemberGroupBox.Enabled = false;

            WithoutMappingRadioButton.Checked = true;

            MappingAComboBox.Items.Clear();
            MappingBComboBox.Items.Clear();
            MappingAComboBox.Items.Insert(0, new MappingEntry(WebweaverResources.GetString("Admin.NoMapping.Text")));
            MappingBComboBox.Items.Insert(0, new MappingEntry(WebweaverResources.GetString("Admin.NoMapping.Text")));
            MappingAComboBox.SelectedIndex = 0;
            MappingBComboBox.SelectedIndex = 0;
         }

         // ShowMemberList runs once more after the mapping controls are settled, so the list
         // follows the new role even when no radio button changed state.
         ShowMemberList();
      }

      /// <summary>
      /// The four mapping mode handlers set which combo boxes are usable and refresh the list. They
      /// do not test Checked, so each runs both when its button is checked and when it is
      /// unchecked. ShowMemberList reads the Checked states itself, so the list follows whichever
      /// button is checked at that time.
      /// </summary>
      private void WithoutMappingRadioButtonCheckedChanged(object sender, EventArgs e)
      {
         MappingAComboBox.Enabled = false;
         MappingBComboBox.Enabled = false;
         ShowMemberList();
      }

      private void OnlyAMappingRadioButtonCheckedChanged(object sender, EventArgs e)
      {
         MappingAComboBox.Enabled = true;
         MappingBComboBox.Enabled = false;
         ShowMemberList();
      }

      private void OnlyBMappingRadioButtonCheckedChanged(object sender, EventArgs e)
      {
         MappingAComboBox.Enabled = false;
         MappingBComboBox.Enabled = true;
         ShowMemberList();
      }

      private void BothMappingRadioButtonCheckedChanged(object sender, EventArgs e)
      {
         MappingAComboBox.Enabled = true;
         MappingBComboBox.Enabled = true;
         ShowMemberList();
      }

      /// <summary>
      /// A change in either combo box refreshes the list. This also fires while
      /// RoleComboBoxSelectedIndexChanged selects the placeholders.
      /// </summary>
      private void MappingComboBoxSelectedIndexChanged(object sender, EventArgs e)
      {
         ShowMemberList();
      }

      private void MappingBComboBoxSelectedIndexChanged(object sender, EventArgs e)
      {
         ShowMemberList();
      }

      /// <summary>
      /// Fills MemberListBox from MainForm.WebweaverUserList with users of the chosen role,
      /// narrowed by the checked mapping mode. A combo box at index 0, the placeholder, adds no
      /// condition; otherwise the user's MappingANumber or MappingBNumber must equal the Id of the
      /// selected entry. Each row keeps login and full name, and the add path sends the login.
      /// </summary>
      private void ShowMemberList()
      {
         MemberListBox.Items.Clear();

         // Index 0 is the prompt string, not a RoleEntry, so the cast below is reached only for a
         // real role.
         if (RoleComboBox.SelectedIndex == 0)
         {
            return;
         }

         RoleEntry selectedRole = (RoleEntry)RoleComboBox.SelectedItem;

         if (OnlyAMappingRadioButton.Checked == true)
         {
            if (MappingAComboBox.SelectedIndex > 0)
            {
               MappingEntry mapping = (MappingEntry)MappingAComboBox.SelectedItem;
               foreach (WebweaverUser user in MainForm.WebweaverUserList)
               {
                  if (user.RoleNumber == selectedRole.RoleId && user.MappingANumber == mapping.Id)
                  {
                     InsertMemberListBoxItem insertListBoxItem = new InsertMemberListBoxItem(user.Login, user.FullName);
                     MemberListBox.Items.Add(insertListBoxItem);
                  }
               }
            }
            else
            {
               foreach (WebweaverUser user in MainForm.WebweaverUserList)
               {
                  if (user.RoleNumber == selectedRole.RoleId)
                  {
                     InsertMemberListBoxItem insertListBoxItem = new InsertMemberListBoxItem(user.Login, user.FullName);
                     MemberListBox.Items.Add(insertListBoxItem);
                  }
               }
            }
         
         }
         if (OnlyBMappingRadioButton.Checked == true)
         {
            if (MappingBComboBox.SelectedIndex > 0)
            {
               MappingEntry mapping = (MappingEntry)MappingBComboBox.SelectedItem;
               foreach (WebweaverUser user in MainForm.WebweaverUserList)
               {
                  if (user.RoleNumber == selectedRole.RoleId && user.MappingBNumber == mapping.Id)
                  {
                     InsertMemberListBoxItem insertListBoxItem = new InsertMemberListBoxItem(user.Login, user.FullName);
                     MemberListBox.Items.Add(insertListBoxItem);
                  }
               }
            }
            else
            {
               foreach (WebweaverUser user in MainForm.WebweaverUserList)
               {
                  if (user.RoleNumber == selectedRole.RoleId)
                  {
                     InsertMemberListBoxItem insertListBoxItem = new InsertMemberListBoxItem(user.Login, user.FullName);
                     MemberListBox.Items.Add(insertListBoxItem);
                  }
               }
            }
         }
         if (BothMappingRadioButton.Checked == true)
         {
            // The four cases of the both mode cover every pairing of placeholder and real
            // selection, and exactly one applies. For example, A at index 2 and B at index 0 takes
            // the third case and filters by role and mapping A only; both at 0 lists the whole
            // role.
            if (MappingAComboBox.SelectedIndex > 0 && MappingBComboBox.SelectedIndex > 0)
            {
               MappingEntry mappingA = (MappingEntry)MappingAComboBox.SelectedItem;
               MappingEntry mappingB = (MappingEntry)MappingBComboBox.SelectedItem;

               foreach (WebweaverUser user in MainForm.WebweaverUserList)
               {
                  if (user.RoleNumber == selectedRole.RoleId && user.MappingANumber == mappingA.Id && user.MappingBNumber == mappingB.Id)
                  {
                     InsertMemberListBoxItem insertListBoxItem = new InsertMemberListBoxItem(user.Login, user.FullName);
                     MemberListBox.Items.Add(insertListBoxItem);
                  }
               }
            }

            if (MappingAComboBox.SelectedIndex == 0 && MappingBComboBox.SelectedIndex > 0)
            {
               MappingEntry mappingB = (MappingEntry)MappingBComboBox.SelectedItem;

               foreach (WebweaverUser user in MainForm.WebweaverUserList)
               {
                  if (user.RoleNumber == selectedRole.RoleId && user.MappingBNumber == mappingB.Id)
                  {
                     InsertMemberListBoxItem insertListBoxItem = new InsertMemberListBoxItem(user.Login, user.FullName);
                     MemberListBox.Items.Add(insertListBoxItem);
                  }
               }
            }

            if (MappingBComboBox.SelectedIndex == 0 && MappingAComboBox.SelectedIndex > 0)
            {
               MappingEntry mappingA = (MappingEntry)MappingAComboBox.SelectedItem;

               foreach (WebweaverUser user in MainForm.WebweaverUserList)
               {
                  if (user.RoleNumber == selectedRole.RoleId && user.MappingANumber == mappingA.Id)
                  {
                     InsertMemberListBoxItem insertListBoxItem = new InsertMemberListBoxItem(user.Login, user.FullName);
                     MemberListBox.Items.Add(insertListBoxItem);
                  }
               }
            }

            if (MappingBComboBox.SelectedIndex == 0 && MappingAComboBox.SelectedIndex == 0)
            {
               foreach (WebweaverUser user in MainForm.WebweaverUserList)
               {
                  if (user.RoleNumber == selectedRole.RoleId)
                  {
                     InsertMemberListBoxItem insertListBoxItem = new InsertMemberListBoxItem(user.Login, user.FullName);
                     MemberListBox.Items.Add(insertListBoxItem);
                  }
               }
            }
         }
         // Without a mapping filter, every user whose RoleNumber equals the role id is listed.
         if (WithoutMappingRadioButton.Checked == true)
         {
            foreach (WebweaverUser user in MainForm.WebweaverUserList)
            {
               if (user.RoleNumber == selectedRole.RoleId)
               {
                  InsertMemberListBoxItem insertListBoxItem = new InsertMemberListBoxItem(user.Login, user.FullName);
                  MemberListBox.Items.Add(insertListBoxItem);
               }
            }
         }
      }
	   #endregion

	   #region Add Members

      /// <summary>
      /// Adds the one login typed into SingleLoginTextBox. An empty box, or text that
      /// StringHandler.IsEmail rejects, sets DialogResult.None so the dialog stays open for
      /// correction; the rejected case also shows a warning.
      /// </summary>
      private void AddSingleUserFromTextBoxToGroupOrClass()
      {

         if (String.IsNullOrEmpty(SingleLoginTextBox.Text))
         {
            this.DialogResult = DialogResult.None;
            return;
         }
         if (!StringHandler.IsEmail(SingleLoginTextBox.Text))
         {
            MessageBox.Show(WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Text"), WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            this.DialogResult = DialogResult.None;
            return;
         }

         // The wait cursor stays until the end of the method; each error branch resets it before
         // showing its message box.
         Cursor.Current = Cursors.WaitCursor;

         try
         {
            // The request has four parts in fixed order: session, options, focus on the target in
            // the administration area, and the join entry for the typed login.
            String[][][] httpValueString = new String[4][][];
            httpValueString[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
            httpValueString[1] = DataTypes.SetOptions(string.Empty);
            httpValueString[2] = DataTypes.SetFocus("administration", this.groupOrClassLogin);
            httpValueString[3] = DataTypes.JoinUser(SingleLoginTextBox.Text);

            WebServiceCaller request = new WebServiceCaller();
            HandleWebWeaverWebServiceResponse webServiceResponse = new HandleWebWeaverWebServiceResponse((Hashtable)request.RequestFunctionFromWebServiceResultObject(httpValueString));

            if (webServiceResponse.GetParameterBoolFromHashTable("result") == true)
            {
               // A successful reply carries a new session id, which is stored for the next
               // request.
               WebweaverConfiguration.sessionId = (String)webServiceResponse.GetParameterValueFromHashTable("session_id");
               String userBufferString = null;

               // Keys user_0 to user_20 are probed. Missing keys throw inside the loop and are
               // ignored, and the last key that holds a Hashtable wins; for example, if only
               // user_3 holds one, userBufferString ends as user_3.
               for (int counter = 0; counter <= 20; counter++)
               {
                  try
                  {
                     if (webServiceResponse.GetParameterValueFromHashTable("user_" + counter.ToString()).GetType() == typeof(Hashtable))
                     {
                        userBufferString = "user_" + counter.ToString();
                     }
                  }
                  catch (Exception)
                  {
                  }
               }

               Hashtable receivedUser = (Hashtable)webServiceResponse.GetParameterValueFromHashTable(userBufferString);

               WebweaverUser newUser = new WebweaverUser(receivedUser);
               // member_rights arrives as an ArrayList of strings and is copied into a
               // List<string> only when present.
               if (receivedUser["member_rights"] != null)
               {
                  newUser.MemberRights = ((System.Collections.ArrayList)receivedUser["member_rights"]).Cast<string>().ToList();
               }

               String[] items =
               {
                  newUser.FullName,
                  newUser.Login,
                  newUser.Role
               };

               // The row and the user are added together, so both result lists keep the same index
               // for the same member.
               ListViewItem itemListViewItemListView = new ListViewItem(items);

               NewMemberListViewItemsList.Add(itemListViewItemListView);
               NewMembersList.Add(newUser);
            }
            else
            {
               // A RETRY result calls OKButtonClick again, which re-runs the add for the checked
               // source, including its hide step. The outer OKButtonClick continues once this
               // method returns.
               if (webServiceResponse.GetParameterValueFromHashTable("result").ToString() == "RETRY")
               {
                  this.OKButtonClick(new Object(), new EventArgs());
               }
               else
               {
                  Cursor.Current = Cursors.Default;
                  MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((String)webServiceResponse.GetParameterValueFromHashTable("error")),
                                  WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                  // Abort marks a failure the server reported. An exception caught below sets
                  // it too.
                  this.DialogResult = DialogResult.Abort;
               }
            }
         }
         catch (Exception)
         {
            Cursor.Current = Cursors.Default;
            MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.DialogResult = DialogResult.Abort;
         }

         Cursor.Current = Cursors.Default;
      }

      /// <summary>
      /// Adds the users selected in MemberListBox who are not yet members. No selection sets
      /// DialogResult.None to keep the dialog open. When every selected user is already a member,
      /// it returns before any join request; the dialog result stays OK and the result lists stay
      /// unchanged.
      /// </summary>
      private void AddMultipleUsersFromListBoxToGroupOrClass()
      {

         if (MemberListBox.SelectedItems.Count == 0)
         {
            this.DialogResult = DialogResult.None;
            return;
         }

         // The admin main form's status bar shows that the server is being contacted. Both the
         // early return below and the end of the method set it back to ready.
         PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));
         Cursor.Current = Cursors.WaitCursor;

         // CheckForCurrentMemberships fetches the current members from the server, so the
         // duplicate check runs against fresh data.
         List<InsertMemberListBoxItem> select = CheckForCurrentMemberships();

         if (select.Count == 0)
         {
            PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
            Cursor.Current = Cursors.Default;
            return;
         }

         try
         {
            // The request has three fixed parts plus one join entry per new member. For example,
            // two new members give an array of five, with the joins at indexes 3 and 4.
            String[][][] httpValueString = new String[3 + select.Count][][];
            httpValueString[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
            httpValueString[1] = DataTypes.SetOptions(string.Empty);
            httpValueString[2] = DataTypes.SetFocus("administration", this.groupOrClassLogin);

            for (int counter = 0; counter < select.Count; counter++)
            {
               httpValueString[3 + counter] = DataTypes.JoinUser(select[counter].Login);
            }

            WebServiceCaller request = new WebServiceCaller();
            HandleWebWeaverWebServiceResponse webServiceResponse = new HandleWebWeaverWebServiceResponse((Hashtable)request.RequestFunctionFromWebServiceResultObject(httpValueString));

            if (webServiceResponse.GetParameterBoolFromHashTable("result") == true)
            {
               WebweaverConfiguration.sessionId = (String)webServiceResponse.GetParameterValueFromHashTable("session_id");

               String userBufferString = null;

               // Reply keys user_0 up to the returned parameter count are probed. Each key that
               // holds a Hashtable becomes one new member, and missing keys throw and are skipped
               // by the empty catch.
               for (int counter = 0; counter <= webServiceResponse.GetNumberOfReturnedParameters(); counter++)
               {
                  try
                  {
                     if (webServiceResponse.GetParameterValueFromHashTable("user_" + counter.ToString()).GetType() == typeof(Hashtable))
                     {
                        userBufferString = "user_" + counter.ToString();


                        Hashtable receivedUser = (Hashtable)webServiceResponse.GetParameterValueFromHashTable(userBufferString);

                        WebweaverUser newUser = new WebweaverUser(receivedUser);
                        if (receivedUser["member_rights"] != null)
                        {
                           newUser.MemberRights = ((System.Collections.ArrayList)receivedUser["member_rights"]).Cast<string>().ToList();
                        }

                        String[] items =
                        {
                           newUser.FullName,
                           newUser.Login, 
                           newUser.Role
                        };

                        ListViewItem itemListViewItemListView = new ListViewItem(items);

                        this.NewMemberListViewItemsList.Add(itemListViewItemListView);
                        this.NewMembersList.Add(newUser);
                     }
                  }
                  catch (Exception)
                  {
                  }
               }
               
            }
            else
            {
               if (webServiceResponse.GetParameterValueFromHashTable("result").ToString() == "RETRY")
               {
                  this.OKButtonClick(new Object(), new EventArgs());
               }
               else
               {
                  Cursor.Current = Cursors.Default;
                  MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((String)webServiceResponse.GetParameterValueFromHashTable("error")),
                                  WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                  this.DialogResult = DialogResult.Abort;
               }
            }
         }
         catch (Exception)
         {
            Cursor.Current = Cursors.Default;
            MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.DialogResult = DialogResult.Abort;
         }

         PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
         Cursor.Current = Cursors.Default;
      }

      #endregion

      #region AddLoginsFromClipboard

      /// <summary>
      /// The clipboard source needs no further input, so every other input control is disabled; the
      /// role selection is left as it is.
      /// </summary>
      private void InsertMembersFromClipboardRadioButtonCheckedChanged(object sender, EventArgs e)
      {
         if (InsertMembersFromClipboardRadioButton.Checked == true)
         {
            LoginLabel.Enabled = false;
            SingleLoginTextBox.Enabled = false;
            RoleGroupBox.Enabled = false;
            MappingGroupBox.Enabled = false;
            MemberGroupBox.Enabled = false;
         }
      }

      /// <summary>
      /// Adds known users whose logins appear in the clipboard text and who are not yet members. A
      /// clipboard that cannot be read, or holds no text, shows an error and returns without
      /// changing DialogResult, so the dialog closes with OK and no new members.
      /// </summary>
      private void AddLoginsFromClipboardToGroupOrClass()
      {
         String clipboardDataString = string.Empty;

         try
         {
            clipboardDataString = Clipboard.GetText();
         }
         catch (Exception)
         {
            MessageBox.Show(WebweaverResources.GetString("Admin.ClipboardIsNotAvaiable.Text"), 
                            WebweaverResources.GetString("Admin.ClipboardIsNotAvaiable.Title"), 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         // The text is split on '\n' only, so CRLF text keeps a '\r' on each piece. For example,
         // "x\r\ny" gives "x\r" and "y". The word split below drops it.
         String[] loginStringArray = clipboardDataString.Split('\n');

         if (String.IsNullOrEmpty(clipboardDataString))
         {
            MessageBox.Show(WebweaverResources.GetString("Admin.NoCorrectClipboardData.Text"), 
                            WebweaverResources.GetString("Admin.NoCorrectClipboardData.Title"), 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         List<String> loginList = new List<String>();

         // The current members are appended to actualGroupOrClassMemberList, which the loop below
         // reads to skip logins that are already members.
         this.GetMemberList(this.groupOrClassLogin, 0);

         foreach (String loginString in loginStringArray)
         {
            foreach (WebweaverUser staticUser in MainForm.WebweaverUserList)
            {
               // A line counts when one of its words equals a known login, so text around a
               // login, as in "Name (login)", does not prevent a match. Lines that match no user
               // in MainForm.WebweaverUserList are dropped.
               if (Array.IndexOf(loginString.Split(new char[] { ' ', '\t', '\r', '(', ')', ';', ',' }), staticUser.Login) >= 0)
               {
                  bool isInActualMemberList = false;
                  foreach (WebweaverUser userInList in this.actualGroupOrClassMemberList)
                  {
                     if (userInList.Login == staticUser.Login)
                     {
                        isInActualMemberList = true;
                     }
                  }

                  if (!isInActualMemberList)
                  {
                     loginList.Add(staticUser.Login);
                  }
                  // The break stops at the first user found on a line, so each line adds at most
                  // one login.
                  break;

               }
            }
         }

         // When no new login is found, an information box is shown and the method returns; the
         // dialog then closes with DialogResult OK.
         if (loginList.Count == 0)
         {
            MessageBox.Show(WebweaverResources.GetString("Admin.NoLoginsFound.Text"), WebweaverResources.GetString("Admin.NoLoginsFound.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
         }

         try
         {
            String[][][] httpValueString = new String[3 + loginList.Count][][];
            httpValueString[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
            httpValueString[1] = DataTypes.SetOptions(string.Empty);
            httpValueString[2] = DataTypes.SetFocus("administration", this.groupOrClassLogin);

            for (int counter = 0; counter < loginList.Count; counter++)
            {
               // Each join entry takes one login from the matched users, trimmed.
               httpValueString[3 + counter] = DataTypes.JoinUser(loginList[counter].Trim());
            }

            WebServiceCaller request = new WebServiceCaller();
            HandleWebWeaverWebServiceResponse webServiceResponse = new HandleWebWeaverWebServiceResponse((Hashtable)request.RequestFunctionFromWebServiceResultObject(httpValueString));

            if (webServiceResponse.GetParameterBoolFromHashTable("result") == true)
            {
               WebweaverConfiguration.sessionId = (String)webServiceResponse.GetParameterValueFromHashTable("session_id");

               String userBufferString = null;

               // The reply is read as in AddMultipleUsersFromListBoxToGroupOrClass: each user_N
               // key that holds a Hashtable becomes one new member in both result lists.
               for (int counter = 0; counter <= webServiceResponse.GetNumberOfReturnedParameters(); counter++)
               {
                  try
                  {
                     if (webServiceResponse.GetParameterValueFromHashTable("user_" + counter.ToString()).GetType() == typeof(Hashtable))
                     {
                        userBufferString = "user_" + counter.ToString();

                        Hashtable receivedUser = (Hashtable)webServiceResponse.GetParameterValueFromHashTable(userBufferString);

                        WebweaverUser newUser = new WebweaverUser(receivedUser);
                        if (receivedUser["member_rights"] != null)
                        {
                           newUser.MemberRights = ((System.Collections.ArrayList)receivedUser["member_rights"]).Cast<string>().ToList();
                        }

                        String[] items =
                        {
                           newUser.FullName,
                           newUser.Login, 
                           newUser.Role
                        };

                        ListViewItem itemListViewItemListView = new ListViewItem(items);

                        this.NewMemberListViewItemsList.Add(itemListViewItemListView);
                        this.NewMembersList.Add(newUser);
                     }
                  }
                  catch (Exception)
                  {
                  }
               }
            }
            else
            {
               if (webServiceResponse.GetParameterValueFromHashTable("result").ToString() == "RETRY")
               {
                  this.OKButtonClick(new Object(), new EventArgs());
               }
               else
               {
                  Cursor.Current = Cursors.Default;
                  MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((String)webServiceResponse.GetParameterValueFromHashTable("error")),
                                  WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                  this.DialogResult = DialogResult.Abort;
               }
            }
         }
         catch (Exception)
         {
            Cursor.Current = Cursors.Default;
            MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
         }

         PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
         Cursor.Current = Cursors.Default;
      }

      #endregion

      #region Member Functions

      /// <summary>
      /// Fetches the members of currentLogin page by page, starting at offset, and appends them to
      /// actualGroupOrClassMemberList. It yields false only when this call, or a RETRY repeat,
      /// catches an exception.
      /// </summary>
      private bool GetMemberList(String currentLogin, int offset)
      {
         Cursor.Current = Cursors.WaitCursor;
         PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));

         try
         {
            String[][][] httpValueString = new String[4][][];
            httpValueString[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
            httpValueString[1] = DataTypes.SetOptions(string.Empty);
            httpValueString[2] = DataTypes.SetFocus("administration", currentLogin);
            // GetUsers asks for the users of the focused login from the given offset; the other
            // arguments are left null or false.
            httpValueString[3] = DataTypes.GetUsers(null, offset.ToString(), null, false);

            WebServiceCaller request = new WebServiceCaller();
            HandleWebWeaverWebServiceResponse webServiceResponse = new HandleWebWeaverWebServiceResponse((Hashtable)request.RequestFunctionFromWebServiceResultObject(httpValueString));

            if (webServiceResponse.GetParameterBoolFromHashTable("result") == true)
            {
               WebweaverConfiguration.sessionId = (String)webServiceResponse.GetParameterValueFromHashTable("session_id");

               // A full result also refreshes the mapping list before the users are read.
               WebweaverUser.GetMappingList();

               foreach (Hashtable resultHashTable in (ArrayList)webServiceResponse.GetParameterValueFromHashTable("users"))
               {
                  WebweaverUser user = new WebweaverUser(resultHashTable);

                  this.actualGroupOrClassMemberList.Add(user);
               }
            }
            else
            {
               if (webServiceResponse.GetParameterValueFromHashTable("result").ToString() == "RETRY")
               {
                  // RETRY re-sends the same page and returns the result of that call.
                  return this.GetMemberList(currentLogin, offset);
               }

               // RESUME means more pages follow: this page's users are kept, and the next call
               // starts at the offset the server sent. For example, a first page answered with
               // RESUME and offset 50 leads to a call at 50, and a reply with result true there
               // ends the chain.
               if (webServiceResponse.GetParameterValueFromHashTable("result").ToString() == "RESUME")
               {
                  int newOffset = 0;

                  foreach (Hashtable listElement in (ArrayList)webServiceResponse.GetParameterValueFromHashTable("users"))
                  {
                     WebweaverUser user = new WebweaverUser(listElement);

                     this.actualGroupOrClassMemberList.Add(user);
                  }

                  newOffset = Convert.ToInt32(webServiceResponse.GetParameterValueFromHashTable("offset"));
                  this.GetMemberList(currentLogin, newOffset);
               }
               else if (webServiceResponse.GetParameterValueFromHashTable("result").ToString() == "ERROR" || webServiceResponse.GetParameterValueFromHashTable("result").ToString() == "FATAL")
               {
                  Cursor.Current = Cursors.Default;
                  PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
                  MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((String)webServiceResponse.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
               }
            }
         }
         catch (Exception)
         {
            Cursor.Current = Cursors.Default;
            PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
            MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            Cursor.Current = Cursors.Default;

            return false;
         }

         Cursor.Current = Cursors.Default;
         return true;
      }

      /// <summary>
      /// Returns the selected list items whose login is not among the target's current members, in
      /// selection order. The member list is cleared and fetched anew first. For example, with a
      /// and b selected and b already a member, only a is returned.
      /// </summary>
      private List<InsertMemberListBoxItem> CheckForCurrentMemberships()
      {
         List<InsertMemberListBoxItem> newMemberList = new List<InsertMemberListBoxItem>();
         this.actualGroupOrClassMemberList.Clear();

         this.GetMemberList(this.groupOrClassLogin, 0);

         foreach (InsertMemberListBoxItem memberListBoxItem in this.MemberListBox.SelectedItems)
         {
            bool isInActualMemberList = false;
            foreach (WebweaverUser user in this.actualGroupOrClassMemberList)
            {
               if (user.Login == memberListBoxItem.Login)
               {
                  isInActualMemberList = true;
               }
            }
            
            if (!isInActualMemberList)
            {
               newMemberList.Add(memberListBoxItem);
            }
         }

         return newMemberList;
      }

      #endregion

   }
}
