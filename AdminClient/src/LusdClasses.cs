/*
 * Models a school class with a name, an optional login and a class teacher, and keeps one static
 * dictionary of classes shared by every instance. A class id is the trimmed, lowercased name, and
 * the login falls back to a generated name when none is set. Login strings of the form "x@domain"
 * map back to an id, or to a class name by scanning the dictionary for a class whose login
 * matches.
 */
using System;
using System.Collections.Generic;

namespace AdminClient
{
    public class LusdClasses
    {
        private string className = string.Empty;
        private string classLogin = string.Empty; 

        /// <summary>
        /// Shared by all instances; assigning the property replaces the whole map rather than
        /// merging into it.
        /// </summary>
        private static Dictionary<string, LusdClasses> classesDictionary = new Dictionary<string, LusdClasses>();
        public static Dictionary<string, LusdClasses> ClassesDictionary
        {
            get { return LusdClasses.classesDictionary; }
            set { LusdClasses.classesDictionary = value; }
        }

        public LusdClasses()
        {
            this.className = string.Empty;
            this.ClassTeacherCombinedName = string.Empty;
            this.ClassTeacherId = string.Empty;
        }

        public string ClassId
        {
            get {
                // Recomputed on each read, so it follows later name changes; a name of " 5A "
                // gives "5a".
                return LusdClasses.GenerateID(this.className);
            }
        }
        public string ClassLogin
        {
            get
            {
                if (string.IsNullOrEmpty(classLogin))
                {
                    // When no login was set, or it is empty, one is built from the class name with
                    // "-" as separator on every read.
                    return LusdSynchronizeSelection.CreateWebweaverUserName(this.className, "-", false);
                }
                else
                {
                    return classLogin;
                }

            }
            set
            {
                classLogin = value;
            }
        }


        public string ClassName
        {
            get { return this.className; }
            set { this.className = value; }
        }

        public string ClassTeacherCombinedName { get; set; }

        public string ClassTeacherId { get; set; }

        public static string GenerateID(string strClassName)
        {
            return strClassName.ToLower().Trim();
        }

        public static string GenerateID(LusdClasses lusdClass)
        {
            return lusdClass.ClassName.ToLower().Trim();
        }


        /// <summary>
        /// Gives an empty string when there is no "@"; otherwise the trimmed, lowercased text
        /// before the first "@", so " Class5A@School " gives "class5a".
        /// </summary>
        public static string GetClassIdFromLogin(string login)
        {
            string strClassId = string.Empty;
            if (login.Contains("@"))
            {
                string trimmedLogin = login.Trim().ToLower();
                strClassId = trimmedLogin.Substring(0, trimmedLogin.IndexOf("@"));
            }
            return strClassId;
        }

        

        public static string GetClassNameFromLogin(string login)
        {
            string strClassId = string.Empty;
            if (login.Contains("@"))
            {
                string trimmedLogin = login.Trim().ToLower();
                strClassId = trimmedLogin.Substring(0, trimmedLogin.IndexOf("@"));
            }
            foreach (LusdClasses lusdClass in LusdClasses.ClassesDictionary.Values)
            {
                // Matches on ClassLogin, which may be the generated one, using ordinal comparison
                // against the lowercased prefix; the first match in dictionary order wins.
                if (lusdClass.ClassLogin == strClassId)
                {
                    return lusdClass.ClassName;
                }
            }
            return string.Empty; 
        }

        public override string ToString()
        {
            return this.ClassName;
        }

        

        

    }
}
