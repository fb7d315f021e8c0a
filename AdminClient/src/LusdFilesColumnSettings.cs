/*
 * Holds the 1-based column positions used to read pupil, teacher and additional-member import
 * files, kept in three dictionaries keyed by field name. The constructor fills them from
 * administration_sync_columns.xml in the configured store path through ReadSettings. It falls back
 * to fixed defaults when that file is missing or any part of reading fails. SaveSettings writes
 * all ten values back to the same file under element names that ReadSettings maps to the same
 * dictionary keys, so a saved file reads back into the same layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ImportExport;
using System.Windows.Forms;
using MideTec;
using System.IO;
using System.Xml;

namespace AdminClient
{
    /// <summary>
    /// Each new instance reads the file from disk again, so values saved by one instance are seen
    /// by instances created after the save.
    /// </summary>
    public class LusdFilesColumnSettings
    {
        /// <summary>
        /// Keys are AdditionalMemberCompleteNameColumn and AdditionalMemberClassNameColumn. Values
        /// are 1-based column numbers, so 1 means the first cell of a row.
        /// </summary>
        public Dictionary<string, int> AdditionalMemberFileFormat { get; set; }  
        /// <summary>
        /// Pupil keys are FirstNameColumn, NameColumn, BirthdayColumn, ClassNameColumn and
        /// ClassTeacherColumn. FirstNameColumn and NameColumn also appear in the teacher dictionary
        /// with separate values.
        /// </summary>
        public Dictionary<string, int> PupilFileFormatDictionary { get; set; }        
        /// <summary>
        /// Teacher keys are FirstNameColumn, NameColumn and CompleteColumn. In the file they are
        /// stored as TeacherFirstNameColumn, TeacherNameColumn and CompleteTeacherNameColumn.
        /// </summary>
        public Dictionary<string, int> TeacherFileFormatDictionary { get; set; }

        public LusdFilesColumnSettings()
        {
            // The dictionaries must exist before ReadSettings runs, because it adds straight into
            // them.
            this.AdditionalMemberFileFormat = new Dictionary<string, int>();
            this.PupilFileFormatDictionary = new Dictionary<string, int>();
            this.TeacherFileFormatDictionary = new Dictionary<string, int>();
            // Defaults are added only when reading fails; after a failed read partway, keys
            // already read are cleared before the defaults are added.
            if (!ReadSettings())
            {
                this.AdditionalMemberFileFormat.Clear();
                this.TeacherFileFormatDictionary.Clear();
                this.PupilFileFormatDictionary.Clear();
                // Default layout: teacher and pupil files have the last name in column 1 and the
                // first name in column 2. Teachers then have the complete name in column 3; pupils
                // have class, birthday and class teacher in columns 3, 4 and 5.
                this.AdditionalMemberFileFormat.Add("AdditionalMemberCompleteNameColumn", 1);
                this.AdditionalMemberFileFormat.Add("AdditionalMemberClassNameColumn", 2);

                this.TeacherFileFormatDictionary.Add("FirstNameColumn", 2);
                this.TeacherFileFormatDictionary.Add("NameColumn", 1);
                this.TeacherFileFormatDictionary.Add("CompleteColumn", 3);

                this.PupilFileFormatDictionary.Add("FirstNameColumn", 2);
                this.PupilFileFormatDictionary.Add("NameColumn", 1);
                this.PupilFileFormatDictionary.Add("BirthdayColumn", 4);
                this.PupilFileFormatDictionary.Add("ClassNameColumn", 3);
                this.PupilFileFormatDictionary.Add("ClassTeacherColumn", 5);
            }
        }

        /// <summary>
        /// Returns false when the file does not exist or when anything throws. Examples are text
        /// that Convert.ToInt32 cannot parse, or an element that appears twice, because
        /// Dictionary.Add rejects a second value for the same key. Elements are matched by local
        /// name anywhere in the document, and unknown elements are skipped. A file lacking some
        /// elements still returns true, and those keys are then absent from the dictionaries.
        /// </summary>
        public bool ReadSettings()
        {
            XmlTextReader reader = null;
            try
            {
                string configPath = WebweaverConfigurationClass.ConfigFileStorePath;
                if (!File.Exists(configPath + "administration_sync_columns.xml"))
                    return false;
                reader = new XmlTextReader(configPath + "administration_sync_columns.xml");
                // With DTDs prohibited, a document with a DOCTYPE throws, and the catch turns that
                // into false. The null resolver stops external resources from being resolved.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    // ReadString returns the element's text content. For example,
                    // <TeacherNameColumn>1</TeacherNameColumn> adds NameColumn = 1 to the teacher
                    // dictionary.
                    if (reader.LocalName == "AdditionalMemberCompleteNameColumn")
                        this.AdditionalMemberFileFormat.Add("AdditionalMemberCompleteNameColumn", Convert.ToInt32(reader.ReadString()));
                    if (reader.LocalName == "AdditionalMemberClassNameColumn")
                        this.AdditionalMemberFileFormat.Add("AdditionalMemberClassNameColumn", Convert.ToInt32(reader.ReadString()));
                    if (reader.LocalName == "TeacherFirstNameColumn")
                        this.TeacherFileFormatDictionary.Add("FirstNameColumn", Convert.ToInt32(reader.ReadString()));
                    if (reader.LocalName == "TeacherNameColumn")
                        this.TeacherFileFormatDictionary.Add("NameColumn", Convert.ToInt32(reader.ReadString()));
                    if (reader.LocalName == "CompleteTeacherNameColumn")
                        this.TeacherFileFormatDictionary.Add("CompleteColumn", Convert.ToInt32(reader.ReadString()));
                    if (reader.LocalName == "PupilFirstNameColumn")
                        this.PupilFileFormatDictionary.Add("FirstNameColumn", Convert.ToInt32(reader.ReadString()));
                    if (reader.LocalName == "PupilNameColumn")
                        this.PupilFileFormatDictionary.Add("NameColumn", Convert.ToInt32(reader.ReadString()));
                    if (reader.LocalName == "PupilBirthdayColumn")
                        this.PupilFileFormatDictionary.Add("BirthdayColumn", Convert.ToInt32(reader.ReadString()));
                    if (reader.LocalName == "PupilClassNameColumn")
                        this.PupilFileFormatDictionary.Add("ClassNameColumn", Convert.ToInt32(reader.ReadString()));
                    if (reader.LocalName == "PupilClassTeacherColumn")
                        this.PupilFileFormatDictionary.Add("ClassTeacherColumn", Convert.ToInt32(reader.ReadString()));
                }
                // Reached only when reading succeeds; on an exception the reader is closed in
                // the catch.
                reader.Close();
                return true;
            }
            catch (Exception)
            {
                if (reader != null)
                    reader.Close();
                return false;
            }        
        }

        /// <summary>
        /// Writes the ten values in a fixed order under the root element
        /// AdministrationSyncColumnSettings, replacing any existing file. Every key must be present
        /// in its dictionary: a missing key throws KeyNotFoundException, the writer is closed and
        /// false is returned.
        /// </summary>
        public bool SaveSettings()
        {
            System.Xml.XmlTextWriter xmlWriter = null;
            try
            {
                string configPath = WebweaverConfigurationClass.ConfigFileStorePath;
                // Encoding.UTF8 makes the writer put a byte order mark at the start of the file.
                xmlWriter = new System.Xml.XmlTextWriter(configPath + "administration_sync_columns.xml", Encoding.UTF8);
                // With Formatting.None the writer adds no indentation, so the explicit newline
                // strings give one element per line. No XML declaration is written, because
                // WriteStartDocument is never called.
                xmlWriter.Formatting = System.Xml.Formatting.None;
                xmlWriter.WriteStartElement("AdministrationSyncColumnSettings");
                xmlWriter.WriteString(Environment.NewLine);
                xmlWriter.WriteStartElement("AdditionalMemberCompleteNameColumn");
                // For teacher and pupil entries the element name differs from the dictionary key.
                // It must stay in step with the names that ReadSettings matches.
                xmlWriter.WriteString(this.AdditionalMemberFileFormat["AdditionalMemberCompleteNameColumn"].ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteString(Environment.NewLine);
                xmlWriter.WriteStartElement("AdditionalMemberClassNameColumn");
                xmlWriter.WriteString(this.AdditionalMemberFileFormat["AdditionalMemberClassNameColumn"].ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteString(Environment.NewLine);
                xmlWriter.WriteStartElement("TeacherFirstNameColumn");
                xmlWriter.WriteString(this.TeacherFileFormatDictionary["FirstNameColumn"].ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteString(Environment.NewLine);
                xmlWriter.WriteStartElement("TeacherNameColumn");
                xmlWriter.WriteString(this.TeacherFileFormatDictionary["NameColumn"].ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteString(Environment.NewLine);
                xmlWriter.WriteStartElement("CompleteTeacherNameColumn");
                xmlWriter.WriteString(this.TeacherFileFormatDictionary["CompleteColumn"].ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteString(Environment.NewLine);
                xmlWriter.WriteStartElement("PupilFirstNameColumn");
                xmlWriter.WriteString(this.PupilFileFormatDictionary["FirstNameColumn"].ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteString(Environment.NewLine);
                xmlWriter.WriteStartElement("PupilNameColumn");
                xmlWriter.WriteString(this.PupilFileFormatDictionary["NameColumn"].ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteString(Environment.NewLine);
                xmlWriter.WriteStartElement("PupilBirthdayColumn");
                xmlWriter.WriteString(this.PupilFileFormatDictionary["BirthdayColumn"].ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteString(Environment.NewLine);
                xmlWriter.WriteStartElement("PupilClassNameColumn");
                xmlWriter.WriteString(this.PupilFileFormatDictionary["ClassNameColumn"].ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteString(Environment.NewLine);
                xmlWriter.WriteStartElement("PupilClassTeacherColumn");
                xmlWriter.WriteString(this.PupilFileFormatDictionary["ClassTeacherColumn"].ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteString(Environment.NewLine);
                xmlWriter.WriteEndElement();
                xmlWriter.Close();
                return true;
            }
            catch (Exception)
            {
                if (xmlWriter != null)
                {
                    // Close has its own try, so a second failure while closing still lets the
                    // method return false instead of throwing.
                    try { xmlWriter.Close(); }
                    catch (Exception) { }
                }
                return false;
            }  
        }

    }
}
