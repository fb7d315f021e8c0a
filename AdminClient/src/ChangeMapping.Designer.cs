namespace AdminClient
{
    partial class ChangeMapping
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.OldMappingNameLabel = new System.Windows.Forms.Label();
            this.NewMappingLabel = new System.Windows.Forms.Label();
            this.NewMappingTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // OldMappingNameLabel
            // 
            this.OldMappingNameLabel.Location = new System.Drawing.Point(12, 9);
            this.OldMappingNameLabel.Name = "OldMappingNameLabel";
            this.OldMappingNameLabel.Size = new System.Drawing.Size(323, 23);
            this.OldMappingNameLabel.TabIndex = 0;
            this.OldMappingNameLabel.Text = "label1";
            this.OldMappingNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NewMappingLabel
            // 
            this.NewMappingLabel.Location = new System.Drawing.Point(12, 42);
            this.NewMappingLabel.Name = "NewMappingLabel";
            this.NewMappingLabel.Size = new System.Drawing.Size(123, 23);
            this.NewMappingLabel.TabIndex = 1;
            this.NewMappingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NewMappingTextBox
            // 
            this.NewMappingTextBox.Location = new System.Drawing.Point(141, 42);
            this.NewMappingTextBox.Name = "NewMappingTextBox";
            this.NewMappingTextBox.Size = new System.Drawing.Size(194, 20);
            this.NewMappingTextBox.TabIndex = 2;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(29, 80);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(96, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(211, 80);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(96, 23);
            this.DismissButton.TabIndex = 4;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // ChangeMapping
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(347, 115);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.NewMappingTextBox);
            this.Controls.Add(this.NewMappingLabel);
            this.Controls.Add(this.OldMappingNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeMappingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ChangeMappingForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.TextBox NewMappingTextBox;
        private System.Windows.Forms.Label NewMappingLabel;
        private System.Windows.Forms.Label OldMappingNameLabel;
    }
}
