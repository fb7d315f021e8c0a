namespace AdminClient
{
    partial class LusdSynchronizePupilFileFormat
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainLabel = new System.Windows.Forms.Label();
            this.MainGroupBox = new System.Windows.Forms.GroupBox();
            this.ClassTeacherComboBox = new System.Windows.Forms.ComboBox();
            this.ClassTeacherLabel = new System.Windows.Forms.Label();
            this.ClassComboBox = new System.Windows.Forms.ComboBox();
            this.ClassLabel = new System.Windows.Forms.Label();
            this.BirthdayComboBox = new System.Windows.Forms.ComboBox();
            this.BirthdayLabel = new System.Windows.Forms.Label();
            this.NameComboBox = new System.Windows.Forms.ComboBox();
            this.NameLabel = new System.Windows.Forms.Label();
            this.FirstNameComboBox = new System.Windows.Forms.ComboBox();
            this.FirstNameLabel = new System.Windows.Forms.Label();
            this.DismissButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.MainGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainLabel
            // 
            this.MainLabel.Location = new System.Drawing.Point(12, 9);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new System.Drawing.Size(395, 36);
            this.MainLabel.TabIndex = 3;
            this.MainLabel.Text = "Bitte legen Sie die Verwendung der einzelnen Spalten für die Schüler-Tabelle fest" +
                ".";
            // 
            // MainGroupBox
            // 
            this.MainGroupBox.Controls.Add(this.ClassTeacherComboBox);
            this.MainGroupBox.Controls.Add(this.ClassTeacherLabel);
            this.MainGroupBox.Controls.Add(this.ClassComboBox);
            this.MainGroupBox.Controls.Add(this.ClassLabel);
            this.MainGroupBox.Controls.Add(this.BirthdayComboBox);
            this.MainGroupBox.Controls.Add(this.BirthdayLabel);
            this.MainGroupBox.Controls.Add(this.NameComboBox);
            this.MainGroupBox.Controls.Add(this.NameLabel);
            this.MainGroupBox.Controls.Add(this.FirstNameComboBox);
            this.MainGroupBox.Controls.Add(this.FirstNameLabel);
            this.MainGroupBox.Location = new System.Drawing.Point(12, 48);
            this.MainGroupBox.Name = "MainGroupBox";
            this.MainGroupBox.Size = new System.Drawing.Size(389, 164);
            this.MainGroupBox.TabIndex = 1;
            this.MainGroupBox.TabStop = false;
            this.MainGroupBox.Text = "Tabelle: Schüler";
            // 
            // ClassTeacherComboBox
            // 
            this.ClassTeacherComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ClassTeacherComboBox.FormattingEnabled = true;
            this.ClassTeacherComboBox.Location = new System.Drawing.Point(201, 131);
            this.ClassTeacherComboBox.Name = "ClassTeacherComboBox";
            this.ClassTeacherComboBox.Size = new System.Drawing.Size(182, 21);
            this.ClassTeacherComboBox.TabIndex = 9;
            // 
            // ClassTeacherLabel
            // 
            this.ClassTeacherLabel.Location = new System.Drawing.Point(5, 129);
            this.ClassTeacherLabel.Name = "ClassTeacherLabel";
            this.ClassTeacherLabel.Size = new System.Drawing.Size(190, 23);
            this.ClassTeacherLabel.TabIndex = 8;
            this.ClassTeacherLabel.Text = "Name, Vorname des Klassenlehrers:";
            this.ClassTeacherLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ClassComboBox
            // 
            this.ClassComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ClassComboBox.FormattingEnabled = true;
            this.ClassComboBox.Location = new System.Drawing.Point(201, 81);
            this.ClassComboBox.Name = "ClassComboBox";
            this.ClassComboBox.Size = new System.Drawing.Size(182, 21);
            this.ClassComboBox.TabIndex = 7;
            // 
            // ClassLabel
            // 
            this.ClassLabel.Location = new System.Drawing.Point(6, 79);
            this.ClassLabel.Name = "ClassLabel";
            this.ClassLabel.Size = new System.Drawing.Size(136, 23);
            this.ClassLabel.TabIndex = 6;
            this.ClassLabel.Text = "Klassenname:";
            this.ClassLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BirthdayComboBox
            // 
            this.BirthdayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BirthdayComboBox.FormattingEnabled = true;
            this.BirthdayComboBox.Location = new System.Drawing.Point(201, 106);
            this.BirthdayComboBox.Name = "BirthdayComboBox";
            this.BirthdayComboBox.Size = new System.Drawing.Size(182, 21);
            this.BirthdayComboBox.TabIndex = 5;
            // 
            // BirthdayLabel
            // 
            this.BirthdayLabel.Location = new System.Drawing.Point(6, 106);
            this.BirthdayLabel.Name = "BirthdayLabel";
            this.BirthdayLabel.Size = new System.Drawing.Size(136, 23);
            this.BirthdayLabel.TabIndex = 4;
            this.BirthdayLabel.Text = "Geburtsdatum:";
            this.BirthdayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BirthdayLabel.Click += new System.EventHandler(this.BirthdayLabelClick);
            // 
            // NameComboBox
            // 
            this.NameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NameComboBox.FormattingEnabled = true;
            this.NameComboBox.Location = new System.Drawing.Point(201, 27);
            this.NameComboBox.Name = "NameComboBox";
            this.NameComboBox.Size = new System.Drawing.Size(182, 21);
            this.NameComboBox.TabIndex = 1;
            // 
            // NameLabel
            // 
            this.NameLabel.Location = new System.Drawing.Point(6, 27);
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
            this.FirstNameComboBox.Location = new System.Drawing.Point(201, 54);
            this.FirstNameComboBox.Name = "FirstNameComboBox";
            this.FirstNameComboBox.Size = new System.Drawing.Size(182, 21);
            this.FirstNameComboBox.TabIndex = 3;
            // 
            // FirstNameLabel
            // 
            this.FirstNameLabel.Location = new System.Drawing.Point(6, 54);
            this.FirstNameLabel.Name = "FirstNameLabel";
            this.FirstNameLabel.Size = new System.Drawing.Size(131, 23);
            this.FirstNameLabel.TabIndex = 2;
            this.FirstNameLabel.Text = "Vorname:";
            this.FirstNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(272, 218);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(100, 23);
            this.DismissButton.TabIndex = 3;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(40, 218);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(100, 23);
            this.OkButton.TabIndex = 2;
            this.OkButton.Text = "Speichern";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // LusdSynchronizePupilFileFormat
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(413, 257);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.MainGroupBox);
            this.Controls.Add(this.MainLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LusdSynchronizePupilFileFormat";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synchronisation - Format Schülertabelle";
            this.MainGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Label ClassTeacherLabel;
        private System.Windows.Forms.ComboBox ClassTeacherComboBox;
        private System.Windows.Forms.Label FirstNameLabel;
        private System.Windows.Forms.ComboBox FirstNameComboBox;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.ComboBox NameComboBox;
        private System.Windows.Forms.Label BirthdayLabel;
        private System.Windows.Forms.ComboBox BirthdayComboBox;
        private System.Windows.Forms.Label ClassLabel;
        private System.Windows.Forms.ComboBox ClassComboBox;
        private System.Windows.Forms.GroupBox MainGroupBox;
        private System.Windows.Forms.Label MainLabel;
    }
}
