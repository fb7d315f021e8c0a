/*
 * Dialog that adds one member, typed as an e-mail login, to the class or group whose login is
 * passed to the constructor. Pressing OK checks the input and then sends one web service request
 * that joins that login to the class under the administration focus. On success it builds a
 * WebweaverUser and a three-column ListViewItem, which the caller reads through the public
 * properties once the dialog returns OK. The session id kept in ConfigurationClass is replaced by
 * the one the server sends back, so later requests use it. A refused join sets Abort and shows a
 * message, and a RETRY answer keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections;

using ImportExport;
using Webweaver;

using PriveTix;
using MideTec;

namespace AdminClient {
    public class AddMemberToClass : Form {
        private System.ComponentModel.IContainer components;
        private Button DismissButton;
        private Button OKButton;
        private TextBox NewMemberNameTextBox;
        private GroupBox AddMemberGroupBox;

        /// <summary>
        /// Set only on a successful join, with the columns full name, login and role in that order;
        /// webweaverUser is filled on the same path.
        /// </summary>
        public ListViewItem NewListViewItem { get; set; }
        public WebweaverUser webweaverUser { get; set; }

        /// <summary>
        /// Login of the target class, sent as the focus of the join request.
        /// </summary>
        private string classLogin = string.Empty;
        public AddMemberToClass(string login) {
            classLogin = string.Empty;
            InitializeComponent();
            // These resource texts replace the German designer defaults, so InitializeComponent
            // has to run before them.
            AddMemberGroupBox.Text = WebweaverResources.GetString("Admin.AddMemberToClassForm.AddMemberGroupBox.Text");
            OKButton.Text = WebweaverResources.GetString("Admin.AddMemberToClassForm.OkButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.Text = WebweaverResources.GetString("Admin.AddMemberToClassFormTitle.Text");
            classLogin = login;
        }

        private void OKButtonClick(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(NewMemberNameTextBox.Text)) {
                // OKButton carries no DialogResult (under Mono a button's result closes the dialog
                // before Click runs), so None keeps the dialog open.
                // Empty input is ignored without a message.
                DialogResult = DialogResult.None;
                return;
            }

            // Only input that StringHandler.IsEmail accepts reaches the server; anything else
            // shows a warning and leaves the text in the box to be corrected.
            if (!StringHandler.IsEmail(NewMemberNameTextBox.Text)) {
                MessageBox.Show(WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Text"),
                                WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                DialogResult = DialogResult.None;
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            try {
                // The request has four parts in this order: the current session, empty options,
                // the administration focus on this class, and the join of the typed login.
                string[][][] webWeaverFunction = new string[4][][] { DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId),
                                                                          DataTypes.SetOptions(string.Empty),
                                                                          DataTypes.SetFocus("administration", classLogin),
                                                                          DataTypes.JoinUser(NewMemberNameTextBox.Text) };

                WebServiceCaller webservice = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse handledResult = new HandleWebWeaverWebServiceResponse((Hashtable)webservice.RequestFunctionFromWebServiceResultObject(webWeaverFunction));

                // On success the server sends a new session id, which replaces the stored one so
                // that later requests use it.
                if (handledResult.GetParameterBoolFromHashTable("result")) {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)handledResult.GetParameterValueFromHashTable("session_id");

                    string userName = null;
                    // Scans the keys user_0 through user_20 (21 keys), and any lookup that throws
                    // is skipped by the empty catch. The last key whose value is a Hashtable wins:
                    // a response where only user_3 holds a table gives userName "user_3".
                    for (int i = 0; i <= 20; i++) {
                        try {
                            if (handledResult.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable)) {
                                userName = "user_" + i;
                            }
                        } catch (Exception) {
                        }
                    }

                    Hashtable newUserHashTable = (Hashtable)handledResult.GetParameterValueFromHashTable(userName);
                    webweaverUser = new WebweaverUser(newUserHashTable);
                    // member_rights arrives as an ArrayList and each element is cast to string, so
                    // a non-string element throws and ends in the outer catch.
                    if (newUserHashTable["member_rights"] != null) {
                        webweaverUser.MemberRights = ((ArrayList)newUserHashTable["member_rights"]).Cast<string>().ToList();
                    }
                    String[] userRecord = new[] { webweaverUser.FullName, webweaverUser.Login, webweaverUser.Role };
                    NewListViewItem = new ListViewItem(userRecord);
                    DialogResult = DialogResult.OK;
                } else if (handledResult.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
                    // A RETRY answer keeps the dialog open, so that pressing OK again sends the
                    // whole request again with the same input.
                    Cursor.Current = Cursors.Default;
                    DialogResult = DialogResult.None;
                    return;
                } else {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)handledResult.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Abort tells the caller that the server refused the join; the Close below
                    // then ends the dialog.
                    this.DialogResult = DialogResult.Abort;
                }
            } catch (Exception) {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Cursor.Current = Cursors.Default;
            // Reached on every path after the input checks, success or failure, but not after RETRY.
            Close();
        }

        /// <summary>
        /// DismissButton also carries DialogResult.Cancel and is the form's CancelButton, so both
        /// Escape and this click end the dialog with Cancel.
        /// </summary>
        private void DismissButtonClick(object sender, EventArgs e) {
            Close();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.AddMemberGroupBox = new System.Windows.Forms.GroupBox();
            this.NewMemberNameTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.AddMemberGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // AddMemberGroupBox
            // 
            this.AddMemberGroupBox.Controls.Add(this.NewMemberNameTextBox);
            this.AddMemberGroupBox.Location = new System.Drawing.Point(12, 12);
            this.AddMemberGroupBox.Name = "AddMemberGroupBox";
            this.AddMemberGroupBox.Size = new System.Drawing.Size(355, 52);
            this.AddMemberGroupBox.TabIndex = 0;
            this.AddMemberGroupBox.TabStop = false;
            this.AddMemberGroupBox.Text = "Login zur Gruppe hinzufügen";
            // 
            // NewMemberNameTextBox
            // 
            this.NewMemberNameTextBox.Location = new System.Drawing.Point(6, 19);
            this.NewMemberNameTextBox.Name = "NewMemberNameTextBox";
            this.NewMemberNameTextBox.Size = new System.Drawing.Size(343, 20);
            this.NewMemberNameTextBox.TabIndex = 0;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(53, 77);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(94, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(236, 77);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(94, 23);
            this.DismissButton.TabIndex = 2;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // AddMemberToGroupForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(379, 112);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.AddMemberGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddMemberToGroupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AddMemberToGroupForm";
            this.AddMemberGroupBox.ResumeLayout(false);
            this.AddMemberGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
