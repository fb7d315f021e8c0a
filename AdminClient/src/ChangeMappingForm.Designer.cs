using System;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;

namespace AdminClient
{
	public partial class ChangeMappingForm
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
			OldMappingNameLabel = new System.Windows.Forms.Label();
			NewMappingLabel = new System.Windows.Forms.Label();
			NewMappingTextBox = new System.Windows.Forms.TextBox();
			OKButton = new System.Windows.Forms.Button();
			DismissButton = new System.Windows.Forms.Button();
			SuspendLayout();

			// OldMappingNameLabel
			OldMappingNameLabel.Location = new System.Drawing.Point(12, 9);
			OldMappingNameLabel.Name = "OldMappingNameLabel";
			OldMappingNameLabel.Size = new System.Drawing.Size(323, 23);
			OldMappingNameLabel.TabIndex = 0;
			OldMappingNameLabel.Text = "label1";
			OldMappingNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// NewMappingLabel
			NewMappingLabel.Location = new System.Drawing.Point(12, 42);
			NewMappingLabel.Name = "NewMappingLabel";
			NewMappingLabel.Size = new System.Drawing.Size(123, 23);
			NewMappingLabel.TabIndex = 1;
			NewMappingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// NewMappingTextBox
			NewMappingTextBox.Location = new System.Drawing.Point(141, 42);
			NewMappingTextBox.Name = "NewMappingTextBox";
			NewMappingTextBox.Size = new System.Drawing.Size(194, 20);
			NewMappingTextBox.TabIndex = 2;

			// OKButton
			OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			OKButton.Location = new System.Drawing.Point(29, 80);
			OKButton.Name = "OKButton";
			OKButton.Size = new System.Drawing.Size(96, 23);
			OKButton.TabIndex = 3;
			OKButton.Text = "OK";
			OKButton.UseVisualStyleBackColor = true;
			OKButton.Click += new EventHandler(OKButtonClick);

			// DismissButton
			DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			DismissButton.Location = new System.Drawing.Point(211, 80);
			DismissButton.Name = "DismissButton";
			DismissButton.Size = new System.Drawing.Size(96, 23);
			DismissButton.TabIndex = 4;
			DismissButton.Text = "Abbrechen";
			DismissButton.UseVisualStyleBackColor = true;
			DismissButton.Click += new EventHandler(DismissButtonClick);

			// ChangeMappingForm
			AcceptButton = OKButton;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = DismissButton;
			ClientSize = new System.Drawing.Size(347, 115);
			Controls.Add(DismissButton);
			Controls.Add(OKButton);
			Controls.Add(NewMappingTextBox);
			Controls.Add(NewMappingLabel);
			Controls.Add(OldMappingNameLabel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ChangeMappingForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "ChangeMappingForm";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
