using System;

namespace SetupWizard
{
    /// <summary>
    /// Represents a named setting together with its data and the datatype of that data.
    /// <para>Setting names are case sensitive.</para>
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// The case-sensitive name with which to reference the Setting
        /// </summary>
        public String Name;
        /// <summary>
        /// The Setting's Data.
        /// </summary>
        public Object Data;
        /// <summary>
        /// Defines what datatype the Data of the Setting is.
        /// <para>Not defining the Datatype results in it being treated like a text setting.</para>
        /// </summary>
        public Datatypes Datatype;

        /// <summary>
        /// Initialize a new instance of the Setting class
        /// </summary>
        /// <param name="_Name">The master name of the Setting instance</param>
        public Setting(String _Name)
        {
            // Only Name is set. Data stays null and Datatype defaults to Text, which is why an
            // undefined datatype is treated as text.
            Name = _Name;
        }

        /// <summary>
        /// Enumeration of valid data types for Setting.Data
        /// </summary>
        public enum Datatypes
        {
            /// <summary>
            /// Text must stay the first member, because default(Datatypes) is the first value.
            /// Reordering would change how settings without a datatype are treated.
            /// </summary>
            Text, Number, Unknown
        }
    }
}
