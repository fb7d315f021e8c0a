/*
 * Handles the member import dialog. The OK handler walks every row of the member list view and
 * sorts each row into an update, a supplement, a new user or a new extern user, collecting them in
 * the form's list fields. It then sends those lists to the import helpers in chunks of
 * MainForm.MaxNumberOfLoginsForTransmission: groups and classes first, then updates, supplements,
 * new users and extern users. Afterwards it offers to roll back, show the error log, save
 * generated passwords and show the imported logins. The other handlers toggle the mapping, rights
 * and quota controls and edit the rights and quotas held in DummyUser.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.Web.Services.Protocols;
using Microsoft.Win32;

namespace AdminClient
{
	/// <summary>
	/// Summary description for ImportMemberDialogClass
	/// </summary>
	public partial class ImportMemberDialogClass : System.Windows.Forms.Form
	{
		//declaration of private events
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			//show wait cursor
			Cursor.Current = Cursors.WaitCursor;

			//declaration of local variables
			bool UpdateAfterError = false;
			// Both flags are reset at the top of every row and again when a row is added as a new
			// user, so after the loop they describe only the last row processed. The rollback
			// prompt near the end offers a rollback only when both are false.
			bool SupplementAfterError = false;
			int SelectedRoleInt;
			// TmpUser serves only as the object on which GetMappingNumber is called for each new
			// user.
			WebweaverUserClass TmpUser = new WebweaverUserClass();
			Webweaver.HandleWebWeaverWebServiceResponseClass HandleWebWeaverWebServiceResponseClassObj = null;
			string SelectedRoleString = "";

			//show ImportWaitForm
			ImportWaitForm ImportWaitFormObj = new ImportWaitForm();
			// The wait form is shown, repainted and given a DoEvents pass so it is drawn before
			// the long loop below keeps the UI thread busy.
			ImportWaitFormObj.Show();
			ImportWaitFormObj.Refresh();
			Application.DoEvents();

			//initialize lists
			NewImportingGroups = new ArrayList();

			//start looping through every entry in the member list view
			for (int i = 0; i <= MemberListView.Items.Count - 1; i++)
			{
				//initialize variables
				UpdateAfterError = false;
				SupplementAfterError = false;
				ListViewItem MemberListViewItem = (ListViewItem)MemberListView.Items[i];
				// The selected combo item is read again for each row but is the same item every
				// time, so all rows in one import share one role id and role name.
				ImportRoleComboBoxItemClass ImportRoleComboBoxItemClassObj = (ImportRoleComboBoxItemClass)RoleComboBox.SelectedItem;
				SelectedRoleInt = ImportRoleComboBoxItemClassObj.RoleId;
				SelectedRoleString = ImportRoleComboBoxItemClassObj.RoleName;

				//check if "update", or "supplement" in the memberlistview
				bool UpdateDemanded = false;
				bool SupplementDemanded = false;
				// Any sub-item whose text is exactly "update" or "supplement" marks the row, with
				// a case-sensitive match. If both appear, update wins, because supplement is only
				// checked in the else branch.
				for (int j = 0; j <= MemberListViewItem.SubItems.Count - 1; j++)
				{
					if (((string)MemberListViewItem.SubItems[j].Text).Equals("update"))
					{
						UpdateDemanded = true;
					}
					if (((string)MemberListViewItem.SubItems[j].Text).Equals("supplement"))
					{
						SupplementDemanded = true;
					}
				}

				//if update is demanded, do it and save a log
				if (UpdateDemanded.Equals(true))
				{
					try
					{
						// The known user's login is compared with the lower-cased text of column 2
						// using an exact match, so a stored login with upper-case letters never
						// matches.
						for (int j = 0; j <= MainForm.WebweaverUserList.Count - 1; j++)
						{
							WebweaverUserClass TmpWebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[j];
							// Same login and same role name queues a pair of the existing user and
							// the list-view row. UpdateWebweaverUsers later receives these pairs
							// in chunks.
							if (TmpWebweaverUser.Login.Equals(((string)MemberListViewItem.SubItems[2].Text).ToLower()) && TmpWebweaverUser.Role.Equals(SelectedRoleString))
							{
								ArrayList TmpUpdateArrayList = new ArrayList();
								TmpUpdateArrayList.Add(TmpWebweaverUser);
								TmpUpdateArrayList.Add(MemberListViewItem);
								NewUpdatingUsers.Add(TmpUpdateArrayList);
								// A match sets both flags, which keeps the rollback prompt from
								// appearing if this turns out to be the last row.
								UpdateAfterError = true;
								SupplementAfterError = true;
							}
							else
							{
								// Same login under a different role queues nothing. It shows the
								// resource message with the user's full name in place of %1 and
								// sets the flag.
								if (TmpWebweaverUser.Login.Equals(((string)MemberListViewItem.SubItems[2].Text).ToLower()) && !TmpWebweaverUser.Role.Equals(SelectedRoleString))
								{
									//show errormessage for different roles
									ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
									string MsgText = AdmResource.GetString("Admin.UpdateNotPossible.Text1");
									MsgText = MsgText.Replace("%1",TmpWebweaverUser.FullName);
									MessageBox.Show(MsgText, AdmResource.GetString("Admin.UpdateNotPossible.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
									UpdateAfterError = true;
								}
							}
						}
					}
					catch (Exception ee)
					{
						// Any exception while scanning, for example a row with fewer than three
						// columns, is shown with its message and the row is not queued.
						Exception UpdateException = (ee);
						ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
						MessageBox.Show(UpdateException.Message, AdmResource.GetString("Admin.UpdateNotPossible.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						UpdateAfterError = true;
					}
				}
				else
				{
					//if supplement is demanded do it and save a log
					if (SupplementDemanded.Equals(true))
					{
						try
						{
							// Same search as the update branch, but matching pairs go to
							// SupplementingUsers for SupplementWebweaverUsers. A different-role
							// match sets SupplementAfterError instead.
							for (int j = 0; j <= MainForm.WebweaverUserList.Count - 1; j++)
							{
								WebweaverUserClass TmpWebweaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[j];
								if (TmpWebweaverUser.Login.Equals(((string)MemberListViewItem.SubItems[2].Text).ToLower()) && TmpWebweaverUser.Role.Equals(SelectedRoleString))
								{
									ArrayList TmpUpdateArrayList = new ArrayList();
									TmpUpdateArrayList.Add(TmpWebweaverUser);
									TmpUpdateArrayList.Add(MemberListViewItem);
									SupplementingUsers.Add(TmpUpdateArrayList);
									SupplementAfterError = true;
								}
								else
								{
									if (TmpWebweaverUser.Login.Equals(((string)MemberListViewItem.SubItems[2].Text).ToLower()) && !TmpWebweaverUser.Role.Equals(SelectedRoleString))
									{
										//show errormessage for different roles
										ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
										string MsgText = AdmResource.GetString("Admin.SupplementNotPossible.Text1");
										MsgText = MsgText.Replace("%1",TmpWebweaverUser.FullName);
										MessageBox.Show(MsgText, AdmResource.GetString("Admin.SupplementNotPossible.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
										SupplementAfterError = true;
									}
								}
							}
						}
						catch (Exception ex)
						{
							Exception SupplementException = (ex);
							ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
							MessageBox.Show(SupplementException.Message, AdmResource.GetString("Admin.SupplementNotPossible.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
							SupplementAfterError = true;
						}
					}
					else
					{
						//**** add a user ****
						//fill a temp user item with all available properties
						WebweaverUserClass TmpLocalUser = new WebweaverUserClass();
						// SelectedRole is a form field, separate from SelectedRoleInt taken from
						// the combo box. For role 99 only column 0 is used, kept as typed, and the
						// user goes to NewExternUsers. No full name, password, mapping, groups or
						// flag reset are applied.
						if (SelectedRole.Equals(99))			//only login for extern users
						{
							TmpLocalUser.Login = ((string)MemberListViewItem.SubItems[0].Text);
							NewExternUsers.Add(TmpLocalUser);
						}
						else
						{
							// For other roles the column layout is: 2 is the login (lower-cased),
							// 0 and 1 are joined with one space into the full name, and 3 is the
							// password. Example: cells "A", "B", "ABC", "pw" give login "abc" and
							// full name "A B".
							TmpLocalUser.Login = ((string)MemberListViewItem.SubItems[2].Text).ToLower();
							TmpLocalUser.FullName = ((string)MemberListViewItem.SubItems[0].Text) + " " + ((string)MemberListViewItem.SubItems[1].Text);
							TmpLocalUser.RoleNumber = SelectedRoleInt;
							TmpLocalUser.Role = SelectedRoleString;
							TmpLocalUser.Password = ((string)MemberListViewItem.SubItems[3].Text);
							// Mapping numbers are looked up only for combo boxes left enabled by
							// the mapping radio buttons. A disabled combo leaves that property
							// unset here.
							if (MappingComboBox.Enabled.Equals(true))
							{
								TmpLocalUser.MappingNumber = TmpUser.GetMappingNumber(MappingComboBox.SelectedItem.ToString(), SelectedRoleInt, 1);
							}
							if (MappingBComboBox.Enabled.Equals(true))
							{
								TmpLocalUser.Mapping2Number = TmpUser.GetMappingNumber(MappingBComboBox.SelectedItem.ToString(), SelectedRoleInt, 2);
							}
					
							//add temp user to list of users for transmission
							NewImportingUsers.Add(TmpLocalUser);

							//process groups and classes
							ArrayList GroupsAndClasses = new ArrayList();
							// Columns from index 4 on hold group or class names. Empty cells are
							// skipped and the rest are lower-cased before they are stored under
							// the login.
							for (int j = 4; j <= MemberListViewItem.SubItems.Count - 1; j++)
							{
								if (!((string)MemberListViewItem.SubItems[j].Text).Equals(""))
								{
									GroupsAndClasses.Add(((string)MemberListViewItem.SubItems[j].Text).ToLower());
								}
							}
							// A later row with the same lower-cased login replaces the groups and
							// classes of an earlier one.
							GroupsAndClassesForLoginHashtable[TmpLocalUser.Login] = GroupsAndClasses;
							UpdateAfterError = false;
							SupplementAfterError = false;
						}
					}
				}
			}

			//add new groups and classes
			if (NotAvaiableClassesArrayList.Count > 0 || NotAvaiableGroupsArrayList.Count > 0)
			{
				ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
				ImportWaitFormObj.StatusLabel.Text = AdmResource.GetString("Admin.ImportWaitFormNewClassesAndGroups.Text"); 
				ImportWaitFormObj.StatusLabel.Refresh();

				//insert groups
				ArrayList GroupsArrayList = new ArrayList();
				int NAGLCount = NotAvaiableGroupsArrayList.Count;
				// Chunks the list by MainForm.MaxNumberOfLoginsForTransmission. Example with 5
				// entries and a chunk size of 2: j=0 takes items 0–1, j=2 takes 2–3, j=4 finds
				// 4+2-1 >= 5 and takes the rest (item 4), and j=6 ends the loop.
				for (int j = 0;j <= NAGLCount;j+= MainForm.MaxNumberOfLoginsForTransmission)
				{
					if ((j + MainForm.MaxNumberOfLoginsForTransmission - 1) >= NAGLCount)
					{
						for (int k = j;k <= NotAvaiableGroupsArrayList.Count - 1;k++)
						{
							GroupsArrayList.Add(NotAvaiableGroupsArrayList[k]);
						}
					}
					else
					{
						for (int k = j;k <= j + MainForm.MaxNumberOfLoginsForTransmission - 1;k++)
						{
							GroupsArrayList.Add(NotAvaiableGroupsArrayList[k]);
						}
					}
					// After each chunk the thread sleeps WaitTimeAfterTransmission and the chunk
					// list is cleared for reuse. Groups are sent before classes, and both before
					// any user list.
					InsertNewGroups(GroupsArrayList);
					System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
					GroupsArrayList.Clear();
				}

				//insert classes
				ArrayList ClassesArrayList = new ArrayList();
				int NAGCount = NotAvaiableClassesArrayList.Count;
				// Same chunking as for groups, applied to the class names.
				for (int j = 0;j <= NAGCount;j+= MainForm.MaxNumberOfLoginsForTransmission)
				{
					if ((j + MainForm.MaxNumberOfLoginsForTransmission - 1) >= NAGCount)
					{
						for (int k = j;k <= NotAvaiableClassesArrayList.Count - 1;k++)
						{
							ClassesArrayList.Add(NotAvaiableClassesArrayList[k]);
						}
					}
					else
					{
						for (int k = j;k <= j + MainForm.MaxNumberOfLoginsForTransmission - 1;k++)
						{
							ClassesArrayList.Add(NotAvaiableClassesArrayList[k]);
						}
					}
					InsertNewClasses(ClassesArrayList);
					System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
					ClassesArrayList.Clear();
				}
			}

			//update webweaver users after error
			if (NewUpdatingUsers.Count > 0)
			{
				ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
				ImportWaitFormObj.StatusLabel.Text = AdmResource.GetString("Admin.ImportWaitFormUpdateUsers.Text"); 
				ImportWaitFormObj.StatusLabel.Refresh();

				ArrayList UpUser = new ArrayList();
				// Each entry here is the pair queued in the update branch, so each chunk contains
				// pairs and not bare users.
				for (int j = 0;j <= NewUpdatingUsers.Count;j+= MainForm.MaxNumberOfLoginsForTransmission)
				{
					if ((j + MainForm.MaxNumberOfLoginsForTransmission - 1) >= NewUpdatingUsers.Count)
					{
						for (int k = j; k <= NewUpdatingUsers.Count - 1;k++)
						{
							UpUser.Add(NewUpdatingUsers[k]);
						}
					}
					else
					{
						for (int k = j;k <= j + MainForm.MaxNumberOfLoginsForTransmission - 1;k++)
						{
							UpUser.Add(NewUpdatingUsers[k]);
						}
					}
					UpdateWebweaverUsers(UpUser);
					System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
					UpUser.Clear();
				}
			}

			//compare webweaver users with logins in file
			if (SupplementingUsers.Count > 0)
			{
				ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
				ImportWaitFormObj.StatusLabel.Text = AdmResource.GetString("Admin.ImportWaitFormSupplementUsers.Text"); 
				ImportWaitFormObj.StatusLabel.Refresh();
                                
				ArrayList UpUser = new ArrayList();
				int NUAL = SupplementingUsers.Count;
				// Same chunking for the supplement pairs, with the same sleep after each call.
				for (int j = 0;j <= NUAL;j+= MainForm.MaxNumberOfLoginsForTransmission)
				{
					if ((j + MainForm.MaxNumberOfLoginsForTransmission - 1) >= SupplementingUsers.Count)
					{
						for (int k = j; k <= SupplementingUsers.Count - 1;k++)
						{
							UpUser.Add(SupplementingUsers[k]);
						}
					}
					else
					{
						for (int k = j;k <= j + MainForm.MaxNumberOfLoginsForTransmission - 1;k++)
						{
							UpUser.Add(SupplementingUsers[k]);
						}
					}
					SupplementWebweaverUsers(UpUser);
                    System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
					UpUser.Clear();
				}
			}

			//add webweaver users
			if (NewImportingUsers.Count > 0)
			{
				//show wait form
				ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
				ImportWaitFormObj.StatusLabel.Text = AdmResource.GetString("Admin.ImportWaitFormNewUsers.Text"); 
				ImportWaitFormObj.StatusLabel.Refresh();

				//import users for new groups
				ArrayList LocalList = new ArrayList();
				ArrayList LocalStringList = new ArrayList();  
				int NIULCount = NewImportingUsers.Count;
				// Same chunking for new users. DoEvents between chunks lets the wait form repaint
				// during a long import.
				for (int j = 0;j <= NIULCount;j+= MainForm.MaxNumberOfLoginsForTransmission)
				{
					if ((j + MainForm.MaxNumberOfLoginsForTransmission - 1) >= NewImportingUsers.Count)
					{
						for (int k = j; k <= NewImportingUsers.Count - 1;k++)
						{
							LocalList.Add(NewImportingUsers[k]);
						}
					}
					else
					{
						for (int k = j;k <= j + MainForm.MaxNumberOfLoginsForTransmission - 1;k++)
						{
							LocalList.Add(NewImportingUsers[k]);
						}
					}
					ImportWebweaverUsers(LocalList);
					Application.DoEvents();
					System.Threading.Thread.Sleep(MainForm.WaitTimeAfterTransmission);
					LocalList.Clear();
					LocalStringList.Clear();
				}
			}

			//import extern users
			if (NewExternUsers.Count > 0)
			{
				//show wait form
				ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
				ImportWaitFormObj.StatusLabel.Text = AdmResource.GetString("Admin.ImportWaitFormNewExternUsers.Text"); 
				ImportWaitFormObj.StatusLabel.Refresh();

				//import extern users
				ArrayList LocalList = new ArrayList();
				int NEULCount = NewExternUsers.Count;
				// Extern users are chunked the same way, but with no sleep or DoEvents between
				// calls.
				for (int j = 0;j <= NEULCount;j+= MainForm.MaxNumberOfLoginsForTransmission)
				{
					if ((j + MainForm.MaxNumberOfLoginsForTransmission - 1) >= NewExternUsers.Count)
					{
						for (int k = j; k <= NewExternUsers.Count - 1;k++)
						{
							LocalList.Add(NewExternUsers[k]);
						}
					}
					else
					{
						for (int k = j;k <= j + MainForm.MaxNumberOfLoginsForTransmission - 1;k++)
						{
							LocalList.Add(NewExternUsers[k]);
						}
					}
					ImportExternWebweaverUsers(LocalList);
					LocalList.Clear();
				}
			}

			//set progress bar to ready
			ResourceManager ResManProgress = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
			// The shared admin form's status bar is set to the ready text before the wait form is
			// hidden.
			Plugin.PluginClass.AdminForm.MainStatusBar.Text = ResManProgress.GetString("Admin.Ready.Text");
			Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

			//close ImportWaitForm
			ImportWaitFormObj.Hide();

			//normal mouse cursor
			Cursor.Current = Cursors.Arrow;

			//REMOVE USERS AFTER UNSUCCESSFUL IMPORT
			bool ReloadMemberList = false;

			ArrayList RemoveImportedUsersArrayList = new ArrayList();
			// A rollback is offered only when ErrorLogList has entries and neither flag was left
			// set by the last row.
			if (ErrorLogList.Count > 0 && UpdateAfterError.Equals(false) && SupplementAfterError.Equals(false))
			{
				ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
				if (MessageBox.Show(AdmResource.GetString("Admin.ImportMemberDialogClass.RemoveUsersAfterError.Text"), AdmResource.GetString("Admin.ImportMemberDialogClass.RemoveUsersAfterError.Title"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question).Equals(System.Windows.Forms.DialogResult.Yes))
				{
					//remove every imported user from the current WebWeaverUserList
					for (int j = 0;j <= ImportedUsers.Count - 1;j++)
					{
						WebweaverUserClass TmpWebweaverUserClass = (WebweaverUserClass)ImportedUsers[j];
						MainForm.WebweaverUserList.Remove(TmpWebweaverUserClass);
						RemoveImportedUsersArrayList.Add(TmpWebweaverUserClass);
					}

					//remove every new created group and class
					for (int j = 0;j <= NewCreatedGroupsOrClassesList.Count - 1;j++)
					{
						WebweaverUserClass TmpWebweaverUserClass = (WebweaverUserClass)NewCreatedGroupsOrClassesList[j];
						MainForm.WebweaverUserList.Remove(TmpWebweaverUserClass);
						RemoveImportedUsersArrayList.Add(TmpWebweaverUserClass);
					}
					RemoveImportedUsersAtFailure(RemoveImportedUsersArrayList); 
					ReloadMemberList = true;
				}

				// OK opens the error log dialog. Closing that dialog with anything but OK sets
				// Abort and returns at once, which skips the member-list refresh and the Hide at
				// the end.
				if (MessageBox.Show(AdmResource.GetString("Admin.ImportErrors.Text"),AdmResource.GetString("Admin.ImportErrors.Title"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question).Equals(System.Windows.Forms.DialogResult.OK))
				{
					ImportErrorLogClass ImportErrorLogClassObj = new ImportErrorLogClass(ErrorLogList);
					if (ImportErrorLogClassObj.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
					{
						this.DialogResult = System.Windows.Forms.DialogResult.OK;
					}
					else
					{
						this.DialogResult = System.Windows.Forms.DialogResult.Abort;
						return;
					}
				}
				// When every entry has failed, the result is set to Abort, but the code below
				// still runs. The Abort result is kept at the end.
				if (ErrorLogList.Count.Equals(MemberListView.Items.Count))
				{
					this.DialogResult = System.Windows.Forms.DialogResult.Abort;
				}

			}

			//automatic generated passwords, and ask for printing
			if (AutomaticGeneratedPasswordUsed.Equals(true) && ReloadMemberList.Equals(false) && SupplementingUsers.Count.Equals(0))
			{
				ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
				if (MessageBox.Show(AdmResource.GetString("Admin.ShowGeneratedPasswords.Text"), AdmResource.GetString("Admin.ShowGeneratedPasswords.Title"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question).Equals(System.Windows.Forms.DialogResult.OK))
				{
					SaveFileDialog SaveFileDialogObj = new SaveFileDialog();
					SaveFileDialogObj.Filter = "Textdateien (*.txt)|*.txt";
					SaveFileDialogObj.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
					SaveFileDialogObj.DefaultExt = ".txt";
					// The suggested file name includes the current date in the short date format
					// of the current culture.
					SaveFileDialogObj.FileName = "Webweaver Imported Logins " + DateTime.Now.ToShortDateString() + ".txt";
					if (SaveFileDialogObj.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
					{
						StreamWriter StreamWriterObj = null;
						try
						{
							StreamWriterObj = new StreamWriter(SaveFileDialogObj.FileName);
							StreamWriterObj.WriteLine("--------------------------------------------------------------------------");
							StreamWriterObj.WriteLine("WebWeaver Desktop 3.4 - List of imported logins");
							StreamWriterObj.WriteLine("Institution: " + Plugin.PluginClass.Institution);
							StreamWriterObj.WriteLine("Role: " + SelectedRoleString);
							StreamWriterObj.WriteLine("Format: login password");
							StreamWriterObj.WriteLine("Created: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
							StreamWriterObj.WriteLine("--------------------------------------------------------------------------");
							// One "login password" line is written per list-view row, from columns
							// 2 and 3, for every row whatever its outcome. The login is written as
							// typed, not lower-cased.
							for (int j = 0;j <= MemberListView.Items.Count - 1;j++)
							{
								StreamWriterObj.WriteLine( ((string)MemberListView.Items[j].SubItems[2].Text) + " " + ((string)MemberListView.Items[j].SubItems[3].Text));
							}
							StreamWriterObj.WriteLine("---END OF FILE-------------------------------------------------------------");
							StreamWriterObj.Close();
						}
						catch (Exception tt)
						{
							Exception SaveException = (tt);
							MessageBox.Show(AdmResource.GetString("Admin.SavePasswordsError.Text"), AdmResource.GetString("Admin.SavePasswordsError.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						}
						finally
						{
							// The writer is closed in the try and again here. A second Close on a
							// StreamWriter has no effect, and this also closes it after a failed
							// write.
							if (StreamWriterObj != null)
							{
								StreamWriterObj.Close();
							}
						}
					}
				}
			}

			// Imported logins are listed only when the checkbox is ticked, no rollback happened
			// and ErrorLogList is empty. If any extern users were queued, column 0 of every row is
			// listed; otherwise column 2 is listed.
			if (ShowLoginsAfterImportCheckBox.Checked.Equals(true) && ReloadMemberList.Equals(false))
			{
				if (NewExternUsers.Count > 0)
				{
					//show extern name after import
					if (ErrorLogList.Count.Equals(0))
					{
						ArrayList ShowLoginList = new ArrayList();
						for (int j = 0;j <= MemberListView.Items.Count - 1;j++)
						{
							string TrashString = MemberListView.Items[j].SubItems[0].Text;
							ShowLoginList.Add(TrashString);
						}
						ShowImportedLoginForm ShowImportedLoginFormObj = new ShowImportedLoginForm(ShowLoginList);
						ShowImportedLoginFormObj.ShowDialog();
					}
				}
				else
				{
					//show login after import
					if (ErrorLogList.Count.Equals(0))
					{
						ArrayList ShowLoginList = new ArrayList();
						for (int j = 0;j <= MemberListView.Items.Count - 1;j++)
						{
							ShowLoginList.Add(MemberListView.Items[j].SubItems[2].Text);
						}
						ShowImportedLoginForm ShowImportedLoginFormObj = new ShowImportedLoginForm(ShowLoginList);
						ShowImportedLoginFormObj.ShowDialog();
					}
				}
			}
			// The pending class and group name lists are replaced, so a later import starts
			// without these names. The member list is then reloaded whatever the outcome,
			// including after a rollback.
			NotAvaiableClassesArrayList = new ArrayList();
			NotAvaiableGroupsArrayList = new ArrayList();

			//refresh the member list
			Plugin.PluginClass.AdminForm.GetMemberList(0);

			//close the dialog
			if (!this.DialogResult.Equals(System.Windows.Forms.DialogResult.Abort))
			{
				// An Abort set earlier, when every row failed, is kept. Any other result becomes
				// OK before the form hides.
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
			this.Hide();
		}

		private void DismissButtonClick(object sender, System.EventArgs e)
		{
		}

		//events for preselected mappings
		private void OnlyAMappingRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			// Shared handler for the three mapping radio buttons. The checked option decides which
			// mapping combo boxes are enabled, and the OK handler looks up mapping numbers only
			// for enabled ones. If none is checked, the combos keep their state.
			if (OnlyAMappingRadioButton.Checked.Equals(true))
			{
				MappingBComboBox.Enabled = false;
				MappingComboBox.Enabled = true;
			}
			if (OnlyBMappingRadioButton.Checked.Equals(true))
			{
				MappingBComboBox.Enabled = true;
				MappingComboBox.Enabled = false;
			}
			if (BothMappingRadioButton.Checked.Equals(true))
			{
				MappingBComboBox.Enabled = true;
				MappingComboBox.Enabled = true;
			}
		}

		private void OnlyBMappingRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			OnlyAMappingRadioButtonCheckedChanged(sender, e);
		}

		private void BothMappingRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			OnlyAMappingRadioButtonCheckedChanged(sender, e);
		}

		//events for preselected rights
		private void SetRightsForNewUsersCheckBoxCheckedChanged(object sender, System.EventArgs e)
		{
			// Roles 18 and 19 enable only the base-rights button. Role 99 enables only the
			// member-rights button, and the base-rights button keeps its previous state. Any other
			// role enables both, and unchecking disables both.
			if (SetRightsForNewUsersCheckBox.Checked.Equals(true))
			{
				if (SelectedRole != 99)
				{
					if (SelectedRole.Equals(18) || SelectedRole.Equals(19))
					{
						//disable MemberRightsButton for service and read-only users
						BaseRightsButton.Enabled = true;
						MemberRightsButton.Enabled = false;
					}
					else
					{
						BaseRightsButton.Enabled = true;
                        MemberRightsButton.Enabled = true;
					}
				}
				else
				{
					//unlock just the member rights button for extern users
					MemberRightsButton.Enabled = true;
				}
			}
			else
			{
				BaseRightsButton.Enabled = false;
				MemberRightsButton.Enabled = false;
			}
		}

		private void BaseRightsButtonClick(object sender, System.EventArgs e)
		{
			//search for default value in BaseRightsTypeList
			for (int i = 0;i <= DefaultBaseRightsList.Count - 1;i++)
			{
				// Loads the default base rights for DummyUser's role, with the last matching entry
				// winning. When a default exists, it replaces any choice made in an earlier
				// opening of this dialog; with no match, the current rights stay.
				DefaultBaseRightsEntryClass BaseRightsTypeEntryClassObj = (DefaultBaseRightsEntryClass)DefaultBaseRightsList[i];
				if (BaseRightsTypeEntryClassObj.RoleId.Equals(DummyUser.RoleNumber))
				{
					DummyUser.BaseRights = BaseRightsTypeEntryClassObj.BaseRights;
				}
			}

			//get admin user from userlist
			WebweaverUserClass AdministratorUser = null;
			for (int i = 0;i <= MainForm.WebweaverUserList.Count - 1;i++)
			{
				WebweaverUserClass WebWeaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[i];
				if (Plugin.PluginClass.Institution.Equals(WebWeaverUser.Login))
				{
					AdministratorUser = WebWeaverUser;
				}
			}

			//change name
			ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
			// DummyUser's login is overwritten with a space followed by the resource text before
			// the dialog receives the user.
			DummyUser.Login = " " + AdmResource.GetString("Admin.NewImportUsersNameInRightsDialog.Text");

			//show dialog
			MemberRightsForm MemberRightsFormObj = new MemberRightsForm(0);
			MemberRightsFormObj.SetBaseRights(DummyUser);

			// Only OK copies NewSetRights back; any other result keeps the defaults just loaded.
			if (MemberRightsFormObj.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
			{
				DummyUser.BaseRights = MemberRightsFormObj.NewSetRights;
			}

		}

		private void MemberRightsButtonClick(object sender, System.EventArgs e)
		{
			//get admin user from userlist
			WebweaverUserClass AdministratorUser = null;
			// The administrator is the user whose login equals the institution name. If none
			// matches, null is passed to SetMemberRights; if several match, the last one is used.
			for (int i = 0;i <= MainForm.WebweaverUserList.Count - 1;i++)
			{
				WebweaverUserClass WebWeaverUser = (WebweaverUserClass)MainForm.WebweaverUserList[i];
				if (Plugin.PluginClass.Institution.Equals(WebWeaverUser.Login))
				{
					AdministratorUser = WebWeaverUser;
				}
			}

			//change name
			ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
			DummyUser.Login = " " + AdmResource.GetString("Admin.NewImportUsersNameInRightsDialog.Text");

			//search vor default value in MemberRightsEntry
			for (int i = 0;i <= DefaultMemberRightsList.Count - 1;i++)
			{
				DefaultMemberRightsEntryClass MemberRightsEntryClass = (DefaultMemberRightsEntryClass)DefaultMemberRightsList[i];
				// Picks the entry whose MemberType equals DummyUser's role and whose RoleId is 16,
				// with the last such entry winning. With no match, the current member rights stay.
				if (MemberRightsEntryClass.MemberType.Equals(DummyUser.RoleNumber))
				{
					//use the default member rights for students
					if (MemberRightsEntryClass.RoleId.Equals(16))
					{
						DummyUser.MemberRights = MemberRightsEntryClass.MemberRights;
					}
				}
			}
          
			//show dialog
			MemberRightsForm MemberRightsFormObj = new MemberRightsForm(1);  //create a new rights form with default acl for the new user
			MemberRightsFormObj.SetMemberRights(DummyUser,AdministratorUser);
			
			// Only OK copies NewSetRights into DummyUser.MemberRights. The form is disposed
			// afterwards in either case.
			if (MemberRightsFormObj.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
			{
				DummyUser.MemberRights = MemberRightsFormObj.NewSetRights;
			}
			MemberRightsFormObj.Dispose();
		}

		//events for quotas
		private void SetQuotasForNewUsersCheckBoxCheckedChanged(object sender, System.EventArgs e)
		{
			// For role 99 the checkbox has no effect here, and QuotasButton keeps whatever state
			// it had.
			if (SelectedRole != 99)
			{
				if (SetQuotasForNewUsersCheckBox.Checked.Equals(true))
				{
					//enable the button for quotas
					QuotasButton.Enabled = true;
				}
				else 
				{
					//disable the button for quotas
					QuotasButton.Enabled = false;
				}
			}
		}

		private void QuotasButtonClick(object sender, System.EventArgs e)
		{
			ChangeQuotasForm ChangeQuotasFormObj = new ChangeQuotasForm();
			long MaxMailKiloBytes = 0;
			long MaxFileKiloBytes = 0;
			long MaxWebKiloBytes = 0;
			long MaxWikiKiloBytes = 0;
			long MaxImageKiloBytes = 0;
			long MaxExternalKiloBytes = 0 ;
			long MaxCourseletsKiloBytes = 0;

			for (int i = 0;i <= DefaultQuotasList.Count - 1;i++)
			{
				// Defaults are stored in bytes and shown in kilobytes, truncated: 10485760 becomes
				// 10240 and 1000 becomes 0. The last entry for DummyUser's role wins; with no
				// entry, all fields show 0.
				DefaultQuotasEntryClass DefaultQuotasEntryClassObj = (DefaultQuotasEntryClass)DefaultQuotasList[i];
				if (DefaultQuotasEntryClassObj.RoleId.Equals(DummyUser.RoleNumber))
				{
					MaxMailKiloBytes = (long)(DefaultQuotasEntryClassObj.MailQuota / 1024);
					MaxWebKiloBytes = (long)(DefaultQuotasEntryClassObj.WebQuota / 1024);
					MaxFileKiloBytes = (long)(DefaultQuotasEntryClassObj.FileQuota / 1024);
					MaxImageKiloBytes = (long)(DefaultQuotasEntryClassObj.ImageQuota / 1024);
					MaxExternalKiloBytes = (long)(DefaultQuotasEntryClassObj.ExternalQuota / 1024);
					MaxCourseletsKiloBytes = (long)(DefaultQuotasEntryClassObj.CorseletsQuota / 1024);
					try 
					{
						// An exception while reading the wiki default is caught and ignored, which
						// leaves the wiki field at 0.
						MaxWikiKiloBytes = (long)(DefaultQuotasEntryClassObj.WikiQuota / 1024);
					}
					catch (Exception rr)
					{
						Exception WikiException = (rr);
					}
				}
			}

			ChangeQuotasFormObj.MailQuotaTextBox.Text = MaxMailKiloBytes.ToString();
			ChangeQuotasFormObj.FileQuotaTextBox.Text = MaxFileKiloBytes.ToString();
			ChangeQuotasFormObj.WebQuotaTextBox.Text = MaxWebKiloBytes.ToString();
			ChangeQuotasFormObj.ImageQuotaTextBox.Text = MaxImageKiloBytes.ToString();
			ChangeQuotasFormObj.ExternalQuotaTextBox.Text = MaxExternalKiloBytes.ToString();
			ChangeQuotasFormObj.CourseletsQuotaTextBox.Text = MaxCourseletsKiloBytes.ToString();
			// Roles 18 and 19 make the wiki row visible. For other roles it is disabled, but its
			// text is still filled.
			if (DummyUser.RoleNumber.Equals(18) || DummyUser.RoleNumber.Equals(19))
			{
				ChangeQuotasFormObj.WikiKiloByteLabel.Visible = true;
				ChangeQuotasFormObj.WikiQuotaLabel.Visible = true;
				ChangeQuotasFormObj.WikiQuotaTextBox.Visible = true;
				ChangeQuotasFormObj.WikiQuotaTextBox.Text = MaxWikiKiloBytes.ToString();
			}
			else
			{
				ChangeQuotasFormObj.WikiKiloByteLabel.Enabled = false;
				ChangeQuotasFormObj.WikiQuotaLabel.Enabled = false;
				ChangeQuotasFormObj.WikiQuotaTextBox.Enabled = false;
				ChangeQuotasFormObj.WikiQuotaTextBox.Text = MaxWikiKiloBytes.ToString();
			}

			MaxQuotasEntryClass TmpMaxQuotasEntryClass = null;
			// Picks the maximum-quota entry whose Type equals DummyUser's role, with the last
			// match winning. Its limits, divided by 1024, replace %1 in the hint labels.
			for (int i = 0;i <= WebweaverUserClass.MaxQuotasArrayList.Count - 1;i++)
			{
				MaxQuotasEntryClass MaxQuotasEntryClassObj = (MaxQuotasEntryClass)WebweaverUserClass.MaxQuotasArrayList[i];
				if (DummyUser.RoleNumber.Equals(MaxQuotasEntryClassObj.Type))
				{
					TmpMaxQuotasEntryClass = (MaxQuotasEntryClass)WebweaverUserClass.MaxQuotasArrayList[i];
				}
			}

			ResourceManager AdmResource = new Webweaver.WebweaverResourcesClass(typeof(ImportMemberDialogClass));
			string KiloBytesString = AdmResource.GetString("Admin.ChangeQuotasForm.MaxKiloBytesText");
			ChangeQuotasFormObj.MailKiloBytesLabel.Text = KiloBytesString.Replace("%1", (TmpMaxQuotasEntryClass.MaxMailQuota / 1024).ToString());
			ChangeQuotasFormObj.FileKiloBytesLabel.Text = KiloBytesString.Replace("%1", (TmpMaxQuotasEntryClass.MaxFileQuota / 1024).ToString());
			ChangeQuotasFormObj.WebKiloBytesLabel.Text = KiloBytesString.Replace("%1", (TmpMaxQuotasEntryClass.MaxWebQuota / 1024).ToString());
			ChangeQuotasFormObj.WikiKiloByteLabel.Text = KiloBytesString.Replace("%1", (TmpMaxQuotasEntryClass.MaxWikiQuota / 1024).ToString());
			ChangeQuotasFormObj.ImageKiloByteLabel.Text = KiloBytesString.Replace("%1", (TmpMaxQuotasEntryClass.MaxImageQuota / 1024).ToString());
			ChangeQuotasFormObj.ExternalKiloByteLabel.Text = KiloBytesString.Replace("%1", (TmpMaxQuotasEntryClass.MaxExternalQuota / 1024).ToString());
			ChangeQuotasFormObj.CourseletsQuotaLabel.Text = KiloBytesString.Replace("%1" , (TmpMaxQuotasEntryClass.MaxCourseletsQuota / 1024).ToString());

			if (ChangeQuotasFormObj.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
			{
				//change quotas for new user properties
				long MailQuota;
				long WebQuota;
				long FileQuota;
				long WikiQuota;
				long ImageQuota;
				long ExternalQuota;
				long CourseletsQuota;
			
				try
				{
					// Entered kilobytes are converted back to bytes: 20000 kB becomes 20480000.
					MailQuota = (long)(Convert.ToInt64(ChangeQuotasFormObj.MailQuotaTextBox.Text) * 1024);
					WebQuota = (long)(Convert.ToInt64(ChangeQuotasFormObj.WebQuotaTextBox.Text) * 1024);
					FileQuota = (long)(Convert.ToInt64(ChangeQuotasFormObj.FileQuotaTextBox.Text) * 1024);
					ImageQuota = (long)(Convert.ToInt64(ChangeQuotasFormObj.ImageQuotaTextBox.Text) * 1024);
					ExternalQuota = (long)(Convert.ToInt64(ChangeQuotasFormObj.ExternalQuotaTextBox.Text) * 1024);
					CourseletsQuota = (long)(Convert.ToInt64(ChangeQuotasFormObj.CourseletsQuotaTextBox.Text) * 1024);

					// The wiki field is read only for roles 16, 18 and 19. For other roles the
					// wiki quota is set to -1, which the clamp below leaves unchanged unless the
					// maximum is below -1.
					if (DummyUser.RoleNumber.Equals(16) || DummyUser.RoleNumber.Equals(18) || DummyUser.RoleNumber.Equals(19))
					{
						WikiQuota = (long)(Convert.ToInt64(ChangeQuotasFormObj.WikiQuotaTextBox.Text) * 1024);
						ChangeQuotasFormObj.WikiKiloByteLabel.Text = ChangeQuotasFormObj.WikiKiloByteLabel.Text + " (maximal " + TmpMaxQuotasEntryClass.MaxWikiQuota / 1024 + " kB)";
					}
					else
					{
						WikiQuota = -1;
					}

					//check if maximum quotas are exceeded
					if (MailQuota > TmpMaxQuotasEntryClass.MaxMailQuota)
					{
						MailQuota = (long)(TmpMaxQuotasEntryClass.MaxMailQuota);
					}
					if (WebQuota > TmpMaxQuotasEntryClass.MaxWebQuota)
					{
						WebQuota = (long)(TmpMaxQuotasEntryClass.MaxWebQuota);
					}
					if (FileQuota > TmpMaxQuotasEntryClass.MaxFileQuota)
					{
						FileQuota = (long)(TmpMaxQuotasEntryClass.MaxFileQuota);
					}
					if (WikiQuota > TmpMaxQuotasEntryClass.MaxWikiQuota)
					{
						WikiQuota = (long)(TmpMaxQuotasEntryClass.MaxWikiQuota);
					}
					if (ImageQuota > TmpMaxQuotasEntryClass.MaxImageQuota)
					{
						ImageQuota = (long)(TmpMaxQuotasEntryClass.MaxImageQuota);
					}
					if (ExternalQuota > TmpMaxQuotasEntryClass.MaxExternalQuota)
					{
						ExternalQuota = (long)(TmpMaxQuotasEntryClass.MaxExternalQuota);
					}
					if (CourseletsQuota > TmpMaxQuotasEntryClass.MaxCourseletsQuota)
					{
						CourseletsQuota = (long)(TmpMaxQuotasEntryClass.MaxCourseletsQuota);
					}

					//set the user quotas in the webweaver
					DummyUser.MailQuota = MailQuota;
					DummyUser.WebQuota = WebQuota;
					DummyUser.FileQuota = FileQuota;
					DummyUser.WikiQuota = WikiQuota;
					DummyUser.ImageQuota = ImageQuota;
					DummyUser.ExternalQuota = ExternalQuota;
					DummyUser.CourseletsQuota = CourseletsQuota;
				}
				catch (Exception kk)
				{
					// Any conversion failure lands here, for example empty or non-numeric text. It
					// shows the resource message and returns without touching DummyUser.
					Exception GetException = (kk);
					MessageBox.Show(AdmResource.GetString("Admin.ConnectionFailure.Text"), AdmResource.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
				ChangeQuotasFormObj.Dispose();
			}
		}
	}
}
