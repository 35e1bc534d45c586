using System;

namespace Libraries
{
    /// <summary>
    /// Object for a system setting
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// Forwards database connection errors into the application log.
        /// </summary>
        private void dbConn_ErrorLogged(string Text)
        {
            Logging.Log.Addline(Text);
        }
        /// <summary>
        /// Enumerator of data what types are allowed by this object
        /// </summary>
        public enum Datatypes { Text, Number, Unknown };

        /// <summary>
        /// Name of the setting
        /// </summary>
        public string Name;

        /// <summary>
        /// data for the setting
        /// </summary>
        public object Data;

        /// <summary>
        /// Type of data contained in the setting
        /// </summary>
        public Datatypes Datatype;

        /// <summary>
        /// UserID for the setting
        /// </summary>
        public string UserID = "-1";

        /// <summary>
        /// Create a setting object, given the Name and the UserID
        /// </summary>
        /// <param name="_Name">Name of the system setting</param>
        public Setting(string _Name, string _UserID)
        {
            // Each new Setting hooks the shared connection's error event only while
            // ErrorLoggingLinked is false, so the handler is not added once per setting.
            UserID = _UserID;
            Name = _Name;
            if (!DataReaderBase.dbConn.ErrorLoggingLinked)
                DataReaderBase.dbConn.ErrorLogged += new DataReaderBase.dbConn.TextDelegate(dbConn_ErrorLogged);
        }

        /// <summary>
        /// Save data to database, as root setting when no UserID is set
        /// </summary>
        public void Save()
        {
            // Null or empty UserID is saved under "-1", the root setting.
            if (UserID == null || UserID == "")
                SaveAsUser("-1");
            else
                SaveAsUser(UserID);
        }

        /// <summary>
        /// Save Data as User setting or root setting
        /// </summary>
        /// <param name="UserID">UserID, -1 = root setting</param>
        public void SaveAsUser(string UserID)
        {
            try
            {
                // Saving is skipped when running from this development path, so settings are never
                // written from that build.
                if (System.Windows.Forms.Application.StartupPath.IndexOf(@"VellaRel\Working Copy\Spectrum") != -1)
                    return;

                // Throws when Data is null; the catch below turns that into a silent no-save.
                string temp = Data.ToString();
                // Double and Single are written with the invariant culture so a comma decimal
                // separator never reaches the database; for example 1.5 is stored as "1.5" and not
                // "1,5".
                switch (Data.GetType().Name)
                {
                    case "Double":
                        temp = ((double)Data).ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                        break;
                    case "Single":
                        temp = ((float)Data).ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                        break;
                }

                // Updates an existing row for this name and user, otherwise inserts one, so at
                // most one row is added per name and user.
                if (IsInDB(UserID))
                {
                    DatabaseObject.DoNonQuery("UPDATE UserSettings SET SettingValue = '" + SqlText(temp) + "' WHERE SettingName = '" + SqlText(Name) + "' AND UserID = " + SqlNumber(UserID));
                }
                else
                {
                    DatabaseObject.DoNonQuery("INSERT INTO UserSettings (UserID,SettingValue,SettingName) VALUES (" + SqlNumber(UserID) + ",'" + SqlText(temp) + "','" + SqlText(Name) + "')");
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns whether this user setting is in the DB
        /// </summary>
        /// <param name="ID">ID of user setting to check</param>
        /// <returns></returns>
        public bool IsInDB(string ID)
        {
            object settingID = DatabaseObject.GetValue("SELECT SettingID FROM UserSettings WHERE SettingName = '" + SqlText(Name) + "' AND UserID = " + SqlNumber(ID));
            // A missing row gives null; an empty string also counts as not found.
            if (settingID != null && settingID != "")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its SQL string literal; null becomes an
        /// empty literal.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Only an integer is passed through into the SQL; anything else becomes NULL, which
        /// matches no row in the WHERE clause, so such an update changes nothing.
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            if (long.TryParse(value, out number))
                return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return "NULL";
        }
    }
}
