namespace PimSync
{
	partial class GenerateDatabaseForm
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Die zu verwendenden Ressourcen bereinigen.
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
            this.OKButton = new System.Windows.Forms.Button();
            this.UseAutomaticDatabaseGenerationRadioButton = new System.Windows.Forms.RadioButton();
            this.NoDatabaseGenerationRadioButton = new System.Windows.Forms.RadioButton();
            this.SyncObjectsGroupBox = new System.Windows.Forms.GroupBox();
            this.NotesCheckBox = new System.Windows.Forms.CheckBox();
            this.TasksCheckBox = new System.Windows.Forms.CheckBox();
            this.CalendarCheckBox = new System.Windows.Forms.CheckBox();
            this.AdressesSyncObjectsCheckBox = new System.Windows.Forms.CheckBox();
            this.SyncObjectsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainLabel
            // 
            this.MainLabel.Location = new System.Drawing.Point(12, 9);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new System.Drawing.Size(423, 46);
            this.MainLabel.TabIndex = 0;
            this.MainLabel.Text = "Für Ihren Login existiert keine gültige Synchronisationsdatenbank. Falls Sie bere" +
                "its Objekte auf der Plattform und Ihrem PIM haben können Sie die Datenbank auto" +
                "matisch generiern lassen.";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(164, 238);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(97, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // UseAutomaticDatabaseGenerationRadioButton
            // 
            this.UseAutomaticDatabaseGenerationRadioButton.Location = new System.Drawing.Point(12, 88);
            this.UseAutomaticDatabaseGenerationRadioButton.Name = "UseAutomaticDatabaseGenerationRadioButton";
            this.UseAutomaticDatabaseGenerationRadioButton.Size = new System.Drawing.Size(423, 24);
            this.UseAutomaticDatabaseGenerationRadioButton.TabIndex = 2;
            this.UseAutomaticDatabaseGenerationRadioButton.Text = "Automatisch Synchronisationsdatenbank generieren";
            this.UseAutomaticDatabaseGenerationRadioButton.UseVisualStyleBackColor = true;
            this.UseAutomaticDatabaseGenerationRadioButton.CheckedChanged += new System.EventHandler(this.UseAutomaticDatabaseGenerationRadioButtonCheckedChanged);
            // 
            // NoDatabaseGenerationRadioButton
            // 
            this.NoDatabaseGenerationRadioButton.Checked = true;
            this.NoDatabaseGenerationRadioButton.Location = new System.Drawing.Point(12, 58);
            this.NoDatabaseGenerationRadioButton.Name = "NoDatabaseGenerationRadioButton";
            this.NoDatabaseGenerationRadioButton.Size = new System.Drawing.Size(423, 24);
            this.NoDatabaseGenerationRadioButton.TabIndex = 3;
            this.NoDatabaseGenerationRadioButton.TabStop = true;
            this.NoDatabaseGenerationRadioButton.Text = "Keine Datenbank generieren";
            this.NoDatabaseGenerationRadioButton.UseVisualStyleBackColor = true;
            // 
            // SyncObjectsGroupBox
            // 
            this.SyncObjectsGroupBox.Controls.Add(this.NotesCheckBox);
            this.SyncObjectsGroupBox.Controls.Add(this.TasksCheckBox);
            this.SyncObjectsGroupBox.Controls.Add(this.CalendarCheckBox);
            this.SyncObjectsGroupBox.Controls.Add(this.AdressesSyncObjectsCheckBox);
            this.SyncObjectsGroupBox.Enabled = false;
            this.SyncObjectsGroupBox.Location = new System.Drawing.Point(28, 118);
            this.SyncObjectsGroupBox.Name = "SyncObjectsGroupBox";
            this.SyncObjectsGroupBox.Size = new System.Drawing.Size(407, 105);
            this.SyncObjectsGroupBox.TabIndex = 4;
            this.SyncObjectsGroupBox.TabStop = false;
            this.SyncObjectsGroupBox.Text = "Synchronisationsobjekte";
            // 
            // NotesCheckBox
            // 
            this.NotesCheckBox.Checked = true;
            this.NotesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.NotesCheckBox.Location = new System.Drawing.Point(6, 59);
            this.NotesCheckBox.Name = "NotesCheckBox";
            this.NotesCheckBox.Size = new System.Drawing.Size(395, 21);
            this.NotesCheckBox.TabIndex = 3;
            this.NotesCheckBox.Text = "Notizen";
            this.NotesCheckBox.UseVisualStyleBackColor = true;
            // 
            // TasksCheckBox
            // 
            this.TasksCheckBox.Checked = true;
            this.TasksCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.TasksCheckBox.Location = new System.Drawing.Point(6, 75);
            this.TasksCheckBox.Name = "TasksCheckBox";
            this.TasksCheckBox.Size = new System.Drawing.Size(395, 24);
            this.TasksCheckBox.TabIndex = 2;
            this.TasksCheckBox.Text = "Aufgaben";
            this.TasksCheckBox.UseVisualStyleBackColor = true;
            // 
            // CalendarCheckBox
            // 
            this.CalendarCheckBox.Checked = true;
            this.CalendarCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CalendarCheckBox.Location = new System.Drawing.Point(6, 38);
            this.CalendarCheckBox.Name = "CalendarCheckBox";
            this.CalendarCheckBox.Size = new System.Drawing.Size(395, 24);
            this.CalendarCheckBox.TabIndex = 1;
            this.CalendarCheckBox.Text = "Kalender";
            this.CalendarCheckBox.UseVisualStyleBackColor = true;
            // 
            // AdressesSyncObjectsCheckBox
            // 
            this.AdressesSyncObjectsCheckBox.Checked = true;
            this.AdressesSyncObjectsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AdressesSyncObjectsCheckBox.Location = new System.Drawing.Point(6, 19);
            this.AdressesSyncObjectsCheckBox.Name = "AdressesSyncObjectsCheckBox";
            this.AdressesSyncObjectsCheckBox.Size = new System.Drawing.Size(395, 24);
            this.AdressesSyncObjectsCheckBox.TabIndex = 0;
            this.AdressesSyncObjectsCheckBox.Text = "Adressen";
            this.AdressesSyncObjectsCheckBox.UseVisualStyleBackColor = true;
            // 
            // GenerateDatabaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(447, 272);
            this.Controls.Add(this.SyncObjectsGroupBox);
            this.Controls.Add(this.NoDatabaseGenerationRadioButton);
            this.Controls.Add(this.UseAutomaticDatabaseGenerationRadioButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.MainLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenerateDatabaseForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Automatische Generierung der Sync-Datenbank";
            this.SyncObjectsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion
        public System.Windows.Forms.CheckBox AdressesSyncObjectsCheckBox;
		public System.Windows.Forms.CheckBox CalendarCheckBox;
		public System.Windows.Forms.CheckBox TasksCheckBox;
		public System.Windows.Forms.CheckBox NotesCheckBox;
		private System.Windows.Forms.GroupBox SyncObjectsGroupBox;
		private System.Windows.Forms.RadioButton NoDatabaseGenerationRadioButton;
		public System.Windows.Forms.RadioButton UseAutomaticDatabaseGenerationRadioButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Label MainLabel;
	}
}
