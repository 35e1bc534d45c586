/*
 * Checks whether a test-data database needs upgrading and performs the upgrade. UpgradeNeeded
 * calls GetVersion and then compares CurrentVersion with LatestVersion as strings. For an older
 * database, UpgradeDatabase adds and numbers an [Order] column on the four menu tables through
 * AddTestOrder, then stores LatestVersion in the Version table. Every database read and write goes
 * through DatabaseObject.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Drawing;
using Libraries;
using System.Data;
using Libraries.Logging;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Spectrum.DataBaseUpgrader
{
    public partial class Upgrader
    {
        private delegate void TextDelegate(string text);

        #region Import/Export

        #region Rulings

        /// <summary>
        /// Only level 3 does a lookup. It finds the TestID of the ThirdLevel row with this name,
        /// then returns the TestID of the FourthLevel row whose ParentID matches it. Levels 1, 2
        /// and any other value return an empty string.
        /// </summary>
        string GetFourthLevelID(int fromLevel, string fromTestName)
        {
            string ret = "";

            switch (fromLevel)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    string testid;

                    // A null name is treated as empty, and single quotes are doubled so a name
                    // containing an apostrophe stays inside the SQL string literal.
                    object testidValue = DatabaseObject.GetValue("SELECT TestID FROM ThirdLevel WHERE Name = '" + (fromTestName ?? "").Replace("'", "''") + "' ");
                    // If no ThirdLevel row matches, the null result becomes an empty testid and
                    // the method returns an empty string.
                    testid = testidValue == null ? "" : testidValue.ToString();
                    if (testid == "")
                        break;
                    ret = DatabaseObject.GetValue("SELECT TestID FROM FourthLevel WHERE ParentID = " + testid).ToString();

                    break;
            }

            return ret;
        }


        #endregion

        #endregion

        #region Versions tables

        /// <summary>
        /// One upgrade step. A database older than LatestVersion gets the [Order] column on each
        /// menu table that lacks it and its Version row set to LatestVersion. Returns true, ending
        /// the upgrade loop, when there is no step for the version (unreadable, or not older).
        /// </summary>
        private bool UpgradeDatabase(string FromVersion)
        {
            System.Version from;
            try
            {
                from = new System.Version(FromVersion);
            }
            catch
            {
                return true;
            }
            // System.Version compares numerically. If LatestVersion is "2.3", "2.1" proceeds to
            // the upgrade while "2.3" returns true, and "2.10" counts as newer than "2.9".
            if (from >= new System.Version(LatestVersion))
                return true;

            SetStatusMessageText("Upgrading Test Data from " + FromVersion + " to " + LatestVersion);
            Log.Addline(">>DBupdater upgrading " + FromVersion + " to " + LatestVersion);
            foreach (string table in new string[] { "TopLevelMenu", "SecondLevel", "ThirdLevel", "FourthLevel" })
            {
                // Tables that already have the column are skipped, so their existing numbering is
                // left untouched.
                if (Array.IndexOf(DatabaseObject.GetColumnList(table), "Order") == -1)
                    AddTestOrder(table);
            }
            // The statement has no WHERE clause, so it sets every row of the Version table to
            // LatestVersion.
            DatabaseObject.DoNonQuery("UPDATE Version SET Version = @p0", LatestVersion);
            return false;
        }

        #endregion

        /// <summary>
        /// Adds an [Order] column that defaults to 1.0 if it is absent. It then renumbers the rows
        /// 1, 2, 3… within each ParentID group, in TestID order.
        /// </summary>
        private void AddTestOrder(string TableName)
        {
            string[] columns = DatabaseObject.GetColumnList(TableName);

            bool exists = false;
            foreach (string column in columns)
            {
                if (column == "Order")
                {
                    exists = true;
                    break;
                }
            }

            string Sql;

            if (!exists)
            {
                Sql = "ALTER TABLE " + TableName + " ADD Column [Order][float]NOT NULL DEFAULT 1.0";
                DatabaseObject.DoNonQuery(Sql);
            }

            DataSet TestIDs = new DataSet();
            // Sorting by ParentID and then TestID keeps siblings adjacent, which the counter reset
            // below depends on.
            DatabaseObject.GetTable(ref TestIDs, TableName, "TestID,ParentID", "", "ParentID,TestID");

            string ParentID = "";
            int i = 1;
            foreach (System.Data.DataRow dr in TestIDs.Tables[TableName].Rows)
            {
                // For rows (ParentID 5, TestID 10), (5, 12) and (7, 3), this gives orders 1, 2 and
                // 1.
                if (dr["ParentID"].ToString() != ParentID)
                {
                    ParentID = dr["ParentID"].ToString();
                    i = 1;
                }

                DatabaseObject.DoNonQuery("UPDATE " + TableName + " SET [Order] = " + i + " WHERE TestID = " + dr["TestID"].ToString());
                i++;
            }
        }


        /// <summary>
        /// Convert SQLServer Image to .NetImage
        /// </summary>
        /// <param name="Source">SQLServer Image</param>
        /// <returns>.NetImage</returns>
        private static Image ConvertToImage(Object Source)
        {
            // Returns null for a null value, for DBNull, and for bytes that cannot be read as an
            // image.
            if (Source != null)
            {
                try
                {
                    Image img = new Bitmap(10, 10);
                    if (Source == System.DBNull.Value)
                        return null;
                    System.IO.MemoryStream ms = new
                    System.IO.MemoryStream((byte[])Source);
                    img = Image.FromStream(ms);
                   
                    return img;
                }

                catch 
                {
                    return null;
                }
            }
            else
                return null;
        }

        private byte[] ConvertToBytes(string Data)
        {
            // Characters outside the 0–127 ASCII range are encoded as '?'.
            System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
            return enc.GetBytes(Data);
        }

        public bool UpgradeNeeded()
        {

            Log.Addline("Getting Version");

            GetVersion();

            Log.Addline("CurrentVersion: " + CurrentVersion + ", LatestVersion: " + LatestVersion);

            // This is an ordinal string comparison, so "2.0" and "2.0.0" count as different
            // versions.
            if (CurrentVersion != LatestVersion)
            {
                return true;
            }

            return false;
        }
    }
}
