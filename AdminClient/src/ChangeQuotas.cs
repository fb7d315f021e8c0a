/*
 * A modal Windows Forms dialog for editing storage quotas for ten areas (mail, web, file, wiki,
 * image, external, courselets, Lerntagebuch, forum, blog) as text. The quota boxes and kilobyte
 * labels are public, and the labels get no text in this class, so callers fill them before showing
 * the dialog and read the boxes afterwards. When the dialog becomes visible, each area whose
 * kilobyte label matches the zero-kilobyte maximum text is disabled and its box forced to "0". OK
 * normalizes the numbers and returns DialogResult.OK; Dismiss returns Cancel.
 */
using System;
using System.Windows.Forms;
using MideTec;
using System.Drawing;

namespace AdminClient
{
	public class ChangeQuotas : Form
	{
		private System.ComponentModel.IContainer components;
		public Label CourseletsQuotaLabel;
		public TextBox CourseletsQuotaTextBox;
		public Label CourseletsKiloByteLabel;
		public Label WebKiloBytesLabel;
		public Label FileKiloBytesLabel;
		public Label MailKiloBytesLabel;
		private Button DismissButton;
		private Button OKButton;
		public Label WikiKiloByteLabel;
		public Label ImageQuotaLabel;
		public TextBox ImageQuotaTextBox;
		public Label ImageKiloByteLabel;
		public Label ExternalQuotaLabel;
		public TextBox ExternalQuotaTextBox;
		public Label ExternalKiloByteLabel;
		public TextBox WikiQuotaTextBox;
		public Label WikiQuotaLabel;
		public Label WebQuotaLabel;
		public TextBox WebQuotaTextBox;
		public Label FileQuotaLabel;
		public TextBox FileQuotaTextBox;
		public TextBox MailQuotaTextBox;
		public Label MailQuotaLabel;
		private GroupBox MainGroupBox;
		public Label BlogKiloByteLabel;
		public TextBox BlogQuotaTextBox;
		public Label BlogQuotaLabel;
		public Label ForumKiloByteLabel;
		public TextBox ForumQuotaTextBox;
		public Label ForumQuotaLabel;
		public Label LerntagebuchKiloByteLabel;
		public TextBox LerntagebuchQuotaTextBox;
		public Label LerntagebuchQuotaLabel;

		#region Konstruktor
		//Konstruktor
		public ChangeQuotas()
		{
            // InitializeComponent later sets AutoScaleMode to Font, which replaces this value.
            this.AutoScaleMode = AutoScaleMode.Dpi;
			InitializeComponent();

			//Anwenden der übergebenen Systemeinstellungen
			WikiQuotaLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.WikiLabel.Text");

			// These resource texts overwrite the designer defaults, so they must run after
			// InitializeComponent has created the controls.
			OKButton.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.OkButton.Text");
			DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
			WebQuotaLabel.Text = WebweaverResources.GetString("AdminChange.QuotasForm.WebLabel.Text");;
			MainGroupBox.Text = WebweaverResources.GetString("QuotasGroupBox.Text");
			FileQuotaLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.FileQuotaLabel.Text");
			MailQuotaLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.MailQuotaLabel.Text");
			ImageQuotaLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.ImageQuotaLabel.Text");
			ExternalQuotaLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.ExternalQuotaLabel.Text");
			CourseletsQuotaLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.CourseletsQuotaLabel.Text");
			LerntagebuchQuotaLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.LerntagebuchQuotaLabel.Text");
			ForumQuotaLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.ForumQuotaLabel.Text");
			BlogQuotaLabel.Text = WebweaverResources.GetString("Admin.ChangeQuotasForm.BlogQuotaLabel.Text");

			this.Text = WebweaverResources.GetString("Admin.ChangeQuotasFormTitle.Text");
			// VisibleChanged fires on both show and hide, so the handler checks Visible itself.
			this.VisibleChanged += new EventHandler(ChangeQuotasFormVisibleChanged);
		}
		#endregion
		
