/*
 * Loads pupil rows from an .xls, .xlsx or semicolon-separated .csv file into the shared static
 * pupil dictionary, checking each row as it goes. Column positions come from
 * LusdFilesColumnSettings, and each row is trimmed, has its birthday normalised to dd.MM.yyyy, is
 * validated, and must name a class teacher already present in LusdTeacher.LusdTeacherDictionary,
 * so teachers must be loaded first. The first bad row shows a localized message box and stops the
 * import with false. Rows already added before that row stay in the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using MideTec;
using AdminClient;

namespace AdminClient
{
    public class LusdPupil
    {
        /// <summary>
        /// Shared store of imported pupils keyed by Uid. ReadPupilItemsFromFile clears whatever
        /// dictionary this currently refers to before filling it.
        /// </summary>
        public static Dictionary<string, LusdPupil> LusdPupilDictionary
        {
            get { return pupilDictionary; }
            set { pupilDictionary = value; }
        }
        #region Attributes
        /// <summary>
        /// Uid source column; while it is -1, Uid is built by GenerateID instead of being read from
        /// the file.
        /// </summary>
        static int idColumn = -1;
        /// <summary>
        /// One-based column numbers; these defaults are overwritten from LusdFilesColumnSettings on
        /// every read, and the reader subtracts 1 to index a row.
        /// </summary>
        static int firstNameColumn = 2;
        static int lastNameColunn = 1;
        static int birthdayColumn = 4;
        static int classNameColumn = 3;
        static int combinedTeacherNameColumn = 5;

        private static Dictionary<string, LusdPupil> pupilDictionary = new Dictionary<string, LusdPupil>();
        /// <summary>
        /// Pupils whose Uid was already in the dictionary, keyed 0, 1, 2 … in the order they were
        /// met.
        /// </summary>
        private static Dictionary<int, LusdPupil> pupilHashtableDoubles = new Dictionary<int, LusdPupil>();
        /// <summary>
        /// Remembered across calls, so the one-argument ReadPupilItemsFromFile uses the last value
        /// passed to the two-argument overload (false until then).
        /// </summary>
        private static bool headlineLineUsed = false;
        #endregion

        #region Properties
        /// <summary>
        /// Holds the one-based row number of the source line, counting the headline row if present.
        /// </summary>
        public int ExcelColumn { get; set; }

        public string Birthday { get; set; }
        public string FirstName { get; set; }
        public string Uid { get; set; }

        /// <summary>
        /// Case- and whitespace-insensitive form of Uid, e.g. " Max.Muster " gives "max.muster";
        /// empty when Uid is null or empty.
        /// </summary>
        public string UidIndex
        {
            get { if (!string.IsNullOrEmpty(Uid)) { return Uid.ToLower().Trim(); }; return String.Empty; }
        }
        public string LastName { get; set; }
        public LusdClasses LusdClass { get; set; }

        #endregion


        /// <summary>
        /// Creates LusdClass up front because the reader writes ClassName and
        /// ClassTeacherCombinedName straight into it.
        /// </summary>
        public LusdPupil()
        {
            Birthday = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            LusdClass = new LusdClasses();
        }

        #region Public Methods

       
        /// <summary>
        /// Sets the shared headline flag before reading; the flag stays set for later one-argument
        /// calls.
        /// </summary>
        public static bool ReadPupilItemsFromFile(string fileName, bool firstLineIsHeadline)
        {
            headlineLineUsed = firstLineIsHeadline;
            return ReadPupilItemsFromFile(fileName);
        }
        /// <summary>
        /// Returns true only if every row passed. A missing format key, an unreadable file or any
        /// other unexpected exception lands in the outer catch and returns false after a message.
        /// </summary>
        public static bool ReadPupilItemsFromFile(string fileName)
        {
            try
            {
                // Formatsdefinitionen einlesen
                LusdFilesColumnSettings lfcs = new LusdFilesColumnSettings();
                // A key missing from the format dictionary throws here and is reported as a file
                // error by the outer catch.
                firstNameColumn = lfcs.PupilFileFormatDictionary["FirstNameColumn"];
                lastNameColunn = lfcs.PupilFileFormatDictionary["NameColumn"];
                birthdayColumn = lfcs.PupilFileFormatDictionary["BirthdayColumn"];
                classNameColumn = lfcs.PupilFileFormatDictionary["ClassNameColumn"];
                combinedTeacherNameColumn = lfcs.PupilFileFormatDictionary["ClassTeacherColumn"];

                // Schüler aus Datei einlesen
                LusdPupilDictionary.Clear();
                pupilHashtableDoubles = new Dictionary<int, LusdPupil>();
                // Maps each ClassId to the teacher name of the first pupil seen in that class, to
                // catch classes listed with two different teachers.
                Dictionary<string, string> classTeacherDictionary = new Dictionary<string, string>();

                List<List<string>> readCellEntries = null;
                // The extension check ignores case, so a file ending in ".XLS" is read like one
                // ending in ".xls".
                if (System.IO.Path.GetExtension(fileName).ToLowerInvariant() == ".xls") { readCellEntries = ImportExport.Excel2003ImportExport.ReadExcelFile(fileName); }
                else if (System.IO.Path.GetExtension(fileName).ToLowerInvariant() == ".xlsx") { readCellEntries = ImportExport.Excel2007ImportExport.ReadExcel2007File(fileName); }
                else if(System.IO.Path.GetExtension(fileName).ToLowerInvariant() == ".csv") { readCellEntries = ImportExport.CSVImport.ReadCSVFile(fileName,';'); }
                else { return false; }
                // A reader returning null is treated as an unreadable file, not as an empty one.
                if (readCellEntries == null)
                {
                    string text = WebweaverResources.GetString("Admin.LusdPupilClass.PupilFileError.Text");
                    string title = WebweaverResources.GetString("Admin.LusdPupilClass.PupilFileError.Title");
                    MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Schüler aus DataSetReader einlesen
                if (headlineLineUsed) readCellEntries.RemoveAt(0);
                int emptyCelLinesInFile = 0;
                for (int i = 0; i < readCellEntries.Count; i++)
                {
                    List<string> items = readCellEntries[i];
                    // Converts the zero-based index to the row number a user sees, e.g. i = 0 with
                    // a headline gives row 2.
                    int excelLineNumber = i + (headlineLineUsed ? 2 : 1); // 1 Darstellung nicht 0; 1 kann auch für Überschrift noch vorhanden sein

                    // Sollte eine Nicht behandelte Exception kommen wird der Import gestoppt
                    bool isEmpty = false;

                    // Einlesen abbrechen wenn mehr als 20 Leerzeilen hintereinander
                    if (emptyCelLinesInFile > 20) break;

                    // Zählen wenn keine Items in der Liste
                    if (items.Count == 0) 
                    {
                        emptyCelLinesInFile++;
                        isEmpty = true;
                    }
                    else 
                    {
                        emptyCelLinesInFile = 0;
                    }

                    // Fehler wenn nicht die richtige Anzahl der Spalten vorkommt bzw. wenn nicht 
                    //alle vorhanden Spalten vorhanden sind sofort abbrechen 
                    if (items.Count != 5)
                    {
                        // isEmpty is already true for a zero-cell row, so this branch does not
                        // count the row twice.
                        if (items.Count == 0) { if (!isEmpty) {emptyCelLinesInFile++; isEmpty = true; } }
                        else
                        {
                            string text = WebweaverResources.GetString("Admin.LusdPupilClass.StructureErrorInFile.Text");
                            string title = WebweaverResources.GetString("Admin.LusdPupilClass.StructureErrorInFile.Title");
                            MessageBox.Show(text.Replace("%1", excelLineNumber.ToString()), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }

                    if (items.Count >= 3)
                    {
                        LusdPupil pupil = new LusdPupil();
                        pupil.ExcelColumn = excelLineNumber;
                        pupil.FirstName = items[LusdPupil.firstNameColumn - 1].Trim();
                        pupil.LastName = items[LusdPupil.lastNameColunn - 1].Trim();
                        pupil.Birthday = items[LusdPupil.birthdayColumn - 1].Trim();
                        
                        // German culture so day-first text such as "3.4.2010" parses as 3 April
                        // and is written back as "03.04.2010".
                        System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("de-DE");
                        DateTime d;
                        if (DateTime.TryParse(pupil.Birthday, ci, System.Globalization.DateTimeStyles.None, out d))
                        {
                            pupil.Birthday = d.ToString("dd.MM.yyyy");
                        }
                        else
                        {
                            // Versuche einen Datums-Exceleintrag in ein Datum umzuwandeln
                            double excelTime = 0.0;
                            // Fallback for a birthday stored as an Excel serial day number;
                            // counting from 01.01.1900 and subtracting 2 makes serial 2 give
                            // 01.01.1900 and serial 3 give 02.01.1900.
                            d = new DateTime(1900, 1, 1, 0, 0, 0);
                            
                            // A birthday that is neither a German date nor a number rejects the
                            // file.
                            if (Double.TryParse(pupil.Birthday, out excelTime))
                            {
                                d = d.AddDays(Convert.ToDouble(items[LusdPupil.birthdayColumn - 1].Trim()) - 2);
                                pupil.Birthday = d.ToString("dd.MM.yyyy");
                            }
                            else
                            {
                                string text = WebweaverResources.GetString("Admin.LusdPupilClass.StructureErrorInFile.Text");
                                string title = WebweaverResources.GetString("Admin.LusdPupilClass.StructureErrorInFile.Title");
                                MessageBox.Show(text.Replace("%1", excelLineNumber.ToString()), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                        pupil.LusdClass.ClassName = items[LusdPupil.classNameColumn - 1].Trim();
                        pupil.LusdClass.ClassTeacherCombinedName = items[LusdPupil.combinedTeacherNameColumn - 1].Trim();
                        while (pupil.FirstName.Contains("  "))pupil.FirstName = pupil.FirstName.Replace("  ", " ");
                        while (pupil.LastName.Contains("  ")) pupil.LastName = pupil.LastName.Replace("  ", " ");
                        while (pupil.LusdClass.ClassName.Contains("  ")) pupil.LusdClass.ClassName = pupil.LusdClass.ClassName.Replace("  ", " ");
                        while (pupil.Birthday.Contains("  ")) pupil.Birthday = pupil.Birthday.Replace("  ", " ");
                        while (pupil.LusdClass.ClassTeacherCombinedName.Contains("  ")) pupil.LusdClass.ClassTeacherCombinedName = pupil.LusdClass.ClassTeacherCombinedName.Replace("  ", " ");

                        // validate; wenn nicht korrekt formatiert liefern datei einfach nicht zurück
                        string userName = LusdSynchronizeSelection.CreateWebweaverUserName(pupil.FirstName, pupil.LastName, "-", false);
                        int amountOfMinus = 0;
                        for (int k = 0; k < userName.Length; k++) {if (userName[k] == '-') { amountOfMinus++;}}

                        if (string.IsNullOrEmpty(pupil.FirstName) ||
                            string.IsNullOrEmpty(pupil.LastName) ||
                            string.IsNullOrEmpty(pupil.LusdClass.ClassName) ||
                            string.IsNullOrEmpty(pupil.LusdClass.ClassTeacherCombinedName) ||
                            amountOfMinus > 3
                            )
                        {
                            string text = WebweaverResources.GetString("Admin.LusdPupilClass.StructureErrorInFile.Text");
                            string title = WebweaverResources.GetString("Admin.LusdPupilClass.StructureErrorInFile.Title");
                            MessageBox.Show(text.Replace("%1", excelLineNumber.ToString()), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        bool combinedTeacherNameMatch = false;
                        // The teacher name is compared trimmed and case-insensitively with every
                        // loaded teacher; with no teachers loaded every row fails here.
                        foreach (LusdTeacher item in LusdTeacher.LusdTeacherDictionary.Values)
                        {
                            if (item.CombinedName.Trim().ToLower() == pupil.LusdClass.ClassTeacherCombinedName.Trim().ToLower())
                            {
                                combinedTeacherNameMatch = true;
                                break;
                            }
                        }
                        if (!combinedTeacherNameMatch)
                        {
                            string text = WebweaverResources.GetString("Admin.LusdPupilClass.ErrorOnConnectionbetweenPupilAndTeacher.Text");
                            string title = WebweaverResources.GetString("Admin.LusdPupilClass.ErrorOnConnectionbetweenPupilAndTeacher.Title");
                            MessageBox.Show(text.Replace("%1", pupil.FirstName + " " + pupil.LastName).Replace("%2", excelLineNumber.ToString()),
                                title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        // Prüfen ob der Description für die Lehrer in der Klasse immer gleich ist sonst seltsame datei (pls log2)
                        if (classTeacherDictionary.ContainsKey(pupil.LusdClass.ClassId) && classTeacherDictionary[pupil.LusdClass.ClassId] != pupil.LusdClass.ClassTeacherCombinedName)
                        {
                            string text = WebweaverResources.GetString("Admin.LusdPupilClass.ErrorOnClassTeacherEntry.Text");
                            string title = WebweaverResources.GetString("Admin.LusdPupilClass.ErrorOnConnectionbetweenPupilAndTeacher.Title");
                            MessageBox.Show(text.Replace("%1", pupil.FirstName + " " + pupil.LastName).Replace("%2", excelLineNumber.ToString()),
                                title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        
                        // A generated Uid makes first name, last name and birthday together the
                        // pupil key, so two rows that agree in all three collide.
                        if (idColumn == -1) { pupil.Uid = GenerateID(pupil); }
                        else { pupil.Uid = items[idColumn - 1].Trim(); }
                        
                        try
                        {
                            // ein Schüler wird nur reingelesen, wenn er nicht leer ist 
                            if (!isEmpty)
                            {
                                // Dictionary.Add throws on a Uid already present; the catch below
                                // moves that pupil into pupilHashtableDoubles, and its class is
                                // then not recorded in classTeacherDictionary.
                                LusdPupilDictionary.Add(pupil.Uid, pupil); // anders gehts wohl nicht ohne Last.Firstname noch eingrenzungen zu schaffen

                                // verwaltet die Zuordung von Klassen zu Lehrern
                                if (!classTeacherDictionary.ContainsKey(pupil.LusdClass.ClassId))
                                { classTeacherDictionary.Add(pupil.LusdClass.ClassId, pupil.LusdClass.ClassTeacherCombinedName); }
                            }
                            
                        }
                        catch (Exception) { pupilHashtableDoubles.Add(pupilHashtableDoubles.Count, pupil); }  // sollte so nicht mehr vorkommen ;)
                    }
                }
            }
            catch (Exception) 
            {
                string text = WebweaverResources.GetString("Admin.LusdPupilClass.PupilFileError.Text");
                string title = WebweaverResources.GetString("Admin.LusdPupilClass.PupilFileError.Title");
                MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Joins first name, last name and birthday with dots after turning the birthday's dots
        /// into underscores, e.g. "Max", "Muster", "03.04.2010" gives "Max.Muster.03_04_2010".
        /// </summary>
        public static string GenerateID(LusdPupil lusdPupil) { return lusdPupil.FirstName + "." + lusdPupil.LastName + "." + lusdPupil.Birthday.Replace(".", "_"); }
        public override string ToString() { return FirstName + " " + LastName; }
        #endregion

    }
}
