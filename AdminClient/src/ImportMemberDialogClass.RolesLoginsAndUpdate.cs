using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.Net.Security;
using Microsoft.Win32;
using System.Threading;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using ImportExport; 
using System.Globalization;
using System.Data;

namespace AdminClient
{
	/// <summary>
	/// Summary description for ImportMemberDialogClass.
	/// </summary>
	public partial class ImportMemberDialogClass : System.Windows.Forms.Form
	{
		private void RoleComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			ImportRoleComboBoxItemClass RoleComboBoxItem = (ImportRoleComboBoxItemClass)RoleComboBox.SelectedItem;
			
			//set Role to choosen role of combo box
			SelectedRole = RoleComboBoxItem.RoleId;
			DummyUser.RoleNumber = SelectedRole;

			//Load Resources
			Webweaver.WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
			
			//Add Role name
			DummyUser.Role = RoleComboBoxItem.RoleName;

			//Set Quotas for new role
			for(int i=0;i<=DefaultQuotasList.Count-1;i++)
			{
				DefaultQuotasEntryClass DefaultQuotasEntry = (DefaultQuotasEntryClass)DefaultQuotasList[i];

				// If several entries match the role, the last match wins. The same applies to the
				// rights loops below.
				if(DefaultQuotasEntry.RoleId.Equals(DummyUser.RoleNumber))
				{
					DummyUser.MailQuota = DefaultQuotasEntry.MailQuota;
					DummyUser.WebQuota = DefaultQuotasEntry.WebQuota;
					DummyUser.FileQuota = DefaultQuotasEntry.FileQuota;
					DummyUser.ImageQuota = DefaultQuotasEntry.ImageQuota;
					DummyUser.ExternalQuota = DefaultQuotasEntry.ExternalQuota;
					// Reading WikiQuota is wrapped separately, so a failure there keeps the other
					// quotas that were already copied.
					try
					{
					DummyUser.WikiQuota = DefaultQuotasEntry.WikiQuota;
					}
					catch(Exception)
					{
					}
				}		

			}

			//set BaseRights
			for(int i=0;i<=DefaultBaseRightsList.Count -1 ;i++)
			{
				DefaultBaseRightsEntryClass DefaultBaseRightsEntry = (DefaultBaseRightsEntryClass)DefaultBaseRightsList[i];
				if(DefaultBaseRightsEntry.RoleId.Equals(DummyUser.RoleNumber))
				{	
					DummyUser.BaseRights  = DefaultBaseRightsEntry.BaseRights;
				}
			}

			//set MemberRights
			for(int i=0;i<=DefaultMemberRightsList.Count -1 ;i++)
			{
				DefaultMemberRightsEntryClass DefaultMemberRightsEntry = (DefaultMemberRightsEntryClass)DefaultMemberRightsList[i];
				if(DefaultMemberRightsEntry.MemberType.Equals(DummyUser.RoleNumber))
				{	

					// Only entries whose RoleId is 16 are used for the member rights.
					if(DefaultMemberRightsEntry.RoleId.Equals(16)) //16==student
					{
						DummyUser.MemberRights  = DefaultMemberRightsEntry.MemberRights;
					}
				}
			}

			//find out if Role has mappings
			bool RoleHasMappings = false;
			for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count-1;i++)
			{
				RoleEntryClass Role = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
				if(Role.RoleName.Equals(RoleComboBoxItem.RoleName)&& Role.CanHaveMappings.Equals(true))
				{
					//found the right role so no further search is needed
					RoleHasMappings = true;
				}
			}

