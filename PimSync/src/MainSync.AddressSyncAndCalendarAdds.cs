/*
 * Synchronises address books held on the server with Outlook contact folders, and adds calendar
 * entries to the server in batches. StartAddressSync handles each checked address book in turn. It
 * resolves the Outlook target folder and loads server contacts into the shared
 * addressEntriesHashtable through GetContactsHashtable. It then reads the Outlook items, offers to
 * build a sync database when none exists, and asks PimEntry.CheckSyncMode for a sync mode per
 * item. After an optional user review, it sorts the items into lists by mode and applies each
 * list. AddWebWeaverCalendarEntries sends one web-service request that holds one add_entry call
 * per item, records the returned server ids and times in the XMLStore, and recurses on the
 * remainder when the server answers RETRY or RESUME; AddWebWeaverCalendarEntriesInParts feeds it
 * slices of numberOfActualEntries items. Every response refreshes
 * WebweaverConfiguration.sessionId, which the next request sends back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using PriveTix;
using static PriveTix.ConfigurationClass;
using MideTec;
using DDay.iCal;
using Exception = System.Exception;

namespace PimSync
{
    public partial class MainSync:Form
	{
		#region address sync
		/// <summary>
		/// Runs one sync pass over every checked address book, writing progress lines to
		/// StatusTextBox as it goes. A missing destination folder or a folder that does not hold
		/// contacts ends the whole method with return, not just the current book, so later books
		/// are not handled and the unchecking at the end is skipped too. An exception in one book
		/// is caught per book, and the loop carries on with the next one.
		/// </summary>
		private void StartAddressSync ( Microsoft.Office.Interop.Outlook.Application outlook )
		{
			// Makes the "Outlook not available" warning appear at most once per run, even when
			// several books fail one after another.
			bool outlookIsNotAvailable = false;
			
			// These shared collections are reset here and again for each book, so results from an
			// earlier run or an earlier book never mix into the current one.
			addressEntriesList.Clear ();
			addressEntriesHashtable.Clear ();
			
			foreach ( SyncObject syncObject in AddressBooksCheckedListBox.CheckedItems )
			{
				try
				{
					string statusText;
					string pimType="Outlook";
					
					
					statusText = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.HandleSync.Text" );
					statusText = statusText.Replace ( "%1",syncObject.Name );
					statusText = statusText.Replace ( "%2",syncObject.Login );
					
					StatusTextBox.AppendText ( statusText+Environment.NewLine );
					
					// GetContactsHashtable fills addressEntriesHashtable with Hashtable.Add, which
					// throws on a key that is already present, so the table must be empty before
					// each book is loaded.
					addressEntriesList.Clear ();
					addressEntriesHashtable.Clear ();
					
					// Without a configured destination there is nothing to sync into; the return
					// stops the remaining books as well.
					if ( string.IsNullOrEmpty ( syncObject.DestinationFolder ) )
					{
						MessageBox.Show ( WebweaverResources.GetString ( "PimSync.MainSyncForm.NoSyncTargetSet.Text" ),WebweaverResources.GetString ( "PimSync.MainSyncForm.NoSyncTargetSet.Title" ),MessageBoxButtons.OK,MessageBoxIcon.Information );
						return;
					}

                    // get outlook contacts folder
                    MAPIFolder contactsFolder = ( ( _NameSpace ) ( ( _Application ) outlook ).GetNamespace ( "MAPI" ) ).GetFolderFromID ( syncObject.DestinationFolderId , null );
					
					if ( contactsFolder==null )
					{
						// An unresolvable folder id skips this address book silently; the run
						// continues with the next checked book.
						continue ;
					}
					
					// Only a folder whose default item type is contacts is accepted; any other
					// folder stops the run with an error message.
					if ( contactsFolder.DefaultItemType != OlItemType.olContactItem )
					{
						MessageBox.Show ( WebweaverResources.GetString ( "PimSync.MainSyncForm.WrongOutlookFolderSelected.Text" ),WebweaverResources.GetString ( "PimSync.MainSyncForm.WrongOutlookFolderSelected.Title" ),MessageBoxButtons.OK,MessageBoxIcon.Error );
						return ;
					}
					
					statusText = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.LoadingAdressesFromServer.Text" );
					StatusTextBox.AppendText ( statusText + "..." );
					
					StatusTextBox.ScrollToCaret ( );
					
					// When the server contacts cannot be loaded, this book is skipped without
					// reading Outlook or touching the database. Any message has already been shown
					// by GetContactsHashtable itself.
					if ( GetContactsHashtable ( syncObject.Login ) )
					{
						statusText = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.NumberOfAddressesFrom ServerRead.Text" );
						statusText = statusText.Replace ( "%1",addressEntriesHashtable.Count.ToString ( ) );
						
						StatusTextBox.AppendText ( statusText + Environment.NewLine );
						
						// read entries from outlook folder
						statusText = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.ReadingEntriesFromOutlookFolder.Text" );
						StatusTextBox.AppendText ( statusText + " ..." );
						
						// The Outlook items go into their own table, and CheckSyncMode compares
						// this table with the server table.
						Hashtable outlookContactsHashtable = GetItemsInOutlookFolderHashtable ( contactsFolder,outlook );
						
						statusText = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.NumberOfAddressesFromOutlookRead.Text" );
						statusText = statusText.Replace ( "%1",outlookContactsHashtable.Count.ToString ( ) );
						
						StatusTextBox.AppendText ( statusText + Environment.NewLine );
						
						// read database file
						StatusTextBox.AppendText ( WebweaverResources.GetString ( "PimSyncMainSyncForm.StatusTextBox.CheckDatabase.Text" ) + Environment.NewLine );
						
						try
						{
							// Three cases count as "no database for this book": the file exists
							// but is empty, the file has content but no address entries for this
							// login, or the file is missing. In each case the generator dialog is
							// offered only when both sides hold at least one entry. For example,
							// 12 server contacts and 0 Outlook contacts show no dialog, because
							// there is nothing to match. Any failure in this block shows a message
							// and the sync still goes on.
							string filePath = XMLStore.filePath;
							if ( File.Exists ( filePath ) )
							{

								FileInfo fi = new FileInfo ( filePath );
								if ( fi.Length == 0 )
								{
									if ( addressEntriesHashtable.Count > 0 && outlookContactsHashtable.Count > 0 )
									{
										// we do not have a database so let the DatabaseGenerator create one
										SingleDatabaseGenerator dbGenerator = new SingleDatabaseGenerator ( syncObject,pimType,(int)SyncObjectType.AddressEntry );
										// The database is generated only when the user confirms
										// the dialog with OK. The number of generated entries that
										// GenerateDatabase returns is reported in the status box.
										if ( dbGenerator.ShowDialog ( ) == DialogResult.OK )
										{
											DatabaseGenerator dbg = new DatabaseGenerator ( );
											StatusTextBox.AppendText ( WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.GenerateDataBase.Text" ) + "... " + Environment.NewLine );
											int numberOfGeneratedEntries = dbg.GenerateDatabase ( "address",syncObject );
											statusText = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.EntriesOfDataBaseGenerated.Text" );
											statusText = statusText.Replace ( "%1",numberOfGeneratedEntries.ToString ( ) );
											StatusTextBox.AppendText ( statusText + Environment.NewLine );
										}
									}
								}
								else
								{
									XMLStore dbfile = new XMLStore ( );
									
									// The lookup is filtered by address entries and by this book's
									// login. A file that holds only calendar entries, or entries
									// for other logins, therefore still leads to the generator
									// being offered.
									List<SyncDataBaseEntry> dbEntries = dbfile.ReadAllEntriesForObjectTypeAndLogin ( SyncObjectType.AddressEntry, syncObject.Login );
									if ( dbEntries.Count == 0 && addressEntriesHashtable.Count > 0 && outlookContactsHashtable.Count > 0 )
									{
										// we do not have a database so let the DatabaseGenerator create one
										SingleDatabaseGenerator dbGenerator = new SingleDatabaseGenerator ( syncObject ,pimType ,(int)SyncObjectType.AddressEntry );
										if ( dbGenerator.ShowDialog ( ) == DialogResult.OK )
										{
											DatabaseGenerator dbg = new DatabaseGenerator ( );
											StatusTextBox.AppendText ( WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.GenerateDataBase.Text" ) + "... " + Environment.NewLine );
											int numberOfGeneratedEntries = dbg.GenerateDatabase ( "address",syncObject );
											statusText = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.EntriesOfDataBaseGenerated.Text" );
											statusText = statusText.Replace ( "%1",numberOfGeneratedEntries.ToString ( ) );
											StatusTextBox.AppendText ( statusText + Environment.NewLine );
										}
									}
								}
							}
							else
							{
								XMLStore dbfile = new XMLStore ( );
								if ( addressEntriesHashtable.Count > 0 && outlookContactsHashtable.Count > 0 )
								{
									// we do not have a database so let the DatabaseGenerator create one
									SingleDatabaseGenerator dbGenerator = new SingleDatabaseGenerator ( syncObject,pimType,(int)SyncObjectType.AddressEntry );
									if ( dbGenerator.ShowDialog ( ) == DialogResult.OK )
									{
										DatabaseGenerator dbg = new DatabaseGenerator ( );
										StatusTextBox.AppendText ( WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.GenerateDataBase.Text" ) + "... " + Environment.NewLine );
										int numberOfGeneratedEntries = dbg.GenerateDatabase ( "address",syncObject );
										statusText = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.EntriesOfDataBaseGenerated.Text" );
										statusText = statusText.Replace ( "%1",numberOfGeneratedEntries.ToString ( ) );
										StatusTextBox.AppendText ( statusText + Environment.NewLine );
									}
								}
							}
						}
						catch ( Exception )
						{
							// A database failure is reported but not rethrown, so the sync modes
							// are still calculated afterwards.
							MessageBox.Show ( WebweaverResources.GetString ( "PimSync.GenerateDatabaseError.Text" ),WebweaverResources.GetString ( "PimSync.GenerateDatabaseError.Title" ),MessageBoxButtons.OK,MessageBoxIcon.Error );
						}
						
						StatusTextBox.AppendText ( WebweaverResources.GetString ( "PimSyncMainSyncForm.StatusTextBox.DatabaseChecked.Text" ) + Environment.NewLine );
						
						// get syncmodes
						statusText = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.CalculateSync.Text" );
						StatusTextBox.AppendText ( statusText + " ... " );
						
						List<SingleSyncObject> address2SyncList = new List<SingleSyncObject> ( );
						try
						{
							// If the comparison throws, the failure is passed on to the handler
							// for this book.
							address2SyncList = PimEntry.CheckSyncMode ( addressEntriesHashtable,outlookContactsHashtable,syncObject.Login,1,SyncObjectType.AddressEntry );
						}
						catch ( Exception )
						{
							throw;
						}
						
						statusText = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.Ready.Text" );
						StatusTextBox.AppendText ( statusText+Environment.NewLine );
						
						// letsSync turns false only when the user cancels the review dialog; in
						// every other path the sync goes ahead.
						bool letsSync = true;
						if ( ControlSyncChangesCheckBox.Checked )
						{
							ControlSyncItems css= new ControlSyncItems ( );
							css.SetForm ( address2SyncList,syncObject,SyncObjectType.AddressEntry );
							// When the review list is empty, no dialog is shown and the computed
							// list is used as it is.
							if ( css.PimItemsListView.Items.Count > 0 )
							{
								if ( css.ShowDialog ( ) == DialogResult.Cancel )
								{
									statusText = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.SyncCanceled.Text" );
									StatusTextBox.AppendText ( statusText + Environment.NewLine );
									letsSync = false;
								}
								else if ( addressEntriesList.Count == 0 )
								{
									addressEntriesList = address2SyncList;
								}
                                Refresh ( );
							}
							else
                            {
								addressEntriesList = address2SyncList ;
							}
							// The dialog is disposed on every path, whether it was shown or not;
							// WinForms does not dispose a form shown with ShowDialog when it
							// closes.
							css.Dispose ( );
						}
						else
                        {
							addressEntriesList = address2SyncList ;
						}
						
						try
						{
							if ( letsSync )
							{
								List<SingleSyncObject> syncAddressesToServerList = new List<SingleSyncObject> ( );
								List<SingleSyncObject> syncAddressesToServerOverrideList = new List<SingleSyncObject> ( );
								List<SingleSyncObject> noSyncAddressesList = new List<SingleSyncObject> ( );
								List<SingleSyncObject> syncAddressesToOutlookList = new List<SingleSyncObject> ( );
								List<SingleSyncObject> syncAddressesToServerDeletedList = new List<SingleSyncObject> ( );
								List<SingleSyncObject> syncAddressesToOutlookDeletedList = new List<SingleSyncObject> ( );
								
								int numberOfOutlookAddresses=0;
								int numberOfOutlookOverriddenAddresses=0;
								int numberOfServerAddresses=0;
								int numberOfServerOverriddenAddresses=0;
								int numberOfOutlookDeletedAddresses=0;
								int numberOfServerDeletedAddresses=0;
								int numberOfDeletedAddresses=0;
								int numberOfNotChangedAddresses=0;
								int numberOfNotChangedAddresses2=0;

								// Each item is sorted by its mode. OutlookAdd items are only
								// counted as not changed. OverrideOnPIM items are applied at once
								// by deleting and then re-adding the Outlook contact; the add is
								// skipped if the delete fails, and the item is counted only when
								// both succeed. Modes not listed here are ignored.
								foreach ( SingleSyncObject syncObject2Sync in addressEntriesList )
								{
									// Every item is stamped with this book's login so the server
									// calls and database records below are tied to the right
									// address book.
									syncObject2Sync.ServerLogin = syncObject.Login;
									if ( syncObject2Sync.ActualSyncMode==SyncMode.OutlookAdd )
									{
										numberOfNotChangedAddresses++;
									}
									else if ( syncObject2Sync.ActualSyncMode==SyncMode.NoSync )
									{
										noSyncAddressesList.Add ( syncObject2Sync );
									}
									else if ( syncObject2Sync.ActualSyncMode==SyncMode.WriteToPIM )
									{
										syncAddressesToOutlookList.Add ( syncObject2Sync );
									}
									else if ( syncObject2Sync.ActualSyncMode==SyncMode.OverrideOnPIM )
									{
										if ( DeleteOutlookContact ( syncObject2Sync,contactsFolder ,outlook )&&AddOutlookContact ( syncObject2Sync ,contactsFolder ,outlook ) )
										{
											numberOfOutlookOverriddenAddresses++;
										}
									}
									else if ( syncObject2Sync.ActualSyncMode==SyncMode.WriteToServer )
									{
										syncAddressesToServerList.Add ( syncObject2Sync );
									}
									else if ( syncObject2Sync.ActualSyncMode==SyncMode.OverrideOnServer )
									{
										syncAddressesToServerOverrideList.Add ( syncObject2Sync );
									}
									else if ( syncObject2Sync.ActualSyncMode==SyncMode.DeleteOnPIM )
									{
										syncAddressesToOutlookDeletedList.Add ( syncObject2Sync );
									}
									else if ( syncObject2Sync.ActualSyncMode==SyncMode.DeleteOnServer )
									{
										syncAddressesToServerDeletedList.Add ( syncObject2Sync );
									}
								}
								
								// sync records with webweaver server
								List< SingleSyncObject > syncAddresses = new List< SingleSyncObject > ( );
								// Items are sent to the server in batches of at most 15. A batch
								// is flushed when it is full or at the last index. For example, 32
								// items go out as 15, 15 and 2. An empty list sends nothing.
								for ( int el = 0; el < syncAddressesToServerList.Count; el++ )
								{
									syncAddresses.Add ( syncAddressesToServerList[el] );
									if ( syncAddresses.Count==15||el==syncAddressesToServerList.Count-1 )
									{
										numberOfServerAddresses += AddWebWeaverAddresses ( syncAddresses, syncObject.Login );
										syncAddresses.Clear ( );
									}
								}
								// delete records on webweaver server that are not used anymore
								numberOfDeletedAddresses = DeleteWebWeaverAddresses ( syncAddressesToServerDeletedList, syncObject.Login );
								// sync records that have changed on webweaver server
								numberOfServerOverriddenAddresses = ChangeWebWeaverAddressesInParts ( syncAddressesToServerOverrideList, syncObject.Login );
								// NoSync items are passed to AddNoSyncDatabaseEntries, and its
								// return value is reported further down as addresses not used for
								// sync. The server side is handled first (adds, deletes,
								// overrides), then the Outlook adds and deletes follow.
								numberOfNotChangedAddresses2 = AddNoSyncDatabaseEntries ( noSyncAddressesList );
								string statusText2;
	
								// update records on outlook contacts
								numberOfOutlookAddresses = AddOutlookContacts ( syncAddressesToOutlookList,contactsFolder,outlook );
								// delete records on outlook contacts
								numberOfOutlookDeletedAddresses = DeleteOutlookContacts ( syncAddressesToOutlookDeletedList,contactsFolder );
								
								// Every counter is reported on its own line by replacing %1 in a
								// localized template.
								statusText2 = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.NumberOfAddressesAddedToOutlook.Text" );
								statusText2 = statusText2.Replace ( "%1",numberOfOutlookAddresses.ToString ( ) );
								StatusTextBox.AppendText ( statusText2 + Environment.NewLine );
								
								statusText2 = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.NumberOfAddressesOverriddenInOutlook.Text" );
								statusText2 = statusText2.Replace ( "%1",numberOfOutlookOverriddenAddresses.ToString ( ) );
								StatusTextBox.AppendText ( statusText2 + Environment.NewLine );
								
								statusText2 = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.NumberOfAddressesAddedToServer.Text" );
								statusText2 = statusText2.Replace ( "%1",numberOfServerAddresses.ToString ( ) );
								StatusTextBox.AppendText ( statusText2 + Environment.NewLine );
								
								statusText2 = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.NumberOfAddressesOverriddenOnServer.Text" );
								statusText2 = statusText2.Replace ( "%1",numberOfServerOverriddenAddresses.ToString ( ) );
								StatusTextBox.AppendText ( statusText2 + Environment.NewLine );
								
								statusText2 = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.NumberOfAddressesDeletedInOutlook.Text" );
								statusText2 = statusText2.Replace ( "%1",numberOfOutlookDeletedAddresses.ToString ( ) );
								StatusTextBox.AppendText ( statusText2 + Environment.NewLine );
								
								statusText2 = WebweaverResources.GetString ( "PimSync.MainSyncFormStatusTextBox.NumberOfAddressesDeletedOnServer.Text" );
								statusText2 = statusText2.Replace ( "%1",numberOfDeletedAddresses.ToString ( ) );
								StatusTextBox.AppendText ( statusText2 + Environment.NewLine );

								// This "not changed" figure counts only the OutlookAdd items from
								// the sorting loop; NoSync items are reported separately on the
								// next line.
								statusText2 = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.NumberOfAddressesNotChanged.Text" );
								statusText2 = statusText2.Replace ( "%1",numberOfNotChangedAddresses.ToString ( ) );
								StatusTextBox.AppendText ( statusText2 + Environment.NewLine );
								
								statusText2 = WebweaverResources.GetString ( "PimSync.MainSyncForm.StatusTextBox.NumberOfAdressesNotUsedSync.Text" );
								statusText2 = statusText2.Replace ( "%1",numberOfNotChangedAddresses2.ToString ( ) );
								StatusTextBox.AppendText ( statusText2 + Environment.NewLine );
								
								StatusTextBox.ScrollToCaret ( );
							}
							else
                            {
								StatusTextBox.ScrollToCaret ( );
							}
						}
						catch ( Exception )
						{
							throw;
						}
					}
				}
				catch ( Exception )
				{
					if ( !outlookIsNotAvailable )
					{
						MessageBox.Show ( WebweaverResources.GetString ( "PimSync.MainSyncForm.OutlookIsNotAvaiable.Text" ),WebweaverResources.GetString ( "PimSync.MainSyncForm.OutlookIsNotAvaiable.Title" ),MessageBoxButtons.OK,MessageBoxIcon.Warning );
						outlookIsNotAvailable=true;
					}
				}
			}
			
            // When selected syncs are not to be kept, every address book is unchecked after the
            // run. This step is not reached if the run ended through one of the early returns.
            if ( !Plugin.PluginClass.saveSelectedSyncsAtClosing )
            {
                for ( int i= 0 ; i < AddressBooksCheckedListBox.Items.Count ; i++ )
                {
				    AddressBooksCheckedListBox.SetItemChecked ( i, false  );
                }
            }
		}

		/// <summary>
		/// Builds a four-part request: the session, empty options, the focus on this login's
		/// addresses, and a single get_entries call. On success, each returned hashtable becomes an
		/// AddressEntry stored under its EntryID; entries for which CreateAddressEntry returns null
		/// are skipped. Returns true only for a successful result. RETRY or RESUME hand over to
		/// GetContacts and return its result. ERROR or FATAL show the server's error text. Every
		/// other result, and every exception, returns false. A duplicate EntryID throws inside the
		/// loop, so false is returned with the entries added before it left in the table.
		/// </summary>
		public bool GetContactsHashtable ( string currentLogin )
		{
			try
			{
				string[][][] request = new string[4][][];
				request[0] = DataTypes.SetSession ( WebweaverConfiguration.sessionId );
				request[1] = DataTypes.SetOptions ( string.Empty );
				request[2] = DataTypes.SetFocus ( "addresses",currentLogin );
				request[3] = new string[1][];
				request[3][0] = new string[2] {
					                        "method",
					                        "get_entries"
					                        };
				
				WebServiceCaller functionCaller = new WebServiceCaller ( );
				HandleWebWeaverWebServiceResponse response = new HandleWebWeaverWebServiceResponse ( functionCaller.RequestFunctionFromWebServiceResultObject ( request ) );
				
				if ( response.GetParameterBoolFromHashTable ( "result" ) )
				{
					// The session id is taken from the response in both branches, because later
					// requests must send back the id the server last issued.
					WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable ( "session_id" );
					
					foreach ( Hashtable addressHashtable in ( ArrayList ) response.GetParameterValueFromHashTable ( "entries" ) )
					{
						AddressEntry entry = AddressEntry.CreateAddressEntry ( addressHashtable );
						if ( entry != null )
						{
							addressEntriesHashtable.Add ( entry.EntryID , entry );
						}
					}
					return true;
				}
				else
				{
					WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable ( "session_id" );
					if ( response.GetParameterValueFromHashTable ( "result" ).ToString ( )=="RETRY" ||response.GetParameterValueFromHashTable ( "result" ).ToString ( )=="RESUME" )
					{
						return GetContacts ( currentLogin );
					}
					else if ( response.GetParameterValueFromHashTable ( "result" ).ToString ( )=="ERROR" ||response.GetParameterValueFromHashTable ( "result" ).ToString ( )=="FATAL" )
					{
						MessageBox.Show ( WebweaverErrorMessages.GetErrorMessage ( (string)response.GetParameterValueFromHashTable ( "error" ) ), WebweaverResources.GetString ( "Messenger.ConnectionFailure.Title" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}
			}
			catch ( Exception )
			{
			}
			return false;
		}
		#endregion
        
        /// <summary>
        /// Adds calendar entries to the server in one request and returns how many came back with a
        /// server record. An empty list returns 0 without contacting the server, and so does a
        /// login without write rights for the calendar. The request holds three header parts and
        /// then one seven-pair add_entry call per item. For example, 4 items give an array of
        /// length 7 with the items at indices 3 to 6. The parallel syncedEntries list keeps the
        /// PIM-side id and dates for each item, in the same order.
        /// </summary>
        private int AddWebWeaverCalendarEntries ( List< SingleSyncObject > syncObjects, string currentLogin )
		{
			if ( syncObjects.Count==0 )
			{
				return 0;
			}
			
			if ( !CheckWebWeaverRightsForWrite ( currentLogin,"calendar" ) )
			{
				MessageBox.Show ( WebweaverResources.GetString ( "PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text" ),WebweaverResources.GetString ( "PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title" ),MessageBoxButtons.OK,MessageBoxIcon.Error );
				return 0;
			}
			
			List<SyncDataBaseEntry> syncedEntries = new List<SyncDataBaseEntry> ( );
			string[][][] request = new string[3 + syncObjects.Count][][];
			try
			{
				request[0] = DataTypes.SetSession ( WebweaverConfiguration.sessionId );
				request[1] = DataTypes.SetOptions ( string.Empty );
				request[2] = DataTypes.SetFocus ( "calendar",currentLogin );
				for ( int i = 0 ; i < syncObjects.Count ; i++ )
				{
					SingleSyncObject currentPimEntry = syncObjects[i];
					CalendarEntry entry = (CalendarEntry)currentPimEntry.SyncObject;
					request[3 + i] = new string[7][];
					request[3 + i][0] = new string[2] {
						                            "method",
						                            "add_entry"
						                            };
					// A null title is replaced by an empty string before it is sent; description,
					// location and rrule are passed on unchanged.
					if ( string.IsNullOrEmpty ( entry.Title ) )
					{
						entry.Title=string.Empty;
					}
					request[3 + i][1] = new string[2] {
						                            "title",
						                            entry.Title
						                            };
					// The custom format copies the T literally and gives a 15-character local
					// timestamp with no time-zone or offset part.
					request[3 + i][2] = new string[2] {
						                            "start_date_iso",
						                            entry.StartDate.ToString ( "yyyyMMddTHHmmss" )
						                            };
					request[3 + i][3] = new string[2] {
						                            "end_date_iso",
						                            entry.EndDate.ToString ( "yyyyMMddTHHmmss" )
						                            };
					request[3 + i][4] = new string[2] {
						                            "description",
						                            entry.Description
						                            };
					request[3 + i][5] = new string[2] {
						                            "location",
						                            entry.Location
						                            };
					request[3 + i][6] = new string[2] {
						                            "rrule",
						                            entry.RRule
						                            };
					// syncedEntries[i] belongs to syncObjects[i]. The reply loop relies on this
					// order when it fills in the server-side fields.
					SyncDataBaseEntry syncedEntry = new SyncDataBaseEntry ( );
					syncedEntry.PIMEntryId = currentPimEntry.PIMEntryId;
					syncedEntry.PIMModificationTime = entry.ModifiedData.Date;
					syncedEntry.PIMCreationTime = entry.CreatedData.Date;
					
					syncedEntries.Add ( syncedEntry );
				}
				
				WebServiceCaller functionCaller = new WebServiceCaller ( );
				HandleWebWeaverWebServiceResponse response = new HandleWebWeaverWebServiceResponse ( functionCaller.RequestFunctionFromWebServiceResultObject ( request ) );
				
				if ( response.GetParameterBoolFromHashTable ( "result" ) )
				{
					WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable ( "session_id" );
					
					string returnedEntry = string.Empty;
					int actualEntry = 0;
					
					List<SyncDataBaseEntry> syncedDatabaseEntries = new List<SyncDataBaseEntry> ( );
					
					// react to parameter entry, entry_1, entry_2....
					for ( int i = 0 ; i <= response.GetNumberOfReturnedParameters ( ) + 2 ; i++ )
					{
						try
						{
							string entryName = ( i == 0 ) ? "entry" : "entry_" + i.ToString ( );
							if ( response.GetParameterValueFromHashTable ( entryName ).GetType ( ) == typeof ( Hashtable ) )
							{
								returnedEntry = entryName;
								CalendarEntry pimEntryResponse = CalendarEntry.CreateCalendarEntry ( (Hashtable)response.GetParameterValueFromHashTable ( returnedEntry ) );
								
								// add id and time entry to database
								SyncDataBaseEntry syncedEntry = syncedEntries[actualEntry];
								syncedEntry.CreatedUserLogin = WebweaverConfiguration.username;
								syncedEntry.SyncItemType = SyncObjectType.CalendarEntry;
								syncedEntry.ServerLogin = currentLogin;
								syncedEntry.ServerEntryId = pimEntryResponse.EntryId.ToString ( );
								syncedEntry.ServerCreationTime = pimEntryResponse.CreatedData.Date;
								
								syncedEntry.ServerModificationTime = pimEntryResponse.ModifiedData.Date;
								syncedDatabaseEntries.Add ( syncedEntry );
								actualEntry++;;
							}
						}
						catch ( Exception )
						{
						}
					}
					
					// Only records that received a server reply are inserted, and the database
					// file is written straight away, so they persist even if a later recursive
					// call fails.
					XMLStore dbfile = new XMLStore ( );
					dbfile.InsertSyncEntries ( syncedDatabaseEntries );
					XMLStore.WriteDataBaseFile ( true );
					
					// The count is the number of matched replies, which can be smaller than the
					// number of items sent.
					return syncedDatabaseEntries.Count;
				}
				else
				{
					WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable ( "session_id" );
					if ( response.GetParameterValueFromHashTable ( "result" ).ToString ( )=="RETRY" )
					{
						// first sync was successful, count entries
						int numberOfSyncedEntries = response.GetNumberOfOKCalledFunctions ( ) - 3;
						string returnedEntry = string.Empty;
						int actualEntry = 0;
						
						List<SyncDataBaseEntry> syncedDatabaseEntries = new List<SyncDataBaseEntry> ( );
						
						// react to parameter entry, entry_1, entry_2....
						for ( int i = 0 ; i <= response.GetNumberOfReturnedParameters ( ) + 2 ; i++ )
						{
							try
							{
								string entryName = ( i == 0 ) ? "entry" : "entry_" + i.ToString ( );
								if ( response.GetParameterValueFromHashTable ( entryName ).GetType ( ) == typeof ( Hashtable ) )
								{
									returnedEntry = entryName;
									CalendarEntry pimEntryResponse = CalendarEntry.CreateCalendarEntry ( (Hashtable)response.GetParameterValueFromHashTable ( returnedEntry ) );
									
									// add id and time entry to database
									SyncDataBaseEntry syncedEntry = syncedEntries[actualEntry];
									syncedEntry.CreatedUserLogin = WebweaverConfiguration.username;
									syncedEntry.SyncItemType = SyncObjectType.CalendarEntry;
									syncedEntry.ServerLogin = currentLogin;
									syncedEntry.ServerEntryId = pimEntryResponse.EntryId.ToString ( );
									syncedEntry.ServerCreationTime = pimEntryResponse.CreatedData.Date;
									syncedEntry.ServerModificationTime = pimEntryResponse.ModifiedData.Date;
									syncedDatabaseEntries.Add ( syncedEntry );
									actualEntry++;;
								}
							}
							catch ( Exception )
							{
							}
						}
						
						XMLStore dbfile = new XMLStore ( );
						dbfile.InsertSyncEntries ( syncedDatabaseEntries );
						XMLStore.WriteDataBaseFile ( true );
						
						// repeat sync with remaining entries
						List<SingleSyncObject> remainingEntries = new List<SingleSyncObject> ( );
						// Recursion repeats until the server answers with success, error or fatal,
						// until the list is empty, or until an exception occurs. The total
						// returned adds the counts of this level and the deeper ones.
						for ( int i = numberOfSyncedEntries ; i < syncObjects.Count ; i++ )
						{
							remainingEntries.Add ( syncObjects[i] );
						}
						
						int numberOfSyncedEntries2 = AddWebWeaverCalendarEntries ( remainingEntries,currentLogin );
						return ( numberOfSyncedEntries + numberOfSyncedEntries2 );
					}
					else if ( response.GetParameterValueFromHashTable ( "result" ).ToString ( )=="RESUME" )
					{
						// first sync was successful, count entries
						int numberOfSyncedEntries = response.GetNumberOfOKCalledFunctions ( );
						string returnedEntry = string.Empty;
						int actualEntry = 0;
						
						List<SyncDataBaseEntry> syncedDatabaseEntries = new List<SyncDataBaseEntry> ( );
						
						// react to parameter entry, entry_1, entry_2....
						for ( int i = 0 ; i <= response.GetNumberOfReturnedParameters ( ) + 2 ; i++ )
						{
							try
							{
								string entryName = ( i == 0 ) ? "entry" : "entry_" + i.ToString ( );
								if ( response.GetParameterValueFromHashTable ( entryName ).GetType ( ) == typeof ( Hashtable ) )
								{
									returnedEntry = entryName;
									CalendarEntry pimEntryResponse = CalendarEntry.CreateCalendarEntry ( (Hashtable)response.GetParameterValueFromHashTable ( returnedEntry ) );
									
									// add id and time entry to database
									SyncDataBaseEntry syncedEntry = syncedEntries[actualEntry];
									syncedEntry.CreatedUserLogin = WebweaverConfiguration.username;
									syncedEntry.SyncItemType = SyncObjectType.CalendarEntry;
									syncedEntry.ServerLogin = currentLogin;
									syncedEntry.ServerEntryId = pimEntryResponse.EntryId.ToString ( );
									syncedEntry.ServerCreationTime = pimEntryResponse.CreatedData.Date;
									syncedEntry.ServerModificationTime = pimEntryResponse.ModifiedData.Date;
									syncedDatabaseEntries.Add ( syncedEntry );
									actualEntry++;;
								}
							}
							catch ( Exception )
							{
							}
						}
						
						XMLStore dbfile = new XMLStore ( );
						dbfile.InsertSyncEntries ( syncedDatabaseEntries );
						XMLStore.WriteDataBaseFile ( true );
						
						// repeat sync with remaining entries
						List<SingleSyncObject> remainingEntries = new List<SingleSyncObject> ( );
						for ( int i = syncedDatabaseEntries.Count ; i < syncObjects.Count ; i++ )
						{
							remainingEntries.Add ( syncObjects[i] );
						}
						
						int numberOfSyncedEntries2 = AddWebWeaverCalendarEntries ( remainingEntries,currentLogin );
						return ( syncedDatabaseEntries.Count + numberOfSyncedEntries2 );
					}
					else if ( response.GetParameterValueFromHashTable ( "result" ).ToString ( )=="ERROR" || response.GetParameterValueFromHashTable ( "result" ).ToString ( )=="FATAL" )
					{
						// An error answer shows the server's message, and the method then falls
						// through to return 0 for this level.
						MessageBox.Show ( WebweaverErrorMessages.GetErrorMessage ( (string)response.GetParameterValueFromHashTable ( "error" ) ), WebweaverResources.GetString ( "Messenger.ConnectionFailure.Title" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}
			}
			catch ( Exception )
			{
				// A failure while building, sending or parsing shows a connection error and
				// returns 0. Records already written to the database file by this call are kept.
				MessageBox.Show ( WebweaverResources.GetString ( "Admin.ConnectionFailure.Text" ), WebweaverResources.GetString ( "Admin.ConnectionFailure.Title" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			return 0;
		}

	    /// <summary>
	    /// Splits the list into slices of numberOfActualEntries items and sends each slice through
	    /// AddWebWeaverCalendarEntries, summing the counts. With 25 items and a slice size of 10,
	    /// the slices are items 0 to 9, 10 to 19, and the remaining 5. The slice size must be
	    /// positive; with zero, every slice is empty and start never advances. Write rights are
	    /// checked here once, and again inside each slice call.
	    /// </summary>
	    private int AddWebWeaverCalendarEntriesInParts ( List< SingleSyncObject > syncObjects, string Login )
		{
			if ( syncObjects.Count==0 )
			{
				return 0;
			}
			
			if ( !CheckWebWeaverRightsForWrite ( Login,"calendar" ) )
			{
				MessageBox.Show ( WebweaverResources.GetString ( "PimSync.MainSyncForm.NoRightForWebWeaverObjects.Text" ),WebweaverResources.GetString ( "PimSync.MainSyncForm.NoRightForWebWeaverObjects.Title" ),MessageBoxButtons.OK,MessageBoxIcon.Error );
				return 0;
			}
			
			int start = 0;
			int addedCalendarEntries = 0;
			int total = syncObjects.Count;
			
			try
			{
				while ( start < total )
				{
					List<SingleSyncObject> addingEntries = new List<SingleSyncObject> ( );
					// The last slice takes everything from start to the end whenever start plus
					// the slice size passes the last index.
					if ( start+numberOfActualEntries > syncObjects.Count - 1 )
					{
						addingEntries = syncObjects.GetRange ( start, syncObjects.Count-start );
					}
					else
					{
						addingEntries = syncObjects.GetRange ( start, numberOfActualEntries );
					}
					
					// Each slice is its own request, so RETRY or RESUME handling and the database
					// writes happen per slice. An exception stops the remaining slices and returns
					// the total reached so far.
					addedCalendarEntries += AddWebWeaverCalendarEntries ( addingEntries, Login );
					start += addingEntries.Count;
				}
			}
			catch ( Exception )
			{
			}
			
			return addedCalendarEntries;
		}
    }
}
