namespace AdminClient
{
	partial class SelectSeveralGroupsOrClasses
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
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for WinForms designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.SelectSeveralGroupsAndClassesLabel = new System.Windows.Forms.Label();
			this.GroupOrClassGroupBox = new System.Windows.Forms.GroupBox();
			this.GroupOrClassCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.SelectAll = new System.Windows.Forms.CheckBox();
			this.GroupOrClassGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(50, 421);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(178, 421);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(75, 23);
			this.DismissButton.TabIndex = 1;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// SelectSeveralGroupsAndClassesLabel
			// 
			this.SelectSeveralGroupsAndClassesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.SelectSeveralGroupsAndClassesLabel.Location = new System.Drawing.Point(6, 9);
			this.SelectSeveralGroupsAndClassesLabel.Name = "SelectSeveralGroupsAndClassesLabel";
			this.SelectSeveralGroupsAndClassesLabel.Size = new System.Drawing.Size(289, 50);
			this.SelectSeveralGroupsAndClassesLabel.TabIndex = 2;
			this.SelectSeveralGroupsAndClassesLabel.Text = "Bitte wählen sie die gewünschten Gruppen und Klassen aus, in die sie die markiert" +
			"en Mitglieder einfügen möchten.";
			// 
			// GroupOrClassGroupBox
			// 
			this.GroupOrClassGroupBox.Controls.Add(this.GroupOrClassCheckedListBox);
			this.GroupOrClassGroupBox.Location = new System.Drawing.Point(7, 62);
			this.GroupOrClassGroupBox.Name = "GroupOrClassGroupBox";
			this.GroupOrClassGroupBox.Size = new System.Drawing.Size(289, 326);
			this.GroupOrClassGroupBox.TabIndex = 3;
			this.GroupOrClassGroupBox.TabStop = false;
			// 
			// GroupOrClassCheckedListBox
			// 
			this.GroupOrClassCheckedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.GroupOrClassCheckedListBox.CheckOnClick = true;
			this.GroupOrClassCheckedListBox.FormattingEnabled = true;
			this.GroupOrClassCheckedListBox.Location = new System.Drawing.Point(6, 11);
			this.GroupOrClassCheckedListBox.Name = "GroupOrClassCheckedListBox";
			this.GroupOrClassCheckedListBox.Size = new System.Drawing.Size(276, 304);
			this.GroupOrClassCheckedListBox.TabIndex = 4;
			// 
			// SelectAll
			// 
			this.SelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.SelectAll.Location = new System.Drawing.Point(18, 394);
			this.SelectAll.Name = "SelectAll";
			this.SelectAll.Size = new System.Drawing.Size(97, 17);
			this.SelectAll.TabIndex = 5;
			this.SelectAll.Text = "Alle auswählen";
			this.SelectAll.UseVisualStyleBackColor = true;
			this.SelectAll.CheckedChanged += new System.EventHandler(this.selectAll_CheckedChanged);
			// 
			// SelectSeveralGroupsOrClasses
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(299, 448);
			this.ControlBox = false;
			this.Controls.Add(this.SelectAll);
			this.Controls.Add(this.GroupOrClassGroupBox);
			this.Controls.Add(this.SelectSeveralGroupsAndClassesLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "SelectSeveralGroupsOrClasses";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Gruppen und Klassen auswählen";
			this.GroupOrClassGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.CheckedListBox GroupOrClassCheckedListBox;
		private System.Windows.Forms.GroupBox GroupOrClassGroupBox;
		private System.Windows.Forms.Label SelectSeveralGroupsAndClassesLabel;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.CheckBox SelectAll;
	}
}
