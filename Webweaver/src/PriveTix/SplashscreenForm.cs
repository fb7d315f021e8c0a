using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using MideTec;

namespace PriveTix
{
    public partial class SplashscreenForm : Form
    {
        /// <summary>
        /// InitializeComponent creates and lays out this label; the new-skin branch later moves it
        /// onto the picture box.
        /// </summary>
        private Label VersionLabel;

        private PictureBox LogoPictureBox;


        #region constructor

        public SplashscreenForm()
        {
            Cursor.Current = Cursors.AppStarting;
            this.InitializeComponent();

            // Set after InitializeComponent, so it replaces the designer's font-based scaling
            // mode.
            this.AutoScaleMode = AutoScaleMode.Dpi;

            //Show Splashscreen
            Stream strm = null;
            // customSkinPath is joined directly to file names, so it has to end with a path
            // separator for these File.Exists checks to find anything.
            if (WebweaverConfigurationClass.UseNewInternalSkin == false)
            {
                if (File.Exists(WebweaverConfigurationClass.customSkinPath + @"custom_logo.jpg"))
                {
                    LogoPictureBox.Image = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + @"custom_logo.jpg");
                    // Later code can read this flag to learn which logo is on screen.
                    ConfigurationClass.WebweaverConfiguration.CustomLogoUsed = true;
                }
                else
                {
                    // GetManifestResourceStream returns null when no resource has this exact name,
                    // and Image.FromStream then throws, so the constructor fails.
                    strm = Assembly.GetEntryAssembly().GetManifestResourceStream("Webweaver.logo.jpg");
                    LogoPictureBox.Image = Image.FromStream(strm);
                    ConfigurationClass.WebweaverConfiguration.CustomLogoUsed = false;
                }
                LogoPictureBox.Dock = DockStyle.Fill;
                // Hides the designer's fixed version text, which this skin does not replace.
                VersionLabel.Visible = false;
            }
            else if (File.Exists(WebweaverConfigurationClass.customSkinPath + @"custom_logo.jpg"))
            {
                LogoPictureBox.Image = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + @"custom_logo.jpg");
                LogoPictureBox.Dock = DockStyle.Fill;
                ConfigurationClass.WebweaverConfiguration.CustomLogoUsed = true;
                VersionLabel.Visible = false;
            }
            else
            {
                // A custom PNG overrides the embedded one; in both cases the version label stays
                // visible.
                if (File.Exists(WebweaverConfigurationClass.customSkinPath + @"w23d_logo.png"))
                {
                    LogoPictureBox.Image = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + @"w23d_logo.png");
                    LogoPictureBox.Dock = DockStyle.Fill;
                    ConfigurationClass.WebweaverConfiguration.CustomLogoUsed = true;
                }
                else
                {
                    strm = Assembly.GetEntryAssembly().GetManifestResourceStream("Webweaver.logo.png");
                    LogoPictureBox.Image = Image.FromStream(strm);
                    LogoPictureBox.Dock = DockStyle.Fill;
                }
                // Making the label a child of the docked picture box draws it over the logo; its
                // Location now counts from the picture box's corner, and its transparent
                // background lets the image show through.
                this.Controls.Remove(this.VersionLabel);
                this.LogoPictureBox.Controls.Add(this.VersionLabel);
                this.VersionLabel.Text = WebweaverResources.GetString("Webweaver.SplashscreenForm.VersionLabel.VersionText");
                // For example, a resource text "Version %1" with clientVersion "6.1" becomes
                // "Version 6.1".
                this.VersionLabel.Text = this.VersionLabel.Text.Replace(@"%1", WebweaverConfigurationClass.clientVersion);
                this.VersionLabel.Text = this.VersionLabel.Text + Environment.NewLine + WebweaverResources.GetString("Webweaver.SplashscreenForm.VersionLabel.CopyrightText");

                // Without this file the label keeps the designer position (10, 104) and default
                // alignment.
                if (File.Exists(WebweaverConfigurationClass.customSkinPath + @"w23d_text_positions.xml"))
                {
                    XmlReader xmlParser = null;
                    try
                    {
                        // A null XmlResolver stops the reader from loading external resources the
                        // document refers to.
                        xmlParser = new XmlTextReader(WebweaverConfigurationClass.customSkinPath + @"w23d_text_positions.xml") { XmlResolver = null };
                        while (xmlParser.Read())
                        {
                            if (xmlParser.NodeType == XmlNodeType.Element)
                            {
                                if (xmlParser.LocalName == "SplashscreenTextPosition")
                                {
                                    // ReadSubtree limits the inner loop to this element's
                                    // children; the outer reader then continues after the element.
                                    XmlReader xmlChildParser = xmlParser.ReadSubtree();
                                    while (xmlChildParser.Read())
                                    {
                                        if (xmlChildParser.NodeType == XmlNodeType.Element)
                                        {
                                            if (xmlChildParser.LocalName == "TextAlign")
                                            {
                                                // Matching ignores case; any other value leaves the
                                                // alignment unchanged.
                                                string textAlign = xmlChildParser.ReadString();
                                                if (textAlign.ToLower() == "left")
                                                    this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                                                else if (textAlign.ToLower() == "right")
                                                    this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
                                                else if (textAlign.ToLower() == "center")
                                                    this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                                            }
                                            else if (xmlChildParser.LocalName == "XPosition")
                                            {
                                                // Only X changes; with no YPosition,
                                                // <XPosition>20</XPosition> puts the label at (20,
                                                // 104). Non-numeric text makes Convert.ToInt32 throw
                                                // and ends parsing.
                                                this.VersionLabel.Location = new System.Drawing.Point(Convert.ToInt32(xmlChildParser.ReadString()), this.VersionLabel.Location.Y);
                                            }
                                            else if (xmlChildParser.LocalName == "YPosition")
                                            {
                                                this.VersionLabel.Location = new System.Drawing.Point(this.VersionLabel.Location.X, Convert.ToInt32(xmlChildParser.ReadString()));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        xmlParser.Close();
                    }
                    catch (Exception ex)
                    {
                        // The error only goes to debug output; settings read before the failure
                        // stay applied and the splash screen still opens.
                        System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                    finally
                    {
                        // Also closes the reader when an exception skipped the Close inside the
                        // try block.
                        if (xmlParser != null)
                            xmlParser.Close();
                    }
                }
            }
            this.TopMost = true;
            if (WebweaverConfigurationClass.showSplashscreen)
            {
                // Update paints at once, so the window is drawn even while the calling thread
                // stays busy with startup work.
                base.Show();
                this.Refresh();
                this.LogoPictureBox.Refresh();
                this.VersionLabel.Refresh();
                this.Update();
            }
        }

        #endregion
    }
}
