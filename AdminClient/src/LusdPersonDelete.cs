/*
 * Carries a user entry together with its old class name, old class login and a string-to-string
 * map. The constructor starts those three empty, while the user entry stays null until it is set.
 */
using System.Collections.Generic;
using ImportExport;

namespace AdminClient
{
    public class LusdPersonDelete
    {
        public string OldClassName { get; set; }
        public string OldClassLogin { get; set; }
        public Dictionary<string, string> OldClassesHashtable { get; set; }

        public WebweaverUser WebWeaverUserEntry { get; set; }

        public LusdPersonDelete()
        {
            OldClassLogin = string.Empty;
            OldClassName = string.Empty;
            OldClassesHashtable = new Dictionary<string, string>();
        }
    }
}
