/*
 * Shows a fixed-size dialog where the user assigns file columns to first name, last name, login,
 * password and an external mail entry, and sets two import options. InitializeComponent builds and
 * lays out the controls from embedded resources. The constructor then replaces their texts with
 * WebweaverResources strings, fills all five drop-down lists, sets default indexes and attaches
 * the handlers. The SelectedIndexChanged handlers cross-check the boxes: the name boxes by index,
 * the others by displayed text. On a clash they reset a box, mostly with a warning, and that reset
 * raises the box's own handler again. After the dialog returns OK or Cancel, callers read the
 * public boxes, ExternalMemberImportCheckBox and FirstRowAreDefintions.
 */
using System;
using System.Windows.Forms;
using MideTec;

namespace AdminClient {
	/// <summary>
	/// Settings for importing members from a file.
	/// </summary>
	public class ImportFileSettings : Form {
		/// <summary>
		/// Disposed by Dispose only when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Label ExternalMailAddressLabel;
		/// <summary>
		/// Public, so code outside the form can read the chosen entry.
		/// </summary>
		public ComboBox ExternalMailComboBox;
		/// <summary>
		/// Opens a ChangeExternalMailText dialog; it does not change any selection on this form.
		/// </summary>
		private Button EditExternalMailTextButton;
		private GroupBox RowGroupBox;
		private CheckBox FirstRowAreDefinitionsCheckBox;
		/// <summary>
		/// Public for callers. Ticking it disables the whole column-mapping group.
		/// </summary>
		public CheckBox ExternalMemberImportCheckBox;
		private GroupBox groupBox1;
		private Label WebWeaverPasswordLabel;
		/// <summary>
		/// Holds five entries: index 0, an extra entry at index 1, then three more. An index of 0
		/// is never treated as a clash with login or mail.
		/// </summary>
		public ComboBox PasswordComboBox;
		private Label WebWeaverLoginLabel;
		/// <summary>
		/// Holds four entries and starts at index 0, which the password and mail handlers treat as
		/// "not chosen".
		/// </summary>
		public ComboBox LoginComboBox;
		private Button DismissButton;
		private Button ImportButton;
		/// <summary>
		/// Public so callers can read the chosen index. The handlers keep it different from
		/// LastNameComboBox's index.
		/// </summary>
		public ComboBox FirstNameComboBox;
		private Label WebWeaverFirstNameLabel;
		private Label WebWeaverLastNameLabel;
		public ComboBox LastNameComboBox;
		/// <summary>
		/// Public group holding every mapping box and label, so enabling or disabling it switches
		/// all of them at once.
		/// </summary>
		public GroupBox ColumnsDefinitonGroupBox;
		private Label ImportHeadlineLabel;
		
