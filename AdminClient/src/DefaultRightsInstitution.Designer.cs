namespace AdminClient
{
    partial class DefaultRightsInstitution
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.FunctionGroupBox = new System.Windows.Forms.GroupBox();
            this.FunctionLabel = new System.Windows.Forms.Label();
            this.FunctionAdminRadioButton = new System.Windows.Forms.RadioButton();
            this.FunctionWriteRadioButton = new System.Windows.Forms.RadioButton();
            this.FunctionActiveRadioButton = new System.Windows.Forms.RadioButton();
            this.FunctionDeactivatedRadioButton = new System.Windows.Forms.RadioButton();
            this.DismissButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.DeactivateLabel = new System.Windows.Forms.Label();
            this.ActivateLabel = new System.Windows.Forms.Label();
            this.WriteLabel = new System.Windows.Forms.Label();
            this.AdminLabel = new System.Windows.Forms.Label();
            this.RoleLabel = new System.Windows.Forms.Label();
            this.SeparatorLabel = new System.Windows.Forms.Label();
            this.FunctionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // FunctionGroupBox
            // 
            this.FunctionGroupBox.Controls.Add(this.FunctionLabel);
            this.FunctionGroupBox.Controls.Add(this.FunctionAdminRadioButton);
            this.FunctionGroupBox.Controls.Add(this.FunctionWriteRadioButton);
            this.FunctionGroupBox.Controls.Add(this.FunctionActiveRadioButton);
            this.FunctionGroupBox.Controls.Add(this.FunctionDeactivatedRadioButton);
            this.FunctionGroupBox.Location = new System.Drawing.Point(12, 12);
            this.FunctionGroupBox.Name = "FunctionGroupBox";
            this.FunctionGroupBox.Size = new System.Drawing.Size(569, 34);
            this.FunctionGroupBox.TabIndex = 0;
            this.FunctionGroupBox.TabStop = false;
            this.FunctionGroupBox.Visible = false;
            // 
            // FunctionLabel
            // 
            this.FunctionLabel.Location = new System.Drawing.Point(6, 7);
            this.FunctionLabel.Name = "FunctionLabel";
            this.FunctionLabel.Size = new System.Drawing.Size(121, 23);
            this.FunctionLabel.TabIndex = 4;
            this.FunctionLabel.Text = "label1";
            this.FunctionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FunctionAdminRadioButton
            // 
            this.FunctionAdminRadioButton.Location = new System.Drawing.Point(451, 9);
            this.FunctionAdminRadioButton.Name = "FunctionAdminRadioButton";
            this.FunctionAdminRadioButton.Size = new System.Drawing.Size(100, 21);
            this.FunctionAdminRadioButton.TabIndex = 3;
            this.FunctionAdminRadioButton.TabStop = true;
            this.FunctionAdminRadioButton.Text = "Admin";
            this.FunctionAdminRadioButton.UseVisualStyleBackColor = true;
            // 
            // FunctionWriteRadioButton
            // 
            this.FunctionWriteRadioButton.Location = new System.Drawing.Point(345, 9);
            this.FunctionWriteRadioButton.Name = "FunctionWriteRadioButton";
            this.FunctionWriteRadioButton.Size = new System.Drawing.Size(100, 21);
            this.FunctionWriteRadioButton.TabIndex = 2;
            this.FunctionWriteRadioButton.TabStop = true;
            this.FunctionWriteRadioButton.Text = "Schreiben";
            this.FunctionWriteRadioButton.UseVisualStyleBackColor = true;
            // 
            // FunctionActiveRadioButton
            // 
            this.FunctionActiveRadioButton.Location = new System.Drawing.Point(239, 9);
            this.FunctionActiveRadioButton.Name = "FunctionActiveRadioButton";
            this.FunctionActiveRadioButton.Size = new System.Drawing.Size(100, 21);
            this.FunctionActiveRadioButton.TabIndex = 1;
            this.FunctionActiveRadioButton.TabStop = true;
            this.FunctionActiveRadioButton.Text = "Aktiv";
            this.FunctionActiveRadioButton.UseVisualStyleBackColor = true;
            // 
            // FunctionDeactivatedRadioButton
            // 
            this.FunctionDeactivatedRadioButton.Location = new System.Drawing.Point(133, 9);
            this.FunctionDeactivatedRadioButton.Name = "FunctionDeactivatedRadioButton";
            this.FunctionDeactivatedRadioButton.Size = new System.Drawing.Size(100, 21);
            this.FunctionDeactivatedRadioButton.TabIndex = 0;
            this.FunctionDeactivatedRadioButton.TabStop = true;
            this.FunctionDeactivatedRadioButton.Text = "Deaktiviert";
            this.FunctionDeactivatedRadioButton.UseVisualStyleBackColor = true;
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(488, 344);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(75, 23);
            this.DismissButton.TabIndex = 6;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(69, 344);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DeactivateLabel
            // 
            this.DeactivateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeactivateLabel.Location = new System.Drawing.Point(149, 35);
            this.DeactivateLabel.Name = "DeactivateLabel";
            this.DeactivateLabel.Size = new System.Drawing.Size(100, 23);
            this.DeactivateLabel.TabIndex = 1;
            this.DeactivateLabel.Text = "Deaktiviert";
            this.DeactivateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ActivateLabel
            // 
            this.ActivateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ActivateLabel.Location = new System.Drawing.Point(255, 35);
            this.ActivateLabel.Name = "ActivateLabel";
            this.ActivateLabel.Size = new System.Drawing.Size(100, 23);
            this.ActivateLabel.TabIndex = 2;
            this.ActivateLabel.Text = "Aktiviert";
            this.ActivateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WriteLabel
            // 
            this.WriteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WriteLabel.Location = new System.Drawing.Point(361, 35);
            this.WriteLabel.Name = "WriteLabel";
            this.WriteLabel.Size = new System.Drawing.Size(100, 23);
            this.WriteLabel.TabIndex = 3;
            this.WriteLabel.Text = "Schreiben";
            this.WriteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AdminLabel
            // 
            this.AdminLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AdminLabel.Location = new System.Drawing.Point(465, 35);
            this.AdminLabel.Name = "AdminLabel";
            this.AdminLabel.Size = new System.Drawing.Size(100, 23);
            this.AdminLabel.TabIndex = 4;
            this.AdminLabel.Text = "Administration";
            this.AdminLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // RoleLabel
            // 
            this.RoleLabel.Location = new System.Drawing.Point(12, 9);
            this.RoleLabel.Name = "RoleLabel";
            this.RoleLabel.Size = new System.Drawing.Size(503, 23);
            this.RoleLabel.TabIndex = 1;
            this.RoleLabel.Text = "Rolle: %1";
            // 
            // SeparatorLabel
            // 
            this.SeparatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SeparatorLabel.Location = new System.Drawing.Point(12, 25);
            this.SeparatorLabel.Name = "SeparatorLabel";
            this.SeparatorLabel.Size = new System.Drawing.Size(540, 2);
            this.SeparatorLabel.TabIndex = 7;
            // 
            // DefaultRightsInstitution
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(564, 368);
            this.Controls.Add(this.SeparatorLabel);
            this.Controls.Add(this.RoleLabel);
            this.Controls.Add(this.AdminLabel);
            this.Controls.Add(this.WriteLabel);
            this.Controls.Add(this.ActivateLabel);
            this.Controls.Add(this.DeactivateLabel);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefaultRightsInstitutionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Voreinstellungen";
            this.FunctionGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label SeparatorLabel;
        private System.Windows.Forms.Label RoleLabel;
        private System.Windows.Forms.Label AdminLabel;
        private System.Windows.Forms.Label WriteLabel;
        private System.Windows.Forms.Label ActivateLabel;
        private System.Windows.Forms.Label DeactivateLabel;
        private System.Windows.Forms.Label FunctionLabel;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        public System.Windows.Forms.RadioButton FunctionWriteRadioButton;
        public System.Windows.Forms.RadioButton FunctionAdminRadioButton;
        public System.Windows.Forms.RadioButton FunctionActiveRadioButton;
        public System.Windows.Forms.RadioButton FunctionDeactivatedRadioButton;
        public System.Windows.Forms.GroupBox FunctionGroupBox;
    }
}
