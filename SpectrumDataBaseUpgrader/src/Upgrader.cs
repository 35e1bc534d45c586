/*
 * Runs a database upgrade on a background thread. UpgradeDB sets UpgradingDB and starts a thread
 * that reads the stored version, then calls UpgradeDatabase and re-reads the version until it
 * matches LatestVersion or UpgradeDatabase returns true. Progress text goes to StatusMessage and
 * is passed to that control's UI thread when needed.
 */
using System;
using System.Windows.Forms;

#region added usings
using System.Data;
using System.IO;

using Libraries;
using Libraries.Logging;

using Spectrum.DataBaseUpgrader;
#endregion

namespace Spectrum.DataBaseUpgrader
{
    public partial class Upgrader
    {
        private System.Drawing.Image tempImg;

        private MemoryStream ms = new MemoryStream();

        private string LatestVersion = "5.7.1.0";
        private string CurrentVersion = "?";
        public bool UpgradingDB = false;

        public TextBox StatusMessage = new TextBox();

        #region Constructors
        public Upgrader()
        { 
        }
        #endregion

        #region Private Functions

        public string CheckDBAvailability()
        {
            string message = "";
            return message;
        }

        public void UpgradeDB()
        {
            // The flag is set before the thread starts, so a caller checking it right after this
            // call sees true.
            UpgradingDB = true;
            System.Threading.Thread t = new System.Threading.Thread(UpgradeThread);
            t.Name = "Database Upgrade Thread";
            t.Start();
        }

        private void UpgradeThread()
        {
            GetVersion();
            SetStatusMessageText("Creating Test Data Backup, Please Wait...");
            System.Threading.Thread.Sleep(2000);

            // The loop only moves forward if each UpgradeDatabase call changes the stored version;
            // a true return ends it early.
            while (CurrentVersion != LatestVersion)
            {
                if( UpgradeDatabase(CurrentVersion) )
                    break;
                GetVersion();
            }
            UpgradingDB = false;
        }

        private void GetVersion()
        {
            SetStatusMessageText("Getting Current Test Data Version");
            Log.Addline(">>DBupdater getting version");
            object val = DatabaseObject.GetValue("SELECT Version FROM Version");
            CurrentVersion = (string)val;
        }

        private void SetStatusMessageText(string NewText)
        {
            // Invoke blocks the upgrade thread until the UI thread has run this same method with
            // the text.
            if (StatusMessage.InvokeRequired)
                StatusMessage.Invoke(new TextDelegate(SetStatusMessageText), NewText);
            else
                StatusMessage.Text = NewText;
        }
        #endregion
    }
}
