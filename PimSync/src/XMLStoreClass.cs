/*
 * Keeps a per-user list of sync entries in an XML file, where each entry pairs a server item with
 * a PIM item. All state is static: the file path, a read-only FileStream opened with
 * FileShare.None that keeps the file locked, the cached entry list, and flags for "list was read"
 * and "list changed". The expected order is SetPathToDataBaseFile to open and lock the file, then
 * ReadAllEntries to parse it once into the cache, then the insert and delete methods to edit the
 * cache, then WriteDataBaseFile(bool) to save it and either lock the file again or drop the cache.
 * Every instance method works on the static fields, so all instances share one list.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using Webweaver;

namespace PimSync
{
	public class XMLStoreClass : Object
	{
		//static fields

		public static string FilePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + (Path.DirectorySeparatorChar).ToString() + "pimsync_entries_" + MainForm.WebweaverConfiguration.Username + ".xml";
		/// <summary>
		/// Read-only stream opened with FileShare.None, so other opens of the file fail while it
		/// exists. ReadAllEntries parses this stream, and it must be disposed before the file can
		/// be rewritten.
		/// </summary>
		private static System.IO.FileStream DBFileStream = null;
		/// <summary>
		/// Once the file has been read, every insert, delete and lookup works on this list rather
		/// than on the file.
		/// </summary>
		private static System.Collections.ArrayList AllCurrentEntries = new System.Collections.ArrayList();
		/// <summary>
		/// True once the cache holds the file contents; ReadAllEntries then returns the cache
		/// without parsing.
		/// </summary>
		private static bool EntrysRead = false;
		/// <summary>
		/// Set by every insert and delete, even one that removes nothing; WriteDataBaseFile(bool)
		/// rewrites the file only when it is set.
		/// </summary>
		private static bool ChangesMade = false;


		public XMLStoreClass()
		{

		}

		/// <summary>
		/// Opens and locks the file for the current user and clears EntrysRead so the next
		/// ReadAllEntries parses this new stream. Returns false on any exception, such as the file
		/// already being held open elsewhere.
		/// </summary>
		public static bool SetPathToDataBaseFile()
		{
			try
			{
				FilePath = MainForm.WebweaverConfiguration.ConfigFileStorePath + (Path.DirectorySeparatorChar).ToString() + "pimsync_entries_" + MainForm.WebweaverConfiguration.Username + ".xml"; 

				// OpenOrCreate makes an empty file if none exists; parsing that empty file throws,
				// and that exception is absorbed at the catch below.
				DBFileStream = new FileStream("" + FilePath + "",FileMode.OpenOrCreate,FileAccess.Read,FileShare.None);
        
				EntrysRead = false;

				return true;
			}
			catch(Exception Ex)
			{
				return false;
			}
		}


		/// <summary>
		/// Returns the cached list itself, not a copy, once it has been read, so changes a caller
		/// makes to the returned list change the cache. Otherwise it walks the stream and turns
		/// each SyncEntry element's children into fields by element name.
		/// </summary>
		public System.Collections.ArrayList ReadAllEntries()
		{
            
			System.Collections.ArrayList AllEntries = new System.Collections.ArrayList();
        
			if (EntrysRead.Equals(true))
			{
				return AllCurrentEntries;
			}


			try
			{
               
				// Needs a stream from SetPathToDataBaseFile or WriteDataBaseFile(true); with a
				// null stream the constructor throws and the catch rethrows. With XmlResolver set
				// to null, external resources are not resolved.
				XmlTextReader reader = new XmlTextReader(DBFileStream);
				reader.XmlResolver = null;

				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (reader.LocalName.Equals("SyncEntry"))
						{
							// The subtree reader limits the inner loop to a single entry, so a
							// child name found in another entry cannot overwrite this one.
							XmlReader EntryReader = reader.ReadSubtree();

							SyncDataBaseEntry Entry = new SyncDataBaseEntry();

							while (EntryReader.Read())
							{
								if (EntryReader.LocalName.Equals("CreatedUserLogin"))
								{
									Entry.CreatedUserLogin = EntryReader.ReadString();
								}
								if (EntryReader.LocalName.Equals("SyncItemType"))
								{
									Entry.SyncItemType = Convert.ToInt32(EntryReader.ReadString());
								}
								if (EntryReader.LocalName.Equals("ServerLogin"))
								{
									Entry.ServerLogin = EntryReader.ReadString();
								}
								if (EntryReader.LocalName.Equals("ServerEntryId"))
								{
									Entry.ServerEntryId = EntryReader.ReadString();
								}
								if (EntryReader.LocalName.Equals("ServerCreationTime"))
								{
									// Parsed with the current culture, which matches the
									// DateTime.ToString() used when writing, so the file must be
									// read under the same culture settings that wrote it.
									Entry.ServerCreationTime = Convert.ToDateTime(EntryReader.ReadString());
								}
								if (EntryReader.LocalName.Equals("ServerModificationTime"))
								{
									Entry.ServerModificationTime = Convert.ToDateTime(EntryReader.ReadString());
								}
								if (EntryReader.LocalName.Equals("PIMEntryId"))
								{
									Entry.PIMEntryId = EntryReader.ReadString();
								}
								if (EntryReader.LocalName.Equals("PIMCreationTime"))
								{
									Entry.PIMCreationTime = Convert.ToDateTime(EntryReader.ReadString());
								}
								if (EntryReader.LocalName.Equals("PIMModificationTime"))
								{
									Entry.PIMModificationTime = Convert.ToDateTime(EntryReader.ReadString());
								}
								if (EntryReader.LocalName.Equals("NoChangeSet"))
								{
									// Any text other than "0" counts as true; the writer only ever
									// produces "1" or "0".
									if (EntryReader.ReadString().Equals("0"))
									{
										Entry.NoChange = false;
									}
									else
									{
										Entry.NoChange = true;
									}
								}
							}
							AllEntries.Add(Entry);
						}
					}
				}
			}
			catch (Exception Ex)
			{
				// An exception is absorbed only when the stream exists and is empty, as with a
				// newly created file, and the result is then an empty list. In every other case it
				// is rethrown, and the cache and EntrysRead stay as they were.
				if (DBFileStream == null || DBFileStream.Length > 0)
				{
					throw;
				}
				AllEntries = new System.Collections.ArrayList();
			}
        
			//for the first read this entries gets locked for further changes
			AllCurrentEntries = AllEntries;
			// From here on, calls return the cache until SetPathToDataBaseFile or
			// WriteDataBaseFile(false) clears the flag.
			EntrysRead = true;
        
			return AllEntries;
		}

		/// <summary>
		/// Loads the file first if needed, then returns a new list holding the same entry objects
		/// whose SyncItemType equals ObjectType.
		/// </summary>
		public System.Collections.ArrayList ReadAllEntriesForObjectType(int ObjectType)
		{
			System.Collections.ArrayList OnlyContactEntries = new System.Collections.ArrayList();

			if (EntrysRead.Equals(false))
			{
				ReadAllEntries();
			}

			for (int i=0;i<=AllCurrentEntries.Count-1;i++)
			{
				SyncDataBaseEntry Entry = (SyncDataBaseEntry) AllCurrentEntries[i];

				if (Entry.SyncItemType.Equals(ObjectType))
				{
					OnlyContactEntries.Add(Entry);
				}
			}

			return OnlyContactEntries;
		}

		/// <summary>
		/// Call this after ReadAllEntries: an entry added before the first read is lost when the
		/// read replaces the cache. Convert.ToDateTime throws FormatException on unparsable text
		/// before anything is added, and turns a null string into DateTime.MinValue.
		/// </summary>
		public bool InsertSyncEntry(string ActualUserLogin, 
			int SyncType, 
			string ServerLogin,
			string ServerEntryId, 
			string ServerCreationTime, 
			string ServerModificationTime, 
			string PIMEntryId, 
			string PIMCreationTime, 
			string PIMModificationTime)
		{
			SyncDataBaseEntry NewEntry = new SyncDataBaseEntry();

			NewEntry.CreatedUserLogin = ActualUserLogin;
			NewEntry.ServerLogin = ServerLogin;
			NewEntry.SyncItemType = SyncType;
			NewEntry.ServerEntryId = ServerEntryId;
			NewEntry.ServerCreationTime = Convert.ToDateTime(ServerCreationTime);
			NewEntry.ServerModificationTime = Convert.ToDateTime(ServerModificationTime);
			NewEntry.PIMEntryId = PIMEntryId;
			NewEntry.PIMCreationTime = Convert.ToDateTime(PIMCreationTime);
			NewEntry.PIMModificationTime = Convert.ToDateTime(PIMModificationTime);

			AllCurrentEntries.Add(NewEntry);
			ChangesMade = true;
			return true;
		}


		/// <summary>
		/// Same as the overload above, but it also sets NoChange from the caller.
		/// </summary>
		public bool InsertSyncEntry(string ActualUserLogin, 
			int SyncType, 
			string ServerLogin,
			string ServerEntryId, 
			string ServerCreationTime, 
			string ServerModificationTime, 
			string PIMEntryId, 
			string PIMCreationTime, 
			string PIMModificationTime,
			bool NoChange)
		{
			SyncDataBaseEntry NewEntry = new SyncDataBaseEntry();

			NewEntry.CreatedUserLogin = ActualUserLogin;
			NewEntry.ServerLogin = ServerLogin;
			NewEntry.SyncItemType = SyncType;
			NewEntry.ServerEntryId = ServerEntryId;
			NewEntry.ServerCreationTime = Convert.ToDateTime(ServerCreationTime);
			NewEntry.ServerModificationTime = Convert.ToDateTime(ServerModificationTime);
			NewEntry.PIMEntryId = PIMEntryId;
			NewEntry.PIMCreationTime = Convert.ToDateTime(PIMCreationTime);
			NewEntry.PIMModificationTime = Convert.ToDateTime(PIMModificationTime);
			NewEntry.NoChange = NoChange;
			AllCurrentEntries.Add(NewEntry);
			ChangesMade = true;
			return true;
		}

		/// <summary>
		/// Adds the entries by reference. If an element is not a SyncDataBaseEntry the cast throws,
		/// and the elements before it have already been added. The loop condition is the same as i
		/// &lt; Count.
		/// </summary>
		public bool InsertSyncEntries(System.Collections.ArrayList NewEntries)
		{
			for (int i=0;!(i>NewEntries.Count-1);i++)
			{
				SyncDataBaseEntry Entry = (SyncDataBaseEntry) NewEntries[i]; 
				AllCurrentEntries.Add(Entry);
			}
			ChangesMade = true;
			return true;
		}

		

		/// <summary>
		/// Searches only the cache and does not trigger a read, so it returns an empty list before
		/// ReadAllEntries has run.
		/// </summary>
		public System.Collections.ArrayList GetAllEntriesForServerLogin(string ServerLogin)
		{
			System.Collections.ArrayList LoginEntries = new System.Collections.ArrayList();

			for (int i=0;i<=AllCurrentEntries.Count-1;i++)
			{
				SyncDataBaseEntry Entry = (SyncDataBaseEntry) AllCurrentEntries[i];

				if (Entry.ServerLogin.Equals(ServerLogin))
				{
					LoginEntries.Add(Entry);
				}
			}

			return LoginEntries;
		}

		//do deletion only for entries from the current user		
		public bool DeleteAllEntriesWithOutlookId(string PIMEntryId, string ServerLogin, string CurrentLogin)
		{
			// Builds a new list that keeps every entry not matching all three of PIM id, server
			// login and creating user, then swaps it in as the cache.
			System.Collections.ArrayList NewAllEntries = new System.Collections.ArrayList();         

			for (int i=0;i<=AllCurrentEntries.Count-1;i++)
			{
				SyncDataBaseEntry Entry = (SyncDataBaseEntry) AllCurrentEntries[i];

				if (!(Entry.PIMEntryId.Equals(PIMEntryId) && 
					Entry.ServerLogin.Equals(ServerLogin) && 
					Entry.CreatedUserLogin.Equals(CurrentLogin)))
				{
					NewAllEntries.Add(Entry);
				}
			}

			AllCurrentEntries = NewAllEntries;
			ChangesMade = true;
			return true;
		}

		public bool DeleteAllEntriesForLoginAndObjectType(string ServerLogin, string ObjectType, string CurrentLogin)
		{
			System.Collections.ArrayList NewAllEntries = new System.Collections.ArrayList();         

			// Maps a type name to its stored code: address 0, calendar 1, notes 2, tasks 3. Any
			// other name leaves 0, so passing "mail" deletes address entries.
			int SyncType = 0;

			switch(ObjectType)
			{
				case("address"):
					SyncType = 0;		
					break;
				case("calendar"):
					SyncType = 1;
					break;
				case("notes"):
					SyncType = 2;
					break;
				case("tasks"):
					SyncType = 3;
					break;
			}

			for (int i=0;i<=AllCurrentEntries.Count-1;i++)
			{
				SyncDataBaseEntry Entry = (SyncDataBaseEntry) AllCurrentEntries[i];

				if (!(Entry.ServerLogin.Equals(ServerLogin) && 
					Entry.CreatedUserLogin.Equals(CurrentLogin) && 
					Entry.SyncItemType.Equals(SyncType)))
				{
					NewAllEntries.Add(Entry);
				}
			}

			AllCurrentEntries = NewAllEntries;
			ChangesMade = true;
			return true;
		}

		public bool DeleteAllEntriesWithOutlookIds(System.Collections.ArrayList Ids, string ServerLogin, string CurrentLogin)
		{
			System.Collections.ArrayList NewAllEntries = new System.Collections.ArrayList();         

			for (int i=0;i<=AllCurrentEntries.Count-1;i++)
			{
				SyncDataBaseEntry Entry = (SyncDataBaseEntry) AllCurrentEntries[i];

				// ArrayList.Contains compares with Equals, so string ids match by value.
				if (!(Ids.Contains(Entry.PIMEntryId) && 
					Entry.ServerLogin.Equals(ServerLogin) && 
					Entry.CreatedUserLogin.Equals(CurrentLogin)))
				{
					NewAllEntries.Add(Entry);
				}
			}

			AllCurrentEntries = NewAllEntries;
			ChangesMade = true;
			return true;
		}

		public bool DeleteAllEntriesWithServerId(string ServerEntryId, string ServerLogin, string CurrentLogin)
		{
			System.Collections.ArrayList NewAllEntries = new System.Collections.ArrayList();         

			for (int i=0;i<=AllCurrentEntries.Count-1;i++)
			{
				SyncDataBaseEntry Entry = (SyncDataBaseEntry) AllCurrentEntries[i];

				// An entry is removed only when its server id, server login and creating user all
				// match.
				if (!(Entry.ServerEntryId.Equals(ServerEntryId) && 
					Entry.ServerLogin.Equals(ServerLogin) && 
					Entry.CreatedUserLogin.Equals(CurrentLogin)))
				{
					NewAllEntries.Add(Entry);
				}
			}

			AllCurrentEntries = NewAllEntries;
			ChangesMade = true;
			return true;
		}

		public bool DeleteAllEntriesWithServerIds(System.Collections.ArrayList Ids, string ServerLogin, string CurrentLogin, int ObjectType)
		{
			System.Collections.ArrayList NewAllEntries = new System.Collections.ArrayList();         

			for (int i=0;i<=AllCurrentEntries.Count-1;i++)
			{
				SyncDataBaseEntry Entry = (SyncDataBaseEntry) AllCurrentEntries[i];

				// Same as above, but limited to entries of one item type and matching any id in
				// the list.
				if (!(Ids.Contains(Entry.ServerEntryId) && 
					Entry.ServerLogin.Equals(ServerLogin) && 
					Entry.CreatedUserLogin.Equals(CurrentLogin) &&
					Entry.SyncItemType.Equals(ObjectType)))
				{
					NewAllEntries.Add(Entry);
				}
			}

			AllCurrentEntries = NewAllEntries;
			ChangesMade = true;
			return true;
		}


		/// <summary>
		/// Saves only when something changed, and clears ChangesMade only if the save succeeded;
		/// otherwise it just releases the lock, and disposing a null stream throws, which is
		/// ignored. With Lock=true the file is locked again and the cache kept. With Lock=false and
		/// success the cache is dropped, and because the stream is now null, SetPathToDataBaseFile
		/// must run before the next read.
		/// </summary>
		public static bool WriteDataBaseFile(bool Lock)
		{
			bool ReturnIt = true;
			
			if (ChangesMade.Equals(true))
			{
				ReturnIt = WriteDataBaseFile();
				ChangesMade = !ReturnIt;
			}
			else
			{
				//allow writing of the file
				try
				{
					DBFileStream.Dispose();
					DBFileStream=null;
				}
				catch (Exception Ex)
				{
				}
			}

			if (Lock.Equals(true))
			{
				//lock the file for writing, when Lock=true;
				try
				{
					DBFileStream = new FileStream("" + FilePath + "",FileMode.OpenOrCreate,FileAccess.Read,FileShare.None);
				}
				catch (Exception Ex)
				{
					return false;
				}
			}
			else if (ReturnIt)
			{
				AllCurrentEntries = new System.Collections.ArrayList();         
				EntrysRead = false;
			}


			return ReturnIt;
		}


		/// <summary>
		/// Releases the lock stream first, because FileShare.None would block the writer. The file
		/// is then rewritten from the cache with a null encoding, which means UTF-8, and is left
		/// unlocked afterwards. Returns false on any exception once the writer is closed, and the
		/// file may be left partly written.
		/// </summary>
		public static bool WriteDataBaseFile()
		{
			XmlTextWriter Writer = null;
			try
			{
				// A null list writes nothing and reports success.
				if (AllCurrentEntries == null)
				{
					DBFileStream=null;
					return true;
				}
				
				

				if (DBFileStream != null)
				{
					DBFileStream.Dispose();
				}
				DBFileStream=null;
				Writer = new XmlTextWriter(FilePath,null);

				Writer.WriteStartElement("AllEntries");
				// Newline text nodes put one entry on each line; the reader ignores them because
				// they are not elements.
				Writer.WriteString("\n");
				for (int i=0;i<=AllCurrentEntries.Count-1;i++)
				{
					SyncDataBaseEntry Entry = (SyncDataBaseEntry) AllCurrentEntries[i];
					Writer.WriteStartElement("SyncEntry");

					//write the entry to the xmlfile
					Writer.WriteStartElement("CreatedUserLogin");
					Writer.WriteString(Entry.CreatedUserLogin);
					Writer.WriteEndElement();

					Writer.WriteStartElement("SyncItemType");
					Writer.WriteString(Entry.SyncItemType.ToString());
					Writer.WriteEndElement();

					Writer.WriteStartElement("ServerLogin");
					Writer.WriteString(Entry.ServerLogin);
					Writer.WriteEndElement();

					Writer.WriteStartElement("ServerEntryId");
					Writer.WriteString(Entry.ServerEntryId);
					Writer.WriteEndElement();
        
					Writer.WriteStartElement("ServerCreationTime");
					Writer.WriteString(Entry.ServerCreationTime.ToString());
					Writer.WriteEndElement();

					Writer.WriteStartElement("ServerModificationTime");
					Writer.WriteString(Entry.ServerModificationTime.ToString());
					Writer.WriteEndElement();


					Writer.WriteStartElement("PIMEntryId");
					Writer.WriteString(Entry.PIMEntryId);
					Writer.WriteEndElement();
        
					Writer.WriteStartElement("PIMCreationTime");
					Writer.WriteString(Entry.PIMCreationTime.ToString());
					Writer.WriteEndElement();

					Writer.WriteStartElement("PIMModificationTime");
					Writer.WriteString(Entry.PIMModificationTime.ToString());
					Writer.WriteEndElement();

					Writer.WriteStartElement("NoChangeSet");
					// Stored as "1" or "0", which is the form the reader checks against "0".
					if (Entry.NoChange.Equals(true))
					{
						Writer.WriteString("1");
					}
					else
					{
						Writer.WriteString("0");
					}
					Writer.WriteEndElement();
					Writer.WriteEndElement();

					Writer.WriteString("\n");
				}
				Writer.WriteEndElement();
				Writer.WriteString("\n");

				Writer.Flush();
				Writer.Close();
				Writer = null;
			}
			catch(Exception Ex)
			{
				if (Writer != null)
				{
					try
					{
						Writer.Close();
					}
					catch (Exception)
					{
					}
				}
				return false;  
			}

			return true;
		}

		/// <summary>
		/// Does not sort: it moves entries for Login to the front in reverse order, because each is
		/// inserted at index 0, and keeps all other entries in their original order. For example,
		/// [A(x), B(y), C(x)] with Login x gives [C, A, B].
		/// </summary>
		public static System.Collections.ArrayList SortDataBaseEntriesForLogin(string Login, System.Collections.ArrayList DataBaseEntries)
		{
			System.Collections.ArrayList SortedEntries = new System.Collections.ArrayList();

			for (int i=0;i<=DataBaseEntries.Count-1;i++)
			{
				SyncDataBaseEntry Entry = (SyncDataBaseEntry) DataBaseEntries[i];

				if (Entry.ServerLogin.Equals(Login))
				{
					SortedEntries.Insert(0, Entry);
				}
				else
				{
					SortedEntries.Add(Entry);
				}
			}

			return SortedEntries;

		}


	}
}
