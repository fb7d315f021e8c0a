/*
 * Dialog that lets the user pick a group, load its members, and then either add selected members
 * to the messenger contacts or send them one quick message. The constructor fills LoginComboBox
 * with institution entries whose rights start with "members", a pseudo entry for the user's own
 * login, and a prompt string at index 0. Choosing an entry fills AllUsersList, either from the web
 * service or from the session's received user list. The online-only check box filters AllUsersList
 * into MemberListBox, and selection and text changes switch the buttons on and off. Each web
 * service request is one batch that starts with set_session, set_options and set_focus; on RETRY,
 * and in most methods RESUME, the returned session id is stored in the shared configuration and
 * the request is repeated. Adding a member replaces the contact arrays in
 * Plugin.PluginClass.SessionInformation and refreshes the main messenger dialog.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using TestNotifyWindow;
using Webweaver;
using Webweaver.Plugin;
using Webweaver.Interface;
using System.Resources;


namespace Quickmessenger
{
	public class FindOtherMembersForm : System.Windows.Forms.Form
    {
		private System.Collections.ArrayList AvaiableMemberListLoginList = new System.Collections.ArrayList();

		/// <summary>
		/// Members of the group chosen in LoginComboBox, as QuickMessengerUserClass items, filled
		/// by LoginComboBoxSelectedIndexChanged and filtered into MemberListBox. It stays null
		/// until a real entry is chosen, and ShowOnlyOnlineCheckBox is kept disabled while the
		/// prompt is selected, so its handler does not run on null.
		/// </summary>
		private System.Collections.ArrayList AllUsersList;
		private System.Windows.Forms.TextBox MessageTextBox;
		private System.Windows.Forms.GroupBox MessageGroupBox;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.GroupBox LoginGroupBox;
		private System.Windows.Forms.ComboBox LoginComboBox;
		private System.Windows.Forms.Button SendMessageButton;
		private System.Windows.Forms.Button AddToMessengerMemberListButton;
		private System.Windows.Forms.ListBox MemberListBox;
		private System.Windows.Forms.CheckBox ShowOnlyOnlineCheckBox;
		private System.Windows.Forms.GroupBox MemberListGroupBox;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FindOtherMembersForm()
        {
			AutoScaleMode = AutoScaleMode.Dpi;
			InitializeComponent();
			// Texts are loaded after InitializeComponent, so they replace the German designer
			// defaults.
			WebweaverResourcesClass Resources = new Webweaver.WebweaverResourcesClass (typeof(FindOtherMembersForm));

			ShowOnlyOnlineCheckBox.Text = Resources.GetString("Messenger.FindOtherMembersForm.ShowOnlyOnlineCheckBox.Text");
			MessageGroupBox.Text = Resources.GetString("Messenger.FindOtherMembersForm.MessageGroupBox.Text");
			AddToMessengerMemberListButton.Text = Resources.GetString("Messenger.FindOtherMembersForm.AddToMessengerMemberListButton.Text2");
			SendMessageButton.Text = Resources.GetString("Messenger.FindOtherMembersForm.SendMessageButton.Text");
			DismissButton.Text = Resources.GetString("DismissButton.Text");
			this.Text = Resources.GetString("Messenger.FindOtherMembersFormTitle.Text");

			// An entry is offered when one of its member rights starts with "members". Type 16
			// entries also need a base right starting with "members". An entry is added once, also
			// when several right pairs match.
			for (int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1;i++)
            {
				MemberOfInstitutionEntryClass MemberOfInstitutionEntry = Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
				for (int a = 0; a <= MemberOfInstitutionEntry.MemberRights.Count - 1;a++)
				{
					if (MemberOfInstitutionEntry.MemberRights[a].ToString().StartsWith("members"))
					{
						if (MemberOfInstitutionEntry.Type.Equals(16))
						{
							for (int y = 0; y <= MemberOfInstitutionEntry.BaseRights.Count -1;y++)
							{
								if (MemberOfInstitutionEntry.BaseRights[y].ToString().StartsWith("members") && !LoginComboBox.Items.Contains(MemberOfInstitutionEntry))
								{
									LoginComboBox.Items.Add(MemberOfInstitutionEntry);
								}
							}
						}
						else if (!LoginComboBox.Items.Contains(MemberOfInstitutionEntry))
						{
							LoginComboBox.Items.Add(MemberOfInstitutionEntry);
						}
					}
				}
            }

			for (int i = 0; i<= Webweaver.MainForm.WebweaverConfiguration.UserBaseRights.Count -1;i++)
			{
				if (Webweaver.MainForm.WebweaverConfiguration.UserBaseRights[i].ToString().StartsWith("members"))
				{
					break;
				}

			}

			// The pseudo entry carries the user's own login. LoginComboBoxSelectedIndexChanged and
			// MemberListBoxSelectedIndexChanged recognise it by comparing Login with
			// WebweaverConfiguration.Username, then use the local received user list and offer no
			// adding.
			Webweaver.MemberOfInstitutionEntryClass MemberOfInstitutionEntryClass = new MemberOfInstitutionEntryClass();
			MemberOfInstitutionEntryClass.Login = Webweaver.MainForm.WebweaverConfiguration.Username;
			MemberOfInstitutionEntryClass.FullName = Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
			// The user's own login is added as a pseudo-group at index 1, or at index 0 when no
			// group entry is in the list yet.
			LoginComboBox.Items.Insert(Math.Min(1, LoginComboBox.Items.Count),MemberOfInstitutionEntryClass);
			
			// Sorting is switched off before the prompt is inserted, so the prompt stays at index
			// 0, the index LoginComboBoxSelectedIndexChanged treats as nothing chosen.
			LoginComboBox.Sorted = false;
			LoginComboBox.Items.Insert(0,Resources.GetString("Messenger.FindOtherMembersForm.SelectText.Text"));
			// Selecting the prompt raises SelectedIndexChanged (wired in InitializeComponent),
			// which clears the list and disables the check box and the message box until a real
			// entry is chosen.
			LoginComboBox.SelectedIndex = 0;

			// The key handlers add Ctrl+A select-all in the member list and Ctrl shortcuts in the
			// message box; TextChanged keeps the send button in step with the message text.
			MemberListBox.DoubleClick += new System.EventHandler(MemberListBoxDoubleClicked);
			MemberListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(MemberListboxKeyDown);
			MessageTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(MessageTextBoxKeyDown);
			MessageTextBox.TextChanged += new System.EventHandler(MessageBoxTextChanged);

			// Owner must be set before CenterOnParent, which reads its location and size. The form
			// is then placed by hand, replacing the designer's CenterParent start position.
			this.Owner = Plugin.PluginClass.QuickMessengerDialog;
			CenterOnParent (this.Owner);

		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. MemberListBox allows several selections and, like LoginComboBox, starts
		/// sorted. ShowOnlyOnlineCheckBox is set checked before its CheckedChanged handler is
		/// attached, so building the form does not trigger a refill from the still null
		/// AllUsersList. AddToMessengerMemberListButton starts disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.LoginGroupBox = new System.Windows.Forms.GroupBox();
			this.LoginComboBox = new System.Windows.Forms.ComboBox();
			this.MemberListGroupBox = new System.Windows.Forms.GroupBox();
			this.ShowOnlyOnlineCheckBox = new System.Windows.Forms.CheckBox();
			this.MemberListBox = new System.Windows.Forms.ListBox();
			this.AddToMessengerMemberListButton = new System.Windows.Forms.Button();
			this.SendMessageButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.MessageGroupBox = new System.Windows.Forms.GroupBox();
			this.MessageTextBox = new System.Windows.Forms.TextBox();
			this.LoginGroupBox.SuspendLayout();
			this.MemberListGroupBox.SuspendLayout();
			this.MessageGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// LoginGroupBox
			// 
			this.LoginGroupBox.Controls.Add(this.LoginComboBox);
			this.LoginGroupBox.Location = new System.Drawing.Point(12, 12);
			this.LoginGroupBox.Name = "LoginGroupBox";
			this.LoginGroupBox.Size = new System.Drawing.Size(390, 52);
			this.LoginGroupBox.TabIndex = 0;
			this.LoginGroupBox.TabStop = false;
			// 
			// LoginComboBox
			// 
			this.LoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LoginComboBox.FormattingEnabled = true;
			this.LoginComboBox.Location = new System.Drawing.Point(6, 19);
			this.LoginComboBox.Name = "LoginComboBox";
			this.LoginComboBox.Size = new System.Drawing.Size(378, 21);
			this.LoginComboBox.Sorted = true;
			this.LoginComboBox.TabIndex = 0;
			this.LoginComboBox.SelectedIndexChanged += new System.EventHandler(this.LoginComboBoxSelectedIndexChanged);
			// 
			// MemberListGroupBox
			// 
			this.MemberListGroupBox.Controls.Add(this.ShowOnlyOnlineCheckBox);
			this.MemberListGroupBox.Controls.Add(this.MemberListBox);
			this.MemberListGroupBox.Location = new System.Drawing.Point(12, 70);
			this.MemberListGroupBox.Name = "MemberListGroupBox";
			this.MemberListGroupBox.Size = new System.Drawing.Size(390, 290);
			this.MemberListGroupBox.TabIndex = 1;
			this.MemberListGroupBox.TabStop = false;
			this.MemberListGroupBox.Text = "Mitglieder";
			// 
			// ShowOnlyOnlineCheckBox
			// 
			this.ShowOnlyOnlineCheckBox.Checked = true;
			this.ShowOnlyOnlineCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ShowOnlyOnlineCheckBox.Location = new System.Drawing.Point(6, 264);
			this.ShowOnlyOnlineCheckBox.Name = "ShowOnlyOnlineCheckBox";
			this.ShowOnlyOnlineCheckBox.Size = new System.Drawing.Size(371, 24);
			this.ShowOnlyOnlineCheckBox.TabIndex = 2;
			this.ShowOnlyOnlineCheckBox.Text = "nur Mitglieder anzeigen die online sind";
			this.ShowOnlyOnlineCheckBox.UseVisualStyleBackColor = true;
			this.ShowOnlyOnlineCheckBox.CheckedChanged += new System.EventHandler(this.ShowOnlyOnlineCheckBoxCheckedChanged);
			// 
			// MemberListBox
			// 
			this.MemberListBox.FormattingEnabled = true;
			this.MemberListBox.Location = new System.Drawing.Point(6, 19);
			this.MemberListBox.Name = "MemberListBox";
			this.MemberListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.MemberListBox.Size = new System.Drawing.Size(378, 238);
			this.MemberListBox.Sorted = true;
			this.MemberListBox.TabIndex = 1;
			this.MemberListBox.SelectedIndexChanged += new System.EventHandler(this.MemberListBoxSelectedIndexChanged);
			// 
			// AddToMessengerMemberListButton
			// 
			this.AddToMessengerMemberListButton.Enabled = false;
			this.AddToMessengerMemberListButton.Location = new System.Drawing.Point(12, 454);
			this.AddToMessengerMemberListButton.Name = "AddToMessengerMemberListButton";
			this.AddToMessengerMemberListButton.Size = new System.Drawing.Size(153, 23);
			this.AddToMessengerMemberListButton.TabIndex = 3;
			this.AddToMessengerMemberListButton.Text = "Kontakt hinzufügen";
			this.AddToMessengerMemberListButton.UseVisualStyleBackColor = true;
			this.AddToMessengerMemberListButton.Click += new System.EventHandler(this.AddToMessengerMemberListButtonClick);
			// 
			// SendMessageButton
			// 
			this.SendMessageButton.Location = new System.Drawing.Point(171, 454);
			this.SendMessageButton.Name = "SendMessageButton";
			this.SendMessageButton.Size = new System.Drawing.Size(125, 23);
			this.SendMessageButton.TabIndex = 4;
			this.SendMessageButton.Text = "Message senden";
			this.SendMessageButton.UseVisualStyleBackColor = true;
			this.SendMessageButton.Click += new System.EventHandler(this.SendMessageButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.Location = new System.Drawing.Point(302, 454);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(100, 23);
			this.DismissButton.TabIndex = 5;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// MessageGroupBox
			// 
			this.MessageGroupBox.Controls.Add(this.MessageTextBox);
			this.MessageGroupBox.Location = new System.Drawing.Point(12, 364);
			this.MessageGroupBox.Name = "MessageGroupBox";
			this.MessageGroupBox.Size = new System.Drawing.Size(390, 84);
			this.MessageGroupBox.TabIndex = 2;
			this.MessageGroupBox.TabStop = false;
			this.MessageGroupBox.Text = "Nachricht";
			// 
			// MessageTextBox
			// 
			this.MessageTextBox.Location = new System.Drawing.Point(6, 19);
			this.MessageTextBox.Multiline = true;
			this.MessageTextBox.Name = "MessageTextBox";
			this.MessageTextBox.Size = new System.Drawing.Size(378, 59);
			this.MessageTextBox.TabIndex = 0;
			// 
			// FindOtherMembersForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(411, 487);
			this.Controls.Add(this.MessageGroupBox);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.SendMessageButton);
			this.Controls.Add(this.AddToMessengerMemberListButton);
			this.Controls.Add(this.MemberListGroupBox);
			this.Controls.Add(this.LoginGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindOtherMembersForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mitglieder auswählen";
			this.Load += new System.EventHandler(this.FindOtherMembersFormLoad);
			this.LoginGroupBox.ResumeLayout(false);
			this.MemberListGroupBox.ResumeLayout(false);
			this.MessageGroupBox.ResumeLayout(false);
			this.MessageGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}


		private void FindOtherMembersFormLoad(object sender, System.EventArgs e)
        {
		}

		/// <summary>
		/// Fetches the members of the group with the given login from the web service as
		/// QuickMessengerUserClass items. It shows the wait cursor during the call and resets it on
		/// the paths that show a message or return a result.
		/// </summary>
		ArrayList GetMemberList(string Login, bool OnlyOnline)
        {
			ArrayList UserList = new ArrayList();			
			HandleWebWeaverWebServiceResponseClass WebServiceResponse = null;

			this.Cursor = Cursors.WaitCursor;

			try
			{


				// Each outer element is one call for the service: element [k][0] names the method
				// and the further elements are name/value pairs. Here the four calls are
				// set_session, set_options with serialized output, set_focus on the members object
				// of Login, and get_users.
				string[][][] ParametersAndValues = null;

				ParametersAndValues = new string[4][][];
				
				ParametersAndValues[0] = new string[2][];
				ParametersAndValues[1] = new string[2][];
				ParametersAndValues[2] = new string[3][];
				ParametersAndValues[3] = new string[2][];

				ParametersAndValues[0][0] = new string[2];
				ParametersAndValues[0][0][0] = "method";
				ParametersAndValues[0][0][1] = "set_session";
				ParametersAndValues[0][1] = new string[2];
				ParametersAndValues[0][1][0] = "session_id";
				ParametersAndValues[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				ParametersAndValues[1][0] = new string[2];
				ParametersAndValues[1][0][0] = "method";
				ParametersAndValues[1][0][1] = "set_options";
				ParametersAndValues[1][1] = new string[2];
				ParametersAndValues[1][1][0] = "output";
				ParametersAndValues[1][1][1] = "serialized";
		
				ParametersAndValues[2][0] = new string[2];
				ParametersAndValues[2][0][0] = "method";
				ParametersAndValues[2][0][1] = "set_focus";
				ParametersAndValues[2][1] = new string[2];
				ParametersAndValues[2][1][0] = "object";
				ParametersAndValues[2][1][1] = "members";
				ParametersAndValues[2][2] = new string[2];
				ParametersAndValues[2][2][0] = "login";
				ParametersAndValues[2][2][1] = Login;

				ParametersAndValues[3][0] = new string[2];
				ParametersAndValues[3][0][0] = "method";
				ParametersAndValues[3][0][1] = "get_users";
				ParametersAndValues[3][1] = new string[2];
				ParametersAndValues[3][1][0] = "only_online";
				// True sends only_online=1 and false sends 0. LoginComboBoxSelectedIndexChanged
				// always passes false and filters online members locally.
				if (OnlyOnline.Equals(true))
				{
					ParametersAndValues[3][1][1] = "1";
				}
				else
				{
					ParametersAndValues[3][1][1] = "0";
				}

				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
				WebServiceResponse = new HandleWebWeaverWebServiceResponseClass( (System.Collections.Hashtable) WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParametersAndValues));

				if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
				{

					// On success the users key holds an ArrayList of hashtables with login,
					// name_hr and is_online.
					string SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");	
		
					ArrayList UserListTemp = (ArrayList) WebServiceResponse.GetParameterValueFromHashTable("users");
					for (int i = 0; i <= UserListTemp.Count -1; i++)
					{
						// An entry whose cast or key lookup fails is skipped, so one malformed
						// entry does not lose the rest of the list.
						try
						{
							Hashtable UserListTempEntry = (Hashtable) UserListTemp[i];
							QuickMessengerUserClass User = new QuickMessengerUserClass();
							User.Login = UserListTempEntry["login"].ToString();
							User.RealUserName = UserListTempEntry["name_hr"].ToString();
							// Only the text "0" means offline; any other value, such as "1",
							// counts as online.
							if (UserListTempEntry["is_online"].ToString().Equals("0"))
							{
								User.IsOnline = false;
							}
							else
							{
								User.IsOnline = true;
							}
							UserList.Add(User);
						}
						catch (Exception)
            			{
						}
					}

					this.Cursor = Cursors.Default;

					return UserList;
				}
				else
				{
					// RETRY and RESUME both store the new session id and repeat the whole request
					// recursively, once for each such answer.
					if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");										
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

						this.Cursor = Cursors.Default;

						return GetMemberList(Login,OnlyOnline);
					}
					else if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						string SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");															
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

						this.Cursor = Cursors.Default;

						return GetMemberList(Login,OnlyOnline);
					}
					else if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						// ERROR and FATAL store the session id, show the server's error code
						// mapped to a message, and fall through to return the still empty list.
						string SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");															
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string Error = (string) WebServiceResponse.GetParameterValueFromHashTable("error");

						this.Cursor = Cursors.Default;
						ResourceManager resources = new ResourceManager(typeof(MainForm));
						System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),resources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
					else if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");															
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string Error = (string) WebServiceResponse.GetParameterValueFromHashTable("error");

						this.Cursor = Cursors.Default;
						ResourceManager resources = new ResourceManager(typeof(MainForm));
						System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),resources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}

				// Reached with an empty list for ERROR, FATAL or any other result value.
				return UserList;

			}
			catch (Exception)
			{
				// Any exception, from the call, the casts or the response lookups, shows a
				// connection failure and yields an empty list. Every path returns a list, so
				// callers never get null.
				this.Cursor = Cursors.Default;
				ResourceManager resources = new Webweaver.WebweaverResourcesClass (typeof(FindOtherMembersForm));
				System.Windows.Forms.MessageBox.Show(resources.GetString("Admin.ConnectionFailure.Text"),resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return new ArrayList();
			}

		}

		private void OKButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
		}


		/// <summary>
		/// Adds every selected member that is not yet a contact, one server call each, then extends
		/// the session's contact arrays, refreshes the main dialog and optionally pops up a
		/// notification.
		/// </summary>
		private void AddToMessengerMemberListButtonClick(object sender, System.EventArgs e)
		{
			// SelectedItem only serves as a guard: with nothing selected nothing happens. The loop
			// then walks all selected items, since the list allows multiple selection.
			QuickMessengerUserClass QuickMessengerEntry = (QuickMessengerUserClass) MemberListBox.SelectedItem;
                        
			try
			{
				if (QuickMessengerEntry != null)
				{
					WebweaverResourcesClass Resources = new Webweaver.WebweaverResourcesClass (typeof(FindOtherMembersForm));
					for (int i = 0;i<=MemberListBox.SelectedItems.Count-1;i++)
					{
						QuickMessengerEntry = (QuickMessengerUserClass) MemberListBox.SelectedItems[i];

						// Becomes true when the login already appears in MessengerUserList; such
						// members are skipped without a message.
						bool False = false;
						// ist der schon drin?
						for (int a = 0; a <= Plugin.PluginClass.SessionInformation.MessengerUserList.Length - 1;a++)
						{
							QuickMessengerUserClass ContactList =  Plugin.PluginClass.SessionInformation.MessengerUserList[a];
							if (ContactList.Login.Equals(QuickMessengerEntry.Login))
							{
								False = true;
							}
						}

						if (False.Equals(false))
						{
							// If the server does not confirm, the method returns at once, so later
							// selected members are not added either. AddNewMember has already
							// shown a message for ERROR, FATAL and exceptions.
							if (AddNewMember(QuickMessengerEntry.Login).Equals(false))
							{
								return;
							}

							// The array grows by one. For example, 4 received users give a new
							// array of 5 with the added member at index 4. Both
							// NewRecievedUserList and MessengerUserList then refer to this same
							// array, so the duplicate check for the next selected member already
							// sees this one.
							QuickMessengerUserClass[] MessengerUserList = new QuickMessengerUserClass[Plugin.PluginClass.SessionInformation.NewRecievedUserList.Length + 1];
							for (int a = 0; a <= Plugin.PluginClass.SessionInformation.NewRecievedUserList.Length -1;a++)
							{
								MessengerUserList[a] = Plugin.PluginClass.SessionInformation.NewRecievedUserList[a];
							}
							// Große Liste machen
							MessengerUserList[MessengerUserList.Length -1] = QuickMessengerEntry;

							Plugin.PluginClass.SessionInformation.NewRecievedUserList = MessengerUserList;
							Plugin.PluginClass.SessionInformation.MessengerUserList = MessengerUserList;						
							// Flags the change on the main messenger dialog and asks it to show
							// its member list again.
							Plugin.PluginClass.QuickMessengerDialog.UserAdded = true;

							Plugin.PluginClass.QuickMessengerDialog.ShowMemberList();

							// The notification appears only when OSVersion is exactly "Windows"
							// and status notifications are enabled in the plugin.
							if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
							{
								if (Plugin.PluginClass.ShowStatusChangeInNotifyWindow.Equals(true))
								{
									if (Plugin.PluginClass.ShowStatusChangeInNotifyWindow.Equals(true))
									{
										NotifyWindow UpdateNotifyWindow = new NotifyWindow();
										if (QuickMessengerEntry.IsOnline.Equals(true))
										{
											UpdateNotifyWindow.Text = Resources.GetString("Messenger.StatusChangeNotifyWindowOnline.Text");
										}
										else
										{
											UpdateNotifyWindow.Text = Resources.GetString("Messenger.StatusChangeNotifyWindowOffline.Text");
										}

										// The resource text holds %1, which is replaced by the
										// member's real name; the online or offline text is chosen
										// from the member's IsOnline flag as received from the
										// server.
										UpdateNotifyWindow.Text = UpdateNotifyWindow.Text.Replace("%1",QuickMessengerEntry.RealUserName);
										UpdateNotifyWindow.Title = "WebWeaver Desktop - Quickmessenger";
										UpdateNotifyWindow.Font = new Font("Tahoma",8);
										UpdateNotifyWindow.TitleFont = new Font("Tahoma",10,System.Drawing.FontStyle.Bold);
										UpdateNotifyWindow.SetDimensions(325, 80);
										UpdateNotifyWindow.WaitTime = 6000;
										UpdateNotifyWindow.BackColor = Color.DarkSeaGreen;
										UpdateNotifyWindow.GradientColor = Color.White;
										UpdateNotifyWindow.PressedColor = Color.Blue;
										UpdateNotifyWindow.TitleColor = Color.Black;
										UpdateNotifyWindow.Notify();
									}
								}
							}

							// Nachrichten eintragen
							for (int a = 0;a <= Plugin.PluginClass.QuickMessengerDialog.RecievedMessagesTabControl.TabCount-1;a++)
							{
								// Message tabs are keyed by login in ToolTipText; any matching tab
								// is relabelled with the member's real name.
								if (Plugin.PluginClass.QuickMessengerDialog.RecievedMessagesTabControl.TabPages[a].ToolTipText.Equals(QuickMessengerEntry.Login))
								{
									Plugin.PluginClass.QuickMessengerDialog.RecievedMessagesTabControl.TabPages[a].Text = QuickMessengerEntry.RealUserName;
								}
							}
						}
						else
						{
						}
					}
				}
			}
			catch(Exception)
			{

			}

		}


		/// <summary>
		/// Asks the server, in one batch (set_session, set_options, set_focus on messenger,
		/// join_user), to add Login to the messenger contacts. It returns true only when the result
		/// is true and a user entry can be read from the response.
		/// </summary>
		bool AddNewMember(string Login)
		{
			WebweaverResourcesClass Resources = new Webweaver.WebweaverResourcesClass (typeof(FindOtherMembersForm));
			try
			{
				string[][][] ParametersAndValues = null;

				ParametersAndValues = new string[4][][];
				
				ParametersAndValues[0] = new string[2][];
				ParametersAndValues[1] = new string[2][];
				ParametersAndValues[2] = new string[2][];
				ParametersAndValues[3] = new string[2][];

				ParametersAndValues[0][0] = new string[2];
				ParametersAndValues[0][0][0] = "method";
				ParametersAndValues[0][0][1] = "set_session";
				ParametersAndValues[0][1] = new string[2];
				ParametersAndValues[0][1][0] = "session_id";
				ParametersAndValues[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				ParametersAndValues[1][0] = new string[2];
				ParametersAndValues[1][0][0] = "method";
				ParametersAndValues[1][0][1] = "set_options";
				ParametersAndValues[1][1] = new string[2];
				ParametersAndValues[1][1][0] = "output";
				ParametersAndValues[1][1][1] = "serialized";
		
				ParametersAndValues[2][0] = new string[2];
				ParametersAndValues[2][0][0] = "method";
				ParametersAndValues[2][0][1] = "set_focus";
				ParametersAndValues[2][1] = new string[2];
				ParametersAndValues[2][1][0] = "object";
				ParametersAndValues[2][1][1] = "messenger";

				ParametersAndValues[3][0] = new string[2];
				ParametersAndValues[3][0][0] = "method";
				ParametersAndValues[3][0][1] = "join_user";
				ParametersAndValues[3][1] = new string[2];
				ParametersAndValues[3][1][0] = "login";
				ParametersAndValues[3][1][1] = Login;

				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
				HandleWebWeaverWebServiceResponseClass  WebServiceResponse = new HandleWebWeaverWebServiceResponseClass( (System.Collections.Hashtable) WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParametersAndValues));

				if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");					
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

					string UserEntry = null;

					// Keys user_0 to user_15 are probed; a missing key or a value that is not a
					// hashtable is ignored, and when several match the highest index wins. If none
					// matches, UserEntry stays null, and an exception from the lookups below ends
					// in the catch block, which reports a connection failure and returns false.
					for (int i = 0; i <= 15;i++)
					{
						try
						{
							if (WebServiceResponse.GetParameterValueFromHashTable("user_" + i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
							{
								UserEntry = "user_" + i.ToString() ;
							}
						}
						catch(Exception)
						{
						}
					}

					Hashtable UserEntryList = (Hashtable) WebServiceResponse.GetParameterValueFromHashTable(UserEntry);
					QuickMessengerUserClass User = new QuickMessengerUserClass();
					User.Login = UserEntryList["login"].ToString();
					if (UserEntryList["is_online"].ToString().Equals("1"))
					{
						User.IsOnline = true;
					}
					else
					{
						User.IsOnline = false;
					}
					User.RealUserName = UserEntryList["name_hr"].ToString();

					return true;
				}
				else
				{
					// RETRY stores the new session id and repeats the request recursively,
					// returning that call's result.
					if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						string SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");																											
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						return AddNewMember(Login);
					}
					else if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						// Unlike RETRY, and unlike GetMemberList, RESUME only stores the session
						// id; the method then returns false, so the caller stops adding.
						string SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");																											
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					}
					else if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");																											
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string Error = (string) WebServiceResponse.GetParameterValueFromHashTable("error");
						ResourceManager resources = new ResourceManager(typeof(MainForm));
						System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),resources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
					else if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");																											
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
						string Error = (string) WebServiceResponse.GetParameterValueFromHashTable("error");
                        ResourceManager resources = new ResourceManager(typeof(MainForm));
                        System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),resources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
				}


				// Reached for RESUME, ERROR, FATAL and any unknown result value.
				return false;
			}
			catch(Exception)
			{
                // An exception anywhere in the call or the parsing shows a connection failure and
                // returns false.
                ResourceManager resources = new ResourceManager(typeof(MainForm));
                System.Windows.Forms.MessageBox.Show(resources.GetString("Messenger.ConnectionFailure.Text"),resources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}

		}

		/// <summary>
		/// Sends the text in MessageTextBox to every selected member in a single request after
		/// cleaning it, reports the outcome and hides the form. It can call itself again when the
		/// server asks for a retry.
		/// </summary>
		private void SendMessageButtonClick(object sender, System.EventArgs e)
		{
			System.Collections.ArrayList SelectedEntries = new ArrayList();
			QuickMessengerUserClass QuickMessengerUserEntry;
			WebweaverResourcesClass Resources;

			for (int i = 0;i<=MemberListBox.SelectedItems.Count-1;i++)
			{
				QuickMessengerUserEntry = (QuickMessengerUserClass) MemberListBox.SelectedItems[i];
				SelectedEntries.Add(QuickMessengerUserEntry);
			}

			// With no member selected it returns at once and the form stays open.
			if (SelectedEntries.Count.Equals(0))
			{
				return;
			}

			// When MessengerRight equals "messenger", an information box from the
			// SendingIsNotAvaiable resources is shown and nothing is sent.
			if (Plugin.PluginClass.MessengerRight.Equals("messenger"))
			{
				Resources = new Webweaver.WebweaverResourcesClass (typeof(MainForm));
				MessageBox.Show(Resources.GetString("Messenger.SendingIsNotAvaiable.Text"),Resources.GetString("Messenger.SendingIsNotAvaiable.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			this.Cursor = Cursors.WaitCursor;

			// wenn gar kein Text da ist -> einfach das Fenster zu machen.
			if (MessageTextBox.Text.Length.Equals(0))
			{
				this.Cursor = Cursors.Default;
				this.Hide();
				return;
			}

			// das letzte Zeichen sollte kein return sein
			string TempText = "";
			// The text is non-empty here, so Length-1 is a valid index. Only one trailing '\n' is
			// removed: "Hi\n\n" becomes "Hi\n".
			if ((MessageTextBox.Text[MessageTextBox.Text.Length-1]).Equals('\n'))
			{
				TempText = MessageTextBox.Text.Substring(0,MessageTextBox.Text.Length-1);
			}
			else
			{
				TempText = MessageTextBox.Text;
			}

			// wenn da nur returns drin sind -> nix machen
			bool AllIsReturn = true;
			// An empty TempText, left from a text of just "\n", also counts as all returns. "\r\n"
			// does not: the '\r' stays, Trim below removes it, and the empty-text check then
			// clears the box and returns without hiding the form.
			for (int i = 0;i<= TempText.Length-1;i++)
			{

				if ((TempText[i]).Equals('\n'))
				{

				}
				else
				{
					AllIsReturn = false;
				}
			}
			if (AllIsReturn.Equals(true))
			{
				MessageTextBox.Text = "";
				this.Cursor = Cursors.Default;
				this.Hide();
				return;
			}

			// geht das Wort Anfang Leerzeichen Ende ab -> dann die Leerzeichen etc. abschneiden
			string MyText = TempText.Trim();

			// Nicht Erlaube ASCII Steuercodes löschen
			string CleanText = "";
			foreach (char CharEntry in MyText)
			{            
				int ct = CharEntry;
				if (ct.Equals(9) || ct.Equals(10) || ct.Equals(13) || ct > 31)
				{ 
					CleanText = CleanText +(CharEntry);
				}
			}
			MyText = CleanText;

			// Text that held only whitespace or control characters clears the box and returns,
			// leaving the form open.
			if (MyText.Length.Equals(0))
			{
				MessageTextBox.Clear();
				this.Cursor = Cursors.Default;
				return;
			}

			try

			{
				string[][][] ParametersAndValues = null;


				// Three setup calls plus one send_quick_message call per recipient, all in one
				// request. For example, 2 recipients give 5 calls, where indexes 3 and 4 carry
				// their logins and the same text.
				ParametersAndValues = new string[3+SelectedEntries.Count][][];
				
				ParametersAndValues[0] = new string[2][];
				ParametersAndValues[1] = new string[2][];
				ParametersAndValues[2] = new string[2][];

				ParametersAndValues[0][0] = new string[2];
				ParametersAndValues[0][0][0] = "method";
				ParametersAndValues[0][0][1] = "set_session";
				ParametersAndValues[0][1] = new string[2];
				ParametersAndValues[0][1][0] = "session_id";
				ParametersAndValues[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				ParametersAndValues[1][0] = new string[2];
				ParametersAndValues[1][0][0] = "method";
				ParametersAndValues[1][0][1] = "set_options";
				ParametersAndValues[1][1] = new string[2];
				ParametersAndValues[1][1][0] = "output";
				ParametersAndValues[1][1][1] = "serialized";
		
				ParametersAndValues[2][0] = new string[2];
				ParametersAndValues[2][0][0] = "method";
				ParametersAndValues[2][0][1] = "set_focus";
				ParametersAndValues[2][1] = new string[2];
				ParametersAndValues[2][1][0] = "object";
				ParametersAndValues[2][1][1] = "messenger";

				for (int i = 0; i <= SelectedEntries.Count- 1;i++)
				{
					ParametersAndValues[3+i] = new string[3][];

					QuickMessengerUserEntry = (QuickMessengerUserClass) SelectedEntries[i];

					ParametersAndValues[3+i][0] = new string[2];
					ParametersAndValues[3+i][0][0] = "method";
					ParametersAndValues[3+i][0][1] = "send_quick_message";
					ParametersAndValues[3+i][1] = new string[2];
					ParametersAndValues[3+i][1][0] = "login";
					ParametersAndValues[3+i][1][1] = QuickMessengerUserEntry.Login;
					ParametersAndValues[3+i][2] = new string[2];
					ParametersAndValues[3+i][2][0] = "text";
					ParametersAndValues[3+i][2][1] = MyText;
				}

				if (!MyText.Equals(String.Empty))
				{

					WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
					HandleWebWeaverWebServiceResponseClass WebServiceResponse = new HandleWebWeaverWebServiceResponseClass( (System.Collections.Hashtable) WebServiceCaller.RequestFunctionFromWebServiceResultObject(ParametersAndValues));

					// On success the session id is stored and the confirmation shows the recipient
					// count in place of %1.
					if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
					{
						Resources = new Webweaver.WebweaverResourcesClass (typeof(MainForm));
						Webweaver.MainForm.WebweaverConfiguration.SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");
						string Message = Resources.GetString("Quickmessenger.FindOtherMembersForm.MessageSentToSeveralUsers.Text");
						Message = Message.Replace("%1",SelectedEntries.Count.ToString());
						MessageBox.Show(Message,Resources.GetString("Quickmessenger.FindOtherMembersForm.MessageSentToSeveralUsers.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						// RETRY and RESUME store the session id and run the whole handler again,
						// which rereads the selection and the text and hides the form itself; this
						// call then continues below and hides it as well.
						if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
						{
							Webweaver.MainForm.WebweaverConfiguration.SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");																		
							SendMessageButtonClick(sender,e);
						}
						if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
						{
							Webweaver.MainForm.WebweaverConfiguration.SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");																										
							SendMessageButtonClick(sender,e);
						}
						// ERROR shows a fixed user-not-available message without the server's
						// error code; FATAL shows the mapped error text.
						if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
						{
							Webweaver.MainForm.WebweaverConfiguration.SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");																										
							this.Cursor = Cursors.Default;
							Resources = new Webweaver.WebweaverResourcesClass (typeof(MainForm));
							MessageBox.Show(Resources.GetString("Main.UserNotAvaibleForSending.Text"),Resources.GetString("Main.UserNotAvaibleForSending.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
						{
							Webweaver.MainForm.WebweaverConfiguration.SessionId = (string) WebServiceResponse.GetParameterValueFromHashTable("session_id");																										
							this.Cursor = Cursors.Default;
							string Error = (string) WebServiceResponse.GetParameterValueFromHashTable("error");
							Resources = new Webweaver.WebweaverResourcesClass (typeof(MainForm));
							MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Error),Resources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
						}
					}
				}

				// The session's ThreadIsInWork flag is cleared on every path that gets here,
				// whatever the result.
				Plugin.PluginClass.SessionInformation.ThreadIsInWork = false;


				this.Cursor = Cursors.Default;



			}
			catch (Exception)
			{
				this.Cursor = Cursors.Default;
				Resources = new Webweaver.WebweaverResourcesClass (typeof(MainForm));
				MessageBox.Show(Resources.GetString("Messenger.ConnectionFailure.Text"),Resources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}


			// Hide runs after success, server errors and exceptions alike, so the form goes away
			// once a send has been tried.
			this.Hide();

		}
		
		/// <summary>
		/// Rebuilds MemberListBox from AllUsersList, which drops the current selection, so both
		/// action buttons stay disabled until a member is selected again.
		/// </summary>
		private void ShowOnlyOnlineCheckBoxCheckedChanged(object sender, System.EventArgs e)
		{
			MemberListBox.Items.Clear();
			SendMessageButton.Enabled = false;
			AddToMessengerMemberListButton.Enabled = false;

			if (ShowOnlyOnlineCheckBox.Checked.Equals(true))
			{
				for (int i = 0; i <= AllUsersList.Count-1;i++)
				{
					QuickMessengerUserClass MemberListEntry = (QuickMessengerUserClass) AllUsersList[i];
					if (MemberListEntry.IsOnline.Equals(true))
					{
						MemberListBox.Items.Add(AllUsersList[i]);
					}
				}
			}
			else
			{
				for (int i = 0; i <= AllUsersList.Count-1;i++)
				{
					MemberListBox.Items.Add(AllUsersList[i]);
				}
			}
		}

		/// <summary>
		/// Runs on every selection change in the multi-select list; SelectedIndex is -1 only when
		/// nothing is selected.
		/// </summary>
		private void MemberListBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (MemberListBox.SelectedIndex.Equals(-1))
			{
				AddToMessengerMemberListButton.Enabled = false;
				MessageTextBox.Enabled = false;
			}
			else
			{
				// The cast needs a real entry selected in LoginComboBox. While the prompt string
				// at index 0 is selected the list is empty, so no member selection can reach this
				// point.
				MemberOfInstitutionEntryClass MemberOfInstitutionEntry = (MemberOfInstitutionEntryClass) LoginComboBox.SelectedItem;

				// Adding is offered only for members of other groups; the own-login pseudo entry
				// lists NewRecievedUserList, the same array AddToMessengerMemberListButtonClick
				// extends.
				if (!MemberOfInstitutionEntry.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
				{
					AddToMessengerMemberListButton.Enabled = true;
				}
				else
				{
					AddToMessengerMemberListButton.Enabled = false;
				}
				MessageTextBox.Enabled = true;
				// Sending needs both a selection and some text; MessageBoxTextChanged keeps the
				// text side of this up to date.
				SendMessageButton.Enabled = MessageTextBox.Text.Length > 0;
			}
		}

		/// <summary>
		/// Loads the members of the chosen group into AllUsersList and shows them, starting in
		/// online-only mode.
		/// </summary>
		private void LoginComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			MemberListBox.Items.Clear();
			AddToMessengerMemberListButton.Enabled = false;
			SendMessageButton.Enabled = false;

			// Index 0 is the prompt string and -1 means no selection; both leave the list empty,
			// disable input and discard any typed message.
			if (LoginComboBox.SelectedIndex.Equals(0) || (LoginComboBox.SelectedIndex.Equals(-1)) )
			{
				ShowOnlyOnlineCheckBox.Enabled = false;
				MessageTextBox.Enabled = false;
				MessageTextBox.Clear();
			}
			else
			{
				ShowOnlyOnlineCheckBox.Enabled = true;

				MemberOfInstitutionEntryClass MemberOfInstitutionEntry = (MemberOfInstitutionEntryClass) LoginComboBox.SelectedItem;
				// Other entries load all members, online and offline, from the server, so the
				// check box can filter locally without another request. The own pseudo entry
				// copies NewRecievedUserList instead.
				if (MemberOfInstitutionEntry.Login != Webweaver.MainForm.WebweaverConfiguration.Username)
				{
					AllUsersList = GetMemberList(MemberOfInstitutionEntry.Login, false);
				}
				else
				{
					// einfach die lIste holen
					AllUsersList = new ArrayList();
					for (int i=0; i<= Plugin.PluginClass.SessionInformation.NewRecievedUserList.Length-1; i++)
					{
						AllUsersList.Add(Plugin.PluginClass.SessionInformation.NewRecievedUserList[i]);
					}
				}
				if (ShowOnlyOnlineCheckBox.Checked.Equals(true))
				{
					for (int i = 0; i <= AllUsersList.Count-1;i++)
					{
						QuickMessengerUserClass MemberListEntry = (QuickMessengerUserClass) AllUsersList[i];
						if (MemberListEntry.IsOnline.Equals(true))
						{
							MemberListBox.Items.Add(AllUsersList[i]);
						}
					}
				}
				else
				{
					// Setting Checked raises CheckedChanged, which fills the list with the online
					// members, so a new group always starts in online-only mode.
					ShowOnlyOnlineCheckBox.Checked = true;
				}
			}
		}

		/// <summary>
		/// Closes the form, while the send paths only hide it.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

        private void SelectAllCheckBoxCheckedChanged(object sender, System.EventArgs e)
		{
		}

        void MemberListBoxDoubleClicked (System.Object Sender, System.EventArgs EvArgs)
		{
		}

		/// <summary>
		/// Handles Ctrl shortcuts in the message box; all other keys pass through unchanged.
		/// </summary>
		public void MessageTextBoxKeyDown(System.Object Sender,System.Windows.Forms.KeyEventArgs EvArgs)
		{

			// CRTL + Return -> Nachricht abschicken
			if (EvArgs.KeyCode.Equals(Keys.Return) && (EvArgs.Control))
			{
				// The key is marked handled, and the send runs only for non-empty text. It then
				// goes through the same checks as the button, including trimming and removing
				// control characters.
				EvArgs.Handled = true;
				if (MessageTextBox.Text.Length > 0)
				{
					SendMessageButtonClick(Sender,System.EventArgs.Empty);
				}

			}
			// Strg + Bild Hoch / Bild Runter -> zum Ende etc. gehen im Chat
			if (EvArgs.KeyCode.Equals(Keys.Prior) && (EvArgs.Control))
			{
				EvArgs.Handled = true;
				// Ctrl+PgUp and Ctrl+PgDn are marked handled, and the same combination is sent
				// again through SendKeys.
				SendKeys.Send("^{PGUP}");
			}
			if (EvArgs.KeyCode.Equals(Keys.Next) && (EvArgs.Control))
			{
				EvArgs.Handled = true;
				SendKeys.Send("^{PGDN}");
			}

			if (EvArgs.KeyCode.Equals(Keys.E) && (EvArgs.Control))
			{
				// Ctrl+E, Ctrl+L and Ctrl+R are only marked handled, with no other action.
				EvArgs.Handled = true;
			}
			if (EvArgs.KeyCode.Equals(Keys.L) && (EvArgs.Control))
			{
				EvArgs.Handled = true;
			}
			if (EvArgs.KeyCode.Equals(Keys.R) && (EvArgs.Control))
			{
				EvArgs.Handled = true;
			}

		}

		/// <summary>
		/// Keeps SendMessageButton enabled exactly while the box holds text. It does not check for
		/// a selected member; SendMessageButtonClick returns when none is selected.
		/// </summary>
		void MessageBoxTextChanged (System.Object Sender, System.EventArgs EvArgs)
		{
			if (MessageTextBox.Text.Length.Equals(0))
			{
				SendMessageButton.Enabled = false;
			}
			else
			{
				SendMessageButton.Enabled = true;
			}
		}

		/// <summary>
		/// Parent must not be null. For example, a parent at X=100 and width 800 with a form width
		/// of 420 gives X = 100 + (800-420)/2 = 290, and Y is computed the same way. Integer
		/// division drops a half pixel, and a parent smaller than the form gives a position left of
		/// or above the parent.
		/// </summary>
		public void CenterOnParent(Control Parent)
		{
			StartPosition = FormStartPosition.Manual;
			Location = new Point(Parent.Location.X + (Parent.Width-this.Width) / 2,Parent.Location.Y + (Parent.Height-this.Height) / 2);
		}

		private void MemberListboxKeyDown(object sender, System.Windows.Forms.KeyEventArgs EvArgs)
		{

				// Ctrl+A selects every listed item, but only while ShowOnlyOnlineCheckBox is
				// checked. With all members listed, the key is not marked handled and is left to
				// the list box.
				if (EvArgs.KeyCode.Equals(Keys.A) && (EvArgs.Control))
				{
				if (ShowOnlyOnlineCheckBox.Checked.Equals(true))
					{
						for (int i = 0;i<=MemberListBox.Items.Count-1;i++)
						{
							MemberListBox.SetSelected(i,true);
						}
					}

				}

		}
	}
}
