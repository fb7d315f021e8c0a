/*
 * A modal dialog that takes an external user's login name and joins that user to the current
 * institution's administration through a web service request. On OK it sends the stored session,
 * empty options, an administration focus on the institution and a join command, then reads back a
 * Hashtable response. A true result builds a WebweaverUser with external-member defaults, hands it
 * to MainForm.AddWebweaverUser and closes with OK. A RETRY result runs the handler again, up to
 * three times; other results and any exception show an error where needed and close with Abort.
 */
#region Using Directives....

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Webweaver;
using Microsoft.Win32;
using ImportExport;

#endregion

namespace AdminClient
{
    /// <summary>
    /// Description of JoinExternalUser.
    /// </summary>
    public class JoinExternalUser : Form
    {
        #region Visual Studio Designer Generated Code...
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.TextBox NewExternalUserLoginNameTextBox;
        private System.Windows.Forms.Label NewExternalUserLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter fires OKButtonClick through AcceptButton, and Esc or Dismiss closes with Cancel
        /// because DismissButton is both CancelButton and carries DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.NewExternalUserLabel = new System.Windows.Forms.Label();
            this.NewExternalUserLoginNameTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // NewExternalUserLabel
            // 
            this.NewExternalUserLabel.Location = new System.Drawing.Point(12, 9);
            this.NewExternalUserLabel.Name = "NewExternalUserLabel";
            this.NewExternalUserLabel.Size = new System.Drawing.Size(362, 23);
            this.NewExternalUserLabel.TabIndex = 0;
            this.NewExternalUserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NewExternalUserLoginNameTextBox
            // 
            this.NewExternalUserLoginNameTextBox.Location = new System.Drawing.Point(22, 35);
            this.NewExternalUserLoginNameTextBox.Name = "NewExternalUserLoginNameTextBox";
            this.NewExternalUserLoginNameTextBox.Size = new System.Drawing.Size(340, 20);
            this.NewExternalUserLoginNameTextBox.TabIndex = 1;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(49, 73);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(93, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(244, 73);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(93, 23);
            this.DismissButton.TabIndex = 3;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // JoinExternalUserForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(386, 111);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.NewExternalUserLoginNameTextBox);
            this.Controls.Add(this.NewExternalUserLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JoinExternalUserForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "JoinExternalUserForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Manually Entered Code....

        /// <summary>
        /// Caps the extra attempts after RETRY answers, so at most four requests go out per click.
        /// </summary>
        private const int MaxJoinRetries = 3;
        /// <summary>
        /// Never reset, so retries used by an earlier click on the same dialog instance count
        /// against later clicks.
        /// </summary>
        private int joinRetryCount = 0;

        public JoinExternalUser()
        {
            InitializeComponent();

            // Runs after InitializeComponent because the controls don't exist before it; these
            // resource strings replace the designer's fixed texts.
            this.NewExternalUserLabel.Text = MideTec.WebweaverResources.GetString("NewExternalUserLabel.Text");
            this.OKButton.Text = MideTec.WebweaverResources.GetString("Admin.JoinExternalUserForm.OkButton.Text");
            this.DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
            this.Text = MideTec.WebweaverResources.GetString("Admin.JoinExternalUserFormTitle.Text");
        }

        #region Event Handlers...

        void OKButtonClick(object sender, EventArgs e)
        {
            // We are checking the NewExternalUserLoginNameTextBox;
            // if it is empty then we are returning to the form;
            // in this case the user is requested to enter a login name;

            if (String.IsNullOrEmpty(NewExternalUserLoginNameTextBox.Text)) { DialogResult = DialogResult.None; return; }

            // Each exit path below sets the cursor back to Default.
            Cursor.Current = Cursors.WaitCursor;

            #region Webweaver

            try
            {
                // Declare a string array and initialize it using the following method calls

                string[][][] requestData = {
                                                MideTec.DataTypes.SetSession(PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId),
                                                MideTec.DataTypes.SetOptions(String.Empty),
                                                MideTec.DataTypes.SetFocus("administration", Plugin.PluginClass.Institution),
                                                MideTec.DataTypes.JoinUser(NewExternalUserLoginNameTextBox.Text)
                                           };

                // Send the web service method call off to the web server using the web service caller object.

                PriveTix.WebServiceCaller webServiceCaller = new PriveTix.WebServiceCaller();
                // If the returned object is not a Hashtable, the cast throws and the catch shows
                // the connection failure message.
                PriveTix.HandleWebWeaverWebServiceResponse newUserWebServiceResult = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(requestData));

                //
                // now that we received some data we will check the data.  the result part
                // will either be true or false so we will check the result and retrieve
                // the user information if the result is true.
                //

                if (newUserWebServiceResult.GetParameterBoolFromHashTable("result") == true)
                {

                    string userkey = null;
                    // we have to figure out what the last "user_" + n is.  in order to read the list
                    int parameterCounter;
                    // Scans user_0 through user_15 and keeps the last key whose value is a
                    // Hashtable. For example, if user_0 and user_2 hold Hashtables, userkey ends
                    // as "user_2".
                    for (parameterCounter = 0; parameterCounter <= 15; parameterCounter++)
                    {
                        try
                        {
                            // A lookup that throws for a missing or unusable key is ignored, and
                            // the scan moves on.
                            if (newUserWebServiceResult.GetParameterValueFromHashTable("user_" + parameterCounter.ToString()).GetType() == typeof(Hashtable)) userkey = "user_" + parameterCounter.ToString();
                        }
                        catch (Exception)
                        {
                        }
                    }


                    //
                    // we have the user data as a hashtable;
                    // we need to create a new user and add it to the list
                    //
                    Hashtable requestedUserData = (Hashtable)newUserWebServiceResult.GetParameterValueFromHashTable(userkey);

                    // we are now joining the external user

                    WebweaverUser joinedUser = new WebweaverUser();

                    // The login comes from the text box, not from the server's user data.
                    joinedUser.Login = NewExternalUserLoginNameTextBox.Text;
                    joinedUser.FullName = (String)requestedUserData["fullname"];
                    // Runs only when member_rights is present; each entry of the ArrayList is cast
                    // to string, and a non-string entry throws into the outer catch.
                    if (requestedUserData["member_rights"] != null) joinedUser.MemberRights = ((ArrayList)requestedUserData["member_rights"]).Cast<string>().ToList();
                    // The type value is converted through its string form, so "2" becomes
                    // RoleNumber 2.
                    joinedUser.RoleNumber = Convert.ToInt32(requestedUserData["type"].ToString());
                    // Must follow the RoleNumber assignment, because the role string is derived
                    // from it.
                    joinedUser.Role = joinedUser.GetUserRoleString();

                    joinedUser.Name = (String)requestedUserData["name_hr"];
                    // Joined users start with no mapping, no base rights, easy mode off, disabled
                    // and zero web, mail and file quotas, and are flagged as external members.
                    joinedUser.MappingA = MideTec.WebweaverResources.GetString("Admin.NoMapping.Text");
                    joinedUser.MappingANumber = 0;

                    joinedUser.BaseRights = null;

                    joinedUser.UseEasyMode = false;
                    joinedUser.IsEnabled = false;

                    joinedUser.WebQuota = 0;
                    joinedUser.MailQuota = 0;
                    joinedUser.FileQuota = 0;

                    joinedUser.IsExternalMember = true;

                    // The user is added before the OK result is set, so the caller's list already
                    // contains the user when the dialog returns.
                    MainForm.AddWebweaverUser(joinedUser);
                    DialogResult = DialogResult.OK;

                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    // RETRY resends the same request by running this handler again, up to
                    // MaxJoinRetries times. The nested call sets the result and closes, so this
                    // one returns without overwriting it.
                    if (newUserWebServiceResult.GetParameterValueFromHashTable("result").ToString() == "RETRY")
                    {
                        // Reached only while retries remain; otherwise the connection failure
                        // message is shown and control falls through to Abort.
                        if (joinRetryCount < MaxJoinRetries)
                        {
                            joinRetryCount++;
                            OKButtonClick(sender, e);
                            return;
                        }
                        else
                        {
                            Cursor.Current = Cursors.Default;
                            MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Text"), MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (newUserWebServiceResult.GetParameterValueFromHashTable("result").ToString() == "ERROR" || newUserWebServiceResult.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        Cursor.Current = Cursors.Default;
                        // The server's error code is turned into a readable message by
                        // WebweaverErrorMessages.
                        MessageBox.Show(MideTec.WebweaverErrorMessages.GetErrorMessage((String)newUserWebServiceResult.GetParameterValueFromHashTable("error")), MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Every non-true result that doesn't recurse lands here, including result
                    // values other than RETRY, ERROR and FATAL, which close with Abort and show no
                    // message.
                    DialogResult = DialogResult.Abort;
                    // Puts the admin window's status bar back to its ready text after a failed
                    // join.
                    Plugin.PluginClass.GetAdminForm().MainStatusBar.Text = MideTec.WebweaverResources.GetString("Admin.Ready.Text");
                }
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Text"), MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any exception in the request or in reading the response ends in the same
                // connection failure message and an Abort result.
                DialogResult = DialogResult.Abort;
            }
            #endregion


            Cursor.Current = Cursors.Default;

            // A successful join closes with OK, so the caller redraws the list with the user added
            // through MainForm.AddWebweaverUser; a failed one closes with Abort.
            Close();
        }

        /// <summary>
        /// The Cancel result is already set by the button's DialogResult property, so this handler
        /// only closes the form.
        /// </summary>
        void DismissButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
        #endregion
    }
}
