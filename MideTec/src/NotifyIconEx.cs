using System;
using System.Drawing;
using System.Windows.Forms;

namespace MideTec
{
	/// <summary>
	/// The program's tray icon. Keeps the normal icon, so that a module that lets the icon blink
	/// (ConfigurationClass.IconTimer) can set it back.
	/// </summary>
	public class NotifyIconEx
	{
		private NotifyIcon notifyIcon = new NotifyIcon();

		public Icon NormalIcon { get; set; }

		public Icon Icon {
			get {
				return notifyIcon.Icon;
			}
			set {
				notifyIcon.Icon = value;
			}
		}

		public string Text {
			get {
				return notifyIcon.Text;
			}
			set {
				notifyIcon.Text = value;
			}
		}

		public bool Visible {
			get {
				return notifyIcon.Visible;
			}
			set {
				notifyIcon.Visible = value;
			}
		}

		public ContextMenu ContextMenu {
			get {
				return notifyIcon.ContextMenu;
			}
			set {
				notifyIcon.ContextMenu = value;
			}
		}

		public event EventHandler DoubleClick {
			add {
				notifyIcon.DoubleClick += value;
			}
			remove {
				notifyIcon.DoubleClick -= value;
			}
		}

		public void ShowBalloonTip(int timeout, string tipTitle, string tipText, ToolTipIcon tipIcon)
		{
			notifyIcon.ShowBalloonTip(timeout, tipTitle, tipText, tipIcon);
		}

		public void Dispose()
		{
			notifyIcon.Dispose();
		}
	}
}
