using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Media;
using Webweaver;

namespace PimSync
{
	/// <summary>
	/// Das Hauptsyncfenster, das vor dem eigentlichen Syncing aufgerufen wird
	/// </summary>
	public partial class MainSyncForm : System.Windows.Forms.Form
	{
		//##### Methoden zum Verarbeiten von ArrayLists mit SingleSyncObject-Objekten #####
		private int AddWebWeaverAddresses(ArrayList SyncObjects,string Login)
		{
			if(SyncObjects.Count.Equals(0)) // Wenn 0 Objekte in der gesamte ArrayList sind, brauchen wir nix hinzufügen
				return 0;
  
			if(CheckWebWeaverRightsForWrite(Login,"address").Equals(false))
			{
				Webweaver.WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(MainSyncForm));
				System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				return 0;
			}
			else
			{
				string[][][] FunctionCalls = null;
				ArrayList SyncDBEntryList = new ArrayList();
				FunctionCalls = new string[3+SyncObjects.Count][][]; // set_session , set_options , set_focus und 1x add_entry pro entry
				// FunctionCalls [X] [0] -> Funktionswert (X = 0) bzw. Parametername
				// FunctionCalls [X] [1] -> Übergabewert (X = 0)
				FunctionCalls[0] = new string[2][];
				FunctionCalls[1] = new string[2][];
				FunctionCalls[2] = new string[3][];
	
				Hashtable FunctionResults = null;
				try
				{
					#region function calls vorbereiten
					FunctionCalls[0][0] = new string[2];
					FunctionCalls[0][0][0] = "method";
					FunctionCalls[0][0][1] = "set_session";
					FunctionCalls[0][1] = new string[2];
					FunctionCalls[0][1][0] = "session_id";
					FunctionCalls[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
          
					FunctionCalls[1][0] = new string[2];
					FunctionCalls[1][0][0] = "method";
					FunctionCalls[1][0][1] = "set_options";
					FunctionCalls[1][1] = new string[2];
					FunctionCalls[1][1][0] = "output";
					FunctionCalls[1][1][1] = "serialized";
          
					FunctionCalls[2][0] = new string[2];
					FunctionCalls[2][0][0] = "method";
					FunctionCalls[2][0][1] = "set_focus";
					FunctionCalls[2][1] = new string[2];
					FunctionCalls[2][1][0] = "object";
					FunctionCalls[2][1][1] = "addresses";
					FunctionCalls[2][2] = new string[2];
					FunctionCalls[2][2][0] = "login";
					FunctionCalls[2][2][1] = Login;

					for(int i=0;i<=SyncObjects.Count-1;i++)
					{
						SingleSyncObject SingleObject = (SingleSyncObject)SyncObjects[i];
						AddressEntryClass ToAddEntryObject = (AddressEntryClass)SingleObject.SyncObject;

						FunctionCalls[3+i] = new string[25][];
						FunctionCalls[3+i][0] = new string[2];
						FunctionCalls[3+i][0][0] = "method";
						FunctionCalls[3+i][0][1] = "add_entry";
						FunctionCalls[3+i][1] = new string[2];
						FunctionCalls[3+i][1][0] = "gender";
						FunctionCalls[3+i][1][1] = ToAddEntryObject.Gender.ToString();					
						FunctionCalls[3+i][2] = new string[2];
						FunctionCalls[3+i][2][0] = "title";
						FunctionCalls[3+i][2][1] = ToAddEntryObject.Title;
						FunctionCalls[3+i][3] = new string[2];
						FunctionCalls[3+i][3][0] = "firstname";
						FunctionCalls[3+i][3][1] = ToAddEntryObject.FirstName;
						FunctionCalls[3+i][4] = new string[2];
						FunctionCalls[3+i][4][0] = "lastname";
						FunctionCalls[3+i][4][1] = ToAddEntryObject.LastName;
						FunctionCalls[3+i][5] = new string[2];
						FunctionCalls[3+i][5][0] = "homestreet";
						FunctionCalls[3+i][5][1] = ToAddEntryObject.HomeStreet;
						FunctionCalls[3+i][6] = new string[2];
						FunctionCalls[3+i][6][0] = "homestreet2";
						FunctionCalls[3+i][6][1] = ToAddEntryObject.HomeStreet2;
						FunctionCalls[3+i][7] = new string[2];
						FunctionCalls[3+i][7][0] = "homepostalcode";
						FunctionCalls[3+i][7][1] = ToAddEntryObject.HomePostalCode;
						FunctionCalls[3+i][8] = new string[2];
						FunctionCalls[3+i][8][0] = "homecity";
						FunctionCalls[3+i][8][1] = ToAddEntryObject.HomeCity;
						FunctionCalls[3+i][9] = new string[2];
						FunctionCalls[3+i][9][0] = "homestate";
						FunctionCalls[3+i][9][1] = ToAddEntryObject.HomeState;
						FunctionCalls[3+i][10] = new string[2];
						FunctionCalls[3+i][10][0] = "homecountry";
						FunctionCalls[3+i][10][1] = ToAddEntryObject.HomeCountry;
						FunctionCalls[3+i][11] = new string[2];
						FunctionCalls[3+i][11][0] = "homecoords";
						FunctionCalls[3+i][11][1] = ToAddEntryObject.HomeCoords;
						FunctionCalls[3+i][12] = new string[2];
						FunctionCalls[3+i][12][0] = "homephone";
						FunctionCalls[3+i][12][1] = ToAddEntryObject.HomePhone;
						FunctionCalls[3+i][13] = new string[2];
						FunctionCalls[3+i][13][0] = "homefax";
						FunctionCalls[3+i][13][1] = ToAddEntryObject.HomeFax;
						FunctionCalls[3+i][14] = new string[2];
						FunctionCalls[3+i][14][0] = "mobilephone";
						FunctionCalls[3+i][14][1] = ToAddEntryObject.MobilePhone;
						FunctionCalls[3+i][15] = new string[2];
						FunctionCalls[3+i][15][0] = "birthday";
						if((ToAddEntryObject.Birthday.Year.Equals(1)))
						{
							// Wenn der Wert für das Geburtsdatum gleich DateTime.MinValue ist, dann davon ausgehen, dass das Geburtsdatum nicht gesetzt worden ist
							// dementsprechend FunctionCalls[3+i][15][1] mit "" belegen
							FunctionCalls[3+i][15][1] = "";
						}
						else
						{
							// sonst nur den Datumsteil der Darstellung übernehmen
							if (ToAddEntryObject.Birthday.Equals(DateTime.MinValue))
							{
								FunctionCalls[3+i][15][1] = "";
							}
							FunctionCalls[3+i][15][1] = ToAddEntryObject.Birthday.ToString().Substring(0,ToAddEntryObject.Birthday.ToString().IndexOf(" "));
						}
						FunctionCalls[3+i][16] = new string[2];
						FunctionCalls[3+i][16][0] = "emailaddress";
						FunctionCalls[3+i][16][1] = ToAddEntryObject.EmailAddress;
						FunctionCalls[3+i][17] = new string[2];
						FunctionCalls[3+i][17][0] = "hobby";
						FunctionCalls[3+i][17][1] = ToAddEntryObject.Hobby;
						FunctionCalls[3+i][18] = new string[2];
						FunctionCalls[3+i][18][0] = "notes";
						FunctionCalls[3+i][18][1] = ToAddEntryObject.Notes;
						FunctionCalls[3+i][19] = new string[2];
						FunctionCalls[3+i][19][0] = "webpage";
						FunctionCalls[3+i][19][1] = ToAddEntryObject.WebPage;
						FunctionCalls[3+i][20] = new string[2];
						FunctionCalls[3+i][20][0] = "company";
						FunctionCalls[3+i][20][1] = ToAddEntryObject.Company;
						FunctionCalls[3+i][21] = new string[2];
						FunctionCalls[3+i][21][0] = "companytype";
						FunctionCalls[3+i][21][1] = ToAddEntryObject.CompanyType;
						FunctionCalls[3+i][22] = new string[2];
						FunctionCalls[3+i][22][0] = "subjects";
						FunctionCalls[3+i][22][1] = ToAddEntryObject.Subjects;
						FunctionCalls[3+i][23] = new string[2];
						FunctionCalls[3+i][23][0] = "jobtitle";
						FunctionCalls[3+i][23][1] = ToAddEntryObject.JobTitle;
						FunctionCalls[3+i][24] = new string[2];
						FunctionCalls[3+i][24][0] = "jobtitle2";
						FunctionCalls[3+i][24][1] = ToAddEntryObject.JobTitle2;
						
						// in die Datenbank einzutragende Objekte ebenfalls vorbereiten
						SyncDataBaseEntry OneAddressObject = new SyncDataBaseEntry();
						OneAddressObject.PIMEntryId = SingleObject.PIMEntryId;
						OneAddressObject.PIMModificationTime = ToAddEntryObject.ModifiedData.ModifiedDate;
						OneAddressObject.PIMCreationTime = ToAddEntryObject.CreatedData.CreatedDate;
						SyncDBEntryList.Add(OneAddressObject);
					}
					WebServiceCallerClass CallObject = new WebServiceCallerClass();
					FunctionResults = (Hashtable) CallObject.RequestFunctionFromWebServiceResultObject(FunctionCalls);
          
					HandleWebWeaverWebServiceResponseClass HandleResult = new Webweaver.HandleWebWeaverWebServiceResponseClass(FunctionResults);
					#endregion
        
					#region Ergebnisse verarbeiten und evtl speichern
					if (HandleResult.GetParameterValueFromHashTable("result").Equals(true)) // da der optionale Parameter stop_on_error auf FALSE steht, versuchen wir alle Entries zu sichern
					{
						// Ergebnisse sichern
						string SessionId = (string)HandleResult.GetParameterValueFromHashTable("session_id"); // Session-ID aktualisieren
						Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
        
						string CurrentEntryParameterName = "";
						int SyncDBEntryListCounter = 0; // um in der SyncDBEntryList zu navigieren bzw die einzelnen Objekte zu aktualisieren
						ArrayList SyncDataBaseEntriesToInsert = new ArrayList(); // hier sammeln wir alle neuen (gespeicherten) Objekte
        
						for (int i=0;i<=HandleResult.GetNumberOfReturnedParameters()+2;i++)
						{
							// trick: während GetNumberOfReturnedParameters noch die MAXIMUMzahl an zurückgegebenen Elementen angibt, sprich immer die Anzahl der übergebenen Objekte +3, also +2 für den Indexcounter von 0 bis x+1 ergibt sich +2
							try
							{
								// bei i = 0 ist der Parametername "entry"
								// sonst ist der Parametername "entry_" + 2-stellge Zahl
								string Identifier = "";
								if (i.Equals(0))
									Identifier = "entry";
								else
									Identifier = "entry_" + i.ToString();

								if (HandleResult.GetParameterValueFromHashTable(Identifier).GetType().ToString().Equals("System.Collections.Hashtable"))
								{
									// wenn überhaupt ein Parameter mit entry bzw entry_X existiert => eigentlich auch unnötig, man prüft es einfach :)
									CurrentEntryParameterName = Identifier; // damit wir auf HandleResult.GetParameterValueFromHashTable(CurrentEntryParameterName) zugreifen können
									AddressEntryClass ResultEntry = AddressEntryClass.CreateAddressEntry((Hashtable)HandleResult.GetParameterValueFromHashTable(CurrentEntryParameterName));
									SyncDataBaseEntry OriginalSyncDBEntry = (SyncDataBaseEntry)SyncDBEntryList[SyncDBEntryListCounter];
									// die relevanten Angaben aktualisieren
									// die PIM-Daten sind schon gefüllt
									OriginalSyncDBEntry.CreatedUserLogin = Webweaver.MainForm.WebweaverConfiguration.Username;
									OriginalSyncDBEntry.SyncItemType = 0;
									OriginalSyncDBEntry.ServerLogin = Login;
									OriginalSyncDBEntry.ServerEntryId = ResultEntry.EntryID;
									OriginalSyncDBEntry.ServerCreationTime = ResultEntry.CreatedData.CreatedDate;
									OriginalSyncDBEntry.ServerModificationTime = ResultEntry.ModifiedData.ModifiedDate;
									SyncDataBaseEntriesToInsert.Add(OriginalSyncDBEntry);
									SyncDBEntryListCounter++;
								}
							}
							catch(Exception)
							{
								// also wenn es u.U. etwas wie entry_01 gibt
								// sollte eigentlich nicht auf treten und spielt jetzt auch keine Rolle, schade um das leere Objekt aber kein Beinbruch
							}
						}
						XMLStoreClass Store = new XMLStoreClass();
						Store.InsertSyncEntries(SyncDataBaseEntriesToInsert); // zwischenspeichern
						XMLStoreClass.WriteDataBaseFile(true);
					}
					else
					{
						if(HandleResult.GetParameterValueFromHashTable("result").Equals("RETRY"))
						{
							// Retry
							string SessionId = (string)HandleResult.GetParameterValueFromHashTable("session_id"); // Session-ID aktualisieren
							Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
							return AddWebWeaverAddresses(SyncObjects,Login);
      		
						}
						else
						{
							if(HandleResult.GetParameterValueFromHashTable("result").Equals("RESUME"))
							{
								// Ergebnisse sichern
								string SessionId = (string)HandleResult.GetParameterValueFromHashTable("session_id"); // Session-ID aktualisieren
								Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
      		
								int ResumeCounter = HandleResult.GetNumberOfOKCalledFunctions()-3;
								SyncObjects = new ArrayList(SyncObjects); // eigene Kopie, damit die Liste des Aufrufers unverändert bleibt
								SyncObjects.RemoveRange(0,ResumeCounter);
      		
								string CurrentEntryParameterName = "";
								int SyncDBEntryListCounter = 0; // um in der SyncDBEntryList zu navigieren bzw die einzelnen Objekte zu aktualisieren
								ArrayList SyncDataBaseEntriesToInsert = new ArrayList(); // hier sammeln wir alle neuen (gespeicherten) Objekte
      		
								for (int i=0;i<=HandleResult.GetNumberOfOKCalledFunctions()+2;i++)
								{
									// trick: während GetNumberOfReturnedParameters noch die MAXIMUMzahl an zurückgegebenen Elementen angibt, sprich immer die Anzahl der übergebenen Objekte +3, also +2 für den Indexcounter von 0 bis x+1 ergibt sich +2
									try
									{
										// bei i = 0 ist der Parametername "entry"
										// sonst ist der Parametername "entry_" + 2-stellge Zahl
										string Identifier = "";
										if (i.Equals(0))
											Identifier = "entry";
										else
											Identifier = "entry_" + i.ToString();
										
										if (HandleResult.GetParameterValueFromHashTable(Identifier).GetType().ToString().Equals("System.Collections.Hashtable"))
										{
											// wenn überhaupt ein Parameter mit entry bzw entry_X existiert => eigentlich auch unnötig, man prüft es einfach :)
											CurrentEntryParameterName = Identifier; // damit wir auf HandleResult.GetParameterValueFromHashTable(CurrentEntryParameterName) zugreifen können
											AddressEntryClass ResultEntry = AddressEntryClass.CreateAddressEntry((Hashtable)HandleResult.GetParameterValueFromHashTable(CurrentEntryParameterName));
											SyncDataBaseEntry OriginalSyncDBEntry = (SyncDataBaseEntry)SyncDBEntryList[SyncDBEntryListCounter];
											// die relevanten Angaben aktualisieren
											// die PIM-Daten sind schon gefüllt
											OriginalSyncDBEntry.CreatedUserLogin = Webweaver.MainForm.WebweaverConfiguration.Username;
											OriginalSyncDBEntry.SyncItemType = 0;
											OriginalSyncDBEntry.ServerLogin = Login;
											OriginalSyncDBEntry.ServerEntryId = ResultEntry.EntryID.ToString();
											OriginalSyncDBEntry.ServerCreationTime = ResultEntry.CreatedData.CreatedDate;
											OriginalSyncDBEntry.ServerModificationTime = ResultEntry.ModifiedData.ModifiedDate;
											SyncDataBaseEntriesToInsert.Add(OriginalSyncDBEntry);
											SyncDBEntryListCounter++;
										}
									}
									catch(Exception)
									{
										// also wenn es u.U. etwas wie entry_01 gibt
										// sollte eigentlich nicht auf treten und spielt jetzt auch keine Rolle, schade um das leere Objekt aber kein Beinbruch
									}
								}
								XMLStoreClass Store = new XMLStoreClass();
								Store.InsertSyncEntries(SyncDataBaseEntriesToInsert); // zwischenspeichern
								XMLStoreClass.WriteDataBaseFile(true);
								return ResumeCounter + AddWebWeaverAddresses(SyncObjects,Login);
							}
							else
							{
								if(HandleResult.GetParameterValueFromHashTable("result").Equals("ERROR"))
								{
									string SessionId = (string)HandleResult.GetParameterValueFromHashTable("session_id"); // Session-ID aktualisieren
									Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
									string TheErrorMsg = (string)HandleResult.GetParameterValueFromHashTable("error");
                                  
									WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(MainSyncForm));
									System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(TheErrorMsg),WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
                                  
									return 0;
								}
								else
								{
									if(HandleResult.GetParameterValueFromHashTable("result").Equals("FATAL"))
									{
										string SessionId = (string)HandleResult.GetParameterValueFromHashTable("session_id"); // Session-ID aktualisieren
										Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
										string TheErrorMsg = (string)HandleResult.GetParameterValueFromHashTable("error");
                                  
										WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(MainSyncForm));
										System.Windows.Forms.MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(TheErrorMsg),WebweaverResources.GetString("Messenger.ConnectionFailure.Title"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
                                  
										return 0;
									}
								}
							}
						}
					}
					#endregion
				}
				catch
				{
					WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(MainSyncForm));
					System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"),WebweaverResources.GetString("Admin.ConnectionFailure.Title"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
					return 0;
				}
        
