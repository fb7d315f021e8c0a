using System;
using System.Windows.Forms;
using MideTec;

namespace AdminClient
{
	/// <summary>
	/// Formular zur Abruf der Verbindungsinformationen zum Oracle Server.
	/// </summary>
	public partial class OracleConnectionInformation : Form
	{
        /// <summary>
        /// Standardkonstruktor
        /// </summary>
		public OracleConnectionInformation()
		{	
            // 
			// Standardinitialisierung
			this.InitializeComponent();
			// 
			// Textbox mit den Werten setzen
			this.ServerAddressTextBox.Text = Plugin.PluginClass.OracleServerAddress;
			// Prefills the fields with the stored values, which may be the ones saved by an
			// earlier OK.
			this.UserNameTextBox.Text = Plugin.PluginClass.OracleUserName;
			this.PasswordTextBox.Text = Plugin.PluginClass.OraclePassword;
			// 
			// Texte übersetzen
			this.Text = WebweaverResources.GetString("Admin.OracleConnectionInformationFormTitle.Text");
			this.OKButton.Text = WebweaverResources.GetString("OKButton.Text");
			this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.OracleConnectionLabel.Text = WebweaverResources.GetString("Admin.OracleConnectionInformationForm.OracleConnectionLabel.Text");
            this.ServerAddressLabel.Text = WebweaverResources.GetString("Admin.OracleConnectionInformationForm.ServerAddressLabel.Text");
            this.UserNameLabel.Text = WebweaverResources.GetString("Admin.OracleConnectionInformationForm.UserNameLabel.Text");
            this.PasswordLabel.Text = WebweaverResources.GetString("Admin.OracleConnectionInformationForm.PasswordLabel.Text");
            this.SaveSettingsCheckBox.Text = WebweaverResources.GetString("Admin.OracleConnectionInformationForm.SaveSettingsCheckBox.Text"); 
		}
		/// <summary>
		/// Eingabeprüfung.
		/// </summary>
		void OKButtonClick(object sender, EventArgs e)
		{
			// DialogResult None keeps the dialog open (the OK button carries none: under Mono a
			// button's result closes the dialog before Click runs). All three fields are
			// required, and whitespace alone passes this check. The message texts are those keyed
			// under the SQL Server form.
			if(string.IsNullOrEmpty(this.ServerAddressTextBox.Text))
			{
				this.DialogResult = DialogResult.None;
				MessageBox.Show(
					WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"),
					WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}
			if(string.IsNullOrEmpty(this.UserNameTextBox.Text))
			{
				this.DialogResult = DialogResult.None;
				MessageBox.Show(
					WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"),
					WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}
			if(string.IsNullOrEmpty(this.PasswordTextBox.Text))
			{
				this.DialogResult = DialogResult.None;
				MessageBox.Show(
					WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Text"),
					WebweaverResources.GetString("Admin.SQLServerConnectionInformationForm.NoInformationEntered.Title"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}
			// Hiding happens only after all three checks pass.
			this.DialogResult = DialogResult.OK;
			this.Hide();
			Application.DoEvents();
            // 
            // Falls Checkbox gecheckt ist.
            if (this.SaveSettingsCheckBox.Checked)
            {
                // Values are stored only when the box is checked, which is the default. Otherwise
                // the caller must read them from the public text boxes, and the next opening shows
                // the older stored values.
                Plugin.PluginClass.OracleServerAddress = this.ServerAddressTextBox.Text;
                Plugin.PluginClass.OracleUserName = this.UserNameTextBox.Text;
                Plugin.PluginClass.OraclePassword = this.PasswordTextBox.Text;
                // Called only after all three values are assigned.
                Plugin.PluginClass.SaveSettings();
            }
		}
		void DismissButtonClick(object sender, EventArgs e)
		{
			this.Hide();
			Application.DoEvents();
		}
	}
}
