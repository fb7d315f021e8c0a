/*
 * Dialog that asks which kind of data source to import members from and reports the choice as a
 * fixed token in SelectedImportMethod. The constructor disables the Oracle option when the Oracle
 * provider check fails and localizes all texts. Clicking OK or dismissing only hides the form. The
 * caller reads SelectedImportMethod afterwards, and the button's DialogResult tells which button
 * was pressed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using ImportExport;
using Webweaver;

namespace AdminClient
{
	public class SelectImportMethodForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton OracleImportMethodRadioButton;
		private System.Windows.Forms.RadioButton SQLServerImportMethodRadioButton;
		private System.Windows.Forms.RadioButton AccessImportMethodRadioButton;
		private System.Windows.Forms.RadioButton Excel2007ImportMethodRadioButton;
		/// <summary>
		/// Stays empty until OK is pressed; dismissing does not reset it, so a reused instance
		/// keeps its last choice.
		/// </summary>
		public string SelectedImportMethod="";
		private System.Windows.Forms.Label SelectImportMethodLabel;
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		private System.ComponentModel.IContainer components = null;
	
		public SelectImportMethodForm()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Disabling the button keeps the "ORACLE" token from being chosen when the provider
			// check reports it unavailable.
			if(OleDBOracleClass.TestForOracleDataProviderAvaiability().Equals(false))
			{
				OracleImportMethodRadioButton.Enabled=false;
			}

			WebweaverResourcesClass MyStrings = new WebweaverResourcesClass(typeof(SelectImportMethodForm));
			
			this.Text=MyStrings.GetString("Admin.SelectImportMethodFormTitle.Text");
			
			OKButton.Text=MyStrings.GetString("OKButton.Text");
			DismissButton.Text=MyStrings.GetString("DismissButton.Text");
			SelectImportMethodLabel.Text=MyStrings.GetString("Admin.SelectImportMethodForm.SelectImportMethodLabel.Text");
			AccessImportMethodRadioButton.Text=MyStrings.GetString("Admin.SelectImportMethodForm.AccessImportMethodFormRadioButton.Text");
			Excel2007ImportMethodRadioButton.Text=MyStrings.GetString("Admin.SelectImportMethodForm.Excel2007ImportMethodFormRadioButton.Text");
			SQLServerImportMethodRadioButton.Text=MyStrings.GetString("Admin.SelectImportMethodForm.SQLServerImportMethodFormRadioButton.Text");
			OracleImportMethodRadioButton.Text=MyStrings.GetString("Admin.SelectImportMethodForm.OracleImportMethodFormRadioButton.Text");
		}

		/// <summary>
		/// Radio buttons sharing a container are mutually exclusive, so at most one of the checks
		/// below sets the token. Excel starts checked, so with no change the result is
		/// "EXCEL/OPENOFFICE".
		/// </summary>
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();

			if(Excel2007ImportMethodRadioButton.Checked.Equals(true))
			{
				SelectedImportMethod="EXCEL/OPENOFFICE";
			}	

			if(AccessImportMethodRadioButton.Checked.Equals(true))
			{
				SelectedImportMethod="ACCESS";
			}	

			if(SQLServerImportMethodRadioButton.Checked.Equals(true))
			{
				SelectedImportMethod="SQLSERVER";
			}	

			if(OracleImportMethodRadioButton.Checked.Equals(true))
			{
				SelectedImportMethod="ORACLE";
			}	
		}

		/// <summary>
		/// Hides rather than closes; the Cancel DialogResult set on the button tells the caller
		/// that no choice was made.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.SelectImportMethodLabel = new System.Windows.Forms.Label();
			this.Excel2007ImportMethodRadioButton = new System.Windows.Forms.RadioButton();
			this.AccessImportMethodRadioButton = new System.Windows.Forms.RadioButton();
			this.SQLServerImportMethodRadioButton = new System.Windows.Forms.RadioButton();
			this.OracleImportMethodRadioButton = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(45, 195);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(236, 195);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(75, 23);
			this.DismissButton.TabIndex = 1;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// SelectImportMethodLabel
			// 
			this.SelectImportMethodLabel.Location = new System.Drawing.Point(12, 9);
			this.SelectImportMethodLabel.Name = "SelectImportMethodLabel";
			this.SelectImportMethodLabel.Size = new System.Drawing.Size(332, 49);
			this.SelectImportMethodLabel.TabIndex = 2;
			this.SelectImportMethodLabel.Text = "Bitte wählen Sie die gewünschte Art der Datenquelle für den Import von Mitgliederd" +
			"aten aus.";
			// 
			// Excel2007ImportMethodRadioButton
			// 
			this.Excel2007ImportMethodRadioButton.Checked = true;
			this.Excel2007ImportMethodRadioButton.Location = new System.Drawing.Point(45, 61);
			this.Excel2007ImportMethodRadioButton.Name = "Excel2007ImportMethodRadioButton";
			this.Excel2007ImportMethodRadioButton.Size = new System.Drawing.Size(299, 24);
			this.Excel2007ImportMethodRadioButton.TabIndex = 3;
			this.Excel2007ImportMethodRadioButton.TabStop = true;
			this.Excel2007ImportMethodRadioButton.Text = "Excel 2007 (*.xlsx) / Openoffice SpreadSheet (*.ods)";
			this.Excel2007ImportMethodRadioButton.UseVisualStyleBackColor = true;
			// 
			// AccessImportMethodRadioButton
			// 
			this.AccessImportMethodRadioButton.Location = new System.Drawing.Point(45, 91);
			this.AccessImportMethodRadioButton.Name = "AccessImportMethodRadioButton";
			this.AccessImportMethodRadioButton.Size = new System.Drawing.Size(283, 24);
			this.AccessImportMethodRadioButton.TabIndex = 4;
			this.AccessImportMethodRadioButton.Text = "Microsoft Access 2003 Datenbank (*.mdb)";
			this.AccessImportMethodRadioButton.UseVisualStyleBackColor = true;
			// 
			// SQLServerImportMethodRadioButton
			// 
			this.SQLServerImportMethodRadioButton.Location = new System.Drawing.Point(45, 121);
			this.SQLServerImportMethodRadioButton.Name = "SQLServerImportMethodRadioButton";
			this.SQLServerImportMethodRadioButton.Size = new System.Drawing.Size(299, 24);
			this.SQLServerImportMethodRadioButton.TabIndex = 5;
			this.SQLServerImportMethodRadioButton.Text = "Microsoft MSSQL Server";
			this.SQLServerImportMethodRadioButton.UseVisualStyleBackColor = true;
			// 
			// OracleImportMethodRadioButton
			// 
			this.OracleImportMethodRadioButton.Location = new System.Drawing.Point(45, 151);
			this.OracleImportMethodRadioButton.Name = "OracleImportMethodRadioButton";
			this.OracleImportMethodRadioButton.Size = new System.Drawing.Size(299, 24);
			this.OracleImportMethodRadioButton.TabIndex = 6;
			this.OracleImportMethodRadioButton.Text = "Oracle Datenbank";
			this.OracleImportMethodRadioButton.UseVisualStyleBackColor = true;
			// 
			// SelectImportMethodForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(356, 232);
			this.Controls.Add(this.OracleImportMethodRadioButton);
			this.Controls.Add(this.SQLServerImportMethodRadioButton);
			this.Controls.Add(this.AccessImportMethodRadioButton);
			this.Controls.Add(this.Excel2007ImportMethodRadioButton);
			this.Controls.Add(this.SelectImportMethodLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectImportMethodForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Importquelle auswählen";
			this.ResumeLayout(false);
		}



		#endregion
	}
}
