/*
 * Dialog that shows a read-only summary of a synchronisation run. The constructor builds the
 * fixed-size window and then overwrites the designer's default captions with localized strings.
 * Callers pass the log text to SetForm, which writes a header line, a separator, a line with the
 * current date and time, another separator, and then the log. The close button simply closes the
 * window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MideTec;

namespace PimSync {
	/// <summary>
	/// Zusammenfassung für SyncSummary.
	/// </summary>
	public class SyncSummary : Form {
		private IContainer components;
		private TextBox MainTextBox;
		private GroupBox MainGroupBox;
		private Button CloseButton;

		/// <summary>
		/// Releases the component container only on explicit disposal, and only if one was created,
		/// before the base form cleans up its controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode f√ºr die Designerunterst√ºtzung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge√§ndert werden.
		/// </summary>
		private void InitializeComponent() {
			CloseButton = new Button();
			MainGroupBox = new GroupBox();
			MainTextBox = new TextBox();
			MainGroupBox.SuspendLayout();
			SuspendLayout();
			//
			// CloseButton
			//
			CloseButton.Location = new Point(132, 312);
			CloseButton.Name = "CloseButton";
			CloseButton.Size = new Size(124, 25);
			CloseButton.TabIndex = 0;
			CloseButton.Text = "Schließen";
			CloseButton.UseVisualStyleBackColor = true;
			CloseButton.Click += CloseButtonClick;
			//
			// MainGroupBox
			//
			MainGroupBox.Controls.Add(MainTextBox);
			MainGroupBox.Location = new Point(12, 12);
			MainGroupBox.Name = "MainGroupBox";
			MainGroupBox.Size = new Size(379, 294);
			MainGroupBox.TabIndex = 1;
			MainGroupBox.TabStop = false;
			MainGroupBox.Text = "Zusammenfassung der Synchronisation";
			//
			// MainTextBox
			//
			MainTextBox.BackColor = SystemColors.Window;
			MainTextBox.Location = new Point(6, 19);
			MainTextBox.Multiline = true;
			MainTextBox.Name = "MainTextBox";
			MainTextBox.ReadOnly = true;
			MainTextBox.ScrollBars = ScrollBars.Vertical;
			MainTextBox.Size = new Size(367, 269);
			MainTextBox.TabIndex = 0;
			//
			// SyncSummary
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(399, 345);
			Controls.Add(MainGroupBox);
			Controls.Add(CloseButton);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SyncSummaryForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "WebWeaver Desktop - PIMSync";
			MainGroupBox.ResumeLayout(false);
			MainGroupBox.PerformLayout();
			ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Creates the form with windows components and sets the
		/// localized strings of the windows components.
		/// </summary>
		public SyncSummary() {
			InitializeComponent();
			// InitializeComponent must run first, because the controls being relabelled do not
			// exist before it.
			Text = WebweaverResources.GetString("PimSync.SyncSummaryFormTitle.Text");
			MainGroupBox.Text = WebweaverResources.GetString("PimSync.SyncSummaryForm.MainGroupBox.Text");
			CloseButton.Text = WebweaverResources.GetString("PimSync.SyncSummaryForm.CloseButton.Text");
		}
		/// <summary>
		/// Sets the content of the form.
		/// </summary>
		/// <param name="logText"></param>
		public void SetForm(String logText) {
			// Plain assignment here discards any earlier content, so a repeated call shows only
			// the latest log.
			this.MainTextBox.Text = WebweaverResources.GetString("PimSync.SyncSummaryForm.MainTextBox.FirstLine.Text");
			this.MainTextBox.Text += Environment.NewLine;
			this.MainTextBox.Text += "--------------------------------------------------------------------------------------------------------------";
			this.MainTextBox.Text += Environment.NewLine;
			String tempString = WebweaverResources.GetString("PimSync.SyncSummaryForm.MainTextBox.ThirdLine.Text");
			// The resource template marks the date with %1 and the time with %2; both come from
			// the moment SetForm runs, not from the log.
			tempString = tempString.Replace("%1", DateTime.Now.ToLocalTime().ToShortDateString());
			tempString = tempString.Replace("%2", DateTime.Now.ToLocalTime().ToLongTimeString());
			this.MainTextBox.Text += tempString;
			this.MainTextBox.Text += Environment.NewLine;
			this.MainTextBox.Text += "--------------------------------------------------------------------------------------------------------------";
			this.MainTextBox.Text += Environment.NewLine;
			this.MainTextBox.Text += logText;
			this.MainTextBox.ScrollToCaret();
		}

		private void CloseButtonClick(object sender, EventArgs e) {
			Close();
		}
	}
}
