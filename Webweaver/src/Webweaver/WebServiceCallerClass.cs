using System;
using System.Collections;

namespace Webweaver
{
    public class WebServiceCallerClass
    {
        /// <summary>
        /// Stores the URL (https://server/Weaver/Service.asmx) of the Webservice.
        /// </summary>
        public static string WebServiceURL = null;

        public WebServiceCallerClass()
        {
        }

        /// <summary>
        /// Receives a webservice result string in PHP serialization format,
        /// which results from a call of a webservice function, and converts it into a String Array, which
        /// can be handled even by Inno Setup 5 Pascal Scripts.
        ///
        /// Warning: Time consuming function!
        /// </summary>
        /// <param name="FunctionHeader">A String Array in PHP serialization which contains the web server function
        /// at index 0 as well as its arguments in the follwing rows.</param>
        /// <returns>Returns the Function result as a String Array, which can be handled even
        /// by Inno Setup 5 Pascal Scripts.</returns>
        public string[][] RequestFunctionFromWebService( string[][][] FunctionHeader )
        {
            Object RawObject = new Object();
            www.zenlefen.de.WebWeaverService TheService = new www.zenlefen.de.WebWeaverService();
            TheService.Url = WebServiceURL;
            TheService.UserAgent = "WebWeaver Desktop " + MainForm.WebweaverConfiguration.ClientVersion + " (" +
                MainForm.WebweaverConfiguration.OSVersion + ")";
            RawObject = TheService.request( FunctionHeader );

            // ********** Instantiate Serializer *********************
            Conversive.PHPSerializationLibrary.Serializer TextObject =
                new Conversive.PHPSerializationLibrary.Serializer();

            // ********* Receive Resultstring as ArrayList Object ********
            ArrayList MyList = new ArrayList();
            MyList = (ArrayList)TextObject.Deserialize( RawObject.ToString() );

            // ********* Calc overall Hash Size ***********************
            int Size = 0;
            for( int i = 1; i <= MyList.Count; i++ )
            {
                Hashtable TempHash = (Hashtable)MyList[i - 1];
                Size = Size + TempHash.Count;
            }

            // ********** Change to proper Resultstring ***********
            string[][] Result = new string[Size][];
            int Index = 0;
            for( int k = 0; k <= MyList.Count - 1; k++ )
            {
                Hashtable MyHash = (Hashtable)MyList[k];
                foreach( DictionaryEntry Entry in MyHash )
                {
                    Result[Index] = new string[2];
                    Result[Index][0] = Entry.Key.ToString(); //write hash key at index 0
                    //Object Changes to a Hashtable
                    if( Entry.Value.ToString().Equals( "System.Collections.Hashtable" ) )
                    {
                        Hashtable EntryHash = (Hashtable)Entry.Value;
                        foreach( DictionaryEntry HashEntry in EntryHash )
                        {
                            if( Result[Index][1] == null )
                            {
                                //object Hashtable very deep, max 2 hash steps handled! so just return value type!
                                if( HashEntry.ToString().Equals( "System.Collections.Hashtable" ) )
                                {
                                    Result[Index][1] = Result[Index][1];
                                }
                                else
                                {
                                    Result[Index][1] = HashEntry.Key + "#" + HashEntry.Value;
                                }
                            }
                            else
                            {
                                //object Hashtable very deep, max 2 hash steps handled! so just return value type!
                                Result[Index][1] = Result[Index][1] + "#" + HashEntry.Key + "#" + HashEntry.Value;
                            }
                        }//foreach
                    }
                    //Object changes to a Array List
                    else if( Entry.Value.ToString().Equals( "System.Collections.ArrayList" ) )
                    {
                        ArrayList EntryList = (ArrayList)Entry.Value;
                        for( int j = 0; j <= EntryList.Count - 1; j++ )
                        {
                            if( EntryList[j].ToString().Equals( "System.Collections.Hashtable" ) )
                            {
                                Hashtable EntryHash = (Hashtable)EntryList[j];
                                foreach( DictionaryEntry HashEntry in EntryHash )
                                {
                                    //Array List Hashtable into a hashtable
                                    if( Result[Index][1] == null )
                                    {
                                        if( HashEntry.Value.ToString().Equals( "System.Collections.Hashtable" ) )
                                        {
                                            Result[Index][1] = Result[Index][1] + HashEntry.Key + "%";
                                            Hashtable EntryHash2 = (Hashtable)HashEntry.Value;
                                            foreach( DictionaryEntry HashEntry2 in EntryHash2 )
                                            {
                                                Result[Index][1] = Result[Index][1] + HashEntry2.Key + "§" +
                                                    HashEntry2.Value + "§";
                                            }
                                        }
                                        else
                                        {
                                            Result[Index][1] = HashEntry.Key + "%" + HashEntry.Value;
                                        }
                                    }

                                        //Array List Hashtable into a hashtable
                                    else if( Result[Index][1].EndsWith( "#" ) )
                                    {
                                        if( HashEntry.Value.ToString().Equals( "System.Collections.Hashtable" ) )
                                        {
                                            Result[Index][1] = Result[Index][1] + "%" + HashEntry.Key + "°";
                                            Hashtable EntryHash2 = (Hashtable)HashEntry.Value;
                                            foreach( DictionaryEntry HashEntry2 in EntryHash2 )
                                            {
                                                Result[Index][1] = Result[Index][1] + HashEntry2.Key + "§" +
                                                    HashEntry2.Value + "§";
                                            }
                                        }
                                        else
                                        {
                                            Result[Index][1] = Result[Index][1] + HashEntry.Key + "%" + HashEntry.Value;
                                        }
                                    }
                                    else
                                    {
                                        //into array list
                                        if( HashEntry.Value.ToString().Equals( "System.Collections.Hashtable" ) )
                                        {
                                            Result[Index][1] = Result[Index][1] + "%";
                                            Hashtable EntryHash2 = (Hashtable)HashEntry.Value;
                                            foreach( DictionaryEntry HashEntry2 in EntryHash2 )
                                            {
                                                Result[Index][1] = Result[Index][1] + HashEntry2.Key + "§" +
                                                    HashEntry2.Value;
                                            }
                                        }
                                        else
                                        {
                                            Result[Index][1] = Result[Index][1] + "%" + HashEntry.Key + "%" +
                                                HashEntry.Value;
                                        }
                                    }
                                } //foreach ArrayList Entry
                            } //array List Hash
                            else
                            {
                                Result[Index][1] = Result[Index][1] + EntryList[j] + "#";
                            }
                            if( j != EntryList.Count - 1 )
                            {
                                Result[Index][1] = Result[Index][1] + "#"; //To diffrentiate to '#' inside HashTable
                            }
                        } //for
                    } //end ArrayList
                    else
                    {
                        Result[Index][1] = Entry.Value.ToString();
                    }

                    //DEBUG File
                    if( MainForm.DebugMode == true )
                    {
                        try
                        {
                            System.IO.File.AppendAllText( "debug.txt", Index + ":  " + Result[Index][0] + "      " +
                                Result[Index][1] + "\n\n" );
                        }
                        catch( Exception ) {}
                    }

                    Index = Index + 1;
                } //End Foreach
            } //End for
            return Result;
        } //RequestFunctionFromWebService

