// Stand-in for the groupware server: its data (users, memberships, mappings, defaults, stored
// files, PIM entries, messages). Kept in <dataFolder>/state.xml, file contents in
// <dataFolder>/blobs/; seeded on the first start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace StandInServer
{
	public class Field
	{
		[XmlAttribute("name")]
		public string Name;
		[XmlText]
		public string Value;
	}

	/// <summary>A person, institution, group or class (type as in the admin client's role numbers).</summary>
	public class User
	{
		public string Login, Name, FullName, Password, Home, Moderator, BaseUser, Uid, CreatedBy;
		public int Type, Mapping1, Mapping2, TotalLogins, FilesSequence;
		public string IsEnabled = "1", IsEasy = "0", IsProfile = "1";
		public long Created, FirstLogin, LastLogin, Duration, FilesUpdated;
		public List<string> BaseRights = new List<string>();
		public List<Field> Quotas = new List<Field>();
		public List<Field> Profile = new List<Field>();
		public List<string> Contacts = new List<string>();
		public List<string> UploadNotify = new List<string>();
	}

	public class Membership
	{
		public string Member, Group;
		public List<string> Rights = new List<string>();
	}

	public class Mapping
	{
		public string Owner, Name;
		public int Id, Type, SubType;
	}

	/// <summary>Kind "quotas", "base_rights" or "member_rights" of an institution, group or class.</summary>
	public class Default
	{
		public string Owner, Kind;
		public int Type, MemberType;
		public List<string> Rights = new List<string>();
		public List<Field> Quotas = new List<Field>();
	}

	/// <summary>A stored file or folder; Id is its path ("/a/b") inside the file area of Owner.</summary>
	public class Item
	{
		public string Owner, Id, Description = "", Blob, CreatedBy, ModifiedBy, Miniature;
		public bool Folder;
		public string Readable = "1", Writable = "1";
		public long Size, Created, Modified;
		public List<string> Notify = new List<string>();
	}

	public class SessionFile
	{
		public string Id, Owner, Name, Blob;
		public long Size;
	}

	/// <summary>A note, calendar entry, address or task (Kind = focus object).</summary>
	public class PimEntry
	{
		public string Owner, Kind, Id, CreatedBy, ModifiedBy;
		public long Created, Modified;
		public List<Field> Fields = new List<Field>();
	}

	public class QuickMessage
	{
		public string To, From, Text, Flags = "0", FileId, FileName;
		public long Date, FileSize;
	}

	public class SystemMessage
	{
		public string Id, To, Text, Data = "null", FromUser, FromGroup, Unread = "1", Type = "0";
		public int Code;
		public long Date;
	}

	public class Mail
	{
		public string From, To, Subject, Text;
		public long Date;
	}

	public class Store
	{
		public int NextId = 1;
		public List<User> Users = new List<User>();
		public List<Membership> Memberships = new List<Membership>();
		public List<Mapping> Mappings = new List<Mapping>();
		public List<Default> Defaults = new List<Default>();
		public List<Item> Items = new List<Item>();
		public List<SessionFile> SessionFiles = new List<SessionFile>();
		public List<PimEntry> PimEntries = new List<PimEntry>();
		public List<QuickMessage> QuickMessages = new List<QuickMessage>();
		public List<SystemMessage> SystemMessages = new List<SystemMessage>();
		public List<Mail> Mails = new List<Mail>();
		// the client version the server offers at login (client_version); empty: the version of the client that logs in
		public string ClientVersion = "";

		[XmlIgnore]
		public string Folder;

		public static readonly string[] QuotaNames = { "mail_quota", "web_quota", "file_quota", "wiki_quota", "image_quota", "external_quota", "courselets_quota", "learning_log_quota", "forum_quota", "blog_quota" };

		public static long Now
		{
			get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
		}

		public static Store Open(string folder)
		{
			Directory.CreateDirectory(Path.Combine(folder, "blobs"));
			string file = Path.Combine(folder, "state.xml");
			Store store;
			if (File.Exists(file))
			{
				using (FileStream stream = File.OpenRead(file))
				{
					store = (Store)new XmlSerializer(typeof(Store)).Deserialize(stream);
				}
				store.Folder = folder;
			}
			else
			{
				store = new Store();
				store.Folder = folder;
				store.Seed();
				store.Save();
			}
			return store;
		}

		public void Save()
		{
			string file = Path.Combine(Folder, "state.xml");
			using (FileStream stream = File.Create(file + ".new"))
			{
				new XmlSerializer(typeof(Store)).Serialize(stream, this);
			}
			File.Copy(file + ".new", file, true);
			File.Delete(file + ".new");
		}

		public string NewId()
		{
			return (NextId++).ToString();
		}

		#region Blobs (file contents)
		public string WriteBlob(byte[] data)
		{
			string name = "b" + NewId();
			File.WriteAllBytes(Path.Combine(Folder, "blobs", name), data);
			return name;
		}

		public void AppendBlob(string name, byte[] data)
		{
			using (FileStream stream = new FileStream(Path.Combine(Folder, "blobs", name), FileMode.Append))
			{
				stream.Write(data, 0, data.Length);
			}
		}

		public byte[] ReadBlob(string name, long offset, long limit)
		{
			using (FileStream stream = File.OpenRead(Path.Combine(Folder, "blobs", name)))
			{
				offset = Math.Min(offset, stream.Length);
				byte[] data = new byte[Math.Min(limit, stream.Length - offset)];
				stream.Seek(offset, SeekOrigin.Begin);
				int read = 0;
				while (read < data.Length)
				{
					read += stream.Read(data, read, data.Length - read);
				}
				return data;
			}
		}

		public string CopyBlob(string name)
		{
			string copy = "b" + NewId();
			File.Copy(Path.Combine(Folder, "blobs", name), Path.Combine(Folder, "blobs", copy));
			return copy;
		}

		public void DeleteBlob(string name)
		{
			File.Delete(Path.Combine(Folder, "blobs", name));
		}
		#endregion

		#region Lookups
		public User FindUser(string login)
		{
			return Users.Find(u => String.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase));
		}

		public Membership FindMembership(string member, string group)
		{
			return Memberships.Find(m => String.Equals(m.Member, member, StringComparison.OrdinalIgnoreCase) && String.Equals(m.Group, group, StringComparison.OrdinalIgnoreCase));
		}

		public static string GetField(List<Field> fields, string name)
		{
			Field field = fields.Find(f => f.Name == name);
			return field == null ? null : field.Value;
		}

		public static void SetField(List<Field> fields, string name, string value)
		{
			Field field = fields.Find(f => f.Name == name);
			if (field == null)
			{
				fields.Add(new Field { Name = name, Value = value });
			}
			else
			{
				field.Value = value;
			}
		}
		#endregion

		#region Seed data
		/// <summary>
		/// Largest base rights per type; also the base rights a new account of that type gets. A right
		/// is "<area>" (read), "<area>_write" or "<area>_admin"; "client" is the area of the panel
		/// (focus external), "files" the one of the file storage. Types: 0 teacher, 1 pupil, 2 partner, 15 system admin, 16 institution, 18 group, 19 class.
		/// </summary>
		public static List<string> MaxBaseRights(int type)
		{
			if (type == 16)
			{
				return new List<string> { "admin_admin", "files_admin", "client_admin", "members", "messenger" };
			}
			if (type == 17 || type == 18 || type == 19 || type == 20)
			{
				return new List<string> { "files_admin", "client_admin", "members", "messenger" };
			}
			return new List<string> { "files_admin", "client_admin", "messenger_write", "members", "profile_write", "notes_write", "calendar_write", "address_write", "tasks_write" };
		}

		/// <summary>Default quotas in bytes (as the admin client reads them): a file area of 100 MB for persons, 500 MB for groups and classes, 1000 MB for an institution.</summary>
		public static List<Field> DefaultQuotas(int type)
		{
			List<Field> quotas = new List<Field>();
			foreach (string name in QuotaNames)
			{
				quotas.Add(new Field { Name = name, Value = ((name == "file_quota" ? (type == 16 ? 1000 : type >= 17 && type <= 20 ? 500 : 100) : name == "external_quota" ? 0 : 50) * 1048576L).ToString() });
			}
			return quotas;
		}

		void Seed()
		{
			const string school = "school@example.org";
			long now = Now;
			string password = Hashes.Md5("secret");
			Func<string, string, int, string, User> add = (login, name, type, home) =>
			{
				User user = new User { Login = login, Name = name, FullName = name, Type = type, Home = home, Password = password, Uid = login, Created = now - 86400 * 30, CreatedBy = "admin@example.org" };
				user.BaseRights = MaxBaseRights(type);
				user.Quotas = DefaultQuotas(type);
				Users.Add(user);
				return user;
			};
			Action<string, string, string[]> join = (member, group, rights) => Memberships.Add(new Membership { Member = member, Group = group, Rights = new List<string>(rights) });

			add(school, "Example School", 16, school).Password = null;
			// uid: the login for accounts made by hand, the school file's id for synchronised ones
			// (teacher "First Last", pupil "First.Last.dd_MM_yyyy")
			User admin = add("admin@example.org", "Anna Admin", 0, school);
			add("t.mueller@example.org", "Thomas Müller", 0, school).Uid = "Thomas Müller";
			add("s.schmidt@example.org", "Sabine Schmidt", 0, school);
			add("lisa.meier@example.org", "Lisa Meier", 1, school).Uid = "Lisa.Meier.14_03_2014";
			add("max.schulz@example.org", "Max Schulz", 1, school);
			add("p.weber@example.org", "Paul Weber", 2, school);
			add("eva.extern@other.example", "Eva Extern", 0, "info@other.example");
			User chess = add("chess@example.org", "Chess club", 18, school);
			chess.Password = null;
			chess.Moderator = admin.Login;
			User schoolClass = add("class5a@example.org", "Class 5a", 19, school);
			schoolClass.Password = null;
			schoolClass.Moderator = "t.mueller@example.org";

			string[] adminRights = { "admin_admin", "files_admin", "client_admin", "members", "messenger" };
			string[] writeRights = { "files_write", "client_write", "members", "messenger" };
			string[] readRights = { "files", "client", "members", "messenger" };
			join(admin.Login, school, adminRights);
			foreach (string teacher in new[] { "t.mueller@example.org", "s.schmidt@example.org" })
			{
				join(teacher, school, writeRights);
			}
			foreach (string member in new[] { "lisa.meier@example.org", "max.schulz@example.org", "p.weber@example.org", "eva.extern@other.example" })
			{
				join(member, school, readRights);
			}
			join("chess@example.org", school, new string[0]);
			join("class5a@example.org", school, new string[0]);
			join(admin.Login, "chess@example.org", new[] { "files_admin", "client_admin", "members", "messenger" });
			join("lisa.meier@example.org", "chess@example.org", writeRights);
			join("t.mueller@example.org", "class5a@example.org", new[] { "files_admin", "client_admin", "members", "messenger" });
			join("lisa.meier@example.org", "class5a@example.org", readRights);
			join("max.schulz@example.org", "class5a@example.org", readRights);
			admin.Contacts.Add("t.mueller@example.org");
			admin.Contacts.Add("lisa.meier@example.org");

			foreach (int type in new[] { 0, 1, 2, 18, 19 })
			{
				Defaults.Add(new Default { Owner = school, Kind = "quotas", Type = type, Quotas = DefaultQuotas(type) });
				Defaults.Add(new Default { Owner = school, Kind = "base_rights", Type = type, Rights = MaxBaseRights(type) });
				Defaults.Add(new Default { Owner = school, Kind = "member_rights", Type = 16, MemberType = type, Rights = new List<string>(type == 0 ? writeRights : readRights) });
			}
			foreach (int groupType in new[] { 18, 19 })
			{
				Defaults.Add(new Default { Owner = school, Kind = "member_rights", Type = groupType, MemberType = 0, Rights = new List<string> { "files_admin", "client_admin", "members", "messenger" } });
				Defaults.Add(new Default { Owner = school, Kind = "member_rights", Type = groupType, MemberType = 1, Rights = new List<string>(readRights) });
				Defaults.Add(new Default { Owner = school, Kind = "member_rights", Type = groupType, MemberType = 2, Rights = new List<string>(readRights) });
			}

			Mappings.Add(new Mapping { Owner = school, Id = 1, Name = "Mathematics", Type = 0, SubType = 1 });
			Mappings.Add(new Mapping { Owner = school, Id = 2, Name = "Form 5", Type = 1, SubType = 1 });
			Mappings.Add(new Mapping { Owner = school, Id = 3, Name = "Bus route A", Type = 1, SubType = 2 });
			NextId = 100;
			FindUser("t.mueller@example.org").Mapping1 = 1;
			FindUser("lisa.meier@example.org").Mapping1 = 2;
			FindUser("lisa.meier@example.org").Mapping2 = 3;

			Func<string, Item, string, string, Item> item = (owner, parent, name, text) =>
			{
				Item entry = new Item { Owner = owner, Id = (parent == null ? "" : parent.Id) + "/" + NewId() + "," + name, Folder = text == null, Created = now - 3600, Modified = now - 3600, CreatedBy = admin.Login, ModifiedBy = admin.Login };
				if (text != null)
				{
					byte[] data = Encoding.UTF8.GetBytes(text);
					entry.Blob = WriteBlob(data);
					entry.Size = data.Length;
				}
				Items.Add(entry);
				return entry;
			};
			Item documents = item(school, null, "Documents", null);
			documents.Description = "Documents of the school";
			item(school, documents, "welcome.txt", "Welcome to the example school.\n");
			item(school, null, "timetable.txt", "Mon 8:00 Mathematics\nTue 8:00 English\n");
			item(admin.Login, item(admin.Login, null, "Private", null), "todo.txt", "Prepare the next term.\n");
			item("class5a@example.org", null, "Homework", null).Description = "Homework of class 5a";
			item("chess@example.org", null, "Openings.txt", "1. e4 e5 2. Nf3 Nc6\n");

			Func<string, string[], PimEntry> pim = (kind, fields) =>
			{
				PimEntry entry = new PimEntry { Owner = admin.Login, Kind = kind, Id = NewId(), Created = now - 7200, Modified = now - 7200, CreatedBy = admin.Login, ModifiedBy = admin.Login };
				for (int i = 0; i < fields.Length; i += 2)
				{
					entry.Fields.Add(new Field { Name = fields[i], Value = fields[i + 1] });
				}
				PimEntries.Add(entry);
				return entry;
			};
			DateTime meeting = DateTime.Today.AddDays(7).AddHours(10);
			pim("notes", new[] { "title", "Shopping", "text", "Chalk, paper", "color", "1" });
			pim("calendar", new[] { "title", "Staff meeting", "description", "Room 12", "location", "School", "uid", "seed-meeting@example.org", "tzid", "Europe/Berlin", "rrule", "",
				"start_date_iso", meeting.ToString("yyyyMMdd'T'HHmmss"), "end_date_iso", meeting.AddHours(1).ToString("yyyyMMdd'T'HHmmss"),
				"start_date", new DateTimeOffset(meeting).ToUnixTimeSeconds().ToString(), "end_date", new DateTimeOffset(meeting.AddHours(1)).ToUnixTimeSeconds().ToString() });
			pim("addresses", new[] { "title", "Thomas Müller", "gender", "1", "firstname", "Thomas", "lastname", "Müller", "homecity", "Example Town", "emailaddress", "t.mueller@example.org", "mobilephone", "0123 456789" });
			pim("tasks", new[] { "title", "Grade the tests", "description", "Class 5a", "start_date", now.ToString(), "due_date", (now + 86400 * 3).ToString(), "completed", "0" });

			SystemMessages.Add(new SystemMessage { Id = NewId(), To = admin.Login, Code = 1, Text = "Welcome to the stand-in server.", Date = now - 600, FromUser = "t.mueller@example.org", FromGroup = school });
			QuickMessages.Add(new QuickMessage { To = admin.Login, From = "t.mueller@example.org", Text = "Hello Anna, see you at the meeting.", Date = now - 300 });
		}
		#endregion
	}
}
