// Stand-in for the groupware server: the file areas (focus "files" / "external" + login, ids are
// paths like "/a/b"), session files (focus "session_files", chunked upload and messenger
// attachments), PIM entries (focus notes/calendar/addresses/tasks) and quick messages.
using System;
using System.Collections.Generic;

namespace StandInServer
{
	public partial class Functions
	{
		static readonly Dictionary<string, string[]> PimFields = new Dictionary<string, string[]>
		{
			{ "notes", new[] { "title", "text", "color" } },
			{ "calendar", new[] { "title", "description", "location", "rrule", "uid", "tzid", "start_date_iso", "end_date_iso" } },
			{ "addresses", new[] { "title", "firstname", "lastname" } },
			{ "tasks", new[] { "title", "description", "start_date", "due_date", "completed" } },
		};

		#region Helpers
		/// <summary>
		/// The owner of the focused file area, if the caller may use it: the own area, or one of a
		/// group the caller is member of with a right "files…" (focus external: "client…");
		/// writing needs the _write or _admin form.
		/// </summary>
		User FileArea(bool write)
		{
			User me = Me();
			User owner = FocusUser();
			if (owner == me)
			{
				return owner;
			}
			string area = focusObject == "external" ? "client" : "files";
			Membership membership = store.FindMembership(me.Login, owner.Login);
			if (membership == null || !membership.Rights.Exists(r => r.StartsWith(area)) || (write && !membership.Rights.Contains(area + "_write") && !membership.Rights.Contains(area + "_admin")))
			{
				throw new Fail("Access denied");
			}
			return owner;
		}

		Item FindItem(User owner, string id, bool folder)
		{
			Item item = store.Items.Find(i => i.Owner == owner.Login && i.Id == id && i.Folder == folder);
			if (item == null)
			{
				throw new Fail(folder ? "Folder not found" : "File not found");
			}
			return item;
		}

		/// <summary>Checks folder_id ("" or "/" = the root) and returns it as a parent id ("" for the root).</summary>
		string Parent(User owner, string folderId)
		{
			folderId = (folderId ?? "").TrimEnd('/');
			if (folderId != "")
			{
				FindItem(owner, folderId, true);
			}
			return folderId;
		}

		static void CheckName(string name, bool folder)
		{
			if (String.IsNullOrEmpty(name) || name.Contains("/") || name == "." || name == "..")
			{
				throw new Fail(folder ? "Bad foldername" : "Bad filename");
			}
		}

		/// <summary>An entry of that name directly in folder parent, or null.</summary>
		Item Sibling(User owner, string parent, string name)
		{
			return store.Items.Find(i => i.Owner == owner.Login && ParentOf(i.Id) == parent && NameOf(i.Id) == name);
		}

		/// <summary>Ids are paths of segments "<number>,<name>", e.g. "/12,Documents/15,welcome.txt".</summary>
		static string MakeId(string parent, string number, string name)
		{
			return parent + "/" + number + "," + name;
		}

		static string NameOf(string id)
		{
			string segment = id.Substring(id.LastIndexOf('/') + 1);
			return segment.Substring(segment.IndexOf(',') + 1);
		}

		static string NumberOf(string id)
		{
			string segment = id.Substring(id.LastIndexOf('/') + 1);
			return segment.Substring(0, Math.Max(0, segment.IndexOf(',')));
		}

		static string ParentOf(string id)
		{
			return id.Substring(0, Math.Max(0, id.LastIndexOf('/')));
		}

		Hash Notification(List<string> logins)
		{
			string me = Me().Login;
			return new Hash { { "me", logins.Contains(me) ? "1" : "0" }, { "users", logins.FindAll(l => l != me).ConvertAll(l => (object)Brief(l)) } };
		}

		/// <summary>Applies <prefix>_me ("1"/"0"), <prefix>_add_login and <prefix>_delete_login.</summary>
		void ChangeNotification(Call c, string prefix, List<string> logins)
		{
			string me = Me().Login;
			if (c.Arg(prefix + "_me") != null)
			{
				logins.Remove(me);
				if (c.Arg(prefix + "_me") == "1")
				{
					logins.Add(me);
				}
			}
			if (c.Arg(prefix + "_add_login") != null && !logins.Contains(Find(c.Arg(prefix + "_add_login")).Login))
			{
				logins.Add(Find(c.Arg(prefix + "_add_login")).Login);
			}
			if (c.Arg(prefix + "_delete_login") != null)
			{
				logins.RemoveAll(l => String.Equals(l, c.Arg(prefix + "_delete_login"), StringComparison.OrdinalIgnoreCase));
			}
		}

