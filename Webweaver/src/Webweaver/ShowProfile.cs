/*
 * Loads a profile from the web service when the form is built and shows its fields as label/value
 * rows in a list view. GetWebweaverProfile fills the profiles dictionary and refreshes the shared
 * session id, and ShowProfileForm turns that dictionary into rows. After a confirmed edit in
 * EditProfile the dictionary is replaced and the rows are rebuilt. The profiles field is the only
 * state these methods share. The edit button is hidden when the configured user base rights
 * contain "profile".
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using static PriveTix.ConfigurationClass;
using MideTec;
using PriveTix;

#endregion

namespace Webweaver
{
    public partial class ShowProfile : Form
    {
        /// <summary>
        /// Profile fields keyed by field name, all as strings; null until GetWebweaverProfile
        /// succeeds, then replaced as a whole after a confirmed edit.
        /// </summary>
        Dictionary<string, string> profiles;
        TextBox editBox = new TextBox();

        /// <summary>
        /// The web request runs directly inside the constructor, so creating the form waits until
        /// the service answers or the call fails.
        /// </summary>
        public ShowProfile()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // The fetch has to come before ShowProfileForm; while profiles is still null that
            // method shows an empty list.
            GetWebweaverProfile();
            ShowProfileForm();
            
            // The loop does not stop at the first match; later matches change nothing.
            foreach(string userBaseRight in WebweaverConfiguration.userBaseRights)
            {
                if (userBaseRight=="profile")
                    EditProfileButton.Visible = false;
            }
            EditProfileButton.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.EditProfileButton.Text");
            this.Text = WebweaverResources.GetString("Webweaver.ShowProfileFormTitle.Text");
            OKButton.Text = WebweaverResources.GetString("OKButton.Text");
        }

        /// <summary>
        /// Asks the web service for the profile with a four-part request: the session id, empty
        /// options, focus on "profile", and the method name get_profile.
        /// </summary>
        void GetWebweaverProfile()
        {
            string[][][] aryOptionsToSend = new string[4][][];
            aryOptionsToSend[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
            aryOptionsToSend[1] =
                DataTypes.SetOptions("");
            aryOptionsToSend[2] = DataTypes.SetFocus("profile","");
            // The method part is built directly as a single key/value pair instead of through a
            // DataTypes helper.
            aryOptionsToSend[3] = new string[1][];
            aryOptionsToSend[3][0] = new string[] {"method","get_profile"};
            
            try
            {
                WebServiceCaller wsCaller = new WebServiceCaller();
                
                HandleWebWeaverWebServiceResponse wsCallerResponse = new HandleWebWeaverWebServiceResponse((Hashtable)wsCaller.RequestFunctionFromWebServiceResultObject(aryOptionsToSend));
                // When the response's result flag is false, neither the session id nor profiles is
                // touched, so the form keeps its previous data or stays empty.
                if (wsCallerResponse.GetParameterBoolFromHashTable("result")) {
					// The returned session id replaces the shared one, so later requests use it.
					WebweaverConfiguration.sessionId = (string)wsCallerResponse.GetParameterValueFromHashTable("session_id");
					// The Hashtable becomes a string dictionary by calling ToString on every key
					// and value, so non-string values arrive in their ToString form.
					profiles = ((Hashtable)wsCallerResponse.GetParameterValueFromHashTable("profile")).Cast<DictionaryEntry>().ToDictionary(d => d.Key.ToString(), d => d.Value.ToString());
                }
            }
            catch (Exception ex)
            {
            	// Failures are written to debug output and shown. The form then opens with an
            	// empty list.
            	Debug.WriteLine(ex.Message+Environment.NewLine+ex.StackTrace);
            	MessageBox.Show(ex.Message, WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Returns the field's value, or an empty string when the key is absent, so callers treat
        /// missing and empty fields alike. It expects profiles to be non-null, which
        /// ShowProfileForm checks before calling it.
        /// </summary>
        string GetValueForProfileKey(string Key)
        {
        	if (this.profiles.ContainsKey(Key))
        		return this.profiles[Key];
        	return string.Empty;
        }
        
        void Button1Click(object sender, EventArgs e)
        {
            // Hides the form and processes pending window messages so it disappears before the
            // handler returns. The OK button's DialogResult ends a modal showing.
            this.Hide();
            Application.DoEvents();
        }

        /// <summary>
        /// Opens the edit dialog on the current dictionary, which is still null if loading failed.
        /// </summary>
        void EditProfileButtonClick(object sender, EventArgs e)
        {
            // The using block disposes the edit dialog once its result and CurrentProfile have
            // been read.
            using (EditProfile profileEdit = new EditProfile(profiles))
            {
                // Only an OK result takes the edited profile and redraws the list; any other
                // result leaves both as they were.
                if (profileEdit.ShowDialog() == DialogResult.OK)
                {
                    this.profiles = profileEdit.CurrentProfile;
                    ShowProfileForm();
                }
            }
        }

        /// <summary>
        /// Rebuilds the rows from profiles. Each known field gets a row with a localized label and
        /// its value, but only when the value is non-empty. The fixed order of checks makes three
        /// groups, separated by blank rows: personal and contact data, job data, then hobby and
        /// notes.
        /// </summary>
        void ShowProfileForm()
        {
        	// Clearing first lets the method run again after an edit without duplicating rows.
        	this.ProfileListView.Items.Clear();
        	if (this.profiles != null) {
				// One array is reused for every row. Each ListViewItem builds its own subitems
				// from the strings, so overwriting the array later leaves rows already added
				// unchanged.
				string[] lviArray = new string[2];
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("fullname"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Fullname.Text");
					lviArray[1] = GetValueForProfileKey("fullname");
					ListViewItem fullnameListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(fullnameListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("title"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Title.Text");
					lviArray[1] = GetValueForProfileKey("title");
					ListViewItem titleListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(titleListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("firstname"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Firstname.Text");
					lviArray[1] = GetValueForProfileKey("firstname");
					ListViewItem firstnameListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(firstnameListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("lastname"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Lastname.Text");
					lviArray[1] = GetValueForProfileKey("lastname");
					ListViewItem lastnameListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(lastnameListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("gender"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Gender.Text");
					// Only the exact value "0" shows the female label; any other non-empty value,
					// such as "1" or "m", shows the male label.
					if (GetValueForProfileKey("gender") == "0")
						lviArray[1] = WebweaverResources.GetString("Webweaver.Gender.Female.Text");
					else
						lviArray[1] = WebweaverResources.GetString("Webweaver.Gender.Male.Text");
					ListViewItem genderListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(genderListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("birthday"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Birthday.Text");
					lviArray[1] = GetValueForProfileKey("birthday");
					ListViewItem birthdayListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(birthdayListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("homepostalcode"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homepostalcode.Text");
					lviArray[1] = GetValueForProfileKey("homepostalcode");
					ListViewItem homepostalcodeListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(homepostalcodeListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("homecity"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homecity.Text");
					lviArray[1] = GetValueForProfileKey("homecity");
					ListViewItem homecityListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(homecityListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("homestate"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homestate.Text");
					lviArray[1] = GetValueForProfileKey("homestate");
					ListViewItem homestateListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(homestateListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("homephone"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homephone.Text");
					lviArray[1] = GetValueForProfileKey("homephone");
					ListViewItem homephoneListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(homephoneListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("homefax"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homefax.Text");
					lviArray[1] = GetValueForProfileKey("homefax");
					ListViewItem homefaxListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(homefaxListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("mobilephone"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Mobilephone.Text");
					lviArray[1] = GetValueForProfileKey("mobilephone");
					ListViewItem mobilephoneListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(mobilephoneListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("emailaddress"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Emailaddress.Text");
					lviArray[1] = GetValueForProfileKey("emailaddress");
					ListViewItem emailaddressListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(emailaddressListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("webpage"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Webpage.Text");
					lviArray[1] = GetValueForProfileKey("webpage");
					ListViewItem webpageListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(webpageListviewItem);
				}
				
				// empty separator row
				lviArray[0] = string.Empty;
				lviArray[1] = string.Empty;
				// This blank row is added even when no field in the neighbouring groups has a
				// value, so a profile with every field empty still shows two blank rows.
				ListViewItem listViewEmptyItem = new ListViewItem(lviArray);
				ProfileListView.Items.Add(listViewEmptyItem);
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("jobtitle"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Jobtitle.Text");
					lviArray[1] = GetValueForProfileKey("jobtitle");
					ListViewItem jobtitleListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(jobtitleListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("jobtitle2"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Jobtitle2.Text");
					lviArray[1] = GetValueForProfileKey("jobtitle2");
					ListViewItem jobtitle2ListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(jobtitle2ListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("company"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Company.Text");
					lviArray[1] = GetValueForProfileKey("company");
					ListViewItem companyListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(companyListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("companytype"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Companytype.Text");
					lviArray[1] = GetValueForProfileKey("companytype");
					ListViewItem companytypeListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(companytypeListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("subjects"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Subjects.Text");
					lviArray[1] = GetValueForProfileKey("subjects");
					ListViewItem subjectsListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(subjectsListviewItem);
				}
				
				// empty separator row
				lviArray[0] = string.Empty;
				lviArray[1] = string.Empty;
				listViewEmptyItem = new ListViewItem(lviArray);
				ProfileListView.Items.Add(listViewEmptyItem);
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("hobby"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Hobby.Text");
					lviArray[1] = GetValueForProfileKey("hobby");
					ListViewItem hobbyListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(hobbyListviewItem);
				}
				
				if (!string.IsNullOrEmpty(GetValueForProfileKey("notes"))) {
					lviArray[0] = WebweaverResources.GetString("Webweaver.ShowProfileForm.Notes.Text");
					lviArray[1] = GetValueForProfileKey("notes");
					ListViewItem notesListviewItem = new ListViewItem(lviArray);
					ProfileListView.Items.Add(notesListviewItem);
				}
			}
        	// Both columns are fitted to their widest entry, also when the list is empty because
        	// profiles is null.
        	this.ProfileListView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        	this.ProfileListView.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        }
    }
}
