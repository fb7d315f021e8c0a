/*
 * Shows the program's about dialog. The constructor first runs the designer layout and then builds
 * the version text by appending in a fixed order: edition suffixes, platform, licence marker and
 * translation source. It picks the logo and background from the custom skin folder or from
 * embedded resources, and last it moves the labels to fit. The flag CustomLogoUsed is set while
 * the logo is chosen and read later to add 17 px for an extra text line. With the new internal
 * skin the labels sit on the picture box, and an optional XML file in the skin folder can move the
 * version label and the close button.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Reflection;

using MideTec;
using static PriveTix.ConfigurationClass;

namespace Webweaver
{
	/// <summary>
	/// Fixed-size info dialog (335 x 330, with equal minimum and maximum). Its text and layout
	/// depend on skin, OS, licence and translation settings.
	/// </summary>
	public class AboutForm : Form
	{
		Point versionLabelOldLocation;
		Point rendaVioLinkLabelOldLocation;
		Point copyrightLabelOldLocation;

		private System.ComponentModel.IContainer components;
		private Button CloseButton;
		private Label CopyrightLabel;
		private LinkLabel RendaVioLinkLabel;
		private Label VersionLabel;
		private Panel MainPanel;
		private PictureBox LogoPictureBox;

		
		/// <summary>
		/// Each step appends to or prepends to VersionLabel.Text, so the order of the blocks fixes
		/// the order of the words. For example, a portable build on Linux reads "Version x PE Mono
		/// (Linux)". The layout steps near the end depend on the final text and on CustomLogoUsed,
		/// so they must stay after the text and logo steps.
		/// </summary>
		public AboutForm()
		{
			InitializeComponent();

			// The designer positions are captured before any skin or platform branch moves the
			// labels.
			versionLabelOldLocation          = VersionLabel.Location;
			rendaVioLinkLabelOldLocation   = RendaVioLinkLabel.Location;
			copyrightLabelOldLocation        = CopyrightLabel.Location;

			this.Text=WebweaverResources.GetString("DesktopAboutFormTitle.Text");
			VersionLabel.Text=WebweaverResources.GetString("VersionLabelText.Text");
			CloseButton.Text=WebweaverResources.GetString("CloseButton.Text");
			
			VersionLabel.Text="Version "+WebweaverConfigurationClass.WebweaverVersion;
			VersionLabel.Refresh();
			
			// Only MacOS gets the Closed handler, which disposes the form.
			if(WebweaverConfigurationClass.osVersion=="MacOS")
			{
				Closed += new EventHandler(AboutFormClosed);
			}
			
			if(WebweaverConfigurationClass.IsPortable)
			{
				VersionLabel.Text=VersionLabel.Text+" PE";
			}

			if(WebweaverConfiguration.IsTempLoginVersion)
			{
				VersionLabel.Text=VersionLabel.Text+" (TempLogin Edition)";
			}



			// CustomLogoUsed is set in every branch. Later steps read it to add 17 px for the
			// extra first line that the platform text brings.
			Stream logoStream = null;
			// The custom JPEG logo counts only with the old skin. With the new skin, the PNG file
			// in the else branch is checked instead.
			if(File.Exists(WebweaverConfigurationClass.customSkinPath + "custom_logo.jpg") && !WebweaverConfigurationClass.UseNewInternalSkin)
			{
				LogoPictureBox.Image = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "custom_logo.jpg");
				WebweaverConfiguration.CustomLogoUsed = true;
			}
			else if (!WebweaverConfigurationClass.UseNewInternalSkin)
			{
				// If the name does not match an embedded resource, GetManifestResourceStream
				// returns null and Image.FromStream throws out of the constructor.
				logoStream = Assembly.GetEntryAssembly().GetManifestResourceStream("Webweaver.logo.jpg");
				LogoPictureBox.Image = Image.FromStream(logoStream);
				WebweaverConfiguration.CustomLogoUsed = false;
			}
			else
			{
				if(File.Exists(WebweaverConfigurationClass.customSkinPath + "w23d_info_logo.png"))
				{
					LogoPictureBox.Image = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "w23d_info_logo.png");
					WebweaverConfiguration.CustomLogoUsed = true;
				}
				else
				{
					logoStream = Assembly.GetEntryAssembly().GetManifestResourceStream("Webweaver.logo_info_dialog.png");
					LogoPictureBox.Image = Image.FromStream(logoStream);
					WebweaverConfiguration.CustomLogoUsed = false;
				}

				// With the new skin on non-Mac systems, the close button becomes a child of the
				// picture box. Its transparent background then shows the logo image and not the
				// panel.
				CloseButton.Visible = true;
				if(WebweaverConfigurationClass.osVersion != "MacOS")
				{
					CloseButton.Text     = CloseButton.Text;
					CloseButton.Size     = CloseButton.Size;
					CloseButton.Location = new Point(CloseButton.Location.X, CloseButton.Location.Y+5);
					CloseButton.Parent   = LogoPictureBox;
					CloseButton.Click   += new EventHandler(CloseButtonClick);
					MainPanel.Controls.Remove(CloseButton);
					LogoPictureBox.Controls.Add(CloseButton);
				}
			}

			try
			{
				// A .jpg background wins over a .gif one. The plain colour is used only with the
				// old skin. A background that fails to load is only logged, and the dialog still
				// opens.
				if(File.Exists(WebweaverConfigurationClass.customSkinPath + "custom_logo_background.jpg")==true)
				{
					MainPanel.BackgroundImage = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "custom_logo_background.jpg");
					MainPanel.BackgroundImageLayout=ImageLayout.Stretch;
				}
				else if(File.Exists(WebweaverConfigurationClass.customSkinPath + "custom_logo_background.gif")==true)
				{
					MainPanel.BackgroundImage = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "custom_logo_background.gif");
					MainPanel.BackgroundImageLayout = ImageLayout.Stretch;
				}
				else if(WebweaverConfigurationClass.UseNewInternalSkin==false)
				{
					MainPanel.BackColor = Color.FromArgb(232, 244, 244);
				}
			}
			catch(Exception exc)
			{
				Debug.WriteLine(exc.Message+ Environment.NewLine + exc.StackTrace);
			}
			
			if(WebweaverConfigurationClass.osVersion=="MacOS")
			{
				VersionLabel.Text=VersionLabel.Text+" Mono (MacOS)";
			}
			else if(WebweaverConfigurationClass.osVersion=="UNIX")
			{
				VersionLabel.Text=VersionLabel.Text+" Mono (Linux)";
				// On Linux the link label is shifted 5 px to the right of its designer position.
				RendaVioLinkLabel.Location = new Point(RendaVioLinkLabel.Location.X+5, RendaVioLinkLabel.Location.Y);
			}
			
			// This runs after all suffixes are added, so the platform line goes above the whole
			// version line. Example: "<platform text> PLUS" on the first line, then "Version 6.0
			// PE Mono (Linux)". LicenceCheck is only called when licence management is on.
			if(WebweaverConfiguration.CustomLogoUsed == true) 
			{
				if(WebweaverConfigurationClass.WebweaverConfiguration.UseLicenceManagement==true)
				{
					if(LicenseKey.LicenceCheck(WebweaverConfiguration.username)==true)
					{
						VersionLabel.Text   = WebweaverResources.GetString("VersionLabelTextCustomPlattformsAddition.Text") + " PLUS" + Environment.NewLine + VersionLabel.Text;
					}
					else
					{
						VersionLabel.Text   = WebweaverResources.GetString("VersionLabelTextCustomPlattformsAddition.Text") + Environment.NewLine + VersionLabel.Text;
					}
				}
				else
				{
					VersionLabel.Text   = WebweaverResources.GetString("VersionLabelTextCustomPlattformsAddition.Text") + Environment.NewLine + VersionLabel.Text;
				}
			}
			else if(WebweaverConfigurationClass.WebweaverConfiguration.UseLicenceManagement==true && LicenseKey.LicenceCheck(WebweaverConfiguration.username)==true)
			{
				// Without a custom logo there is no extra first line, so the marker goes at the
				// end of the version line.
				VersionLabel.Text = VersionLabel.Text + " PLUS";
			}
			
			// Skipped when no custom translation URL is set; otherwise one more line names the
			// host that URL points to.
			if(string.IsNullOrEmpty(WebweaverResources.UrlForCustomTranslationFile) == false)
			{
				string urlDomainPart = WebweaverResources.UrlForCustomTranslationFile;
				urlDomainPart = urlDomainPart.Substring(urlDomainPart.IndexOf("//")+2);
				urlDomainPart = urlDomainPart.Substring(0, urlDomainPart.IndexOf("/"));
				if(urlDomainPart.ToLower().StartsWith("www."))
				{
					urlDomainPart = urlDomainPart.Remove(0,4);
				}
				VersionLabel.Text   = VersionLabel.Text + Environment.NewLine + WebweaverResources.GetString("Main.AboutForm.AdapedFor.Text") + " " + urlDomainPart;
			}
						
			if(WebweaverConfigurationClass.UseNewInternalSkin==true)
			{
				LogoPictureBox.Controls.Remove(VersionLabel);
				// Width becomes 290, and the height grows by 17 only for a custom logo; from the
				// designer height of 34 that gives 51. Adding the label again places it among the
				// picture box's children, so it draws over the logo.
				VersionLabel.Size      = new Size(290, VersionLabel.Size.Height + (WebweaverConfiguration.CustomLogoUsed == true ? 17 : 0));
				LogoPictureBox.Controls.Add(VersionLabel);
				LogoPictureBox.Controls.Remove(CopyrightLabel);
				// 133 is the designer y. With a custom logo, 150 keeps the row 17 px lower so it
				// clears the extra line.
				CopyrightLabel.Location      = new Point(10, WebweaverConfiguration.CustomLogoUsed == true ? 150 : 133);
				LogoPictureBox.Controls.Add(CopyrightLabel);
				this.Controls.Remove(RendaVioLinkLabel);
				RendaVioLinkLabel.Location = new Point(10+CopyrightLabel.Width, CopyrightLabel.Location.Y);
				LogoPictureBox.Controls.Add(RendaVioLinkLabel);
				
				// Without this file, the positions set above stay as they are.
				if(File.Exists(WebweaverConfigurationClass.customSkinPath+"w23d_text_positions.xml"))
				{
					XmlReader xmlReader = null;
					try
					{
						// With no resolver, DTDs and external entities are not loaded from the
						// skin file.
						xmlReader = new XmlTextReader(WebweaverConfigurationClass.customSkinPath+"w23d_text_positions.xml") { XmlResolver = null };
						while (xmlReader.Read())
						{
							// Only element nodes are checked; the two known element names are
							// handled and any other element is passed over.
							if(xmlReader.NodeType.ToString() == "Element")
							{
								if(xmlReader.LocalName == "InfoscreenTextPosition")
								{
									// ReadSubtree limits the inner loop to this element's
									// children, so its XPosition and YPosition do not mix with
									// those of the close button block.
									XmlReader xmlReaderTidy = xmlReader.ReadSubtree();
								 	while(xmlReaderTidy.Read())
								 	{
								 		if(xmlReaderTidy.NodeType.ToString() == "Element")
										{
								 			if(xmlReaderTidy.LocalName == "TextAlign")
											{ 
												// ReadString returns the element's text. Values
												// other than left, right or center (any case) leave
												// the alignment unchanged.
												string textAlignRead = xmlReaderTidy.ReadString();
												if(textAlignRead.ToLower()=="left")
												{
													VersionLabel.TextAlign = ContentAlignment.TopLeft;
												}
												else if(textAlignRead.ToLower()=="right")
												{
													VersionLabel.TextAlign = ContentAlignment.TopRight;
												}
												else if(textAlignRead.ToLower()=="center")
												{
													VersionLabel.TextAlign = ContentAlignment.TopCenter;
												}
											}
											if(xmlReaderTidy.LocalName == "XPosition")
											{ 
												VersionLabel.Location = new Point( Convert.ToInt32( xmlReaderTidy.ReadString() ),VersionLabel.Location.Y);
											}
											if(xmlReaderTidy.LocalName == "YPosition")
											{ 
												VersionLabel.Location = new Point( VersionLabel.Location.X, Convert.ToInt32( xmlReaderTidy.ReadString() ) );
											}
										}
								 	}
								}
								if(xmlReader.LocalName == "InfoscreenCloseButtonPosition")
								{
									XmlReader xmlReaderTidy = xmlReader.ReadSubtree();
								 	while(xmlReaderTidy.Read())
								 	{
								 		if(xmlReaderTidy.NodeType.ToString() == "Element")
										{
								 			if(xmlReaderTidy.LocalName == "XPosition")
											{ 
												CloseButton.Location = new Point(Convert.ToInt32(xmlReaderTidy.ReadString()), CloseButton.Location.Y);
											}
											if(xmlReaderTidy.LocalName == "YPosition")
											{ 
												CloseButton.Location = new Point(CloseButton.Location.X,Convert.ToInt32(xmlReaderTidy.ReadString()));
											}
										}
								 	}
								}
							}
						}
						xmlReader.Close();
						// Only on Windows are the labels taken off the picture box and added back
						// around the move.
						if(WebweaverConfigurationClass.osVersion == "Windows")
						{
							LogoPictureBox.Controls.Remove(CopyrightLabel);
						}
						CopyrightLabel.Location      = new Point(VersionLabel.Location.X, VersionLabel.Location.Y + VersionLabel.Height + 3);
						if(WebweaverConfigurationClass.osVersion == "Windows")
						{
							LogoPictureBox.Controls.Add(CopyrightLabel);
							LogoPictureBox.Controls.Remove(RendaVioLinkLabel);
						}
						RendaVioLinkLabel.Location = new Point(10+CopyrightLabel.Width, VersionLabel.Location.Y + VersionLabel.Height + 3);
						if(WebweaverConfigurationClass.osVersion == "Windows")
						{
							LogoPictureBox.Controls.Add(RendaVioLinkLabel);
						}
						this.Refresh();
					}
					catch(Exception exc)
					{
						// The reader is closed here as well, since a failure inside the loop skips
						// the Close call above.
						if(xmlReader != null) xmlReader.Close();
						Debug.WriteLine(exc.Message+ Environment.NewLine + exc.StackTrace);
					}
				}
			}
			else if(WebweaverConfiguration.CustomLogoUsed == true) 
			{
				VersionLabel.TextAlign = ContentAlignment.TopCenter;
				VersionLabel.Size = new Size(VersionLabel.Size.Width, VersionLabel.Size.Height + 17);
				CopyrightLabel.Location = new Point(CopyrightLabel.Location.X, CopyrightLabel.Location.Y + 17);
				RendaVioLinkLabel.Location = new Point(CopyrightLabel.Location.X + CopyrightLabel.Width, CopyrightLabel.Location.Y);
			}
			
			// Set last, after all layout changes, so the user cannot resize the window.
			FormBorderStyle = FormBorderStyle.FixedSingle;
		}

		
		/// <summary>
		/// Used only on MacOS, where it is attached in the constructor. It drops the image and
		/// label references and disposes the form when it closes.
		/// </summary>
		private void AboutFormClosed(Object sender, EventArgs e)
		{
			// Clearing these fields drops the form's references to the picture box and the version
			// label before the form is disposed.
			LogoPictureBox  = null;
			VersionLabel    = null;
			GC.Collect(3);
			base.Dispose();
		}
		
		
		/// <summary>
		/// Closing raises Closed, so on MacOS this also leads to AboutFormClosed.
		/// </summary>
		private void CloseButtonClick (Object sender, System.EventArgs e)
		{
			Close();
		} 
		
		
		/// <summary>
		/// Each OS opens the site its own way. Windows shell-executes the URL, Linux starts
		/// firefox, and MacOS uses "open". With any other osVersion no FileName is set and Start
		/// fails. Start errors are only logged; the warning box appears only for errors before
		/// Start.
		/// </summary>
		void RendaVioLinkLabelLinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process p1 = new Process();
				if(WebweaverConfigurationClass.osVersion== "Windows")
				{
					p1.StartInfo.FileName = "http://www.rendavio.example";
				}
				else if (WebweaverConfigurationClass.osVersion == "UNIX")
				{
					p1.StartInfo.FileName = "firefox";
					p1.StartInfo.Arguments = "http://www.rendavio.example";
					p1.StartInfo.UseShellExecute = true;
				}
				else if (WebweaverConfigurationClass.osVersion == "MacOS")
				{
					p1.StartInfo.FileName = "open";
					p1.StartInfo.Arguments = "http://www.rendavio.example";
					p1.StartInfo.UseShellExecute = true;
				}
				// The inner try keeps a failed Start from reaching the outer catch, so no message
				// box is shown for it.
				try
				{
					p1.Start();
				}
				catch(Exception exc)
				{
					Debug.WriteLine(exc.Message+ Environment.NewLine + exc.StackTrace);
				}
			}
			catch(Exception exc)
			{
				Debug.WriteLine(exc.Message+ Environment.NewLine + exc.StackTrace);
				MessageBox.Show(WebweaverResources.GetString("Webweaver.AboutForm.CompanyLinkCannotBeStarted.Text"),WebweaverResources.GetString("Webweaver.AboutForm.CompanyLinkCannotBeStarted.Title"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}


		protected override void Dispose(bool disposing)
		{
			// The designer container is released only on an explicit Dispose; base.Dispose then
			// handles the form itself.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Builds the designer layout: the panel fills the form and holds every control, and the
		/// picture box fills the panel. The close button is both AcceptButton and CancelButton, so
		/// Enter and Esc close the dialog with DialogResult.Cancel. The version, button and title
		/// texts set here are replaced in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
			this.MainPanel = new Panel();
			this.RendaVioLinkLabel = new LinkLabel();
			this.CopyrightLabel = new Label();
			this.VersionLabel = new Label();
			this.CloseButton = new Button();
			this.LogoPictureBox = new PictureBox();
			this.MainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// MainPanel
			// 
			this.MainPanel.BackColor = Color.Transparent;
			this.MainPanel.Controls.Add(this.RendaVioLinkLabel);
			this.MainPanel.Controls.Add(this.CopyrightLabel);
			this.MainPanel.Controls.Add(this.VersionLabel);
			this.MainPanel.Controls.Add(this.CloseButton);
			this.MainPanel.Controls.Add(this.LogoPictureBox);
			this.MainPanel.Dock = DockStyle.Fill;
			this.MainPanel.Location = new Point(0, 0);
			this.MainPanel.Name = "MainPanel";
			this.MainPanel.Size = new Size(330, 306);
			this.MainPanel.TabIndex = 0;
			// 
			// RendaVioLinkLabel
			// 
			this.RendaVioLinkLabel.BackColor = Color.Transparent;
			this.RendaVioLinkLabel.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.RendaVioLinkLabel.Location = new Point(100, 133);
			this.RendaVioLinkLabel.Name = "RendaVioLinkLabel";
			this.RendaVioLinkLabel.Size = new Size(125, 23);
			this.RendaVioLinkLabel.TabIndex = 4;
			this.RendaVioLinkLabel.TabStop = true;
			this.RendaVioLinkLabel.Text = "RendaVio GmbH";
			this.RendaVioLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.RendaVioLinkLabelLinkClicked);
			// 
			// CopyrightLabel
			// 
			this.CopyrightLabel.BackColor = Color.Transparent;
			this.CopyrightLabel.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.CopyrightLabel.Location = new Point(10, 133);
			this.CopyrightLabel.Name = "CopyrightLabel";
			this.CopyrightLabel.Size = new Size(90, 23);
			this.CopyrightLabel.TabIndex = 3;
			this.CopyrightLabel.Text = "© 1998-2014";
			// 
			// VersionLabel
			// 
			this.VersionLabel.BackColor = Color.Transparent;
			this.VersionLabel.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.VersionLabel.Location = new Point(10, 100);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new Size(324, 34);
			this.VersionLabel.TabIndex = 2;
			this.VersionLabel.Text = "Version 6.0.0.199\r\nAngepasst für portal.example";
			// 
			// CloseButton
			// 
			this.CloseButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
			this.CloseButton.BackColor = Color.Transparent;
			this.CloseButton.DialogResult = DialogResult.Cancel;
			this.CloseButton.FlatAppearance.BorderColor = SystemColors.Control;
			this.CloseButton.FlatAppearance.BorderSize = 0;
			this.CloseButton.FlatAppearance.MouseDownBackColor = Color.Gray;
			this.CloseButton.FlatStyle = FlatStyle.Flat;
			this.CloseButton.Location = new Point(126, 270);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new Size(73, 23);
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "Schließen";
			this.CloseButton.UseVisualStyleBackColor = false;
			this.CloseButton.Click += new EventHandler(this.CloseButtonClick);
			// 
			// LogoPictureBox
			// 
			this.LogoPictureBox.Dock = DockStyle.Fill;
			this.LogoPictureBox.Image = ((Image)(resources.GetObject("LogoPictureBox.Image")));
			this.LogoPictureBox.Location = new Point(0, 0);
			this.LogoPictureBox.Margin = new Padding(0);
			this.LogoPictureBox.Name = "LogoPictureBox";
			this.LogoPictureBox.Size = new Size(327, 303);
			this.LogoPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			this.LogoPictureBox.TabIndex = 0;
			this.LogoPictureBox.TabStop = false;
			// 
			// AboutForm
			// 
			this.AcceptButton = this.CloseButton;
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new Size(329, 308);
			this.Controls.Add(this.MainPanel);
			this.ForeColor = SystemColors.InfoText;
			this.MaximizeBox = false;
			this.MaximumSize = new Size(335, 330);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(335, 330);
			this.Name = "AboutForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "AboutForm";
			this.MainPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
			this.ResumeLayout(false);
		}

	}
}
