namespace AdminClient
{
    partial class AddMemberToGroup
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.TextBox NewMemberNameTextBox;
        private System.Windows.Forms.GroupBox AddMemberGroupBox;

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
            this.AddMemberGroupBox = new System.Windows.Forms.GroupBox();
            this.NewMemberNameTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.AddMemberGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // AddMemberGroupBox
            // 
            this.AddMemberGroupBox.Controls.Add(this.NewMemberNameTextBox);
            this.AddMemberGroupBox.Location = new System.Drawing.Point(12, 12);
            this.AddMemberGroupBox.Name = "AddMemberGroupBox";
            this.AddMemberGroupBox.Size = new System.Drawing.Size(355, 52);
            this.AddMemberGroupBox.TabIndex = 0;
            this.AddMemberGroupBox.TabStop = false;
            this.AddMemberGroupBox.Text = "Login zur Gruppe hinzufügen";
            // 
            // NewMemberNameTextBox
            // 
            this.NewMemberNameTextBox.Location = new System.Drawing.Point(6, 19);
            this.NewMemberNameTextBox.Name = "NewMemberNameTextBox";
            this.NewMemberNameTextBox.Size = new System.Drawing.Size(343, 20);
            this.NewMemberNameTextBox.TabIndex = 0;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(53, 77);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(94, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(236, 77);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(94, 23);
            this.DismissButton.TabIndex = 2;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            //
            // AcceptButton
            //
            this.AcceptButton = OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            //
            // CancelButton
            //
            this.CancelButton = DismissButton;
            //
            // AddMemberToGroup
            //
            this.ClientSize = new System.Drawing.Size(379, 112);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.AddMemberGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddMemberToGroupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AddMemberToGroupForm";
            this.AddMemberGroupBox.ResumeLayout(false);
            this.AddMemberGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
