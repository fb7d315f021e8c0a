/*
 * A modal dialog that names a login for which no group or class exists and lets the user decide
 * what to do with it. The caller sets LoginName.Text and SynchronizeModus before showing it. The
 * two add buttons put the login name on a class list or a group list and return OK.
 * SynchronizeModus picks whether those are ImportMemberDialog's lists or
 * SynchronizeWebweaverUsers' lists. The dismiss button returns Cancel and the dismiss-import
 * button returns Abort.
 */
using System;
using System.Windows.Forms;

namespace AdminClient
{
	/// <summary>
	/// Interaktiver Dialog, der darstellt, dass das Datenaustauscht nicht
	/// fortgesetzt werden kann.
	/// </summary>
	public class NotAvaiableGroupOrClass : System.Windows.Forms.Form
	{
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Public so the caller can fill in the login; its text is the value added to the lists.
        /// </summary>
        public System.Windows.Forms.Label LoginName;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button DismissImportButton;
        private System.Windows.Forms.Button AddAsGroupButton;
        private System.Windows.Forms.Button AddAsClassButton;
        private System.Windows.Forms.Label NoClassOrGroupsMessageLabel;
        private System.Windows.Forms.Label LoginLabelText;
        /// <summary>
        /// False sends names to ImportMemberDialog's lists, true to SynchronizeWebweaverUsers'
        /// lists.
        /// </summary>
        public bool SynchronizeModus { get; set; }


        public NotAvaiableGroupOrClass()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			
			// These lookups replace what the designer resources applied; LoginName gets only an
			// image key here, so its text comes from the caller.
			AddAsClassButton.ImageKey = MideTec.WebweaverResources.GetString("AddAsClassButton.ImageKey");
			AddAsClassButton.Text = MideTec.WebweaverResources.GetString("AddAsClassButton.Text");
			AddAsGroupButton.ImageKey = MideTec.WebweaverResources.GetString("AddAsGroupButton.ImageKey");
			AddAsGroupButton.Text = MideTec.WebweaverResources.GetString("AddAsGroupButton.Text");
			DismissButton.ImageKey = MideTec.WebweaverResources.GetString("DismissButton.ImageKey");
			DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
			LoginLabelText.ImageKey =  MideTec.WebweaverResources.GetString("LoginLabelText.ImageKey");
			LoginLabelText.Text = MideTec.WebweaverResources.GetString("Admin.NotAvaiableGroupOrClass.LoginLabelText.Text");
			LoginName.ImageKey = MideTec.WebweaverResources.GetString("LoginName.ImageKey");
			NoClassOrGroupsMessageLabel.ImageKey = MideTec.WebweaverResources.GetString("NoClassOrGroupsMessageLabel.ImageKey");
			NoClassOrGroupsMessageLabel.Text = MideTec.WebweaverResources.GetString("NoClassOrGroupsMessageLabel.Text");
			DismissImportButton.ImageKey = MideTec.WebweaverResources.GetString("DismissImportButton.ImageKey");
			DismissImportButton.Text = MideTec.WebweaverResources.GetString("DismissImportButton.Text");

			this.Text = MideTec.WebweaverResources.GetString("AdminNotAvaiableGroupOrClassTitle.Text");
			// The colon is added after the lookup; in French the label is then cleared, colon
			// included.
			this.LoginLabelText.Text = this.LoginLabelText.Text + ":";
			
			if(MideTec.WebweaverResources.ProgramLanguage == "French")
			{
				this.LoginLabelText.Text = string.Empty;
			}	
			
			this.ShowInTaskbar = false;
		}

        private void DismissButtonClick(object sender, System.EventArgs e)
        {
			// Escape also ends here, because DismissButton is the form's CancelButton.
			DialogResult = DialogResult.Cancel;
			Close();
        }

        private void AddAsClassButtonClick(object sender, System.EventArgs e)
        {
			// Both add buttons return OK, so the result alone doesn't tell class from group; only
			// the list that receives the name records the choice.
			DialogResult = DialogResult.OK;

            // Logindaten merken, damit die spaeter hinzugefuegt werden.
			if ( !SynchronizeModus ) 
			{
				// Add is called without first checking whether the name is already on the list.
				ImportMemberDialog.NotAvaiableClassesList.Add(LoginName.Text);
			}
			else 
			{
				SynchronizeWebweaverUsers.NewClassesList.Add(LoginName.Text);				
			}

			Close();
        }

        private void AddAsGroupButtonClick(object sender, System.EventArgs e)
        {
			DialogResult = DialogResult.OK;

			// Logindaten merken, damit die spaeter hinzugefuegt werden.
			if ( !SynchronizeModus )
			{
				ImportMemberDialog.NotAvaiableGroupsList.Add(LoginName.Text);
			} 
			else 
			{
				SynchronizeWebweaverUsers.NewGroupsList.Add(LoginName.Text);
			}
			Close();
        }

        private void DismissImportButtonClick(object sender, System.EventArgs e)
        {
			// The designer gives this button DialogResult.Cancel, which the button applies before
			// Click runs; setting Abort here overrides it, so the caller can tell this button from
			// a plain dismiss.
			DialogResult = DialogResult.Abort;
			Close();
        }

		/// <summary>
		/// Clean up any resources being used.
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

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotAvaiableGroupOrClass));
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
			resources.ApplyResources(this.AddAsClassButton, "AddAsClassButton");
			this.AddAsClassButton.Name = "AddAsClassButton";
			this.AddAsClassButton.Click += new System.EventHandler(this.AddAsClassButtonClick);
			// 
			// AddAsGroupButton
			// 
			resources.ApplyResources(this.AddAsGroupButton, "AddAsGroupButton");
			this.AddAsGroupButton.Name = "AddAsGroupButton";
			this.AddAsGroupButton.Click += new System.EventHandler(this.AddAsGroupButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.DismissButton, "DismissButton");
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// LoginLabelText
			// 
			resources.ApplyResources(this.LoginLabelText, "LoginLabelText");
			this.LoginLabelText.Name = "LoginLabelText";
			// 
			// LoginName
			// 
			this.LoginName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.LoginName, "LoginName");
			this.LoginName.Name = "LoginName";
			// 
			// NoClassOrGroupsMessageLabel
			// 
			this.NoClassOrGroupsMessageLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.NoClassOrGroupsMessageLabel, "NoClassOrGroupsMessageLabel");
			this.NoClassOrGroupsMessageLabel.Name = "NoClassOrGroupsMessageLabel";
			// 
			// DismissImportButton
			// 
			this.DismissImportButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.DismissImportButton, "DismissImportButton");
			this.DismissImportButton.Name = "DismissImportButton";
			this.DismissImportButton.Click += new System.EventHandler(this.DismissImportButtonClick);
			// 
			// NotAvaiableGroupOrClass
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.DismissButton;
			this.ControlBox = false;
			this.Controls.Add(this.DismissImportButton);
			this.Controls.Add(this.LoginName);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.AddAsClassButton);
			this.Controls.Add(this.AddAsGroupButton);
			this.Controls.Add(this.LoginLabelText);
			this.Controls.Add(this.NoClassOrGroupsMessageLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "NotAvaiableGroupOrClassForm";
			this.ResumeLayout(false);
		}
	}
}
