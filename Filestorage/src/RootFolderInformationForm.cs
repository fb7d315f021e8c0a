/*
 * Shows account details for the root folder selected in the file storage window: login, real name,
 * role, maximum, used and free quota, and the current member's right on that folder. SetForm must
 * run after construction and before the form is shown. It resets each caption from the resources
 * and then appends the values. It looks up the quota entry for the selected login, takes name and
 * role from the configuration or the institution member list, and scales byte counts to the
 * largest fitting binary unit. The notifications button opens a settings dialog for that login
 * when notifications or settings for it exist.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using Webweaver;
using Plugin;
using PluginClass = Plugin.PluginClass;
using PriveTix;
using MideTec;

namespace Filestorage
{
	public partial class RootFolderInformationForm : Form
	{
		#region methods
		public RootFolderInformationForm()
		{
			InitializeComponent();
			// When the configured OS version reads MacOS, the window keeps its width and becomes
			// 30 pixels taller.
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS")) {
				this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 30);
			}
		}
		
		public void SetForm()
		{
			// Resource strings are resolved relative to this form's type, and each caption below
			// is reset from them before any value is appended.
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(RootFolderInformationForm));
			this.MainGroupBox.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.MainGroupBox.Text");
			this.LoginLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.LoginLabel.Text");
			this.RealNameLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.RealNameLabel.Text");
			this.RoleLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.RoleLabel.Text");
			this.MaxQoutaLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.MaxQuotaLabel.Text");
			this.UsedQoutaLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.UsedQuotaLabel.Text");
			this.FreeQuotaLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.FreeQuotaLabel.Text");
			this.MemberRightLabel.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationForm.MemberRightLabel.Text");
			this.NotificationsButton.Text = WebweaverResources.GetString("Filestorage.FolderInformationForm.NotificationButton.Text");
			this.OKButton.Text = WebweaverResources.GetString("OKButton.Text");
			this.Text = WebweaverResources.GetString("Filestorage.RootFolderInformationFormTitle.Text");
			// Every quota entry is scanned without a break, so a login listed twice would have its
			// values appended twice, and a login not listed leaves the labels with their bare
			// captions.
			foreach (QuotaEntry CurrentQuotaEntry in QuotaEntryData.QuotaList.Values) {
				if (CurrentQuotaEntry.Login.Equals(PluginClass.GetFileStorageForm().SelectedRootFolderLogin)) {
					this.LoginLabel.Text = this.LoginLabel.Text + ": " + CurrentQuotaEntry.Login;
					// Stays 0 when no source below supplies a role, so such a login is shown with
					// the RoleId0 text.
					int RoleId = 0;
					// The logged-in user's own name and role come from the configuration rather
					// than from the member list.
					if (CurrentQuotaEntry.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username)) {
						this.RealNameLabel.Text = this.RealNameLabel.Text + ": " + Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
						RoleId = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
					} else {
						// No break here either: if several members share the login, each appends
						// its name and the last one's type becomes the role.
						foreach (MemberOfInstitutionEntry MemberOfInstitution in ConfigurationClass.WebweaverConfiguration.memberOfInstitutionsList) {
							if (MemberOfInstitution.Login.Equals(CurrentQuotaEntry.Login)) {
								this.RealNameLabel.Text = this.RealNameLabel.Text + ": " + MemberOfInstitution.FullName;
								RoleId = MemberOfInstitution.Type;
							}
						}
					}
					string RoleString = "";
					// Only ids 0 to 3 and 15 to 19 have localized texts; any other id is shown as
					// its number, so 7 is displayed as "7".
					switch (RoleId) {
						case 0:
							RoleString = WebweaverResources.GetString("Admin.RoleId0.Text");
							break;
						case 1:
							RoleString = WebweaverResources.GetString("Admin.RoleId1.Text");
							break;
						case 2:
							RoleString = WebweaverResources.GetString("Admin.RoleId2.Text");
							break;
						case 3:
							RoleString = WebweaverResources.GetString("Admin.RoleId3.Text");
							break;
						case 15:
							RoleString = WebweaverResources.GetString("Admin.RoleId15.Text");
							break;
						case 16:
							RoleString = WebweaverResources.GetString("Admin.RoleId16.Text");
							break;
						case 17:
							RoleString = WebweaverResources.GetString("Admin.RoleId17.Text");
							break;
						case 18:
							RoleString = WebweaverResources.GetString("Admin.RoleId18.Text");
							break;
						case 19:
							RoleString = WebweaverResources.GetString("Admin.RoleId19.Text");
							break;
						default:
							RoleString = RoleId.ToString();
							break;
					}
					this.RoleLabel.Text = this.RoleLabel.Text + ": " + RoleString;
					// Example: 5,242,880 bytes is not below 1,048,576 but is below 1,073,741,824,
					// so it is divided twice by 1024 and shown as 5.00 with the megabyte text;
					// "{0:f}" prints two decimals.
					long Size = CurrentQuotaEntry.MaxQuota;
					if (Size < 1024) {
						this.MaxQoutaLabel.Text = this.MaxQoutaLabel.Text + ": " + Size.ToString() + " " + WebweaverResources.GetString("Filestorage.Bytes.Text");
					} else if (Size < 1024 * 1024) {
						double d = Size / 1024d;
						this.MaxQoutaLabel.Text = this.MaxQoutaLabel.Text + ": " + string.Format("{0:f}", d) + " " + WebweaverResources.GetString("Filestorage.KiloBytes.Text");
					} else if (Size < 1024 * 1024 * 1024) {
						double d = Size / 1024d / 1024d;
						this.MaxQoutaLabel.Text = this.MaxQoutaLabel.Text + ": " + string.Format("{0:f}", d) + " " + WebweaverResources.GetString("Filestorage.MegaBytes.Text");
					} else {
						double d = Size / 1024d / 1024d / 1024d;
						this.MaxQoutaLabel.Text = this.MaxQoutaLabel.Text + ": " + string.Format("{0:f}", d) + " " + WebweaverResources.GetString("Filestorage.GigaBytes.Text");
					}
					// The same unit ladder is applied to the used quota.
					Size = CurrentQuotaEntry.UsedQuota;
					if (Size < 1024) {
						this.UsedQoutaLabel.Text = this.UsedQoutaLabel.Text + ": " + Size.ToString() + " " + WebweaverResources.GetString("Filestorage.Bytes.Text");
					} else if (Size < 1024 * 1024) {
						double d = Size / 1024d;
						this.UsedQoutaLabel.Text = this.UsedQoutaLabel.Text + ": " + string.Format("{0:f}", d) + " " + WebweaverResources.GetString("Filestorage.KiloBytes.Text");
					} else if (Size < 1024 * 1024 * 1024) {
						double d = Size / 1024d / 1024d;
						this.UsedQoutaLabel.Text = this.UsedQoutaLabel.Text + ": " + string.Format("{0:f}", d) + " " + WebweaverResources.GetString("Filestorage.MegaBytes.Text");
					} else {
						double d = Size / 1024d / 1024d / 1024d;
						this.UsedQoutaLabel.Text = this.UsedQoutaLabel.Text + ": " + string.Format("{0:f}", d) + " " + WebweaverResources.GetString("Filestorage.GigaBytes.Text");
					}
					// The free quota goes through the same ladder, and a negative value is below
					// 1024, so it is printed in bytes.
					Size = CurrentQuotaEntry.FreeQuota;
					if (Size < 1024) {
						this.FreeQuotaLabel.Text = this.FreeQuotaLabel.Text + ": " + Size.ToString() + " " + WebweaverResources.GetString("Filestorage.Bytes.Text");
					} else if (Size < 1024 * 1024) {
						double d = Size / 1024d;
						this.FreeQuotaLabel.Text = this.FreeQuotaLabel.Text + ": " + string.Format("{0:f}", d) + " " + WebweaverResources.GetString("Filestorage.KiloBytes.Text");
					} else if (Size < 1024 * 1024 * 1024) {
						double d = Size / 1024d / 1024d;
						this.FreeQuotaLabel.Text = this.FreeQuotaLabel.Text + ": " + string.Format("{0:f}", d) + " " + WebweaverResources.GetString("Filestorage.MegaBytes.Text");
					} else {
						double d = Size / 1024d / 1024d / 1024d;
						this.FreeQuotaLabel.Text = this.FreeQuotaLabel.Text + ": " + string.Format("{0:f}", d) + " " + WebweaverResources.GetString("Filestorage.GigaBytes.Text");
					}
				}
			}
			// "write" is tested before "admin", so a rights string containing both shows Write and
			// leaves the button as it is; only the admin branch enables it, and any other string
			// is shown as Active.
			if (MainForm.MemberRightsInSelectedFolderLogin.Contains("write")) {
				this.MemberRightLabel.Text = this.MemberRightLabel.Text + ": " + WebweaverResources.GetString("Filestorage.RootFolderInformationForm.Write.Text");
			} else if (MainForm.MemberRightsInSelectedFolderLogin.Contains("admin")) {
				this.MemberRightLabel.Text = this.MemberRightLabel.Text + ": " + WebweaverResources.GetString("Filestorage.RootFolderInformationForm.Admin.Text");
				this.NotificationsButton.Enabled = true;
			} else {
				this.MemberRightLabel.Text = this.MemberRightLabel.Text + ": " + WebweaverResources.GetString("Filestorage.RootFolderInformationForm.Active.Text");
			}
			// This runs after the rights check, so for the user's own root folder the button is
			// disabled even when the admin branch enabled it.
			if (PluginClass.GetFileStorageForm().SelectedRootFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username)) {
				this.NotificationsButton.Enabled = false;
			}
		}

		/// <summary>
		/// Only closes the form and saves nothing.
		/// </summary>
		void OKButtonClick(object sender, System.EventArgs e)
		{
			Close();
		}

		void NotificationsButtonClick(object sender, System.EventArgs e)
		{
			//Zeige Benachrichtigungseinstellungen an
			//Wurde für dieses Konto schon eingestellt?
			foreach (RootNotification RootNotification in PluginClass.GetFileStorageForm().FileInformation.AllNotificationsDictionary.Values) {
				// Notifications already loaded for this login take precedence; the first match
				// opens the dialog, and the return skips the settings lookup below.
				if (RootNotification.Login.Equals(PluginClass.GetFileStorageForm().SelectedRootFolderLogin)) {
					RootFolderNotification FolderNotificationForm = new RootFolderNotification();
					FolderNotificationForm.SetForm(RootNotification.Login);
					// Modal: the click handler waits here until the notification dialog is closed.
					FolderNotificationForm.ShowDialog();
					return;
				}
			}
				//Nein obige Schleife wurde nie gebrochen. Gibt es eine setting-Datei
				if (PluginClass.GetFileStorageForm().FileInformation.GetRootNotificationSettings(PluginClass.GetFileStorageForm().SelectedRootFolderLogin) != null) {
					//Zeige Benachrichtigungseinstellungen an
					RootFolderNotification FolderNotificationForm = new RootFolderNotification();
					// Reached only when no loaded notification matched; the dialog opens only if
					// settings exist for the login, otherwise the click has no effect.
					FolderNotificationForm.SetForm(PluginClass.GetFileStorageForm().SelectedRootFolderLogin);
					FolderNotificationForm.ShowDialog();
				}
			}
	#endregion
	}
}
