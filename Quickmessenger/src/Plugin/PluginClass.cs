/*
 * Runs a messenger window as a host plugin: it loads and saves the module's settings in an XML
 * file, builds the controls for its settings page, and shows, hides and re-initializes one shared
 * MainForm. Nearly all state is static, so every instance shares the settings fields, the settings
 * checkboxes and the dialog. InitPlugin reads the settings and creates the form, StartPlugin and
 * StopPlugin show and hide it, SavePluginSettings writes the checkbox values back, and
 * LogoffPlugin ends a session. activationStatusAtStart, a snapshot of the stored activation flag,
 * gates InitPlugin, StopPlugin and LogoffPlugin. Most methods swallow exceptions rather than pass
 * them to the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Quickmessenger;
using PriveTix;
using MideTec;

namespace Plugin
{
	// QuickMessenger class
	public class PluginClass : IPlugin
	{
		#region Internal variables
		
		/// <summary>
		/// Set true once InitPlugin has created and laid out the dialog; while true, later
		/// InitPlugin calls take the re-initialization path. An exception in InitPlugin's first
		/// block resets it to false, so the full set-up runs again.
		/// </summary>
		public static bool PluginInitDone { get; set; }
		/// <summary>
		/// Checked before the plugin icons are loaded; while true, the constructor and InitPlugin
		/// skip icon loading and the icon properties keep whatever this instance already holds.
		/// </summary>
		public static bool IconLoaded { get; set; }
		/// <summary>
		/// Restored from the IsMaximized element; when set, StartPlugin maximizes the dialog to the
		/// working area of the screen at 0,0.
		/// </summary>
		public static bool IsMaximized { get; set; }
		/// <summary>
		/// Recomputed by InitPlugin from the user's base rights: true when at least one right
		/// contains "messenger".
		/// </summary>
		public static bool MessengerRightsOK { get; set; }
		/// <summary>
		/// Bound to the sound checkbox; it is read from or written to the config file only when the
		/// OS string is "Windows".
		/// </summary>
		public static bool PLaySoundAtNewMessages { get; set; }
		public static bool ShowOnlyOnlineUsers { get; set; }
		public static bool ShowStatusChangeInNotifyWindow { get; set; }
		/// <summary>
		/// Running state reported through PluginStatus: StartPlugin sets it true, while StopPlugin
		/// (unless the screen is locked), LogoffPlugin and closing the form set it false.
		/// </summary>
		public static bool PluginState { get; set; }
		
		/// <summary>
		/// These four default to true and keep that value when the config file lacks their element;
		/// ReadSettings overwrites them and SaveSettings copies them back from their checkboxes.
		/// </summary>
		public static bool closeWindowAfterSending = true;
		public static bool openWindowAtNewMessages = true;
		public static bool showBlinkingIconAtNewMessages = true;
		public static bool showNewMessageAsBalloonTip = true;
		
		/// <summary>
		/// Show miniature user pictures in Quickmessenger
		/// </summary>
		public static bool showUserMiniaturePictures = true;
		
		/// <summary>
		/// Backing store for IsActivated. It starts true, so a missing config file leaves the
		/// module active; SaveSettings takes it from the activation checkbox.
		/// </summary>
		private static bool activated = true;
		private static string nameOfPlugin = string.Empty;
		public static bool windowInit = true;
		
		/// <summary>
		/// Splitter distances for the dialog's main and inner split containers, applied when
		/// InitPlugin and StartPlugin lay out the dialog; on MacOS, ReadSettings replaces the
		/// stored values with 600 and 400.
		/// </summary>
		public static int lastHorinzontalSplitterPosition = 470;
		public static int lastVertkalSplitterPosition = 350;
		public static int numberOfSendingAttempts = 3;
		/// <summary>
		/// Window position and size, filled by ReadSettings (or by its fallback when reading fails)
		/// and written back by SaveSettings.
		/// </summary>
		public static int XStartPos { get; set; }
		public static int YStartPos { get; set; }
		public static int XSize { get; set; }
		public static int YSize { get; set; }
		
		
		/// <summary>
		/// Holds the last user right containing "messenger" that InitPlugin finds. With the rights
		/// "chat", "messenger_read", "messenger_full" it ends as "messenger_full", because the loop
		/// does not stop at the first match.
		/// </summary>
		public static string messengerRight = string.Empty;
		/// <summary>
		/// Copy of the host's OS string, taken during InitPlugin's first-time set-up.
		/// </summary>
		public static string osVersion = string.Empty;
		
		public static ResourceManager frameLanguageManager = null;
		
		/// <summary>
		/// The current Quickmessenger dialog
		/// </summary>
		public static MainForm QuickMessengerDialog { get; set; }
		
		/// <summary>
		/// The current Quickmessenger help dialog
		/// </summary>
		public static MainForm HelpInstance { get; set; }
		
		/// <summary>
		/// Quickmessenger session information
		/// </summary>
		public static QuickMessengerSessionInformation SessionInformation { get; set; }
		
		#endregion
		
		#region Filename (string, read-only)
		/// <summary>
		/// Returns only the file name, without its directory, of the assembly that contains this
		/// class.
		/// </summary>
		public string FileName
		{
			get
			{
    			FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
				return fi.Name;
			}
		}
		#endregion
		
		#region Pluginname (string, read-only)
		/// <summary>
		/// Empty until the constructor or InitPlugin loads the localized name from the resources.
		/// </summary>
		public string PluginName
		{
			get
			{
				return nameOfPlugin;
			}
		}
		#endregion
		
		#region Pluginactivation status (read-write)
		/// <summary>
		/// Wraps the static activated field, so setting it on one instance changes it for all. It
		/// does not touch activationStatusAtStart, which is the flag the lifecycle methods check.
		/// </summary>
		public bool IsActivated
		{
			get
			{
				return activated;
			}
			set
			{
				activated = value;
			}
		}
		#endregion
		
		#region Plugin ID (int, read-only)
		int Id = 1;
		/// <summary>
		/// Fixed at 1; nothing in this class changes Id.
		/// </summary>
		public int PluginID
		{
			get
			{
				return Id;
			}
		}
		#endregion
		
		#region Plugin icon (image, read-only)
		Image pluginNormalIcon;
		/// <summary>
		/// Null until the constructor or InitPlugin loads the icons, and it stays null for this
		/// instance if IconLoaded was already true at that point.
		/// </summary>
		public Image PluginImageNormal
		{
			get
			{
				return pluginNormalIcon;
			}
		}
		#endregion
		#region Plugin hover icon (image, read-only)
		Image pluginHoverIcon;
		public Image PluginImageHover
		{
			get
			{
				return pluginHoverIcon;
			}
		}
		#endregion
		#region Plugin activation status (bool, read-write)
		/// <summary>
		/// Reads and writes the static PluginState, which all instances share.
		/// </summary>
		public bool PluginStatus
		{
			get
			{
				return PluginState;
			}
			set
			{
				PluginState = value;
			}
		}
		#endregion
		
		
		#region Constructor
		/// <summary>
		/// Builds the settings controls from the current static values, then loads the plugin's
		/// normal and hover icons. Everything sits in one try with an empty catch, so a failure in
		/// any step leaves the controls after it unassigned, and the caller does not see the
		/// exception.
		/// </summary>
		public PluginClass()
		{
			try
			{
				// Name of plugin
				nameOfPlugin = WebweaverResources.GetString("Quickmessenger.PluginName.Text");
				
				// The Panel with the settings for the module
				moduleActivatedCheckBox = new CheckBox();
				moduleActivatedCheckBox.FlatStyle = FlatStyle.System;
				moduleActivatedCheckBox.Location = new Point(25, 20);
				moduleActivatedCheckBox.Size = new Size(400, 24);
				moduleActivatedCheckBox.TabIndex = 0;
				moduleActivatedCheckBox.Text = WebweaverResources.GetString("Messenger.ModuleActivatedCheckBox.Text");
				moduleActivatedCheckBox.CheckedChanged += new System.EventHandler(ModuleActivatedCheckBoxCheckedChanged);
					
				// Created empty here; ShowPluginSettings fills it with the option checkboxes and
				// group boxes.
				normalSettingsPanel = new Panel();
				
				// Both take whatever activated holds at construction. The snapshot in
				// activationStatusAtStart is what InitPlugin, StopPlugin and LogoffPlugin test.
				moduleActivatedCheckBox.Checked = activated;
				activationStatusAtStart = activated;
					
				openWindowAtNewMessagesCheckBox = new CheckBox();
				openWindowAtNewMessagesCheckBox.FlatStyle = FlatStyle.System;
				openWindowAtNewMessagesCheckBox.Location = new Point(25, 5);
				openWindowAtNewMessagesCheckBox.Name = "OpenWindowAtNewMessagesCheckBox";
				openWindowAtNewMessagesCheckBox.Size = new Size(380, 24);
				openWindowAtNewMessagesCheckBox.TabIndex = 0;
				openWindowAtNewMessagesCheckBox.Text = WebweaverResources.GetString("Messenger.OpenWindowAtNewMessages.Text");
				if (openWindowAtNewMessages)
				{
					openWindowAtNewMessagesCheckBox.Checked = true;
				}
					
				closeWindowAfterSendingCheckBox = new CheckBox();
				closeWindowAfterSendingCheckBox.FlatStyle = FlatStyle.System;
				closeWindowAfterSendingCheckBox.Location = new Point(25, 30);
				closeWindowAfterSendingCheckBox.Name = "OpenWindowAtNewMessagesCheckBox";
				closeWindowAfterSendingCheckBox.Size = new Size(380, 24);
				closeWindowAfterSendingCheckBox.TabIndex = 1;
				closeWindowAfterSendingCheckBox.Text = WebweaverResources.GetString("Messenger.CloseWindowAfterSending.Text");
				closeWindowAfterSendingCheckBox.Checked = closeWindowAfterSending;

				showNewMessageAsBalloontipCheckBox = new CheckBox();
				showNewMessageAsBalloontipCheckBox.FlatStyle = FlatStyle.System;
				showNewMessageAsBalloontipCheckBox.Location = new Point(25, 55);
				showNewMessageAsBalloontipCheckBox.Name = "ShowNewMessageAsBalloontipCheckBox";
				showNewMessageAsBalloontipCheckBox.Size = new Size(515, 24);
				showNewMessageAsBalloontipCheckBox.TabIndex = 2;
				showNewMessageAsBalloontipCheckBox.Text = WebweaverResources.GetString("Messenger.ShowNewMessagesAsBalloontip.Text");
				showNewMessageAsBalloontipCheckBox.Checked = showNewMessageAsBalloonTip;
					
				iconBlinkCheckBox = new CheckBox();
				iconBlinkCheckBox.FlatStyle = FlatStyle.System;
				iconBlinkCheckBox.Location = new Point(25, 80);
				iconBlinkCheckBox.Name = "IconBlinkCheckBox";
				iconBlinkCheckBox.Size = new Size(515, 24);
				iconBlinkCheckBox.TabIndex = 3;
				iconBlinkCheckBox.Text = WebweaverResources.GetString("Messenger.TrayIconBlinkAtNewMessages.Text");
				iconBlinkCheckBox.Checked = showBlinkingIconAtNewMessages;
					
				playSoundAtNewMessagesCheckBox = new CheckBox();
				playSoundAtNewMessagesCheckBox.FlatStyle = FlatStyle.System;
				playSoundAtNewMessagesCheckBox.Location = new Point(25, 105);
				playSoundAtNewMessagesCheckBox.Name = "PlaySoundAtNewMessagesCheckBox";
				playSoundAtNewMessagesCheckBox.Size = new Size(380, 24);
				playSoundAtNewMessagesCheckBox.TabIndex = 4;
				playSoundAtNewMessagesCheckBox.Text = WebweaverResources.GetString("Messenger.PlaySoundAtNewMessages.Text");
				playSoundAtNewMessagesCheckBox.Checked = PLaySoundAtNewMessages;
					
				showStatusInNotifyWindowCheckBox = new CheckBox();
				showStatusInNotifyWindowCheckBox.FlatStyle = FlatStyle.System;
				showStatusInNotifyWindowCheckBox.Location = new Point(25, 130);
				showStatusInNotifyWindowCheckBox.Size = new Size(450, 24);
				showStatusInNotifyWindowCheckBox.TabIndex = 5;
				showStatusInNotifyWindowCheckBox.Text = WebweaverResources.GetString("Messenger.ShowStatusChangeInNotifyWindow.Text");
				showStatusInNotifyWindowCheckBox.Checked = ShowStatusChangeInNotifyWindow;
				
				// Group box for color settings
				colorSettingsGroupBox = new GroupBox();
				colorSettingsGroupBox.Text = WebweaverResources.GetString("Messenger.ColorSettingsGroupBox.Text");
				colorSettingsGroupBox.Location = new Point(25, 155);
				colorSettingsGroupBox.Size = new Size(220, 45);
				
				// The two buttons only open colour dialogs. SaveSettings reads the chosen colours
				// from those dialogs later.
				Button sendColorButton = new Button();
				sendColorButton.Location = new Point(10, 20);
				sendColorButton.Size = new Size(95, 20);
				sendColorButton.Text = WebweaverResources.GetString("Messenger.SendMessagesColorButton.Text");
				sendColorButton.Click += new EventHandler(SendMessageColorButtonClicked);
				colorSettingsGroupBox.Controls.Add(sendColorButton);
				
				Button recieveColorButton = new Button();
				recieveColorButton.Location = new Point(115, 20);
				recieveColorButton.Size = new Size(95, 20);
				recieveColorButton.Text = WebweaverResources.GetString("Messenger.RecieveMessagesColorButton.Text");
				recieveColorButton.Click += new EventHandler(RecieveMessageColorButtonClicked);
				colorSettingsGroupBox.Controls.Add(recieveColorButton);
				
				// Group box for font settings
				fontSettingsGroupBox = new GroupBox();
				fontSettingsGroupBox.Text = WebweaverResources.GetString("Messenger.FontSettingsGroupBox.Text");
				fontSettingsGroupBox.Location = new Point(260, 155);
				fontSettingsGroupBox.Size = new Size(115, 45);
				// The font group box and its button are created hidden, so MessageFontButtonClick
				// cannot be reached from this page as built.
				fontSettingsGroupBox.Visible = false;
				
				Button messageFontButton = new Button();
				messageFontButton.Location = new Point(10, 20);
				messageFontButton.Size = new Size(95, 20);
				messageFontButton.Text = WebweaverResources.GetString("Messenger.SendMessagesFontButton.Text");
				messageFontButton.Visible = false;
				messageFontButton.Click += new EventHandler(MessageFontButtonClick);
				fontSettingsGroupBox.Controls.Add(messageFontButton);
				
				#region Create miniature pictures for icon bar filter
				// Custom skin images are used only when both the normal and the hover file exist
				// in customSkinPath; otherwise both come from resources embedded in this assembly.
				// The older skin uses .gif files and the newer one .png files. For the newer skin
				// the hover file is looked up on disk as quickmessenger_over.png but in the
				// resources as quickmessenger_hover.png.
				if (!IconLoaded)
				{
					if (!WebweaverConfigurationClass.UseNewInternalSkin)
					{
						if (File.Exists(WebweaverConfigurationClass.customSkinPath + "quickmessenger.gif") && File.Exists(WebweaverConfigurationClass.customSkinPath + "quickmessenger_hover.gif"))
		    			{
		    				pluginNormalIcon = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "quickmessenger.gif");
		    				pluginHoverIcon = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "quickmessenger_hover.gif");
		    			}
		    			else
		    			{
		    				Stream file = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Quickmessenger.quickmessenger.gif");
		    				pluginNormalIcon = System.Drawing.Image.FromStream(file);
		    				
						  	file = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Quickmessenger.quickmessenger_hover.gif");
		    				pluginHoverIcon = System.Drawing.Image.FromStream(file);
		    			}
					}
					else
					{
						if (File.Exists(WebweaverConfigurationClass.customSkinPath + "quickmessenger.png") && File.Exists(WebweaverConfigurationClass.customSkinPath + "quickmessenger_over.png"))
		    			{
		    				pluginNormalIcon = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "quickmessenger.png");
		    				pluginHoverIcon = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "quickmessenger_over.png");
		    			}
		    			else
		    			{
		    				Stream file = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Quickmessenger.quickmessenger.png");
		    				pluginNormalIcon = System.Drawing.Image.FromStream(file);
		    				
						  	file = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Quickmessenger.quickmessenger_hover.png");
		    				pluginHoverIcon = System.Drawing.Image.FromStream(file);
		    			}
					}
				}
				#endregion
			}
			catch (Exception)
			{
			}
		}
		#endregion
		
		#region Read settings from config file
		/// <summary>
		/// Reads the settings for the plugin
		/// </summary>
		public static void ReadSettings()
		{
			// Fills the static settings from the module's XML file one element at a time. The font
			// parts start with these defaults (empty family, Regular, 10 points) and are combined
			// only when MessageFontSize is reached, so any part not read before that element keeps
			// its default.
			float fontSize = 10.0f;
			string strMessageFont = string.Empty;
			FontStyle messageFontStyle = FontStyle.Regular;
			XmlTextReader xmlConfigFile = null;
			
			try
			{
				string configFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(7);
				
				// Reads quickmessenger_module.xml from the host's config store. A missing file
				// makes the constructor or the first Read throw, which ends in the catch with
				// fallback window sizes.
				xmlConfigFile = new XmlTextReader(WebweaverConfigurationClass.ConfigFileStorePath + "quickmessenger_module.xml");
				// Turns off resolution of external resources, such as DTDs, that the file refers
				// to.
				xmlConfigFile.XmlResolver = null;
				
				// Read initialization values from xml file
				while (xmlConfigFile.Read())
				{
	    			// Only element nodes are matched, by local name. Unknown elements are ignored,
	    			// and ReadString returns the element's text content.
	    			if (xmlConfigFile.NodeType == XmlNodeType.Element)
	    			{
	    				switch (xmlConfigFile.LocalName)
	    				{
							case "ModuleActivated":
								{
									// Boolean values are lower-cased and compared with "true";
									// anything else, including "yes" or "1", reads as false.
									activated = (xmlConfigFile.ReadString().ToLower() == "true");
									break;
								}
							case "ShowMessengerWindowAtNewMessages":
								{
									openWindowAtNewMessages = (xmlConfigFile.ReadString().ToLower() == "true");
									break;
								}
							case "CloseWindowAfterSending":
								{
									closeWindowAfterSending = (xmlConfigFile.ReadString().ToLower() == "true");
									closeWindowAfterSendingCheckBox.Checked = closeWindowAfterSending;
									break;
								}
							case "ShowOnlyOnlineMembers":
								{
									ShowOnlyOnlineUsers = (xmlConfigFile.ReadString().ToLower() == "true");
									break;
								}
							case "ShowNewMessageAsWindowsBalloonTip":
								{
									showNewMessageAsBalloonTip = (xmlConfigFile.ReadString().ToLower() == "true");
									break;
								}
							case "ShowUserMiniaturePictures":
								{
									showUserMiniaturePictures = (xmlConfigFile.ReadString().ToLower() == "true");
									break;
								}
							case "SendMessageColor":
								{
									// Colours are stored as the signed ARGB integer from
									// Color.ToArgb. A non-numeric value throws and ends reading in
									// the catch.
									WebweaverConfigurationClass.sendMessageColor = Convert.ToInt32(xmlConfigFile.ReadString());
									break;
								}
							case "RecieveMessageColor":
								{
									WebweaverConfigurationClass.recieveMessageColor = Convert.ToInt32(xmlConfigFile.ReadString());
									break;
								}
							case "MessageFont":
								{
									strMessageFont = xmlConfigFile.ReadString();
									break;
								}
							case "MessageFontStyle":
								{
									// Parses names in the form FontStyle.ToString writes them,
									// such as "Bold, Italic" for combined flags.
									messageFontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), xmlConfigFile.ReadString());
									break;
								}
							case "MessageFontSize":
								{
									// The font is built only here, from the family and style read
									// before it. This relies on SaveSettings writing MessageFont,
									// MessageFontStyle and MessageFontSize in that order.
									fontSize = float.Parse(xmlConfigFile.ReadString());
									MideTec.QuickmessengerData.messageFont = new Font(strMessageFont, fontSize, messageFontStyle);
									break;
								}
							case "LastSplitterPositionHorizontal":
								{
									// On MacOS the stored value is read but replaced by a fixed
									// 600.
									lastHorinzontalSplitterPosition = Convert.ToInt32(xmlConfigFile.ReadString());
									if (WebweaverConfigurationClass.osVersion == "MacOS")
									{
										lastHorinzontalSplitterPosition = 600;
									}
									break;
								}
							case "LastSplitterPositionVertikal":
								{
									lastVertkalSplitterPosition = Convert.ToInt32(xmlConfigFile.ReadString());
									if (WebweaverConfigurationClass.osVersion == "MacOS")
									{
										lastVertkalSplitterPosition = 400;
									}
									break;
								}
							case "XPos":
								{
									XStartPos = Convert.ToInt32(xmlConfigFile.ReadString());
									break;
								}
							case "YPos":
								{
									YStartPos = Convert.ToInt32(xmlConfigFile.ReadString());
									break;
								}
							case "XSize":
								{
									// On MacOS the stored sizes are replaced by 850 by 600.
									XSize = Convert.ToInt32(xmlConfigFile.ReadString());
									if (WebweaverConfigurationClass.osVersion == "MacOS")
									{
										XSize = 850;
									}
									break;
								}
							case "YSize":
								{
									YSize = Convert.ToInt32(xmlConfigFile.ReadString());
									if (WebweaverConfigurationClass.osVersion == "MacOS")
									{
										YSize = 600;
									}
									break;
								}
							case "WindowsTrayIconBlinkAtNewMessages":
								{
									// These three Windows-only options are read only when the OS
									// string is "Windows". On other systems the element's text is
									// skipped and the field keeps its current value.
									if (WebweaverConfigurationClass.osVersion == "Windows")
									{
										showBlinkingIconAtNewMessages = (xmlConfigFile.ReadString().ToLower() == "true");
									}
									break;
								}
							case "PlaySoundAtNewMessages":
								{
									if (WebweaverConfigurationClass.osVersion == "Windows")
									{
										PLaySoundAtNewMessages = (xmlConfigFile.ReadString().ToLower() == "true");
									}
									break;
								}
							case "ShowStatusChangeInNotifyWindow":
								{
									if (WebweaverConfigurationClass.osVersion == "Windows")
									{
										ShowStatusChangeInNotifyWindow = (xmlConfigFile.ReadString().ToLower() == "true");
									}
									break;
								}
							case "IsMaximized":
								{
									IsMaximized = (xmlConfigFile.ReadString().ToLower() == "true");
									break;
								}
						}
					}
				}
				xmlConfigFile.Close();
			}
			catch (Exception)
			{
				// Any failure, whether a missing file, malformed XML or a bad number, ends reading
				// here. Values read before the failure stay set, and the window size falls back to
				// 792 by 564, or on MacOS to 780 by 555 at position 30,30.
				if (xmlConfigFile != null)
				{
					xmlConfigFile.Close();
				}
				XSize = 792;
				YSize = 564;
				if (WebweaverConfigurationClass.osVersion == "MacOS")
				{
					XSize = 780;
					YSize = 555;
					XStartPos = 30;
					YStartPos = 30;
				}
			}
		}
		#endregion
		
		#region Save plugin settings
		/// <summary>
		/// Save settings for module
		/// </summary>
		public static void SaveSettings()
		{
			// Copies the checkbox states into the static fields and writes each setting as one
			// element under a WebweaverModuleSettings root. Because Formatting is None, the
			// newline strings written after each element are the file's only line breaks. The
			// static checkboxes must already exist, which the constructor or InitPlugin provides;
			// if they do not, the first access throws into the catch.
			XmlTextWriter xmlConfigFile = null;
			try
			{
				// The activation flag written below comes from the checkbox, so an unchecked box
				// deactivates the module once InitPlugin next refreshes activationStatusAtStart.
				activated = moduleActivatedCheckBox.Checked;

				// Overwrites the file that ReadSettings reads, encoded as UTF-8.
				xmlConfigFile = new XmlTextWriter(WebweaverConfigurationClass.ConfigFileStorePath + "quickmessenger_module.xml", System.Text.Encoding.UTF8);
				xmlConfigFile.Formatting = Formatting.None;
					
				xmlConfigFile.WriteStartElement("WebweaverModuleSettings");
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("PluginName");
				xmlConfigFile.WriteString(nameOfPlugin);
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);

				xmlConfigFile.WriteStartElement("ModuleActivated");
				xmlConfigFile.WriteString(activated.ToString().ToLower());
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("ShowMessengerWindowAtNewMessages");
				openWindowAtNewMessages = openWindowAtNewMessagesCheckBox.Checked;
				xmlConfigFile.WriteString(openWindowAtNewMessagesCheckBox.Checked? "true" : "false");
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("CloseWindowAfterSending");
				closeWindowAfterSending = closeWindowAfterSendingCheckBox.Checked;
				xmlConfigFile.WriteString(closeWindowAfterSendingCheckBox.Checked ? "true" : "false");
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("ShowOnlyOnlineMembers");
				xmlConfigFile.WriteString(ShowOnlyOnlineUsers ? "true" : "false");
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("SendMessageColor");
				// Only a colour dialog opened in this process replaces the stored ARGB value.
				// ShowDialog's result is not checked, so the dialog's Color is taken whether the
				// user confirmed or cancelled.
				if (sendMessageColorDialog != null)
				{
					Color sendMessageColor = sendMessageColorDialog.Color;
					WebweaverConfigurationClass.sendMessageColor = sendMessageColor.ToArgb();
				}
				xmlConfigFile.WriteString(WebweaverConfigurationClass.sendMessageColor.ToString());
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("RecieveMessageColor");
				if (recieveMessageColorDialog != null)
				{
					WebweaverConfigurationClass.recieveMessageColor = recieveMessageColorDialog.Color.ToArgb();
				}
				xmlConfigFile.WriteString(WebweaverConfigurationClass.recieveMessageColor.ToString());
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);

				// The font elements are written only when a message font exists, in the family,
				// style and size order that ReadSettings needs to rebuild the font.
				if (MideTec.QuickmessengerData.messageFont != null)
				{
					xmlConfigFile.WriteStartElement("MessageFont");
					xmlConfigFile.WriteString(MideTec.QuickmessengerData.messageFont.FontFamily.Name);
					xmlConfigFile.WriteEndElement();
					xmlConfigFile.WriteString(Environment.NewLine);
					
					xmlConfigFile.WriteStartElement("MessageFontStyle");
					xmlConfigFile.WriteString(MideTec.QuickmessengerData.messageFont.Style.ToString());
					xmlConfigFile.WriteEndElement();
					xmlConfigFile.WriteString(Environment.NewLine);
					
					xmlConfigFile.WriteStartElement("MessageFontSize");
					xmlConfigFile.WriteString(MideTec.QuickmessengerData.messageFont.Size.ToString());
					xmlConfigFile.WriteEndElement();
					xmlConfigFile.WriteString(Environment.NewLine);
				}
				
				// The four Windows-only options are copied from their checkboxes and saved only on
				// Windows. On other systems the file is written without these elements.
				if (WebweaverConfigurationClass.osVersion == "Windows")
				{
					xmlConfigFile.WriteStartElement("PlaySoundAtNewMessages");
					PLaySoundAtNewMessages = playSoundAtNewMessagesCheckBox.Checked;
					xmlConfigFile.WriteString(playSoundAtNewMessagesCheckBox.Checked ? "true" : "false");
					xmlConfigFile.WriteEndElement();
					xmlConfigFile.WriteString(Environment.NewLine);
				
					xmlConfigFile.WriteStartElement("ShowNewMessageAsWindowsBalloonTip");
					showNewMessageAsBalloonTip = showNewMessageAsBalloontipCheckBox.Checked;
					xmlConfigFile.WriteString(showNewMessageAsBalloontipCheckBox.Checked ? "true" : "false");
					xmlConfigFile.WriteEndElement();
					xmlConfigFile.WriteString(Environment.NewLine);

					xmlConfigFile.WriteStartElement("ShowStatusChangeInNotifyWindow");
					ShowStatusChangeInNotifyWindow = showStatusInNotifyWindowCheckBox.Checked;
					xmlConfigFile.WriteString(showStatusInNotifyWindowCheckBox.Checked ? "true" : "false");
					xmlConfigFile.WriteEndElement();
					xmlConfigFile.WriteString(Environment.NewLine);

					xmlConfigFile.WriteStartElement("WindowsTrayIconBlinkAtNewMessages");
					showBlinkingIconAtNewMessages = iconBlinkCheckBox.Checked;
					xmlConfigFile.WriteString(iconBlinkCheckBox.Checked ? "true" : "false");
					xmlConfigFile.WriteEndElement();
					xmlConfigFile.WriteString(Environment.NewLine);
				}
				
				xmlConfigFile.WriteStartElement("ShowUserMiniaturePictures");
				xmlConfigFile.WriteString(showUserMiniaturePictures ? "true" : "false");
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				
				// Splitter, position and size values are written from the static fields as they
				// currently stand; this method does not read them from the form.
				xmlConfigFile.WriteStartElement("LastSplitterPositionHorizontal");
				xmlConfigFile.WriteString(lastHorinzontalSplitterPosition.ToString());
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("LastSplitterPositionVertikal");
				xmlConfigFile.WriteString(lastVertkalSplitterPosition.ToString());
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("XPos");
				xmlConfigFile.WriteString(XStartPos.ToString());
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("YPos");
				xmlConfigFile.WriteString(YStartPos.ToString());
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("XSize");
				xmlConfigFile.WriteString(XSize.ToString());
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("YSize");
				xmlConfigFile.WriteString(YSize.ToString());
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				xmlConfigFile.WriteStartElement("IsMaximized");
				xmlConfigFile.WriteString(IsMaximized.ToString().ToLower());
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.WriteString(Environment.NewLine);
				
				// Closes the root element, then closes the writer, which flushes the file.
				xmlConfigFile.WriteEndElement();
				xmlConfigFile.Close();
			}
			catch (Exception)
			{
				// Errors are swallowed. Closing the writer is tried once more, and any error from
				// that is ignored too.
				if (xmlConfigFile != null)
				{
					try
					{
						xmlConfigFile.Close();
					}
					catch (Exception)
					{
					}
				}
			}
		}
		#endregion
		
		#region Init
		/// <summary>
		/// Runs in two guarded stages. The first returns from the whole method when the module was
		/// inactive at construction, which skips the second stage too. Otherwise it checks the
		/// user's messenger rights and either does the first-time set-up of the dialog or resets
		/// the session data and communication thread. The second stage reloads the settings,
		/// rebuilds the settings controls, loads the icons and sets the dialog's title, icon and
		/// find-members menu item. An exception in the first stage clears PluginInitDone; one in
		/// the second is ignored.
		/// </summary>
		public void InitPlugin()
		{
			ConfigurationClass webweaverConfiguration = ConfigurationClass.WebweaverConfiguration;
			
			try
			{
				if (!activationStatusAtStart)
				{
					return;
				}
					
				MessengerRightsOK = false;
				// Any right that contains "messenger" as a substring counts, for example
				// "messenger_read".
				foreach (string right in webweaverConfiguration.userBaseRights)
				{
					if (right.Contains("messenger"))
					{
						MessengerRightsOK = true;
						messengerRight = right;
					}
				}

				// First-time path, taken only when the screen is not locked and set-up has not
				// completed; otherwise the else branch below runs.
				if (!WebweaverConfigurationClass.ScreenLocked && !PluginInitDone)
				{
					osVersion = WebweaverConfigurationClass.osVersion;
					// A new session object is created on both paths, which drops the previous
					// session's data.
					SessionInformation = new QuickMessengerSessionInformation();

					if (QuickMessengerDialog == null)
					{
						// The form is created only once. On Windows it is shown at opacity 0, so
						// it exists and lays out its panels while staying invisible; StartPlugin
						// later raises it to opacity 1, and StopPlugin hides it again by opacity
						// rather than by closing it.
						QuickMessengerDialog = new MainForm();
						
						if (WebweaverConfigurationClass.osVersion == "Windows")
						{
							QuickMessengerDialog.Opacity = 0.0d;
							QuickMessengerDialog.Show();
						}
					}
					
					if (WebweaverConfigurationClass.osVersion == "Windows")
					{
						// Child sizes are derived from the form and its split panels. With a form
						// height of 564, the member list box is 564 - 56 = 508 high and its list
						// view 508 - 32 = 476. The received-messages box is 564 - 224 = 340 high,
						// its tab control 340 - 51 = 289 when the download box is visible or 340 -
						// 24 = 316 otherwise, and the text box is 26 less than the tab control.
						QuickMessengerDialog.MainSplitContainer.SplitterDistance = lastHorinzontalSplitterPosition;
						QuickMessengerDialog.SplitContainer1.SplitterDistance = lastVertkalSplitterPosition;
						
						QuickMessengerDialog.MemberListGroupBox.Size = new Size(QuickMessengerDialog.MainSplitContainer.Panel2.Width - 24, QuickMessengerDialog.Size.Height - 56);
						QuickMessengerDialog.MemberListView.Size = new Size(QuickMessengerDialog.MemberListGroupBox.Size.Width-28, QuickMessengerDialog.MemberListGroupBox.Size.Height - 32);
		
						QuickMessengerDialog.RecievedMessagesGroupBox.Size = new Size(QuickMessengerDialog.MainSplitContainer.Panel1.Width - 20, QuickMessengerDialog.Size.Height - 224);
						QuickMessengerDialog.GetRecievedMessagesTabControl().Size = new Size(QuickMessengerDialog.RecievedMessagesGroupBox.Size.Width - 6, QuickMessengerDialog.RecievedMessagesGroupBox.Size.Height - (QuickMessengerDialog.DownloadFilesBox.Visible ? 51 : 24));
						QuickMessengerDialog.RecievedMessagesTextBox.Size = new Size(QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Width - 8, QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Height - 26);
		
						// Every tab page, and each rich text box inside it, gets the tab control's
						// width minus 8 and height minus 26.
						foreach (TabPage tp in QuickMessengerDialog.GetRecievedMessagesTabControl().TabPages)
						{
							tp.Size = new Size(QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Width - 8, QuickMessengerDialog.GetRecievedMessagesTabControl().Height - 26);
							
							foreach (Control ctl in tp.Controls)
							{
								if (ctl is RichTextBox)
								{
									ctl.Size = new Size(QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Width - 8, QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Height - 26);
								}
							}
						}
					}
					
					if (WebweaverConfigurationClass.osVersion == "MacOS")
					{
						// Redraw OS X window
						QuickMessengerDialog.Update();
					}
					
					// These handlers are attached on the first-time path only; the
					// re-initialization path does not attach them again.
					QuickMessengerDialog.Move += new EventHandler(QuickMessengerDialog.QuickmessengerMoved);
					QuickMessengerDialog.FormClosing += new FormClosingEventHandler(QuickMessengerFrameClosed);
					
					PluginInitDone = true;
				}
				else
				{
					// Re-initialization path: rights are recomputed for the current configuration.
					// Without messenger rights, both user lists are emptied and the member list is
					// redrawn, which leaves it blank.
					MessengerRightsOK = false;
					foreach (string right in webweaverConfiguration.userBaseRights)
					{
						if (right.Contains("messenger"))
						{
							MessengerRightsOK = true;
							messengerRight = right;
						}
					}
					
					SessionInformation = new QuickMessengerSessionInformation();
					QuickMessengerDialog.RedrawMemberList = true;
					if (!MessengerRightsOK)
					{
						SessionInformation.NewRecievedUserList = new QuickMessengerUser[0];
						SessionInformation.MessengerUserList = new QuickMessengerUser[0];
						
						QuickMessengerDialog.ShowMemberList();
					}
	
					// Resetting MiniaturesLoaded and replacing the communication thread restarts
					// loading from scratch. The old thread's GUI timer is disposed first so that
					// its callbacks stop.
					QuickMessengerThread.MiniaturesLoaded = false;
					
					// Stop thread and destroy GUI events
					if (QuickMessengerDialog.CommThread != null && QuickMessengerDialog.CommThread.GUITimer != null)
					{
						QuickMessengerDialog.CommThread.GUITimer.Dispose();
					}
					
					QuickMessengerDialog.CommThread = new QuickMessengerThread();
					
					// Wait 600 msecs to give plugin time to be initialized
					Thread.Sleep(600);
				}
			}
			catch (Exception)
			{
				PluginInitDone = false;
			}
			
			try
			{
				// Settings are read before the controls are rebuilt, so the new checkboxes show
				// the stored values.
				ReadPluginSettings();
						
				// Name of plugin
				nameOfPlugin = WebweaverResources.GetString("Quickmessenger.PluginName.Text");

				// The Panel with the settings for the module
				moduleActivatedCheckBox = new CheckBox();
				moduleActivatedCheckBox.FlatStyle = FlatStyle.System;
				moduleActivatedCheckBox.Location = new Point(25, 20);
				moduleActivatedCheckBox.Size = new Size(400, 24);
				moduleActivatedCheckBox.TabIndex = 0;
				moduleActivatedCheckBox.Text = WebweaverResources.GetString("Messenger.ModuleActivatedCheckBox.Text");
				moduleActivatedCheckBox.CheckedChanged += new System.EventHandler(ModuleActivatedCheckBoxCheckedChanged);
					
				normalSettingsPanel = new Panel();
				
				moduleActivatedCheckBox.Checked = activated;
				// activationStatusAtStart is refreshed from the file here, so a changed activation
				// flag applies to StopPlugin, LogoffPlugin and the next InitPlugin. The early
				// return above used the earlier snapshot.
				activationStatusAtStart = activated;

				openWindowAtNewMessagesCheckBox = new CheckBox();
				openWindowAtNewMessagesCheckBox.FlatStyle = FlatStyle.System;
				openWindowAtNewMessagesCheckBox.Location = new Point(25, 5);
				openWindowAtNewMessagesCheckBox.Name = "OpenWindowAtNewMessagesCheckBox";
				openWindowAtNewMessagesCheckBox.Size = new Size(380, 24);
				openWindowAtNewMessagesCheckBox.TabIndex = 0;
				openWindowAtNewMessagesCheckBox.Text = WebweaverResources.GetString("Messenger.OpenWindowAtNewMessages.Text");
				if (openWindowAtNewMessages)
				{
					openWindowAtNewMessagesCheckBox.Checked = true;
				}
					
				closeWindowAfterSendingCheckBox = new CheckBox();
				closeWindowAfterSendingCheckBox.FlatStyle = FlatStyle.System;
				closeWindowAfterSendingCheckBox.Location = new Point(25, 30);
				closeWindowAfterSendingCheckBox.Name = "OpenWindowAtNewMessagesCheckBox";
				closeWindowAfterSendingCheckBox.Size = new Size(380, 24);
				closeWindowAfterSendingCheckBox.TabIndex = 1;
				closeWindowAfterSendingCheckBox.Text = WebweaverResources.GetString("Messenger.CloseWindowAfterSending.Text");
				closeWindowAfterSendingCheckBox.Checked = closeWindowAfterSending;

				showNewMessageAsBalloontipCheckBox = new CheckBox();
				showNewMessageAsBalloontipCheckBox.FlatStyle = FlatStyle.System;
				showNewMessageAsBalloontipCheckBox.Location = new Point(25, 55);
				showNewMessageAsBalloontipCheckBox.Name = "ShowNewMessageAsBalloontipCheckBox";
				showNewMessageAsBalloontipCheckBox.Size = new Size(515, 24);
				showNewMessageAsBalloontipCheckBox.TabIndex = 2;
				showNewMessageAsBalloontipCheckBox.Text = WebweaverResources.GetString("Messenger.ShowNewMessagesAsBalloontip.Text");
				showNewMessageAsBalloontipCheckBox.Checked = showNewMessageAsBalloonTip;
					
				iconBlinkCheckBox = new CheckBox();
				iconBlinkCheckBox.FlatStyle = FlatStyle.System;
				iconBlinkCheckBox.Location = new Point(25, 80);
				iconBlinkCheckBox.Name = "IconBlinkCheckBox";
				iconBlinkCheckBox.Size = new Size(515, 24);
				iconBlinkCheckBox.TabIndex = 3;
				iconBlinkCheckBox.Text = WebweaverResources.GetString("Messenger.TrayIconBlinkAtNewMessages.Text");
				iconBlinkCheckBox.Checked = showBlinkingIconAtNewMessages;
					
				playSoundAtNewMessagesCheckBox = new CheckBox();
				playSoundAtNewMessagesCheckBox.FlatStyle = FlatStyle.System;
				playSoundAtNewMessagesCheckBox.Location = new Point(25, 105);
				playSoundAtNewMessagesCheckBox.Name = "PlaySoundAtNewMessagesCheckBox";
				playSoundAtNewMessagesCheckBox.Size = new Size(380, 24);
				playSoundAtNewMessagesCheckBox.TabIndex = 4;
				playSoundAtNewMessagesCheckBox.Text = WebweaverResources.GetString("Messenger.PlaySoundAtNewMessages.Text");
				playSoundAtNewMessagesCheckBox.Checked = PLaySoundAtNewMessages;
					
				showStatusInNotifyWindowCheckBox = new CheckBox();
				showStatusInNotifyWindowCheckBox.FlatStyle = FlatStyle.System;
				showStatusInNotifyWindowCheckBox.Location = new Point(25, 130);
				showStatusInNotifyWindowCheckBox.Size = new Size(430, 24);
				showStatusInNotifyWindowCheckBox.TabIndex = 5;
				showStatusInNotifyWindowCheckBox.Text = WebweaverResources.GetString("Messenger.ShowStatusChangeInNotifyWindow.Text");
				showStatusInNotifyWindowCheckBox.Checked = ShowStatusChangeInNotifyWindow;
				
				// Group box for color settings
				colorSettingsGroupBox = new GroupBox();
				colorSettingsGroupBox.Text = WebweaverResources.GetString("Messenger.ColorSettingsGroupBox.Text");
				colorSettingsGroupBox.Location = new Point(25, 155);
				colorSettingsGroupBox.Size = new Size(220, 45);
				
				Button sendColorButton = new Button();
				sendColorButton.Location = new Point(10, 20);
				sendColorButton.Size = new Size(95, 20);
				sendColorButton.Text = WebweaverResources.GetString("Messenger.SendMessagesColorButton.Text");
				sendColorButton.Click += new EventHandler(SendMessageColorButtonClicked);
				colorSettingsGroupBox.Controls.Add(sendColorButton);
				
				Button recieveColorButton = new Button();
				recieveColorButton.Location = new Point(115, 20);
				recieveColorButton.Size = new Size(95, 20);
				recieveColorButton.Text = WebweaverResources.GetString("Messenger.RecieveMessagesColorButton.Text");
				recieveColorButton.Click += new EventHandler(RecieveMessageColorButtonClicked);
				colorSettingsGroupBox.Controls.Add(recieveColorButton);
				
				#region Create miniature pictures for icon bar filter
				// Same icon loading as in the constructor. fontSettingsGroupBox is not rebuilt in
				// this method, so the hidden one from the constructor stays in use.
				if (!IconLoaded)
				{
					if (!WebweaverConfigurationClass.UseNewInternalSkin)
					{
						if (File.Exists(WebweaverConfigurationClass.customSkinPath + "quickmessenger.gif") && File.Exists(WebweaverConfigurationClass.customSkinPath + "quickmessenger_hover.gif"))
		    			{
		    				pluginNormalIcon = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "quickmessenger.gif");
		    				pluginHoverIcon = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "quickmessenger_hover.gif");
		    			}
		    			else
		    			{
		    				Stream file = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Quickmessenger.quickmessenger.gif");
		    				pluginNormalIcon = System.Drawing.Image.FromStream(file);
		    				
						  	file = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Quickmessenger.quickmessenger_hover.gif");
		    				pluginHoverIcon = System.Drawing.Image.FromStream(file);
		    			}
					}
					else
					{
						if (File.Exists(WebweaverConfigurationClass.customSkinPath + "quickmessenger.png") && File.Exists(WebweaverConfigurationClass.customSkinPath + "quickmessenger_over.png"))
		    			{
		    				pluginNormalIcon = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "quickmessenger.png");
		    				pluginHoverIcon = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "quickmessenger_over.png");
		    			}
		    			else
		    			{
		    				Stream file = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Quickmessenger.quickmessenger.png");
		    				pluginNormalIcon = System.Drawing.Image.FromStream(file);
		    				
						  	file = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Quickmessenger.quickmessenger_hover.png");
		    				pluginHoverIcon = System.Drawing.Image.FromStream(file);
		    			}
					}
				}
				#endregion

				// If the first stage failed before creating the dialog, these calls throw and the
				// catch below swallows the exception, which skips the menu set-up.
				QuickMessengerDialog.SetFormText();
				QuickMessengerDialog.Icon = ConfigurationClass.StandardIconForModules;
				
				// Find Members is shown when any institution membership carries a right starting
				// with "members". The break leaves only the inner loop, so later memberships are
				// still scanned, which does not change the result.
				QuickMessengerDialog.FindMembersContextMenuItem.Visible = false;
				foreach (MemberOfInstitutionEntry memberOfInstitutionsEntry in webweaverConfiguration.memberOfInstitutionsList)
				{
					foreach (string memberRight in memberOfInstitutionsEntry.MemberRights)
					{
						if (memberRight.StartsWith("members"))
						{
							QuickMessengerDialog.FindMembersContextMenuItem.Visible = true;
							break;
						}
					}
				}
				
				// A userRoleId of 1 hides the item whatever rights were found.
				if (WebweaverConfigurationClass.userRoleId == 1)
				{
					QuickMessengerDialog.FindMembersContextMenuItem.Visible = false;
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion
		
		#region PluginEventHandler
		public void HandlePluginEvents()
		{
			// You could use this function to handle plugin events from your plugin or from other plugins
		}
		#endregion
		
		#region QuickMessengerFrameClosed
		/// <summary>
		/// Handler for the dialog's FormClosing event. It hides the form, marks the plugin as
		/// stopped, and processes pending window messages so the hide is painted at once.
		/// </summary>
		public void QuickMessengerFrameClosed(object sender, EventArgs ev)
		{
			QuickMessengerDialog.Hide();
			PluginState = false;
			
			System.Windows.Forms.Application.DoEvents();
		}
		#endregion
		
		#region ShowPluginSettings
		/// <summary>
		/// Lays out the host's settings panel: the activation checkbox at the top and, 40 pixels
		/// below it, the panel of options. That panel is enabled only while activated is true, and
		/// ModuleActivatedCheckBoxCheckedChanged toggles it afterwards. It uses the static controls
		/// built by the constructor or InitPlugin, so they must exist before this is called.
		/// </summary>
		public void ShowPluginSettings(ref System.Windows.Forms.Panel pluginPanel)
		{
			pluginPanel.Location = new System.Drawing.Point(0, 0);
			pluginPanel.Name = "PluginPanel";
			pluginPanel.Size = new System.Drawing.Size(598, 265);
			pluginPanel.TabIndex = 0;
			pluginPanel.SuspendLayout();
				
			// Add panel to content panel
			pluginPanel.Controls.Add(moduleActivatedCheckBox);
					
			moduleActivatedCheckBox.Checked = activated;
				
			normalSettingsPanel.Enabled = activated;
			normalSettingsPanel.Location = new System.Drawing.Point(0, 40);
			normalSettingsPanel.Size = new System.Drawing.Size(554, 254);
						
			normalSettingsPanel.Controls.Add(openWindowAtNewMessagesCheckBox);
			normalSettingsPanel.Controls.Add(closeWindowAfterSendingCheckBox);
			normalSettingsPanel.Controls.Add(showNewMessageAsBalloontipCheckBox);
			normalSettingsPanel.Controls.Add(iconBlinkCheckBox);
			normalSettingsPanel.Controls.Add(playSoundAtNewMessagesCheckBox);
			normalSettingsPanel.Controls.Add(showStatusInNotifyWindowCheckBox);
			normalSettingsPanel.Controls.Add(colorSettingsGroupBox);
			normalSettingsPanel.Controls.Add(fontSettingsGroupBox);
			
			pluginPanel.Controls.Add(normalSettingsPanel);
			
			// The blinking tray icon, balloon tip and status notify window options are disabled on
			// any OS other than Windows; SaveSettings likewise stores them only on Windows.
			if (WebweaverConfigurationClass.osVersion != "Windows")
			{
				iconBlinkCheckBox.Enabled = false;
				showNewMessageAsBalloontipCheckBox.Enabled = false;
				showStatusInNotifyWindowCheckBox.Enabled = false;
			}
		}
		#endregion
		
		#region SavePluginSettings
		/// <summary>
		/// Lets the host save through the plugin interface; the work is done in SaveSettings.
		/// </summary>
		public void SavePluginSettings()
		{
			SaveSettings();
		}
		#endregion
		
		/// <summary>
		/// Lets the host reload settings through the plugin interface; InitPlugin also calls this
		/// before rebuilding the controls.
		/// </summary>
		public void ReadPluginSettings()
		{
			ReadSettings();
		}
		
		public void TransferNewPluginSettings()
		{
			
		}
		
		#region Destroy
		public void Destroy()
		{
		}
		#endregion
		
		#region LogoffPlugin
		/// <summary>
		/// Ends the module's part of a session, and does nothing when the module was inactive at
		/// start. When the whole desktop is closing, the dialog is disposed. The GUI timer is
		/// stopped in its own try, so a missing thread or timer does not skip the rest. Unless the
		/// screen is only locked, the window is hidden through StopPlugin and the member list is
		/// flagged to be redrawn.
		/// </summary>
		public void LogoffPlugin()
		{
			if (!activationStatusAtStart)
			{
				return;
			}
			
			try
			{
				if (WebweaverConfigurationClass.WebWeaverDesktopClosing)
				{
					QuickMessengerDialog.Dispose();
				}
					
				try
				{
					// Timeout.Infinite as the due time stops further timer callbacks without
					// disposing the timer.
					QuickMessengerDialog.CommThread.GUITimer.Change(Timeout.Infinite, 0);
				}
				catch (Exception)
				{
				}
				
				if (!WebweaverConfigurationClass.ScreenLocked)
				{
					// The window of the ended session is hidden, as the host stops only modules
					// that still count as running.
					StopPlugin();
					PluginState = false;
					
					QuickMessengerDialog.RedrawMemberList = true;
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion
		
		
		#region StartPlugin
		/// <summary>
		/// Shows the dialog and returns true, or false if any step throws. A stored maximized state
		/// is applied first. Windows, MacOS and other systems then take separate paths with
		/// different layout offsets. Only the Windows path and the other-system path reach
		/// PluginState = true; the MacOS path returns early without setting it.
		/// </summary>
		public bool StartPlugin()
		{
			
			ConfigurationClass webweaverConfiguration = ConfigurationClass.WebweaverConfiguration;

			try
			{
				if (IsMaximized)
				{
					// The working area is taken from the screen that contains the point 0,0.
					Rectangle screensize = Screen.GetWorkingArea(new Point(0, 0));
					QuickMessengerDialog.WindowState = FormWindowState.Maximized;
					QuickMessengerDialog.Size = new Size(screensize.Width, screensize.Height);
				}

				if (WebweaverConfigurationClass.osVersion == "Windows")
				{
					// Same layout math as in InitPlugin, except that tab pages are sized from the
					// group box (width - 8, height - 26) and rich text boxes from the tab control
					// with height - 24.
					QuickMessengerDialog.MainSplitContainer.SplitterDistance = lastHorinzontalSplitterPosition;
					QuickMessengerDialog.SplitContainer1.SplitterDistance = lastVertkalSplitterPosition;
					
					QuickMessengerDialog.MemberListGroupBox.Size = new Size(QuickMessengerDialog.MainSplitContainer.Panel2.Width - 24, QuickMessengerDialog.Size.Height - 56);
					QuickMessengerDialog.MemberListView.Size = new Size(QuickMessengerDialog.MemberListGroupBox.Size.Width-28, QuickMessengerDialog.MemberListGroupBox.Size.Height - 32);
	
					QuickMessengerDialog.RecievedMessagesGroupBox.Size = new Size(QuickMessengerDialog.MainSplitContainer.Panel1.Width - 20, QuickMessengerDialog.Size.Height - 224);
					QuickMessengerDialog.GetRecievedMessagesTabControl().Size = new Size(QuickMessengerDialog.RecievedMessagesGroupBox.Size.Width - 6, QuickMessengerDialog.RecievedMessagesGroupBox.Size.Height - (QuickMessengerDialog.DownloadFilesBox.Visible ? 51 : 24));
					QuickMessengerDialog.RecievedMessagesTextBox.Size = new Size(QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Width - 8, QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Height - 26);
	
					foreach (TabPage tp in QuickMessengerDialog.GetRecievedMessagesTabControl().TabPages)
					{
						tp.Size = new Size(QuickMessengerDialog.RecievedMessagesGroupBox.Size.Width - 8, QuickMessengerDialog.RecievedMessagesGroupBox.Height - 26);
						foreach (Control ctl in tp.Controls)
						{
							if (ctl is RichTextBox)
							{
								ctl.Size = new Size(QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Width - 8, QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Height - 24);
							}
						}
					}
				
					// A transparent or hidden window is being opened for the first time since it was hidden.
					// Along with showing it, the tray icon blinking is stopped and the normal icon
					// is restored.
					if (QuickMessengerDialog.Opacity < 1.0 || !QuickMessengerDialog.Visible)
					{
						QuickMessengerDialog.Opacity = 1.0;
						QuickMessengerDialog.Show();
						
						QuickMessengerDialog.BringToFront();
						
						// Stops the icon timer, then restores the tray icon. A configured custom
						// skin icon is loaded at 16 by 16; otherwise the older skin takes the icon
						// from MainForm's resources and the newer skin takes the tray icon's
						// NormalIcon.
						ConfigurationClass.IconTimer.Enabled = false;
						if (webweaverConfiguration.CustomIconUsed)
						{
							// The new custom icon is assigned before the previous one is disposed,
							// so the tray does not hold a disposed icon in between.
							Icon previousCustomIcon = customTrayIcon;
							customTrayIcon = new Icon(WebweaverConfigurationClass.customSkinPath + "custom_webweaver_icon.ico", new Size(16, 16));
							ConfigurationClass.TrayIcon.Icon = customTrayIcon;
							if (previousCustomIcon != null)
							{
								previousCustomIcon.Dispose();
							}
						}
						else
						{
							if (!WebweaverConfigurationClass.UseNewInternalSkin)
							{
								ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
								ConfigurationClass.TrayIcon.Icon = ((global::System.Drawing.Icon)(resources.GetObject("Webweaver_icon")));
							}
							else
							{
								ConfigurationClass.TrayIcon.Icon = ConfigurationClass.TrayIcon.NormalIcon;
							}
						}
					}
					
				}
				else
				{
					// Non-Windows path: the form is shown by setting Visible rather than by
					// opacity.
					QuickMessengerDialog.Visible = true;
					QuickMessengerDialog.Update();

					if (WebweaverConfigurationClass.osVersion == "MacOS")
					{
						// On MacOS each top-level control is refreshed and made visible. The
						// method then returns true without the layout below and without setting
						// PluginState.
						for (int i = 0; i < QuickMessengerDialog.Controls.Count; i++)
						{
							QuickMessengerDialog.Controls[i].Refresh();
							QuickMessengerDialog.Controls[i].Visible = true;
						}
						
						QuickMessengerDialog.BringToFront();
						
						return true;

					}
					
					// Other systems show the form at full opacity, repaint it, then apply the
					// layout with their own offsets: the tab control is 16 narrower and 24 lower
					// than the group box, and tab pages are 24 narrower and 50 lower.
					QuickMessengerDialog.Opacity = 1.0;
					QuickMessengerDialog.Update();

					QuickMessengerDialog.Show();
					QuickMessengerDialog.BringToFront();
					QuickMessengerDialog.Update();
					QuickMessengerDialog.Refresh();
					
					QuickMessengerDialog.MainSplitContainer.SplitterDistance = lastHorinzontalSplitterPosition;
					QuickMessengerDialog.SplitContainer1.SplitterDistance = lastVertkalSplitterPosition;
					
					QuickMessengerDialog.MemberListGroupBox.Size = new Size(QuickMessengerDialog.MainSplitContainer.Panel2.Width - 24, QuickMessengerDialog.Size.Height - 56);
					QuickMessengerDialog.MemberListView.Size = new Size(QuickMessengerDialog.MemberListGroupBox.Size.Width-28, QuickMessengerDialog.MemberListGroupBox.Size.Height - 32);
	
					QuickMessengerDialog.RecievedMessagesGroupBox.Size = new Size(QuickMessengerDialog.MainSplitContainer.Panel1.Width - 20, QuickMessengerDialog.Size.Height - 224);
					QuickMessengerDialog.GetRecievedMessagesTabControl().Size = new Size(QuickMessengerDialog.RecievedMessagesGroupBox.Size.Width - 16, QuickMessengerDialog.RecievedMessagesGroupBox.Size.Height - 24);
					QuickMessengerDialog.RecievedMessagesTextBox.Size = new Size(QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Width - 8, QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Height - 24);
	
					foreach (TabPage tp in QuickMessengerDialog.GetRecievedMessagesTabControl().TabPages)
					{
						tp.Size = new Size(QuickMessengerDialog.RecievedMessagesGroupBox.Size.Width - 24, QuickMessengerDialog.RecievedMessagesGroupBox.Height - 50);
						
						foreach (Control ctl in tp.Controls)
						{
							if (ctl is RichTextBox)
							{
								ctl.Size = new Size(QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Width - 8, QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Height - 24);
							}
						}
					}
					QuickMessengerDialog.Visible = true;
					QuickMessengerDialog.Update();
				}
				
				PluginState = true;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion
		#region StopPlugin
		/// <summary>
		/// Hides the dialog without closing it. It returns true in every case, including when the
		/// module was inactive at start and when a step throws. While the screen is locked, the
		/// window and PluginState are left as they are, but the unread-marker scan and the download
		/// list reset still run.
		/// </summary>
		public bool StopPlugin()
		{
			if (!activationStatusAtStart)
			{
				return true;
			}
			
			try
			{
				if (!WebweaverConfigurationClass.ScreenLocked)
				{
					if (WebweaverConfigurationClass.osVersion == "Windows")
					{
						// On Windows the form is hidden by setting opacity to 0, so it stays
						// shown, as in InitPlugin; StartPlugin's opacity check then makes it
						// visible again.
						QuickMessengerDialog.Opacity = 0.0d;
					}
					else
					{
						QuickMessengerDialog.Visible = false;
					}
				
					GC.Collect();
				}
				
				if (!WebweaverConfigurationClass.ScreenLocked)
				{
					PluginState = false;
				}

				// The flag is cleared first, then set true when at least one tab page's text
				// contains the localized new-message marker, so without any marked tab it reads
				// false.
				WebweaverConfigurationClass.UnreadMessagesAvaiable = false;
				foreach (Control ctl in QuickMessengerDialog.GetRecievedMessagesTabControl().Controls)
				{
					if (ctl is TabPage)
					{
						TabPage tp = (TabPage) ctl;
						if (tp.Text.Contains(WebweaverResources.GetString("Messenger.NewMessageMarkerInTab.Text")))
						{
							WebweaverConfigurationClass.UnreadMessagesAvaiable = true;
						}
					}
				}

				// The download list is emptied and hidden along with the Speichern control.
				// InitPlugin and StartPlugin size the tab control by whether DownloadFilesBox is
				// visible (51 or 24 pixels less height).
				QuickMessengerDialog.DownloadFilesBox.Items.Clear();
				QuickMessengerDialog.DownloadFilesBox.Visible = false;
				QuickMessengerDialog.Speichern.Visible = false;
				
				return true;
			}
			catch (Exception)
			{
				return true;
			}
		}
		#endregion
		
		#region MessageFontButtonClick
		/// <summary>
		/// Opens a new font dialog preset to the current message font, then stores the dialog's
		/// Font without checking ShowDialog's result, so cancelling stores whatever Font the dialog
		/// holds. SaveSettings writes the stored font to the config file.
		/// </summary>
		private void MessageFontButtonClick(object sender, EventArgs e)
		{
			fontDialog = new FontDialog();
			fontDialog.ShowEffects = false;
			fontDialog.AllowScriptChange = false;
			fontDialog.FontMustExist = true;
			if (MideTec.QuickmessengerData.messageFont != null)
			{
				if (fontDialog.Font != MideTec.QuickmessengerData.messageFont)
				{
					fontDialog.Font = MideTec.QuickmessengerData.messageFont;
				}
			}
			fontDialog.ShowDialog();
			MideTec.QuickmessengerData.messageFont = fontDialog.Font;
		}
		
		#endregion
		/// <summary>
		/// Kept from the last button click so that SaveSettings can read the chosen colours. Null
		/// means no dialog was opened in this process, and the stored ARGB values are then written
		/// unchanged.
		/// </summary>
		private static ColorDialog sendMessageColorDialog = null;
		private static ColorDialog recieveMessageColorDialog = null;
		private static FontDialog fontDialog = null;
		/// <summary>
		/// The custom tray icon that StartPlugin loaded last, kept so the next load can dispose it.
		/// </summary>
		private static Icon customTrayIcon = null;
		
		#region SendMessageColorButtonClicked
		/// <summary>
		/// Creates a fresh dialog each time, preset from the stored ARGB value; for example, a
		/// stored -16777216 opens the dialog on opaque black. SaveSettings, not this handler, moves
		/// the chosen colour into the configuration.
		/// </summary>
		private void SendMessageColorButtonClicked(object sender, EventArgs e)
		{
			sendMessageColorDialog = new ColorDialog();
			sendMessageColorDialog.AllowFullOpen = true;
			sendMessageColorDialog.SolidColorOnly = true;
			sendMessageColorDialog.Color = Color.FromArgb(WebweaverConfigurationClass.sendMessageColor);
			
			sendMessageColorDialog.ShowDialog();
		}
		#endregion
		#region RecieveMessageColorButtonClicked
		/// <summary>
		/// Same as the send colour handler, for the colour of received messages.
		/// </summary>
		private void RecieveMessageColorButtonClicked(object sender, EventArgs e)
		{
			recieveMessageColorDialog = new ColorDialog();
			recieveMessageColorDialog.AllowFullOpen = true;
			recieveMessageColorDialog.SolidColorOnly = true;
			recieveMessageColorDialog.Color = Color.FromArgb(WebweaverConfigurationClass.recieveMessageColor);
			
			recieveMessageColorDialog.ShowDialog();
		}
		#endregion
		
		#region ModuleActivatedCheckBoxCheckedChanged
		/// <summary>
		/// Enables or greys out the whole options panel as the activation box changes. SaveSettings
		/// is what takes over the activation itself.
		/// </summary>
		private void ModuleActivatedCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			normalSettingsPanel.Enabled = moduleActivatedCheckBox.Checked;
		}
		#endregion
		
		#region Internal fields
		/// <summary>
		/// Snapshot of activated, taken in the constructor and in InitPlugin after the settings are
		/// read. InitPlugin, StopPlugin and LogoffPlugin do nothing when it is false, so a change
		/// of IsActivated or of the checkbox matters only after the next snapshot.
		/// </summary>
		static bool activationStatusAtStart = false;
		/// <summary>
		/// The settings controls are static, shared by every instance and by the static
		/// SaveSettings. Each constructor or InitPlugin call replaces them with new instances.
		/// </summary>
		static CheckBox closeWindowAfterSendingCheckBox;
		static CheckBox iconBlinkCheckBox;
		static CheckBox moduleActivatedCheckBox;
		static CheckBox openWindowAtNewMessagesCheckBox;
		static CheckBox playSoundAtNewMessagesCheckBox;
		static CheckBox showNewMessageAsBalloontipCheckBox;
		static CheckBox showStatusInNotifyWindowCheckBox;
		static GroupBox colorSettingsGroupBox;
		static GroupBox fontSettingsGroupBox;
		static Panel normalSettingsPanel;
		#endregion
	}
}
