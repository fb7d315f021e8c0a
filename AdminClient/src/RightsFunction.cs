/*
 * Builds and drives one row of a rights editor: a Panel holding a text label, a column of radio
 * buttons for the levels deactivated, active, write and admin (plus a no-change column in
 * several-user mode), and a one-pixel black rule along its bottom. The parameterless constructor
 * lays out the base-rights row and the Boolean one the several-user row, each taking pixel
 * positions from WebweaverConfigurationClass.osVersion. After the caller fills FunctionName,
 * MaxPossibleRight and ActualSelectedRight, the Set methods hide buttons above the maximum, check
 * the current level, fall back to deactivated when no level was checked, shade buttons and pick
 * the localized label. The private flags carry results from one Set call to the next, so the order
 * of those calls matters.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using MideTec;


namespace AdminClient
{
    /// <summary>
    /// Every radio button is added to the same FunctionGroupBox panel and AutoCheck is left at its
    /// default, so WinForms treats them as one group: checking any of them unchecks the others, and
    /// the Set methods and the CheckedChanged handler work through that behaviour.
    /// </summary>
    public class RightsFunction
    {

        /// <summary>
        /// Set to true by SetActualRight whenever it recognises ActualSelectedRight (empty, "write"
        /// or "admin") and never reset afterwards; it becomes true even when no button could be
        /// checked because the fallbacks were hidden. SetDeactivatedRight checks the deactivated
        /// button only while it is still false.
        /// </summary>
        private Boolean rightIsSet;
        /// <summary>
        /// Set by every call to SetDeactivatedRadioButtons, whatever its argument;
        /// SetDeactivatedRightsRadioButtons shades all four level buttons only if no such call has
        /// happened on this instance.
        /// </summary>
        private Boolean deactivateRightIsSet;

        /// <summary>
        /// True after the parameterless constructor; the several-user constructor leaves it at the
        /// default false. Nothing in this class reads it.
        /// </summary>
        public Boolean IsUsedForBaseRights {get; set;}
        /// <summary>
        /// SetActualRight recognises only empty or null (meaning active), "write" and "admin"; any
        /// other value checks nothing and leaves the row to SetDeactivatedRight.
        /// </summary>
        public string ActualSelectedRight{get;set;}
        /// <summary>
        /// Key compared against the cases in SetCorrectLabel and against "admin" in the
        /// CheckedChanged handler; "admin" also colours the whole row red.
        /// </summary>
        public string FunctionName {get;set;}
        /// <summary>
        /// Upper limit for the row: empty or null hides both write and admin, "write" hides admin,
        /// and other values hide nothing.
        /// </summary>
        public string MaxPossibleRight{get;set;}
        public RadioButton FunctionWriteRadioButton {get;set;}
        public RadioButton FunctionAdminRadioButton  {get;set;}
        public RadioButton FunctionActiveRadioButton {get;set;}
        public RadioButton FunctionDeactivatedRadioButton  {get;set;}
        /// <summary>
        /// Created only by the several-user constructor; after the parameterless constructor it
        /// stays null, so code touching it must know which constructor built the row.
        /// </summary>
        public RadioButton FunctionNoChangeRadioButton  {get;set;}
        public Panel FunctionGroupBox  {get;set;}
        public Label FunctionLabel   {get;set;}
        /// <summary>
        /// One-pixel-high black strip drawn as a separator under the row.
        /// </summary>
        public Panel RulePanel {get;set;}


        //creates GroupBoxFunction for basic rights, so called to create layout etc
        public RightsFunction()
        {
            // Base-rights layout with four level buttons and no no-change column. The text
            // properties start as empty strings, which SetMaxPossibleRight and SetActualRight
            // treat as "no value".
            IsUsedForBaseRights = true;
            ActualSelectedRight = String.Empty;
            FunctionName = String.Empty;
            MaxPossibleRight = String.Empty;
            FunctionGroupBox = new Panel();
            FunctionLabel = new Label();
            FunctionAdminRadioButton = new RadioButton();
            FunctionWriteRadioButton = new RadioButton();
            FunctionActiveRadioButton = new RadioButton();
            FunctionDeactivatedRadioButton = new RadioButton();
            RulePanel = new Panel();
            FunctionGroupBox.SuspendLayout();
            FunctionGroupBox.Controls.Add(this.FunctionLabel);
            FunctionGroupBox.Controls.Add(this.FunctionAdminRadioButton);
            FunctionGroupBox.Controls.Add(this.FunctionWriteRadioButton);
            FunctionGroupBox.Controls.Add(this.FunctionActiveRadioButton);
            FunctionGroupBox.Controls.Add(this.FunctionDeactivatedRadioButton);
            FunctionGroupBox.Controls.Add(this.RulePanel);
            FunctionGroupBox.Location = new System.Drawing.Point(12, 12);
            FunctionGroupBox.Name = "FunctionGroupBox";
            // Windows gets a 548-pixel row; every other osVersion value, MacOS and Linux alike,
            // gets 630, which leaves room for the wider MacOS button positions (admin at 585 plus
            // its 20-pixel width ends at 605).
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
                FunctionGroupBox.Size = new System.Drawing.Size(548, 25);
            }
            else
            {
                FunctionGroupBox.Size = new System.Drawing.Size(630, 25);
            }
            FunctionGroupBox.TabIndex = 0;
            FunctionGroupBox.TabStop = false;
            FunctionGroupBox.Visible = true;
            // The label sits at x 6; at 170 pixels on Windows it ends at 176 and at 150 elsewhere
            // it ends at 156, both left of the first button column (190 or 210).
            FunctionLabel.Location = new System.Drawing.Point(6, 1);
            FunctionLabel.Name = "FunctionLabel";
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
                FunctionLabel.Size = new System.Drawing.Size(170, 22);
            }
            else
            {
                FunctionLabel.Size = new System.Drawing.Size(150, 22);
            }       
            FunctionLabel.TabIndex = 4;
            // Placeholder text; SetCorrectLabel replaces it only for the names it knows, so an
            // unknown FunctionName leaves "label1" showing.
            FunctionLabel.Text = "label1";
            FunctionLabel.TextAlign = ContentAlignment.MiddleLeft;
            // Button columns run left to right as deactivated, active, write, admin. On Windows
            // they sit at 190, 286, 392 and 498; MacOS uses 210, 340, 466 and 585; any other
            // osVersion falls into the last branch and reuses the Windows positions.
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
                FunctionAdminRadioButton.Location = new System.Drawing.Point(498, 3);
            }
            else if (WebweaverConfigurationClass.osVersion == "MacOS")
            {
                FunctionAdminRadioButton.Location = new System.Drawing.Point(585, 3);
            }
            else
            {
                //(Linux etc)
                FunctionAdminRadioButton.Location = new System.Drawing.Point(498, 3);
            } 
            FunctionAdminRadioButton.Name = "FunctionAdminRadioButton";
            FunctionAdminRadioButton.Size = new System.Drawing.Size(20, 20);
            // Tab indexes follow the columns: deactivated 0, active 1, write 2, admin 3, label 4.
            FunctionAdminRadioButton.TabIndex = 3;
            FunctionAdminRadioButton.TabStop = true;
            // The buttons carry no text, and CheckAlign MiddleCenter centres the circle in the
            // 20-by-20 box.
            FunctionAdminRadioButton.Text = String.Empty;
            FunctionAdminRadioButton.UseVisualStyleBackColor = true;
            FunctionAdminRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
                FunctionWriteRadioButton.Location = new System.Drawing.Point(392, 3);
            }
            else if (WebweaverConfigurationClass.osVersion == "MacOS")
            {
                FunctionWriteRadioButton.Location = new System.Drawing.Point(466, 3);
            }
            else
            {
                //(Linux etc)
                FunctionWriteRadioButton.Location = new System.Drawing.Point(392, 3);
            } 
            FunctionWriteRadioButton.Name = "FunctionWriteRadioButton";
            FunctionWriteRadioButton.Size = new System.Drawing.Size(20, 20);
            FunctionWriteRadioButton.TabIndex = 2;
            FunctionWriteRadioButton.TabStop = true;
            FunctionWriteRadioButton.Text = String.Empty;
            FunctionWriteRadioButton.UseVisualStyleBackColor = true;
            FunctionWriteRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
                FunctionActiveRadioButton.Location = new System.Drawing.Point(286, 3);
            }
            else if (WebweaverConfigurationClass.osVersion == "MacOS")
            {
                FunctionActiveRadioButton.Location = new System.Drawing.Point(340, 3);
            }
            else
            {
                //(Linux etc)
                FunctionActiveRadioButton.Location = new System.Drawing.Point(286, 3);
            }
            FunctionActiveRadioButton.Name = "FunctionActiveRadioButton";
            FunctionActiveRadioButton.Size = new System.Drawing.Size(20, 20);
            FunctionActiveRadioButton.TabIndex = 1;
            FunctionActiveRadioButton.TabStop = true;
            FunctionActiveRadioButton.Text = String.Empty;
            FunctionActiveRadioButton.UseVisualStyleBackColor = true;
            FunctionActiveRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
                FunctionDeactivatedRadioButton.Location = new System.Drawing.Point(190, 3);
            }
            else if (WebweaverConfigurationClass.osVersion == "MacOS")
            {
                FunctionDeactivatedRadioButton.Location = new System.Drawing.Point(210, 3);
            }
            else
            {
                //(Linux etc)
                FunctionDeactivatedRadioButton.Location = new System.Drawing.Point(190, 3);
            } 
            FunctionDeactivatedRadioButton.Name = "FunctionDeactivatedRadioButton";
            FunctionDeactivatedRadioButton.Size = new System.Drawing.Size(20, 20);
            FunctionDeactivatedRadioButton.TabIndex = 0;
            FunctionDeactivatedRadioButton.TabStop = true;
            FunctionDeactivatedRadioButton.Text = String.Empty;
            FunctionDeactivatedRadioButton.UseVisualStyleBackColor = true;
            // In this constructor only the deactivated button is wired to the handler; the handler
            // ignores every change unless that button ends up checked.
            FunctionDeactivatedRadioButton.CheckedChanged += new EventHandler(FunctionDeactivatedRadioButtonCheckedChanged);
            FunctionDeactivatedRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
            // The rule spans the full row width chosen above and sits at y 24 with height 1, so in
            // the 25-pixel-high row it covers exactly the last pixel line.
            RulePanel.Size = new Size(FunctionGroupBox.Size.Width,1);
            RulePanel.BackColor = Color.Black;
            RulePanel.Location = new Point (0, 24);
        }


        //creates GroupBoxFunction for several users
        public RightsFunction(Boolean severalUserMode)
        {
            // When severalUserMode is false the body is skipped: no controls are created and every
            // property keeps its default, null for the controls and strings and false for
            // IsUsedForBaseRights.
            if (severalUserMode == true)
            {
                this.FunctionGroupBox = new System.Windows.Forms.Panel();
                this.FunctionLabel = new System.Windows.Forms.Label();
                this.FunctionAdminRadioButton = new System.Windows.Forms.RadioButton();
                this.FunctionWriteRadioButton = new System.Windows.Forms.RadioButton();
                this.FunctionActiveRadioButton = new System.Windows.Forms.RadioButton();
                this.FunctionDeactivatedRadioButton = new System.Windows.Forms.RadioButton();
                // The extra no-change button exists only in this mode and goes into the same
                // panel, so it joins the group of level buttons.
                this.FunctionNoChangeRadioButton = new System.Windows.Forms.RadioButton();
                this.RulePanel = new System.Windows.Forms.Panel();
                this.FunctionGroupBox.SuspendLayout();
                this.FunctionGroupBox.Controls.Add(this.FunctionLabel);
                this.FunctionGroupBox.Controls.Add(this.FunctionAdminRadioButton);
                this.FunctionGroupBox.Controls.Add(this.FunctionWriteRadioButton);
                this.FunctionGroupBox.Controls.Add(this.FunctionActiveRadioButton);
                this.FunctionGroupBox.Controls.Add(this.FunctionDeactivatedRadioButton);
                this.FunctionGroupBox.Controls.Add(this.FunctionNoChangeRadioButton);
                this.FunctionGroupBox.Controls.Add(this.RulePanel);
                this.FunctionGroupBox.Location = new System.Drawing.Point(12, 12);
                this.FunctionGroupBox.Name = "FunctionGroupBox";
                // The several-user row is 656 pixels wide by default, 108 more than the base row's
                // 548, matching the extra column; MacOS and the exact value "UNIX" narrow it to
                // 630, and any other non-Windows value keeps 656.
                this.FunctionGroupBox.Size = new System.Drawing.Size(656, 25);
                if (WebweaverConfigurationClass.osVersion == "MacOS")
                {
                    FunctionGroupBox.Size = new System.Drawing.Size(630, 25);
                }
				if (WebweaverConfigurationClass.osVersion == "UNIX")
				{
					FunctionGroupBox.Size = new System.Drawing.Size(630, 25);
				}
                this.FunctionGroupBox.TabIndex = 0;
                this.FunctionGroupBox.TabStop = false;
                this.FunctionGroupBox.Visible = true;
                this.FunctionLabel.Location = new System.Drawing.Point(6, 1);
                this.FunctionLabel.Name = "FunctionLabel";
                if (WebweaverConfigurationClass.osVersion == "Windows")
                {
                    this.FunctionLabel.Size = new System.Drawing.Size(170, 22);
                }
                else
                {
                    this.FunctionLabel.Size = new System.Drawing.Size(150, 22);
                }          
                this.FunctionLabel.TabIndex = 4;
                this.FunctionLabel.Text = "label1";
                this.FunctionLabel.TextAlign = ContentAlignment.MiddleLeft;
                // On Windows and in the fallback branch each level moves one column right compared
                // with the base row (admin 498 to 604, write 392 to 498, active 286 to 392,
                // deactivated 190 to 296), and the no-change button takes 190; MacOS keeps the
                // base-row positions.
                if (WebweaverConfigurationClass.osVersion == "Windows")
                {
                    this.FunctionAdminRadioButton.Location = new System.Drawing.Point(604, 3);
                }
                else if (WebweaverConfigurationClass.osVersion == "MacOS")
                {
                    this.FunctionAdminRadioButton.Location = new System.Drawing.Point(585, 3);
                }
                else
                {
                    //(Linux etc)
                    this.FunctionAdminRadioButton.Location = new System.Drawing.Point(604, 3);
                } 
                this.FunctionAdminRadioButton.Name = "FunctionAdminRadioButton";
                this.FunctionAdminRadioButton.Size = new System.Drawing.Size(20, 20);
                this.FunctionAdminRadioButton.TabIndex = 3;
                this.FunctionAdminRadioButton.TabStop = true;
                this.FunctionAdminRadioButton.Text = String.Empty;
                this.FunctionAdminRadioButton.UseVisualStyleBackColor = true;
                this.FunctionAdminRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
                if (WebweaverConfigurationClass.osVersion == "Windows")
                {
                    this.FunctionWriteRadioButton.Location = new System.Drawing.Point(498, 3);
                }
                else if (WebweaverConfigurationClass.osVersion == "MacOS")
                {
                    this.FunctionWriteRadioButton.Location = new System.Drawing.Point(466, 3);
                }
                else
                {
                    //(Linux etc)
                    this.FunctionWriteRadioButton.Location = new System.Drawing.Point(498, 3);
                } 
                this.FunctionWriteRadioButton.Name = "FunctionWriteRadioButton";
                this.FunctionWriteRadioButton.Size = new System.Drawing.Size(20, 20);
                this.FunctionWriteRadioButton.TabIndex = 2;
                this.FunctionWriteRadioButton.TabStop = true;
                this.FunctionWriteRadioButton.Text = String.Empty;
                this.FunctionWriteRadioButton.UseVisualStyleBackColor = true;
                this.FunctionWriteRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
                if (WebweaverConfigurationClass.osVersion == "Windows")
                {
                    this.FunctionActiveRadioButton.Location = new System.Drawing.Point(392, 3);
                }
                else if (WebweaverConfigurationClass.osVersion == "MacOS")
                {
                    this.FunctionActiveRadioButton.Location = new System.Drawing.Point(340, 3);
                }
                else
                {
                    //(Linux etc)
                    this.FunctionActiveRadioButton.Location = new System.Drawing.Point(392, 3);
                }
                this.FunctionActiveRadioButton.Name = "FunctionActiveRadioButton";
                this.FunctionActiveRadioButton.Size = new System.Drawing.Size(20, 20);
                this.FunctionActiveRadioButton.TabIndex = 1;
                this.FunctionActiveRadioButton.TabStop = true;
                this.FunctionActiveRadioButton.Text = String.Empty;
                this.FunctionActiveRadioButton.UseVisualStyleBackColor = true;
                this.FunctionActiveRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
                this.FunctionDeactivatedRadioButton.Name = "FunctionDeactivatedRadioButton";
                this.FunctionDeactivatedRadioButton.Size = new System.Drawing.Size(20, 20);
                this.FunctionDeactivatedRadioButton.TabIndex = 0;
                this.FunctionDeactivatedRadioButton.TabStop = true;
                this.FunctionDeactivatedRadioButton.Text = String.Empty;
                this.FunctionDeactivatedRadioButton.UseVisualStyleBackColor = true;
                // In this mode the handler is attached to both the deactivated and the no-change
                // button, so it can run for both on one click, yet it acts only while the
                // deactivated button is checked.
                this.FunctionDeactivatedRadioButton.CheckedChanged += new System.EventHandler(this.FunctionDeactivatedRadioButtonCheckedChanged);
                this.FunctionDeactivatedRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
                if (WebweaverConfigurationClass.osVersion == "Windows")
                {
                    FunctionDeactivatedRadioButton.Location = new System.Drawing.Point(296, 3);
                }
                else if (WebweaverConfigurationClass.osVersion == "MacOS")
                {
                    FunctionDeactivatedRadioButton.Location = new System.Drawing.Point(210, 3);
                }
                else
                {
                    //(Linux etc)
                    FunctionDeactivatedRadioButton.Location = new System.Drawing.Point(296, 3);
                }
                this.FunctionNoChangeRadioButton.Name = "FunctionNoChangeRadioButton";
                this.FunctionNoChangeRadioButton.Size = new System.Drawing.Size(20, 20);
                this.FunctionNoChangeRadioButton.TabIndex = 0;
                this.FunctionNoChangeRadioButton.TabStop = true;
                this.FunctionNoChangeRadioButton.Text = String.Empty;
                this.FunctionNoChangeRadioButton.UseVisualStyleBackColor = true;
                this.FunctionNoChangeRadioButton.CheckedChanged += new System.EventHandler(this.FunctionDeactivatedRadioButtonCheckedChanged);
                this.FunctionNoChangeRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
                // No change is preselected, so a row in this mode shows no level until
                // SetActualRight or the user checks one. Setting it here already raises the
                // handler once, which does nothing because the deactivated button is unchecked.
                this.FunctionNoChangeRadioButton.Checked = true;
                if (WebweaverConfigurationClass.osVersion == "Windows")
                {
                    FunctionNoChangeRadioButton.Location = new System.Drawing.Point(190, 3);
                }
                else if (WebweaverConfigurationClass.osVersion == "MacOS")
                {
                    FunctionNoChangeRadioButton.Location = new System.Drawing.Point(210, 3);
                }
                else
                {
                    //(Linux etc)
                    FunctionNoChangeRadioButton.Location = new System.Drawing.Point(190, 3);
                } 
                // Same bottom rule as in the base row, sized to whichever width was chosen for
                // this mode.
                RulePanel.Size = new Size(FunctionGroupBox.Size.Width,1);
                RulePanel.BackColor = Color.Black;
                RulePanel.Location = new Point (0, 24);
            }
        }


        /// <summary>
        /// Hides the write and admin buttons according to MaxPossibleRight. It only ever hides: a
        /// button hidden earlier is not shown again, and a value such as "admin" leaves the current
        /// visibility as it is. Example: "write" hides only admin, so the row offers deactivated,
        /// active and write.
        /// </summary>
        public void SetMaxPossibleRight()
        { 
            if(String.IsNullOrEmpty(this.MaxPossibleRight))
            {
                FunctionWriteRadioButton.Visible = false;
                FunctionAdminRadioButton.Visible = false;
            }
            if (this.MaxPossibleRight == "write")
            {
                FunctionAdminRadioButton.Visible = false;
            }
        }


        /// <summary>
        /// Checks the button matching ActualSelectedRight and records that a level was chosen. With
        /// baseRightMode true the stored level is checked even if its button is hidden; with false
        /// it steps down to the highest visible level, reading the Visible flags that
        /// SetMaxPossibleRight sets, so calling that method first changes the outcome. Example:
        /// MaxPossibleRight "write", ActualSelectedRight "admin", baseRightMode false: admin is
        /// hidden and skipped, and write is checked.
        /// </summary>
        public void SetActualRight(Boolean baseRightMode)
        {
            // Empty or null counts as the active level.
            if(String.IsNullOrEmpty(this.ActualSelectedRight))
            {
                FunctionActiveRadioButton.Checked = true;
                this.rightIsSet = true;
            }
            
            if (this.ActualSelectedRight == "write")
            {
                if(baseRightMode)
                {
                    FunctionWriteRadioButton.Checked = true;
                }
                else
                {
                    // If neither write nor active is visible no button is checked here, yet
                    // rightIsSet still becomes true below, so SetDeactivatedRight will not check
                    // deactivated either.
                    if(FunctionWriteRadioButton.Visible)
                    {
                        FunctionWriteRadioButton.Checked = true;
                    }
                    else if(FunctionActiveRadioButton.Visible)
                    {
                        FunctionActiveRadioButton.Checked = true;
                    }
                }        
                this.rightIsSet = true;
            }

            // The three ifs test distinct values, so at most one of them applies; a value outside
            // these three leaves rightIsSet untouched.
            if (this.ActualSelectedRight == "admin")
            {
                if(baseRightMode)
                {
                    FunctionAdminRadioButton.Checked = true;
                }
                else
                {
                    // Fallback order is admin, then write, then active, taking the first visible
                    // one.
                    if(FunctionAdminRadioButton.Visible)
                    {
                        FunctionAdminRadioButton.Checked = true;
                    }
                    else
                        if(FunctionWriteRadioButton.Visible)
                    {
                        FunctionWriteRadioButton.Checked = true;
                    }
                    else if(FunctionActiveRadioButton.Visible)
                    {
                        FunctionActiveRadioButton.Checked = true;
                    }
                }  
                this.rightIsSet = true;
            }
        }

        /// <summary>
        /// Fallback for rows where SetActualRight recognised no level, so it only works as intended
        /// after that method. On an admin row in an institution, checking deactivated here raises
        /// the handler, which shows the warning and switches the row to active.
        /// </summary>
        public void SetDeactivatedRight()
        {
            if (this.rightIsSet == false)
            {
                FunctionDeactivatedRadioButton.Checked = true;
            }
        }

        /// <summary>
        /// Shades the level buttons above deactivateRight with the system colour
        /// GradientInactiveCaption: "write" shades admin, "admin" shades nothing, and any other
        /// value, null or empty included, shades both write and admin. Only BackColor changes, so
        /// the buttons stay clickable. Every branch sets deactivateRightIsSet.
        /// </summary>
        public void SetDeactivatedRadioButtons(string deactivateRight)
        {
            if (deactivateRight == "write")
            {
                this.FunctionAdminRadioButton.BackColor = Color.FromName("GradientInactiveCaption");
                this.deactivateRightIsSet = true;
            }
            else if (deactivateRight == "admin")
            {
                this.deactivateRightIsSet = true;
            }
            else 
            {
                this.FunctionAdminRadioButton.BackColor = Color.FromName("GradientInactiveCaption");
                this.FunctionWriteRadioButton.BackColor = Color.FromName("GradientInactiveCaption");
                this.deactivateRightIsSet = true;
            }
        }

         /// <summary>
         /// If SetDeactivatedRadioButtons has not been called on this instance, all four level
         /// buttons are shaded; the no-change button of the several-user row is never shaded by
         /// this class.
         /// </summary>
         public void SetDeactivatedRightsRadioButtons()
        {
            if (this.deactivateRightIsSet == false)
            {
                this.FunctionAdminRadioButton.BackColor = Color.FromName("GradientInactiveCaption");
                this.FunctionWriteRadioButton.BackColor = Color.FromName("GradientInactiveCaption");
                this.FunctionActiveRadioButton.BackColor = Color.FromName("GradientInactiveCaption");
                this.FunctionDeactivatedRadioButton.BackColor = Color.FromName("GradientInactiveCaption");
            }
        }

        /// <summary>
        /// Sets the label text from the resource table using FunctionName. "admin" additionally
        /// turns the whole row red with white text before the lookup. There is no default case, so
        /// an unlisted or null name keeps the placeholder "label1".
        /// </summary>
        public void SetCorrectLabel()
        {
            if (FunctionName == "admin")
            {
                this.FunctionGroupBox.BackColor = Color.Red;
                this.FunctionLabel.ForeColor = Color.White;
            }

            // Each case maps a lower-case function key to a resource key of the form
            // Admin.RightsFunctionClass.<Name>.Name; a new function needs both a case here and the
            // matching resource string.
            switch (this.FunctionName)
            {
                case "address":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Address.Name");
                    break;
                case "admin":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Admin.Name");
                    break;
                case "blog":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Blog.Name");
                    break;
                case "books":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Books.Name");
                    break;
                case "board":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Board.Name");
                    break;
                case "board_pupil":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.BoardPupil.Name");
                    break;
                case "board_teacher":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.BoardTeacher.Name");
                    break;
                case "bookmarks":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Bookmarks.Name");
                    break;
                case "calendar":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Calendar.Name");
                    break;
                case "chat":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Chat.Name");
                    break;
                case "client":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Client.Name");
                    break;
                case "closed_section":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.ClosedSection.Name");
                    break;
                    case "conference":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Conference.Name");
                    break;
                case "courselets":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Courselets.Name");
                    break;
                case "files":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Files.Name");
                    break;
                case "forms":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Forms.Name");
                    break;
                case "forum":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Forum.Name");
                    break;
                case "images":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Images.Name");
                    break;
                case "learning_log":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Learninglog.Name");
                    break;
                    case "learning_plan":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.LearningPlan.Name");
                    break;
                case "mail":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Mail.Name");
                    break;
                case "mailing_lists":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.MailingLists.Name");
                    break;
                case "members":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Members.Name");
                    break;
                case "messenger":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Messenger.Name");
                    break;
                case "meta":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Meta.Name");
                    break;
                case "notes":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Notes.Name");
                    break;
                case "password":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Password.Name");
                    break;
                case "poll":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Poll.Name");
                    break;
                case "profile":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Profile.Name");
                    break;
                case "project_bourse":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.ProjectBourse.Name");
                    break;
                case "resource_management":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.ResourceManagement.Name");
                    break;
                case "settings":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Settings.Name");
                    break;    
                case "showcase":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Showcase.Name");
                    break;       
                case "substitution_plan":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.SubstitutionPlan.Name");
                    break;
                case "tasks":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Tasks.Name");
                    break;
                case "timetable":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Timetable.Name");
                    break;
                case "website":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Website.Name");
                    break;
                case "wiki":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.Wiki.Name");
                    break;    
                case "ws_gen":
                    this.FunctionLabel.Text = WebweaverResources.GetString("Admin.RightsFunctionClass.WsGen.Name");
                    break;
            } 
        }
        
        /// <summary>
        /// Runs whenever the deactivated button, and in several-user mode also the no-change
        /// button, changes state, on unchecking as well as checking, and on programmatic changes as
        /// well as clicks. Only the combination of an institution, an "admin" row and a checked
        /// deactivated button triggers anything.
        /// </summary>
        void FunctionDeactivatedRadioButtonCheckedChanged(object sender, EventArgs e)
        {
             //in institutions the admin right must not be deactivated, warn and fall back to active
            if(MemberRights.IsInstituiton && FunctionName == "admin" && FunctionDeactivatedRadioButton.Checked && MemberRights.IsInstituiton)
            {
                // After the warning, checking active unchecks deactivated through the radio group;
                // that raises this handler again, which then finds deactivated unchecked and does
                // nothing, so the handler does not loop.
                MessageBox.Show(WebweaverResources.GetString("Admin.MemberRightsForm.AdminBaseRightChangeWarningInInstitution.Text"), WebweaverResources.GetString("Admin.MemberRightsForm.AdminBaseRightChangeWarningInInstitution.Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                this.FunctionActiveRadioButton.Checked = true;
            }
        }
    }
}
