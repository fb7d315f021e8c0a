using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MideTec
{
	public class HelpViewer : Form
	{
        #region Constructors

        /// <summary>
        /// Default-Constructor
        /// </summary>
        public HelpViewer()
			{
			    InitializeComponent();

				// Set the Webbrowser control to display on the form:
				webControl.Location = new Point(0, 0);
				webControl.Size = new Size(500, 600);
				webControl.Dock = DockStyle.Fill;
				// Set property to NOT show script errors:
				webControl.ScriptErrorsSuppressed = true;

				// Create an event handler to happen when the WebBrowser is disposed of.
				webControl.Disposed += BrowserClosed;
				webControl.HandleDestroyed += BrowserClosed;

				// Create event handlers to happen when the HelpViewer form is closed:
				Closed += BrowserClosed;
				FormClosing += BrowserClosed;

				// Add the Controls to the Form:
				Controls.Add(webControl);
			}
				#endregion Constructors

        #region Methods

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // HelpViewer
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(500, 600);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HelpViewerClass";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = WebweaverResources.GetString("Main.HelpviewerClassTitle.Text");
            this.ResumeLayout(false);

        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (e.Cancel || webControl == null) return;
            webControl.Dispose();
            webControl = null;
            // Rufe Garbage Collector auf.
            for (int i = 0; i <= System.GC.MaxGeneration; i++) System.GC.Collect(i);
        }
        #endregion Methods

        #region Public Methods

        public bool LoadHelpFromLocation(string location)
        {
            webControl.Navigate(new Uri(location));
            return true;
        }

        #endregion Public Methods

        #region Private Methods

        private void BrowserClosed(object sender, EventArgs e)
        {
            if (webControl != null && !(e is CancelEventArgs && ((CancelEventArgs)e).Cancel))	// damit dies nicht mehrmals ausgeführt wird
            {
                webControl.Dispose();
                webControl = null;
                // Rufe Garbage Collector auf.
                for (int generation = 0; generation <= System.GC.MaxGeneration; generation++) System.GC.Collect(generation);
            }
        }
        #endregion Private Methods
        #region Members

        // Create a Web Browser control to embed in the control
        private WebBrowser webControl = new WebBrowser();

        #endregion Members
    }
	
}
