namespace AdminClient
{
    partial class LusdSynchronizeTeacherFileFormat
    {
        /// <summary>
        /// Benötigte Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Label FirstNameLabel;
        private System.Windows.Forms.ComboBox FirstNameComboBox;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.ComboBox NameComboBox;
        private System.Windows.Forms.Label CompleteLabel;
        private System.Windows.Forms.ComboBox CompleteComboBox;
        private System.Windows.Forms.GroupBox MainGroupBox;
        private System.Windows.Forms.Label MainLabel;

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
            this.MainLabel = new System.Windows.Forms.Label();
            this.MainGroupBox = new System.Windows.Forms.GroupBox();
            this.CompleteComboBox = new System.Windows.Forms.ComboBox();
            this.CompleteLabel = new System.Windows.Forms.Label();
            this.NameComboBox = new System.Windows.Forms.ComboBox();
            this.NameLabel = new System.Windows.Forms.Label();
            this.FirstNameComboBox = new System.Windows.Forms.ComboBox();
            this.FirstNameLabel = new System.Windows.Forms.Label();
            this.OkButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.MainGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainLabel
            // 
            this.MainLabel.Location = new System.Drawing.Point(12, 9);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new System.Drawing.Size(322, 28);
            this.MainLabel.TabIndex = 0;
            this.MainLabel.Text = "Bitte legen Sie die Verwendung der einzelnen Spalten für die Lehrer-Tabelle fest." +
    "";
            // 
            // MainGroupBox
            // 
            this.MainGroupBox.Controls.Add(this.CompleteComboBox);
            this.MainGroupBox.Controls.Add(this.CompleteLabel);
            this.MainGroupBox.Controls.Add(this.NameComboBox);
            this.MainGroupBox.Controls.Add(this.NameLabel);
            this.MainGroupBox.Controls.Add(this.FirstNameComboBox);
            this.MainGroupBox.Controls.Add(this.FirstNameLabel);
            this.MainGroupBox.Location = new System.Drawing.Point(12, 51);
            this.MainGroupBox.Name = "MainGroupBox";
            this.MainGroupBox.Size = new System.Drawing.Size(331, 116);
            this.MainGroupBox.TabIndex = 1;
            this.MainGroupBox.TabStop = false;
            this.MainGroupBox.Text = "Tabelle: Lehrer";
            // 
            // CompleteComboBox
            // 
            this.CompleteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CompleteComboBox.FormattingEnabled = true;
            this.CompleteComboBox.Location = new System.Drawing.Point(143, 79);
            this.CompleteComboBox.Name = "CompleteComboBox";
            this.CompleteComboBox.Size = new System.Drawing.Size(182, 21);
            this.CompleteComboBox.TabIndex = 5;
            // 
            // CompleteLabel
            // 
            this.CompleteLabel.Location = new System.Drawing.Point(6, 79);
            this.CompleteLabel.Name = "CompleteLabel";
            this.CompleteLabel.Size = new System.Drawing.Size(136, 23);
            this.CompleteLabel.TabIndex = 4;
            this.CompleteLabel.Text = "Nachname, Vorname:";
            this.CompleteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NameComboBox
            // 
            this.NameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NameComboBox.FormattingEnabled = true;
            this.NameComboBox.Location = new System.Drawing.Point(143, 19);
            this.NameComboBox.Name = "NameComboBox";
            this.NameComboBox.Size = new System.Drawing.Size(182, 21);
            this.NameComboBox.TabIndex = 1;
            // 
            // NameLabel
            // 
            this.NameLabel.Location = new System.Drawing.Point(6, 19);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(136, 23);
            this.NameLabel.TabIndex = 0;
            this.NameLabel.Text = "Name:";
            this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FirstNameComboBox
            // 
            this.FirstNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FirstNameComboBox.FormattingEnabled = true;
            this.FirstNameComboBox.Location = new System.Drawing.Point(143, 50);
            this.FirstNameComboBox.Name = "FirstNameComboBox";
            this.FirstNameComboBox.Size = new System.Drawing.Size(182, 21);
            this.FirstNameComboBox.TabIndex = 3;
            // 
            // FirstNameLabel
            // 
            this.FirstNameLabel.Location = new System.Drawing.Point(6, 50);
            this.FirstNameLabel.Name = "FirstNameLabel";
            this.FirstNameLabel.Size = new System.Drawing.Size(131, 23);
            this.FirstNameLabel.TabIndex = 2;
            this.FirstNameLabel.Text = "Vorname:";
            this.FirstNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(37, 173);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(100, 23);
            this.OkButton.TabIndex = 2;
            this.OkButton.Text = "Speichern";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(222, 173);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(100, 23);
            this.DismissButton.TabIndex = 3;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // LusdSynchronizeTeacherFileFormat
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(355, 209);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.MainGroupBox);
            this.Controls.Add(this.MainLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LusdSynchronizeTeacherFileFormatForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synchronisation - Format Lehrertabelle";
            this.MainGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
