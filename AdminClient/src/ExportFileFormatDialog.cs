/*
 * Shows a small fixed-size dialog offering two export formats and stores the choice as an
 * extension string in SelectedFileFormat. The constructor builds the controls, wires both click
 * handlers, and then replaces the label and button text and image keys with values from
 * WebweaverResources. Both buttons carry DialogResult.OK, so ShowDialog returns OK for either one,
 * and callers tell the two apart only through SelectedFileFormat.
 */
using System;
using System.Windows.Forms;
using MideTec;
using System.ComponentModel;

namespace AdminClient
{
	public class ExportFileFormatDialog : System.Windows.Forms.Form
	{
		public string SelectedFileFormat { get; set; }
		
		public ExportFileFormatDialog()
		{
			// The value stays "xlsx" if the form closes without a button click.
			SelectedFileFormat = "xlsx";
			// This must run first, because it creates the controls that the handler wiring and
			// resource lookups below use.
			InitializeComponent();
			ExcelButton.Click += new System.EventHandler(ExcelButtonClick);
			ExportFormatLabel.ImageKey = WebweaverResources.GetString("ExportFormatLabel.ImageKey");
			ExportFormatLabel.Text = WebweaverResources.GetString("ExportFormatLabel.Text");
			ODFButton.Click += new System.EventHandler(ODFButtonClick);
			ODFButton.ImageKey = WebweaverResources.GetString("ODFButton.ImageKey");
			ODFButton.Text = WebweaverResources.GetString("ODFButton.Text");
			ExcelButton.ImageKey = WebweaverResources.GetString("ExcelButton.ImageKey");
			ExcelButton.Text = WebweaverResources.GetString("ExcelButton.Text");
			this.Text = WebweaverResources.GetString("Admin.ExportFileFormatDialogTitle.Text");
		}
		
		void ExcelButtonClick(object sender, EventArgs e)
		{
			SelectedFileFormat = "xlsx";
			this.Close();
		}
		
		void ODFButtonClick(object sender, EventArgs e)
		{
			SelectedFileFormat = "ods";
			this.Close();
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminClient.ExportFileFormatDialog));
			this.ExportFormatLabel = new System.Windows.Forms.Label();
			this.ODFButton = new System.Windows.Forms.Button();
			this.ExcelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ExportFormatLabel
			// 
			resources.ApplyResources(this.ExportFormatLabel, "ExportFormatLabel");
			this.ExportFormatLabel.Name = "ExportFormatLabel";
			// 
			// ODFButton
			// 
			resources.ApplyResources(this.ODFButton, "ODFButton");
			this.ODFButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ODFButton.Name = "ODFButton";
			// 
			// ExcelButton
			// 
			resources.ApplyResources(this.ExcelButton, "ExcelButton");
			this.ExcelButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ExcelButton.Name = "ExcelButton";
			// 
			// ExportFileFormatDialog
			// 
			this.AcceptButton = this.ExcelButton;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.ODFButton);
			this.Controls.Add(this.ExcelButton);
			this.Controls.Add(this.ExportFormatLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ExportFileFormatDialog";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.Button ExcelButton;
		private System.Windows.Forms.Button ODFButton;
		private System.Windows.Forms.Label ExportFormatLabel;
	}
}
