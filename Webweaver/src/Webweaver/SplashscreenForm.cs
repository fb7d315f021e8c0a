#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace Webweaver
{
	public class SplashscreenForm : Form
    {
		readonly System.ComponentModel.IContainer components;
		private Label VersionLabel;
		private PictureBox LogoPictureBox;

		#region Constructor & Destructor

        /// <summary>
        /// All work happens in the constructor, so a caller only has to construct the form; when
        /// ShowSplashscreen is true it returns already visible and painted.
        /// </summary>
        public SplashscreenForm()
        {
            // The AppStarting cursor signals that the program is still busy loading.
            Cursor.Current = Cursors.AppStarting;

			this.AutoScaleMode = AutoScaleMode.Dpi;

            InitializeComponent();

			// InitializeComponent sets AutoScaleMode to Font, so Dpi is assigned again afterwards
			// to take effect.
			this.AutoScaleMode = AutoScaleMode.Dpi;


            // Show a splashscreen screen
            Stream MyStream = null;
            if (MainForm.WebweaverConfiguration.UseNewInternalSkin.Equals(false))
            {
                // The skin path is built as store path, "custom_skin", server address, file name;
                // for example store "cfg" and server "srv" give
                // cfg\custom_skin\srv\custom_logo.jpg on Windows.
                if (File.Exists(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + "custom_logo.jpg"))
                {
                    FileStream SkinStream = File.OpenRead(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + "custom_logo.jpg");
                    try
                    {
                        using (Image SkinImage = Image.FromStream(SkinStream))
                        {
                            // GDI+ needs the source stream to stay open for an image made by
                            // Image.FromStream, so a Bitmap copy is kept and the file stream can
                            // be closed in the finally block.
                            LogoPictureBox.Image = new Bitmap(SkinImage);
                        }
                    }
                    finally
                    {
                        SkinStream.Close();
                    }
                    LogoPictureBox.Dock = DockStyle.Fill;

                    // The flag goes into the shared configuration, where other code can read it.
                    MainForm.WebweaverConfiguration.CustomLogoUsed = true;

					VersionLabel.Visible = false;
                }
                else
				{
					// The manifest resource name is the default namespace plus the file name;
					// GetManifestResourceStream returns null when no such resource exists.
					MyStream = Assembly.GetEntryAssembly().GetManifestResourceStream("Webweaver.logo.jpg");
                    LogoPictureBox.Image = Image.FromStream(MyStream);
                    LogoPictureBox.Dock = DockStyle.Fill;

					VersionLabel.Visible = false;
                }
            }
            else
            {
                if (File.Exists(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + "custom_logo.jpg"))
                {
                    FileStream SkinStream = File.OpenRead(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + "custom_logo.jpg");
                    try
                    {
                        using (Image SkinImage = Image.FromStream(SkinStream))
                        {
                            LogoPictureBox.Image = new Bitmap(SkinImage);
                        }
                    }
                    finally
                    {
                        SkinStream.Close();
                    }
                    LogoPictureBox.Dock = DockStyle.Fill;

                    MainForm.WebweaverConfiguration.CustomLogoUsed = true;
                    
					VersionLabel.Visible = false;
                }
                else
                {
                    // w23d_logo.png is only looked for in the new-skin branch, after
                    // custom_logo.jpg is missing, and unlike that file it leaves the version label
                    // visible.
                    if (File.Exists(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" +	Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + "w23d_logo.png"))
                    {
                        FileStream SkinStream = File.OpenRead(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + "w23d_logo.png");
                        try
                        {
                            using (Image SkinImage = Image.FromStream(SkinStream))
                            {
                                LogoPictureBox.Image = new Bitmap(SkinImage);
                            }
                        }
                        finally
                        {
                            SkinStream.Close();
                        }
                        LogoPictureBox.Dock = DockStyle.Fill;

                        MainForm.WebweaverConfiguration.CustomLogoUsed = true;
                    }
                    else
                    {
                        MyStream = Assembly.GetEntryAssembly().GetManifestResourceStream("Webweaver.logo.png");
                        LogoPictureBox.Image = Image.FromStream(MyStream);
                        LogoPictureBox.Dock = DockStyle.Fill;
                    }

					// Move the version label
					Controls.Remove(VersionLabel);
					// Moving the label into the picture box lets its transparent background show
					// the logo instead of the form; since the picture box fills the form from 0,0,
					// its coordinates stay the same.
					LogoPictureBox.Controls.Add(VersionLabel);

					WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(SplashscreenForm));
					VersionLabel.Text = WebweaverResources.GetString("Webweaver.SplashscreenForm.VersionLabel.VersionText");
					VersionLabel.Text = VersionLabel.Text.Replace("%1", MainForm.WebweaverConfiguration.ClientVersion);
					VersionLabel.Text = VersionLabel.Text + "\n" + WebweaverResources.GetString("Webweaver.SplashscreenForm.VersionLabel.CopyrightText");

                    if (File.Exists(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + "w23d_text_positions.xml"))
                    {
						// Read defined text positions
						XmlTextReader TextPositionXml = null;
                        try
                        {
							TextPositionXml = new XmlTextReader(MainForm.WebweaverConfiguration.ConfigFileStorePath + Path.DirectorySeparatorChar + "custom_skin" + Path.DirectorySeparatorChar + MainForm.WebweaverConfiguration.ServerAddress + Path.DirectorySeparatorChar + "w23d_text_positions.xml");
							// With no resolver, external DTDs and entities are not fetched while
							// reading the file.
							TextPositionXml.XmlResolver = null;
                            while (TextPositionXml.Read())
                            {
								if ((TextPositionXml.NodeType == System.Xml.XmlNodeType.Element) && TextPositionXml.LocalName.Equals("SplashscreenTextPosition"))
                                {
                                    // ReadSubtree limits the inner reader to the
                                    // SplashscreenTextPosition element, so only its children are
                                    // examined.
                                    System.Xml.XmlReader XmlAdress = TextPositionXml.ReadSubtree();
                                    while (XmlAdress.Read())
                                    {
                                        if (XmlAdress.NodeType == System.Xml.XmlNodeType.Element)
                                        {
                                            if (XmlAdress.LocalName.Equals("TextAlign"))
                                            {
                                                string value = XmlAdress.ReadString();
                                                
                                                // Matching is case-sensitive; any value other than
                                                // left, right or center leaves the alignment from
                                                // InitializeComponent (TopRight).
                                                if (value.Equals("left"))
                                                {
                                                    VersionLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                                                }

                                                if (value.Equals("right"))
                                                {
                                                    VersionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
                                                }

                                                if (value.Equals("center"))
                                                {
                                                    VersionLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                                                }
                                            }

                                            if (XmlAdress.LocalName.Equals("XPosition"))
                                            {
                                                // Each coordinate changes only its own axis, so
                                                // XPosition and YPosition may come in either order;
                                                // a non-numeric value makes Convert.ToInt32 throw.
                                                VersionLabel.Location = new System.Drawing.Point(Convert.ToInt32(XmlAdress.ReadString()), VersionLabel.Location.Y);
                                            }

                                            if (XmlAdress.LocalName.Equals("YPosition"))
                                            {
                                                VersionLabel.Location = new Point(VersionLabel.Location.X, Convert.ToInt32(XmlAdress.ReadString()));
                                            }
                                        }
                                    }
                                }
                            }

                            TextPositionXml.Close();
                        }
                        catch (Exception)
                        {
                            // Any error ends reading quietly; settings applied before the failure
                            // stay in effect.
                            if (TextPositionXml != null)
                            {
                                TextPositionXml.Close();
                            }
                        }
                    }
                }
            }

            // Applied in every branch, so every logo is stretched to the 330x180 client area.
            LogoPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            TopMost = true;
            if (MainForm.WebweaverConfiguration.ShowSplashscreen.Equals(true))
            {
                // Show and the explicit Refresh and Update calls paint the form and its children
                // at once instead of waiting for queued paint messages.
                this.Show();
                this.Refresh();
                LogoPictureBox.Refresh();
                VersionLabel.Refresh();
                this.Update();
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the container only when called from Dispose(), not from the finalizer, and then
        /// lets the base form release its controls.
        /// </summary>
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

		#endregion

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// The label is added to Controls before the picture box, which puts it in front in the
		/// z-order while both sit on the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.LogoPictureBox = new System.Windows.Forms.PictureBox();
			this.VersionLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// LogoPictureBox
			// 
			this.LogoPictureBox.BackColor = System.Drawing.Color.White;
			this.LogoPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LogoPictureBox.Location = new System.Drawing.Point(0, 0);
			this.LogoPictureBox.Name = "LogoPictureBox";
			this.LogoPictureBox.Size = new System.Drawing.Size(330, 180);
			this.LogoPictureBox.TabIndex = 0;
			this.LogoPictureBox.TabStop = false;
			// 
			// VersionLabel
			// 
			this.VersionLabel.BackColor = System.Drawing.Color.Transparent;
			this.VersionLabel.Font = new System.Drawing.Font("Verdana", 7.75F);
			this.VersionLabel.ForeColor = System.Drawing.Color.Black;
			this.VersionLabel.Location = new System.Drawing.Point(135, 104);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(183, 33);
			this.VersionLabel.TabIndex = 1;
			this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// SplashscreenForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(330, 180);
			this.Controls.Add(this.VersionLabel);
			this.Controls.Add(this.LogoPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashscreenForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SplashscreenForm";
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
    }
}
