using System;
using System.Windows.Forms;
using MideTec;
using static PriveTix.ConfigurationClass;
using Plugin;

namespace Filestorage
{
    public partial class FileInformation : Form
    {
        string currentFileId;
        string currentDescription;
        string currentFileOwner;
        string rightInCurrentFilestorage;
        ListViewItem currentFileItem;

        /// <summary>
        /// Ressourcen verwendeter Objekte werden bereinigt.
        /// </summary>
        /// <param name="disposing"><c>true</c>, falls verwaltete Ressourcen gelöscht werden sollen;
        /// andernfalls <c>false</c>.</param>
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
            this.OkButton = new System.Windows.Forms.Button();
            this.MainGroupBox = new System.Windows.Forms.GroupBox();
            this.URLTextBox = new System.Windows.Forms.TextBox();
            this.URLLabel = new System.Windows.Forms.Label();
            this.InternalLinkTextBox = new System.Windows.Forms.TextBox();
            this.InternalLinkLabel = new System.Windows.Forms.Label();
            this.NotificationButton = new System.Windows.Forms.Button();
            this.FileNameTextBox = new System.Windows.Forms.TextBox();
            this.FileTypeLabel = new System.Windows.Forms.Label();
            this.FileIconPictureBox = new System.Windows.Forms.PictureBox();
            this.FileWriteableCheckBox = new System.Windows.Forms.CheckBox();
            this.FileReadableCheckBox = new System.Windows.Forms.CheckBox();
            this.PathTextBox = new System.Windows.Forms.TextBox();
            this.ChangeTimeLabel = new System.Windows.Forms.Label();
            this.ChagendUserLabel = new System.Windows.Forms.Label();
            this.CreationTimeLabel = new System.Windows.Forms.Label();
            this.CreationUserLabel = new System.Windows.Forms.Label();
            this.FileStorageLoginLabel = new System.Windows.Forms.Label();
            this.SetDescriptionButton = new System.Windows.Forms.Button();
            this.DescriptionTextBox = new System.Windows.Forms.TextBox();
            this.DescriptonLabel = new System.Windows.Forms.Label();
            this.PathLabel = new System.Windows.Forms.Label();
            this.FileSizeLabel = new System.Windows.Forms.Label();
            this.FileNameLabel = new System.Windows.Forms.Label();
            this.MainGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FileIconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(136, 607);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(83, 26);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // MainGroupBox
            // 
            this.MainGroupBox.Controls.Add(this.URLTextBox);
            this.MainGroupBox.Controls.Add(this.URLLabel);
            this.MainGroupBox.Controls.Add(this.InternalLinkTextBox);
            this.MainGroupBox.Controls.Add(this.InternalLinkLabel);
            this.MainGroupBox.Controls.Add(this.NotificationButton);
            this.MainGroupBox.Controls.Add(this.FileNameTextBox);
            this.MainGroupBox.Controls.Add(this.FileTypeLabel);
            this.MainGroupBox.Controls.Add(this.FileIconPictureBox);
            this.MainGroupBox.Controls.Add(this.FileWriteableCheckBox);
            this.MainGroupBox.Controls.Add(this.FileReadableCheckBox);
            this.MainGroupBox.Controls.Add(this.PathTextBox);
            this.MainGroupBox.Controls.Add(this.ChangeTimeLabel);
            this.MainGroupBox.Controls.Add(this.ChagendUserLabel);
            this.MainGroupBox.Controls.Add(this.CreationTimeLabel);
            this.MainGroupBox.Controls.Add(this.CreationUserLabel);
            this.MainGroupBox.Controls.Add(this.FileStorageLoginLabel);
            this.MainGroupBox.Controls.Add(this.SetDescriptionButton);
            this.MainGroupBox.Controls.Add(this.DescriptionTextBox);
            this.MainGroupBox.Controls.Add(this.DescriptonLabel);
            this.MainGroupBox.Controls.Add(this.PathLabel);
            this.MainGroupBox.Controls.Add(this.FileSizeLabel);
            this.MainGroupBox.Controls.Add(this.FileNameLabel);
            this.MainGroupBox.Location = new System.Drawing.Point(13, 6);
            this.MainGroupBox.Name = "MainGroupBox";
            this.MainGroupBox.Size = new System.Drawing.Size(342, 595);
            this.MainGroupBox.TabIndex = 0;
            this.MainGroupBox.TabStop = false;
            // 
            // URLTextBox
            // 
            this.URLTextBox.Location = new System.Drawing.Point(6, 369);
            this.URLTextBox.Name = "URLTextBox";
            this.URLTextBox.ReadOnly = true;
            this.URLTextBox.Size = new System.Drawing.Size(330, 20);
            this.URLTextBox.TabIndex = 13;
            // 
            // URLLabel
            // 
            this.URLLabel.Location = new System.Drawing.Point(6, 355);
            this.URLLabel.Name = "URLLabel";
            this.URLLabel.Size = new System.Drawing.Size(321, 22);
            this.URLLabel.TabIndex = 12;
            this.URLLabel.Text = "URL:";
            // 
            // InternalLinkTextBox
            // 
            this.InternalLinkTextBox.Location = new System.Drawing.Point(6, 322);
            this.InternalLinkTextBox.Name = "InternalLinkTextBox";
            this.InternalLinkTextBox.ReadOnly = true;
            this.InternalLinkTextBox.Size = new System.Drawing.Size(330, 20);
            this.InternalLinkTextBox.TabIndex = 11;
            // 
            // InternalLinkLabel
            // 
            this.InternalLinkLabel.Location = new System.Drawing.Point(6, 308);
            this.InternalLinkLabel.Name = "InternalLinkLabel";
            this.InternalLinkLabel.Size = new System.Drawing.Size(321, 22);
            this.InternalLinkLabel.TabIndex = 10;
            this.InternalLinkLabel.Text = "Interner Link:";
            // 
            // NotificationButton
            // 
            this.NotificationButton.Location = new System.Drawing.Point(6, 566);
            this.NotificationButton.Name = "NotificationButton";
            this.NotificationButton.Size = new System.Drawing.Size(146, 23);
            this.NotificationButton.TabIndex = 20;
            this.NotificationButton.Text = "Benachrichtigungen";
            this.NotificationButton.UseVisualStyleBackColor = true;
            this.NotificationButton.Click += new System.EventHandler(this.NotificationButtonClick);
            // 
            // FileNameTextBox
            // 
            this.FileNameTextBox.Location = new System.Drawing.Point(6, 31);
            this.FileNameTextBox.Name = "FileNameTextBox";
            this.FileNameTextBox.ReadOnly = true;
            this.FileNameTextBox.Size = new System.Drawing.Size(270, 20);
            this.FileNameTextBox.TabIndex = 1;
            // 
            // FileTypeLabel
            // 
            this.FileTypeLabel.Location = new System.Drawing.Point(6, 87);
            this.FileTypeLabel.Name = "FileTypeLabel";
            this.FileTypeLabel.Size = new System.Drawing.Size(317, 23);
            this.FileTypeLabel.TabIndex = 3;
            this.FileTypeLabel.Text = "Typ";
            // 
            // FileIconPictureBox
            // 
            this.FileIconPictureBox.Location = new System.Drawing.Point(295, 31);
            this.FileIconPictureBox.Name = "FileIconPictureBox";
            this.FileIconPictureBox.Size = new System.Drawing.Size(32, 32);
            this.FileIconPictureBox.TabIndex = 15;
            this.FileIconPictureBox.TabStop = false;
            // 
            // FileWriteableCheckBox
            // 
            this.FileWriteableCheckBox.Enabled = false;
            this.FileWriteableCheckBox.Location = new System.Drawing.Point(6, 529);
            this.FileWriteableCheckBox.Name = "FileWriteableCheckBox";
            this.FileWriteableCheckBox.Size = new System.Drawing.Size(321, 31);
            this.FileWriteableCheckBox.TabIndex = 19;
            this.FileWriteableCheckBox.Text = "Schreibrecht";
            this.FileWriteableCheckBox.UseVisualStyleBackColor = true;
            // 
            // FileReadableCheckBox
            // 
            this.FileReadableCheckBox.Enabled = false;
            this.FileReadableCheckBox.Location = new System.Drawing.Point(6, 507);
            this.FileReadableCheckBox.Name = "FileReadableCheckBox";
            this.FileReadableCheckBox.Size = new System.Drawing.Size(336, 28);
            this.FileReadableCheckBox.TabIndex = 18;
            this.FileReadableCheckBox.Text = "Leserecht";
            this.FileReadableCheckBox.UseVisualStyleBackColor = true;
            // 
            // PathTextBox
            // 
            this.PathTextBox.Location = new System.Drawing.Point(6, 275);
            this.PathTextBox.Name = "PathTextBox";
            this.PathTextBox.ReadOnly = true;
            this.PathTextBox.Size = new System.Drawing.Size(330, 20);
            this.PathTextBox.TabIndex = 9;
            // 
            // ChangeTimeLabel
            // 
            this.ChangeTimeLabel.Location = new System.Drawing.Point(6, 483);
            this.ChangeTimeLabel.Name = "ChangeTimeLabel";
            this.ChangeTimeLabel.Size = new System.Drawing.Size(321, 21);
            this.ChangeTimeLabel.TabIndex = 17;
            this.ChangeTimeLabel.Text = "Geändert am:";
            // 
            // ChagendUserLabel
            // 
            this.ChagendUserLabel.Location = new System.Drawing.Point(6, 462);
            this.ChagendUserLabel.Name = "ChagendUserLabel";
            this.ChagendUserLabel.Size = new System.Drawing.Size(321, 21);
            this.ChagendUserLabel.TabIndex = 16;
            this.ChagendUserLabel.Text = "Geändert von:";
            // 
            // CreationTimeLabel
            // 
            this.CreationTimeLabel.Location = new System.Drawing.Point(6, 430);
            this.CreationTimeLabel.Name = "CreationTimeLabel";
            this.CreationTimeLabel.Size = new System.Drawing.Size(321, 21);
            this.CreationTimeLabel.TabIndex = 15;
            this.CreationTimeLabel.Text = "Erstellt am:";
            // 
            // CreationUserLabel
            // 
            this.CreationUserLabel.Location = new System.Drawing.Point(6, 406);
            this.CreationUserLabel.Name = "CreationUserLabel";
            this.CreationUserLabel.Size = new System.Drawing.Size(321, 24);
            this.CreationUserLabel.TabIndex = 14;
            this.CreationUserLabel.Text = "Erstellt von:";
            // 
            // FileStorageLoginLabel
            // 
            this.FileStorageLoginLabel.Location = new System.Drawing.Point(6, 236);
            this.FileStorageLoginLabel.Name = "FileStorageLoginLabel";
            this.FileStorageLoginLabel.Size = new System.Drawing.Size(321, 23);
            this.FileStorageLoginLabel.TabIndex = 7;
            this.FileStorageLoginLabel.Text = "Dateiablage:";
            // 
            // SetDescriptionButton
            // 
            this.SetDescriptionButton.Enabled = false;
            this.SetDescriptionButton.Location = new System.Drawing.Point(163, 199);
            this.SetDescriptionButton.Name = "SetDescriptionButton";
            this.SetDescriptionButton.Size = new System.Drawing.Size(173, 23);
            this.SetDescriptionButton.TabIndex = 6;
            this.SetDescriptionButton.Text = "Beschreibung übernehmen";
            this.SetDescriptionButton.UseVisualStyleBackColor = true;
            this.SetDescriptionButton.Click += new System.EventHandler(this.SetDescriptionButtonClick);
            // 
            // DescriptionTextBox
            // 
            this.DescriptionTextBox.AcceptsReturn = true;
            this.DescriptionTextBox.Location = new System.Drawing.Point(6, 129);
            this.DescriptionTextBox.Multiline = true;
            this.DescriptionTextBox.Name = "DescriptionTextBox";
            this.DescriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DescriptionTextBox.Size = new System.Drawing.Size(330, 64);
            this.DescriptionTextBox.TabIndex = 5;
            // 
            // DescriptonLabel
            // 
            this.DescriptonLabel.Location = new System.Drawing.Point(6, 110);
            this.DescriptonLabel.Name = "DescriptonLabel";
            this.DescriptonLabel.Size = new System.Drawing.Size(82, 25);
            this.DescriptonLabel.TabIndex = 4;
            this.DescriptonLabel.Text = "Beschreibung";
            // 
            // PathLabel
            // 
            this.PathLabel.Location = new System.Drawing.Point(6, 259);
            this.PathLabel.Name = "PathLabel";
            this.PathLabel.Size = new System.Drawing.Size(321, 22);
            this.PathLabel.TabIndex = 8;
            this.PathLabel.Text = "Position";
            // 
            // FileSizeLabel
            // 
            this.FileSizeLabel.Location = new System.Drawing.Point(6, 64);
            this.FileSizeLabel.Name = "FileSizeLabel";
            this.FileSizeLabel.Size = new System.Drawing.Size(270, 23);
            this.FileSizeLabel.TabIndex = 2;
            this.FileSizeLabel.Text = "Größe:";
            // 
            // FileNameLabel
            // 
            this.FileNameLabel.AutoEllipsis = true;
            this.FileNameLabel.Location = new System.Drawing.Point(6, 16);
            this.FileNameLabel.Name = "FileNameLabel";
            this.FileNameLabel.Size = new System.Drawing.Size(247, 23);
            this.FileNameLabel.TabIndex = 0;
            this.FileNameLabel.Text = "Dateiname";
            // 
            // FileInformationForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 645);
            this.Controls.Add(this.MainGroupBox);
            this.Controls.Add(this.OkButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileInformationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dateiinformationen";
            this.MainGroupBox.ResumeLayout(false);
            this.MainGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FileIconPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;

            private System.Windows.Forms.Label URLLabel;
            private System.Windows.Forms.TextBox URLTextBox;
            private System.Windows.Forms.Label InternalLinkLabel;
            private System.Windows.Forms.TextBox InternalLinkTextBox;
            private System.Windows.Forms.Button NotificationButton;
            private System.Windows.Forms.TextBox FileNameTextBox;
            private System.Windows.Forms.Label FileTypeLabel;
            private System.Windows.Forms.PictureBox FileIconPictureBox;
            private System.Windows.Forms.TextBox PathTextBox;
            private System.Windows.Forms.CheckBox FileReadableCheckBox;
            private System.Windows.Forms.CheckBox FileWriteableCheckBox;
            private System.Windows.Forms.Label FileNameLabel;
            private System.Windows.Forms.Label FileSizeLabel;
            private System.Windows.Forms.Label PathLabel;
            private System.Windows.Forms.Label DescriptonLabel;
            private System.Windows.Forms.TextBox DescriptionTextBox;
            private System.Windows.Forms.Button SetDescriptionButton;
            private System.Windows.Forms.Label FileStorageLoginLabel;
            private System.Windows.Forms.Label CreationUserLabel;
            private System.Windows.Forms.Label CreationTimeLabel;
            private System.Windows.Forms.Label ChagendUserLabel;
            private System.Windows.Forms.Label ChangeTimeLabel;
            private System.Windows.Forms.GroupBox MainGroupBox;
            private System.Windows.Forms.Button OkButton;

        #endregion
    }
}
