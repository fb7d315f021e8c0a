/*
 * Shows a modal dialog with seven quota text boxes: mail, web, file, wiki, image, external and
 * courselets. Each row has a caption label, a text box and a kilobyte label. When the form becomes
 * visible, any row whose kilobyte label matches the localized maximum text for zero is disabled
 * and its box is set to "0". OK changes any negative integer to "0" and closes with
 * DialogResult.OK. Dismiss or Escape closes with Cancel, and callers then read the public text
 * boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace AdminClient
{
  public class ChangeQuotasForm : Form
  {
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
  
    private System.ComponentModel.IContainer components = null;

    public ChangeQuotasForm()
    {
      this.AutoScaleMode = AutoScaleMode.Dpi;
      
      // Erforderlich für Windows.Forms-Klassenkompositions-Designerunterstützung
      this.InitializeComponent();

      // This must run after InitializeComponent, because the controls are created there and would
      // still be null before it. The lookups replace the German texts set by the designer.
      global::Webweaver.WebweaverResourcesClass wrs =
	new global::Webweaver.WebweaverResourcesClass(typeof(ChangeQuotasForm));
      WikiQuotaLabel.Text = wrs.GetString("Admin.ChangeQuotasForm.WikiLabel.Text");
      OKButton.Text = wrs.GetString("Admin.ChangeQuotasForm.OkButton.Text");
      DismissButton.Text = wrs.GetString("DismissButton.Text");
      WebQuotaLabel.Text = wrs.GetString("AdminChange.QuotasForm.WebLabel.Text");
      MainGroupBox.Text = wrs.GetString("QuotasGroupBox.Text");
      FileQuotaLabel.Text = wrs.GetString("Admin.ChangeQuotasForm.FileQuotaLabel.Text");
      MailQuotaLabel.Text = wrs.GetString("Admin.ChangeQuotasForm.MailQuotaLabel.Text");
      ImageQuotaLabel.Text = wrs.GetString("Admin.ChangeQuotasForm.ImageQuotaLabel.Text");
      ExternalQuotaLabel.Text = wrs.GetString("Admin.ChangeQuotasForm.ExternalQuotaLabel.Text");
      CourseletsQuotaLabel.Text = wrs.GetString("Admin.ChangeQuotasForm.CourseletsQuotaLabel.Text");
      this.Text = wrs.GetString("Admin.ChangeQuotasFormTitle.Text");
      // The handler fires on both show and hide, so it checks Visible itself.
      VisibleChanged += new EventHandler(ChangeQuotasFormVisibleChanged);
    }
    
    /// <summary>
    /// This handler and TextBox1TextChanged are wired up in InitializeComponent, so deleting either
    /// method also means deleting its subscription there.
    /// </summary>
    private void MainGroupBoxEnter(object sender, EventArgs e)
    {
    }
    
    private void TextBox1TextChanged(object sender, EventArgs e)
    {
    }
    
    /// <summary>
    /// Convert.ToInt32 throws on text that is not a number or does not fit an int, and the empty
    /// catch leaves that text as it was. For example, "-5" becomes "0", while "abc" and "" stay
    /// unchanged. Large positive values are not limited.
    /// </summary>
    private void OKButtonClick(object sender, EventArgs e)
    {
      try
	{
	  if (Convert.ToInt32(FileQuotaTextBox.Text) < 0)
	    {
	      FileQuotaTextBox.Text = "0";
	    }
	}
      catch (Exception)
	{  
	}
      
      try 
	{
	  if (Convert.ToInt32(MailQuotaTextBox.Text) < 0)
	    {
	      MailQuotaTextBox.Text = "0";
	    }
	}
      catch (Exception)
	{
	}
      
      try
	{
	  if (Convert.ToInt32(WebQuotaTextBox.Text) < 0)
	    {
	      WebQuotaTextBox.Text = "0";
	    }
	}
      catch (Exception)
	{  
	}

      try
	{
	  if (Convert.ToInt32(WikiQuotaTextBox.Text) < 0)
	    {
	      WikiQuotaTextBox.Text = "0";
	    }
	}
      catch (Exception)
	{
	}

      try
	{
	  if (Convert.ToInt32(ImageQuotaTextBox.Text) < 0)
	    {
	      ImageQuotaTextBox.Text = "0";
	    }
	}
      catch (Exception)
	{  
	}
      
      try
	{
	  if (Convert.ToInt32(ExternalQuotaTextBox.Text) < 0)
	    {
	      ExternalQuotaTextBox.Text = "0";
	    }
	}
      catch (Exception)
	{
	}
      
      try
	{
	  if (Convert.ToInt32(CourseletsQuotaTextBox.Text) < 0)
	    {
	      CourseletsQuotaTextBox.Text = "0";
	    }
	}
      catch (Exception)
	{  
	}

      // OK is returned even when some boxes still hold text that could not be parsed.
      DialogResult = DialogResult.OK;
      Close();
    }
    
    /// <summary>
    /// DismissButton is also the form's CancelButton, so Escape ends here with the same Cancel
    /// result.
    /// </summary>
    private void DismissButtonClick(object sender, EventArgs e)
    {      
      DialogResult = DialogResult.Cancel;
      Close();
    }
    
    private void ChangeQuotasFormVisibleChanged(object Sender, EventArgs EvArgs)
    {
      if (Visible.Equals(true))
	{
	  global::Webweaver.WebweaverResourcesClass wrs =
	    new global::Webweaver.WebweaverResourcesClass(typeof(ChangeQuotasForm));
	  // Every "%1" in the localized template is replaced by "0" to build the text a kilobyte label
	  // shows when the maximum is zero. Only an exact match disables a row.
	  string cmp = wrs.GetString("Admin.ChangeQuotasForm.MaxKiloBytesText");
	  cmp = cmp.Replace("%1", "0");

	  // for web
	  if (WebKiloBytesLabel.Text.Equals(cmp) == true)
	    {
	      // Nothing re-enables a disabled row, so if the same instance is shown again the row
	      // stays disabled. Forcing "0" makes the caller read 0 for that category.
	      WebQuotaLabel.Enabled = false;
	      WebQuotaTextBox.Enabled = false;
	      WebKiloBytesLabel.Enabled = false;
	      WebQuotaTextBox.Text = "0";
	    }

	  // for mail
	  if (MailKiloBytesLabel.Text.Equals(cmp) == true)
	    {
	      MailKiloBytesLabel.Enabled = false;
	      MailQuotaLabel.Enabled = false;
	      MailQuotaTextBox.Enabled = false;
	      MailQuotaTextBox.Text = "0";
	    }

	  // for files
	  if (FileKiloBytesLabel.Text.Equals(cmp) == true)
	    {
	      FileKiloBytesLabel.Enabled = false;
	      FileQuotaLabel.Enabled = false;
	      FileQuotaTextBox.Enabled = false;
	      FileQuotaTextBox.Text = "0";
	    }

	  // for wikis
	  if (WikiKiloByteLabel.Text.Equals(cmp) == true)
	    {
	      WikiKiloByteLabel.Enabled = false;
	      WikiQuotaLabel.Enabled = false;
	      WikiQuotaTextBox.Enabled = false;
	      WikiQuotaTextBox.Text = "0";
	    }

	  // for images
	  if (ImageKiloByteLabel.Text.Equals(cmp) == true)
	    {
	      ImageKiloByteLabel.Enabled = false;
	      ImageQuotaLabel.Enabled = false;
	      ImageQuotaTextBox.Enabled = false;
	      ImageQuotaTextBox.Text = "0";
	    }

	  // for desktop quota
	  if (ExternalKiloByteLabel.Text.Equals(cmp) == true)
	    {
	      ExternalKiloByteLabel.Enabled = false;
	      ExternalQuotaLabel.Enabled = false;
	      ExternalQuotaTextBox.Enabled = false;
	      ExternalQuotaTextBox.Text = "0";
	    }
	  
	  // for courselets
	  if (CourseletsKiloByteLabel.Text.Equals(cmp) == true)
	    {
	      CourseletsKiloByteLabel.Enabled = false;
	      CourseletsQuotaLabel.Enabled = false;
	      CourseletsQuotaTextBox.Enabled = false;
	      CourseletsQuotaTextBox.Text = "0";
	    }	  
	}
    }
    
    /// <summary>
    /// components is never assigned in this class, so the null check skips it and only base.Dispose
    /// releases the controls.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
	{
	  if(components != null)
	    components.Dispose();
	}
      base.Dispose( disposing );
    }
    
    /// <summary>
    /// Builds the group box rows at fixed pixel positions, with tab order running from mail down to
    /// courselets. It sets AcceptButton to OK, so Enter runs OKButtonClick. The German texts set
    /// here are replaced by the constructor afterwards.
    /// </summary>
    private void InitializeComponent()
    {
	    this.MainGroupBox = new System.Windows.Forms.GroupBox();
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
	    this.CourseletsKiloByteLabel = new System.Windows.Forms.Label();
	    this.CourseletsQuotaTextBox = new System.Windows.Forms.TextBox();
	    this.CourseletsQuotaLabel = new System.Windows.Forms.Label();
	    this.MainGroupBox.SuspendLayout();
	    this.SuspendLayout();
	    // 
	    // MainGroupBox
	    // 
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
	    this.MainGroupBox.Size = new System.Drawing.Size(365, 280);
	    this.MainGroupBox.TabIndex = 0;
	    this.MainGroupBox.TabStop = false;
	    this.MainGroupBox.Text = "Quoten";
	    this.MainGroupBox.Enter += new System.EventHandler(this.MainGroupBoxEnter);
	    // 
	    // ExternalKiloByteLabel
	    // 
	    this.ExternalKiloByteLabel.Location = new System.Drawing.Point(192, 203);
	    this.ExternalKiloByteLabel.Name = "ExternalKiloByteLabel";
	    this.ExternalKiloByteLabel.Size = new System.Drawing.Size(167, 23);
	    this.ExternalKiloByteLabel.TabIndex = 17;
	    this.ExternalKiloByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // ExternalQuotaTextBox
	    // 
	    this.ExternalQuotaTextBox.Location = new System.Drawing.Point(86, 205);
	    this.ExternalQuotaTextBox.Name = "ExternalQuotaTextBox";
	    this.ExternalQuotaTextBox.Size = new System.Drawing.Size(100, 20);
	    this.ExternalQuotaTextBox.TabIndex = 16;
	    // 
	    // ExternalQuotaLabel
	    // 
	    this.ExternalQuotaLabel.Location = new System.Drawing.Point(6, 203);
	    this.ExternalQuotaLabel.Name = "ExternalQuotaLabel";
	    this.ExternalQuotaLabel.Size = new System.Drawing.Size(76, 23);
	    this.ExternalQuotaLabel.TabIndex = 15;
	    this.ExternalQuotaLabel.Text = "Desktop";
	    this.ExternalQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // ImageKiloByteLabel
	    // 
	    this.ImageKiloByteLabel.Location = new System.Drawing.Point(192, 165);
	    this.ImageKiloByteLabel.Name = "ImageKiloByteLabel";
	    this.ImageKiloByteLabel.Size = new System.Drawing.Size(167, 23);
	    this.ImageKiloByteLabel.TabIndex = 14;
	    this.ImageKiloByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // ImageQuotaTextBox
	    // 
	    this.ImageQuotaTextBox.Location = new System.Drawing.Point(86, 165);
	    this.ImageQuotaTextBox.Name = "ImageQuotaTextBox";
	    this.ImageQuotaTextBox.Size = new System.Drawing.Size(100, 20);
	    this.ImageQuotaTextBox.TabIndex = 13;
	    // 
	    // ImageQuotaLabel
	    // 
	    this.ImageQuotaLabel.Location = new System.Drawing.Point(6, 163);
	    this.ImageQuotaLabel.Name = "ImageQuotaLabel";
	    this.ImageQuotaLabel.Size = new System.Drawing.Size(76, 23);
	    this.ImageQuotaLabel.TabIndex = 12;
	    this.ImageQuotaLabel.Text = "Image";
	    this.ImageQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // WikiKiloByteLabel
	    // 
	    this.WikiKiloByteLabel.Location = new System.Drawing.Point(192, 129);
	    this.WikiKiloByteLabel.Name = "WikiKiloByteLabel";
	    this.WikiKiloByteLabel.Size = new System.Drawing.Size(167, 23);
	    this.WikiKiloByteLabel.TabIndex = 11;
	    this.WikiKiloByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // WikiQuotaTextBox
	    // 
	    this.WikiQuotaTextBox.Location = new System.Drawing.Point(86, 129);
	    this.WikiQuotaTextBox.Name = "WikiQuotaTextBox";
	    this.WikiQuotaTextBox.Size = new System.Drawing.Size(100, 20);
	    this.WikiQuotaTextBox.TabIndex = 10;
	    this.WikiQuotaTextBox.TextChanged += new System.EventHandler(this.TextBox1TextChanged);
	    // 
	    // WikiQuotaLabel
	    // 
	    this.WikiQuotaLabel.Location = new System.Drawing.Point(6, 126);
	    this.WikiQuotaLabel.Name = "WikiQuotaLabel";
	    this.WikiQuotaLabel.Size = new System.Drawing.Size(76, 23);
	    this.WikiQuotaLabel.TabIndex = 9;
	    this.WikiQuotaLabel.Text = "Wiki";
	    this.WikiQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // FileKiloBytesLabel
	    // 
	    this.FileKiloBytesLabel.Location = new System.Drawing.Point(192, 92);
	    this.FileKiloBytesLabel.Name = "FileKiloBytesLabel";
	    this.FileKiloBytesLabel.Size = new System.Drawing.Size(167, 23);
	    this.FileKiloBytesLabel.TabIndex = 8;
	    this.FileKiloBytesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // FileQuotaTextBox
	    // 
	    this.FileQuotaTextBox.Location = new System.Drawing.Point(86, 94);
	    this.FileQuotaTextBox.Name = "FileQuotaTextBox";
	    this.FileQuotaTextBox.Size = new System.Drawing.Size(100, 20);
	    this.FileQuotaTextBox.TabIndex = 7;
	    // 
	    // FileQuotaLabel
	    // 
	    this.FileQuotaLabel.Location = new System.Drawing.Point(6, 91);
	    this.FileQuotaLabel.Name = "FileQuotaLabel";
	    this.FileQuotaLabel.Size = new System.Drawing.Size(76, 23);
	    this.FileQuotaLabel.TabIndex = 6;
	    this.FileQuotaLabel.Text = "Datei";
	    this.FileQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // WebKiloBytesLabel
	    // 
	    this.WebKiloBytesLabel.Location = new System.Drawing.Point(192, 56);
	    this.WebKiloBytesLabel.Name = "WebKiloBytesLabel";
	    this.WebKiloBytesLabel.Size = new System.Drawing.Size(167, 23);
	    this.WebKiloBytesLabel.TabIndex = 5;
	    this.WebKiloBytesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // WebQuotaTextBox
	    // 
	    this.WebQuotaTextBox.Location = new System.Drawing.Point(86, 59);
	    this.WebQuotaTextBox.Name = "WebQuotaTextBox";
	    this.WebQuotaTextBox.Size = new System.Drawing.Size(100, 20);
	    this.WebQuotaTextBox.TabIndex = 4;
	    // 
	    // WebQuotaLabel
	    // 
	    this.WebQuotaLabel.Location = new System.Drawing.Point(6, 59);
	    this.WebQuotaLabel.Name = "WebQuotaLabel";
	    this.WebQuotaLabel.Size = new System.Drawing.Size(76, 23);
	    this.WebQuotaLabel.TabIndex = 3;
	    this.WebQuotaLabel.Text = "Web";
	    this.WebQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // MailKiloBytesLabel
	    // 
	    this.MailKiloBytesLabel.Location = new System.Drawing.Point(192, 27);
	    this.MailKiloBytesLabel.Name = "MailKiloBytesLabel";
	    this.MailKiloBytesLabel.Size = new System.Drawing.Size(167, 23);
	    this.MailKiloBytesLabel.TabIndex = 2;
	    this.MailKiloBytesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // MailQuotaTextBox
	    // 
	    this.MailQuotaTextBox.Location = new System.Drawing.Point(86, 27);
	    this.MailQuotaTextBox.Name = "MailQuotaTextBox";
	    this.MailQuotaTextBox.Size = new System.Drawing.Size(100, 20);
	    this.MailQuotaTextBox.TabIndex = 1;
	    // 
	    // MailQuotaLabel
	    // 
	    this.MailQuotaLabel.Location = new System.Drawing.Point(6, 27);
	    this.MailQuotaLabel.Name = "MailQuotaLabel";
	    this.MailQuotaLabel.Size = new System.Drawing.Size(76, 23);
	    this.MailQuotaLabel.TabIndex = 0;
	    this.MailQuotaLabel.Text = "Mail";
	    this.MailQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // OKButton
	    // 
	    this.OKButton.Location = new System.Drawing.Point(39, 310);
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
	    this.DismissButton.Location = new System.Drawing.Point(257, 310);
	    this.DismissButton.Name = "DismissButton";
	    this.DismissButton.Size = new System.Drawing.Size(90, 23);
	    this.DismissButton.TabIndex = 2;
	    this.DismissButton.Text = "Abbrechen";
	    this.DismissButton.UseVisualStyleBackColor = true;
	    this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
	    // 
	    // CourseletsKiloByteLabel
	    // 
	    this.CourseletsKiloByteLabel.Location = new System.Drawing.Point(192, 242);
	    this.CourseletsKiloByteLabel.Name = "CourseletsKiloByteLabel";
	    this.CourseletsKiloByteLabel.Size = new System.Drawing.Size(167, 23);
	    this.CourseletsKiloByteLabel.TabIndex = 20;
	    this.CourseletsKiloByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // CourseletsQuotaTextBox
	    // 
	    this.CourseletsQuotaTextBox.Location = new System.Drawing.Point(86, 244);
	    this.CourseletsQuotaTextBox.Name = "CourseletsQuotaTextBox";
	    this.CourseletsQuotaTextBox.Size = new System.Drawing.Size(100, 20);
	    this.CourseletsQuotaTextBox.TabIndex = 19;
	    // 
	    // CourseletsQuotaLabel
	    // 
	    this.CourseletsQuotaLabel.Location = new System.Drawing.Point(6, 242);
	    this.CourseletsQuotaLabel.Name = "CourseletsQuotaLabel";
	    this.CourseletsQuotaLabel.Size = new System.Drawing.Size(76, 23);
	    this.CourseletsQuotaLabel.TabIndex = 18;
	    this.CourseletsQuotaLabel.Text = "Courselets";
	    this.CourseletsQuotaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // ChangeQuotasForm
	    // 
	    this.AcceptButton = this.OKButton;
	    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	    this.CancelButton = this.DismissButton;
	    this.ClientSize = new System.Drawing.Size(389, 344);
	    this.Controls.Add(this.DismissButton);
	    this.Controls.Add(this.OKButton);
	    this.Controls.Add(this.MainGroupBox);
	    this.MaximizeBox = false;
	    this.MinimizeBox = false;
	    this.Name = "ChangeQuotasForm";
	    this.ShowIcon = false;
	    this.ShowInTaskbar = false;
	    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
	    this.Text = "Quotenverwaltung";
	    this.MainGroupBox.ResumeLayout(false);
	    this.MainGroupBox.PerformLayout();
	    this.ResumeLayout(false);

    }
  }
}
