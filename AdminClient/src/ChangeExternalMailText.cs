/*
 * Lets an administrator edit the mail subject and body kept for a role, stored as two text files
 * per role in a folder for the current institution under the configuration store path. One
 * constructor offers a role combo box and loads texts when a role is picked; the other edits a
 * single given role. Texts come from the files when both exist, else from the role's standard
 * texts, and body line breaks are stored as "<br>" but shown as newlines. The standardTextsUsed
 * flag decides what OK does: false writes both files, true deletes them.
 */
using System;
using System.Windows.Forms;

using MideTec;

namespace AdminClient
{
	/// <summary>
	/// Description of ChangeExternalMailText.
	/// </summary>
	public partial class ChangeExternalMailText : Form
	{
		/// <summary>
		/// Set true after standard texts are loaded or reset, and set false by any edit in either
		/// text box; OKButtonClick reads it to choose between saving and deleting the files.
		/// </summary>
		private bool standardTextsUsed;
		/// <summary>
		/// Role whose standard texts the Reset button restores; it stays unset in the combo-box
		/// mode until a role is selected, which is also when Reset is first enabled.
		/// </summary>
		private RoleEntry actualRole;
		
		private string emailSubjectFilePath = String.Empty;
		private string emailTextFilePath = String.Empty;
		
