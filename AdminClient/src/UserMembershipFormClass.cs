/*
 * Dialog for editing which groups and classes one user belongs to. The constructor fetches the
 * user's current memberships, fills two checked lists from the shared MainForm.WebweaverUserList,
 * pre-checks existing memberships and keeps those entries in UserMembershipsList as the baseline.
 * On OK, the checked state is compared with that baseline and up to three batched service calls
 * run in order: join new memberships, leave removed ones, then clear the moderator field where the
 * user moderated a removed group or class. Each batch reads the shared session id in
 * MainForm.WebweaverConfiguration and stores the refreshed id the service returns, so the next
 * batch sends the newer one.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Webweaver;
namespace AdminClient
{
	/// <summary>
	/// Description of UserMembershipFormClass.
	/// </summary>
	public class UserMembershipFormClass : System.Windows.Forms.Form
	{
		
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.GroupBox MemberGroupBox;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.CheckedListBox GroupsCheckedListBox;
		private System.Windows.Forms.GroupBox GroupsGroupBox;
		private System.Windows.Forms.CheckedListBox ClassesCheckedListBox;
		private System.Windows.Forms.GroupBox ClassesGroupBox;
		
		// Liste zum Speichern der Ursprünglichen Mitgliedschaften (Gruppen + Klassen)
		private System.Collections.ArrayList UserMembershipsList = new System.Collections.ArrayList();
		
		// Speichern des Logins des Users, an den die neuen Mitgliedschaften gehen
		private string ActualUserLogin = "";

		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Standardkonstruktor für Fensterklasse
		/// </summary>
		/// <param name="ActualUser">User, dessen Mitgliedschaften bearbeitet werden</param>
		public UserMembershipFormClass(WebweaverUserClass ActualUser)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// Extrahieren der Sprachinformationen
			WebweaverResourcesClass myresources = new WebweaverResourcesClass(typeof(UserMembershipFormClass));
			
			// Initialisierung der einzelnen Texte
			MemberGroupBox.Text = myresources.GetString("Admin.UserMembershipForm.MemberGroupBox.Text");
			// The classes box takes the RoleId19 caption and the groups box the RoleId18 caption,
			// matching the role numbers the loop below uses to sort users into the two lists.
			ClassesGroupBox.Text = myresources.GetString("Admin.RoleId19.Text");
			GroupsGroupBox.Text = myresources.GetString("Admin.RoleId18.Text");
			OKButton.Text = myresources.GetString("Admin.UserMembershipForm.OkButton.Text");
			DismissButton.Text = myresources.GetString("DismissButton.Text");
			
			// Each "%1" in the localized title is replaced by the login; a title without the
			// placeholder is shown as is.
			string UserMembershipFormMyTitle = myresources.GetString("Admin.UserMembershipFormTitle.Text");
			this.Text = UserMembershipFormMyTitle.Replace("%1", ActualUser.Login);
			
			// Anzeige des Vollständiger Namens und der Login-Bezeichnung
			LoginLabel.Text = ActualUser.FullName + " (" + ActualUser.Login + ")";
			
			// Kopieren des Logins des Users in eine andere Variable
			ActualUserLogin = ActualUser.Login;
			
			// Anzeige Wartecursor
			this.Cursor = Cursors.WaitCursor;
			
			// Umfangreiche Userinformation zum ausgewählten User abfragen
			UserInformationClass UserInformation = WebweaverUserClass.GetUserInformation(ActualUser.Login, false);
			// Anzeige normalen Cursor
			this.Cursor = Cursors.Default;
			
			// Durchlaufen aller Lehrer (Gruppen und Klassen welche zugeordnet werden können)
			for(int i = 0; i <= MainForm.WebweaverUserList.Count - 1; i++)
			{
				// Every user in the shared list is a candidate, but only role numbers 18 and 19
				// produce a list entry; all other users are skipped.
				WebweaverUserClass myWebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[i];
				
				// Role 18 users go into the groups list.
				if (myWebweaverUser.RoleNumber.Equals(18)==true)
				{
					// A new entry object is made for each candidate. The OK handler recognizes
					// baseline memberships by these same objects, so the list items must not be
					// replaced after construction.
					UserMembershipCheckBoxEntryClass myUserCheckbox = new UserMembershipCheckBoxEntryClass();
					myUserCheckbox.Login = myWebweaverUser.Login;
					myUserCheckbox.Name = myWebweaverUser.FullName;
					myUserCheckbox.Role = myWebweaverUser.RoleNumber;
					
					// Linear scan over all memberships. FoundMembership stays true once any
					// MemberOfLogin matches, so a duplicate membership has no extra effect, and an
					// empty membership list leaves every entry unchecked.
					bool FoundMembership = false;
					for(int j = 0; j <= UserInformation.UserMemberShipList.Count - 1; j++)
					{
						UserMembershipEntryClass myUserMembershipEntry = (UserMembershipEntryClass)UserInformation.UserMemberShipList[j];
						
						if (myUserMembershipEntry.MemberOfLogin.Equals(myWebweaverUser.Login)==true)
						{
							FoundMembership = true;
						}
					}
					
					// Only pre-checked entries enter UserMembershipsList; that is what later marks
					// them as existing rather than new.
					if (FoundMembership.Equals(true))
					{
						GroupsCheckedListBox.Items.Add(myUserCheckbox, true);
						UserMembershipsList.Add(myUserCheckbox);
						
					}	else
					{
						GroupsCheckedListBox.Items.Add(myUserCheckbox, false);
					}
					
				}
				
				// Role 19 users go into the classes list, with the same membership matching as for
				// groups.
				if (myWebweaverUser.RoleNumber.Equals(19)==true)
				{
					UserMembershipCheckBoxEntryClass myUserCheckbox = new UserMembershipCheckBoxEntryClass();
					myUserCheckbox.Login = myWebweaverUser.Login;
					myUserCheckbox.Name = myWebweaverUser.FullName;
					myUserCheckbox.Role = myWebweaverUser.RoleNumber;
					
					bool FoundMembership = false;
					for(int j = 0; j <= UserInformation.UserMemberShipList.Count - 1; j++)
					{
						UserMembershipEntryClass myUserMembershipEntry = (UserMembershipEntryClass)UserInformation.UserMemberShipList[j];
						
						if (myUserMembershipEntry.MemberOfLogin.Equals(myWebweaverUser.Login)==true)
						{
							FoundMembership = true;
						}
					}
					
					if (FoundMembership.Equals(true))
					{
						ClassesCheckedListBox.Items.Add(myUserCheckbox, true);
						UserMembershipsList.Add(myUserCheckbox);
						
					}	else
					{
						ClassesCheckedListBox.Items.Add(myUserCheckbox, false);
					}
				}
			}
		}
		
		/// <summary>
		/// Hinzufügen und Löschen der Mitgliedschaften im Dialog
		/// </summary>
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			// Liste der Hinzuzufügenden Logins (Gruppen und Klassen)
			System.Collections.ArrayList AddGroupsAndClassesLoginList = new System.Collections.ArrayList();
			// Liste der Zu löschenden Logins (Gruppen und Klassen)
			System.Collections.ArrayList DeleteGroupsAndClassesLoginList = new System.Collections.ArrayList();
			// Liste zum Löschen des Moderator-Flags bei den Gruppen und Klassen
			System.Collections.ArrayList DeleteAsModeratorList = new System.Collections.ArrayList();
			
			// Gross-Zuweisung
			for(int j = 0; j <= this.GroupsCheckedListBox.CheckedItems.Count - 1; j++) 
			{
				// An entry that is checked now but absent from the baseline is a new membership,
				// so its login is queued for joining. Example: with baseline {A} and checked {A,
				// B}, only B is queued.
				UserMembershipCheckBoxEntryClass myCheckBoxEntry = (UserMembershipCheckBoxEntryClass)GroupsCheckedListBox.CheckedItems[j];
				
				if (this.UserMembershipsList.Contains(myCheckBoxEntry)==true)
				{
					// Schon vorher eingetragen, muss nicht hinzugefügt werden
				}	else
				{
					AddGroupsAndClassesLoginList.Add(myCheckBoxEntry.Login);
				}
			}
			
			// Classes are queued into the same list as groups, so both kinds are joined in one
			// batch.
			for(int j = 0; j <= this.ClassesCheckedListBox.CheckedItems.Count - 1; j++) 
			{
				UserMembershipCheckBoxEntryClass myCheckBoxEntry = (UserMembershipCheckBoxEntryClass)ClassesCheckedListBox.CheckedItems[j];
				
				if (this.UserMembershipsList.Contains(myCheckBoxEntry)==true)
				{
					// Schon vorher eingetragen, muss nicht hinzugefügt werden
				}	else
				{
					AddGroupsAndClassesLoginList.Add(myCheckBoxEntry.Login);
				}
			}
			
			// Wenn User abgewählt wurden, dann diesen Löschen...
			for(int j = 0; j <= this.GroupsCheckedListBox.Items.Count - 1; j++) 
			{
				// This loop walks all items, not only checked ones, because a removal is an item
				// that is in the baseline but no longer checked; j indexes both Items and
				// CheckedIndices. Example: with baseline {A, C} and checked {A}, C is queued for
				// leaving.
				UserMembershipCheckBoxEntryClass myCheckBoxEntry = (UserMembershipCheckBoxEntryClass)GroupsCheckedListBox.Items[j];
				
				// Nur wenn der User ursprünglich in dieser Gruppe Mitglied war wird überhaupt eine Löschung angeboten
				if (this.UserMembershipsList.Contains(myCheckBoxEntry)==true)
				{
					// Ein User wurde abgewählt, also muß er aus der Gruppe gelöscht werden
					if (this.GroupsCheckedListBox.CheckedIndices.Contains(j)==false)
					{
						DeleteGroupsAndClassesLoginList.Add(myCheckBoxEntry.Login);
						
						// The group or class itself is looked up in the shared user list. If its
						// Moderator field holds this user's login, that moderator flag is queued
						// for clearing too, since the user is leaving it.
						for(int i = 0; i <= MainForm.WebweaverUserList.Count - 1; i++)
						{
							WebweaverUserClass myUserClass = (WebweaverUserClass)MainForm.WebweaverUserList[i];
							
							if (myUserClass.Login.Equals(myCheckBoxEntry.Login))
							{
								if (myUserClass.Moderator.Equals(this.ActualUserLogin))
								{
									DeleteAsModeratorList.Add(myUserClass.Login);
								}
							}
						}
					}
				}
			}
			
			// Same removal logic for classes, feeding the same leave and moderator lists.
			for(int j = 0; j <= this.ClassesCheckedListBox.Items.Count - 1; j++) 
			{
				UserMembershipCheckBoxEntryClass myCheckBoxEntry = (UserMembershipCheckBoxEntryClass)ClassesCheckedListBox.Items[j];
				
				// Nur wenn der User ursprünglich in dieser Klasse Mitglied war wird überhaupt eine Löschung angeboten
				if (this.UserMembershipsList.Contains(myCheckBoxEntry)==true)
				{
					// Ein User wurde abgewählt, also muß er aus der Gruppe gelöscht werden
					if (this.ClassesCheckedListBox.CheckedIndices.Contains(j)==false)
					{
						DeleteGroupsAndClassesLoginList.Add(myCheckBoxEntry.Login);
						
						for(int i = 0; i <= MainForm.WebweaverUserList.Count - 1; i++)
						{
							WebweaverUserClass myUserClass = (WebweaverUserClass)MainForm.WebweaverUserList[i];
							
							if (myUserClass.Login.Equals(myCheckBoxEntry.Login))
							{
								if (myUserClass.Moderator.Equals(this.ActualUserLogin))
								{
									DeleteAsModeratorList.Add(myUserClass.Login);
								}
							}
						}
					}
				}
			}
			
			// Zugeordneten Gruppen hinzufügen
			if (AddGroupsAndClassesLoginList.Count > 0)
			{
				// The order matters. Each call stores the session id the service returns, and the
				// next call sends that id. An empty list skips its call. A call that fails sets
				// DialogResult to Abort, but the calls after it are still made.
				AddUserToGroupsOrClasses(ActualUserLogin, AddGroupsAndClassesLoginList);
			}
			
			// Noch vorhandene Gruppen löschen
			if (DeleteGroupsAndClassesLoginList.Count > 0)
			{
				LeaveUserFromGroupsOrClasses(ActualUserLogin, DeleteGroupsAndClassesLoginList);
			}
			
			// Als Moderator entfernen
			if (DeleteAsModeratorList.Count > 0)
			{
				LeaveAsModeratorFromGroupsOrClasses(DeleteAsModeratorList);
			}
			
			// The form is hidden, not closed, so the caller still holds the instance and its
			// DialogResult. On a service error or an exception, DialogResult is set to Abort
			// before this point.
			this.Hide();
		}
		
		/// <summary>
		/// Cancel discards all check changes and sends nothing; the button also carries
		/// DialogResult.Cancel from InitializeComponent.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
		}
		
		/// <summary>
		/// Hinzufügen von Usern zu Klassen oder Gruppen
		/// </summary>
		private void AddUserToGroupsOrClasses(string Login, System.Collections.ArrayList NewGroupsAndClassesLoginList)
		{
			// Zeige Warte-Cursor
			Cursor.Current = Cursors.WaitCursor;
			
			// HandleWebWeaverWebServiceResponseClass WebWeaverResponseHandler
			HandleWebWeaverWebServiceResponseClass mydata = null;
			
			WebweaverResourcesClass myresources = new WebweaverResourcesClass(typeof(UserMembershipFormClass));
			
			// Beginn des try-catch-Blocks
			try
			{
				// Definition des benötigten 3-Dimensionalen String-Arrays
				string[][][] MyData = null;
				
				// The batch is an array of calls, each an array of name/value pairs with "method"
				// first. It holds two header calls plus a set_focus/join_user pair per login.
				// Example: 3 logins give 2 + 3*2 = 8 calls, with set_session at 0, set_options at
				// 1 and the pairs at 2/3, 4/5 and 6/7.
				MyData = new string[(2 + (NewGroupsAndClassesLoginList.Count * 2))][][];
				
				// Aufruf von set_session
				MyData[0] = new string[2][];
				MyData[0][0] = new string[2];
				MyData[0][0][0] = "method";
				MyData[0][0][1] = "set_session";
				MyData[0][1] = new string[2];
				MyData[0][1][0] = "session_id";
				// The session id is read while the batch is built, so a repeated call sends
				// whatever id was stored most recently.
				MyData[0][1][1] = MainForm.WebweaverConfiguration.SessionId;
				
				// Aufruf von set_options
				MyData[1] = new string[2][];
				MyData[1][0] = new string[2];
				MyData[1][0][0] = "method";
				MyData[1][0][1] = "set_options";
				MyData[1][1] = new string[2];
				MyData[1][1][0] = "output";
				MyData[1][1][1] = "serialized";
				
				int Offset = 2;
				for(int i = 0; i <= NewGroupsAndClassesLoginList.Count - 1; i++)
				{
					// set_focus selects the group or class login under object "administration",
					// and the join_user right after it adds Login to that focused entry. Each pair
					// must stay adjacent and in this order.
					MyData[Offset] = new string[3][];
					MyData[Offset][0] = new string[2];
					MyData[Offset][0][0] = "method";
					MyData[Offset][0][1] = "set_focus";
					
					MyData[Offset][1] = new string[2];
					MyData[Offset][1][0] = "login";
					MyData[Offset][1][1] = NewGroupsAndClassesLoginList[i].ToString();
					
					MyData[Offset][2] = new string[2];
					MyData[Offset][2][0] = "object";
					MyData[Offset][2][1] = "administration";
					
					MyData[Offset+1] = new string[2][];
					MyData[Offset+1][0] = new string[2];
					MyData[Offset+1][0][0] = "method";
					MyData[Offset+1][0][1] = "join_user";
					
					MyData[Offset+1][1] = new string[2];
					MyData[Offset+1][1][0] = "login";
					MyData[Offset+1][1][1] = Login;
					
					Offset = Offset + 2;
				}
				
				// Initialisieren des Web-Service-Objektes
				WebServiceCallerClass myWebServiceCaller = new WebServiceCallerClass();
				
				// Aufruf der verschiedenen Funktionen im Stapel
				mydata = new HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)myWebServiceCaller.RequestFunctionFromWebServiceResultObject(MyData));
				
				// A boolean true in "result" means success, and the strings RETRY and RESUME ask
				// for a repeat. Any other value is treated as an error whose token is read from
				// "error".
				if (mydata.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)mydata.GetParameterValueFromHashTable("session_id");
					// On success the returned session id replaces the shared one, which later
					// batches send in their set_session call.
					MainForm.WebweaverConfiguration.SessionId = SessionId;
				} else
				{
					if (mydata.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						// RETRY and RESUME both resend the whole batch through a recursive call
						// with the same logins. The batch is rebuilt, so it picks up the current
						// session id.
						this.AddUserToGroupsOrClasses(Login, NewGroupsAndClassesLoginList);
					}
					else if (mydata.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						this.AddUserToGroupsOrClasses(Login, NewGroupsAndClassesLoginList);
					}
					else
					{
						Cursor.Current = Cursors.Arrow;
						string ErrorToken = (string)mydata.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorToken), myresources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						// A service-reported error marks the dialog as Abort, and so does a
						// transport exception caught below.
						this.DialogResult = DialogResult.Abort;
					}
				}
				
			}	catch(Exception)
			{
				// Zeige normalen Cursor
				Cursor.Current = Cursors.Arrow;
				// Any exception ends here, including a response that cannot be cast to Hashtable.
				// The dialog is marked Abort and a generic connection message is shown instead of
				// a service error token.
				this.DialogResult = DialogResult.Abort;
				MessageBox.Show(myresources.GetString("Admin.ConnectionFailure.Text"), myresources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			
			// Zeige normalen Cursor
			Cursor.Current = Cursors.Arrow;
		}
	    /// <summary>
	    /// Entfernen von Usern von Klassen oder Gruppen
	    /// </summary>
		private void LeaveUserFromGroupsOrClasses(string Login, System.Collections.ArrayList DeleteGroupsAndClassesLoginList)
		{
			// Zeige Warte-Cursor
			Cursor.Current = Cursors.WaitCursor;
			
			// HandleWebWeaverWebServiceResponseClass WebWeaverResponseHandler
			HandleWebWeaverWebServiceResponseClass mydata = null;
			
			// Builds the same batch layout as AddUserToGroupsOrClasses, with leave_user in place
			// of join_user.
			WebweaverResourcesClass myresources = new WebweaverResourcesClass(typeof(UserMembershipFormClass));
			
			// Beginn des try-catch-Blocks
			try
			{
				// Definition des benötigten 3-Dimensionalen String-Arrays
				string[][][] MyData = null;
				
				// Two header calls plus two calls per login; for example, one login gives 4 calls.
				MyData = new string[(2 + (DeleteGroupsAndClassesLoginList.Count * 2))][][];
				
				// Aufruf von set_session
				MyData[0] = new string[2][];
				MyData[0][0] = new string[2];
				MyData[0][0][0] = "method";
				MyData[0][0][1] = "set_session";
				MyData[0][1] = new string[2];
				MyData[0][1][0] = "session_id";
				MyData[0][1][1] = MainForm.WebweaverConfiguration.SessionId;
				
				// Aufruf von set_options
				MyData[1] = new string[2][];
				MyData[1][0] = new string[2];
				MyData[1][0][0] = "method";
				MyData[1][0][1] = "set_options";
				MyData[1][1] = new string[2];
				MyData[1][1][0] = "output";
				MyData[1][1][1] = "serialized";
				
				int Offset = 2;
				for(int i = 0; i <= DeleteGroupsAndClassesLoginList.Count - 1; i++)
				{
					MyData[Offset] = new string[3][];
					MyData[Offset][0] = new string[2];
					MyData[Offset][0][0] = "method";
					MyData[Offset][0][1] = "set_focus";
					
					MyData[Offset][1] = new string[2];
					MyData[Offset][1][0] = "login";
					MyData[Offset][1][1] = DeleteGroupsAndClassesLoginList[i].ToString();
					
					MyData[Offset][2] = new string[2];
					MyData[Offset][2][0] = "object";
					MyData[Offset][2][1] = "administration";
					
					MyData[Offset+1] = new string[2][];
					MyData[Offset+1][0] = new string[2];
					MyData[Offset+1][0][0] = "method";
					// leave_user removes Login from the group or class selected by the set_focus
					// just before it.
					MyData[Offset+1][0][1] = "leave_user";
					
					MyData[Offset+1][1] = new string[2];
					MyData[Offset+1][1][0] = "login";
					MyData[Offset+1][1][1] = Login;
					
					Offset = Offset + 2;
				}
				
			    // Initialisieren des Web-Service-Objektes
			    WebServiceCallerClass myWebServiceCaller = new WebServiceCallerClass();
			    
			    // Aufruf der verschiedenen Funktionen im Stapel
				mydata = new HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)myWebServiceCaller.RequestFunctionFromWebServiceResultObject(MyData));
				
				// Success, retry and error are handled the same way as in
				// AddUserToGroupsOrClasses.
				if (mydata.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)mydata.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
				} else
				{
					if (mydata.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						// Both RETRY and RESUME resend the full leave batch recursively.
						this.LeaveUserFromGroupsOrClasses(Login, DeleteGroupsAndClassesLoginList);
					}
					else if (mydata.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						this.LeaveUserFromGroupsOrClasses(Login, DeleteGroupsAndClassesLoginList);
					}
					else
					{
						Cursor.Current = Cursors.Arrow;
						string ErrorToken = (string)mydata.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorToken), myresources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						this.DialogResult = DialogResult.Abort;
					}
				}
				
			}	catch(Exception)
			{
				// Zeige normalen Cursor
				Cursor.Current = Cursors.Arrow;
				this.DialogResult = DialogResult.Abort;
				MessageBox.Show(myresources.GetString("Admin.ConnectionFailure.Text"), myresources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			
			// Zeige normalen Cursor
			Cursor.Current = Cursors.Arrow;
		}
	    /// <summary>
	    /// Entfernt von Usern das Moderatorflag
	    /// </summary>
		private void LeaveAsModeratorFromGroupsOrClasses(System.Collections.ArrayList DeleteLoginList)
		{
			// Zeige Warte-Cursor
			Cursor.Current = Cursors.WaitCursor;
			
			// HandleWebWeaverWebServiceResponseClass WebWeaverResponseHandler
			HandleWebWeaverWebServiceResponseClass mydata = null;
			
			// Unlike the other two batches, focus is set once on Plugin.PluginClass.Institution,
			// and then one set_user call per login follows.
			WebweaverResourcesClass myresources = new WebweaverResourcesClass(typeof(UserMembershipFormClass));
			
			// Beginn des try-catch-Blocks
			try
			{
				// Definition des benötigten 3-Dimensionalen String-Arrays
				string[][][] MyData = null;
				
				// The array holds three header calls plus one per login. Example: 2 logins give 5
				// calls, with set_user at 3 and 4.
				MyData = new string[(3 + DeleteLoginList.Count)][][];
				
				// Aufruf von set_session
				MyData[0] = new string[2][];
				MyData[0][0] = new string[2];
				MyData[0][0][0] = "method";
				MyData[0][0][1] = "set_session";
				MyData[0][1] = new string[2];
				MyData[0][1][0] = "session_id";
				MyData[0][1][1] = MainForm.WebweaverConfiguration.SessionId;
				
				// Aufruf von set_options
				MyData[1] = new string[2][];
				MyData[1][0] = new string[2];
				MyData[1][0][0] = "method";
				MyData[1][0][1] = "set_options";
				MyData[1][1] = new string[2];
				MyData[1][1][0] = "output";
				MyData[1][1][1] = "serialized";
				
				// Every set_user call below runs under this single focus.
				MyData[2] = new string[3][];
				MyData[2][0] = new string[2];
				MyData[2][0][0] = "method";
				MyData[2][0][1] = "set_focus";
					
				MyData[2][1] = new string[2];
				MyData[2][1][0] = "login";
				MyData[2][1][1] = Plugin.PluginClass.Institution;
					
				MyData[2][2] = new string[2];
				MyData[2][2][0] = "object";
				MyData[2][2][1] = "administration";
				
				for(int i = 0; i <= DeleteLoginList.Count - 1; i++)
				{
					MyData[3+i] = new string[3][];
					MyData[3+i][0] = new string[2];
					MyData[3+i][0][0] = "method";
					MyData[3+i][0][1] = "set_user";
					
					MyData[3+i][1] = new string[2];
					MyData[3+i][1][0] = "login";
					MyData[3+i][1][1] = DeleteLoginList[i].ToString();
					
					MyData[3+i][2] = new string[2];
					MyData[3+i][2][0] = "moderator";
					// An empty moderator value is what clears the flag on the service side.
					MyData[3+i][2][1] = "";
				}
				
			    // Initialisieren des Web-Service-Objektes
			    WebServiceCallerClass myWebServiceCaller = new WebServiceCallerClass();
			    
			    // Aufruf der verschiedenen Funktionen im Stapel
				mydata = new HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)myWebServiceCaller.RequestFunctionFromWebServiceResultObject(MyData));
				
				if (mydata.GetParameterValueFromHashTable("result").Equals(true))
				{
					string SessionId = (string)mydata.GetParameterValueFromHashTable("session_id");
					MainForm.WebweaverConfiguration.SessionId = SessionId;
					
					// Lokales Löschen des Moderatorflags bei den Benutzern, wo dieses zuvor gesetzt gewesen ist
					for(int i = 0; i <= DeleteLoginList.Count - 1; i++)
					{
						// Durchlaufen aller gerade rausgelöschten User
						for(int j = 0; j <= MainForm.WebweaverUserList.Count - 1; j++)
						{
							WebweaverUserClass myWebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[j];
							
							if (myWebweaverUser.Login.Equals(DeleteLoginList[i].ToString()))
							{
								// The user is removed, changed and appended again, which moves it
								// to the end of the shared list. The break right after is needed
								// because the removal shifts the indexes the inner loop is
								// walking.
								MainForm.WebweaverUserList.Remove(myWebweaverUser);
								
								// Ändern des Moderator-Propertys
								myWebweaverUser.Moderator = "";
								
								// Wieder einhängen
								MainForm.WebweaverUserList.Add(myWebweaverUser);
								
								// Adjustieren der Schleife, damit kein weiteres Element gecheckt wird
								break;
							}
						}
					}
				} else
				{
					if (mydata.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						// Repeats the whole moderator batch recursively, as the other two methods
						// do.
						this.LeaveAsModeratorFromGroupsOrClasses(DeleteLoginList);
					}
					else if (mydata.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						this.LeaveAsModeratorFromGroupsOrClasses(DeleteLoginList);
					}
					else
					{
						Cursor.Current = Cursors.Arrow;
						string ErrorToken = (string)mydata.GetParameterValueFromHashTable("error");
						MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(ErrorToken), myresources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						this.DialogResult = DialogResult.Abort;
					}
				}
				
			}	catch(Exception)
			{
				// Zeige normalen Cursor
				Cursor.Current = Cursors.Arrow;
				this.DialogResult = DialogResult.Abort;
				MessageBox.Show(myresources.GetString("Admin.ConnectionFailure.Text"), myresources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			
			// Zeige normalen Cursor
			Cursor.Current = Cursors.Arrow;
		}
		
		void ClassesCheckedListBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on explicit disposal; the base class then
			// disposes the form's controls.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.ClassesGroupBox = new System.Windows.Forms.GroupBox();
			this.ClassesCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.GroupsGroupBox = new System.Windows.Forms.GroupBox();
			this.GroupsCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.MemberGroupBox = new System.Windows.Forms.GroupBox();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.ClassesGroupBox.SuspendLayout();
			this.GroupsGroupBox.SuspendLayout();
			this.MemberGroupBox.SuspendLayout();
			this.SuspendLayout();
			//
			// ClassesGroupBox
			//
			this.ClassesGroupBox.Controls.Add(this.ClassesCheckedListBox);
			this.ClassesGroupBox.Location = new System.Drawing.Point(12, 69);
			this.ClassesGroupBox.Name = "ClassesGroupBox";
			this.ClassesGroupBox.Size = new System.Drawing.Size(320, 265);
			this.ClassesGroupBox.TabIndex = 1;
			this.ClassesGroupBox.TabStop = false;
			this.ClassesGroupBox.Text = "Klassen";
			//
			// ClassesCheckedListBox
			//
			this.ClassesCheckedListBox.CheckOnClick = true;
			this.ClassesCheckedListBox.FormattingEnabled = true;
			this.ClassesCheckedListBox.HorizontalExtent = 500;
			this.ClassesCheckedListBox.HorizontalScrollbar = true;
			this.ClassesCheckedListBox.Location = new System.Drawing.Point(6, 15);
			this.ClassesCheckedListBox.Name = "ClassesCheckedListBox";
			this.ClassesCheckedListBox.Size = new System.Drawing.Size(308, 244);
			this.ClassesCheckedListBox.Sorted = true;
			this.ClassesCheckedListBox.TabIndex = 0;
			this.ClassesCheckedListBox.SelectedIndexChanged += new System.EventHandler(this.ClassesCheckedListBoxSelectedIndexChanged);
			//
			// GroupsGroupBox
			//
			this.GroupsGroupBox.Controls.Add(this.GroupsCheckedListBox);
			this.GroupsGroupBox.Location = new System.Drawing.Point(348, 69);
			this.GroupsGroupBox.Name = "GroupsGroupBox";
			this.GroupsGroupBox.Size = new System.Drawing.Size(320, 265);
			this.GroupsGroupBox.TabIndex = 2;
			this.GroupsGroupBox.TabStop = false;
			this.GroupsGroupBox.Text = "Gruppen";
			//
			// GroupsCheckedListBox
			//
			this.GroupsCheckedListBox.CheckOnClick = true;
			this.GroupsCheckedListBox.FormattingEnabled = true;
			this.GroupsCheckedListBox.HorizontalExtent = 500;
			this.GroupsCheckedListBox.HorizontalScrollbar = true;
			this.GroupsCheckedListBox.Location = new System.Drawing.Point(6, 15);
			this.GroupsCheckedListBox.Name = "GroupsCheckedListBox";
			this.GroupsCheckedListBox.Size = new System.Drawing.Size(308, 244);
			this.GroupsCheckedListBox.Sorted = true;
			this.GroupsCheckedListBox.TabIndex = 0;
			//
			// OKButton
			//
			this.OKButton.Location = new System.Drawing.Point(107, 351);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(148, 23);
			this.OKButton.TabIndex = 3;
			this.OKButton.Text = "Ämderungen übernehmen";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(OKButtonClick);
			//
			// DismissButton
			//
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(427, 351);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(148, 23);
			this.DismissButton.TabIndex = 4;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			//
			// MemberGroupBox
			//
			this.MemberGroupBox.Controls.Add(this.LoginLabel);
			this.MemberGroupBox.Location = new System.Drawing.Point(12, 12);
			this.MemberGroupBox.Name = "MemberGroupBox";
			this.MemberGroupBox.Size = new System.Drawing.Size(656, 44);
			this.MemberGroupBox.TabIndex = 0;
			this.MemberGroupBox.TabStop = false;
			this.MemberGroupBox.Text = "Login";
			//
			// LoginLabel
			//
			this.LoginLabel.Location = new System.Drawing.Point(6, 14);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(489, 23);
			this.LoginLabel.TabIndex = 0;
			this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// UserMembershipFormClass
			//
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(680, 396);
			this.Controls.Add(this.MemberGroupBox);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.GroupsGroupBox);
			this.Controls.Add(this.ClassesGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserMembershipFormClass";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mitgliedschaften";
			this.ClassesGroupBox.ResumeLayout(false);
			this.GroupsGroupBox.ResumeLayout(false);
			this.MemberGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
