/*
 * Builds one row of a member-rights editor: a WinForms panel holding a caption label, a row of
 * radio buttons for the rights levels and a thin black rule, with sizes and positions chosen from
 * the configured OSVersion. The caller fills the public string fields FunctionName,
 * MaxPossibleRight and ActualSelectedRight and then calls the Set methods to hide buttons above
 * the maximum right, check the current right, fall back to the deactivated button, tint buttons
 * and load the localized caption. SetActualRight records in RightIsSet whether a recognized right
 * was applied, and SetDeactivatedRight reads that flag. SetDeactivatedRadioButtons records
 * DeactivateRightIsSet in the same way for SetDeactivatedRightsRadioButtons, so each pair only
 * behaves as intended in that call order. A CheckedChanged handler refuses to let the admin row be
 * deactivated while MemberRightsForm.IsInstituiton is true.
 */
using Webweaver;
using System;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;

namespace AdminClient
{
	/// <summary>
	/// One instance is one row. FunctionGroupBox is the parent of every control the row creates, so
	/// adding that single panel to a form places the whole row.
	/// </summary>
	public class RightsFunctionClass
	{
		/// <summary>
		/// All radio buttons of a row share FunctionGroupBox as their parent, so WinForms treats
		/// them as one mutually exclusive group: checking any one of them unchecks the others.
		/// </summary>
		public RadioButton FunctionWriteRadioButton;
		public RadioButton FunctionAdminRadioButton;
		
		public Panel FunctionGroupBox;
		public Label FunctionLabel;
		public RadioButton FunctionActiveRadioButton;
		public RadioButton FunctionDeactivatedRadioButton;
		/// <summary>
		/// Only the constructor given true creates this button. In rows built with the
		/// parameterless constructor it stays null.
		/// </summary>
		public RadioButton FunctionNoChangeRadioButton;
		public Panel RulePanel;
		/// <summary>
		/// Key that picks the caption resource in SetCorrectLabel. The value "admin" also turns on
		/// the red styling and the institution guard in the CheckedChanged handler.
		/// </summary>
		public string FunctionName = "";
		/// <summary>
		/// The Set methods recognize "", "write" and "admin" here. Any other value checks no button
		/// and leaves RightIsSet false, so SetDeactivatedRight then selects the deactivated button.
		/// </summary>
		public string ActualSelectedRight = "";
		/// <summary>
		/// Read by SetMaxPossibleRight: "" hides the write and admin buttons, "write" hides only
		/// admin, and "admin" or any other value hides nothing.
		/// </summary>
		public string MaxPossibleRight = "";
		public bool IsUsedForBaseRights = true;
		
		/// <summary>
		/// Set to true by SetActualRight when ActualSelectedRight matched a known value and never
		/// reset afterwards. SetDeactivatedRight uses it to decide whether to fall back.
		/// </summary>
		bool RightIsSet = false;
		/// <summary>
		/// Set to true by every call to SetDeactivatedRadioButtons, whatever its argument.
		/// SetDeactivatedRightsRadioButtons tints all buttons only while it is still false.
		/// </summary>
		bool DeactivateRightIsSet = false;
		
