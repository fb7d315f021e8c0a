using System.Drawing;
using System.Windows.Forms;

namespace AdminClient
{
    public class ImportWaitForm : Form
    {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		private void CenterOnParent(Control Parent)
		{
			this.StartPosition = FormStartPosition.Manual;//or set it from the control's properties
			this.Location = new Point(Parent.Location.X + (Parent.Width - this.Width) / 2, Parent.Location.Y + (Parent.Height - this.Height) / 2); 
		}
		
		public System.Windows.Forms.Label StatusLabel;
		
		#region Windows Form Designer generated code
		
		public ImportWaitForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();
	
			Webweaver.WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(ImportWaitForm));
		    StatusGroupBox.Text = WebweaverResources.GetString("StatusGroupBox.Text"); 
		    this.Text = WebweaverResources.GetString("Admin.ImportWaitFormClassTitle.Text");
		    
		    this.CenterOnParent(Plugin.PluginClass.AdminForm);
		}
		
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
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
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
		
		private System.Windows.Forms.GroupBox StatusGroupBox;
	}
}
