/*
 * Dialog that filters the member list by role, login and name and leaves the matches in the static
 * FoundUsersArrayList for the caller to read after it closes. The constructor localizes the
 * controls and fills the role list. A caller that wants to offer narrowing of an earlier result
 * sets SearchInSearchResults and then calls SetForm. SearchButtonClick picks its source list,
 * either MainForm.WebweaverUserList or the previous result, and then runs one of three mutually
 * exclusive branches: name only, login only, or both. Each branch compares case-insensitively by
 * substring and can also require an exact role name.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Text;
using ImportExport;
using Webweaver;

namespace AdminClient
{
	public class SearchMemberForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.GroupBox MainGroupBox;
		private System.Windows.Forms.Button SearchButton;
		private System.Windows.Forms.CheckBox SearchInSearchResultsCheckBox;
		private System.Windows.Forms.Label RoleLabel;
		private System.Windows.Forms.ComboBox RoleComboBox;
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.TextBox LoginTextBox;
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.TextBox NameTextBox;
		/// <summary>
		/// Read only by SetForm, so changing it has no effect on the checkbox until SetForm is
		/// called.
		/// </summary>
		public bool SearchInSearchResults=false;
		/// <summary>
		/// Static, so the result outlives each dialog instance; that is what lets a later search
		/// read the previous matches back as its source. Every accepted search replaces it with a
		/// new list.
		/// </summary>
		public static ArrayList FoundUsersArrayList=new ArrayList();
		private System.ComponentModel.IContainer components = null;
		
		public SearchMemberForm()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			WebweaverResourcesClass MyStrings = new WebweaverResourcesClass(typeof(SearchMemberForm));
			
			MainGroupBox.Text=MyStrings.GetString("Admin.SearchMemberForm.MainGroupBox.Text");
			RoleLabel.Text=MyStrings.GetString("RoleLabel.Text");
			LoginLabel.Text=MyStrings.GetString("UserNameLabel.Text");
			NameLabel.Text=MyStrings.GetString("Admin.SearchMemberForm.NameLabel.Text");
			SearchInSearchResultsCheckBox.Text=MyStrings.GetString("Admin.SearchMemberForm.SearchInSearchResultsCheckBox.Text");
			SearchButton.Text=MyStrings.GetString("SearchButton.Text");
			DismissButton.Text=MyStrings.GetString("DismissButton.Text");

			this.Text=MyStrings.GetString("Admin.SearchMemberFormTitle.Text");
			
			// The blank first entry means no role filter, and SearchButtonClick tests for the
			// empty string to decide whether to filter by role.
			RoleComboBox.Items.Add("");

			for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count-1;i++)
			{
				RoleEntryClass Entry=(RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
				RoleComboBox.Items.Add(Entry.RoleName);
			}

			// Starting on the blank entry keeps SelectedItem non-null, which SearchButtonClick
			// dereferences; the DropDownList style means only listed entries can be picked.
			RoleComboBox.SelectedIndex=0;
		}

		/// <summary>
		/// Must run after SearchInSearchResults is set and before the dialog is shown; the checkbox
		/// starts disabled in the designer, so without this call it stays unusable.
		/// </summary>
		public void SetForm()
		{
			if(SearchInSearchResults.Equals(true))
			{
				SearchInSearchResultsCheckBox.Enabled=true;
			}
			else
			{
				SearchInSearchResultsCheckBox.Enabled=false;
			}
		}

		/// <summary>
		/// SearchButton carries DialogResult.OK, so the dialog closes after this handler unless the
		/// handler resets DialogResult.
		/// </summary>
		private void SearchButtonClick(object sender, System.EventArgs e)
		{
			// With both fields empty nothing is searched, and FoundUsersArrayList keeps its
			// earlier contents.
			if(NameTextBox.Text.Equals("")&&LoginTextBox.Text.Equals(""))
			{
				WebweaverResourcesClass MyStrings = new WebweaverResourcesClass(typeof(SearchMemberForm));
				MessageBox.Show(MyStrings.GetString("Admin.NoNameOrLoginEntered.Text"),MyStrings.GetString("Admin.NoNameOrLoginEntered.Title"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				// Setting None overrides the OK the button assigned and keeps the dialog open for
				// the user to enter a term.
				this.DialogResult=DialogResult.None;
			}
			else
			{
				bool SearchIfRoleSelected;
			
				if(RoleComboBox.SelectedItem.ToString().Equals(""))
				{
					SearchIfRoleSelected=false;
				}
				else
				{
					SearchIfRoleSelected=true;
				}

				// The source reference is taken before FoundUsersArrayList is replaced, so in the
				// narrowing case the loops still read the old results while filling the new list.
				ArrayList LocalArrayList=null;

				if(SearchInSearchResultsCheckBox.Checked.Equals(false))
				{
					LocalArrayList=MainForm.WebweaverUserList;
					FoundUsersArrayList=new ArrayList();
				}
				else
				{
					LocalArrayList=FoundUsersArrayList;
					FoundUsersArrayList=new ArrayList();
				}
			
				// Example: name "Ann" against FullName "Joanna Smith" lowers to "ann" and is found
				// at index 2 of "joanna smith", so the member matches; IndexOf gives -1 only when
				// the text is absent.
				if(!NameTextBox.Text.Equals("")&&LoginTextBox.Text.Equals(""))
				{
					string NameSearchString=NameTextBox.Text.ToLower();

					if(SearchIfRoleSelected.Equals(true))
					{
						for(int i=0;i<=LocalArrayList.Count-1;i++)
						{
							WebweaverUserClass TestEntry=(WebweaverUserClass)LocalArrayList[i];
							
							if((!TestEntry.FullName.ToLower().IndexOf(NameSearchString).Equals(-1))&&TestEntry.Role.Equals(RoleComboBox.SelectedItem.ToString()))
							{
								FoundUsersArrayList.Add(TestEntry);
							}

							// Finds the name of the role whose RoleId is 99, scanning the whole
							// list so that the last such entry wins. If there is none the name
							// stays empty, and because this branch runs only with a non-blank role
							// selected, the extra match below then never applies.
							string RoleExternalMember="";

							for(int j=0;j<=WebweaverUserClass.RoleArrayList.Count-1;j++)
							{
								RoleEntryClass Entry=(RoleEntryClass)WebweaverUserClass.RoleArrayList[j];
								if(Entry.RoleId.Equals(99))
								{
									RoleExternalMember=Entry.RoleName;
								}
							}

							// Choosing that role also matches members flagged IsExternalMember; a
							// member already added because its Role is that name is not added again.
							if(RoleComboBox.SelectedItem.ToString().Equals(RoleExternalMember))
							{
								if((!TestEntry.FullName.ToLower().IndexOf(NameSearchString).Equals(-1))&&TestEntry.IsExternalMember.Equals(true)&&!TestEntry.Role.Equals(RoleComboBox.SelectedItem.ToString()))
								{
									FoundUsersArrayList.Add(TestEntry);
								}
							}
						}
					}
					else
					{
						for(int i=0;i<=LocalArrayList.Count-1;i++)
						{
							WebweaverUserClass TestEntry=(WebweaverUserClass)LocalArrayList[i];
							
							if(!TestEntry.FullName.ToLower().IndexOf(NameSearchString).Equals(-1))
							{
								FoundUsersArrayList.Add(TestEntry);
							}
						}
					}
				}			
			
				// Same matching as the name branch, applied to Login instead of FullName.
				if(!LoginTextBox.Text.Equals("")&&NameTextBox.Text.Equals(""))
				{
					string LoginSearchString=LoginTextBox.Text.ToLower();

					if(SearchIfRoleSelected.Equals(true))
					{
						for(int i=0;i<=LocalArrayList.Count-1;i++)
						{
							WebweaverUserClass TestEntry=(WebweaverUserClass)LocalArrayList[i];
							
							if((!TestEntry.Login.ToLower().IndexOf(LoginSearchString).Equals(-1))&&TestEntry.Role.Equals(RoleComboBox.SelectedItem.ToString()))
							{
								FoundUsersArrayList.Add(TestEntry);
							}

							string RoleExternalMember="";

							for(int j=0;j<=WebweaverUserClass.RoleArrayList.Count-1;j++)
							{
								RoleEntryClass Entry=(RoleEntryClass)WebweaverUserClass.RoleArrayList[j];
								if(Entry.RoleId.Equals(99))
								{
									RoleExternalMember=Entry.RoleName;
								}
							}

							if(RoleComboBox.SelectedItem.ToString().Equals(RoleExternalMember))
							{
								if((!TestEntry.Login.ToLower().IndexOf(LoginSearchString).Equals(-1))&&TestEntry.IsExternalMember.Equals(true)&&!TestEntry.Role.Equals(RoleComboBox.SelectedItem.ToString()))
								{
									FoundUsersArrayList.Add(TestEntry);
								}
							}
						}
					}
					else
					{
						for(int i=0;i<=LocalArrayList.Count-1;i++)
						{
							WebweaverUserClass TestEntry=(WebweaverUserClass)LocalArrayList[i];
							
							if(!TestEntry.Login.ToLower().IndexOf(LoginSearchString).Equals(-1))
							{
								FoundUsersArrayList.Add(TestEntry);
							}
						}
					}
				}

				// Both terms must match the same member. With a role selected, only an exact Role
				// match counts here; the IsExternalMember widening used in the single-term
				// branches is not applied.
				if(!LoginTextBox.Text.Equals("")&&!NameTextBox.Text.Equals(""))
				{
					string LoginSearchString=LoginTextBox.Text.ToLower();
					string NameSearchString=NameTextBox.Text.ToLower();

					if(SearchIfRoleSelected.Equals(true))
					{
						for(int i=0;i<=LocalArrayList.Count-1;i++)
						{
							WebweaverUserClass TestEntry=(WebweaverUserClass)LocalArrayList[i];
							
							if(!TestEntry.Login.ToLower().IndexOf(LoginSearchString).Equals(-1)&&!TestEntry.FullName.ToLower().IndexOf(NameSearchString).Equals(-1)&&TestEntry.Role.Equals(RoleComboBox.SelectedItem.ToString()))
							{
								FoundUsersArrayList.Add(TestEntry);
							}
						}
					}
					else
					{
						for(int i=0;i<=LocalArrayList.Count-1;i++)
						{
							WebweaverUserClass TestEntry=(WebweaverUserClass)LocalArrayList[i];
							
							if(!TestEntry.Login.ToLower().IndexOf(LoginSearchString).Equals(-1)&&!TestEntry.FullName.ToLower().IndexOf(NameSearchString).Equals(-1))
							{
								FoundUsersArrayList.Add(TestEntry);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// DismissButton carries DialogResult.Cancel, so the caller can tell a dismissal from a
		/// search, and FoundUsersArrayList is left untouched.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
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
			this.SearchButton.DialogResult = System.Windows.Forms.DialogResult.OK;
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
	}
}