		#region Methods
		//Wenn " ÜBERNEHMEN " Button gedrückt wird
		void OKButtonClick(object sender, EventArgs e)
		{
			// Each box is handled the same way. Text that long.TryParse rejects, such as empty,
			// non-numeric or out-of-range input, is left unchanged. Text that parses is rewritten
			// in canonical form, for example " 042" becomes "42", and negative values are clamped,
			// so "-5" becomes "0".
			long l;
			if (long.TryParse(FileQuotaTextBox.Text, out l))
				FileQuotaTextBox.Text = (l < 0) ? "0" : l.ToString();
			if (long.TryParse(MailQuotaTextBox.Text, out l))
				MailQuotaTextBox.Text = (l < 0) ? "0" : l.ToString();
			if (long.TryParse(WebQuotaTextBox.Text, out l))
				WebQuotaTextBox.Text = (l < 0) ? "0" : l.ToString();
			if (long.TryParse(WikiQuotaTextBox.Text, out l))
				WikiQuotaTextBox.Text = (l < 0) ? "0" : l.ToString();
			if (long.TryParse(ImageQuotaTextBox.Text, out l))
				ImageQuotaTextBox.Text = (l < 0) ? "0" : l.ToString();
			if (long.TryParse(ExternalQuotaTextBox.Text, out l))
				ExternalQuotaTextBox.Text = (l < 0) ? "0" : l.ToString();
			if (long.TryParse(CourseletsQuotaTextBox.Text, out l))
				CourseletsQuotaTextBox.Text = (l < 0) ? "0" : l.ToString();
			if (long.TryParse(LerntagebuchQuotaTextBox.Text, out l))
				LerntagebuchQuotaTextBox.Text = (l < 0) ? "0" : l.ToString();
			if (long.TryParse(ForumQuotaTextBox.Text, out l))
				ForumQuotaTextBox.Text = (l < 0) ? "0" : l.ToString();
			if (long.TryParse(BlogQuotaTextBox.Text, out l))
				BlogQuotaTextBox.Text = (l < 0) ? "0" : l.ToString();
			// Setting DialogResult lets ShowDialog callers see OK; the normalized texts stay in
			// the boxes for them to read.
			DialogResult = DialogResult.OK;
			this.Close();
		}
		
		//Wenn " ABBRECHEN " Button gedrückt wird
		void DismissButtonClick(object sender, EventArgs e)
		{
			// The designer also gives DismissButton a DialogResult of Cancel and makes it the
			// form's CancelButton, so Escape leads to the same result.
			DialogResult = DialogResult.Cancel;
			this.Close();
		}
		
