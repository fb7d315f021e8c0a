/*
 * Runs a member search dialog: a name and/or login fragment and an optional role filter either the
 * full member list from MainForm or the previous results. Every search builds a new static result
 * list, so results outlive the dialog, and each search hands that list to the admin form for
 * display. The caller sets SearchInSearchResults and then calls SetForm before searching within
 * earlier results is possible. The constructor localizes all captions and fills the role choices
 * from RoleEntry.RoleEntryList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MideTec;

namespace AdminClient
{
	public class SearchMember : System.Windows.Forms.Form
	{

		#region Eigenschaften
		/// <summary>
		/// Read only by SetForm; changing it later has no effect until SetForm runs again.
		/// </summary>
		public bool SearchInSearchResults{ get; set; }

		/// <summary>
		/// Static, so the last results outlive this dialog and can be searched again when it is
		/// reopened.
		/// </summary>
		public static List<WebweaverUser> FoundUsersArrayList { get{ return foundUsersArrayList; }
																// The click handler assigns a fresh list through
																// this setter on every search that passes input
																// checking, so any instance sees the latest results.
																set{ foundUsersArrayList = value; }} // In dieser List werden alle gefundenen
																								 // Benutzer die dem Suchkriterien nach-
																								 // kommen gespeichert.	
		#endregion Eigenschaften
		
		#region Windows-Form-Designer-Code
		private void InitializeComponent()
		{
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
			this.SearchInSearchResultsCheckBox = new System.Windows.Forms.CheckBox();
			this.NameTextBox = new System.Windows.Forms.TextBox();
			this.NameLabel = new System.Windows.Forms.Label();
			this.LoginTextBox = new System.Windows.Forms.TextBox();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.RoleComboBox = new System.Windows.Forms.ComboBox();
			this.RoleLabel = new System.Windows.Forms.Label();
			this.SearchButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.MainGroupBox.SuspendLayout();
			this.SuspendLayout();
			//
			// MainGroupBox
			//
			this.MainGroupBox.Controls.Add(this.SearchInSearchResultsCheckBox);
			this.MainGroupBox.Controls.Add(this.NameTextBox);
			this.MainGroupBox.Controls.Add(this.NameLabel);
			this.MainGroupBox.Controls.Add(this.LoginTextBox);
			this.MainGroupBox.Controls.Add(this.LoginLabel);
			this.MainGroupBox.Controls.Add(this.RoleComboBox);
			this.MainGroupBox.Controls.Add(this.RoleLabel);
			this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(388, 137);
			this.MainGroupBox.TabIndex = 0;
			this.MainGroupBox.TabStop = false;
			this.MainGroupBox.Text = "Suchen";
			//
			// SearchInSearchResultsCheckBox
			//
			this.SearchInSearchResultsCheckBox.Enabled = false;
			this.SearchInSearchResultsCheckBox.Location = new System.Drawing.Point(112, 103);
			this.SearchInSearchResultsCheckBox.Name = "SearchInSearchResultsCheckBox";
			this.SearchInSearchResultsCheckBox.Size = new System.Drawing.Size(270, 24);
			this.SearchInSearchResultsCheckBox.TabIndex = 6;
			this.SearchInSearchResultsCheckBox.Text = "in angezeigten Suchergebnissen suchen";
			this.SearchInSearchResultsCheckBox.UseVisualStyleBackColor = true;
			//
			// NameTextBox
			//
			this.NameTextBox.Location = new System.Drawing.Point(112, 74);
			this.NameTextBox.Name = "NameTextBox";
			this.NameTextBox.Size = new System.Drawing.Size(270, 20);
			this.NameTextBox.TabIndex = 5;
			//
			// NameLabel
			//
			this.NameLabel.Location = new System.Drawing.Point(6, 69);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(100, 23);
			this.NameLabel.TabIndex = 4;
			this.NameLabel.Text = "Name";
			this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// LoginTextBox
			//
			this.LoginTextBox.Location = new System.Drawing.Point(112, 46);
			this.LoginTextBox.Name = "LoginTextBox";
			this.LoginTextBox.Size = new System.Drawing.Size(270, 20);
			this.LoginTextBox.TabIndex = 3;
			//
			// LoginLabel
			//
			this.LoginLabel.Location = new System.Drawing.Point(6, 43);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(100, 23);
			this.LoginLabel.TabIndex = 2;
			this.LoginLabel.Text = "Login";
			this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// RoleComboBox
			//
			this.RoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RoleComboBox.FormattingEnabled = true;
			this.RoleComboBox.Location = new System.Drawing.Point(112, 19);
			this.RoleComboBox.Name = "RoleComboBox";
			this.RoleComboBox.Size = new System.Drawing.Size(203, 21);
			this.RoleComboBox.TabIndex = 1;
			//
			// RoleLabel
			//
			this.RoleLabel.Location = new System.Drawing.Point(6, 16);
			this.RoleLabel.Name = "RoleLabel";
			this.RoleLabel.Size = new System.Drawing.Size(100, 23);
			this.RoleLabel.TabIndex = 0;
			this.RoleLabel.Text = "Rolle";
			this.RoleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// SearchButton
			//
			this.SearchButton.Location = new System.Drawing.Point(43, 166);
			this.SearchButton.Name = "SearchButton";
			this.SearchButton.Size = new System.Drawing.Size(105, 23);
			this.SearchButton.TabIndex = 1;
			this.SearchButton.Text = "Suchen";
			this.SearchButton.UseVisualStyleBackColor = true;
			this.SearchButton.Click += new System.EventHandler(this.SearchButtonClick);
			//
			// DismissButton
			//
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(247, 166);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(105, 23);
			this.DismissButton.TabIndex = 2;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			//
			// SearchMemberForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(412, 208);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.SearchButton);
			this.Controls.Add(this.MainGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SearchMemberForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SearchMemberForm";
			this.MainGroupBox.ResumeLayout(false);
			this.MainGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Sonstiger Form-Code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button SearchButton;
		private System.Windows.Forms.CheckBox SearchInSearchResultsCheckBox;
		private System.Windows.Forms.Label RoleLabel;
		private System.Windows.Forms.ComboBox RoleComboBox;
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.TextBox LoginTextBox;
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.TextBox NameTextBox;
		private System.Windows.Forms.GroupBox MainGroupBox;
		
		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}	
		#endregion
		
		/// <summary>
		/// Starts empty, so a search within results before any earlier search finds nothing.
		/// </summary>
		private static List<WebweaverUser> foundUsersArrayList = new List<WebweaverUser>();
		
		public SearchMember()
		{
			InitializeComponent();
			
			#region Ressourcen
			// These resource texts replace the German defaults set by InitializeComponent, so they
			// must run after it; the dismiss button takes the CloseButton.Text key.
			MainGroupBox.Text = WebweaverResources.GetString("Admin.SearchMemberForm.MainGroupBox.Text");
			RoleLabel.Text = WebweaverResources.GetString("RoleLabel.Text");
			LoginLabel.Text = WebweaverResources.GetString("UserNameLabel.Text");
			NameLabel.Text = WebweaverResources.GetString("Admin.SearchMemberForm.NameLabel.Text");
			SearchInSearchResultsCheckBox.Text = WebweaverResources.GetString("Admin.SearchMemberForm.SearchInSearchResultsCheckBox.Text");
			SearchButton.Text = WebweaverResources.GetString("SearchButton.Text");
			DismissButton.Text = WebweaverResources.GetString("CloseButton.Text");
			this.Text = WebweaverResources.GetString("Admin.SearchMemberFormTitle.Text");
			#endregion
			
			// Combo index i for i of 1 or more holds the role at index i - 1 of
			// RoleEntry.RoleEntryList, in list order.
			RoleComboBox.Items.Add( string.Empty );
			foreach( RoleEntry Entry in RoleEntry.RoleEntryList )
			{
				RoleComboBox.Items.Add( Entry.RoleName );
			}
			RoleComboBox.SelectedIndex = 0;
		}
		
		/// <summary>
		/// Call after setting SearchInSearchResults. The checkbox starts disabled, so searching
		/// within results is only possible once this enables it.
		/// </summary>
		public void SetForm()
		{
			SearchInSearchResultsCheckBox.Enabled = SearchInSearchResults;
		}
		
		private void SearchButtonClick(object sender, EventArgs e)
		{
			#region Pruefung, ob weder Name noch Login eingegeben wurde
			// Only empty text is rejected. A field holding just spaces counts as given and goes
			// into the substring match.
			if( string.IsNullOrEmpty(NameTextBox.Text) && string.IsNullOrEmpty(LoginTextBox.Text) ) // Es darf eins der beiden nicht leer sein!
			{
				// The message box is modal, so the return happens only after the user confirms it.
				MessageBox.Show( WebweaverResources.GetString("Admin.NoNameOrLoginEntered.Text"),
				                 WebweaverResources.GetString("Admin.NoNameOrLoginEntered.Title"),
				                 MessageBoxButtons.OK,
				                 MessageBoxIcon.Asterisk);
				// Keeps the dialog open so the user can correct the input.
				DialogResult = DialogResult.None;
				return;
			}
			#endregion
			
			#region Bereich fuer die Suche reduzieren?
			// The empty first entry means "any role". SelectedItem is never null here because the
			// list is DropDownList and index 0 is preselected.
			bool SearchForRole = !string.IsNullOrEmpty(RoleComboBox.SelectedItem.ToString());
			// Both branches below assign it, so it is never null when searched.
			List<WebweaverUser> SearchAbleUserList = null;
			
			if( SearchInSearchResultsCheckBox.Checked )
			{
				SearchAbleUserList = FoundUsersArrayList;
			}
			else
			{
				// Without the checkbox, the search starts from the full member list again,
				// whatever earlier results held.
				SearchAbleUserList = MainForm.WebweaverUserList;
			}
			
			// Replaced rather than cleared, because SearchAbleUserList may still point at the
			// previous results. Clearing would empty the very list being searched, and adding to
			// it mid-loop would break the foreach.
			FoundUsersArrayList = new List<WebweaverUser>();
			#endregion
			
			#region Name UND kein Login
			// The three block conditions exclude each other, and the both-empty case already
			// returned, so exactly one block runs per search.
			if( !string.IsNullOrEmpty(NameTextBox.Text) && string.IsNullOrEmpty(LoginTextBox.Text) )
			{
				// Matching is a case-insensitive substring test, e.g. "ann" matches "Hannah"
				// because IndexOf returns 1.
				string Name = NameTextBox.Text.ToLower();
				if( SearchForRole ) // Nach Namen und nach Rolle suchen
				{
					foreach( WebweaverUser User in SearchAbleUserList )
					{
						// The role test is exact, case-sensitive equality with the combo text,
						// unlike the case-insensitive name test.
						if( User.FullName.ToLower().IndexOf(Name) != -1 && // Falls der Name nicht im gesuchten Namen enthalten ist -> IndexOf = -1!)
						    User.Role == RoleComboBox.SelectedItem.ToString() )
						{
							FoundUsersArrayList.Add( User );
						}
						
						// The role with RoleId 99 also matches members flagged IsExternalMember,
						// whatever their Role. If no such entry exists, ImportedRoleName stays
						// empty and never equals a selected role.
						string ImportedRoleName = string.Empty;
						// If several entries have RoleId 99, the last one in the list wins.
						foreach( RoleEntry Entry in RoleEntry.RoleEntryList )
						{
							if( Entry.RoleId == 99 ) // ImportMember
							{
								ImportedRoleName = Entry.RoleName;
							}
						}
						// This test requires User.Role to differ from ImportedRoleName, the role
						// just chosen, so it never holds for a member the first test added. Each
						// member is therefore added at most once. Example: with the RoleId 99 role
						// chosen, an external member whose Role is another role is added here,
						// while a member whose Role is the chosen role was added above.
						if( RoleComboBox.SelectedItem.ToString() == ImportedRoleName &&
						    User.FullName.ToLower().IndexOf(Name) != -1 &&
						    User.IsExternalMember && User.Role != ImportedRoleName )
						{
							FoundUsersArrayList.Add( User );
						}
					}
				}
				else // Nur nach Name suchen, nicht nach Rolle
				{
					foreach( WebweaverUser User in SearchAbleUserList )
					{
						// No match leaves the list empty; it is still shown and stored as the new
						// results.
						if( User.FullName.ToLower().IndexOf(Name) != -1 )
						{
							FoundUsersArrayList.Add( User );
						}
					}
				}
			}
			#endregion
			
			#region Login UND kein Name
			if( !string.IsNullOrEmpty(LoginTextBox.Text) && string.IsNullOrEmpty(NameTextBox.Text) )
			{
				string Login = LoginTextBox.Text.ToLower();
				if( SearchForRole )
				{
					foreach( WebweaverUser User in SearchAbleUserList )
					{
						// Same case-insensitive substring rule on Login, e.g. "mk" matches "tmk01"
						// at index 1.
						if( User.Login.ToLower().IndexOf(Login) != -1 &&
						    User.Role == RoleComboBox.SelectedItem.ToString() )
						{
							FoundUsersArrayList.Add( User );
						}
						
						string ImportedRoleName = string.Empty;
						foreach( RoleEntry Entry in RoleEntry.RoleEntryList )
						{
							if( Entry.RoleId == 99 ) // ImportMember
							{
								ImportedRoleName = Entry.RoleName;
							}
						}
						if( RoleComboBox.SelectedItem.ToString() == ImportedRoleName &&
						    User.Login.ToLower().IndexOf(Login) != -1 &&
						    User.IsExternalMember && User.Role != ImportedRoleName )
						{
							FoundUsersArrayList.Add( User );
						}
					}
				}
				else
				{
					 foreach( WebweaverUser User in SearchAbleUserList )
					 {
					 	if( User.Login.ToLower().IndexOf(Login) != -1 )
					 	{
					 		FoundUsersArrayList.Add( User );
					 	}
					 }
				}
			}
			#endregion
			
			
			#region Login UND Name
			// With both fields given, every filter must match, and external members get no extra
			// match for the role with RoleId 99.
			if( !string.IsNullOrEmpty(LoginTextBox.Text) && !string.IsNullOrEmpty(NameTextBox.Text) )
			{
				string Login = LoginTextBox.Text.ToLower();
				string Name = NameTextBox.Text.ToLower();
				if( SearchForRole )
				{
					foreach( WebweaverUser User in SearchAbleUserList )
					{
						if( User.Login.ToLower().IndexOf(Login) != -1 &&
						    User.FullName.ToLower().IndexOf(Name) != -1 &&
						    User.Role == RoleComboBox.SelectedItem.ToString() )
						{
							FoundUsersArrayList.Add( User );
						}
					}
				}
				else
				{
					foreach( WebweaverUser User in SearchAbleUserList )
					{
						// Both fragments must match one member, e.g. login "adm" and name "ann"
						// match login "admin2" with name "Anna", but not login "bob".
						if( User.Login.ToLower().IndexOf(Login) != -1 &&
						    User.FullName.ToLower().IndexOf(Name) != -1 )
						{
							FoundUsersArrayList.Add( User );
						}
					}
				}
			}
			#endregion

			
			// The dialog stays open after showing results, so a further search can narrow them.
			Plugin.PluginClass.AdminForm.ShowSearchResults( FoundUsersArrayList );
		}
		
		/// <summary>
		/// Close works whether the form was shown modal or not; the button's Cancel DialogResult
		/// would also end a modal dialog.
		/// </summary>
		private void DismissButtonClick(object sender, EventArgs e)
		{
			Close();
		}
	}
}