		long Usage(User owner)
		{
			long usage = 0;
			foreach (Item item in store.Items.FindAll(i => i.Owner == owner.Login))
			{
				usage += item.Size;
			}
			return usage;
		}

		/// <summary>{usage, free, limit, sequence, version} in bytes; the limit is the owner's file_quota.</summary>
		Hash Quota(User owner)
		{
			long limit = Int64.Parse(Store.GetField(owner.Quotas, "file_quota") ?? "0");
			long usage = Usage(owner);
			return new Hash { { "usage", usage.ToString() }, { "free", Math.Max(0, limit - usage).ToString() }, { "limit", limit.ToString() }, { "sequence", owner.FilesSequence.ToString() }, { "version", owner.FilesSequence.ToString() } };
		}

		void CheckQuota(User owner, long size)
		{
			long limit = Int64.Parse(Store.GetField(owner.Quotas, "file_quota") ?? "0");
			if (Usage(owner) + size > limit)
			{
				throw new Fail("Upload failed: out of quota");
			}
		}

		/// <summary>Marks a change in the owner's file area (sequence, updated) and in the store.</summary>
		void Touch(User owner, Item item)
		{
			owner.FilesSequence++;
			owner.FilesUpdated = Store.Now;
			if (item != null)
			{
				item.Modified = owner.FilesUpdated;
				item.ModifiedBy = Me().Login;
			}
			changed = true;
		}

		Hash ItemHash(Item item)
		{
			long size = item.Size;
			if (item.Folder)
			{
				foreach (Item inside in store.Items.FindAll(i => i.Owner == item.Owner && i.Id.StartsWith(item.Id + "/")))
				{
					size += inside.Size;
				}
			}
			Hash hash = new Hash
			{
				{ "type", item.Folder ? "folder" : "file" }, { "id", item.Id }, { "name", NameOf(item.Id) }, { "size", size.ToString() }, { "description", item.Description },
				{ "readable", item.Readable }, { "writable", item.Writable }, { "created", Dated(item.Created, item.CreatedBy) }, { "modified", Dated(item.Modified, item.ModifiedBy) },
				{ item.Folder ? "upload_notification" : "download_notification", Notification(item.Notify) },
			};
			if (item.Miniature != null)
			{
				hash["miniature"] = new Hash { { "data_encoding", "base64" }, { "data", item.Miniature } };
			}
			return hash;
		}

		/// <summary>Stores data as the file name in folder folderId (with the picture's miniature, base64); beside a file of that name it is a new version with its own id.</summary>
		Item StoreFile(User owner, string folderId, string name, string blob, long size, string description, string miniature)
		{
			string parent = Parent(owner, folderId);
			CheckName(name, false);
			Item item = Sibling(owner, parent, name);
			if (item != null && item.Folder)
			{
				throw new Fail("Bad filename");
			}
			CheckQuota(owner, size);
			item = new Item { Owner = owner.Login, Id = MakeId(parent, store.NewId(), name), Created = Store.Now, CreatedBy = Me().Login };
			store.Items.Add(item);
			item.Blob = blob;
			item.Size = size;
			item.Description = description ?? item.Description;
			item.Miniature = miniature;
			Touch(owner, item);
			return item;
		}

		/// <summary>Renames or moves a file or folder (and what lies inside a folder); the number in its id stays.</summary>
		void Move(User owner, Item item, string folderId, string name)
		{
			string parent = folderId == null ? ParentOf(item.Id) : Parent(owner, folderId);
			name = name ?? NameOf(item.Id);
			CheckName(name, item.Folder);
			string id = MakeId(parent, NumberOf(item.Id), name);
			if (id == item.Id)
			{
				return;
			}
			Item sibling = Sibling(owner, parent, name);
			if ((sibling != null && sibling != item) || parent == item.Id || parent.StartsWith(item.Id + "/"))
			{
				throw new Fail(item.Folder ? "Bad foldername" : "Bad filename");
			}
			foreach (Item inside in store.Items.FindAll(i => i.Owner == owner.Login && i.Id.StartsWith(item.Id + "/")))
			{
				inside.Id = id + inside.Id.Substring(item.Id.Length);
			}
			item.Id = id;
		}