        /// <summary>
        /// Sends a web service request to the webserver. It then receives an ArrayList from the webserver,
        /// which is serialized in PHP format. This PHP serialized object is deserialized and stored as a
        /// Hashtable. The Hashtable Is then passed back to the caller function.
        /// </summary>
        /// <param name="FunctionHeader">FunctionHeader Holds the Webserver function name at index 0 as well
        /// as its arguments (if needed).</param>
        /// <returns>The Function Request Result stored as a Hashtable.</returns>
        public object RequestFunctionFromWebServiceResultObject( string[][][] FunctionHeader )
        {
            try
            {
                if( MainForm.DebugMode == true )
                {
                    try
                    {
                        System.IO.File.AppendAllText( "debug.txt",
                            "\n\n========================================================================================================\n" );
                    }
                    catch( Exception )
                    {
                        WebweaverResourcesClass Resources = new WebweaverResourcesClass( typeof( MainForm ) );
                        System.Windows.Forms.MessageBox.Show(
                            Resources.GetString( "Desktop.WebServiceCallerClass.DebugFailure.Text" ),
                            Resources.GetString( "Desktop.WebServiceCallerClass.DebugFailure.Title" ),
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
                    }
                }
            
                // ***** Create Webservice interface Object and Define Submission Protocol **********
                www.zenlefen.de.WebWeaverService TheService = new www.zenlefen.de.WebWeaverService();
                TheService.Url = WebServiceURL;
                // ***** No Internet Expolorer Proxy Settings used
                if( MainForm.WebweaverConfiguration.UseInternetExplorerProxySettings == false )
                {
                    // ***** Use no Proxy
                    if( MainForm.WebweaverConfiguration.UseNoProxyServer == true )
                    {
                        System.Net.WebProxy MyProxyObject = new System.Net.WebProxy();
                        TheService.Proxy = MyProxyObject;
                    }
                    //***** Use Proxy
                    else
                    {
                        string URL = MainForm.WebweaverConfiguration.ProxyServerURL;
                        if( URL.ToLower().StartsWith( "http://" ) == true )
                            URL = URL.Remove( 0, 7 );
                        int Port = Convert.ToInt32( MainForm.WebweaverConfiguration.ProxyServerPort );
                        System.Net.WebProxy MyProxyObject = new System.Net.WebProxy( URL, Port );
                        //***** Use Windows authentication for proxy server
                        if( MainForm.WebweaverConfiguration.UseWindowsAuthentificationForProxyServer == true )
                        {
                            MyProxyObject.Credentials = System.Net.CredentialCache.DefaultCredentials;
                            TheService.Proxy = MyProxyObject;
                        }
                        //***** Use Login Data for proxy server
                        else if( ( MainForm.WebweaverConfiguration.ProxyServerLogin != "" ) &&
                            ( MainForm.WebweaverConfiguration.ProxyServerPassword != "" ) )
                        {
                            MyProxyObject.UseDefaultCredentials = false;
                            MyProxyObject.Credentials = new System.Net.NetworkCredential(
                                MainForm.WebweaverConfiguration.ProxyServerLogin,
                                MainForm.WebweaverConfiguration.ProxyServerPassword );
                            TheService.Proxy = MyProxyObject;
                        }
                        else
                        {
                            TheService.Proxy = MyProxyObject;
                        }
                    }
                }
                //***** Do not change Useragent, because of web weavers webserver Statistics
                TheService.UserAgent = "WebWeaver Desktop " + MainForm.WebweaverConfiguration.ClientVersion + " (" +
                    MainForm.WebweaverConfiguration.OSVersion + ")";

                // ********** Setup the PHP serialized ArrayList entry point ***************
                Object RawObject = new Object();

                // Get the PHP serialized ArrayList from the Webserver as String ******************  
                RawObject = TheService.request( FunctionHeader );

                // ********** Instantiate Serializer *********************
                Conversive.PHPSerializationLibrary.Serializer TextObject =
                    new Conversive.PHPSerializationLibrary.Serializer();

                // ********* Deserialize to simple ArrayList with Hashtable Object Array inside ********
                ArrayList MyList = new ArrayList();
                MyList = (ArrayList)TextObject.Deserialize( RawObject.ToString() );

                // ********* Calc overall Hash Size ***********************
                int HashSize = 0;
                Hashtable HashEntryPointer = new Hashtable();
                Hashtable Result = null;
                int DoubleKeysIndex = 1;
                for( int i = 1; i <= MyList.Count; i++ )
                {
                    // of each Entry (Javascript Variable) ******************   
                    Result = (Hashtable)MyList[i - 1];
                    HashSize = HashSize + Result.Count;

                    //************************************
                    //                                   *
                    // ********* Handle all Arrays here!!! ********           *
                    //                                   *
                    //************************************

                    foreach( DictionaryEntry Entry in Result )
                    {
                        object DataObject = HandleEntry( Entry.Value );
                        string NewEntryKey = Entry.Key.ToString();
                        // make duplicates unique
                        if( HashEntryPointer.ContainsKey( NewEntryKey ) )
                        {
                            NewEntryKey = NewEntryKey + "_" + DoubleKeysIndex;
                            HashEntryPointer.Add( NewEntryKey.ToString(), DataObject );
                            DoubleKeysIndex = DoubleKeysIndex + 1;
                        }
                        else
                        {
                            HashEntryPointer.Add( NewEntryKey.ToString(), DataObject );
                        }
                        // Debug Log
                        if( MainForm.DebugMode == true )
                        {
                            try
                            {
                                System.IO.File.AppendAllText( "debug.txt",
                                    NewEntryKey + " = " + DataObject.ToString() +
                                    "\n" );
                            }
                            catch( Exception )
                            {
                                WebweaverResourcesClass Resources = new WebweaverResourcesClass( typeof( MainForm ) );
                                System.Windows.Forms.MessageBox.Show(
                                    Resources.GetString( "Desktop.WebServiceCallerClass.DebugFailure.Text" ),
                                    Resources.GetString( "Desktop.WebServiceCallerClass.DebugFailure.Title" ),
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Hand );
                            }
                        }
                    } //For each Entry
                } //For each Entry
                return Result = HashEntryPointer;
            } //Try
            catch( Exception ex )
            {
                throw ex;
            }
        }