		/// <summary>
		/// Runs the components cleanup only on an explicit dispose (disposing true), then lets Form
		/// dispose the child controls it owns.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Layout is suspended while the controls are created, nested into their group boxes and
		/// given position and text from resources, then resumed once at the end. ImportButton and
		/// DismissButton get OK and Cancel results and become the form's accept and cancel buttons,
		/// so Enter and Escape trigger them.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportFileSettings));
			this.ImportHeadlineLabel = new Label();
			this.ColumnsDefinitonGroupBox = new GroupBox();
			this.EditExternalMailTextButton = new Button();
			this.ExternalMailComboBox = new ComboBox();
			this.ExternalMailAddressLabel = new Label();
			this.LoginComboBox = new ComboBox();
			this.WebWeaverLoginLabel = new Label();
			this.PasswordComboBox = new ComboBox();
			this.WebWeaverPasswordLabel = new Label();
			this.LastNameComboBox = new ComboBox();
			this.WebWeaverLastNameLabel = new Label();
			this.WebWeaverFirstNameLabel = new Label();
			this.FirstNameComboBox = new ComboBox();
			this.ImportButton = new Button();
			this.DismissButton = new Button();
			this.groupBox1 = new GroupBox();
			this.ExternalMemberImportCheckBox = new CheckBox();
			this.FirstRowAreDefinitionsCheckBox = new CheckBox();
			this.RowGroupBox = new GroupBox();
			this.ColumnsDefinitonGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.RowGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ImportHeadlineLabel
			// 
			resources.ApplyResources(this.ImportHeadlineLabel, "ImportHeadlineLabel");
			this.ImportHeadlineLabel.Name = "ImportHeadlineLabel";
			// 
			// ColumnsDefinitonGroupBox
			// 
			this.ColumnsDefinitonGroupBox.Controls.Add(this.EditExternalMailTextButton);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.ExternalMailComboBox);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.ExternalMailAddressLabel);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.LoginComboBox);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.WebWeaverLoginLabel);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.PasswordComboBox);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.WebWeaverPasswordLabel);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.LastNameComboBox);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.WebWeaverLastNameLabel);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.WebWeaverFirstNameLabel);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.FirstNameComboBox);
			this.ColumnsDefinitonGroupBox.FlatStyle = FlatStyle.System;
			resources.ApplyResources(this.ColumnsDefinitonGroupBox, "ColumnsDefinitonGroupBox");
			this.ColumnsDefinitonGroupBox.Name = "ColumnsDefinitonGroupBox";
			this.ColumnsDefinitonGroupBox.TabStop = false;
			// 
			// EditExternalMailTextButton
			// 
			resources.ApplyResources(this.EditExternalMailTextButton, "EditExternalMailTextButton");
			this.EditExternalMailTextButton.Name = "EditExternalMailTextButton";
			this.EditExternalMailTextButton.UseVisualStyleBackColor = true;
			// 
			// ExternalMailComboBox
			// 
			resources.ApplyResources(this.ExternalMailComboBox, "ExternalMailComboBox");
			this.ExternalMailComboBox.FormattingEnabled = true;
			this.ExternalMailComboBox.Name = "ExternalMailComboBox";
			// 
			// ExternalMailAddressLabel
			// 
			this.ExternalMailAddressLabel.FlatStyle = FlatStyle.System;
			resources.ApplyResources(this.ExternalMailAddressLabel, "ExternalMailAddressLabel");
			this.ExternalMailAddressLabel.Name = "ExternalMailAddressLabel";
			// 
			// LoginComboBox
			// 
			resources.ApplyResources(this.LoginComboBox, "LoginComboBox");
			this.LoginComboBox.FormattingEnabled = true;
			this.LoginComboBox.Name = "LoginComboBox";
			// 
			// WebWeaverLoginLabel
			// 
			this.WebWeaverLoginLabel.FlatStyle = FlatStyle.System;
			resources.ApplyResources(this.WebWeaverLoginLabel, "WebWeaverLoginLabel");
			this.WebWeaverLoginLabel.Name = "WebWeaverLoginLabel";
			// 
			// PasswordComboBox
			// 
			this.PasswordComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.PasswordComboBox, "PasswordComboBox");
			this.PasswordComboBox.Name = "PasswordComboBox";
			// 
			// WebWeaverPasswordLabel
			// 
			this.WebWeaverPasswordLabel.FlatStyle = FlatStyle.System;
			resources.ApplyResources(this.WebWeaverPasswordLabel, "WebWeaverPasswordLabel");
			this.WebWeaverPasswordLabel.Name = "WebWeaverPasswordLabel";
			// 
			// LastNameComboBox
			// 
			resources.ApplyResources(this.LastNameComboBox, "LastNameComboBox");
			this.LastNameComboBox.FormattingEnabled = true;
			this.LastNameComboBox.Name = "LastNameComboBox";
			// 
			// WebWeaverLastNameLabel
			// 
			this.WebWeaverLastNameLabel.FlatStyle = FlatStyle.System;
			resources.ApplyResources(this.WebWeaverLastNameLabel, "WebWeaverLastNameLabel");
			this.WebWeaverLastNameLabel.Name = "WebWeaverLastNameLabel";
			// 
			// WebWeaverFirstNameLabel
			// 
			this.WebWeaverFirstNameLabel.FlatStyle = FlatStyle.System;
			resources.ApplyResources(this.WebWeaverFirstNameLabel, "WebWeaverFirstNameLabel");
			this.WebWeaverFirstNameLabel.Name = "WebWeaverFirstNameLabel";
			// 
			// FirstNameComboBox
			// 
			resources.ApplyResources(this.FirstNameComboBox, "FirstNameComboBox");
			this.FirstNameComboBox.FormattingEnabled = true;
			this.FirstNameComboBox.Name = "FirstNameComboBox";
			// 
			// ImportButton
			// 
			this.ImportButton.DialogResult = DialogResult.OK;
			resources.ApplyResources(this.ImportButton, "ImportButton");
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.UseVisualStyleBackColor = true;
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(this.DismissButton, "DismissButton");
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ExternalMemberImportCheckBox);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// ExternalMemberImportCheckBox
			// 
			resources.ApplyResources(this.ExternalMemberImportCheckBox, "ExternalMemberImportCheckBox");
			this.ExternalMemberImportCheckBox.Name = "ExternalMemberImportCheckBox";
			this.ExternalMemberImportCheckBox.UseVisualStyleBackColor = true;
			// 
			// FirstRowAreDefinitionsCheckBox
			// 
			resources.ApplyResources(this.FirstRowAreDefinitionsCheckBox, "FirstRowAreDefinitionsCheckBox");
			this.FirstRowAreDefinitionsCheckBox.Name = "FirstRowAreDefinitionsCheckBox";
			this.FirstRowAreDefinitionsCheckBox.UseVisualStyleBackColor = true;
			// 
			// RowGroupBox
			// 
			this.RowGroupBox.Controls.Add(this.FirstRowAreDefinitionsCheckBox);
			resources.ApplyResources(this.RowGroupBox, "RowGroupBox");
			this.RowGroupBox.Name = "RowGroupBox";
			this.RowGroupBox.TabStop = false;
			// 
			// ImportFileSettings
			// 
			this.AcceptButton = this.ImportButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.Controls.Add(this.RowGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.ImportButton);
			this.Controls.Add(this.ColumnsDefinitonGroupBox);
			this.Controls.Add(this.ImportHeadlineLabel);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportFileSettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ColumnsDefinitonGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.RowGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// This is only written when the checkbox changes, so setting it from outside does not tick
		/// the box. It starts false, matching the unchecked box.
		/// </summary>
		public bool FirstRowAreDefintions { get; set; }
		
		
		/// <summary>
		/// Order matters here: resources are applied first, texts are overwritten next, and each
		/// default index is set before its handler is attached.
		/// </summary>
		public ImportFileSettings() {
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// These texts overwrite those set by ApplyResources in InitializeComponent, so they
			// must come after that call.
			ColumnsDefinitonGroupBox.Text = WebweaverResources.GetString("ColumnsDefinitonGroupBox.Text");		
			// DismissButton is also the form's CancelButton, so pressing Escape runs this handler
			// too.
			DismissButton.Click += new EventHandler(DismissButtonClick);
			DismissButton.ImageKey = WebweaverResources.GetString("DismissButton.ImageKey");
			DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
			EditExternalMailTextButton.Click += new EventHandler(EditExternalMailTextButtonClick);
			EditExternalMailTextButton.ImageKey = WebweaverResources.GetString("EditExternalMailTextButton.ImageKey");
			EditExternalMailTextButton.Text = WebweaverResources.GetString("Admin.ImportFileSettingsForm.EditExternalMailButton.Text");
			ExternalMailAddressLabel.ImageKey = WebweaverResources.GetString("ExternalMailAddressLabel.ImageKey");
			ExternalMailAddressLabel.Text = WebweaverResources.GetString("Admin.ImportFileSettingsForm.ExternalMailAdressLabel.Text");
			// DropDownList limits the box to the listed items, so SelectedItem is always one of
			// them once an index is set.
			ExternalMailComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			// Five entries are added, and none is selected until the index is set near the end of
			// the constructor.
			ExternalMailComboBox.Items.Add(WebweaverResources.GetString("Admin.ImportFileSettingsForm.ExternalMailComboBoxItem0.Text"));
			ExternalMailComboBox.Items.Add(WebweaverResources.GetString("Admin.ImportFileSettingsForm.ExternalMailComboBoxItem1.Text"));
			ExternalMailComboBox.Items.Add(WebweaverResources.GetString("Admin.ImportFileSettingsForm.ExternalMailComboBoxItem2.Text"));
			ExternalMailComboBox.Items.Add(WebweaverResources.GetString("Admin.ImportFileSettingsForm.ExternalMailComboBoxItem3.Text"));
			ExternalMailComboBox.Items.Add(WebweaverResources.GetString("Admin.ImportFileSettingsForm.ExternalMailComboBoxItem4.Text"));
			ExternalMailComboBox.SelectedIndexChanged += new EventHandler(ExternalMailComboBoxSelectedIndexChanged);
			ExternalMemberImportCheckBox.CheckedChanged += new EventHandler(ExternalMemberImportCheckBoxCheckedChanged);
			ExternalMemberImportCheckBox.ImageKey = WebweaverResources.GetString("ExternalMemberImportCheckBox.ImageKey");
			ExternalMemberImportCheckBox.Text = WebweaverResources.GetString("ExternalMemberImportCheckBox.Text");
			FirstNameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			// Three entries whose resource keys follow the same pattern as LastNameComboBox's, so
			// the same index stands for the same position in both lists.
			FirstNameComboBox.Items.AddRange(new object[] {
									   WebweaverResources.GetString("FirstNameComboBox.Items"),
									   WebweaverResources.GetString("FirstNameComboBox.Items1"),
									   WebweaverResources.GetString("FirstNameComboBox.Items2")});
			// Defaults differ from LastNameComboBox (0 against 1), and both are set before their
			// handlers are attached, so no duplicate warning appears while the form is built.
			FirstNameComboBox.SelectedIndex = 0;
			// Attached after the default index, so building the form raises no clash check.
			FirstNameComboBox.SelectedIndexChanged += new EventHandler(FirstNameComboBoxSelectedIndexChanged);
			FirstRowAreDefinitionsCheckBox.CheckedChanged += new EventHandler(FirstRowAreDefinitionsCheckBoxCheckedChanged);
			FirstRowAreDefinitionsCheckBox.ImageKey = WebweaverResources.GetString("FirstRowAreDefinitionsCheckBox.ImageKey");
			FirstRowAreDefinitionsCheckBox.Text = WebweaverResources.GetString("FirstRowAreDefinitionsCheckBox.Text");
			ImportButton.Click += new EventHandler(ImportButtonClick);
			ImportButton.ImageKey = WebweaverResources.GetString("ImportButton.ImageKey");
			ImportButton.Text = WebweaverResources.GetString("ImportButton.Text");
			ImportHeadlineLabel.ImageKey = WebweaverResources.GetString("ImportHeadlineLabel.ImageKey");
			ImportHeadlineLabel.Text = WebweaverResources.GetString("ImportHeadlineLabel.Text");
			LastNameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			LastNameComboBox.Items.AddRange(new object[] {
									   WebweaverResources.GetString("LastNameComboBox.Items"),
									   WebweaverResources.GetString("LastNameComboBox.Items1"),
									   WebweaverResources.GetString("LastNameComboBox.Items2")});
			// Index 1 against the first name's 0 keeps the two name boxes apart from the start.
			LastNameComboBox.SelectedIndex = 1;
			LastNameComboBox.SelectedIndexChanged += new EventHandler(LastNameComboBoxSelectedIndexChanged);
			LoginComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			LoginComboBox.Items.AddRange(new object[] {
									   WebweaverResources.GetString("LoginComboBox.Items"),
									   WebweaverResources.GetString("LoginComboBox.Items1"),
									   WebweaverResources.GetString("LoginComboBox.Items2"),
									   WebweaverResources.GetString("LoginComboBox.Items3")});
			// Attaching the handler after the default keeps it from running now. At this point
			// ExternalMailComboBox has no selection, so the handler's call to its
			// SelectedItem.ToString() would fail.
			LoginComboBox.SelectedIndex = 0;
			LoginComboBox.SelectedIndexChanged += new EventHandler(LoginComboBoxSelectedIndexChanged);
			PasswordComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			PasswordComboBox.Items.AddRange(new object[] {
										WebweaverResources.GetString("PasswordComboBox.Items"),
										WebweaverResources.GetString("PasswordComboBox.NoPassword.Item"),
										WebweaverResources.GetString("PasswordComboBox.Items1"),
										WebweaverResources.GetString("PasswordComboBox.Items2"),
										WebweaverResources.GetString("PasswordComboBox.Items3")});
			// Same reasoning as the login box: the handler compares against ExternalMailComboBox,
			// which is not yet selected.
			PasswordComboBox.SelectedIndex = 0;
			PasswordComboBox.SelectedIndexChanged += new EventHandler(PasswordComboBoxSelectedIndexChanged);
			RowGroupBox.Text = WebweaverResources.GetString("RowGroupBox.Text");
			WebWeaverLoginLabel.ImageKey = WebweaverResources.GetString("WebWeaverLoginLabel.ImageKey");
			WebWeaverLoginLabel.Text = WebweaverResources.GetString("WebWeaverLoginLabel.Text");
			WebWeaverPasswordLabel.ImageKey = WebweaverResources.GetString("WebWeaverPasswordLabel.ImageKey");
			WebWeaverPasswordLabel.Text = WebweaverResources.GetString("WebWeaverPasswordLabel.Text");
			WebWeaverLastNameLabel.ImageKey = WebweaverResources.GetString("WebWeaverLastNameLabel.ImageKey");
			WebWeaverLastNameLabel.Text = WebweaverResources.GetString("WebWeaverLastNameLabel.Text");
			WebWeaverFirstNameLabel.ImageKey = WebweaverResources.GetString("WebWeaverFirstNameLabel.ImageKey");
			WebWeaverFirstNameLabel.Text = WebweaverResources.GetString("WebWeaverFirstNameLabel.Text");
			// This must run before the user can open any list: the login and password handlers
			// call ExternalMailComboBox.SelectedItem.ToString(), which throws while nothing is
			// selected. Its handler is already attached, but it does nothing for index 0.
			ExternalMailComboBox.SelectedIndex = 0;
			// The window title comes from WebweaverResources, like the control texts, and replaces
			// the resource title.
			Text = WebweaverResources.GetString("Admin.ImportFileSettingsFormTitle.Text");
 			// For any other value the form grows by 10 pixels in height and keeps its width.
 			if (WebweaverConfigurationClass.osVersion != "Windows") {
				Size = new System.Drawing.Size(Size.Width, Size.Height + 10);
			}
		}
		
		/// <summary>
		/// ImportButton already has DialogResult.OK, so a modal ShowDialog returns OK. DoEvents
		/// lets pending messages run so the window leaves the screen before the caller goes on.
		/// </summary>
		void ImportButtonClick(object sender, EventArgs e) {
			Hide();
			Application.DoEvents();	
		}
		
		/// <summary>
		/// Behaves the same as ImportButtonClick. The Cancel result comes from the button's
		/// DialogResult.
		/// </summary>
		void DismissButtonClick(object sender, EventArgs e) {
			Hide();
			Application.DoEvents();						
		}
		
		/// <summary>
		/// Runs on every tick and untick. Checking disables the mapping group; unchecking enables
		/// it again.
		/// </summary>
		void ExternalMemberImportCheckBoxCheckedChanged(object sender, EventArgs e) {
			// The mail list and its edit button sit inside this group, so they are disabled along
			// with the column choices.
			ColumnsDefinitonGroupBox.Enabled = !ExternalMemberImportCheckBox.Checked;
		}
		
		/// <summary>
		/// Copies the box state into FirstRowAreDefintions. This is the only place in this class
		/// that writes the property.
		/// </summary>
		void FirstRowAreDefinitionsCheckBoxCheckedChanged(object sender, EventArgs e) {
			FirstRowAreDefintions = FirstRowAreDefinitionsCheckBox.Checked;
		}
		
		/// <summary>
		/// Only the two name boxes are compared here. The rule linking a name at index 2 to login
		/// and password lives in those boxes' handlers and runs only when login or password
		/// changes.
		/// </summary>
		void FirstNameComboBoxSelectedIndexChanged(object sender, EventArgs e) {
			if (FirstNameComboBox.SelectedIndex == LastNameComboBox.SelectedIndex) 
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.SameColumnForNameAndFirstNameSelected.Text"),
								WebweaverResources.GetString("Admin.ImportSettingsForm.SameColumnForNameAndFirstNameSelected.Title"),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Asterisk);
				// Changing SelectedIndex raises this handler again. Each new value differs from
				// the last name's index, so the second pass finds no clash. For example, last 0
				// gives first 1, last 1 gives first 0, and last 2 gives first 1.
				if (LastNameComboBox.SelectedIndex == 0) FirstNameComboBox.SelectedIndex = 1;
				if (LastNameComboBox.SelectedIndex == 1) FirstNameComboBox.SelectedIndex = 0;
				if (LastNameComboBox.SelectedIndex == 2) FirstNameComboBox.SelectedIndex = 1;
			}
		}
		
		/// <summary>
		/// Mirrors FirstNameComboBoxSelectedIndexChanged, but moves the last name instead. The
		/// reset raises this handler again, and that pass finds no clash.
		/// </summary>
		void LastNameComboBoxSelectedIndexChanged(object sender, EventArgs e) {
			if (FirstNameComboBox.SelectedIndex == LastNameComboBox.SelectedIndex) 
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.SameColumnForNameAndFirstNameSelected.Text"),
								WebweaverResources.GetString("Admin.ImportSettingsForm.SameColumnForNameAndFirstNameSelected.Title"),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Asterisk);
				// The same mirror rule applies here, for example first 2 gives last 1. Exactly one
				// branch matches, because the value tested is the other box, which this code never
				// changes.
				if (FirstNameComboBox.SelectedIndex == 0) LastNameComboBox.SelectedIndex = 1;
				if (FirstNameComboBox.SelectedIndex == 1) LastNameComboBox.SelectedIndex = 0;
				if (FirstNameComboBox.SelectedIndex == 2) LastNameComboBox.SelectedIndex = 1;
			}
		}
		
		/// <summary>
		/// Three checks run in turn: a login/password text clash, the name-index-2 rule, and a
		/// silent mail clash. Each reset to 0 re-enters this handler before the outer call
		/// continues.
		/// </summary>
		void LoginComboBoxSelectedIndexChanged(object sender, EventArgs e) {
			// Items are compared by text, not by index, because the password list has an extra
			// entry at index 1 and its indexes do not line up with the login list. A password
			// index of 0 never counts as a clash.
			if (LoginComboBox.SelectedItem.ToString() == PasswordComboBox.SelectedItem.ToString() && PasswordComboBox.SelectedIndex != 0)
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.SameColumnForPasswordAndLoginSelected.Text"),
								WebweaverResources.GetString("Admin.ImportSettingsForm.SameColumnForPasswordAndLoginSelected.Title"),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Asterisk);	
				// The reset raises this handler again, so the checks below also run for index 0.
				LoginComboBox.SelectedIndex = 0;
			}
			// While either name uses index 2, login index 1 is refused; the password rule at 381
			// refuses its index 2.
			if (LastNameComboBox.SelectedIndex == 2 || FirstNameComboBox.SelectedIndex == 2) {
				// Login index 1 and password index 2 both come from resource keys ending in
				// Items1, because of the extra password entry. This rule refuses that position in
				// each list.
				if (LoginComboBox.SelectedIndex == 1 ) {
					MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Text"),
									WebweaverResources.GetString("Admin.ColumnThreeSelectedForNameOrFirstName.Title"),
									MessageBoxButtons.OK, 
									MessageBoxIcon.Asterisk);
					// After the nested call returns, the outer call reaches the mail test with
					// index 0, and that test needs an index above 1, so it is skipped.
					LoginComboBox.SelectedIndex = 0;						
				}
			}
			// Unlike the password case at 389, this reset shows no message.
			if (LoginComboBox.SelectedIndex > 1 && LoginComboBox.SelectedItem.ToString() == ExternalMailComboBox.SelectedItem.ToString()) {
				LoginComboBox.SelectedIndex = 0;
			}
		}
		
		/// <summary>
		/// Mirrors the login handler with three checks: a login/password text clash, the
		/// name-index-2 rule, and a mail clash. Unlike the login handler, the mail clash here shows
		/// a message. Every reset sets index 0, and the later checks skip index 0.
		/// </summary>
		void PasswordComboBoxSelectedIndexChanged(object sender, EventArgs e) {
			// A clash counts only when a real login is chosen. If the login index is 0, any
			// password is accepted here.
			if (LoginComboBox.SelectedItem.ToString() == PasswordComboBox.SelectedItem.ToString() && LoginComboBox.SelectedIndex != 0)
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.SameColumnForPasswordAndLoginSelected.Text"),
								WebweaverResources.GetString("Admin.ImportSettingsForm.SameColumnForPasswordAndLoginSelected.Title"),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Asterisk);	
				// Resetting raises this handler again. At index 0, the two later tests (index 2,
				// and index above 1) are false in both passes.
				PasswordComboBox.SelectedIndex = 0;
			}
			if (LastNameComboBox.SelectedIndex == 2 || FirstNameComboBox.SelectedIndex == 2) {
				// For example, with last name at 2 and the password set to 2, the user is warned
				// and the password returns to 0.
				if (PasswordComboBox.SelectedIndex == 2 ) {
					MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Text"),
									WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Title"),
									MessageBoxButtons.OK, 
									MessageBoxIcon.Asterisk);
					PasswordComboBox.SelectedIndex = 0;						
				}
			}
			// Index 0 and the entry at index 1 are skipped; only real columns are compared with
			// the mail column.
			if (PasswordComboBox.SelectedIndex > 1 && PasswordComboBox.SelectedItem.ToString() == ExternalMailComboBox.SelectedItem.ToString()) {
				// The message differs from the name rule, but the title reuses the name-rule title
				// key.
				MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnThreeSelectedForExternalMailAddress.Text"),
								WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Title"),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Asterisk);
				PasswordComboBox.SelectedIndex = 0;					
			}
		}
		
		/// <summary>
		/// Shows ChangeExternalMailText modally and disposes it when it closes. Its dialog result
		/// is not read.
		/// </summary>
		void EditExternalMailTextButtonClick(object sender, EventArgs e) {
			using (ChangeExternalMailText dialog = new ChangeExternalMailText()) {
				dialog.ShowDialog();
			}
		}
		
		/// <summary>
		/// Checks a newly chosen mail entry against the login and password by text. Which
		/// comparisons run depends on which of the two have index 0, and any clash puts the mail
		/// box back to 0.
		/// </summary>
		void ExternalMailComboBoxSelectedIndexChanged(object sender, EventArgs e) {
			// Resetting the mail box to 0 raises this handler again, and that second pass stops at
			// this test.
			if (ExternalMailComboBox.SelectedIndex != 0) {
				// With neither login nor password chosen, any mail column is accepted.
				if (LoginComboBox.SelectedIndex == 0 && PasswordComboBox.SelectedIndex == 0) {
					return;
				}
				// Reached only when the login is 0 and the password is not, so only the password
				// is compared. For example, with password "X" and mail "X", the user is warned and
				// the mail box is reset.
				if (LoginComboBox.SelectedIndex == 0 && PasswordComboBox.SelectedItem.ToString() == ExternalMailComboBox.SelectedItem.ToString()) {
					MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnSelectedForPassword.Text"),
									WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Title"),
									MessageBoxButtons.OK, 
									MessageBoxIcon.Asterisk);
					// After the reset, the outer call goes on, but the next two blocks require a
					// nonzero login and so are skipped.
					ExternalMailComboBox.SelectedIndex = 0;
				}
				// With a login set and the password at 0, both texts are still compared, including
				// the password's index-0 entry.
				if (LoginComboBox.SelectedIndex != 0 && PasswordComboBox.SelectedIndex == 0) {
					if (LoginComboBox.SelectedItem.ToString() == ExternalMailComboBox.SelectedItem.ToString()) {
						MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnSelectedForLogin.Text"),
										WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Title"),
										MessageBoxButtons.OK, 
										MessageBoxIcon.Asterisk);
						ExternalMailComboBox.SelectedIndex = 0;
					}
					if (PasswordComboBox.SelectedItem.ToString() == ExternalMailComboBox.SelectedItem.ToString()) {
						MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnSelectedForPassword.Text"),
										WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Title"),
										MessageBoxButtons.OK, 
										MessageBoxIcon.Asterisk);
						ExternalMailComboBox.SelectedIndex = 0;	
					}
				}
				// With both set, login and then password are compared. The password comparison
				// also runs after a login-clash reset, using the mail box's text at index 0.
				if (LoginComboBox.SelectedIndex != 0 && PasswordComboBox.SelectedIndex != 0) {
					if (LoginComboBox.SelectedItem.ToString() == ExternalMailComboBox.SelectedItem.ToString()) {
						MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnSelectedForLogin.Text"),
										WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Title"),
										MessageBoxButtons.OK, 
										MessageBoxIcon.Asterisk);
						ExternalMailComboBox.SelectedIndex = 0;
					}
					if (PasswordComboBox.SelectedItem.ToString() == ExternalMailComboBox.SelectedItem.ToString()) {
						MessageBox.Show(WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnSelectedForPassword.Text"),
										WebweaverResources.GetString("Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Title"),
										MessageBoxButtons.OK, 
										MessageBoxIcon.Asterisk);
						ExternalMailComboBox.SelectedIndex = 0;	
					}
				}
			}
		}
		
	}
}
