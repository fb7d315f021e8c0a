/*
 * Supplies translated UI strings from two static tables of name to language-code-to-text. One
 * table is filled once from translations.xml, next to the executable, by the first constructor
 * call. The other is filled from an optional configured URL by GetAdditionalResourcesFromServer
 * and emptied by ClearAdditionalResources. GetString overrides the resource manager lookup: it
 * prefers the second table, picks the text for the configured program language and falls back to
 * German. Both tables are created only in the constructor, so an instance must exist before server
 * strings are loaded.
 */
namespace Webweaver
{
	public class WebweaverResourcesClass:  System.ComponentModel.ComponentResourceManager
	{
		
		/// <summary>
		/// Keyed by the name attribute of each data element. Each value is a Hashtable from a
		/// language code such as de or en to the text.
		/// </summary>
		public static System.Collections.Hashtable ResourcesStringHashTable;
		/// <summary>
		/// Same layout, holding the entries from the custom translation URL; these take precedence
		/// over the built-in table in GetString.
		/// </summary>
		public static System.Collections.Hashtable CustomResourcesStringHashTable;
		
		public WebweaverResourcesClass(System.Type T):base(T)
		{
			try
			{
                // Only the first constructed instance reads the file; later instances reuse the
                // static tables.
                if (ResourcesStringHashTable == null)
				{
					ResourcesStringHashTable = new System.Collections.Hashtable();
					CustomResourcesStringHashTable = new System.Collections.Hashtable();
					try
                    {
						System.Xml.XmlTextReader XmlReader = new System.Xml.XmlTextReader(System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "translations.xml");
						// Each data element carries its name as its first attribute. Each child
						// element carries a language code as its first attribute and the
						// translation as its text.
						while(!XmlReader.EOF)
						{
							XmlReader.Read();
							if (XmlReader.NodeType.Equals(System.Xml.XmlNodeType.Element))
							{
								if (XmlReader.LocalName.Equals("data"))
								{
									System.Xml.XmlReader NodeReader =  XmlReader.ReadSubtree();
									XmlReader.MoveToNextAttribute();
									string NameString = XmlReader.Value;
									System.Collections.Hashtable TranslationHashTable = new System.Collections.Hashtable();
									// Every child element adds one language entry. A duplicate
									// language code, or a duplicate data name below, makes
									// Hashtable.Add throw, which ends loading through the catch.
									while (NodeReader.Read())
									{
										if (NodeReader.NodeType.Equals(System.Xml.XmlNodeType.Element))
										{
											NodeReader.MoveToNextAttribute();
											string LanguageCode = NodeReader.Value;
											string LanguageString = NodeReader.ReadString();
											TranslationHashTable.Add(LanguageCode, LanguageString);
										}
									}
									ResourcesStringHashTable.Add(NameString, TranslationHashTable);
								}
							}
                        }
						XmlReader.Close();
                    }
                    catch(System.Exception)
					{
						// A missing or unreadable file, or any duplicate entry, ends the program
						// with exit code 1 after a message box.
						System.Windows.Forms.MessageBox.Show("WebWeaver Desktop Sprachdatei kann nicht eingelesen werden. WebWeaver Desktop wird beendet. Bitte installieren Sie WebWeaver Desktop erneut.","Fehlerhafte Sprachdatei",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						System.Environment.Exit(1);
					}
				}
			}
			catch (System.Exception)
			{
				
			}
		}
		/// <summary>
		/// Reads extra translations from the configured URL into the custom table, using the same
		/// XML layout as translations.xml. An empty URL means there is nothing to load and counts
		/// as success. Any failure returns false, including a name already present from an earlier
		/// load, and entries read before the failure are kept.
		/// </summary>
		public static bool GetAdditionalResourcesFromServer()
		{
			if (Webweaver.MainForm.WebweaverConfiguration.UrlForCustomTranslationFile.Equals(""))
			{
                return true;
			}
			System.Xml.XmlTextReader XmlReader = null;
			try
			{
						XmlReader = new System.Xml.XmlTextReader(Webweaver.MainForm.WebweaverConfiguration.UrlForCustomTranslationFile);
						// DTDs in the loaded document are ignored instead of processed.
						XmlReader.DtdProcessing = System.Xml.DtdProcessing.Ignore;
						while(!XmlReader.EOF)
						{
							XmlReader.Read();
							if (XmlReader.NodeType.Equals(System.Xml.XmlNodeType.Element))
							{
								if (XmlReader.LocalName.Equals("data"))
								{
									System.Xml.XmlReader NodeReader =  XmlReader.ReadSubtree();
									XmlReader.MoveToNextAttribute();
									string NameString = XmlReader.Value;
									System.Collections.Hashtable TranslationHashTable = new System.Collections.Hashtable();
									while (NodeReader.Read())
									{
										if (NodeReader.NodeType.Equals(System.Xml.XmlNodeType.Element))
										{
											NodeReader.MoveToNextAttribute();
											string LanguageCode = NodeReader.Value;
											string LanguageString = NodeReader.ReadString();
											TranslationHashTable.Add(LanguageCode, LanguageString);
										}
									}
									CustomResourcesStringHashTable.Add(NameString, TranslationHashTable);
								}
							}
                        }
						XmlReader.Close();
						return true;
                   }
                    catch(System.Exception)
					{
						return false;
					}
					finally
					{
						// The finally block also closes the reader when the loop threw before
						// reaching the Close call above.
						if (XmlReader != null) XmlReader.Close();
					}
		}
		/// <summary>
		/// Looks up a name for the configured program language, checking the custom table first.
		/// Each language maps to a two-letter code, and an empty translation falls back to de. Any
		/// exception ends in the outer catch, so an unknown name yields an empty string instead of
		/// an exception; an unsupported language setting also yields an empty string, because no
		/// branch assigns ReturnString.
		/// </summary>
		public override string GetString(string ResourceName)
		{
			try
			{
				string ReturnString = "";
				if (CustomResourcesStringHashTable.ContainsKey(ResourceName))
				{
					System.Collections.Hashtable TranslationHashTable = ((System.Collections.Hashtable)(CustomResourcesStringHashTable[ResourceName]));
					try
					{
						// If the entry lacks the chosen language, the indexer gives null and
						// ToString throws; the catch then takes the German text. If German is
						// missing too, the outer catch returns an empty string.
						if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("German")){ReturnString = TranslationHashTable["de"].ToString(); }
						if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("English"))
						{
							if (!TranslationHashTable["en"].ToString().Equals("")){ReturnString = TranslationHashTable["en"].ToString();}
							else{ReturnString = TranslationHashTable["de"].ToString(); }
						}
						if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("French"))
						{
							if (!TranslationHashTable["fr"].ToString().Equals("")){ReturnString = TranslationHashTable["fr"].ToString();}
							else{ReturnString = TranslationHashTable["de"].ToString(); }
						}
						if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Spanish"))
						{
							if (!TranslationHashTable["es"].ToString().Equals("")){ReturnString = TranslationHashTable["es"].ToString();}
							else{ReturnString = TranslationHashTable["de"].ToString(); }
						}
						if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Italian"))
						{
							if (!TranslationHashTable["it"].ToString().Equals("")){ReturnString = TranslationHashTable["it"].ToString();}
							else{ReturnString = TranslationHashTable["de"].ToString(); }
						}
						if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Turkish"))
						{
							if (!TranslationHashTable["tr"].ToString().Equals("")){ReturnString = TranslationHashTable["tr"].ToString();}
							else{ReturnString = TranslationHashTable["de"].ToString(); }
						}
					}
					catch(System.Exception)
					{
						ReturnString = TranslationHashTable["de"].ToString();
					}
				}
				else
				{
					System.Collections.Hashtable TranslationHashTable = ((System.Collections.Hashtable)(ResourcesStringHashTable[ResourceName]));
					try
					{
						// Only the German check sits inside this try, so its catch runs when the
						// language setting itself is null. The thread culture then picks the
						// language: de-AT or en-US, for example, match through Contains, and any
						// other culture gets German.
						if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("German")){ReturnString = TranslationHashTable["de"].ToString(); }
					}
					catch(System.Exception)
					{
						//Wenn die Sprache nicht gesetzt ist wird wie bisher verfahren
						System.Globalization.CultureInfo  CurrentCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
						if (CurrentCultureInfo.Name.Contains("de")){ReturnString = TranslationHashTable["de"].ToString();}
						else if (CurrentCultureInfo.Name.Contains("en")){ReturnString = TranslationHashTable["en"].ToString();}
						else if (CurrentCultureInfo.Name.Contains("fr")){ReturnString = TranslationHashTable["fr"].ToString();}
						else if (CurrentCultureInfo.Name.Contains("it")){ReturnString = TranslationHashTable["it"].ToString();}
						else if (CurrentCultureInfo.Name.Contains("es")){ReturnString = TranslationHashTable["es"].ToString();}
						else if (CurrentCultureInfo.Name.Contains("tr")){ReturnString = TranslationHashTable["tr"].ToString();}
						else{ReturnString = TranslationHashTable["de"].ToString();}
						return ReturnString;
					}
					// The remaining languages are checked outside that try, so an exception here
					// goes straight to the outer catch.
					if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("English"))
					{
						if (!TranslationHashTable["en"].ToString().Equals("")){ReturnString = TranslationHashTable["en"].ToString();}
						else{ReturnString = TranslationHashTable["de"].ToString(); }
					}
					if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("French"))
					{
						if (!TranslationHashTable["fr"].ToString().Equals("")){ReturnString = TranslationHashTable["fr"].ToString();}
						else{ReturnString = TranslationHashTable["de"].ToString(); }
					}
					if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Spanish"))
					{
						if (!TranslationHashTable["es"].ToString().Equals("")){ReturnString = TranslationHashTable["es"].ToString();}
						else{ReturnString = TranslationHashTable["de"].ToString(); }
					}
					if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Italian"))
					{
						if (!TranslationHashTable["it"].ToString().Equals("")){ReturnString = TranslationHashTable["it"].ToString();}
						else{ReturnString = TranslationHashTable["de"].ToString(); }
					}
					if (Webweaver.MainForm.WebweaverConfiguration.ProgramLanguage.Equals("Turkish"))
					{
						if (!TranslationHashTable["tr"].ToString().Equals("")){ReturnString = TranslationHashTable["tr"].ToString();}
						else{ReturnString = TranslationHashTable["de"].ToString(); }
					}
				}      
				return ReturnString;
			}
			catch(System.Exception)
			{
				return "";
			}
		}
		/// <summary>
		/// Empties the server-loaded table and clears its URL, so built-in strings apply again and
		/// a later GetAdditionalResourcesFromServer loads nothing. It returns true in every case.
		/// </summary>
		public static bool ClearAdditionalResources()
		{
			if (CustomResourcesStringHashTable!=null)
			{
				CustomResourcesStringHashTable.Clear();
			}
			Webweaver.MainForm.WebweaverConfiguration.UrlForCustomTranslationFile = "";
			return true;

		}
	}
}
