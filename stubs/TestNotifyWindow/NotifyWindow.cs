// Stand-in for the NotifyWindow popup library (namespace TestNotifyWindow), which no package
// registry serves. Only the members the messenger calls: a small window with a text that appears
// at the bottom right of the screen, above the other windows, and closes itself after a while.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TestNotifyWindow
{
	public class NotifyWindow : Form
	{
		private Timer closeTimer = new Timer();

		public NotifyWindow()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			TopMost = true;
			StartPosition = FormStartPosition.Manual;
			BackColor = Color.LightSteelBlue;
			Size = new Size(180, 80);
			closeTimer.Interval = 11000;
			closeTimer.Tick += delegate { closeTimer.Stop(); Close(); };
			Click += delegate { Close(); };
		}

		/// <summary>
		/// Shows the window without taking the focus.
		/// </summary>
		public void Notify()
		{
			Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
			Location = new Point(workingArea.Right - Width - 10, workingArea.Bottom - Height - 10);
			closeTimer.Start();
			Show();
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawRectangle(Pens.SteelBlue, 0, 0, Width - 1, Height - 1);
			TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(8, 8, Width - 16, Height - 16), ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
		}
	}
}
