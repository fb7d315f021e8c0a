using System;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;

namespace AdminClient
{
	public partial class ChangeMappingsForSeveralUsersForm
	{
		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.ChangeMappingsLabel = new System.Windows.Forms.Label();
			this.ChangeMappingGroupBox = new System.Windows.Forms.GroupBox();
			this.MappingBLabel = new System.Windows.Forms.Label();
			this.MappingALabel = new System.Windows.Forms.Label();
			this.MappingBComboBox = new System.Windows.Forms.ComboBox();
			this.MappingAComboBox = new System.Windows.Forms.ComboBox();
			this.ChangeMappingGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(49, 159);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(197, 159);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(75, 23);
			this.DismissButton.TabIndex = 1;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			// 
			// ChangeMappingsLabel
			// 
			this.ChangeMappingsLabel.Location = new System.Drawing.Point(12, 9);
			this.ChangeMappingsLabel.Name = "ChangeMappingsLabel";
			this.ChangeMappingsLabel.Size = new System.Drawing.Size(310, 35);
			this.ChangeMappingsLabel.TabIndex = 2;
			this.ChangeMappingsLabel.Text = "Bitte wählen Sie die neuen Zuordnungen aus in die die markierten Mitglieder verschoben werden.";
			// 
			// ChangeMappingGroupBox
			// 
			this.ChangeMappingGroupBox.Controls.Add(this.MappingBLabel);
			this.ChangeMappingGroupBox.Controls.Add(this.MappingALabel);
			this.ChangeMappingGroupBox.Controls.Add(this.MappingBComboBox);
			this.ChangeMappingGroupBox.Controls.Add(this.MappingAComboBox);
			this.ChangeMappingGroupBox.Location = new System.Drawing.Point(12, 47);
			this.ChangeMappingGroupBox.Name = "ChangeMappingGroupBox";
			this.ChangeMappingGroupBox.Size = new System.Drawing.Size(310, 95);
			this.ChangeMappingGroupBox.TabIndex = 3;
			this.ChangeMappingGroupBox.TabStop = false;
			// 
			// MappingBLabel
			// 
			this.MappingBLabel.Location = new System.Drawing.Point(6, 52);
			this.MappingBLabel.Name = "MappingBLabel";
			this.MappingBLabel.Size = new System.Drawing.Size(87, 23);
			this.MappingBLabel.TabIndex = 6;
			this.MappingBLabel.Text = "Zuordnung B";
			this.MappingBLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MappingALabel
			// 
			this.MappingALabel.Location = new System.Drawing.Point(6, 19);
			this.MappingALabel.Name = "MappingALabel";
			this.MappingALabel.Size = new System.Drawing.Size(87, 23);
			this.MappingALabel.TabIndex = 5;
			this.MappingALabel.Text = "Zuordnung A";
			this.MappingALabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MappingBComboBox
			// 
			this.MappingBComboBox.FormattingEnabled = true;
			this.MappingBComboBox.Location = new System.Drawing.Point(99, 54);
			this.MappingBComboBox.Name = "MappingBComboBox";
			this.MappingBComboBox.Size = new System.Drawing.Size(189, 21);
			this.MappingBComboBox.TabIndex = 4;
			// 
			// MappingAComboBox
			// 
			this.MappingAComboBox.FormattingEnabled = true;
			this.MappingAComboBox.Location = new System.Drawing.Point(99, 19);
			this.MappingAComboBox.Name = "MappingAComboBox";
			this.MappingAComboBox.Size = new System.Drawing.Size(189, 21);
			this.MappingAComboBox.TabIndex = 3;
			// 
			// ChangeMappingsForSeveralUsersForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(334, 201);
			this.Controls.Add(this.ChangeMappingGroupBox);
			this.Controls.Add(this.ChangeMappingsLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeMappingsForSeveralUsersForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Neue Zuordnungen auswählen";
			this.ChangeMappingGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
