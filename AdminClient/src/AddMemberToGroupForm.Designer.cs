#pragma warning disable 1591

namespace AdminClient
{
	public class AddMemberToGroupForm: System.Windows.Forms.Form
	{
		public System.Windows.Forms.ListViewItem NewListViewItem;

		public WebweaverUserClass NewMember;

		private System.Windows.Forms.Button DismissButton;

		private System.Windows.Forms.Button OKButton;

		private System.Windows.Forms.TextBox NewMemberNameTextBox;

		private System.Windows.Forms.GroupBox AddMemberGroupBox;

		private string GroupLogin = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		
		public AddMemberToGroupForm(string Login)
		{
			this.InitializeComponent();

			
			Webweaver.WebweaverResourcesClass resources = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.AddMemberToGroupForm));
			this.AddMemberGroupBox.Text = resources.GetString("Admin.AddMemberToGroupForm.AddMemberGroupBox.Text");
			this.OKButton.Text = resources.GetString("Admin.AddMemberToGroupForm.OkButton.Text");
			this.DismissButton.Text = resources.GetString("DismissButton.Text");
			this.Text = resources.GetString("Admin.AddMemberToGroupFormTitle.Text");

			this.GroupLogin = Login;
		}

		private void OKButtonClick(object sender, System.EventArgs e)
		{
			Webweaver.WebweaverResourcesClass resources = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.AddMemberToGroupForm));

			if(this.NewMemberNameTextBox.Text.Equals(""))
			{
				this.DialogResult = System.Windows.Forms.DialogResult.None;
			}
			else
			{
				// prüfen ob richtige login eingegeben
				if(this.IsEmail(this.NewMemberNameTextBox.Text).Equals(true) == false)
				{				
					System.Windows.Forms.MessageBox.Show(resources.GetString("NewProfileDialog.NoCorrectLogin.Text"), resources.GetString("NewProfileDialog.NoCorrectLogin.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					// dialog nicht schliessen
					this.DialogResult = System.Windows.Forms.DialogResult.None;
				}
				else
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

					Webweaver.HandleWebWeaverWebServiceResponseClass resultHashTable = null;

					try
					{				
						string[][][] RequestHashTable = null;

						// Auf Array bilden
						RequestHashTable = new string[4][][];
					
						RequestHashTable[0] = new string[2][];
						RequestHashTable[1] = new string[2][];					
						RequestHashTable[2] = new string[3][];
						RequestHashTable[3] = new string[2][];					
					
						RequestHashTable[0][0] = new string[2];
						RequestHashTable[0][0][0] = "method";
						RequestHashTable[0][0][1] = "set_session";

						RequestHashTable[0][1] = new string[2];
						RequestHashTable[0][1][0] = "session_id";
						RequestHashTable[0][1][1] = global::Webweaver.MainForm.WebweaverConfiguration.SessionId;

						RequestHashTable[1][0] = new string[2];
						RequestHashTable[1][0][0] = "method";
						RequestHashTable[1][0][1] = "set_options";

						RequestHashTable[1][1] = new string[2];
						RequestHashTable[1][1][0] = "output";
						RequestHashTable[1][1][1] = "serialized";
					
						RequestHashTable[2][0] = new string[2];
						RequestHashTable[2][0][0] = "method";
						RequestHashTable[2][0][1] = "set_focus";

						RequestHashTable[2][1] = new string[2];
						RequestHashTable[2][1][0] = "login";
						RequestHashTable[2][1][1] = this.GroupLogin;

						RequestHashTable[2][2] = new string[2];
						RequestHashTable[2][2][0] = "object";
						RequestHashTable[2][2][1] = "administration";
					
						RequestHashTable[3][0] = new string[2];
						RequestHashTable[3][0][0] = "method";
						RequestHashTable[3][0][1] = "join_user";

						RequestHashTable[3][1] = new string[2];
						RequestHashTable[3][1][0] = "login";
						RequestHashTable[3][1][1] = this.NewMemberNameTextBox.Text;
												
						Webweaver.WebServiceCallerClass webServiceCaller = new Webweaver.WebServiceCallerClass();

						resultHashTable = new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(RequestHashTable));
				
						if(resultHashTable.GetParameterValueFromHashTable("result").Equals(true))
						{
							string webweaverSessionId = (string)resultHashTable.GetParameterValueFromHashTable("session_id");
							
							// sessionId in Config schreiben
							Webweaver.MainForm.WebweaverConfiguration.SessionId = webweaverSessionId;

							string UserKey = null;

							// die richtige indexzahl finden
							for(int j = 0; j <= 20; j = j + 1)
							{								
								try
								{	
									if(resultHashTable.GetParameterValueFromHashTable("user_"+j).GetType().ToString() == "System.Collections.Hashtable")
									{							
										UserKey = "user_"+j;
									}
								}
								catch(System.Exception)
								{
								}
							}


							System.Collections.Hashtable user = (System.Collections.Hashtable)resultHashTable.GetParameterValueFromHashTable(UserKey);					

							this.NewMember = new WebweaverUserClass(user);						
							
							this.NewMember.MemberRights = (System.Collections.ArrayList)user[ "member_rights" ];

							// neuer WebweaverUser kommt ins listview
							string[] listViewItem = {this.NewMember.FullName, this.NewMember.Login, this.NewMember.Role};				
							this.NewListViewItem = new System.Windows.Forms.ListViewItem(listViewItem);											
						}
						else
						{
							if(resultHashTable.GetParameterValueFromHashTable("result").Equals("RETRY"))
							{
								// dialog offen lassen, OK schickt das ganze nochmal
								System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
								this.DialogResult = System.Windows.Forms.DialogResult.None;
								return;
							}
							else
							{									
								System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
								string errorString = (string)resultHashTable.GetParameterValueFromHashTable("error");
								System.Windows.Forms.MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(errorString), resources.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);	
							
								this.DialogResult = System.Windows.Forms.DialogResult.Abort;
							}
						}
					}
					catch(System.Exception)
					{
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
						System.Windows.Forms.MessageBox.Show( resources.GetString("Admin.ConnectionFailure.Text"), resources.GetString("Admin.ConnectionFailure.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}

					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
					this.Close();
				}
			}
		}

		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		public bool IsEmail(string text)
		{
			string strReg = @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*\z";
			System.Text.RegularExpressions.Match BasicMatch = System.Text.RegularExpressions.Regex.Match(text, strReg);
			return BasicMatch.Success ;
		}
		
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

		#region Vom Windows Form-Designer generierter Code

		private void InitializeComponent()
		{
			this.AddMemberGroupBox = new System.Windows.Forms.GroupBox();
			this.NewMemberNameTextBox = new System.Windows.Forms.TextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.AddMemberGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// AddMemberGroupBox
			// 
			this.AddMemberGroupBox.Controls.Add(this.NewMemberNameTextBox);
			this.AddMemberGroupBox.Location = new System.Drawing.Point(12, 12);
			this.AddMemberGroupBox.Name = "AddMemberGroupBox";
			this.AddMemberGroupBox.Size = new System.Drawing.Size(355, 52);
			this.AddMemberGroupBox.TabIndex = 0;
			this.AddMemberGroupBox.TabStop = false;
			this.AddMemberGroupBox.Text = "Login zur Gruppe hinzufügen";
			// 
			// NewMemberNameTextBox
			// 
			this.NewMemberNameTextBox.Location = new System.Drawing.Point(6, 19);
			this.NewMemberNameTextBox.Name = "NewMemberNameTextBox";
			this.NewMemberNameTextBox.Size = new System.Drawing.Size(343, 20);
			this.NewMemberNameTextBox.TabIndex = 0;
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(53, 77);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(94, 23);
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(236, 77);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(94, 23);
			this.DismissButton.TabIndex = 2;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// AddMemberToGroupForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(379, 112);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.AddMemberGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddMemberToGroupForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AddMemberToGroupForm";
			this.AddMemberGroupBox.ResumeLayout(false);
			this.AddMemberGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
#pragma warning restore 1591
