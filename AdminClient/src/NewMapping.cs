/*
 * A dialog that takes one name and asks the web service to create a mapping from it, for the role
 * id and sub type given to the constructor. OKButtonClick builds an "add_mapping" request with the
 * current session id. On success it stores the new session id and adds a MappingEntry, keyed by
 * the server's id, to WebweaverUser.MappingList, then closes with DialogResult.OK. An empty name
 * and a RETRY answer leave the dialog open. Error answers and exceptions show a message and close
 * the dialog without OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace AdminClient
{
	/// <summary>
	/// Dialog fuer die Erfassung eines neuen Eintrags (Menschengruppe, Klasse,
	/// Verantwortlicher, Berufsgruppe ...).
	/// </summary>
	public class NewMapping : System.Windows.Forms.Form
	{
        /// <summary>
        /// Sent as "sub_type" and copied to the new entry's SubType.
        /// </summary>
        private int mappingSubType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.TextBox NewMappingTextBox;
        private System.Windows.Forms.Label NewMappingLabel;

        /// <summary>
        /// Sent as "type" and copied to the new entry's Type, so it must be set before OK is
        /// pressed.
        /// </summary>
        public int SelectedRoleId { get; set; }


        public NewMapping (int roleId, int subType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            mappingSubType = subType;
			SelectedRoleId = roleId; 

			// The localized strings replace the designer texts after InitializeComponent, which
			// creates the controls; the dismiss button keeps its designer text.
			this.Text = MideTec.WebweaverResources.GetString("Admin.NewMappingFormTitle.Text");
			OKButton.Text = MideTec.WebweaverResources.GetString("Admin.NewMappingForm.OkButton.Text");
			NewMappingLabel.Text = MideTec.WebweaverResources.GetString("NewMappingLabel.Text");
		}

        private void OKButtonClick(object sender, System.EventArgs e)
        {
			// Only a truly empty box is refused; a name of spaces passes and is sent as it is.
			if ( NewMappingTextBox.Text == string.Empty || NewMappingTextBox.Text == null)
			{
				MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.NoNewMappingEntered.Text"), 
					MideTec.WebweaverResources.GetString("Admin.NoNewMappingEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);

				// The OK button carries no DialogResult (under Mono a button's result closes the
				// dialog before Click runs), so None leaves the dialog open for input.
				this.DialogResult = DialogResult.None;
				return;
		}

			Cursor.Current = Cursors.WaitCursor;
            Plugin.PluginClass.GetAdminForm().MainStatusBar.Text = MideTec.WebweaverResources.GetString("Admin.CommunicationWithServer.Text");

			try
			{
				// The request has four sections: session, options, focus and the call's own
				// parameters, each parameter a name/value pair; e.g. role 3 and sub type 1 give
				// {"type","3"} and {"sub_type","1"}.
				string[][][] functionArguments = new string[4][][];
				functionArguments[0] = MideTec.DataTypes.SetSession(PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId);
				functionArguments[1] = MideTec.DataTypes.SetOptions(string.Empty);
				functionArguments[2] = MideTec.DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
				functionArguments[3] = new string[4][];
                functionArguments[3][0] = new string[2] { "method", "add_mapping" };
				functionArguments[3][1] = new string[2] { "type", SelectedRoleId.ToString() };
                functionArguments[3][2] = new string[2] { "sub_type", mappingSubType.ToString() };
				functionArguments[3][3] = new string[2] { "name", NewMappingTextBox.Text };

				PriveTix.WebServiceCaller webserviceSend = new PriveTix.WebServiceCaller();
				PriveTix.HandleWebWeaverWebServiceResponse webserviceResult = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webserviceSend.RequestFunctionFromWebServiceResultObject(functionArguments));

				// When the result flag is not true, the same "result" value is compared below as
				// text.
				if(webserviceResult.GetParameterBoolFromHashTable("result") == true)
				{
					// The session id from the answer replaces the stored one, so later requests go
					// out with it.
					PriveTix.ConfigurationClass.WebweaverConfiguration.sessionId = (string)webserviceResult.GetParameterValueFromHashTable("session_id");
					MappingEntry information = new MappingEntry();
					Hashtable mmiList = (Hashtable)webserviceResult.GetParameterValueFromHashTable("mapping");

					// The unboxing cast needs a boxed int; any other value throws, and the catch
					// below reports it as a connection failure.
					int memberMappingInstitutionId = (int)mmiList["id"];

					information.Name = (string)mmiList["name"];
					information.Type = SelectedRoleId;
					information.Id = memberMappingInstitutionId;
                    information.SubType = mappingSubType;
                    WebweaverUser.MappingList.Add(information.Id, information);

     				Cursor.Current = Cursors.Default;
		            Plugin.PluginClass.GetAdminForm().MainStatusBar.Text = MideTec.WebweaverResources.GetString("Admin.Ready.Text");
                    // OK is set before Close so that the caller of ShowDialog sees a successful
                    // add.
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
				else
				{
					// RETRY keeps the dialog open, so that pressing OK again sends the whole
					// request again with the same input.
					if(((object)webserviceResult.GetParameterValueFromHashTable("result")).ToString() == "RETRY")
					{
						Cursor.Current = Cursors.Default;
						Plugin.PluginClass.GetAdminForm().MainStatusBar.Text = MideTec.WebweaverResources.GetString("Admin.Ready.Text");
						this.DialogResult = DialogResult.None;
						return;
					}
					else if(((object)webserviceResult.GetParameterValueFromHashTable("result")).ToString() == "ERROR" || ((object)webserviceResult.GetParameterValueFromHashTable("result")).ToString() == "FATAL")
					{
						Cursor.Current = Cursors.Default;
                		Plugin.PluginClass.GetAdminForm().MainStatusBar.Text = MideTec.WebweaverResources.GetString("Admin.Ready.Text");
						MessageBox.Show(MideTec.WebweaverErrorMessages.GetErrorMessage((string)webserviceResult.GetParameterValueFromHashTable("error")), MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch(Exception)
			{
				// Catches failures in building the request, in the call and in reading the answer;
				// the status bar is reset after this block.
				Cursor.Current = Cursors.Default;
			   	MessageBox.Show(MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Text"), MideTec.WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			 
			// Reached after the error and exception paths. The dialog closes on every path except
			// the empty-name check and RETRY.
			Cursor.Current = Cursors.Default;
			Plugin.PluginClass.GetAdminForm().MainStatusBar.Text = MideTec.WebweaverResources.GetString("Admin.Ready.Text");
			
			// No OK result is set on this path, so the caller can tell a failed add from a
			// successful one.
			Close();
		}

        private void DismissButtonClick(object sender, System.EventArgs e)
        {
			// DismissButton is also the form's CancelButton, so Escape lands here as well.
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
			this.NewMappingLabel = new System.Windows.Forms.Label();
			this.NewMappingTextBox = new System.Windows.Forms.TextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// NewMappingLabel
			// 
			this.NewMappingLabel.Location = new System.Drawing.Point(12, 12);
			this.NewMappingLabel.Name = "NewMappingLabel";
			this.NewMappingLabel.Size = new System.Drawing.Size(123, 23);
			this.NewMappingLabel.TabIndex = 0;
			this.NewMappingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NewMappingTextBox
			// 
			this.NewMappingTextBox.Location = new System.Drawing.Point(141, 12);
			this.NewMappingTextBox.Name = "NewMappingTextBox";
			this.NewMappingTextBox.Size = new System.Drawing.Size(194, 20);
			this.NewMappingTextBox.TabIndex = 1;
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(39, 49);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(96, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(205, 49);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(96, 23);
			this.DismissButton.TabIndex = 3;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// NewMapping
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(347, 85);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.NewMappingTextBox);
			this.Controls.Add(this.NewMappingLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewMappingForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "NewMappingForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
