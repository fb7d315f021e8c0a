using System;
using System.Collections.Generic;

namespace MideTec
{
	/// <summary>
	/// Objekt um zentrale Werte für den Austausch mit dem Server in mehreren Klassen abzurufen.
	/// </summary>
	public class MainDataTypes
	{
		public MainDataTypes()
		{
		}

		#region Public Static Fields
		
		public static string[] excludedUsers = new string[]{ "administrator", "stadmin", "radius-export" };

        /// <summary>
        /// Liste der benötigten Module.
        /// </summary>
		public static List<string> modulList = new List<string>()
		{
			"administration.dll",
			"browser.dll",
			"filestorage.dll",
			"filestorage_external.dll",
			"panel.dll",
			"pimsync.dll",
			"quickmessenger.dll",
			"resource_management.dll"
		};

		#endregion Public Static Fields

		#region Public Methods

		/// <summary>
		/// When the login matches a username from the exclusion list return true.
		/// </summary>
		/// <param name="strLogin"></param>
		/// <returns></returns>
		public static bool CheckExcludedLogins(string strLogin) {

			foreach (string actualListItem in excludedUsers)
			{
				if (strLogin.ToLower().StartsWith(actualListItem))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
        /// Gibt zu einer Sprach-Zeichenfolge den korresondierenden Index zurück.
		/// In der Liste languagePos
        /// Wenn die Sprache nicht erkannt wird, kommt -1 zurück.
        /// </summary>
        /// <param name="language">Sprache, deren Index zurückgeliefert werden soll.</param>
        /// <returns></returns>
        public static int Language2Index(string language)
		{

			if (languagePos.ContainsValue(language))
			{
				foreach (int actualIndex in languagePos.Keys)
				{
					if (languagePos[actualIndex] == language) return actualIndex;
				}
			}
			return -1;
		}

		/// <summary>
        /// Gibt zum übergebenen Index die Sprache zurück.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string Index2Language(int index)
		{
			if (languagePos.ContainsKey(index)) return languagePos[index];
			return string.Empty;
		}

		/// <summary>
        /// POST-Parameter für die Anfrage nach den registrierten Lizenzkeys am Server.
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="strRecursive"></param>
        /// <returns></returns>
        public static string[][] GetLicensesFor(string strName, string strRecursive)
		{
			return new string[3][]{
				new string[]{ "method", "get_licenses_for" },
				new string[]{ "name", strName },
				new string[]{ "recursive", strRecursive },
			};
		}

		/// <summary>
        /// POST-Parameter für die Anfrage nach den Einstellungen am Server.
        /// </summary>
        /// <returns></returns>
        public static string[][] GetSettings()
		{
			return new string[1][]{
				new string[]{ "method", "get_settings" }
			};
		}

		/// <summary>
        /// POST-Parameter für die Anfrage nach den Status-Informationen am Server.
        /// </summary>
        /// <returns></returns>
		public static string[][] GetState()
		{
			return new string[1][]{
				new string[]{ "method", "get_state" }
			};
		}

        /// <summary>
        /// POST-Parameter für die Anfrage nach den URL für das automatische Einloggen per WebWeaverDesktop am Server.
        /// </summary>
        /// <returns></returns>
        public static string[][] GetUrlForAutologin()
        {
            return new string[5][]{
                new string[]{ "method", "get_url_for_autologin" },
                new string[]{ "disable_logout", "1" },
                new string[]{ "disable_reception_of_quick_messages", "1" },
                new string[]{ "enslave_session", "1" },
                new string[]{ "session_timeout", "28800" }
            };
        }
#endregion Public Methods

        #region Private Static Fields

        /// <summary>
        /// Liste der Sprachen.
        /// </summary>
        private static Dictionary<int, string> languagePos = new Dictionary<int, string>() { { 0, "Deutsch" }, { 1, "English" }, { 2, "French" }, { 3, "Italian" }, { 4, "Spanish" }, { 5, "Turkish" } };
		#endregion Private Static Fields
	}
}
