using System.Drawing;
using System.Windows.Forms;

namespace AdminClient
{
	public class ImportReadWaitForm : Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public void CenterOnParent(Control Parent)
		{
			this.StartPosition= FormStartPosition.Manual;
			this.Location= new Point(Parent.Location.X+(Parent.Width-Width)/2,Parent.Location.Y+(Parent.Height-Height)/2);
		}
		
		private System.Windows.Forms.Label ImportReadWaitFormLabel;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components !=null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		void InitializeComponent()
		{
			this.ImportReadWaitFormLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ImportReadWaitFormLabel
			// 
			this.ImportReadWaitFormLabel.Location = new System.Drawing.Point(12, 22);
			this.ImportReadWaitFormLabel.Name = "ImportReadWaitFormLabel";
			this.ImportReadWaitFormLabel.Size = new System.Drawing.Size(342, 23);
			this.ImportReadWaitFormLabel.TabIndex = 0;
			this.ImportReadWaitFormLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ImportReadWaitForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(366, 64);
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

		public ImportReadWaitForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();

			Webweaver.WebweaverResourcesClass WebweaverResources=new Webweaver.WebweaverResourcesClass(typeof(ImportReadWaitForm));
		    ImportReadWaitFormLabel.Text = WebweaverResources.GetString("ImportReadWaitFormLabel.Text");
		    
		    this.CenterOnParent(Plugin.PluginClass.AdminForm);
		}
		#endregion
	}
}
