using System;
using System.Collections;
using System.Windows.Forms;

namespace AdminClient
{
	public class JoinExternalUserForm : Form
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.TextBox NewExternalUserLoginNameTextBox;
		private System.Windows.Forms.Label NewExternalUserLabel;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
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
		private void InitializeComponent()
		{
            this.NewExternalUserLabel = new System.Windows.Forms.Label();
            NewExternalUserLoginNameTextBox = new System.Windows.Forms.TextBox();
            OKButton = new System.Windows.Forms.Button();
            DismissButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// NewExternalUserLabel
			// 
			this.NewExternalUserLabel.Location = new System.Drawing.Point(12, 9);
			this.NewExternalUserLabel.Name = "NewExternalUserLabel";
			this.NewExternalUserLabel.Size = new System.Drawing.Size(362, 23);
			this.NewExternalUserLabel.TabIndex = 0;
			this.NewExternalUserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            
            // 
            // NewExternalUserLoginNameTextBox
            // 
            NewExternalUserLoginNameTextBox.Location = new System.Drawing.Point(22, 35);
			NewExternalUserLoginNameTextBox.Name = "NewExternalUserLoginNameTextBox";
			NewExternalUserLoginNameTextBox.Size = new System.Drawing.Size(340, 20);
			NewExternalUserLoginNameTextBox.TabIndex = 1;
            
			// 
			// OKButton
			// 
			OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			OKButton.Location = new System.Drawing.Point(49, 73);
			OKButton.Name = "OKButton";
			OKButton.Size = new System.Drawing.Size(93, 23);
			OKButton.TabIndex = 2;
			OKButton.Text = "OK";
			OKButton.UseVisualStyleBackColor = true;
            OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			DismissButton.Location = new System.Drawing.Point(244, 73);
			DismissButton.Name = "DismissButton";
			DismissButton.Size = new System.Drawing.Size(93, 23);
			DismissButton.TabIndex = 3;
			DismissButton.Text = "Abbrechen";
			DismissButton.UseVisualStyleBackColor = true;
            DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// JoinExternalUserForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(386, 111);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(NewExternalUserLoginNameTextBox);
			this.Controls.Add(this.NewExternalUserLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "JoinExternalUserForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "JoinExternalUserForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
      
        #region Windows Form Designer generated code
        
        public JoinExternalUserForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();

			Webweaver.WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(JoinExternalUserForm));
            NewExternalUserLabel.Text = WebweaverResources.GetString("NewExternalUserLabel.Text"); 
            OKButton.Text = WebweaverResources.GetString("Admin.JoinExternalUserForm.OkButton.Text"); 
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text"); 
            this.Text = WebweaverResources.GetString("Admin.JoinExternalUserFormTitle.Text"); 
		}
		#endregion
		
		private void OKButtonClick(object sender, EventArgs e)
		{
			Webweaver.WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(JoinExternalUserForm));
			
			if (NewExternalUserLoginNameTextBox.Text.Equals(""))
			{
				this.DialogResult = DialogResult.None;
				return;
			}
			
			Cursor.Current = Cursors.WaitCursor;
			
			int Retries = 0;
			RetryRequest:
			try
			{
				string[][][] Request = new string[][][] {
					new string[][] {
						new string[] { "method", "set_session" },
						new string[] { "session_id", Webweaver.MainForm.WebweaverConfiguration.SessionId }
					},
					new string[][] {
						new string[] { "method", "set_options" },
						new string[] { "output", "serialized" }
					},
					new string[][] {
						new string[] { "method", "set_focus" },
						new string[] { "login", Plugin.PluginClass.Institution },
						new string[] { "object", "administration" }
					},
					new string[][] {
						new string[] { "method", "join_user" },
						new string[] { "login", NewExternalUserLoginNameTextBox.Text }
					}
				};
				
				Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
				Webweaver.HandleWebWeaverWebServiceResponseClass Response = new Webweaver.HandleWebWeaverWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(Request));
				
				object Result = Response.GetParameterValueFromHashTable("result");
				
				if (Result.Equals(true))
				{
					string UserKey = null;
					for (int i = 0; i <= 15; i++)
					{
						try
						{
							if (Response.GetParameterValueFromHashTable("user_" + i.ToString()).GetType().ToString().Equals("System.Collections.Hashtable"))
							{
								UserKey = "user_" + i.ToString();
							}
						}
						catch (Exception)
						{
						}
					}
					
					Hashtable UserHashtable = (Hashtable)Response.GetParameterValueFromHashTable(UserKey);
					
					WebweaverUserClass NewUser = new WebweaverUserClass();
					NewUser.Login = NewExternalUserLoginNameTextBox.Text;
					NewUser.FullName = (string)UserHashtable["fullname"];
					NewUser.MemberRights = (ArrayList)UserHashtable["member_rights"];
					NewUser.RoleNumber = (int)UserHashtable["type"];
					NewUser.Role = NewUser.GetUserRoleString();
					NewUser.Name = (string)UserHashtable["name_hr"];
					NewUser.Mapping = WebweaverResources.GetString("Admin.NoMapping.Text");
					NewUser.MappingNumber = 0;
					NewUser.BaseRights = null;
					NewUser.UseEasyMode = 0;
					NewUser.IsEnabled = 0;
					NewUser.WebQuota = 0;
					NewUser.MailQuota = 0;
					NewUser.FileQuota = 0;
					NewUser.IsExternalMember = true;
					
					MainForm.WebweaverUserList.Add(NewUser);
					Cursor.Current = Cursors.Arrow;
				}
				else
				{
					if (Result.Equals("RETRY") && Retries++ < 3)
					{
						goto RetryRequest;
					}
					
					if (Result.Equals("ERROR") || Result.Equals("FATAL"))
					{
						Cursor.Current = Cursors.Arrow;
						string ErrorCode = (string)Response.GetParameterValueFromHashTable("error");
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(ErrorCode), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					
					this.DialogResult = DialogResult.Abort;
					Plugin.PluginClass.AdminForm.MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
					Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
				}
			}
			catch (Exception)
			{
				Cursor.Current = Cursors.Arrow;
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.DialogResult = DialogResult.Abort;
			}
			
			this.Close();
		}
		
		private void DismissButtonClick(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
