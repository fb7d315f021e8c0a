// Stand-in for the groupware server: runs a batch of function calls (set_session, set_options,
// set_focus, then the work calls) and builds one reply hash per call. This part: the batch
// loop, sessions, login, profile, system messages, autologin, host lookup.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace StandInServer
{
	/// <summary>An in-band error: the call answers return=ERROR with this text.</summary>
	public class Fail : Exception
	{
		public Fail(string text) : base(text)
		{
		}
	}

	public static class Hashes
	{
		public static string Md5(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				StringBuilder hex = new StringBuilder();
				foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
				{
					hex.Append(b.ToString("x2"));
				}
				return hex.ToString();
			}
		}

		public static string Random()
		{
			return Guid.NewGuid().ToString("N");
		}
	}

	class Session
	{
		public string Id, Login;
		public DateTime LastSeen = DateTime.UtcNow;
	}

	/// <summary>One function call of a batch: its parameters and its reply hash.</summary>
	public class Call
	{
		public Dictionary<string, string> Args;
		public Hash Reply;

		public string Arg(string name)
		{
			string value;
			return Args.TryGetValue(name, out value) ? value : null;
		}
	}

	public partial class Functions
	{
		static readonly string[] ProfileFields = { "title", "gender", "firstname", "lastname", "fullname", "birthday", "emailaddress", "homecity", "homepostalcode", "homestate", "homephone", "homefax", "mobilephone", "hobby", "notes", "webpage", "company", "companytype", "subjects", "jobtitle", "jobtitle2" };
		/// <summary>Error texts the client translates; errno = position + 2 ("1" for any other text).</summary>
		static readonly string[] Errors = { "Access denied.", "Session key not valid.", "Invalid username", "User not found", "User is already a member", "User is not a member", "You cannot modify yourself", "You cannot delete yourself", "Could not create user", "Mapping not found or access denied", "Mapping not empty", "File not found", "Folder not found" };

		readonly Store store;
		readonly string host;
		readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
		readonly HashSet<string> nonces = new HashSet<string>();
		readonly Dictionary<string, Action<Call>> methods;

		// State of the batch being run
		Session session;
		string focusObject, focusLogin, userAgent;
		bool changed;

		public Functions(Store store, string host)
		{
			this.store = store;
			this.host = host;
			methods = new Dictionary<string, Action<Call>>
			{
				{ "set_session", SetSession }, { "set_options", c => { } }, { "set_focus", SetFocus },
				{ "login", Login }, { "logout", Logout }, { "reload", Reload }, { "get_nonce", GetNonce },
				{ "get_licenses_for", c => { Me(); c.Reply["licenses"] = new List<object>(); } },
				{ "get_profile", GetProfile }, { "set_profile", SetProfile },
				{ "get_messages", GetMessages }, { "delete_message", DeleteMessage },
				{ "get_url_for_autologin", GetUrlForAutologin }, { "send_mail", SendMail },
				{ "get_users", GetUsers }, { "get_user", GetUser }, { "add_user", AddUser }, { "set_user", SetUser }, { "delete_user", DeleteUser },
				{ "join_user", JoinUser }, { "leave_user", LeaveUser },
				{ "get_mappings", GetMappings }, { "add_mapping", AddMapping }, { "set_mapping", SetMapping }, { "delete_mapping", DeleteMapping },
				{ "get_max_base_rights", GetMaxBaseRights }, { "get_max_quotas", GetMaxQuotas }, { "get_defaults", GetDefaults }, { "set_defaults", SetDefaults },
				{ "get_state", GetState }, { "get_quota", c => c.Reply["quota"] = Quota(FileArea(false)) }, { "get_settings", GetSettings }, { "set_settings", SetSettings },
				{ "get_entries", GetEntries }, { "add_folder", AddFolder }, { "set_folder", SetFolder }, { "delete_folder", DeleteFolder },
				{ "get_file", GetFile }, { "add_file", AddFile }, { "set_file", SetFile }, { "delete_file", DeleteFile }, { "append_file", AppendFile },
				{ "import_session_file", ImportSessionFile }, { "export_session_file", ExportSessionFile },
				{ "add_entry", AddEntry }, { "set_entry", SetEntry }, { "delete_entry", DeleteEntry },
				{ "read_quick_messages", ReadQuickMessages }, { "send_quick_message", SendQuickMessage },
			};
		}

		/// <summary>Runs the calls in order; every reply carries the session id of the batch's end.</summary>
		public List<object> Run(List<Dictionary<string, string>> batch, string userAgent)
		{
			lock (store)
			{
				session = null;
				focusObject = focusLogin = "";
				this.userAgent = userAgent;
				changed = false;
				List<object> replies = new List<object>();
				foreach (Dictionary<string, string> args in batch)
				{
					Hash reply = new Hash { { "method", args["method"] }, { "return", "OK" }, { "session_id", "" } };
					try
					{
						Action<Call> method;
						if (!methods.TryGetValue(args["method"], out method))
						{
							throw new Fail("Access denied.");
						}
						method(new Call { Args = args, Reply = reply });
					}
					catch (Exception e)
					{
						if (!(e is Fail))
						{
							Console.Error.WriteLine(e);
						}
						reply.Clear();
						reply["method"] = args["method"];
						reply["return"] = "ERROR";
						reply["session_id"] = "";
						reply["error"] = e.Message;
						reply["errno"] = (Array.IndexOf(Errors, e.Message) + 2).ToString();
						// a call may have changed something before it failed
						changed = true;
					}
					replies.Add(reply);
				}
				foreach (Hash reply in replies)
				{
					reply["session_id"] = session == null ? "" : session.Id;
				}
				if (changed)
				{
					store.Save();
				}
				return replies;
			}
		}

		#region Helpers
		User Me()
		{
			User me = session == null ? null : store.FindUser(session.Login);
			if (me == null)
			{
				throw new Fail("Session key not valid.");
			}
			return me;
		}

		User Find(string login)
		{
			User user = store.FindUser(login);
			if (user == null)
			{
				throw new Fail("User not found");
			}
			return user;
		}

		/// <summary>The login of the focus; the own login when the focus names none.</summary>
		User FocusUser()
		{
			return String.IsNullOrEmpty(focusLogin) ? Me() : Find(focusLogin);
		}

		bool IsOnline(string login)
		{
			foreach (Session other in sessions.Values)
			{
				if (String.Equals(other.Login, login, StringComparison.OrdinalIgnoreCase) && other.LastSeen > DateTime.UtcNow.AddMinutes(-5))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>The short user hash u{} = {login, name_hr, type}.</summary>
		Hash Brief(string login)
		{
			User user = store.FindUser(login);
			return user == null ? new Hash { { "login", login ?? "" }, { "name_hr", login ?? "" }, { "type", 0 } }
				: new Hash { { "login", user.Login }, { "name_hr", user.Name }, { "type", user.Type } };
		}

		static List<object> List(IEnumerable<string> values)
		{
			return new List<object>(values);
		}

		static List<string> SplitRights(string rights)
		{
			List<string> list = new List<string>();
			foreach (string right in rights.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				list.Add(right.Trim());
			}
			return list;
		}

		/// <summary>{date, user u{}} as in created / modified.</summary>
		Hash Dated(long date, string login)
		{
			return new Hash { { "date", date.ToString() }, { "user", Brief(login) } };
		}

		/// <summary>The user's own entry, then one entry per membership (institutions, groups, classes).</summary>
		List<object> MemberList(User user)
		{
			List<object> list = new List<object>
			{
				new Hash { { "login", user.Login }, { "name_hr", user.Name }, { "type", user.Type }, { "member_rights", new List<object>() }, { "base_rights", List(user.BaseRights) } }
			};
			foreach (Membership membership in store.Memberships.FindAll(m => m.Member == user.Login))
			{
				User group = store.FindUser(membership.Group);
				if (group != null)
				{
					list.Add(new Hash { { "login", group.Login }, { "name_hr", group.Name }, { "type", group.Type }, { "member_rights", List(membership.Rights) }, { "base_rights", List(group.BaseRights) } });
				}
			}
			return list;
		}
		#endregion

		#region Session, login
		void SetSession(Call c)
		{
			Session found;
			if (!sessions.TryGetValue(c.Arg("session_id") ?? "", out found) || store.FindUser(found.Login) == null)
			{
				throw new Fail("Session key not valid.");
			}
			session = found;
			session.LastSeen = DateTime.UtcNow;
			c.Reply["user"] = Brief(session.Login);
		}

		void SetFocus(Call c)
		{
			focusObject = c.Arg("object") ?? "";
			focusLogin = c.Arg("login") ?? "";
		}

		void GetNonce(Call c)
		{
			string nonce = Hashes.Random();
			nonces.Add(nonce);
			c.Reply["nonce"] = nonce;
		}

		/// <summary>
		/// Accepts crypt = md5(password), or hash = md5(md5(password) + nonce) with a nonce from
		/// get_nonce (used once).
		/// </summary>
		void Login(Call c)
		{
			User user = store.FindUser(c.Arg("login"));
			string nonce = c.Arg("nonce");
			bool valid = user != null && user.Password != null && user.IsEnabled == "1"
				&& (c.Arg("crypt") == user.Password || (nonce != null && nonces.Remove(nonce) && c.Arg("hash") == Hashes.Md5(user.Password + nonce)));
			if (!valid)
			{
				throw new Fail("Invalid username");
			}
			session = new Session { Id = Hashes.Random(), Login = user.Login };
			sessions[session.Id] = session;
			user.LastLogin = Store.Now;
			user.FirstLogin = user.FirstLogin == 0 ? user.LastLogin : user.FirstLogin;
			user.TotalLogins++;
			changed = true;
			Match version = Regex.Match(userAgent, @"Desktop (\S+)");
			c.Reply["user"] = new Hash { { "login", user.Login }, { "name_hr", user.Name }, { "type", user.Type }, { "base_rights", List(user.BaseRights) } };
			c.Reply["member"] = MemberList(user);
			c.Reply["client_version"] = store.ClientVersion != "" ? store.ClientVersion : version.Success ? version.Groups[1].Value : "";
			c.Reply["client_url"] = "";
			c.Reply["custom_skinning_url"] = "";
			c.Reply["custom_translations_url"] = "";
			c.Reply["custom_options"] = "";
			c.Reply["enabled_desktop_modules"] = "administration,browser,filestorage,panel,pimsync,quickmessenger";
		}

		void Logout(Call c)
		{
			User me = Me();
			sessions.Remove(session.Id);
			me.Duration += (long)(DateTime.UtcNow - DateTimeOffset.FromUnixTimeSeconds(me.LastLogin).UtcDateTime).TotalSeconds;
			changed = true;
		}

		void Reload(Call c)
		{
			User me = Me();
			c.Reply["member"] = MemberList(me);
		}

		void GetUrlForAutologin(Call c)
		{
			Session autologin = new Session { Id = Hashes.Random(), Login = Me().Login };
			sessions[autologin.Id] = autologin;
			c.Reply["url"] = "http://" + host + "/autologin?sid=" + autologin.Id;
		}

		public string AutologinPage(string sid)
		{
			lock (store)
			{
				Session found;
				string text = sid != null && sessions.TryGetValue(sid, out found) ? "Signed in as " + store.FindUser(found.Login).Name + " (" + found.Login + ")." : "Session key not valid.";
				return "<html><head><title>Stand-in server</title></head><body><p>" + System.Security.SecurityElement.Escape(text) + "</p></body></html>";
			}
		}

		/// <summary>The host of a login's domain: this server when it knows the domain, else "".</summary>
		public string ResponsibleHost(string login)
		{
			lock (store)
			{
				string domain = (login ?? "").Substring((login ?? "").IndexOf('@') + 1);
				return store.Users.Exists(u => u.Login.EndsWith("@" + domain, StringComparison.OrdinalIgnoreCase)) ? host : "";
			}
		}
		#endregion

		#region Profile, system messages, mail
		void GetProfile(Call c)
		{
			User me = Me();
			Hash profile = new Hash();
			foreach (string field in ProfileFields)
			{
				profile[field] = Store.GetField(me.Profile, field) ?? (field == "fullname" ? me.FullName : "");
			}
			c.Reply["profile"] = profile;
		}

		void SetProfile(Call c)
		{
			User me = Me();
			foreach (string field in ProfileFields)
			{
				if (c.Arg(field) != null)
				{
					Store.SetField(me.Profile, field, c.Arg(field));
				}
			}
			changed = true;
		}

		void GetMessages(Call c)
		{
			User me = Me();
			List<object> messages = new List<object>();
			foreach (SystemMessage message in store.SystemMessages.FindAll(m => m.To == me.Login))
			{
				messages.Add(new Hash { { "id", message.Id }, { "message", message.Code }, { "message_hr", message.Text }, { "is_unread", message.Unread }, { "data", message.Data },
					{ "date", message.Date.ToString() }, { "from_user", Brief(message.FromUser) }, { "from_group", Brief(message.FromGroup) }, { "type", message.Type } });
				changed |= message.Unread == "1";
				message.Unread = "0";
			}
			c.Reply["messages"] = messages;
		}

		void DeleteMessage(Call c)
		{
			User me = Me();
			if (store.SystemMessages.RemoveAll(m => m.To == me.Login && m.Id == c.Arg("id")) == 0)
			{
				throw new Fail("Message not found");
			}
			changed = true;
		}

		/// <summary>Mail is not sent anywhere; it is kept in the store (state.xml, Mails).</summary>
		void SendMail(Call c)
		{
			store.Mails.Add(new Mail { From = Me().Login, To = c.Arg("to") ?? "", Subject = c.Arg("subject") ?? "", Text = c.Arg("text") ?? "", Date = Store.Now });
			changed = true;
		}
		#endregion
	}
}
