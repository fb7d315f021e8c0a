using System;
using System.Windows.Forms;
using System.ComponentModel;
using Plugin;
using Microsoft.Win32;
using System.Drawing;

using System.Net.Sockets;

using Webweaver;

#pragma warning disable 1591

/// <summary>
///    Dieser Namespace arbeitet zusammen mit dem integrierbaren Webbrowser (overlaybrowser)
/// </summary>
namespace browser 
{
	public class WebBrowser : Form
	{

		public WebBrowserClass WebControl;
		 
		
		protected bool CanFocus = false;

		bool ControlPressed = false;
		public DateTime LastLinkClicked = DateTime.Now;


		private System.ComponentModel.IContainer components = null;

		public WebBrowser()
		{

	           InitializeComponent();

                    // so the Minimize button of the form is disabled
                    MinimizeBox = false;

			
			  WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(browser.WebBrowser));
			   this.Text = resources.GetString("Browser.WebBrowser.Title");
			   
				Closed += new EventHandler(WebControlClosed);
				Move += new EventHandler(this.WebControlMoved);
               		SizeChanged += new EventHandler(WebControlSizeChanged);

				WebControl.Navigate(new Uri(PluginClass.URL));

				/////////////////////////////////////////////////////////////////////////////////////////
				/// 
				/// events that should be always performed
				/// 
				/////////////////////////////////////////////////////////////////////////////////////////
               		Disposed += new EventHandler(this.WebControlDisposed);
				Closing += new System.ComponentModel.CancelEventHandler(this.WebControlClosing);

				Icon = MainForm.StandardIconForModules;

				WebControl.Navigated += new WebBrowserNavigatedEventHandler(WebControlNavigated);
				WebControl.Navigating += new WebBrowserNavigatingEventHandler(WebControlNavigating);
				WebControl.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(WebControlDocumentCompleted);

				WebControl.CausesValidation = false;

				WebControl.GotFocus += new EventHandler(WebControlGotFocus);

				Activated += new EventHandler(this.WebBrowserActivated);

                    VisibleChanged += new EventHandler(this.WebBrowserVisibleChanged);

                    MouseWheel += new MouseEventHandler(this.WebBrowserMouseWheel);

                   
		}



		public void WebBrowserActivated(object sender, EventArgs EvArgs) 
		{
			try
			{
				this.ActiveControl = null;
			}
			catch(Exception) {}

			WebControl.CausesValidation = false;
		}

		public void WebControlGotFocus(object sender, EventArgs EvArgs) 
		{

			WebControl.CausesValidation = false;

			this.ActiveControl = null;
			
			this.CausesValidation = false;
		}

		public void WebControlNavigated(object sender, WebBrowserNavigatedEventArgs EvArgs) 
		{

			this.ActiveControl = null;
			WebControl.CausesValidation = false;
			this.CausesValidation = false;

			LastLinkClicked = DateTime.Now;

			PluginClass.URL = WebControl.Url.ToString();

		}

		public void WebControlNavigating(object sender, WebBrowserNavigatingEventArgs EvArgs) 
		{

			this.ActiveControl = null;
			WebControl.CausesValidation = false;
			this.CausesValidation = false;

		}

