/*
 * Fills a read-only information dialog about the top-level folder chosen in the plugin's panel.
 * After construction, SetForm must be called before the dialog is shown. It loads localized
 * captions, then appends values from the panel's quota list, the configuration and the
 * member-rights string on MainForm. Matching is done by the panel's SelectedFolderLogin
 * throughout. The notifications button starts disabled, is enabled only for the admin right, and
 * its click opens a RootFolderNotificationForm for the same login.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Plugin;
using Webweaver;

namespace Panel
{
	public class RootFolderInformationForm : Form
	{
		/// <summary>
		/// Starts disabled in InitializeComponent. SetForm decides whether it becomes usable.
		/// </summary>
		private Button NotificationsButton;
		private Label MemberRightLabel;
		private Label LoginLabel;
		private Label RealNameLabel;
		private Label RoleLabel;
		private Label MaxQoutaLabel;
		private Label UsedQoutaLabel;
		private Label FreeQuotaLabel;
		private GroupBox MainGroupBox;
		private Button OKButton;
		private IContainer components;

		public RootFolderInformationForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the extra 30 pixels of height are added to the
			// designer size rather than overwritten by it. The test is an exact, case-sensitive
			// string comparison.
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				Size = new Size(Size.Width, Size.Height + 30);
			}
		}

		public void SetForm()
		{
			// Each caption is first reset to its resource text and later gets ": value" appended,
			// so these resets must stay ahead of the loop.
			var webweaverResourcesClass = new WebweaverResourcesClass(typeof (RootFolderInformationForm));
			MainGroupBox.Text = webweaverResourcesClass.GetString("Panel.RootFolderInformationForm.MainGroupBox.Text");
			LoginLabel.Text = webweaverResourcesClass.GetString("Filestorage.RootFolderInformationForm.LoginLabel.Text");
			RealNameLabel.Text = webweaverResourcesClass.GetString("Filestorage.RootFolderInformationForm.RealNameLabel.Text");
			RoleLabel.Text = webweaverResourcesClass.GetString("Filestorage.RootFolderInformationForm.RoleLabel.Text");
			MaxQoutaLabel.Text = webweaverResourcesClass.GetString("Filestorage.RootFolderInformationForm.MaxQuotaLabel.Text");
			UsedQoutaLabel.Text = webweaverResourcesClass.GetString("Filestorage.RootFolderInformationForm.UsedQuotaLabel.Text");
			FreeQuotaLabel.Text = webweaverResourcesClass.GetString("Filestorage.RootFolderInformationForm.FreeQuotaLabel.Text");
			MemberRightLabel.Text = webweaverResourcesClass.GetString("Filestorage.RootFolderInformationForm.MemberRightLabel.Text");
			NotificationsButton.Text = webweaverResourcesClass.GetString("Filestorage.FolderInformationForm.NotificationButton.Text");
			OKButton.Text = webweaverResourcesClass.GetString("OKButton.Text");
			Text = webweaverResourcesClass.GetString("Panel.RootFolderInformationFormTitle.Text");
			// Only entries whose Login equals the selected folder login fill the labels. With no
			// match, every label keeps its bare caption except the member-right label, which is
			// filled after the loop regardless.
			for (int i = 0; i <= PluginClass.PanelForm.FileInformation.QuotaList.Count - 1; i = checked (i + 1))
			{
				var quotaEntryClass = (QuotaEntryClass) PluginClass.PanelForm.FileInformation.QuotaList[i];
				if (quotaEntryClass.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin))
				{
					LoginLabel.Text = LoginLabel.Text + ": " + quotaEntryClass.Login;
					int num = 0;
					// The current user's name and role come from the configuration. Any other
					// login is looked up among the institution members.
					if (quotaEntryClass.Login.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
					{
						RealNameLabel.Text = RealNameLabel.Text + ": " + Webweaver.MainForm.WebweaverConfiguration.UserNameInReality;
						num = Webweaver.MainForm.WebweaverConfiguration.UserRoleId;
					}
					else
					{
						int num2 = 0;
						// The loop does not stop at a match, so with duplicate logins each name is
						// appended and the last entry's Type wins. With no match the name stays
						// bare and num stays 0, which shows the role-0 text.
						while (num2 <= checked(Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length - 1))
						{
							MemberOfInstitutionEntryClass memberOfInstitutionEntryClass =
								Webweaver.MainForm.WebweaverConfiguration.MemberOfInstitutionsList[num2];
							if (memberOfInstitutionEntryClass.Login.Equals(quotaEntryClass.Login))
							{
								RealNameLabel.Text = RealNameLabel.Text + ": " + memberOfInstitutionEntryClass.FullName;
								num = memberOfInstitutionEntryClass.Type;
							}
							num2 = checked(num2 + 1);
						}
					}
					string text = "";
					// Known role ids 0 to 3 and 15 to 19 map to resource texts. Any other id is
					// shown as its number, so role 7 appears as "7".
					switch (num)
					{
						case 0:
							text = webweaverResourcesClass.GetString("Admin.RoleId0.Text");
							break;
						case 1:
							text = webweaverResourcesClass.GetString("Admin.RoleId1.Text");
							break;
						case 2:
							text = webweaverResourcesClass.GetString("Admin.RoleId2.Text");
							break;
						case 3:
							text = webweaverResourcesClass.GetString("Admin.RoleId3.Text");
							break;
						case 15:
							text = webweaverResourcesClass.GetString("Admin.RoleId15.Text");
							break;
						case 16:
							text = webweaverResourcesClass.GetString("Admin.RoleId16.Text");
							break;
						case 17:
							text = webweaverResourcesClass.GetString("Admin.RoleId17.Text");
							break;
						case 18:
							text = webweaverResourcesClass.GetString("Admin.RoleId18.Text");
							break;
						case 19:
							text = webweaverResourcesClass.GetString("Admin.RoleId19.Text");
							break;
						default:
							text = num.ToString();
							break;
					}
					RoleLabel.Text = RoleLabel.Text + ": " + text;
					// Sizes use binary steps: under 1024 as whole bytes, under 1024² as KB, under
					// 1024³ as MB, otherwise GB, each with the "f" format's two decimals in the
					// current culture. For 1536, 1536/1024.0 gives "1.50" KB. For 5000000,
					// 5000000/1048576.0 = 4.768… gives "4.77" MB. A negative value falls into the
					// bytes branch.
					long maxQuota = quotaEntryClass.MaxQuota;
					double num3;
					if (maxQuota < 1024L)
					{
						MaxQoutaLabel.Text = MaxQoutaLabel.Text + ": " + maxQuota.ToString() + " " +
						                     webweaverResourcesClass.GetString("Filestorage.Bytes.Text");
					}
					else
					{
						if (maxQuota < 1048576L)
						{
							num3 = maxQuota/1024.0;
							MaxQoutaLabel.Text = MaxQoutaLabel.Text + ": " + string.Format("{0:f}", num3) + " " +
							                     webweaverResourcesClass.GetString("Filestorage.KiloBytes.Text");
						}
						else
						{
							if (maxQuota < 1073741824L)
							{
								num3 = maxQuota/1024.0/1024.0;
								MaxQoutaLabel.Text = MaxQoutaLabel.Text + ": " + string.Format("{0:f}", num3) + " " +
								                     webweaverResourcesClass.GetString("Filestorage.MegaBytes.Text");
							}
							else
							{
								num3 = maxQuota/1024.0/1024.0/1024.0;
								MaxQoutaLabel.Text = MaxQoutaLabel.Text + ": " + string.Format("{0:f}", num3) + " " +
								                     webweaverResourcesClass.GetString("Filestorage.GigaBytes.Text");
							}
						}
					}
					// maxQuota is reused to hold the used amount, and later the free amount, and
					// both pass through the same thresholds.
					maxQuota = quotaEntryClass.UsedQuota;
					if (maxQuota < 1024L)
					{
						UsedQoutaLabel.Text = UsedQoutaLabel.Text + ": " + maxQuota.ToString() + " " +
						                      webweaverResourcesClass.GetString("Filestorage.Bytes.Text");
					}
					else
					{
						if (maxQuota < 1048576L)
						{
							num3 = maxQuota/1024.0;
							UsedQoutaLabel.Text = UsedQoutaLabel.Text + ": " + string.Format("{0:f}", num3) + " " +
							                      webweaverResourcesClass.GetString("Filestorage.KiloBytes.Text");
						}
						else
						{
							if (maxQuota < 1073741824L)
							{
								num3 = maxQuota/1024.0/1024.0;
								UsedQoutaLabel.Text = UsedQoutaLabel.Text + ": " + string.Format("{0:f}", num3) + " " +
								                      webweaverResourcesClass.GetString("Filestorage.MegaBytes.Text");
							}
							else
							{
								num3 = maxQuota/1024.0/1024.0/1024.0;
								UsedQoutaLabel.Text = UsedQoutaLabel.Text + ": " + string.Format("{0:f}", num3) + " " +
								                      webweaverResourcesClass.GetString("Filestorage.GigaBytes.Text");
							}
						}
					}
					maxQuota = quotaEntryClass.FreeQuota;
					if (maxQuota < 1024L)
					{
						FreeQuotaLabel.Text = FreeQuotaLabel.Text + ": " + maxQuota.ToString() + " " +
						                      webweaverResourcesClass.GetString("Filestorage.Bytes.Text");
					}
					else
					{
						if (maxQuota < 1048576L)
						{
							num3 = maxQuota/1024.0;
							FreeQuotaLabel.Text = FreeQuotaLabel.Text + ": " + string.Format("{0:f}", num3) + " " +
							                      webweaverResourcesClass.GetString("Filestorage.KiloBytes.Text");
						}
						else
						{
							if (maxQuota < 1073741824L)
							{
								num3 = maxQuota/1024.0/1024.0;
								FreeQuotaLabel.Text = FreeQuotaLabel.Text + ": " + string.Format("{0:f}", num3) + " " +
								                      webweaverResourcesClass.GetString("Filestorage.MegaBytes.Text");
							}
							else
							{
								num3 = maxQuota/1024.0/1024.0/1024.0;
								FreeQuotaLabel.Text = FreeQuotaLabel.Text + ": " + string.Format("{0:f}", num3) + " " +
								                      webweaverResourcesClass.GetString("Filestorage.GigaBytes.Text");
							}
						}
					}
				}
			}
			// Contains is a case-sensitive substring test, and "write" is tested first. A rights
			// string containing both "write" and "admin" therefore shows the write text and leaves
			// the notifications button disabled. A string matching neither shows the active text.
			if (MainForm.MemberRightsInSelectedFolderLogin.Contains("write"))
			{
				MemberRightLabel.Text = MemberRightLabel.Text + ": " +
				                        webweaverResourcesClass.GetString("Filestorage.RootFolderInformationForm.Write.Text");
			}
			else
			{
				if (MainForm.MemberRightsInSelectedFolderLogin.Contains("admin"))
				{
					MemberRightLabel.Text = MemberRightLabel.Text + ": " +
					                        webweaverResourcesClass.GetString("Filestorage.RootFolderInformationForm.Admin.Text");
					NotificationsButton.Enabled = true;
				}
				else
				{
					MemberRightLabel.Text = MemberRightLabel.Text + ": " +
					                        webweaverResourcesClass.GetString("Filestorage.RootFolderInformationForm.Active.Text");
				}
			}
			// Runs last so it overrides the admin enable: notifications are not offered when the
			// selected folder login is the user's own.
			if (PluginClass.PanelForm.SelectedFolderLogin.Equals(Webweaver.MainForm.WebweaverConfiguration.Username))
			{
				NotificationsButton.Enabled = false;
			}
		}

		/// <summary>
		/// Closing also ends ShowDialog when the form is shown modally.
		/// </summary>
		private void OKButtonClick(object sender, EventArgs e)
		{
			Close();
		}

		private void NotificationsButtonClick(object sender, EventArgs e)
		{
			int num = 0;
			// Opens the dialog for the first AllNotifications entry whose Login matches, then
			// returns, so at most one dialog appears. The using block disposes it once ShowDialog
			// returns.
			while (num <= checked (PluginClass.PanelForm.FileInformation.AllNotifications.Count - 1))
			{
				var rootNotificationClass = (RootNotificationClass) PluginClass.PanelForm.FileInformation.AllNotifications[num];
				if (rootNotificationClass.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin))
				{
					using (var rootFolderNotificationForm = new RootFolderNotificationForm())
					{
						rootFolderNotificationForm.SetForm(rootNotificationClass.Login);
						rootFolderNotificationForm.ShowDialog();
					}
					return;
				}
				num = checked (num + 1);
			}
			// With no matching entry, the dialog opens only when GetRootNotificationSettings
			// returns non-null. The dialog's SetForm then reads AllNotifications itself for that
			// login.
			if (
				WebweaverFileInformationClass.GetRootNotificationSettings(PluginClass.PanelForm.SelectedFolderLogin) != null)
			{
				using (RootFolderNotificationForm rootFolderNotificationForm2 = new RootFolderNotificationForm())
				{
					rootFolderNotificationForm2.SetForm(PluginClass.PanelForm.SelectedFolderLogin);
					rootFolderNotificationForm2.ShowDialog();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Labels stack down the group box at fixed positions. NotificationsButton starts disabled
		/// until SetForm enables it.
		/// </summary>
		private void InitializeComponent()
		{
			OKButton = new Button();
			MainGroupBox = new GroupBox();
			NotificationsButton = new Button();
			MemberRightLabel = new Label();
			FreeQuotaLabel = new Label();
			UsedQoutaLabel = new Label();
			MaxQoutaLabel = new Label();
			RoleLabel = new Label();
			RealNameLabel = new Label();
			LoginLabel = new Label();
			MainGroupBox.SuspendLayout();
			SuspendLayout();
			OKButton.Location = new Point(115, 269);
			OKButton.Name = "OKButton";
			OKButton.Size = new Size(75, 23);
			OKButton.TabIndex = 0;
			OKButton.Text = "OK";
			OKButton.UseVisualStyleBackColor = true;
			OKButton.Click += OKButtonClick;
			MainGroupBox.Controls.Add(NotificationsButton);
			MainGroupBox.Controls.Add(MemberRightLabel);
			MainGroupBox.Controls.Add(FreeQuotaLabel);
			MainGroupBox.Controls.Add(UsedQoutaLabel);
			MainGroupBox.Controls.Add(MaxQoutaLabel);
			MainGroupBox.Controls.Add(RoleLabel);
			MainGroupBox.Controls.Add(RealNameLabel);
			MainGroupBox.Controls.Add(LoginLabel);
			MainGroupBox.Location = new Point(12, 12);
			MainGroupBox.Name = "MainGroupBox";
			MainGroupBox.Size = new Size(300, 251);
			MainGroupBox.TabIndex = 1;
			MainGroupBox.TabStop = false;
			MainGroupBox.Text = "Dateiablage";
			NotificationsButton.Enabled = false;
			NotificationsButton.Location = new Point(6, 216);
			NotificationsButton.Name = "NotificationsButton";
			NotificationsButton.Size = new Size(154, 23);
			NotificationsButton.TabIndex = 7;
			NotificationsButton.Text = "Benachrichtigungen";
			NotificationsButton.UseVisualStyleBackColor = true;
			NotificationsButton.Click += NotificationsButtonClick;
			MemberRightLabel.Location = new Point(6, 190);
			MemberRightLabel.Name = "MemberRightLabel";
			MemberRightLabel.Size = new Size(288, 23);
			MemberRightLabel.TabIndex = 6;
			MemberRightLabel.Text = "Mitgliedsrecht";
			FreeQuotaLabel.Location = new Point(6, 156);
			FreeQuotaLabel.Name = "FreeQuotaLabel";
			FreeQuotaLabel.Size = new Size(288, 23);
			FreeQuotaLabel.TabIndex = 5;
			FreeQuotaLabel.Text = "Frei";
			UsedQoutaLabel.Location = new Point(6, 133);
			UsedQoutaLabel.Name = "UsedQoutaLabel";
			UsedQoutaLabel.Size = new Size(288, 23);
			UsedQoutaLabel.TabIndex = 4;
			UsedQoutaLabel.Text = "Benutzt";
			MaxQoutaLabel.Location = new Point(6, 110);
			MaxQoutaLabel.Name = "MaxQoutaLabel";
			MaxQoutaLabel.Size = new Size(288, 23);
			MaxQoutaLabel.TabIndex = 3;
			MaxQoutaLabel.Text = "Maximale Größe";
			RoleLabel.Location = new Point(6, 75);
			RoleLabel.Name = "RoleLabel";
			RoleLabel.Size = new Size(288, 23);
			RoleLabel.TabIndex = 2;
			RoleLabel.Text = "Rolle";
			RealNameLabel.Location = new Point(6, 52);
			RealNameLabel.Name = "RealNameLabel";
			RealNameLabel.Size = new Size(288, 23);
			RealNameLabel.TabIndex = 1;
			RealNameLabel.Text = "Name:";
			LoginLabel.Location = new Point(6, 29);
			LoginLabel.Name = "LoginLabel";
			LoginLabel.Size = new Size(288, 23);
			LoginLabel.TabIndex = 0;
			LoginLabel.Text = "Login";
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(324, 306);
			Controls.Add(MainGroupBox);
			Controls.Add(OKButton);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "RootFolderInformationForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Informationen zur Dateiablage";
			MainGroupBox.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
