/*
 * Shows a small fixed status window with a group box holding one label, and no control box, icon
 * or taskbar entry. The constructor builds the controls, replaces the designer captions with
 * resource strings and places the window over the admin form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Text;
using MideTec;

using PriveTix;
using static PriveTix.ConfigurationClass;
using Plugin;

namespace AdminClient
{
	/// <summary>
	/// Summary description for ImportWaitForm.
	/// </summary>
	public class ImportWait : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Public so code outside the form can write the status text; the designer leaves it empty.
		/// </summary>
		public System.Windows.Forms.Label StatusLabel;
		private System.Windows.Forms.GroupBox StatusGroupBox;

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.StatusGroupBox = new System.Windows.Forms.GroupBox();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.StatusGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // StatusGroupBox
            // 
            this.StatusGroupBox.Controls.Add(this.StatusLabel);
            this.StatusGroupBox.Location = new System.Drawing.Point(12, 10);
            this.StatusGroupBox.Name = "StatusGroupBox";
            this.StatusGroupBox.Size = new System.Drawing.Size(359, 42);
            this.StatusGroupBox.TabIndex = 0;
            this.StatusGroupBox.TabStop = false;
            this.StatusGroupBox.Text = "Status";
            // 
            // StatusLabel
            // 
            this.StatusLabel.Location = new System.Drawing.Point(6, 16);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(347, 23);
            this.StatusLabel.TabIndex = 0;
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ImportWaitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 94);
            this.ControlBox = false;
            this.Controls.Add(this.StatusGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportWaitForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ImportWaitForm";
            this.StatusGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
		public ImportWait()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			StatusGroupBox.Text = WebweaverResources.GetString("StatusGroupBox.Text");
			this.Text = WebweaverResources.GetString("Admin.ImportWaitFormClassTitle.Text");
			CenterOnParent(PluginClass.GetAdminForm());
		}

		/// <summary>
		/// Puts this form's centre on the parent's centre, and the Manual start position keeps that
		/// location when the form is shown. Example: a parent at X 100 with width 800 and this
		/// form's width 385 gives 100 + 415 / 2 = 307, because integer division drops the half.
		/// </summary>
		private void CenterOnParent(System.Windows.Forms.Control parent)
		{
			//Allow manual location manipulation
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

			//Determine placement on screen using center of parent
			int screenX = parent.Location.X + (parent.Width - this.Width) / 2;
			int screenY = parent.Location.Y + (parent.Height - this.Height) / 2;

			//Position the form onscreen
			this.Location = new Point(screenX, screenY);
		}

	}
}
