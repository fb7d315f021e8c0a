/*
 * Modal dialog that asks how to handle a person who already exists, with the person named in the
 * label through the %1 placeholder. The chosen handling is stored as a number in the static
 * CheckedFunction. Whether that choice should also apply to later duplicates is stored in the
 * static UseSettingForAll, so both values outlive the dialog and are read through the class. The
 * four top-level radio buttons sit directly on the form and exclude each other. The two
 * login-source buttons and the login box sit in panel1, a separate group that is enabled only
 * together with AddNewMemberRadioButton. A typed login is checked against
 * MainForm.WebweaverUserList before the dialog may close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ImportExport;
using MideTec;
using PriveTix;

namespace AdminClient {
    public class DoubleMember : Form {
        private Button OKButton;
        private CheckBox UseSettingsForAllCheckBox;
        private Label DuplicateLabel;
        private Panel panel1;
        private RadioButton NoChangeRadioButton;
        private RadioButton MemberAddToRadioButton;
        private RadioButton CreateSystemLoginRadioButton;
        private RadioButton AddNewMemberRadioButton;
        private RadioButton OwnLoginNameRadioButton;
        private RadioButton UpdateRadioButton;
        private TextBox LoginTextBox;

        /// <summary>
        /// Static, so it keeps its value from one dialog to the next until OKButtonClick sets it
        /// again.
        /// </summary>
        public static bool UseSettingForAll { get; set; }

        /// <summary>
        /// Returns the double handling operation now only throught import to determine whether 
        /// the login, if a login is defined by import operation, is created new or not
        /// 
        /// 1 - No change when already there
        /// 2 - Update already there (Administrators)
        /// 3 - add member to institution (Administrators)
        /// 4 - create new institution when even now available (Administrators)
        /// 5 - new login created by system, leave it to self
        /// 6 - new login created by own data
        /// </summary>
        public static int CheckedFunction { get; set; }
        /// <summary>
        /// Lower-cased login typed by the user. It is set only for value 6 with non-empty text,
        /// even when the duplicate check then keeps the dialog open.
        /// </summary>
        public string CreatedLogin { get; set; }

        public DoubleMember(string name) {
            InitializeComponent();

            AddNewMemberRadioButton.CheckedChanged += new EventHandler(AddNewMemberRadioButtonCheckedChanged);
            AddNewMemberRadioButton.ImageKey = WebweaverResources.GetString("AddNewMemberRadioButton.ImageKey");
            AddNewMemberRadioButton.Text = WebweaverResources.GetString("AddNewMemberRadioButton.Text");
            CreateSystemLoginRadioButton.ImageKey = WebweaverResources.GetString("CreateSystemLoginRadioButton.ImageKey");
            CreateSystemLoginRadioButton.Text = WebweaverResources.GetString("CreateSystemLoginRadioButton.Text");
            DuplicateLabel.ImageKey = WebweaverResources.GetString("DuplicateLabel.ImageKey");
            OKButton.Click += new EventHandler(OKButtonClick);
            OKButton.ImageKey = WebweaverResources.GetString("OKButton.ImageKey");
            OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            OwnLoginNameRadioButton.CheckedChanged += new EventHandler(OwnLoginNameRadioButtonCheckedChanged);
            OwnLoginNameRadioButton.ImageKey = WebweaverResources.GetString("OwnLoginNameRadioButton.ImageKey");
            OwnLoginNameRadioButton.Text = WebweaverResources.GetString("OwnLoginNameRadioButton.Text");
            UpdateRadioButton.ImageKey = WebweaverResources.GetString("UpdateRadioButton.ImageKey");
            UpdateRadioButton.Text = WebweaverResources.GetString("UpdateRadioButton.Text");
            MemberAddToRadioButton.ImageKey = WebweaverResources.GetString("MemberAddToRadioButton.ImageKey");
            MemberAddToRadioButton.Text = WebweaverResources.GetString("MemberAddToRadioButton.Text");
            UseSettingsForAllCheckBox.ImageKey = WebweaverResources.GetString("UseSettingsForAllCheckBox.ImageKey");
            UseSettingsForAllCheckBox.Text = WebweaverResources.GetString("UseSettingsForAllCheckBox.Text");
            NoChangeRadioButton.ImageKey = WebweaverResources.GetString("NoChangeRadioButton.ImageKey");
            NoChangeRadioButton.Text = WebweaverResources.GetString("NoChangeRadioButton.Text");

            this.Text = WebweaverResources.GetString("Admin.DoubleMemberFormClassTitle.Text");
            string formattedMessage = WebweaverResources.GetString("Admin.DuplicateLabel.Text1");
            // Every %1 in the resource text is replaced by the name, e.g. a text "%1 exists" with
            // name "Doe" becomes "Doe exists".
            formattedMessage = formattedMessage.Replace("%1", name);
            DuplicateLabel.Text = formattedMessage;
            // Starts disabled; the CheckedChanged handlers below turn it on and off.
            LoginTextBox.Enabled = false;

            // Without the admin_admin right, values 2 and 3 cannot be chosen because their buttons
            // are disabled.
            if (MainForm.AdminRightInActualInstitution != "admin_admin") {
                UpdateRadioButton.Enabled = false;
                MemberAddToRadioButton.Enabled = false;
            }

            // Platforms other than Windows get 20 extra pixels of form height.
            if (WebweaverConfigurationClass.osVersion != "Windows") {
                this.Size = new Size(this.Size.Width, this.Size.Height + 20);
            }
        }

        /// <summary>
        /// Enables both login-source choices and the text box together with
        /// AddNewMemberRadioButton. The box follows this button even while
        /// CreateSystemLoginRadioButton is the chosen source.
        /// </summary>
        private void AddNewMemberRadioButtonCheckedChanged(object sender, EventArgs e) {
            CreateSystemLoginRadioButton.Enabled = AddNewMemberRadioButton.Checked;
            OwnLoginNameRadioButton.Enabled = AddNewMemberRadioButton.Checked;
            LoginTextBox.Enabled = AddNewMemberRadioButton.Checked;
        }

        /// <summary>
        /// OKButton carries no DialogResult (under Mono a button's result closes the dialog before
        /// Click runs): a branch that sets OK closes the dialog, one that sets None keeps it open.
        /// Values 1, 2, 3, 5 and 6 are set here; 4 never is.
        /// </summary>
        private void OKButtonClick(object sender, EventArgs e) {
            // Only one of the four top-level buttons can be checked, so at most one branch below
            // runs. Close does not return from the method, so the checkbox step at the end always
            // runs.
            if (NoChangeRadioButton.Checked) {
                CheckedFunction = 1;
                DialogResult = DialogResult.OK;
                Close();
            }

            if (UpdateRadioButton.Checked) {
                CheckedFunction = 2;
                DialogResult = DialogResult.OK;
                Close();
            }

            if (MemberAddToRadioButton.Checked) {
                CheckedFunction = 3;
                DialogResult = DialogResult.OK;
                Close();
            }

            if (AddNewMemberRadioButton.Checked) {
                if (CreateSystemLoginRadioButton.Checked) {
                    CheckedFunction = 5;
                    DialogResult = DialogResult.OK;
                    Close();
                } else {
                    CheckedFunction = 6;
                    // Value 6 is stored before the text is checked, so an empty box leaves
                    // CheckedFunction at 6 while the dialog stays open.
                    if (string.IsNullOrEmpty(LoginTextBox.Text)) {
                        DialogResult = DialogResult.None;
                    } else {
                        // check whether your own login is already there
                        CreatedLogin = LoginTextBox.Text.ToLower();

                        bool loginAlreadyThere = false;


                        // search for logins 
                        foreach (WebweaverUser user in MainForm.WebweaverUserList) {
                            // Compares the part before the @ of each known login, ignoring case: a
                            // login whose part before the @ is "doe" matches a typed "Doe".
                            if (user.Login.Substring(0, user.Login.IndexOf("@")).ToLower() == CreatedLogin.ToLower()) {
                                MessageBox.Show(WebweaverResources.GetString("Admin.NewLoginAlreadyThere.Text"),
                                WebweaverResources.GetString("Admin.NewLoginAlreadyThere.Title"), 
                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                                loginAlreadyThere = true;
                                // The first match ends the search, so the message appears at most
                                // once.
                                break;
                            }
                        }

                        if (!loginAlreadyThere) {
                            DialogResult = DialogResult.OK;
                            Close();
                        } else {
                            DialogResult = DialogResult.None;
                        }
                    }
                }
            }

            // Also runs when the dialog stays open. With the box checked, value 5 gives true and
            // value 6 gives false; with the box unchecked it is always false.
            if (UseSettingsForAllCheckBox.Checked) {
                UseSettingForAll = CheckedFunction == 6 ? false : true;
            }  else  {
                UseSettingForAll = false;
            }
        }

        /// <summary>
        /// Only toggles the text box. Choosing CreateSystemLoginRadioButton fires this handler with
        /// Checked false, which disables the box.
        /// </summary>
        private void OwnLoginNameRadioButtonCheckedChanged(object sender, EventArgs e) {
            LoginTextBox.Enabled = OwnLoginNameRadioButton.Checked;
        }

        /// <summary>
        /// Texts and layout come from the form's resources, and NoChangeRadioButton and
        /// CreateSystemLoginRadioButton start checked. The form has no close box and no
        /// CancelButton, so OK is the only button that ends the dialog.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoubleMember));
            this.UpdateRadioButton = new System.Windows.Forms.RadioButton();
            this.OwnLoginNameRadioButton = new System.Windows.Forms.RadioButton();
            this.DuplicateLabel = new System.Windows.Forms.Label();
            this.LoginTextBox = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CreateSystemLoginRadioButton = new System.Windows.Forms.RadioButton();
            this.AddNewMemberRadioButton = new System.Windows.Forms.RadioButton();
            this.OKButton = new System.Windows.Forms.Button();
            this.MemberAddToRadioButton = new System.Windows.Forms.RadioButton();
            this.UseSettingsForAllCheckBox = new System.Windows.Forms.CheckBox();
            this.NoChangeRadioButton = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // UpdateRadioButton
            // 
            resources.ApplyResources(this.UpdateRadioButton, "UpdateRadioButton");
            this.UpdateRadioButton.Name = "UpdateRadioButton";
            // 
            // OwnLoginNameRadioButton
            // 
            resources.ApplyResources(this.OwnLoginNameRadioButton, "OwnLoginNameRadioButton");
            this.OwnLoginNameRadioButton.Name = "OwnLoginNameRadioButton";
            // 
            // DuplicateLabel
            // 
            resources.ApplyResources(this.DuplicateLabel, "DuplicateLabel");
            this.DuplicateLabel.Name = "DuplicateLabel";
            // 
            // LoginTextBox
            // 
            resources.ApplyResources(this.LoginTextBox, "LoginTextBox");
            this.LoginTextBox.Name = "LoginTextBox";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CreateSystemLoginRadioButton);
            this.panel1.Controls.Add(this.OwnLoginNameRadioButton);
            this.panel1.Controls.Add(this.LoginTextBox);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // CreateSystemLoginRadioButton
            // 
            this.CreateSystemLoginRadioButton.Checked = true;
            resources.ApplyResources(this.CreateSystemLoginRadioButton, "CreateSystemLoginRadioButton");
            this.CreateSystemLoginRadioButton.Name = "CreateSystemLoginRadioButton";
            this.CreateSystemLoginRadioButton.TabStop = true;
            // 
            // AddNewMemberRadioButton
            // 
            resources.ApplyResources(this.AddNewMemberRadioButton, "AddNewMemberRadioButton");
            this.AddNewMemberRadioButton.Name = "AddNewMemberRadioButton";
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            // 
            // MemberAddToRadioButton
            // 
            resources.ApplyResources(this.MemberAddToRadioButton, "MemberAddToRadioButton");
            this.MemberAddToRadioButton.Name = "MemberAddToRadioButton";
            // 
            // UseSettingsForAllCheckBox
            // 
            resources.ApplyResources(this.UseSettingsForAllCheckBox, "UseSettingsForAllCheckBox");
            this.UseSettingsForAllCheckBox.Name = "UseSettingsForAllCheckBox";
            // 
            // NoChangeRadioButton
            // 
            this.NoChangeRadioButton.Checked = true;
            resources.ApplyResources(this.NoChangeRadioButton, "NoChangeRadioButton");
            this.NoChangeRadioButton.Name = "NoChangeRadioButton";
            this.NoChangeRadioButton.TabStop = true;
            // 
            // DoubleMemberFormClass
            // 
            this.AcceptButton = this.OKButton;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.UseSettingsForAllCheckBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.MemberAddToRadioButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.AddNewMemberRadioButton);
            this.Controls.Add(this.UpdateRadioButton);
            this.Controls.Add(this.NoChangeRadioButton);
            this.Controls.Add(this.DuplicateLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DoubleMemberFormClass";
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
