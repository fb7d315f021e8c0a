/*
 * Fetches the signed-in user's profile from the web service and shows it read-only as label and
 * value rows in a two-column list, with an optional path to an editing dialog. The constructor
 * runs its steps in a fixed order: build the controls, load the profile into ProfileHashtable,
 * fill the list from that table, hide the edit button when the configured base rights contain
 * "profile", then apply localized texts. ProfileHashtable is the one piece of state that loading,
 * display and editing all share. After a confirmed edit the table is replaced and the list is
 * redrawn. If the first load fails the table stays null, so the list gets no rows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenrenia
{
	
	public class ShowProfileForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button EditProfileButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.ColumnHeader ValueColumnHeader;
		private System.Windows.Forms.ColumnHeader KeyColumnHeader;
		private System.Windows.Forms.ListView ProfileListView;
		private System.Windows.Forms.TextBox editBox = new System.Windows.Forms.TextBox();
		
		/// <summary>
		/// Profile fields keyed by names such as "fullname" or "gender", as returned by the server.
		/// It is null until a load succeeds and is swapped for the editor's copy after a confirmed
		/// edit.
		/// </summary>
		Hashtable ProfileHashtable;
		
		/// <summary>
		/// Constructs a new instance of the <code>ShowProfileForm</code> class.
		/// </summary>
		public ShowProfileForm()
		{
			// Must run first, because ShowProfile below clears and fills ProfileListView, which
			// only exists after this call.
			InitializeComponent();
			
			// Filled before ShowProfile so the list is built from the loaded table. If the load
			// fails, the table stays null and ShowProfile adds no rows.
			GetZenreniaProfile();
			
			ShowProfile();
			
			// Any entry equal to "profile" hides the edit button. Scanning every entry means
			// duplicates do no harm, and an empty rights list leaves the button visible.
			for (int i=0;i<MainForm.ZenreniaConfiguration.UserBaseRights.Count;i++)
			{
				if (MainForm.ZenreniaConfiguration.UserBaseRights[i].Equals("profile"))
				{
					this.EditProfileButton.Visible =  false;
				}
			}
		
			// These assignments replace the designer's default captions, so they have to run after
			// InitializeComponent.
			ZenreniaResourcesClass resources = new ZenreniaResourcesClass(typeof(ShowProfileForm));

			this.EditProfileButton.Text = resources.GetString("Zenrenia.ShowProfileForm.EditProfileButton.Text");
			this.Text = resources.GetString("Zenrenia.ShowProfileFormTitle.Text");
			this.OKButton.Text = resources.GetString("OKButton.Text");
		}
		
		
		/// <summary>
		/// Sends one batched request of four commands listed in this order: set the session from
		/// the shared configuration, ask for serialized output, focus on the profile object, and
		/// finally get_profile.
		/// </summary>
		private void GetZenreniaProfile()
		{
			// Profil beim Server holen
			
			string[][][] MethodeString = new string[][][] {
			      new string[][] {
				  new string[] {"method", "set_session"},
				  new string[] { "session_id", MainForm.ZenreniaConfiguration.SessionId }
			      },
			      new string[][] {
				  new string[] { "method", "set_options" },
				  new string[] { "output", "serialized" }
			      },
			      new string[][] {
				  new string[] {"method", "set_focus"},
				  new string[] { "object", "profile" }
			      },
			      new string[][] {
				  new string[] { "method", "get_profile" }
			      }
			      };			
		
			HandleZenreNiaWebServiceResponseClass serializedZenreniaDataHandler = null;
			
			try
			{
				WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
				// The service result is cast straight to Hashtable. A result of another type
				// throws InvalidCastException, which the catch below reports.
				serializedZenreniaDataHandler = new HandleZenreNiaWebServiceResponseClass((Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(MethodeString));
			
				// The session and the profile are taken over only when the response's "result"
				// equals true. Otherwise both keep their previous values and no message appears.
				if (serializedZenreniaDataHandler.GetParameterValueFromHashTable("result").Equals(true))
				{
				 	// Stores the session id from the reply in the shared configuration, so the
				 	// next request built from it, here or elsewhere, carries the id the server
				 	// just returned.
				 	MainForm.ZenreniaConfiguration.SessionId = (string)serializedZenreniaDataHandler.GetParameterValueFromHashTable("session_id");
											
					// The profile entry is itself a Hashtable of field name to value. It becomes
					// the source for both ShowProfile and the editor.
					ProfileHashtable = 	(Hashtable)serializedZenreniaDataHandler.GetParameterValueFromHashTable("profile");					
				}				
			}
			
			// jedweder Fehler - Timeout, DNS nicht erreicht oä wird behandelt

			catch (Exception ex) {
				// Shows only the exception text. ProfileHashtable keeps its previous value, which
				// is null on the first load.
				MessageBox.Show(ex.Message);
			}
			
			
		}
		
		/// <summary>
		/// Returns the value's ToString for a present key and "" for a missing one, so a missing
		/// field and an empty field look the same and both hide the row. Requires ProfileHashtable
		/// to be non-null, which ShowProfile checks before calling.
		/// </summary>
		string GetValueForProfileKey(string Key)
		{
			string value = "";
			
			if (ProfileHashtable.ContainsKey(Key))
			{
				value = ProfileHashtable[Key].ToString();
			}
			
			return value;
		}
		
		void Button1Click(object sender, System.EventArgs e)
		{
			// Hides instead of closing, so the form is not disposed and can be shown again with
			// its loaded profile.
			this.Hide();
		}
		
		void ProfileVisibleCheckBoxCheckedChanged(object sender, System.EventArgs e)
		{
		
		}
		
		void EditProfileButtonClick(object sender, System.EventArgs e)
		{
			// The editor receives the current table, and using disposes the dialog whichever
			// button closed it.
			using (EditProfileForm EditProfileDialog = new EditProfileForm(ProfileHashtable))
			{
				if (EditProfileDialog.ShowDialog().Equals(DialogResult.OK))
				{
					// Only an OK result replaces the table and redraws the list. Any other result
					// leaves the shown profile unchanged.
					ProfileHashtable = EditProfileDialog.CurrentProfile;
					ShowProfile();
				}
			}
		}
		
		
		/// <summary>
		/// Rebuilds the list from ProfileHashtable in a fixed order: personal and contact fields, a
		/// blank row, job fields, another blank row, then hobby and notes. Each field becomes a row
		/// holding a localized label and the raw value, and is skipped when its value is "". It can
		/// be called again after an edit because it clears the list first.
		/// </summary>
		private void ShowProfile()
		{
			this.ProfileListView.Items.Clear();
			
			ZenreniaResourcesClass resources = new ZenreniaResourcesClass(typeof(ShowProfileForm));
			
			
			// With a null table nothing is added, not even the blank separator rows.
			if (ProfileHashtable != null)
			{
				
				// Each block below reads its key twice: once for the empty check and once for the
				// displayed value.
				if (!GetValueForProfileKey("fullname").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Fullname.Text"); 
					rows[1] = GetValueForProfileKey("fullname");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("title").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Title.Text"); 
					rows[1] = GetValueForProfileKey("title");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("firstname").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Firstname.Text"); 
					rows[1] = GetValueForProfileKey("firstname");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}
				
				if (!GetValueForProfileKey("lastname").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Lastname.Text"); 
					rows[1] = GetValueForProfileKey("lastname");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("gender").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Gender.Text"); 
					// Gender is stored as a code. "0" shows the female label, and any other
					// non-empty value, for example "1", shows the male label.
					if (GetValueForProfileKey("gender").Equals("0"))
					{
						rows[1] = resources.GetString("Zenrenia.Gender.Female.Text");
					}
					else
					{
						rows[1] = resources.GetString("Zenrenia.Gender.Male.Text");
					}
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}
				
				if (!GetValueForProfileKey("birthday").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Birthday.Text"); 
					rows[1] = GetValueForProfileKey("birthday");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("homepostalcode").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Homepostalcode.Text"); 
					rows[1] = GetValueForProfileKey("homepostalcode");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("homecity").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Homecity.Text"); 
					rows[1] = GetValueForProfileKey("homecity");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("homestate").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Homestate.Text"); 
					rows[1] = GetValueForProfileKey("homestate");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("homephone").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Homephone.Text"); 
					rows[1] = GetValueForProfileKey("homephone");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("homefax").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Homefax.Text"); 
					rows[1] = GetValueForProfileKey("homefax");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("mobilephone").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Mobilephone.Text"); 
					rows[1] = GetValueForProfileKey("mobilephone");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}
				
				if (!GetValueForProfileKey("emailaddress").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Emailaddress.Text"); 
					rows[1] = GetValueForProfileKey("emailaddress");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("webpage").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Webpage.Text"); 
					rows[1] = GetValueForProfileKey("webpage");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				// This blank separator is added whichever fields are present, so a profile with no
				// values still yields two empty rows.
				string[] EmptyRow = new string[2];
				EmptyRow[0] = "";
					EmptyRow[1] = "";
					
					System.Windows.Forms.ListViewItem EmptyItem = new System.Windows.Forms.ListViewItem(EmptyRow);
				
					ProfileListView.Items.Add(EmptyItem);
					
				if (!GetValueForProfileKey("jobtitle").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Jobtitle.Text"); 
					rows[1] = GetValueForProfileKey("jobtitle");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("jobtitle2").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Jobtitle2.Text"); 
					rows[1] = GetValueForProfileKey("jobtitle2");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("company").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Company.Text"); 
					rows[1] = GetValueForProfileKey("company");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("companytype").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Companytype.Text"); 
					rows[1] = GetValueForProfileKey("companytype");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("subjects").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Subjects.Text"); 
					rows[1] = GetValueForProfileKey("subjects");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}
				// Second separator, placed between the job fields and the hobby and notes rows.
				EmptyRow = new string[2];
				EmptyRow[0] = "";
					EmptyRow[1] = "";
					
					EmptyItem = new System.Windows.Forms.ListViewItem(EmptyRow);
				
					ProfileListView.Items.Add(EmptyItem);
					
				if (!GetValueForProfileKey("hobby").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Hobby.Text"); 
					rows[1] = GetValueForProfileKey("hobby");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}

				if (!GetValueForProfileKey("notes").Equals(""))
				{
					string[] rows = new string[2];
					rows[0] = resources.GetString("Zenrenia.ShowProfileForm.Notes.Text"); 
					rows[1] = GetValueForProfileKey("notes");
					
					System.Windows.Forms.ListViewItem Item = new System.Windows.Forms.ListViewItem(rows);
				
					ProfileListView.Items.Add(Item);
				}
			}
			
			// Sizes both columns to their widest cell after every rebuild, so long values are not
			// cut off at the designer widths of 114 and 209.
			ProfileListView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
			ProfileListView.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);

		}
		
		
		/// <summary>
		/// Disposes of resources used by this form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is released only on explicit disposal, and then the base
			// form releases its controls.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.ProfileListView = new System.Windows.Forms.ListView();
			this.KeyColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.ValueColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.OKButton = new System.Windows.Forms.Button();
			this.EditProfileButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// ProfileListView
			//
			this.ProfileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.KeyColumnHeader,
				this.ValueColumnHeader});
			this.ProfileListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.ProfileListView.Location = new System.Drawing.Point(12, 12);
			this.ProfileListView.MultiSelect = false;
			this.ProfileListView.Name = "ProfileListView";
			this.ProfileListView.Size = new System.Drawing.Size(338, 344);
			this.ProfileListView.TabIndex = 0;
			this.ProfileListView.TabStop = false;
			this.ProfileListView.UseCompatibleStateImageBehavior = false;
			this.ProfileListView.View = System.Windows.Forms.View.Details;
			//
			// KeyColumnHeader
			//
			this.KeyColumnHeader.Text = "";
			this.KeyColumnHeader.Width = 114;
			//
			// ValueColumnHeader
			//
			this.ValueColumnHeader.Text = "";
			this.ValueColumnHeader.Width = 209;
			//
			// OKButton
			//
			this.OKButton.Location = new System.Drawing.Point(130, 415);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(102, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.Button1Click);
			//
			// EditProfileButton
			//
			this.EditProfileButton.Location = new System.Drawing.Point(234, 362);
			this.EditProfileButton.Name = "EditProfileButton";
			this.EditProfileButton.Size = new System.Drawing.Size(116, 23);
			this.EditProfileButton.TabIndex = 1;
			this.EditProfileButton.Text = "Profil bearbeiten";
			this.EditProfileButton.UseVisualStyleBackColor = true;
			this.EditProfileButton.Click += new System.EventHandler(this.EditProfileButtonClick);
			//
			// ShowProfileForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(362, 450);
			this.Controls.Add(this.EditProfileButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ProfileListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowProfileForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Profil";
			this.ResumeLayout(false);
		}
	}
}
