namespace AdminClient {
   /// <summary>
   /// Zusammenfassung für DoubleMemberFormClass.
   /// </summary>
   public class DoubleMemberFormClass : System.Windows.Forms.Form {
      /// <summary>
      /// Erforderliche Designervariable.
      /// </summary>
      private System.Windows.Forms.RadioButton NoChangeRadioButton;
      private System.Windows.Forms.CheckBox UseSettingsForAllCheckBox;
      private System.Windows.Forms.RadioButton MemberAddToRadioButton;
      private System.Windows.Forms.RadioButton CreateSystemLoginRadioButton;
      private System.Windows.Forms.Button OKButton;
      private System.Windows.Forms.RadioButton AddNewMemberRadioButton;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.TextBox LoginTextBox;
      private System.Windows.Forms.Label DuplicateLabel;
      private System.Windows.Forms.RadioButton OwnLoginNameRadioButton;
      private System.Windows.Forms.RadioButton UpdateRadioButton;

      public static int CheckedFunction = 0;
      public static bool UseSettingForAll = false;
      public string CreatedLogin = null;

      // Funktionen:
      // 1. wie bisher, nur uebernehmen: - kein Import
      // 2. Update: Institution-Own data und PersonalData ueberschreiben, Status/Password bleibt
      // 3. Add to member list
      // 5. Add new member with System Login
      // 6. Add new member with own Login