		/// <summary>
		/// Combo-box mode: editing stays disabled until a role other than the prompt entry is
		/// chosen.
		/// </summary>
		public ChangeExternalMailText()
		{
			Init();
			
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();
			
			this.RoleLabel.Text = WebweaverResources.GetString("Admin.ChangeExternalMailtextForm.RoleLabel.Text");
			this.SubjectLabel.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.SubjectLabel.Text");
			this.TextLabel.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.TextLabel.Text");
			this.ReplacementTextLabel.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.ReplacementTextLabel.Text");
			this.OKButton.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.OKButton.Text");
			this.ResetButton.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.ResetButton.Text");
			this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
			this.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextFormTitle.Text");
			
			// The loop variable hides the actualRole field; this loop does not change the field.
			foreach (RoleEntry actualRole in RoleEntry.RoleEntryList) {
				if (!actualRole.CanHaveModerator && actualRole.CanCreateUsers) //Moderator can create users but have to get their roles assigned explicitly
					RoleComboBox.Items.Add(actualRole);
			}
			
			// The prompt goes in at index 0, and RoleComboBoxSelectedIndexChanged treats index 0
			// as "no role chosen".
			RoleComboBox.Items.Insert(0, WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.SelectText.Text"));
			RoleComboBox.SelectedIndex = 0;
			
			RoleLabel.Visible = false;
			SubjectTextBox.Enabled = false;
			TextTextBox.Enabled = false;
			OKButton.Enabled = false;
			ResetButton.Enabled = false;
		}
		
		/// <summary>
		/// Single-role mode: the combo box is hidden and the label above the texts shows the role
		/// name instead.
		/// </summary>
		public ChangeExternalMailText(RoleEntry role)
		{
			Init();
			
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();
			
			this.RoleLabel.Text = WebweaverResources.GetString("Admin.ChangeExternalMailtextForm.RoleLabel.Text");
			this.SubjectLabel.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.SubjectLabel.Text");
			this.TextLabel.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.TextLabel.Text");
			this.ReplacementTextLabel.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.ReplacementTextLabel.Text");
			this.OKButton.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.OKButton.Text");
			this.ResetButton.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.ResetButton.Text");
			this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
			this.Text = WebweaverResources.GetString("Admin.ChangeExternalMailTextFormTitle.Text");
			
			RoleComboBoxLabel.Visible = false;
			RoleComboBox.Visible = false;
			
			// The localized label text carries a "%1" placeholder for the role name.
			RoleLabel.Text = RoleLabel.Text.Replace("%1", role.RoleName);
			
			// No separator is put after ConfigFileStorePath, so it must already end in one; for
			// RoleId 3 the name ends in external_mail_text, the separator, the institution, the
			// separator, then mailsubjecttext_role_3.txt.
			emailSubjectFilePath = WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text" + WebweaverResources.directorySeparator + Plugin.PluginClass.Institution + WebweaverResources.directorySeparator + "mailsubjecttext_role_" + role.RoleId + ".txt";
			emailTextFilePath = WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text" + WebweaverResources.directorySeparator + Plugin.PluginClass.Institution + WebweaverResources.directorySeparator + "mailtext_role_" + role.RoleId + ".txt";
			
			// Stored texts are used only when both files exist; if just one exists, the standard
			// texts are shown.
			if (System.IO.File.Exists(emailTextFilePath) && System.IO.File.Exists(emailSubjectFilePath)) {
				try {
					this.SubjectTextBox.Text = System.IO.File.ReadAllText(emailSubjectFilePath);
					this.TextTextBox.Text = System.IO.File.ReadAllText(emailTextFilePath);
					// Assigning Text fires TextTextBoxTextChanged, so the flag stays false after a
					// load from files, and pressing OK writes the same texts back.
					this.TextTextBox.Text = this.TextTextBox.Text.Replace("<br>", Environment.NewLine);
				} catch (Exception) {
					SubjectTextBox.Text = role.ExternalMailStandardSubjectText;
					TextTextBox.Text = role.ExternalMailStandardBodyText;
					TextTextBox.Text = TextTextBox.Text.Replace("<br>", Environment.NewLine);
					// This has to come after the Text assignments, because their TextChanged
					// handlers clear the flag.
					standardTextsUsed = true;
					
					MessageBox.Show(WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Text"), WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			} else {
				SubjectTextBox.Text = role.ExternalMailStandardSubjectText;
				TextTextBox.Text = role.ExternalMailStandardBodyText;
				TextTextBox.Text = TextTextBox.Text.Replace("<br>", Environment.NewLine);
				standardTextsUsed = true;
			}
			
			actualRole = role;
		}
		
		/// <summary>
		/// The form is hidden, not closed; the DialogResult of Cancel comes from the designer
		/// settings.
		/// </summary>
		void DismissButtonClick(object sender, EventArgs e)
		{
			this.Hide();
			Application.DoEvents();
		}
		
		/// <summary>
		/// Called before InitializeComponent; leaves both paths empty until a role is known.
		/// </summary>
		void Init()
		{
			//set the fields' values to the given standard values
			emailSubjectFilePath = String.Empty;
			emailTextFilePath = String.Empty;
		}


		void ResetButtonClick(object sender, EventArgs e)
		{
			SubjectTextBox.Text = actualRole.ExternalMailStandardSubjectText;
			TextTextBox.Text = actualRole.ExternalMailStandardBodyText;
			TextTextBox.Text = TextTextBox.Text.Replace("<br>", Environment.NewLine);
			// Set last so the TextChanged events from the assignments above do not clear it;
			// pressing OK afterwards deletes the stored files.
			standardTextsUsed = true;
		}
		
		/// <summary>
		/// Closing comes from the OK button's DialogResult, so the form also closes when a save
		/// step fails and shows its message.
		/// </summary>
		void OKButtonClick(object sender, EventArgs e)
		{
			if (standardTextsUsed == false)
			{
				// The parent folder is created first and then the institution subfolder; if either
				// creation fails, the method returns before writing anything.
				if (!System.IO.Directory.Exists(WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text"))
				{
					try
					{
						System.IO.Directory.CreateDirectory(WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text");
					}
					catch (Exception)
					{
						MessageBox.Show(WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotSavePersonalTexts.Text"), WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				if (!System.IO.Directory.Exists(WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text" + WebweaverResources.directorySeparator + Plugin.PluginClass.Institution))
				{
					try
					{
						System.IO.Directory.CreateDirectory(WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text" + WebweaverResources.directorySeparator + Plugin.PluginClass.Institution);
					}
					catch (Exception)
					{
						MessageBox.Show(WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotSavePersonalTexts.Text"), WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					
				}
				try
				{
					string personalText = TextTextBox.Text;
					// The body is stored with "<br>" in place of line breaks, and loading turns
					// them back; the subject is written unchanged.
					personalText = personalText.Replace(Environment.NewLine, "<br>");
					// The body file is written before the subject; if only the body write
					// succeeds, the next load sees one file and falls back to the standard texts.
					System.IO.File.WriteAllText(emailTextFilePath, personalText);
					System.IO.File.WriteAllText(emailSubjectFilePath, SubjectTextBox.Text);
				}
				catch (Exception)
				{
					MessageBox.Show(WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotSavePersonalTexts.Text"), WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				// Files are deleted only when both exist; if only one is present, it is left in
				// place.
				if (System.IO.File.Exists(emailTextFilePath) && System.IO.File.Exists(emailSubjectFilePath))
				{
					try
					{
						System.IO.File.Delete(emailTextFilePath);
						System.IO.File.Delete(emailSubjectFilePath);
					}
					catch (Exception)
					{
						MessageBox.Show(WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotDeletePersonalTexts.Text"), WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		/// <summary>
		/// Any edit, including one made by code that sets Text, marks the texts as custom.
		/// </summary>
		void SubjectTextBoxTextChanged(object sender, EventArgs e)
		{
			standardTextsUsed = false;
		}

		void TextTextBoxTextChanged(object sender, EventArgs e)
		{
			standardTextsUsed = false;
		}

		void RoleComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is the prompt entry, so the else branch empties and disables the editing
			// controls.
			if (RoleComboBox.SelectedIndex != 0) {
				// This local hides the field; the field is updated only at the end, after the
				// texts for the new role are loaded.
				RoleEntry actualRole = (RoleEntry)RoleComboBox.SelectedItem;
				
				this.emailSubjectFilePath = WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text" + WebweaverResources.directorySeparator + Plugin.PluginClass.Institution + WebweaverResources.directorySeparator + "mailsubjecttext_role_" + actualRole.RoleId + ".txt";
				this.emailTextFilePath = WebweaverConfigurationClass.ConfigFileStorePath + "external_mail_text" + WebweaverResources.directorySeparator + Plugin.PluginClass.Institution + WebweaverResources.directorySeparator + "mailtext_role_" + actualRole.RoleId + ".txt";
			
				if (System.IO.File.Exists(emailTextFilePath) && System.IO.File.Exists(emailSubjectFilePath)) {
					try {
						this.SubjectTextBox.Text = System.IO.File.ReadAllText(emailSubjectFilePath);
						this.TextTextBox.Text = System.IO.File.ReadAllText(emailTextFilePath);
						this.TextTextBox.Text = this.TextTextBox.Text.Replace("<br>", Environment.NewLine);
					} catch (Exception) {
						SubjectTextBox.Text = actualRole.ExternalMailStandardSubjectText;
						TextTextBox.Text = actualRole.ExternalMailStandardBodyText;
						TextTextBox.Text = TextTextBox.Text.Replace("<br>", Environment.NewLine);
						standardTextsUsed = true;
						
						MessageBox.Show(WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Text"), WebweaverResources.GetString("Admin.ChangeExternalMailTextForm.CannotLoadPersonalTexts.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				} else {
					SubjectTextBox.Text = actualRole.ExternalMailStandardSubjectText;
					TextTextBox.Text = actualRole.ExternalMailStandardBodyText;
					TextTextBox.Text = TextTextBox.Text.Replace("<br>", Environment.NewLine);
					standardTextsUsed = true;
				}
				
				SubjectTextBox.Enabled = true;
				TextTextBox.Enabled = true;
				OKButton.Enabled = true;
				ResetButton.Enabled = true;
				
				// Reset uses this role from now on.
				this.actualRole = actualRole;
			} else {
				SubjectTextBox.Text = String.Empty;
				SubjectTextBox.Enabled = false;
				TextTextBox.Text = String.Empty;
				TextTextBox.Enabled = false;
				OKButton.Enabled = false;
				ResetButton.Enabled = false;
			}
		}
	}
}
