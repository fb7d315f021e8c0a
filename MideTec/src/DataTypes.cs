using System;
using System.Collections.Generic;

namespace MideTec
{
	/// <summary>
	/// Bausteine für die Anfragen an den Server: jede Methode liefert einen Aufruf
	/// {{"method", name}, {parameter, wert}, ...}; mehrere Aufrufe bilden zusammen ein string[][][].
	/// Die Parameternamen stammen aus den ausgeschriebenen Aufrufen der Module.
	/// </summary>
	public class DataTypes
	{
		/// <summary>
		/// Sitzung für die folgenden Aufrufe setzen.
		/// </summary>
		public static string[][] SetSession(string sessionId)
		{
			return new string[2][]{
				new string[]{ "method", "set_session" },
				new string[]{ "session_id", sessionId }
			};
		}

		/// <summary>
		/// Antworten serialisiert anfordern, optional mit Sprache (de, en, ...).
		/// </summary>
		public static string[][] SetOptions(string locale)
		{
			List<string[]> call = new List<string[]>{
				new string[]{ "method", "set_options" },
				new string[]{ "output", "serialized" }
			};
			if (!string.IsNullOrEmpty(locale))
			{
				call.Add(new string[]{ "locale", locale });
			}
			return call.ToArray();
		}

		/// <summary>
		/// Bereich (files, administration, messenger, ...) und Login, auf die sich die folgenden Aufrufe beziehen.
		/// </summary>
		public static string[][] SetFocus(string focusObject, string login)
		{
			return new string[3][]{
				new string[]{ "method", "set_focus" },
				new string[]{ "object", focusObject },
				new string[]{ "login", login }
			};
		}

		public static string[][] JoinUser(string login)
		{
			return new string[2][]{
				new string[]{ "method", "join_user" },
				new string[]{ "login", login }
			};
		}

		public static string[][] LeaveUser(string login)
		{
			return new string[2][]{
				new string[]{ "method", "leave_user" },
				new string[]{ "login", login }
			};
		}

		public static string[][] SetUser(string login, string baseRights, string memberRights)
		{
			return SetUser(login, baseRights, memberRights, null);
		}

		/// <summary>
		/// Rechte werden nur gesendet, wenn sie nicht leer sind; moderator wird gesendet, wenn er
		/// nicht null ist ("" entfernt den Moderator).
		/// </summary>
		public static string[][] SetUser(string login, string baseRights, string memberRights, string moderator)
		{
			List<string[]> call = new List<string[]>{
				new string[]{ "method", "set_user" },
				new string[]{ "login", login }
			};
			if (!string.IsNullOrEmpty(baseRights))
			{
				call.Add(new string[]{ "base_rights", baseRights });
			}
			if (!string.IsNullOrEmpty(memberRights))
			{
				call.Add(new string[]{ "member_rights", memberRights });
			}
			if (moderator != null)
			{
				call.Add(new string[]{ "moderator", moderator });
			}
			return call.ToArray();
		}

		/// <summary>
		/// Mitgliederliste ab offset; onlyOnline und getMiniatures ("0"/"1") nur, wenn nicht null;
		/// member = true fragt die Mitgliedschaften mit ab.
		/// </summary>
		public static string[][] GetUsers(string onlyOnline, string offset, string getMiniatures, bool member)
		{
			List<string[]> call = new List<string[]>{
				new string[]{ "method", "get_users" }
			};
			if (onlyOnline != null)
			{
				call.Add(new string[]{ "only_online", onlyOnline });
			}
			if (offset != null)
			{
				call.Add(new string[]{ "offset", offset });
			}
			if (getMiniatures != null)
			{
				call.Add(new string[]{ "get_miniatures", getMiniatures });
			}
			if (member)
			{
				call.Add(new string[]{ "member", "1" });
			}
			return call.ToArray();
		}

		/// <summary>
		/// Eine Einstellung des Bereichs setzen, z.B. upload_notification_me = "1".
		/// </summary>
		public static string[][] SetSettings(string key, string value)
		{
			return new string[2][]{
				new string[]{ "method", "set_settings" },
				new string[]{ key, value }
			};
		}

		/// <summary>
		/// Voreinstellungen (Quoten, Basisrechte, Mitgliedsrechte) des Fokus abfragen.
		/// </summary>
		public static string[][] GetDefaults()
		{
			return new string[1][]{
				new string[]{ "method", "get_defaults" }
			};
		}

		/// <summary>
		/// Voreingestellte Mitgliedsrechte einer Rolle in der Gruppe/Klasse des Fokus setzen
		/// (leere Rechte setzen sie zurück).
		/// </summary>
		public static string[][] SetGroupClassDefaults(string memberRights, string role)
		{
			return new string[4][]{
				new string[]{ "method", "set_defaults" },
				new string[]{ "property", "default_member_rights" },
				new string[]{ "member_type", role },
				new string[]{ "member_rights", memberRights }
			};
		}

		/// <summary>
		/// Neuen Eintrag (z.B. Notiz) im Bereich des Fokus anlegen.
		/// </summary>
		public static string[][] AddEntry(string title, string text, string color)
		{
			return new string[4][]{
				new string[]{ "method", "add_entry" },
				new string[]{ "title", title },
				new string[]{ "text", text },
				new string[]{ "color", color }
			};
		}
	}
}
