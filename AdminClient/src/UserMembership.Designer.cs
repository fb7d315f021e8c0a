namespace AdminClient {
partial class UserMembership {
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.ClassesGroupBox = new System.Windows.Forms.GroupBox();
		this.ClassesCheckedListBox = new System.Windows.Forms.CheckedListBox();
		this.GroupsGroupBox = new System.Windows.Forms.GroupBox();
		this.GroupsCheckedListBox = new System.Windows.Forms.CheckedListBox();
		this.OKButton = new System.Windows.Forms.Button();
		this.DismissButton = new System.Windows.Forms.Button();
		this.MemberGroupBox = new System.Windows.Forms.GroupBox();
		this.LoginLabel = new System.Windows.Forms.Label();
		this.ClassesGroupBox.SuspendLayout();
		this.GroupsGroupBox.SuspendLayout();
		this.MemberGroupBox.SuspendLayout();
		this.SuspendLayout();
		// 
		// ClassesGroupBox
		// 
		this.ClassesGroupBox.Controls.Add(this.ClassesCheckedListBox);
		this.ClassesGroupBox.Location = new System.Drawing.Point(12, 69);
		this.ClassesGroupBox.Name = "ClassesGroupBox";
		this.ClassesGroupBox.Size = new System.Drawing.Size(320, 265);
		this.ClassesGroupBox.TabIndex = 1;
		this.ClassesGroupBox.TabStop = false;
		this.ClassesGroupBox.Text = "Klassen";
		// 
		// ClassesCheckedListBox
		// 
		this.ClassesCheckedListBox.CheckOnClick = true;
		this.ClassesCheckedListBox.FormattingEnabled = true;
		this.ClassesCheckedListBox.HorizontalExtent = 500;
		this.ClassesCheckedListBox.HorizontalScrollbar = true;
		this.ClassesCheckedListBox.Location = new System.Drawing.Point(6, 15);
		this.ClassesCheckedListBox.Name = "ClassesCheckedListBox";
		this.ClassesCheckedListBox.Size = new System.Drawing.Size(308, 244);
		this.ClassesCheckedListBox.Sorted = true;
		this.ClassesCheckedListBox.TabIndex = 0;
		// 
		// GroupsGroupBox
		// 
		this.GroupsGroupBox.Controls.Add(this.GroupsCheckedListBox);
		this.GroupsGroupBox.Location = new System.Drawing.Point(348, 69);
		this.GroupsGroupBox.Name = "GroupsGroupBox";
		this.GroupsGroupBox.Size = new System.Drawing.Size(320, 265);
		this.GroupsGroupBox.TabIndex = 2;
		this.GroupsGroupBox.TabStop = false;
		this.GroupsGroupBox.Text = "Gruppen";
		// 
		// GroupsCheckedListBox
		// 
		this.GroupsCheckedListBox.CheckOnClick = true;
		this.GroupsCheckedListBox.FormattingEnabled = true;
		this.GroupsCheckedListBox.HorizontalExtent = 500;
		this.GroupsCheckedListBox.HorizontalScrollbar = true;
		this.GroupsCheckedListBox.Location = new System.Drawing.Point(6, 15);
		this.GroupsCheckedListBox.Name = "GroupsCheckedListBox";
		this.GroupsCheckedListBox.Size = new System.Drawing.Size(308, 244);
		this.GroupsCheckedListBox.Sorted = true;
		this.GroupsCheckedListBox.TabIndex = 0;
		// 
		// OKButton
		// 
		this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.OKButton.Location = new System.Drawing.Point(107, 351);
		this.OKButton.Name = "OKButton";
		this.OKButton.Size = new System.Drawing.Size(148, 23);
		this.OKButton.TabIndex = 3;
		this.OKButton.Text = "Ämderungen übernehmen";
		this.OKButton.UseVisualStyleBackColor = true;
		this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
		// 
		// DismissButton
		// 
		this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.DismissButton.Location = new System.Drawing.Point(427, 351);
		this.DismissButton.Name = "DismissButton";
		this.DismissButton.Size = new System.Drawing.Size(148, 23);
		this.DismissButton.TabIndex = 4;
		this.DismissButton.Text = "Abbrechen";
		this.DismissButton.UseVisualStyleBackColor = true;
		this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
		// 
		// MemberGroupBox
		// 
		this.MemberGroupBox.Controls.Add(this.LoginLabel);
		this.MemberGroupBox.Location = new System.Drawing.Point(12, 12);
		this.MemberGroupBox.Name = "MemberGroupBox";
		this.MemberGroupBox.Size = new System.Drawing.Size(656, 44);
		this.MemberGroupBox.TabIndex = 0;
		this.MemberGroupBox.TabStop = false;
		this.MemberGroupBox.Text = "Login";
		// 
		// LoginLabel
		// 
		this.LoginLabel.Location = new System.Drawing.Point(6, 14);
		this.LoginLabel.Name = "LoginLabel";
		this.LoginLabel.Size = new System.Drawing.Size(489, 23);
		this.LoginLabel.TabIndex = 0;
		this.LoginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// UserMembership
		// 
		this.AcceptButton = this.OKButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.DismissButton;
		this.ClientSize = new System.Drawing.Size(680, 396);
		this.Controls.Add(this.MemberGroupBox);
		this.Controls.Add(this.DismissButton);
		this.Controls.Add(this.OKButton);
		this.Controls.Add(this.GroupsGroupBox);
		this.Controls.Add(this.ClassesGroupBox);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "UserMembershipFormClass";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Mitgliedschaften";
		this.ClassesGroupBox.ResumeLayout(false);
		this.GroupsGroupBox.ResumeLayout(false);
		this.MemberGroupBox.ResumeLayout(false);
		this.ResumeLayout(false);

	}
}
}
