/*
 * A dialog whose caller fills LoginName.Text and SynchronizeModus before showing it, then reads
 * DialogResult. Choosing class or group appends the shown name to a static list on
 * ImportMemberDialogClass or SynchronizeWebweaverUsersForm and returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Webweaver;
using Webweaver.MainForm;

namespace AdminClient {
	public class NotAvaiableGroupOrClassForm : System.Windows.Forms.Form {
		#region Deklarationen
		private System.Windows.Forms.Label NoClassOrGroupsMessageLabel;
		public System.Windows.Forms.Label LoginName;
		private System.Windows.Forms.Label LoginLabelText;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button AddAsGroupButton;
		private System.Windows.Forms.Button AddAsClassButton;
		private System.Windows.Forms.Button DismissImportButton;
		/// <summary>
		/// Chooses which static lists the add buttons write to, so it must be set before the user
		/// clicks.
		/// </summary>
		public bool SynchronizeModus =false;
		#endregion
		#region Konstruktor
		public NotAvaiableGroupOrClassForm() {
			InitializeComponent();
			// The colon is appended to the resource text first, but French then blanks the label
			// entirely.
			LoginLabelText.Text = LoginLabelText.Text+":";

			if (WebweaverConfiguration.ProgramLanguage.Equals("French")){
				LoginLabelText.Text = "";
			}
			ShowInTaskbar=false;
		}
		#endregion
		#region Generierter Code
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new WebweaverResourcesClass(typeof(NotAvaiableGroupOrClassForm)); 
			this.AddAsClassButton = new System.Windows.Forms.Button();
			this.AddAsGroupButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.LoginLabelText = new System.Windows.Forms.Label();
			this.LoginName = new System.Windows.Forms.Label();
			this.NoClassOrGroupsMessageLabel = new System.Windows.Forms.Label();
			this.DismissImportButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// AddAsClassButton
			// 
			this.AddAsClassButton.AccessibleDescription = null;
			this.AddAsClassButton.AccessibleName = null;
			this.AddAsClassButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("AddAsClassButton.Anchor")));
			this.AddAsClassButton.AutoSize = ((bool)(resources.GetObject("AddAsClassButton.AutoSize")));
			this.AddAsClassButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("AddAsClassButton.AutoSizeMode")));
			this.AddAsClassButton.BackgroundImage = null;
			this.AddAsClassButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("AddAsClassButton.BackgroundImageLayout")));
			this.AddAsClassButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("AddAsClassButton.Dock")));
			this.AddAsClassButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("AddAsClassButton.FlatStyle")));
			this.AddAsClassButton.Font = null;
			this.AddAsClassButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("AddAsClassButton.ImageAlign")));
			this.AddAsClassButton.ImageIndex = ((int)(resources.GetObject("AddAsClassButton.ImageIndex")));
			this.AddAsClassButton.ImageKey = resources.GetString("AddAsClassButton.ImageKey");
			this.AddAsClassButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("AddAsClassButton.ImeMode")));
			this.AddAsClassButton.Location = ((System.Drawing.Point)(resources.GetObject("AddAsClassButton.Location")));
			this.AddAsClassButton.Name = "AddAsClassButton";
			this.AddAsClassButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("AddAsClassButton.RightToLeft")));
			this.AddAsClassButton.Size = ((System.Drawing.Size)(resources.GetObject("AddAsClassButton.Size")));
			this.AddAsClassButton.TabIndex = ((int)(resources.GetObject("AddAsClassButton.TabIndex")));
			this.AddAsClassButton.Text = resources.GetString("AddAsClassButton.Text");
			this.AddAsClassButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("AddAsClassButton.TextAlign")));
			this.AddAsClassButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("AddAsClassButton.TextImageRelation")));
			this.AddAsClassButton.Click += new System.EventHandler(this.AddAsClassButtonClick);
			// 
			// AddAsGroupButton
			// 
			this.AddAsGroupButton.AccessibleDescription = null;
			this.AddAsGroupButton.AccessibleName = null;
			this.AddAsGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("AddAsGroupButton.Anchor")));
			this.AddAsGroupButton.AutoSize = ((bool)(resources.GetObject("AddAsGroupButton.AutoSize")));
			this.AddAsGroupButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("AddAsGroupButton.AutoSizeMode")));
			this.AddAsGroupButton.BackgroundImage = null;
			this.AddAsGroupButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("AddAsGroupButton.BackgroundImageLayout")));
			this.AddAsGroupButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("AddAsGroupButton.Dock")));
			this.AddAsGroupButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("AddAsGroupButton.FlatStyle")));
			this.AddAsGroupButton.Font = null;
			this.AddAsGroupButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("AddAsGroupButton.ImageAlign")));
			this.AddAsGroupButton.ImageIndex = ((int)(resources.GetObject("AddAsGroupButton.ImageIndex")));
			this.AddAsGroupButton.ImageKey = resources.GetString("AddAsGroupButton.ImageKey");
			this.AddAsGroupButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("AddAsGroupButton.ImeMode")));
			this.AddAsGroupButton.Location = ((System.Drawing.Point)(resources.GetObject("AddAsGroupButton.Location")));
			this.AddAsGroupButton.Name = "AddAsGroupButton";
			this.AddAsGroupButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("AddAsGroupButton.RightToLeft")));
			this.AddAsGroupButton.Size = ((System.Drawing.Size)(resources.GetObject("AddAsGroupButton.Size")));
			this.AddAsGroupButton.TabIndex = ((int)(resources.GetObject("AddAsGroupButton.TabIndex")));
			this.AddAsGroupButton.Text = resources.GetString("AddAsGroupButton.Text");
			this.AddAsGroupButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("AddAsGroupButton.TextAlign")));
			this.AddAsGroupButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("AddAsGroupButton.TextImageRelation")));
			this.AddAsGroupButton.Click += new System.EventHandler(this.AddAsGroupButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.AccessibleDescription = null;
			this.DismissButton.AccessibleName = null;
			this.DismissButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DismissButton.Anchor")));
			this.DismissButton.AutoSize = ((bool)(resources.GetObject("DismissButton.AutoSize")));
			this.DismissButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("DismissButton.AutoSizeMode")));
			this.DismissButton.BackgroundImage = null;
			this.DismissButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("DismissButton.BackgroundImageLayout")));
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DismissButton.Dock")));
			this.DismissButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("DismissButton.FlatStyle")));
			this.DismissButton.Font = null;
			this.DismissButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DismissButton.ImageAlign")));
			this.DismissButton.ImageIndex = ((int)(resources.GetObject("DismissButton.ImageIndex")));
			this.DismissButton.ImageKey = resources.GetString("DismissButton.ImageKey");
			this.DismissButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DismissButton.ImeMode")));
			this.DismissButton.Location = ((System.Drawing.Point)(resources.GetObject("DismissButton.Location")));
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DismissButton.RightToLeft")));
			this.DismissButton.Size = ((System.Drawing.Size)(resources.GetObject("DismissButton.Size")));
			this.DismissButton.TabIndex = ((int)(resources.GetObject("DismissButton.TabIndex")));
			this.DismissButton.Text = resources.GetString("DismissButton.Text");
			this.DismissButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DismissButton.TextAlign")));
			this.DismissButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("DismissButton.TextImageRelation")));
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// LoginLabelText
			// 
			this.LoginLabelText.AccessibleDescription = null;
			this.LoginLabelText.AccessibleName = null;
			this.LoginLabelText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LoginLabelText.Anchor")));
			this.LoginLabelText.AutoSize = ((bool)(resources.GetObject("LoginLabelText.AutoSize")));
			this.LoginLabelText.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("LoginLabelText.BackgroundImageLayout")));
			this.LoginLabelText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LoginLabelText.Dock")));
			this.LoginLabelText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LoginLabelText.Font = null;
			this.LoginLabelText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LoginLabelText.ImageAlign")));
			this.LoginLabelText.ImageIndex = ((int)(resources.GetObject("LoginLabelText.ImageIndex")));
			this.LoginLabelText.ImageKey = resources.GetString("LoginLabelText.ImageKey");
			this.LoginLabelText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LoginLabelText.ImeMode")));
			this.LoginLabelText.Location = ((System.Drawing.Point)(resources.GetObject("LoginLabelText.Location")));
			this.LoginLabelText.Name = "LoginLabelText";
			this.LoginLabelText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LoginLabelText.RightToLeft")));
			this.LoginLabelText.Size = ((System.Drawing.Size)(resources.GetObject("LoginLabelText.Size")));
			this.LoginLabelText.TabIndex = ((int)(resources.GetObject("LoginLabelText.TabIndex")));
			this.LoginLabelText.Text = resources.GetString("Admin.NotAvaiableGroupOrClass.LoginLabelText.Text");
			this.LoginLabelText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LoginLabelText.TextAlign")));
			// 
			// LoginName
			// 
			this.LoginName.AccessibleDescription = null;
			this.LoginName.AccessibleName = null;
			this.LoginName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LoginName.Anchor")));
			this.LoginName.AutoSize = ((bool)(resources.GetObject("LoginName.AutoSize")));
			this.LoginName.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("LoginName.BackgroundImageLayout")));
			this.LoginName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LoginName.Dock")));
			this.LoginName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LoginName.Font = null;
			this.LoginName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LoginName.ImageAlign")));
			this.LoginName.ImageIndex = ((int)(resources.GetObject("LoginName.ImageIndex")));
			this.LoginName.ImageKey = resources.GetString("LoginName.ImageKey");
			this.LoginName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LoginName.ImeMode")));
			this.LoginName.Location = ((System.Drawing.Point)(resources.GetObject("LoginName.Location")));
			this.LoginName.Name = "LoginName";
			this.LoginName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LoginName.RightToLeft")));
			this.LoginName.Size = ((System.Drawing.Size)(resources.GetObject("LoginName.Size")));
			this.LoginName.TabIndex = ((int)(resources.GetObject("LoginName.TabIndex")));
			this.LoginName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LoginName.TextAlign")));
			// 
			// NoClassOrGroupsMessageLabel
			// 
			this.NoClassOrGroupsMessageLabel.AccessibleDescription = null;
			this.NoClassOrGroupsMessageLabel.AccessibleName = null;
			this.NoClassOrGroupsMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NoClassOrGroupsMessageLabel.Anchor")));
			this.NoClassOrGroupsMessageLabel.AutoSize = ((bool)(resources.GetObject("NoClassOrGroupsMessageLabel.AutoSize")));
			this.NoClassOrGroupsMessageLabel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("NoClassOrGroupsMessageLabel.BackgroundImageLayout")));
			this.NoClassOrGroupsMessageLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NoClassOrGroupsMessageLabel.Dock")));
			this.NoClassOrGroupsMessageLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NoClassOrGroupsMessageLabel.Font = null;
			this.NoClassOrGroupsMessageLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NoClassOrGroupsMessageLabel.ImageAlign")));
			this.NoClassOrGroupsMessageLabel.ImageIndex = ((int)(resources.GetObject("NoClassOrGroupsMessageLabel.ImageIndex")));
			this.NoClassOrGroupsMessageLabel.ImageKey = resources.GetString("NoClassOrGroupsMessageLabel.ImageKey");
			this.NoClassOrGroupsMessageLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NoClassOrGroupsMessageLabel.ImeMode")));
			this.NoClassOrGroupsMessageLabel.Location = ((System.Drawing.Point)(resources.GetObject("NoClassOrGroupsMessageLabel.Location")));
			this.NoClassOrGroupsMessageLabel.Name = "NoClassOrGroupsMessageLabel";
			this.NoClassOrGroupsMessageLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NoClassOrGroupsMessageLabel.RightToLeft")));
			this.NoClassOrGroupsMessageLabel.Size = ((System.Drawing.Size)(resources.GetObject("NoClassOrGroupsMessageLabel.Size")));
			this.NoClassOrGroupsMessageLabel.TabIndex = ((int)(resources.GetObject("NoClassOrGroupsMessageLabel.TabIndex")));
			this.NoClassOrGroupsMessageLabel.Text = resources.GetString("NoClassOrGroupsMessageLabel.Text");
			this.NoClassOrGroupsMessageLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NoClassOrGroupsMessageLabel.TextAlign")));
			// 
			// DismissImportButton
			// 
			this.DismissImportButton.AccessibleDescription = null;
			this.DismissImportButton.AccessibleName = null;
			this.DismissImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DismissImportButton.Anchor")));
			this.DismissImportButton.AutoSize = ((bool)(resources.GetObject("DismissImportButton.AutoSize")));
			this.DismissImportButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("DismissImportButton.AutoSizeMode")));
			this.DismissImportButton.BackgroundImage = null;
			this.DismissImportButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("DismissImportButton.BackgroundImageLayout")));
			this.DismissImportButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissImportButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DismissImportButton.Dock")));
			this.DismissImportButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("DismissImportButton.FlatStyle")));
			this.DismissImportButton.Font = null;
			this.DismissImportButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DismissImportButton.ImageAlign")));
			this.DismissImportButton.ImageIndex = ((int)(resources.GetObject("DismissImportButton.ImageIndex")));
			this.DismissImportButton.ImageKey = resources.GetString("DismissImportButton.ImageKey");
			this.DismissImportButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DismissImportButton.ImeMode")));
			this.DismissImportButton.Location = ((System.Drawing.Point)(resources.GetObject("DismissImportButton.Location")));
			this.DismissImportButton.Name = "DismissImportButton";
			this.DismissImportButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DismissImportButton.RightToLeft")));
			this.DismissImportButton.Size = ((System.Drawing.Size)(resources.GetObject("DismissImportButton.Size")));
			this.DismissImportButton.TabIndex = ((int)(resources.GetObject("DismissImportButton.TabIndex")));
			this.DismissImportButton.Text = resources.GetString("DismissImportButton.Text");
			this.DismissImportButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DismissImportButton.TextAlign")));
			this.DismissImportButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("DismissImportButton.TextImageRelation")));
			this.DismissImportButton.Click += new System.EventHandler(this.DismissImportButtonClick);
			// 
			// NotAvaiableGroupOrClassForm
			//
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoSize = ((bool)(resources.GetObject("$this.AutoSize")));
			this.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("$this.AutoSizeMode")));
			this.BackgroundImage = null;
			this.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("$this.BackgroundImageLayout")));
			this.CancelButton = this.DismissButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.DismissImportButton);
			this.Controls.Add(this.LoginName);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.AddAsClassButton);
			this.Controls.Add(this.AddAsGroupButton);
			this.Controls.Add(this.LoginLabelText);
			this.Controls.Add(this.NoClassOrGroupsMessageLabel);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = null;
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "NotAvaiableGroupOrClassForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.RightToLeftLayout = ((bool)(resources.GetObject("$this.RightToLeftLayout")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("AdminNotAvaiableGroupOrClassTitle.Text");
			this.ResumeLayout(false);
		}
		#endregion
		#region Event
		private void DismissButtonClick(object sender, System.EventArgs e) {
			this.DialogResult=DialogResult.Cancel;
			this.Close();
		}
		private void AddAsClassButtonClick(object sender, System.EventArgs e) {
			this.DialogResult=DialogResult.OK;
			// False means the import lists; true means the synchronization lists.
			if (SynchronizeModus.Equals(false)){
				ImportMemberDialogClass.NotAvaiableClassesArrayList.Add(this.LoginName.Text);
			}else{
				SynchronizeWebweaverUsersForm.NewClassesList.Add(this.LoginName.Text);
			}
			Close();
		}
		private void AddAsGroupButtonClick(object sender, System.EventArgs e) {
			this.DialogResult=DialogResult.OK;
			if (SynchronizeModus.Equals(false)){
				ImportMemberDialogClass.NotAvaiableGroupsArrayList.Add(this.LoginName.Text);
			}else{
			SynchronizeWebweaverUsersForm.NewGroupsList.Add(this.LoginName.Text);
			}
			Close();
		}
		#endregion
		private void DismissImportButtonClick(object sender, System.EventArgs e)
		{
			// Abort lets the caller tell this button apart from DismissButton and Escape, which
			// both yield Cancel.
			this.DialogResult=DialogResult.Abort;
			Close();
		}
	}
}
