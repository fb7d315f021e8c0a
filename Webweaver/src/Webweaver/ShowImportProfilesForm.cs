/*
 * Lists the names of found profile files and asks whether to import them. Each entry is shown as
 * its file name without the directory and without its last four characters, in a sorted list that
 * allows no selection. Both buttons carry a DialogResult (OK, Cancel) and only hide the form, so
 * the caller reads the answer from DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Collections;

namespace Webweaver
{
	/// <summary>
	/// Description of ShowImportProfilesForm.
	/// </summary>
	public class ShowImportProfilesForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label MainLabel;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.ListBox ProfilesListBox;

		public ShowImportProfilesForm(ArrayList ProfilesArrayList)
		{

			InitializeComponent();

			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(ShowImportProfilesForm));

			MainLabel.Text = resources.GetString("ShowImportProfilesForm.MainLabel.Text");

			OKButton.Text = resources.GetString("ShowImportProfilesForm.OKButton.Text");
			DismissButton.Text = resources.GetString("DismissButton.Text");

			this.Text = resources.GetString("ShowImportProfilesFormTitle.Text");


			for (int i=0; i<= ProfilesArrayList.Count -1; i++)
			{
				string ItemToAdd = System.IO.Path.GetFileName(ProfilesArrayList[i].ToString());

				ProfilesListBox.Items.Add(ItemToAdd.Substring(0, ItemToAdd.Length-4));

			}

		}
		void OKButtonClick(object sender, EventArgs e)
		{
			// The button's DialogResult already records OK; Hide only takes the form off screen.
			this.Hide();
		}
		void DismissButtonClick(object sender, EventArgs e)
		{
			this.Hide();
		}
		void ProfilesListBoxSelectedIndexChanged(object sender, EventArgs e)
		{

		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ProfilesListBox = new System.Windows.Forms.ListBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.MainLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// ProfilesListBox
			//
			this.ProfilesListBox.FormattingEnabled = true;
			this.ProfilesListBox.HorizontalScrollbar = true;
			this.ProfilesListBox.Location = new System.Drawing.Point(12, 62);
			this.ProfilesListBox.Name = "ProfilesListBox";
			this.ProfilesListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.ProfilesListBox.Size = new System.Drawing.Size(268, 160);
			this.ProfilesListBox.Sorted = true;
			this.ProfilesListBox.TabIndex = 1;
			this.ProfilesListBox.SelectedIndexChanged += new System.EventHandler(this.ProfilesListBoxSelectedIndexChanged);
			//
			// OKButton
			//
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(26, 240);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(93, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "Importieren";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			//
			// DismissButton
			//
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(169, 240);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(96, 23);
			this.DismissButton.TabIndex = 3;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			//
			// MainLabel
			//
			this.MainLabel.Location = new System.Drawing.Point(12, 9);
			this.MainLabel.Name = "MainLabel";
			this.MainLabel.Size = new System.Drawing.Size(268, 42);
			this.MainLabel.TabIndex = 0;
			this.MainLabel.Text = "Im gewünschten Pfad wurden folgende WebWeaver Desktop Profile gefunden. Sollen di" +
			"ese Profile in WebWeaver Desktop PE importiert werden?";
			//
			// ShowImportProfilesForm
			//
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(292, 275);
			this.Controls.Add(this.MainLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ProfilesListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowImportProfilesForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Gefundene Profile";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
