/*
 * Shows one member's details in two list views: a property/value list built from the WebweaverUser
 * in SingleWebweaverUser plus the server's UserInformation, and a membership list with name, login
 * and rights per group or class. The caller sets SingleWebweaverUser and then calls SetForm, which
 * fetches the information and refills both lists; the constructor only builds and localizes the
 * controls. The Close button, or Escape through CancelButton, closes the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MideTec;
using Plugin;

namespace AdminClient
{
	/// <summary>
	/// Window with the details of one member: the data of the member list, who created the account
	/// and when, the login statistics (get_user with statistics) and the groups and classes the
	/// member belongs to with the member rights there. It is shown without blocking the main form.
	/// </summary>
	public class ShowUserInfo : Form
	{
		/// <summary>
		/// Must be set before SetForm, which reads Login from it without a null check.
		/// </summary>
		public WebweaverUser SingleWebweaverUser { get; set; }

		private System.ComponentModel.IContainer components = null;
		private ListView InfoListView;
		private ColumnHeader PropertyColumnHeader;
		private ColumnHeader ValueColumnHeader;
		private Label MembershipLabel;
		private ListView MembershipListView;
		private ColumnHeader NameColumnHeader;
		private ColumnHeader LoginColumnHeader;
		private ColumnHeader RightsColumnHeader;
		private Button CloseButton;

		public ShowUserInfo()
		{
			// Runs first so the controls exist; the designer's fixed German texts are then
			// replaced by localized resource strings.
			InitializeComponent();
			PropertyColumnHeader.Text = WebweaverResources.GetString("Admin.ShowUserInfoForm.PropertyColumnHeader.Text");
			ValueColumnHeader.Text = WebweaverResources.GetString("Admin.ShowUserInfoForm.ValueColumnHeader.Text");
			MembershipLabel.Text = WebweaverResources.GetString("Admin.ShowUserInfoForm.MembershipLabel.Text");
			NameColumnHeader.Text = WebweaverResources.GetString("NameColumn.Text");
			LoginColumnHeader.Text = WebweaverResources.GetString("LoginColumnHeader.Text");
			RightsColumnHeader.Text = WebweaverResources.GetString("Admin.ShowUserInfoForm.RightsColumnHeader.Text");
			CloseButton.Text = WebweaverResources.GetString("CloseButton.Text");
		}

		/// <summary>
		/// Fetches memberships and statistics of SingleWebweaverUser from the server and fills the
		/// window with them.
		/// </summary>
		public void SetForm()
		{
			WebweaverUser user = SingleWebweaverUser;
			// The title resource carries a %1 placeholder that becomes the member's login.
			Text = WebweaverResources.GetString("Admin.ShowUserInfoFormTitle.Text").Replace("%1", user.Login);
			UserInformation information = WebweaverUser.GetUserInformation(user.Login, true, true);

			// Both lists are cleared before filling, so calling SetForm again replaces rows
			// instead of appending them.
			InfoListView.Items.Clear();
			AddInfo("Admin.ShowUserInfoForm.Name.Text", user.FullName);
			AddInfo("Admin.ShowUserInfoForm.Login.Text", user.Login);
			AddInfo("Admin.ShowUserInfoForm.Role.Text", user.Role);
			// External members skip mapping, enabled state, base rights and quota, and get only an
			// External row.
			if (!user.IsExternalMember) {
				AddInfo("Admin.ShowUserInfoForm.MappingA.Text", user.MappingA);
				AddInfo("Admin.ShowUserInfoForm.MappingB.Text", user.MappingB);
				AddInfo("Admin.ShowUserInfoForm.Enabled.Text", WebweaverResources.GetString(user.IsEnabled ? "Admin.ShowUserInfoForm.Yes.Text" : "Admin.ShowUserInfoForm.No.Text"));
				AddInfo("Admin.ShowUserInfoForm.BaseRights.Text", user.BaseRights == null ? string.Empty : StringHandler.BuildRightString(user.BaseRights));
				// The quota is divided by 1024 for display, so 2048 shows as "2 kB".
				AddInfo("Admin.ShowUserInfoForm.FileQuota.Text", (user.FileQuota / 1024).ToString() + " kB");
			} else {
				AddInfo("Admin.ShowUserInfoForm.External.Text", WebweaverResources.GetString("Admin.ShowUserInfoForm.Yes.Text"));
			}
			// The Created row appears only when the creator login is non-empty.
			if (!string.IsNullOrEmpty(information.CreationInformation.Login)) {
				AddInfo("Admin.ShowUserInfoForm.Created.Text", DateText(information.CreationInformation.CreationTime) + " (" + information.CreationInformation.Name + ", " + information.CreationInformation.Login + ")");
			}
			AddInfo("Admin.ShowUserInfoForm.FirstLogin.Text", DateText(information.FirstLoginDate));
			AddInfo("Admin.ShowUserInfoForm.LastLogin.Text", DateText(information.LastLoginDate));
			AddInfo("Admin.ShowUserInfoForm.TotalLogins.Text", information.TotalLogins.ToString());
			// Whole hours come from TotalHours, so 1 day, 2 hours and 5 minutes gives 26.08,
			// truncated to 26, and the text is "26:05 h"; Minutes is the 0 to 59 component padded
			// to two digits.
			AddInfo("Admin.ShowUserInfoForm.Duration.Text", ((int)information.DurationTime.TotalHours).ToString() + ":" + information.DurationTime.Minutes.ToString("00") + " h");

			MembershipListView.Items.Clear();
			// One row per membership entry, with an empty rights cell when MemberRights is null.
			foreach (UserMembershipEntry membership in information.UserMemberShipList) {
				MembershipListView.Items.Add(new ListViewItem(new string[] {
					membership.Name,
					membership.MemberOfLogin,
					membership.MemberRights == null ? string.Empty : StringHandler.BuildRightString(membership.MemberRights)
				}));
			}
		}

		private void AddInfo(string resourceName, string value)
		{
			// The first cell is the localized label looked up by resource name; a null value
			// becomes an empty cell so every row has both columns.
			InfoListView.Items.Add(new ListViewItem(new string[] { WebweaverResources.GetString(resourceName), value ?? string.Empty }));
		}

		/// <summary>
		/// A date the server did not send (DateTime.MinValue) shows as "-".
		/// </summary>
		private static string DateText(DateTime date)
		{
			// "g" is the current culture's short date plus short time pattern.
			return date == DateTime.MinValue ? "-" : date.ToString("g");
		}

		void CloseButtonClick(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.InfoListView = new ListView();
			this.PropertyColumnHeader = new ColumnHeader();
			this.ValueColumnHeader = new ColumnHeader();
			this.MembershipLabel = new Label();
			this.MembershipListView = new ListView();
			this.NameColumnHeader = new ColumnHeader();
			this.LoginColumnHeader = new ColumnHeader();
			this.RightsColumnHeader = new ColumnHeader();
			this.CloseButton = new Button();
			this.SuspendLayout();
			// InfoListView
			this.InfoListView.Columns.AddRange(new ColumnHeader[] { this.PropertyColumnHeader, this.ValueColumnHeader });
			this.InfoListView.FullRowSelect = true;
			this.InfoListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.InfoListView.Location = new Point(12, 12);
			this.InfoListView.Size = new Size(460, 230);
			this.InfoListView.View = View.Details;
			this.InfoListView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.PropertyColumnHeader.Text = "Eigenschaft";
			this.PropertyColumnHeader.Width = 150;
			this.ValueColumnHeader.Text = "Wert";
			this.ValueColumnHeader.Width = 300;
			// MembershipLabel
			this.MembershipLabel.Location = new Point(12, 250);
			this.MembershipLabel.Size = new Size(460, 18);
			this.MembershipLabel.Text = "Mitglied in";
			// MembershipListView
			this.MembershipListView.Columns.AddRange(new ColumnHeader[] { this.NameColumnHeader, this.LoginColumnHeader, this.RightsColumnHeader });
			this.MembershipListView.FullRowSelect = true;
			this.MembershipListView.Location = new Point(12, 270);
			this.MembershipListView.Size = new Size(460, 150);
			this.MembershipListView.View = View.Details;
			this.MembershipListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.NameColumnHeader.Text = "Name";
			this.NameColumnHeader.Width = 140;
			this.LoginColumnHeader.Text = "Login";
			this.LoginColumnHeader.Width = 160;
			this.RightsColumnHeader.Text = "Rechte";
			this.RightsColumnHeader.Width = 150;
			// CloseButton
			this.CloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.CloseButton.Location = new Point(362, 430);
			this.CloseButton.Size = new Size(110, 23);
			this.CloseButton.Text = "Schließen";
			this.CloseButton.Click += new EventHandler(this.CloseButtonClick);
			// ShowUserInfo
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new Size(484, 465);
			this.Controls.Add(this.InfoListView);
			this.Controls.Add(this.MembershipLabel);
			this.Controls.Add(this.MembershipListView);
			this.Controls.Add(this.CloseButton);
			this.MinimumSize = new Size(400, 400);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Mitgliedsinformationen";
			this.ResumeLayout(false);
		}
	}
}