        #region Handle specific entry
        /// <summary>
        /// Receives a data entry, which was of type Hashtable, ArrayList or another standard type, and
        /// determines which type this entry has. According to its type, it is handled correctly by casting
        /// it to this type and finally it returns it.
        /// </summary>
        /// <param name="Entry">Any parameter.</param>
        /// <returns>Returns a cast object of type object.</returns>
        private object HandleEntry( object Entry )
        {
            //********* Object is NULL  **********
            if( Entry == null )
            {
                object Temp = "null";
                return Temp;
            }
            //********* Object is Hash Table  **********
            if( Entry.ToString().Equals( "System.Collections.Hashtable" ) )
            {
                Hashtable Temp = (Hashtable)Entry;
                Hashtable Temp2 = new Hashtable();
                int DoubleKeysIndex = 1;
                foreach( DictionaryEntry Element in Temp )
                {
                    object Data = HandleEntry( Element.Value );
                    object Key = Element.Key;

                    // make double keys unique
                    if( Temp2.ContainsKey( Key ) )
                    {
                        Key = Key.ToString() + "_" + DoubleKeysIndex;
                        DoubleKeysIndex = DoubleKeysIndex + 1;

                        // ********* Handle Empty or Null Hash Entries ************
                        if( Data == null )
                        {
                            Data = "null";
                            Temp2.Add( Key, Data );
                        }
                        else
                        {
                            // ********* Handle Empty like Collections, Strings, Int or Boolean  ************
                            Temp2.Add( Key, HandleEntry( Data ) );
                        }
                    }
                    else
                    {
                        // ********* Handle Empty or Null Hash Entries ************
                        if( Data == null )
                        {
                            Data = "null";
                            Temp2.Add( Key, Data );
                        }
                        else
                        {
                            // ********* Handle Empty like Collections, Strings, Int or Boolean  ************
                            Temp2.Add( Key, Data );
                        }
                    }
                    //Debug
                    if( MainForm.DebugMode == true )
                    {
                        try
                        {
                            System.IO.File.AppendAllText( "debug.txt", "     " + Key + "    " + Data + "\n" );
                        }
                        catch( Exception )
                        {
                            WebweaverResourcesClass Resources = new WebweaverResourcesClass( typeof( MainForm ) );
                            System.Windows.Forms.MessageBox.Show(
                                Resources.GetString( "Desktop.WebServiceCallerClass.DebugFailure.Text" ),
                                Resources.GetString( "Desktop.WebServiceCallerClass.DebugFailure.Title" ),
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
                        }
                    }
                }
                return Temp2;
            }
            //********* Object is Collection  **********
            if( Entry.ToString().Equals( "System.Collections.ArrayList" ) )
            {
                ArrayList Temp = (ArrayList)Entry;
                ArrayList Temp2 = new ArrayList( Temp.Count );
                for( int i = 0; i <= Temp.Count - 1; i++ )
                {
                    object Item = Temp[i];
                    if( MainForm.DebugMode == true )
                    {
                        try
                        {
                            System.IO.File.AppendAllText( "debug.txt", "     " + Item + "\n" );
                        }
                        catch( Exception )
                        {
                            WebweaverResourcesClass Resources = new WebweaverResourcesClass( typeof( MainForm ) );
                            System.Windows.Forms.MessageBox.Show(
                                Resources.GetString( "Desktop.WebServiceCallerClass.DebugFailure.Text" ),
                                Resources.GetString( "Desktop.WebServiceCallerClass.DebugFailure.Title" ),
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
                        }
                    }
                    Temp2.Add( HandleEntry( Item ) );
                }
                return Temp2;
            }
            //********* Object is Integer  **********
            int Temp3 = 0;
            if( Entry.GetType().Equals( ( (object)Temp3 ).GetType() ) )
            {
                Temp3 = Convert.ToInt32( Entry );
                return Temp3;
            }
            //********* Object is Long  **********
            long Temp4 = 0;
            if( Entry.GetType().Equals( ( (object)Temp4 ).GetType() ) )
            {
                Temp4 = Convert.ToInt64( Entry );
                return Temp4;
            }
            //********* Object is String  **********
            string Temp5 = "";
            if( Entry.GetType().Equals( Temp5.GetType() ) )
            {
                Temp5 = Convert.ToString( Entry );
                return Temp5;
            }
            //********* Object is Double  **********
            double Temp7 = 0;
            if( Entry.GetType().Equals( ( (object)Temp7 ).GetType() ) )
            {
                Temp7 = Convert.ToDouble( Entry );
                return Temp7;
            }
            //********* Object is Boolean  **********
            bool Temp6 = false;
            if( Entry.GetType().Equals( ( (object)Temp6 ).GetType() ) )
            {
                Temp6 = Convert.ToBoolean( Entry );
                return Temp6;
            }
            //********* Undefined Type is an error  *********
            return null;
        }
        #endregion
    }
}
