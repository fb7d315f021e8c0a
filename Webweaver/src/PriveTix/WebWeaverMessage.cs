/*
 * Holds per-login quota data returned by a web service and turns service responses into values the
 * client acts on. GetActualQuotas sends a session, options, focus and state request, reads the
 * reply through HandleWebWeaverWebServiceResponse, and builds a QuotaEntry from it. AddSetQuota
 * writes entries into the static QuotaEntryData.QuotaList.
 * MessageData.CheckIsProxyAndFallbackDisabled reads that list to decide whether a transfer for a
 * login must be blocked; it then shows a message box at once or queues the message in a static
 * list. Both static collections are shared by the whole process and keyed or filled without
 * locking.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using MideTec;


namespace PriveTix
{
    /// <summary>
    /// Process-wide store of the latest QuotaEntry per login, keyed by the login string that
    /// callers pass to AddSetQuota and CheckIsProxyAndFallbackDisabled.
    /// </summary>
    public class QuotaEntryData
    {
        public static Dictionary<string, QuotaEntry> QuotaList { get => quotaList; set => quotaList = value; }

        private static Dictionary<string, QuotaEntry> quotaList = new Dictionary<string, QuotaEntry>();
    }

    /// <summary>
    /// Wraps one web service reply in one of three shapes. The GetParameterValue and
    /// GetParameterObject accessors read only the jagged array, and the FromHashTable accessors
    /// read only the Hashtable, so callers must pick accessors that match the constructor they
    /// used.
    /// </summary>
    public class HandleWebWeaverWebServiceResponse
    {
        /// <summary>
        /// Rows of [name, value]; only elements 0 and 1 of each row are read.
        /// </summary>
        private string[][] WebServiceResponse;

        private Hashtable webServiceResponseHashtable;

        private Dictionary<string, string> webServiceResponseDictionary;



        public HandleWebWeaverWebServiceResponse(string[][] response)
        {
            this.WebServiceResponse = response;
        }

        public HandleWebWeaverWebServiceResponse(Hashtable response)
        {
            this.webServiceResponseHashtable = response;
        }

        public HandleWebWeaverWebServiceResponse(Dictionary<string, string> response)
        {
            this.webServiceResponseDictionary = response;
        }

        /// <summary>
        /// Takes the object that WebServiceCaller.RequestFunctionFromWebServiceResultObject returns.
        /// </summary>
        public HandleWebWeaverWebServiceResponse(object response)
        {
            this.webServiceResponseHashtable = response as Hashtable;
            this.WebServiceResponse = response as string[][];
        }

        public string GetParameterValue(string parameterName)
        {
            // For "result", the method returns "0" if any row named "result" has the value "0",
            // and "1" otherwise, even when no such row exists.
            if(parameterName == "result")
            {
                for (int i = 0; i < this.WebServiceResponse.Length; i++)
                {
                    if (this.WebServiceResponse[i][0] == parameterName && this.WebServiceResponse[i][1] == "0")
                    {
                        return "0";
                    }
                }
                return "1";
            }
            // Other names return the value of the first matching row, or an empty string when none
            // matches.
            for (int i = 0; i < this.WebServiceResponse.Length; i++)
            {
                if (this.WebServiceResponse[i][0] == parameterName)
                {
                    return this.WebServiceResponse[i][1];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same lookup as GetParameterValue but without the special result handling, and it returns
        /// null instead of an empty string when nothing matches.
        /// </summary>
        public object GetParameterObject(string parameterName)
        {
            for (int i = 0; i < this.WebServiceResponse.Length; i++)
            {
                if (this.WebServiceResponse[i][0] == parameterName)
                {
                    return this.WebServiceResponse[i][1];
                }
            }
            return null;
        }

        public int GetNumberOfReturnedParameters()
        {
            // The array is checked first, then the Hashtable; the dictionary count is used only
            // when both are null.
            if (WebServiceResponse != null)
                return this.WebServiceResponse.Length;
            else if (this.webServiceResponseHashtable != null)
                return this.webServiceResponseHashtable.Count;
            else
                return this.webServiceResponseDictionary.Count;
        }

        /// <summary>
        /// Splits Input on '#', '%' or '§' for Level 1, 2 or 3 and pairs consecutive parts. For
        /// example, "a#1#b#2#c" splits into 5 parts, giving 5/2 = 2 pairs [a,1] and [b,2]; the
        /// unpaired trailing "c" is dropped. Any other Level returns null, and the instance's
        /// stored response is not used.
        /// </summary>
        public string[][] HandleWebWeaverResponseHashArray(string Input, int Level)
        {
            if (Level == 1)
            {
                string[] parts = Input.Split('#');
                string[][] pairs = new string[parts.Length / 2][];
                int partIndex = 0;
                int lastPairIndex = parts.Length / 2 - 1;
                for (int i = 0; i <= lastPairIndex; i++)
                {
                    pairs[i] = new string[]
                    {
                                parts[partIndex],
                                parts[checked(partIndex + 1)]
                    };
                    partIndex = checked(partIndex + 2);
                }
                return pairs;
            }
            if (Level == 2)
            {
                // Multiple Values splitted by %
                string[] parts = Input.Split('%');
                string[][] pairs = new string[parts.Length / 2][];
                int partIndex = 0;
                int lastPairIndex = parts.Length / 2 - 1;
                for (int i = 0; i <= lastPairIndex; i++)
                {
                    pairs[i] = new string[]
                    {
                                parts[partIndex],
                                parts[checked(partIndex + 1)]
                    };
                    partIndex = checked(partIndex + 2);
                }
                return pairs;
            }
            if (Level == 3)
            {
                // Multiple Values splitted by §
                string[] parts = Input.Split('§');
                string[][] pairs = new string[parts.Length / 2][];
                int partIndex = 0;
                int lastPairIndex = parts.Length / 2 - 1;
                for (int i = 0; i <= lastPairIndex; i++)
                {
                    pairs[i] = new string[]
                    {
                                parts[partIndex],
                                parts[checked(partIndex + 1)]
                    };
                    partIndex = checked(partIndex + 2);
                }
                return pairs;
            }
            return null;

            
        }

        /// <summary>
        /// True only when the lookup yields a boxed bool true; a string such as "RETRY" or a
        /// missing parameter both give false.
        /// </summary>
        public bool GetParameterBoolFromHashTable(string parameterName)
        {
            object RetVal = GetParameterValueFromHashTable(parameterName);
            return (RetVal is bool) && (bool)RetVal;
        }

        /// <summary>
        /// For "result" or "return", only keys starting with "return" are examined. The first value
        /// that is not "OK" is returned as a string. If every such value is "OK", the result is
        /// boxed true, and if no such key exists, it is boxed false. When several are not OK, which
        /// one is returned depends on Hashtable enumeration order.
        /// </summary>
        public object GetParameterValueFromHashTable(string parameterName)
        {
            bool returnedOK = false;
            try
            {
                foreach (DictionaryEntry item in this.webServiceResponseHashtable)
                {
                    if (parameterName == "result" || parameterName == "return")
                    {
                        if (!item.Key.ToString().StartsWith("return"))
                        {
                            continue;
                        }
                        if (item.Value.ToString() == "OK")
                        {
                            returnedOK = true;
                        }
                        else
                            return item.Value.ToString();
                    }
                    else if (item.Key.ToString() == parameterName)
                    {
                        // A named parameter that is found is returned as its raw value, which can
                        // be a nested Hashtable; a name that is not found falls through and
                        // returns boxed false, not null.
                        return item.Value;
                    }
                }
                return returnedOK;
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Counts entries whose key starts with "return" and whose value is "OK"; a failure while
        /// enumerating yields 0 rather than a partial count.
        /// </summary>
        public int GetNumberOfOKCalledFunctions()
        {
            int numberOfOKfunctions = 0;
            try
            {
                foreach (DictionaryEntry item in this.webServiceResponseHashtable)
                {
                    if (item.Key.ToString().StartsWith("return"))
                    {
                        if (item.Value.ToString() == "OK")
                        {
                            numberOfOKfunctions++;
                        }
                    }
                }
                return numberOfOKfunctions;
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
                return 0;
            }
        }
    }

    /// <summary>
    /// Message box content that can be shown at once or queued for later display.
    /// </summary>
    public class MessageData
    {
        /// <summary>
        /// Stores Messages Shown in a Messagebox.
        /// </summary>
        public static List<MessageData> messageDataList = new List<MessageData>();

        /// <summary>
        /// ShowMessage
        /// </summary>
        public bool ShowMessage { get; set; }

        /// <summary>
        /// FileName
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// MessageString
        /// </summary>
        public string MessageString { get; set; }

        /// <summary>
        /// MessageTitle
        /// </summary>
        public string Titel { get; set; }

        /// <summary>
        /// MessageBoxButtons 
        /// </summary>
        public MessageBoxButtons Mbb { get; set; }

        /// <summary>
        /// MessageBoxIconType
        /// </summary>
        public MessageBoxIcon Mbi { get; set; }

        /// <summary>
        /// Checks if is proxy disabled and fallback mode. Also Verifies that fallback is disabled.
        /// </summary>
        public static bool CheckIsProxyAndFallbackDisabled(string currentLogin, bool down, bool bFileDraged)
        {
            // Blocks only when the login's quota entry has the proxy disabled while the
            // configuration enables the proxy without fallback. Logins missing from QuotaList
            // return false, so they are never blocked.
            MessageData messageData = new MessageData();
            if (QuotaEntryData.QuotaList.ContainsKey(currentLogin))
            {
                bool isProxyDisabled = QuotaEntryData.QuotaList[currentLogin].IsProxyDisabled;
                if (isProxyDisabled && WebweaverConfigurationClass.ProxyEnabled && !WebweaverConfigurationClass.ProxyEnableFallback)
                {
                    messageData.ShowMessage = true;
                    if (down)
                    {
                        // During a drag, the message is queued with OK/Cancel buttons instead of
                        // showing a modal box; otherwise it is shown immediately with OK only and
                        // the MessageData object is discarded.
                        if (bFileDraged)
                        {
                            messageData.FileName = string.Empty;
                            // Each "." in the resource text is followed by a line break, so every
                            // sentence appears on its own line in the message box.
                            messageData.MessageString = WebweaverResources.GetString("Proxy.DownloadProxyError.Text").Replace(".", "." + Environment.NewLine);
                            messageData.Titel = WebweaverResources.GetString("Proxy.DownloadProxyError.Titel");
                            messageData.Mbb = MessageBoxButtons.OKCancel;
                            messageData.Mbi = MessageBoxIcon.Exclamation;
                            messageDataList.Add(messageData);
                        }
                        else
                        {
                            MessageBox.Show(WebweaverResources.GetString("Proxy.DownloadProxyError.Text").Replace(".", "." + Environment.NewLine), WebweaverResources.GetString("Proxy.DownloadProxyError.Titel"), (MessageBoxButtons.OK), MessageBoxIcon.Exclamation);
                        }
                        // Returning true tells the caller the download is blocked.
                        return true;
                    }
                    else
                    {
                        if (bFileDraged)
                        {
                            messageData.FileName = string.Empty;
                            messageData.MessageString = WebweaverResources.GetString("Proxy.UploadProxyError.Text").Replace(".", "." + Environment.NewLine);
                            messageData.Titel = WebweaverResources.GetString("Proxy.UploadProxyError.Titel");
                            messageData.Mbb = MessageBoxButtons.OKCancel;
                            messageData.Mbi = MessageBoxIcon.Exclamation;
                            messageData.ShowMessage = true;
                            messageDataList.Add(messageData);
                        }
                        else
                        {
                            MessageBox.Show(WebweaverResources.GetString("Proxy.UploadProxyError.Text").Replace(".", "." + Environment.NewLine), WebweaverResources.GetString("Proxy.UploadProxyError.Titel"), (MessageBoxButtons.OK), MessageBoxIcon.Exclamation);
                        }
                        // Returning true tells the caller the upload is blocked.
                        return true;
                    }

                }
            }
            return false;
        }
    }

    /// <summary>
    /// Quota and proxy state for one login as reported by the web service.
    /// </summary>
    public class QuotaEntry
    {
        public bool IsProxyEnabled { get; set; }

        /// <summary>
        /// Always the negation of IsProxyEnabled, so setting IsProxyEnabled is the only way to
        /// change it.
        /// </summary>
        public bool IsProxyDisabled => !IsProxyEnabled;

        public long MaxQuota { get; set; }

        public long ProxyPriority { get; set; }

        public long FreeQuota { get; set; }

        public long UsedQuota { get; set; }

        public long Version { get; set; }

        public long Sequence { get; set; }

        public DateTime Updated { get; set; }

        public string Login { get; set; }

        private const int MaxQuotaRetries = 3;

        /// <summary>
        /// Counts nested RETRY calls per thread, so retries on one thread do not use up the limit
        /// of another.
        /// </summary>
        [ThreadStatic]
        private static int quotaRetryDepth;


        /// <summary>
        /// Inserts or replaces the entry for the login, so later calls always overwrite earlier
        /// quota data.
        /// </summary>
        public static void AddSetQuota(string currentLogin, QuotaEntry quotaEntry)
        {
            if (QuotaEntryData.QuotaList.ContainsKey(currentLogin))
            {
                QuotaEntryData.QuotaList[currentLogin] = quotaEntry;
            }
            else
            {
                QuotaEntryData.QuotaList.Add(currentLogin, quotaEntry);
            }
        }

        public static QuotaEntry GetActualQuotas(string strType, string currentLogin)
        {
            try
            {
                // The request has four parts in fixed order: the current session id, empty
                // options, the focus on strType and currentLogin, and the current state.
                string[][][] PostData = new string[4][][];
                PostData[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                PostData[1] = DataTypes.SetOptions(string.Empty);
                PostData[2] = DataTypes.SetFocus(strType, currentLogin);
                PostData[3] = MainDataTypes.GetState();

                WebServiceCaller webServiceCaller = new WebServiceCaller();

                // A reply that is not a Hashtable throws on this cast, lands in the catch below,
                // and yields null.
                HandleWebWeaverWebServiceResponse handleWebWeaverWebService = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(PostData));
                if (handleWebWeaverWebService.GetParameterBoolFromHashTable("result"))
                {
                    // The session id from the reply replaces the stored one on both the success
                    // and failure paths, so the next request uses the newest session.
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)handleWebWeaverWebService.GetParameterValueFromHashTable("session_id");

                    QuotaEntry quotaEntry = new QuotaEntry();
                    if (!WebweaverConfigurationClass.ProxyDisabled)
                    {
                        // When "proxy" is absent, the lookup returns boxed false, whose type is
                        // bool, so the proxy fields keep their defaults.
                        if (handleWebWeaverWebService.GetParameterValueFromHashTable("proxy").GetType() == typeof(Hashtable))
                        {
                            Hashtable proxy = (Hashtable)handleWebWeaverWebService.GetParameterValueFromHashTable("proxy");
                            // The proxy counts as enabled only when "is_enabled" reads exactly
                            // "1".
                            quotaEntry.IsProxyEnabled = proxy["is_enabled"].ToString() == "1";
                            quotaEntry.ProxyPriority = Convert.ToInt64(proxy["is_enabled"].ToString());
                        }
                    }

                    // Usage, free space, limit, sequence and version come from the nested "quota"
                    // table, while "updated" is read from the top level of the reply.
                    Hashtable returnQuota = (Hashtable)handleWebWeaverWebService.GetParameterValueFromHashTable("quota");
                    quotaEntry.Login = currentLogin;
                    quotaEntry.UsedQuota = Convert.ToInt64(returnQuota["usage"].ToString());
                    quotaEntry.FreeQuota = Convert.ToInt64(returnQuota["free"].ToString());
                    quotaEntry.MaxQuota = Convert.ToInt64(returnQuota["limit"].ToString());
                    quotaEntry.Sequence = Convert.ToInt64(returnQuota["sequence"].ToString());
                    quotaEntry.Updated = DateTimeHandler.GetLocalDateTimeFromUnix(handleWebWeaverWebService.GetParameterValueFromHashTable("updated").ToString());
                    quotaEntry.Version = Convert.ToInt64(returnQuota["version"].ToString());
                    return quotaEntry;
                }
                else
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)handleWebWeaverWebService.GetParameterValueFromHashTable("session_id");

                    // On the failure path, "result" is the first non-OK return value, such as
                    // "RETRY", "ERROR" or "FATAL"; if there were no return entries, it is the text
                    // of boxed false.
                    string webserviceresult = handleWebWeaverWebService.GetParameterValueFromHashTable("result").ToString();
                    // RETRY recurses with the same arguments up to MaxQuotaRetries times; after
                    // that the method returns null.
                    if ((webserviceresult) == "RETRY" && quotaRetryDepth < MaxQuotaRetries)
                    {
                        // The depth is raised before recursing and lowered in finally, so it
                        // returns to its previous value even if the nested call throws. With
                        // MaxQuotaRetries set to 3, at most four requests are made in one chain.
                        quotaRetryDepth++;
                        try
                        {
                            return GetActualQuotas(strType, currentLogin);
                        }
                        finally
                        {
                            quotaRetryDepth--;
                        }
                    }
                    // Display Errors
                    else if ((webserviceresult) == "ERROR" || (webserviceresult) == "FATAL")
                    {
                        // Errors are shown only in GUI mode; the error code is turned into text by
                        // WebweaverErrorMessages. Non-GUI callers just receive null.
                        if (WebweaverConfigurationClass.guiMode)
                        {
                            MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(((string)handleWebWeaverWebService.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a failed cast, a missing quota key or a bad number, is
                // logged and, in GUI mode, shown as a connection failure.
                System.Diagnostics.Debug.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
                if (WebweaverConfigurationClass.guiMode)
                {
                    MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Null means no quota was obtained: an error reply, exhausted retries, an unknown
            // result or an exception.
            return null;
        }
    }


}
