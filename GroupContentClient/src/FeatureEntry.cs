/*
 * Holds one named feature record: its icon path, field list and data strings, and the groups it
 * applies to. Each instance gets a fresh GUID as ObjectID, and ToString returns only Name.
 */
using System;
using System.Windows.Forms;

namespace GroupContentClient
{
    public class FeatureEntry
    {
        public string ObjectID = Guid.NewGuid().ToString();
        public string Name = ""; 
        public string FieldListString = "";
        public string FieldDataString = "";
        public string IconURL = "";
        public string ApplyToGroups = "";

        public FeatureEntry() { }

        /// <summary>
        /// When ApplyToGroups is not empty, the groups are appended in spaced parentheses with a
        /// trailing space, so Name "A" with groups "G1" gives "A ( G1 ) ".
        /// </summary>
        public string NameWithGroups { get { if (ApplyToGroups != "") return Name + " ( " + ApplyToGroups + " ) "; else return Name; } }

        public FeatureEntry(string _Name, string _IconURL, string _FieldListString, string _FieldDataString, string _ApplyToGroups)
        {
            Name = _Name;
            IconURL = _IconURL;
            FieldListString = _FieldListString;
            FieldDataString = _FieldDataString;
            ApplyToGroups = _ApplyToGroups;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
