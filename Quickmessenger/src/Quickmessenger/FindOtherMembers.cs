/*
 * A dialog for choosing a login, listing the members that belong to it and then either adding the
 * selected members to the messenger contact list or sending one message to all of them. The
 * constructor fills the login combo box. Choosing a login loads every user for it into
 * allUsersList, either from the web service or from the session's received user list. The online
 * checkbox then filters that list locally. Sending cleans up the text and hands it to a background
 * thread. Adding calls the web service for each user and updates the shared session lists. All
 * three web service calls repeat a RETRY once through Again and the shared retrying flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using static PriveTix.ConfigurationClass;
using MideTec;
using PriveTix;
using TestNotifyWindow;
using Plugin;
using System.Threading;

namespace Quickmessenger {

	public class FindOtherMembers : Form {

		#region dispiose

		private IContainer components;
		private TextBox MessageTextBox;
		private GroupBox MessageGroupBox;
		private Button DismissButton;
		private GroupBox LoginGroupBox;
		private ComboBox LoginComboBox;
		private Button SendMessageButton;
		private Button AddToMessengerMemberListButton;
		private ListBox MemberListBox;
		private CheckBox ShowOnlyOnlineCheckBox;
		private GroupBox MemberListGroupBox;
	  private List<QuickMessengerUser> allUsersList;
	  private bool retrying;
		/// <summary>
		/// Disposes the container of designer components only when called from Dispose(), not from
		/// the finalizer, then lets the base form release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion


		/// <summary>
		/// Builds the fixed layout with German default texts; the constructor replaces every
		/// visible text with a resource string. MemberListBox uses MultiSimple, so each click
		/// toggles one entry and several members can be selected for a group message.
		/// </summary>
		private void InitializeComponent() {
			this.LoginGroupBox = new System.Windows.Forms.GroupBox();
			this.LoginComboBox = new System.Windows.Forms.ComboBox();
			this.MemberListGroupBox = new System.Windows.Forms.GroupBox();
			this.ShowOnlyOnlineCheckBox = new System.Windows.Forms.CheckBox();
			this.MemberListBox = new System.Windows.Forms.ListBox();
			this.AddToMessengerMemberListButton = new System.Windows.Forms.Button();
			this.SendMessageButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.MessageGroupBox = new System.Windows.Forms.GroupBox();
			this.MessageTextBox = new System.Windows.Forms.TextBox();
			this.LoginGroupBox.SuspendLayout();
			this.MemberListGroupBox.SuspendLayout();
			this.MessageGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// LoginGroupBox
			// 
			this.LoginGroupBox.Controls.Add( this.LoginComboBox );
			this.LoginGroupBox.Location = new System.Drawing.Point( 12, 12 );
			this.LoginGroupBox.Name = "LoginGroupBox";
			this.LoginGroupBox.Size = new System.Drawing.Size( 390, 52 );
			this.LoginGroupBox.TabIndex = 0;
			this.LoginGroupBox.TabStop = false;
			// 
			// LoginComboBox
			// 
			this.LoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LoginComboBox.FormattingEnabled = true;
			this.LoginComboBox.Location = new System.Drawing.Point( 6, 19 );
			this.LoginComboBox.Name = "LoginComboBox";
			this.LoginComboBox.Size = new System.Drawing.Size( 378, 21 );
			this.LoginComboBox.Sorted = true;
			this.LoginComboBox.TabIndex = 0;
			this.LoginComboBox.SelectedIndexChanged += new System.EventHandler( this.LoginComboBoxSelectedIndexChanged );
			// 
			// MemberListGroupBox
			// 
			this.MemberListGroupBox.Controls.Add( this.ShowOnlyOnlineCheckBox );
			this.MemberListGroupBox.Controls.Add( this.MemberListBox );
			this.MemberListGroupBox.Location = new System.Drawing.Point( 12, 70 );
			this.MemberListGroupBox.Name = "MemberListGroupBox";
			this.MemberListGroupBox.Size = new System.Drawing.Size( 390, 290 );
			this.MemberListGroupBox.TabIndex = 1;
			this.MemberListGroupBox.TabStop = false;
			this.MemberListGroupBox.Text = "Mitglieder auswählen";
			// 
			// ShowOnlyOnlineCheckBox
			// 
			this.ShowOnlyOnlineCheckBox.Checked = true;
			this.ShowOnlyOnlineCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ShowOnlyOnlineCheckBox.Location = new System.Drawing.Point( 6, 264 );
			this.ShowOnlyOnlineCheckBox.Name = "ShowOnlyOnlineCheckBox";
			this.ShowOnlyOnlineCheckBox.Size = new System.Drawing.Size( 371, 24 );
			this.ShowOnlyOnlineCheckBox.TabIndex = 2;
			this.ShowOnlyOnlineCheckBox.Text = "nur Mitglieder anzeigen die online sind";
			this.ShowOnlyOnlineCheckBox.UseVisualStyleBackColor = true;
			this.ShowOnlyOnlineCheckBox.CheckedChanged += new System.EventHandler( this.ShowOnlyOnlineCheckBoxCheckedChanged );
			// 
			// MemberListBox
			// 
			this.MemberListBox.FormattingEnabled = true;
			this.MemberListBox.Location = new System.Drawing.Point( 6, 19 );
			this.MemberListBox.Name = "MemberListBox";
			this.MemberListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.MemberListBox.Size = new System.Drawing.Size( 378, 238 );
			this.MemberListBox.Sorted = true;
			this.MemberListBox.TabIndex = 1;
			this.MemberListBox.SelectedIndexChanged += new System.EventHandler( this.MemberListBoxSelectedIndexChanged );
			// 
			// AddToMessengerMemberListButton
			// 
			this.AddToMessengerMemberListButton.Enabled = false;
			this.AddToMessengerMemberListButton.Location = new System.Drawing.Point( 12, 454 );
			this.AddToMessengerMemberListButton.Name = "AddToMessengerMemberListButton";
			this.AddToMessengerMemberListButton.Size = new System.Drawing.Size( 153, 23 );
			this.AddToMessengerMemberListButton.TabIndex = 3;
			this.AddToMessengerMemberListButton.Text = "Kontakt hinzufügen";
			this.AddToMessengerMemberListButton.UseVisualStyleBackColor = true;
			this.AddToMessengerMemberListButton.Click += new System.EventHandler( this.AddToMessengerMemberListButtonClick );
			// 
			// SendMessageButton
			// 
			this.SendMessageButton.Location = new System.Drawing.Point( 171, 454 );
			this.SendMessageButton.Name = "SendMessageButton";
			this.SendMessageButton.Size = new System.Drawing.Size( 125, 23 );
			this.SendMessageButton.TabIndex = 4;
			this.SendMessageButton.Text = "Message senden";
			this.SendMessageButton.UseVisualStyleBackColor = true;
			this.SendMessageButton.Click += new System.EventHandler( this.SendMessageButtonClick );
			// 
			// DismissButton
			// 
			this.DismissButton.Location = new System.Drawing.Point( 302, 454 );
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size( 100, 23 );
			this.DismissButton.TabIndex = 5;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler( this.DismissButtonClick );
			// 
			// MessageGroupBox
			// 
			this.MessageGroupBox.Controls.Add( this.MessageTextBox );
			this.MessageGroupBox.Location = new System.Drawing.Point( 12, 364 );
			this.MessageGroupBox.Name = "MessageGroupBox";
			this.MessageGroupBox.Size = new System.Drawing.Size( 390, 84 );
			this.MessageGroupBox.TabIndex = 2;
			this.MessageGroupBox.TabStop = false;
			this.MessageGroupBox.Text = "Nachricht";
			// 
			// MessageTextBox
			// 
			this.MessageTextBox.Location = new System.Drawing.Point( 6, 19 );
			this.MessageTextBox.Multiline = true;
			this.MessageTextBox.Name = "MessageTextBox";
			this.MessageTextBox.Size = new System.Drawing.Size( 378, 59 );
			this.MessageTextBox.TabIndex = 0;
			// 
			// FindOtherMembers
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 411, 487 );
			this.Controls.Add( this.MessageGroupBox );
			this.Controls.Add( this.DismissButton );
			this.Controls.Add( this.SendMessageButton );
			this.Controls.Add( this.AddToMessengerMemberListButton );
			this.Controls.Add( this.MemberListGroupBox );
			this.Controls.Add( this.LoginGroupBox );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindOtherMembersForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mitglieder auswählen";
			this.LoginGroupBox.ResumeLayout( false );
			this.MemberListGroupBox.ResumeLayout( false );
			this.MessageGroupBox.ResumeLayout( false );
			this.MessageGroupBox.PerformLayout();
			this.ResumeLayout( false );
		}
	
		/// <summary>
		/// Builds the form, localizes its texts, fills the login combo box, wires the keyboard
		/// handlers and places the form over the messenger dialog.
		/// </summary>
		public FindOtherMembers() {

			AutoScaleMode = AutoScaleMode.Dpi;

			InitializeComponent();

			AddToMessengerMemberListButton.Text	= WebweaverResources.GetString( "Messenger.FindOtherMembersForm.AddToMessengerMemberListButton.Text2" );
			DismissButton.Text									= WebweaverResources.GetString( "DismissButton.Text" );
			MemberListGroupBox.Text							= WebweaverResources.GetString( "Messenger.FindOtherMembers.MemberListGroupBox.Text" );
			MessageGroupBox.Text								= WebweaverResources.GetString( "Messenger.FindOtherMembersForm.MessageGroupBox.Text" );
			SendMessageButton.Text							= WebweaverResources.GetString( "Messenger.FindOtherMembersForm.SendMessageButton.Text" );
			ShowOnlyOnlineCheckBox.Text					= WebweaverResources.GetString( "Messenger.FindOtherMembersForm.ShowOnlyOnlineCheckBox.Text" );
			Text																= WebweaverResources.GetString( "Messenger.FindOtherMembersFormTitle.Text" );

		  // An entry is offered only if it has at least one member right and one base right that
		  // start with "members". The Contains check keeps each entry once, because two matching
		  // member rights times one matching base right would otherwise add it twice.
		  foreach ( MemberOfInstitutionEntry inst in WebweaverConfiguration.memberOfInstitutionsList ) {
		    foreach ( string right in inst.MemberRights ) {
		      if ( right.StartsWith( "members" ) ) {
		        foreach ( string baseRight in inst.BaseRights ) {
		          if ( baseRight.StartsWith( "members" ) ) {
		            if ( !LoginComboBox.Items.Contains( inst ) ) {
		              LoginComboBox.Items.Add( inst );
		            } // if
		          } // if
		        } // foreach
		      } // if
		    } // foreach
		  } // foreach

			// An entry for the user's own login, so its members can be listed from the local
			// session list instead of the web service.
			MemberOfInstitutionEntry selfInst = new MemberOfInstitutionEntry();
			selfInst.Login									= WebweaverConfiguration.username;
			selfInst.FullName								= WebweaverConfiguration.userNameInReality;

			// Math.Min puts the own entry at index 1 when the list has entries and at index 0 when
			// it is empty, so the insert never goes past the end of the list.
			LoginComboBox.Items.Insert( Math.Min( 1, LoginComboBox.Items.Count ), selfInst );
			// Sorting is switched off before the placeholder text is inserted, so it stays at
			// index 0 and is not moved into alphabetical order.
			LoginComboBox.Sorted								= false;

		  LoginComboBox.Items.Insert( 0, WebweaverResources.GetString( "Messenger.FindOtherMembersForm.SelectText.Text" ) );
		  // Selecting index 0 raises LoginComboBoxSelectedIndexChanged, which disables the
		  // checkbox and the text box until a real login is chosen. This also keeps the online
		  // filter from running while allUsersList is still null.
		  LoginComboBox.SelectedIndex					= 0;

			MemberListBox.KeyDown						 += new KeyEventHandler( MemberListboxKeyDown );
			MessageTextBox.KeyDown					 += new KeyEventHandler( MessageTextBoxKeyDown );
			MessageTextBox.TextChanged			 += new EventHandler( MessageBoxTextChanged );

			// Owner must be set before CenterOnParent, because that method reads the owner's
			// location and size.
			Owner														= PluginClass.QuickMessengerDialog;
			CenterOnParent( Owner );

		}

	  /// <summary>
	  /// Asks the web service for every user under currentLogin, using a four-section request with
	  /// a "members" focus, method get_users and only_online set to "1" or "0". It returns the
	  /// users read so far. The list is empty when the call fails or is answered with ERROR, FATAL
	  /// or an unknown result.
	  /// </summary>
	  private List<QuickMessengerUser> GetMemberList( string currentLogin, bool onlyOnline ) {
			List<QuickMessengerUser> result		  = new List<QuickMessengerUser>();

	    Cursor												= Cursors.WaitCursor;
	    try {

        string[][][] sendArray								= new string[4][][];

        sendArray[0]										= DataTypes.SetSession( WebweaverConfiguration.sessionId );
        sendArray[1]										= DataTypes.SetOptions( string.Empty );
        sendArray[2]										= DataTypes.SetFocus( "members", currentLogin );
        sendArray[3]										= new string[2][];

        sendArray[3][0]										= new string[2] { "method", "get_users" };
        sendArray[3][1]										= new string[2] { "only_online", onlyOnline ? "1": "0"  };

        WebServiceCaller webServiceCaller					= new WebServiceCaller();
        HandleWebWeaverWebServiceResponse response			= new HandleWebWeaverWebServiceResponse( webServiceCaller.RequestFunctionFromWebServiceResultObject( sendArray ) );
      
        // A successful answer also carries a new session id. It must be stored, because every
        // later request is sent with WebweaverConfiguration.sessionId.
        if ( response.GetParameterBoolFromHashTable( "result" ) ) {
          WebweaverConfiguration.sessionId					= (string) response.GetParameterValueFromHashTable( "session_id" );
          foreach ( Hashtable userHash in (ArrayList) response.GetParameterValueFromHashTable( "users" ) ) {
            // A user entry whose login, name_hr or is_online key cannot be read throws here and is
            // skipped, so the rest of the list is still returned.
            try {
              QuickMessengerUser user							=  new QuickMessengerUser();

              user.Login										= userHash["login"].ToString();
              user.RealUserName								= userHash["name_hr"].ToString() ;
              // Any value other than "0" counts as online here, while AddNewMember counts only "1"
              // as online.
              user.IsOnline									= userHash["is_online"].ToString() == "0" ? false : true;			//Write to list

              result.Add( user );
            } catch ( Exception ) {
            }
          }
        } else {
          WebweaverConfiguration.sessionId					= (string) response.GetParameterValueFromHashTable( "session_id" );
        // The cursor is reset before a repeat, because the repeated call sets the wait cursor
        // again itself.
        Cursor											= Cursors.Default;

        if ( ( response.GetParameterValueFromHashTable( "result" ).ToString() == "RETRY" ||
            response.GetParameterValueFromHashTable( "result" ).ToString() == "RESUME" ) && !retrying ) {
          // RETRY and RESUME repeat the whole request once with the same arguments.
          return Again( () => GetMemberList( currentLogin, onlyOnline ) );
        } else if ( response.GetParameterValueFromHashTable( "result" ).ToString() == "ERROR" ||
            response.GetParameterValueFromHashTable( "result" ).ToString() == "FATAL" ) {
          MessageBox.Show( WebweaverErrorMessages.GetErrorMessage( (string) response.GetParameterValueFromHashTable( "error" ) ),
              WebweaverResources.GetString( "Messenger.ConnectionFailure.Title" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
        } // if
      
      } // if

      } catch ( Exception ) {
        Cursor												= Cursors.Default;
        // Any exception during the request or the parsing ends up here. The caller then gets the
        // users collected so far, usually none.
        MessageBox.Show( WebweaverResources.GetString( "Admin.ConnectionFailure.Text" ),
                  WebweaverResources.GetString( "Admin.ConnectionFailure.Title" ), 
                  MessageBoxButtons.OK, MessageBoxIcon.Error );
			} // try

      Cursor												= Cursors.Default;
      return result;

		}		

		/// <summary>
		/// Hides the form instead of closing it, so the instance and its state stay available.
		/// DoEvents processes the pending window messages so the form disappears before the handler
		/// returns.
		/// </summary>
		private void OKButtonClick( object sender, EventArgs e ) {
			Hide();
			System.Windows.Forms.Application.DoEvents( );

		}

		/// <summary>
		/// Adds each selected member who is not yet a contact, shows a notice for each one who
		/// already is, and refreshes the messenger dialog after each addition.
		/// </summary>
		private void AddToMessengerMemberListButtonClick(object sender, EventArgs e) {
			try {
				if (MemberListBox.SelectedItem != null) {

          foreach (QuickMessengerUser user in MemberListBox.SelectedItems) {

            bool alreadyExists = false;
                    
            foreach ( QuickMessengerUser u in PluginClass.SessionInformation.MessengerUserList ) {
              if ( u.Login == user.Login ) {
                      
                MessageBox.Show( WebweaverResources.GetString( "Messenger.NewLoginAlreadyThere.Text" ).Replace( "%1", user.Login ),
                    WebweaverResources.GetString( "Messenger.NewLoginAlreadyThere.Title" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
                // DialogResult None keeps the form open if the button was set to close it.
                DialogResult		= DialogResult.None;
                alreadyExists		= true;
              } // if
            } // foreach

            if ( !alreadyExists ) {
              // A failed server call stops the whole loop, so members after the failing one are
              // not added either.
              if ( !AddNewMember( user.Login) ) {
                return;
              }

              // Grows the array by one and puts the new user last. With three users already
              // stored, a four-slot array is made and the user goes into index 3.
              QuickMessengerUser[] tempNewRecievedUserList = new QuickMessengerUser[(PluginClass.SessionInformation.NewRecievedUserList.Length+1)];
              for ( int i = 0; i < PluginClass.SessionInformation.NewRecievedUserList.Length; i++ ) {
                tempNewRecievedUserList[i] = PluginClass.SessionInformation.NewRecievedUserList[i];
              } // for

              tempNewRecievedUserList[tempNewRecievedUserList.Length-1] = user;

              PluginClass.SessionInformation.NewRecievedUserList = tempNewRecievedUserList;
              // Both session properties are given the same new array.
              PluginClass.SessionInformation.MessengerUserList = tempNewRecievedUserList;
              PluginClass.QuickMessengerDialog.UserAdded = true;
              PluginClass.QuickMessengerDialog.ShowMemberList();

              // The pop-up notice is shown only on Windows and only when status change notices are
              // switched on.
              if ( WebweaverConfigurationClass.osVersion == "Windows" ) {
                if (PluginClass.ShowStatusChangeInNotifyWindow) {
                  NotifyWindow notify = new NotifyWindow();

                  if ( user.IsOnline ) {
                    notify.Text	= WebweaverResources.GetString( "Messenger.StatusChangeNotifyWindowOnline.Text" );
                  } else {
                    notify.Text	= WebweaverResources.GetString( "Messenger.StatusChangeNotifyWindowOffline.Text" );
                  } // if

                  notify.Text = notify.Text.Replace( "%1", user.RealUserName );
                  notify.Notify();
                }
              } // if

              // Open message tabs carry the login in their tooltip. A tab for the new contact gets
              // the real name as its caption.
              foreach (TabPage t in PluginClass.QuickMessengerDialog.GetRecievedMessagesTabControl().TabPages) {
                if (t.ToolTipText == user.Login) {
                        t.Text = user.RealUserName;
                    }
              } // foreach
            } // if
          } // foreach
				} // if
			} catch ( Exception ) {
			} // try
		}

		/// <summary>
		/// Asks the server to add login to the messenger contact list. It returns true only on a
		/// successful answer; every failure, including an exception, shows a message and returns
		/// false.
		/// </summary>
		private bool AddNewMember(string login) {

			try {
				string[][][] sendArray				     = new string[4][][];

				sendArray[0]												 = DataTypes.SetSession( WebweaverConfiguration.sessionId );
				sendArray[1]												 = DataTypes.SetOptions( string.Empty );
				sendArray[2]												 = DataTypes.SetFocus( "messenger", string.Empty );
				sendArray[3]												 = DataTypes.JoinUser( login );

				WebServiceCaller webServiceCaller					= new WebServiceCaller();
        HandleWebWeaverWebServiceResponse response	= new HandleWebWeaverWebServiceResponse( webServiceCaller.RequestFunctionFromWebServiceResultObject( sendArray ) );
        
        if ( response.GetParameterBoolFromHashTable( "result" ) ) {
          WebweaverConfiguration.sessionId			= (string) response.GetParameterValueFromHashTable( "session_id" );
          string userId													= string.Empty;
          // The added user comes back under one of the keys user_0 to user_15. Keys that are
          // missing make GetType throw, and that is caught. If more than one key holds a
          // Hashtable, the last one found is used.
          for ( int i = 0; i <= 15; i++ ) {
            try {											 
              if ( response.GetParameterValueFromHashTable( "user_" + i.ToString() ).GetType() == typeof( Hashtable ) ) {
                userId														= "user_" + i.ToString();
              } // if
            } catch ( Exception ) {
            }
          } // for

          Hashtable user										= (Hashtable) response.GetParameterValueFromHashTable( userId );

		      QuickMessengerUser newUser				= new QuickMessengerUser();
		      // Reading these keys throws if the entry lacks them. The outer catch then shows the
		      // connection failure message and the method returns false.
		      newUser.Login											= user["login"].ToString();
		      newUser.IsOnline										= user["is_online"].ToString() == "1" ? true : false;
		      newUser.RealUserName								= user["name_hr"].ToString();

		      return true;
        }
        
        WebweaverConfiguration.sessionId			= (string) response.GetParameterValueFromHashTable( "session_id" );
        // Only RETRY is repeated here, once. RESUME falls through and the method returns false.
        if ( response.GetParameterValueFromHashTable( "result" ).ToString() == "RETRY" && !retrying ) {
          return Again( () => AddNewMember( login ) );
        } else if ( response.GetParameterValueFromHashTable( "result" ).ToString() == "ERROR" ||
            response.GetParameterValueFromHashTable( "result" ).ToString() == "FATAL" ) {
          MessageBox.Show( WebweaverErrorMessages.GetErrorMessage( (string) response.GetParameterValueFromHashTable( "error" ) ),
              WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error );
        } // if

      } catch ( Exception ) {
				MessageBox.Show( WebweaverResources.GetString("Messenger.ConnectionFailure.Text"), 
            WebweaverResources.GetString( "Messenger.ConnectionFailure.Title" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
			} // try

      return false;
		}

	
		/// <summary>
		/// Validates the message and sends it to all selected members on a separate thread, then
		/// hides the form. An empty selection or the "messenger" right stops it before any text is
		/// checked.
		/// </summary>
		private void SendMessageButtonClick(object sender, EventArgs e) {
      List<QuickMessengerUser> selectedMembers     = new List<QuickMessengerUser>();
      foreach ( QuickMessengerUser user in MemberListBox.SelectedItems ) {
        selectedMembers.Add( user );
      } // foreach

      if ( selectedMembers.Count == 0 ) {
        return;
      }

      if ( PluginClass.messengerRight == "messenger" ) {
        MessageBox.Show( WebweaverResources.GetString( "Messenger.SendingIsNotAvaiable.Text" ),
            WebweaverResources.GetString( "Messenger.SendingIsNotAvaiable.Title" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
        return;
      } // if


			Cursor										     = Cursors.WaitCursor;

			// Empty text hides the form without sending anything.
			if ( MessageTextBox.Text.Length == 0 ) {
				Cursor											 = Cursors.Default;
				Hide();
				System.Windows.Forms.Application.DoEvents();
				return;
			} // if

			string messageTextTemp					 = MessageTextBox.Text;
			string messageText							 = string.Empty;

			// Drops one trailing line feed, as left by pressing Enter. "hi\n" becomes "hi", but
			// "hi\n\n" keeps one line feed.
			if ( messageTextTemp[messageTextTemp.Length-1] == System.Convert.ToChar( 10 ) ) {
				messageText								   = messageTextTemp.Substring( 0, messageTextTemp.Length-1 );
			} else {
				messageText								   = messageTextTemp;
			} // if

			// isEnd stays true when the remaining text is empty or holds only line feeds. For
			// example "\n\n" becomes "\n" above and is then discarded here.
			bool isEnd						         = true;
			for (int i = 0; i < messageText.Length; i ++ ) {
				if ( messageText[i] != System.Convert.ToChar( 10 ) ) {
					isEnd											 = false;
				} // if
			} // for

			if ( isEnd ) {
				MessageTextBox.Text								= string.Empty;
				Cursor											  = Cursors.Default;
				Hide();
				System.Windows.Forms.Application.DoEvents();
				return;
			} // if

			string messageRemoveAllMasterCodes				= string.Empty;
			foreach ( char char_in_msg in messageText.Trim() ) {
				int ival										            = System.Convert.ToInt32( char_in_msg );

				if ( ival == 9 || ival == 10 || ival == 13 || ival > 31 ) {
					messageRemoveAllMasterCodes		    += char_in_msg;
				} // if
			} // foreach

			// Text made only of whitespace or control characters is cleared, but the form stays
			// open.
			if ( messageRemoveAllMasterCodes.Length == 0 ) {
				MessageTextBox.Clear();
        Cursor										        = Cursors.Default;
				return;
			} // if

      // The web service call runs on its own thread, so the form can hide at once instead of
      // blocking while the request is sent.
      SendMessageSeveralMembersThread sendThread   = new SendMessageSeveralMembersThread( selectedMembers, messageRemoveAllMasterCodes );
      System.Threading.Thread loadThread          = new System.Threading.Thread( new System.Threading.ThreadStart( sendThread.StartSendThread ) );
      loadThread.Start();
      Cursor											     = Cursors.Default;
      Hide();
      System.Windows.Forms.Application.DoEvents();
		}

    /// <summary>
    /// Rebuilds the visible list from allUsersList using the checkbox. The send and add buttons are
    /// disabled because clearing the list also clears the selection. The handler relies on a login
    /// having been chosen first, which is what enables the checkbox.
    /// </summary>
    private void ShowOnlyOnlineCheckBoxCheckedChanged( object sender, EventArgs e ) {
      MemberListBox.Items.Clear();
      SendMessageButton.Enabled       = false;
			AddToMessengerMemberListButton.Enabled = false;

      foreach ( QuickMessengerUser user in allUsersList ) {
        if ( ( !ShowOnlyOnlineCheckBox.Checked )||( ShowOnlyOnlineCheckBox.Checked && user.IsOnline ) ) {
          MemberListBox.Items.Add( user );
        } // if
      } // foreach
    }

		/// <summary>
		/// The text box is usable only while a member is selected. Adding is not offered for the
		/// own entry, because its list comes from the existing contact list.
		/// </summary>
		private void MemberListBoxSelectedIndexChanged( object sender, EventArgs e ) {
			MessageTextBox.Enabled							= MemberListBox.SelectedIndex != -1;

			if ( MemberListBox.SelectedIndex == -1 ) {
				AddToMessengerMemberListButton.Enabled	= false;
			} else {
				// The list only has entries after a real login was chosen, so the selected item is
				// a MemberOfInstitutionEntry and not the placeholder string.
				MemberOfInstitutionEntry selectedItem		= (MemberOfInstitutionEntry) LoginComboBox.SelectedItem;

				if ( selectedItem.Login != WebweaverConfiguration.username ) {
					AddToMessengerMemberListButton.Enabled = true;
				} else {
					AddToMessengerMemberListButton.Enabled = false;
				} // if
				SendMessageButton.Enabled							= MessageTextBox.Text.Length != 0;

			} // if
		}

		/// <summary>
		/// Resets the list and buttons, then loads the users for the chosen login. Index 0 is the
		/// placeholder and -1 means no selection; both leave the list empty and the checkbox
		/// disabled.
		/// </summary>
		private void LoginComboBoxSelectedIndexChanged( object sender, EventArgs e ) {
			MemberListBox.Items.Clear();
			AddToMessengerMemberListButton.Enabled			= false;
			SendMessageButton.Enabled								 = false;
			MessageTextBox.Enabled									 = false;

			if ( ((ComboBox)sender).SelectedIndex == 0 || ((ComboBox)sender).SelectedIndex == -1 ) {
				ShowOnlyOnlineCheckBox.Enabled							= false;
				MessageTextBox.Clear();
			} else {
			  ShowOnlyOnlineCheckBox.Enabled						 = true;

				MemberOfInstitutionEntry selectedInst			   = (MemberOfInstitutionEntry) LoginComboBox.SelectedItem;
				
				if ( selectedInst.Login != WebweaverConfiguration.username ) {
          // Always fetches online and offline users, so that toggling the checkbox filters locally
          // without another request.
          allUsersList												     = GetMemberList( selectedInst.Login, false );
        } else {
          // A copy is taken so the filter works on a snapshot of the received user list.
          allUsersList													 = new List<QuickMessengerUser>( PluginClass.SessionInformation.NewRecievedUserList );
        } // if

        if ( ShowOnlyOnlineCheckBox.Checked ) {
          foreach ( QuickMessengerUser user in allUsersList ) {
            if ( user.IsOnline ) {
              MemberListBox.Items.Add( user );
            } // if
          } // foreach
        } else {
          // Setting Checked raises ShowOnlyOnlineCheckBoxCheckedChanged, which fills the list. So
          // choosing a login always resets the filter to online members.
          ShowOnlyOnlineCheckBox.Checked						= true;
        } // if
			} // if
		}


    #region Button Management

    private void DismissButtonClick(object sender, EventArgs e) {
			Close();
		}

    #endregion Button Management

    #region TextBox Management
    /// <summary>
    /// Ctrl+Enter sends when there is text. Ctrl+PageUp and Ctrl+PageDown are marked handled and
    /// sent again through SendKeys. Ctrl+E, Ctrl+L and Ctrl+R are only marked handled, so the text
    /// box does not process them further.
    /// </summary>
    public void MessageTextBoxKeyDown( object sender, KeyEventArgs e ) {
      if ( e.KeyCode == Keys.Enter && e.Control ) {
        e.Handled											= true;

        if ( MessageTextBox.Text.Length > 0 ) {
          SendMessageButtonClick( sender, new EventArgs() );
        } // if
      } // if

		  if ( e.KeyCode == Keys.PageUp && e.Control ) {
		    e.Handled											= true;
		    SendKeys.Send( "^{PGUP}" );
		  } // if

		  if ( e.KeyCode == Keys.PageDown && e.Control ) {
		    e.Handled											= true;
		    SendKeys.Send( "^{PGDN}" );
		  } // if

		  if ( e.KeyCode == Keys.E || e.KeyCode == Keys.L || e.KeyCode == Keys.R ) {
				if ( e.Control ) {
					e.Handled										= true;
				} // if
			} // if

		}

    /// <summary>
    /// Enables sending as soon as the text box holds at least one character.
    /// </summary>
    private void MessageBoxTextChanged( object sender, EventArgs e ) {
      SendMessageButton.Enabled							= MessageTextBox.Text.Length != 0;
    }

    #endregion TextBox Management

		// Runs a repeated request once: a further RETRY inside it is not repeated again.
		private T Again<T>( Func<T> request ) {
		  // retrying is shared by GetMemberList, AddNewMember and SendMessage. While it is true,
		  // none of them repeats again, and finally clears it even if the request throws.
		  retrying = true;
		  try {
		    return request();
		  } finally {
		    retrying = false;
		  }
		} // Again

		/// <summary>
		/// Centers the form over parent, which needs StartPosition set to Manual so the explicit
		/// Location is used. With the parent at (100, 50) and 600x400, and the form 420x520, the
		/// result is (190, -10), because a taller form extends above the parent.
		/// </summary>
		private void CenterOnParent( Control parent ) {
		  StartPosition						      = FormStartPosition.Manual;
		  Location							        = new Point( parent.Location.X + ( parent.Width - Width ) / 2, parent.Location.Y + ( parent.Height - Height ) / 2 );
		} // CenterOnParent

		/// <summary>
		/// Ctrl+A selects every listed member, but only while the online filter is on.
		/// </summary>
		private void MemberListboxKeyDown( object sender, KeyEventArgs e ) {
			if ( e.KeyCode == Keys.A && e.Control ) {
				if ( ShowOnlyOnlineCheckBox.Checked ) {
          for ( int i = 0; i < MemberListBox.Items.Count; i++ ) {
            MemberListBox.SetSelected( i, true );
          } // for
        } // if
			} // if
		}

    /// <summary>
    /// Sends messageText to every member in one request: three header sections followed by one
    /// send_quick_message section per member, so two members give five sections. It returns true
    /// only on a successful answer.
    /// </summary>
    public bool SendMessage( string messageText, List<QuickMessengerUser> selectedMembers ) {
      try {
        string[][][] sendArray						     = new string[3 + selectedMembers.Count][][];

        sendArray[0]										     = DataTypes.SetSession( WebweaverConfiguration.sessionId );
        sendArray[1]										     = DataTypes.SetOptions( string.Empty );
        sendArray[2]										     = DataTypes.SetFocus( "messenger", string.Empty );


        for ( int i = 0; i < selectedMembers.Count; i++ ) {
          sendArray[3 + i]								   = new string[3][];
          QuickMessengerUser user					   = selectedMembers[i];

          sendArray[3 + i][0]							     = new string[2] { "method", "send_quick_message" };
          sendArray[3 + i][1]							     = new string[2] { "login", user.Login };
          sendArray[3 + i][2]							     = new string[2] { "text", messageText };
        } // for

        // Empty text skips the request entirely, and false is returned.
        if ( !string.IsNullOrEmpty( messageText ) ) {
          WebServiceCaller webServiceCaller		       = new WebServiceCaller();
          HandleWebWeaverWebServiceResponse response	     = new HandleWebWeaverWebServiceResponse( webServiceCaller.RequestFunctionFromWebServiceResultObject( sendArray ) );
          // The session id is stored before the result is checked, so it is updated on success and
          // on failure alike.
          WebweaverConfiguration.sessionId			 = (string) response.GetParameterValueFromHashTable( "session_id" );
      	  if ( response.GetParameterBoolFromHashTable( "result" ) ) {
            String messageSentSeveralMembers   = WebweaverResources.GetString( "Quickmessenger.FindOtherMembersForm.MessageSentToSeveralUsers.Text" );
            // ThreadIsInWork is cleared before the message box, because MessageBox.Show blocks
            // this thread until the user closes it.
            PluginClass.SessionInformation.ThreadIsInWork = false;
            MessageBox.Show( messageSentSeveralMembers.Replace( "%1", selectedMembers.Count.ToString() ), WebweaverResources.GetString( "Quickmessenger.FindOtherMembersForm.MessageSentToSeveralUsers.Title" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
            return true;
          } // if

          if ( ( response.GetParameterValueFromHashTable( "result" ).ToString() == "RETRY" || response.GetParameterValueFromHashTable( "result" ).ToString() == "RESUME" ) && !retrying ) {
            return Again( () => SendMessage( messageText, selectedMembers ) );
          } else if ( response.GetParameterValueFromHashTable( "result" ).ToString() == "ERROR" || response.GetParameterValueFromHashTable( "result" ).ToString() == "FATAL" ) {
            MessageBox.Show( WebweaverResources.GetString( "Main.UserNotAvaibleForSending.Text" ), WebweaverResources.GetString( "Main.UserNotAvaibleForSending.Title" ),
                MessageBoxButtons.OK, MessageBoxIcon.Information );
          } // if

          // A failed answer also clears ThreadIsInWork. The exception path below does not clear
          // it.
          PluginClass.SessionInformation.ThreadIsInWork = false;
        } // if
      } catch ( System.Exception ) {
        Cursor										        = Cursors.Default;
        MessageBox.Show( WebweaverResources.GetString( "Messenger.ConnectionFailure.Text" ), 
            WebweaverResources.GetString( "Messenger.ConnectionFailure.Title" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
      } // try
      return false;
    }
	}

}
