/*
 * Shows one system message read-only: date and time, optional source group, sender, and text, with
 * captions localized in the constructor. A caller creates the form, passes a message to SetForm,
 * and then shows it. The single button closes the form on click, Enter or Escape.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Webweaver;

namespace Zenrenia
{
	
	public class SingleSystemMessageForm : System.Windows.Forms.Form
	{
		
		
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox MessageTextBox;
		private System.Windows.Forms.TextBox SourceTextBox;
		private System.Windows.Forms.TextBox SenderTextBox;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Label NewsLabel;
		private System.Windows.Forms.Label FromLabel;
		private System.Windows.Forms.Label SourceLabel;
		private System.Windows.Forms.TextBox DateTextBox;
		private System.Windows.Forms.Label DateLabel;

		public SingleSystemMessageForm()
		{
			
			
			// InitializeComponent runs afterwards and sets AutoScaleMode to Font, so Font scaling
			// is the setting left in effect.
			this.AutoScaleMode = AutoScaleMode.Dpi;
		
			InitializeComponent();
			
			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(SingleSystemMessageForm));
			this.DateLabel.Text = resources.GetString("Zenrenia.SingleSystemMessageForm.DateLabel.Text");
			this.FromLabel.Text = resources.GetString("Zenrenia.SingleSystemMessageForm.FromLabel.Text");
			this.SourceLabel.Text = resources.GetString("Zenrenia.SingleSystemMessageForm.SourceLabel.Text");
			this.NewsLabel.Text = resources.GetString("Zenrenia.SingleSystemMessageForm.NewsLabel.Text");
			this.OKButton.Text = resources.GetString("OKButton.Text");
			
			this.Text = resources.GetString("Zenrenia.SingleSystemMessageFormTitle.Text");
			
		}
		
		
		
		/// <summary>
		/// Source shows "group name (group login)" only when the group login is non-empty. If
		/// reading it throws, for example on a null login, the box keeps its previous text. Sender
		/// follows the same "name (login)" pattern, but on an exception it falls back to Data when
		/// Data is not null.
		/// </summary>
		public void SetForm(Webweaver.SystemMessage SingleMessage)
		{
			// in der Form anzeigen
			this.DateTextBox.Text = SingleMessage.SendDate.ToShortDateString() + " " + SingleMessage.SendDate.ToShortTimeString();
			
			try
			{
				if( !SingleMessage.FromGroupLogin.Equals(""))
				{
					this.SourceTextBox.Text = SingleMessage.FromGroupName + " (" + SingleMessage.FromGroupLogin + ")";
				}
			}
			
			catch (Exception)
			{
			}
			
			
			
			try
			{
				if (!SingleMessage.FromUserLogin.Equals(""))
				{
					this.SenderTextBox.Text = SingleMessage.FromUserName + " (" + SingleMessage.FromUserLogin + ")";
				}
			}
			catch (Exception)
			{
				if (SingleMessage.Data != null)
				{
					this.SenderTextBox.Text = SingleMessage.Data;
				}
			}
			
			this.MessageTextBox.Text = SingleMessage.MessageText;
		}
		
		void OKButtonClick(object sender, System.EventArgs e)
		{
			// The button is also the AcceptButton and CancelButton and carries
			// DialogResult.Cancel, so Enter and Escape end a modal showing with Cancel as well.
			this.Close();
		}
		
		/// <summary>
		/// Disposes of resources used by this form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
			this.DateLabel = new System.Windows.Forms.Label();
			this.DateTextBox = new System.Windows.Forms.TextBox();
			this.SourceLabel = new System.Windows.Forms.Label();
			this.SourceTextBox = new System.Windows.Forms.TextBox();
			this.FromLabel = new System.Windows.Forms.Label();
			this.SenderTextBox = new System.Windows.Forms.TextBox();
			this.NewsLabel = new System.Windows.Forms.Label();
			this.MessageTextBox = new System.Windows.Forms.TextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// DateLabel
			//
			this.DateLabel.Location = new System.Drawing.Point(12, 10);
			this.DateLabel.Name = "DateLabel";
			this.DateLabel.Size = new System.Drawing.Size(87, 23);
			this.DateLabel.TabIndex = 0;
			this.DateLabel.Text = "Datum";
			this.DateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// DateTextBox
			//
			this.DateTextBox.BackColor = System.Drawing.Color.White;
			this.DateTextBox.Location = new System.Drawing.Point(105, 12);
			this.DateTextBox.Name = "DateTextBox";
			this.DateTextBox.ReadOnly = true;
			this.DateTextBox.Size = new System.Drawing.Size(172, 20);
			this.DateTextBox.TabIndex = 1;
			//
			// SourceLabel
			//
			this.SourceLabel.Location = new System.Drawing.Point(11, 38);
			this.SourceLabel.Name = "SourceLabel";
			this.SourceLabel.Size = new System.Drawing.Size(88, 23);
			this.SourceLabel.TabIndex = 2;
			this.SourceLabel.Text = "Quelle";
			this.SourceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// SourceTextBox
			//
			this.SourceTextBox.BackColor = System.Drawing.Color.White;
			this.SourceTextBox.Location = new System.Drawing.Point(105, 38);
			this.SourceTextBox.Name = "SourceTextBox";
			this.SourceTextBox.ReadOnly = true;
			this.SourceTextBox.Size = new System.Drawing.Size(305, 20);
			this.SourceTextBox.TabIndex = 3;
			//
			// FromLabel
			//
			this.FromLabel.Location = new System.Drawing.Point(12, 62);
			this.FromLabel.Name = "FromLabel";
			this.FromLabel.Size = new System.Drawing.Size(87, 23);
			this.FromLabel.TabIndex = 4;
			this.FromLabel.Text = "Von";
			this.FromLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// SenderTextBox
			//
			this.SenderTextBox.BackColor = System.Drawing.Color.White;
			this.SenderTextBox.Location = new System.Drawing.Point(105, 62);
			this.SenderTextBox.Name = "SenderTextBox";
			this.SenderTextBox.ReadOnly = true;
			this.SenderTextBox.Size = new System.Drawing.Size(305, 20);
			this.SenderTextBox.TabIndex = 5;
			//
			// NewsLabel
			//
			this.NewsLabel.Location = new System.Drawing.Point(12, 85);
			this.NewsLabel.Name = "NewsLabel";
			this.NewsLabel.Size = new System.Drawing.Size(87, 23);
			this.NewsLabel.TabIndex = 6;
			this.NewsLabel.Text = "Nachricht";
			this.NewsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// MessageTextBox
			//
			this.MessageTextBox.BackColor = System.Drawing.Color.White;
			this.MessageTextBox.Location = new System.Drawing.Point(105, 87);
			this.MessageTextBox.Multiline = true;
			this.MessageTextBox.Name = "MessageTextBox";
			this.MessageTextBox.ReadOnly = true;
			this.MessageTextBox.Size = new System.Drawing.Size(305, 66);
			this.MessageTextBox.TabIndex = 7;
			//
			// OKButton
			//
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.OKButton.Location = new System.Drawing.Point(160, 170);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(104, 23);
			this.OKButton.TabIndex = 8;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			//
			// SingleSystemMessageForm
			//
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.OKButton;
			this.ClientSize = new System.Drawing.Size(425, 205);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.MessageTextBox);
			this.Controls.Add(this.NewsLabel);
			this.Controls.Add(this.SenderTextBox);
			this.Controls.Add(this.FromLabel);
			this.Controls.Add(this.SourceTextBox);
			this.Controls.Add(this.SourceLabel);
			this.Controls.Add(this.DateTextBox);
			this.Controls.Add(this.DateLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SingleSystemMessageForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Systemnachricht";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
