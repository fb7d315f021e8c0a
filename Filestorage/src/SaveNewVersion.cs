using System;
using System.Windows.Forms;
using MideTec;

namespace Filestorage
{
	/// <summary>
	/// Asks whether a changed file is saved again. The result is OK or No from the buttons'
	/// DialogResult, and the caller reads the public check box afterwards.
	/// </summary>
	public class SaveNewVersion : System.Windows.Forms.Form
	{
		public System.Windows.Forms.CheckBox KeepOnlyNewestVersionCheckBox;
		private System.Windows.Forms.Label MainLabel;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OkButton;

		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public SaveNewVersion()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			// On MacOS and UNIX the form is made 25 pixels taller.
			if (WebweaverConfigurationClass.osVersion == "MacOS" || WebweaverConfigurationClass.osVersion == "UNIX") this.Size = new System.Drawing.Size(this.Size.Width, (this.Size.Height + 25));
			// Topmost is applied again once the window actually exists.
			this.Shown += new EventHandler(SaveVersionFormShown);
		}

		public void SetForm(string fileName)
		{
			this.MainLabel.Text = WebweaverResources.GetString("Filestorage.SaveNewVersionForm.MainLabel.Text");
			this.MainLabel.Text = this.MainLabel.Text.Replace("%1", System.IO.Path.GetFileName(fileName));
			this.KeepOnlyNewestVersionCheckBox.Text = WebweaverResources.GetString("Filestorage.SaveNewVersionForm.KeepOnlyNewestVersionVersionCheckBox.Text");
			this.OkButton.Text = WebweaverResources.GetString("Filestorage.SaveNewVersionForm.OKButton.Text");
			this.DismissButton.Text = WebweaverResources.GetString("Filestorage.SaveNewVersionForm.DismissButton.Text");
			
			this.Text = WebweaverResources.GetString("Filestorage.SaveNewVersionFormTitle.Text");
						
			// Kept above other windows so the prompt is not hidden.
			this.TopMost = true;
			this.BringToFront();
		}

		public void SetKeepOnlyNewestVersionCheckBoxEnabled(bool enabled)
		{
			this.KeepOnlyNewestVersionCheckBox.Enabled = enabled;
		}

		public void SetKeepOnlyNewestVersionCheckBoxChecked(bool isChecked)
		{
			this.KeepOnlyNewestVersionCheckBox.Checked = isChecked;
		}

		public bool GetKeepOnlyNewestVersionCheckBoxChecked()
		{
			return this.KeepOnlyNewestVersionCheckBox.Checked;
		}

		/// <summary>
		/// Only hidden, not closed, so the check box can still be read after the dialog ends.
		/// </summary>
		private void OkButtonClick(object sender, System.EventArgs e)
		{
			this.Visible = false;
		}
		
		/// <summary>
		/// Escape also ends here through CancelButton, giving No.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Visible = false;
		}
		
		private void SaveVersionFormShown(object sender, EventArgs e)
		{
			this.TopLevel = true;
			this.TopMost = true;
			this.BringToFront();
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
			this.OkButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.MainLabel = new System.Windows.Forms.Label();
			this.KeepOnlyNewestVersionCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(36, 85);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(91, 23);
			this.OkButton.TabIndex = 1;
			this.OkButton.Text = "OK";
			this.OkButton.UseVisualStyleBackColor = true;
			this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.No;
			this.DismissButton.Location = new System.Drawing.Point(274, 85);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(91, 23);
			this.DismissButton.TabIndex = 2;
			this.DismissButton.Text = "Nein";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// MainLabel
			// 
			this.MainLabel.Location = new System.Drawing.Point(12, 9);
			this.MainLabel.Name = "MainLabel";
			this.MainLabel.Size = new System.Drawing.Size(401, 43);
			this.MainLabel.TabIndex = 3;
			this.MainLabel.Text = "Möchten Sie die geänderte Datei %1 in der Dateiablage speichern?";
			// 
			// KeepOnlyNewestVersionCheckBox
			// 
			this.KeepOnlyNewestVersionCheckBox.Location = new System.Drawing.Point(55, 55);
			this.KeepOnlyNewestVersionCheckBox.Name = "KeepOnlyNewestVersionCheckBox";
			this.KeepOnlyNewestVersionCheckBox.Size = new System.Drawing.Size(310, 24);
			this.KeepOnlyNewestVersionCheckBox.TabIndex = 0;
			this.KeepOnlyNewestVersionCheckBox.Text = "nur aktuellste Version der Datei behalten";
			this.KeepOnlyNewestVersionCheckBox.UseVisualStyleBackColor = true;
			// 
			// SaveNewVersion
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(405, 119);
			this.ControlBox = false;
			this.Controls.Add(this.KeepOnlyNewestVersionCheckBox);
			this.Controls.Add(this.MainLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OkButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(419, 152);
			this.MinimizeBox = false;
			this.Name = "SaveNewVersionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Bestätigung des automatischen Uploads";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
