// Test helper: what the program has done before a module runs, for tests that run outside the
// program folder: a temporary home as the configuration folder, the texts, the login with a profile.
// Compile it into a test project with <Compile Include="../Shared/TestProgram.cs" />.
using System;
using System.Collections.Generic;
using System.IO;
using MideTec;
using PriveTix;

namespace TestSupport
{
	public static class TestProgram
	{
		/// <summary>Makes folder the home and configuration folder, with a fresh configuration, and loads the English texts.</summary>
		public static void UseHome(string folder)
		{
			Directory.CreateDirectory(Path.Combine(folder, "profiles"));
			Environment.SetEnvironmentVariable("HOME", folder);
			WebweaverConfigurationClass.DetectOS();
			WebweaverConfigurationClass.ConfigFileStorePath = folder + Path.DirectorySeparatorChar;
			ConfigurationClass.WebweaverConfiguration = new ConfigurationClass();
			ConfigurationClass.SingleServerAuthentification = new ServerAuthentification();
			WebweaverResources.ProgramLanguage = "English";
			if (WebweaverResources.resourcesStrings == null)
			{
				// The test host is not the program folder: the texts come in as translations from a location.
				WebweaverResources.resourcesStrings = new Dictionary<string, Dictionary<string, string>>();
				WebweaverResources.customResourcesStrings = new Dictionary<string, Dictionary<string, string>>();
				WebweaverResources.UrlForCustomTranslationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "translations.xml");
				if (!WebweaverResources.GetAdditionalResourcesFromServer())
				{
					throw new InvalidOperationException("translations.xml not read");
				}
			}
		}

		/// <summary>Logs in to the stand-in server with login and the seed password, as a profile over http does.</summary>
		public static void LogIn(StandInServer server, string login)
		{
			ConfigurationClass.WebweaverConfiguration.username = login;
			ConfigurationClass.WebweaverConfiguration.password = "secret";
			ConfigurationClass.WebweaverConfiguration.UseHTTPSConnection = false;
			WebweaverConfigurationClass.ServerAddress = server.Address;
			ConfigurationClass.SingleServerAuthentification = new ServerAuthentification();
			ConfigurationClass.SingleServerAuthentification.Login();
			if (!ConfigurationClass.SingleServerAuthentification.IsInSystem)
			{
				throw new InvalidOperationException(login + " is not logged in at " + server.Address);
			}
		}
	}
}