			if(RoleHasMappings.Equals(true))
			{
				MappingComboBox.Visible = true;
				MappingGroupBox.Visible = true;
					
				//Fill MappingCombo with informations
				MappingComboBox.Items.Clear();
				MappingComboBox.Text ="";
				// Sorted is switched on while filling and off again afterwards, so the "no
				// mapping" entry inserted at index 0 stays first and is not sorted in.
				MappingComboBox.Sorted = true;

				//Fill MappingBCombo with Informations
				MappingBComboBox.Items.Clear();
				MappingBComboBox.Text ="";
				MappingBComboBox.Sorted = true;

				int MappingType = RoleComboBoxItem.RoleId;
			
				for(int i=0;i<=WebweaverUserClass.MappingArrayList.Count-1;i++)
				{
					MappingEntryClass Mapping = (MappingEntryClass)WebweaverUserClass.MappingArrayList[i];
					if(Mapping.Type.Equals(MappingType))
					{
						if(Mapping.SubType.Equals(1))
						{
							MappingComboBox.Items.Add(Mapping.Name);
						}
						
						if(Mapping.SubType.Equals(2))
						{
							MappingBComboBox.Items.Add(Mapping.Name);
						}
					}
				}

				MappingComboBox.Sorted = false;
				MappingBComboBox.Sorted = false;

				MappingComboBox.Items.Insert(0,WebweaverResources.GetString("Admin.NoMapping.Text"));
				MappingBComboBox.Items.Insert(0,WebweaverResources.GetString("Admin.NoMapping.Text"));
				MappingComboBox.SelectedIndex=0;

				// Item 0 is the "no mapping" entry, so more than one item means the role has real
				// B mappings. Without them only the A option stays available.
				if(MappingBComboBox.Items.Count>1)
				{
					MappingBComboBox.Visible = true;
					MappingBComboBox.SelectedIndex=0;

					OnlyAMappingRadioButton.Enabled=true;
					OnlyAMappingRadioButton.Checked=true;
					OnlyBMappingRadioButton.Enabled=true;
					BothMappingRadioButton.Enabled=true;
				}
				else
				{
					MappingBComboBox.Visible = false;
					OnlyAMappingRadioButton.Enabled=false;
					OnlyAMappingRadioButton.Checked=true;
					OnlyBMappingRadioButton.Enabled=false;
					BothMappingRadioButton.Enabled=false;
				}
			}
			else
			{//Hide Mapping ComboBox if Role has no Mappings at all
				MappingComboBox.Visible = false;
				MappingGroupBox.Visible = false;
			}
			// Roles 18 and 19 hide columns 4 onward by setting their width to 0. Other roles
			// restore a width of 100.
			if(RoleComboBoxItem.RoleId.Equals(18)|| RoleComboBoxItem.RoleId.Equals(19))// to hide the quota fields since group and classes have no quotas
			{
				for(int i=4;i<=MemberListView.Columns.Count-1; i++)
				{
					MemberListView.Columns[i].Width=0;
				}
			}
			else
			{
				//to display the quota fields again, when chooseing a new User Role (student, teacher ...)
				for(int i=4;i<=MemberListView.Columns.Count-1; i++)
				{
					MemberListView.Columns[i].Width=100;
				}
			}
			//uncheck the 2 checkboxes: QuotaCheckBox and RightsCheckBox 
			SetQuotasForNewUsersCheckBox.Checked = false;
			SetRightsForNewUsersCheckBox.Checked = false;
		}

		private bool SetRoleComboBox(int RoleId)
		{
			//Dont pass RoleId if User cannot create only one Role AND cannot create userprofiles
			if(RoleId.Equals(-1))		
			{
				//dont pass roleId, but position in arraylist
				if(RoleComboBox.Items.Count>0)
				{
					RoleComboBox.SelectedIndex = 0;
					ImportRoleComboBoxItemClass RoleComboBoxItem = (ImportRoleComboBoxItemClass)RoleComboBox.Items[0];
					SelectedRole = RoleComboBoxItem.RoleId;
					return true;
				}
				else
				{
					return false;
				}
			}
			//set RoleComboBox with RoleId
			for(int i=0;i<=RoleComboBox.Items.Count-1;i++)
			{
				ImportRoleComboBoxItemClass RoleComboBoxItem = (ImportRoleComboBoxItemClass)RoleComboBox.Items[i];
				if(RoleComboBoxItem.RoleId.Equals(RoleId))
				{
					RoleComboBox.SelectedIndex=i;
					SelectedRole=RoleId;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// On a match the box is reduced to just that role, so a duplicate can only be imported
		/// with the role of the existing user.
		/// </summary>
		private bool SetRoleComboBoxForDuplicates(int RoleId)
		{
			//set RoleComboBox to Role of user with same name
			for(int i=0;i<=RoleComboBox.Items.Count-1;i++)
			{
				ImportRoleComboBoxItemClass RoleComboBoxItem = (ImportRoleComboBoxItemClass)RoleComboBox.Items[i];
				if(RoleComboBoxItem.RoleId.Equals(RoleId))
				{
					SelectedRole = RoleId;
					RoleComboBox.Items.Clear();
					RoleComboBox.Items.Add(RoleComboBoxItem);
					return true;
				}
			}
			return false;
		}

		private bool IsNumeric(object Expression) 
		{
			bool IsNum;
			Double retNum;
			// Invariant culture with NumberStyles.Any makes the result independent of the machine
			// locale. A single char is converted to a one-character string before parsing.
			IsNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
			return IsNum;
		}

		private string GeneratePassword(int Length)
		{
			
			//generate new password
			try
			{
				// If the generator throws, the fallback is a random password built here.
				return OwnPasswordGeneratorClass.GeneratePassword(Length);
			}
			catch(Exception)
			{
				const string PasswordChars = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";
				int PasswordLength = Length > 0 ? Length : 8;
				byte[] RandomBytes = new byte[PasswordLength];
				new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(RandomBytes);
				StringBuilder Password = new StringBuilder(PasswordLength);
				for(int i=0;i<PasswordLength;i++)
				{
					Password.Append(PasswordChars[RandomBytes[i] % PasswordChars.Length]);
				}
				return Password.ToString();
			}
		}

		public bool IsEmail(string text)
		{ 
			// The match is not anchored, so any text that contains an address-like substring
			// passes.
			string pattern = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"; 
			Match match = Regex.Match(text, pattern); 

			return match.Success;
		}

		private string CreateWebweaverLogin(string FirstName, string Name, int FunctionType)
		{
			try
			{

				string FullName = FirstName + " " + Name;

				//Sets all characters to small letters
				Name = Name.ToLower();
				FirstName = FirstName.ToLower();

				//strips institution out of login
				string dummy = Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"));

				//look for Duplicates
				bool UserFound=false;
				string UserFoundLogin = null;
				for(int i=0;i<=MainForm.WebweaverUserList.Count-1;i++)
				{
					WebweaverUserClass User =(WebweaverUserClass) MainForm.WebweaverUserList[i];
					// Compares only the local part before "@", in lower case, against
					// "firstname.name". For example, "anna.berg@school" matches the inputs Anna
					// and Berg. A login without "@" throws here, and the outer catch then returns
					// "".
					if(User.Login.Substring(0,User.Login.IndexOf("@")).ToLower().Equals(FirstName + "." + Name))
					{
						UserFound=true;
						UserFoundRoleId = User.RoleNumber;
						UserFoundLogin = User.Login;
						break;
					}
					else if(User.FullName.Equals(FullName))//Duplicate means same FullName and same Role
					{
						UserFoundRoleId = User.RoleNumber;
						UserFound = true;
						UserFoundLogin = User.Login;
						break;
					}
				}

				//if User found -> Do something and call function again if needed


				if(UserFound.Equals(true))
				{
					DoubleMemberFormClass DoubleMemberForm = new DoubleMemberFormClass(FullName);
					// A value of 1 marks a recursive call: it forces the suffix-increase path (5)
					// and skips the dialog. Note that this sets the static CheckedFunction for
					// later calls as well.
					if(FunctionType.Equals(1))
					{
						DoubleMemberFormClass.CheckedFunction = 5;
					}
					if(DoubleMemberFormClass.UseSettingForAll.Equals(false) && FunctionType.Equals(0))
					{
						if(DoubleMemberForm.ShowDialog().Equals(DialogResult.OK))
						{
				
						}
					}
					if(DoubleMemberFormClass.CheckedFunction.Equals(1))	//Dont import User
					{
						// "0" tells the caller to skip this member.
						return "0";	//Dont Import and Export User
					}
					else if(DoubleMemberFormClass.CheckedFunction.Equals(2)) //Update User
					{
						DuplicatesFound=true;
						// The "++" prefix marks an update of an existing login, and "+++" marks a
						// move. The caller parses these prefixes, so the two must stay distinct.
						return "++" + UserFoundLogin;
					}
					else if(DoubleMemberFormClass.CheckedFunction.Equals(3)) //Move User
					{
						DuplicatesFound = true;
						return "+++" + UserFoundLogin;
					}
					else if(DoubleMemberFormClass.CheckedFunction.Equals(5)) //Create New User by increasing suffix
					{
						//check if Last Letter of login is a number, so the last letter can simply be increased by one
						//use each last letter of first name and name

						int LastLetterOfNameIndex = 0;
						int LastLetterOfFirstNameIndex = 0;
						
						if(Name.Length >1)
						{
							LastLetterOfNameIndex = Name.Length-2;
						}

						if(FirstName.Length>1)
						{
							LastLetterOfFirstNameIndex = FirstName.Length-2;
						}

						// Checks the second to last character of both names. Single-character
						// names use index 0. If both are digits, the last two characters are
						// treated as a number, for example "berg09" becomes "berg10".
						if(IsNumeric(Name[LastLetterOfNameIndex]).Equals(true) && IsNumeric(FirstName[LastLetterOfFirstNameIndex]).Equals(true))
						{
							//last letter is number in first and last name
							//increase number and update to login
							int TwoLastNumbersOfName = Convert.ToInt32(Name.Substring(Name.Length-2).ToString());
							int TwoLastNumbersOfFirstName = Convert.ToInt32(FirstName.Substring(FirstName.Length-2).ToString());
		
							// A two-digit suffix of 100 cannot be produced from two characters, so
							// this limit only applies to the value before the increment.
							if(TwoLastNumbersOfName.Equals(100) ||TwoLastNumbersOfFirstName.Equals(100))
							{
								//could not find free login since last login is already 100! 
								return "";
							}
						
							TwoLastNumbersOfName++;

							//delete last two letters and update name variable
							Name = Name.Replace(Name.Substring(Name.Length-2),TwoLastNumbersOfName.ToString());

							TwoLastNumbersOfFirstName++;
							FirstName = FirstName.Replace(FirstName.Substring(FirstName.Length-2),TwoLastNumbersOfFirstName.ToString());

							//Is that login also already stored? -> then do that again, until finished
							for(int i=0;i<=MainForm.WebweaverUserList.Count-1;i++)
							{
								WebweaverUserClass User =(WebweaverUserClass) MainForm.WebweaverUserList[i];
								if(User.Login.Substring(0,User.Login.IndexOf("@")).ToLower().Equals(FirstName + "." + Name))
								{
									// The suffixed name is also taken, so recurse with
									// FunctionType 1 to increase the suffix again. If no clash is
									// found, execution falls through to the normalisation below
									// and builds the login.
									return CreateWebweaverLogin(FirstName,Name,1);
								}
							}
						}
						else  
						{
							// Single-digit suffix: "berg1" becomes "berg2". A 9 becomes "10".
							if(IsNumeric(Name[Name.Length-1]).Equals(true) && IsNumeric(FirstName[FirstName.Length-1]).Equals(true))
							{
								//create Login by simply increasing 1 by 1
								int LastNumberOfName = Convert.ToInt32(Name[Name.Length-1].ToString());
								LastNumberOfName++;
								Name = Name.Replace(Name[Name.Length-1].ToString(),LastNumberOfName.ToString());

								int LastNumberOfFirstName = Convert.ToInt32(FirstName[FirstName.Length-1].ToString());
								LastNumberOfFirstName++;
								FirstName = FirstName.Replace(FirstName[FirstName.Length-1].ToString(),LastNumberOfFirstName.ToString());
							
								//Is that login also already stored? -> then do that again, until finished
								for(int i=0;i<=MainForm.WebweaverUserList.Count-1;i++)
								{
									WebweaverUserClass User =(WebweaverUserClass) MainForm.WebweaverUserList[i];
									if(User.Login.Substring(0,User.Login.IndexOf("@")).ToLower().Equals(FirstName + "." + Name))
									{
										return CreateWebweaverLogin(FirstName,Name,1);
									}
								}
							}
							else
							{
								//no number found as last letter -> add number

								Name += "1";
								FirstName += "1";
								//Is that login also already stored? -> then do that again, until finished
								for(int i=0;i<=MainForm.WebweaverUserList.Count-1;i++)
								{
									WebweaverUserClass User =(WebweaverUserClass) MainForm.WebweaverUserList[i];
									if(User.Login.Substring(0,User.Login.IndexOf("@")).ToLower().Equals(FirstName + "." + Name))
									{
										return CreateWebweaverLogin(FirstName,Name,1);
									}
								}
							}
						}
					}
					else if(DoubleMemberFormClass.CheckedFunction.Equals(6)) //create edited Login for new User
					{
						// The edited login from the dialog already has its local part and only
						// gets the institution domain appended. None of the normalisation below
						// applies to it.
						return DoubleMemberForm.CreatedLogin + dummy;
					}
				}
				
				//replaces some weird German characters in name and login
				if(this.ContainsChar(Name,"ä").Equals(true)) Name = Name.Replace("ä","ae");
				if(this.ContainsChar(Name,"ü").Equals(true)) Name = Name.Replace("ü","ue");
				if(this.ContainsChar(Name,"ö").Equals(true)) Name = Name.Replace("ö","oe");
				
				if(this.ContainsChar(FirstName,"ä").Equals(true)) FirstName = FirstName.Replace("ä","ae");
				if(this.ContainsChar(FirstName,"ü").Equals(true)) FirstName = FirstName.Replace("ü","ue");
				if(this.ContainsChar(FirstName,"ö").Equals(true)) FirstName = FirstName.Replace("ö","oe");
				if(this.ContainsChar(FirstName,"ß").Equals(true)) FirstName = FirstName.Replace("ß","ss");
				

				if(this.ContainsChar(Name,"ß").Equals(true)) Name = Name.Replace("ß","ss");


				//Prove for leading "_"
				if(this.ContainsChar(FirstName,"_")) FirstName = FirstName.Replace("_","");
				if(this.ContainsChar(Name,"_")) Name = Name.Replace("_","");

				if(Name.StartsWith("_").Equals(true))
				{
					Name = Name.Remove(0,1);
				}
				if(FirstName.StartsWith("_").Equals(true))
				{
					FirstName = FirstName.Remove(0,1);
				}
				// Only a single leading ".", "/" or "\" is stripped; repeated leading characters
				// remain.
				if(Name.StartsWith(".").Equals(true))
				{
					Name = Name.Remove(0,1);
				}
				if(FirstName.StartsWith(".").Equals(true))
				{
					FirstName = FirstName.Remove(0,1);
				}
				if(Name.StartsWith("/").Equals(true))
				{
					Name = Name.Remove(0,1);
				}
				if(FirstName.StartsWith("/").Equals(true))
				{
					FirstName = FirstName.Remove(0,1);
				}
				if(Name.StartsWith("\\").Equals(true))
				{
					Name = Name.Remove(0,1);
				}
				if(FirstName.StartsWith("\\").Equals(true))
				{
					FirstName = FirstName.Remove(0,1);
				}

				// Quotes and "?" are rejected by throwing. The catch turns this into an empty
				// login, which signals failure to the caller.
				if(FirstName.Contains("\"")|| Name.Contains("\"")|| FirstName.Contains("'")|| Name.Contains("'") || FirstName.Contains("?")|| Name.Contains("?"))
				{
					throw new Exception();
				}
				//Erase accents, like for é, è, ê
				Name = this.RemoveAccents(Name);
				FirstName = this.RemoveAccents(FirstName);
				
				//check Name and FirstName for spaces, and replaces them if found
				if(FirstName.IndexOf(" ").Equals(-1)&& Name.IndexOf(" ").Equals(-1))
				{
					return FirstName + "." + Name +dummy;
				}
				else
				{
					//replaces spaces by "-"
					Name = Name.Replace(" ","-");
					FirstName = FirstName.Replace(" ","-");
					return FirstName + "." + Name +dummy;
				}

			}
			catch(Exception)
			{
				// An empty string is the failure result for every error in this method.
				return "";
			}
		}

		private bool ContainsChar(string SearchString, string Char)
		{
			//search for Char in string
			for(int i=0;i<=SearchString.Length-1;i++)
			{
				if(SearchString[i].ToString().Equals(Char))
				{
					return true;
				}
			}
			return false;
		}

		private string RemoveAccents(string SearchString)
		{
			//This function remove all special characters,
			//e.g. É becomes E 
			//ç becomes c

		    string s = SearchString.Normalize(NormalizationForm.FormD);
		    StringBuilder sb = new StringBuilder();
		
		    for (int i = 0; i < s.Length; i++)
		    {
		        UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(s[i]);
		        if (uc != UnicodeCategory.NonSpacingMark)
		        {
		            sb.Append(s[i]);
		        }
		    }
		    return (sb.ToString());
		}

		/// <summary>
		/// For external imports only role 99 is offered. Otherwise every role with CanCreateUsers
		/// is offered. Both branches always return true.
		/// </summary>
		private bool CreateRoleEntriesForRoleComboBox(bool IsExternalUserImporting) //external users have role 99
		{
			//Adding Roles to ROleComboBox, where User is allowed to add USers to

			if(IsExternalUserImporting.Equals(true))
			{
				for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count -1;i++)
				{
					RoleEntryClass RoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
					if(RoleEntry.RoleId.Equals(99))//99 = external user role
					{
						ImportRoleComboBoxItemClass RoleComboBoxItem = new ImportRoleComboBoxItemClass();
						RoleComboBoxItem.RoleId = RoleEntry.RoleId;
						RoleComboBoxItem.RoleName = RoleEntry.RoleName;
						RoleComboBox.Items.Add(RoleComboBoxItem);
					}
				}
				return true;
			}
			else
			{
				for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count -1;i++)
				{
					RoleEntryClass RoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
					if(RoleEntry.CanCreateUsers.Equals(true))
					{
						//create new element and add it;
						ImportRoleComboBoxItemClass RoleComboBoxItem = new ImportRoleComboBoxItemClass();
						RoleComboBoxItem.RoleId = RoleEntry.RoleId;
						RoleComboBoxItem.RoleName = RoleEntry.RoleName;
						RoleComboBox.Items.Add(RoleComboBoxItem);
					}
				}
				return true;
			}
		}

		private bool UpdateWebweaverUsers(ArrayList UpdateItemList)
		{
			WebweaverUserClass WebweaverUser = new WebweaverUserClass();
			
			ArrayList NewUserGroupsOrClassesArrayList = new ArrayList(); //used for dublications and moving users
			
			int ModRole=0;
			string ModRoleName=null;
			ImportRoleComboBoxItemClass ImportMemberItem = (ImportRoleComboBoxItemClass)RoleComboBox.SelectedItem;
			ModRole = ImportMemberItem.RoleId;
			ModRoleName = ImportMemberItem.RoleName;

			Webweaver.HandleWebWeaverWebServiceResponseClass TheWebServiceResponseClass = null;

			try
			{	
			#region set_session parameters
			string[][][] ArrayOf__method__ParameterStrings = null;

			// Slots 0 to 2 hold the session, options and focus calls; each member to update gets
			// one set_user call from slot 3 on, so member i goes into slot i+3.
			ArrayOf__method__ParameterStrings = new string[3 + UpdateItemList.Count][][];

			ArrayOf__method__ParameterStrings[0] = new string[2][];
			ArrayOf__method__ParameterStrings[1] = new string[2][];
			ArrayOf__method__ParameterStrings[2] = new string[3][];

			ArrayOf__method__ParameterStrings[0][0] = new string[2];
			ArrayOf__method__ParameterStrings[0][0][0] = "method";
			ArrayOf__method__ParameterStrings[0][0][1] = "set_session";

			ArrayOf__method__ParameterStrings[0][1] = new string[2];
			ArrayOf__method__ParameterStrings[0][1][0] = "session_id";
			ArrayOf__method__ParameterStrings[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;


			ArrayOf__method__ParameterStrings[1][0] = new string[2];
			ArrayOf__method__ParameterStrings[1][0][0] = "method";
			ArrayOf__method__ParameterStrings[1][0][1] = "set_options";

			ArrayOf__method__ParameterStrings[1][1] = new string[2];
			ArrayOf__method__ParameterStrings[1][1][0] = "output";
			ArrayOf__method__ParameterStrings[1][1][1] = "serialized";


			ArrayOf__method__ParameterStrings[2][0] = new string[2];
			ArrayOf__method__ParameterStrings[2][0][0] = "method";
			ArrayOf__method__ParameterStrings[2][0][1] = "set_focus";

			ArrayOf__method__ParameterStrings[2][1] = new string[2];
			ArrayOf__method__ParameterStrings[2][1][0] = "login";
			ArrayOf__method__ParameterStrings[2][1][1] = Plugin.PluginClass.Institution;

			ArrayOf__method__ParameterStrings[2][2] = new string[2];
			ArrayOf__method__ParameterStrings[2][2][0] = "object";
			ArrayOf__method__ParameterStrings[2][2][1] = "administration";
			

			#endregion

			for(int i=0;i<=UpdateItemList.Count -1;i++)
			{
				ArrayList UpdateItem = (ArrayList)UpdateItemList[i];


				//first ListViewItem is user, second is listviewitem
				WebweaverUser = (WebweaverUserClass)UpdateItem[0];
				ListViewItem MemberItem = (ListViewItem)UpdateItem[1];

				//Adjust lenght of array in case that no password is added

				if(!MemberItem.SubItems[3].Text.Equals("")){
					ArrayOf__method__ParameterStrings[i+3] = new string[6][];
				}
				else
				{
					ArrayOf__method__ParameterStrings[i+3] = new string[5][];
				}


				ArrayOf__method__ParameterStrings[i+3][0] = new string[2];
				ArrayOf__method__ParameterStrings[i+3][0][0] = "method";
				ArrayOf__method__ParameterStrings[i+3][0][1] = "set_user";

				ArrayOf__method__ParameterStrings[i+3][1] = new string[2];
				ArrayOf__method__ParameterStrings[i+3][1][0] = "login";
				ArrayOf__method__ParameterStrings[i+3][1][1] = WebweaverUser.Login;

				ArrayOf__method__ParameterStrings[i+3][2] = new string[2];
				ArrayOf__method__ParameterStrings[i+3][2][0] = "fullname";
				ArrayOf__method__ParameterStrings[i+3][2][1] = MemberItem.SubItems[0].Text + " " + MemberItem.SubItems[1].Text;
							

				//Mapping 1
				ArrayOf__method__ParameterStrings[i+3][3] = new string[2];
				ArrayOf__method__ParameterStrings[i+3][3][0] = "mapping1";
				ArrayOf__method__ParameterStrings[i+3][3][1] =WebweaverUser.GetMappingNumber(MappingComboBox.SelectedItem.ToString(),ModRole,1).ToString();

				// When MappingBComboBox is not enabled, "0" is sent as mapping2.
				if(MappingBComboBox.Enabled.Equals(true))//Mapping 2 is needed
				{
					ArrayOf__method__ParameterStrings[i+3][4] = new string[2];
					ArrayOf__method__ParameterStrings[i+3][4][0] = "mapping2";
					ArrayOf__method__ParameterStrings[i+3][4][1] =WebweaverUser.GetMappingNumber(MappingBComboBox.SelectedItem.ToString(),ModRole,2).ToString();
				}
				else
				{
					ArrayOf__method__ParameterStrings[i+3][4] = new string[2];
					ArrayOf__method__ParameterStrings[i+3][4][0] = "mapping2";
					ArrayOf__method__ParameterStrings[i+3][4][1] = "0";
				}
				if(!MemberItem.SubItems[3].Text.Equals(""))//PW is needed
				{
					ArrayOf__method__ParameterStrings[i+3][5] = new string[2];
					ArrayOf__method__ParameterStrings[i+3][5][0] = "password";
					ArrayOf__method__ParameterStrings[i+3][5][1] = MemberItem.SubItems[3].Text;
				}
			}

			#region send + receive
			Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
				
			TheWebServiceResponseClass = new Webweaver.HandleWebWeaverWebServiceResponseClass( (Hashtable) WebServiceCaller.RequestFunctionFromWebServiceResultObject(ArrayOf__method__ParameterStrings));
			#endregion

				// A boolean true means every set_user call succeeded; otherwise "result" holds a
				// status string such as RETRY, ERROR or FATAL.
				if(TheWebServiceResponseClass.GetParameterValueFromHashTable("result").Equals(true))
				{
			#region if Result==True
					//delete updated and new users from UserArrayList, so they are not updated and  added again
					for(int i=0;i<=UpdateItemList.Count-1;i++)
					{
						ArrayList UpdateItem = (ArrayList)NewUpdatingUsers[i];
						WebweaverUser = (WebweaverUserClass)UpdateItem[0];	
						MainForm.WebweaverUserList.Remove(WebweaverUser);
					}
					
					//Fill with new values from webweaver
					Hashtable User = null;
					string HashKey = null;
					//Iterate through hierarchically built hashtable to get user entries
					for(int i=0;i<=TheWebServiceResponseClass.GetNumberOfReturnedParameters()-1;i++)//Maximum number of parameters returned
					{
						try
						{
							if(TheWebServiceResponseClass.GetParameterValueFromHashTable("user_"+Convert.ToString(i)).GetType().ToString().Equals("System.Collections.Hashtable"))
							{
								HashKey = "user_"+Convert.ToString(i);
								User = (Hashtable)TheWebServiceResponseClass.GetParameterValueFromHashTable(HashKey);
							
								WebweaverUserClass MemberItem = new WebweaverUserClass(User);
							
								MainForm.WebweaverUserList.Add(MemberItem);
							}
						}
						catch(Exception Exc)
						{
							Exc.Message.ToString();
						}
					}

					//Move users in case of user-exists-and-want-to-move

					//Get MemberGroups/Classes for each User
					ArrayList RemoveFromGroupArrayList = new ArrayList();
					for(int i=0;i<=UpdateItemList.Count-1;i++)
					{
						ArrayList UpdateItem = (ArrayList)UpdateItemList[i];
						WebweaverUser = (WebweaverUserClass)UpdateItem[0];	

						//to speed up global report, this function was build
						//one larger query gets executed, with results stored in an XML structure
						this.MemberOfArrayList = WebweaverUserClass.GetUserMemberInformation(WebweaverUser.Login);
					
						//Go through Main.UserArrayList, which contains the updated users, and check for groups
						for(int j=0;j<=MainForm.WebweaverUserList.Count-1;j++)
						{
							//check only for groups and classes (18=Groups, 19=Classes)
							
							WebweaverUserClass TempWebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[j];

							if(TempWebweaverUser.GetUserRoleId(TempWebweaverUser.Role).Equals(18))
							{
								//check if GroupUser is member of User in UpdateItemList
								if(this.IsMemberOfGroupOrClass(TempWebweaverUser.Login,WebweaverUser).Equals(true))
								{
									ArrayList RemoveFromGroupDetails = new ArrayList();
									RemoveFromGroupDetails.Add(TempWebweaverUser.Login);
									RemoveFromGroupDetails.Add(WebweaverUser.Login);
									RemoveFromGroupArrayList.Add(RemoveFromGroupDetails);
								}
							}
							if(TempWebweaverUser.GetUserRoleId(TempWebweaverUser.Role).Equals(19))
							{
								//check if GroupUser is member of User in UpdateItemList
								if(this.IsMemberOfGroupOrClass(TempWebweaverUser.Login,WebweaverUser).Equals(true))
								{
									ArrayList RemoveFromGroupDetails = new ArrayList();
									RemoveFromGroupDetails.Add(TempWebweaverUser.Login);
									RemoveFromGroupDetails.Add(WebweaverUser.Login);
									RemoveFromGroupArrayList.Add(RemoveFromGroupDetails);
								}
							}

						}
					}

					//Wait to be sure the web server is updated
					System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);

					//Remove from group/classes
					this.DeleteUsersFromGroupOrClass(RemoveFromGroupArrayList);

			#endregion

					//register updated users which are needed for RIGHTS, MEMBERNESS and QUOTAS
					ArrayList UpdatedUsersForRightsArrayList = new ArrayList();
					ArrayList UpdatedUsersForGroupsArrayList = new ArrayList();
					for(int i=0;i<=UpdateItemList.Count-1;i++)
					{
						ArrayList UpdateItem = (ArrayList)UpdateItemList[i];
						WebweaverUser = (WebweaverUserClass)UpdateItem[0];

						//first ListViewItem is user, second is listviewitem
						ListViewItem MemberItem = (ListViewItem)UpdateItem[1];

						//register changes to groups
							
						ArrayList GroupList = new ArrayList();
						// Columns 4 up to the second to last hold group or class names. The last
						// column and the marker "update" are not group names and are skipped.
						for(int j=4;j<=MemberItem.SubItems.Count-2;j++)
						{
							if(!MemberItem.SubItems[j].Text.Equals("") && !MemberItem.SubItems[j].Text.Equals("update"))
							{
								GroupList.Add(MemberItem.SubItems[j].Text);
							}
						}
						//Add every user to Hashtable, but only with group list if WebweaverUser is member of at least one group
						GroupsAndClassesForLoginHashtable.Add(WebweaverUser.Login,GroupList);
						UpdatedUsersForRightsArrayList.Add(WebweaverUser.Login);
						if(GroupList.Count>0) //Only add memberships to groups, if there are more than zero groups
						{
							UpdatedUsersForGroupsArrayList.Add(WebweaverUser.Login);
						}
					}


					//make member of groups changes For Updated Members
					if(UpdatedUsersForGroupsArrayList.Count>0) //Is false if no user has groups. avoids send empty array 
					{
					//Wait to be sure the web server is updated
					System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
					AddUserToGroupOrClass(UpdatedUsersForGroupsArrayList);
					}
					//make rights changes for UPDATED Members
					if(this.SetRightsForNewUsersCheckBox.Checked.Equals(true))
					{
						//Wait to be sure the web server is updated
						System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
						SetRightsForNewUsers(UpdatedUsersForRightsArrayList);
					}

					//make quota changes for UPDATED Members
					if(this.SetQuotasForNewUsersCheckBox.Checked.Equals(true))
					{
						//Wait to be sure the web server is updated
						System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
						SetQuotasForNewUsers(UpdatedUsersForRightsArrayList);
					}
				}
				else //if result == False
				{
					if(TheWebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{

					#region if RETRY
						// Counts the users the service returned in this partial answer. The first
						// RetriedNumberOfUsers entries of UpdateItemList are treated as done,
						// which assumes the service handles members in the order they were sent.
						int RetriedNumberOfUsers = 0;

						//Fill with new values from webweaver
						Hashtable User = null;
						string HashKey = null;
						//Iterate through hierarchically built hashtable to get user entries
						for(int i=0;i<=TheWebServiceResponseClass.GetNumberOfReturnedParameters()-1;i++)//Maximum number of parameters returned
						{
							try
							{
								if(TheWebServiceResponseClass.GetParameterValueFromHashTable("user_"+Convert.ToString(i)).GetType().ToString().Equals("System.Collections.Hashtable"))
								{
									HashKey = "user_"+Convert.ToString(i);
									RetriedNumberOfUsers++;

									User = (Hashtable)TheWebServiceResponseClass.GetParameterValueFromHashTable(HashKey);
							
									WebweaverUserClass MemberItem = new WebweaverUserClass(User);
							
									MainForm.WebweaverUserList.Add(MemberItem);
								}
							}
							catch(Exception Exc)
							{
								Exc.Message.ToString();
							}
						}

						#region delete updated and new users from UserArrayList, so they are not updated and  added again
						// Removes the old copies of the handled users from the shared list, after
						// their updated copies were added from the response above.
						for(int i=0;i<=RetriedNumberOfUsers-1;i++)
						{
							ArrayList UpdateItem = (ArrayList)NewUpdatingUsers[i];
							WebweaverUser = (WebweaverUserClass)UpdateItem[0];	
							MainForm.WebweaverUserList.Remove(WebweaverUser);
						}
						#endregion
						
					#region Move users in case of user-exists-and-want-to-move

						//Get MemberGroups/Classes for each User
						ArrayList RemoveFromGroupArrayList = new ArrayList();
						for(int i=0;i<=RetriedNumberOfUsers-1;i++)
						{
							ArrayList UpdateItem = (ArrayList)UpdateItemList[i];
							WebweaverUser = (WebweaverUserClass)UpdateItem[0];	

							//to speed up global report, this function was build
							//one larger query gets executed, with results stored in an XML structure
							this.MemberOfArrayList = WebweaverUserClass.GetUserMemberInformation(WebweaverUser.Login);
					
							//Go through Main.UserArrayList, which contains the updated users, and check for groups
							for(int j=0;j<=MainForm.WebweaverUserList.Count-1;j++)
							{
								//check only for groups and classes (18=Groups, 19=Classes)
							
								WebweaverUserClass TempWebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[j];

								if(TempWebweaverUser.GetUserRoleId(TempWebweaverUser.Role).Equals(18))
								{
									//check if GroupUser is member of User in UpdateItemList
									if(this.IsMemberOfGroupOrClass(TempWebweaverUser.Login,WebweaverUser).Equals(true))
									{
										ArrayList RemoveFromGroupDetails = new ArrayList();
										RemoveFromGroupDetails.Add(TempWebweaverUser.Login);
										RemoveFromGroupDetails.Add(WebweaverUser.Login);
										RemoveFromGroupArrayList.Add(RemoveFromGroupDetails);
									}
								}
								if(TempWebweaverUser.GetUserRoleId(TempWebweaverUser.Role).Equals(19))
								{
									//check if GroupUser is member of User in UpdateItemList
									if(this.IsMemberOfGroupOrClass(TempWebweaverUser.Login,WebweaverUser).Equals(true))
									{
										ArrayList RemoveFromGroupDetails = new ArrayList();
										RemoveFromGroupDetails.Add(TempWebweaverUser.Login);
										RemoveFromGroupDetails.Add(WebweaverUser.Login);
										RemoveFromGroupArrayList.Add(RemoveFromGroupDetails);
									}
								}

							}
						}

						//Wait to be sure the web server is updated
						System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);

						//Remove from group/classes
						this.DeleteUsersFromGroupOrClass(RemoveFromGroupArrayList);
						#endregion

						#region register updated users which are needed for RIGHTS, MEMBERNESS and QUOTAS
						
						ArrayList UpdatedUsersForRightsArrayList = new ArrayList();
						ArrayList UpdatedUsersForGroupsArrayList = new ArrayList();
						for(int i=0;i<=RetriedNumberOfUsers-1;i++)
						{
							ArrayList UpdateItem = (ArrayList)UpdateItemList[i];
							WebweaverUser = (WebweaverUserClass)UpdateItem[0];

							//first ListViewItem is user, second is listviewitem
							ListViewItem MemberItem = (ListViewItem)UpdateItem[1];

							//register changes to groups
							
							ArrayList GroupList = new ArrayList();
							for(int j=4;j<=MemberItem.SubItems.Count-2;j++)
							{
								if(!MemberItem.SubItems[j].Text.Equals("") && !MemberItem.SubItems[j].Text.Equals("update"))
								{
									GroupList.Add(MemberItem.SubItems[j].Text);
								}
							}
							//Add every user to Hashtable, but only with group list if WebweaverUser is member of at least one group
							GroupsAndClassesForLoginHashtable.Add(WebweaverUser.Login,GroupList);
							UpdatedUsersForRightsArrayList.Add(WebweaverUser.Login);
							if(GroupList.Count>0) //Only add memberships to groups, if there are more than zero groups
							{
								UpdatedUsersForGroupsArrayList.Add(WebweaverUser.Login);
							}
						}

						//make member of groups changes For Updated Members
						if(UpdatedUsersForGroupsArrayList.Count>0)
						{
							//Wait to be sure the web server is updated
							System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
							AddUserToGroupOrClass(UpdatedUsersForGroupsArrayList);
						}
						//make rights changes for UPDATED Members
						if(this.SetRightsForNewUsersCheckBox.Checked.Equals(true))
						{
							//Wait to be sure the web server is updated
							System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
							SetRightsForNewUsers(UpdatedUsersForRightsArrayList);
						}

						//make quota changes for UPDATED Members
						if(this.SetQuotasForNewUsersCheckBox.Checked.Equals(true))
						{
							//Wait to be sure the web server is updated
							System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
							SetQuotasForNewUsers(UpdatedUsersForRightsArrayList);
						}

						#endregion

						//remove all successfully updated users and try again with new parameters
						UpdateItemList.RemoveRange(0,RetriedNumberOfUsers);
						//Wait to be sure the web server is updated
						System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);

						//restart recursive function to update remaining members
						if(RetriedNumberOfUsers>0)
						{
							UpdateWebweaverUsers(UpdateItemList);
						}
					}
					#endregion

					if(TheWebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
					}
					if(TheWebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						string ErrorCode = (string)TheWebServiceResponseClass.GetParameterValueFromHashTable("error");
					
						string ErrorMessage = Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ErrorCode);
				
						ErrorLogList.Add(ErrorMessage);

					}
					if(TheWebServiceResponseClass.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						string ErrorCode = (string)TheWebServiceResponseClass.GetParameterValueFromHashTable("error");
					
						string ErrorMessage = Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ErrorCode);
					
						ErrorLogList.Add(ErrorMessage);
					}

				}
			}
			catch(Exception Exc)
			{

				//Set resources
				Webweaver.WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(MainForm));
			
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), 
					WebweaverResources.GetString("Admin.ConnectionFailure.Title"), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.DialogResult = DialogResult.Abort;
			}

			return true;
		}
	}
}
