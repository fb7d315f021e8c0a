/*
 * Shows HTML help in a fixed-size dialog whose browser control fills the whole client area. The
 * browser is created with the form, navigated through LoadHelpFromLocation, and disposed as soon
 * as the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Webweaver
{
	/// <summary>
	/// Wraps a WebBrowserClass (helpfiles are HTML) in a Form, can display local files
	/// as well as file transferd by server
	/// </summary>
	public class HelpViewerClass : System.Windows.Forms.Form
	{
		private WebBrowserClass WebControl = new WebBrowserClass();
				
		public HelpViewerClass()
		{
			InitializeComponent();
   			WebControl.Location = new Point(0,0);
			WebControl.Size = new Size(500,600);
			WebControl.Dock = DockStyle.Fill;
			// Script errors in help pages are suppressed so they do not open error dialogs over
			// the help text.
			WebControl.ScriptErrorsSuppressed = true;
			Closed += new EventHandler(BrowserClosed);
			this.Controls.Add(WebControl);
		}
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(500, 600);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HelpViewerClass";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(Webweaver.HelpViewerClass));
			this.Text = WebweaverResources.GetString("Main.HelpviewerClassTitle.Text");
			this.Load += new System.EventHandler(this.HelpViewerClassLoad);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Location must be an absolute URI or a rooted file path, otherwise the Uri constructor
		/// throws. The method returns true once Navigate has been called. It must not be called
		/// after the form has closed, because the browser field is null from then on.
		/// </summary>
		public bool LoadHelpFromLocation(string Location)
        {
        	this.WebControl.Navigate(new System.Uri(Location));
            return true;
        }
		void BrowserClosing(object sender, System.EventArgs EvArgs)
        {
        	
        }
		void BrowserClosed(object sender, System.EventArgs EvArgs)
        {
			// Disposing the browser and collecting every GC generation releases the browser's
			// memory right after the help window closes.
			WebControl.Dispose();
			WebControl = null;
			for(int hatschi=0;hatschi <= System.GC.MaxGeneration;hatschi++)
			{
				System.GC.Collect(hatschi);	
			}
        }
		void HelpViewerClassLoad(object sender, System.EventArgs e)
		{
			
		}
	}
}
