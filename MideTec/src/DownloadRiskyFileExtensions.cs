/*
 * Shows a dialog that asks whether a possibly dangerous file should be run. It has Yes and No
 * buttons and a checkbox for not asking again. The constructor builds the controls, then replaces
 * their German default texts with localized strings. GetAskAgainCheckBoxChecked reads the checkbox
 * from any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MideTec
{
    public class DownloadRiskyFileExtensions : Form
    {
        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public DownloadRiskyFileExtensions()
        {
            // Localized texts are set after InitializeComponent, because the controls do not exist
            // before it and it would overwrite earlier texts with the German defaults.
            InitializeComponent();

            // Apply languages to labels:
            RiskyFileExtensionsLabel.Text = WebweaverResources.GetString("Filestorage.DownloadRiskyFileExtensionsForm.RiskyExtensionsLabel.Text");
            AskAgainCheckBox.Text = WebweaverResources.GetString("Filestorage.DownloadRiskyFileExtensionsForm.AskAgainCheckBox.Text");
            OKButton.Text = WebweaverResources.GetString("Filestorage.DownloadRiskyFileExtensionsForm.OKButton.Text");
            DismissButton.Text = WebweaverResources.GetString("Filestorage.DownloadRiskyFileExtensionsForm.DismissButton.Text");
            Text = WebweaverResources.GetString("Filestorage.DownloadRiskyFileExtensionsFormTitle.Text");
        }

        #endregion Constructors

        #region Methods

        public bool GetAskAgainCheckBoxChecked()
        {
          
            // On a worker thread, Invoke reruns this method on the thread that owns the form and
            // blocks until the value comes back.
            if (AskAgainCheckBox.InvokeRequired)
            {
                GetAskAgainCheckBoxCheckedCallBack d = new GetAskAgainCheckBoxCheckedCallBack(GetAskAgainCheckBoxChecked);
                return (bool)this.Invoke(d, (object[])null);
            }
            else
            {
                return AskAgainCheckBox.Checked;
            }
        }

        #endregion Methods




        private delegate bool GetAskAgainCheckBoxCheckedCallBack();

        #region GUI-Form-Methoden

        /// <summary>
        /// The Yes or No answer comes from the button's DialogResult, so both handlers only hide
        /// the form and pump pending messages.
        /// </summary>
        private void OKButtonClick(object sender, EventArgs e)
        {
            Hide();
            Application.DoEvents();
        }

        private void DismissButtonClick(object sender, EventArgs e)
        {
            Hide();
            Application.DoEvents();
        }

        #endregion GUI-Form-Methoden

        #region Used Controls on Form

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

        /// <summary>
        /// Enter presses OKButton (Yes) and Escape presses DismissButton (No); ControlBox is off,
        /// so the title bar has no close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.RiskyFileExtensionsLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.AskAgainCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // RiskyFileExtensionsLabel
            // 
            this.RiskyFileExtensionsLabel.Location = new System.Drawing.Point(12, 24);
            this.RiskyFileExtensionsLabel.Name = "RiskyFileExtensionsLabel";
            this.RiskyFileExtensionsLabel.Size = new System.Drawing.Size(434, 19);
            this.RiskyFileExtensionsLabel.TabIndex = 0;
            this.RiskyFileExtensionsLabel.Text = "Diese Datei könnte Viren enthalten. Möchten Sie die Datei wirklich ausführen?";
            this.RiskyFileExtensionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.OKButton.Location = new System.Drawing.Point(56, 113);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "Ja";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.DismissButton.Location = new System.Drawing.Point(323, 113);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(75, 23);
            this.DismissButton.TabIndex = 3;
            this.DismissButton.Text = "Nein";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // AskAgainCheckBox
            // 
            this.AskAgainCheckBox.Location = new System.Drawing.Point(56, 62);
            this.AskAgainCheckBox.Name = "AskAgainCheckBox";
            this.AskAgainCheckBox.Size = new System.Drawing.Size(342, 24);
            this.AskAgainCheckBox.TabIndex = 1;
            this.AskAgainCheckBox.Text = "Für diese Dateiendung in dieser Sitzung nicht mehr nachfragen";
            this.AskAgainCheckBox.UseVisualStyleBackColor = true;
            // 
            // DownloadRiskyFileExtensions
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(454, 147);
            this.ControlBox = false;
            this.Controls.Add(this.AskAgainCheckBox);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.RiskyFileExtensionsLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadRiskyFileExtensionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Potentiell gefährliche Datei";
            this.ResumeLayout(false);

        }

        #endregion Used Controls on Form

        #region Members
        System.ComponentModel.IContainer components = null;
        private CheckBox AskAgainCheckBox;
        private Button DismissButton;
        private Button OKButton;
        private Label RiskyFileExtensionsLabel;

        #endregion


    }
}