		//Methode wird durch den EventHandler aufgerufen
		//wenn die Form angezeigt wird
		void ChangeQuotasFormVisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				// Building s once with %1 replaced by "0" gives the exact label text that marks an
				// area as having a zero-kilobyte maximum; each label is compared to it by exact
				// string equality.
				string s = WebweaverResources.GetString("Admin.ChangeQuotasForm.MaxKiloBytesText");
				s = s.Replace("%1", "0");
				//Überprüfen, ob in einem Label "Kilobytes maximal" steht
				if (WebKiloBytesLabel.Text == s)
				{
					// The label, box and kilobyte label are disabled together, and the box is
					// forced to "0" so that OK submits zero for this area.
					WebQuotaLabel.Enabled = false;
					WebQuotaTextBox.Enabled = false;
					WebKiloBytesLabel.Enabled = false;
					//Beim Servmodus Web muss der Wert der TexBox auch auf null gesetzt werden
					WebQuotaTextBox.Text = "0";
				}
				if (MailKiloBytesLabel.Text == s)
				{
					MailKiloBytesLabel.Enabled = false;
					MailQuotaLabel.Enabled = false;
					MailQuotaTextBox.Enabled = false;
					//Beim Servmodus Mail muss der Wert der TexBox auch auf null gesetzt werden
					MailQuotaTextBox.Text = "0";
				}
				// Nothing in this class sets Enabled back to true, so an area disabled on one
				// showing stays disabled if the same form instance is shown again.
				if (FileKiloBytesLabel.Text == s)
				{
					FileKiloBytesLabel.Enabled = false;
					FileQuotaLabel.Enabled = false;
					FileQuotaTextBox.Enabled = false;
					FileQuotaTextBox.Text = "0";
				}
				if (WikiKiloByteLabel.Text == s)
				{
					WikiKiloByteLabel.Enabled = false;
					WikiQuotaLabel.Enabled = false;
					WikiQuotaTextBox.Enabled = false;
					WikiQuotaTextBox.Text = "0";
				}
				if (ImageKiloByteLabel.Text == s)
				{
					ImageKiloByteLabel.Enabled = false;
					ImageQuotaLabel.Enabled = false;
					ImageQuotaTextBox.Enabled = false;
					ImageQuotaTextBox.Text = "0";
				}
				if (ExternalKiloByteLabel.Text == s)
				{
					ExternalKiloByteLabel.Enabled = false;
					ExternalQuotaLabel.Enabled = false;
					ExternalQuotaTextBox.Enabled = false;
					ExternalQuotaTextBox.Text = "0";
				}
				if (CourseletsKiloByteLabel.Text == s)
				{
					CourseletsKiloByteLabel.Enabled = false;
					CourseletsQuotaLabel.Enabled = false;
					CourseletsQuotaTextBox.Enabled = false;
					CourseletsQuotaTextBox.Text = "0";
				}
				if (LerntagebuchKiloByteLabel.Text == s)
				{
					LerntagebuchKiloByteLabel.Enabled = false;
					LerntagebuchQuotaLabel.Enabled = false;
					LerntagebuchQuotaTextBox.Enabled = false;
					LerntagebuchQuotaTextBox.Text = "0";
				}
				if (ForumKiloByteLabel.Text == s)
				{
					ForumKiloByteLabel.Enabled = false;
					ForumQuotaLabel.Enabled = false;
					ForumQuotaTextBox.Enabled = false;
					ForumQuotaTextBox.Text = "0";
				}
				if (BlogKiloByteLabel.Text == s)
				{
					BlogKiloByteLabel.Enabled = false;
					BlogQuotaLabel.Enabled = false;
					BlogQuotaTextBox.Enabled = false;
					BlogQuotaTextBox.Text = "0";
				}
			}
		}
        #endregion        
		#region Dispose
        /// <summary>
        /// The designer code never creates components, so it stays null here; the child controls
        /// are disposed through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Lays out ten rows, each a name label, a text box and a kilobyte label, placed 32 pixels
        /// apart from Mail at the top to Blog at the bottom. The designer texts set here are
        /// replaced by the constructor's resource lookups. Because AcceptButton is set to OKButton,
        /// Enter runs OKButtonClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainGroupBox = new System.Windows.Forms.GroupBox();
            this.BlogKiloByteLabel = new System.Windows.Forms.Label();
            this.BlogQuotaTextBox = new System.Windows.Forms.TextBox();
            this.BlogQuotaLabel = new System.Windows.Forms.Label();
            this.ForumKiloByteLabel = new System.Windows.Forms.Label();
            this.ForumQuotaTextBox = new System.Windows.Forms.TextBox();
            this.ForumQuotaLabel = new System.Windows.Forms.Label();
            this.LerntagebuchKiloByteLabel = new System.Windows.Forms.Label();
            this.LerntagebuchQuotaTextBox = new System.Windows.Forms.TextBox();
            this.LerntagebuchQuotaLabel = new System.Windows.Forms.Label();
            this.CourseletsKiloByteLabel = new System.Windows.Forms.Label();
            this.CourseletsQuotaTextBox = new System.Windows.Forms.TextBox();
            this.CourseletsQuotaLabel = new System.Windows.Forms.Label();
            this.ExternalKiloByteLabel = new System.Windows.Forms.Label();
            this.ExternalQuotaTextBox = new System.Windows.Forms.TextBox();
            this.ExternalQuotaLabel = new System.Windows.Forms.Label();
            this.ImageKiloByteLabel = new System.Windows.Forms.Label();
            this.ImageQuotaTextBox = new System.Windows.Forms.TextBox();
            this.ImageQuotaLabel = new System.Windows.Forms.Label();
            this.WikiKiloByteLabel = new System.Windows.Forms.Label();
            this.WikiQuotaTextBox = new System.Windows.Forms.TextBox();
            this.WikiQuotaLabel = new System.Windows.Forms.Label();
            this.FileKiloBytesLabel = new System.Windows.Forms.Label();
            this.FileQuotaTextBox = new System.Windows.Forms.TextBox();
            this.FileQuotaLabel = new System.Windows.Forms.Label();
            this.WebKiloBytesLabel = new System.Windows.Forms.Label();
            this.WebQuotaTextBox = new System.Windows.Forms.TextBox();
            this.WebQuotaLabel = new System.Windows.Forms.Label();
            this.MailKiloBytesLabel = new System.Windows.Forms.Label();
            this.MailQuotaTextBox = new System.Windows.Forms.TextBox();
            this.MailQuotaLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.MainGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainGroupBox
            // 
            this.MainGroupBox.Controls.Add(this.BlogKiloByteLabel);
            this.MainGroupBox.Controls.Add(this.BlogQuotaTextBox);
            this.MainGroupBox.Controls.Add(this.BlogQuotaLabel);
            this.MainGroupBox.Controls.Add(this.ForumKiloByteLabel);
            this.MainGroupBox.Controls.Add(this.ForumQuotaTextBox);
            this.MainGroupBox.Controls.Add(this.ForumQuotaLabel);
            this.MainGroupBox.Controls.Add(this.LerntagebuchKiloByteLabel);
            this.MainGroupBox.Controls.Add(this.LerntagebuchQuotaTextBox);
            this.MainGroupBox.Controls.Add(this.LerntagebuchQuotaLabel);
            this.MainGroupBox.Controls.Add(this.CourseletsKiloByteLabel);
            this.MainGroupBox.Controls.Add(this.CourseletsQuotaTextBox);
            this.MainGroupBox.Controls.Add(this.CourseletsQuotaLabel);
            this.MainGroupBox.Controls.Add(this.ExternalKiloByteLabel);
            this.MainGroupBox.Controls.Add(this.ExternalQuotaTextBox);
            this.MainGroupBox.Controls.Add(this.ExternalQuotaLabel);
            this.MainGroupBox.Controls.Add(this.ImageKiloByteLabel);
            this.MainGroupBox.Controls.Add(this.ImageQuotaTextBox);
            this.MainGroupBox.Controls.Add(this.ImageQuotaLabel);
            this.MainGroupBox.Controls.Add(this.WikiKiloByteLabel);
            this.MainGroupBox.Controls.Add(this.WikiQuotaTextBox);
            this.MainGroupBox.Controls.Add(this.WikiQuotaLabel);
            this.MainGroupBox.Controls.Add(this.FileKiloBytesLabel);
            this.MainGroupBox.Controls.Add(this.FileQuotaTextBox);
            this.MainGroupBox.Controls.Add(this.FileQuotaLabel);
            this.MainGroupBox.Controls.Add(this.WebKiloBytesLabel);
            this.MainGroupBox.Controls.Add(this.WebQuotaTextBox);
            this.MainGroupBox.Controls.Add(this.WebQuotaLabel);
            this.MainGroupBox.Controls.Add(this.MailKiloBytesLabel);
            this.MainGroupBox.Controls.Add(this.MailQuotaTextBox);
            this.MainGroupBox.Controls.Add(this.MailQuotaLabel);
            this.MainGroupBox.Location = new System.Drawing.Point(12, 12);
            this.MainGroupBox.Name = "MainGroupBox";
            this.MainGroupBox.Size = new System.Drawing.Size(416, 362);
            this.MainGroupBox.TabIndex = 0;
            this.MainGroupBox.TabStop = false;
            this.MainGroupBox.Text = "Quoten";
            // 
            // BlogKiloByteLabel
            // 
            this.BlogKiloByteLabel.Location = new System.Drawing.Point(213, 315);
            this.BlogKiloByteLabel.Name = "BlogKiloByteLabel";
            this.BlogKiloByteLabel.Size = new System.Drawing.Size(167, 20);
            this.BlogKiloByteLabel.TabIndex = 29;
            this.BlogKiloByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BlogQuotaTextBox
            // 
            this.BlogQuotaTextBox.Location = new System.Drawing.Point(92, 315);
            this.BlogQuotaTextBox.Name = "BlogQuotaTextBox";
            this.BlogQuotaTextBox.Size = new System.Drawing.Size(100, 20);
            this.BlogQuotaTextBox.TabIndex = 28;
            // 
            // BlogQuotaLabel
            // 
            this.BlogQuotaLabel.Location = new System.Drawing.Point(6, 315);
            this.BlogQuotaLabel.Name = "BlogQuotaLabel";
            this.BlogQuotaLabel.Size = new System.Drawing.Size(80, 23);
            this.BlogQuotaLabel.TabIndex = 27;
            this.BlogQuotaLabel.Text = "Blog";
            this.BlogQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ForumKiloByteLabel
            // 
            this.ForumKiloByteLabel.Location = new System.Drawing.Point(213, 283);
            this.ForumKiloByteLabel.Name = "ForumKiloByteLabel";
            this.ForumKiloByteLabel.Size = new System.Drawing.Size(167, 20);
            this.ForumKiloByteLabel.TabIndex = 26;
            this.ForumKiloByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ForumQuotaTextBox
            // 
            this.ForumQuotaTextBox.Location = new System.Drawing.Point(92, 283);
            this.ForumQuotaTextBox.Name = "ForumQuotaTextBox";
            this.ForumQuotaTextBox.Size = new System.Drawing.Size(100, 20);
            this.ForumQuotaTextBox.TabIndex = 25;
            // 
            // ForumQuotaLabel
            // 
            this.ForumQuotaLabel.Location = new System.Drawing.Point(6, 282);
            this.ForumQuotaLabel.Name = "ForumQuotaLabel";
            this.ForumQuotaLabel.Size = new System.Drawing.Size(80, 23);
            this.ForumQuotaLabel.TabIndex = 24;
            this.ForumQuotaLabel.Text = "Forum";
            this.ForumQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LerntagebuchKiloByteLabel
            // 
            this.LerntagebuchKiloByteLabel.Location = new System.Drawing.Point(213, 251);
            this.LerntagebuchKiloByteLabel.Name = "LerntagebuchKiloByteLabel";
            this.LerntagebuchKiloByteLabel.Size = new System.Drawing.Size(167, 20);
            this.LerntagebuchKiloByteLabel.TabIndex = 23;
            this.LerntagebuchKiloByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LerntagebuchQuotaTextBox
            // 
            this.LerntagebuchQuotaTextBox.Location = new System.Drawing.Point(92, 251);
            this.LerntagebuchQuotaTextBox.Name = "LerntagebuchQuotaTextBox";
            this.LerntagebuchQuotaTextBox.Size = new System.Drawing.Size(100, 20);
            this.LerntagebuchQuotaTextBox.TabIndex = 22;
            // 
            // LerntagebuchQuotaLabel
            // 
            this.LerntagebuchQuotaLabel.Location = new System.Drawing.Point(6, 251);
            this.LerntagebuchQuotaLabel.Name = "LerntagebuchQuotaLabel";
            this.LerntagebuchQuotaLabel.Size = new System.Drawing.Size(80, 23);
            this.LerntagebuchQuotaLabel.TabIndex = 21;
            this.LerntagebuchQuotaLabel.Text = "Lerntagebuch";
            this.LerntagebuchQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CourseletsKiloByteLabel
            // 
            this.CourseletsKiloByteLabel.Location = new System.Drawing.Point(213, 219);
            this.CourseletsKiloByteLabel.Name = "CourseletsKiloByteLabel";
            this.CourseletsKiloByteLabel.Size = new System.Drawing.Size(167, 20);
            this.CourseletsKiloByteLabel.TabIndex = 20;
            this.CourseletsKiloByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CourseletsQuotaTextBox
            // 
            this.CourseletsQuotaTextBox.Location = new System.Drawing.Point(92, 219);
            this.CourseletsQuotaTextBox.Name = "CourseletsQuotaTextBox";
            this.CourseletsQuotaTextBox.Size = new System.Drawing.Size(100, 20);
            this.CourseletsQuotaTextBox.TabIndex = 19;
            // 
            // CourseletsQuotaLabel
            // 
            this.CourseletsQuotaLabel.Location = new System.Drawing.Point(6, 219);
            this.CourseletsQuotaLabel.Name = "CourseletsQuotaLabel";
            this.CourseletsQuotaLabel.Size = new System.Drawing.Size(80, 23);
            this.CourseletsQuotaLabel.TabIndex = 18;
            this.CourseletsQuotaLabel.Text = "Courselets";
            this.CourseletsQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ExternalKiloByteLabel
            // 
            this.ExternalKiloByteLabel.Location = new System.Drawing.Point(213, 187);
            this.ExternalKiloByteLabel.Name = "ExternalKiloByteLabel";
            this.ExternalKiloByteLabel.Size = new System.Drawing.Size(167, 20);
            this.ExternalKiloByteLabel.TabIndex = 17;
            this.ExternalKiloByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ExternalQuotaTextBox
            // 
            this.ExternalQuotaTextBox.Location = new System.Drawing.Point(92, 187);
            this.ExternalQuotaTextBox.Name = "ExternalQuotaTextBox";
            this.ExternalQuotaTextBox.Size = new System.Drawing.Size(100, 20);
            this.ExternalQuotaTextBox.TabIndex = 16;
            // 
            // ExternalQuotaLabel
            // 
            this.ExternalQuotaLabel.Location = new System.Drawing.Point(6, 187);
            this.ExternalQuotaLabel.Name = "ExternalQuotaLabel";
            this.ExternalQuotaLabel.Size = new System.Drawing.Size(80, 23);
            this.ExternalQuotaLabel.TabIndex = 15;
            this.ExternalQuotaLabel.Text = "Desktop";
            this.ExternalQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ImageKiloByteLabel
            // 
            this.ImageKiloByteLabel.Location = new System.Drawing.Point(213, 155);
            this.ImageKiloByteLabel.Name = "ImageKiloByteLabel";
            this.ImageKiloByteLabel.Size = new System.Drawing.Size(167, 20);
            this.ImageKiloByteLabel.TabIndex = 14;
            this.ImageKiloByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ImageQuotaTextBox
            // 
            this.ImageQuotaTextBox.Location = new System.Drawing.Point(92, 155);
            this.ImageQuotaTextBox.Name = "ImageQuotaTextBox";
            this.ImageQuotaTextBox.Size = new System.Drawing.Size(100, 20);
            this.ImageQuotaTextBox.TabIndex = 13;
            // 
            // ImageQuotaLabel
            // 
            this.ImageQuotaLabel.Location = new System.Drawing.Point(6, 155);
            this.ImageQuotaLabel.Name = "ImageQuotaLabel";
            this.ImageQuotaLabel.Size = new System.Drawing.Size(80, 23);
            this.ImageQuotaLabel.TabIndex = 12;
            this.ImageQuotaLabel.Text = "Image";
            this.ImageQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WikiKiloByteLabel
            // 
            this.WikiKiloByteLabel.Location = new System.Drawing.Point(213, 123);
            this.WikiKiloByteLabel.Name = "WikiKiloByteLabel";
            this.WikiKiloByteLabel.Size = new System.Drawing.Size(167, 20);
            this.WikiKiloByteLabel.TabIndex = 11;
            this.WikiKiloByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WikiQuotaTextBox
            // 
            this.WikiQuotaTextBox.Location = new System.Drawing.Point(92, 123);
            this.WikiQuotaTextBox.Name = "WikiQuotaTextBox";
            this.WikiQuotaTextBox.Size = new System.Drawing.Size(100, 20);
            this.WikiQuotaTextBox.TabIndex = 10;
            // 
            // WikiQuotaLabel
            // 
            this.WikiQuotaLabel.Location = new System.Drawing.Point(6, 123);
            this.WikiQuotaLabel.Name = "WikiQuotaLabel";
            this.WikiQuotaLabel.Size = new System.Drawing.Size(80, 23);
            this.WikiQuotaLabel.TabIndex = 9;
            this.WikiQuotaLabel.Text = "Wiki";
            this.WikiQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FileKiloBytesLabel
            // 
            this.FileKiloBytesLabel.Location = new System.Drawing.Point(213, 91);
            this.FileKiloBytesLabel.Name = "FileKiloBytesLabel";
            this.FileKiloBytesLabel.Size = new System.Drawing.Size(167, 20);
            this.FileKiloBytesLabel.TabIndex = 8;
            this.FileKiloBytesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FileQuotaTextBox
            // 
            this.FileQuotaTextBox.Location = new System.Drawing.Point(92, 91);
            this.FileQuotaTextBox.Name = "FileQuotaTextBox";
            this.FileQuotaTextBox.Size = new System.Drawing.Size(100, 20);
            this.FileQuotaTextBox.TabIndex = 7;
            // 
            // FileQuotaLabel
            // 
            this.FileQuotaLabel.Location = new System.Drawing.Point(6, 89);
            this.FileQuotaLabel.Name = "FileQuotaLabel";
            this.FileQuotaLabel.Size = new System.Drawing.Size(80, 23);
            this.FileQuotaLabel.TabIndex = 6;
            this.FileQuotaLabel.Text = "Datei";
            this.FileQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WebKiloBytesLabel
            // 
            this.WebKiloBytesLabel.Location = new System.Drawing.Point(213, 59);
            this.WebKiloBytesLabel.Name = "WebKiloBytesLabel";
            this.WebKiloBytesLabel.Size = new System.Drawing.Size(167, 20);
            this.WebKiloBytesLabel.TabIndex = 5;
            this.WebKiloBytesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WebQuotaTextBox
            // 
            this.WebQuotaTextBox.Location = new System.Drawing.Point(92, 59);
            this.WebQuotaTextBox.Name = "WebQuotaTextBox";
            this.WebQuotaTextBox.Size = new System.Drawing.Size(100, 20);
            this.WebQuotaTextBox.TabIndex = 4;
            // 
            // WebQuotaLabel
            // 
            this.WebQuotaLabel.Location = new System.Drawing.Point(6, 58);
            this.WebQuotaLabel.Name = "WebQuotaLabel";
            this.WebQuotaLabel.Size = new System.Drawing.Size(80, 23);
            this.WebQuotaLabel.TabIndex = 3;
            this.WebQuotaLabel.Text = "Web";
            this.WebQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MailKiloBytesLabel
            // 
            this.MailKiloBytesLabel.Location = new System.Drawing.Point(213, 27);
            this.MailKiloBytesLabel.Name = "MailKiloBytesLabel";
            this.MailKiloBytesLabel.Size = new System.Drawing.Size(167, 20);
            this.MailKiloBytesLabel.TabIndex = 2;
            this.MailKiloBytesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MailQuotaTextBox
            // 
            this.MailQuotaTextBox.Location = new System.Drawing.Point(92, 27);
            this.MailQuotaTextBox.Name = "MailQuotaTextBox";
            this.MailQuotaTextBox.Size = new System.Drawing.Size(100, 20);
            this.MailQuotaTextBox.TabIndex = 1;
            // 
            // MailQuotaLabel
            // 
            this.MailQuotaLabel.Location = new System.Drawing.Point(6, 27);
            this.MailQuotaLabel.Name = "MailQuotaLabel";
            this.MailQuotaLabel.Size = new System.Drawing.Size(80, 23);
            this.MailQuotaLabel.TabIndex = 0;
            this.MailQuotaLabel.Text = "Mail";
            this.MailQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(67, 380);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(90, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(285, 380);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(90, 23);
            this.DismissButton.TabIndex = 2;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // ChangeQuotas
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(442, 418);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.MainGroupBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeQuotas";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Quotenverwaltung";
            this.MainGroupBox.ResumeLayout(false);
            this.MainGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

		#endregion
	}
}