		SessionFile FindSessionFile(string id)
		{
			User me = Me();
			SessionFile file = store.SessionFiles.Find(f => f.Id == id && f.Owner == me.Login);
			if (file == null)
			{
				throw new Fail("File not found");
			}
			return file;
		}

		SessionFile NewSessionFile(string name, string blob, long size)
		{
			SessionFile file = new SessionFile { Id = store.NewId(), Owner = Me().Login, Name = name, Blob = blob, Size = size };
			store.SessionFiles.Add(file);
			changed = true;
			return file;
		}
		#endregion

		#region Quota, state, settings
		void GetState(Call c)
		{
			User owner = FileArea(false);
			c.Reply["quota"] = Quota(owner);
			c.Reply["updated"] = owner.FilesUpdated.ToString();
			c.Reply["proxy"] = new Hash { { "is_enabled", "0" } };
		}

		void GetSettings(Call c)
		{
			c.Reply["settings"] = new Hash { { "upload_notification", Notification(FileArea(false).UploadNotify) } };
		}

		void SetSettings(Call c)
		{
			User owner = FileArea(false);
			ChangeNotification(c, "upload_notification", owner.UploadNotify);
			changed = true;
			c.Reply["settings"] = new Hash { { "upload_notification", Notification(owner.UploadNotify) } };
		}
		#endregion

		#region Folders and files
		void GetEntries(Call c)
		{
			if (PimFields.ContainsKey(focusObject))
			{
				GetPimEntries(c);
				return;
			}
			User owner = FileArea(false);
			List<Item> items = store.Items.FindAll(i => i.Owner == owner.Login);
			items.Sort((a, b) => String.CompareOrdinal(a.Id, b.Id));
			c.Reply["entries"] = items.ConvertAll(i => (object)ItemHash(i));
		}

		void AddFolder(Call c)
		{
			User owner = FileArea(true);
			string parent = Parent(owner, c.Arg("folder_id"));
			CheckName(c.Arg("name"), true);
			if (Sibling(owner, parent, c.Arg("name")) != null)
			{
				throw new Fail("Creation failed: " + c.Arg("name") + " exists");
			}
			Item folder = new Item { Owner = owner.Login, Id = MakeId(parent, store.NewId(), c.Arg("name")), Folder = true, Description = c.Arg("description") ?? "", Created = Store.Now, CreatedBy = Me().Login };
			store.Items.Add(folder);
			Touch(owner, folder);
			c.Reply["folder"] = new Hash { { "id", folder.Id }, { "name", NameOf(folder.Id) }, { "description", folder.Description } };
			c.Reply["date"] = folder.Created.ToString();
		}

		void SetFolder(Call c)
		{
			User owner = FileArea(true);
			Item folder = FindItem(owner, c.Arg("id"), true);
			Move(owner, folder, c.Arg("folder_id"), c.Arg("name"));
			folder.Description = c.Arg("description") ?? folder.Description;
			folder.Readable = c.Arg("readable") ?? folder.Readable;
			folder.Writable = c.Arg("writable") ?? folder.Writable;
			ChangeNotification(c, "upload_notification", folder.Notify);
			Touch(owner, folder);
			c.Reply["folder"] = ItemHash(folder);
			c.Reply["date"] = folder.Modified.ToString();
		}

		/// <summary>Deletes a folder with everything inside it.</summary>
		void DeleteFolder(Call c)
		{
			User owner = FileArea(true);
			Item folder = FindItem(owner, c.Arg("id"), true);
			foreach (Item item in store.Items.FindAll(i => i.Owner == owner.Login && i.Id.StartsWith(folder.Id + "/") && i.Blob != null))
			{
				store.DeleteBlob(item.Blob);
			}
			store.Items.RemoveAll(i => i.Owner == owner.Login && (i == folder || i.Id.StartsWith(folder.Id + "/")));
			Touch(owner, null);
		}

