using System;
using System.IO;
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
			bool newInstance = false;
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
				else if (argument.ToLower() == "/newinstance")
				{
					newInstance = true;
				}
			}

			WebweaverResources.GetWebweaverResources();
			ConfigurationClass.SingleServerAuthentification = new ServerAuthentification();
			// first start of the portable edition: normal or temporary-login edition
			if (!ConfigurationClass.WebweaverConfiguration.GetWebweaverConfiguration() && WebweaverConfigurationClass.IsPortable && !ConfigurationClass.WebweaverConfiguration.IsTempLoginVersion)
			{
				new SelectTempLoginVersionInPortableVersion().ShowDialog();
			}

			// The profile is in use by a running program: own settings with another profile (logged in at once), or exit
			string profile = ConfigurationClass.WebweaverConfiguration.profile;
			if (IsProfileHeldByARunningProgram(profile))
			{
				WebweaverConfigurationClass.NumberOfWebWeaverInstances++;
				new AnotherWebWeaverDesktopApplicationIsStarted().ShowDialog();
				loginWithProfileOfThisInstance = ConfigurationClass.WebweaverConfiguration.profile != profile;
			}
			else if (newInstance)
			{
				// Started by Log in as in a new program window: a further instance, its bar placed apart from the first
				WebweaverConfigurationClass.NumberOfWebWeaverInstances++;
				MainForm.SetWebWeaverDesktopLocationForNewInstance();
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

		private static bool loginWithProfileOfThisInstance;

		/// <summary>
		/// A running program holds the profile it is logged in with (FileLock, see ServerAuthentification.Login).
		/// Held is the start profile (/p: or the start profile of the options), or without one any profile.
		/// </summary>
		public static bool IsProfileHeldByARunningProgram(string profile)
		{
			string profiles = WebweaverConfigurationClass.ConfigFileStorePath + "profiles" + WebweaverResources.directorySeparator;
			if (string.IsNullOrEmpty(profile))
			{
				return Directory.Exists(profiles) && Array.Exists(Directory.GetFiles(profiles, "*.xml"), FileLock.IsLocked);
			}
			return FileLock.IsLocked(profiles + profile + ".xml");
		}

		private static void MainFormShown(object sender, EventArgs e)
		{
			if (ConfigurationClass.SplashScreen != null)
			{
				ConfigurationClass.SplashScreenHide();
			}
			ConfigurationClass configuration = ConfigurationClass.WebweaverConfiguration;
			if (configuration.ProfileRead && (configuration.AutoLogin || configuration.AutoLoginPerCommandLineParameter || loginWithProfileOfThisInstance))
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
