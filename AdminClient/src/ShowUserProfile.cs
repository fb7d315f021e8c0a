/*
 * Shows a user's profile page from the server, either inside this form or in an outside browser,
 * depending on WebweaverConfigurationClass.osVersion. The constructor builds the page address from
 * the server address, the user's login and the current session id. It uses https when the
 * configuration records an established HTTPS connection. Only on Windows are the embedded browser
 * and its close handler created. On MacOS the address is handed to open, on other systems to
 * firefox, and in both cases the form itself gets no controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Webweaver;
using PriveTix;
using MideTec;

namespace AdminClient {
  
    public class ShowUserProfile : Form {
        private System.ComponentModel.IContainer components;

        private Webweaver.WebBrowserClass MainWebBrowser;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.MainWebBrowser = new Webweaver.WebBrowserClass();
            this.SuspendLayout();
            // 
            // MainWebBrowser
            // 
            this.MainWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.MainWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.MainWebBrowser.Name = "MainWebBrowser";
            this.MainWebBrowser.Size = new System.Drawing.Size(567, 506);
            this.MainWebBrowser.TabIndex = 0;
            // 
            // ShowUserProfileForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 506);
            this.Controls.Add(this.MainWebBrowser);
            this.Name = "ShowUserProfileForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ShowUserProfileForm";
            this.ResumeLayout(false);
        }
        #endregion

        public ShowUserProfile(WebweaverUser singleUser) {
            if (WebweaverConfigurationClass.osVersion == "Windows") {
                InitializeComponent();
                this.Closed += new System.EventHandler(this.BrowserClosed);
            }

            // The @ is percent-encoded for the query string, so login "doe@x" becomes "doe%40x".
            string loginAddress = singleUser.Login.Replace("@", "%40");
            string functionName = string.Empty;

            if (ConfigurationClass.WebweaverConfiguration.HTTPSConnectionEstablished) {
                functionName = "https://" + WebweaverConfigurationClass.ServerAddress + "/wws/106836.php?userid=" + loginAddress + "&sid=" + ConfigurationClass.WebweaverConfiguration.sessionId;
            } else {
                functionName = "http://" + WebweaverConfigurationClass.ServerAddress + "/wws/106836.php?userid=" + loginAddress + "&sid=" + ConfigurationClass.WebweaverConfiguration.sessionId;
            }

            if (WebweaverConfigurationClass.osVersion == "Windows") { 
                this.MainWebBrowser.Navigate(@functionName);
                this.Text = singleUser.Name + " (" + singleUser.Login + ")";
                Icon = ConfigurationClass.StandardIconForModules;
            } else if (WebweaverConfigurationClass.osVersion == "MacOS") {
                // Process.Dispose only releases the handle; the browser that was started keeps
                // running.
                Process firefoxCall = new Process();
                firefoxCall.StartInfo.FileName = "open";
                firefoxCall.StartInfo.Arguments = @functionName;
                firefoxCall.StartInfo.UseShellExecute = true;
                firefoxCall.Start();
                firefoxCall.Dispose();
            } else {
                Process firefoxCall = new Process();
                firefoxCall.StartInfo.FileName = "firefox";
                firefoxCall.StartInfo.Arguments = @functionName;
                firefoxCall.StartInfo.UseShellExecute = true;
                // A failed start, for example when firefox cannot be found, is swallowed, so
                // nothing opens and no message appears.
                try {
                    firefoxCall.Start();
                }
                catch (Exception) {
                }
                finally {
                    firefoxCall.Dispose();
                }
            }

        }

        /// <summary>
        /// Runs only on Windows, where the handler is attached. It frees the embedded browser and
        /// then forces a collection of every generation from 0 through GC.MaxGeneration.
        /// </summary>
        private void BrowserClosed(object sender, EventArgs e) {
            this.MainWebBrowser.Dispose();
            this.MainWebBrowser = null;
            for (int i = 0; i <= GC.MaxGeneration; i++) {
                GC.Collect(i);
            } 
        }
    }
}