		/// <summary>file{id, name, size = whole size, data = base64 of [offset, offset + limit)}.</summary>
		void GetFile(Call c)
		{
			string id, name, blob;
			long size;
			if (focusObject == "session_files")
			{
				SessionFile file = FindSessionFile(c.Arg("id"));
				id = file.Id;
				name = file.Name;
				blob = file.Blob;
				size = file.Size;
			}
			else
			{
				Item item = FindItem(FileArea(false), c.Arg("id"), false);
				id = item.Id;
				name = NameOf(item.Id);
				blob = item.Blob;
				size = item.Size;
			}
			long offset = c.Arg("offset") == null ? 0 : Int64.Parse(c.Arg("offset"));
			long limit = c.Arg("limit") == null ? size : Int64.Parse(c.Arg("limit"));
			c.Reply["file"] = new Hash { { "id", id }, { "name", name }, { "size", size.ToString() }, { "data", Convert.ToBase64String(store.ReadBlob(blob, offset, limit)) } };
		}

		/// <summary>Focus session_files: starts a session file (first part of a chunked upload). Else stores a file.</summary>
		void AddFile(Call c)
		{
			byte[] data = Convert.FromBase64String(c.Arg("data") ?? "");
			if (focusObject == "session_files")
			{
				SessionFile file = NewSessionFile(c.Arg("name") ?? "", store.WriteBlob(data), data.Length);
				c.Reply["file"] = new Hash { { "id", file.Id }, { "name", file.Name }, { "size", file.Size.ToString() } };
				return;
			}
			User owner = FileArea(true);
			string blob = store.WriteBlob(data);
			try
			{
				FileReply(c, StoreFile(owner, c.Arg("folder_id"), c.Arg("name"), blob, data.Length, c.Arg("description"), c.Arg("miniature_data")));
			}
			catch (Fail)
			{
				store.DeleteBlob(blob);
				throw;
			}
		}

		void FileReply(Call c, Item item)
		{
			c.Reply["file"] = new Hash { { "id", item.Id }, { "name", NameOf(item.Id) }, { "size", item.Size.ToString() }, { "description", item.Description }, { "readable", item.Readable }, { "writable", item.Writable }, { "download_notification", Notification(item.Notify) } };
			c.Reply["date"] = item.Modified.ToString();
		}

		void AppendFile(Call c)
		{
			SessionFile file = FindSessionFile(c.Arg("id"));
			byte[] data = Convert.FromBase64String(c.Arg("data") ?? "");
			store.AppendBlob(file.Blob, data);
			file.Size += data.Length;
			changed = true;
		}

		/// <summary>Copies a session file into the focused file area; the session file stays until delete_file.</summary>
		void ImportSessionFile(Call c)
		{
			SessionFile file = FindSessionFile(c.Arg("id"));
			string blob = store.CopyBlob(file.Blob);
			try
			{
				FileReply(c, StoreFile(FileArea(true), c.Arg("folder_id"), file.Name, blob, file.Size, c.Arg("description"), c.Arg("miniature_data")));
			}
			catch (Fail)
			{
				store.DeleteBlob(blob);
				throw;
			}
		}

		/// <summary>Copies a stored file into a new session file of the caller (e.g. to send it by the messenger).</summary>
		void ExportSessionFile(Call c)
		{
			Item item = FindItem(FileArea(false), c.Arg("id"), false);
			SessionFile file = NewSessionFile(NameOf(item.Id), store.CopyBlob(item.Blob), item.Size);
			c.Reply["file"] = new Hash { { "id", file.Id }, { "name", file.Name }, { "size", file.Size.ToString() } };
		}

		void SetFile(Call c)
		{
			User owner = FileArea(true);
			Item item = FindItem(owner, c.Arg("id"), false);
			Move(owner, item, c.Arg("folder_id"), c.Arg("name"));
			item.Description = c.Arg("description") ?? item.Description;
			ChangeNotification(c, "download_notification", item.Notify);
			Touch(owner, item);
			FileReply(c, item);
		}

		void DeleteFile(Call c)
		{
			if (focusObject == "session_files")
			{
				SessionFile file = FindSessionFile(c.Arg("id"));
				store.DeleteBlob(file.Blob);
				store.SessionFiles.Remove(file);
				changed = true;
				return;
			}
			User owner = FileArea(true);
			Item item = FindItem(owner, c.Arg("id"), false);
			store.DeleteBlob(item.Blob);
			store.Items.Remove(item);
			Touch(owner, null);
		}
		#endregion

