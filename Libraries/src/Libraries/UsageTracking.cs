using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Libraries
{
    /// <summary>
    /// Records which tests and screens are clicked, one line per click, and uploads them to the
    /// SURI data service. Clicks not yet uploaded are kept in UsageData.txt beside the program
    /// (ClickCounter.SaveData) and read back by Init on the next start.
    /// </summary>
    public static class UsageTracking
    {
        private const string UserKey = "YOUR_SURI_KEY";
        internal static List<string> Clicks = new List<string>();

        internal static string DataFile
        {
            get { return Path.Combine(Application.StartupPath, "UsageData.txt"); }
        }

        public static void Init()
        {
            lock (Clicks)
            {
                if (File.Exists(DataFile))
                    foreach (string line in File.ReadAllLines(DataFile))
                        if (!Clicks.Contains(line))
                            Clicks.Add(line);
            }
        }

        /// <summary>
        /// Details are the clicked item's id and table (or name); Name is its path as shown.
        /// </summary>
        public static void RegisterClick(string User, object[] Details, string Name)
        {
            string details = Details == null ? "" : string.Join("|", Array.ConvertAll(Details, d => Convert.ToString(d)));
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + User + "\t" + ClickCounter.UserID + "\t" + details + "\t" + Name;
            lock (Clicks)
                Clicks.Add(line.Replace("\r", " ").Replace("\n", " "));
        }

        /// <summary>
        /// Sends every recorded click, the saved ones of earlier runs among them (the start-up
        /// upload runs before Init at START); on an answer without "Error" they count as sent and
        /// are dropped from memory and from the saved file.
        /// </summary>
        public static void UploadData(string Email, string MachineID)
        {
            Init();
            string[] lines;
            lock (Clicks)
                lines = Clicks.ToArray();
            if (lines.Length == 0)
                return;
            try
            {
                string result = new SURIWS.SURIDataService().UploadData(UserKey, Email, MachineID, string.Join("\n", lines));
                Logging.Log.Addline("UsageTracking upload: " + result);
                if (result != null && result.IndexOf("Error") == -1)
                {
                    lock (Clicks)
                        Clicks.RemoveRange(0, lines.Length);
                    ClickCounter.SaveData();
                }
            }
            catch (Exception ex)
            {
                Logging.Log.Addline("UsageTracking upload failed: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// The profile the clicks are counted for, and the saving of clicks not yet uploaded.
    /// </summary>
    public static class ClickCounter
    {
        public static string UserID = "-1";

        public static void SaveData()
        {
            try
            {
                lock (UsageTracking.Clicks)
                {
                    if (UsageTracking.Clicks.Count == 0)
                        File.Delete(UsageTracking.DataFile);
                    else
                        File.WriteAllLines(UsageTracking.DataFile, UsageTracking.Clicks.ToArray());
                }
            }
            catch (Exception ex)
            {
                Logging.Log.Addline("ClickCounter.SaveData: " + ex.Message);
            }
        }
    }
}
