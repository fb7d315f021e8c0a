namespace Filestorage
{
	partial class RootFolderInformationForm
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.NotificationsButton = new System.Windows.Forms.Button();
			this.MemberRightLabel = new System.Windows.Forms.Label();
			this.FreeQuotaLabel = new System.Windows.Forms.Label();
			this.UsedQoutaLabel = new System.Windows.Forms.Label();
			this.MaxQoutaLabel = new System.Windows.Forms.Label();
			this.RoleLabel = new System.Windows.Forms.Label();
			this.RealNameLabel = new System.Windows.Forms.Label();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.MainGroupBox.SuspendLayout();
			this.SuspendLayout();
			//
			// NotificationsButton
			//
			this.NotificationsButton.Enabled = false;
			this.NotificationsButton.Location = new System.Drawing.Point(6, 229);
			this.NotificationsButton.Name = "NotificationsButton";
			this.NotificationsButton.Size = new System.Drawing.Size(154, 23);
			this.NotificationsButton.TabIndex = 7;
			this.NotificationsButton.Text = "Benachrichtigungen";
			this.NotificationsButton.UseVisualStyleBackColor = true;
			this.NotificationsButton.Click += new System.EventHandler(this.NotificationsButtonClick);
			//
			// MemberRightLabel
			//
			this.MemberRightLabel.Location = new System.Drawing.Point(6, 191);
			this.MemberRightLabel.Name = "MemberRightLabel";
			this.MemberRightLabel.Size = new System.Drawing.Size(288, 23);
			this.MemberRightLabel.TabIndex = 6;
			this.MemberRightLabel.Text = "Mitgliedsrecht";
			//
			// FreeQuotaLabel
			//
			this.FreeQuotaLabel.Location = new System.Drawing.Point(6, 156);
			this.FreeQuotaLabel.Name = "FreeQuotaLabel";
			this.FreeQuotaLabel.Size = new System.Drawing.Size(288, 23);
			this.FreeQuotaLabel.TabIndex = 5;
			this.FreeQuotaLabel.Text = "Frei";
			//
			// UsedQoutaLabel
			//
			this.UsedQoutaLabel.Location = new System.Drawing.Point(6, 133);
			this.UsedQoutaLabel.Name = "UsedQoutaLabel";
			this.UsedQoutaLabel.Size = new System.Drawing.Size(288, 23);
			this.UsedQoutaLabel.TabIndex = 4;
			this.UsedQoutaLabel.Text = "Benutzt";
			//
			// MaxQoutaLabel
			//
			this.MaxQoutaLabel.Location = new System.Drawing.Point(6, 110);
			this.MaxQoutaLabel.Name = "MaxQoutaLabel";
			this.MaxQoutaLabel.Size = new System.Drawing.Size(288, 23);
			this.MaxQoutaLabel.TabIndex = 3;
			this.MaxQoutaLabel.Text = "Maximale Größe";
			//
			// RoleLabel
			//
			this.RoleLabel.Location = new System.Drawing.Point(6, 75);
			this.RoleLabel.Name = "RoleLabel";
			this.RoleLabel.Size = new System.Drawing.Size(288, 23);
			this.RoleLabel.TabIndex = 2;
			this.RoleLabel.Text = "Rolle";
			//
			// RealNameLabel
			//
			this.RealNameLabel.Location = new System.Drawing.Point(6, 52);
			this.RealNameLabel.Name = "RealNameLabel";
			this.RealNameLabel.Size = new System.Drawing.Size(288, 23);
			this.RealNameLabel.TabIndex = 1;
			this.RealNameLabel.Text = "Name:";
			//
			// LoginLabel
			//
			this.LoginLabel.Location = new System.Drawing.Point(6, 29);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(288, 23);
			this.LoginLabel.TabIndex = 0;
			this.LoginLabel.Text = "Login";
			//
			// MainGroupBox
			//
			this.MainGroupBox.Controls.Add(this.NotificationsButton);
			this.MainGroupBox.Controls.Add(this.MemberRightLabel);
			this.MainGroupBox.Controls.Add(this.FreeQuotaLabel);
			this.MainGroupBox.Controls.Add(this.UsedQoutaLabel);
			this.MainGroupBox.Controls.Add(this.MaxQoutaLabel);
			this.MainGroupBox.Controls.Add(this.RoleLabel);
			this.MainGroupBox.Controls.Add(this.RealNameLabel);
			this.MainGroupBox.Controls.Add(this.LoginLabel);
			this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(300, 266);
			this.MainGroupBox.TabIndex = 1;
			this.MainGroupBox.TabStop = false;
			this.MainGroupBox.Text = "Dateiablage";
			//
			// OKButton
			//
			this.OKButton.Location = new System.Drawing.Point(115, 284);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			//
			// RootFolderInformationForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(324, 315);
			this.Controls.Add(this.MainGroupBox);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RootFolderInformationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Informationen zur Dateiablage";
			this.MainGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button NotificationsButton;
		private System.Windows.Forms.Label MemberRightLabel;
		private System.Windows.Forms.Label LoginLabel;
		private System.Windows.Forms.Label RealNameLabel;
		private System.Windows.Forms.Label RoleLabel;
		private System.Windows.Forms.Label MaxQoutaLabel;
		private System.Windows.Forms.Label UsedQoutaLabel;
		private System.Windows.Forms.Label FreeQuotaLabel;
		private System.Windows.Forms.GroupBox MainGroupBox;
		private System.Windows.Forms.Button OKButton;
	}
}
