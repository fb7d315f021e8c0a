namespace AdminClient
{
    using System;
    using Webweaver;
    
    
    public class ImportFileSettingsForm : global::System.Windows.Forms.Form
    {
                
        private global::System.Windows.Forms.GroupBox RowGroupBox;
        
        private global::System.Windows.Forms.CheckBox FirstRowAreDefinitionsCheckBox;
        
        public global::System.Windows.Forms.CheckBox ExternalMemberImportCheckBox;
        
        private global::System.Windows.Forms.GroupBox groupBox1;
        
        private global::System.Windows.Forms.Label WebWeaverPasswordLabel;
        
        public global::System.Windows.Forms.ComboBox PasswordComboBox;
        
        private global::System.Windows.Forms.Label WebWeaverLoginLabel;
        
        public global::System.Windows.Forms.ComboBox LoginComboBox;
        
        private global::System.Windows.Forms.Button DismissButton;
        
        private global::System.Windows.Forms.Button ImportButton;
        
        public global::System.Windows.Forms.ComboBox FirstNameComboBox;
        
        private global::System.Windows.Forms.Label WebWeaverFirstNameLabel;
        
        private global::System.Windows.Forms.Label WebWeaverLastNameLabel;
        
        public global::System.Windows.Forms.ComboBox LastNameComboBox;
        
        public global::System.Windows.Forms.GroupBox ColumnsDefinitonGroupBox;
        
        private global::System.Windows.Forms.Label ImportHeadlineLabel;
        
        public bool FirstRowAreDefintions = false;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        public ImportFileSettingsForm()
        {
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Set initial values to the selection boxes
            FirstNameComboBox.SelectedIndex = 0;
            FirstNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            FirstNameComboBox.SelectedIndexChanged += new EventHandler(FirstNameComboBoxSelectedIndexChanged);
            
            LastNameComboBox.SelectedIndex = 1;
            LastNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            LastNameComboBox.SelectedIndexChanged += new EventHandler(LastNameComboBoxSelectedIndexChanged);
            
            LoginComboBox.SelectedIndex = 0;
            LoginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            LoginComboBox.SelectedIndexChanged += new EventHandler(LoginComboBoxSelectedIndexChanged);

            PasswordComboBox.SelectedIndex = 0;
            PasswordComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            PasswordComboBox.SelectedIndexChanged += new EventHandler(PasswordComboBoxSelectedIndexChanged);

            // if the Administration does not run on Windows, it must be resized
            // to make room for the text on the buttons
            if (!Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
            {
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 10);
            }//if
        }

        void ImportButtonClick(object sender, EventArgs e)
        {
            this.Hide();
        }

        void DismissButtonClick(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Disable the Column-selection if the "External Member Import" is
        /// specified. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ExternalMemberImportCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            //Disable the Column-selection if the "External Member Import"
            //box is checked
            if (ExternalMemberImportCheckBox.Checked.Equals(true))
            {
                ColumnsDefinitonGroupBox.Enabled = false;
            }
            else
            {
                ColumnsDefinitonGroupBox.Enabled = true;
            }//else
        }

        void FirstRowAreDefinitionsCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if (FirstRowAreDefinitionsCheckBox.Checked.Equals(true))
            {
                FirstRowAreDefintions = true;
            }
            else
            {
                FirstRowAreDefintions = false;
            }//else
        }

        void FirstNameComboBoxSelectedIndexChanged(System.Object sender, EventArgs EvArgs)
        {
            if (FirstNameComboBox.SelectedIndex.Equals(LastNameComboBox.SelectedIndex))
            {
                WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(ImportFileSettingsForm));

                System.Windows.Forms.MessageBox.Show(
                    ResourceManager.GetString("Admin.ImportSettingsForm.SameColumnForNameAndFirstNameSelected.Text"),
                    ResourceManager.GetString("Admin.ImportSettingsForm.SameColumnForNameAndFirstNameSelected.Title"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                //if the last name had been column 1 then change first name to 
                //column 2
                if (LastNameComboBox.SelectedIndex.Equals(0))
                {
                    FirstNameComboBox.SelectedIndex = 1;
                }//if
                
                if (LastNameComboBox.SelectedIndex.Equals(1))
                {
                    FirstNameComboBox.SelectedIndex = 0;
                }//if
                
                if (LastNameComboBox.SelectedIndex.Equals(2))
                {
                    FirstNameComboBox.SelectedIndex = 1;
                }//if
            }//if
        }

        void LastNameComboBoxSelectedIndexChanged(System.Object sender, EventArgs EvArgs)
        {
            if (FirstNameComboBox.SelectedIndex.Equals(LastNameComboBox.SelectedIndex))
            {
                WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(ImportFileSettingsForm));

                System.Windows.Forms.MessageBox.Show(
                    ResourceManager.GetString("Admin.ImportSettingsForm.SameColumnForNameAndFirstNameSelected.Text"),
                    ResourceManager.GetString("Admin.ImportSettingsForm.SameColumnForNameAndFirstNameSelected.Title"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);

                //if the first name had been column 1 then change last name to 
                //column 2
                if (FirstNameComboBox.SelectedIndex.Equals(0))
                {
                    LastNameComboBox.SelectedIndex = 1;
                }//if

                if (FirstNameComboBox.SelectedIndex.Equals(1))
                {
                    LastNameComboBox.SelectedIndex = 0;
                }//if

                if(FirstNameComboBox.SelectedIndex.Equals(2))
                {
                    LastNameComboBox.SelectedIndex = 1;
                }//if
            }//if
        }

        void LoginComboBoxSelectedIndexChanged(object Sender, System.EventArgs EvArgs)
        {
            //check to see if column selected for password and column selected
            //for login are the same.
            if (LoginComboBox.SelectedItem.ToString().Equals(PasswordComboBox.SelectedItem.ToString()) 
                                         && PasswordComboBox.SelectedIndex != 0 )
            {
                WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(ImportFileSettingsForm));

                System.Windows.Forms.MessageBox.Show(ResourceManager.GetString(
                    "Admin.ImportSettingsForm.SameColumnForPasswordAndLoginSelected.Text"), 
                    ResourceManager.GetString(
                    "Admin.ImportSettingsForm.SameColumnForPasswordAndLoginSelected.Title"), 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                LoginComboBox.SelectedIndex = 0;
            }//if
            
            if ((LastNameComboBox.SelectedIndex.Equals(2) || FirstNameComboBox.SelectedIndex.Equals(2))
                && LoginComboBox.SelectedIndex.Equals(1))
            {
				WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(ImportFileSettingsForm));

                System.Windows.Forms.MessageBox.Show(ResourceManager.GetString(
                    "Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Text"),
                    ResourceManager.GetString(
                    "Admin.ColumnThreeSelectedForNameOrFirstName.Title"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                LoginComboBox.SelectedIndex = 0;
            }
        }

        void PasswordComboBoxSelectedIndexChanged(object Sender, System.EventArgs EvArgs)
        {
            //check to see if column selected for password and column selected
            //for login are the same.
            if (LoginComboBox.SelectedItem.ToString().Equals(PasswordComboBox.SelectedItem.ToString()) 
                                         && LoginComboBox.SelectedIndex != 0 )
            {
                WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(ImportFileSettingsForm));

                System.Windows.Forms.MessageBox.Show(ResourceManager.GetString
                    ("Admin.ImportSettingsForm.SameColumnForPasswordAndLoginSelected.Text"), 
                    ResourceManager.GetString(
                    "Admin.ImportSettingsForm.SameColumnForPasswordAndLoginSelected.Title"), 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                PasswordComboBox.SelectedIndex = 0;
            }//if
            
			if ((LastNameComboBox.SelectedIndex.Equals(2) || FirstNameComboBox.SelectedIndex.Equals(2))
                && PasswordComboBox.SelectedIndex.Equals(2))
            {
                WebweaverResourcesClass ResourceManager = new WebweaverResourcesClass(typeof(ImportFileSettingsForm));

                System.Windows.Forms.MessageBox.Show(ResourceManager.GetString(
                    "Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Text"),
                    ResourceManager.GetString(
                    "Admin.ImportSettingsForm.ColumnThreeSelectedForNameOrFirstName.Title"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                PasswordComboBox.SelectedIndex = 0;
            }//if
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
		private void InitializeComponent() {
			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(ImportFileSettingsForm));
			this.ImportHeadlineLabel = new System.Windows.Forms.Label();
			this.ColumnsDefinitonGroupBox = new System.Windows.Forms.GroupBox();
			this.LoginComboBox = new System.Windows.Forms.ComboBox();
			this.WebWeaverLoginLabel = new System.Windows.Forms.Label();
			this.PasswordComboBox = new System.Windows.Forms.ComboBox();
			this.WebWeaverPasswordLabel = new System.Windows.Forms.Label();
			this.LastNameComboBox = new System.Windows.Forms.ComboBox();
			this.WebWeaverLastNameLabel = new System.Windows.Forms.Label();
			this.WebWeaverFirstNameLabel = new System.Windows.Forms.Label();
			this.FirstNameComboBox = new System.Windows.Forms.ComboBox();
			this.ImportButton = new System.Windows.Forms.Button();
			this.DismissButton = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ExternalMemberImportCheckBox = new System.Windows.Forms.CheckBox();
			this.FirstRowAreDefinitionsCheckBox = new System.Windows.Forms.CheckBox();
			this.RowGroupBox = new System.Windows.Forms.GroupBox();
			this.ColumnsDefinitonGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.RowGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ImportHeadlineLabel
			// 
			this.ImportHeadlineLabel.AccessibleDescription = null;
			this.ImportHeadlineLabel.AccessibleName = null;
			this.ImportHeadlineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImportHeadlineLabel.Anchor")));
			this.ImportHeadlineLabel.AutoSize = ((bool)(resources.GetObject("ImportHeadlineLabel.AutoSize")));
			this.ImportHeadlineLabel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("ImportHeadlineLabel.BackgroundImageLayout")));
			this.ImportHeadlineLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImportHeadlineLabel.Dock")));
			this.ImportHeadlineLabel.Font = null;
			this.ImportHeadlineLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ImportHeadlineLabel.ImageAlign")));
			this.ImportHeadlineLabel.ImageIndex = ((int)(resources.GetObject("ImportHeadlineLabel.ImageIndex")));
			this.ImportHeadlineLabel.ImageKey = ((string)(resources.GetObject("ImportHeadlineLabel.ImageKey")));
			this.ImportHeadlineLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImportHeadlineLabel.ImeMode")));
			this.ImportHeadlineLabel.Location = ((System.Drawing.Point)(resources.GetObject("ImportHeadlineLabel.Location")));
			this.ImportHeadlineLabel.Name = "ImportHeadlineLabel";
			this.ImportHeadlineLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImportHeadlineLabel.RightToLeft")));
			this.ImportHeadlineLabel.Size = ((System.Drawing.Size)(resources.GetObject("ImportHeadlineLabel.Size")));
			this.ImportHeadlineLabel.TabIndex = ((int)(resources.GetObject("ImportHeadlineLabel.TabIndex")));
			this.ImportHeadlineLabel.Text = resources.GetString("ImportHeadlineLabel.Text");
			this.ImportHeadlineLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ImportHeadlineLabel.TextAlign")));
			// 
			// ColumnsDefinitonGroupBox
			// 
			this.ColumnsDefinitonGroupBox.AccessibleDescription = null;
			this.ColumnsDefinitonGroupBox.AccessibleName = null;
			this.ColumnsDefinitonGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ColumnsDefinitonGroupBox.Anchor")));
			this.ColumnsDefinitonGroupBox.AutoSize = ((bool)(resources.GetObject("ColumnsDefinitonGroupBox.AutoSize")));
			this.ColumnsDefinitonGroupBox.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("ColumnsDefinitonGroupBox.AutoSizeMode")));
			this.ColumnsDefinitonGroupBox.BackgroundImage = null;
			this.ColumnsDefinitonGroupBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("ColumnsDefinitonGroupBox.BackgroundImageLayout")));
			this.ColumnsDefinitonGroupBox.Controls.Add(this.LoginComboBox);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.WebWeaverLoginLabel);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.PasswordComboBox);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.WebWeaverPasswordLabel);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.LastNameComboBox);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.WebWeaverLastNameLabel);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.WebWeaverFirstNameLabel);
			this.ColumnsDefinitonGroupBox.Controls.Add(this.FirstNameComboBox);
			this.ColumnsDefinitonGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ColumnsDefinitonGroupBox.Dock")));
			this.ColumnsDefinitonGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ColumnsDefinitonGroupBox.Font = null;
			this.ColumnsDefinitonGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ColumnsDefinitonGroupBox.ImeMode")));
			this.ColumnsDefinitonGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("ColumnsDefinitonGroupBox.Location")));
			this.ColumnsDefinitonGroupBox.Name = "ColumnsDefinitonGroupBox";
			this.ColumnsDefinitonGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ColumnsDefinitonGroupBox.RightToLeft")));
			this.ColumnsDefinitonGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("ColumnsDefinitonGroupBox.Size")));
			this.ColumnsDefinitonGroupBox.TabIndex = 2;
			this.ColumnsDefinitonGroupBox.TabStop = false;
			this.ColumnsDefinitonGroupBox.Text = resources.GetString("ColumnsDefinitonGroupBox.Text");
			// 
			// LoginComboBox
			// 
			this.LoginComboBox.AccessibleDescription = null;
			this.LoginComboBox.AccessibleName = null;
			this.LoginComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LoginComboBox.Anchor")));
			this.LoginComboBox.BackgroundImage = null;
			this.LoginComboBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("LoginComboBox.BackgroundImageLayout")));
			this.LoginComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LoginComboBox.Dock")));
			this.LoginComboBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("LoginComboBox.FlatStyle")));
			this.LoginComboBox.Font = null;
			this.LoginComboBox.FormattingEnabled = true;
			this.LoginComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LoginComboBox.ImeMode")));
			this.LoginComboBox.IntegralHeight = ((bool)(resources.GetObject("LoginComboBox.IntegralHeight")));
			this.LoginComboBox.Items.AddRange(new object[] {
									resources.GetString("LoginComboBox.Items"),
									resources.GetString("LoginComboBox.Items1"),
									resources.GetString("LoginComboBox.Items2"),
									resources.GetString("LoginComboBox.Items3")});
			this.LoginComboBox.Location = ((System.Drawing.Point)(resources.GetObject("LoginComboBox.Location")));
			this.LoginComboBox.MaxDropDownItems = ((int)(resources.GetObject("LoginComboBox.MaxDropDownItems")));
			this.LoginComboBox.MaxLength = ((int)(resources.GetObject("LoginComboBox.MaxLength")));
			this.LoginComboBox.Name = "LoginComboBox";
			this.LoginComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LoginComboBox.RightToLeft")));
			this.LoginComboBox.Size = ((System.Drawing.Size)(resources.GetObject("LoginComboBox.Size")));
			this.LoginComboBox.TabIndex = 5;
			// 
			// WebWeaverLoginLabel
			// 
			this.WebWeaverLoginLabel.AccessibleDescription = null;
			this.WebWeaverLoginLabel.AccessibleName = null;
			this.WebWeaverLoginLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WebWeaverLoginLabel.Anchor")));
			this.WebWeaverLoginLabel.AutoSize = ((bool)(resources.GetObject("WebWeaverLoginLabel.AutoSize")));
			this.WebWeaverLoginLabel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("WebWeaverLoginLabel.BackgroundImageLayout")));
			this.WebWeaverLoginLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WebWeaverLoginLabel.Dock")));
			this.WebWeaverLoginLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.WebWeaverLoginLabel.Font = null;
			this.WebWeaverLoginLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WebWeaverLoginLabel.ImageAlign")));
			this.WebWeaverLoginLabel.ImageIndex = ((int)(resources.GetObject("WebWeaverLoginLabel.ImageIndex")));
			this.WebWeaverLoginLabel.ImageKey = ((string)(resources.GetObject("WebWeaverLoginLabel.ImageKey")));
			this.WebWeaverLoginLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WebWeaverLoginLabel.ImeMode")));
			this.WebWeaverLoginLabel.Location = ((System.Drawing.Point)(resources.GetObject("WebWeaverLoginLabel.Location")));
			this.WebWeaverLoginLabel.Name = "WebWeaverLoginLabel";
			this.WebWeaverLoginLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WebWeaverLoginLabel.RightToLeft")));
			this.WebWeaverLoginLabel.Size = ((System.Drawing.Size)(resources.GetObject("WebWeaverLoginLabel.Size")));
			this.WebWeaverLoginLabel.TabIndex = ((int)(resources.GetObject("WebWeaverLoginLabel.TabIndex")));
			this.WebWeaverLoginLabel.Text = resources.GetString("WebWeaverLoginLabel.Text");
			this.WebWeaverLoginLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WebWeaverLoginLabel.TextAlign")));
			// 
			// PasswordComboBox
			// 
			this.PasswordComboBox.AccessibleDescription = null;
			this.PasswordComboBox.AccessibleName = null;
			this.PasswordComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PasswordComboBox.Anchor")));
			this.PasswordComboBox.BackgroundImage = null;
			this.PasswordComboBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("PasswordComboBox.BackgroundImageLayout")));
			this.PasswordComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PasswordComboBox.Dock")));
			this.PasswordComboBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("PasswordComboBox.FlatStyle")));
			this.PasswordComboBox.Font = null;
			this.PasswordComboBox.FormattingEnabled = true;
			this.PasswordComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PasswordComboBox.ImeMode")));
			this.PasswordComboBox.IntegralHeight = ((bool)(resources.GetObject("PasswordComboBox.IntegralHeight")));
			this.PasswordComboBox.Items.AddRange(new object[] {
									resources.GetString("PasswordComboBox.Items"),
									resources.GetString("PasswordComboBox.NoPassword.Item"),
									resources.GetString("PasswordComboBox.Items1"),
									resources.GetString("PasswordComboBox.Items2"),
									resources.GetString("PasswordComboBox.Items3")});
			this.PasswordComboBox.Location = ((System.Drawing.Point)(resources.GetObject("PasswordComboBox.Location")));
			this.PasswordComboBox.MaxDropDownItems = ((int)(resources.GetObject("PasswordComboBox.MaxDropDownItems")));
			this.PasswordComboBox.MaxLength = ((int)(resources.GetObject("PasswordComboBox.MaxLength")));
			this.PasswordComboBox.Name = "PasswordComboBox";
			this.PasswordComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PasswordComboBox.RightToLeft")));
			this.PasswordComboBox.Size = ((System.Drawing.Size)(resources.GetObject("PasswordComboBox.Size")));
			this.PasswordComboBox.TabIndex = 6;
			// 
			// WebWeaverPasswordLabel
			// 
			this.WebWeaverPasswordLabel.AccessibleDescription = null;
			this.WebWeaverPasswordLabel.AccessibleName = null;
			this.WebWeaverPasswordLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WebWeaverPasswordLabel.Anchor")));
			this.WebWeaverPasswordLabel.AutoSize = ((bool)(resources.GetObject("WebWeaverPasswordLabel.AutoSize")));
			this.WebWeaverPasswordLabel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("WebWeaverPasswordLabel.BackgroundImageLayout")));
			this.WebWeaverPasswordLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WebWeaverPasswordLabel.Dock")));
			this.WebWeaverPasswordLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.WebWeaverPasswordLabel.Font = null;
			this.WebWeaverPasswordLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WebWeaverPasswordLabel.ImageAlign")));
			this.WebWeaverPasswordLabel.ImageIndex = ((int)(resources.GetObject("WebWeaverPasswordLabel.ImageIndex")));
			this.WebWeaverPasswordLabel.ImageKey = ((string)(resources.GetObject("WebWeaverPasswordLabel.ImageKey")));
			this.WebWeaverPasswordLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WebWeaverPasswordLabel.ImeMode")));
			this.WebWeaverPasswordLabel.Location = ((System.Drawing.Point)(resources.GetObject("WebWeaverPasswordLabel.Location")));
			this.WebWeaverPasswordLabel.Name = "WebWeaverPasswordLabel";
			this.WebWeaverPasswordLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WebWeaverPasswordLabel.RightToLeft")));
			this.WebWeaverPasswordLabel.Size = ((System.Drawing.Size)(resources.GetObject("WebWeaverPasswordLabel.Size")));
			this.WebWeaverPasswordLabel.TabIndex = ((int)(resources.GetObject("WebWeaverPasswordLabel.TabIndex")));
			this.WebWeaverPasswordLabel.Text = resources.GetString("WebWeaverPasswordLabel.Text");
			this.WebWeaverPasswordLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WebWeaverPasswordLabel.TextAlign")));
			// 
			// LastNameComboBox
			// 
			this.LastNameComboBox.AccessibleDescription = null;
			this.LastNameComboBox.AccessibleName = null;
			this.LastNameComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LastNameComboBox.Anchor")));
			this.LastNameComboBox.BackgroundImage = null;
			this.LastNameComboBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("LastNameComboBox.BackgroundImageLayout")));
			this.LastNameComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LastNameComboBox.Dock")));
			this.LastNameComboBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("LastNameComboBox.FlatStyle")));
			this.LastNameComboBox.Font = null;
			this.LastNameComboBox.FormattingEnabled = true;
			this.LastNameComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LastNameComboBox.ImeMode")));
			this.LastNameComboBox.IntegralHeight = ((bool)(resources.GetObject("LastNameComboBox.IntegralHeight")));
			this.LastNameComboBox.Items.AddRange(new object[] {
									resources.GetString("LastNameComboBox.Items"),
									resources.GetString("LastNameComboBox.Items1"),
									resources.GetString("LastNameComboBox.Items2")});
			this.LastNameComboBox.Location = ((System.Drawing.Point)(resources.GetObject("LastNameComboBox.Location")));
			this.LastNameComboBox.MaxDropDownItems = ((int)(resources.GetObject("LastNameComboBox.MaxDropDownItems")));
			this.LastNameComboBox.MaxLength = ((int)(resources.GetObject("LastNameComboBox.MaxLength")));
			this.LastNameComboBox.Name = "LastNameComboBox";
			this.LastNameComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LastNameComboBox.RightToLeft")));
			this.LastNameComboBox.Size = ((System.Drawing.Size)(resources.GetObject("LastNameComboBox.Size")));
			this.LastNameComboBox.TabIndex = 4;
			// 
			// WebWeaverLastNameLabel
			// 
			this.WebWeaverLastNameLabel.AccessibleDescription = null;
			this.WebWeaverLastNameLabel.AccessibleName = null;
			this.WebWeaverLastNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WebWeaverLastNameLabel.Anchor")));
			this.WebWeaverLastNameLabel.AutoSize = ((bool)(resources.GetObject("WebWeaverLastNameLabel.AutoSize")));
			this.WebWeaverLastNameLabel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("WebWeaverLastNameLabel.BackgroundImageLayout")));
			this.WebWeaverLastNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WebWeaverLastNameLabel.Dock")));
			this.WebWeaverLastNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.WebWeaverLastNameLabel.Font = null;
			this.WebWeaverLastNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WebWeaverLastNameLabel.ImageAlign")));
			this.WebWeaverLastNameLabel.ImageIndex = ((int)(resources.GetObject("WebWeaverLastNameLabel.ImageIndex")));
			this.WebWeaverLastNameLabel.ImageKey = ((string)(resources.GetObject("WebWeaverLastNameLabel.ImageKey")));
			this.WebWeaverLastNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WebWeaverLastNameLabel.ImeMode")));
			this.WebWeaverLastNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("WebWeaverLastNameLabel.Location")));
			this.WebWeaverLastNameLabel.Name = "WebWeaverLastNameLabel";
			this.WebWeaverLastNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WebWeaverLastNameLabel.RightToLeft")));
			this.WebWeaverLastNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("WebWeaverLastNameLabel.Size")));
			this.WebWeaverLastNameLabel.TabIndex = ((int)(resources.GetObject("WebWeaverLastNameLabel.TabIndex")));
			this.WebWeaverLastNameLabel.Text = resources.GetString("WebWeaverLastNameLabel.Text");
			this.WebWeaverLastNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WebWeaverLastNameLabel.TextAlign")));
			// 
			// WebWeaverFirstNameLabel
			// 
			this.WebWeaverFirstNameLabel.AccessibleDescription = null;
			this.WebWeaverFirstNameLabel.AccessibleName = null;
			this.WebWeaverFirstNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WebWeaverFirstNameLabel.Anchor")));
			this.WebWeaverFirstNameLabel.AutoSize = ((bool)(resources.GetObject("WebWeaverFirstNameLabel.AutoSize")));
			this.WebWeaverFirstNameLabel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("WebWeaverFirstNameLabel.BackgroundImageLayout")));
			this.WebWeaverFirstNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WebWeaverFirstNameLabel.Dock")));
			this.WebWeaverFirstNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.WebWeaverFirstNameLabel.Font = null;
			this.WebWeaverFirstNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WebWeaverFirstNameLabel.ImageAlign")));
			this.WebWeaverFirstNameLabel.ImageIndex = ((int)(resources.GetObject("WebWeaverFirstNameLabel.ImageIndex")));
			this.WebWeaverFirstNameLabel.ImageKey = ((string)(resources.GetObject("WebWeaverFirstNameLabel.ImageKey")));
			this.WebWeaverFirstNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WebWeaverFirstNameLabel.ImeMode")));
			this.WebWeaverFirstNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("WebWeaverFirstNameLabel.Location")));
			this.WebWeaverFirstNameLabel.Name = "WebWeaverFirstNameLabel";
			this.WebWeaverFirstNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WebWeaverFirstNameLabel.RightToLeft")));
			this.WebWeaverFirstNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("WebWeaverFirstNameLabel.Size")));
			this.WebWeaverFirstNameLabel.TabIndex = ((int)(resources.GetObject("WebWeaverFirstNameLabel.TabIndex")));
			this.WebWeaverFirstNameLabel.Text = resources.GetString("WebWeaverFirstNameLabel.Text");
			this.WebWeaverFirstNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WebWeaverFirstNameLabel.TextAlign")));
			// 
			// FirstNameComboBox
			// 
			this.FirstNameComboBox.AccessibleDescription = null;
			this.FirstNameComboBox.AccessibleName = null;
			this.FirstNameComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("FirstNameComboBox.Anchor")));
			this.FirstNameComboBox.BackgroundImage = null;
			this.FirstNameComboBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("FirstNameComboBox.BackgroundImageLayout")));
			this.FirstNameComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("FirstNameComboBox.Dock")));
			this.FirstNameComboBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("FirstNameComboBox.FlatStyle")));
			this.FirstNameComboBox.Font = null;
			this.FirstNameComboBox.FormattingEnabled = true;
			this.FirstNameComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("FirstNameComboBox.ImeMode")));
			this.FirstNameComboBox.IntegralHeight = ((bool)(resources.GetObject("FirstNameComboBox.IntegralHeight")));
			this.FirstNameComboBox.Items.AddRange(new object[] {
									resources.GetString("FirstNameComboBox.Items"),
									resources.GetString("FirstNameComboBox.Items1"),
									resources.GetString("FirstNameComboBox.Items2")});
			this.FirstNameComboBox.Location = ((System.Drawing.Point)(resources.GetObject("FirstNameComboBox.Location")));
			this.FirstNameComboBox.MaxDropDownItems = ((int)(resources.GetObject("FirstNameComboBox.MaxDropDownItems")));
			this.FirstNameComboBox.MaxLength = ((int)(resources.GetObject("FirstNameComboBox.MaxLength")));
			this.FirstNameComboBox.Name = "FirstNameComboBox";
			this.FirstNameComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("FirstNameComboBox.RightToLeft")));
			this.FirstNameComboBox.Size = ((System.Drawing.Size)(resources.GetObject("FirstNameComboBox.Size")));
			this.FirstNameComboBox.TabIndex = 3;
			// 
			// ImportButton
			// 
			this.ImportButton.AccessibleDescription = null;
			this.ImportButton.AccessibleName = null;
			this.ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImportButton.Anchor")));
			this.ImportButton.AutoSize = ((bool)(resources.GetObject("ImportButton.AutoSize")));
			this.ImportButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("ImportButton.AutoSizeMode")));
			this.ImportButton.BackgroundImage = null;
			this.ImportButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("ImportButton.BackgroundImageLayout")));
			this.ImportButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ImportButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImportButton.Dock")));
			this.ImportButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ImportButton.FlatStyle")));
			this.ImportButton.Font = null;
			this.ImportButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ImportButton.ImageAlign")));
			this.ImportButton.ImageIndex = ((int)(resources.GetObject("ImportButton.ImageIndex")));
			this.ImportButton.ImageKey = ((string)(resources.GetObject("ImportButton.ImageKey")));
			this.ImportButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImportButton.ImeMode")));
			this.ImportButton.Location = ((System.Drawing.Point)(resources.GetObject("ImportButton.Location")));
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImportButton.RightToLeft")));
			this.ImportButton.Size = ((System.Drawing.Size)(resources.GetObject("ImportButton.Size")));
			this.ImportButton.TabIndex = 9;
			this.ImportButton.Text = resources.GetString("ImportButton.Text");
			this.ImportButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ImportButton.TextAlign")));
			this.ImportButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("ImportButton.TextImageRelation")));
			this.ImportButton.UseVisualStyleBackColor = true;
			this.ImportButton.Click += new System.EventHandler(this.ImportButtonClick);
			// 
			// DismissButton
			// 
			this.DismissButton.AccessibleDescription = null;
			this.DismissButton.AccessibleName = null;
			this.DismissButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DismissButton.Anchor")));
			this.DismissButton.AutoSize = ((bool)(resources.GetObject("DismissButton.AutoSize")));
			this.DismissButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("DismissButton.AutoSizeMode")));
			this.DismissButton.BackgroundImage = null;
			this.DismissButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("DismissButton.BackgroundImageLayout")));
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DismissButton.Dock")));
			this.DismissButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("DismissButton.FlatStyle")));
			this.DismissButton.Font = null;
			this.DismissButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DismissButton.ImageAlign")));
			this.DismissButton.ImageIndex = ((int)(resources.GetObject("DismissButton.ImageIndex")));
			this.DismissButton.ImageKey = ((string)(resources.GetObject("DismissButton.ImageKey")));
			this.DismissButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DismissButton.ImeMode")));
			this.DismissButton.Location = ((System.Drawing.Point)(resources.GetObject("DismissButton.Location")));
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DismissButton.RightToLeft")));
			this.DismissButton.Size = ((System.Drawing.Size)(resources.GetObject("DismissButton.Size")));
			this.DismissButton.TabIndex = 10;
			this.DismissButton.Text = resources.GetString("DismissButton.Text");
			this.DismissButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DismissButton.TextAlign")));
			this.DismissButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("DismissButton.TextImageRelation")));
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.AutoSize = ((bool)(resources.GetObject("groupBox1.AutoSize")));
			this.groupBox1.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("groupBox1.AutoSizeMode")));
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("groupBox1.BackgroundImageLayout")));
			this.groupBox1.Controls.Add(this.ExternalMemberImportCheckBox);
			this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
			this.groupBox1.Font = null;
			this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
			this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
			this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// ExternalMemberImportCheckBox
			// 
			this.ExternalMemberImportCheckBox.AccessibleDescription = null;
			this.ExternalMemberImportCheckBox.AccessibleName = null;
			this.ExternalMemberImportCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ExternalMemberImportCheckBox.Anchor")));
			this.ExternalMemberImportCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("ExternalMemberImportCheckBox.Appearance")));
			this.ExternalMemberImportCheckBox.AutoSize = ((bool)(resources.GetObject("ExternalMemberImportCheckBox.AutoSize")));
			this.ExternalMemberImportCheckBox.BackgroundImage = null;
			this.ExternalMemberImportCheckBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("ExternalMemberImportCheckBox.BackgroundImageLayout")));
			this.ExternalMemberImportCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ExternalMemberImportCheckBox.CheckAlign")));
			this.ExternalMemberImportCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ExternalMemberImportCheckBox.Dock")));
			this.ExternalMemberImportCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ExternalMemberImportCheckBox.FlatStyle")));
			this.ExternalMemberImportCheckBox.Font = null;
			this.ExternalMemberImportCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ExternalMemberImportCheckBox.ImageAlign")));
			this.ExternalMemberImportCheckBox.ImageIndex = ((int)(resources.GetObject("ExternalMemberImportCheckBox.ImageIndex")));
			this.ExternalMemberImportCheckBox.ImageKey = ((string)(resources.GetObject("ExternalMemberImportCheckBox.ImageKey")));
			this.ExternalMemberImportCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ExternalMemberImportCheckBox.ImeMode")));
			this.ExternalMemberImportCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("ExternalMemberImportCheckBox.Location")));
			this.ExternalMemberImportCheckBox.Name = "ExternalMemberImportCheckBox";
			this.ExternalMemberImportCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ExternalMemberImportCheckBox.RightToLeft")));
			this.ExternalMemberImportCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("ExternalMemberImportCheckBox.Size")));
			this.ExternalMemberImportCheckBox.TabIndex = 1;
			this.ExternalMemberImportCheckBox.Text = resources.GetString("ExternalMemberImportCheckBox.Text");
			this.ExternalMemberImportCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ExternalMemberImportCheckBox.TextAlign")));
			this.ExternalMemberImportCheckBox.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("ExternalMemberImportCheckBox.TextImageRelation")));
			this.ExternalMemberImportCheckBox.UseVisualStyleBackColor = true;
			this.ExternalMemberImportCheckBox.CheckedChanged += new System.EventHandler(this.ExternalMemberImportCheckBoxCheckedChanged);
			// 
			// FirstRowAreDefinitionsCheckBox
			// 
			this.FirstRowAreDefinitionsCheckBox.AccessibleDescription = null;
			this.FirstRowAreDefinitionsCheckBox.AccessibleName = null;
			this.FirstRowAreDefinitionsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("FirstRowAreDefinitionsCheckBox.Anchor")));
			this.FirstRowAreDefinitionsCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("FirstRowAreDefinitionsCheckBox.Appearance")));
			this.FirstRowAreDefinitionsCheckBox.AutoSize = ((bool)(resources.GetObject("FirstRowAreDefinitionsCheckBox.AutoSize")));
			this.FirstRowAreDefinitionsCheckBox.BackgroundImage = null;
			this.FirstRowAreDefinitionsCheckBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("FirstRowAreDefinitionsCheckBox.BackgroundImageLayout")));
			this.FirstRowAreDefinitionsCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("FirstRowAreDefinitionsCheckBox.CheckAlign")));
			this.FirstRowAreDefinitionsCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("FirstRowAreDefinitionsCheckBox.Dock")));
			this.FirstRowAreDefinitionsCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("FirstRowAreDefinitionsCheckBox.FlatStyle")));
			this.FirstRowAreDefinitionsCheckBox.Font = null;
			this.FirstRowAreDefinitionsCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("FirstRowAreDefinitionsCheckBox.ImageAlign")));
			this.FirstRowAreDefinitionsCheckBox.ImageIndex = ((int)(resources.GetObject("FirstRowAreDefinitionsCheckBox.ImageIndex")));
			this.FirstRowAreDefinitionsCheckBox.ImageKey = ((string)(resources.GetObject("FirstRowAreDefinitionsCheckBox.ImageKey")));
			this.FirstRowAreDefinitionsCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("FirstRowAreDefinitionsCheckBox.ImeMode")));
			this.FirstRowAreDefinitionsCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("FirstRowAreDefinitionsCheckBox.Location")));
			this.FirstRowAreDefinitionsCheckBox.Name = "FirstRowAreDefinitionsCheckBox";
			this.FirstRowAreDefinitionsCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("FirstRowAreDefinitionsCheckBox.RightToLeft")));
			this.FirstRowAreDefinitionsCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("FirstRowAreDefinitionsCheckBox.Size")));
			this.FirstRowAreDefinitionsCheckBox.TabIndex = 8;
			this.FirstRowAreDefinitionsCheckBox.Text = resources.GetString("FirstRowAreDefinitionsCheckBox.Text");
			this.FirstRowAreDefinitionsCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("FirstRowAreDefinitionsCheckBox.TextAlign")));
			this.FirstRowAreDefinitionsCheckBox.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("FirstRowAreDefinitionsCheckBox.TextImageRelation")));
			this.FirstRowAreDefinitionsCheckBox.UseVisualStyleBackColor = true;
			this.FirstRowAreDefinitionsCheckBox.CheckedChanged += new System.EventHandler(this.FirstRowAreDefinitionsCheckBoxCheckedChanged);
			// 
			// RowGroupBox
			// 
			this.RowGroupBox.AccessibleDescription = null;
			this.RowGroupBox.AccessibleName = null;
			this.RowGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RowGroupBox.Anchor")));
			this.RowGroupBox.AutoSize = ((bool)(resources.GetObject("RowGroupBox.AutoSize")));
			this.RowGroupBox.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("RowGroupBox.AutoSizeMode")));
			this.RowGroupBox.BackgroundImage = null;
			this.RowGroupBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("RowGroupBox.BackgroundImageLayout")));
			this.RowGroupBox.Controls.Add(this.FirstRowAreDefinitionsCheckBox);
			this.RowGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RowGroupBox.Dock")));
			this.RowGroupBox.Font = null;
			this.RowGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RowGroupBox.ImeMode")));
			this.RowGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("RowGroupBox.Location")));
			this.RowGroupBox.Name = "RowGroupBox";
			this.RowGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RowGroupBox.RightToLeft")));
			this.RowGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("RowGroupBox.Size")));
			this.RowGroupBox.TabIndex = 7;
			this.RowGroupBox.TabStop = false;
			this.RowGroupBox.Text = resources.GetString("RowGroupBox.Text");
			// 
			// ImportFileSettingsForm
			// 
			this.AcceptButton = this.ImportButton;
			this.CancelButton = this.DismissButton;
			this.ControlBox = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			this.AutoScaleDimensions = ((System.Drawing.SizeF)(resources.GetObject("$this.AutoScaleDimensions")));
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoSize = ((bool)(resources.GetObject("$this.AutoSize")));
			this.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("$this.AutoSizeMode")));
			this.BackgroundImage = null;
			this.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("$this.BackgroundImageLayout")));
			this.CancelButton = this.DismissButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.RowGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.ImportButton);
			this.Controls.Add(this.ColumnsDefinitonGroupBox);
			this.Controls.Add(this.ImportHeadlineLabel);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = null;
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.Name = "ImportFileSettingsForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.RightToLeftLayout = ((bool)(resources.GetObject("$this.RightToLeftLayout")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("Admin.ImportFileSettingsFormTitle.Text");
			this.ColumnsDefinitonGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.RowGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
    }
}
