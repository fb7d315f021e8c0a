/*
 * Holds one teacher's class-login changes, one old and one new value plus lists of each, alongside
 * the teacher entry and a match flag.
 */
using System.Collections.Generic;
using MideTec;

namespace AdminClient
{
    public class LusdTeacherDelta
    {
        public bool IsMatchingTeacher { get; set; }
        public string NewClassLogin { get; set; }
        public string OldClassLogin { get; set; }
        public List<string> OldClassLogins { get; set; }
        public List<string> NewClassLogins { get; set; }
        public LusdTeacher TeacherEntry { get; set; }

        /// <summary>
        /// Strings start empty and both lists start empty so callers can compare and append without
        /// null checks; TeacherEntry stays null until set.
        /// </summary>
        public LusdTeacherDelta()
        {
            NewClassLogin = string.Empty;
            OldClassLogin = string.Empty;
            NewClassLogins = new List<string>();
            OldClassLogins = new List<string>();
        }
    }
}
