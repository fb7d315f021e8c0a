using System;
using System.Windows.Forms;

using MideTec;
using PriveTix;

namespace Webweaver
{
	/// <summary>
	/// Start of the program: command line, translations, configuration, a second start of the same
	/// profile, splash screen, main window; then login with the start profile or the profile manager.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Arguments (as LoginAs and TempLogin pass them to a new instance):
		/// /p:"profile" (name or file of the profile to log in with), /ConfigPath:"folder", /NewInstance
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			ConfigurationClass.WebweaverConfiguration.commandLineParameters = string.Join(" ", args);
			foreach (string argument in args)
			{
				if (argument.ToLower().StartsWith("/p:"))
				{
					WebweaverConfigurationClass.startProfileFromCommandLine = argument.Substring(3).Trim('"');
					ConfigurationClass.WebweaverConfiguration.AutoLoginPerCommandLineParameter = true;
				}
				else if (argument.ToLower().StartsWith("/configpath:"))
				{
					WebweaverConfigurationClass.configPathFromCommandLine = argument.Substring(12).Trim('"').TrimEnd(WebweaverResources.directorySeparator[0]) + WebweaverResources.directorySeparator;
				}
			}

			WebweaverResources.GetWebweaverResources();
			ConfigurationClass.SingleServerAuthentification = new ServerAuthentification();
			// first start of the portable edition: normal or temporary-login edition
			if (!ConfigurationClass.WebweaverConfiguration.GetWebweaverConfiguration() && WebweaverConfigurationClass.IsPortable && !ConfigurationClass.WebweaverConfiguration.IsTempLoginVersion)
			{
				new SelectTempLoginVersionInPortableVersion().ShowDialog();
			}

			// The profile is in use by a running program: choose another one (or exit)
			string profile = ConfigurationClass.WebweaverConfiguration.profile;
			if (!string.IsNullOrEmpty(profile) && FileLock.IsLocked(WebweaverConfigurationClass.ConfigFileStorePath + "profiles" + WebweaverResources.directorySeparator + profile + ".xml"))
			{
				WebweaverConfigurationClass.NumberOfWebWeaverInstances++;
				new AnotherWebWeaverDesktopApplicationIsStarted().ShowDialog();
			}

			if (WebweaverConfigurationClass.showSplashscreen)
			{
				ConfigurationClass.SplashScreen = new SplashscreenForm();
				ConfigurationClass.SplashScreen.Show();
				Application.DoEvents();
			}

			MainForm mainForm = new MainForm();
			mainForm.Shown += new EventHandler(MainFormShown);
			Application.Run(mainForm);
		}

		private static void MainFormShown(object sender, EventArgs e)
		{
			if (ConfigurationClass.SplashScreen != null)
			{
				ConfigurationClass.SplashScreenHide();
			}
			ConfigurationClass configuration = ConfigurationClass.WebweaverConfiguration;
			if (configuration.ProfileRead && (configuration.AutoLogin || configuration.AutoLoginPerCommandLineParameter))
			{
				MainForm.StartForm.DoLogin();
			}
			else
			{
				new StartProfileManagerFirstThread();
			}
		}
	}
}
