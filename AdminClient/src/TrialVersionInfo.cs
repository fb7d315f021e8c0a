/*
 * Shows a fixed-size dialog saying there is no valid licence and how many trial days remain. The
 * constructor builds the controls, replaces their designer texts with resource strings, and then
 * fills the remaining day count from the configured install date. The OK button closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static PriveTix.ConfigurationClass;
using MideTec;
namespace AdminClient
{
    public class TrialVersionInfo:Form
    {
        private IContainer components;
        /// <summary>
        /// Releases the designer container only on explicit disposal, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private Button okButton;
        private Label noLicenceLabel;
        private Label trialModusInfoLabel;
        private Label trialModusTimeLabel;
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.noLicenceLabel = new System.Windows.Forms.Label();
            this.trialModusInfoLabel = new System.Windows.Forms.Label();
            this.trialModusTimeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(160, 146);
            this.okButton.Name = "OKButton";
            this.okButton.Size = new System.Drawing.Size(94, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // noLicenceLabel
            // 
            this.noLicenceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.noLicenceLabel.Location = new System.Drawing.Point(12, 19);
            this.noLicenceLabel.Name = "NoLicenceLabel";
            this.noLicenceLabel.Size = new System.Drawing.Size(392, 25);
            this.noLicenceLabel.TabIndex = 1;
            this.noLicenceLabel.Text = "Sie besitzen keine gültige Lizenz für WebWeaver Desktop. ";
            this.noLicenceLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // trialModusInfoLabel
            // 
            this.trialModusInfoLabel.Location = new System.Drawing.Point(25, 55);
            this.trialModusInfoLabel.Name = "TrialModusInfoLabel";
            this.trialModusInfoLabel.Size = new System.Drawing.Size(379, 45);
            this.trialModusInfoLabel.TabIndex = 2;
            this.trialModusInfoLabel.Text = "WebWeaver Desktop befindet sich im Trial-Modus, der es Ihnen erlaubt die Funktion" +
                "en des Administrationsmoduls bis zu 14 Tage ohne gültige Lizenz zu testen.";
            // 
            // trialModusTimeLabel
            // 
            this.trialModusTimeLabel.Location = new System.Drawing.Point(25, 110);
            this.trialModusTimeLabel.Name = "TrialModusTimeLabel";
            this.trialModusTimeLabel.Size = new System.Drawing.Size(366, 23);
            this.trialModusTimeLabel.TabIndex = 3;
            this.trialModusTimeLabel.Text = "Der Trial-Modus wird in %1 Tage(n) beendet.";
            // 
            // TrialVersionInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 191);
            this.Controls.Add(this.trialModusTimeLabel);
            this.Controls.Add(this.trialModusInfoLabel);
            this.Controls.Add(this.noLicenceLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrialVersionInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WebWeaver Desktop Trial-Modus";
            this.ResumeLayout(false);
        }
        /// <summary>
        /// The day count is substituted only after the resource text is loaded, because loading the
        /// resource text replaces the designer text and would overwrite it.
        /// </summary>
        public TrialVersionInfo() { InitializeComponent(); this.Text = WebweaverResources.GetString("Admin.TrialVersionInfoFormTitle.Text");
        noLicenceLabel.Text = WebweaverResources.GetString("Admin.TrialVersionInfoForm.NoLicenceLabel.Text");
        trialModusInfoLabel.Text = WebweaverResources.GetString("Admin.TrialVersionInfoForm.TrialModusInfoLabel.Text");
        trialModusTimeLabel.Text = WebweaverResources.GetString("Admin.TrialVersionInfoForm.TrialModusTimeLabel.Text");
        this.okButton.Text = WebweaverResources.GetString("OKButton.Text");
        // Measured against the local clock. After 14 whole days the shown count is zero, and later
        // it goes negative because nothing clamps it.
        TimeSpan days = DateTime.Now.Subtract(WebweaverConfiguration.installDate);
        // The resource text must contain %1. Days counts whole elapsed days only, so 3.5 days
        // after installation shows 14 - 3 = 11.
        this.trialModusTimeLabel.Text = this.trialModusTimeLabel.Text.Replace("%1", (14 - days.Days).ToString()); }
        /// <summary>
        /// Closes the dialog without setting a result value.
        /// </summary>
        private void OKButtonClick(object sender, EventArgs e)
        {
            Close();
        }
    }
}
