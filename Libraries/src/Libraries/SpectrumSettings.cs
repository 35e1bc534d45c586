/*
 * Process-wide cache of user settings keyed by user ID and setting name. The first read through
 * the indexer loads the UserSettings table. Each row goes back through the same indexer, which
 * creates the entry and then stores the row's value. A name that is not cached is added on demand,
 * seeded from the registry when that holds a non-empty value.
 */
using System;
using System.Collections.Generic;

namespace Libraries
{
    /// <summary>
    /// Class to controle settings for the Spectrum Suite
    /// </summary>
    public static class SpectrumSettings
    {
        public static SettingsCollection Settings = new SettingsCollection();
    }

    /// <summary>
    /// Collecion of settings for the spectrum suite
    /// </summary>
    public class SettingsCollection
    {
        private bool Loading = false;
        private bool Initialized = false;
        /// <summary>
        /// Indexer for the Settings collection
        /// </summary>
        /// <param name="settingName">Name of System setting to get data for</param>
        /// <returns>a setting based on the setting name</returns>
        public Setting this[string UserID ,string settingName]
        {
            get
            {
                // Loading stops the indexer calls made by LoadSettings from starting another load,
                // and Initialized stays false after a failed load, so the next read retries.
                if (!Initialized && !Loading)
                    LoadSettings();

                foreach (Setting x in Settings)
                    if (x.Name == settingName && x.UserID == UserID)
                        return x;
                
                // A lookup that misses always adds an entry, so reading an unknown name grows the
                // list; Data stays null unless the registry has a value.
                Setting newSetting = new Setting(settingName,UserID);
                Settings.Add(newSetting);
                
                string registryValue = RegistryAccess.GetValue(settingName);
                if (registryValue != "")
                    newSetting.Data = registryValue;

                return newSetting;
            }
            // The setter matches on the indexer arguments, not on the Name or UserID of the value,
            // and never triggers a load.
            set 
            {
                foreach (Setting x in Settings)
                    if (x.Name == settingName && x.UserID == UserID)
                    {
                        Settings[Settings.IndexOf(x)] = value;
                        return;
                    }
                Settings.Add(value);
            }
        }

        public System.Collections.Generic.List<Setting> Settings = new System.Collections.Generic.List<Setting>();

        public void LoadSettings()
        {
            try
            {
                Logging.Log.Addline("Loading UserSettings Array");
                Loading = true;
                // Clearing first means a reload replaces every entry, including any added by the
                // setter.
                Settings.Clear();
                Logging.Log.Addline("Creating Database objects");
                System.Data.DataSet dsTemp = new System.Data.DataSet();
                Logging.Log.Addline("Getting data");
                DatabaseObject.GetTable(ref dsTemp, "UserSettings");
                Logging.Log.Addline("Loading UserSettings data");
                foreach (System.Data.DataRow row in dsTemp.Tables["UserSettings"].Rows)
                {
                    // Database values are stored as strings; when two rows share a user and name,
                    // the later row's value wins.
                    this[row["UserID"].ToString(),row["SettingName"].ToString()].Data = row["SettingValue"].ToString();
                }
                Initialized = true;
                Logging.Log.Addline("Data Loaded");
            }
            catch (Exception ex)
            {
                Logging.Log.Addline("UserSettings Data Load Error: " + ex.ToString());
            }
            Loading = false;
        }
    }
}