		#region PIM entries (notes, calendar, addresses, tasks of the focused login)
		Hash EntryHash(PimEntry entry)
		{
			Hash hash = new Hash { { "id", entry.Id } };
			foreach (string field in PimFields[entry.Kind])
			{
				hash[field] = field == "color" || field == "completed" ? "0" : "";
			}
			foreach (Field field in entry.Fields)
			{
				hash[field.Name] = field.Value;
			}
			hash["created"] = Dated(entry.Created, entry.CreatedBy);
			hash["modified"] = Dated(entry.Modified, entry.ModifiedBy);
			return hash;
		}

		PimEntry FindEntry(Call c)
		{
			User owner = PimOwner();
			PimEntry entry = store.PimEntries.Find(e => e.Owner == owner.Login && e.Kind == focusObject && e.Id == c.Arg("id"));
			if (entry == null)
			{
				throw new Fail("Entry not found");
			}
			return entry;
		}

		User PimOwner()
		{
			User owner = FocusUser();
			if (!PimFields.ContainsKey(focusObject) || (owner != Me() && store.FindMembership(Me().Login, owner.Login) == null))
			{
				throw new Fail("Access denied.");
			}
			return owner;
		}

		void SetEntryFields(Call c, PimEntry entry)
		{
			foreach (KeyValuePair<string, string> arg in c.Args)
			{
				if (arg.Key != "method" && arg.Key != "id")
				{
					Store.SetField(entry.Fields, arg.Key, arg.Value);
				}
			}
			entry.Modified = Store.Now;
			entry.ModifiedBy = Me().Login;
			changed = true;
			c.Reply["entry"] = EntryHash(entry);
		}

		void GetPimEntries(Call c)
		{
			User owner = PimOwner();
			c.Reply["entries"] = store.PimEntries.FindAll(e => e.Owner == owner.Login && e.Kind == focusObject).ConvertAll(e => (object)EntryHash(e));
		}

		void AddEntry(Call c)
		{
			PimEntry entry = new PimEntry { Owner = PimOwner().Login, Kind = focusObject, Id = store.NewId(), Created = Store.Now, CreatedBy = Me().Login };
			if (focusObject == "calendar" && c.Arg("uid") == null)
			{
				entry.Fields.Add(new Field { Name = "uid", Value = entry.Id + "@" + host });
			}
			store.PimEntries.Add(entry);
			SetEntryFields(c, entry);
		}

		void SetEntry(Call c)
		{
			SetEntryFields(c, FindEntry(c));
		}

		void DeleteEntry(Call c)
		{
			store.PimEntries.Remove(FindEntry(c));
			changed = true;
		}
		#endregion

		#region Quick messages
		/// <summary>Hands out and removes the caller's waiting messages; attachments stay as session files of the caller.</summary>
		void ReadQuickMessages(Call c)
		{
			User me = Me();
			List<object> messages = new List<object>();
			foreach (QuickMessage message in store.QuickMessages.FindAll(m => m.To == me.Login))
			{
				Hash hash = new Hash { { "text", message.Text }, { "flags", message.Flags }, { "date", message.Date.ToString() }, { "from", Brief(message.From) } };
				if (message.FileId != null)
				{
					hash["file"] = new Hash { { "id", message.FileId }, { "name", message.FileName }, { "size", message.FileSize.ToString() } };
				}
				messages.Add(hash);
				store.QuickMessages.Remove(message);
				changed = true;
			}
			c.Reply["messages"] = messages;
		}

		void SendQuickMessage(Call c)
		{
			User me = Me();
			User to = Find(c.Arg("login"));
			QuickMessage message = new QuickMessage { To = to.Login, From = me.Login, Text = c.Arg("text") ?? "", Date = Store.Now };
			if (!String.IsNullOrEmpty(c.Arg("import_session_file")))
			{
				SessionFile file = FindSessionFile(c.Arg("import_session_file"));
				file.Owner = to.Login;
				message.FileId = file.Id;
				message.FileName = file.Name;
				message.FileSize = file.Size;
			}
			store.QuickMessages.Add(message);
			changed = true;
			c.Reply["date"] = message.Date.ToString();
		}
		#endregion
	}
}
