/*
 * A dialog that adds a messenger member by login. OKButtonClick checks that the text is non-empty,
 * looks like an e-mail address and is not already in
 * Plugin.PluginClass.SessionInformation.MessengerUserList. It then sends one web service request
 * of four chained calls ending in join_user. When the reply's result is true, it builds NewUser
 * from the returned user table. Any other outcome leaves NewUser unset, and the user sees a
 * message unless the reply asks for a retry. The caller reads NewUser after the form closes.
 */
namespace Quickmessenger
{
    public class AddNewMemberForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.GroupBox MemberGroupBox;
        private System.Windows.Forms.TextBox MemberNameTextBox;

        /// <summary>
        /// Assigned only in the success branch of OKButtonClick, so it stays null after a rejected
        /// entry, an error reply, an exception or Dismiss.
        /// </summary>
        public QuickMessengerUserClass NewUser = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Limits a RETRY reply to one rerun per click. It is raised before the recursive call and
        /// lowered in a finally block, even if that call throws.
        /// </summary>
        private bool IsRetrying = false;

        public AddNewMemberForm()
        {
            // Must run first: the lines below replace the designer's default captions with
            // localized strings, and the controls must already exist.
            this.InitializeComponent();

            Webweaver.WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(AddNewMemberForm));
            this.MemberGroupBox.Text = WebweaverResources.GetString("Quickmessenger.AddNewMemberForm.MemberGroupBox.Text");
            this.OKButton.Text = WebweaverResources.GetString("Quickmessenger.AddNewMemberForm.AddButton.Text");
            this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.Text = WebweaverResources.GetString("Quickmessenger.AddNewMemberFormTitle.Text");
        }

        private void OKButtonClick(object sender, System.EventArgs e)
        {
            Webweaver.WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(AddNewMemberForm));
            // Empty input is rejected before the e-mail check, so the user gets the more specific
            // message.
            if (this.MemberNameTextBox.Text.Equals(""))
            {
                System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Messenger.EmptyLogin.Text"), WebweaverResources.GetString("Messenger.EmtpyLogin.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                // The OK button's own DialogResult has already been copied to the form by the time
                // Click runs. Resetting it to None cancels that, and the dialog stays open for
                // correction.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
            else
                if (IsEmail(this.MemberNameTextBox.Text).Equals(false))
                {
                    System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Text"), WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    return;
                }

            for (int i=0; i<=(Plugin.PluginClass.SessionInformation.MessengerUserList.Length-1);i++)
            {
                if (Plugin.PluginClass.SessionInformation.MessengerUserList[i].Login.Equals(this.MemberNameTextBox.Text))
                {
                    string MessageText = WebweaverResources.GetString("Messenger.NewLoginAlreadyThere.Text");
                    // The resource text carries a %1 placeholder, which is filled with the
                    // matching login.
                    MessageText = MessageText.Replace("%1", Plugin.PluginClass.SessionInformation.MessengerUserList[i].Login);
                    System.Windows.Forms.MessageBox.Show(MessageText, WebweaverResources.GetString("Messenger.NewLoginAlreadyThere.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    return;
                }
            }

            try
            {
                // Four calls, each a pair of [name, value] pairs. The first pair names the method,
                // and the second gives its single parameter. They are sent in this order:
                // set_session, set_options, set_focus, join_user.
                string[][][] WebServiceCallStrings = new string[4][][];

                WebServiceCallStrings[0] = new string[2][];
                WebServiceCallStrings[1] = new string[2][];
                WebServiceCallStrings[2] = new string[2][];
                WebServiceCallStrings[3] = new string[2][];


                WebServiceCallStrings[0][0] = new string[2];
                WebServiceCallStrings[0][0][0] = "method";
                WebServiceCallStrings[0][0][1] = "set_session";
                WebServiceCallStrings[0][1] = new string[2];
                WebServiceCallStrings[0][1][0] = "session_id";
                WebServiceCallStrings[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;

                WebServiceCallStrings[1][0] = new string[2];
                WebServiceCallStrings[1][0][0] = "method";
                WebServiceCallStrings[1][0][1] = "set_options";
                WebServiceCallStrings[1][1] = new string[2];
                WebServiceCallStrings[1][1][0] = "output";
                WebServiceCallStrings[1][1][1] = "serialized";

                WebServiceCallStrings[2][0] = new string[2];
                WebServiceCallStrings[2][0][0] = "method";
                WebServiceCallStrings[2][0][1] = "set_focus";
                WebServiceCallStrings[2][1] = new string[2];
                WebServiceCallStrings[2][1][0] = "object";
                WebServiceCallStrings[2][1][1] = "messenger";

                WebServiceCallStrings[3][0] = new string[2];
                WebServiceCallStrings[3][0][0] = "method";
                WebServiceCallStrings[3][0][1] = "join_user";
                WebServiceCallStrings[3][1] = new string[2];
                WebServiceCallStrings[3][1][0] = "login";
                WebServiceCallStrings[3][1][1] = this.MemberNameTextBox.Text;

                Webweaver.WebServiceCallerClass WebServiceCall = new Webweaver.WebServiceCallerClass();
                // The raw response is cast to Hashtable. If it is not one, the
                // InvalidCastException is caught by the outer handler and shown as a connection
                // failure.
                Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResult = new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WebServiceCall.RequestFunctionFromWebServiceResultObject(WebServiceCallStrings));


                // result is compared with a boxed true. The string outcomes RETRY, RESUME, ERROR
                // and FATAL are tested in the branches below.
                if (HandleWebWeaverWebServiceResult.GetParameterValueFromHashTable("result").Equals(true))
                {
                    string UserValue = null;
                    // Probes the keys user_0 through user_15 and keeps the last one whose value is
                    // a Hashtable. An exception while probing a key is ignored, and the scan moves
                    // on.
                    for (int i = 0; i <= 15; i++)
                    {
                        try
                        {
                            if (HandleWebWeaverWebServiceResult.GetParameterValueFromHashTable("user_" + i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                UserValue = "user_" + i.ToString();
                            }
                        }
                        catch (System.Exception ex)
                        {
                        }
                    }
                    // UserValue is still null here if none of the sixteen keys held a Hashtable.
                    System.Collections.Hashtable MessengerParameters = (System.Collections.Hashtable)HandleWebWeaverWebServiceResult.GetParameterValueFromHashTable(UserValue);

                    this.NewUser = new Quickmessenger.QuickMessengerUserClass();
                    this.NewUser.Login = MessengerParameters["login"].ToString();
                    // Only the string "1" counts as online. Any other value, such as "0", gives
                    // false.
                    if (MessengerParameters["is_online"].ToString().Equals("1"))
                    {
                        this.NewUser.IsOnline = true;
                    }
                    else
                    {
                        this.NewUser.IsOnline = false;
                    }
                    this.NewUser.RealUserName = MessengerParameters["name_hr"].ToString();
                    // Returning skips this.Close() and leaves the OK DialogResult set by the
                    // button in place.
                    return;
                }
                else
                    if (HandleWebWeaverWebServiceResult.GetParameterValueFromHashTable("result").Equals("RETRY"))
                    {
                        // Reruns the whole handler once, including validation, the duplicate check
                        // and a fresh service request.
                        if (!this.IsRetrying)
                        {
                            // Set before recursing, so a second RETRY inside the nested call is
                            // not retried again. The nested call runs its own Close, and this
                            // outer call then continues to Close as well.
                            this.IsRetrying = true;
                            try
                            {
                                this.OKButtonClick(sender, e);
                            }
                            finally
                            {
                                this.IsRetrying = false;
                            }
                        }
                    }
                    else
                        if (HandleWebWeaverWebServiceResult.GetParameterValueFromHashTable("result").Equals("RESUME"))
                        {
                        }
                        else
                            if (HandleWebWeaverWebServiceResult.GetParameterValueFromHashTable("result").Equals("ERROR"))
                            {
                                // The service's error code is turned into display text by
                                // GetErrorMessage. The title comes from MainForm's resources, not
                                // this form's.
                                string ResultErrorString = (string)HandleWebWeaverWebServiceResult.GetParameterValueFromHashTable("error");
                                System.Resources.ResourceManager MessengerResources_2 = new System.Resources.ResourceManager(typeof(Quickmessenger.MainForm));
                                System.Windows.Forms.MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ResultErrorString), MessengerResources_2.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            }
                            else
                                if (HandleWebWeaverWebServiceResult.GetParameterValueFromHashTable("result").Equals("FATAL"))
                                {
                                    // FATAL is reported exactly like ERROR.
                                    string ResultErrorString = (string)HandleWebWeaverWebServiceResult.GetParameterValueFromHashTable("error");
                                    System.Resources.ResourceManager MessengerResources_2 = new System.Resources.ResourceManager(typeof(Quickmessenger.MainForm));
                                    System.Windows.Forms.MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ResultErrorString), MessengerResources_2.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                }

            }
            catch (System.Exception ex)
            {
                // Reached for any exception in the request or parsing, for example a missing
                // "login" entry making ToString throw. Every such case shows the same generic
                // connection-failure text.
                System.Resources.ResourceManager MessengerResources = new System.Resources.ResourceManager(typeof(Quickmessenger.MainForm));
                System.Windows.Forms.MessageBox.Show(MessengerResources.GetString("Messenger.ConnectionFailure.Text"), MessengerResources.GetString("Messenger.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            // Runs after every outcome except validation failures and success, which return
            // earlier.
            this.Close();
        }

        private void DismissButtonClick(object sender, System.EventArgs e)
        {
            // The button's Cancel DialogResult already marks the outcome, and NewUser stays null.
            this.Close();
        }

        public bool IsEmail(string text)
        {
            string regularExpressionString = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
            return System.Text.RegularExpressions.Regex.Match(text, regularExpressionString).Success;
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not during finalization.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. AcceptButton and CancelButton bind Enter to OK and Escape to Dismiss.
        /// The German captions set here are replaced in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MemberGroupBox = new System.Windows.Forms.GroupBox();
            this.MemberNameTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.MemberGroupBox.SuspendLayout();
            this.SuspendLayout();

            this.MemberGroupBox.Controls.Add(this.MemberNameTextBox);
            this.MemberGroupBox.Location = new System.Drawing.Point(21, 12);
            this.MemberGroupBox.Name = "MemberGroupBox";
            this.MemberGroupBox.Size = new System.Drawing.Size(357, 52);
            this.MemberGroupBox.TabIndex = 0;
            this.MemberGroupBox.TabStop = false;
            this.MemberGroupBox.Text = "Mitglied (Login)";

            this.MemberNameTextBox.Location = new System.Drawing.Point(6, 19);
            this.MemberNameTextBox.Name = "MemberNameTextBox";
            this.MemberNameTextBox.Size = new System.Drawing.Size(345, 20);
            this.MemberNameTextBox.TabIndex = 0;

            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(43, 70);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(95, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);

            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(260, 70);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(95, 23);
            this.DismissButton.TabIndex = 2;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);

            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(395, 106);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.MemberGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddNewMemberForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mitglied hinzufügen";
            this.MemberGroupBox.ResumeLayout(false);
            this.MemberGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
