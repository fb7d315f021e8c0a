using System.ComponentModel;
using System.Collections.Generic;

namespace AdminClient
{
	partial class ShowMatchingPersonsDialog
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
		    this.MainLabel = new System.Windows.Forms.Label();
		    this.TeacherGroupBox = new System.Windows.Forms.GroupBox();
		    this.TeacherListView = new System.Windows.Forms.ListView();
		    this.PlattformNameColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.EventColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.FileTableNameColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.OKButton = new System.Windows.Forms.Button();
		    this.DismissButton = new System.Windows.Forms.Button();
		    this.PupilGroupBox = new System.Windows.Forms.GroupBox();
		    this.PupilListView = new System.Windows.Forms.ListView();
		    this.FoundPupilColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.PupilEventColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.FileTablePupilColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.SkipTeacher = new System.Windows.Forms.CheckBox();
		    this.SkipPupil = new System.Windows.Forms.CheckBox();
		    this.TeacherGroupBox.SuspendLayout();
		    this.PupilGroupBox.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // MainLabel
		    // 
		    this.MainLabel.Location = new System.Drawing.Point(12, 9);
		    this.MainLabel.Name = "MainLabel";
		    this.MainLabel.Size = new System.Drawing.Size(419, 45);
		    this.MainLabel.TabIndex = 0;
		    // 
		    // TeacherGroupBox
		    // 
		    this.TeacherGroupBox.Controls.Add(this.TeacherListView);
		    this.TeacherGroupBox.Location = new System.Drawing.Point(11, 57);
		    this.TeacherGroupBox.Name = "TeacherGroupBox";
		    this.TeacherGroupBox.Size = new System.Drawing.Size(576, 142);
		    this.TeacherGroupBox.TabIndex = 1;
		    this.TeacherGroupBox.TabStop = false;
		    this.TeacherGroupBox.Text = "Lehrer";
		    // 
		    // TeacherListView
		    // 
		    this.TeacherListView.CheckBoxes = true;
		    this.TeacherListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PlattformNameColumnHeader,
            this.EventColumnHeader,
            this.FileTableNameColumnHeader});
		    this.TeacherListView.Location = new System.Drawing.Point(6, 19);
		    this.TeacherListView.Name = "TeacherListView";
		    this.TeacherListView.Size = new System.Drawing.Size(570, 123);
		    this.TeacherListView.TabIndex = 0;
		    this.TeacherListView.UseCompatibleStateImageBehavior = false;
		    this.TeacherListView.View = System.Windows.Forms.View.Details;
		    // 
		    // PlattformNameColumnHeader
		    // 
		    this.PlattformNameColumnHeader.Text = "Plattform";
		    this.PlattformNameColumnHeader.Width = 265;
		    // 
		    // EventColumnHeader
		    // 
		    this.EventColumnHeader.Text = " ";
		    this.EventColumnHeader.Width = 40;
		    // 
		    // FileTableNameColumnHeader
		    // 
		    this.FileTableNameColumnHeader.Text = "Synchronisationsdatei";
		    this.FileTableNameColumnHeader.Width = 265;
		    // 
		    // OKButton
		    // 
		    this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		    this.OKButton.Location = new System.Drawing.Point(127, 481);
		    this.OKButton.Name = "OKButton";
		    this.OKButton.Size = new System.Drawing.Size(111, 23);
		    this.OKButton.TabIndex = 2;
		    this.OKButton.Text = "Fortfahren";
		    this.OKButton.UseVisualStyleBackColor = true;
		    this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
		    // 
		    // DismissButton
		    // 
		    this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		    this.DismissButton.Location = new System.Drawing.Point(357, 481);
		    this.DismissButton.Name = "DismissButton";
		    this.DismissButton.Size = new System.Drawing.Size(111, 23);
		    this.DismissButton.TabIndex = 3;
		    this.DismissButton.Text = "Abbrechen";
		    this.DismissButton.UseVisualStyleBackColor = true;
		    this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
		    // 
		    // PupilGroupBox
		    // 
		    this.PupilGroupBox.Controls.Add(this.PupilListView);
		    this.PupilGroupBox.Location = new System.Drawing.Point(11, 230);
		    this.PupilGroupBox.Name = "PupilGroupBox";
		    this.PupilGroupBox.Size = new System.Drawing.Size(576, 196);
		    this.PupilGroupBox.TabIndex = 4;
		    this.PupilGroupBox.TabStop = false;
		    this.PupilGroupBox.Text = "Schüler";
		    // 
		    // PupilListView
		    // 
		    this.PupilListView.CheckBoxes = true;
		    this.PupilListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FoundPupilColumnHeader,
            this.PupilEventColumnHeader,
            this.FileTablePupilColumnHeader});
		    this.PupilListView.Location = new System.Drawing.Point(6, 19);
		    this.PupilListView.Name = "PupilListView";
		    this.PupilListView.Size = new System.Drawing.Size(570, 171);
		    this.PupilListView.TabIndex = 0;
		    this.PupilListView.UseCompatibleStateImageBehavior = false;
		    this.PupilListView.View = System.Windows.Forms.View.Details;
		    // 
		    // FoundPupilColumnHeader
		    // 
		    this.FoundPupilColumnHeader.Text = "Plattform";
		    this.FoundPupilColumnHeader.Width = 265;
		    // 
		    // PupilEventColumnHeader
		    // 
		    this.PupilEventColumnHeader.Text = " ";
		    this.PupilEventColumnHeader.Width = 40;
		    // 
		    // FileTablePupilColumnHeader
		    // 
		    this.FileTablePupilColumnHeader.Text = "Synchronisationsdatei";
		    this.FileTablePupilColumnHeader.Width = 265;
		    // 
		    // SkipTeacher
		    // 
		    this.SkipTeacher.Location = new System.Drawing.Point(24, 205);
		    this.SkipTeacher.Name = "SkipTeacher";
		    this.SkipTeacher.Size = new System.Drawing.Size(231, 17);
		    this.SkipTeacher.TabIndex = 7;
		    this.SkipTeacher.Text = "Lehrer von der Synchronisation ausnehmen";
		    this.SkipTeacher.UseVisualStyleBackColor = true;
		    this.SkipTeacher.CheckedChanged += new System.EventHandler(this.SkipTeacher_CheckedChanged);
		    // 
		    // SkipPupil
		    // 
		    this.SkipPupil.Location = new System.Drawing.Point(24, 429);
		    this.SkipPupil.Name = "SkipPupil";
		    this.SkipPupil.Size = new System.Drawing.Size(237, 17);
		    this.SkipPupil.TabIndex = 8;
		    this.SkipPupil.Text = "Schüler von der Synchronisation ausnehmen";
		    this.SkipPupil.UseVisualStyleBackColor = true;
		    // 
		    // ShowMatchingPersonsDialog
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.AutoScroll = true;
		    this.ClientSize = new System.Drawing.Size(594, 565);
		    this.Controls.Add(this.SkipPupil);
		    this.Controls.Add(this.SkipTeacher);
		    this.Controls.Add(this.PupilGroupBox);
		    this.Controls.Add(this.DismissButton);
		    this.Controls.Add(this.OKButton);
		    this.Controls.Add(this.TeacherGroupBox);
		    this.Controls.Add(this.MainLabel);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.Name = "ShowMatchingPersonsDialog";
		    this.ShowIcon = false;
		    this.ShowInTaskbar = false;
		    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		    this.Text = "Personen verbinden";
		    this.TeacherGroupBox.ResumeLayout(false);
		    this.PupilGroupBox.ResumeLayout(false);
		    this.ResumeLayout(false);
		    this.PerformLayout();

		}


		#endregion

		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.ColumnHeader EventColumnHeader;
		private System.Windows.Forms.ColumnHeader FileTableNameColumnHeader;
		private System.Windows.Forms.ColumnHeader FileTablePupilColumnHeader;
		private System.Windows.Forms.ColumnHeader FoundPupilColumnHeader;
		private System.Windows.Forms.ColumnHeader PlattformNameColumnHeader;
		private System.Windows.Forms.ColumnHeader PupilEventColumnHeader;
		private System.Windows.Forms.GroupBox PupilGroupBox;
		private System.Windows.Forms.GroupBox TeacherGroupBox;
		private System.Windows.Forms.Label MainLabel;
		private System.Windows.Forms.ListView PupilListView;
		private System.Windows.Forms.ListView TeacherListView;
        private System.Windows.Forms.CheckBox SkipTeacher;
		private System.Windows.Forms.CheckBox SkipPupil;

	}
}