		public void WebControlDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs EvArgs) 
		{
			// neccessary since a later loaded html-document may do some scrolling
			// when a links with #targetname are on the page
			bool TempVal = WebControl.Focused;
			if(TempVal.Equals(true)) 
			{
				this.ActiveControl = null;
				WebControl.CausesValidation = false;
			}
			
			this.CausesValidation = false;

			//before the Zoom value is ''initialized''
			// there will be strange effects when a page is loaded and
			// has done a Zoom on the Containing-Overlay ... which also zooms any
			// new loaded page ...
			TempVal = WebControl.ZoomPossible.Equals(false);
			if(TempVal.Equals(true)) 
			{
				WebControl.ZoomPossible = true;

				TempVal = PluginClass.RememberZoomValue.Equals(true);
				if(TempVal.Equals(true)) 
				{
					WebControl.Zoom(WebControl.ActualZoomValue);
				}
			}

		}

		public void WebControlClosed(object sender, EventArgs e) 
		{
			WebControl.Dispose();
            		WebControl = null;
			this.Dispose();
			

			System.GC.Collect();
			System.GC.Collect();
			System.GC.Collect();
			

		}

		public void WebControlSizeChanged(object sender, EventArgs EvArgs)
           	{
               	// we save the coords and sizes only if the window is NOT maximized ... else
               	// the program will have problems when its next instance opens
               	if(WindowState != FormWindowState.Maximized)
               	{
                   		// save it for restoring on reopening
                   		PluginClass.XStartPos = Location.X;
                   		PluginClass.YStartPos = Location.Y;
                   		PluginClass.XSize = Size.Width;
                   		PluginClass.YSize = Size.Height;

                   		// save the settings
                   		PluginClass.SaveSettings();

               	} // end if
           	} //end function



		public void WebControlMoved(object Sender, EventArgs EvArgs)
        {
          	// we save the coords and sizes only if the window is NOT maximized ... else
          	// the program will have problems when its next instance opens
          	if(WindowState != FormWindowState.Maximized)
          	{

			// only when there is only one screen (no support for wall screens) we check the position of the overlay
			if(System.Windows.Forms.Screen.AllScreens.Length.Equals(1)) 
			{
			           if(this.Location.X <= 0)
                         {
                               this.Location = new System.Drawing.Point(0, Location.Y);
                         }

                         if(this.Location.Y <= 0)
                         {
                               this.Location = new System.Drawing.Point(Location.X, 0);
                         }

          	           Rectangle screen = Screen.GetWorkingArea(this);

           		      if(this.Location.X >= (screen.Width - 20)) 
           		      {
         		 		this.Location = new System.Drawing.Point(0, 0);
           		      }

           		      if(this.Location.Y >= (screen.Height - 20)) 
           		      {
         		 		this.Location = new System.Drawing.Point(0, 0);
           		      }

			 } // end if only one screen


                	   // save it for restoring on reopening
                	   PluginClass.XStartPos = Location.X;
                	   PluginClass.YStartPos = Location.Y;
                	   PluginClass.XSize = Size.Width;
                	   PluginClass.YSize = Size.Height;

                	   // save the settings
                	   PluginClass.SaveSettings();

          		} // end if

        } // end function


		public void WebControlDisposed(object Sender, EventArgs EvArgs)
		{
                  System.GC.Collect();
			System.GC.Collect();
			System.GC.Collect();

		}

         	// before closing the form we have to save some settings
           	public void WebControlClosing(object Sender, System.ComponentModel.CancelEventArgs EvArgs)
           	{

		  FormClosingEventArgs ClosingArgs = EvArgs as FormClosingEventArgs;
		  EvArgs.Cancel = (ClosingArgs == null) || (ClosingArgs.CloseReason == CloseReason.UserClosing);

           		this.Hide();
           		PluginClass.PluginState = false;
               System.GC.Collect();
               System.GC.Collect();
               System.GC.Collect();

           	} //end function
           
	

            	public void WebBrowserVisibleChanged(object Sender, EventArgs EvArgs)
           	{
		}
		
		
			// if the CTRL-key is pressed and the mouse wheel is turned
			// we zoom the content up and down by 10 per cent
			private void WebBrowserMouseWheel(object Sender, MouseEventArgs EvArgs)
			{
				bool TempVal = ModifierKeys.Equals(Keys.Control);

				if(TempVal.Equals(true)) 
				{
					// and now we zoom page
					TempVal = EvArgs.Delta > 0.0;
					if(TempVal.Equals(true))
					{
						TempVal = (WebControl.ActualZoomValue < 300);
						if(TempVal.Equals(true)) 
						{
							// we zoom up by 10%
							WebControl.Zoom(WebControl.ActualZoomValue + 10);
							WebControl.ActualZoomValue += 10;

							// and we save this zoom value for next startup
							TempVal = PluginClass.RememberZoomValue.Equals(true);
							if(TempVal.Equals(true)) 
							{
								PluginClass.BrowserZoomValue = WebControl.ActualZoomValue;
								PluginClass.SaveSettings();
							}

						} // end if

					}
					else
					{
						TempVal = (WebControl.ActualZoomValue > 10);
						if(TempVal.Equals(true)) 
						{
							// we zoom down by 10%
							WebControl.Zoom(WebControl.ActualZoomValue - 10);
							WebControl.ActualZoomValue -= 10;

							// and we save this zoom value for next startup
							TempVal = PluginClass.RememberZoomValue.Equals(true);
							if(TempVal.Equals(true)) 
							{
								PluginClass.BrowserZoomValue = WebControl.ActualZoomValue;
								PluginClass.SaveSettings();
							}
						} // end if
					} // end if else

				} // end if 
				
			} // end function
			
			
			private void WebBrowserKeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs EvArgs)
			{

				ControlPressed = EvArgs.Control;

			}
			 
			
			private void WebBrowserKeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs EvArgs)
			{

				ControlPressed = EvArgs.Control;

			}
			
	public void Navigate(string URL) 
	{
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}



	private void InitializeComponent()
	{
		this.WebControl = new WebBrowserClass();
		this.SuspendLayout();
		// 
		// WebControl
		// 
		this.WebControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.WebControl.Location = new System.Drawing.Point(0, 0);
		this.WebControl.Margin = new System.Windows.Forms.Padding(0);
		this.WebControl.MinimumSize = new System.Drawing.Size(20, 20);
		this.WebControl.Name = "WebControl";
		this.WebControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.WebControl.TabIndex = 0;
		// 
		// WebBrowser
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(1016, 704);
		this.Controls.Add(this.WebControl);
		this.MinimumSize = new System.Drawing.Size(1024, 550);
		this.Name = "WebBrowser";
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

			Rectangle screen = Screen.GetWorkingArea(this);

			if(PluginClass.YStartPos > (screen.Height - 25) || PluginClass.XStartPos > (SystemInformation.VirtualScreen.Right - 25)) 
			{
					this.Location = new Point(0, 0);

					this.Height = PluginClass.YSize;
					this.Width = PluginClass.XSize;
			}
			else
			{
				this.Location = new Point(PluginClass.XStartPos, PluginClass.YStartPos);

				this.Height = PluginClass.YSize;
				this.Width = PluginClass.XSize;
			}
			
		this.Text = "WebWeaver Desktop - WebBrowser";
		this.ShowInTaskbar = false;
		this.ResumeLayout(false);

	}

	} // end class WebBrowser



} // end namespace
