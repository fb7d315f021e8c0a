/*
 * Holds localized strings in two static tables keyed by resource name, where each entry maps a
 * language code such as "de" or "en" to its text. GetWebweaverResources fills the built-in table
 * once from translations.xml and creates the custom table, so it must run before
 * GetAdditionalResourcesFromServer or GetString; the constructor only triggers this load.
 * GetAdditionalResourcesFromServer can then add entries from a second file, which take precedence
 * over built-in entries of the same name in GetString. ClearAdditionalResources drops those added
 * entries again. GetString picks the text for ProgramLanguage and otherwise uses German.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Diagnostics;

namespace MideTec
{
    public class WebweaverResources
    {
        /// <summary>
        /// GetString compares this by exact name ("English", "French", "Spanish", "Italian",
        /// "Turkish"). The default and any other value yield the "de" text.
        /// </summary>
        private static string programLanguage = "German";
        /// <summary>
        /// Empty means no custom file is set, and GetAdditionalResourcesFromServer then returns
        /// true without reading anything.
        /// </summary>
        private static string urlForCustomTranslationFile = string.Empty;

        public static string ProgramLanguage
        {
            get { return WebweaverResources.programLanguage; }
            set { WebweaverResources.programLanguage = value; }
        }

        public static string UrlForCustomTranslationFile
        {
            get { return urlForCustomTranslationFile; }
            set { urlForCustomTranslationFile = value; }
        }

        public static string directorySeparator = Path.DirectorySeparatorChar.ToString();

        /// <summary>
        /// Maps resource name to language code to text. It stays null until GetWebweaverResources
        /// runs, and that null check is what limits loading to one pass.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> resourcesStrings = null;
        /// <summary>
        /// This table is created together with resourcesStrings, so using it before
        /// GetWebweaverResources has run fails with a null reference.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> customResourcesStrings = null;


        public WebweaverResources()
        {
            GetWebweaverResources();
        }

        /// <summary>
        /// Merges the file at UrlForCustomTranslationFile into customResourcesStrings and returns
        /// false on any read or merge failure. A resource name that is already present makes Add
        /// throw and the call return false, while the entries read before that point are kept; a
        /// second call with the same file and no ClearAdditionalResources in between does this.
        /// </summary>
        public static bool GetAdditionalResourcesFromServer()
        {
            if (string.IsNullOrEmpty(UrlForCustomTranslationFile))
                return true;

            XmlTextReader textReader = null;
            try
            {
                textReader = new XmlTextReader(UrlForCustomTranslationFile);
                textReader.DtdProcessing = DtdProcessing.Ignore;
                while (textReader.EOF == false)
                {
                    textReader.Read();
                    if (textReader.NodeType == XmlNodeType.Element)
                    {
                        if (textReader.LocalName == "data")
                        {
                            // The subtree reader covers this data element. The main reader then
                            // moves onto the element's first attribute, whose value names the
                            // resource.
                            XmlReader xmlSubTree = textReader.ReadSubtree();
                            textReader.MoveToNextAttribute();
                            string resourcesName = textReader.Value;
                            Dictionary<string, string> resources = new Dictionary<string, string>();
                            while (xmlSubTree.Read())
                            {
                                if (xmlSubTree.NodeType == XmlNodeType.Element)
                                {
                                    // For each element, the first attribute gives the language
                                    // code and the element's text gives the translation. A
                                    // repeated code inside one data element makes Add throw.
                                    xmlSubTree.MoveToNextAttribute();
                                    string nodeName = xmlSubTree.Value;
                                    string nodeValue = xmlSubTree.ReadString();
                                    resources.Add(nodeName, nodeValue);
                                }
                            }
                            customResourcesStrings.Add(resourcesName, resources);
                        }
                    }
                }
                textReader.Close();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                return false;
            }
            finally
            {
                if (textReader != null)
                    textReader.Close();
            }

            return true;
        }

        public static string GetString(string resourceName)
        {
            try
            {
                string result = string.Empty;
                Dictionary<string, string> resources = null;

                // A custom entry replaces the built-in one as a whole. When the name is found
                // here, resourcesStrings is not consulted, even if the custom entry lacks the
                // selected language.
                if (customResourcesStrings.ContainsKey(resourceName))
                {
                    resources = customResourcesStrings[resourceName];
                    try
                    {
                        // German is the starting value. The checks below test ProgramLanguage
                        // first, so only the selected language's code is looked up, and an empty
                        // text keeps German.
                        result = resources["de"];
                        if (ProgramLanguage == "English" && string.IsNullOrEmpty(resources["en"]) == false)
                            result = resources["en"];
                        else if (ProgramLanguage == "French" && string.IsNullOrEmpty(resources["fr"]) == false)
                            result = resources["fr"];
                        else if (ProgramLanguage == "Spanish" && string.IsNullOrEmpty(resources["es"]) == false)
                            result = resources["es"];
                        else if (ProgramLanguage == "Italian" && string.IsNullOrEmpty(resources["it"]) == false)
                            result = resources["it"];
                        else if (ProgramLanguage == "Turkish" && string.IsNullOrEmpty(resources["tr"]) == false)
                            result = resources["tr"];
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                        // This runs when the selected language's code is missing from the entry,
                        // and German is used instead. If there is no "de" code either, this lookup
                        // throws as well and the outer catch returns an empty string.
                        result = resources["de"];
                    }
                }
                else if (resourcesStrings.ContainsKey(resourceName))
                {
                    resources = resourcesStrings[resourceName];
                    try
                    {
                        result = resources["de"];
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);

                        CultureInfo currentCultureInfo = Thread.CurrentThread.CurrentCulture;
                        result = resources["de"];
                        if (currentCultureInfo.Name.Contains("en"))
                            result = resources["en"];
                        else if (currentCultureInfo.Name.Contains("fr"))
                            result = resources["fr"];
                        else if (currentCultureInfo.Name.Contains("it"))
                            result = resources["it"];
                        else if (currentCultureInfo.Name.Contains("es"))
                            result = resources["es"];
                        else if (currentCultureInfo.Name.Contains("tr"))
                            result = resources["tr"];

                        return result;
                    }
                    // This uses the same selection as for custom entries; for example, "Italian"
                    // with an empty "it" text gives the "de" text. A missing "it" code is not
                    // caught here, though, so the outer catch returns an empty string.
                    if (ProgramLanguage == "English" && string.IsNullOrEmpty(resources["en"]) == false)
                        result = resources["en"];
                    else if (ProgramLanguage == "French" && string.IsNullOrEmpty(resources["fr"]) == false)
                        result = resources["fr"];
                    else if (ProgramLanguage == "Spanish" && string.IsNullOrEmpty(resources["es"]) == false)
                        result = resources["es"];
                    else if (ProgramLanguage == "Italian" && string.IsNullOrEmpty(resources["it"]) == false)
                        result = resources["it"];
                    else if (ProgramLanguage == "Turkish" && string.IsNullOrEmpty(resources["tr"]) == false)
                        result = resources["tr"];
                }
                // A name found in neither table leaves result empty, so callers get an empty
                // string rather than an error.
                return result;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                return string.Empty;
            }
        }

        public static void GetWebweaverResources()
        {
            try
            {
                // Only the first call loads the file. Later calls do nothing, so changes to
                // translations.xml are not reread.
                if (resourcesStrings == null)
                {
                    resourcesStrings = new Dictionary<string, Dictionary<string, string>>();
                    customResourcesStrings = new Dictionary<string, Dictionary<string, string>>();
                    try
                    {
                        XmlTextReader textReader = new XmlTextReader(Application.StartupPath + directorySeparator + "translations.xml");
                        textReader.DtdProcessing = DtdProcessing.Ignore;

                        while (textReader.EOF == false)
                        {
                            textReader.Read();
                            if (textReader.NodeType == XmlNodeType.Element)
                            {
                                if (textReader.LocalName == "data")
                                {
                                    XmlReader xmlSubTree = textReader.ReadSubtree();
                                    textReader.MoveToNextAttribute();
                                    string resourcesName = textReader.Value;
                                    Dictionary<string, string> resources = new Dictionary<string, string>();
                                    while (xmlSubTree.Read())
                                    {
                                        if (xmlSubTree.NodeType == XmlNodeType.Element)
                                        {
                                            xmlSubTree.MoveToNextAttribute();
                                            string nodeName = xmlSubTree.Value;
                                            string nodeValue = xmlSubTree.ReadString();
                                            resources.Add(nodeName, nodeValue);
                                        }
                                    }
                                    // A repeated data name makes Add throw, which is handled the
                                    // same way as an unreadable file.
                                    resourcesStrings.Add(resourcesName, resources);
                                }
                            }
                        }
                        textReader.Close();
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                        // Any failure while reading the built-in file is fatal. The user is told
                        // the language file cannot be read, and the process exits with code 1.
                        MessageBox.Show("WebWeaver Desktop Sprachdatei kann nicht eingelesen werden. WebWeaver Desktop wird beendet. Bitte installieren Sie WebWeaver Desktop erneut.", "Fehlerhafte Sprachdatei", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(1);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        public static void ClearAdditionalResources()
        {
            if (customResourcesStrings != null)
                customResourcesStrings.Clear();

            // Clearing the URL means a later GetAdditionalResourcesFromServer reads nothing until
            // a new URL is set. The built-in table is kept.
            UrlForCustomTranslationFile = string.Empty;
        }

    }
}
