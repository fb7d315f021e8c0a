using System;
using System.Windows.Forms;
using Plugin;

namespace Panel
{
	/// <summary>
	/// The module's message boxes. One that a transfer thread (upload, download) shows opens on the window's thread,
	/// as its other dialogs do; the thread waits for the answer as before.
	/// </summary>
	public static class MessageBox
	{
		public static DialogResult Show(string text)
		{
			return Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			if (PluginClass.PanelForm != null && PluginClass.PanelForm.InvokeRequired)
				return (DialogResult)PluginClass.PanelForm.Invoke(new Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult>(Show), text, caption, buttons, icon);
			return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
		}
	}
}
