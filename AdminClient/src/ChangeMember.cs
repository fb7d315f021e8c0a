/*
 * Dialog that edits one or several members of one role and sends the changes to the server.
 * SetForm stores the members and fills the controls; the rights and quota buttons open sub-dialogs
 * and keep their results in newBaseRights and newQuotas until OK. OKButtonClick builds one request
 * of session, options and focus, plus one set_user block per member from BuildSetUser, which holds
 * only values that differ from that member. After a successful reply ApplyChanges copies the same
 * values into the member objects. It must run after BuildSetUser, because both compare the
 * controls with the member's current values through GetNewMappingNumber.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MideTec;
using PriveTix;
using static PriveTix.ConfigurationClass;
using Plugin;

namespace AdminClient
{
	/// <summary>
	/// Dialog that changes one member, or several members of the same role at once: full name and
	/// password (one member only), mappings, access, base rights and quotas. OK sends one set_user
	/// per member in one request and then updates the members in MainForm.WebweaverUserList, so the
	/// caller only has to redraw the list.
	/// </summary>
	public class ChangeMember : Form
	{
		/// <summary>
		/// Replaced by SetForm. Most methods read element 0, so SetForm must get a non-empty list
		/// before the dialog is shown.
		/// </summary>
		private List<WebweaverUser> changingUsers = new List<WebweaverUser>();
		// Stay null until the rights or the quota dialog was closed with OK; only then are base
		// rights or quotas sent.
		private List<string> newBaseRights;
		/// <summary>
		/// Keys are the set_user parameter names, values are bytes; only quotas whose text was
		/// changed are held.
		/// </summary>
		private Dictionary<string, long> newQuotas;

		private System.ComponentModel.IContainer components = null;
		private GroupBox MemberGroupBox;
		private Label MemberLabel;
		private Label RoleLabel;
		private Label FullNameLabel;
		private TextBox FullNameTextBox;
		private Label PasswordLabel;
		private TextBox PasswordTextBox;
		private Button GeneratePasswordButton;
		private Label MappingALabel;
		private ComboBox MappingAComboBox;
		private Label MappingBLabel;
		private ComboBox MappingBComboBox;
		private CheckBox EnabledCheckBox;
		private Button BaseRightsButton;
		private Button QuotasButton;
		private Button OKButton;
		private Button DismissButton;

		/// <summary>
		/// AutoScaleMode is set after InitializeComponent, so Dpi scaling replaces the Font mode
		/// set there. The resource texts then replace the designer captions.
		/// </summary>
		public ChangeMember()
		{
			InitializeComponent();
			this.AutoScaleMode = AutoScaleMode.Dpi;

			MemberGroupBox.Text = WebweaverResources.GetString("Admin.ChangeMemberForm.MemberGroupBox.Text");
			FullNameLabel.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.FullNameLabel.Text");
			PasswordLabel.Text = WebweaverResources.GetString("Admin.ChangeMemberForm.PasswordLabel.Text");
			GeneratePasswordButton.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.PasswordButton.Text");
			MappingALabel.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.MappingLabel.Text");
			MappingBLabel.Text = WebweaverResources.GetString("Admin.AddNewMemberForm.MappingBLabel.Text");
			EnabledCheckBox.Text = WebweaverResources.GetString("Admin.ChangeMemberForm.EnabledCheckBox.Text");
			BaseRightsButton.Text = WebweaverResources.GetString("Admin.ChangeMemberForm.BaseRightsButton.Text");
			QuotasButton.Text = WebweaverResources.GetString("Admin.ChangeMemberForm.QuotasButton.Text");
			OKButton.Text = WebweaverResources.GetString("OKButton.Text");
			DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
		}

		/// <summary>
		/// Fills the dialog for one member.
		/// </summary>
		public void SetForm(WebweaverUser webweaverUser)
		{
			SetForm(new List<WebweaverUser> { webweaverUser });
		}

		/// <summary>
		/// Fills the dialog for the given members, which the caller has checked to share one role.
		/// With several members the name and the password cannot be changed, and the mapping boxes
		/// and the access box start at "unchanged".
		/// </summary>
		public void SetForm(List<WebweaverUser> webweaverUsersList)
		{
			// The list is stored as given, so ApplyChanges changes the same member objects the
			// caller holds.
			changingUsers = webweaverUsersList;
			WebweaverUser firstUser = changingUsers[0];
			bool severalUsers = changingUsers.Count > 1;

			if (severalUsers) {
				// "%1" becomes the member count, e.g. three members give "3".
				Text = WebweaverResources.GetString("Admin.ChangeMemberFormTitleSeveralUsers.Text").Replace("%1", changingUsers.Count.ToString());
				List<string> logins = new List<string>();
				foreach (WebweaverUser user in changingUsers) {
					logins.Add(user.Login);
				}
				MemberLabel.Text = string.Join(", ", logins);
				// Indeterminate stands for "unchanged"; BuildSetUser and ApplyChanges skip the
				// access flag while the box stays in that state.
				EnabledCheckBox.ThreeState = true;
				EnabledCheckBox.CheckState = CheckState.Indeterminate;
			} else {
				Text = WebweaverResources.GetString("Admin.ChangeMemberFormTitle.Text").Replace("%1", firstUser.Login);
				MemberLabel.Text = firstUser.FullName + " (" + firstUser.Login + ")";
				FullNameTextBox.Text = firstUser.FullName;
				EnabledCheckBox.Checked = firstUser.IsEnabled;
			}
			RoleLabel.Text = firstUser.Role;

			// Only persons have a password; groups, classes and the institution itself have none.
			bool isPerson = firstUser.RoleNumber != 16 && firstUser.RoleNumber != 18 && firstUser.RoleNumber != 19;
			FullNameTextBox.Enabled = !severalUsers;
			PasswordTextBox.Enabled = !severalUsers && isPerson;
			GeneratePasswordButton.Enabled = PasswordTextBox.Enabled;

			FillMappingComboBox(MappingAComboBox, 1);
			FillMappingComboBox(MappingBComboBox, 2);
			// Box B is enabled only when it holds a real mapping beyond its fixed entries: two
			// fixed entries ("unchanged" and "no mapping") for several members, one for a single
			// member. For example, one member and no B mappings give a count of 1, so
			// GetNewMappingNumber returns -1 for B.
			MappingBComboBox.Enabled = MappingBComboBox.Items.Count > (severalUsers ? 2 : 1);
			MappingBLabel.Enabled = MappingBComboBox.Enabled;

			// Members of other institutions keep their own settings; only their list entry is shown.
			if (firstUser.IsExternalMember || firstUser.BaseRights == null) {
				// With every input and both buttons disabled, newBaseRights and newQuotas stay
				// null, so OK sends set_user blocks holding only method and login.
				FullNameTextBox.Enabled = false;
				PasswordTextBox.Enabled = false;
				GeneratePasswordButton.Enabled = false;
				MappingAComboBox.Enabled = false;
				MappingBComboBox.Enabled = false;
				EnabledCheckBox.Enabled = false;
				BaseRightsButton.Enabled = false;
				QuotasButton.Enabled = false;
			}
		}

		/// <summary>
		/// Offers "no mapping" and the mappings of the members' role with the given sub type (1 =
		/// mapping A, 2 = mapping B). With several members "unchanged" comes first and stays
		/// selected unless all members have the same mapping.
		/// </summary>
		private void FillMappingComboBox(ComboBox mappingComboBox, int subType)
		{
			WebweaverUser firstUser = changingUsers[0];
			mappingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			// Clearing first keeps a repeated SetForm from adding the entries twice.
			mappingComboBox.Items.Clear();
			if (changingUsers.Count > 1) {
				mappingComboBox.Items.Add(WebweaverResources.GetString("Admin.ChangeMemberForm.NoChange.Text"));
			}
			mappingComboBox.Items.Add(WebweaverResources.GetString("Admin.NoMapping.Text"));
			// Without a mapping list the box keeps only its fixed entries.
			if (WebweaverUser.MappingList != null) {
				foreach (MappingEntry mapping in WebweaverUser.MappingList.Values) {
					if (mapping.Type == firstUser.RoleNumber && mapping.SubType == subType) {
						// The box holds names, not numbers; GetNewMappingNumber turns the chosen
						// name back into a number for each member.
						mappingComboBox.Items.Add(mapping.Name);
					}
				}
			}

			int mappingNumber = subType == 1 ? firstUser.MappingANumber : firstUser.MappingBNumber;
			// Any member whose mapping differs from the first one selects index 0, "unchanged";
			// e.g. members with mapping A numbers 3, 3 and 5. With one member the loop only
			// compares the member with itself.
			foreach (WebweaverUser user in changingUsers) {
				if ((subType == 1 ? user.MappingANumber : user.MappingBNumber) != mappingNumber) {
					mappingComboBox.SelectedIndex = 0;
					return;
				}
			}
			// A name that is not in the box gives -1, which falls back to index 0: "unchanged" for
			// several members, "no mapping" for one.
			int index = mappingComboBox.Items.IndexOf(firstUser.GetMappingName(mappingNumber));
			mappingComboBox.SelectedIndex = index < 0 ? 0 : index;
		}

		/// <summary>
		/// The mapping number to send for this member, or -1 when the box says "unchanged" or
		/// holds the member's own mapping.
		/// </summary>
		private int GetNewMappingNumber(ComboBox mappingComboBox, WebweaverUser user, int subType)
		{
			// -1 means "send nothing" for this mapping, both when the box is disabled and when
			// "unchanged" is selected.
			if (!mappingComboBox.Enabled || (changingUsers.Count > 1 && mappingComboBox.SelectedIndex == 0)) {
				return -1;
			}
			// The lookup uses the selected name together with this member's role and the sub type.
			int newMappingNumber = user.GetMappingNumber(mappingComboBox.SelectedItem.ToString(), user.RoleNumber, subType);
			// A mapping equal to the member's current one is not sent; e.g. current mapping A 4
			// and the box showing mapping 4 give -1.
			return newMappingNumber == (subType == 1 ? user.MappingANumber : user.MappingBNumber) ? -1 : newMappingNumber;
		}

		/// <summary>
		/// Rights from the rights dialog for one member. An entry "function_nochange" (several members
		/// at once) keeps that member's own rights of the function, e.g. "files_nochange" keeps
		/// "files_write".
		/// </summary>
		public static List<string> MergeRights(List<string> newSetRights, List<string> existingRights)
		{
			// For example newSetRights ["mail", "forum_nochange"] and existingRights
			// ["forum_read", "files"] give ["mail", "forum_read"]. A null existingRights counts as
			// empty, so "_nochange" entries then add nothing.
			List<string> rights = new List<string>();
			foreach (string right in newSetRights) {
				if (right.EndsWith("_nochange")) {
					// Cutting at the last underscore keeps function names that contain underscores
					// whole, e.g. "learning_log_nochange" gives "learning_log".
					string functionName = right.Substring(0, right.LastIndexOf("_"));
					foreach (string existingRight in existingRights ?? new List<string>()) {
						if (existingRight == functionName || existingRight.StartsWith(functionName + "_")) {
							rights.Add(existingRight);
						}
					}
				} else {
					rights.Add(right);
				}
			}
			return rights;
		}

		private string[][] BuildSetUser(WebweaverUser user)
		{
			// Every block starts with the method and the login; each field below is added only
			// when it differs from this member, so unchanged values are not sent.
			List<string[]> call = new List<string[]> {
				new string[] { "method", "set_user" },
				new string[] { "login", user.Login }
			};
			if (FullNameTextBox.Enabled && FullNameTextBox.Text != user.FullName) {
				call.Add(new string[] { "fullname", FullNameTextBox.Text });
			}
			// An empty box means the password stays as it is.
			if (PasswordTextBox.Enabled && PasswordTextBox.Text != string.Empty) {
				call.Add(new string[] { "password", PasswordTextBox.Text });
			}
			int mappingA = GetNewMappingNumber(MappingAComboBox, user, 1);
			if (mappingA != -1) {
				call.Add(new string[] { "mapping1", mappingA.ToString() });
			}
			int mappingB = GetNewMappingNumber(MappingBComboBox, user, 2);
			if (mappingB != -1) {
				call.Add(new string[] { "mapping2", mappingB.ToString() });
			}
			if (EnabledCheckBox.Enabled && EnabledCheckBox.CheckState != CheckState.Indeterminate && EnabledCheckBox.Checked != user.IsEnabled) {
				call.Add(new string[] { "is_enabled", EnabledCheckBox.Checked ? "1" : "0" });
			}
			if (newBaseRights != null) {
				// Rights are merged per member, so with several members each one keeps its own
				// rights of the functions marked "_nochange".
				call.Add(new string[] { "base_rights", StringHandler.BuildRightString(MergeRights(newBaseRights, user.BaseRights)) });
			}
			if (newQuotas != null) {
				// Each key is sent as the parameter name and the byte count as its value.
				foreach (KeyValuePair<string, long> quota in newQuotas) {
					call.Add(new string[] { quota.Key, quota.Value.ToString() });
				}
			}
			return call.ToArray();
		}

		/// <summary>
		/// Takes what was sent over to the member object of the main list.
		/// </summary>
		private void ApplyChanges(WebweaverUser user)
		{
			// Mirrors BuildSetUser for the local member object; the password is not stored here.
			if (FullNameTextBox.Enabled && FullNameTextBox.Text != user.FullName) {
				user.FullName = FullNameTextBox.Text;
				user.Name = FullNameTextBox.Text;
			}
			int mappingA = GetNewMappingNumber(MappingAComboBox, user, 1);
			if (mappingA != -1) {
				user.MappingANumber = mappingA;
				user.MappingA = user.GetMappingName(mappingA);
			}
			int mappingB = GetNewMappingNumber(MappingBComboBox, user, 2);
			if (mappingB != -1) {
				user.MappingBNumber = mappingB;
				user.MappingB = user.GetMappingName(mappingB);
			}
			// Unlike BuildSetUser this sets the flag even when it already matches, which leaves
			// the value the same.
			if (EnabledCheckBox.Enabled && EnabledCheckBox.CheckState != CheckState.Indeterminate) {
				user.IsEnabled = EnabledCheckBox.Checked;
			}
			if (newBaseRights != null) {
				user.BaseRights = MergeRights(newBaseRights, user.BaseRights);
			}
			if (newQuotas != null) {
				// A quota missing from newQuotas keeps the member's old value.
				Func<string, long, long> quota = (name, old) => newQuotas.ContainsKey(name) ? newQuotas[name] : old;
				user.MailQuota = quota("mail_quota", user.MailQuota);
				user.WebQuota = quota("web_quota", user.WebQuota);
				user.FileQuota = quota("file_quota", user.FileQuota);
				user.WikiQuota = quota("wiki_quota", user.WikiQuota);
				user.ImageQuota = quota("image_quota", user.ImageQuota);
				user.ExternalQuota = quota("external_quota", user.ExternalQuota);
				user.CourseletsQuota = quota("courselets_quota", user.CourseletsQuota);
				user.LearningLogQuota = quota("learning_log_quota", user.LearningLogQuota);
				user.ForumQuota = quota("forum_quota", user.ForumQuota);
				user.BlogQuota = quota("blog_quota", user.BlogQuota);
			}
		}

		void OKButtonClick(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));
			try {
				// Three fixed blocks plus one per member; e.g. two members give five blocks, with
				// set_user blocks at 3 and 4.
				string[][][] parameters = new string[3 + changingUsers.Count][][];
				parameters[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				parameters[1] = DataTypes.SetOptions(string.Empty);
				parameters[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				for (int i = 0; i < changingUsers.Count; i++) {
					parameters[3 + i] = BuildSetUser(changingUsers[i]);
				}

				WebServiceCaller webserviceKernel = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse webServiceResponseObject = new HandleWebWeaverWebServiceResponse(webserviceKernel.RequestFunctionFromWebServiceResultObject(parameters));
				// Only a successful reply stores the new session id and updates the members; on
				// failure the members keep their old values.
				if (webServiceResponseObject.GetParameterBoolFromHashTable("result")) {
					WebweaverConfiguration.sessionId = (string)webServiceResponseObject.GetParameterValueFromHashTable("session_id");
					foreach (WebweaverUser user in changingUsers) {
						ApplyChanges(user);
					}
					DialogResult = DialogResult.OK;
				} else {
					Cursor.Current = Cursors.Default;
					MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)webServiceResponseObject.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ChangeMemberForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					// None keeps the dialog open, so the admin can correct the entries and press
					// OK again.
					DialogResult = DialogResult.None;
				}
			} catch (Exception) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
			}
			Cursor.Current = Cursors.Default;
			// The status bar returns to "ready" in every outcome.
			PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
		}

		void DismissButtonClick(object sender, EventArgs e)
		{
			// DismissButton also carries DialogResult Cancel, so ShowDialog returns Cancel.
			Close();
		}

		void GeneratePasswordButtonClick(object sender, EventArgs e)
		{
			// '\0' turns masking off so the generated password can be read and passed on.
			PasswordTextBox.PasswordChar = '\0';
			// Generates an 8-character password; it is sent by BuildSetUser like a typed one.
			PasswordTextBox.Text = MainForm.ownPasswordGenerator.GeneratePassword(8);
		}

		void BaseRightsButtonClick(object sender, EventArgs e)
		{
			MemberRights rightsDialog = new MemberRights(0);
			if (changingUsers.Count > 1) {
				// With several members the rights dialog gets the whole list.
				rightsDialog.SetBaseRights(changingUsers);
			} else {
				rightsDialog.SetBaseRights(changingUsers[0]);
			}
			if (rightsDialog.ShowDialog() == DialogResult.OK) {
				// The selected rights are copied into a new list; Cancel keeps any earlier
				// selection.
				newBaseRights = new List<string>(rightsDialog.NewSetRights);
			}
			rightsDialog.Dispose();
		}

		/// <summary>
		/// Shows the quotas of the (first) member in kilobytes with the role's maximum and keeps the
		/// changed values in bytes, cut to that maximum. The wiki quota belongs to the institution,
		/// groups and classes only.
		/// </summary>
		void QuotasButtonClick(object sender, EventArgs e)
		{
			// With several members the first member's quotas and role decide what is shown.
			WebweaverUser firstUser = changingUsers[0];
			MaxQuotasEntry maxQuotas = new MaxQuotasEntry();
			if (WebweaverUser.MaxQuotasList != null) {
				foreach (MaxQuotasEntry entry in WebweaverUser.MaxQuotasList) {
					// The last entry of the role wins; if none matches, a newly constructed
					// MaxQuotasEntry supplies the maximums.
					if (entry.Type == firstUser.RoleNumber) {
						maxQuotas = entry;
					}
				}
			}
			bool hasWiki = firstUser.RoleNumber == 16 || firstUser.RoleNumber == 18 || firstUser.RoleNumber == 19;

			ChangeQuotas quotaChanger = new ChangeQuotas();
			// The five arrays are parallel: index i refers to the same quota in each, so their
			// orders must stay matched.
			TextBox[] quotaTextBoxes = { quotaChanger.MailQuotaTextBox, quotaChanger.WebQuotaTextBox, quotaChanger.FileQuotaTextBox, quotaChanger.WikiQuotaTextBox, quotaChanger.ImageQuotaTextBox, quotaChanger.ExternalQuotaTextBox, quotaChanger.CourseletsQuotaTextBox, quotaChanger.LerntagebuchQuotaTextBox, quotaChanger.ForumQuotaTextBox, quotaChanger.BlogQuotaTextBox };
			Label[] kiloByteLabels = { quotaChanger.MailKiloBytesLabel, quotaChanger.WebKiloBytesLabel, quotaChanger.FileKiloBytesLabel, quotaChanger.WikiKiloByteLabel, quotaChanger.ImageKiloByteLabel, quotaChanger.ExternalKiloByteLabel, quotaChanger.CourseletsKiloByteLabel, quotaChanger.LerntagebuchKiloByteLabel, quotaChanger.ForumKiloByteLabel, quotaChanger.BlogKiloByteLabel };
			string[] quotaNames = { "mail_quota", "web_quota", "file_quota", "wiki_quota", "image_quota", "external_quota", "courselets_quota", "learning_log_quota", "forum_quota", "blog_quota" };
			long[] quotas = { firstUser.MailQuota, firstUser.WebQuota, firstUser.FileQuota, firstUser.WikiQuota, firstUser.ImageQuota, firstUser.ExternalQuota, firstUser.CourseletsQuota, firstUser.LearningLogQuota, firstUser.ForumQuota, firstUser.BlogQuota };
			long[] maximums = { maxQuotas.MaxMailQuota, maxQuotas.MaxWebQuota, maxQuotas.MaxFileQuota, maxQuotas.MaxWikiQuota, maxQuotas.MaxImageQuota, maxQuotas.MaxExternalQuota, maxQuotas.MaxCourseletsQuota, maxQuotas.MaxLerntagebuchQuota, maxQuotas.MaxForumQuota, maxQuotas.MaxBlogQuota };
			string kiloByteText = WebweaverResources.GetString("Admin.ChangeQuotasForm.MaxKiloBytesText");
			for (int i = 0; i < quotaNames.Length; i++) {
				// Bytes are shown as whole kilobytes by integer division, e.g. 1,572,864 bytes
				// show as 1536 and 1500 bytes as 1.
				quotaTextBoxes[i].Text = (quotas[i] / 1024).ToString();
				kiloByteLabels[i].Text = kiloByteText.Replace("%1", (maximums[i] / 1024).ToString());
			}
			quotaChanger.WikiQuotaLabel.Enabled = hasWiki;
			quotaChanger.WikiQuotaTextBox.Enabled = hasWiki;
			quotaChanger.WikiKiloByteLabel.Enabled = hasWiki;

			if (quotaChanger.ShowDialog() == DialogResult.OK) {
				try {
					Dictionary<string, long> enteredQuotas = new Dictionary<string, long>();
					for (int i = 0; i < quotaNames.Length; i++) {
						// Non-numeric text makes Convert.ToInt64 throw, which the catch below
						// reports.
						long quota = Convert.ToInt64(quotaTextBoxes[i].Text) * 1024;
						// only a changed quota is sent: every member keeps its other quotas
						if (quotaTextBoxes[i].Text != (quotas[i] / 1024).ToString()) {
							// A value above the maximum is cut to it; e.g. 20000 KB is 20,480,000
							// bytes, and with a maximum of 10,485,760 bytes the maximum is kept.
							enteredQuotas.Add(quotaNames[i], quota > maximums[i] ? maximums[i] : quota);
						}
					}
					// Assigned only after every box was parsed, so a bad entry leaves the earlier
					// newQuotas untouched.
					newQuotas = enteredQuotas;
				} catch (Exception) {
					MessageBox.Show(WebweaverResources.GetString("Admin.ChangeMemberForm.WrongQuota.Text"), WebweaverResources.GetString("Admin.ChangeMemberForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			quotaChanger.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls with German captions that the constructor replaces. OKButton has no
		/// DialogResult, so OKButtonClick alone decides whether the dialog closes.
		/// </summary>
		private void InitializeComponent()
		{
			this.MemberGroupBox = new GroupBox();
			this.MemberLabel = new Label();
			this.RoleLabel = new Label();
			this.FullNameLabel = new Label();
			this.FullNameTextBox = new TextBox();
			this.PasswordLabel = new Label();
			this.PasswordTextBox = new TextBox();
			this.GeneratePasswordButton = new Button();
			this.MappingALabel = new Label();
			this.MappingAComboBox = new ComboBox();
			this.MappingBLabel = new Label();
			this.MappingBComboBox = new ComboBox();
			this.EnabledCheckBox = new CheckBox();
			this.BaseRightsButton = new Button();
			this.QuotasButton = new Button();
			this.OKButton = new Button();
			this.DismissButton = new Button();
			this.MemberGroupBox.SuspendLayout();
			this.SuspendLayout();
			// MemberGroupBox
			this.MemberGroupBox.Controls.Add(this.MemberLabel);
			this.MemberGroupBox.Controls.Add(this.RoleLabel);
			this.MemberGroupBox.Location = new Point(12, 12);
			this.MemberGroupBox.Size = new Size(376, 64);
			this.MemberGroupBox.Text = "Mitglied";
			// MemberLabel
			this.MemberLabel.Location = new Point(6, 16);
			this.MemberLabel.Size = new Size(364, 20);
			this.MemberLabel.AutoEllipsis = true;
			// RoleLabel
			this.RoleLabel.Location = new Point(6, 38);
			this.RoleLabel.Size = new Size(364, 20);
			// FullNameLabel
			this.FullNameLabel.Location = new Point(18, 88);
			this.FullNameLabel.Size = new Size(104, 23);
			this.FullNameLabel.Text = "Name";
			// FullNameTextBox
			this.FullNameTextBox.Location = new Point(128, 88);
			this.FullNameTextBox.Size = new Size(260, 20);
			// PasswordLabel
			this.PasswordLabel.Location = new Point(18, 116);
			this.PasswordLabel.Size = new Size(104, 23);
			this.PasswordLabel.Text = "Neues Passwort";
			// PasswordTextBox
			this.PasswordTextBox.Location = new Point(128, 116);
			this.PasswordTextBox.Size = new Size(150, 20);
			this.PasswordTextBox.PasswordChar = '*';
			// GeneratePasswordButton
			this.GeneratePasswordButton.Location = new Point(284, 114);
			this.GeneratePasswordButton.Size = new Size(104, 23);
			this.GeneratePasswordButton.Text = "Erzeugen";
			this.GeneratePasswordButton.Click += new EventHandler(this.GeneratePasswordButtonClick);
			// MappingALabel
			this.MappingALabel.Location = new Point(18, 146);
			this.MappingALabel.Size = new Size(104, 23);
			this.MappingALabel.Text = "Zuordnung A";
			// MappingAComboBox
			this.MappingAComboBox.Location = new Point(128, 144);
			this.MappingAComboBox.Size = new Size(260, 21);
			// MappingBLabel
			this.MappingBLabel.Location = new Point(18, 174);
			this.MappingBLabel.Size = new Size(104, 23);
			this.MappingBLabel.Text = "Zuordnung B";
			// MappingBComboBox
			this.MappingBComboBox.Location = new Point(128, 172);
			this.MappingBComboBox.Size = new Size(260, 21);
			// EnabledCheckBox
			this.EnabledCheckBox.Location = new Point(128, 200);
			this.EnabledCheckBox.Size = new Size(260, 24);
			this.EnabledCheckBox.Text = "Zugang freigeschaltet";
			// BaseRightsButton
			this.BaseRightsButton.Location = new Point(128, 232);
			this.BaseRightsButton.Size = new Size(126, 23);
			this.BaseRightsButton.Text = "Basisrechte...";
			this.BaseRightsButton.Click += new EventHandler(this.BaseRightsButtonClick);
			// QuotasButton
			this.QuotasButton.Location = new Point(262, 232);
			this.QuotasButton.Size = new Size(126, 23);
			this.QuotasButton.Text = "Speicherplatz...";
			this.QuotasButton.Click += new EventHandler(this.QuotasButtonClick);
			// OKButton
			this.OKButton.Location = new Point(12, 276);
			this.OKButton.Size = new Size(110, 23);
			this.OKButton.Text = "OK";
			this.OKButton.Click += new EventHandler(this.OKButtonClick);
			// DismissButton
			this.DismissButton.DialogResult = DialogResult.Cancel;
			this.DismissButton.Location = new Point(278, 276);
			this.DismissButton.Size = new Size(110, 23);
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.Click += new EventHandler(this.DismissButtonClick);
			// ChangeMember
			this.AcceptButton = this.OKButton;
			this.CancelButton = this.DismissButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(400, 311);
			this.Controls.Add(this.MemberGroupBox);
			this.Controls.Add(this.FullNameLabel);
			this.Controls.Add(this.FullNameTextBox);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.PasswordTextBox);
			this.Controls.Add(this.GeneratePasswordButton);
			this.Controls.Add(this.MappingALabel);
			this.Controls.Add(this.MappingAComboBox);
			this.Controls.Add(this.MappingBLabel);
			this.Controls.Add(this.MappingBComboBox);
			this.Controls.Add(this.EnabledCheckBox);
			this.Controls.Add(this.BaseRightsButton);
			this.Controls.Add(this.QuotasButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.DismissButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Mitglied ändern";
			this.MemberGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
