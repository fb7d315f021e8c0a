/*
 * Lets the user edit a profile held as a Hashtable of string keys and saves only what changed. The
 * constructor fills the labels from resources and the boxes from the profile. On OK the form
 * compares each box with the profile, sends one web service request holding the session, options,
 * focus and set_profile steps, and on success writes the changed entries back into CurrentProfile.
 * GetValueForProfileKey is the single lookup used both to fill and to compare, so a key missing
 * from the profile behaves like an empty string. The session id in MainForm.WebweaverConfiguration
 * is read for the request and replaced from the response.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;

namespace Webweaver
{
	public partial class EditProfileForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The Hashtable the caller passed in, not a copy, so entries written here after a
		/// successful save are visible to the caller; an empty table when null was passed.
		/// </summary>
		public Hashtable CurrentProfile;
		
		public EditProfileForm(Hashtable Profile)
		{
			InitializeComponent();
			// The substitution matters because GetValueForProfileKey calls ContainsKey on this
			// field, and OKButtonClick calls it outside its try block.
			CurrentProfile = Profile ?? new Hashtable();
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(EditProfileForm));
			PersonalGroupBox.Text = WebweaverResources.GetString("Webweaver.EditProfileForm.PersonalGroupBox.Text");
			EducationGroupBox.Text = WebweaverResources.GetString("Webweaver.EditProfileForm.EducationGroupBox.Text");
			InterestsGroupBox.Text = WebweaverResources.GetString("Webweaver.EditProfileForm.InterestsGroupBox.Text");
			OKButton.Text = WebweaverResources.GetString("OKButton.Text");
			DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
			this.Text = WebweaverResources.GetString("Webweaver.EditProfileFormTitle.Text");
			// Items are added in this order on purpose: the first item gets index 0 and the second
			// index 1, and that index, as a string, is the stored gender value.
			GenderComboBox.Items.Add(WebweaverResources.GetString("Webweaver.Gender.Female.Text"));
			GenderComboBox.Items.Add(WebweaverResources.GetString("Webweaver.Gender.Male.Text"));

			// With no profile, every box stays empty, the gender list has no selection, and the
			// field labels keep the text set in InitializeComponent.
			if (Profile == null) return;

			FullNameLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Fullname.Text");
			FullNameTextBox.Text = this.GetValueForProfileKey("fullname");
			TitleLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Title.Text");
			TitleTextBox.Text = this.GetValueForProfileKey("title");
			FirstNameLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Firstname.Text");
			FirstNameTextBox.Text = this.GetValueForProfileKey("firstname");
			NameLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Lastname.Text");
			NameTextBox.Text = this.GetValueForProfileKey("lastname");
			GenderLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Gender.Text");
			// An empty or missing gender leaves the list unselected; "0" selects index 0; any
			// other value, for example "1", selects index 1.
			if(!this.GetValueForProfileKey("gender").Equals(""))
			{
				if(this.GetValueForProfileKey("gender").Equals("0"))
				{
					GenderComboBox.SelectedIndex = 0;
				}
				else
				{
					GenderComboBox.SelectedIndex = 1;
				}
			}
			BirthdayLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Birthday.Text");
			BirthdayTextBox.Text = this.GetValueForProfileKey("birthday");
			PostcodeLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homepostalcode.Text");
			PostalCodeTextBox.Text = this.GetValueForProfileKey("homepostalcode");
			HomeLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homecity.Text");
			HomeTextBox.Text = this.GetValueForProfileKey("homecity");
			CountryLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homestate.Text");
			CountryTextBox.Text = this.GetValueForProfileKey("homestate");
			PhoneLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homephone.Text");
			PhoneTextBox.Text = this.GetValueForProfileKey("homephone");
			FaxLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Homefax.Text");
			FaxTextBox.Text = this.GetValueForProfileKey("homefax");
			MobilePhoneLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Mobilephone.Text");
			MobilePhoneTextBox.Text = this.GetValueForProfileKey("mobilephone");
			EmailLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Emailaddress.Text");
			EmailTextBox.Text = this.GetValueForProfileKey("emailaddress");
			WebsiteLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Webpage.Text");
			WebsiteTextBox.Text = this.GetValueForProfileKey("webpage");
			StatusLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Jobtitle.Text");
			StatusTextBox.Text = this.GetValueForProfileKey("jobtitle");
			SpecialFunctionsLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Jobtitle2.Text");
			SpecialFunctionsTextBox.Text = this.GetValueForProfileKey("jobtitle2");
			SchoolNameLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Company.Text");
			SchoolNameTextBox.Text = this.GetValueForProfileKey("company");
			SchoolTypeLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Companytype.Text");
			SchoolTypeTextBox.Text = this.GetValueForProfileKey("companytype");
			SubjectsLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Subjects.Text");
			SubjectsTextBox.Text = this.GetValueForProfileKey("subjects");
			HobbysLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Hobby.Text");
			HobbysTextBox.Text = this.GetValueForProfileKey("hobby");
			NotesLabel.Text = WebweaverResources.GetString("Webweaver.ShowProfileForm.Notes.Text");
			NotesTextBox.Text = this.GetValueForProfileKey("notes");
		}

		void OKButtonClick(object sender, EventArgs e)
		{
			// Holds only fields whose box text differs from the profile's value. For example, if
			// "homefax" is missing and the fax box is left empty, "" equals "" and nothing is sent
			// for it.
			Hashtable NewProfileData = new Hashtable();

			if(!this.FullNameTextBox.Text.Equals(this.GetValueForProfileKey("fullname")))
			{
				NewProfileData.Add("fullname", this.FullNameTextBox.Text);
			}
			if(!this.TitleTextBox.Text.Equals(this.GetValueForProfileKey("title")))
			{
				NewProfileData.Add("title", this.TitleTextBox.Text);
			}
			if(!this.FirstNameTextBox.Text.Equals(this.GetValueForProfileKey("firstname")))
			{
				NewProfileData.Add("firstname", this.FirstNameTextBox.Text);
			}
			if(!this.NameTextBox.Text.Equals(this.GetValueForProfileKey("lastname")))
			{
				NewProfileData.Add("lastname", this.NameTextBox.Text);
			}
			// SelectedIndex -1 means no selection, and then gender is never sent. With index 1
			// selected and a stored "1", the strings match and gender is left out.
			if(this.GenderComboBox.SelectedIndex != -1 && !this.GenderComboBox.SelectedIndex.ToString().Equals(this.GetValueForProfileKey("gender")))
			{
				NewProfileData.Add("gender", this.GenderComboBox.SelectedIndex.ToString());
			}
			if(!this.BirthdayTextBox.Text.Equals(this.GetValueForProfileKey("birthday")))
			{
				NewProfileData.Add("birthday", this.BirthdayTextBox.Text);
			}
			if(!this.PostalCodeTextBox.Text.Equals(this.GetValueForProfileKey("homepostalcode")))
			{
				NewProfileData.Add("homepostalcode", this.PostalCodeTextBox.Text);
			}
			if(!this.HomeTextBox.Text.Equals(this.GetValueForProfileKey("homecity")))
			{
				NewProfileData.Add("homecity", this.HomeTextBox.Text);
			}
			if(!this.CountryTextBox.Text.Equals(this.GetValueForProfileKey("homestate")))
			{
				NewProfileData.Add("homestate", this.CountryTextBox.Text);
			}
			if(!this.PhoneTextBox.Text.Equals(this.GetValueForProfileKey("homephone")))
			{
				NewProfileData.Add("homephone", this.PhoneTextBox.Text);
			}
			if(!this.FaxTextBox.Text.Equals(this.GetValueForProfileKey("homefax")))
			{
				NewProfileData.Add("homefax", this.FaxTextBox.Text);
			}
			if(!this.MobilePhoneTextBox.Text.Equals(this.GetValueForProfileKey("mobilephone")))
			{
				NewProfileData.Add("mobilephone", this.MobilePhoneTextBox.Text);
			}
			if(!this.EmailTextBox.Text.Equals(this.GetValueForProfileKey("emailaddress")))
			{
				NewProfileData.Add("emailaddress", this.EmailTextBox.Text);
			}
			if(!this.WebsiteTextBox.Text.Equals(this.GetValueForProfileKey("webpage")))
			{
				NewProfileData.Add("webpage", this.WebsiteTextBox.Text);
			}
			if(!this.StatusTextBox.Text.Equals(this.GetValueForProfileKey("jobtitle")))
			{
				NewProfileData.Add("jobtitle", this.StatusTextBox.Text);
			}
			if(!this.SpecialFunctionsTextBox.Text.Equals(this.GetValueForProfileKey("jobtitle2")))
			{
				NewProfileData.Add("jobtitle2", this.SpecialFunctionsTextBox.Text);
			}
			if(!this.SchoolNameTextBox.Text.Equals(this.GetValueForProfileKey("company")))
			{
				NewProfileData.Add("company", this.SchoolNameTextBox.Text);
			}
			if(!this.SchoolTypeTextBox.Text.Equals(this.GetValueForProfileKey("companytype")))
			{
				NewProfileData.Add("companytype", this.SchoolTypeTextBox.Text);
			}
			if(!this.SubjectsTextBox.Text.Equals(this.GetValueForProfileKey("subjects")))
			{
				NewProfileData.Add("subjects", this.SubjectsTextBox.Text);
			}
			if(!this.HobbysTextBox.Text.Equals(this.GetValueForProfileKey("hobby")))
			{
				NewProfileData.Add("hobby", this.HobbysTextBox.Text);
			}
			if(!this.NotesTextBox.Text.Equals(this.GetValueForProfileKey("notes")))
			{
				NewProfileData.Add("notes", this.NotesTextBox.Text);
			}

			// Each step is an array of name/value pairs with the method pair first; the steps are
			// sent in this order: session, serialized output, profile focus, then set_profile.
			string[][][] WebserviceCall = new string[][][]
				{new string[][]{new string[]{"method","set_session"},new string[]{"session_id", MainForm.WebweaverConfiguration.SessionId}},
				 new string[][]{new string[]{"method","set_options"},new string[]{"output", "serialized"}},
				 new string[][]{new string[]{"method","set_focus"},new string[]{"object", "profile"}},
				 new string[][]{new string[]{"method","set_profile"}}};
			// Grows only the set_profile step, so slot 0 keeps its method pair and slots 1 to
			// Count take the changed fields. With three changes it has four pairs; with none it
			// carries only the method pair.
			Array.Resize(ref WebserviceCall[3], 1 + NewProfileData.Count);
			int i = 1;
			// Hashtable enumeration order is unspecified, so the order of the fields inside
			// set_profile is too.
			foreach (DictionaryEntry entry in NewProfileData)
			{
				WebserviceCall[3][i] = new string[]{entry.Key.ToString(), entry.Value.ToString()};
				i++;
			}

			try
			{
				HandleWebWeaverWebServiceResponseClass WebServiceResponse = null;
				WebServiceCallerClass WebServiceConnector = new WebServiceCallerClass();
				WebServiceResponse = new HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceConnector.RequestFunctionFromWebServiceResultObject(WebserviceCall));

				// The result is first compared with the boolean true; any other value falls
				// through to the comparisons with the strings RETRY, RESUME, ERROR and FATAL.
				if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals(true))
				{
					// The server returns a session id that replaces the stored one, so later
					// requests use the new value.
					MainForm.WebweaverConfiguration.SessionId = (string)WebServiceResponse.GetParameterValueFromHashTable("session_id");
					foreach (DictionaryEntry entry in NewProfileData)
					{
						// Hashtable.Add throws when the key already exists, and Remove on a
						// missing key does nothing, so the pair of calls acts as an overwrite.
						try
						{
							//prevent exceptions if there are duplicate entries in the HashTable
							this.CurrentProfile.Remove(entry.Key);
						}
						catch(Exception)
						{
							//in that case just ignore the exception and go on
						}
						this.CurrentProfile.Add(entry.Key, entry.Value);
					}
					this.DialogResult = DialogResult.OK;
				}
				else
				{
					if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						// Runs the whole handler again: the diff is rebuilt against the still
						// unchanged CurrentProfile and resent with the current session id.
						// DialogResult is set to OK after that nested call returns.
						this.OKButtonClick(sender, e);
						this.DialogResult = DialogResult.OK;
					}
					if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{}
					// ERROR and FATAL are handled alike: the server's error code is turned into a
					// message by WebweaverErrorMessagesClass and the dialog result becomes Cancel.
					if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string ErrorMessageString = (string)WebServiceResponse.GetParameterValueFromHashTable("error");
						ResourceManager WebweaverResources = new ResourceManager(typeof(EditProfileForm));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageString), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.DialogResult = DialogResult.Cancel;
					}
					if (WebServiceResponse.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string ErrorMessageString = (string)WebServiceResponse.GetParameterValueFromHashTable("error");
						ResourceManager WebweaverResources = new ResourceManager(typeof(EditProfileForm));
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorMessageString), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.DialogResult = DialogResult.Cancel;
					}
				}
			}
			catch(Exception ex)
			{
				// Any exception from the request, a cast or the response handling lands here. The
				// early return skips Hide, so the form stays open with its edits and the user can
				// press OK again or cancel.
				ResourceManager WebweaverResources = new ResourceManager(typeof(EditProfileForm));
				MessageBox.Show(ex.Message, WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Reached after every handled response, including RESUME, which leaves DialogResult as
			// it was.
			this.Hide();
		}

		void DismissButtonClick(object sender, EventArgs e)
		{
			// The designer gives this button DialogResult.Cancel and makes it the form's
			// CancelButton, so the caller sees Cancel; this handler only hides the form.
			this.Hide();
		}
		
		/// <summary>
		/// Returns the value's ToString for a present key and "" otherwise. For example, with
		/// {"title": "Dr."} the key "title" gives "Dr." and the key "notes" gives "".
		/// </summary>
		string GetValueForProfileKey(string Key)
		{
			string Result = "";
			if(this.CurrentProfile.ContainsKey(Key))
			{
				 Result = this.CurrentProfile[Key].ToString();
			}
			return(Result);
		}
	}
}
