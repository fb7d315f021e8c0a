/*
 * Presents a fixed-size dialog that fills its label captions from localized resources and its
 * boxes from a string-keyed profile dictionary. On OK it sends only the edited keys to a web
 * service and merges them back when the service reports success. The constructor and OKButtonClick
 * both read values through GetValueForProfileKey, so CurrentProfile is the one baseline for what
 * is shown and for what counts as changed. OKButtonClick builds a four-slot jagged string array
 * and passes it to WebServiceCaller. It then branches on the response's "result": merge and close,
 * retry, report an error and close, or keep the dialog open after an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using MideTec;
using PriveTix;

namespace Webweaver
{
    /// <summary>
    /// Dialog for editing a profile held as key/value strings. On confirm it sends only the changed
    /// keys in a "set_profile" call and copies them into CurrentProfile once the service reports
    /// success.
    /// </summary>
    public class EditProfile : Form
    {
        /// <summary>
        /// Only read by Dispose, which checks it for null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Bound to the "companytype" profile key in both the constructor and the OK handler.
        /// </summary>
        private System.Windows.Forms.TextBox SchoolTypeTextBox;
        private System.Windows.Forms.TextBox WebsiteTextBox;
        private System.Windows.Forms.TextBox MobilePhoneTextBox;
        /// <summary>
        /// Carries DialogResult.Cancel from the designer and is also the form's CancelButton.
        /// </summary>
        private System.Windows.Forms.Button DismissButton;
        /// <summary>
        /// Has no DialogResult of its own, so pressing it does not set the form's result by itself;
        /// OKButtonClick decides the result and hides the form.
        /// </summary>
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Label HobbysLabel;
        private System.Windows.Forms.TextBox HobbysTextBox;
        private System.Windows.Forms.Label NotesLabel;
        private System.Windows.Forms.TextBox NotesTextBox;
        private System.Windows.Forms.GroupBox InterestsGroupBox;
        private System.Windows.Forms.Label StatusLabel;
        /// <summary>
        /// Bound to the "jobtitle" key; SpecialFunctionsTextBox below uses "jobtitle2".
        /// </summary>
        private System.Windows.Forms.TextBox StatusTextBox;
        private System.Windows.Forms.Label SpecialFunctionsLabel;
        private System.Windows.Forms.TextBox SpecialFunctionsTextBox;
        private System.Windows.Forms.Label SchoolNameLabel;
        /// <summary>
        /// Bound to the "company" key.
        /// </summary>
        private System.Windows.Forms.TextBox SchoolNameTextBox;
        private System.Windows.Forms.Label SchoolTypeLabel;
        private System.Windows.Forms.Label SubjectsLabel;
        private System.Windows.Forms.TextBox SubjectsTextBox;
        private System.Windows.Forms.GroupBox EducationGroupBox;
        private System.Windows.Forms.Label FullNameLabel;
        private System.Windows.Forms.TextBox FullNameTextBox;
        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.TextBox TitleTextBox;
        private System.Windows.Forms.Label FirstNameLabel;
        private System.Windows.Forms.TextBox FirstNameTextBox;
        private System.Windows.Forms.Label NameLabel;
        /// <summary>
        /// Bound to the "lastname" key; FullNameTextBox holds the separate "fullname" value.
        /// </summary>
        private System.Windows.Forms.TextBox NameTextBox;
        private System.Windows.Forms.Label GenderLabel;
        /// <summary>
        /// The designer makes this a DropDownList, so the user can only pick one of the two items
        /// added in the constructor, and its index is always -1, 0 or 1.
        /// </summary>
        private System.Windows.Forms.ComboBox GenderComboBox;
        private System.Windows.Forms.Label BirthdayLabel;
        private System.Windows.Forms.TextBox BirthdayTextBox;
        private System.Windows.Forms.Label PostcodeLabel;
        /// <summary>
        /// Bound to the "homepostalcode" key and paired with PostcodeLabel.
        /// </summary>
        private System.Windows.Forms.TextBox PostalCodeTextBox;
        private System.Windows.Forms.Label HomeLabel;
        /// <summary>
        /// Bound to "homecity"; CountryTextBox holds "homestate".
        /// </summary>
        private System.Windows.Forms.TextBox HomeTextBox;
        private System.Windows.Forms.Label CountryLabel;
        private System.Windows.Forms.TextBox CountryTextBox;
        private System.Windows.Forms.Label PhoneLabel;
        private System.Windows.Forms.TextBox PhoneTextBox;
        private System.Windows.Forms.Label FaxLabel;
        private System.Windows.Forms.TextBox FaxTextBox;
        private System.Windows.Forms.Label MobilePhoneLabel;
        private System.Windows.Forms.Label EmailLabel;
        private System.Windows.Forms.TextBox EmailTextBox;
        private System.Windows.Forms.Label WebsiteLabel;

        private System.Windows.Forms.GroupBox PersonalGroupBox;

        /// <summary>
        /// Gets/sets the profile data that is edited
        /// </summary>
        public Dictionary<string, string> CurrentProfile { get; set; }

        /// <summary>
        /// The given dictionary is stored as is, not copied. It is the same instance the OK handler
        /// passes to ListHandler.AddOrUpdateElement after a successful save. A null profile is
        /// replaced by an empty one.
        /// </summary>
        public EditProfile(Dictionary<string, string> profile)
        {
            // Must come first, because it creates every control and each following line writes to
            // one of them.
            this.InitializeComponent();
            this.CurrentProfile = profile ?? new Dictionary<string, string>();

            // These six captions are replaced from resources whether or not a profile was given,
            // unlike the field labels set further down.
            this.PersonalGroupBox.Text = WebweaverResources.GetString("Webweaver.EditProfileForm.PersonalGroupBox.Text");
            this.EducationGroupBox.Text = WebweaverResources.GetString("Webweaver.EditProfileForm.EducationGroupBox.Text");
            this.InterestsGroupBox.Text = WebweaverResources.GetString("Webweaver.EditProfileForm.InterestsGroupBox.Text");
            this.OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.Text = WebweaverResources.GetString("Webweaver.EditProfileFormTitle.Text");
            // Item order is significant, because the OK handler writes the selected index back as
            // the "gender" value.
            this.GenderComboBox.Items.Add(WebweaverResources.GetString("Webweaver.Gender.Female.Text"));
            this.GenderComboBox.Items.Add(WebweaverResources.GetString("Webweaver.Gender.Male.Text"));

            // With a null profile, labels keep their designer texts and the boxes stay empty.
            if (profile != null)
            {
                this.FullNameLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Fullname.Text");
                // At this point CurrentProfile is the caller's dictionary, so each box shows the
                // stored string exactly, and a missing key shows as an empty box.
                this.FullNameTextBox.Text = GetValueForProfileKey("fullname");

                this.TitleLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Title.Text");
                this.TitleTextBox.Text = GetValueForProfileKey("title");

                this.FirstNameLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Firstname.Text");
                this.FirstNameTextBox.Text = GetValueForProfileKey("firstname");

                this.NameLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Lastname.Text");
                this.NameTextBox.Text = GetValueForProfileKey("lastname");

                this.GenderLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Gender.Text");
                // Only "0" selects the first item. Any other non-empty value selects the second,
                // and an empty or missing value leaves the selection at -1.
                if (!String.IsNullOrEmpty(GetValueForProfileKey("gender")))
                {
                    if (GetValueForProfileKey("gender") == "0")
                    {
                        this.GenderComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        this.GenderComboBox.SelectedIndex = 1;
                    }
                }

                this.BirthdayLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Birthday.Text");
                // The birthday is shown and later sent as plain text; this form does no date
                // parsing or format check.
                this.BirthdayTextBox.Text = GetValueForProfileKey("birthday");

                this.PostcodeLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homepostalcode.Text");
                this.PostalCodeTextBox.Text = GetValueForProfileKey("homepostalcode");

                this.HomeLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homecity.Text");
                this.HomeTextBox.Text = GetValueForProfileKey("homecity");

                this.CountryLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homestate.Text");
                this.CountryTextBox.Text = GetValueForProfileKey("homestate");

                this.PhoneLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homephone.Text");
                this.PhoneTextBox.Text = GetValueForProfileKey("homephone");

                this.FaxLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homefax.Text");
                this.FaxTextBox.Text = GetValueForProfileKey("homefax");

                this.MobilePhoneLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Mobilephone.Text");
                this.MobilePhoneTextBox.Text = GetValueForProfileKey("mobilephone");

                this.EmailLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Emailaddress.Text");
                this.EmailTextBox.Text = GetValueForProfileKey("emailaddress");

                this.WebsiteLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Webpage.Text");
                this.WebsiteTextBox.Text = GetValueForProfileKey("webpage");

                this.StatusLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Jobtitle.Text");
                this.StatusTextBox.Text = GetValueForProfileKey("jobtitle");

                this.SpecialFunctionsLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Jobtitle2.Text");
                this.SpecialFunctionsTextBox.Text = GetValueForProfileKey("jobtitle2");

                this.SchoolNameLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Company.Text");
                this.SchoolNameTextBox.Text = GetValueForProfileKey("company");

                this.SchoolTypeLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Companytype.Text");
                this.SchoolTypeTextBox.Text = GetValueForProfileKey("companytype");

                this.SubjectsLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Subjects.Text");
                this.SubjectsTextBox.Text = GetValueForProfileKey("subjects");

                this.HobbysLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Hobby.Text");
                this.HobbysTextBox.Text = GetValueForProfileKey("hobby");

                this.NotesLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Notes.Text");
                // NotesTextBox is multiline, so stored line breaks are shown and any typed ones
                // are sent back inside the value.
                this.NotesTextBox.Text = GetValueForProfileKey("notes");
            }
        }

        private void OKButtonClick(object sender, EventArgs e)
        {

            // Holds one entry per changed field. It becomes both the parameter pairs of the
            // request and, after a successful call, the set of updates applied to CurrentProfile.
            Dictionary<string, string> profileData = new Dictionary<string, string>();
            // A field is sent only when its text differs from the stored value, and a key absent
            // from CurrentProfile compares as empty. An empty box for a missing key is therefore
            // not sent. Each key is added at most once, so Add never sees a duplicate.
            if (this.FullNameTextBox.Text != this.GetValueForProfileKey("fullname"))
            {
                // Clearing a box is a change too: with "fullname" stored as "A. B" and the box
                // emptied, the pair ("fullname", "") is sent.
                profileData.Add("fullname", this.FullNameTextBox.Text);
            }
            if (this.TitleTextBox.Text != this.GetValueForProfileKey("title"))
            {
                profileData.Add("title", this.TitleTextBox.Text);
            }
            if (this.FirstNameTextBox.Text != this.GetValueForProfileKey("firstname"))
            {
                profileData.Add("firstname", this.FirstNameTextBox.Text);
            }
            if (this.NameTextBox.Text != this.GetValueForProfileKey("lastname"))
            {
                profileData.Add("lastname", this.NameTextBox.Text);
            }
            // Gender is compared and sent as the combo index string. The first item is "0" and the
            // second is "1"; nothing selected sends nothing. For example, a stored "2" shows as
            // the second item, so OK sends "1" because "1" differs from "2".
            if (this.GenderComboBox.SelectedIndex != -1 && this.GenderComboBox.SelectedIndex.ToString() != this.GetValueForProfileKey("gender"))
            {
                profileData.Add("gender", this.GenderComboBox.SelectedIndex.ToString());
            }
            if (this.BirthdayTextBox.Text != this.GetValueForProfileKey("birthday"))
            {
                profileData.Add("birthday", this.BirthdayTextBox.Text);
            }
            if (this.PostalCodeTextBox.Text != this.GetValueForProfileKey("homepostalcode"))
            {
                profileData.Add("homepostalcode", this.PostalCodeTextBox.Text);
            }
            if (this.HomeTextBox.Text != this.GetValueForProfileKey("homecity"))
            {
                profileData.Add("homecity", this.HomeTextBox.Text);
            }
            if (this.CountryTextBox.Text != this.GetValueForProfileKey("homestate"))
            {
                profileData.Add("homestate", this.CountryTextBox.Text);
            }
            if (this.PhoneTextBox.Text != this.GetValueForProfileKey("homephone"))
            {
                profileData.Add("homephone", this.PhoneTextBox.Text);
            }
            if (this.FaxTextBox.Text != this.GetValueForProfileKey("homefax"))
            {
                profileData.Add("homefax", this.FaxTextBox.Text);
            }
            if (this.MobilePhoneTextBox.Text != this.GetValueForProfileKey("mobilephone"))
            {
                profileData.Add("mobilephone", this.MobilePhoneTextBox.Text);
            }
            if (this.EmailTextBox.Text != this.GetValueForProfileKey("emailaddress"))
            {
                profileData.Add("emailaddress", this.EmailTextBox.Text);
            }
            if (this.WebsiteTextBox.Text != this.GetValueForProfileKey("webpage"))
            {
                profileData.Add("webpage", this.WebsiteTextBox.Text);
            }
            if (this.StatusTextBox.Text != this.GetValueForProfileKey("jobtitle"))
            {
                profileData.Add("jobtitle", this.StatusTextBox.Text);
            }
            if (this.SpecialFunctionsTextBox.Text != this.GetValueForProfileKey("jobtitle2"))
            {
                profileData.Add("jobtitle2", this.SpecialFunctionsTextBox.Text);
            }
            if (this.SchoolNameTextBox.Text != this.GetValueForProfileKey("company"))
            {
                profileData.Add("company", this.SchoolNameTextBox.Text);
            }
            if (this.SchoolTypeTextBox.Text != this.GetValueForProfileKey("companytype"))
            {
                profileData.Add("companytype", this.SchoolTypeTextBox.Text);
            }
            if (this.SubjectsTextBox.Text != this.GetValueForProfileKey("subjects"))
            {
                profileData.Add("subjects", this.SubjectsTextBox.Text);
            }
            if (this.HobbysTextBox.Text != this.GetValueForProfileKey("hobby"))
            {
                profileData.Add("hobby", this.HobbysTextBox.Text);
            }
            if (this.NotesTextBox.Text != this.GetValueForProfileKey("notes"))
            {
                profileData.Add("notes", this.NotesTextBox.Text);
            }

            // prepare the data that should get sent
            string[][][] paramArray = new string[4][][];
            // The request has four parameter groups: session, options, focus, and the call itself.
            // The web service call receives them in this slot order.
            paramArray[0] = MideTec.DataTypes.SetSession(PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId);
            // The options and focus slots are built the same way for every save; only the session
            // slot and slot 3 depend on state, and the session id is read from the configuration
            // each time this handler runs.
            paramArray[1] = MideTec.DataTypes.SetOptions("");
            paramArray[2] = MideTec.DataTypes.SetFocus("profile", String.Empty);
            // first the method that should get called
            paramArray[3] = new string[1 + profileData.Count][];
            paramArray[3][0] = new string[] { "method", "set_profile" };
            // then all the other values
            int count = 1;
            // count starts at 1 because slot 0 holds the method entry, and it ends equal to the
            // array length, so every slot is filled.
            foreach (string key in profileData.Keys)
            {
                paramArray[3][count] = new string[] { key, profileData[key] };
                count++;
            }

            // The try covers the call, the reading of the response and the local merge, so a
            // failure in any of them leads to the catch block below.
            try
            {
                // creation of the webservice
                WebServiceCaller wc = new WebServiceCaller();
                // call the webservice
                HandleWebWeaverWebServiceResponse response = new HandleWebWeaverWebServiceResponse((Hashtable)wc.RequestFunctionFromWebServiceResultObject(paramArray));
                // On success the returned session id replaces the stored one, so later requests
                // built from the configuration carry it.
                if (response.GetParameterBoolFromHashTable("result"))
                {
                    //it worked
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
                    // The local profile is written only after the service reports success, and
                    // only with the keys that were sent.
                    foreach (string key in profileData.Keys)
                    {
                        // This merge runs after the session id has been replaced, so an exception
                        // here still leaves the new id stored.
                        ListHandler.AddOrUpdateElement(this.CurrentProfile, key, profileData[key]);
                    }
                    // This is the only place that sets DialogResult.OK, so a caller can take OK as
                    // the sign that the service accepted the changes.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    //it didnt work
                    string errorNumber = response.GetParameterValueFromHashTable("result").ToString();
                    // A RETRY result runs this whole handler again. That recomputes the changed
                    // fields against the unchanged CurrentProfile and sends a fresh request, so
                    // each RETRY response causes one more call. Result values other than RETRY,
                    // ERROR or FATAL leave DialogResult as it was.
                    if (errorNumber == "RETRY")
                    {
                        // The nested call hides the form itself when it finishes, and this outer
                        // call then also reaches the Hide at the end. If the nested call hits an
                        // exception, its catch returns without hiding, but this outer call still
                        // goes on to hide the form.
                        OKButtonClick(sender, e);
                    }
                    else if (errorNumber == "ERROR" || errorNumber == "FATAL")
                    {
                        // The service's "error" code is turned into a localized message before it
                        // is shown.
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)response.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // After the message the form is hidden below with Cancel, and
                        // CurrentProfile keeps its old values.
                        this.DialogResult = DialogResult.Cancel;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the call or from reading the response are shown, and the form stays
                // open with the edits.
                Debug.WriteLine(ex.Message + System.Environment.NewLine + ex.StackTrace);
                // Only the message text is shown. The stack trace goes to the debug output, which
                // Debug.WriteLine writes only in builds with DEBUG defined.
                MessageBox.Show(ex.Message, WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here skips the Hide, so the dialog stays up with the edits. Pressing
                // OK again recomputes the changes against CurrentProfile and sends a new request.
                return;
            }
            // Every other path ends here. Hiding ends a modal ShowDialog, and the
            // form object stays alive, so the caller can still read DialogResult and
            // CurrentProfile.
            this.Hide();
            // Pending window messages are processed so the hidden dialog is gone from the screen
            // before the handler returns.
            Application.DoEvents();
        }

        /// <summary>
        /// The designer gives this button DialogResult.Cancel, so the dialog returns Cancel.
        /// Nothing is sent and CurrentProfile is left as it was.
        /// </summary>
        private void DismissButtonClick(object sender, EventArgs e)
        {
            // Uses the same closing steps as the OK handler. The dialog result here comes from the
            // button's designer setting, not from this code.
            this.Hide();
            Application.DoEvents();
        }
        /// <summary>
        /// A missing key reads as an empty string, so text boxes and change comparisons get
        /// String.Empty instead of a lookup failure.
        /// </summary>
        private string GetValueForProfileKey(string key)
        {
            // A key that is present with a null value returns null. The text box shows that as
            // empty, and the OK handler then sees the empty text as differing from null and sends
            // the key.
            if (this.CurrentProfile.ContainsKey(key))
            {
                return this.CurrentProfile[key];
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, but base.Dispose must
            // run in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three group boxes with label and box pairs plus the two buttons, all at fixed
        /// pixel positions under DPI auto-scaling. Layout is suspended on each container while
        /// children are added and resumed at the end. Tab indexes count within each container, so
        /// they restart in every group box. AcceptButton and CancelButton make Enter run
        /// OKButtonClick and Escape run DismissButtonClick. The designer texts set here are
        /// captions that the constructor may overwrite from resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.PersonalGroupBox = new System.Windows.Forms.GroupBox();
            this.WebsiteTextBox = new System.Windows.Forms.TextBox();
            this.WebsiteLabel = new System.Windows.Forms.Label();
            this.EmailTextBox = new System.Windows.Forms.TextBox();
            this.EmailLabel = new System.Windows.Forms.Label();
            this.MobilePhoneTextBox = new System.Windows.Forms.TextBox();
            this.MobilePhoneLabel = new System.Windows.Forms.Label();
            this.FaxTextBox = new System.Windows.Forms.TextBox();
            this.FaxLabel = new System.Windows.Forms.Label();
            this.PhoneTextBox = new System.Windows.Forms.TextBox();
            this.PhoneLabel = new System.Windows.Forms.Label();
            this.CountryTextBox = new System.Windows.Forms.TextBox();
            this.CountryLabel = new System.Windows.Forms.Label();
            this.HomeTextBox = new System.Windows.Forms.TextBox();
            this.HomeLabel = new System.Windows.Forms.Label();
            this.PostalCodeTextBox = new System.Windows.Forms.TextBox();
            this.PostcodeLabel = new System.Windows.Forms.Label();
            this.BirthdayTextBox = new System.Windows.Forms.TextBox();
            this.BirthdayLabel = new System.Windows.Forms.Label();
            this.GenderComboBox = new System.Windows.Forms.ComboBox();
            this.GenderLabel = new System.Windows.Forms.Label();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.NameLabel = new System.Windows.Forms.Label();
            this.FirstNameTextBox = new System.Windows.Forms.TextBox();
            this.FirstNameLabel = new System.Windows.Forms.Label();
            this.TitleTextBox = new System.Windows.Forms.TextBox();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.FullNameTextBox = new System.Windows.Forms.TextBox();
            this.FullNameLabel = new System.Windows.Forms.Label();
            this.EducationGroupBox = new System.Windows.Forms.GroupBox();
            this.SubjectsTextBox = new System.Windows.Forms.TextBox();
            this.SubjectsLabel = new System.Windows.Forms.Label();
            this.SchoolTypeTextBox = new System.Windows.Forms.TextBox();
            this.SchoolTypeLabel = new System.Windows.Forms.Label();
            this.SchoolNameTextBox = new System.Windows.Forms.TextBox();
            this.SchoolNameLabel = new System.Windows.Forms.Label();
            this.SpecialFunctionsTextBox = new System.Windows.Forms.TextBox();
            this.SpecialFunctionsLabel = new System.Windows.Forms.Label();
            this.StatusTextBox = new System.Windows.Forms.TextBox();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.InterestsGroupBox = new System.Windows.Forms.GroupBox();
            this.NotesTextBox = new System.Windows.Forms.TextBox();
            this.NotesLabel = new System.Windows.Forms.Label();
            this.HobbysTextBox = new System.Windows.Forms.TextBox();
            this.HobbysLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.PersonalGroupBox.SuspendLayout();
            this.EducationGroupBox.SuspendLayout();
            this.InterestsGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // PersonalGroupBox
            //
            this.PersonalGroupBox.Controls.Add(this.WebsiteTextBox);
            this.PersonalGroupBox.Controls.Add(this.WebsiteLabel);
            this.PersonalGroupBox.Controls.Add(this.EmailTextBox);
            this.PersonalGroupBox.Controls.Add(this.EmailLabel);
            this.PersonalGroupBox.Controls.Add(this.MobilePhoneTextBox);
            this.PersonalGroupBox.Controls.Add(this.MobilePhoneLabel);
            this.PersonalGroupBox.Controls.Add(this.FaxTextBox);
            this.PersonalGroupBox.Controls.Add(this.FaxLabel);
            this.PersonalGroupBox.Controls.Add(this.PhoneTextBox);
            this.PersonalGroupBox.Controls.Add(this.PhoneLabel);
            this.PersonalGroupBox.Controls.Add(this.CountryTextBox);
            this.PersonalGroupBox.Controls.Add(this.CountryLabel);
            this.PersonalGroupBox.Controls.Add(this.HomeTextBox);
            this.PersonalGroupBox.Controls.Add(this.HomeLabel);
            this.PersonalGroupBox.Controls.Add(this.PostalCodeTextBox);
            this.PersonalGroupBox.Controls.Add(this.PostcodeLabel);
            this.PersonalGroupBox.Controls.Add(this.BirthdayTextBox);
            this.PersonalGroupBox.Controls.Add(this.BirthdayLabel);
            this.PersonalGroupBox.Controls.Add(this.GenderComboBox);
            this.PersonalGroupBox.Controls.Add(this.GenderLabel);
            this.PersonalGroupBox.Controls.Add(this.NameTextBox);
            this.PersonalGroupBox.Controls.Add(this.NameLabel);
            this.PersonalGroupBox.Controls.Add(this.FirstNameTextBox);
            this.PersonalGroupBox.Controls.Add(this.FirstNameLabel);
            this.PersonalGroupBox.Controls.Add(this.TitleTextBox);
            this.PersonalGroupBox.Controls.Add(this.TitleLabel);
            this.PersonalGroupBox.Controls.Add(this.FullNameTextBox);
            this.PersonalGroupBox.Controls.Add(this.FullNameLabel);
            this.PersonalGroupBox.Location = new System.Drawing.Point(12, 12);
            this.PersonalGroupBox.Name = "PersonalGroupBox";
            this.PersonalGroupBox.Size = new System.Drawing.Size(385, 365);
            this.PersonalGroupBox.TabIndex = 0;
            this.PersonalGroupBox.TabStop = false;
            this.PersonalGroupBox.Text = "Daten zur Person";
            //
            // WebsiteTextBox
            //
            this.WebsiteTextBox.Location = new System.Drawing.Point(139, 337);
            this.WebsiteTextBox.Name = "WebsiteTextBox";
            this.WebsiteTextBox.Size = new System.Drawing.Size(240, 20);
            this.WebsiteTextBox.TabIndex = 27;
            //
            // WebsiteLabel
            //
            this.WebsiteLabel.Location = new System.Drawing.Point(6, 334);
            this.WebsiteLabel.Name = "WebsiteLabel";
            this.WebsiteLabel.Size = new System.Drawing.Size(127, 23);
            this.WebsiteLabel.TabIndex = 26;
            this.WebsiteLabel.Text = "Webseite";
            this.WebsiteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // EmailTextBox
            //
            this.EmailTextBox.Location = new System.Drawing.Point(139, 311);
            this.EmailTextBox.Name = "EmailTextBox";
            this.EmailTextBox.Size = new System.Drawing.Size(240, 20);
            this.EmailTextBox.TabIndex = 25;
            //
            // EmailLabel
            //
            this.EmailLabel.Location = new System.Drawing.Point(6, 311);
            this.EmailLabel.Name = "EmailLabel";
            this.EmailLabel.Size = new System.Drawing.Size(127, 23);
            this.EmailLabel.TabIndex = 24;
            this.EmailLabel.Text = "E-Mail-Adresse";
            this.EmailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // MobilePhoneTextBox
            //
            this.MobilePhoneTextBox.Location = new System.Drawing.Point(139, 285);
            this.MobilePhoneTextBox.Name = "MobilePhoneTextBox";
            this.MobilePhoneTextBox.Size = new System.Drawing.Size(240, 20);
            this.MobilePhoneTextBox.TabIndex = 23;
            //
            // MobilePhoneLabel
            //
            this.MobilePhoneLabel.Location = new System.Drawing.Point(6, 283);
            this.MobilePhoneLabel.Name = "MobilePhoneLabel";
            this.MobilePhoneLabel.Size = new System.Drawing.Size(127, 23);
            this.MobilePhoneLabel.TabIndex = 22;
            this.MobilePhoneLabel.Text = "Mobiltelefon";
            this.MobilePhoneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // FaxTextBox
            //
            this.FaxTextBox.Location = new System.Drawing.Point(139, 259);
            this.FaxTextBox.Name = "FaxTextBox";
            this.FaxTextBox.Size = new System.Drawing.Size(240, 20);
            this.FaxTextBox.TabIndex = 21;
            //
            // FaxLabel
            //
            this.FaxLabel.Location = new System.Drawing.Point(6, 254);
            this.FaxLabel.Name = "FaxLabel";
            this.FaxLabel.Size = new System.Drawing.Size(127, 23);
            this.FaxLabel.TabIndex = 20;
            this.FaxLabel.Text = "Fax";
            this.FaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // PhoneTextBox
            //
            this.PhoneTextBox.Location = new System.Drawing.Point(139, 233);
            this.PhoneTextBox.Name = "PhoneTextBox";
            this.PhoneTextBox.Size = new System.Drawing.Size(240, 20);
            this.PhoneTextBox.TabIndex = 19;
            //
            // PhoneLabel
            //
            this.PhoneLabel.Location = new System.Drawing.Point(6, 231);
            this.PhoneLabel.Name = "PhoneLabel";
            this.PhoneLabel.Size = new System.Drawing.Size(127, 23);
            this.PhoneLabel.TabIndex = 18;
            this.PhoneLabel.Text = "Telefon";
            this.PhoneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // CountryTextBox
            //
            this.CountryTextBox.Location = new System.Drawing.Point(139, 207);
            this.CountryTextBox.Name = "CountryTextBox";
            this.CountryTextBox.Size = new System.Drawing.Size(240, 20);
            this.CountryTextBox.TabIndex = 17;
            //
            // CountryLabel
            //
            this.CountryLabel.Location = new System.Drawing.Point(6, 204);
            this.CountryLabel.Name = "CountryLabel";
            this.CountryLabel.Size = new System.Drawing.Size(127, 23);
            this.CountryLabel.TabIndex = 16;
            this.CountryLabel.Text = "Bundesland";
            this.CountryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // HomeTextBox
            //
            this.HomeTextBox.Location = new System.Drawing.Point(139, 184);
            this.HomeTextBox.Name = "HomeTextBox";
            this.HomeTextBox.Size = new System.Drawing.Size(240, 20);
            this.HomeTextBox.TabIndex = 15;
            //
            // HomeLabel
            //
            this.HomeLabel.Location = new System.Drawing.Point(6, 181);
            this.HomeLabel.Name = "HomeLabel";
            this.HomeLabel.Size = new System.Drawing.Size(127, 23);
            this.HomeLabel.TabIndex = 14;
            this.HomeLabel.Text = "Wohnort";
            this.HomeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // PostalCodeTextBox
            //
            this.PostalCodeTextBox.Location = new System.Drawing.Point(139, 160);
            this.PostalCodeTextBox.Name = "PostalCodeTextBox";
            this.PostalCodeTextBox.Size = new System.Drawing.Size(240, 20);
            this.PostalCodeTextBox.TabIndex = 13;
            //
            // PostcodeLabel
            //
            this.PostcodeLabel.Location = new System.Drawing.Point(6, 158);
            this.PostcodeLabel.Name = "PostcodeLabel";
            this.PostcodeLabel.Size = new System.Drawing.Size(127, 23);
            this.PostcodeLabel.TabIndex = 12;
            this.PostcodeLabel.Text = "Postleitzahl";
            this.PostcodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // BirthdayTextBox
            //
            this.BirthdayTextBox.Location = new System.Drawing.Point(139, 137);
            this.BirthdayTextBox.Name = "BirthdayTextBox";
            this.BirthdayTextBox.Size = new System.Drawing.Size(240, 20);
            this.BirthdayTextBox.TabIndex = 11;
            //
            // BirthdayLabel
            //
            this.BirthdayLabel.Location = new System.Drawing.Point(6, 135);
            this.BirthdayLabel.Name = "BirthdayLabel";
            this.BirthdayLabel.Size = new System.Drawing.Size(127, 23);
            this.BirthdayLabel.TabIndex = 10;
            this.BirthdayLabel.Text = "Geburtstag";
            this.BirthdayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // GenderComboBox
            //
            this.GenderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GenderComboBox.FormattingEnabled = true;
            this.GenderComboBox.Location = new System.Drawing.Point(139, 112);
            this.GenderComboBox.Name = "GenderComboBox";
            this.GenderComboBox.Size = new System.Drawing.Size(240, 21);
            this.GenderComboBox.TabIndex = 9;
            //
            // GenderLabel
            //
            this.GenderLabel.Location = new System.Drawing.Point(6, 112);
            this.GenderLabel.Name = "GenderLabel";
            this.GenderLabel.Size = new System.Drawing.Size(127, 23);
            this.GenderLabel.TabIndex = 8;
            this.GenderLabel.Text = "Geschlecht";
            this.GenderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // NameTextBox
            //
            this.NameTextBox.Location = new System.Drawing.Point(139, 88);
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.Size = new System.Drawing.Size(240, 20);
            this.NameTextBox.TabIndex = 7;
            //
            // NameLabel
            //
            this.NameLabel.Location = new System.Drawing.Point(6, 88);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(127, 23);
            this.NameLabel.TabIndex = 6;
            this.NameLabel.Text = "Name";
            this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // FirstNameTextBox
            //
            this.FirstNameTextBox.Location = new System.Drawing.Point(139, 65);
            this.FirstNameTextBox.Name = "FirstNameTextBox";
            this.FirstNameTextBox.Size = new System.Drawing.Size(240, 20);
            this.FirstNameTextBox.TabIndex = 5;
            //
            // FirstNameLabel
            //
            this.FirstNameLabel.Location = new System.Drawing.Point(6, 62);
            this.FirstNameLabel.Name = "FirstNameLabel";
            this.FirstNameLabel.Size = new System.Drawing.Size(127, 23);
            this.FirstNameLabel.TabIndex = 4;
            this.FirstNameLabel.Text = "Vorname";
            this.FirstNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // TitleTextBox
            //
            this.TitleTextBox.Location = new System.Drawing.Point(139, 42);
            this.TitleTextBox.Name = "TitleTextBox";
            this.TitleTextBox.Size = new System.Drawing.Size(240, 20);
            this.TitleTextBox.TabIndex = 3;
            //
            // TitleLabel
            //
            this.TitleLabel.Location = new System.Drawing.Point(6, 39);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(127, 23);
            this.TitleLabel.TabIndex = 2;
            this.TitleLabel.Text = "Anrede / Titel";
            this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // FullNameTextBox
            //
            this.FullNameTextBox.Location = new System.Drawing.Point(139, 19);
            this.FullNameTextBox.Name = "FullNameTextBox";
            this.FullNameTextBox.Size = new System.Drawing.Size(240, 20);
            this.FullNameTextBox.TabIndex = 1;
            //
            // FullNameLabel
            //
            this.FullNameLabel.Location = new System.Drawing.Point(6, 16);
            this.FullNameLabel.Name = "FullNameLabel";
            this.FullNameLabel.Size = new System.Drawing.Size(127, 23);
            this.FullNameLabel.TabIndex = 0;
            this.FullNameLabel.Text = "Angezeigter Name";
            this.FullNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // EducationGroupBox
            //
            this.EducationGroupBox.Controls.Add(this.SubjectsTextBox);
            this.EducationGroupBox.Controls.Add(this.SubjectsLabel);
            this.EducationGroupBox.Controls.Add(this.SchoolTypeTextBox);
            this.EducationGroupBox.Controls.Add(this.SchoolTypeLabel);
            this.EducationGroupBox.Controls.Add(this.SchoolNameTextBox);
            this.EducationGroupBox.Controls.Add(this.SchoolNameLabel);
            this.EducationGroupBox.Controls.Add(this.SpecialFunctionsTextBox);
            this.EducationGroupBox.Controls.Add(this.SpecialFunctionsLabel);
            this.EducationGroupBox.Controls.Add(this.StatusTextBox);
            this.EducationGroupBox.Controls.Add(this.StatusLabel);
            this.EducationGroupBox.Location = new System.Drawing.Point(416, 12);
            this.EducationGroupBox.Name = "EducationGroupBox";
            this.EducationGroupBox.Size = new System.Drawing.Size(385, 146);
            this.EducationGroupBox.TabIndex = 1;
            this.EducationGroupBox.TabStop = false;
            this.EducationGroupBox.Text = "Ausbildung/Beruf";
            //
            // SubjectsTextBox
            //
            this.SubjectsTextBox.Location = new System.Drawing.Point(139, 113);
            this.SubjectsTextBox.Name = "SubjectsTextBox";
            this.SubjectsTextBox.Size = new System.Drawing.Size(240, 20);
            this.SubjectsTextBox.TabIndex = 11;
            //
            // SubjectsLabel
            //
            this.SubjectsLabel.Location = new System.Drawing.Point(6, 108);
            this.SubjectsLabel.Name = "SubjectsLabel";
            this.SubjectsLabel.Size = new System.Drawing.Size(127, 23);
            this.SubjectsLabel.TabIndex = 10;
            this.SubjectsLabel.Text = "Fächer";
            this.SubjectsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // SchoolTypeTextBox
            //
            this.SchoolTypeTextBox.Location = new System.Drawing.Point(140, 88);
            this.SchoolTypeTextBox.Name = "SchoolTypeTextBox";
            this.SchoolTypeTextBox.Size = new System.Drawing.Size(240, 20);
            this.SchoolTypeTextBox.TabIndex = 7;
            //
            // SchoolTypeLabel
            //
            this.SchoolTypeLabel.Location = new System.Drawing.Point(6, 85);
            this.SchoolTypeLabel.Name = "SchoolTypeLabel";
            this.SchoolTypeLabel.Size = new System.Drawing.Size(127, 23);
            this.SchoolTypeLabel.TabIndex = 6;
            this.SchoolTypeLabel.Text = "Schultyp";
            this.SchoolTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // SchoolNameTextBox
            //
            this.SchoolNameTextBox.Location = new System.Drawing.Point(139, 64);
            this.SchoolNameTextBox.Name = "SchoolNameTextBox";
            this.SchoolNameTextBox.Size = new System.Drawing.Size(240, 20);
            this.SchoolNameTextBox.TabIndex = 5;
            //
            // SchoolNameLabel
            //
            this.SchoolNameLabel.Location = new System.Drawing.Point(7, 62);
            this.SchoolNameLabel.Name = "SchoolNameLabel";
            this.SchoolNameLabel.Size = new System.Drawing.Size(127, 23);
            this.SchoolNameLabel.TabIndex = 4;
            this.SchoolNameLabel.Text = "Schulname";
            this.SchoolNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // SpecialFunctionsTextBox
            //
            this.SpecialFunctionsTextBox.Location = new System.Drawing.Point(139, 42);
            this.SpecialFunctionsTextBox.Name = "SpecialFunctionsTextBox";
            this.SpecialFunctionsTextBox.Size = new System.Drawing.Size(240, 20);
            this.SpecialFunctionsTextBox.TabIndex = 3;
            //
            // SpecialFunctionsLabel
            //
            this.SpecialFunctionsLabel.Location = new System.Drawing.Point(6, 39);
            this.SpecialFunctionsLabel.Name = "SpecialFunctionsLabel";
            this.SpecialFunctionsLabel.Size = new System.Drawing.Size(127, 23);
            this.SpecialFunctionsLabel.TabIndex = 2;
            this.SpecialFunctionsLabel.Text = "Besondere Funktionen";
            this.SpecialFunctionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // StatusTextBox
            //
            this.StatusTextBox.Location = new System.Drawing.Point(139, 19);
            this.StatusTextBox.Name = "StatusTextBox";
            this.StatusTextBox.Size = new System.Drawing.Size(240, 20);
            this.StatusTextBox.TabIndex = 1;
            //
            // StatusLabel
            //
            this.StatusLabel.Location = new System.Drawing.Point(6, 16);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(127, 23);
            this.StatusLabel.TabIndex = 0;
            this.StatusLabel.Text = "Status / Beruf";
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // InterestsGroupBox
            //
            this.InterestsGroupBox.Controls.Add(this.NotesTextBox);
            this.InterestsGroupBox.Controls.Add(this.NotesLabel);
            this.InterestsGroupBox.Controls.Add(this.HobbysTextBox);
            this.InterestsGroupBox.Controls.Add(this.HobbysLabel);
            this.InterestsGroupBox.Location = new System.Drawing.Point(417, 164);
            this.InterestsGroupBox.Name = "InterestsGroupBox";
            this.InterestsGroupBox.Size = new System.Drawing.Size(385, 213);
            this.InterestsGroupBox.TabIndex = 2;
            this.InterestsGroupBox.TabStop = false;
            this.InterestsGroupBox.Text = "Interessen";
            //
            // NotesTextBox
            //
            this.NotesTextBox.Location = new System.Drawing.Point(139, 45);
            this.NotesTextBox.Multiline = true;
            this.NotesTextBox.Name = "NotesTextBox";
            this.NotesTextBox.Size = new System.Drawing.Size(240, 160);
            this.NotesTextBox.TabIndex = 3;
            //
            // NotesLabel
            //
            this.NotesLabel.Location = new System.Drawing.Point(6, 42);
            this.NotesLabel.Name = "NotesLabel";
            this.NotesLabel.Size = new System.Drawing.Size(127, 23);
            this.NotesLabel.TabIndex = 2;
            this.NotesLabel.Text = "Weitere Infos";
            this.NotesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // HobbysTextBox
            //
            this.HobbysTextBox.Location = new System.Drawing.Point(139, 19);
            this.HobbysTextBox.Name = "HobbysTextBox";
            this.HobbysTextBox.Size = new System.Drawing.Size(240, 20);
            this.HobbysTextBox.TabIndex = 1;
            //
            // HobbysLabel
            //
            this.HobbysLabel.Location = new System.Drawing.Point(6, 16);
            this.HobbysLabel.Name = "HobbysLabel";
            this.HobbysLabel.Size = new System.Drawing.Size(127, 23);
            this.HobbysLabel.TabIndex = 0;
            this.HobbysLabel.Text = "Hobbys";
            this.HobbysLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // OKButton
            //
            this.OKButton.Location = new System.Drawing.Point(211, 400);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(98, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            //
            // DismissButton
            //
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(496, 400);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(98, 23);
            this.DismissButton.TabIndex = 4;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            //
            // EditProfileForm
            //
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(814, 443);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.InterestsGroupBox);
            this.Controls.Add(this.EducationGroupBox);
            this.Controls.Add(this.PersonalGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditProfileForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Profil bearbeiten";
            this.PersonalGroupBox.ResumeLayout(false);
            this.PersonalGroupBox.PerformLayout();
            this.EducationGroupBox.ResumeLayout(false);
            this.EducationGroupBox.PerformLayout();
            this.InterestsGroupBox.ResumeLayout(false);
            this.InterestsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