		/// <summary>
		/// Four-button layout. From left to right the columns are deactivated, active, write and
		/// admin, with no no-change button.
		/// </summary>
		public RightsFunctionClass()
		{
			this.FunctionGroupBox = new Panel();
			this.FunctionLabel = new Label();
			this.FunctionAdminRadioButton = new RadioButton();
			this.FunctionWriteRadioButton = new RadioButton();
			this.FunctionActiveRadioButton = new RadioButton();
			this.FunctionDeactivatedRadioButton = new RadioButton();
			this.RulePanel = new Panel();
			
			this.FunctionGroupBox.SuspendLayout();
			
			// FunctionGroupBox
			this.FunctionGroupBox.Controls.Add(this.FunctionLabel);
			this.FunctionGroupBox.Controls.Add(this.FunctionAdminRadioButton);
			this.FunctionGroupBox.Controls.Add(this.FunctionWriteRadioButton);
			this.FunctionGroupBox.Controls.Add(this.FunctionActiveRadioButton);
			this.FunctionGroupBox.Controls.Add(this.FunctionDeactivatedRadioButton);
			this.FunctionGroupBox.Controls.Add(this.RulePanel);
			// This position is relative to whatever container later receives FunctionGroupBox.
			this.FunctionGroupBox.Location = new Point(12, 12);
			this.FunctionGroupBox.Name = "FunctionGroupBox";
			// Windows, and any OS value other than MacOS or UNIX, keep a width of 548. The two
			// checks below widen the row to 630 for the other platforms.
			this.FunctionGroupBox.Size = new Size(548, 25);
			
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				this.FunctionGroupBox.Size = new Size(630, 25);
			}
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("UNIX"))
			{
				this.FunctionGroupBox.Size = new Size(630, 25);
			}
			this.FunctionGroupBox.TabIndex = 0;
			this.FunctionGroupBox.TabStop = false;
			this.FunctionGroupBox.Visible = true;
			
			// FunctionLabel
			this.FunctionLabel.Location = new Point(6, 1);
			this.FunctionLabel.Name = "FunctionLabel";
			
