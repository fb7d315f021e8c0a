using System.Drawing;
using System.Windows.Forms;

namespace Plugin
{
	/// <summary>
	/// A module of the program. Every module DLL in the Modules folder holds a Plugin.PluginClass
	/// that implements this; the program (Webweaver.PluginClass) loads it, shows one button per module
	/// and starts or stops it on a click.
	/// </summary>
	public interface IPlugin
	{
		/// <summary>file name of the module DLL inside the Modules folder</summary>
		string FileName { get; }
		bool IsActivated { get; set; }
		/// <summary>fixed number of the module; the loaded modules must number 1..n without gaps</summary>
		int PluginID { get; }
		Image PluginImageNormal { get; }
		Image PluginImageHover { get; }
		string PluginName { get; }
		/// <summary>true while the module runs</summary>
		bool PluginStatus { get; set; }

		/// <summary>called after each login</summary>
		void InitPlugin();
		bool StartPlugin();
		bool StopPlugin();
		void HandlePluginEvents();
		/// <summary>fills the module's tab in the options dialog</summary>
		void ShowPluginSettings(ref Panel pluginPanel);
		void SavePluginSettings();
		void ReadPluginSettings();
		/// <summary>called on logout</summary>
		void LogoffPlugin();
	}
}
