/*
 * A small borderless picture window sits beside MainForm.StartForm, and mouse drags on it are
 * forwarded to that form. Mouse-down records where the cursor is inside the picture. Mouse-move
 * with the left button turns the screen cursor into a target point for StartForm, and SetPosition
 * then re-attaches this window beside it. On Windows, leaving the window starts a thread that
 * hides and disposes the form unless the mouse has come back; on UNIX, leaving only hides it.
 * Behaviour branches throughout on the configured OSVersion string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace Zenrenia {
    public class ExtraMovingForm : Form {

        #region Variables

        public bool IsVisible;
        public bool ZenreniaIconUsed;

        /// <summary>
        /// Set true by MouseEnter and false by MouseLeave; the self-hiding method reads it after
        /// its 100 ms wait to decide whether to hide.
        /// </summary>
        private bool MouseInForm;
        private Thread SelfHidingThread;

        private Point MousePos;
        /// <summary>
        /// The click point inside the picture, negated, captured on mouse-down; adding it to the
        /// screen cursor gives the top-left corner this window would have under the cursor.
        /// </summary>
        private Point MouseOffset;
        private Image BackImage;

        private IContainer components;
        private PictureBox MainPictureBox;
        
        #endregion

        #region Constructor
        public ExtraMovingForm() {

            if (MainForm.ZenreniaConfiguration.OSVersion.Equals("UNIX")) {
                AutoScaleMode = AutoScaleMode.None;
            }
            // Needed for Windows. Necessary to make the Form movable without a TitleBar
            InitializeComponent();

            // Load Icon-Picture from Embedded Resource
            Stream ImageStream = Assembly.GetEntryAssembly().GetManifestResourceStream("Zenrenia.w23d_move_2010.png");
            BackImage = Image.FromStream(ImageStream);
            
            Opacity = MainForm.ZenreniaConfiguration.MainWindowOpacity; // For good working under Linux

            // On UNIX the configured opacity is replaced by 1, and DPI scaling is switched on
            // after InitializeComponent had set scaling to None.
            if (MainForm.ZenreniaConfiguration.OSVersion.Equals("UNIX")) {
                Opacity = 1;
                AutoScaleMode = AutoScaleMode.Dpi;                
                DoubleBuffered = true;
            }

            if (MainForm.ZenreniaConfiguration.OSVersion.Equals("Windows")) {
                // Other systems get 25x38 from SetPosition instead; both sizes fit the 25-wide, 32
                // to 60 high range fixed by MinimumSize and MaximumSize.
                Size = new Size(25, 32);
            }

            // Handlers go on the picture box because, docked to fill, it covers the whole client
            // area and receives the mouse events instead of the form.
            MainPictureBox.MouseEnter += new EventHandler(ExtraMovingFormMouseEnter);
            MainPictureBox.MouseLeave += new EventHandler(ExtraMovinFormMouseLeave);
            MainPictureBox.MouseMove += new MouseEventHandler(ExtraMovingFormMouseMoved);
            MainPictureBox.MouseDown += new MouseEventHandler(ExtraMovingFormMouseClickedDown);            

            MainPictureBox.Dock = DockStyle.Fill;

            SetPicture();
            SetPosition();
            Show();
            BringToFront();

            if (MainForm.ZenreniaConfiguration.OSVersion.Equals("Windows")) {
                TopMost = true;
            }            
        }
        #endregion

        #region Methods

        /// <summary>
        /// This should fix the problem under Linux. With it we set the Location of this Window in Linux again and again
        /// to keep it attached to the main Form.
        /// </summary>
        public void SetPosition() {
            if (MainForm.ZenreniaConfiguration.OSVersion.Equals("Windows")) {
                // Example: StartForm at (500,200) with width 25 gives (475,200), so this window's
                // right edge touches StartForm's left edge.
                Location = new Point(MainForm.StartForm.Location.X - Size.Width, MainForm.StartForm.Location.Y);
            }
            else {
                // X minus 32 plus 7 is X minus 25, so StartForm at (500,200) also gives (475,200)
                // here, with the height forced to 38.
                Location = new Point(MainForm.StartForm.Location.X - 32 + 7, MainForm.StartForm.Location.Y);
                Size = new Size(25, 38);
            }
        }


        // Sets stuff when mouse enters the Window
        private void ExtraMovingFormMouseEnter(Object Sender, EventArgs EvArgs) {
            Opacity = MainForm.ZenreniaConfiguration.MainWindowOpacity;
            // Clearing the flag means the next leave starts self-hiding unless ZenreniaIconUsed is
            // set true in the meantime.
            ZenreniaIconUsed = false;
            MouseInForm = true;
            Cursor = Cursors.SizeAll;
            
            if (MainForm.ZenreniaConfiguration.OSVersion.Equals("UNIX")) {
                Visible = true;
            }
        }


        // Sets stuff when mouse leaves the Window
        private void ExtraMovinFormMouseLeave(Object Sender, EventArgs EvArgs) {
            MouseInForm = false;
            Cursor = Cursors.Default;

            if (MainForm.ZenreniaConfiguration.OSVersion.Equals("UNIX")) {
                Visible = false;
            }
            else {
                if (ZenreniaIconUsed.Equals(false)) {
                    // The ExtraMovingForm should only be Selfhiding if the ZenreniaIcon is not in use
                    SelfHidingThread = new Thread(ZenreNiaIconLeft);
                    SelfHidingThread.Start();
                }
            }
        }


        private void ExtraMovingFormVisibleChanged(Object Sender, EventArgs EvArgs) {
            IsVisible.Equals(true);
            Visible.Equals(true);
        }


        private void ExtraMovingFormMove(Object Sender, EventArgs EvArgs) {
        }


        private void ExtraMovingFormMouseMoved(Object Sender, MouseEventArgs EvArgs) {
            if (EvArgs.Button == MouseButtons.Left) {

                // Example: click at (10,12) gives MouseOffset (-10,-12); with the cursor at
                // (600,300) the Windows branch yields (590,288).
                MousePos = MousePosition;

                if (MainForm.ZenreniaConfiguration.OSVersion.Equals("UNIX")) {
                    // On UNIX the same inputs yield (507,288), because X is shifted by a further
                    // 83 pixels.
                    MousePos.Offset(MouseOffset.X - 83, MouseOffset.Y);
                }
                if (MainForm.ZenreniaConfiguration.OSVersion.Equals("Windows")) {
                    MousePos.Offset(MouseOffset.X, MouseOffset.Y);
                }
                MainForm.StartForm.MouseMovedInExtraForm(MousePos);
                // Recomputed from StartForm's location after the call, so this window follows
                // wherever StartForm now is.
                SetPosition();

                Update();

            }

        }


        private void ExtraMovingFormMouseClickedDown(object sender, MouseEventArgs e) {

            if (MainForm.ZenreniaConfiguration.OSVersion.Equals("Windows")) {
                Cursor.Current = Cursors.SizeAll; // Mouse-Cursor arrow shall stay arrow not chaning during movement
                MouseOffset = new Point(-e.X, -e.Y);
            }
            if (MainForm.ZenreniaConfiguration.OSVersion.Equals("UNIX")) {
                MouseOffset = new Point(-e.X, -e.Y);
            }
        }


        public void HidePicture() {
            // BackImage is kept, so SetPicture can restore it; without an image the black
            // BackColor shows.
            MainPictureBox.Image = null;
        }


        public void SetPicture() {
            MainPictureBox.Image = BackImage;
        }


        // The Thread-Method to hide the ExtraMovingForm if the mouse leaves the window -- With Easing
        public void ZenreNiaIconLeft() {
            try {
                // Run from the background thread, this re-enters itself on the UI thread, so the
                // wait, the check, the hide and the dispose all happen there.
                if (InvokeRequired) {
                    Invoke(new MethodInvoker(ZenreNiaIconLeft));
                }
                else {
                    Thread.Sleep(100);

                    if (MouseInForm.Equals(false)) {
                        if (MainForm.ZenreniaConfiguration.OSVersion.Equals("UNIX")) {                                                            
                            Visible = false;
                            Hide();
                            this.Dispose();
                            MainForm.StartForm.Focus();
                        }
                        else {                            
                            Hide();                                                                                    
                            // A disposed form cannot be shown again; a new ExtraMovingForm must be
                            // constructed.
                            this.Dispose();                            
                        }
                    }
                }
            }
            catch (Exception) {
                
            }            
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up a borderless window with no taskbar entry, a manual start position so that
        /// SetPosition's Location applies, and white as the transparency key.
        /// </summary>
        private void InitializeComponent() {
            MainPictureBox = new PictureBox();
            ((ISupportInitialize)MainPictureBox).BeginInit();
            SuspendLayout();
            // 
            // MainPictureBox
            // 
            MainPictureBox.Dock = DockStyle.Fill;
            MainPictureBox.Location = new Point(0, 0);
            MainPictureBox.Name = "MainPictureBox";
            MainPictureBox.Size = new Size(25, 32);
            MainPictureBox.TabIndex = 0;
            MainPictureBox.TabStop = false;
            // 
            // ExtraMovingForm
            // 
            AutoScaleMode = AutoScaleMode.None;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.Black;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(25, 32);
            Controls.Add(MainPictureBox);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            MaximumSize = new Size(25, 60);
            MinimumSize = new Size(25, 32);
            Name = "ExtraMovingForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.Manual;
            Text = "ExtraMovingForm";
            TransparencyKey = Color.White;
            ((ISupportInitialize)MainPictureBox).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
