/*
 * Dialog for choosing how members are exported: all members into one file (optionally with role
 * membership), the shown list into one file, or members in the institution structure. The
 * constructor builds the controls and then loads localized texts. Callers read the public controls
 * and ExportShownMemberList after the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using System.Net.Mail;
using System.Drawing;

namespace AdminClient
{
	public class ExportOptionsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		public System.Windows.Forms.RadioButton ExportMembersInInstitutionStructureRadioButton;
		public System.Windows.Forms.RadioButton ExportShownMembersIntoOneFileRadioButton;
		public System.Windows.Forms.CheckBox ExportRoleCheckBox;
		public System.Windows.Forms.RadioButton ExportAllMembersInSingleFileRadioButton;
		private System.Windows.Forms.GroupBox MainGroupBox;
		
		/// <summary>
		/// Tracks whether the shown-list option is checked. Its CheckedChanged handler keeps it in
		/// step, and it stays false until that option is chosen.
		/// </summary>
		public bool ExportShownMemberList=false;
		
		private System.ComponentModel.IContainer components=null;
		
		/// <summary>
		/// Creator method for the ExportOptionsForm. 	
		/// </summary>
		public ExportOptionsForm()
		{
			 	
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			//
			// get all string resources 
			//
			Webweaver.WebweaverResourcesClass resources=new Webweaver.WebweaverResourcesClass(typeof(ExportOptionsForm));
			// These lookups run after InitializeComponent, so they overwrite the designer's
			// built-in texts.
			MainGroupBox.Text=resources.GetString("Admin.ExportOptionsForm.GroupBox.Text");
			
			ExportAllMembersInSingleFileRadioButton.Text=resources.GetString("ExportAllMembersInSingleFileRadioButton.Text");
			ExportRoleCheckBox.Text=resources.GetString("ExportRoleCheckBox.Text");
			ExportMembersInInstitutionStructureRadioButton.Text=resources.GetString("ExportMembersInInstitutionStructureRadioButton.Text");
			ExportShownMembersIntoOneFileRadioButton.Text=resources.GetString("Admin.ExportOptionsForm.ExportShownMembersIntoOneFileCheckBox.Text");

			OKButton.Text=resources.GetString("Admin.ExportOptions.OkButton.Text");
			DismissButton.Text=resources.GetString("DismissButton.Text");
			this.Text=resources.GetString("Admin.ExportOptionsTitle.Text");

			
	
		}
		/// <summary>
		/// The role checkbox only applies to the all-in-one-file export, so it is enabled only
		/// while that option is checked. The option starts checked, so the box starts enabled.
		/// </summary>
		private void ExportAllMembersInSingleFileRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			if (ExportAllMembersInSingleFileRadioButton.Checked.Equals(true))
			{
			      ExportRoleCheckBox.Enabled=true;
			

			} else
			{
			      ExportRoleCheckBox.Enabled=false;
			}
		}
		private void ExportShownMembersIntoOneFileRadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			if (ExportShownMembersIntoOneFileRadioButton.Checked.Equals(true))
			{
				ExportShownMemberList=true;
			} 
			else 
			{
				ExportShownMemberList=false;
					
			}
		}
		/// <summary>
		/// Hiding instead of disposing keeps the control states readable by the caller. The
		/// button's DialogResult reports OK.
		/// </summary>
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			//
			// hide window and WAIT
			//
			this.Hide();
		}

		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			//
			// hide window again and WAIT
			//
		 	this.Hide();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Designer layout: wires the CheckedChanged and Click handlers and makes OK and Dismiss
		/// the Accept and Cancel buttons, so Enter and Esc trigger them.
		/// </summary>
		private void InitializeComponent()
		{
			this.MainGroupBox=new System.Windows.Forms.GroupBox();
			this.ExportMembersInInstitutionStructureRadioButton=new System.Windows.Forms.RadioButton();
			this.ExportShownMembersIntoOneFileRadioButton=new System.Windows.Forms.RadioButton();
			this.ExportRoleCheckBox=new System.Windows.Forms.CheckBox();
			this.ExportAllMembersInSingleFileRadioButton=new System.Windows.Forms.RadioButton();
			this.OKButton=new System.Windows.Forms.Button();
			this.DismissButton=new System.Windows.Forms.Button();
			this.MainGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainGroupBox
			// 
			this.MainGroupBox.Controls.Add(this.ExportMembersInInstitutionStructureRadioButton);
			this.MainGroupBox.Controls.Add(this.ExportShownMembersIntoOneFileRadioButton);
			this.MainGroupBox.Controls.Add(this.ExportRoleCheckBox);
			this.MainGroupBox.Controls.Add(this.ExportAllMembersInSingleFileRadioButton);
			this.MainGroupBox.Location=new System.Drawing.Point(12, 12);
			this.MainGroupBox.Name="MainGroupBox";
			this.MainGroupBox.Size=new System.Drawing.Size(335, 143);
			this.MainGroupBox.TabIndex=0;
			this.MainGroupBox.TabStop=false;
			this.MainGroupBox.Text="Optionen";
			// 
			// ExportMembersInInstitutionStructureRadioButton
			// 
			this.ExportMembersInInstitutionStructureRadioButton.Location=new System.Drawing.Point(6, 109);
			this.ExportMembersInInstitutionStructureRadioButton.Name="ExportMembersInInstitutionStructureRadioButton";
			this.ExportMembersInInstitutionStructureRadioButton.Size=new System.Drawing.Size(323, 24);
			this.ExportMembersInInstitutionStructureRadioButton.TabIndex=3;
			this.ExportMembersInInstitutionStructureRadioButton.Text="Alle Mitglieder in der Institutionsstruktur exportieren";
			this.ExportMembersInInstitutionStructureRadioButton.UseVisualStyleBackColor=true;
			// 
			// ExportShownMembersIntoOneFileRadioButton
			// 
			this.ExportShownMembersIntoOneFileRadioButton.Location=new System.Drawing.Point(6, 79);
			this.ExportShownMembersIntoOneFileRadioButton.Name="ExportShownMembersIntoOneFileRadioButton";
			this.ExportShownMembersIntoOneFileRadioButton.Size=new System.Drawing.Size(323, 24);
			this.ExportShownMembersIntoOneFileRadioButton.TabIndex=2;
			this.ExportShownMembersIntoOneFileRadioButton.Text="Aktuell angezeigte Mitgliederliste in eine Datei exportieren";
			this.ExportShownMembersIntoOneFileRadioButton.UseVisualStyleBackColor=true;
			this.ExportShownMembersIntoOneFileRadioButton.CheckedChanged+=new System.EventHandler(this.ExportShownMembersIntoOneFileRadioButtonCheckedChanged);
			// 
			// ExportRoleCheckBox
			// 
			this.ExportRoleCheckBox.Location=new System.Drawing.Point(24, 49);
			this.ExportRoleCheckBox.Name="ExportRoleCheckBox";
			this.ExportRoleCheckBox.Size=new System.Drawing.Size(305, 24);
			this.ExportRoleCheckBox.TabIndex=1;
			this.ExportRoleCheckBox.Text="Rollenzugehörigkeit in Datei eintragen";
			this.ExportRoleCheckBox.UseVisualStyleBackColor=true;
			// 
			// ExportAllMembersInSingleFileRadioButton
			// 
			this.ExportAllMembersInSingleFileRadioButton.Checked=true;
			this.ExportAllMembersInSingleFileRadioButton.Location=new System.Drawing.Point(6, 19);
			this.ExportAllMembersInSingleFileRadioButton.Name="ExportAllMembersInSingleFileRadioButton";
			this.ExportAllMembersInSingleFileRadioButton.Size=new System.Drawing.Size(323, 24);
			this.ExportAllMembersInSingleFileRadioButton.TabIndex=0;
			this.ExportAllMembersInSingleFileRadioButton.TabStop=true;
			this.ExportAllMembersInSingleFileRadioButton.Text="Alle Mitglieder in eine Datei exportieren";
			this.ExportAllMembersInSingleFileRadioButton.UseVisualStyleBackColor=true;
			this.ExportAllMembersInSingleFileRadioButton.CheckedChanged+=new System.EventHandler(this.ExportAllMembersInSingleFileRadioButtonCheckedChanged);
			// 
			// OKButton
			// 
			this.OKButton.DialogResult=System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location=new System.Drawing.Point(51, 172);
			this.OKButton.Name="OKButton";
			this.OKButton.Size=new System.Drawing.Size(90, 23);
			this.OKButton.TabIndex=1;
			this.OKButton.Text="OK";
			this.OKButton.UseVisualStyleBackColor=true;
			this.OKButton.Click+=new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult=System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location=new System.Drawing.Point(212, 172);
			this.DismissButton.Name="DismissButton";
			this.DismissButton.Size=new System.Drawing.Size(90, 23);
			this.DismissButton.TabIndex=2;
			this.DismissButton.Text="Abbrechen";
			this.DismissButton.UseVisualStyleBackColor=true;
			this.DismissButton.Click+=new System.EventHandler(this.DismissButtonClick);
			// 
			// ExportOptionsForm
			// 
			this.AcceptButton=this.OKButton;
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton=this.DismissButton;
			this.ClientSize=new System.Drawing.Size(359, 209);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.MainGroupBox);
			this.MaximizeBox=false;
			this.MinimizeBox=false;
			this.Name="ExportOptionsForm";
			this.ShowIcon=false;
			this.ShowInTaskbar=false;
			this.StartPosition=System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text="Mitgliederliste exportieren";
			this.MainGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

	}
}
