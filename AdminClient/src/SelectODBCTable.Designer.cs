namespace AdminClient
{
	partial class SelectODBCTable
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
			this.SelectODBCTableLabel = new System.Windows.Forms.Label();
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
			this.TableNameLabel = new System.Windows.Forms.Label();
			this.TableComboBox = new System.Windows.Forms.ComboBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.MainGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// SelectODBCTableLabel
			// 
			this.SelectODBCTableLabel.Location = new System.Drawing.Point(6, 16);
			this.SelectODBCTableLabel.Name = "SelectODBCTableLabel";
			this.SelectODBCTableLabel.Size = new System.Drawing.Size(321, 47);
			this.SelectODBCTableLabel.TabIndex = 0;
			this.SelectODBCTableLabel.Text = "Bitte wählen Sie die Tabelle aus Ihrer Datenbank aus aus der die Informationen in" +
		            " WebWeaver Desktop übernommen werden sollen.";
			// 
			// MainGroupBox
			// 
			this.MainGroupBox.Controls.Add(this.TableNameLabel);
			this.MainGroupBox.Controls.Add(this.TableComboBox);
			this.MainGroupBox.Controls.Add(this.SelectODBCTableLabel);
			this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(333, 127);
			this.MainGroupBox.TabIndex = 1;
			this.MainGroupBox.TabStop = false;
			// 
			// TableNameLabel
			// 
			this.TableNameLabel.Location = new System.Drawing.Point(6, 81);
			this.TableNameLabel.Name = "TableNameLabel";
			this.TableNameLabel.Size = new System.Drawing.Size(112, 23);
			this.TableNameLabel.TabIndex = 2;
			this.TableNameLabel.Text = "Tabellenname";
			this.TableNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TableComboBox
			// 
			this.TableComboBox.FormattingEnabled = true;
			this.TableComboBox.Location = new System.Drawing.Point(124, 83);
			this.TableComboBox.Name = "TableComboBox";
			this.TableComboBox.Size = new System.Drawing.Size(185, 21);
			this.TableComboBox.TabIndex = 1;
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(47, 160);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(83, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(238, 160);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(83, 23);
			this.DismissButton.TabIndex = 3;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			// 
			// SelectODBCTableForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(353, 197);
			this.ControlBox = false;
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.MainGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "SelectODBCTableForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Tabelle auswählen";
			this.MainGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.Button DismissButton;
		private System.Windows.Forms.Button OKButton;
		public System.Windows.Forms.ComboBox TableComboBox;
		private System.Windows.Forms.Label TableNameLabel;
		private System.Windows.Forms.GroupBox MainGroupBox;
		private System.Windows.Forms.Label SelectODBCTableLabel;
	}
}