				return SyncObjects.Count;
			}
		}

		private int AddWebWeaverAddressesInParts(ArrayList SyncObjects,string Login)
		{
			if(SyncObjects.Count.Equals(0)) // Wenn 0 Objekte in der gesamte ArrayList sind, brauchen wir nix hinzufügen
				return 0;
			if(CheckWebWeaverRightsForWrite(Login,"address").Equals(false))
			{
				Webweaver.WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(MainSyncForm));
				System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				return 0;
			}
			else
			{
				int i = 0;
				int aGlobalCounter = 0;
				try
				{
					while(i<=SyncObjects.Count-1)
					{
						ArrayList theArray = new ArrayList();
						if(i+NumberOfActualEntries<=SyncObjects.Count-1)
						{
							theArray = SyncObjects.GetRange(i,NumberOfActualEntries);
						}
						else
						{
							theArray = SyncObjects.GetRange(i,SyncObjects.Count-i);
						}
						aGlobalCounter += AddWebWeaverAddresses(theArray,Login);
						i += NumberOfActualEntries;
					}
				}
				catch(Exception)
				{
				}
				return aGlobalCounter;
			}
		}

		private int ChangeWebWeaverAddressesInParts(ArrayList SyncObjects,string Login)
		{
			if(SyncObjects.Count.Equals(0)) // Wenn 0 Objekte in der gesamte ArrayList sind, brauchen wir nix zu ändern
				return 0;
			if(CheckWebWeaverRightsForWrite(Login,"address").Equals(false))
			{
				Webweaver.WebweaverResourcesClass WebweaverResources = new Webweaver.WebweaverResourcesClass(typeof(MainSyncForm));
				System.Windows.Forms.MessageBox.Show(WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text"),WebweaverResources.GetString("PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				return 0;
			}
			else
			{
				int i = 0;
				int aGlobalCounter = 0;
				try
				{
					while(i<=SyncObjects.Count-1)
					{
						ArrayList theArray = new ArrayList();
						if(i+NumberOfActualEntries<=SyncObjects.Count-1)
						{
							theArray = SyncObjects.GetRange(i,NumberOfActualEntries);
						}
						else
						{
							theArray = SyncObjects.GetRange(i,SyncObjects.Count-i);
						}
						aGlobalCounter += ChangeWebWeaverAddresses(theArray,Login);
						i += NumberOfActualEntries;
					}
				}
				catch(Exception)
				{
				}
				return aGlobalCounter;
			}
		}
		//##### Ende Methoden zum Verarbeiten von ArrayLists mit SingleSyncObject-Objekten #####
	}
}
