namespace AdminClient {
partial class SynchronizeProgress {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label MainLabel;
    private System.Windows.Forms.ProgressBar MainProgressBar;

    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.MainProgressBar = new System.Windows.Forms.ProgressBar();
        this.MainLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // MainProgressBar
        // 
        this.MainProgressBar.Location = new System.Drawing.Point(12, 33);
        this.MainProgressBar.Name = "MainProgressBar";
        this.MainProgressBar.Size = new System.Drawing.Size(478, 23);
        this.MainProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        this.MainProgressBar.TabIndex = 0;
        // 
        // MainLabel
        // 
        this.MainLabel.Location = new System.Drawing.Point(12, 9);
        this.MainLabel.Name = "MainLabel";
        this.MainLabel.Size = new System.Drawing.Size(478, 21);
        this.MainLabel.TabIndex = 1;
        this.MainLabel.Text = "Bitte warten Sie einen Moment, die Daten werden auf die Plattform übertragen";
        this.MainLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // SynchronizeProgressFormClass
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(499, 65);
        this.ControlBox = false;
        this.Controls.Add(this.MainLabel);
        this.Controls.Add(this.MainProgressBar);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SynchronizeProgressFormClass";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Fortschritt";
        this.ResumeLayout(false);

    }
}
}
