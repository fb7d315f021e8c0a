/*
 * Lets the user enter a login, which must be an email address, and a password, and saves them as a
 * profile file named after the lowercased login in the profiles folder of the configuration store.
 * The constructor that takes a profile name first reads that profile's XML file. It fills the two
 * text boxes and keeps the server name, which is passed back when the profile is written. On OK,
 * an existing file is written again only after the user confirms, and DialogResult becomes OK only
 * when the write returns without throwing. Every other path sets None, so the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using System.Xml;

using MideTec;
using PriveTix;

namespace Webweaver
{
	public class NewProfileDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private Label PasswordLabel;
		private Button DismissButton;
		private Button OKButton;
		private TextBox PasswordTextBox;
		private TextBox LoginTextBox;

		private Label LoginLabel;

		// Ausdruck zur Variablenverschlüsselung
		private const string keyForCrypting = "YOUR_PROFILE_ENCRYPTION_KEY";

		/// <summary>
		/// Read by the caller after the dialog closes. It is set to the normalized login before the
		/// write is attempted, so it is filled even when the user declines to replace the file or
		/// the write fails.
		/// </summary>
		public string newProfileName = string.Empty;

		/// <summary>
		/// Profile file name without the ".xml" extension. It comes from the constructor argument
		/// and is replaced by the login on OK.
		/// </summary>
		string actualProfileName = string.Empty;
		/// <summary>
		/// Set only by GetProfileItems from the ServerName element, so with the parameterless
		/// constructor a profile is written with an empty server value.
		/// </summary>
		string serverURL = string.Empty;


		public NewProfileDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			PasswordTextBox.UseSystemPasswordChar = true;

			PasswordLabel.Text = MideTec.WebweaverResources.GetString( "Desktop.NewProfileDialog.PasswordLabel.Text" );
			LoginLabel.Text = MideTec.WebweaverResources.GetString( "Desktop.NewProfileDialogClass.LoginLabel.Text" );
			OKButton.Text = MideTec.WebweaverResources.GetString( "Desktop.NewProfileDialogClass.OkButton.Text" );
			DismissButton.Text = MideTec.WebweaverResources.GetString( "DismissButton.Text" );
			Text = MideTec.WebweaverResources.GetString( "Desktop.NewProfileDialogClassTitle.Text" );
		}


		public NewProfileDialog( string profileName ) : base()
		{
			InitializeComponent();

			PasswordTextBox.UseSystemPasswordChar = true;

			// This must come before GetProfileItems, which builds the file path from this field.
			actualProfileName = profileName;

			// Reading uses try/finally with no catch, so any exception from opening or parsing the
			// file leaves the constructor.
			GetProfileItems();

			PasswordLabel.Text = MideTec.WebweaverResources.GetString( "Desktop.NewProfileDialog.PasswordLabel.Text" );
			LoginLabel.Text = MideTec.WebweaverResources.GetString( "Desktop.NewProfileDialogClass.LoginLabel.Text" );
			OKButton.Text = MideTec.WebweaverResources.GetString( "Desktop.NewProfileDialogClass.OkButton.Text" );
			DismissButton.Text = MideTec.WebweaverResources.GetString( "DismissButton.Text" );
			Text = MideTec.WebweaverResources.GetString( "Desktop.HandleProfileDialogClassTitle.Text" );
		}

		void OKButtonClick( object sender, EventArgs e )
		{
			if ( MideTec.StringHandler.IsEmail( LoginTextBox.Text ) ) {
				// Daten für neuen Eintrag in der Profildatei aufbereiten
				LoginTextBox.Text = LoginTextBox.Text.Trim().ToLower();
				actualProfileName = LoginTextBox.Text;
				newProfileName = LoginTextBox.Text;

				try {
					if ( System.IO.File.Exists( WebweaverConfigurationClass.ConfigFileStorePath +
									  "profiles" + MideTec.WebweaverResources.directorySeparator +
									  actualProfileName + ".xml" ) ) {
						if ( MessageBox.Show( MideTec.WebweaverResources.GetString( "NewProfileDialog.ProfileIsAvaiable.Text" ),
										  MideTec.WebweaverResources.GetString( "NewProfileDialog.ProfileIsAvaiable.Title" ),
										  MessageBoxButtons.OKCancel,
										  MessageBoxIcon.Question ) == DialogResult.OK ) {


							// The login serves as both the profile name and the user name; the
							// last argument is always empty here.
							ServerAuthentification.WriteProfile( actualProfileName,
														  serverURL,
														  LoginTextBox.Text,
														  PasswordTextBox.Text,
														  string.Empty );
							DialogResult = DialogResult.OK;
						} else {
							// OKButton carries no DialogResult (under Mono a button's result closes
							// the dialog before this handler runs): None leaves the dialog open for
							// another try. The same applies at the other None assignments.
							DialogResult = DialogResult.None;
						}
					} else {
						ServerAuthentification.WriteProfile( actualProfileName,
													  serverURL,
													  LoginTextBox.Text,
													  PasswordTextBox.Text,
													  string.Empty );
						DialogResult = DialogResult.OK;
					}
				} catch ( Exception ex ) {
					// This catch covers the existence check, the confirmation box and either
					// WriteProfile call.
					System.Diagnostics.Debug.WriteLine( ex.Message + Environment.NewLine + ex.StackTrace );

					MessageBox.Show( MideTec.WebweaverResources.GetString( "NewProfileDialog.ProfileSaveFailure.Text" ),
								 MideTec.WebweaverResources.GetString( "NewProfileDialog.ProfileSaveFailure.Title" ),
								 MessageBoxButtons.OK,
								 MessageBoxIcon.Error );
					DialogResult = DialogResult.None;
				}
			} else {
				MessageBox.Show( MideTec.WebweaverResources.GetString( "NewProfileDialog.NoCorrectLogin.Text" ),
							 MideTec.WebweaverResources.GetString( "NewProfileDialog.NoCorrectLogin.Title" ),
							 MessageBoxButtons.OK,
							 MessageBoxIcon.Warning );
				DialogResult = DialogResult.None;
			}
		}


		void DismissButtonClick( object sender, EventArgs e )
		{
			// DismissButton carries DialogResult.Cancel, so the caller sees Cancel.
			Close();

		}


		public void GetProfileItems()
		{
			System.Xml.XmlTextReader profileReader = new System.Xml.XmlTextReader( WebweaverConfigurationClass.ConfigFileStorePath + "profiles" +
												  MideTec.WebweaverResources.directorySeparator + actualProfileName + ".xml" );
			// With no resolver, external references such as a DTD are not fetched while the file
			// is read.
			profileReader.XmlResolver = null;

			// Lesen der XML-Datei
			try {
			// Every element in the file is checked, so if a name appears more than once, the last
			// value wins.
			while ( profileReader.Read() ) {
				if ( profileReader.NodeType == XmlNodeType.Element ) {
					if ( profileReader.LocalName == "ServerName" ) {
						serverURL = profileReader.ReadString();
					}

					if ( profileReader.LocalName == "UserName" ) {
						LoginTextBox.Text = profileReader.ReadString();
					}

					if ( profileReader.LocalName == "Password" ) {
						// A new instance is created for each Password element, and its key is set
						// before Decrypt is called.
						SymCryptography encryption = new SymCryptography( "Rijndael" );
						encryption.Key = keyForCrypting;
						PasswordTextBox.Text = encryption.Decrypt( profileReader.ReadString() );
					}
				}
			}
			} finally {
				// The file handle is released even when reading throws.
				profileReader.Close();
			}
		}


		bool DeleteProfile( string profileName )
		{
			try {
				// Returns true whenever Delete does not throw; any exception is written to the
				// debug output and gives false.
				System.IO.File.Delete( WebweaverConfigurationClass.ConfigFileStorePath +
								  "profiles" + MideTec.WebweaverResources.directorySeparator + profileName + ".xml" );
				return true;
			} catch ( Exception ex ) {
				System.Diagnostics.Debug.WriteLine( ex.Message + Environment.NewLine + ex.StackTrace );
				return false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code
		private void InitializeComponent()
		{
			this.LoginLabel = new System.Windows.Forms.Label();
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.LoginTextBox = new System.Windows.Forms.TextBox();
			this.PasswordTextBox = new System.Windows.Forms.TextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// LoginLabel
			// 
			this.LoginLabel.Location = new System.Drawing.Point( 12, 18 );
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size( 73, 23 );
			this.LoginLabel.TabIndex = 0;
			this.LoginLabel.Text = "Login";
			this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.Location = new System.Drawing.Point( 12, 55 );
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size( 73, 23 );
			this.PasswordLabel.TabIndex = 2;
			this.PasswordLabel.Text = "Passwort";
			// 
			// LoginTextBox
			// 
			this.LoginTextBox.Location = new System.Drawing.Point( 91, 18 );
			this.LoginTextBox.Name = "LoginTextBox";
			this.LoginTextBox.Size = new System.Drawing.Size( 268, 20 );
			this.LoginTextBox.TabIndex = 1;
			// 
			// PasswordTextBox
			// 
			this.PasswordTextBox.Location = new System.Drawing.Point( 91, 52 );
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.Size = new System.Drawing.Size( 268, 20 );
			this.PasswordTextBox.TabIndex = 3;
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point( 33, 88 );
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size( 91, 26 );
			this.OKButton.TabIndex = 5;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler( this.OKButtonClick );
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point( 240, 88 );
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size( 91, 26 );
			this.DismissButton.TabIndex = 6;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler( this.DismissButtonClick );
			// 
			// NewProfileDialogClass
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 369, 128 );
			this.Controls.Add( this.DismissButton );
			this.Controls.Add( this.OKButton );
			this.Controls.Add( this.PasswordTextBox );
			this.Controls.Add( this.PasswordLabel );
			this.Controls.Add( this.LoginTextBox );
			this.Controls.Add( this.LoginLabel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewProfileDialogClass";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Neues Profil anlegen";
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion
	}
}
