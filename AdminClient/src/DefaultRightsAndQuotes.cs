/*
 * Lets an administrator view and edit an institution's default base rights, default member rights
 * and default quotas per role, in one form with three independent sections. Each section starts
 * with a role list whose index 0 is a placeholder string, and its SelectedIndexChanged handler
 * enables or disables that section's controls from that index. Base and member rights are looked
 * up in the static RightsAndQuotas lists and edited in a DefaultRightsInstitution dialog, whose
 * result is written back into the matched entry object. Quotas are read from
 * RightsAndQuotas.DefaultQuotasList and WebweaverUser.MaxQuotasList, shown in kilobytes, and sent
 * as bytes through WebweaverUser.SetNewDefaultQuotasForRole.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace AdminClient
{
	/// <summary>
	/// Dialog for a role's default base rights, default member rights and default quotas per
	/// service.
	/// </summary>
	public class DefaultRightsAndQuotes : System.Windows.Forms.Form
	{
		/// <summary>
		/// Result of GetDefaultRightsAndQuotas for the current institution, assigned as the last
		/// step of the constructor; it is null until then, so anything the constructor triggers
		/// earlier must not rely on it.
		/// </summary>
		private AdminClient.RightsAndQuotas defaultRightsAndQuotas;
		
		/// <summary>
		/// The order of steps matters: InitializeComponent creates the controls and wires the
		/// handlers, the texts are then localized, the three role lists are filled, and setting
		/// each list to index 0 runs its handler once so the dependent controls start in the
		/// "nothing selected" state.
		/// </summary>
		public DefaultRightsAndQuotes()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// Localized texts replace the designer defaults; group boxes reuse the button texts.
			BaseRightsGroupBox.Text = MideTec.WebweaverResources.GetString("BaseRightsButton.Text");
			BaseRightsButton.Text = MideTec.WebweaverResources.GetString("BaseRightsButton.Text");
			MemberRightsGroupBox.Text = MideTec.WebweaverResources.GetString("MemberRightsButton.Text");
			// ForLabel sits between the two member rights lists and is enabled only while a real
			// role is chosen in the first one.
			ForLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotasForm.ForLabel.Text");
			MemberRightsButton.Text = MideTec.WebweaverResources.GetString("MemberRightsButton.Text");
			QuotasGroupBox.Text = MideTec.WebweaverResources.GetString("QuotasButton.Text");
			MailQuotaLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeQuotasForm.MailQuotaLabel.Text");
			WebQuotaLabel.Text = MideTec.WebweaverResources.GetString("AdminChange.QuotasForm.WebLabel.Text");
			FileQuotaLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeQuotasForm.FileQuotaLabel.Text");
			WikiQuotaLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeQuotasForm.WikiLabel.Text");
			PhotoQuotaLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeQuotasForm.ImageQuotaLabel.Text");
			ExternalQuotaLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeQuotasForm.ExternalQuotaLabel.Text");
			CourseletsQuotaLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeQuotasForm.CourseletsQuotaLabel.Text");
			LerntagebuchQuotaLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeQuotasForm.LerntagebuchQuotaLabel.Text");
			ForumQuotaLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeQuotasForm.ForumQuotaLabel.Text");
			BlogQuotaLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeQuotasForm.BlogQuotaLabel.Text");
			// All max labels get the same template with a "%1" placeholder, filled in when a quota
			// role is picked.
			MailQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
			WebQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
			FileQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
			WikiQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
			PhotoQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
			ExternalQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
			CourseletsQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
			LerntagebuchQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
			ForumQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
			BlogQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
			SaveQuotasButton.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.SaveQuotasButton.Text");
			// CloseButton is both AcceptButton and CancelButton of the form, so pressing Enter or
			// Escape also runs CloseButtonClick.
			CloseButton.Text = MideTec.WebweaverResources.GetString("CloseButton.Text");
			// Form title; the same resource is reused as the caption of the error box shown when a
			// quota entry cannot be parsed.
			this.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesFormTitle.Text");
			
			// Role 99 is never listed; role 16 is left out of the quota and base rights lists but
			// may still appear in the member rights list.
			foreach(AdminClient.RoleEntry re in AdminClient.RoleEntry.RoleEntryList)
			{
				//ist rollenabhängig für welche rolle man die Basisrechte ändern darf
				if(re.RoleId != 99)
				{
					// The quota and base rights lists share this filter, so both hold the same
					// roles in the same order after their placeholder.
					if(re.RoleId != 16)
					{
						// The RoleEntry objects themselves are added rather than strings, so
						// SelectedItem can be cast back to RoleEntry in the handlers; the combo
						// box displays each item through its ToString.
						RoleComboBoxQuotas.Items.Add(re);
						RoleComboBoxBaseRights.Items.Add(re);
					}
					
					// The first member rights list holds only roles that cannot have memberships;
					// the second list (built on selection) holds only roles that can, so each pair
					// is (role, member type).
					if(!re.CanHaveMemberships)
						RoleComboBoxMemberRights.Items.Add(re);
				}
			}
			// The placeholder text is inserted at index 0 after the roles are added; every handler
			// treats index 0 as "nothing selected".
			RoleComboBoxBaseRights.Items.Insert(0, MideTec.WebweaverResources.GetString("Messenger.FindOtherMembersForm.SelectText.Text"));
			// Setting SelectedIndex raises SelectedIndexChanged, since the handlers are wired in
			// InitializeComponent, so the dependent button is disabled here.
			RoleComboBoxBaseRights.SelectedIndex = 0;
			
			// Selecting index 0 here runs RoleComboBoxMemberRightsSelectedIndexChanged, which
			// empties and disables the member type list, its button and ForLabel.
			RoleComboBoxMemberRights.Items.Insert(0, MideTec.WebweaverResources.GetString("Messenger.FindOtherMembersForm.SelectText.Text"));
			RoleComboBoxMemberRights.SelectedIndex = 0;
			
			// Selecting index 0 here runs the quota handler's placeholder branch, which fills
			// every quota box with 0 and greys out every row; that branch does not read
			// defaultRightsAndQuotas, which is still null at this point.
			RoleComboBoxQuotas.Items.Insert(0, MideTec.WebweaverResources.GetString("Messenger.FindOtherMembersForm.SelectText.Text"));
			RoleComboBoxQuotas.SelectedIndex = 0;
			
			// Stays disabled until a role is picked and the admin right allows saving.
			SaveQuotasButton.Enabled = false;
			
			// Loaded per institution; the quota handler uses this field only as a null guard, the
			// values themselves come from the static lists.
			defaultRightsAndQuotas = AdminClient.WebweaverUser.GetDefaultRightsAndQuotas(Plugin.PluginClass.Institution);
		}
		
		/// <summary>
		/// Close das Fenster
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void CloseButtonClick(object sender, EventArgs e)
		{
			// Hide keeps the form instance alive so it can be shown again; DoEvents lets the hide
			// be processed at once.
			this.Hide();
			Application.DoEvents();
		}
		
		/// <summary>
		/// Aktivieren von ändern der Basisrechte
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void RoleComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is the placeholder, so base rights can only be edited once a real role is
			// picked.
			BaseRightsButton.Enabled = !(RoleComboBoxBaseRights.SelectedIndex == 0);
		}
		
		/// <summary>
		/// Quoten einstellungen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void SaveQuotasButtonClick(object sender, EventArgs e)
		{
			// The cast holds because SaveQuotasButton is enabled only in the non-placeholder
			// branch of the quota handler, where SelectedItem is a RoleEntry.
			AdminClient.RoleEntry role = (AdminClient.RoleEntry)RoleComboBoxQuotas.SelectedItem;
			// The boxes show kilobytes, the server keeps bytes (as shown above: stored / 1024).
			Dictionary<string, long> quotas = new Dictionary<string, long>();
			// All ten values are parsed before anything is sent, so one non-numeric box, e.g.
			// "12a", aborts the whole save and SetNewDefaultQuotasForRole is not called.
			try
			{
				// Each value is the entered kilobytes times 1024, e.g. "50" becomes 51200; rows
				// that are greyed out are read and sent as well, with whatever their box holds.
				quotas.Add("mail_quota", Convert.ToInt64(MailQuotaTextBox.Text) * 1024);
				quotas.Add("web_quota", Convert.ToInt64(WebQuotaTextBox.Text) * 1024);
				quotas.Add("file_quota", Convert.ToInt64(FileQuotaTextBox.Text) * 1024);
				quotas.Add("wiki_quota", Convert.ToInt64(WikiQuotaTextBox.Text) * 1024);
				// The key names do not follow the control names: the Photo box is sent as
				// image_quota and the Lerntagebuch box as learning_log_quota.
				quotas.Add("image_quota", Convert.ToInt64(PhotoQuotaTextBox.Text) * 1024);
				quotas.Add("external_quota", Convert.ToInt64(ExternalQuotaTextBox.Text) * 1024);
				quotas.Add("courselets_quota", Convert.ToInt64(CourseletsQuotaTextBox.Text) * 1024);
				quotas.Add("learning_log_quota", Convert.ToInt64(LerntagebuchQuotaTextBox.Text) * 1024);
				quotas.Add("forum_quota", Convert.ToInt64(ForumQuotaTextBox.Text) * 1024);
				quotas.Add("blog_quota", Convert.ToInt64(BlogQuotaTextBox.Text) * 1024);
			}
			catch (Exception)
			{
				// After a parse failure the entered values stay in the boxes so they can be
				// corrected and saved again.
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.NoNumbersEntered.Text"), MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesFormTitle.Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// On success the shared default list (the one the role selection reads) holds the new entry.
			if (!AdminClient.WebweaverUser.SetNewDefaultQuotasForRole(role.RoleId, quotas))
			{
				// Only a false result is reported; on success no message appears and the boxes
				// keep the entered values.
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Text"), MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Basisrechte aktivieren sich ändern lassen für ausgewählte Rolle
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void BaseRightsButtonClick(object sender, EventArgs e)
		{
			// BaseRightsButton is enabled only away from index 0, so SelectedItem is a RoleEntry
			// here.
			AdminClient.RoleEntry role = (AdminClient.RoleEntry)RoleComboBoxBaseRights.SelectedItem;
			
			//Liste mit den rechten der defaultrolle für diese Institution
			List<string> list = null;
			// Kept so the editor's result can be written into the same entry object the loop
			// found.
			AdminClient.DefaultBaseRightsEntry matchingBaseRightsEntry = null;
			//finde ausgwählte Defaultrolle für die Institution
			
			foreach (AdminClient.DefaultBaseRightsEntry dber in AdminClient.RightsAndQuotas.DefaultBaseRightsList)
			{
				// No break here: the last matching entry is the newest (every opening of this
				// dialog appends the defaults again), the one the import reads.
				if (dber.RoleId == role.RoleId) {
					// The entry's own BaseRights list is what the editor receives; no copy is made
					// here.
					list = dber.BaseRights;
					matchingBaseRightsEntry = dber;
				}
			}
			
			// If no entry matches the role, the click does nothing and shows no message.
			if (matchingBaseRightsEntry != null)
			{
				// The editor gets the role id and its current rights list; on OK the shared
				// entry's BaseRights is replaced by NewSetRights, so the change lives in the
				// static list.
				AdminClient.DefaultRightsInstitution dri = new AdminClient.DefaultRightsInstitution(role.RoleId, list);
				// Any result other than OK, such as closing the editor, leaves the entry
				// unchanged.
				if(dri.ShowDialog() == DialogResult.OK)
					matchingBaseRightsEntry.BaseRights = dri.NewSetRights;
			}
		}
		
		/// <summary>
		/// Aktivieren von einstellen der Mitgliedsrechte nachdem neuen auswählen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void MemberRightsRoleComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is the placeholder, so the button only works once a member type is chosen.
			MemberRightsButton.Enabled = !(MemberRightsRoleComboBox.SelectedIndex == 0);
		}
		
		/// <summary>
		/// Mitgliedsrechte aktivieren und einstellen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void MemberRightsButtonClick(object sender, EventArgs e)
		{
			//ausgewählte Rollen bestimmen
			AdminClient.RoleEntry role = (AdminClient.RoleEntry)RoleComboBoxMemberRights.SelectedItem;
			// The member type list holds the placeholder at index 0 and MemberRightsButton is
			// enabled only for a later index, so this cast sees a RoleEntry.
			AdminClient.RoleEntry member = (AdminClient.RoleEntry)MemberRightsRoleComboBox.SelectedItem;
			
			//Liste mit den Mitgliedsrechten der defaultrolle für diese Institution
			List<AdminClient.DefaultMemberRightsEntry> listMember = AdminClient.RightsAndQuotas.DefaultMemberRightsList;
			List<string> list = null;
			AdminClient.DefaultMemberRightsEntry dbe = null;
			
			//finde ausgwählte Defaultrolle und Mitgliedsrolle für die Institution
			foreach (AdminClient.DefaultMemberRightsEntry dber in listMember) {
				// No break here, so if several entries match role and member type the last one is
				// used.
				if (dber.RoleId == role.RoleId && dber.MemberType == member.RoleId)
				{
					list = dber.MemberRights;
					// The list and the entry come from the same match, so the editor opens with
					// exactly the rights it will replace.
					dbe = dber;
				}
			}
			
			// Without an entry for this role and member type pair the click has no effect and
			// shows nothing.
			if (dbe != null)
			{
				// Same editor as for base rights, opened with both role ids; on OK the matched
				// entry's MemberRights is replaced.
				AdminClient.DefaultRightsInstitution dri = new AdminClient.DefaultRightsInstitution(role.RoleId, member.RoleId, list);
				// Only OK writes NewSetRights back; this method itself sends nothing, the change
				// stays in the client-side list.
				if(dri.ShowDialog() == DialogResult.OK)
					dbe.MemberRights = dri.NewSetRights;
			}
		}

		/// <summary>
		/// Quoten des ausgewählten Mitglieds einrichten und anzeigen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void RoleComboBoxQuotasSelectedIndexChanged(object sender, EventArgs e)
		{
			// Runs once from the constructor with index 0 and again on every pick in the quota
			// role list.
			if(RoleComboBoxQuotas.SelectedIndex == 0)
			{
				// Index 0 is the placeholder: labels go back to the template so the "%1" replace
				// below can fill in 0.
				MailQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
				WebQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
				FileQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
				WikiQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
				PhotoQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
				ExternalQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
				CourseletsQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
				LerntagebuchQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
				ForumQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
				BlogQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
				
				// With no role picked every quota reads 0 and every row is disabled.
				MailQuotaTextBox.Text = "0"; WebQuotaTextBox.Text = "0"; FileQuotaTextBox.Text = "0";
				WikiQuotaTextBox.Text = "0"; PhotoQuotaTextBox.Text = "0"; ExternalQuotaTextBox.Text = "0";
				CourseletsQuotaTextBox.Text = "0"; LerntagebuchQuotaTextBox.Text = "0"; ForumQuotaTextBox.Text = "0"; BlogQuotaTextBox.Text = "0";
				
				MailQuotaLabel.Enabled = false; MailQuotaTextBox.Enabled = false; MailQuotaMaxLabel.Enabled = false;
				WebQuotaLabel.Enabled = false; WebQuotaTextBox.Enabled = false; WebQuotaMaxLabel.Enabled = false;
				FileQuotaLabel.Enabled = false; FileQuotaTextBox.Enabled = false; FileQuotaMaxLabel.Enabled = false;
				WikiQuotaLabel.Enabled = false; WikiQuotaTextBox.Enabled = false; WikiQuotaMaxLabel.Enabled = false;
				PhotoQuotaLabel.Enabled = false; PhotoQuotaTextBox.Enabled = false; PhotoQuotaMaxLabel.Enabled = false;
				ExternalQuotaLabel.Enabled = false; ExternalQuotaTextBox.Enabled = false; ExternalQuotaMaxLabel.Enabled = false;
				CourseletsQuotaLabel.Enabled = false; CourseletsQuotaTextBox.Enabled = false; CourseletsQuotaMaxLabel.Enabled = false;
				LerntagebuchQuotaLabel.Enabled = false; LerntagebuchQuotaTextBox.Enabled = false; LerntagebuchQuotaMaxLabel.Enabled = false;
				ForumQuotaLabel.Enabled = false; ForumQuotaTextBox.Enabled = false; ForumQuotaMaxLabel.Enabled = false;
				BlogQuotaLabel.Enabled = false; BlogQuotaTextBox.Enabled = false; BlogQuotaMaxLabel.Enabled = false; 
				
				// The template's "%1" is replaced by 0, e.g. "kB (max. %1 kB)" becomes "kB (max. 0
				// kB)".
				MailQuotaMaxLabel.Text = MailQuotaMaxLabel.Text.Replace("%1", "0");
				WebQuotaMaxLabel.Text = WebQuotaMaxLabel.Text.Replace("%1", "0");
				FileQuotaMaxLabel.Text = FileQuotaMaxLabel.Text.Replace("%1", "0");
				WikiQuotaMaxLabel.Text = WikiQuotaMaxLabel.Text.Replace("%1", "0");
				PhotoQuotaMaxLabel.Text = PhotoQuotaMaxLabel.Text.Replace("%1", "0");
				ExternalQuotaMaxLabel.Text = ExternalQuotaMaxLabel.Text.Replace("%1", "0");
				CourseletsQuotaMaxLabel.Text = CourseletsQuotaMaxLabel.Text.Replace("%1", "0");
				LerntagebuchQuotaMaxLabel.Text = CourseletsQuotaMaxLabel.Text.Replace("%1", "0");
				ForumQuotaMaxLabel.Text = CourseletsQuotaMaxLabel.Text.Replace("%1", "0");
				BlogQuotaMaxLabel.Text = CourseletsQuotaMaxLabel.Text.Replace("%1", "0");
				
				// With the placeholder selected there is no RoleId to send, so saving is blocked.
				SaveQuotasButton.Enabled = false;
			}
			else
			{
				AdminClient.RoleEntry role = (AdminClient.RoleEntry)RoleComboBoxQuotas.SelectedItem;
				// Saving is offered only when the admin right for the current institution is
				// exactly "admin_admin"; any other value leaves the button disabled even with a
				// role picked.
				SaveQuotasButton.Enabled = MainForm.AdminRightInActualInstitution == "admin_admin";
				if(defaultRightsAndQuotas != null)
				{
					// The constructor never adds role 16 to the quota list, so this check passes
					// for every role that can be picked here.
					if(role.RoleId != 16)
					{
						// When no default entry or no max entry matches the role, the text boxes
						// and labels keep whatever the previous selection left in them.
						foreach (AdminClient.DefaultQuotasEntry de in AdminClient.RightsAndQuotas.DefaultQuotasList)
						{
							// Every DefaultQuotasEntry for the role is applied in list order with
							// no break, so if there are duplicates the last one's values remain in
							// the boxes.
							if (de.RoleId == role.RoleId) {
								// Stored quotas are divided by 1024 for display in kB, e.g. a
								// stored 5242880 shows as 5120.
								MailQuotaTextBox.Text = Convert.ToString(de.MailQuota / 1024);
								// Integer division truncates, e.g. a stored 1500 shows as 1, and
								// saving that box unchanged sends 1024.
								WebQuotaTextBox.Text = Convert.ToString(de.WebQuota / 1024);
								FileQuotaTextBox.Text = Convert.ToString(de.FileQuota / 1024);
								WikiQuotaTextBox.Text = Convert.ToString(de.WikiQuota / 1024);
								PhotoQuotaTextBox.Text = Convert.ToString(de.ImageQuota / 1024);
								ExternalQuotaTextBox.Text = Convert.ToString(de.ExternalQuota / 1024);
								CourseletsQuotaTextBox.Text = Convert.ToString(de.CorseletsQuota / 1024);
								LerntagebuchQuotaTextBox.Text = Convert.ToString(de.LerntagebuchQuota / 1024);
								ForumQuotaTextBox.Text = Convert.ToString(de.ForumQuota / 1024);
								BlogQuotaTextBox.Text = Convert.ToString(de.BlogQuota / 1024);
								
								// The max lookup runs inside the default match, so the max labels
								// and row states change only for a role that also has a default
								// entry.
								foreach (AdminClient.MaxQuotasEntry rqe in AdminClient.WebweaverUser.MaxQuotasList)
								{
									// Max entries are matched on Type against the role id, not on
									// a RoleId field.
									if(rqe.Type == role.RoleId) {
										// Each label is reset to the raw template before the "%1"
										// replace, because after one substitution the placeholder
										// is gone and picking another role would otherwise keep
										// the previous number.
										MailQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
										WebQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
										FileQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
										WikiQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
										PhotoQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
										ExternalQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
										CourseletsQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
										LerntagebuchQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
										ForumQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
										BlogQuotaMaxLabel.Text = MideTec.WebweaverResources.GetString("Admin.DefaultRightsAndQuotesForm.QuotasMaxLabel.Text");
										
										// With the designer's template "kB (max. %1 kB)" and
										// MaxMailQuota 10485760, the label becomes "kB (max. 10240
										// kB)".
										MailQuotaMaxLabel.Text = MailQuotaMaxLabel.Text.Replace("%1", Convert.ToString(rqe.MaxMailQuota / 1024));
										WebQuotaMaxLabel.Text = WebQuotaMaxLabel.Text.Replace("%1", Convert.ToString(rqe.MaxWebQuota / 1024));
										FileQuotaMaxLabel.Text = FileQuotaMaxLabel.Text.Replace("%1", Convert.ToString(rqe.MaxFileQuota / 1024));
										WikiQuotaMaxLabel.Text = WikiQuotaMaxLabel.Text.Replace("%1", Convert.ToString(rqe.MaxWikiQuota / 1024));
										PhotoQuotaMaxLabel.Text = PhotoQuotaMaxLabel.Text.Replace("%1", Convert.ToString(rqe.MaxImageQuota / 1024));
										ExternalQuotaMaxLabel.Text = ExternalQuotaMaxLabel.Text.Replace("%1", Convert.ToString(rqe.MaxExternalQuota / 1024));
										CourseletsQuotaMaxLabel.Text = CourseletsQuotaMaxLabel.Text.Replace("%1", Convert.ToString(rqe.MaxCourseletsQuota / 1024));
										LerntagebuchQuotaMaxLabel.Text = LerntagebuchQuotaMaxLabel.Text.Replace("%1", Convert.ToString(rqe.MaxLerntagebuchQuota / 1024));
										ForumQuotaMaxLabel.Text = ForumQuotaMaxLabel.Text.Replace("%1", Convert.ToString(rqe.MaxForumQuota / 1024));
										BlogQuotaMaxLabel.Text = BlogQuotaMaxLabel.Text.Replace("%1", Convert.ToString(rqe.MaxBlogQuota / 1024));
										
										// A row stays usable when either the role's default or its
										// maximum is non-zero; only when both are 0 is the label,
										// text box and max label greyed out.
										bool mail = (de.MailQuota != 0 || rqe.MaxMailQuota != 0);
										MailQuotaLabel.Enabled = mail;
										MailQuotaTextBox.Enabled = mail;
										MailQuotaMaxLabel.Enabled = mail;
										
										// E.g. WebQuota 0 with MaxWebQuota 1048576 keeps the web
										// row enabled; WebQuota 0 with MaxWebQuota 0 greys it out.
										bool web = (de.WebQuota != 0 || rqe.MaxWebQuota != 0);
										WebQuotaLabel.Enabled = web;
										WebQuotaTextBox.Enabled = web;
										WebQuotaMaxLabel.Enabled = web;
										
										bool file = (de.FileQuota != 0 || rqe.MaxFileQuota != 0);
										FileQuotaLabel.Enabled = file;
										FileQuotaTextBox.Enabled = file;
										FileQuotaMaxLabel.Enabled = file;
										
										bool wiki = (de.WikiQuota != 0 || rqe.MaxWikiQuota != 0);
										WikiQuotaLabel.Enabled = wiki;
										WikiQuotaTextBox.Enabled = wiki;
										WikiQuotaMaxLabel.Enabled = wiki;
										
										bool image = (de.ImageQuota != 0 || rqe.MaxImageQuota != 0);
										PhotoQuotaLabel.Enabled = image;
										PhotoQuotaTextBox.Enabled = image;
										PhotoQuotaMaxLabel.Enabled = image;
										
										bool warehouse = (de.ExternalQuota != 0 || rqe.MaxExternalQuota != 0);
										ExternalQuotaLabel.Enabled = warehouse;
										ExternalQuotaTextBox.Enabled = warehouse;
										ExternalQuotaMaxLabel.Enabled = warehouse;
										
										bool courselets = (de.CorseletsQuota != 0 || rqe.MaxCourseletsQuota != 0);
										CourseletsQuotaLabel.Enabled = courselets;
										CourseletsQuotaTextBox.Enabled = courselets;
										CourseletsQuotaMaxLabel.Enabled = courselets;
										
										bool journals = (de.LerntagebuchQuota != 0 || rqe.MaxLerntagebuchQuota != 0);
										LerntagebuchQuotaLabel.Enabled = journals;
										LerntagebuchQuotaTextBox.Enabled = journals;
										LerntagebuchQuotaMaxLabel.Enabled = journals;
										
										bool forum = (de.ForumQuota != 0 || rqe.MaxForumQuota != 0);
										ForumQuotaLabel.Enabled = forum;
										ForumQuotaTextBox.Enabled = forum;
										ForumQuotaMaxLabel.Enabled = forum;
										
										bool blog = (de.BlogQuota != 0 || rqe.MaxBlogQuota != 0);
										BlogQuotaLabel.Enabled = blog;
										BlogQuotaTextBox.Enabled = blog;
										BlogQuotaMaxLabel.Enabled = blog;
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Office-Rollen im dropdown Feld wählbar machen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void RoleComboBoxMemberRightsSelectedIndexChanged(object sender, EventArgs e)
		{
			// Picking the placeholder again locks the second step, so no member type stays
			// selectable while no role is chosen.
			if(RoleComboBoxMemberRights.SelectedIndex == 0)
			{
				// The member type list is emptied and locked until a role is picked again.
				MemberRightsRoleComboBox.Items.Clear();
				MemberRightsRoleComboBox.Enabled = false;
				MemberRightsButton.Enabled = false;
				ForLabel.Enabled = false;
			}
			else
			{
				// The member type list is rebuilt on each pick so no stale entries stay.
				MemberRightsRoleComboBox.Items.Clear();
				
				// Unlike the constructor's filter, ids 17 and 16 are excluded here as well as 99.
				foreach(AdminClient.RoleEntry re in AdminClient.RoleEntry.RoleEntryList)
				{
					//ist rollenabhängig für welche rolle man die Member-Rights ändern darf
					if(re.RoleId != 99 && re.RoleId != 17 && re.RoleId != 16 && re.CanHaveMemberships) {
						MemberRightsRoleComboBox.Items.Add(re);
					}
				}
				// The placeholder is inserted after the roles, as in the constructor, so index 0
				// always means "no member type".
				MemberRightsRoleComboBox.Items.Insert(0, MideTec.WebweaverResources.GetString("Messenger.FindOtherMembersForm.SelectText.Text"));
				// This raises MemberRightsRoleComboBoxSelectedIndexChanged with index 0; the
				// button stays disabled until a real member type is chosen.
				MemberRightsRoleComboBox.SelectedIndex = 0;
				// The list is enabled only after its selection is set, and ForLabel is enabled
				// with it to show the second step is now usable.
				MemberRightsRoleComboBox.Enabled = true;
				MemberRightsButton.Enabled = false;
				ForLabel.Enabled = true;
			}
		}

		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components may be null because InitializeComponent never creates it.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			// The base call also disposes the form's child controls, including the group boxes and
			// everything added to them.
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.MemberRightsGroupBox = new System.Windows.Forms.GroupBox();
			this.ForLabel = new System.Windows.Forms.Label();
			this.RoleComboBoxMemberRights = new System.Windows.Forms.ComboBox();
			this.MemberRightsRoleComboBox = new System.Windows.Forms.ComboBox();
			this.MemberRightsButton = new System.Windows.Forms.Button();
			this.BaseRightsButton = new System.Windows.Forms.Button();
			this.RoleComboBoxBaseRights = new System.Windows.Forms.ComboBox();
			this.QuotasGroupBox = new System.Windows.Forms.GroupBox();
			this.RoleComboBoxQuotas = new System.Windows.Forms.ComboBox();
			this.SaveQuotasButton = new System.Windows.Forms.Button();
			this.CourseletsQuotaMaxLabel = new System.Windows.Forms.Label();
			this.CourseletsQuotaTextBox = new System.Windows.Forms.TextBox();
			this.CourseletsQuotaLabel = new System.Windows.Forms.Label();
			this.ExternalQuotaMaxLabel = new System.Windows.Forms.Label();
			this.ExternalQuotaTextBox = new System.Windows.Forms.TextBox();
			this.ExternalQuotaLabel = new System.Windows.Forms.Label();
			this.PhotoQuotaMaxLabel = new System.Windows.Forms.Label();
			this.PhotoQuotaTextBox = new System.Windows.Forms.TextBox();
			this.PhotoQuotaLabel = new System.Windows.Forms.Label();
			this.WikiQuotaMaxLabel = new System.Windows.Forms.Label();
			this.WikiQuotaTextBox = new System.Windows.Forms.TextBox();
			this.WikiQuotaLabel = new System.Windows.Forms.Label();
			this.FileQuotaMaxLabel = new System.Windows.Forms.Label();
			this.FileQuotaTextBox = new System.Windows.Forms.TextBox();
			this.FileQuotaLabel = new System.Windows.Forms.Label();
			this.WebQuotaMaxLabel = new System.Windows.Forms.Label();
			this.WebQuotaTextBox = new System.Windows.Forms.TextBox();
			this.WebQuotaLabel = new System.Windows.Forms.Label();
			this.MailQuotaMaxLabel = new System.Windows.Forms.Label();
			this.MailQuotaTextBox = new System.Windows.Forms.TextBox();
			this.MailQuotaLabel = new System.Windows.Forms.Label();
			this.CloseButton = new System.Windows.Forms.Button();
			this.BaseRightsGroupBox = new System.Windows.Forms.GroupBox();
			this.LerntagebuchQuotaMaxLabel = new System.Windows.Forms.Label();
			this.LerntagebuchQuotaTextBox = new System.Windows.Forms.TextBox();
			this.LerntagebuchQuotaLabel = new System.Windows.Forms.Label();
			this.ForumQuotaMaxLabel = new System.Windows.Forms.Label();
			this.ForumQuotaTextBox = new System.Windows.Forms.TextBox();
			this.ForumQuotaLabel = new System.Windows.Forms.Label();
			this.BlogQuotaMaxLabel = new System.Windows.Forms.Label();
			this.BlogQuotaTextBox = new System.Windows.Forms.TextBox();
			this.BlogQuotaLabel = new System.Windows.Forms.Label();
			this.MemberRightsGroupBox.SuspendLayout();
			this.QuotasGroupBox.SuspendLayout();
			this.BaseRightsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// MemberRightsGroupBox
			// 
			this.MemberRightsGroupBox.Controls.Add(this.ForLabel);
			this.MemberRightsGroupBox.Controls.Add(this.RoleComboBoxMemberRights);
			this.MemberRightsGroupBox.Controls.Add(this.MemberRightsRoleComboBox);
			this.MemberRightsGroupBox.Controls.Add(this.MemberRightsButton);
			this.MemberRightsGroupBox.Location = new System.Drawing.Point(12, 68);
			this.MemberRightsGroupBox.Name = "MemberRightsGroupBox";
			this.MemberRightsGroupBox.Size = new System.Drawing.Size(413, 117);
			this.MemberRightsGroupBox.TabIndex = 1;
			this.MemberRightsGroupBox.TabStop = false;
			this.MemberRightsGroupBox.Text = "Mitgliedsrechte";
			// 
			// ForLabel
			// 
			this.ForLabel.Enabled = false;
			this.ForLabel.Location = new System.Drawing.Point(11, 71);
			this.ForLabel.Name = "ForLabel";
			this.ForLabel.Size = new System.Drawing.Size(55, 23);
			this.ForLabel.TabIndex = 1;
			this.ForLabel.Text = "für";
			this.ForLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// RoleComboBoxMemberRights
			// 
			this.RoleComboBoxMemberRights.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RoleComboBoxMemberRights.FormattingEnabled = true;
			this.RoleComboBoxMemberRights.Location = new System.Drawing.Point(12, 30);
			this.RoleComboBoxMemberRights.Name = "RoleComboBoxMemberRights";
			this.RoleComboBoxMemberRights.Size = new System.Drawing.Size(177, 21);
			this.RoleComboBoxMemberRights.TabIndex = 0;
			this.RoleComboBoxMemberRights.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxMemberRightsSelectedIndexChanged);
			// 
			// MemberRightsRoleComboBox
			// 
			this.MemberRightsRoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.MemberRightsRoleComboBox.Enabled = false;
			this.MemberRightsRoleComboBox.FormattingEnabled = true;
			this.MemberRightsRoleComboBox.Location = new System.Drawing.Point(72, 71);
			this.MemberRightsRoleComboBox.Name = "MemberRightsRoleComboBox";
			this.MemberRightsRoleComboBox.Size = new System.Drawing.Size(178, 21);
			this.MemberRightsRoleComboBox.TabIndex = 2;
			this.MemberRightsRoleComboBox.SelectedIndexChanged += new System.EventHandler(this.MemberRightsRoleComboBoxSelectedIndexChanged);
			// 
			// MemberRightsButton
			// 
			this.MemberRightsButton.Enabled = false;
			this.MemberRightsButton.Location = new System.Drawing.Point(256, 71);
			this.MemberRightsButton.Name = "MemberRightsButton";
			this.MemberRightsButton.Size = new System.Drawing.Size(143, 23);
			this.MemberRightsButton.TabIndex = 3;
			this.MemberRightsButton.Text = "Mitgliedsrechte";
			this.MemberRightsButton.UseVisualStyleBackColor = true;
			this.MemberRightsButton.Click += new System.EventHandler(this.MemberRightsButtonClick);
			// 
			// BaseRightsButton
			// 
			this.BaseRightsButton.Enabled = false;
			this.BaseRightsButton.Location = new System.Drawing.Point(256, 16);
			this.BaseRightsButton.Name = "BaseRightsButton";
			this.BaseRightsButton.Size = new System.Drawing.Size(143, 23);
			this.BaseRightsButton.TabIndex = 1;
			this.BaseRightsButton.Text = "Basisrechte";
			this.BaseRightsButton.UseVisualStyleBackColor = true;
			this.BaseRightsButton.Click += new System.EventHandler(this.BaseRightsButtonClick);
			// 
			// RoleComboBoxBaseRights
			// 
			this.RoleComboBoxBaseRights.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RoleComboBoxBaseRights.FormattingEnabled = true;
			this.RoleComboBoxBaseRights.Location = new System.Drawing.Point(11, 16);
			this.RoleComboBoxBaseRights.Name = "RoleComboBoxBaseRights";
			this.RoleComboBoxBaseRights.Size = new System.Drawing.Size(177, 21);
			this.RoleComboBoxBaseRights.TabIndex = 0;
			this.RoleComboBoxBaseRights.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxSelectedIndexChanged);
			// 
			// QuotasGroupBox
			// 
			this.QuotasGroupBox.Controls.Add(this.BlogQuotaMaxLabel);
			this.QuotasGroupBox.Controls.Add(this.BlogQuotaTextBox);
			this.QuotasGroupBox.Controls.Add(this.BlogQuotaLabel);
			this.QuotasGroupBox.Controls.Add(this.ForumQuotaMaxLabel);
			this.QuotasGroupBox.Controls.Add(this.ForumQuotaTextBox);
			this.QuotasGroupBox.Controls.Add(this.ForumQuotaLabel);
			this.QuotasGroupBox.Controls.Add(this.LerntagebuchQuotaMaxLabel);
			this.QuotasGroupBox.Controls.Add(this.LerntagebuchQuotaTextBox);
			this.QuotasGroupBox.Controls.Add(this.LerntagebuchQuotaLabel);
			this.QuotasGroupBox.Controls.Add(this.RoleComboBoxQuotas);
			this.QuotasGroupBox.Controls.Add(this.SaveQuotasButton);
			this.QuotasGroupBox.Controls.Add(this.CourseletsQuotaMaxLabel);
			this.QuotasGroupBox.Controls.Add(this.CourseletsQuotaTextBox);
			this.QuotasGroupBox.Controls.Add(this.CourseletsQuotaLabel);
			this.QuotasGroupBox.Controls.Add(this.ExternalQuotaMaxLabel);
			this.QuotasGroupBox.Controls.Add(this.ExternalQuotaTextBox);
			this.QuotasGroupBox.Controls.Add(this.ExternalQuotaLabel);
			this.QuotasGroupBox.Controls.Add(this.PhotoQuotaMaxLabel);
			this.QuotasGroupBox.Controls.Add(this.PhotoQuotaTextBox);
			this.QuotasGroupBox.Controls.Add(this.PhotoQuotaLabel);
			this.QuotasGroupBox.Controls.Add(this.WikiQuotaMaxLabel);
			this.QuotasGroupBox.Controls.Add(this.WikiQuotaTextBox);
			this.QuotasGroupBox.Controls.Add(this.WikiQuotaLabel);
			this.QuotasGroupBox.Controls.Add(this.FileQuotaMaxLabel);
			this.QuotasGroupBox.Controls.Add(this.FileQuotaTextBox);
			this.QuotasGroupBox.Controls.Add(this.FileQuotaLabel);
			this.QuotasGroupBox.Controls.Add(this.WebQuotaMaxLabel);
			this.QuotasGroupBox.Controls.Add(this.WebQuotaTextBox);
			this.QuotasGroupBox.Controls.Add(this.WebQuotaLabel);
			this.QuotasGroupBox.Controls.Add(this.MailQuotaMaxLabel);
			this.QuotasGroupBox.Controls.Add(this.MailQuotaTextBox);
			this.QuotasGroupBox.Controls.Add(this.MailQuotaLabel);
			this.QuotasGroupBox.Location = new System.Drawing.Point(12, 191);
			this.QuotasGroupBox.Name = "QuotasGroupBox";
			this.QuotasGroupBox.Size = new System.Drawing.Size(413, 339);
			this.QuotasGroupBox.TabIndex = 2;
			this.QuotasGroupBox.TabStop = false;
			this.QuotasGroupBox.Text = "Quoten";
			// 
			// RoleComboBoxQuotas
			// 
			this.RoleComboBoxQuotas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RoleComboBoxQuotas.FormattingEnabled = true;
			this.RoleComboBoxQuotas.Location = new System.Drawing.Point(13, 19);
			this.RoleComboBoxQuotas.Name = "RoleComboBoxQuotas";
			this.RoleComboBoxQuotas.Size = new System.Drawing.Size(177, 21);
			this.RoleComboBoxQuotas.TabIndex = 0;
			this.RoleComboBoxQuotas.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxQuotasSelectedIndexChanged);
			// 
			// SaveQuotasButton
			// 
			this.SaveQuotasButton.Enabled = false;
			this.SaveQuotasButton.Location = new System.Drawing.Point(294, 310);
			this.SaveQuotasButton.Name = "SaveQuotasButton";
			this.SaveQuotasButton.Size = new System.Drawing.Size(113, 23);
			this.SaveQuotasButton.TabIndex = 22;
			this.SaveQuotasButton.Text = "Übernehmen";
			this.SaveQuotasButton.UseVisualStyleBackColor = true;
			this.SaveQuotasButton.Click += new System.EventHandler(this.SaveQuotasButtonClick);
			// 
			// CourseletsQuotaMaxLabel
			// 
			this.CourseletsQuotaMaxLabel.Location = new System.Drawing.Point(223, 205);
			this.CourseletsQuotaMaxLabel.Name = "CourseletsQuotaMaxLabel";
			this.CourseletsQuotaMaxLabel.Size = new System.Drawing.Size(174, 23);
			this.CourseletsQuotaMaxLabel.TabIndex = 21;
			this.CourseletsQuotaMaxLabel.Text = "kB (max. %1 kB)";
			this.CourseletsQuotaMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CourseletsQuotaTextBox
			// 
			this.CourseletsQuotaTextBox.Location = new System.Drawing.Point(142, 207);
			this.CourseletsQuotaTextBox.Name = "CourseletsQuotaTextBox";
			this.CourseletsQuotaTextBox.Size = new System.Drawing.Size(75, 20);
			this.CourseletsQuotaTextBox.TabIndex = 20;
			// 
			// CourseletsQuotaLabel
			// 
			this.CourseletsQuotaLabel.Location = new System.Drawing.Point(15, 205);
			this.CourseletsQuotaLabel.Name = "CourseletsQuotaLabel";
			this.CourseletsQuotaLabel.Size = new System.Drawing.Size(109, 23);
			this.CourseletsQuotaLabel.TabIndex = 19;
			this.CourseletsQuotaLabel.Text = "Courselets-Quote";
			this.CourseletsQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ExternalQuotaMaxLabel
			// 
			this.ExternalQuotaMaxLabel.Location = new System.Drawing.Point(223, 178);
			this.ExternalQuotaMaxLabel.Name = "ExternalQuotaMaxLabel";
			this.ExternalQuotaMaxLabel.Size = new System.Drawing.Size(174, 23);
			this.ExternalQuotaMaxLabel.TabIndex = 18;
			this.ExternalQuotaMaxLabel.Text = "kB (max. %1 kB)";
			this.ExternalQuotaMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ExternalQuotaTextBox
			// 
			this.ExternalQuotaTextBox.Location = new System.Drawing.Point(142, 183);
			this.ExternalQuotaTextBox.Name = "ExternalQuotaTextBox";
			this.ExternalQuotaTextBox.Size = new System.Drawing.Size(75, 20);
			this.ExternalQuotaTextBox.TabIndex = 17;
			// 
			// ExternalQuotaLabel
			// 
			this.ExternalQuotaLabel.Location = new System.Drawing.Point(15, 181);
			this.ExternalQuotaLabel.Name = "ExternalQuotaLabel";
			this.ExternalQuotaLabel.Size = new System.Drawing.Size(109, 23);
			this.ExternalQuotaLabel.TabIndex = 16;
			this.ExternalQuotaLabel.Text = "Desktop-Quote";
			this.ExternalQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PhotoQuotaMaxLabel
			// 
			this.PhotoQuotaMaxLabel.Location = new System.Drawing.Point(223, 155);
			this.PhotoQuotaMaxLabel.Name = "PhotoQuotaMaxLabel";
			this.PhotoQuotaMaxLabel.Size = new System.Drawing.Size(174, 23);
			this.PhotoQuotaMaxLabel.TabIndex = 15;
			this.PhotoQuotaMaxLabel.Text = "kB (max. %1 kB)";
			this.PhotoQuotaMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PhotoQuotaTextBox
			// 
			this.PhotoQuotaTextBox.Location = new System.Drawing.Point(142, 157);
			this.PhotoQuotaTextBox.Name = "PhotoQuotaTextBox";
			this.PhotoQuotaTextBox.Size = new System.Drawing.Size(75, 20);
			this.PhotoQuotaTextBox.TabIndex = 14;
			// 
			// PhotoQuotaLabel
			// 
			this.PhotoQuotaLabel.Location = new System.Drawing.Point(15, 155);
			this.PhotoQuotaLabel.Name = "PhotoQuotaLabel";
			this.PhotoQuotaLabel.Size = new System.Drawing.Size(109, 23);
			this.PhotoQuotaLabel.TabIndex = 13;
			this.PhotoQuotaLabel.Text = "Foto-Quote";
			this.PhotoQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WikiQuotaMaxLabel
			// 
			this.WikiQuotaMaxLabel.Location = new System.Drawing.Point(223, 129);
			this.WikiQuotaMaxLabel.Name = "WikiQuotaMaxLabel";
			this.WikiQuotaMaxLabel.Size = new System.Drawing.Size(174, 23);
			this.WikiQuotaMaxLabel.TabIndex = 12;
			this.WikiQuotaMaxLabel.Text = "kB (max. %1 kB)";
			this.WikiQuotaMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WikiQuotaTextBox
			// 
			this.WikiQuotaTextBox.Location = new System.Drawing.Point(142, 131);
			this.WikiQuotaTextBox.Name = "WikiQuotaTextBox";
			this.WikiQuotaTextBox.Size = new System.Drawing.Size(75, 20);
			this.WikiQuotaTextBox.TabIndex = 11;
			// 
			// WikiQuotaLabel
			// 
			this.WikiQuotaLabel.Location = new System.Drawing.Point(15, 129);
			this.WikiQuotaLabel.Name = "WikiQuotaLabel";
			this.WikiQuotaLabel.Size = new System.Drawing.Size(109, 23);
			this.WikiQuotaLabel.TabIndex = 10;
			this.WikiQuotaLabel.Text = "Wiki-Quote";
			this.WikiQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FileQuotaMaxLabel
			// 
			this.FileQuotaMaxLabel.Location = new System.Drawing.Point(223, 102);
			this.FileQuotaMaxLabel.Name = "FileQuotaMaxLabel";
			this.FileQuotaMaxLabel.Size = new System.Drawing.Size(174, 23);
			this.FileQuotaMaxLabel.TabIndex = 9;
			this.FileQuotaMaxLabel.Text = "kB (max. %1 kB)";
			this.FileQuotaMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FileQuotaTextBox
			// 
			this.FileQuotaTextBox.Location = new System.Drawing.Point(142, 105);
			this.FileQuotaTextBox.Name = "FileQuotaTextBox";
			this.FileQuotaTextBox.Size = new System.Drawing.Size(75, 20);
			this.FileQuotaTextBox.TabIndex = 8;
			// 
			// FileQuotaLabel
			// 
			this.FileQuotaLabel.Location = new System.Drawing.Point(15, 103);
			this.FileQuotaLabel.Name = "FileQuotaLabel";
			this.FileQuotaLabel.Size = new System.Drawing.Size(109, 23);
			this.FileQuotaLabel.TabIndex = 7;
			this.FileQuotaLabel.Text = "Datei-Quote";
			this.FileQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WebQuotaMaxLabel
			// 
			this.WebQuotaMaxLabel.Location = new System.Drawing.Point(223, 76);
			this.WebQuotaMaxLabel.Name = "WebQuotaMaxLabel";
			this.WebQuotaMaxLabel.Size = new System.Drawing.Size(174, 23);
			this.WebQuotaMaxLabel.TabIndex = 6;
			this.WebQuotaMaxLabel.Text = "kB (max. %1 kB)";
			this.WebQuotaMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WebQuotaTextBox
			// 
			this.WebQuotaTextBox.Location = new System.Drawing.Point(142, 79);
			this.WebQuotaTextBox.Name = "WebQuotaTextBox";
			this.WebQuotaTextBox.Size = new System.Drawing.Size(75, 20);
			this.WebQuotaTextBox.TabIndex = 5;
			// 
			// WebQuotaLabel
			// 
			this.WebQuotaLabel.Location = new System.Drawing.Point(15, 77);
			this.WebQuotaLabel.Name = "WebQuotaLabel";
			this.WebQuotaLabel.Size = new System.Drawing.Size(109, 23);
			this.WebQuotaLabel.TabIndex = 4;
			this.WebQuotaLabel.Text = "Web-Quote";
			this.WebQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MailQuotaMaxLabel
			// 
			this.MailQuotaMaxLabel.Location = new System.Drawing.Point(223, 51);
			this.MailQuotaMaxLabel.Name = "MailQuotaMaxLabel";
			this.MailQuotaMaxLabel.Size = new System.Drawing.Size(174, 23);
			this.MailQuotaMaxLabel.TabIndex = 3;
			this.MailQuotaMaxLabel.Text = "kB (max. %1 kB)";
			this.MailQuotaMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MailQuotaTextBox
			// 
			this.MailQuotaTextBox.Location = new System.Drawing.Point(142, 53);
			this.MailQuotaTextBox.Name = "MailQuotaTextBox";
			this.MailQuotaTextBox.Size = new System.Drawing.Size(75, 20);
			this.MailQuotaTextBox.TabIndex = 2;
			// 
			// MailQuotaLabel
			// 
			this.MailQuotaLabel.Location = new System.Drawing.Point(15, 51);
			this.MailQuotaLabel.Name = "MailQuotaLabel";
			this.MailQuotaLabel.Size = new System.Drawing.Size(109, 23);
			this.MailQuotaLabel.TabIndex = 1;
			this.MailQuotaLabel.Text = "Mail-Quote";
			this.MailQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CloseButton
			// 
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.Location = new System.Drawing.Point(141, 559);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(155, 23);
			this.CloseButton.TabIndex = 3;
			this.CloseButton.Text = "Schließen";
			this.CloseButton.UseVisualStyleBackColor = true;
			this.CloseButton.Click += new System.EventHandler(this.CloseButtonClick);
			// 
			// BaseRightsGroupBox
			// 
			this.BaseRightsGroupBox.Controls.Add(this.RoleComboBoxBaseRights);
			this.BaseRightsGroupBox.Controls.Add(this.BaseRightsButton);
			this.BaseRightsGroupBox.Location = new System.Drawing.Point(12, 17);
			this.BaseRightsGroupBox.Name = "BaseRightsGroupBox";
			this.BaseRightsGroupBox.Size = new System.Drawing.Size(413, 45);
			this.BaseRightsGroupBox.TabIndex = 0;
			this.BaseRightsGroupBox.TabStop = false;
			this.BaseRightsGroupBox.Text = "Basisrechte";
			// 
			// LerntagebuchQuotaMaxLabel
			// 
			this.LerntagebuchQuotaMaxLabel.Location = new System.Drawing.Point(223, 228);
			this.LerntagebuchQuotaMaxLabel.Name = "LerngtagebuchQuotaMaxLabel";
			this.LerntagebuchQuotaMaxLabel.Size = new System.Drawing.Size(174, 23);
			this.LerntagebuchQuotaMaxLabel.TabIndex = 25;
			this.LerntagebuchQuotaMaxLabel.Text = "kB (max. %1 kB)";
			this.LerntagebuchQuotaMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LerntagebuchQuotaTextBox
			// 
			this.LerntagebuchQuotaTextBox.Location = new System.Drawing.Point(142, 230);
			this.LerntagebuchQuotaTextBox.Name = "LerntagebuchQuotaTextBox";
			this.LerntagebuchQuotaTextBox.Size = new System.Drawing.Size(75, 20);
			this.LerntagebuchQuotaTextBox.TabIndex = 24;
			// 
			// LerntagebuchQuotaLabel
			// 
			this.LerntagebuchQuotaLabel.Location = new System.Drawing.Point(15, 228);
			this.LerntagebuchQuotaLabel.Name = "LerntagebuchQuotaLabel";
			this.LerntagebuchQuotaLabel.Size = new System.Drawing.Size(109, 23);
			this.LerntagebuchQuotaLabel.TabIndex = 23;
			this.LerntagebuchQuotaLabel.Text = "Lerntagebuch-Quote";
			this.LerntagebuchQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ForumQuotaMaxLabel
			// 
			this.ForumQuotaMaxLabel.Location = new System.Drawing.Point(223, 251);
			this.ForumQuotaMaxLabel.Name = "ForumQuotaMaxLabel";
			this.ForumQuotaMaxLabel.Size = new System.Drawing.Size(174, 23);
			this.ForumQuotaMaxLabel.TabIndex = 28;
			this.ForumQuotaMaxLabel.Text = "kB (max. %1 kB)";
			this.ForumQuotaMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ForumQuotaTextBox
			// 
			this.ForumQuotaTextBox.Location = new System.Drawing.Point(142, 253);
			this.ForumQuotaTextBox.Name = "ForumQuotaTextBox";
			this.ForumQuotaTextBox.Size = new System.Drawing.Size(75, 20);
			this.ForumQuotaTextBox.TabIndex = 27;
			// 
			// ForumQuotaLabel
			// 
			this.ForumQuotaLabel.Location = new System.Drawing.Point(15, 251);
			this.ForumQuotaLabel.Name = "ForumQuotaLabel";
			this.ForumQuotaLabel.Size = new System.Drawing.Size(109, 23);
			this.ForumQuotaLabel.TabIndex = 26;
			this.ForumQuotaLabel.Text = "Forum-Quote";
			this.ForumQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BlogQuotaMaxLabel
			// 
			this.BlogQuotaMaxLabel.Location = new System.Drawing.Point(223, 274);
			this.BlogQuotaMaxLabel.Name = "BlogQuotaMaxLabell5";
			this.BlogQuotaMaxLabel.Size = new System.Drawing.Size(174, 23);
			this.BlogQuotaMaxLabel.TabIndex = 31;
			this.BlogQuotaMaxLabel.Text = "kB (max. %1 kB)";
			this.BlogQuotaMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BlogQuotaTextBox
			// 
			this.BlogQuotaTextBox.Location = new System.Drawing.Point(142, 276);
			this.BlogQuotaTextBox.Name = "BlogQuotaTextBox";
			this.BlogQuotaTextBox.Size = new System.Drawing.Size(75, 20);
			this.BlogQuotaTextBox.TabIndex = 30;
			// 
			// BlogQuotaLabel
			// 
			this.BlogQuotaLabel.Location = new System.Drawing.Point(15, 274);
			this.BlogQuotaLabel.Name = "BlogQuotaLabel";
			this.BlogQuotaLabel.Size = new System.Drawing.Size(109, 23);
			this.BlogQuotaLabel.TabIndex = 29;
			this.BlogQuotaLabel.Text = "Blog-Quote";
			this.BlogQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DefaultRightsAndQuotes
			// 
			this.AcceptButton = this.CloseButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(437, 594);
			this.Controls.Add(this.BaseRightsGroupBox);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.QuotasGroupBox);
			this.Controls.Add(this.MemberRightsGroupBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DefaultRightsAndQuotesForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Voreinstellungen";
			this.MemberRightsGroupBox.ResumeLayout(false);
			this.QuotasGroupBox.ResumeLayout(false);
			this.QuotasGroupBox.PerformLayout();
			this.BaseRightsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Controls created in InitializeComponent; each quota service has a Label, TextBox and
		/// MaxLabel triple that the quota handler enables, disables and fills together.
		/// </summary>
		private System.Windows.Forms.Label ForLabel;
		private System.Windows.Forms.GroupBox MemberRightsGroupBox;
		private System.Windows.Forms.ComboBox RoleComboBoxQuotas;
		private System.Windows.Forms.ComboBox RoleComboBoxMemberRights;
		private System.Windows.Forms.ComboBox RoleComboBoxBaseRights;
		private System.Windows.Forms.GroupBox BaseRightsGroupBox;
		private System.Windows.Forms.Button SaveQuotasButton;
		private System.Windows.Forms.Label MailQuotaLabel;
		private System.Windows.Forms.TextBox MailQuotaTextBox;
		private System.Windows.Forms.Label MailQuotaMaxLabel;
		private System.Windows.Forms.Label WebQuotaLabel;
		private System.Windows.Forms.TextBox WebQuotaTextBox;
		private System.Windows.Forms.Label WebQuotaMaxLabel;
		private System.Windows.Forms.Label FileQuotaLabel;
		private System.Windows.Forms.TextBox FileQuotaTextBox;
		private System.Windows.Forms.Label FileQuotaMaxLabel;
		private System.Windows.Forms.Label WikiQuotaLabel;
		private System.Windows.Forms.TextBox WikiQuotaTextBox;
		private System.Windows.Forms.Label WikiQuotaMaxLabel;
		private System.Windows.Forms.Label PhotoQuotaLabel;
		private System.Windows.Forms.TextBox PhotoQuotaTextBox;
		private System.Windows.Forms.Label PhotoQuotaMaxLabel;
		private System.Windows.Forms.Label ExternalQuotaLabel;
		private System.Windows.Forms.TextBox ExternalQuotaTextBox;
		private System.Windows.Forms.Label ExternalQuotaMaxLabel;
		private System.Windows.Forms.Label CourseletsQuotaLabel;
		private System.Windows.Forms.TextBox CourseletsQuotaTextBox;
		private System.Windows.Forms.Label CourseletsQuotaMaxLabel;
		private System.Windows.Forms.Button BaseRightsButton;
		private System.Windows.Forms.Button MemberRightsButton;
		/// <summary>
		/// Second member rights list, rebuilt on every pick in RoleComboBoxMemberRights; the
		/// designer creates it disabled.
		/// </summary>
		private System.Windows.Forms.ComboBox MemberRightsRoleComboBox;
		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.GroupBox QuotasGroupBox;
		
		/// <summary>
		/// Read only by Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The Blog, Forum and Lerntagebuch rows sit below the Courselets row, with tab indexes 23
		/// to 31 following SaveQuotasButton's 22.
		/// </summary>
		private System.Windows.Forms.Label BlogQuotaMaxLabel;
		private System.Windows.Forms.TextBox BlogQuotaTextBox;
		private System.Windows.Forms.Label BlogQuotaLabel;
		private System.Windows.Forms.Label ForumQuotaMaxLabel;
		private System.Windows.Forms.TextBox ForumQuotaTextBox;
		private System.Windows.Forms.Label ForumQuotaLabel;
		private System.Windows.Forms.Label LerntagebuchQuotaMaxLabel;
		private System.Windows.Forms.TextBox LerntagebuchQuotaTextBox;
		private System.Windows.Forms.Label LerntagebuchQuotaLabel;
	}
}
