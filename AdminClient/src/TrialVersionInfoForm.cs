/*
 * Shows a fixed-size dialog reporting that no license is present and how many trial days remain.
 * The constructor builds the controls, swaps each designer text for a resource string, then fills
 * the day count into the time label. The OK button closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Webweaver;
using Webweaver.MainForm;

namespace AdminClient
{
	public class TrialVersionInfoForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label TrialModusTimeLabel = null;
		private System.Windows.Forms.Label TrialModusInfoLabel = null;
		private System.Windows.Forms.Label NoLicenceLabel = null;
		private System.Windows.Forms.Button OKButton = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public TrialVersionInfoForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Strings are looked up through a resource class keyed by this form's type; the OK
			// button uses a shared key without the form prefix.
			WebweaverResourcesClass resourceManager = new WebweaverResourcesClass(typeof(TrialVersionInfoForm));
			this.Text = resourceManager.GetString("Admin.TrialVersionInfoFormTitle.Text");
			NoLicenceLabel.Text = resourceManager.GetString("Admin.TrialVersionInfoForm.NoLicenceLabel.Text");
			TrialModusInfoLabel.Text = resourceManager.GetString("Admin.TrialVersionInfoForm.TrialModusInfoLabel.Text");
			TrialModusTimeLabel.Text = resourceManager.GetString("Admin.TrialVersionInfoForm.TrialModusTimeLabel.Text");
			OKButton.Text = resourceManager.GetString("OKButton.Text");

			// Must run after the time label's resource text is set, because the "%1" placeholder
			// comes from that string and setting it later would discard the number. TimeSpan.Days
			// counts whole days only: 3 days 20 hours since install gives 3, shown as 14 - 3 = 11.
			TimeSpan timeSpan = DateTime.Now.Subtract(WebweaverConfiguration.InstallDate);
			TrialModusTimeLabel.Text = TrialModusTimeLabel.Text.Replace("%1", (14 - timeSpan.Days).ToString());
	}

		private void OKButtonClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the component container; the base call runs either
			// way.
			if ( disposing )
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
			this.OKButton = new System.Windows.Forms.Button();
			this.NoLicenceLabel = new System.Windows.Forms.Label();
			this.TrialModusInfoLabel = new System.Windows.Forms.Label();
			this.TrialModusTimeLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(160, 146);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(94, 23);
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// NoLicenceLabel
			// 
			this.NoLicenceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.NoLicenceLabel.Location = new System.Drawing.Point(12, 19);
			this.NoLicenceLabel.Name = "NoLicenceLabel";
			this.NoLicenceLabel.Size = new System.Drawing.Size(392, 25);
			this.NoLicenceLabel.TabIndex = 1;
			this.NoLicenceLabel.Text = "Sie besitzen keine gültige Lizenz für WebWeaver Desktop. ";
			this.NoLicenceLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// TrialModusInfoLabel
			// 
			this.TrialModusInfoLabel.Location = new System.Drawing.Point(25, 55);
			this.TrialModusInfoLabel.Name = "TrialModusInfoLabel";
			this.TrialModusInfoLabel.Size = new System.Drawing.Size(379, 45);
			this.TrialModusInfoLabel.TabIndex = 2;
			this.TrialModusInfoLabel.Text = "WebWeaver Desktop befindet sich im Trial-Modus, der es Ihnen erlaubt die Funktion" +
				"en des Administrationsmoduls bis zu 14 Tage ohne gültige Lizenz zu testen.";
			// 
			// TrialModusTimeLabel
			// 
			this.TrialModusTimeLabel.Location = new System.Drawing.Point(25, 110);
			this.TrialModusTimeLabel.Name = "TrialModusTimeLabel";
			this.TrialModusTimeLabel.Size = new System.Drawing.Size(366, 23);
			this.TrialModusTimeLabel.TabIndex = 3;
			this.TrialModusTimeLabel.Text = "Der Trial-Modus wird in %1 Tage(n) beendet.";
			// 
			// TrialVersionInfoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(416, 191);
			this.Controls.Add(this.TrialModusTimeLabel);
			this.Controls.Add(this.TrialModusInfoLabel);
			this.Controls.Add(this.NoLicenceLabel);
			this.Controls.Add(this.OKButton);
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
		#endregion
	}

}
