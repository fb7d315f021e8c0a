// Stand-in for the groupware server: the administration functions (focus "administration" on an
// institution, group or class; "messenger" and "members" for the user lists of the messenger).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace StandInServer
{
	public partial class Functions
	{
		static readonly int[] AdminTypes = { 0, 1, 2, 16, 18, 19, 99 };

		#region Helpers
		User InstitutionOf(User user)
		{
			return user.Type == 16 ? user : store.FindUser(user.Home) ?? user;
		}

		/// <summary>
		/// The focused institution, group or class, if the caller may administrate it: an "admin…"
		/// member right in its institution (writes need admin_write or admin_admin), or being the
		/// moderator of the group or class.
		/// </summary>
		User AdminFocus(bool write)
		{
			User me = Me();
			User target = Find(focusLogin);
			Membership membership = store.FindMembership(me.Login, InstitutionOf(target).Login);
			bool allowed = target.Moderator == me.Login;
			foreach (string right in membership == null ? new List<string>() : membership.Rights)
			{
				allowed |= write ? right == "admin_write" || right == "admin_admin" : right.StartsWith("admin");
			}
			if (!allowed)
			{
				throw new Fail("Access denied.");
			}
			return target;
		}

		/// <summary>The full user hash of the admin lists, seen from an institution, group or class.</summary>
		Hash FullUser(User user, User context)
		{
			Membership membership = store.FindMembership(user.Login, context.Login);
			Hash hash = new Hash { { "login", user.Login }, { "name_hr", user.Name }, { "fullname", user.FullName ?? "" }, { "type", user.Type } };
			hash["member_rights"] = List(membership == null ? new List<string>() : membership.Rights);
			if (user.Home == InstitutionOf(context).Login)
			{
				hash["mapping1"] = user.Mapping1.ToString();
				hash["mapping2"] = user.Mapping2.ToString();
				hash["base_rights"] = List(user.BaseRights);
				hash["is_profile"] = user.IsProfile;
				if (user.Uid != null)
				{
					hash["uid"] = user.Uid;
				}
			}
			List<string> mappingNames = new List<string>();
			foreach (Mapping mapping in store.Mappings.FindAll(m => m.Id == user.Mapping1 || m.Id == user.Mapping2))
			{
				mappingNames.Add(mapping.Name);
			}
			hash["mapping_hr"] = String.Join(", ", mappingNames);
			hash["is_enabled"] = user.IsEnabled;
			hash["is_easy"] = user.IsEasy;
			foreach (Field quota in user.Quotas)
			{
				hash[quota.Name] = quota.Value;
			}
			if (user.Moderator != null)
			{
				hash["moderator"] = Brief(user.Moderator);
			}
			if (user.BaseUser != null)
			{
				hash["base_user"] = Brief(user.BaseUser);
			}
			hash["member"] = Memberships(user);
			return hash;
		}

		/// <summary>The groups a user is member of: {login, name_hr, type, member_rights}.</summary>
		List<object> Memberships(User user)
		{
			List<object> list = new List<object>();
			foreach (Membership membership in store.Memberships.FindAll(m => m.Member == user.Login))
			{
				Hash group = Brief(membership.Group);
				group["member_rights"] = List(membership.Rights);
				list.Add(group);
			}
			return list;
		}

		Default FindDefault(string owner, string kind, int type, int memberType)
		{
			return store.Defaults.Find(d => d.Owner == owner && d.Kind == kind && d.Type == type && (kind != "member_rights" || d.MemberType == memberType));
		}

		/// <summary>The member rights a user of memberType gets on joining group: the group's own default, else its institution's.</summary>
		List<string> DefaultMemberRights(User group, int memberType)
		{
			Default found = FindDefault(group.Login, "member_rights", group.Type, memberType) ?? FindDefault(InstitutionOf(group).Login, "member_rights", group.Type, memberType);
			return found == null ? new List<string>() : new List<string>(found.Rights);
		}

		int IntArg(Call c, string name)
		{
			int value;
			if (!Int32.TryParse(c.Arg(name), out value))
			{
				throw new Fail("Missing or bad parameter " + name);
			}
			return value;
		}
		#endregion

		#region Users and memberships
		void GetUsers(Call c)
		{
			User me = Me();
			List<object> users = new List<object>();
			if (focusObject == "messenger" || focusObject == "members")
			{
				List<string> logins = me.Contacts;
				if (focusObject == "members")
				{
					User group = FocusUser();
					if (store.FindMembership(me.Login, group.Login) == null)
					{
						throw new Fail("Access denied.");
					}
					logins = store.Memberships.FindAll(m => m.Group == group.Login && store.FindUser(m.Member).Password != null).ConvertAll(m => m.Member);
				}
				foreach (string login in logins)
				{
					Hash user = Brief(login);
					user["is_online"] = IsOnline(login) ? "1" : "0";
					if (c.Arg("only_online") != "1" || IsOnline(login))
					{
						users.Add(user);
					}
				}
				c.Reply["users"] = users;
				return;
			}
			User target = AdminFocus(false);
			if (target.Type == 16)
			{
				users.Add(FullUser(target, target));
			}
			foreach (Membership membership in store.Memberships.FindAll(m => m.Group == target.Login))
			{
				User user = store.FindUser(membership.Member);
				if (user != null)
				{
					users.Add(FullUser(user, target));
				}
			}
			c.Reply["users"] = users;
			// the client adds the external members' role (99) to this list itself
			c.Reply["admin_types"] = new List<object>(Array.ConvertAll(Array.FindAll(AdminTypes, t => t != 99), t => (object)t));
		}

		void GetUser(Call c)
		{
			User target = AdminFocus(false);
			User user = Find(c.Arg("login"));
			c.Reply["user"] = FullUser(user, target);
			c.Reply["member"] = Memberships(user);
			if (c.Arg("statistics") == "1")
			{
				c.Reply["statistics"] = new Hash
				{
					{ "first_login", new Hash { { "date", user.FirstLogin.ToString() } } },
					{ "last_login", new Hash { { "date", user.LastLogin.ToString() } } },
					{ "total_logins", new Hash { { "count", user.TotalLogins.ToString() }, { "duration", user.Duration.ToString() } } },
					{ "created", Dated(user.Created, user.CreatedBy) },
				};
			}
		}

		/// <summary>
		/// Creates user_name@<institution's domain> as a member of the focused institution; its uid is
		/// the one sent (school-file id of a synchronised person or class), else the login.
		/// </summary>
		void AddUser(Call c)
		{
			User institution = InstitutionOf(AdminFocus(true));
			string name = (c.Arg("user_name") ?? "").Trim().ToLowerInvariant();
			int type = IntArg(c, "type");
			if (!Regex.IsMatch(name, "^[a-z0-9.-]+$"))
			{
				throw new Fail("Invalid username");
			}
			string login = name + institution.Login.Substring(institution.Login.IndexOf('@'));
			if (store.FindUser(login) != null || Array.IndexOf(AdminTypes, type) < 0 || type == 16)
			{
				throw new Fail("Could not create user");
			}
			bool person = type < 15 || type == 99;
			string fullName = c.Arg("fullname") ?? "";
			Default baseRights = FindDefault(institution.Login, "base_rights", type, 0);
			Default quotas = FindDefault(institution.Login, "quotas", type, 0);
			User user = new User
			{
				Login = login, Name = fullName != "" ? fullName : name, FullName = fullName, Type = type, Home = institution.Login,
				Password = person ? Hashes.Md5(c.Arg("password") ?? Hashes.Random()) : null, Uid = c.Arg("uid") ?? login,
				Created = Store.Now, CreatedBy = Me().Login,
				BaseRights = baseRights == null ? Store.MaxBaseRights(type) : new List<string>(baseRights.Rights),
				Quotas = quotas == null ? Store.DefaultQuotas(type) : new List<Field>(quotas.Quotas),
			};
			Int32.TryParse(c.Arg("mapping1") ?? c.Arg("mapping"), out user.Mapping1);
			Int32.TryParse(c.Arg("mapping2"), out user.Mapping2);
			store.Users.Add(user);
			store.Memberships.Add(new Membership { Member = login, Group = institution.Login, Rights = DefaultMemberRights(institution, type) });
			changed = true;
			c.Reply["user"] = FullUser(user, institution);
		}

		void SetUser(Call c)
		{
			User me = Me();
			User target = AdminFocus(true);
			User user = Find(c.Arg("login"));
			Membership membership = store.FindMembership(user.Login, target.Login);
			if (user != target && membership == null && user.Home != InstitutionOf(target).Login)
			{
				throw new Fail("User is not a member");
			}
			if (user == me && (c.Arg("base_rights") != null || c.Arg("member_rights") != null || c.Arg("is_enabled") != null))
			{
				throw new Fail("You cannot modify yourself");
			}
			if (c.Arg("member_rights") != null && membership == null)
			{
				throw new Fail("User is not a member");
			}
			// "" removes the moderator or base user; checked before anything changes
			string moderator = String.IsNullOrEmpty(c.Arg("moderator")) ? c.Arg("moderator") : Find(c.Arg("moderator")).Login;
			string baseUser = String.IsNullOrEmpty(c.Arg("base_user")) ? c.Arg("base_user") : Find(c.Arg("base_user")).Login;
			if (c.Arg("member_rights") != null)
			{
				membership.Rights = SplitRights(c.Arg("member_rights"));
			}
			if (c.Arg("fullname") != null)
			{
				user.FullName = c.Arg("fullname");
				user.Name = user.FullName != "" ? user.FullName : user.Login.Substring(0, user.Login.IndexOf('@'));
			}
			if (!String.IsNullOrEmpty(c.Arg("password")))
			{
				user.Password = Hashes.Md5(c.Arg("password"));
			}
			if (c.Arg("base_rights") != null)
			{
				user.BaseRights = SplitRights(c.Arg("base_rights"));
			}
			if (moderator != null)
			{
				user.Moderator = moderator == "" ? null : moderator;
			}
			if (baseUser != null)
			{
				user.BaseUser = baseUser == "" ? null : baseUser;
			}
			Int32.TryParse(c.Arg("mapping1") ?? user.Mapping1.ToString(), out user.Mapping1);
			Int32.TryParse(c.Arg("mapping2") ?? user.Mapping2.ToString(), out user.Mapping2);
			user.Uid = c.Arg("uid") ?? user.Uid;
			user.IsEnabled = c.Arg("is_enabled") ?? user.IsEnabled;
			user.IsEasy = c.Arg("is_easy") ?? user.IsEasy;
			user.IsProfile = c.Arg("is_profile") ?? user.IsProfile;
			foreach (string quota in Store.QuotaNames)
			{
				if (c.Arg(quota) != null)
				{
					Store.SetField(user.Quotas, quota, c.Arg(quota));
				}
			}
			changed = true;
			c.Reply["user"] = FullUser(user, target);
		}

		/// <summary>Deletes an account of the focused institution with its memberships, files and entries.</summary>
		void DeleteUser(Call c)
		{
			User institution = InstitutionOf(AdminFocus(true));
			User user = Find(c.Arg("login"));
			if (user == Me())
			{
				throw new Fail("You cannot delete yourself");
			}
			if (user.Home != institution.Login || user.Type == 16)
			{
				throw new Fail("Access denied.");
			}
			store.Users.Remove(user);
			store.Memberships.RemoveAll(m => m.Member == user.Login || m.Group == user.Login);
			foreach (Item item in store.Items.FindAll(i => i.Owner == user.Login && i.Blob != null))
			{
				store.DeleteBlob(item.Blob);
			}
			store.Items.RemoveAll(i => i.Owner == user.Login);
			store.PimEntries.RemoveAll(e => e.Owner == user.Login);
			store.QuickMessages.RemoveAll(m => m.To == user.Login);
			store.SystemMessages.RemoveAll(m => m.To == user.Login);
			store.Defaults.RemoveAll(d => d.Owner == user.Login);
			foreach (User other in store.Users)
			{
				other.Contacts.Remove(user.Login);
			}
			changed = true;
		}

		/// <summary>Focus administration: adds a member to the focused group. Focus messenger: adds a contact.</summary>
		void JoinUser(Call c)
		{
			User me = Me();
			if (focusObject == "messenger")
			{
				User contact = Find(c.Arg("login"));
				if (me.Contacts.Contains(contact.Login) || contact == me)
				{
					throw new Fail("User is already a member");
				}
				me.Contacts.Add(contact.Login);
				changed = true;
				Hash user = Brief(contact.Login);
				user["is_online"] = IsOnline(contact.Login) ? "1" : "0";
				c.Reply["user"] = user;
				return;
			}
			User target = AdminFocus(true);
			User member = Find(c.Arg("login"));
			if (store.FindMembership(member.Login, target.Login) != null || member == target)
			{
				throw new Fail("User is already a member");
			}
			store.Memberships.Add(new Membership { Member = member.Login, Group = target.Login, Rights = DefaultMemberRights(target, member.Type) });
			changed = true;
			c.Reply["user"] = FullUser(member, target);
		}

		void LeaveUser(Call c)
		{
			User target = AdminFocus(true);
			User member = Find(c.Arg("login"));
			Membership membership = store.FindMembership(member.Login, target.Login);
			if (membership == null)
			{
				throw new Fail("User is not a member");
			}
			if (member.Home == target.Login)
			{
				throw new Fail("Access denied.");
			}
			store.Memberships.Remove(membership);
			changed = true;
		}
		#endregion

		#region Mappings
		Mapping FindMapping(Call c, User institution)
		{
			Mapping mapping = store.Mappings.Find(m => m.Owner == institution.Login && m.Id.ToString() == c.Arg("id"));
			if (mapping == null)
			{
				throw new Fail("Mapping not found or access denied");
			}
			return mapping;
		}

		static Hash MappingHash(Mapping mapping)
		{
			return new Hash { { "id", mapping.Id }, { "name", mapping.Name }, { "type", mapping.Type }, { "sub_type", mapping.SubType } };
		}

		void GetMappings(Call c)
		{
			User institution = InstitutionOf(AdminFocus(false));
			c.Reply["mappings"] = store.Mappings.FindAll(m => m.Owner == institution.Login).ConvertAll(m => (object)MappingHash(m));
		}

		void AddMapping(Call c)
		{
			User institution = InstitutionOf(AdminFocus(true));
			if (String.IsNullOrEmpty(c.Arg("name")))
			{
				throw new Fail("Missing or bad parameter name");
			}
			Mapping mapping = new Mapping { Owner = institution.Login, Id = Int32.Parse(store.NewId()), Name = c.Arg("name"), Type = IntArg(c, "type"), SubType = c.Arg("sub_type") == null ? 1 : IntArg(c, "sub_type") };
			store.Mappings.Add(mapping);
			changed = true;
			c.Reply["mapping"] = MappingHash(mapping);
		}

		void SetMapping(Call c)
		{
			Mapping mapping = FindMapping(c, InstitutionOf(AdminFocus(true)));
			mapping.Name = c.Arg("name") ?? mapping.Name;
			changed = true;
			c.Reply["mapping"] = MappingHash(mapping);
		}

		void DeleteMapping(Call c)
		{
			Mapping mapping = FindMapping(c, InstitutionOf(AdminFocus(true)));
			if (store.Users.Exists(u => u.Mapping1 == mapping.Id || u.Mapping2 == mapping.Id))
			{
				throw new Fail("Mapping not empty");
			}
			store.Mappings.Remove(mapping);
			changed = true;
		}
		#endregion

		#region Limits and defaults
		void GetMaxBaseRights(Call c)
		{
			AdminFocus(false);
			c.Reply["max_base_rights"] = new List<int>(AdminTypes).ConvertAll(t => (object)new Hash { { "type", t }, { "base_rights", List(Store.MaxBaseRights(t)) } });
		}

		/// <summary>
		/// The largest quotas are ten times the defaults of the type; a wiki only institutions, groups
		/// and classes have (the client reads a missing wiki_quota as 0 and locks that row).
		/// </summary>
		void GetMaxQuotas(Call c)
		{
			AdminFocus(false);
			List<object> list = new List<object>();
			foreach (int type in AdminTypes)
			{
				Hash quotas = new Hash { { "type", type } };
				foreach (Field quota in Store.DefaultQuotas(type))
				{
					if (quota.Name != "wiki_quota" || type == 16 || type == 18 || type == 19)
					{
						quotas[quota.Name] = (Int64.Parse(quota.Value) * 10).ToString();
					}
				}
				list.Add(quotas);
			}
			c.Reply["max_quotas"] = list;
		}

		/// <summary>
		/// Focus institution: its default quotas, base rights and member rights per type. Focus
		/// group or class: the member rights of each member type, with defaults_from_root "1"
		/// where the institution's default applies.
		/// </summary>
		void GetDefaults(Call c)
		{
			User target = AdminFocus(false);
			User institution = InstitutionOf(target);
			List<object> quotas = new List<object>(), baseRights = new List<object>(), memberRights = new List<object>();
			foreach (Default found in store.Defaults.FindAll(d => d.Owner == institution.Login))
			{
				if (found.Kind == "quotas")
				{
					Hash hash = new Hash { { "type", found.Type } };
					foreach (Field quota in found.Quotas)
					{
						hash[quota.Name] = quota.Value;
					}
					quotas.Add(hash);
				}
				else if (found.Kind == "base_rights")
				{
					baseRights.Add(new Hash { { "type", found.Type }, { "base_rights", List(found.Rights) } });
				}
				else if (target == institution)
				{
					memberRights.Add(new Hash { { "type", found.Type }, { "member_type", found.MemberType }, { "member_rights", List(found.Rights) }, { "defaults_from_root", "1" } });
				}
			}
			if (target != institution)
			{
				foreach (int memberType in new[] { 0, 1, 2 })
				{
					Default own = FindDefault(target.Login, "member_rights", target.Type, memberType);
					memberRights.Add(new Hash { { "type", target.Type }, { "member_type", memberType }, { "member_rights", List(DefaultMemberRights(target, memberType)) }, { "defaults_from_root", own == null ? "1" : "0" } });
				}
			}
			c.Reply["default_quotas"] = quotas;
			c.Reply["default_base_rights"] = baseRights;
			c.Reply["default_member_rights"] = memberRights;
		}

		/// <summary>
		/// property default_quotas (type + *_quota), default_base_rights (type + base_rights) or
		/// default_member_rights (type, member_type, member_rights; on a group or class an empty
		/// member_rights goes back to the institution's default).
		/// </summary>
		void SetDefaults(Call c)
		{
			User target = AdminFocus(true);
			string kind = (c.Arg("property") ?? "").Replace("default_", "");
			int type = c.Arg("type") == null && kind == "member_rights" ? target.Type : IntArg(c, "type");
			int memberType = kind == "member_rights" ? IntArg(c, "member_type") : 0;
			string owner = kind == "member_rights" ? target.Login : InstitutionOf(target).Login;
			if (kind != "quotas" && kind != "base_rights" && kind != "member_rights")
			{
				throw new Fail("Missing or bad parameter property");
			}
			Default found = FindDefault(owner, kind, type, memberType);
			if (found == null)
			{
				found = new Default { Owner = owner, Kind = kind, Type = type, MemberType = memberType };
				store.Defaults.Add(found);
			}
			foreach (string quota in Store.QuotaNames)
			{
				if (c.Arg(quota) != null)
				{
					Store.SetField(found.Quotas, quota, c.Arg(quota));
				}
			}
			string rights = c.Arg(kind);
			if (rights != null)
			{
				found.Rights = SplitRights(rights);
			}
			if (kind == "member_rights" && target.Type != 16 && found.Rights.Count == 0)
			{
				store.Defaults.Remove(found);
			}
			changed = true;
			if (kind == "member_rights")
			{
				GetDefaults(c);
				c.Reply.Remove("default_quotas");
				c.Reply.Remove("default_base_rights");
			}
		}
		#endregion
	}
}
