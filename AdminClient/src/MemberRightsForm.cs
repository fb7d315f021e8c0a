/*
 * Shows a modal dialog in which, for each right a role may hold, one row of radio buttons picks
 * deactivated, active, write or admin, and the picks are turned back into right strings. One of
 * the four setup methods (base rights or member rights, for one user or for a list) has to run
 * before the dialog is shown. Each setup method takes the role's allowed rights from the static
 * WebweaverUserClass.MaxBaseRightsArrayList, builds one RightsFunctionClass row per right in
 * AvaiableRightsList, marks the current rights, stacks the rows and resizes the form. A right
 * string is either a bare function name or a name plus a suffix after the last underscore that
 * contains "write" or "admin". OKButtonClick reads the checked buttons into NewSetRights, and the
 * static IsInstituiton flag set during setup decides whether unchecking the "admin" row is
 * refused.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Resources;

using Webweaver;


namespace AdminClient
{
	/// <summary>
	/// Each setup method replaces AvaiableRightsList and adds the group box of each of its rows to
	/// Controls. The Function... radio buttons and the FunctionGroupBox declared here belong only
	/// to the designer template row.
	/// </summary>
	public class MemberRightsForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Static, so it lives across dialog instances; it is set only by SetBaseRights and cleared
        /// when a dialog is created, on a successful OK or on cancel.
        /// </summary>
        public static bool IsInstituiton = false;

        /// <summary>
        /// Only the SetBaseRights overloads assign this; the list overload stores the first
        /// element. The SetMemberRights overloads work on their own parameter or local of the same
        /// name instead.
        /// </summary>
        public WebweaverUserClass ActualUser;
		public WebweaverUserClass RelatedUser;
		/// <summary>
		/// True only when the constructor receives Mode 0.
		/// </summary>
		public bool IsBaseRightsForm = false;
        /// <summary>
        /// Holds RightsFunctionClass rows in display order, and the row at index i sits at y = 60 +
        /// 23*i. It stays empty until a setup method runs, and OKButtonClick treats an empty list
        /// as nothing to collect.
        /// </summary>
        public ArrayList AvaiableRightsList = new ArrayList ();                             //alle verfügbaren RightsFunctions
        /// <summary>
        /// Filled only in OKButtonClick with entries of the form "name", "name_write", "name_admin"
        /// or "name_nochange"; each OK click clears it before collecting.
        /// </summary>
        public ArrayList NewSetRights = new ArrayList ();												//alle gesetzten Rechte

        /// <summary>
        /// Heads the extra "no change" column, and only the several-users setup methods make it
        /// visible.
        /// </summary>
        private Label NoChangeLabel;
        /// <summary>
        /// Shown only by the SetMemberRights overloads, and it names the user whose base rights
        /// bound the member rights.
        /// </summary>
        private Label RelatedToLabel;
		private Label AdminLabel;
		private Label WriteLabel;
		private Label ActivateLabel;
		private Label DeactivateLabel;
		private Label FunctionLabel;
		private Button DismissButton;
		private Button OKButton;
		public RadioButton FunctionWriteRadioButton;
		public RadioButton FunctionAdminRadioButton;
		public RadioButton FunctionActiveRadioButton;
		public RadioButton FunctionDeactivatedRadioButton;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Template row that InitializeComponent builds but never adds to the form's Controls. The
		/// rows that appear come from the RightsFunctionClass entries.
		/// </summary>
		public GroupBox FunctionGroupBox;
				
		/// <summary>
		/// Mode 0 marks a base-rights dialog, and any other value leaves IsBaseRightsForm false.
		/// </summary>
		public MemberRightsForm(int Mode)
		{
            this.AutoScaleMode = AutoScaleMode.Dpi;
			// Clears the static flag, so a value left by an earlier dialog instance cannot carry
			// into this one before SetBaseRights runs.
			IsInstituiton = false;
			InitializeComponent();
			
			// The localized texts are assigned after InitializeComponent, because that method sets
			// fixed default texts that would otherwise replace them.
			WebweaverResourcesClass ResManager = new WebweaverResourcesClass(typeof (MemberRightsForm));
			OKButton.Text = ResManager.GetString("OKButton.Text");
			DismissButton.Text = ResManager.GetString("DismissButton.Text");
			NoChangeLabel.Text = ResManager.GetString ("Admin.MemberRightsForm.NoChangeLabel.Text");
			DeactivateLabel.Text = ResManager.GetString ("Admin.MemberRightsForm.DeactivateLabel.Text");
			ActivateLabel.Text = ResManager.GetString ("Admin.MemberRightsForm.ActivateLabel.Text");
			WriteLabel.Text = ResManager.GetString ("Admin.MemberRightsForm.WriteLabel.Text");
			AdminLabel.Text = ResManager.GetString ("Admin.MemberRightsForm.AdminLabel.Text");
			
			if (Mode.Equals (0))
			{
				IsBaseRightsForm = true;
			}

			if(!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
			{
				if(Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
				{
					this.Size = new System.Drawing.Size (this.Size.Width, this.Size.Height);
				}
				else
				{
					this.Size = new System.Drawing.Size (this.Size.Width, this.Size.Height);
				}
			}

			

		}
	
		/// <summary>
		/// wird aufgerufen wenn ein Mitglied einer Institution neue BaseRights zugewiesen bekommen soll
		/// das ActualUser hat Mitglied keine BaseRights gehabt
		/// </summary>
		/// <param name="User"></param>
		public void SetBaseRights (WebweaverUserClass User)
		{
			// Base rights for one user. Rows come from the user's own role, and the user's current
			// BaseRights entries pick the checked buttons.
			ActualUser = User;

			WebweaverResourcesClass ResManager = new WebweaverResourcesClass(typeof (MemberRightsForm));
			
			// The flag is set for role number 16 unless the login contains the localized
			// import-user marker. A true flag later makes OK refuse to deactivate the row named
			// "admin".
			if (ActualUser.RoleNumber.Equals (16) && !ActualUser.Login.Contains (ResManager.GetString ("Admin.NewImportUsersNameInRightsDialog.Text")))
			{
				IsInstituiton = true;
			}
			


			// The title template carries a %1 placeholder that the next line replaces with the
			// user's login.
			this.Text = ResManager.GetString ("Admin.NewMemberRightsForm.TitleBaseRights");
			this.Text = this.Text.Replace ("%1",ActualUser.Login);

			// If no entry matches the role, this stays empty, no rows are built and OK then closes
			// the dialog at once.
			ArrayList MaxRights = new ArrayList ();

			for (int i = 0;i<=WebweaverUserClass.MaxBaseRightsArrayList.Count - 1;i++ )
			{
				// The loop visits every entry and does not stop at the first match, so when
				// several entries share the role the last one's list is used. It is cloned, so the
				// static table's list is not the one handed on.
				MaxBaseRightsEntryClass MarxEntry = (MaxBaseRightsEntryClass)WebweaverUserClass.MaxBaseRightsArrayList[i];
				if (MarxEntry.type.Equals (ActualUser.RoleNumber))
				{
					MaxRights = (ArrayList)MarxEntry.MaxBaseRightsArrayList.Clone ();
				}
			}
			//MaxRights enthält nun alle verfügbaren Rechte für den entsprechenden Usertyp

			

			AvaiableRightsList = new ArrayList (MaxRights.Count);

			for ( int i = 0;i<=MaxRights.Count-1;i++)
			{
				// Splits a right string into function name and mode, for example "forum_write"
				// gives name "forum" and mode "write".
				string RightsTmpString = (string)MaxRights[i];
                
				RightsFunctionClass StandardRight = new RightsFunctionClass (); //gibt für jedes mögliche Recht einen Eintrag
				if (!RightsTmpString.Contains ("_"))
				{//Defaultname
					StandardRight.FunctionName = RightsTmpString;
				}
				else
				{//Function_write etc
					// Substring from LastIndexOf keeps the underscore, so the test looks at text
					// such as "_write". "my_tool" gives "_tool", which contains neither word, so
					// the whole "my_tool" stays the function name.
					if (RightsTmpString.Substring (RightsTmpString.LastIndexOf ("_")).Contains ("write")
						|| RightsTmpString.Substring (RightsTmpString.LastIndexOf ("_")).Contains ("admin"))
					{
						StandardRight.FunctionName = RightsTmpString.Substring (0,RightsTmpString.LastIndexOf ("_"));
					}
					else
					{
						StandardRight.FunctionName = RightsTmpString;
					}
				}
				
				
				
				// Each row is labelled with the bare function name, without any suffix.
				StandardRight.FunctionLabel.Text = StandardRight.FunctionName;
				StandardRight.FunctionGroupBox.Visible = true;

				StandardRight.SetCorrectLabel ();
				
				string FunctionAddition ="";
				//Nun muss der Function der Zugriff zusätzlich auf schrieben oder admin besschränkt werden

				if (RightsTmpString.Contains  ("_"))
				{
					if (RightsTmpString.Substring (RightsTmpString.LastIndexOf ("_")).Contains ("write")
						|| RightsTmpString.Substring (RightsTmpString.LastIndexOf ("_")).Contains ("admin"))
					{
						// The ceiling is the text after the last underscore, for example
						// "forum_admin" gives "admin". A bare name leaves it as the empty string.
						FunctionAddition = RightsTmpString.Substring (RightsTmpString.LastIndexOf ("_") + 1);
					}
					else
					{
						
					}
				}
				
				// The row is told its highest allowed mode before any of the user's current rights
				// are applied to it.
				StandardRight.MaxPossibleRight = FunctionAddition;
				StandardRight.SetMaxPossibleRight ();

				
				

				AvaiableRightsList.Add (StandardRight);
			}
			
			for (int i = 0;i<=AvaiableRightsList.Count - 1;i++)
			{
				RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[i];
				// Rows start 60 pixels down and step 23 pixels, so row 0 is at y 60 and row 3 at y
				// 129.
				TmpRight.FunctionGroupBox.Location = new System.Drawing.Point (10,20+i*23+40);
				this.Controls.Add (TmpRight.FunctionGroupBox);
							
			}
			
			// The height grows by 23 per row plus 150. Six rows give 288, and both buttons then
			// sit 70 above that, at y 218.
			Size = new System.Drawing.Size (this.Size.Width, AvaiableRightsList.Count*23+150);
			OKButton.Location = new System.Drawing.Point (69,Size.Height-70);
			DismissButton.Location = new System.Drawing.Point (431,Size.Height-70);
			
			//Unterschied zwischen den OS
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals ("MacOS"))
			{
				// On MacOS only, the cancel button moves further right, to x 530.
				DismissButton.Location = new System.Drawing.Point (530,Size.Height-70);
			}

			// Applies the user's current base rights. "forum_write" selects mode "write" on the
			// row named "forum", and a bare "forum" selects the empty mode. An entry whose name
			// matches no row is skipped, and every row with an equal name is updated.
			for (int i = 0;i<=ActualUser.BaseRights.Count-1;i++)
			{
				string EntryString = ActualUser.BaseRights[i].ToString ();	//alle aktiven Rechte des Users
                
				string RightsMode = "";
				string Functionname = "";
                
				if (EntryString.Contains  ("_"))
				{
					if (EntryString.Substring (EntryString.LastIndexOf ("_")).Contains ("write")
						|| EntryString.Substring (EntryString.LastIndexOf ("_")).Contains ("admin"))
					{
						RightsMode = EntryString.Substring (EntryString.LastIndexOf ("_") + 1);
						Functionname = EntryString.Substring (0,EntryString.LastIndexOf ("_"));
					}
					else
					{
						Functionname = EntryString;
					}
				}
				else
				{
					Functionname = EntryString;
				}
                
				for (int j = 0;j<=AvaiableRightsList.Count - 1;j++)
				{
					RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[j];
                    if (TmpRight.FunctionName.Equals(Functionname))
					{
						TmpRight.ActualSelectedRight = RightsMode;
						// Passes true here for base rights, where the member-rights variant passes
						// false.
						TmpRight.SetActualRight (true);
					}

				}

			}

			// Runs on every row only after all of the user's rights have been applied.
			for (int i = 0;i<=AvaiableRightsList.Count - 1;i++)
			{
				RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[i];
				TmpRight.SetDeactivatedRight ();
			}

		}

		/// <summary>
		/// wird ausgeführt wenn die BaseRights für mehrere Institutionsmitglieder gesetzt werden sollen
		/// die Mitglieder des Instituionsmitglieder haben nun keine BaseRights mehr
		/// </summary>
		/// <param name="WebweaverUsersList"></param>
		public void SetBaseRights (ArrayList WebweaverUsersList)
		{
            // Only the first user of the list supplies the role, the institution check and the
            // current rights. An empty list makes this index access throw
            // ArgumentOutOfRangeException.
            ActualUser = (WebweaverUserClass)WebweaverUsersList[0];

            WebweaverResourcesClass ResManager = new WebweaverResourcesClass(typeof(MemberRightsForm));

            if (ActualUser.RoleNumber.Equals(16) && !ActualUser.Login.Contains(ResManager.GetString("Admin.NewImportUsersNameInRightsDialog.Text")))
            {
                IsInstituiton = true;
            }



            // The several-users title has no %1 substitution, because no single login applies.
            this.Text = ResManager.GetString("Admin.NewMemberRightsForm.TitleBaseRightsSeveralUsers");

            ArrayList MaxRights = new ArrayList();

            for (int i = 0; i <= WebweaverUserClass.MaxBaseRightsArrayList.Count - 1; i++)
            {
                MaxBaseRightsEntryClass MarxEntry = (MaxBaseRightsEntryClass)WebweaverUserClass.MaxBaseRightsArrayList[i];
                if (MarxEntry.type.Equals(ActualUser.RoleNumber))
                {
                    MaxRights = (ArrayList)MarxEntry.MaxBaseRightsArrayList.Clone();
                }
            }
            //MaxRights enthält nun alle verfügbaren Rechte für den entsprechenden Usertyp



            AvaiableRightsList = new ArrayList(MaxRights.Count);

            for (int i = 0; i <= MaxRights.Count - 1; i++)
            {
                string RightsTmpString = (string)MaxRights[i];

                // Rows are built with the true constructor argument that the several-users modes
                // use, and OK reads FunctionNoChangeRadioButton from rows like these.
                RightsFunctionClass StandardRight = new RightsFunctionClass(true);  //gibt für jedes mögliche Recht einen Eintrag
                if (!RightsTmpString.Contains("_"))
                {//Defaultname
                    StandardRight.FunctionName = RightsTmpString;
                }
                else
                {//Function_write etc
                    if (RightsTmpString.Substring(RightsTmpString.LastIndexOf("_")).Contains("write")
                        || RightsTmpString.Substring(RightsTmpString.LastIndexOf("_")).Contains("admin"))
                    {
                        StandardRight.FunctionName = RightsTmpString.Substring(0, RightsTmpString.LastIndexOf("_"));
                    }
                    else
                    {
                        StandardRight.FunctionName = RightsTmpString;
                    }
                }



                StandardRight.FunctionLabel.Text = StandardRight.FunctionName;
                StandardRight.FunctionGroupBox.Visible = true;

                StandardRight.SetCorrectLabel();

                string FunctionAddition = "";
                //Nun muss der Function der Zugriff zusätzlich auf schrieben oder admin besschränkt werden

                if (RightsTmpString.Contains("_"))
                {
                    if (RightsTmpString.Substring(RightsTmpString.LastIndexOf("_")).Contains("write")
                        || RightsTmpString.Substring(RightsTmpString.LastIndexOf("_")).Contains("admin"))
                    {
                        FunctionAddition = RightsTmpString.Substring(RightsTmpString.LastIndexOf("_") + 1);
                    }
                    else
                    {

                    }
                }

                StandardRight.MaxPossibleRight = FunctionAddition;
                StandardRight.SetMaxPossibleRight();




                AvaiableRightsList.Add(StandardRight);
            }

            for (int i = 0; i <= AvaiableRightsList.Count - 1; i++)
            {
                RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[i];
                TmpRight.FunctionGroupBox.Location = new System.Drawing.Point(10, 20 + i * 23 + 40);

                this.Controls.Add(TmpRight.FunctionGroupBox);

            }

            Size = new System.Drawing.Size(this.Size.Width, AvaiableRightsList.Count * 23 + 150);
            OKButton.Location = new System.Drawing.Point(69, Size.Height - 70);
            DismissButton.Location = new System.Drawing.Point(431, Size.Height - 70);

            //Unterschied zwischen den OS
            if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
            {
                DismissButton.Location = new System.Drawing.Point(530, Size.Height - 70);
            }

            // The first user's rights only set ActualSelectedRight here. Neither SetActualRight
            // nor SetDeactivatedRight is called in this mode.
            for (int i = 0; i <= ActualUser.BaseRights.Count - 1; i++)
            {
                string EntryString = ActualUser.BaseRights[i].ToString();	//alle aktiven Rechte des Users

                string RightsMode = "";
                string Functionname = "";

                if (EntryString.Contains("_"))
                {
                    if (EntryString.Substring(EntryString.LastIndexOf("_")).Contains("write")
                        || EntryString.Substring(EntryString.LastIndexOf("_")).Contains("admin"))
                    {
                        RightsMode = EntryString.Substring(EntryString.LastIndexOf("_") + 1);
                        Functionname = EntryString.Substring(0, EntryString.LastIndexOf("_"));
                    }
                    else
                    {
                        Functionname = EntryString;
                    }
                }
                else
                {
                    Functionname = EntryString;
                }

                for (int j = 0; j <= AvaiableRightsList.Count - 1; j++)
                {
                    RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[j];
                    if (TmpRight.FunctionName.Equals(Functionname))
                    {
                        TmpRight.ActualSelectedRight = RightsMode;
                    }

                }

            }


            // Widens the form by 106 pixels for the no-change column and shifts the header labels
            // right, 115 for the deactivate header and 110 for the others. With 5 rows the height
            // is 265 and the buttons sit at y 195.
            this.Size = new System.Drawing.Size(this.Size.Width + 106, AvaiableRightsList.Count * 23 + 150);
            this.OKButton.Location = new System.Drawing.Point(69, Size.Height - 70);
            this.DismissButton.Location = new System.Drawing.Point(484, Size.Height - 70);
            NoChangeLabel.Visible = true;
            DeactivateLabel.Location = new System.Drawing.Point(DeactivateLabel.Location.X + 115, DeactivateLabel.Location.Y);
            ActivateLabel.Location = new System.Drawing.Point(ActivateLabel.Location.X + 110, ActivateLabel.Location.Y);
            WriteLabel.Location = new System.Drawing.Point(WriteLabel.Location.X + 110, WriteLabel.Location.Y);
            AdminLabel.Location = new System.Drawing.Point(AdminLabel.Location.X + 110, AdminLabel.Location.Y);

            //Unterschied zwischen den OS
            if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS"))
            {
                // The MacOS position is reapplied last, because the line above moved the cancel
                // button to x 484.
                DismissButton.Location = new System.Drawing.Point(530, Size.Height - 70);
            }
		}

		/// <summary>
		/// ein Mitglied einer Institution 
		/// ActualUser erhält MemberRights, abhängig von den RE RelatedUser BaseRights
		/// </summary>
		/// <param name="ActualUser"></param>
		/// <param name="RelatedUser"></param>
		public void SetMemberRights (WebweaverUserClass ActualUser, WebweaverUserClass RelatedUser)
		{
			
            // The parameters hide the ActualUser and RelatedUser fields, which this method leaves
            // unchanged. The rows come from the related user's role, not from the member's role.
            WebweaverResourcesClass ResManager = new WebweaverResourcesClass(typeof(MemberRightsForm));
            this.Text = ResManager.GetString ("Admin.NewMemberRightsForm.TitleMemberRights");
			this.Text = this.Text.Replace ("%1",ActualUser.Login);

			// The %1 placeholder in this label is replaced by the related user's login.
			RelatedToLabel.Text = ResManager.GetString ("Admin.MemberRightsForm.RelatedToLabel.Text");
			RelatedToLabel.Text = RelatedToLabel.Text.Replace ("%1",RelatedUser.Login);
			RelatedToLabel.Visible = true;


			ArrayList MaxRights = new ArrayList ();
            
			for (int i = 0;i<=WebweaverUserClass.MaxBaseRightsArrayList.Count - 1;i++ )
			{
				MaxBaseRightsEntryClass MarxEntry = (MaxBaseRightsEntryClass)WebweaverUserClass.MaxBaseRightsArrayList[i];
				// Matches on RelatedUser.RoleNumber, so the related user's role sets the ceiling
				// for every row.
				if (MarxEntry.type.Equals (RelatedUser.RoleNumber))
				{
					MaxRights = (ArrayList)MarxEntry.MaxBaseRightsArrayList.Clone ();
				}
			}
			//MaxRights enthält nun alle verfügbaren Rechte für den entsprechenden Usertyp

            

			AvaiableRightsList = new ArrayList (MaxRights.Count);

			for ( int i = 0;i<=MaxRights.Count-1;i++)
			{
				string RightsTmpString = (string)MaxRights[i];
                
				RightsFunctionClass StandardRight = new RightsFunctionClass (); //gibt für jedes mögliche Recht einen Eintrag
				if (!RightsTmpString.Contains ("_"))
				{//Defaultname
					StandardRight.FunctionName = RightsTmpString;
				}
				else
				{//Function_write etc
					if (RightsTmpString.Substring (RightsTmpString.LastIndexOf ("_")).Contains ("write")
						|| RightsTmpString.Substring (RightsTmpString.LastIndexOf ("_")).Contains ("admin"))
					{
						StandardRight.FunctionName = RightsTmpString.Substring (0,RightsTmpString.LastIndexOf ("_"));
					}
					else
					{
						StandardRight.FunctionName = RightsTmpString;
					}
				}
				
				
				
				StandardRight.FunctionLabel.Text = StandardRight.FunctionName;
				StandardRight.FunctionGroupBox.Visible = true;

				StandardRight.SetCorrectLabel ();
				
				string FunctionAddition ="";
				//Nun muss der Function der Zugriff zusätzlich auf schrieben oder admin besschränkt werden

				if (RightsTmpString.Contains  ("_"))
				{
					if (RightsTmpString.Substring (RightsTmpString.LastIndexOf ("_")).Contains ("write")
						|| RightsTmpString.Substring (RightsTmpString.LastIndexOf ("_")).Contains ("admin"))
					{
						FunctionAddition = RightsTmpString.Substring (RightsTmpString.LastIndexOf ("_") + 1);
					}
					else
					{
						
					}
				}
				
				StandardRight.MaxPossibleRight = FunctionAddition;
				StandardRight.SetMaxPossibleRight ();

				
				

				AvaiableRightsList.Add (StandardRight);
			}

			
			
	

			// The related user's base rights restrict each row. TestTmpString is the mode for a
			// suffixed entry and the whole entry otherwise: "forum_write" gives name "forum" and
			// test "write", while "forum" or "my_tool" gives the full string for both.
			for (int i = 0;i<=RelatedUser.BaseRights.Count-1;i++)
			{
				
				string TmpString = (string)RelatedUser.BaseRights[i];
				
				string TestTmpString = "";
				//da manchmal baserights oder memberrights read admin write gibt diese auf die bekannte form bringen		

				string FunctionName = "";

				if (!TmpString.Contains  ("_"))
				{
					FunctionName = TmpString;
				}
				else
				{
					if (TmpString.Substring (TmpString.LastIndexOf ("_")).Contains ("write")
						|| TmpString.Substring (TmpString.LastIndexOf ("_")).Contains ("admin"))
					{
						FunctionName = TmpString.Substring (0,TmpString.LastIndexOf ("_"));
					}
					else
					{
						FunctionName = TmpString;
					}
				}

				if (!TmpString.Contains  ("_"))
				{
					TestTmpString = TmpString;
				}
				else
				{
					if (TmpString.Substring (TmpString.LastIndexOf ("_")).Contains ("write")
						|| TmpString.Substring (TmpString.LastIndexOf ("_")).Contains ("admin"))
					{
						TestTmpString = TmpString.Substring (TmpString.LastIndexOf ("_") + 1);
					}
					else
					{
						TestTmpString = TmpString;
					}
				}
				
				
				for (int j = 0;j<=AvaiableRightsList.Count - 1;j++)
				{
					RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[j];

					if (TmpRight.FunctionName.Equals (FunctionName))
					{
						TmpRight.SetDeactivatedRadioButtons  (TestTmpString);
						
					}

				}

			}

			// Runs on every row only after all of the related user's base rights have been
			// applied.
			for (int i = 0;i<=AvaiableRightsList.Count - 1;i++)
			{
				RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[i];
				TmpRight.SetDeactivatedRightsRadioButtons ();
			}


			// Applies the member's own rights. The text after the last underscore is kept as the
			// mode only if it contains admin or write. "news_admin" gives name "news" and mode
			// "admin", while "my_tool" falls back to name "my_tool" and the empty mode.
			for (int i = 0;i<=ActualUser.MemberRights.Count-1;i++)
			{
				string EntryString = ActualUser.MemberRights[i].ToString ();
				
				string RightsMode = "";
				string Functionname = "";

				if (EntryString.Contains  ("_"))
				{
					RightsMode = EntryString.Substring (EntryString.LastIndexOf ("_") + 1);
					if (RightsMode.Contains ("admin") || RightsMode.Contains ("write") )
					{
						Functionname = EntryString.Substring (0,EntryString.LastIndexOf ("_"));
					}
					else
					{
						Functionname = EntryString;
						RightsMode = "";
					}
				}
				else
				{
					Functionname = EntryString;
				}
                
				for (int j = 0;j<=AvaiableRightsList.Count - 1;j++)
				{
					RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[j];

					if (TmpRight.FunctionName.Equals (Functionname))
					{
						TmpRight.ActualSelectedRight = RightsMode;
						// False selects the member-rights behaviour of SetActualRight.
						TmpRight.SetActualRight (false);
					}


				}
                
			}

			// Runs on every row only after the member's rights have been applied.
			for (int i = 0;i<=AvaiableRightsList.Count - 1;i++)
			{
				RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[i];
				TmpRight.SetDeactivatedRight ();
			}

			
			// In this method rows are placed only after their states are set, with the same 60 +
			// 23*i spacing.
			for (int i = 0;i<=AvaiableRightsList.Count - 1;i++)
			{
				RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[i];
				TmpRight.FunctionGroupBox.Location = new System.Drawing.Point (10,20+i*23+40);
				this.Controls.Add (TmpRight.FunctionGroupBox);
							
			}

			Size = new System.Drawing.Size (this.Size.Width, AvaiableRightsList.Count*23+150);
			OKButton.Location = new System.Drawing.Point (69,Size.Height-70);
			DismissButton.Location = new System.Drawing.Point (431,Size.Height-70);

			//Unterschied zwischen den OS
			if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals ("MacOS"))
			{
				DismissButton.Location = new System.Drawing.Point (530,Size.Height-70);
			}

			//falls Member selber keine BaseRights hat
			if (RelatedUser.BaseRights.Count.Equals (0))
			{
				RelatedToLabel.Text = RelatedToLabel.Text + " " + ResManager.GetString ("Admin.MemberRightsForm.RelatedToUserNotAvaiable.Text");

				ActivateLabel.Text = "";
				DeactivateLabel.Text = "";
				WriteLabel.Text = "";
				AdminLabel.Text = "";
				DismissButton.Visible = false;
				this.Size = new System.Drawing.Size (300,150);
				OKButton.Location = new System.Drawing.Point (110,Size.Height-70);
			}

		}

        /// <summary>
        /// Member rights for several users. The related user's role and base rights set up the
        /// rows, and only the first entry of ActualUsersList supplies the current member rights.
        /// </summary>
        public void SetMemberRights(ArrayList ActualUsersList, WebweaverUserClass RelatedUser)
        {

            WebweaverResourcesClass ResManager = new WebweaverResourcesClass(typeof(MemberRightsForm));

            this.Text = ResManager.GetString("Admin.NewMemberRightsForm.TitleMemberRightsSeveralUsers");

            RelatedToLabel.Text = ResManager.GetString("Admin.MemberRightsForm.RelatedToLabel.Text");
            RelatedToLabel.Text = RelatedToLabel.Text.Replace("%1", RelatedUser.Login);
            RelatedToLabel.Visible = true;


            
            ArrayList MaxRights = new ArrayList();

            for (int i = 0; i <= WebweaverUserClass.MaxBaseRightsArrayList.Count - 1; i++)
            {
                MaxBaseRightsEntryClass MarxEntry = (MaxBaseRightsEntryClass)WebweaverUserClass.MaxBaseRightsArrayList[i];
                if (MarxEntry.type.Equals(RelatedUser.RoleNumber))
                {
                    MaxRights = (ArrayList)MarxEntry.MaxBaseRightsArrayList.Clone();
                }
            }
            //MaxRights enthält nun alle verfügbaren Rechte für den entsprechenden Usertyp



            AvaiableRightsList = new ArrayList(MaxRights.Count);

            for (int i = 0; i <= MaxRights.Count - 1; i++)
            {
                string RightsTmpString = (string)MaxRights[i];

                RightsFunctionClass StandardRight = new RightsFunctionClass(true);  //gibt für jedes mögliche Recht einen Eintrag
                if (!RightsTmpString.Contains("_"))
                {//Defaultname
                    StandardRight.FunctionName = RightsTmpString;
                }
                else
                {//Function_write etc
                    if (RightsTmpString.Substring(RightsTmpString.LastIndexOf("_")).Contains("write")
                        || RightsTmpString.Substring(RightsTmpString.LastIndexOf("_")).Contains("admin"))
                    {
                        StandardRight.FunctionName = RightsTmpString.Substring(0, RightsTmpString.LastIndexOf("_"));
                    }
                    else
                    {
                        StandardRight.FunctionName = RightsTmpString;
                    }
                }



                StandardRight.FunctionLabel.Text = StandardRight.FunctionName;
                StandardRight.FunctionGroupBox.Visible = true;

                StandardRight.SetCorrectLabel();

                string FunctionAddition = "";
                //Nun muss der Function der Zugriff zusätzlich auf schrieben oder admin besschränkt werden

                if (RightsTmpString.Contains("_"))
                {
                    if (RightsTmpString.Substring(RightsTmpString.LastIndexOf("_")).Contains("write")
                        || RightsTmpString.Substring(RightsTmpString.LastIndexOf("_")).Contains("admin"))
                    {
                        FunctionAddition = RightsTmpString.Substring(RightsTmpString.LastIndexOf("_") + 1);
                    }
                    else
                    {

                    }
                }

                StandardRight.MaxPossibleRight = FunctionAddition;
                StandardRight.SetMaxPossibleRight();




                AvaiableRightsList.Add(StandardRight);
            }




            for (int i = 0; i <= RelatedUser.BaseRights.Count - 1; i++)
            {

                string TmpString = (string)RelatedUser.BaseRights[i];

                string TestTmpString = "";
                //da manchmal baserights oder memberrights read admin write gibt diese auf die bekannte form bringen		

                string FunctionName = "";

                if (!TmpString.Contains("_"))
                {
                    FunctionName = TmpString;
                }
                else
                {
                    if (TmpString.Substring(TmpString.LastIndexOf("_")).Contains("write")
                        || TmpString.Substring(TmpString.LastIndexOf("_")).Contains("admin"))
                    {
                        FunctionName = TmpString.Substring(0, TmpString.LastIndexOf("_"));
                    }
                    else
                    {
                        FunctionName = TmpString;
                    }
                }

                if (!TmpString.Contains("_"))
                {
                    TestTmpString = TmpString;
                }
                else
                {
                    if (TmpString.Substring(TmpString.LastIndexOf("_")).Contains("write")
                        || TmpString.Substring(TmpString.LastIndexOf("_")).Contains("admin"))
                    {
                        TestTmpString = TmpString.Substring(TmpString.LastIndexOf("_") + 1);
                    }
                    else
                    {
                        TestTmpString = TmpString;
                    }
                }


                for (int j = 0; j <= AvaiableRightsList.Count - 1; j++)
                {
                    RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[j];

                    if (TmpRight.FunctionName.Equals(FunctionName))
                    {
                        TmpRight.SetDeactivatedRadioButtons(TestTmpString);

                    }

                }

            }

            for (int i = 0; i <= AvaiableRightsList.Count - 1; i++)
            {
                RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[i];
                TmpRight.SetDeactivatedRightsRadioButtons();
            }

            // An empty ActualUsersList makes this index access throw ArgumentOutOfRangeException.
            WebweaverUserClass ActualUser = (WebweaverUserClass)ActualUsersList[0];
            for (int i = 0; i <= ActualUser.MemberRights.Count - 1; i++)
            {
                string EntryString = ActualUser.MemberRights[i].ToString();

                string RightsMode = "";
                string Functionname = "";

                if (EntryString.Contains("_"))
                {
                    RightsMode = EntryString.Substring(EntryString.LastIndexOf("_") + 1);
                    if (RightsMode.Contains("admin") || RightsMode.Contains("write"))
                    {
                        Functionname = EntryString.Substring(0, EntryString.LastIndexOf("_"));
                    }
                    else
                    {
                        Functionname = EntryString;
                        RightsMode = "";
                    }
                }
                else
                {
                    Functionname = EntryString;
                }

                for (int j = 0; j <= AvaiableRightsList.Count - 1; j++)
                {
                    RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[j];

                    if (TmpRight.FunctionName.Equals(Functionname))
                    {
                        // As in the several-users base-rights mode, only ActualSelectedRight is
                        // set here. SetActualRight is not called.
                        TmpRight.ActualSelectedRight = RightsMode;
                    }


                }

            }


            for (int i = 0; i <= AvaiableRightsList.Count - 1; i++)
            {
                RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[i];
                TmpRight.FunctionGroupBox.Location = new System.Drawing.Point(10, 20 + i * 23 + 40);
                this.Controls.Add(TmpRight.FunctionGroupBox);

            }

            // Same widening for the no-change column as in the several-users base-rights setup:
            // width plus 106, cancel at x 484, headers shifted by 115 or 110.
            this.Size = new System.Drawing.Size(this.Size.Width + 106, AvaiableRightsList.Count * 23 + 150);
            this.OKButton.Location = new System.Drawing.Point(69, Size.Height - 70);
            this.DismissButton.Location = new System.Drawing.Point(484, Size.Height - 70);
            this.NoChangeLabel.Visible = true;
            this.DeactivateLabel.Location = new System.Drawing.Point(this.DeactivateLabel.Location.X + 115, this.DeactivateLabel.Location.Y);
            this.ActivateLabel.Location = new System.Drawing.Point(this.ActivateLabel.Location.X + 110, this.ActivateLabel.Location.Y);
            this.WriteLabel.Location = new System.Drawing.Point(this.WriteLabel.Location.X + 110, this.WriteLabel.Location.Y);
            this.AdminLabel.Location = new System.Drawing.Point(this.AdminLabel.Location.X + 110, this.AdminLabel.Location.Y);

            //Unterschied zwischen den OS
            if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals ("MacOS"))
            {
                DismissButton.Location = new System.Drawing.Point (530,Size.Height-70);
            }

            //falls Member selber keine BaseRights hat
            if (RelatedUser.BaseRights.Count.Equals(0))
            {
                // This runs after the widening above, so the 300 by 150 size replaces it.
                RelatedToLabel.Text = RelatedToLabel.Text + " " + ResManager.GetString("Admin.MemberRightsForm.RelatedToUserNotAvaiable.Text");

                ActivateLabel.Text = "";
                DeactivateLabel.Text = "";
                WriteLabel.Text = "";
                AdminLabel.Text = "";
                DismissButton.Visible = false;

                this.Size = new System.Drawing.Size(300, 150);
                OKButton.Location = new System.Drawing.Point(110, Size.Height - 70);
            }

        }

		private void RadioButton1CheckedChanged(object sender, System.EventArgs e)
		{
			
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose. The base class is
			// disposed in both cases.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Builds the fixed layout with German default texts, which the constructor then replaces.
		/// AcceptButton and CancelButton bind Enter to OK and Escape to the dismiss button, and the
		/// dismiss button also carries DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent() {
			this.FunctionGroupBox = new System.Windows.Forms.GroupBox();
			this.FunctionLabel = new System.Windows.Forms.Label();
			this.FunctionAdminRadioButton = new System.Windows.Forms.RadioButton();
			this.FunctionWriteRadioButton = new System.Windows.Forms.RadioButton();
			this.FunctionActiveRadioButton = new System.Windows.Forms.RadioButton();
			this.FunctionDeactivatedRadioButton = new System.Windows.Forms.RadioButton();
			this.DismissButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.DeactivateLabel = new System.Windows.Forms.Label();
			this.ActivateLabel = new System.Windows.Forms.Label();
			this.WriteLabel = new System.Windows.Forms.Label();
			this.AdminLabel = new System.Windows.Forms.Label();
			this.RelatedToLabel = new System.Windows.Forms.Label();
			this.NoChangeLabel = new System.Windows.Forms.Label();
			this.FunctionGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// FunctionGroupBox
			// 
			this.FunctionGroupBox.Controls.Add(this.FunctionLabel);
			this.FunctionGroupBox.Controls.Add(this.FunctionAdminRadioButton);
			this.FunctionGroupBox.Controls.Add(this.FunctionWriteRadioButton);
			this.FunctionGroupBox.Controls.Add(this.FunctionActiveRadioButton);
			this.FunctionGroupBox.Controls.Add(this.FunctionDeactivatedRadioButton);
			this.FunctionGroupBox.Location = new System.Drawing.Point(12, 12);
			this.FunctionGroupBox.Name = "FunctionGroupBox";
			this.FunctionGroupBox.Size = new System.Drawing.Size(569, 34);
			this.FunctionGroupBox.TabIndex = 0;
			this.FunctionGroupBox.TabStop = false;
			this.FunctionGroupBox.Visible = false;
			// 
			// FunctionLabel
			// 
			this.FunctionLabel.Location = new System.Drawing.Point(6, 7);
			this.FunctionLabel.Name = "FunctionLabel";
			this.FunctionLabel.Size = new System.Drawing.Size(121, 23);
			this.FunctionLabel.TabIndex = 4;
			this.FunctionLabel.Text = "label1";
			this.FunctionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FunctionAdminRadioButton
			// 
			this.FunctionAdminRadioButton.Location = new System.Drawing.Point(451, 9);
			this.FunctionAdminRadioButton.Name = "FunctionAdminRadioButton";
			this.FunctionAdminRadioButton.Size = new System.Drawing.Size(100, 21);
			this.FunctionAdminRadioButton.TabIndex = 3;
			this.FunctionAdminRadioButton.TabStop = true;
			this.FunctionAdminRadioButton.Text = "Admin";
			this.FunctionAdminRadioButton.UseVisualStyleBackColor = true;
			// 
			// FunctionWriteRadioButton
			// 
			this.FunctionWriteRadioButton.Location = new System.Drawing.Point(239, 9);
			this.FunctionWriteRadioButton.Name = "FunctionWriteRadioButton";
			this.FunctionWriteRadioButton.Size = new System.Drawing.Size(100, 21);
			this.FunctionWriteRadioButton.TabIndex = 2;
			this.FunctionWriteRadioButton.TabStop = true;
			this.FunctionWriteRadioButton.Text = "Schreiben";
			this.FunctionWriteRadioButton.UseVisualStyleBackColor = true;
			// 
			// FunctionActiveRadioButton
			// 
			this.FunctionActiveRadioButton.Location = new System.Drawing.Point(345, 9);
			this.FunctionActiveRadioButton.Name = "FunctionActiveRadioButton";
			this.FunctionActiveRadioButton.Size = new System.Drawing.Size(100, 21);
			this.FunctionActiveRadioButton.TabIndex = 1;
			this.FunctionActiveRadioButton.TabStop = true;
			this.FunctionActiveRadioButton.Text = "Aktiv";
			this.FunctionActiveRadioButton.UseVisualStyleBackColor = true;
			// 
			// FunctionDeactivatedRadioButton
			// 
			this.FunctionDeactivatedRadioButton.Location = new System.Drawing.Point(133, 9);
			this.FunctionDeactivatedRadioButton.Name = "FunctionDeactivatedRadioButton";
			this.FunctionDeactivatedRadioButton.Size = new System.Drawing.Size(100, 21);
			this.FunctionDeactivatedRadioButton.TabIndex = 0;
			this.FunctionDeactivatedRadioButton.TabStop = true;
			this.FunctionDeactivatedRadioButton.Text = "Deaktiviert";
			this.FunctionDeactivatedRadioButton.UseVisualStyleBackColor = true;
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(488, 344);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(75, 23);
			this.DismissButton.TabIndex = 2;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(69, 344);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DeactivateLabel
			// 
			this.DeactivateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DeactivateLabel.Location = new System.Drawing.Point(149, 35);
			this.DeactivateLabel.Name = "DeactivateLabel";
			this.DeactivateLabel.Size = new System.Drawing.Size(100, 23);
			this.DeactivateLabel.TabIndex = 3;
			this.DeactivateLabel.Text = "Deaktiviert";
			this.DeactivateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ActivateLabel
			// 
			this.ActivateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ActivateLabel.Location = new System.Drawing.Point(255, 35);
			this.ActivateLabel.Name = "ActivateLabel";
			this.ActivateLabel.Size = new System.Drawing.Size(100, 23);
			this.ActivateLabel.TabIndex = 4;
			this.ActivateLabel.Text = "Aktiviert";
			this.ActivateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// WriteLabel
			// 
			this.WriteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.WriteLabel.Location = new System.Drawing.Point(361, 35);
			this.WriteLabel.Name = "WriteLabel";
			this.WriteLabel.Size = new System.Drawing.Size(100, 23);
			this.WriteLabel.TabIndex = 5;
			this.WriteLabel.Text = "Schreiben";
			this.WriteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// AdminLabel
			// 
			this.AdminLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AdminLabel.Location = new System.Drawing.Point(465, 35);
			this.AdminLabel.Name = "AdminLabel";
			this.AdminLabel.Size = new System.Drawing.Size(100, 23);
			this.AdminLabel.TabIndex = 6;
			this.AdminLabel.Text = "Administration";
			this.AdminLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// RelatedToLabel
			// 
			this.RelatedToLabel.Location = new System.Drawing.Point(31, 9);
			this.RelatedToLabel.Name = "RelatedToLabel";
			this.RelatedToLabel.Size = new System.Drawing.Size(503, 23);
			this.RelatedToLabel.TabIndex = 7;
			this.RelatedToLabel.Text = "Bezogen auf";
			this.RelatedToLabel.Visible = false;
			// 
			// NoChangeLabel
			// 
			this.NoChangeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.NoChangeLabel.Location = new System.Drawing.Point(160, 35);
			this.NoChangeLabel.Name = "NoChangeLabel";
			this.NoChangeLabel.Size = new System.Drawing.Size(100, 23);
			this.NoChangeLabel.TabIndex = 8;
			this.NoChangeLabel.Text = "Unverändert";
			this.NoChangeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.NoChangeLabel.Visible = false;
			// 
			// MemberRightsForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(564, 361);
			this.Controls.Add(this.NoChangeLabel);
			this.Controls.Add(this.RelatedToLabel);
			this.Controls.Add(this.AdminLabel);
			this.Controls.Add(this.WriteLabel);
			this.Controls.Add(this.ActivateLabel);
			this.Controls.Add(this.DeactivateLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MemberRightsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mitgliederrechte";
			this.Load += new System.EventHandler(this.MemberRightsFormLoad);
			this.FunctionGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		void MemberRightsFormLoad(object sender, System.EventArgs e)
		{
			
		}
		/// <summary>
		/// Collects the checked state of every row into NewSetRights. The dialog stays open if
		/// every row is deactivated, or if the admin row is deactivated for an institution member.
		/// </summary>
		void OKButtonClick(object sender, System.EventArgs e)
        {
            bool IsAnAdminNEWup = false;
            int DeactivatedCounter = 0;

            WebweaverResourcesClass ResManager = new WebweaverResourcesClass(typeof(MemberRightsForm));

            // With no rows the dialog closes with OK and NewSetRights is left as it was, not
            // cleared.
            if (AvaiableRightsList.Count.Equals(0)) //falls die Dialoge öffnen ohne auf einen Zugriff warten zu müssen
            {
                IsInstituiton = false;
                this.DialogResult = DialogResult.OK;
                this.Hide();
            }
            else
            {
                // Cleared first, so a second click after a refusal does not add duplicate entries.
                NewSetRights.Clear();
                for (int i = 0; i <= AvaiableRightsList.Count - 1; i++)
                {
                    RightsFunctionClass TmpRight = (RightsFunctionClass)AvaiableRightsList[i];
                    if (TmpRight.FunctionActiveRadioButton.Checked.Equals(true))
                    {
                        // Active is recorded as the bare function name, and write and admin append
                        // "_write" or "_admin".
                        NewSetRights.Add(TmpRight.FunctionName);
                    }

                    if (TmpRight.FunctionWriteRadioButton.Checked.Equals(true))
                    {
                        NewSetRights.Add(TmpRight.FunctionName + "_write");
                    }

                    if (TmpRight.FunctionAdminRadioButton.Checked.Equals(true))
                    {
                        NewSetRights.Add(TmpRight.FunctionName + "_admin");
                    }

                    if (TmpRight.FunctionDeactivatedRadioButton.Checked.Equals(true))
                    {
                        // Only a row named exactly "admin" counts, and only while the static
                        // institution flag is true.
                        if(TmpRight.FunctionName.Equals("admin") && IsInstituiton.Equals (true))
                        {
                            IsAnAdminNEWup = true;
                        }
                        // Deactivated rows add no entry to NewSetRights. They are only counted for
                        // the check below.
                        DeactivatedCounter = DeactivatedCounter + 1;
                    }

                    // If reading the no-change button throws, the exception is swallowed and the
                    // row adds no "_nochange" entry.
                    try
                    {
                        if (TmpRight.FunctionNoChangeRadioButton.Checked.Equals(true))
                        {
                            NewSetRights.Add(TmpRight.FunctionName + "_nochange");
                        }
                    }
                    catch (Exception)
                    {
                    }

                }


                // Refuses a selection in which every row is deactivated. With 4 rows all
                // deactivated the counter reaches 4 and the message shows. A row left on "no
                // change" is not counted, so such a selection passes.
                if (DeactivatedCounter.Equals(AvaiableRightsList.Count))
                {
                    MessageBox.Show(ResManager.GetString("Admin.MemberRightsForm.NotAllRightsCanBeDeactivated.Text"), ResManager.GetString("Admin.MemberRightsForm.NotAllRightsCanBeDeactivated.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Setting None keeps the modal dialog open after the OK click; returning here
                    // leaves NewSetRights filled, and a second click collects it anew.
                    DialogResult = DialogResult.None;
                    return;
                }

                // The warning text is skipped when the title contains the import-user marker, but
                // DialogResult is set to None either way, so the dialog stays open.
                if (IsAnAdminNEWup.Equals(true))
                {
                    if (!this.Text.Contains (ResManager.GetString("Admin.NewImportUsersNameInRightsDialog.Text")))
                    {
                        MessageBox.Show(ResManager.GetString("Admin.MemberRightsForm.AdminBaseRightChangeWarningInInstitution.Text"), ResManager.GetString("Admin.MemberRightsForm.AdminBaseRightChangeWarningInInstitution.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    DialogResult = DialogResult.None;
                }
                else
                {
                    // The flag is cleared only on this successful path, so a refused OK keeps it
                    // for the next attempt.
                    IsInstituiton = false;
                    DialogResult = DialogResult.OK;
                    this.Hide();
                }
            }
        }
		void DismissButtonClick(object sender, System.EventArgs e)
		{
		
			// Cancelling also clears the static flag, so the next dialog starts with it false.
			IsInstituiton = false;

			DialogResult = DialogResult.Cancel;
			this.Hide();
		}

	}
}
