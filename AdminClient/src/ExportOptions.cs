/*
 * Gathers the administrator's choices for exporting the member list. Three radio buttons in one
 * group box pick the export mode, and a check box adds role membership. Callers read the public
 * controls and ExportShownMemberList after the dialog closes. The OK and dismiss buttons only hide
 * the form, and their DialogResult values report which one was pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MideTec;

namespace AdminClient
{
	/// <summary>
	/// ExportOptions is a quite simple dialog. It asks the administrator how the member list
	/// should be exported: all members into one file, the currently shown members into one file,
	/// or all members in the institution structure.
	/// </summary >
	public class ExportOptions : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Button DismissButton;
		private Button OKButton;
		public RadioButton ExportMembersInInstitutionStructureRadioButton;
		public RadioButton ExportShownMembersIntoOneFileRadioButton;
		public CheckBox ExportRoleCheckBox;
		public RadioButton ExportAllMembersInSingleFileRadioButton;
		private GroupBox MainGroupBox;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Designer
		/// <summary>
		/// Sharing one group box is what makes the three radio buttons mutually exclusive. The
		/// check box sits among them but takes no part in that exclusion. AcceptButton and
		/// CancelButton map Enter and Esc to the OK and dismiss buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
			this.ExportMembersInInstitutionStructureRadioButton = new System.Windows.Forms.RadioButton();
			this.ExportShownMembersIntoOneFileRadioButton = new System.Windows.Forms.RadioButton();
			this.ExportRoleCheckBox = new System.Windows.Forms.CheckBox();
			this.ExportAllMembersInSingleFileRadioButton = new System.Windows.Forms.RadioButton();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.MainGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainGroupBox
			// 
			this.MainGroupBox.Controls.Add( this.ExportMembersInInstitutionStructureRadioButton );
			this.MainGroupBox.Controls.Add( this.ExportShownMembersIntoOneFileRadioButton );
			this.MainGroupBox.Controls.Add( this.ExportRoleCheckBox );
			this.MainGroupBox.Controls.Add( this.ExportAllMembersInSingleFileRadioButton );
			this.MainGroupBox.Location = new System.Drawing.Point( 12, 12 );
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size( 335, 143 );
			this.MainGroupBox.TabIndex = 0;
			this.MainGroupBox.TabStop = false;
			this.MainGroupBox.Text = "Optionen";
			// 
			// ExportMembersInInstitutionStructureRadioButton
			// 
			this.ExportMembersInInstitutionStructureRadioButton.Location = new System.Drawing.Point( 6, 109 );
			this.ExportMembersInInstitutionStructureRadioButton.Name = "ExportMembersInInstitutionStructureRadioButton";
			this.ExportMembersInInstitutionStructureRadioButton.Size = new System.Drawing.Size( 323, 24 );
			this.ExportMembersInInstitutionStructureRadioButton.TabIndex = 3;
			this.ExportMembersInInstitutionStructureRadioButton.Text = "Alle Mitglieder in der Institutionsstruktur exportieren";
			this.ExportMembersInInstitutionStructureRadioButton.UseVisualStyleBackColor = true;
			// 
			// ExportShownMembersIntoOneFileRadioButton
			// 
			this.ExportShownMembersIntoOneFileRadioButton.Location = new System.Drawing.Point( 6, 79 );
			this.ExportShownMembersIntoOneFileRadioButton.Name = "ExportShownMembersIntoOneFileRadioButton";
			this.ExportShownMembersIntoOneFileRadioButton.Size = new System.Drawing.Size( 323, 24 );
			this.ExportShownMembersIntoOneFileRadioButton.TabIndex = 2;
			this.ExportShownMembersIntoOneFileRadioButton.Text = "Aktuell angezeigte Mitgliederliste in eine Datei exportieren";
			this.ExportShownMembersIntoOneFileRadioButton.UseVisualStyleBackColor = true;
			this.ExportShownMembersIntoOneFileRadioButton.CheckedChanged += new System.EventHandler( this.ExportShownMembersIntoOneFileRadioButtonCheckedChanged );
			// 
			// ExportRoleCheckBox
			// 
			this.ExportRoleCheckBox.Location = new System.Drawing.Point( 24, 49 );
			this.ExportRoleCheckBox.Name = "ExportRoleCheckBox";
			this.ExportRoleCheckBox.Size = new System.Drawing.Size( 305, 24 );
			this.ExportRoleCheckBox.TabIndex = 1;
			this.ExportRoleCheckBox.Text = "Rollenzugehörigkeit in Datei eintragen";
			this.ExportRoleCheckBox.UseVisualStyleBackColor = true;
			// 
			// ExportAllMembersInSingleFileRadioButton
			// 
			this.ExportAllMembersInSingleFileRadioButton.Checked = true;
			this.ExportAllMembersInSingleFileRadioButton.Location = new System.Drawing.Point( 6, 19 );
			this.ExportAllMembersInSingleFileRadioButton.Name = "ExportAllMembersInSingleFileRadioButton";
			this.ExportAllMembersInSingleFileRadioButton.Size = new System.Drawing.Size( 323, 24 );
			this.ExportAllMembersInSingleFileRadioButton.TabIndex = 0;
			this.ExportAllMembersInSingleFileRadioButton.TabStop = true;
			this.ExportAllMembersInSingleFileRadioButton.Text = "Alle Mitglieder in eine Datei exportieren";
			this.ExportAllMembersInSingleFileRadioButton.UseVisualStyleBackColor = true;
			this.ExportAllMembersInSingleFileRadioButton.CheckedChanged += new System.EventHandler( this.ExportAllMembersInSingleFileRadioButtonCheckedChanged );
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point( 51, 172 );
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size( 90, 23 );
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler( this.OKButtonClick );
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point( 212, 172 );
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size( 90, 23 );
			this.DismissButton.TabIndex = 2;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler( this.DismissButtonClick );
			// 
			// ExportOptionsForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size( 359, 209 );
			this.Controls.Add( this.DismissButton );
			this.Controls.Add( this.OKButton );
			this.Controls.Add( this.MainGroupBox );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportOptionsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mitgliederliste exportieren";
			this.MainGroupBox.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion

		/// <summary>
		/// Callers can set this too, but any later change to the shown-members radio button
		/// overwrites it.
		/// </summary>
		public bool ExportShownMemberList { get; set; }
		public ExportOptions()
		{
			InitializeComponent();
			// This must follow InitializeComponent, which creates the controls; these resource
			// strings replace the designer's fixed labels.
			MainGroupBox.Text = WebweaverResources.GetString( "Admin.ExportOptionsForm.GroupBox.Text" );
			ExportAllMembersInSingleFileRadioButton.Text = WebweaverResources.GetString( "ExportAllMembersInSingleFileRadioButton.Text" );
			ExportRoleCheckBox.Text = WebweaverResources.GetString( "ExportRoleCheckBox.Text" );
			ExportMembersInInstitutionStructureRadioButton.Text = WebweaverResources.GetString( "ExportMembersInInstitutionStructureRadioButton.Text" );
			ExportShownMembersIntoOneFileRadioButton.Text = WebweaverResources.GetString( "Admin.ExportOptionsForm.ExportShownMembersIntoOneFileCheckBox.Text" );
			OKButton.Text = WebweaverResources.GetString( "Admin.ExportOptions.OkButton.Text" );
			DismissButton.Text = WebweaverResources.GetString( "DismissButton.Text" );
			Text = WebweaverResources.GetString( "Admin.ExportOptionsTitle.Text" );
		}
		void ExportAllMembersInSingleFileRadioButtonCheckedChanged( object sender, EventArgs e )
		{
			// The handler runs on both check and uncheck, so the role option is enabled only while
			// the all-in-one-file choice is selected; that choice starts checked, so the box
			// starts enabled.
			ExportRoleCheckBox.Enabled = ExportAllMembersInSingleFileRadioButton.Checked;
		}
		void ExportShownMembersIntoOneFileRadioButtonCheckedChanged( object sender, EventArgs e )
		{
			// This stays false until the shown-members choice is picked, and it falls back to
			// false when another choice is selected.
			ExportShownMemberList = ExportShownMembersIntoOneFileRadioButton.Checked;
		}

		void OKButtonClick( object sender, EventArgs e )
		{
			// Pending messages are processed so the hidden dialog's area repaints before the
			// caller continues.
			Hide();
			Application.DoEvents();
		}
		void DismissButtonClick( object sender, EventArgs e )
		{
			Hide();
			// The Cancel DialogResult set in InitializeComponent is the only difference from
			// OKButtonClick.
			Application.DoEvents();
		}
	}
}