			// A 170 px caption on Windows ends at x=176, which leaves room before the first button
			// column at 190.
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				this.FunctionLabel.Size = new Size(170, 22);
			}
			else
			{
				this.FunctionLabel.Size = new Size(150, 22);
			}
			this.FunctionLabel.TabIndex = 4;
			// Placeholder text. It stays visible when SetCorrectLabel finds no case for
			// FunctionName.
			this.FunctionLabel.Text = "label1";
			this.FunctionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			
			// FunctionAdminRadioButton
			
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				// On Windows and any non-MacOS system the columns sit at x=190, 286, 392 and 498
				// (deactivated, active, write, admin). Each step is about 106 px, and each 20 px
				// button is centred in its slot. MacOS uses its own wider spacing.
				this.FunctionAdminRadioButton.Location = new Point(498, 3);
			}
			else if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				this.FunctionAdminRadioButton.Location = new Point(585, 3);
			}
			else
			{
				this.FunctionAdminRadioButton.Location = new Point(498, 3);
			}
			this.FunctionAdminRadioButton.Name = "FunctionAdminRadioButton";
			this.FunctionAdminRadioButton.Size = new Size(20, 20);
			// Tab order runs left to right: deactivated 0, active 1, write 2, admin 3. The label
			// takes index 4.
			this.FunctionAdminRadioButton.TabIndex = 3;
			this.FunctionAdminRadioButton.TabStop = true;
			this.FunctionAdminRadioButton.Text = "";
			this.FunctionAdminRadioButton.UseVisualStyleBackColor = true;
			this.FunctionAdminRadioButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			
			// FunctionWriteRadioButton
			
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				this.FunctionWriteRadioButton.Location = new Point(392, 3);
			}
			else if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				this.FunctionWriteRadioButton.Location = new Point(466, 3);
			}
			else
			{
				this.FunctionWriteRadioButton.Location = new Point(392, 3);
			}
			this.FunctionWriteRadioButton.Name = "FunctionWriteRadioButton";
			this.FunctionWriteRadioButton.Size = new Size(20, 20);
			this.FunctionWriteRadioButton.TabIndex = 2;
			this.FunctionWriteRadioButton.TabStop = true;
			this.FunctionWriteRadioButton.Text = "";
			this.FunctionWriteRadioButton.UseVisualStyleBackColor = true;
			this.FunctionWriteRadioButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			
			// FunctionActiveRadioButton
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				this.FunctionActiveRadioButton.Location = new Point(286, 3);
			}
			else if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				this.FunctionActiveRadioButton.Location = new Point(340, 3);
			}
			else
			{
				this.FunctionActiveRadioButton.Location = new Point(286, 3);
			}
			this.FunctionActiveRadioButton.Name = "FunctionActiveRadioButton";
			this.FunctionActiveRadioButton.Size = new Size(20, 20);
			this.FunctionActiveRadioButton.TabIndex = 1;
			this.FunctionActiveRadioButton.TabStop = true;
			this.FunctionActiveRadioButton.Text = "";
			this.FunctionActiveRadioButton.UseVisualStyleBackColor = true;
			this.FunctionActiveRadioButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			
			// FunctionDeactivatedRadioButton
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				this.FunctionDeactivatedRadioButton.Location = new Point(190, 3);
			}
			else if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
			{
				this.FunctionDeactivatedRadioButton.Location = new Point(210, 3);
			}
			else
			{
				this.FunctionDeactivatedRadioButton.Location = new Point(190, 3);
			}
			this.FunctionDeactivatedRadioButton.Name = "FunctionDeactivatedRadioButton";
			this.FunctionDeactivatedRadioButton.Size = new Size(20, 20);
			this.FunctionDeactivatedRadioButton.TabIndex = 0;
			this.FunctionDeactivatedRadioButton.TabStop = true;
			this.FunctionDeactivatedRadioButton.Text = "";
			this.FunctionDeactivatedRadioButton.UseVisualStyleBackColor = true;
			// Only the deactivated button is wired in this layout. The handler reacts only when
			// this button becomes checked in the admin row of an institution.
			this.FunctionDeactivatedRadioButton.CheckedChanged += new EventHandler(FunctionDeactivatedRadioButtonCheckedChanged);
			this.FunctionDeactivatedRadioButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			
			//RulePanel
			this.RulePanel.Size = new System.Drawing.Size(this.FunctionGroupBox.Size.Width, 1);
			this.RulePanel.BackColor = System.Drawing.Color.Black;
			this.RulePanel.Location = new System.Drawing.Point(0, 24);
		}
		
		/// <summary>
		/// Five-button layout, with a no-change column added on the left. When SeveralUserMode is
		/// false the body does nothing, so none of the controls are created and every control field
		/// stays null.
		/// </summary>
		public RightsFunctionClass(bool SeveralUserMode)
		{
			if (SeveralUserMode.Equals(false))
			{
				
			}
			else
			{
				this.FunctionGroupBox = new Panel();
				this.FunctionLabel = new Label();
				this.FunctionAdminRadioButton = new RadioButton();
				this.FunctionWriteRadioButton = new RadioButton();
				this.FunctionActiveRadioButton = new RadioButton();
				this.FunctionDeactivatedRadioButton = new RadioButton();
				this.FunctionNoChangeRadioButton = new RadioButton();
				this.RulePanel = new Panel();
				
				this.FunctionGroupBox.SuspendLayout();
				
				// FunctionGroupBox
				this.FunctionGroupBox.Controls.Add(this.FunctionLabel);
				this.FunctionGroupBox.Controls.Add(this.FunctionAdminRadioButton);
				this.FunctionGroupBox.Controls.Add(this.FunctionWriteRadioButton);
				this.FunctionGroupBox.Controls.Add(this.FunctionActiveRadioButton);
				this.FunctionGroupBox.Controls.Add(this.FunctionDeactivatedRadioButton);
				this.FunctionGroupBox.Controls.Add(this.FunctionNoChangeRadioButton);
				this.FunctionGroupBox.Controls.Add(this.RulePanel);
				this.FunctionGroupBox.Location = new Point(12, 12);
				this.FunctionGroupBox.Name = "FunctionGroupBox";
				// 656 is the 548 of the four-button row plus roughly one more column step for the
				// extra button. MacOS and UNIX are again set to 630 below.
				this.FunctionGroupBox.Size = new Size(656, 25);
				
				if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
				{
					this.FunctionGroupBox.Size = new Size(630, 25);
				}
				if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("UNIX"))
				{
					this.FunctionGroupBox.Size = new Size(630, 25);
				}
				this.FunctionGroupBox.TabIndex = 0;
				this.FunctionGroupBox.TabStop = false;
				this.FunctionGroupBox.Visible = true;
				
				// FunctionLabel
				this.FunctionLabel.Location = new Point(6, 1);
				this.FunctionLabel.Name = "FunctionLabel";
				
				if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					this.FunctionLabel.Size = new Size(170, 22);
				}
				else
				{
					this.FunctionLabel.Size = new Size(150, 22);
				}
				this.FunctionLabel.TabIndex = 4;
				this.FunctionLabel.Text = "label1";
				this.FunctionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				
				// FunctionAdminRadioButton
				
				if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					// On Windows and any non-MacOS system every column moves one slot to the right
					// of the parameterless layout: no-change 190, deactivated 296, active 392,
					// write 498, admin 604.
					this.FunctionAdminRadioButton.Location = new Point(604, 3);
				}
				else if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
				{
					this.FunctionAdminRadioButton.Location = new Point(585, 3);
				}
				else
				{
					this.FunctionAdminRadioButton.Location = new Point(604, 3);
				}
				this.FunctionAdminRadioButton.Name = "FunctionAdminRadioButton";
				this.FunctionAdminRadioButton.Size = new Size(20, 20);
				this.FunctionAdminRadioButton.TabIndex = 3;
				this.FunctionAdminRadioButton.TabStop = true;
				this.FunctionAdminRadioButton.Text = "";
				this.FunctionAdminRadioButton.UseVisualStyleBackColor = true;
				this.FunctionAdminRadioButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
				
				// FunctionWriteRadioButton
				
				if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					this.FunctionWriteRadioButton.Location = new Point(498, 3);
				}
				else if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
				{
					this.FunctionWriteRadioButton.Location = new Point(466, 3);
				}
				else
				{
					this.FunctionWriteRadioButton.Location = new Point(498, 3);
				}
				this.FunctionWriteRadioButton.Name = "FunctionWriteRadioButton";
				this.FunctionWriteRadioButton.Size = new Size(20, 20);
				this.FunctionWriteRadioButton.TabIndex = 2;
				this.FunctionWriteRadioButton.TabStop = true;
				this.FunctionWriteRadioButton.Text = "";
				this.FunctionWriteRadioButton.UseVisualStyleBackColor = true;
				this.FunctionWriteRadioButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
				
				// FunctionActiveRadioButton
				if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					this.FunctionActiveRadioButton.Location = new Point(392, 3);
				}
				else if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
				{
					this.FunctionActiveRadioButton.Location = new Point(340, 3);
				}
				else
				{
					this.FunctionActiveRadioButton.Location = new Point(392, 3);
				}
				this.FunctionActiveRadioButton.Name = "FunctionActiveRadioButton";
				this.FunctionActiveRadioButton.Size = new Size(20, 20);
				this.FunctionActiveRadioButton.TabIndex = 1;
				this.FunctionActiveRadioButton.TabStop = true;
				this.FunctionActiveRadioButton.Text = "";
				this.FunctionActiveRadioButton.UseVisualStyleBackColor = true;
				this.FunctionActiveRadioButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
				
				this.FunctionDeactivatedRadioButton.Name = "FunctionDeactivatedRadioButton";
				this.FunctionDeactivatedRadioButton.Size = new Size(20, 20);
				this.FunctionDeactivatedRadioButton.TabIndex = 0;
				this.FunctionDeactivatedRadioButton.TabStop = true;
				this.FunctionDeactivatedRadioButton.Text = "";
				this.FunctionDeactivatedRadioButton.UseVisualStyleBackColor = true;
				// The handler is attached before the location is set, but no Checked value changes
				// in between, so it does not fire here.
				this.FunctionDeactivatedRadioButton.CheckedChanged += new EventHandler(FunctionDeactivatedRadioButtonCheckedChanged);
				this.FunctionDeactivatedRadioButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
				// FunctionDeactivatedRadioButton
				if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					this.FunctionDeactivatedRadioButton.Location = new Point(296, 3);
				}
				else if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
				{
					this.FunctionDeactivatedRadioButton.Location = new Point(210, 3);
				}
				else
				{
					this.FunctionDeactivatedRadioButton.Location = new Point(296, 3);
				}
				
				this.FunctionNoChangeRadioButton.Name = "FunctionNoChangeRadioButton";
				this.FunctionNoChangeRadioButton.Size = new Size(20, 20);
				this.FunctionNoChangeRadioButton.TabIndex = 0;
				this.FunctionNoChangeRadioButton.TabStop = true;
				this.FunctionNoChangeRadioButton.Text = "";
				this.FunctionNoChangeRadioButton.UseVisualStyleBackColor = true;
				// Shares the deactivated button's handler. Because the handler only inspects
				// FunctionDeactivatedRadioButton.Checked, a change on this button triggers the
				// warning only when the deactivated button is the one that ends up checked.
				this.FunctionNoChangeRadioButton.CheckedChanged += new EventHandler(FunctionDeactivatedRadioButtonCheckedChanged);
				this.FunctionNoChangeRadioButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
				// This makes no-change the initial selection. The handler is already attached, so
				// it runs now, but FunctionName is still "" and the admin check inside it fails,
				// so no dialog appears.
				this.FunctionNoChangeRadioButton.Checked = true;
				if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
				{
					this.FunctionNoChangeRadioButton.Location = new Point(190, 3);
				}
				else if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
				{
					this.FunctionNoChangeRadioButton.Location = new Point(210, 3);
				}
				else
				{
					this.FunctionNoChangeRadioButton.Location = new Point(190, 3);
				}
				
				//RulePanel
				this.RulePanel.Size = new System.Drawing.Size(this.FunctionGroupBox.Size.Width, 1);
				this.RulePanel.BackColor = System.Drawing.Color.Black;
				this.RulePanel.Location = new System.Drawing.Point(0, 24);
			}
		}
		
		/// <summary>
		/// Only ever sets Visible to false and never back to true. Calling it again with a higher
		/// MaxPossibleRight does not restore buttons hidden by an earlier call.
		/// </summary>
		public void SetMaxPossibleRight()
		{
			// Example: MaxPossibleRight "" leaves only the deactivated and active buttons, plus
			// no-change in the five-button layout, visible.
			if (this.MaxPossibleRight.Equals(""))
			{
				this.FunctionWriteRadioButton.Visible = false;
				this.FunctionAdminRadioButton.Visible = false;		
			}
			
			if (this.MaxPossibleRight.Equals("write"))
			{
				this.FunctionAdminRadioButton.Visible = false;
			}
			
			if (this.MaxPossibleRight.Equals("admin"))
			{
				//nothing to do
			}
		}
		
		/// <summary>
		/// In base-right mode the stored right is checked directly, even if its button is hidden.
		/// Otherwise the method steps down to the highest visible button not above the stored
		/// right, so the outcome depends on SetMaxPossibleRight having run first.
		/// </summary>
		public void SetActualRight(bool BaseRightMode)
		{
			// An empty right maps to the active button and still counts as a recognized right for
			// SetDeactivatedRight.
			if (this.ActualSelectedRight.Equals(""))
			{
				this.FunctionActiveRadioButton.Checked = true;
				RightIsSet = true;
			}
			
			if (this.ActualSelectedRight.Equals("write"))
			{
				if (BaseRightMode.Equals(true))
				{
					this.FunctionWriteRadioButton.Checked = true;
				}
				else
				{
					// Fallback for "write": the write button if visible, otherwise active if
					// visible. If both are hidden, nothing is checked, but RightIsSet still
					// becomes true.
					if (this.FunctionWriteRadioButton.Visible.Equals(true))
					{
						this.FunctionWriteRadioButton.Checked = true;
					}
					else
					{
						if (this.FunctionActiveRadioButton.Visible.Equals(true))
						{
							this.FunctionActiveRadioButton.Checked = true;
						}
					}
				}
				RightIsSet = true;
			}
			
			// Example: ActualSelectedRight "admin", MaxPossibleRight "write", BaseRightMode false.
			// SetMaxPossibleRight has hidden the admin button, so the chain skips it and checks
			// the write button.
			if (this.ActualSelectedRight.Equals("admin"))
			{
				if (BaseRightMode.Equals(true))
				{
					this.FunctionAdminRadioButton.Checked = true;
				}
				else
				{
					if (this.FunctionAdminRadioButton.Visible.Equals(true))
					{
						this.FunctionAdminRadioButton.Checked = true;
					}
					else
					{
						if (this.FunctionWriteRadioButton.Visible.Equals(true))
						{
							this.FunctionWriteRadioButton.Checked = true;
						}
						else
						{
							if (this.FunctionActiveRadioButton.Visible.Equals(true))
							{
								this.FunctionActiveRadioButton.Checked = true;
							}
						}
					}
				}
								// Reached for "admin" whether or not any button could actually be
								// checked, which stops SetDeactivatedRight from overriding the
								// row.
								RightIsSet = true;
			}
		}
		
		/// <summary>
		/// Must run after SetActualRight. It checks the deactivated button only when the last
		/// ActualSelectedRight was none of "", "write" or "admin". Through the shared container
		/// this unchecks any other button, including the initial no-change selection.
		/// </summary>
		public void SetDeactivatedRight()
		{
			if (RightIsSet.Equals(false))
			{
				this.FunctionDeactivatedRadioButton.Checked = true;
			}
		}
		
		/// <summary>
		/// Tints with the system colour GradientInactiveCaption the buttons above the given right:
		/// "write" tints admin, "admin" tints nothing, and any other value, "" included, tints both
		/// write and admin. Every branch sets DeactivateRightIsSet. A null argument throws at the
		/// first Equals call.
		/// </summary>
		public void SetDeactivatedRadioButtons(string DeactivateRight)
		{
			if (DeactivateRight.Equals("write"))
			{
				// Color.FromName resolves the name as a KnownColor, so the tint follows the
				// current system colour scheme.
				this.FunctionAdminRadioButton.BackColor = System.Drawing.Color.FromName("GradientInactiveCaption");
				DeactivateRightIsSet = true;
			}
			else
			{
				if (DeactivateRight.Equals("admin"))
				{
					DeactivateRightIsSet = true;
				}
				else
				{
					this.FunctionAdminRadioButton.BackColor = System.Drawing.Color.FromName("GradientInactiveCaption");
					this.FunctionWriteRadioButton.BackColor = System.Drawing.Color.FromName("GradientInactiveCaption");
					DeactivateRightIsSet = true;
				}
			}
		}
		
		/// <summary>
		/// Must run after any SetDeactivatedRadioButtons call for the row. If that method was never
		/// called, the deactivated, active, write and admin buttons are all tinted. The no-change
		/// button is never tinted here.
		/// </summary>
		public void SetDeactivatedRightsRadioButtons()
		{
			if (DeactivateRightIsSet.Equals(false))
			{
				this.FunctionAdminRadioButton.BackColor = System.Drawing.Color.FromName("GradientInactiveCaption");
				this.FunctionWriteRadioButton.BackColor = System.Drawing.Color.FromName("GradientInactiveCaption");
				this.FunctionActiveRadioButton.BackColor = System.Drawing.Color.FromName("GradientInactiveCaption");
				this.FunctionDeactivatedRadioButton.BackColor = System.Drawing.Color.FromName("GradientInactiveCaption");
			}
		}
		
		/// <summary>
		/// Call after FunctionName is set. A name with no matching case keeps the "label1"
		/// placeholder and, unless it is "admin", keeps the default colours.
		/// </summary>
		public void SetCorrectLabel()
		{
			// The admin row is the only one styled differently: a red panel with white caption
			// text.
			if (this.FunctionName.Equals("admin"))
			{
				this.FunctionGroupBox.BackColor = System.Drawing.Color.Red;
				this.FunctionLabel.ForeColor = System.Drawing.Color.White;
			}
			
			// get correct language
			Webweaver.WebweaverResourcesClass ResourcesForLanguage = new Webweaver.WebweaverResourcesClass(typeof(MemberRightsForm));
			switch(this.FunctionName)
			{
				case "mail": 
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Mail.Name");
					break;
				case "address":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Address.Name");
					break;
				case "bookmarks":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Bookmarks.Name");
					break;
				case "meta":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Meta.Name");
					break;
				case "notes":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Notes.Name");
					break;
				case "board":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Board.Name");
					break;
				case "board_teacher":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.BoardTeacher.Name");
					break;
				case "board_pupil":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.BoardPupil.Name");
					break;
				case "messenger":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Messenger.Name");
					break;
				case "members":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Members.Name");
					break;
				case "timetable":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Timetable.Name");
					break;
				case "calendar":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Calendar.Name");
					break;
				case "tasks":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Tasks.Name");
					break;
				case "forum":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Forum.Name");
					break;
				case "chat":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Chat.Name");
					break;
				case "files":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Files.Name");
					break;
				case "ws_gen":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.WsGen.Name");
					break;
				case "website":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Website.Name");
					break;
				case "showcase":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Showcase.Name");
					break;
				case "wiki":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Wiki.Name");
					break;
				case "poll":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Poll.Name");
					break;
				case "profile":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Profile.Name");
					break;
				case "password":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Password.Name");
					break;
				case "settings":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Settings.Name");
					break;
				case "project_bourse":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.ProjectBourse.Name");
					break;
				case "closed_section":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.ClosedSection.Name");
					break;
				case "client":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Client.Name");
					break;
				case "mailing_lists":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.MailingLists.Name");
					break;
				case "blog":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Blog.Name");
					break;
				case "learning_plan":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.LearningPlan.Name");
					break;
				case "images":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Images.Name");
					break;
				case "resource_management":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.ResourceManagement.Name");
					break;
				case "courselets":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Courselets.Name");
					break;
				case "admin":
					this.FunctionLabel.Text = ResourcesForLanguage.GetString("Admin.RightsFunctionClass.Admin.Name");
					break;
			}
		}
		
		/// <summary>
		/// Runs for both the deactivated and the no-change button. It acts only in the admin row
		/// when MemberRightsForm.IsInstituiton is true; every other row and mode passes through
		/// unchanged.
		/// </summary>
		void FunctionDeactivatedRadioButtonCheckedChanged(object sender, EventArgs EvArgs)
		{
			if (MemberRightsForm.IsInstituiton.Equals(true))
			{
				if (this.FunctionName.Equals("admin"))
				{			
					// message box
					Webweaver.WebweaverResourcesClass ResourcesForLanguage = new Webweaver.WebweaverResourcesClass(typeof(MemberRightsForm));
					
					// Reading Checked here means the event raised by a button becoming unchecked
					// is ignored, so only an actual switch to deactivated triggers the dialog.
					if (FunctionDeactivatedRadioButton.Checked.Equals(true) && MemberRightsForm.IsInstituiton.Equals(true))
					{
						MessageBox.Show(ResourcesForLanguage.GetString("Admin.MemberRightsForm.AdminBaseRightChangeWarningInInstitution.Text"), ResourcesForLanguage.GetString("Admin.MemberRightsForm.AdminBaseRightChangeWarningInInstitution.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						// Checking active unchecks the deactivated button through the shared
						// container. That raises this handler again, but with Checked now false it
						// returns without a second dialog, leaving the admin row active.
						FunctionActiveRadioButton.Checked = true;
					}				
				}
			}
		}
	}
}
