/*
 * Shows a fixed-size window with one centered message and closes it automatically. Each
 * constructor first builds the layout through InitializeComponent, then overwrites the title and
 * label text, then starts its own 2500 ms timer. The tick handler stops and disposes that timer
 * and closes the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace MideTec
{
    /// <summary>
    /// Closes itself about 2.5 seconds after it is created.
    /// </summary>
    public class MyMessageBox : Form
    {
        private Label MyMessage;
        private System.ComponentModel.IContainer components = null;
        public MyMessageBox()
        {
            // Must run before the text assignments, because MyMessage stays null until
            // InitializeComponent creates it.
            InitializeComponent();
            // Replaces the designer's default title and message with resource strings.
            this.Text = WebweaverResources.GetString("Browser.MyMessageBox.Titel");
            this.MyMessage.Text = WebweaverResources.GetString("Browser.MyMessageBox.Text");
            // A Forms timer ticks on the UI thread, so the handler may call Close directly.
            Timer AutoCloseTimer = new Timer();
            AutoCloseTimer.Interval = 2500;
            AutoCloseTimer.Enabled = true;
            AutoCloseTimer.Tick += new System.EventHandler(AutoCloseTimer_Tick);
        }
        /// <summary>
        /// Follows the same steps as the parameterless constructor, but takes the title and text
        /// from the caller instead of resources.
        /// </summary>
        public MyMessageBox(string title, string text)
        {
            InitializeComponent();
            this.Text = title;
            this.MyMessage.Text = text;
            Timer AutoCloseTimer = new Timer();
            AutoCloseTimer.Interval = 2500;
            AutoCloseTimer.Enabled = true;
            AutoCloseTimer.Tick += new System.EventHandler(AutoCloseTimer_Tick);
        }
        private void AutoCloseTimer_Tick(Object sender, EventArgs e)
        {
            // The null check only matters if the handler is invoked with a sender that is not a
            // Timer.
            Timer AutoCloseTimer = sender as Timer;
            if (AutoCloseTimer != null)
            {
                // Stopped and disposed here because it is never added to components, so Dispose
                // below would not release it.
                AutoCloseTimer.Stop();
                AutoCloseTimer.Dispose();
            }
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so here only the base class releases
            // the label.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Equal minimum and maximum sizes lock the window at 371 by 119 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MyMessageBox));
            this.MyMessage = new Label();
            this.SuspendLayout();
            this.MyMessage.Dock =  DockStyle.Fill;
            this.MyMessage.Location = new  Point(0, 0);
            this.MyMessage.Name =  "MyMessage";
            this.MyMessage.Size = new  Size(363, 92);
            this.MyMessage.TabIndex = 0;
            this.MyMessage.Text =  "Der Browser wrid gestartet!";
            this.MyMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.AutoSizeMode =  AutoSizeMode.GrowAndShrink;
            this.BackColor =  SystemColors.Control;
            this.ClientSize = new  Size(363, 92);
            this.Controls.Add(this.MyMessage);
            this.ForeColor =  SystemColors.WindowText;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximumSize = new  Size(371, 119);
            this.MinimumSize = new  Size(371, 119);
            this.Name = "MyMessageBox";
            this.Text =  "Bitte warten";
            this.ResumeLayout( false);
        }
    }
}