      /// <summary>
      /// Erforderlicher Konstruktor
      /// </summary>
      public DoubleMemberFormClass(string Name) {
         //
         // Grafische Elemente initialisieren
         //
         InitializeComponent();

         // GUI-Components get the texts depending on the language.
         Webweaver.WebweaverResourcesClass WebweaverResource = new Webweaver.WebweaverResourcesClass(typeof(DoubleMemberFormClass));
         string TextMessage = ((System.Resources.ResourceManager)WebweaverResource).GetString("Admin.DuplicateLabel.Text1");
         TextMessage = TextMessage.Replace("%1", Name);
         this.DuplicateLabel.Text = TextMessage;

         // disable functions if not enough rights
         if (MainForm.AdminRightInActualInstitution.Equals("admin_admin") == false) {
            this.UpdateRadioButton.Enabled = false;
            this.MemberAddToRadioButton.Enabled = false;
         }

         // high-resolution?
         if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows") == false) { // high-resolution?
            this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 20);
         }
      }

      // Methode zur Initialisierung

      /// <summary>
      /// Initialisieren Sie die grafische Benutzeroberfläche.
      /// Dies ist der im Code-Editor festgelegte Inhalt der Methode.
      /// </summary>
      private void InitializeComponent() {
         System.Resources.ResourceManager resources = (System.Resources.ResourceManager)new Webweaver.WebweaverResourcesClass(typeof(DoubleMemberFormClass));
         this.UpdateRadioButton = new System.Windows.Forms.RadioButton();
         this.OwnLoginNameRadioButton = new System.Windows.Forms.RadioButton();
         this.DuplicateLabel = new System.Windows.Forms.Label();
         this.LoginTextBox = new System.Windows.Forms.TextBox();
         this.panel1 = new System.Windows.Forms.Panel();
         this.CreateSystemLoginRadioButton = new System.Windows.Forms.RadioButton();
         this.AddNewMemberRadioButton = new System.Windows.Forms.RadioButton();
         this.OKButton = new System.Windows.Forms.Button();
         this.MemberAddToRadioButton = new System.Windows.Forms.RadioButton();
         this.UseSettingsForAllCheckBox = new System.Windows.Forms.CheckBox();
         this.NoChangeRadioButton = new System.Windows.Forms.RadioButton();
         this.panel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // UpdateRadioButton
         // 
         this.UpdateRadioButton.AccessibleDescription = null;
         this.UpdateRadioButton.AccessibleName = null;
         this.UpdateRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("UpdateRadioButton.Anchor")));
         this.UpdateRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("UpdateRadioButton.Appearance")));
         this.UpdateRadioButton.AutoSize = ((bool)(resources.GetObject("UpdateRadioButton.AutoSize")));
         this.UpdateRadioButton.BackgroundImage = null;
         this.UpdateRadioButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("UpdateRadioButton.BackgroundImageLayout")));
         this.UpdateRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdateRadioButton.CheckAlign")));
         this.UpdateRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("UpdateRadioButton.Dock")));
         this.UpdateRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("UpdateRadioButton.FlatStyle")));
         this.UpdateRadioButton.Font = null;
         this.UpdateRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdateRadioButton.ImageAlign")));
         this.UpdateRadioButton.ImageIndex = ((int)(resources.GetObject("UpdateRadioButton.ImageIndex")));
         this.UpdateRadioButton.ImageKey = resources.GetString("UpdateRadioButton.ImageKey");
         this.UpdateRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("UpdateRadioButton.ImeMode")));
         this.UpdateRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("UpdateRadioButton.Location")));
         this.UpdateRadioButton.Name = "UpdateRadioButton";
         this.UpdateRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("UpdateRadioButton.RightToLeft")));
         this.UpdateRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("UpdateRadioButton.Size")));
         this.UpdateRadioButton.TabIndex = ((int)(resources.GetObject("UpdateRadioButton.TabIndex")));
         this.UpdateRadioButton.Text = resources.GetString("UpdateRadioButton.Text");
         this.UpdateRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdateRadioButton.TextAlign")));
         this.UpdateRadioButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("UpdateRadioButton.TextImageRelation")));
         // 
         // OwnLoginNameRadioButton
         // 
         this.OwnLoginNameRadioButton.AccessibleDescription = null;
         this.OwnLoginNameRadioButton.AccessibleName = null;
         this.OwnLoginNameRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OwnLoginNameRadioButton.Anchor")));
         this.OwnLoginNameRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("OwnLoginNameRadioButton.Appearance")));
         this.OwnLoginNameRadioButton.AutoSize = ((bool)(resources.GetObject("OwnLoginNameRadioButton.AutoSize")));
         this.OwnLoginNameRadioButton.BackgroundImage = null;
         this.OwnLoginNameRadioButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("OwnLoginNameRadioButton.BackgroundImageLayout")));
         this.OwnLoginNameRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OwnLoginNameRadioButton.CheckAlign")));
         this.OwnLoginNameRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OwnLoginNameRadioButton.Dock")));
         this.OwnLoginNameRadioButton.Enabled = ((bool)(resources.GetObject("OwnLoginNameRadioButton.Enabled")));
         this.OwnLoginNameRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("OwnLoginNameRadioButton.FlatStyle")));
         this.OwnLoginNameRadioButton.Font = null;
         this.OwnLoginNameRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OwnLoginNameRadioButton.ImageAlign")));
         this.OwnLoginNameRadioButton.ImageIndex = ((int)(resources.GetObject("OwnLoginNameRadioButton.ImageIndex")));
         this.OwnLoginNameRadioButton.ImageKey = resources.GetString("OwnLoginNameRadioButton.ImageKey");
         this.OwnLoginNameRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OwnLoginNameRadioButton.ImeMode")));
         this.OwnLoginNameRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("OwnLoginNameRadioButton.Location")));
         this.OwnLoginNameRadioButton.Name = "OwnLoginNameRadioButton";
         this.OwnLoginNameRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OwnLoginNameRadioButton.RightToLeft")));
         this.OwnLoginNameRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("OwnLoginNameRadioButton.Size")));
         this.OwnLoginNameRadioButton.TabIndex = ((int)(resources.GetObject("OwnLoginNameRadioButton.TabIndex")));
         this.OwnLoginNameRadioButton.Text = resources.GetString("OwnLoginNameRadioButton.Text");
         this.OwnLoginNameRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OwnLoginNameRadioButton.TextAlign")));
         this.OwnLoginNameRadioButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("OwnLoginNameRadioButton.TextImageRelation")));
         // 
         // DuplicateLabel
         // 
         this.DuplicateLabel.AccessibleDescription = null;
         this.DuplicateLabel.AccessibleName = null;
         this.DuplicateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DuplicateLabel.Anchor")));
         this.DuplicateLabel.AutoSize = ((bool)(resources.GetObject("DuplicateLabel.AutoSize")));
         this.DuplicateLabel.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("DuplicateLabel.BackgroundImageLayout")));
         this.DuplicateLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DuplicateLabel.Dock")));
         this.DuplicateLabel.Font = null;
         this.DuplicateLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DuplicateLabel.ImageAlign")));
         this.DuplicateLabel.ImageIndex = ((int)(resources.GetObject("DuplicateLabel.ImageIndex")));
         this.DuplicateLabel.ImageKey = resources.GetString("DuplicateLabel.ImageKey");
         this.DuplicateLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DuplicateLabel.ImeMode")));
         this.DuplicateLabel.Location = ((System.Drawing.Point)(resources.GetObject("DuplicateLabel.Location")));
         this.DuplicateLabel.Name = "DuplicateLabel";
         this.DuplicateLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DuplicateLabel.RightToLeft")));
         this.DuplicateLabel.Size = ((System.Drawing.Size)(resources.GetObject("DuplicateLabel.Size")));
         this.DuplicateLabel.TabIndex = ((int)(resources.GetObject("DuplicateLabel.TabIndex")));
         this.DuplicateLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DuplicateLabel.TextAlign")));
         // 
         // LoginTextBox
         // 
         this.LoginTextBox.AccessibleDescription = null;
         this.LoginTextBox.AccessibleName = null;
         this.LoginTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LoginTextBox.Anchor")));
         this.LoginTextBox.BackgroundImage = null;
         this.LoginTextBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("LoginTextBox.BackgroundImageLayout")));
         this.LoginTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LoginTextBox.Dock")));
         this.LoginTextBox.Enabled = ((bool)(resources.GetObject("LoginTextBox.Enabled")));
         this.LoginTextBox.Font = null;
         this.LoginTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LoginTextBox.ImeMode")));
         this.LoginTextBox.Location = ((System.Drawing.Point)(resources.GetObject("LoginTextBox.Location")));
         this.LoginTextBox.MaxLength = ((int)(resources.GetObject("LoginTextBox.MaxLength")));
         this.LoginTextBox.Multiline = ((bool)(resources.GetObject("LoginTextBox.Multiline")));
         this.LoginTextBox.Name = "LoginTextBox";
         this.LoginTextBox.PasswordChar = ((char)(resources.GetObject("LoginTextBox.PasswordChar")));
         this.LoginTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LoginTextBox.RightToLeft")));
         this.LoginTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("LoginTextBox.ScrollBars")));
         this.LoginTextBox.Size = ((System.Drawing.Size)(resources.GetObject("LoginTextBox.Size")));
         this.LoginTextBox.TabIndex = ((int)(resources.GetObject("LoginTextBox.TabIndex")));
         this.LoginTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("LoginTextBox.TextAlign")));
         this.LoginTextBox.WordWrap = ((bool)(resources.GetObject("LoginTextBox.WordWrap")));
         // 
         // panel1
         // 
         this.panel1.AccessibleDescription = null;
         this.panel1.AccessibleName = null;
         this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
         this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
         this.panel1.AutoSize = ((bool)(resources.GetObject("panel1.AutoSize")));
         this.panel1.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("panel1.AutoSizeMode")));
         this.panel1.BackgroundImage = null;
         this.panel1.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("panel1.BackgroundImageLayout")));
         this.panel1.Controls.Add(this.CreateSystemLoginRadioButton);
         this.panel1.Controls.Add(this.OwnLoginNameRadioButton);
         this.panel1.Controls.Add(this.LoginTextBox);
         this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
         this.panel1.Font = null;
         this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
         this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
         this.panel1.Name = "panel1";
         this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
         this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
         this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
         // 
         // CreateSystemLoginRadioButton
         // 
         this.CreateSystemLoginRadioButton.AccessibleDescription = null;
         this.CreateSystemLoginRadioButton.AccessibleName = null;
         this.CreateSystemLoginRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CreateSystemLoginRadioButton.Anchor")));
         this.CreateSystemLoginRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CreateSystemLoginRadioButton.Appearance")));
         this.CreateSystemLoginRadioButton.AutoSize = ((bool)(resources.GetObject("CreateSystemLoginRadioButton.AutoSize")));
         this.CreateSystemLoginRadioButton.BackgroundImage = null;
         this.CreateSystemLoginRadioButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("CreateSystemLoginRadioButton.BackgroundImageLayout")));
         this.CreateSystemLoginRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CreateSystemLoginRadioButton.CheckAlign")));
         this.CreateSystemLoginRadioButton.Checked = true;
         this.CreateSystemLoginRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CreateSystemLoginRadioButton.Dock")));
         this.CreateSystemLoginRadioButton.Enabled = ((bool)(resources.GetObject("CreateSystemLoginRadioButton.Enabled")));
         this.CreateSystemLoginRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CreateSystemLoginRadioButton.FlatStyle")));
         this.CreateSystemLoginRadioButton.Font = null;
         this.CreateSystemLoginRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CreateSystemLoginRadioButton.ImageAlign")));
         this.CreateSystemLoginRadioButton.ImageIndex = ((int)(resources.GetObject("CreateSystemLoginRadioButton.ImageIndex")));
         this.CreateSystemLoginRadioButton.ImageKey = resources.GetString("CreateSystemLoginRadioButton.ImageKey");
         this.CreateSystemLoginRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CreateSystemLoginRadioButton.ImeMode")));
         this.CreateSystemLoginRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("CreateSystemLoginRadioButton.Location")));
         this.CreateSystemLoginRadioButton.Name = "CreateSystemLoginRadioButton";
         this.CreateSystemLoginRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CreateSystemLoginRadioButton.RightToLeft")));
         this.CreateSystemLoginRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("CreateSystemLoginRadioButton.Size")));
         this.CreateSystemLoginRadioButton.TabIndex = ((int)(resources.GetObject("CreateSystemLoginRadioButton.TabIndex")));
         this.CreateSystemLoginRadioButton.TabStop = true;
         this.CreateSystemLoginRadioButton.Text = resources.GetString("CreateSystemLoginRadioButton.Text");
         this.CreateSystemLoginRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CreateSystemLoginRadioButton.TextAlign")));
         this.CreateSystemLoginRadioButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("CreateSystemLoginRadioButton.TextImageRelation")));
         // 
         // AddNewMemberRadioButton
         // 
         this.AddNewMemberRadioButton.AccessibleDescription = null;
         this.AddNewMemberRadioButton.AccessibleName = null;
         this.AddNewMemberRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("AddNewMemberRadioButton.Anchor")));
         this.AddNewMemberRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("AddNewMemberRadioButton.Appearance")));
         this.AddNewMemberRadioButton.AutoSize = ((bool)(resources.GetObject("AddNewMemberRadioButton.AutoSize")));
         this.AddNewMemberRadioButton.BackgroundImage = null;
         this.AddNewMemberRadioButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("AddNewMemberRadioButton.BackgroundImageLayout")));
         this.AddNewMemberRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("AddNewMemberRadioButton.CheckAlign")));
         this.AddNewMemberRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("AddNewMemberRadioButton.Dock")));
         this.AddNewMemberRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("AddNewMemberRadioButton.FlatStyle")));
         this.AddNewMemberRadioButton.Font = null;
         this.AddNewMemberRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("AddNewMemberRadioButton.ImageAlign")));
         this.AddNewMemberRadioButton.ImageIndex = ((int)(resources.GetObject("AddNewMemberRadioButton.ImageIndex")));
         this.AddNewMemberRadioButton.ImageKey = resources.GetString("AddNewMemberRadioButton.ImageKey");
         this.AddNewMemberRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("AddNewMemberRadioButton.ImeMode")));
         this.AddNewMemberRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("AddNewMemberRadioButton.Location")));
         this.AddNewMemberRadioButton.Name = "AddNewMemberRadioButton";
         this.AddNewMemberRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("AddNewMemberRadioButton.RightToLeft")));
         this.AddNewMemberRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("AddNewMemberRadioButton.Size")));
         this.AddNewMemberRadioButton.TabIndex = ((int)(resources.GetObject("AddNewMemberRadioButton.TabIndex")));
         this.AddNewMemberRadioButton.Text = resources.GetString("AddNewMemberRadioButton.Text");
         this.AddNewMemberRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("AddNewMemberRadioButton.TextAlign")));
         this.AddNewMemberRadioButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("AddNewMemberRadioButton.TextImageRelation")));
         this.AddNewMemberRadioButton.CheckedChanged += new System.EventHandler(this.AddNewMemberRadioButtonCheckedChanged);
         // 
         // OKButton
         // 
         this.OKButton.AccessibleDescription = null;
         this.OKButton.AccessibleName = null;
         this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OKButton.Anchor")));
         this.OKButton.AutoSize = ((bool)(resources.GetObject("OKButton.AutoSize")));
         this.OKButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("OKButton.AutoSizeMode")));
         this.OKButton.BackgroundImage = null;
         this.OKButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("OKButton.BackgroundImageLayout")));
         this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.OKButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OKButton.Dock")));
         this.OKButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("OKButton.FlatStyle")));
         this.OKButton.Font = null;
         this.OKButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKButton.ImageAlign")));
         this.OKButton.ImageIndex = ((int)(resources.GetObject("OKButton.ImageIndex")));
         this.OKButton.ImageKey = resources.GetString("OKButton.ImageKey");
         this.OKButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OKButton.ImeMode")));
         this.OKButton.Location = ((System.Drawing.Point)(resources.GetObject("OKButton.Location")));
         this.OKButton.Name = "OKButton";
         this.OKButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OKButton.RightToLeft")));
         this.OKButton.Size = ((System.Drawing.Size)(resources.GetObject("OKButton.Size")));
         this.OKButton.TabIndex = ((int)(resources.GetObject("OKButton.TabIndex")));
         this.OKButton.Text = resources.GetString("OKButton.Text");
         this.OKButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKButton.TextAlign")));
         this.OKButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("OKButton.TextImageRelation")));
         this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
         // 
         // MemberAddToRadioButton
         // 
         this.MemberAddToRadioButton.AccessibleDescription = null;
         this.MemberAddToRadioButton.AccessibleName = null;
         this.MemberAddToRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("MemberAddToRadioButton.Anchor")));
         this.MemberAddToRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("MemberAddToRadioButton.Appearance")));
         this.MemberAddToRadioButton.AutoSize = ((bool)(resources.GetObject("MemberAddToRadioButton.AutoSize")));
         this.MemberAddToRadioButton.BackgroundImage = null;
         this.MemberAddToRadioButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("MemberAddToRadioButton.BackgroundImageLayout")));
         this.MemberAddToRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("MemberAddToRadioButton.CheckAlign")));
         this.MemberAddToRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("MemberAddToRadioButton.Dock")));
         this.MemberAddToRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("MemberAddToRadioButton.FlatStyle")));
         this.MemberAddToRadioButton.Font = null;
         this.MemberAddToRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("MemberAddToRadioButton.ImageAlign")));
         this.MemberAddToRadioButton.ImageIndex = ((int)(resources.GetObject("MemberAddToRadioButton.ImageIndex")));
         this.MemberAddToRadioButton.ImageKey = resources.GetString("MemberAddToRadioButton.ImageKey");
         this.MemberAddToRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("MemberAddToRadioButton.ImeMode")));
         this.MemberAddToRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("MemberAddToRadioButton.Location")));
         this.MemberAddToRadioButton.Name = "MemberAddToRadioButton";
         this.MemberAddToRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("MemberAddToRadioButton.RightToLeft")));
         this.MemberAddToRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("MemberAddToRadioButton.Size")));
         this.MemberAddToRadioButton.TabIndex = ((int)(resources.GetObject("MemberAddToRadioButton.TabIndex")));
         this.MemberAddToRadioButton.Text = resources.GetString("MemberAddToRadioButton.Text");
         this.MemberAddToRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("MemberAddToRadioButton.TextAlign")));
         this.MemberAddToRadioButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("MemberAddToRadioButton.TextImageRelation")));
         // 
         // UseSettingsForAllCheckBox
         // 
         this.UseSettingsForAllCheckBox.AccessibleDescription = null;
         this.UseSettingsForAllCheckBox.AccessibleName = null;
         this.UseSettingsForAllCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("UseSettingsForAllCheckBox.Anchor")));
         this.UseSettingsForAllCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("UseSettingsForAllCheckBox.Appearance")));
         this.UseSettingsForAllCheckBox.AutoSize = ((bool)(resources.GetObject("UseSettingsForAllCheckBox.AutoSize")));
         this.UseSettingsForAllCheckBox.BackgroundImage = null;
         this.UseSettingsForAllCheckBox.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("UseSettingsForAllCheckBox.BackgroundImageLayout")));
         this.UseSettingsForAllCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UseSettingsForAllCheckBox.CheckAlign")));
         this.UseSettingsForAllCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("UseSettingsForAllCheckBox.Dock")));
         this.UseSettingsForAllCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("UseSettingsForAllCheckBox.FlatStyle")));
         this.UseSettingsForAllCheckBox.Font = null;
         this.UseSettingsForAllCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UseSettingsForAllCheckBox.ImageAlign")));
         this.UseSettingsForAllCheckBox.ImageIndex = ((int)(resources.GetObject("UseSettingsForAllCheckBox.ImageIndex")));
         this.UseSettingsForAllCheckBox.ImageKey = resources.GetString("UseSettingsForAllCheckBox.ImageKey");
         this.UseSettingsForAllCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("UseSettingsForAllCheckBox.ImeMode")));
         this.UseSettingsForAllCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("UseSettingsForAllCheckBox.Location")));
         this.UseSettingsForAllCheckBox.Name = "UseSettingsForAllCheckBox";
         this.UseSettingsForAllCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("UseSettingsForAllCheckBox.RightToLeft")));
         this.UseSettingsForAllCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("UseSettingsForAllCheckBox.Size")));
         this.UseSettingsForAllCheckBox.TabIndex = ((int)(resources.GetObject("UseSettingsForAllCheckBox.TabIndex")));
         this.UseSettingsForAllCheckBox.Text = resources.GetString("UseSettingsForAllCheckBox.Text");
         this.UseSettingsForAllCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UseSettingsForAllCheckBox.TextAlign")));
         this.UseSettingsForAllCheckBox.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("UseSettingsForAllCheckBox.TextImageRelation")));
         // 
         // NoChangeRadioButton
         // 
         this.NoChangeRadioButton.AccessibleDescription = null;
         this.NoChangeRadioButton.AccessibleName = null;
         this.NoChangeRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NoChangeRadioButton.Anchor")));
         this.NoChangeRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("NoChangeRadioButton.Appearance")));
         this.NoChangeRadioButton.AutoSize = ((bool)(resources.GetObject("NoChangeRadioButton.AutoSize")));
         this.NoChangeRadioButton.BackgroundImage = null;
         this.NoChangeRadioButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("NoChangeRadioButton.BackgroundImageLayout")));
         this.NoChangeRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NoChangeRadioButton.CheckAlign")));
         this.NoChangeRadioButton.Checked = true;
         this.NoChangeRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NoChangeRadioButton.Dock")));
         this.NoChangeRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("NoChangeRadioButton.FlatStyle")));
         this.NoChangeRadioButton.Font = null;
         this.NoChangeRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NoChangeRadioButton.ImageAlign")));
         this.NoChangeRadioButton.ImageIndex = ((int)(resources.GetObject("NoChangeRadioButton.ImageIndex")));
         this.NoChangeRadioButton.ImageKey = resources.GetString("NoChangeRadioButton.ImageKey");
         this.NoChangeRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NoChangeRadioButton.ImeMode")));
         this.NoChangeRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("NoChangeRadioButton.Location")));
         this.NoChangeRadioButton.Name = "NoChangeRadioButton";
         this.NoChangeRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NoChangeRadioButton.RightToLeft")));
         this.NoChangeRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("NoChangeRadioButton.Size")));
         this.NoChangeRadioButton.TabIndex = ((int)(resources.GetObject("NoChangeRadioButton.TabIndex")));
         this.NoChangeRadioButton.TabStop = true;
         this.NoChangeRadioButton.Text = resources.GetString("NoChangeRadioButton.Text");
         this.NoChangeRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NoChangeRadioButton.TextAlign")));
         this.NoChangeRadioButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("NoChangeRadioButton.TextImageRelation")));
         // 
         // DoubleMemberFormClass
         // 
         this.AcceptButton = this.OKButton;
         this.AccessibleDescription = null;
         this.AccessibleName = null;
         this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
         this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
         this.AutoSize = ((bool)(resources.GetObject("$this.AutoSize")));
         this.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("$this.AutoSizeMode")));
         this.BackgroundImage = null;
         this.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("$this.BackgroundImageLayout")));
         this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
         this.ControlBox = false;
         this.Controls.Add(this.UseSettingsForAllCheckBox);
         this.Controls.Add(this.panel1);
         this.Controls.Add(this.MemberAddToRadioButton);
         this.Controls.Add(this.OKButton);
         this.Controls.Add(this.AddNewMemberRadioButton);
         this.Controls.Add(this.UpdateRadioButton);
         this.Controls.Add(this.NoChangeRadioButton);
         this.Controls.Add(this.DuplicateLabel);
         this.Font = null;
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
         this.Icon = null;
         this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
         this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
         this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
         this.Name = "DoubleMemberFormClass";
         this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
         this.RightToLeftLayout = ((bool)(resources.GetObject("$this.RightToLeftLayout")));
         this.ShowInTaskbar = false;
         this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
         this.Text = resources.GetString("Admin.DoubleMemberFormClassTitle.Text");
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.ResumeLayout(false);

      }

      private void AddNewMemberRadioButtonCheckedChanged(object sender, System.EventArgs e) {
         if (this.AddNewMemberRadioButton.Checked.Equals(true)) {
            this.CreateSystemLoginRadioButton.Enabled = true;
            this.OwnLoginNameRadioButton.Enabled = true;
            this.LoginTextBox.Enabled = true;
         } else {
            this.CreateSystemLoginRadioButton.Enabled = false;
            this.OwnLoginNameRadioButton.Enabled = false;
            this.LoginTextBox.Enabled = false;
         }
      }

      private void OKButtonClick(object sender, System.EventArgs e) {
         // analyses choice
         if (this.NoChangeRadioButton.Checked.Equals(true)) {
            DoubleMemberFormClass.CheckedFunction = 1;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
         }
         if (this.UpdateRadioButton.Checked.Equals(true)) {
            DoubleMemberFormClass.CheckedFunction = 2;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
         }
         if (this.MemberAddToRadioButton.Checked.Equals(true)) {
            DoubleMemberFormClass.CheckedFunction = 3;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
         }
         if (this.AddNewMemberRadioButton.Checked.Equals(true)) {
            // System-Login?
            if (this.CreateSystemLoginRadioButton.Checked.Equals(true)) {
               DoubleMemberFormClass.CheckedFunction = 5;
               this.DialogResult = System.Windows.Forms.DialogResult.OK;
               this.Close();
            } else {
               DoubleMemberFormClass.CheckedFunction = 6;
               if (this.LoginTextBox.Text.Equals("")) { // Login is empty    => stay in the Dialog
                  this.DialogResult = System.Windows.Forms.DialogResult.None;
               } else {
                  this.CreatedLogin = LoginTextBox.Text; // not done yet. Return could be abort
                  // check if exist already
                  bool Exist = false;
                  for (int i = 0; i <= MainForm.WebweaverUserList.Count - 1; i++) {
                     WebweaverUserClass Wu = (WebweaverUserClass)MainForm.WebweaverUserList[i];
                     if (Wu.Login.Substring(0, Wu.Login.IndexOf("@")).ToLower().Equals(this.CreatedLogin.ToLower())) {
                        System.Resources.ResourceManager Resource = new System.Resources.ResourceManager(typeof(DoubleMemberFormClass));
                        System.Windows.Forms.MessageBox.Show(Resource.GetString("Admin.NewLoginAlreadyThere.Text"), Resource.GetString("Admin.NewLoginAlreadyThere.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        Exist = true;
                        break;
                     }
                  }
                  if (Exist.Equals(false)) {
                     this.DialogResult = System.Windows.Forms.DialogResult.OK;
                     this.Close();
                  } else {
                     this.DialogResult = System.Windows.Forms.DialogResult.None;
                  }
               }
            }
         }
         // other settings?
         if (this.UseSettingsForAllCheckBox.Checked.Equals(true)) {
            if (DoubleMemberFormClass.CheckedFunction.Equals(6)) {
               // don't create therefore no Login to copy
               DoubleMemberFormClass.UseSettingForAll = false;
            } else {
               DoubleMemberFormClass.UseSettingForAll = true;
            }
         } else {
            DoubleMemberFormClass.UseSettingForAll = false;
         }
      }
   }
}
