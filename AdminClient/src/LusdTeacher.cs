/*
 * Loads a teacher list, or a list of additional members, from an .xls, .xlsx or .csv file into the
 * static LusdTeacherDictionary. Each row is validated, and the first problem is reported in a
 * message box before returning false. Column positions come from LusdFilesColumnSettings at the
 * start of every read. The static AddionalMember flag, set by the LusdTeacher(bool) constructor,
 * chooses between the two row layouts and key formats. The headline flag set by the two-argument
 * overload stays in effect for later one-argument calls, so both flags must be set before reading.
 * ClassListSortComparer orders WebweaverUser objects by full name.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using MideTec;
using ImportExport;

namespace AdminClient
{
    public class LusdTeacher
    {
        /// <summary>
        /// Derived from ClassName on every access. It is empty when no class name is set, as for
        /// teacher rows read by ReadTeacherItemsFromFile, which leave ClassName unset.
        /// </summary>
        public string ClassId
        {
            get
            {
                if (!string.IsNullOrEmpty(this.ClassName))
                    return LusdClasses.GenerateID(this.ClassName);
                else return string.Empty;
            }
        }       
        public string ClassLogin { get; set; }
        public string ClassName { get; set; }
        
        private string classUserName = string.Empty;
        /// <summary>
        /// A value assigned through the setter always wins. Otherwise, without a ClassLogin the
        /// class name normalised with '-' as separator is used; with a ClassLogin, the text before
        /// its first '@' is used. In that case ClassLogin must contain '@', since IndexOf returns
        /// -1 and Substring then throws.
        /// </summary>
        public string ClassUsername 
        { 
            get
            {
                if(string.IsNullOrEmpty(this.ClassLogin))
                {
                    if (!string.IsNullOrEmpty(this.classUserName))
                        return this.classUserName;
                    else
                        return StringHandler.NormaliseString(this.ClassName, "-");
                }
                else
                {
                    if (string.IsNullOrEmpty(this.classUserName))
                        return this.ClassLogin.Substring(0, this.ClassLogin.IndexOf('@'));
                    else
                        return this.classUserName;
                }
                    
                
            }
            set
            {
                this.classUserName = value;
            }  
        }

        public string CombinedName { get; set; }
        public string FirstName { get; set; }
        public string WebweaverLogin { get; set; }

        /// <summary>
        /// Text before the first '@' of WebweaverLogin, or empty when no login is set. A login
        /// without '@' makes Substring throw.
        /// </summary>
        public string WebweaverUserName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.WebweaverLogin))
                    return this.WebweaverLogin.Substring(0, this.WebweaverLogin.IndexOf('@'));
                else return string.Empty;
            }                        
        }
        
        /// <summary>
        /// Dictionary key for teachers: first and last name joined by one space, so FirstName "A"
        /// and LastName "B" give "A B". It is recomputed on every access, so changing a name after
        /// insertion no longer matches the stored key.
        /// </summary>
        public string Uid
        {
        	get{return LusdTeacher.GenerateID(this.FirstName,this.LastName);}
        }
        
        
        public string LastName { get; set; }
        /// <summary>
        /// Shared by all instances and by the static reader. It keeps its value until the
        /// LusdTeacher(bool) constructor or the setter changes it.
        /// </summary>
        public static bool AddionalMember { get; set; }

        /// <summary>
        /// Cleared at the start of each read. After a false return it still holds the rows accepted
        /// before the failing row.
        /// </summary>
        private static Dictionary<string, LusdTeacher> lusdTeacherDictionary = new Dictionary<string, LusdTeacher>();
        public static Dictionary<string, LusdTeacher> LusdTeacherDictionary
        {
            get { return lusdTeacherDictionary; }
            set { lusdTeacherDictionary = value; }
        }
        private static bool headlineLineUsed = false;
        /// <summary>
        /// Column numbers are 1-based and are overwritten from the settings on each read. Teacher
        /// reads set only the first-name, last-name and complete-name columns; additional-member
        /// reads set only the complete-name and class columns. The columns not set keep their last
        /// values.
        /// </summary>
        private static int firstNameColumn = 2;
        private static int lastNameColunn = 1;
        private static int combinedNameColumn = 3;
        private static int classNameColumn = 4;
        private static List<String> alTeachersClasses = new List<String>();


        public LusdTeacher()
        {
        }

        /// <summary>
        /// Passing true or false switches the static reading mode for every later read, not just
        /// for this object.
        /// </summary>
        public LusdTeacher(bool bAdditionalMember)
        {
            AddionalMember = bAdditionalMember;
        }



        public static bool ReadTeacherItemsFromFile(string fileName, bool firstLineIsHeadline)
        {
            headlineLineUsed = firstLineIsHeadline;
            return ReadTeacherItemsFromFile(fileName);
        }

        /// <summary>
        /// Steps: load column positions, clear the dictionary, read the file into rows of cell
        /// strings chosen by extension, drop the headline row if flagged, then validate and add
        /// each row. Any exception ends in the generic file error message and false. This includes
        /// a configured column number beyond a row's cells, such as column 4 on a 3-cell row, and a
        /// key missing from the settings.
        /// </summary>
        public static bool ReadTeacherItemsFromFile(string fileName)
        {
            try
            {
                LusdFilesColumnSettings columnSettings = new LusdFilesColumnSettings();
                if (!AddionalMember)
                {
                    firstNameColumn = columnSettings.TeacherFileFormatDictionary["FirstNameColumn"];
                    lastNameColunn = columnSettings.TeacherFileFormatDictionary["NameColumn"];
                    combinedNameColumn = columnSettings.TeacherFileFormatDictionary["CompleteColumn"];
                }
                else
                {
                    combinedNameColumn = columnSettings.AdditionalMemberFileFormat["AdditionalMemberCompleteNameColumn"];
                    classNameColumn = columnSettings.AdditionalMemberFileFormat["AdditionalMemberClassNameColumn"];
                }
                LusdTeacherDictionary.Clear();
                Dictionary<int, LusdTeacher> dictDoubleTeachers = new Dictionary<int, LusdTeacher>();
                List<List<string>> teacherItems = null;
                // The extension check ignores case; any other extension makes this return false
                // without a message.
                if (Path.GetExtension(fileName).ToLower() == ".xls")
                {
                    teacherItems = Excel2003ImportExport.ReadExcelFile(fileName);
                }
                else if (Path.GetExtension(fileName).ToLower() == ".xlsx")
                {
                    teacherItems = Excel2007ImportExport.ReadExcel2007File(fileName);
                }
                else if (Path.GetExtension(fileName).ToLower() == ".csv")
                {
                    // CSV cells are split on semicolons.
                    teacherItems = CSVImport.ReadCSVFile(fileName, ';');
                }
                else
                {
                    return false;
                }
                // A null result from the reader is treated as an unreadable file.
                if(teacherItems==null)
                    {
                        MessageBox.Show(WebweaverResources.GetString("Admin.LusdTeacherClass.TeacherFileError.Text"), WebweaverResources.GetString("Admin.LusdTeacherClass.TeacherFileError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                // RemoveAt(0) needs at least one row; on an empty list it throws, and the catch
                // reports a file error.
                if (headlineLineUsed)
                    teacherItems.RemoveAt(0);
                int emptyLines = 0;
                for (int i = 0; i < teacherItems.Count; i++)
                {
                    List<string> alTeacher = teacherItems[i];
                    bool emptyLine = false;
                    // Row number in the original file, used in messages. With a headline, list
                    // index 0 is file row 2; without one, it is row 1.
                    int row = i + ((headlineLineUsed) ? 2 : 1);
                    if (alTeacher.Count == 0)
                    {
                        emptyLines++;
                        emptyLine = true;
                    }
                    else
                    {
                        emptyLines = 0;
                    }
                    // After more than 20 consecutive empty rows the rest of the file is ignored, so
                    // data below a long gap is never read.
                    if (emptyLines > 20)
                        break;

                    // Teacher rows must have exactly 3 cells, and additional-member rows exactly
                    // 2. Any other non-empty count aborts with the structure error naming the row;
                    // a 4-cell teacher row is one example.
                    if (alTeacher.Count != 3 + ((LusdTeacher.AddionalMember) ? -1 : 0) && !emptyLine)
                    {
                        if (alTeacher.Count == 0)
                        {
                            emptyLines++;
                            emptyLine = true;
                        }
                        else
                        {
                            MessageBox.Show(WebweaverResources.GetString("Admin.LusdTeacherClass.StructureErrorInFile.Text").Replace("%1", row.ToString()), WebweaverResources.GetString("Admin.LusdTeacherClass.StructureErrorInFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }

                    // Other non-empty counts have already returned, so only rows of the expected
                    // size reach this block, and empty rows skip it.
                    if (alTeacher.Count >= 3 + ((LusdTeacher.AddionalMember) ? -1 : 0))
                    {
                        LusdTeacher newLusdTeacher = new LusdTeacher();

                        if (!AddionalMember)
                        {
                            newLusdTeacher.FirstName = alTeacher[firstNameColumn - 1].ToString().Trim();
                            newLusdTeacher.LastName = alTeacher[lastNameColunn - 1].ToString().Trim();
                        }
                        newLusdTeacher.CombinedName = alTeacher[combinedNameColumn - 1].Trim();
                        if (AddionalMember)
                        {
                            newLusdTeacher.ClassName = alTeacher[classNameColumn - 1].Trim();
                            // Additional members give the name as "Last, First" in one cell. The
                            // text after the first comma becomes the first name and the text
                            // before it the last name. Without a comma, the last-name Substring
                            // throws and the catch reports a file error.
                            newLusdTeacher.FirstName = newLusdTeacher.CombinedName.Substring(newLusdTeacher.CombinedName.IndexOf(",") + 1).Trim();
                            newLusdTeacher.LastName = newLusdTeacher.CombinedName.Substring(0, newLusdTeacher.CombinedName.IndexOf(",")).Trim();
                        }
                        // Repeats until no double space remains: four spaces become two, then one.
                        while (newLusdTeacher.FirstName.Contains("  "))
                            newLusdTeacher.FirstName = newLusdTeacher.FirstName.Replace("  ", " ");
                        while (newLusdTeacher.LastName.Contains("  "))
                            newLusdTeacher.LastName = newLusdTeacher.LastName.Replace("  ", " ");
                        while (newLusdTeacher.CombinedName.Contains("  "))
                            newLusdTeacher.CombinedName = newLusdTeacher.CombinedName.Replace("  ", " ");
                        if (AddionalMember)
                        {
                            while (newLusdTeacher.ClassName.Contains("  "))
                                newLusdTeacher.ClassName = newLusdTeacher.ClassName.Replace("  ", " ");                            
                        }

                        // Teachers need first, last and complete name; additional members also
                        // need a class name.
                        if (string.IsNullOrEmpty(newLusdTeacher.FirstName) || string.IsNullOrEmpty(newLusdTeacher.LastName) || string.IsNullOrEmpty(newLusdTeacher.CombinedName) || (string.IsNullOrEmpty(newLusdTeacher.ClassName)&&AddionalMember))
                        {
                            MessageBox.Show(WebweaverResources.GetString("Admin.LusdTeacherClass.StructureErrorInFile.Text").Replace("%1", row.ToString()), WebweaverResources.GetString("Admin.LusdTeacherClass.StructureErrorInFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }                        
                        // The complete name is lowercased, stripped of "dr. " and dots, and
                        // normalised. It is then compared with the last name treated the same way,
                        // plus '-', plus the normalised first name. So the complete-name column
                        // must give the last name before the first name.
                        string combinedName = StringHandler.NormaliseString(newLusdTeacher.CombinedName.ToLower().Replace("dr. ", string.Empty).Replace(".", string.Empty), "-");
                        if (combinedName != StringHandler.NormaliseString(newLusdTeacher.LastName.ToLower().Replace("dr. ", string.Empty).Replace(".", string.Empty), "-") + "-" + StringHandler.NormaliseString(newLusdTeacher.FirstName, "-"))
                        {
                            StringBuilder mismatch = new StringBuilder();
                            mismatch.Append("Díe Angaben in Spalte 'Name_Komplett': " + newLusdTeacher.CombinedName + " in Zeile " + row.ToString());
                            mismatch.Append(" stimmt nicht mit den Angaben in den Spalten 'Nachname': " + newLusdTeacher.LastName + ", 'Vorname': " + newLusdTeacher.FirstName);
                            mismatch.Append(" überein, die Synchronisation wird abgebrochen.");
                            MessageBox.Show(mismatch.ToString(), "Keine Übereinstimmung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        // Teachers are keyed by Uid, and a repeated name aborts the whole read.
                        // Additional members are keyed by Uid, '-' and class name, as in "A B-5a",
                        // so one person can appear once per class. An exact repeat is skipped
                        // without a message.
                        if (!AddionalMember)
                        {
                            if (!LusdTeacher.LusdTeacherDictionary.ContainsKey(newLusdTeacher.Uid))
                            {
                                LusdTeacher.LusdTeacherDictionary.Add(newLusdTeacher.Uid, newLusdTeacher);
                                if (!string.IsNullOrEmpty(newLusdTeacher.ClassName) && !alTeachersClasses.Contains(newLusdTeacher.ClassName))
                                    alTeachersClasses.Add(newLusdTeacher.ClassName);

                            }
                            else
                            {
                                dictDoubleTeachers.Add(dictDoubleTeachers.Count, newLusdTeacher);
                                StringBuilder doubleStudent = new StringBuilder();
                                doubleStudent.Append("Díe Angaben zum 'Name_Komplett': " + newLusdTeacher.CombinedName + " in Zeile " + row.ToString());
                                doubleStudent.Append(" kommen doppelt vor, die Synchronisation wird abgebrochen.");
                                MessageBox.Show(doubleStudent.ToString(), "Doppelter Lehrername", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                        else
                        {
                            if (!LusdTeacher.LusdTeacherDictionary.ContainsKey(newLusdTeacher.Uid + "-" + newLusdTeacher.ClassName))
                            {
                                LusdTeacher.LusdTeacherDictionary.Add(newLusdTeacher.Uid + "-" + newLusdTeacher.ClassName, newLusdTeacher);
                            }
                        }
                    }
                }
                // Reached after every row passed, or after the 20-empty-row limit stopped the
                // loop; both count as success.
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show(WebweaverResources.GetString("Admin.LusdTeacherClass.TeacherFileError.Text"), WebweaverResources.GetString("Admin.LusdTeacherClass.TeacherFileError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }


        public static string GenerateID(string strFirstName, string strLastName)
        {
            return strFirstName + " " + strLastName;
        }

        /// <summary>
        /// Uses the same format as the string overload and ToString, so its result matches Uid.
        /// </summary>
        public static string GenerateID(LusdTeacher teacher)
        {
            return teacher.FirstName + " " + teacher.LastName;
        }

        public override string ToString()
        {
            return this.FirstName + " " + this.LastName;
        }
    }

    public class ClassListSortComparer : IComparer<WebweaverUser>
    {
        public int Compare(WebweaverUser x, WebweaverUser y)
        {
            // string.Compare without a comparison type uses the current culture, and a null
            // FullName sorts before any non-null one.
            return string.Compare(x.FullName, y.FullName);
        }
    }
}
