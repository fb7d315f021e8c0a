/*
 * Shows a fixed-size information dialog for the selected root folder. After construction, SetForm
 * loads localized captions and then appends data read from shared panel and configuration state:
 * the folder owner's login, real name and role, the quota figures, and the current user's rights.
 * The Notifications button starts disabled. It is enabled only when the rights include admin and
 * the folder is not the user's own. Clicking it opens a RootFolderNotification dialog for that
 * login.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PriveTix;
using MideTec;
using Plugin;

namespace Panel
{
	public class RootFolderInformation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button NotificationsButton;
		private System.Windows.Forms.Label MemberRightLabel;
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.Label RealNameLabel;
		private System.Windows.Forms.Label RoleLabel;
		private System.Windows.Forms.Label MaxQoutaLabel;
		private System.Windows.Forms.Label UsedQoutaLabel;
		private System.Windows.Forms.Label FreeQuotaLabel;
		private System.Windows.Forms.GroupBox MainGroupBox;
		private System.Windows.Forms.Button OKButton;

		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public RootFolderInformation()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// On MacOS the window is made 30 pixels taller and keeps its width.
			if (WebweaverConfigurationClass.osVersion == "MacOS") this.Size = new System.Drawing.Size(this.Size.Width, (this.Size.Height + 30));
		}
		
		/// <summary>
		/// Every caption is reset from resources before anything is appended, so each call rebuilds
		/// the text instead of adding to it. SetForm must run before the form is shown, or the
		/// labels keep the designer's defaults.
		/// </summary>
		public void SetForm()
		{
			MainGroupBox.Text = WebweaverResources.GetString("Panel.RootFolderInformationForm.MainGroupBox.Text");
			LoginLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.LoginLabel.Text");
			RealNameLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.RealNameLabel.Text");
			RoleLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.RoleLabel.Text");
			MaxQoutaLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.MaxQuotaLabel.Text");
			UsedQoutaLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.UsedQuotaLabel.Text");
			FreeQuotaLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.FreeQuotaLabel.Text");
			MemberRightLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.MemberRightLabel.Text");
			NotificationsButton.Text = WebweaverResources.GetString("Filestorage.FolderInformationForm.NotificationButton.Text");
			OKButton.Text = WebweaverResources.GetString("OKButton.Text");

			this.Text = WebweaverResources.GetString("Panel.RootFolderInformationFormTitle.Text");
			
			// Only quota entries whose Login equals the panel's selected folder login fill the
			// labels. With no match, every label keeps its bare caption.
			foreach (QuotaEntry qe in Plugin.PluginClass.PanelForm.FileInformation.quotaList)
			{
				if (qe.Login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
				{
					LoginLabel.Text = LoginLabel.Text + ": " + qe.Login;
					
					// This stays 0 when the login is neither the current user nor in the member
					// list. The role shown is then the one for id 0, and RealNameLabel keeps its
					// bare caption.
					int userRoleId = 0;

					if (qe.Login == ConfigurationClass.WebweaverConfiguration.username)
					{
						RealNameLabel.Text = RealNameLabel.Text + ": " + ConfigurationClass.WebweaverConfiguration.userNameInReality;
						userRoleId = WebweaverConfigurationClass.userRoleId;
					}
					else
					{
						// Every matching member entry is applied, so the last match decides the
						// role id.
						foreach (MemberOfInstitutionEntry moie in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList)
						{
							if (moie.Login == qe.Login)
							{
								RealNameLabel.Text = RealNameLabel.Text + ": " + moie.FullName;
								userRoleId = moie.Type;
							}
						}
					}

					string userRole = string.Empty;
					// Known ids map to resource texts. Any other id, for example 7, is shown as
					// the number itself, so the label reads the caption followed by ": 7".
					switch (userRoleId)
					{
						case 0:
							userRole = WebweaverResources.GetString("Admin.RoleId0.Text");
							break;
						case 1:
							userRole = WebweaverResources.GetString("Admin.RoleId1.Text");
							break;
						case 2:
							userRole = WebweaverResources.GetString("Admin.RoleId2.Text");
							break;
						case 3:
							userRole = WebweaverResources.GetString("Admin.RoleId3.Text");
							break;
						case 15:
							userRole = WebweaverResources.GetString("Admin.RoleId15.Text");
							break;
						case 16:
							userRole = WebweaverResources.GetString("Admin.RoleId16.Text");
							break;
						case 17:
							userRole = WebweaverResources.GetString("Admin.RoleId17.Text");
							break;
						case 18:
							userRole = WebweaverResources.GetString("Admin.RoleId18.Text");
							break;
						case 19:
							userRole = WebweaverResources.GetString("Admin.RoleId19.Text");
							break;
						default:
							userRole = userRoleId.ToString();
							break;
					}

					RoleLabel.Text = RoleLabel.Text + ": " + userRole;
					
					long Size = qe.MaxQuota;
					// The caption and the raw quota value go to StringHandler.GetSizeLabel, and
					// its result replaces the label text.
					MaxQoutaLabel.Text = StringHandler.GetSizeLabel(MaxQoutaLabel.Text, Size);
					
					Size = qe.UsedQuota;
					UsedQoutaLabel.Text = StringHandler.GetSizeLabel(UsedQoutaLabel.Text, Size);
					
					Size = qe.FreeQuota;
					FreeQuotaLabel.Text = StringHandler.GetSizeLabel(FreeQuotaLabel.Text, Size);
				}
			}

			// Write is tested before admin. Rights holding both show write and leave the
			// Notifications button disabled, as the designer set it.
			if (MainForm.MemberRightsInSelectedFolderLogin.Contains("write"))
			{
				MemberRightLabel.Text = MemberRightLabel.Text + ": " + WebweaverResources.GetString("Filestorage.RootFolderInformationForm.Write.Text");
			}
			else if (MainForm.MemberRightsInSelectedFolderLogin.Contains("admin"))
			{
				MemberRightLabel.Text = MemberRightLabel.Text + ": " + WebweaverResources.GetString("Filestorage.RootFolderInformationForm.Admin.Text");
				NotificationsButton.Enabled = true;
			}
			else
			{
				 MemberRightLabel.Text = MemberRightLabel.Text + ": " + WebweaverResources.GetString("Filestorage.RootFolderInformationForm.Active.Text");
			}
			
			// This check runs last so it overrides the admin branch: the button is never enabled
			// for the user's own folder.
			if (Plugin.PluginClass.PanelForm.SelectedFolderLogin == ConfigurationClass.WebweaverConfiguration.username)
			{
				NotificationsButton.Enabled = false;
			}
		}
		
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		private void NotificationsButtonClick(object sender, System.EventArgs e)
		{
			// A cached RootNotification for the selected login is used first. Settings are fetched
			// through GetRootNotificationSettings only if none exists, and a null result opens no
			// dialog.
			foreach (RootNotification rn in Plugin.PluginClass.PanelForm.FileInformation.allNotifications)
			{
				if (rn.login == Plugin.PluginClass.PanelForm.SelectedFolderLogin)
				{
					Panel.RootFolderNotification rfn = new Panel.RootFolderNotification();
					rfn.SetForm(rn.login);
					rfn.ShowDialog();
					// A form shown with ShowDialog is not disposed when it closes, so it is
					// disposed here before returning.
					rfn.Dispose();
					return;
				}
			}
			if (WebweaverFileInformation.GetRootNotificationSettings(Plugin.PluginClass.PanelForm.SelectedFolderLogin) != null)
			{
				Panel.RootFolderNotification rfn = new Panel.RootFolderNotification();
				rfn.SetForm(Plugin.PluginClass.PanelForm.SelectedFolderLogin);
				rfn.ShowDialog();
				rfn.Dispose();
			}			
		}
		
		#region Windows Forms Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if(components != null) {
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
		private void InitializeComponent() {
			this.OKButton = new System.Windows.Forms.Button();
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
			this.NotificationsButton = new System.Windows.Forms.Button();
			this.MemberRightLabel = new System.Windows.Forms.Label();
			this.FreeQuotaLabel = new System.Windows.Forms.Label();
			this.UsedQoutaLabel = new System.Windows.Forms.Label();
			this.MaxQoutaLabel = new System.Windows.Forms.Label();
			this.RoleLabel = new System.Windows.Forms.Label();
			this.RealNameLabel = new System.Windows.Forms.Label();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.MainGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(115, 269);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// MainGroupBox
			// 
			this.MainGroupBox.Controls.Add(this.NotificationsButton);
			this.MainGroupBox.Controls.Add(this.MemberRightLabel);
			this.MainGroupBox.Controls.Add(this.FreeQuotaLabel);
			this.MainGroupBox.Controls.Add(this.UsedQoutaLabel);
			this.MainGroupBox.Controls.Add(this.MaxQoutaLabel);
			this.MainGroupBox.Controls.Add(this.RoleLabel);
			this.MainGroupBox.Controls.Add(this.RealNameLabel);
			this.MainGroupBox.Controls.Add(this.LoginLabel);
			this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(300, 251);
			this.MainGroupBox.TabIndex = 1;
			this.MainGroupBox.TabStop = false;
			this.MainGroupBox.Text = "Dateiablage";
			// 
			// NotificationsButton
			// 
			this.NotificationsButton.Enabled = false;
			this.NotificationsButton.Location = new System.Drawing.Point(6, 216);
			this.NotificationsButton.Name = "NotificationsButton";
			this.NotificationsButton.Size = new System.Drawing.Size(154, 23);
			this.NotificationsButton.TabIndex = 7;
			this.NotificationsButton.Text = "Benachrichtigungen";
			this.NotificationsButton.UseVisualStyleBackColor = true;
			this.NotificationsButton.Click += new System.EventHandler(this.NotificationsButtonClick);
			// 
			// MemberRightLabel
			// 
			this.MemberRightLabel.Location = new System.Drawing.Point(6, 190);
			this.MemberRightLabel.Name = "MemberRightLabel";
			this.MemberRightLabel.Size = new System.Drawing.Size(288, 23);
			this.MemberRightLabel.TabIndex = 6;
			this.MemberRightLabel.Text = "Mitgliedsrecht";
			// 
			// FreeQuotaLabel
			// 
			this.FreeQuotaLabel.Location = new System.Drawing.Point(6, 156);
			this.FreeQuotaLabel.Name = "FreeQuotaLabel";
			this.FreeQuotaLabel.Size = new System.Drawing.Size(288, 23);
			this.FreeQuotaLabel.TabIndex = 5;
			this.FreeQuotaLabel.Text = "Frei";
			// 
			// UsedQoutaLabel
			// 
			this.UsedQoutaLabel.Location = new System.Drawing.Point(6, 133);
			this.UsedQoutaLabel.Name = "UsedQoutaLabel";
			this.UsedQoutaLabel.Size = new System.Drawing.Size(288, 23);
			this.UsedQoutaLabel.TabIndex = 4;
			this.UsedQoutaLabel.Text = "Benutzt";
			// 
			// MaxQoutaLabel
			// 
			this.MaxQoutaLabel.Location = new System.Drawing.Point(6, 110);
			this.MaxQoutaLabel.Name = "MaxQoutaLabel";
			this.MaxQoutaLabel.Size = new System.Drawing.Size(288, 23);
			this.MaxQoutaLabel.TabIndex = 3;
			this.MaxQoutaLabel.Text = "Maximale Größe";
			// 
			// RoleLabel
			// 
			this.RoleLabel.Location = new System.Drawing.Point(6, 75);
			this.RoleLabel.Name = "RoleLabel";
			this.RoleLabel.Size = new System.Drawing.Size(288, 23);
			this.RoleLabel.TabIndex = 2;
			this.RoleLabel.Text = "Rolle";
			// 
			// RealNameLabel
			// 
			this.RealNameLabel.Location = new System.Drawing.Point(6, 52);
			this.RealNameLabel.Name = "RealNameLabel";
			this.RealNameLabel.Size = new System.Drawing.Size(288, 23);
			this.RealNameLabel.TabIndex = 1;
			this.RealNameLabel.Text = "Name:";
			// 
			// LoginLabel
			// 
			this.LoginLabel.Location = new System.Drawing.Point(6, 29);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(288, 23);
			this.LoginLabel.TabIndex = 0;
			this.LoginLabel.Text = "Login";
			// 
			// RootFolderInformation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(324, 306);
			this.Controls.Add(this.MainGroupBox);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RootFolderInformationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Informationen zur Dateiablage";
			this.MainGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
	
}
