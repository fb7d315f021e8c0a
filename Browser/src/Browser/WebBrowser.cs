namespace Browser
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
   
    using PriveTix;
    using MideTec;

    /// <summary>
    /// WebBrowser with WebBrowserClass
    /// </summary>
    public class WebBrowser : Form
    {
        private System.ComponentModel.IContainer components;
                
        #region MyControl
        public WebBrowserClass WebControl;
        #endregion
        
        public System.DateTime lastLinkClicked = System.DateTime.Now;

        /// <summary>
        /// DateTime when a link was clicked last time.
        /// </summary>
        public System.DateTime LastLinkClicked
        {
            get
            {
                return lastLinkClicked;
            }
            set
            {
                lastLinkClicked = value;
            }
        }

        private bool controlPressed = false;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.WebControl = new PriveTix.WebBrowserClass();
            this.SuspendLayout();

            // WebControl
            this.WebControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WebControl.Location = new System.Drawing.Point(0, 0);
            this.WebControl.Margin = new System.Windows.Forms.Padding(0);
            this.WebControl.MinimumSize = new System.Drawing.Size(20, 20);
            this.WebControl.Name = "WebControl";
            this.WebControl.Size = new System.Drawing.Size(1008, 511);
            this.WebControl.TabIndex = 0;
            // WebBrowser
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.ClientSize = new System.Drawing.Size(1008, 511);
            this.Controls.Add(this.WebControl);
            this.MinimumSize = new System.Drawing.Size(1024, 550);
            this.Name = "WebBrowser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

            this.Location = new Point(0, 0);
            this.Height = Plugin.PluginClass.YSize;
            this.Width = Plugin.PluginClass.XSize;
            this.Text = "WebWeaver Desktop - WebBrowser";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public WebBrowser()
        {
            InitializeComponent();
            // The zoom saved by the plugin applies when the first document is completed.
            this.WebControl.ActualZoomValue = Plugin.PluginClass.BrowserZoomValue;

            //Get WorkingArea to check if windows should be hidden if
            //it's not visible on the screen (if resolution was changed).
            //
            Rectangle workingRectangle = Screen.GetWorkingArea(this);
            // The saved Y and the saved X are checked. With a working area 1040 high the limit is 1015, so a
            // saved Y of 1020 (for example after a resolution change) reopens the window at 0,0.
            if (Plugin.PluginClass.YStartPos > (workingRectangle.Height - 25) ||
                Plugin.PluginClass.XStartPos > (SystemInformation.VirtualScreen.Right - 25))
            {
                this.Location = new Point(0, 0);
            }
            else
            {
                this.Location = new Point(Plugin.PluginClass.XStartPos, 
                    Plugin.PluginClass.YStartPos);
            }
            // The form's MinimumSize of 1024 x 550 still applies, so smaller saved sizes are
            // raised to it.
            this.Height = Plugin.PluginClass.YSize;
            this.Width = Plugin.PluginClass.XSize;

            // ShowInTaskbar is false, so a minimized window would have no taskbar button to
            // restore it from.
            this.MinimizeBox = false;

            this.Text = WebweaverResources.GetString(
                "Browser.WebBrowser.Title");

            //Events
            this.Closed += new System.EventHandler(WebControlClosed);
            // Move and SizeChanged are hooked only after the saved position and size are applied,
            // so restoring them does not trigger a save.
            this.Move += new System.EventHandler(WebControlMoved);
            this.SizeChanged += new System.EventHandler(WebControlSizeChanged);

            // An empty or malformed saved URL makes the System.Uri constructor throw here.
            this.WebControl.Navigate(new System.Uri(
                Plugin.PluginClass.URL));

            this.Disposed += new System.EventHandler(WebControlDisposed);
            this.Closing += new CancelEventHandler(WebControlClosing);
            this.Icon = ConfigurationClass.StandardIconForModules;



            this.WebControl.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.WebControlNavigated);
            this.WebControl.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.WebControlNavigating);

            this.WebControl.DocumentCompleted += 
                new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(
                this.WebControlDocumentCompleted);

            this.WebControl.CausesValidation = false;

            this.WebControl.GotFocus += 
                new System.EventHandler(this.WebControlGotFocus);

            this.Activated += new EventHandler(WebBrowserActivated);
            this.MouseWheel += new MouseEventHandler(WebBrowserMouseWheel);
            }

        /// <summary>
        /// Needed to restore activated windows (but not the document panel)
        /// </summary>
        public void WebBrowserActivated(Object sender, EventArgs e)
        {
            try
            {
                this.ActiveControl = null;
            }
            catch (Exception)
            {
                //Errorhandling if window wasn't active at all
            }
            this.WebControl.CausesValidation = false;
        }

        public void WebControlGotFocus(Object sender, EventArgs e)
        {
            this.WebControl.CausesValidation = false;
            this.ActiveControl = null;
            this.CausesValidation = false;
        }

        public void WebControlNavigated(Object sender, 
                WebBrowserNavigatedEventArgs e)
        {
            this.ActiveControl = null;
            this.WebControl.CausesValidation = false;
            this.CausesValidation = false;

            this.LastLinkClicked = System.DateTime.Now;
            // The current page is saved so the next constructor navigates back to it.
            Plugin.PluginClass.URL = 
                this.WebControl.Url.ToString();
        }

        public void WebControlNavigating(Object sender, 
                WebBrowserNavigatingEventArgs e)
        {
            this.ActiveControl = null;
            this.WebControl.CausesValidation = false;
            this.CausesValidation = false;
        }

        public void WebControlDocumentCompleted(Object sender, 
                WebBrowserDocumentCompletedEventArgs e)
        {
            if (this.WebControl.Focused == true)
            {
                this.ActiveControl = null;
                this.WebControl.CausesValidation = false;
            }
            this.CausesValidation = false;

            //Set zoom to specified value (just if a WebBrowser exists)
            if (this.WebControl.ZoomPossible == false)
            {
                // Once ZoomPossible is true, later completed documents skip this block unless
                // something resets the flag.
                this.WebControl.ZoomPossible = true;

                if (Plugin.PluginClass.RememberZoomValue)
                {
                    this.WebControl.Zoom(this.WebControl.ActualZoomValue);
                }
            }
        }

        public void WebControlClosed(Object sender, EventArgs e)
        {
            this.WebControl.Dispose();
            this.WebControl = null;
            this.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Save position and size when the size changes
        /// </summary>
        public void WebControlSizeChanged(Object sender, EventArgs e)
        {
            // While maximized, Location and Size hold the maximized bounds. Skipping them keeps
            // the last normal bounds for the next start.
            if (this.WindowState != FormWindowState.Maximized)
            {
                Plugin.PluginClass.XStartPos = this.Location.X;
                Plugin.PluginClass.YStartPos = this.Location.Y;
                Plugin.PluginClass.XSize = 
                    this.Size.Width;
                Plugin.PluginClass.YSize = 
                    this.Size.Height;

                Plugin.PluginClass.SaveSettings();
            }
        }

        public void WebControlMoved(Object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Maximized)
            {
                //On a single monitor keep the window on screen
                if (Screen.AllScreens.Length == 1)
                {
                    // The clamping runs only on a single monitor, because other monitors can have
                    // negative coordinates.
                    if (this.Location.X <= 0)
                    {
                        this.Location = new Point(0, this.Location.Y);
                    }
                    if (this.Location.Y <= 0)
                    {
                        this.Location = new Point(this.Location.X, 0);
                    }

                    Rectangle workingRectangle = Screen.GetWorkingArea(this);
                    // Within 20 px of the right or bottom edge the window jumps back to 0,0.
                    // Setting Location raises Move again, and 0,0 passes every check, so this does
                    // not loop.
                    if (this.Location.X >= (workingRectangle.Width - 20))
                    {
                        this.Location = new Point(0, 0);
                    }
                    if (this.Location.Y >= (workingRectangle.Height - 20))
                    {
                        this.Location = new Point(0, 0);
                    }
                }

                // Size is saved along with position, because the SizeChanged handler does not run
                // for a move.
                Plugin.PluginClass.XStartPos = this.Location.X;
                Plugin.PluginClass.YStartPos = this.Location.Y;
                Plugin.PluginClass.XSize = 
                    this.Size.Width;
                Plugin.PluginClass.YSize = 
                    this.Size.Height;

                Plugin.PluginClass.SaveSettings();
            }
        }

        public void WebControlDisposed(Object sender, EventArgs e)
        {
            GC.Collect();
        }

        public void WebControlClosing(Object sender, 
            CancelEventArgs e)
        {
            // A close by the user is cancelled, so the form is only hidden and the same instance is
            // shown again later; an application exit or a system shutdown is not cancelled.
            // PluginState false records that the window is no longer shown, and DoEvents lets
            // pending window messages, including the hide, run before the handler returns.
            FormClosingEventArgs closingArgs = e as FormClosingEventArgs;
            e.Cancel = (closingArgs == null) || (closingArgs.CloseReason == CloseReason.UserClosing);
            this.Hide();
            Plugin.PluginClass.PluginState = false;
            GC.Collect();
            Application.DoEvents();
        }

        /// <summary>
        /// Zoom in a browser window if Control is pressed and mousewheel
        /// </summary>
        private void WebBrowserMouseWheel(Object sender, MouseEventArgs e)
        {
            // The exact comparison means Ctrl combined with Shift or Alt does not zoom.
            if (Control.ModifierKeys == Keys.Control)
            {
                if (e.Delta > 0)
                {
                    // The limit is checked before the 10 step. So 290 goes to 300 and then stops,
                    // while a value off the grid such as 295 ends at 305. Zooming out stops at 10
                    // or just above it.
                    if (this.WebControl.ActualZoomValue < 300)
                    {
                        this.WebControl.Zoom(this.WebControl.ActualZoomValue + 10);
                        // The stored value follows the applied zoom, and the next step is
                        // calculated from it.
                        this.WebControl.ActualZoomValue = this.WebControl.ActualZoomValue + 10;

                        //Remember new zoom value if option is enabled
                        //
                        if (Plugin.PluginClass.RememberZoomValue)
                        {
                            Plugin.PluginClass.BrowserZoomValue = 
                                this.WebControl.ActualZoomValue;
                            Plugin.PluginClass.SaveSettings();
                        }
                    }
                }
                else
                {
                    if (this.WebControl.ActualZoomValue > 10)
                    {
                        this.WebControl.Zoom(this.WebControl.ActualZoomValue - 10);
                        this.WebControl.ActualZoomValue = this.WebControl.ActualZoomValue - 10;

                        //Remember new zoom value if option is enabled
                        //
                        if (Plugin.PluginClass.RememberZoomValue)
                        {
                            Plugin.PluginClass.BrowserZoomValue = 
                                this.WebControl.ActualZoomValue;

                            Plugin.PluginClass.SaveSettings();
                        }
                    }
                }
            }
        }

        private void WebBrowserKeyUp(object sender, KeyEventArgs e)
        {
            this.controlPressed = e.Control;
        }

        private void WebBrowserKeyDown(object sender, KeyEventArgs e)
        {
            this.controlPressed = e.Control;
        }
    }
}
