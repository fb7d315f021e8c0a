/*
 * A modal dialog that reads an e-mail login and asks the web service to join that user to the
 * group whose login was passed to the constructor. OKButtonClick checks the input, sends one
 * request built from the stored session id, and on success stores the refreshed session id, builds
 * a WebweaverUser from the reply and fills NewListViewItem before closing with OK. Failures are
 * reported in message boxes, while a RETRY reply leaves the dialog open.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using MideTec;
using PriveTix;

namespace AdminClient {
    public partial class AddMemberToGroup : Form {
        public ListViewItem NewListViewItem { get; set; }
        public WebweaverUser webweaverUser { get; set; }
        private string groupLogin = string.Empty;

        /// <summary>
        /// Runs InitializeComponent first so the controls exist, then replaces the designer's
        /// captions with resource strings before keeping the group login.
        /// </summary>
        public AddMemberToGroup(string login) {
            groupLogin = string.Empty;
            InitializeComponent();

            AddMemberGroupBox.Text = WebweaverResources.GetString("Admin.AddMemberToGroupForm.AddMemberGroupBox.Text");
            OKButton.Text = WebweaverResources.GetString("Admin.AddMemberToGroupForm.OkButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            Text = WebweaverResources.GetString("Admin.AddMemberToGroupFormTitle.Text");

            groupLogin = login;
        }

        void OKButtonClick(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(NewMemberNameTextBox.Text)) {
                // The OK button carries no DialogResult (under Mono a button's result closes the
                // dialog before Click runs), so None keeps the dialog open for correction. An
                // empty box shows no message.
                DialogResult = DialogResult.None;
            }
            else if (StringHandler.IsEmail(NewMemberNameTextBox.Text).Equals(false)) {
                // A non-empty entry that StringHandler.IsEmail rejects gets a warning, and the
                // dialog stays open for correction.
                MessageBox.Show(WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Text"),
                    WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Title"), MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
            }
            else {
                Cursor.Current = Cursors.WaitCursor;

                try {
                    // The request is an ordered array: the current session, empty options, a focus
                    // on the group login in the administration area, and the join command for the
                    // typed login.
                    var administration =
                        new[] {
                            DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId),
                            DataTypes.SetOptions(string.Empty),
                            DataTypes.SetFocus("administration", groupLogin),
                            DataTypes.JoinUser(NewMemberNameTextBox.Text)
                        };

                    var webServiceCaller = new PriveTix.WebServiceCaller();
                    var administrationCallingResult =
                        new HandleWebWeaverWebServiceResponse((Hashtable) webServiceCaller.RequestFunctionFromWebServiceResultObject(administration));

                    // A true "result" means the join succeeded; the reply's session_id replaces
                    // the stored one, so later requests use it.
                    if (administrationCallingResult.GetParameterBoolFromHashTable("result")) {
                        ConfigurationClass.WebweaverConfiguration.sessionId =
                            (string) administrationCallingResult.GetParameterValueFromHashTable("session_id");

                        string key = null;

                        // Probes keys user_0 to user_20, 21 in all; a probe that throws is
                        // ignored, and the last key whose value is a Hashtable wins, so with
                        // user_2 and user_5 both present, key ends as "user_5".
                        for (var iterator = 0; iterator <= 20; iterator++) {
                            try {
                                if (
                                    administrationCallingResult.GetParameterValueFromHashTable("user_" +
                                        iterator.ToString()).GetType() == typeof(Hashtable)) key = "user_" + iterator.ToString();
                            }
                            catch (Exception) {
                            }
                        }

                        var newUserRelatedHashTable =
                            (Hashtable) administrationCallingResult.GetParameterValueFromHashTable(key);

                        webweaverUser = new WebweaverUser(newUserRelatedHashTable);

                        // member_rights arrives as an ArrayList; each element is cast to string,
                        // so a non-string element throws and lands in the outer catch.
                        if (newUserRelatedHashTable["member_rights"] != null)
                            webweaverUser.MemberRights = ((ArrayList) newUserRelatedHashTable["member_rights"]).Cast<string>().ToList();

                        // Column order of the new list row: full name, then login, then role.
                        var userDataAsStringArray = new[] {
                            webweaverUser.FullName,
                            webweaverUser.Login,
                            webweaverUser.Role,
                        };

                        NewListViewItem = new ListViewItem(userDataAsStringArray);
                        DialogResult = DialogResult.OK;
                    }
                    else if (administrationCallingResult.GetParameterValueFromHashTable("result").ToString() == "RETRY") {
                        // A RETRY answer keeps the dialog open, so that pressing OK again sends the
                        // whole request again, rebuilt from the text box and the stored session id.
                        Cursor.Current = Cursors.Default;
                        DialogResult = DialogResult.None;
                        return;
                    } else {
                        Cursor.Current = Cursors.Default;

                        // Any other result looks up a readable message for the reply's "error"
                        // code and ends the dialog with Abort.
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                            (string) administrationCallingResult.GetParameterValueFromHashTable("error")),
                            WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        DialogResult = DialogResult.Abort;
                    }
                }
                catch (Exception) {
                    // Any exception, from the call, the casts or the reply lookups, shows a
                    // general connection failure and leaves DialogResult unchanged.
                    Cursor.Current = Cursors.Default;

                    MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),
                        WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }

                // Reached by success, error and exception alike; only the RETRY branch returns
                // before this and keeps the dialog open.
                Cursor.Current = Cursors.Default;
                Close();
            }
        }

        /// <summary>
        /// Close ends the dialog without touching NewListViewItem or webweaverUser.
        /// </summary>
        void DismissButtonClick(object sender, EventArgs e)
        {
            Close();
        }
    }
}
