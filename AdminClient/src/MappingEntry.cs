/*
 * Holds a name with integer type, id and subtype, all starting at -1, and converts to text as its
 * name alone.
 */
using System;

namespace AdminClient
{

    public class MappingEntry
    {
        public string Name
        {
            get;
            set;
        }
        public int Type
        {
            get;
            set;
        }
        public int Id
        {
            get;
            set;
        }
        public int SubType
        {
            get;
            set;
        }

        public MappingEntry()
        {
            Name = String.Empty;
            Id = -1;
            Type = -1;
            SubType = -1;
        }

        /// <summary>
        /// The name is stored as given, so a null name stays null, unlike the parameterless
        /// constructor, which sets an empty string.
        /// </summary>
        public MappingEntry(string name)
        {
            Name = name;
            Id = -1;
            Type = -1;
            SubType = -1;
        }
        public override string ToString()
        {
            return Name;
        }
    }

}
