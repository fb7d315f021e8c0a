/*
 * Modal dialog that lets the user pick one of four import sources and exposes the choice as an
 * upper-case code string. The constructor builds the controls and disables the Oracle option when
 * the provider check fails. It then replaces the designer's German texts with resource strings. OK
 * stores the code of the checked option in SelectedImportMethod, while Dismiss leaves it empty.
 * Both buttons also carry a DialogResult, so a caller can tell the outcome either way.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MideTec;

namespace AdminClient
{
    public class SelectImportMethod : Form
    {
        /// <summary>
        /// Holds EXCEL, ACCESS, SQLSERVER or ORACLE after OK, and stays empty after Dismiss, Escape
        /// or closing the window.
        /// </summary>
        public string SelectedImportMethod { get; set; }

        public SelectImportMethod()
        {
            this.SelectedImportMethod = string.Empty;
            // Must run before the lines below, since it creates the controls they touch; texts set
            // afterwards override the designer's defaults.
            this.InitializeComponent();
            // A disabled Oracle option cannot be checked by the user, and Excel starts checked, so
            // ORACLE is only produced when the provider is available.
            if (!OleDBOracle.TestForOracleDataProviderAvaiability())
            {
                this.OracleImportMethodRadioButton.Enabled = false;
            }

            this.Text = WebweaverResources.GetString("Admin.SelectImportMethodFormTitle.Text");
            this.OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");

            this.SelectImportMethodLabel.Text = WebweaverResources.GetString("Admin.SelectImportMethodForm.SelectImportMethodLabel.Text");
            this.AccessImportMethodRadioButton.Text = WebweaverResources.GetString("Admin.SelectImportMethodForm.AccessImportMethodFormRadioButton.Text");
            this.Excel2007ImportMethodRadioButton.Text = WebweaverResources.GetString("Admin.SelectImportMethodForm.Excel2007ImportMethodFormRadioButton.Text");
            this.SQLServerImportMethodRadioButton.Text = WebweaverResources.GetString("Admin.SelectImportMethodForm.SQLServerImportMethodFormRadioButton.Text");
            this.OracleImportMethodRadioButton.Text = WebweaverResources.GetString("Admin.SelectImportMethodForm.OracleImportMethodFormRadioButton.Text");
            
        }

        private void OKButtonClick(object sender, EventArgs e)
        {
            this.Hide();

            // Radio buttons in one container are mutually exclusive, so at most one of these four
            // branches assigns a value.
            if (Excel2007ImportMethodRadioButton.Checked == true)
            {
                this.SelectedImportMethod = "EXCEL";
            }

            if (AccessImportMethodRadioButton.Checked == true)
            {
                this.SelectedImportMethod = "ACCESS";
            }

            if (SQLServerImportMethodRadioButton.Checked == true)
            {
                this.SelectedImportMethod = "SQLSERVER";
            }

            if (OracleImportMethodRadioButton.Checked == true)
            {
                this.SelectedImportMethod = "ORACLE";
            }
            
            // Lets pending window messages, such as the repaint after Hide, be processed before
            // the handler returns.
            Application.DoEvents();
        }

        private void DismissButtonClick(object sender, EventArgs e)
        {
            this.Hide();
            Application.DoEvents();
        }

        /// <summary>
        /// Benutzte Ressourcen bereinigen.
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

        #region Windows Form-Designer generierter Code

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
            this.Excel2007ImportMethodRadioButton.Text = "Excel 2007 (*.xlsx)";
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
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton OracleImportMethodRadioButton;
        private System.Windows.Forms.RadioButton SQLServerImportMethodRadioButton;
        private System.Windows.Forms.RadioButton AccessImportMethodRadioButton;
        private System.Windows.Forms.RadioButton Excel2007ImportMethodRadioButton;
        private System.Windows.Forms.Label SelectImportMethodLabel;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        #endregion
    }
}
