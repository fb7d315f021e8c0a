/*
 * A fixed-size wait window without a control box, showing one label filled from the resource
 * strings and placed centred over the admin form that the plugin returns.
 */
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Plugin;
using MideTec;

namespace AdminClient
{
	public class ImportReadWait : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label ImportReadWaitFormLabel;
		
		public ImportReadWait()
		{
			InitializeComponent();
			
			this.ImportReadWaitFormLabel.Text=WebweaverResources.GetString("ImportReadWaitFormLabel.Text");
			
			CenterOnParent(Plugin.PluginClass.GetAdminForm());
		}
		
		private void CenterOnParent(Control parent)
		{
			StartPosition = FormStartPosition.Manual;

			// The centring reads this form's Width and Height, so it must run after
			// InitializeComponent; the offset is half the size difference, e.g. parent at X=100,
			// 800 wide, form 400 wide gives X=300.
			Location = new Point(parent.Location.X + (parent.Width-this.Width)/2,
			parent.Location.Y + (parent.Height-this.Height)/2);
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.ImportReadWaitFormLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ImportReadWaitFormLabel
			// 
			this.ImportReadWaitFormLabel.Location = new System.Drawing.Point(10, 19);
			this.ImportReadWaitFormLabel.Name = "ImportReadWaitFormLabel";
			this.ImportReadWaitFormLabel.Size = new System.Drawing.Size(342, 23);
			this.ImportReadWaitFormLabel.TabIndex = 0;
			this.ImportReadWaitFormLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ImportReadWait
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(362, 60);
			this.ControlBox = false;
			this.Controls.Add(this.ImportReadWaitFormLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportReadWaitForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}
}
