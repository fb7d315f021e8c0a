/*
 * A modal Windows Forms dialog that creates a new member account under the institution held in
 * Plugin.PluginClass.Institution by sending batched commands to the Webweaver web service. The
 * constructor localizes the labels, fills the role list and picks a starting role; each role
 * change rebuilds both mapping lists and enables or disables the moderator field. Pressing OK runs
 * CreateNormalNewUser, which checks the login, sends add_user, reads the created user back and
 * adds it to MainForm.WebweaverUserList. If a moderator was entered, it then calls AddModerator
 * and AddModeratorToNewLogin, and the second of these calls SetRightsForModerator. Every request
 * begins with the shared Webweaver.MainForm.WebweaverConfiguration.SessionId, and the three
 * moderator helpers store the session id returned by a successful answer back into it.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using ImportExport;
using Webweaver;

namespace AdminClient
{
	/// <summary>
	/// Dialog for adding one member; the result is reported through DialogResult and by appending
	/// the new WebweaverUserClass to MainForm.WebweaverUserList.
	/// </summary>
	public class AddNewMemberForm : Form
	{
	
		/// <summary>
		/// Set to true by the generate button; only PasswordTextBoxTextChanged reads it, and that
		/// handler sets it back to false.
		/// </summary>
		private Boolean AutomaticPassword = false;

		private System.Windows.Forms.TextBox ModeratorTextBox;
		private System.Windows.Forms.Label ModeratorLabel;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.ComboBox MappingBComboBox;
		private System.Windows.Forms.Label MappingBLabel;
		private System.Windows.Forms.ComboBox MappingAComboBox;
		private System.Windows.Forms.Label MappingALabel;
		private System.Windows.Forms.Button GeneratePasswordButton;
		private System.Windows.Forms.TextBox PasswordTextBox;
		private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.TextBox FullNameTextBox;
		private System.Windows.Forms.Label FullNameLabel;
		private System.Windows.Forms.ComboBox RoleComboBox;
		private System.Windows.Forms.Label RoleLabel;
		private System.Windows.Forms.TextBox LoginTextBox;
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.Label InstitutionLabel;
		private System.Windows.Forms.GroupBox InstitutionGroupBox;
		private System.ComponentModel.IContainer components = null;
	
		/// <summary>
		/// Order matters: InitializeComponent must create the controls before any text is assigned,
		/// and setting RoleComboBox.SelectedIndex at the end fires
		/// RoleComboBoxSelectedIndexChanged, which fills the mapping lists.
		/// </summary>
		public AddNewMemberForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Replaces the Font scaling mode set inside InitializeComponent, so this line has to
			// run after it.
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

			// Every visible caption below comes from this resource lookup and replaces the
			// placeholder text set by the designer.
			WebweaverResourcesClass rManager = new WebweaverResourcesClass(typeof(AddNewMemberForm));

			InstitutionGroupBox.Text = rManager.GetString("InstitutionGroupBox.Text");
			LoginLabel.Text = rManager.GetString("Admin.AddNewMemberForm.UserNameLabel.Text");
			RoleLabel.Text = rManager.GetString("Admin.AddNewMemberForm.RoleLabel.Text");
			FullNameLabel.Text = rManager.GetString("Admin.AddNewMemberForm.FullNameLabel.Text");
			PasswordLabel.Text = rManager.GetString("Admin.AddNewMemberForm.PasswordLabel.Text");
			GeneratePasswordButton.Text = rManager.GetString("Admin.AddNewMemberForm.PasswordButton.Text");
			MappingALabel.Text = rManager.GetString("Admin.AddNewMemberForm.MappingLabel.Text");
			MappingBLabel.Text = rManager.GetString("Admin.AddNewMemberForm.MappingBLabel.Text");
			ModeratorLabel.Text = rManager.GetString("Admin.AddNewMemberForm.ModeratorLabel.Text");
			OKButton.Text = rManager.GetString("Admin.AddNewMemberForm.OkButton.Text");
			DismissButton.Text = rManager.GetString("DismissButton.Text");
			Text = rManager.GetString("Admin.AddNewMemberFormTitle.Text");

			InstitutionLabel.Text = Plugin.PluginClass.Institution.Substring(
				Plugin.PluginClass.Institution.IndexOf('@')+1);

			// Appends " (FullName)" for each configured institution whose Login equals the current
			// institution; with several matches, each one is appended in turn.
			for(int i = 0; i <= Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1; i++)
			{
				if(Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i].Login.Equals(
					Plugin.PluginClass.Institution))
				{
					InstitutionLabel.Text += " (" + 
						Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i].FullName + ")";
				}
			}
			

			// Starts the role list empty so that only the roles added below can be chosen.
			RoleComboBox.Items.Clear();

			// DropDownList allows no typed text, so SelectedItem is always one of the list
			// entries, and later code relies on that when it calls ToString on it.
			MappingAComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			MappingBComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

			RoleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

			// Offers only the roles whose CanCreateUsers flag is true, in the order they appear in
			// RoleArrayList.
			for(int i = 0; i <= WebweaverUserClass.RoleArrayList.Count-1; i++)
			{
				RoleEntryClass rEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
				if(rEntry.CanCreateUsers.Equals(true))
				{
					RoleComboBox.Items.Add(rEntry.RoleName);
				}
			}

			Boolean SelectionDone = false;

			// Preselects the role matching the main window's filter only when the filter index is
			// above 0; when several items match, the last match wins.
			if(Plugin.PluginClass.AdminForm.FilterComboBox.SelectedIndex > 0)
			{
				for(int i = 0; i <= RoleComboBox.Items.Count-1; i++)
				{
					if(RoleComboBox.Items[i].ToString().Equals(
						Plugin.PluginClass.AdminForm.FilterComboBox.SelectedItem.ToString()))
					{
						RoleComboBox.SelectedIndex = i;
						SelectionDone = true;
					}
				}
			}
			// Falls back to the first role. If no role passed the CanCreateUsers test, the list is
			// empty and setting index 0 throws ArgumentOutOfRangeException.
			if(SelectionDone.Equals(false))
			{
				RoleComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Also called again by CreateNormalNewUser itself when the server answers RETRY or RESUME.
		/// </summary>
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			CreateNormalNewUser();
		}

		/// <summary>
		/// Shows the new eight-character password in plain text because PasswordChar '\0' turns off
		/// masking. Assigning Text fires PasswordTextBoxTextChanged, which resets AutomaticPassword
		/// to false again.
		/// </summary>
		private void GeneratePasswordButtonClick(object sender, EventArgs e)
		{
			AutomaticPassword = true;
			PasswordTextBox.PasswordChar = '\0';
			PasswordTextBox.Text = OwnPasswordGeneratorClass.GeneratePassword(8);
		}

		private void DismissButtonClick(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Clears AutomaticPassword on the first text change after a generated password; the else
		/// branch does nothing.
		/// </summary>
		private void PasswordTextBoxTextChanged(object sender, EventArgs e)
		{
			if(AutomaticPassword.Equals(true))
			{
				AutomaticPassword = false;
			}
			else
			{
			}
		}

		/// <summary>
		/// Rebuilds both mapping lists for the selected role name and turns the moderator field on
		/// or off according to that role's CanHaveModerator flag.
		/// </summary>
		private void RoleComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			WebweaverResourcesClass rManager = new WebweaverResourcesClass(typeof(AddNewMemberForm));

			// Stays -1 when no role name matches; then only mapping entries whose Type is -1 would
			// be listed, and the moderator loop below changes nothing.
			int RoleId = -1;
			for(int i = 0; i <= WebweaverUserClass.RoleArrayList.Count-1; i++)
			{
				RoleEntryClass rRoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
				if(rRoleEntry.RoleName.Equals(RoleComboBox.SelectedItem.ToString()))
				{
					RoleId = rRoleEntry.RoleId;
				}
			}
	
			MappingAComboBox.Items.Clear();
			MappingBComboBox.Items.Clear();
			
			MappingAComboBox.Text = "";

			// The no-mapping entry is always item 0, so selecting index 0 below never fails, even
			// for a role that has no mappings.
			MappingAComboBox.Items.Add (rManager.GetString("Admin.NoMapping.Text")); 
			MappingBComboBox.Items.Add (rManager.GetString("Admin.NoMapping.Text")); 
			
			// Mapping entries belong to a role through Type; SubType 1 fills list A, SubType 2
			// fills list B, and any other SubType is ignored.
			for(int i = 0; i <= WebweaverUserClass.MappingArrayList.Count-1; i++)
			{
				MappingEntryClass rMappingEntry = (MappingEntryClass)WebweaverUserClass.MappingArrayList[i];

				if(RoleId.Equals(rMappingEntry.Type))
				{
					if(rMappingEntry.SubType.Equals(1))
					{
						MappingAComboBox.Items.Add(rMappingEntry.Name);
					}
					if(rMappingEntry.SubType.Equals(2))
					{
						MappingBComboBox.Items.Add(rMappingEntry.Name);
					}
				}
			}

			MappingAComboBox.SelectedIndex = 0;
			MappingBComboBox.SelectedIndex = 0;
			
			// A count of 1 means list B holds only the no-mapping entry, so it is disabled
			// together with its label.
			if(MappingBComboBox.Items.Count.Equals(1))
			{
				MappingBComboBox.Enabled = false;
				MappingBLabel.Enabled = false;
			}
			else
			{
				MappingBComboBox.Enabled = true;
				MappingBLabel.Enabled = true;
			}

			// Looks the role up again by RoleId, so the moderator state follows the role whose id
			// was found above.
			for(int i = 0; i <= WebweaverUserClass.RoleArrayList.Count-1; i++)
			{
				RoleEntryClass rRoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
				if(rRoleEntry.RoleId.Equals(RoleId))
				{
					if(rRoleEntry.CanHaveModerator.Equals(true))
					{
						ModeratorLabel.Enabled = true;
						ModeratorTextBox.Enabled = true;
					}
					else
					{
						ModeratorLabel.Enabled = false;
						ModeratorTextBox.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Validates the login, creates the user on the server, reads back its stored record and
		/// optionally attaches a moderator. Each early exit sets DialogResult to None, which keeps
		/// the modal dialog open.
		/// </summary>
		private void CreateNormalNewUser()
		{
			Cursor.Current = Cursors.WaitCursor;

			WebweaverResourcesClass rManager = new WebweaverResourcesClass(typeof(AddNewMemberForm));
			// Status bar text is refreshed at once because the web service call below blocks the
			// UI thread.
			Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.CommunicationWithServer.Text"));
			Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

			WebweaverUserClass webweaverUser = new WebweaverUserClass();

			if (LoginTextBox.Text.IndexOf('@').Equals(-1))
			{
				webweaverUser.Login = LoginTextBox.Text + '@' + Plugin.PluginClass.Institution.Substring(
					Plugin.PluginClass.Institution.IndexOf('@')+1);
			}
			else
			{
				webweaverUser.Login = LoginTextBox.Text;
			}

			string InterfaceName = webweaverUser.Login.Substring(0, webweaverUser.Login.IndexOf('@'));
			InterfaceName = InterfaceName.ToLower();
			if(WebweaverUserClass.CheckWebweaverUserName(InterfaceName).Equals(false))
			{
				Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));
				Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
				MessageBox.Show(rManager.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Text"),
					rManager.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
				return;
			}

			// Here the substring keeps the '@', e.g. "@example.org", so a login typed with another
			// domain fails this test and is rejected.
			if(webweaverUser.Login.Contains(Plugin.PluginClass.Institution.Substring(
				Plugin.PluginClass.Institution.IndexOf('@'))).Equals(false))
			{
				Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));
				Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
				MessageBox.Show(rManager.GetString("Admin.AddNewMemberForm.IncorrectLoginDataEntered.Text"),
					rManager.GetString("Admin.AddNewMemberForm.IncorrectUserNameEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
				return;
			}
				
			// Role, mappings and password are copied from the controls; the role and mapping names
			// are converted to numbers through the lookup helpers on WebweaverUserClass.
			webweaverUser.Role = RoleComboBox.SelectedItem.ToString();
			webweaverUser.RoleNumber = (Int32) webweaverUser.GetUserRoleId(webweaverUser.Role);
			// Name receives the raw text box value, which may lack the domain that Login received
			// above.
			webweaverUser.Name = LoginTextBox.Text;
			webweaverUser.FullName = FullNameTextBox.Text;
			webweaverUser.Mapping = MappingAComboBox.SelectedItem.ToString();
			// MappingNumber and Mapping1Number are both taken from list A with subtype 1, so they
			// hold the same value before the server answer replaces them.
			webweaverUser.MappingNumber = webweaverUser.GetMappingNumber(webweaverUser.Mapping, webweaverUser.RoleNumber, 1);
			webweaverUser.Mapping1Number = webweaverUser.GetMappingNumber(webweaverUser.Mapping, webweaverUser.RoleNumber, 1);
			webweaverUser.Mapping2 = MappingBComboBox.SelectedItem.ToString();
			// Mapping B is resolved with subtype 2; the no-mapping entry is passed as a name like
			// any other.
			webweaverUser.Mapping2Number = webweaverUser.GetMappingNumber(webweaverUser.Mapping2, webweaverUser.RoleNumber, 2);
			webweaverUser.Password = PasswordTextBox.Text;

			HandleWebWeaverWebServiceResponseClass CreateResultHandler = null;

			try
			{
				// The request is an ordered list of commands; each command is an array of [name,
				// value] pairs whose first pair names the method. The inner sizes 2, 2, 3 and 8
				// equal the number of pairs filled in for each command.
				string [][][] args1 = null;
				args1 = new string[4][][];
				args1[0] = new string[2][];
				args1[1] = new string[2][];
				args1[2] = new string[3][];
				args1[3] = new string[8][];

				args1[0][0] = new String[2];
				args1[0][0][0] = "method";
				args1[0][0][1] = "set_session";
				args1[0][1] = new String[2];
				args1[0][1][0] = "session_id";
				args1[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				args1[1][0] = new String[2];
				args1[1][0][0] = "method";
				args1[1][0][1] = "set_options";
				args1[1][1] = new String[2];
				args1[1][1][0] = "output";
				args1[1][1][1] = "serialized";

				args1[2][0] = new String[2];
				args1[2][0][0] = "method";
				args1[2][0][1] = "set_focus";
				args1[2][1] = new String[2];
				args1[2][1][0] = "login";
				// set_focus on the institution login makes add_user run in that institution's
				// administration object.
				args1[2][1][1] = Plugin.PluginClass.Institution;
				args1[2][2] = new String[2];
				args1[2][2][0] = "object";
				args1[2][2][1] = "administration";

				args1[3][0] = new String[2];
				args1[3][0][0] = "method";
				args1[3][0][1] = "add_user";
				args1[3][1] = new String[2];
				args1[3][1][0] = "user_name";
				// Sends the local part exactly as typed, not the lowercased form used for the name
				// check.
				args1[3][1][1] = webweaverUser.Login.Substring(0, webweaverUser.Login.IndexOf('@'));
				args1[3][2] = new String[2];
				args1[3][2][0] = "type";
				args1[3][2][1] = webweaverUser.RoleNumber.ToString();
				args1[3][3] = new String[2];
				args1[3][3][0] = "password";
				args1[3][3][1] = webweaverUser.Password;
				args1[3][4] = new String[2];
				args1[3][4][0] = "mapping";
				args1[3][4][1] = webweaverUser.MappingNumber.ToString();
				args1[3][5] = new String[2];
				args1[3][5][0] = "mapping1";
				args1[3][5][1] = webweaverUser.Mapping1Number.ToString();
				args1[3][6] = new String[2];
				args1[3][6][0] = "mapping2";
				args1[3][6][1] = webweaverUser.Mapping2Number.ToString();
				args1[3][7] = new String[2];
				args1[3][7][0] = "fullname";
				args1[3][7][1] = webweaverUser.FullName;

				WebServiceCallerClass wscc = new WebServiceCallerClass();
				CreateResultHandler = new HandleWebWeaverWebServiceResponseClass(
					wscc.RequestFunctionFromWebServiceResultObject(args1));

				// A successful answer carries boolean true under "result"; failures carry one of
				// the strings tested in the else branch.
				if(CreateResultHandler.GetParameterValueFromHashTable("result").Equals(true))
				{
					string FinalNumber = null; 

					// Probes the keys user_0 to user_15 and keeps the last one whose value is a
					// Hashtable. A missing key makes GetType throw, and that exception is caught
					// and ignored; if no key matches, FinalNumber stays null.
					for (int i = 0; i <= 15; i++)
					{
						try
						{
							if(CreateResultHandler.GetParameterValueFromHashTable("user_"+i).GetType().ToString().Equals("System.Collections.Hashtable"))
							{
								FinalNumber = "user_" + i;
							}
						}
						catch(Exception exc)
						{
							string Error = exc.Message;
						}
					}

					Hashtable userStructure = (Hashtable)CreateResultHandler.GetParameterValueFromHashTable(FinalNumber);

					// Replaces the values from the form with the ones stored by the server,
					// including quotas, rights, flags and mapping ids.
					webweaverUser.FullName = (string)userStructure["fullname"];
					webweaverUser.MailQuota = Convert.ToInt64(userStructure["mail_quota"]);
					webweaverUser.FileQuota = Convert.ToInt64(userStructure["file_quota"]);
					webweaverUser.WebQuota = Convert.ToInt64(userStructure["web_quota"]);
					webweaverUser.ImageQuota = Convert.ToInt64(userStructure["image_quota"]);
					webweaverUser.ExternalQuota = Convert.ToInt64(userStructure["external_quota"]);
					webweaverUser.BaseRights = (ArrayList)userStructure["base_rights"];
					webweaverUser.MemberRights = (ArrayList)userStructure["member_rights"];
					webweaverUser.IsEnabled = Convert.ToInt32(userStructure["is_enabled"]);
					webweaverUser.IsProfile = Convert.ToInt32(userStructure["is_profile"]);
					webweaverUser.UseEasyMode = Convert.ToInt32(userStructure["is_easy"]);
					webweaverUser.MappingNumber = Convert.ToInt32(userStructure["mapping"]);
					webweaverUser.Mapping = userStructure["mapping_hr"].ToString();
					webweaverUser.Mapping1Number = Convert.ToInt32(userStructure["mapping1"]);
					webweaverUser.Mapping2Number = Convert.ToInt32(userStructure["mapping2"]);
					
					/* Map: Die menschenlesbaren Zuordnungsnamen muessen nun noch ermittelt werden, da nur die Id von WebWeaver zurueckkommt */

					webweaverUser.Mapping1 = webweaverUser.GetMappingName(webweaverUser.Mapping1Number);
					// Mapping names are looked up locally from the returned ids.
					webweaverUser.Mapping2 = webweaverUser.GetMappingName(webweaverUser.Mapping2Number);
	
					// The moderator step runs only when the current role enabled the field and a
					// login was typed.
					if(ModeratorTextBox.Enabled.Equals(true) && !(ModeratorTextBox.Text.Equals("")))
					{
						Boolean ModeratorFound = false;

						// The moderator must already be in the loaded user list; the comparison is
						// an exact, case-sensitive match on Login.
						for(int i = 0; i < MainForm.WebweaverUserList.Count; i++)
						{
							WebweaverUserClass rWebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[i];
							if(rWebweaverUser.Login.Equals(ModeratorTextBox.Text))
							{
								ModeratorFound = true;
								break;
							}
						}

						if(ModeratorFound.Equals(true))
						{
							// First records the moderator on the new user; only if that succeeds
							// is the moderator joined to the new login. A failure in either step
							// shows a message but does not stop the user from being added below.
							if(AddModerator(webweaverUser, ModeratorTextBox.Text).Equals(true))
							{
								webweaverUser.Moderator = ModeratorTextBox.Text;
								if(AddModeratorToNewLogin(webweaverUser, ModeratorTextBox.Text).Equals(false))
								{
									Cursor.Current = Cursors.Arrow;
									Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));						
									MessageBox.Show(rManager.GetString("Admin.ModeratorCannotBeAddedToGroupOrClass.Text"),
										rManager.GetString("Admin.ModeratorLoginCannotBeAddedToGroupOrClass.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
							else
							{
								Cursor.Current = Cursors.Arrow;
								Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));						
								MessageBox.Show(rManager.GetString("Admin.ModeratorCannotBeAddedToUser.Text"),
									rManager.GetString("Admin.ModeratorLoginCannotBeAddedToUser.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						else		
						{
							Cursor.Current = Cursors.Arrow;
							Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));						
							MessageBox.Show(rManager.GetString("Admin.ModeratorLoginNotFoundInInstitution.Text"),
								rManager.GetString("Admin.ModeratorLoginNotFoundInInstitution.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				
					// The new user is added to the list whether or not the moderator steps
					// succeeded.
					MainForm.WebweaverUserList.Add(webweaverUser);

					Cursor.Current = Cursors.Arrow;

					Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));
					Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
					
					// After Close, control leaves the try block and still reaches the end of the
					// method, which sets DialogResult to OK and calls Close again.
					Close();
				}
			
				else
				{	
					// RETRY and RESUME both repeat the whole OK path, which builds a new request
					// with the current session id; each such answer causes one more nested call.
					if(CreateResultHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						OKButtonClick(OKButton,  new EventArgs());
						return;
					}

					if(CreateResultHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						OKButtonClick(OKButton,  new EventArgs());
						return;
					}

					// ERROR and FATAL are handled the same way: the server's error code is turned
					// into a message and the dialog stays open. Any result value not tested here
					// falls through to the end of the method.
					if(CreateResultHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						Cursor.Current = Cursors.Arrow;

						string theErrorCode = (string)CreateResultHandler.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(theErrorCode),
							rManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						DialogResult = DialogResult.None;

						Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));
						Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
						return;
					}
				
					if(CreateResultHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						Cursor.Current = Cursors.Arrow;

						string theErrorCode = (string)CreateResultHandler.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(theErrorCode),
							rManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						DialogResult = DialogResult.None;

						Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));
						Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
						return;
					}
				}
			}

			catch(Exception exc)
			{
				// Any exception from building the request, calling the service or reading the
				// answer ends up here as a generic connection failure, and the dialog stays open.
				string ErrorString = exc.Message;
				Cursor.Current = Cursors.Arrow;
				MessageBox.Show(rManager.GetString("Admin.ConnectionFailure.Text"),
					rManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

				Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));
				Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
				
				DialogResult = DialogResult.None;
				return;
			}

			// Reached after a successful creation, or when the result matched none of the tested
			// values; both cases close the dialog with OK.
			Cursor.Current = Cursors.Arrow;

			DialogResult = DialogResult.OK;

			WebweaverResourcesClass rrManager = new WebweaverResourcesClass(typeof(AddNewMemberForm));
			Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rrManager.GetString("Admin.Ready.Text"));
			Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
					
			Close(); 
		}

		/// <summary>
		/// Sends set_user with the moderator login for the new user, with focus on the
		/// institution's administration object. It returns true on success and stores the returned
		/// session id; on RETRY or RESUME it calls itself again.
		/// </summary>
		private Boolean AddModerator(WebweaverUserClass NewGroupOrClass, string ModeratorLogin)
		{
			HandleWebWeaverWebServiceResponseClass UserInfoResultHandler = null;

			try
			{
				string [][][] args2 = null;
				args2 = new string[4][][];
				args2[0] = new string[2][];
				args2[1] = new string[2][];
				args2[2] = new string[3][];
				args2[3] = new string[3][];

				args2[0][0] = new String[2];
				args2[0][0][0] = "method";
				args2[0][0][1] = "set_session";
				args2[0][1] = new String[2];
				args2[0][1][0] = "session_id";
				args2[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				args2[1][0] = new String[2];
				args2[1][0][0] = "method";
				args2[1][0][1] = "set_options";
				args2[1][1] = new String[2];
				args2[1][1][0] = "output";
				args2[1][1][1] = "serialized";

				args2[2][0] = new String[2];
				args2[2][0][0] = "method";
				args2[2][0][1] = "set_focus";
				args2[2][1] = new String[2];
				args2[2][1][0] = "login";
				args2[2][1][1] = Plugin.PluginClass.Institution;
				args2[2][2] = new String[2];
				args2[2][2][0] = "object";
				args2[2][2][1] = "administration";

				args2[3][0] = new String[2];
				args2[3][0][0] = "method";
				args2[3][0][1] = "set_user";
				args2[3][1] = new String[2];
				args2[3][1][0] = "login";
				args2[3][1][1] = NewGroupOrClass.Login;
				args2[3][2] = new String[2];
				args2[3][2][0] = "moderator";
				args2[3][2][1] = ModeratorLogin;

				WebServiceCallerClass wscc = new WebServiceCallerClass();
				UserInfoResultHandler = new HandleWebWeaverWebServiceResponseClass(
					wscc.RequestFunctionFromWebServiceResultObject(args2));

				// The session id from a successful answer replaces the shared one, and every later
				// request uses it.
				if(UserInfoResultHandler.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)UserInfoResultHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

					return true;
				}
			
				else
				{	
					if(UserInfoResultHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						return AddModerator(NewGroupOrClass, ModeratorLogin);
					}

					if(UserInfoResultHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						return AddModerator(NewGroupOrClass, ModeratorLogin);
					}

					if(UserInfoResultHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						return false;
					}
				
					if(UserInfoResultHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						return false;
					}
				}
			}

			catch(Exception exc)
			{
				string ErrorString = exc.Message;
				Cursor.Current = Cursors.Arrow;
				WebweaverResourcesClass rManager = new WebweaverResourcesClass(typeof(AddNewMemberForm));
				MessageBox.Show(rManager.GetString("Admin.ConnectionFailure.Text"),
					rManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

				Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));
				Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
			
				DialogResult = DialogResult.None;
				return false;
			}

			// Results outside the four tested values end here and are treated as success.
			return true;

		}

		/// <summary>
		/// Joins the moderator login to the new user. Focus here is the new user's own login, not
		/// the institution; on success the moderator's member rights are set next.
		/// </summary>
		private Boolean AddModeratorToNewLogin(WebweaverUserClass NewGroupOrClass, string ModeratorLogin)
		{
			HandleWebWeaverWebServiceResponseClass UserInfoResponseHandler = null;

			try
			{
				string [][][] args4 = null;
				args4 = new string[4][][];
				args4[0] = new string[2][];
				args4[1] = new string[2][];
				args4[2] = new string[3][];
				args4[3] = new string[2][];

				args4[0][0] = new String[2];
				args4[0][0][0] = "method";
				args4[0][0][1] = "set_session";
				args4[0][1] = new String[2];
				args4[0][1][0] = "session_id";
				args4[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				args4[1][0] = new String[2];
				args4[1][0][0] = "method";
				args4[1][0][1] = "set_options";
				args4[1][1] = new String[2];
				args4[1][1][0] = "output";
				args4[1][1][1] = "serialized";

				args4[2][0] = new String[2];
				args4[2][0][0] = "method";
				args4[2][0][1] = "set_focus";
				args4[2][1] = new String[2];
				args4[2][1][0] = "login";
				args4[2][1][1] = NewGroupOrClass.Login;
				args4[2][2] = new String[2];
				args4[2][2][0] = "object";
				args4[2][2][1] = "administration";

				args4[3][0] = new String[2];
				args4[3][0][0] = "method";
				args4[3][0][1] = "join_user";
				args4[3][1] = new String[2];
				args4[3][1][0] = "login";
				args4[3][1][1] = ModeratorLogin;

				WebServiceCallerClass wscc = new WebServiceCallerClass();
				UserInfoResponseHandler = new HandleWebWeaverWebServiceResponseClass(
					wscc.RequestFunctionFromWebServiceResultObject(args4));

				if(UserInfoResponseHandler.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)UserInfoResponseHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

					// The return value of SetRightsForModerator is ignored, so this method still
					// returns true when setting the rights fails.
					SetRightsForModerator(NewGroupOrClass, ModeratorLogin);
					return true;
				}
			
				else
				{	
					if(UserInfoResponseHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						return AddModeratorToNewLogin(NewGroupOrClass, ModeratorLogin);
					}

					if(UserInfoResponseHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						return AddModeratorToNewLogin(NewGroupOrClass, ModeratorLogin);
					}

					if(UserInfoResponseHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						return false;
					}
				
					if(UserInfoResponseHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						return false;
					}
				}
			}

			catch(Exception exc)
			{
				string ErrorString = exc.Message;
				Cursor.Current = Cursors.Arrow;
				WebweaverResourcesClass rManager = new WebweaverResourcesClass(typeof(AddNewMemberForm));
				MessageBox.Show(rManager.GetString("Admin.ConnectionFailure.Text"),
					rManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

				Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));
				Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
			
				DialogResult = DialogResult.None;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Gives the moderator, within the new user's administration context, the full base-rights
		/// list defined for the new user's role. It returns true on success and false on ERROR,
		/// FATAL or an exception.
		/// </summary>
		private Boolean SetRightsForModerator(WebweaverUserClass NewGroupOrClass, string ModeratorLogin)
		{
			ArrayList RoleBaseRightsList = new ArrayList();;

			// Uses the MaxBaseRights entry whose type equals the new user's RoleNumber; with
			// several matches the last one wins, and with none the list stays empty.
			for(int i = 0; i <= WebweaverUserClass.MaxBaseRightsArrayList.Count-1; i++)
			{
				MaxBaseRightsEntryClass rMaxRightsEntryClass = (MaxBaseRightsEntryClass)WebweaverUserClass.MaxBaseRightsArrayList[i];
				if(rMaxRightsEntryClass.type.Equals(NewGroupOrClass.RoleNumber))
				{
					// Cloning means the shared MaxBaseRightsArrayList is never changed through
					// this local list.
					RoleBaseRightsList = (ArrayList)rMaxRightsEntryClass.MaxBaseRightsArrayList.Clone();
				}
			}

			string RightsString = "";

			// Joins the rights with commas, e.g. [3, 7, 12] becomes "3,7,12" once the trailing
			// comma is trimmed; an empty list gives an empty string.
			for(int i = 0; i <= RoleBaseRightsList.Count-1; i++)
			{
				RightsString += RoleBaseRightsList[i].ToString() + ",";
			}
			RightsString = RightsString.TrimEnd(new char[]{','});

			HandleWebWeaverWebServiceResponseClass RightsSetResultHandler = null;

			try
			{
				string [][][] args3 = null;
				args3 = new string[4][][];
				args3[0] = new string[2][];
				args3[1] = new string[2][];
				args3[2] = new string[3][];
				args3[3] = new string[3][];

				args3[0][0] = new String[2];
				args3[0][0][0] = "method";
				args3[0][0][1] = "set_session";
				args3[0][1] = new String[2];
				args3[0][1][0] = "session_id";
				args3[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

				args3[1][0] = new String[2];
				args3[1][0][0] = "method";
				args3[1][0][1] = "set_options";
				args3[1][1] = new String[2];
				args3[1][1][0] = "output";
				args3[1][1][1] = "serialized";

				args3[2][0] = new String[2];
				args3[2][0][0] = "method";
				args3[2][0][1] = "set_focus";
				args3[2][1] = new String[2];
				args3[2][1][0] = "login";
				args3[2][1][1] = NewGroupOrClass.Login;
				args3[2][2] = new String[2];
				args3[2][2][0] = "object";
				args3[2][2][1] = "administration";

				// set_user on the moderator login with member_rights, sent while focus is on the
				// new user's login.
				args3[3][0] = new String[2];
				args3[3][0][0] = "method";
				args3[3][0][1] = "set_user";
				args3[3][1] = new String[2];
				args3[3][1][0] = "login";
				args3[3][1][1] = ModeratorLogin;
				args3[3][2] = new String[2];
				args3[3][2][0] = "member_rights";
				args3[3][2][1] = RightsString;
				
				WebServiceCallerClass wscc = new WebServiceCallerClass();
				RightsSetResultHandler = new HandleWebWeaverWebServiceResponseClass(
					wscc.RequestFunctionFromWebServiceResultObject(args3));

				if(RightsSetResultHandler.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)RightsSetResultHandler.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;

					return true;
				}
			
				else
				{	
					if(RightsSetResultHandler.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						return SetRightsForModerator(NewGroupOrClass, ModeratorLogin);
					}

					if(RightsSetResultHandler.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						return SetRightsForModerator(NewGroupOrClass, ModeratorLogin);
					}

					if(RightsSetResultHandler.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						return false;
					}
				
					if(RightsSetResultHandler.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						return false;
					}
				}
			}

			catch(Exception exc)
			{
				string ErrorString = exc.Message;
				Cursor.Current = Cursors.Arrow;
				WebweaverResourcesClass rManager = new WebweaverResourcesClass(typeof(AddNewMemberForm));
				MessageBox.Show(rManager.GetString("Admin.ConnectionFailure.Text"),
					rManager.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);

				Plugin.PluginClass.AdminForm.MainStatusBar.Text = (rManager.GetString("Admin.Ready.Text"));
				Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
			
				DialogResult = DialogResult.None;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Standard designer disposal; components is only non-null if the designer created
		/// container-owned components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code

		/// <summary>
		/// Designer layout. The German placeholder captions are replaced by the constructor,
		/// AcceptButton sends Enter to OKButtonClick, and DismissButton also carries
		/// DialogResult.Cancel, so Escape or a click closes the dialog with Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.InstitutionGroupBox = new System.Windows.Forms.GroupBox();
			this.InstitutionLabel = new System.Windows.Forms.Label();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.LoginTextBox = new System.Windows.Forms.TextBox();
			this.RoleLabel = new System.Windows.Forms.Label();
			this.RoleComboBox = new System.Windows.Forms.ComboBox();
			this.FullNameLabel = new System.Windows.Forms.Label();
			this.FullNameTextBox = new System.Windows.Forms.TextBox();
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.PasswordTextBox = new System.Windows.Forms.TextBox();
			this.GeneratePasswordButton = new System.Windows.Forms.Button();
			this.MappingALabel = new System.Windows.Forms.Label();
			this.MappingAComboBox = new System.Windows.Forms.ComboBox();
			this.MappingBLabel = new System.Windows.Forms.Label();
			this.MappingBComboBox = new System.Windows.Forms.ComboBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.ModeratorLabel = new System.Windows.Forms.Label();
			this.ModeratorTextBox = new System.Windows.Forms.TextBox();
			this.InstitutionGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// InstitutionGroupBox
			// 
			this.InstitutionGroupBox.Controls.Add(this.InstitutionLabel);
			this.InstitutionGroupBox.Location = new System.Drawing.Point(12, 12);
			this.InstitutionGroupBox.Name = "InstitutionGroupBox";
			this.InstitutionGroupBox.Size = new System.Drawing.Size(361, 48);
			this.InstitutionGroupBox.TabIndex = 0;
			this.InstitutionGroupBox.TabStop = false;
			this.InstitutionGroupBox.Text = "Institution";
			// 
			// InstitutionLabel
			// 
			this.InstitutionLabel.Location = new System.Drawing.Point(6, 16);
			this.InstitutionLabel.Name = "InstitutionLabel";
			this.InstitutionLabel.Size = new System.Drawing.Size(313, 23);
			this.InstitutionLabel.TabIndex = 0;
			this.InstitutionLabel.Text = "label1";
			this.InstitutionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LoginLabel
			// 
			this.LoginLabel.Location = new System.Drawing.Point(18, 75);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(104, 23);
			this.LoginLabel.TabIndex = 1;
			this.LoginLabel.Text = "Login";
			this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LoginTextBox
			// 
			this.LoginTextBox.Location = new System.Drawing.Point(121, 78);
			this.LoginTextBox.Name = "LoginTextBox";
			this.LoginTextBox.Size = new System.Drawing.Size(252, 20);
			this.LoginTextBox.TabIndex = 2;
			// 
			// RoleLabel
			// 
			this.RoleLabel.Location = new System.Drawing.Point(18, 101);
			this.RoleLabel.Name = "RoleLabel";
			this.RoleLabel.Size = new System.Drawing.Size(104, 23);
			this.RoleLabel.TabIndex = 3;
			this.RoleLabel.Text = "Rolle";
			this.RoleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RoleComboBox
			// 
			this.RoleComboBox.FormattingEnabled = true;
			this.RoleComboBox.Location = new System.Drawing.Point(121, 101);
			this.RoleComboBox.Name = "RoleComboBox";
			this.RoleComboBox.Size = new System.Drawing.Size(252, 21);
			this.RoleComboBox.TabIndex = 4;
			this.RoleComboBox.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxSelectedIndexChanged);
			// 
			// FullNameLabel
			// 
			this.FullNameLabel.Location = new System.Drawing.Point(18, 125);
			this.FullNameLabel.Name = "FullNameLabel";
			this.FullNameLabel.Size = new System.Drawing.Size(104, 23);
			this.FullNameLabel.TabIndex = 5;
			this.FullNameLabel.Text = "Name";
			this.FullNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FullNameTextBox
			// 
			this.FullNameTextBox.Location = new System.Drawing.Point(121, 127);
			this.FullNameTextBox.Name = "FullNameTextBox";
			this.FullNameTextBox.Size = new System.Drawing.Size(252, 20);
			this.FullNameTextBox.TabIndex = 6;
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.Location = new System.Drawing.Point(18, 150);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(104, 23);
			this.PasswordLabel.TabIndex = 7;
			this.PasswordLabel.Text = "Passwort";
			this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PasswordTextBox
			// 
			this.PasswordTextBox.Location = new System.Drawing.Point(121, 152);
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.Size = new System.Drawing.Size(120, 20);
			this.PasswordTextBox.TabIndex = 8;
			this.PasswordTextBox.TextChanged += new System.EventHandler(this.PasswordTextBoxTextChanged);
			// 
			// GeneratePasswordButton
			// 
			this.GeneratePasswordButton.Location = new System.Drawing.Point(247, 150);
			this.GeneratePasswordButton.Name = "GeneratePasswordButton";
			this.GeneratePasswordButton.Size = new System.Drawing.Size(126, 23);
			this.GeneratePasswordButton.TabIndex = 9;
			this.GeneratePasswordButton.Text = "Passwort generieren";
			this.GeneratePasswordButton.UseVisualStyleBackColor = true;
			this.GeneratePasswordButton.Click += new System.EventHandler(this.GeneratePasswordButtonClick);
			// 
			// MappingALabel
			// 
			this.MappingALabel.Location = new System.Drawing.Point(18, 177);
			this.MappingALabel.Name = "MappingALabel";
			this.MappingALabel.Size = new System.Drawing.Size(104, 23);
			this.MappingALabel.TabIndex = 10;
			this.MappingALabel.Text = "Zuordnung A";
			this.MappingALabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MappingAComboBox
			// 
			this.MappingAComboBox.FormattingEnabled = true;
			this.MappingAComboBox.Location = new System.Drawing.Point(121, 179);
			this.MappingAComboBox.Name = "MappingAComboBox";
			this.MappingAComboBox.Size = new System.Drawing.Size(252, 21);
			this.MappingAComboBox.TabIndex = 11;
			// 
			// MappingBLabel
			// 
			this.MappingBLabel.Location = new System.Drawing.Point(18, 204);
			this.MappingBLabel.Name = "MappingBLabel";
			this.MappingBLabel.Size = new System.Drawing.Size(104, 23);
			this.MappingBLabel.TabIndex = 12;
			this.MappingBLabel.Text = "Zuordnung B";
			this.MappingBLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MappingBComboBox
			// 
			this.MappingBComboBox.FormattingEnabled = true;
			this.MappingBComboBox.Location = new System.Drawing.Point(121, 206);
			this.MappingBComboBox.Name = "MappingBComboBox";
			this.MappingBComboBox.Size = new System.Drawing.Size(252, 21);
			this.MappingBComboBox.TabIndex = 13;
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(46, 275);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(97, 23);
			this.OKButton.TabIndex = 16;
			this.OKButton.Text = "Speichern";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(234, 275);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(97, 23);
			this.DismissButton.TabIndex = 17;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// ModeratorLabel
			// 
			this.ModeratorLabel.Enabled = false;
			this.ModeratorLabel.Location = new System.Drawing.Point(18, 230);
			this.ModeratorLabel.Name = "ModeratorLabel";
			this.ModeratorLabel.Size = new System.Drawing.Size(104, 23);
			this.ModeratorLabel.TabIndex = 14;
			this.ModeratorLabel.Text = "Moderator";
			this.ModeratorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ModeratorTextBox
			// 
			this.ModeratorTextBox.Enabled = false;
			this.ModeratorTextBox.Location = new System.Drawing.Point(121, 233);
			this.ModeratorTextBox.Name = "ModeratorTextBox";
			this.ModeratorTextBox.Size = new System.Drawing.Size(252, 20);
			this.ModeratorTextBox.TabIndex = 15;
			// 
			// AddNewMemberForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(385, 320);
			this.Controls.Add(this.ModeratorTextBox);
			this.Controls.Add(this.ModeratorLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.MappingBComboBox);
			this.Controls.Add(this.MappingBLabel);
			this.Controls.Add(this.MappingAComboBox);
			this.Controls.Add(this.MappingALabel);
			this.Controls.Add(this.GeneratePasswordButton);
			this.Controls.Add(this.PasswordTextBox);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.FullNameTextBox);
			this.Controls.Add(this.FullNameLabel);
			this.Controls.Add(this.RoleComboBox);
			this.Controls.Add(this.RoleLabel);
			this.Controls.Add(this.LoginTextBox);
			this.Controls.Add(this.LoginLabel);
			this.Controls.Add(this.InstitutionGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddNewMemberForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AddNewMemberForm";
			this.InstitutionGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
