using System;
using System.Collections;
using System.IO;
using MideTec;

namespace PriveTix
{
    /// <summary>
    /// Settings shared by the file modules (filestorage, panel) for chunked transfers.
    /// </summary>
    public class MainFileEntry
    {
        /// <summary>
        /// Bytes per part of a chunked download (get_file offset/limit) or upload (append_file):
        /// 1 MiB.
        /// </summary>
        public static long upAndDownloadPartSize = 1048576;

        /// <summary>
        /// Uploads a local file into a new session file of the signed-in user (focus session_files:
        /// add_file with the first part, append_file with each further part), e.g. to hand it on
        /// with a quick message to login. Returns the session file id, or "" when a request fails.
        /// </summary>
        public static string UploadFileToSessionFile(string login, string filePath, long partSize)
        {
            string sessionFileId = string.Empty;
            try
            {
                using (FileStream stream = File.OpenRead(filePath))
                {
                    do
                    {
                        byte[] part = new byte[Math.Min(partSize, stream.Length - stream.Position)];
                        int count = 0;
                        while (count < part.Length)
                        {
                            count += stream.Read(part, count, part.Length - count);
                        }
                        string[][][] dataObject = new string[4][][];
                        dataObject[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                        dataObject[1] = DataTypes.SetOptions(string.Empty);
                        dataObject[2] = DataTypes.SetFocus("session_files", string.Empty);
                        if (sessionFileId.Length == 0)
                        {
                            dataObject[3] = new string[][] { new string[] { "method", "add_file" }, new string[] { "name", Path.GetFileName(filePath) }, new string[] { "data", Convert.ToBase64String(part) } };
                        }
                        else
                        {
                            dataObject[3] = new string[][] { new string[] { "method", "append_file" }, new string[] { "id", sessionFileId }, new string[] { "data", Convert.ToBase64String(part) } };
                        }
                        HandleWebWeaverWebServiceResponse result = new HandleWebWeaverWebServiceResponse(new WebServiceCaller().RequestFunctionFromWebServiceResultObject(dataObject));
                        if (!result.GetParameterBoolFromHashTable("result"))
                        {
                            return string.Empty;
                        }
                        ConfigurationClass.WebweaverConfiguration.sessionId = (string)result.GetParameterValueFromHashTable("session_id");
                        if (sessionFileId.Length == 0)
                        {
                            sessionFileId = ((Hashtable)result.GetParameterValueFromHashTable("file"))["id"].ToString();
                        }
                    }
                    while (stream.Position < stream.Length);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return sessionFileId;
        }
    }
}
