/*
 * Dialog that asks for the name and an optional description of a new folder, with the same layout
 * and flow as NewFolder but built on the Webweaver configuration and resource classes. The caller
 * sets DragMode and DropedFolder if needed and calls a SetForm overload to fill in the captions,
 * the readable location path and the owner's name. It then shows the form and reads the public
 * text boxes once the form is hidden. Here the OK button carries DialogResult.OK from the
 * designer, and OKButtonClick resets that to None when the name holds a slash or backslash. Line
 * breaks in the description are dropped, not replaced by spaces.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Webweaver;
using Plugin;

namespace Panel
{
    public class NewFolderForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Disabled by the designer and enabled only in drag mode, so elsewhere it cannot be
        /// ticked.
        /// </summary>
        CheckBox NoFileDescriptionsCheckBox;
        GroupBox DescriptionGroupBox;
        Label PanelLabel;
        public TextBox DescriptionTextBox;
        GroupBox PanelNameGroupBox;
        public TextBox NewFolderNameTextBox;
        public TextBox FilePathTextBox;
        GroupBox FilePathGroupBox;
        GroupBox NewFolderGroupBox;
        /// <summary>
        /// Static, so every instance shares it; only an accepted dialog overwrites it, and a
        /// dismissed one leaves the earlier value.
        /// </summary>
        static public bool NoFileDescriptionEntering = false;
        Button DismissButton;
        Button OKButton;
        /// <summary>
        /// Read only by SetForm, so set both drag fields before calling it.
        /// </summary>
        public bool DragMode = false;
        public string DropedFolder = "";

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public NewFolderForm()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            
            // The OS string is compared exactly, so any other value keeps the designer size; only
            // "MacOS" adds 30 pixels of height.
            if (MainForm.WebweaverConfiguration.OSVersion.Equals("MacOS")) 
                Size = new Size(Size.Width,Size.Height+30);

        }

        public void SetForm(string FolderId)
        {
            // A new resource reader keyed on this type is made on each call; OKButtonClick makes
            // its own as well.
            WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(NewFolderForm));
            PanelNameGroupBox.Text=WebweaverResources.GetString("Panel.NewFolderForm.PanelNameGroupBox.Text");
            FilePathGroupBox.Text=WebweaverResources.GetString("Filestorage.NewFolderForm.FilePathGroupBox.Text");
            NewFolderGroupBox.Text=WebweaverResources.GetString("Filestorage.NewFolderForm.NewFolderGroupBox.Text");
            DescriptionGroupBox.Text=WebweaverResources.GetString("Filestorage.NewFolderForm.DescriptionGroupBox.Text");
            NoFileDescriptionsCheckBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.NoFileDescriptionCheckBox.Text");
            OKButton.Text=WebweaverResources.GetString("OKButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.Text =  WebweaverResources.GetString("Filestorage.NewFolderFormTitle.Text");

            string Path="";
            string fname = FolderId;
            // Segments from the third on are kept, each cut after its first comma; for example
            // "r/u/3,Images/5,Old" gives "/Images/Old", a segment "4,a,b" yields "a,b", and a
            // segment without a comma is kept whole.
            string[] FilePath = fname.Split('/');
            NewFolderNameTextBox.Focus();
            for(int i=2; i<=FilePath.Length-1;i++)
            {
                Path=Path+"/"+FilePath[i].Substring(FilePath[i].IndexOf(",")+1);
            }
            // With fewer than three segments the loop adds nothing, so the root shows as "/".
            if(Path.Equals(""))
                Path="/";
            FilePathTextBox.Text=Path;
            // The signed-in user gets their real name; otherwise the member list is scanned in
            // full and the last matching Login wins, while no match leaves the label as the
            // designer left it, empty.
            if(PluginClass.PanelForm.SelectedFolderLogin.Equals(MainForm.WebweaverConfiguration.Username))
                PanelLabel.Text = MainForm.WebweaverConfiguration.UserNameInReality;
            else
            {				
                for(int i = 0; i <= MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1; i++)
                {
                    MemberOfInstitutionEntryClass MemberOfInstitutionEntry=MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
                    if(MemberOfInstitutionEntry.Login.Equals(PluginClass.PanelForm.SelectedFolderLogin))
                        PanelLabel.Text = MemberOfInstitutionEntry.FullName;
                }
            }

            // Drag mode fixes the dropped name, takes the name box out of the tab order and moves
            // focus to the description.
            if(DragMode.Equals(true))
            {
                NoFileDescriptionsCheckBox.Enabled=true;
                NewFolderNameTextBox.Text=DropedFolder;
                NewFolderNameTextBox.ReadOnly=true;
                NewFolderNameTextBox.TabStop=false;
                DescriptionTextBox.Focus();
            }
        }     

        /// <summary>
        /// Same as the overload above, but the owner login is passed in, so PluginClass.PanelForm
        /// is not read.
        /// </summary>
        public void SetForm(string FolderId, string FolderLogin)
        {
            WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(NewFolderForm));
            PanelNameGroupBox.Text=WebweaverResources.GetString("Panel.NewFolderForm.PanelNameGroupBox.Text");
            FilePathGroupBox.Text=WebweaverResources.GetString("Filestorage.NewFolderForm.FilePathGroupBox.Text");
            NewFolderGroupBox.Text=WebweaverResources.GetString("Filestorage.NewFolderForm.NewFolderGroupBox.Text");
            DescriptionGroupBox.Text=WebweaverResources.GetString("Filestorage.NewFolderForm.DescriptionGroupBox.Text");
            NoFileDescriptionsCheckBox.Text = WebweaverResources.GetString("Filestorage.NewFolderForm.NoFileDescriptionCheckBox.Text");
            OKButton.Text=WebweaverResources.GetString("OKButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.Text =  WebweaverResources.GetString("Filestorage.NewFolderFormTitle.Text");

            string Path="";
            string fname = FolderId;
            string[] FilePath = fname.Split('/');
            NewFolderNameTextBox.Focus();
            for(int i=2; i<=FilePath.Length-1;i++)
            {
                Path=Path+"/"+FilePath[i].Substring(FilePath[i].IndexOf(",")+1);
            }
            if(Path.Equals(""))
                Path="/";
            FilePathTextBox.Text=Path;
            if(FolderLogin.Equals(MainForm.WebweaverConfiguration.Username))
                PanelLabel.Text = MainForm.WebweaverConfiguration.UserNameInReality;
            else
            {				
                for(int i = 0; i <= MainForm.WebweaverConfiguration.MemberOfInstitutionsList.Length-1; i++)
                {
                    MemberOfInstitutionEntryClass MemberOfInstitutionEntry=MainForm.WebweaverConfiguration.MemberOfInstitutionsList[i];
                    if(MemberOfInstitutionEntry.Login.Equals(FolderLogin))
                        PanelLabel.Text = MemberOfInstitutionEntry.FullName;
                }
            }

            if(DragMode.Equals(true))
            {
                NoFileDescriptionsCheckBox.Enabled=true;
                NewFolderNameTextBox.Text=DropedFolder;
                NewFolderNameTextBox.ReadOnly=true;
                NewFolderNameTextBox.TabStop=false;
                DescriptionTextBox.Focus();
            }
        }        

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.NewFolderGroupBox = new System.Windows.Forms.GroupBox();
            this.NewFolderNameTextBox = new System.Windows.Forms.TextBox();
            this.FilePathGroupBox = new System.Windows.Forms.GroupBox();
            this.FilePathTextBox = new System.Windows.Forms.TextBox();
            this.PanelNameGroupBox = new System.Windows.Forms.GroupBox();
            this.PanelLabel = new System.Windows.Forms.Label();
            this.DescriptionTextBox = new System.Windows.Forms.TextBox();
            this.DescriptionGroupBox = new System.Windows.Forms.GroupBox();
            this.NoFileDescriptionsCheckBox = new System.Windows.Forms.CheckBox();
            this.NewFolderGroupBox.SuspendLayout();
            this.FilePathGroupBox.SuspendLayout();
            this.PanelNameGroupBox.SuspendLayout();
            this.DescriptionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(59, 306);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(82, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(232, 306);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(79, 23);
            this.DismissButton.TabIndex = 4;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // NewFolderGroupBox
            // 
            this.NewFolderGroupBox.Controls.Add(this.NewFolderNameTextBox);
            this.NewFolderGroupBox.Location = new System.Drawing.Point(10, 115);
            this.NewFolderGroupBox.Name = "NewFolderGroupBox";
            this.NewFolderGroupBox.Size = new System.Drawing.Size(359, 51);
            this.NewFolderGroupBox.TabIndex = 0;
            this.NewFolderGroupBox.TabStop = false;
            this.NewFolderGroupBox.Text = "Neues Verzeichnis";
            // 
            // NewFolderNameTextBox
            // 
            this.NewFolderNameTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.NewFolderNameTextBox.Location = new System.Drawing.Point(6, 19);
            this.NewFolderNameTextBox.Name = "NewFolderNameTextBox";
            this.NewFolderNameTextBox.Size = new System.Drawing.Size(347, 20);
            this.NewFolderNameTextBox.TabIndex = 0;
            // 
            // FilePathGroupBox
            // 
            this.FilePathGroupBox.Controls.Add(this.FilePathTextBox);
            this.FilePathGroupBox.Location = new System.Drawing.Point(10, 56);
            this.FilePathGroupBox.Name = "FilePathGroupBox";
            this.FilePathGroupBox.Size = new System.Drawing.Size(359, 53);
            this.FilePathGroupBox.TabIndex = 0;
            this.FilePathGroupBox.TabStop = false;
            this.FilePathGroupBox.Text = "Position";
            // 
            // FilePathTextBox
            // 
            this.FilePathTextBox.Location = new System.Drawing.Point(6, 19);
            this.FilePathTextBox.Name = "FilePathTextBox";
            this.FilePathTextBox.ReadOnly = true;
            this.FilePathTextBox.Size = new System.Drawing.Size(347, 20);
            this.FilePathTextBox.TabIndex = 0;
            this.FilePathTextBox.TabStop = false;
            // 
            // PanelNameGroupBox
            // 
            this.PanelNameGroupBox.Controls.Add(this.PanelLabel);
            this.PanelNameGroupBox.Location = new System.Drawing.Point(10, 10);
            this.PanelNameGroupBox.Name = "PanelNameGroupBox";
            this.PanelNameGroupBox.Size = new System.Drawing.Size(359, 40);
            this.PanelNameGroupBox.TabIndex = 0;
            this.PanelNameGroupBox.TabStop = false;
            this.PanelNameGroupBox.Text = "Dateiablage";
            // 
            // PanelLabel
            // 
            this.PanelLabel.Location = new System.Drawing.Point(5, 16);
            this.PanelLabel.Name = "PanelLabel";
            this.PanelLabel.Size = new System.Drawing.Size(347, 21);
            this.PanelLabel.TabIndex = 0;
            // 
            // DescriptionTextBox
            // 
            this.DescriptionTextBox.AcceptsReturn = true;
            this.DescriptionTextBox.Location = new System.Drawing.Point(6, 19);
            this.DescriptionTextBox.Multiline = true;
            this.DescriptionTextBox.Name = "DescriptionTextBox";
            this.DescriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DescriptionTextBox.Size = new System.Drawing.Size(347, 73);
            this.DescriptionTextBox.TabIndex = 1;
            // 
            // DescriptionGroupBox
            // 
            this.DescriptionGroupBox.Controls.Add(this.DescriptionTextBox);
            this.DescriptionGroupBox.Location = new System.Drawing.Point(10, 172);
            this.DescriptionGroupBox.Name = "DescriptionGroupBox";
            this.DescriptionGroupBox.Size = new System.Drawing.Size(359, 98);
            this.DescriptionGroupBox.TabIndex = 1;
            this.DescriptionGroupBox.TabStop = false;
            this.DescriptionGroupBox.Text = "Beschreibung";
            // 
            // NoFileDescriptionsCheckBox
            // 
            this.NoFileDescriptionsCheckBox.Enabled = false;
            this.NoFileDescriptionsCheckBox.Location = new System.Drawing.Point(16, 276);
            this.NoFileDescriptionsCheckBox.Name = "NoFileDescriptionsCheckBox";
            this.NoFileDescriptionsCheckBox.Size = new System.Drawing.Size(346, 24);
            this.NoFileDescriptionsCheckBox.TabIndex = 2;
            this.NoFileDescriptionsCheckBox.Text = "Keine Dateibeschreibungen abfragen";
            this.NoFileDescriptionsCheckBox.UseVisualStyleBackColor = true;
            // 
            // NewFolderForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(374, 337);
            this.Controls.Add(this.NoFileDescriptionsCheckBox);
            this.Controls.Add(this.DescriptionGroupBox);
            this.Controls.Add(this.PanelNameGroupBox);
            this.Controls.Add(this.FilePathGroupBox);
            this.Controls.Add(this.NewFolderGroupBox);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewFolderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Neues Verzeichnis erstellen";
            this.NewFolderGroupBox.ResumeLayout(false);
            this.NewFolderGroupBox.PerformLayout();
            this.FilePathGroupBox.ResumeLayout(false);
            this.FilePathGroupBox.PerformLayout();
            this.PanelNameGroupBox.ResumeLayout(false);
            this.DescriptionGroupBox.ResumeLayout(false);
            this.DescriptionGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clicking first gives the form the button's DialogResult.OK; setting None below on a bad
        /// name keeps the dialog open for correction.
        /// </summary>
        private void OKButtonClick(object sender, System.EventArgs e)
        {
			if(NewFolderNameTextBox.Text.Contains("\\") || NewFolderNameTextBox.Text.Contains("/"))
			{
				WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(NewFolderForm));
				// Inside namespace Panel this resolves to Panel.MessageBox, which shows the box
				// directly when it is already on the window's thread.
				MessageBox.Show(WebweaverResources.GetString("Panel.NewFolderForm.BadFoldername.Text"),WebweaverResources.GetString("Panel.NewFolderForm.BadFoldername.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult=DialogResult.None;
			}
			else
			{
				string Text1 = this.DescriptionTextBox.Text;
				string Text2 = "";
		
				//удаляет символы новой строки
				for(int i=0;i<=Text1.Length-1;i++)
				{
					// Carriage returns and line feeds are both dropped, so "one\r\ntwo" becomes
					// "onetwo" with no space between.
					if(Text1[i].Equals('\n') || Text1[i].Equals('\r'))
						continue;
					Text2+=Text1[i].ToString();
				}
				this.DescriptionTextBox.Text=Text2;
        
				NoFileDescriptionEntering=NoFileDescriptionsCheckBox.Checked;
				// DialogResult is still OK from the button, so hiding ends the dialog as accepted.
				this.Visible=false;
			}
        }

        /// <summary>
        /// Esc reaches this handler through CancelButton, and the button's DialogResult.Cancel is
        /// what the caller sees.
        /// </summary>
        private void DismissButtonClick(object sender, System.EventArgs e)
        {
            this.Visible=false;
        }
    }
}
