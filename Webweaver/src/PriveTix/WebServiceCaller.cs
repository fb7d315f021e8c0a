/*
 * Calls two remote web services and turns their answers into .NET collections.
 * GetRemoteInformationService passes an address to a lookup service's get_responsible_host call.
 * It stores the lookup service URL in the static WebServiceURL.
 * RequestFunctionFromWebServiceResultObject then uses that field as its endpoint, and
 * CheckCertificate reads it to match server certificates. The request method sends a nested string
 * array and deserializes the returned string. It groups each returned table under its "method"
 * value in resultHashList and flattens all pairs into resultHashTable, normalizing values through
 * the recursive HandleEntry.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Windows.Forms;
using System.Web.Services;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Conversive.PHPSerializationLibrary;
using MideTec;

namespace PriveTix
{
    /// <summary>
    /// Web service caller class. Stores the results request from server
    /// </summary>
    public class WebServiceCaller
    {
        /// <summary>
        /// Gets or sets the resultarraylist
        /// </summary>
        public ArrayList ResultArrayList { get; set; }

        /// <summary>
        /// Webpage (List of urls) resulthashlist
        /// </summary>
        public Hashtable resultHashList = new Hashtable();

        /// <summary>
        /// Webpage (List of urls) resulthashtable
        /// </summary>
        public Hashtable resultHashTable = new Hashtable();
        
        /// <summary>
        /// The webservice URL
        /// </summary>
        public static string WebServiceURL;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebServiceCaller"/> class - default entry-point
        /// </summary>
        public WebServiceCaller() {
        }

        /// <summary>
        /// Certificate callback: rejects any chain or name error the framework reports, then
        /// reduces WebServiceURL to its last two host labels and accepts the certificate only if
        /// its Subject contains that text. It reads the static URL at validation time, not the
        /// address of the connection being checked.
        /// </summary>
        private static bool CheckCertificate(Object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            if (error != SslPolicyErrors.None)
            {
                return false;
            }
            string onlineHostname = WebServiceURL.ToLower().Trim();
            onlineHostname = onlineHostname.Replace("https://", string.Empty);
            onlineHostname = onlineHostname.Replace("http://", string.Empty);
            onlineHostname = onlineHostname.Remove(onlineHostname.IndexOf("/"));
            // Drops the leading label until only one dot remains, so "a.b.example.com" becomes
            // "example.com"; a host with no dot or one dot is left as is.
            while (onlineHostname.IndexOf('.') != onlineHostname.LastIndexOf('.')) {
                onlineHostname = onlineHostname.Substring(onlineHostname.IndexOf('.') + 1);
            }
            // This is a plain substring test on the Subject string, so any subject containing the
            // two-label name passes.
            return cert.Subject.Contains(onlineHostname);
        }

        /// <summary>
        /// Gets the remote information service
        /// </summary>
        /// <param name="parameterName">Name of the parameter</param>
        /// <param name="parameterValue">The parameter value.</param>
        /// <returns>string</returns>
        public string GetRemoteInformationService(string parameterName, string parameterValue)
        {
            // Only parameterName "host" is handled; any other name returns an empty string. Any
            // exception, including one from a parameterValue without "@", is shown in a message
            // box and also yields an empty string.
            try
            {
                if (parameterName == "host")
                {
                    string lookupHostname = "info" + parameterValue.Substring(parameterValue.IndexOf("@"));
                    // A cache hit returns before WebServiceURL is changed; this method only reads
                    // the cache and never adds an answer to it.
                    if (WebweaverConfigurationClass.remoteHostCache.ContainsKey(lookupHostname))
                    {
                        return WebweaverConfigurationClass.remoteHostCache[lookupHostname];
                    }
                    var ws = new Zenrenia.de.zenrenia.fork.ZenreNiaService();

                    // Address of the lookup service (setting ForkLookupURL in webweaver.xml), to make sure the lookup DNS entries are resolved
                    ws.Url = WebServiceURL = WebweaverConfigurationClass.ForkLookupURL;
                    // The handler is added to the process-wide ServicePointManager on every cache
                    // miss, so each call adds one more copy; CheckCertificate now matches against
                    // the lookup URL just stored.
                    ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(CheckCertificate);
                    ws.UserAgent = string.Format("ZenreNia Desktop {0} ({1})", WebweaverConfigurationClass.clientVersion, WebweaverConfigurationClass.osVersion);
                    ws.EnableDecompression = true;

                    // A proxy is set here only when both the no-proxy and Internet Explorer
                    // options are off; otherwise the client keeps its default proxy, unlike the
                    // request method, which sets an empty WebProxy for the no-proxy case.
                    if ((WebweaverConfigurationClass.UseNoProxyServer == false) && (WebweaverConfigurationClass.UseInternetExplorerProxySettings == false))
                    {
                        string proxyServerURL = WebweaverConfigurationClass.proxyServerURL;
                        int proxyServerPort = WebweaverConfigurationClass.proxyServerPort;

                        // delete http://
                        if (proxyServerURL.ToLower().StartsWith("http://"))
                        {
                            proxyServerURL = proxyServerURL.Remove(0, 7);
                        }

                        ws.Proxy = new WebProxy(proxyServerURL, proxyServerPort);

                        // test if windows credential is used
                        if (WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer == true)
                        {
                            // Windows authentication takes precedence; login and password are used
                            // only when both are non-empty, and with neither the proxy is used
                            // without credentials.
                            ws.Proxy.Credentials = CredentialCache.DefaultCredentials;
                        }
                        else if (string.IsNullOrEmpty(WebweaverConfigurationClass.proxyServerLogin) == false && string.IsNullOrEmpty(WebweaverConfigurationClass.proxyServerPassword) == false)
                        {
                            ws.UseDefaultCredentials = false;
                            ws.Proxy.Credentials = new NetworkCredential(WebweaverConfigurationClass.proxyServerLogin, WebweaverConfigurationClass.proxyServerPassword);
                        }
                    }

                    // The remote answer is returned without being stored in remoteHostCache.
                    return ws.get_responsible_host(parameterValue);
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc.Message + Environment.NewLine + exc.StackTrace);
                MessageBox.Show(WebweaverResources.GetString("Zenrenia.ConfigurationClass.RemoteInformationCannotRetrieved.Text") + Environment.NewLine + exc.Message + Environment.NewLine + exc.StackTrace, WebweaverResources.GetString("Zenrenia.ConfigurationClass.RemoteInformationCannotRetrieved.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }
        }

        /// <summary>
        /// Sends a request to the global webservice with the given function header and returns the result as Hashtable
        /// </summary>
        /// <param name="functionHeader">The function header</param>
        public object RequestFunctionFromWebServiceResultObject(string[][][] functionHeader)
        {
            // Resets all three result holders first, so results from a previous call never mix
            // with this one; ResultArrayList stays empty unless the response is a list.
            ResultArrayList = new ArrayList();
            resultHashList.Clear();
            resultHashTable.Clear();
            try
            {
                // In debug mode a separator line is appended to debug.txt in the current working
                // directory; a write failure shows a message box, but the request still goes
                // ahead.
                if (WebweaverConfigurationClass.DebugMode) {
                    try {
                        File.AppendAllText("debug.txt",  Environment.NewLine + Environment.NewLine + "========================================================================================================" + Environment.NewLine);
                    } catch (Exception exc) {
                        Debug.WriteLine(exc.Message + Environment.NewLine + exc.StackTrace);
                        MessageBox.Show(WebweaverResources.GetString("Desktop.WebServiceCallerClass.DebugFailure.Text"), WebweaverResources.GetString("Desktop.WebServiceCallerClass.DebugFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                var ws = new Zenrenia.de.ww3_dev.www.ZenreNiaService();

                // Uses whatever the static WebServiceURL holds at this moment, which may be the
                // lookup URL stored by GetRemoteInformationService.
                ws.Url = WebServiceURL;

                // Added on every call to the process-wide ServicePointManager, so handlers
                // accumulate and apply to all HTTPS connections of the process.
                ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(CheckCertificate);
                ws.EnableDecompression = true;

                // With Internet Explorer settings on, no proxy is assigned and the client keeps
                // its default; the empty WebProxy, having no address, sends requests directly.
                if (WebweaverConfigurationClass.UseInternetExplorerProxySettings == false)
                {
                    if (WebweaverConfigurationClass.UseNoProxyServer)
                    {
                        WebProxy noProxySettings = new WebProxy();
                        ws.Proxy = noProxySettings;
                    }
                    else
                    {
                        string proxyServerURL = WebweaverConfigurationClass.proxyServerURL;

                        // delete http://
                        if (proxyServerURL.ToLower().StartsWith("http://"))
                        {
                            proxyServerURL = proxyServerURL.Remove(0, 7);
                        }

                        int proxyServerPort = WebweaverConfigurationClass.proxyServerPort;
                        WebProxy psettings = new WebProxy(proxyServerURL, proxyServerPort);

                        // test if windows credential is used
                        if (WebweaverConfigurationClass.UseWindowsAuthentificationForProxyServer == true)
                        {
                            // All three branches assign psettings to ws.Proxy; they differ only in
                            // credentials, and the last one uses the proxy without any.
                            psettings.Credentials = CredentialCache.DefaultCredentials;
                            ws.Proxy = psettings;
                        }
                        else if (!string.IsNullOrEmpty(WebweaverConfigurationClass.proxyServerLogin) && !string.IsNullOrEmpty(WebweaverConfigurationClass.proxyServerPassword))
                        {
                            psettings.UseDefaultCredentials = false;
                            psettings.Credentials = new NetworkCredential(WebweaverConfigurationClass.proxyServerLogin, WebweaverConfigurationClass.proxyServerPassword);
                            ws.Proxy = psettings;
                        }
                        else
                        {
                            ws.Proxy = psettings;
                        }
                    }
                }
                ws.UserAgent = string.Format("ZenreNia Desktop {0} ({1})", WebweaverConfigurationClass.clientVersion, WebweaverConfigurationClass.osVersion);

                // submit request
                Serializer s = new Serializer();

                // The service answer is cast to string and deserialized; a null result makes
                // GetType throw, and the outer catch logs and rethrows that exception.
                object rObj = s.Deserialize((string)ws.request(functionHeader));
                // A list goes to ResultArrayList for flattening below. A table replaces
                // resultHashTable and, since the list is still empty, is returned unchanged. Any
                // other type yields an empty table.
                if (rObj.GetType() == typeof(ArrayList))
                {
                    ResultArrayList = (ArrayList)rObj;
                }
                else if (rObj.GetType() == typeof(Hashtable))
                {
                    resultHashTable = (Hashtable)rObj;
                }

                // count is one suffix counter shared by every key and every item, so suffixes are
                // not numbered per key.
                int count = 1;
                int allsubResultsCount = 0;
                for (int arrayListIndex = 0; arrayListIndex < ResultArrayList.Count; arrayListIndex++)
                {
                    // List items that are not tables are skipped.
                    if (ResultArrayList[arrayListIndex].GetType() == typeof(Hashtable))
                    {
                        Hashtable importantResults = (Hashtable)ResultArrayList[arrayListIndex];
                        // Add only the subresult's on the same level as the newssitemap documents
                        // e.g. @function , sitemap , news , stock , etc
                        int identifier = 0;
                        if (importantResults.ContainsKey("method"))
                        {
                            // Duplicate method names get _1, _2 and so on: two items with method
                            // "news" are stored as "news" and "news_1". The loop stops at the
                            // first free suffix.
                            if (resultHashList.ContainsKey(importantResults["method"]))
                            {
                                string key = (string)importantResults["method"];
                                while (resultHashList.ContainsKey(key))
                                {
                                    identifier = identifier + 1;
                                    key = importantResults["method"] + "_" + identifier;
                                }
                                resultHashList.Add(importantResults["method"] + "_" + identifier, importantResults);
                            }
                            else
                            {
                                resultHashList.Add(importantResults["method"], importantResults);
                            }
                        }
                        else
                        {
                            // Items without a "method" key all use the key "result", so a second
                            // such item makes Add throw ArgumentException, which the outer catch
                            // rethrows.
                            resultHashList.Add("result", importantResults);
                        }

                        allsubResultsCount = allsubResultsCount + importantResults.Count;

                        // convert all key value pairs to a flat list key = value
                        IDictionaryEnumerator enumImportantResults = importantResults.GetEnumerator();
                        while (enumImportantResults.MoveNext())
                        {
                            object entryvalue = HandleEntry(enumImportantResults.Value);
                            string entrykey = enumImportantResults.Key.ToString();

                            // before we add the entry, check if the key already exists. If so, add a incrementor to it
                            if (resultHashTable.ContainsKey(entrykey))
                            {
                                entrykey = entrykey + "_" + count;
                                resultHashTable.Add(entrykey, entryvalue);
                                count = count + 1;
                            }
                            else
                            {
                                resultHashTable.Add(entrykey, entryvalue);
                            }

                            if (WebweaverConfigurationClass.DebugMode)
                            {
                                try
                                {
                                    // A null returned by HandleEntry for an unsupported type makes
                                    // ToString throw here; the catch only writes the error to the
                                    // debug output.
                                    File.AppendAllText("debug.txt", entrykey + " = " + entryvalue.ToString() + Environment.NewLine);
                                }
                                catch (Exception exc)
                                {
                                    Debug.WriteLine(exc.Message + Environment.NewLine + exc.StackTrace);
                                }
                            }
                        }
                    }
                }
                return resultHashTable;
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc.Message + Environment.NewLine + exc.StackTrace);
                // Rethrows after logging, so callers see the failure; unlike the lookup method,
                // nothing is shown to the user.
                throw exc;
            }
        }

        /// <summary>
        /// Resolves the entry and returns it as object
        /// </summary>
        /// <param name="entry">The entry value.</param>
        /// <returns>object containing the entry</returns>
        private object HandleEntry(object entry)
        {
            // if the given entry is null or has no value we return
            if (entry == null)
            {
                // A null entry becomes the string "null" rather than null.
                return "null";
            }

            // if the given entry is of type Hashtable - which is an array, we add each element to a Hashtable
            else if (entry.GetType() == typeof(Hashtable))
            {
                // Tables are copied key by key into a new Hashtable with each value normalized
                // recursively, so nested tables and lists of any depth are rebuilt.
                Hashtable leavesList = (Hashtable)entry;
                Hashtable completeList = new Hashtable();
                int count = 1;
                IDictionaryEnumerator leafsEnumerator = leavesList.GetEnumerator();
                while (leafsEnumerator.MoveNext())
                {
                    // identify if this entry is a node or a leaf
                    object entryvalue = HandleEntry(leafsEnumerator.Value);
                    object entrykey = leafsEnumerator.Key;
                    if (completeList.ContainsKey(entrykey))
                    {
                        entrykey = entrykey.ToString() + "_" + count;
                        count = count + 1;
                        // A null from the recursive call means an unsupported value type, and it
                        // is stored as the string "null".
                        if (entryvalue == null)
                        {
                            entryvalue = "null";
                            completeList.Add(entrykey, entryvalue);
                        }
                        else
                        {
                            completeList.Add(entrykey, HandleEntry(entryvalue));
                        }
                    }
                    else
                    {
                        if (entryvalue == null)
                        {
                            entryvalue = "null";
                            completeList.Add(entrykey, entryvalue);
                        }
                        else
                        {
                            completeList.Add(entrykey, entryvalue);
                        }
                    }
                    if (WebweaverConfigurationClass.DebugMode)
                    {
                        try
                        {
                            // Each pair is logged indented by five spaces under the entry being
                            // flattened.
                            File.AppendAllText("debug.txt", "     " + entrykey.ToString() + "    " + entryvalue.ToString() + Environment.NewLine);
                        }
                        catch (Exception exc)
                        {
                            Debug.WriteLine(exc.Message + Environment.NewLine + exc.StackTrace);
                            MessageBox.Show(WebweaverResources.GetString("Desktop.WebServiceCallerClass.DebugFailure.Text"), WebweaverResources.GetString("Desktop.WebServiceCallerClass.DebugFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }

                return completeList;
            }
            else if (entry.GetType() == typeof(ArrayList))
            {
                ArrayList arrayList = (ArrayList)entry;
                // Lists are rebuilt in the same order with each item normalized; a null from
                // HandleEntry stays null here, unlike in the table branch.
                ArrayList newArrayList = new ArrayList(arrayList.Count);
                foreach (object item in arrayList)
                {
                    if (WebweaverConfigurationClass.DebugMode)
                    {
                        try
                        {
                            File.AppendAllText("debug.txt", "     " + item.ToString() + Environment.NewLine);
                        }
                        catch (Exception exc)
                        {
                            Debug.WriteLine(exc.Message + Environment.NewLine + exc.StackTrace);
                            MessageBox.Show(WebweaverResources.GetString("Desktop.WebServiceCallerClass.DebugFailure.Text"), WebweaverResources.GetString("Desktop.WebServiceCallerClass.DebugFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    newArrayList.Add(HandleEntry(item));
                }
                return newArrayList;
            }
            else if (entry is int)
            {
                // The int, long, string, double and bool branches return the same value with the
                // same type.
                return Convert.ToInt32(entry);
            }
            else if (entry is long)
            {
                return Convert.ToInt64(entry);
            }
            else if (entry is string)
            {
                return Convert.ToString(entry);
            }
            else if (entry is double)
            {
                return Convert.ToDouble(entry);
            }
            else if (entry is bool)
            {
                return Convert.ToBoolean(entry);
            }
            else
            {
                // Any other type, such as float or decimal, returns null, which the table branch
                // turns into the string "null".
                return null;
            }
        }
    }
}
