/*
 * Lets an administrator edit which groups and classes one user belongs to, and sends the changes
 * to the platform web service. The constructor reads the user's current memberships and fills two
 * checked lists from the shared MainForm.WebweaverUserList. It keeps the entries that start
 * checked as a snapshot. On OK, the checked state is compared with that snapshot to build join,
 * leave and moderator-removal lists, which are sent in that order as batched requests. Each
 * request carries the shared session id and stores the id returned on success, while failures show
 * a message and set DialogResult to Abort. The same file also holds the constructor of the
 * SynchronizeProgress form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

using Plugin;
using PriveTix;
using MideTec;

namespace AdminClient {
public partial class UserMembership : Form {
	/// <summary>
	/// Starts true through its backing field; OKButtonClick also sets it when the user is removed
	/// from the group that WebweaverUserList records as their base user.
	/// </summary>
	public bool RenewBaseUserSettingNeeded {
		get {
			return this.renewBaseUserSettingNeeded;
		}
		set {
			this.renewBaseUserSettingNeeded = value;
		}
	}
	private bool renewBaseUserSettingNeeded = true;
	/// <summary>
	/// Login of the edited user, used to build the requests and to match Moderator and base-user
	/// entries when OK is clicked.
	/// </summary>
	private string actualUserLogin = String.Empty;
	/// <summary>
	/// Snapshot of the entries checked when the form opened; it holds the same objects placed in
	/// the list boxes, so Contains in OKButtonClick finds them to tell new, kept and removed
	/// memberships apart.
	/// </summary>
	private List<UserMembershipCheckBoxEntry> userMembershipsList = new List<UserMembershipCheckBoxEntry>();
	
	public UserMembership(WebweaverUser actualUser) {
		this.InitializeComponent();
		this.MemberGroupBox.Text = WebweaverResources.GetString("Admin.UserMembershipForm.MemberGroupBox.Text");
		this.ClassesGroupBox.Text = WebweaverResources.GetString("Admin.RoleId19.Text");
		this.GroupsGroupBox.Text = WebweaverResources.GetString("Admin.RoleId18.Text");
		this.OKButton.Text = WebweaverResources.GetString("Admin.UserMembershipForm.OkButton.Text");
		this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
		
		String formtitle = WebweaverResources.GetString("Admin.UserMembershipFormTitle.Text");
		// Any %1 in the localized title becomes the edited user's login.
		this.Text = formtitle.Replace("%1", actualUser.Login);
		
		this.LoginLabel.Text = actualUser.FullName + " (" + actualUser.Login + ")";
		
		this.actualUserLogin = actualUser.Login;
		
		// The membership lookup has to return before the lists can be filled, so the wait cursor
		// is shown only around that call.
		this.Cursor = Cursors.WaitCursor;
		UserInformation actualUserInformation = WebweaverUser.GetUserInformation(actualUser.Login ,false, true);
		this.Cursor = Cursors.Default;
		
		// Role 18 users go to the groups list and role 19 users to the classes list, matching the
		// captions set above; users with any other role are not listed.
		foreach(WebweaverUser wu in MainForm.WebweaverUserList) {
			if(wu.RoleNumber == 18) {
				UserMembershipCheckBoxEntry groupUser = new UserMembershipCheckBoxEntry();
				groupUser.Login = wu.Login;
				groupUser.Name = wu.FullName;
				groupUser.Role = wu.RoleNumber;
				
				// A group counts as joined if any entry of the user's membership list names its
				// login; the scan does not stop at the first match.
				bool isGroupMember = false;
				foreach(UserMembershipEntry userMembership in actualUserInformation.UserMemberShipList) {
					if(userMembership.MemberOfLogin == wu.Login) {
						isGroupMember = true;
					}
				}
				
				// Both list boxes sort their items, so their indexes don't follow the order of
				// WebweaverUserList.
				this.GroupsCheckedListBox.Items.Add(groupUser, isGroupMember);
				
				if(isGroupMember) {
					this.userMembershipsList.Add(groupUser);
				}
			}
			
			if(wu.RoleNumber == 19) {
				UserMembershipCheckBoxEntry classUser = new UserMembershipCheckBoxEntry();
				classUser.Login = wu.Login;
				classUser.Name = wu.FullName;
				classUser.Role = wu.RoleNumber;
				
				bool isClassMember = false;
				foreach(UserMembershipEntry userMembership in actualUserInformation.UserMemberShipList) {
					if(userMembership.MemberOfLogin == wu.Login) {
						isClassMember = true;
					}
				}
				
				this.ClassesCheckedListBox.Items.Add(classUser, isClassMember);
				
				if(isClassMember) {
					this.userMembershipsList.Add(classUser);
				}
			}
		}
	}
	
	/// <summary>
	/// Compares the current checks with the snapshot: checked but not in the snapshot means join,
	/// in the snapshot but unchecked means leave. Example: snapshot {A, B} and now checked {B, C}
	/// give join [C] and leave [A].
	/// </summary>
	private void OKButtonClick(object sender, EventArgs e) {
		List<String> addingLoginList = new List<String>();
		foreach(UserMembershipCheckBoxEntry item in this.GroupsCheckedListBox.CheckedItems) {
			if(!this.userMembershipsList.Contains(item)) {
				addingLoginList.Add(item.Login);
			}
		}
		foreach(UserMembershipCheckBoxEntry item in this.ClassesCheckedListBox.CheckedItems) {
			if(!this.userMembershipsList.Contains(item)) {
				addingLoginList.Add(item.Login);
			}
		}

		List<String> deleteLoginList = new List<String>();
		List<String> deleteAsModeratorLoginList = new List<String>();
		// Walks by index so CheckedIndices can tell whether a snapshot entry is still checked.
		for(int index = 0; index < this.GroupsCheckedListBox.Items.Count; index++) {
			UserMembershipCheckBoxEntry loginItem = (UserMembershipCheckBoxEntry)this.GroupsCheckedListBox.Items[index];
			if(this.userMembershipsList.Contains(loginItem)) {
				if(!this.GroupsCheckedListBox.CheckedIndices.Contains(index)) {
					deleteLoginList.Add(loginItem.Login);
					// If the edited user is recorded as moderator of a group being left, that
					// group is also queued so its Moderator gets cleared.
					foreach(WebweaverUser wu in MainForm.WebweaverUserList) {
						if(wu.Login == loginItem.Login && wu.Moderator == this.actualUserLogin) {
							deleteAsModeratorLoginList.Add(wu.Login);
						}
					}
					// Only the groups loop checks for the base user; leaving a class never sets
					// RenewBaseUserSettingNeeded.
					foreach(WebweaverUser wu in MainForm.WebweaverUserList) {
						if(wu.Login == this.actualUserLogin && wu.BaseUser.Login == loginItem.Login) {
							this.RenewBaseUserSettingNeeded = true;
						}
					}
					
				}
			}
		}
		for(int index = 0; index < this.ClassesCheckedListBox.Items.Count; index++) {
			UserMembershipCheckBoxEntry loginItem = (UserMembershipCheckBoxEntry)this.ClassesCheckedListBox.Items[index];
			if(this.userMembershipsList.Contains(loginItem)) {
				if(!this.ClassesCheckedListBox.CheckedIndices.Contains(index)) {
					deleteLoginList.Add(loginItem.Login);
					foreach(WebweaverUser wu in MainForm.WebweaverUserList) {
						if(wu.Login == loginItem.Login && wu.Moderator == this.actualUserLogin) {
							deleteAsModeratorLoginList.Add(wu.Login);
						}
					}
				}
			}
		}
		
		// Joins run before leaves and moderator removal runs last; each request is sent only when
		// its list has entries, so an unchanged form makes no call.
		if(addingLoginList.Count > 0) {
			this.AddUserToGroupsOrClasses(this.actualUserLogin, addingLoginList);
		}
		if(deleteLoginList.Count > 0) {
			this.LeaveUserFromGroupsOrClasses(this.actualUserLogin, deleteLoginList);
		}
		if(deleteAsModeratorLoginList.Count > 0) {
			this.LeaveAsModeratorFromGroupsOrClasses(deleteAsModeratorLoginList);
		}

		// DoEvents processes pending messages so the hidden form leaves the screen at once.
		this.Hide();
		Application.DoEvents();
	}
	
	private void DismissButtonClick(object sender, EventArgs e) {
		this.Hide();
		Application.DoEvents();
	}
	
	/// <summary>
	/// Sends one batched request: session and options first, then for each target login a SetFocus
	/// on it followed by JoinUser for the edited user. Example: three targets give 2 + 3 * 2 = 8
	/// entries, with pairs at 2-3, 4-5 and 6-7.
	/// </summary>
	private void AddUserToGroupsOrClasses(String login, List<String> newGroupsAndClassesLoginList) {
		Cursor.Current = Cursors.WaitCursor;
		
		try {
			string[][][] request = new string[2 + newGroupsAndClassesLoginList.Count * 2][][];
			request[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
			request[1] = DataTypes.SetOptions(String.Empty);
			
			int reqIndex = 2;
			for(int index = 0; index < newGroupsAndClassesLoginList.Count; index++) {
				request[reqIndex] 	  = DataTypes.SetFocus("administration", newGroupsAndClassesLoginList[index]);
				request[reqIndex + 1] = DataTypes.JoinUser(login);
				reqIndex = reqIndex + 2;
			}
			
			WebServiceCaller handlerCall = new WebServiceCaller();
			HandleWebWeaverWebServiceResponse session = new HandleWebWeaverWebServiceResponse((Hashtable)handlerCall.RequestFunctionFromWebServiceResultObject(request));
			
			// On success the session id returned by the service replaces the shared one, which
			// later requests read.
			if(session.GetParameterBoolFromHashTable("result") == true) {
				ConfigurationClass.WebweaverConfiguration.sessionId = (string)session.GetParameterValueFromHashTable("session_id");
			}
			else {
				// A RETRY or RESUME reply repeats the whole call, which rebuilds the request from
				// the then-current session id; any other failure shows the error text mapped from
				// the reply's error code.
				if(session.GetParameterValueFromHashTable("result").ToString() == "RETRY" || session.GetParameterValueFromHashTable("result").ToString() == "RESUME") {
					this.AddUserToGroupsOrClasses(login, newGroupsAndClassesLoginList);
				}
				else {
					Cursor.Current = Cursors.Default;
					MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)session.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					this.DialogResult = DialogResult.Abort;
				}
			}
		}
		catch(Exception) {
			// An exception shows a message and sets Abort, so the caller sees the failure.
			Cursor.Current = Cursors.Default;
			this.DialogResult = DialogResult.Abort;
						
			MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
		
		Cursor.Current = Cursors.Default;
	}
	
	/// <summary>
	/// Same request shape as AddUserToGroupsOrClasses, with LeaveUser in place of JoinUser after
	/// each SetFocus.
	/// </summary>
	private void LeaveUserFromGroupsOrClasses(String login, List<String> deleteGroupsAndClassesLoginList) {
		Cursor.Current = Cursors.WaitCursor;
		
		try {
			string[][][] request = new string[2 + deleteGroupsAndClassesLoginList.Count * 2][][];
			request[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
			request[1] = DataTypes.SetOptions(String.Empty);
			
			int reqIndex = 2;
			for(int index = 0; index < deleteGroupsAndClassesLoginList.Count; index++) {
				request[reqIndex] 	  = DataTypes.SetFocus("administration", deleteGroupsAndClassesLoginList[index]);
				request[reqIndex + 1] = DataTypes.LeaveUser(login);
				reqIndex = reqIndex + 2;
			}
			
			WebServiceCaller handlerCall = new WebServiceCaller();
			HandleWebWeaverWebServiceResponse session = new HandleWebWeaverWebServiceResponse((Hashtable)handlerCall.RequestFunctionFromWebServiceResultObject(request));
			
			if(session.GetParameterBoolFromHashTable("result") == true) {
				ConfigurationClass.WebweaverConfiguration.sessionId = (string)session.GetParameterValueFromHashTable("session_id");
			}
			else {
				if(session.GetParameterValueFromHashTable("result").ToString() == "RETRY" || session.GetParameterValueFromHashTable("result").ToString() == "RESUME") {
					this.LeaveUserFromGroupsOrClasses(login, deleteGroupsAndClassesLoginList);
					// Returning skips this call's final cursor reset, since the repeated call
					// already ends with its own.
					return;
				}
				else {
					Cursor.Current = Cursors.Default;
					MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)session.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					this.DialogResult = DialogResult.Abort;
				}
			}
		}
		catch(Exception) {
			// Any exception, including a reply that isn't a Hashtable, lands here with a generic
			// connection message instead of the service's error text.
			Cursor.Current = Cursors.Default;
			this.DialogResult = DialogResult.Abort;
						
			MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
		
		Cursor.Current = Cursors.Default;
	}
	
	/// <summary>
	/// Sends one request that focuses on PluginClass.Institution and then holds one SetUser entry
	/// per login with three empty strings, so n logins need 3 + n entries; for example, two logins
	/// fill indices 3 and 4.
	/// </summary>
	private void LeaveAsModeratorFromGroupsOrClasses(List<String> deleteLoginList) {
		Cursor.Current = Cursors.WaitCursor;
			
		try {
			string[][][] request = new string[3 + deleteLoginList.Count][][];
			request[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
			request[1] = DataTypes.SetOptions(String.Empty);
			request[2] = DataTypes.SetFocus("administration", PluginClass.Institution);
				
			for(int index = 0; index < deleteLoginList.Count; index++) {
				request[3 + index] = DataTypes.SetUser(deleteLoginList[index], String.Empty, String.Empty, String.Empty);
			}
				
			WebServiceCaller handlerCall = new WebServiceCaller();
			HandleWebWeaverWebServiceResponse session = new HandleWebWeaverWebServiceResponse((Hashtable)handlerCall.RequestFunctionFromWebServiceResultObject(request));
				
			if(session.GetParameterBoolFromHashTable("result") == true) {
				ConfigurationClass.WebweaverConfiguration.sessionId = (string)session.GetParameterValueFromHashTable("session_id");
				// Only a successful reply updates the local copies: Moderator is cleared, the user
				// is moved to the end of WebweaverUserList and the dictionary entry is replaced.
				for(int index = 0; index < deleteLoginList.Count; index++) {
					foreach(WebweaverUser wu in MainForm.WebweaverUserList) {
						if(wu.Login == deleteLoginList[index]) {
							wu.Moderator = String.Empty;
							MainForm.WebweaverUserList.Remove(wu);
							MainForm.WebweaverUserList.Add(wu);
							MainForm.WebweaverUserDictionary[wu.Login] = wu;
							// Leaves the foreach right after the list was changed, so enumeration
							// doesn't continue over the modified collection.
							break;
						}
					}
				}
			}
			else {
				// A RETRY or RESUME reply resends the same login list, and the local entries are
				// updated only by the call that succeeds.
				if(session.GetParameterValueFromHashTable("result").ToString() == "RETRY" || session.GetParameterValueFromHashTable("result").ToString() == "RESUME") {
					this.LeaveAsModeratorFromGroupsOrClasses(deleteLoginList);
				}
				else {
					Cursor.Current = Cursors.Default;
					MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)session.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					this.DialogResult = DialogResult.Abort;
				}
			}
		}
		catch(Exception) {
			Cursor.Current = Cursors.Default;		
			this.DialogResult = DialogResult.Abort;
			MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
		
		Cursor.Current = Cursors.Default;
	}
	
	/// <summary>
	/// Control fields created and laid out by InitializeComponent and filled by the constructor.
	/// </summary>
	private System.Windows.Forms.Label LoginLabel;
	private System.Windows.Forms.GroupBox MemberGroupBox;
	private System.Windows.Forms.Button DismissButton;
	private System.Windows.Forms.Button OKButton;
	private System.Windows.Forms.CheckedListBox GroupsCheckedListBox;
	private System.Windows.Forms.GroupBox GroupsGroupBox;
	private System.Windows.Forms.CheckedListBox ClassesCheckedListBox;
	private System.Windows.Forms.GroupBox ClassesGroupBox;
}

public partial class SynchronizeProgress : Form {
	/// <summary>
	/// Builds the marquee progress dialog laid out in its InitializeComponent.
	/// </summary>
	public SynchronizeProgress() {
		this.InitializeComponent();
	}
	
	public void SetParent() {
	}
}
}
