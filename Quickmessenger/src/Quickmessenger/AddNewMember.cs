/*
 * Shows a modal dialog that takes a member login, checks it, and asks the web service to add that
 * member to the messenger. The login must be non-empty, an email address, and absent from the
 * session's messenger user list. It is then sent as one four-part request through
 * WebServiceCaller. On success the returned user record becomes NewUser and the dialog closes with
 * OK. A RETRY answer reruns the handler once. An ERROR or FATAL answer, any other failure result,
 * or an exception shows a message and closes with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using PriveTix;
using MideTec;

using Plugin;

namespace Quickmessenger
{
	public class AddNewMember : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.GroupBox MemberGroupBox;
		private System.Windows.Forms.TextBox MemberNameTextBox;
		
		/// <summary>
		/// Stays null unless the success path in OKButtonClick completes.
		/// </summary>
		public QuickMessengerUser NewUser {get;set;}
		/// <summary>
		/// Guards the RETRY path so the handler calls itself at most once per click.
		/// </summary>
		private bool retrying;
		
		public AddNewMember()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// Must follow InitializeComponent, because these lines overwrite the fixed texts the
			// designer code assigns.
			MemberGroupBox.Text = WebweaverResources.GetString("Quickmessenger.AddNewMemberForm.MemberGroupBox.Text");
			OKButton.Text = WebweaverResources.GetString("Quickmessenger.AddNewMemberForm.AddButton.Text");
			DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
			
			this.Text = WebweaverResources.GetString("Quickmessenger.AddNewMemberFormTitle.Text");
		}
		
		private void InitializeComponent()
		{
			this.MemberGroupBox = new System.Windows.Forms.GroupBox();
			this.MemberNameTextBox = new System.Windows.Forms.TextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.MemberGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// MemberGroupBox
			// 
			this.MemberGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.MemberGroupBox.Controls.Add(this.MemberNameTextBox);
			this.MemberGroupBox.Location = new System.Drawing.Point(21, 12);
			this.MemberGroupBox.Name = "MemberGroupBox";
			this.MemberGroupBox.Size = new System.Drawing.Size(359, 48);
			this.MemberGroupBox.TabIndex = 0;
			this.MemberGroupBox.TabStop = false;
			this.MemberGroupBox.Text = "Mitglied (Login)";
			// 
			// MemberNameTextBox
			// 
			this.MemberNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.MemberNameTextBox.Location = new System.Drawing.Point(6, 19);
			this.MemberNameTextBox.Name = "MemberNameTextBox";
			this.MemberNameTextBox.Size = new System.Drawing.Size(346, 20);
			this.MemberNameTextBox.TabIndex = 0;
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.OKButton.Location = new System.Drawing.Point(43, 86);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(95, 23);
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(261, 86);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(95, 23);
			this.DismissButton.TabIndex = 2;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// AddNewMemberForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(407, 122);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.MemberGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddNewMemberForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mitglied hinzufügen";
			this.MemberGroupBox.ResumeLayout(false);
			this.MemberGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		
		private void OKButtonClick(object sender,EventArgs e)
		{
			// The empty check runs first, so IsEmail below never sees an empty string.
			if(string.IsNullOrEmpty(MemberNameTextBox.Text))
			{
				MessageBox.Show(WebweaverResources.GetString("Messenger.EmptyLogin.Text"),WebweaverResources.GetString("Messenger.EmtpyLogin.Title"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				// The dialog stays open for correction: only the success path below sets
				// DialogResult OK (a button's DialogResult would close it under Mono even when
				// it is reset here).
				this.DialogResult = DialogResult.None;
				return;
			}
			if(!StringHandler.IsEmail(MemberNameTextBox.Text))
			{
				MessageBox.Show(WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Text"),WebweaverResources.GetString("NewProfileDialog.NoCorrectLogin.Title"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.DialogResult = DialogResult.None;
				return;
			}
			
			foreach(QuickMessengerUser QU in PluginClass.SessionInformation.MessengerUserList)
			{
				if(QU.Login == MemberNameTextBox.Text)
				{
					MessageBox.Show(WebweaverResources.GetString("Messenger.NewLoginAlreadyThere.Text").Replace("%1",QU.Login),WebweaverResources.GetString("Messenger.NewLoginAlreadyThere.Title"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					this.DialogResult = DialogResult.None;
					return;
				}
			}
			
			
			try
			{
				// The entries go session, options, focus, then the join action, and are sent
				// together in that order.
				string[][][] Functions = new string[4][][];
				
				// Session setzen
				Functions[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
				// Optionen setzen
				Functions[1] = DataTypes.SetOptions(string.Empty);
				// Fokussieren
				Functions[2] = DataTypes.SetFocus("messenger", string.Empty);
				// Aenderungen vornehmen
				Functions[3] = DataTypes.JoinUser(MemberNameTextBox.Text);
				
				// WebServiceCaller generieren
				WebServiceCaller PostCaller = new WebServiceCaller();
				// Anfrage an die WebweaverWebService senden
				HandleWebWeaverWebServiceResponse ResultRequest = new HandleWebWeaverWebServiceResponse((Hashtable)PostCaller.RequestFunctionFromWebServiceResultObject(Functions));
				
				// Ueberpruefen, ob das versenden erfolgt ist.
				if(ResultRequest.GetParameterBoolFromHashTable("result"))
				{
					string UserString = null;
					// Probes the keys user_0 through user_15, sixteen in all. The last one holding
					// a Hashtable wins, and lookups that throw are skipped. If none matches,
					// UserString stays null when it is used below.
					for(int i=0;i<=15;i++)
					{
						try
						{
							if(ResultRequest.GetParameterValueFromHashTable("user_"+i.ToString()).GetType() == typeof(System.Collections.Hashtable))
							{
								UserString = "user_"+i.ToString();
							}
						}
						catch(Exception) {}
					}
					
					// Halte
					Hashtable User = (Hashtable)ResultRequest.GetParameterValueFromHashTable(UserString);
					
					NewUser = new QuickMessengerUser();
					
					NewUser.Login = User["login"].ToString();
					// Only the exact text "1" counts as online. Any other value means offline.
					NewUser.IsOnline = User["is_online"].ToString() == "1";
					NewUser.RealUserName = User["name_hr"].ToString();
					// DialogResult OK closes the modal dialog.
					this.DialogResult = DialogResult.OK;
					return;
				}
				else
				{
					// On the nested call retrying is true, so a second RETRY falls through to the
					// Cancel close instead of recursing again.
					if(ResultRequest.GetParameterValueFromHashTable("result").ToString() == "RETRY" && !retrying)
					{
						// Re-runs the whole handler once, so validation and the duplicate check happen
						// again before the request is resent.
						retrying = true;
						this.OKButtonClick(sender,e);
						retrying = false;
						return;
					}
					else if(ResultRequest.GetParameterValueFromHashTable("result").ToString() == "ERROR" || ResultRequest.GetParameterValueFromHashTable("result").ToString() == "FATAL")
					{
						// The service's error code is turned into readable text through
						// WebweaverErrorMessages.
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)ResultRequest.GetParameterValueFromHashTable("error")),WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Stop);
					}
				}
			}
			catch(Exception) {
				// Catches any failure while building, sending or reading the request, including a
				// missing user key or a failed cast.
				MessageBox.Show(WebweaverResources.GetString("Messenger.ConnectionFailure.Text"),WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),MessageBoxButtons.OK,MessageBoxIcon.Stop);
			}
			// Reached after ERROR or FATAL, after a result that is neither true nor a listed code,
			// and after an exception.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		
		/// <summary>
		/// DismissButton also has DialogResult Cancel, so closing here reports Cancel.
		/// </summary>
		private void DismissButtonClick(object sender,EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are freed only on an explicit Dispose, not from a finalizer.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
