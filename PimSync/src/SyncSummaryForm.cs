/*
 * Shows a synchronisation summary in a read-only, multiline text box with a close button. The
 * constructor first builds the controls with the German designer texts, then overwrites the title,
 * group box and button texts with strings from the language resources. After construction, a
 * caller passes the log text to SetForm, which fills the box with a localized header, a separator
 * line, a date and time line, another separator and then the log. The close button just closes the
 * form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PimSync
{
	public class SyncSummaryForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox MainTextBox;
		private System.Windows.Forms.GroupBox MainGroupBox;
		private System.Windows.Forms.Button CloseButton;
		private System.ComponentModel.IContainer components = null;

		public SyncSummaryForm()
		{
			// setzt die Farben und Zeichensätze automatisch
			this.InitializeComponent();
			// setzt die Texte je nach Sprache des Betriebssystems
			Webweaver.WebweaverResourcesClass resources = new Webweaver.WebweaverResourcesClass(typeof(PimSync.SyncSummaryForm));
			this.Text = resources.GetString("PimSync.SyncSummaryFormTitle.Text");
			this.MainGroupBox.Text = resources.GetString("PimSync.SyncSummaryForm.MainGroupBox.Text");
			this.CloseButton.Text = resources.GetString("PimSync.SyncSummaryForm.CloseButton.Text");
		}

		public void SetForm(string LogText)
		{
			// setzt die Texte je nach Sprache des Betriebssystems
			Webweaver.WebweaverResourcesClass resources = new Webweaver.WebweaverResourcesClass(typeof(PimSync.SyncSummaryForm));
						// The first assignment uses = rather than +=, so each call to SetForm
						// replaces earlier content instead of appending to it.
						this.MainTextBox.Text = resources.GetString("PimSync.SyncSummaryForm.MainTextBox.FirstLine.Text") + System.Environment.NewLine;
			this.MainTextBox.Text = this.MainTextBox.Text + "--------------------------------------------------------------------------------------------------------------" + System.Environment.NewLine;
			// The resource string carries the placeholders %1 and %2, which become the current
			// short date and long time when SetForm is called.
			this.MainTextBox.Text = this.MainTextBox.Text + resources.GetString("PimSync.SyncSummaryForm.MainTextBox.ThirdLine.Text").Replace("%1", System.DateTime.Now.ToLocalTime().ToShortDateString()).Replace("%2", System.DateTime.Now.ToLocalTime().ToLongTimeString()) + System.Environment.NewLine;
			this.MainTextBox.Text = this.MainTextBox.Text + "--------------------------------------------------------------------------------------------------------------" + System.Environment.NewLine;
			this.MainTextBox.Text = this.MainTextBox.Text + LogText;
			// Moves the view to the caret so the box is scrolled rather than left at an arbitrary
			// position after the text is replaced.
			this.MainTextBox.ScrollToCaret();
		}

		private void CloseButtonClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Releases the designer's component container only on an explicit dispose, then lets the
		/// base form release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.CloseButton = new System.Windows.Forms.Button();
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
			this.MainTextBox = new System.Windows.Forms.TextBox();
			this.MainGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// CloseButton
			// 
			this.CloseButton.Location = new System.Drawing.Point(132, 312);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(124, 25);
			this.CloseButton.TabIndex = 0;
			this.CloseButton.Text = "Schließen";
			this.CloseButton.UseVisualStyleBackColor = true;
			this.CloseButton.Click += new System.EventHandler(this.CloseButtonClick);
			// 
			// MainGroupBox
			// 
			this.MainGroupBox.Controls.Add(this.MainTextBox);
			this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size(379, 294);
			this.MainGroupBox.TabIndex = 1;
			this.MainGroupBox.TabStop = false;
			this.MainGroupBox.Text = "Zusammenfassung der Synchronisation";
			// 
			// MainTextBox
			// 
			this.MainTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.MainTextBox.Location = new System.Drawing.Point(6, 19);
			this.MainTextBox.Multiline = true;
			this.MainTextBox.Name = "MainTextBox";
			this.MainTextBox.ReadOnly = true;
			this.MainTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.MainTextBox.Size = new System.Drawing.Size(367, 269);
			this.MainTextBox.TabIndex = 0;
			// 
			// SyncSummaryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(399, 345);
			this.Controls.Add(this.MainGroupBox);
			this.Controls.Add(this.CloseButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SyncSummaryForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebWeaver Desktop - PIMSync";
			this.MainGroupBox.ResumeLayout(false);
			this.MainGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
