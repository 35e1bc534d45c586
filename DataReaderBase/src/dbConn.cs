/*
 * Defines a base for database access that keeps one database path and connection string shared by
 * all instances, plus a static event through which error text is reported to whatever listener is
 * attached. Query, non-query, table, schema and unlock-code methods are virtual and return only
 * empty defaults here (null, false or an empty string), so real work happens in subclasses that
 * override them.
 */
using System;
using System.Data;

namespace DataReaderBase 
{
    public class dbConn
    {
        /// <summary>
        /// Static, so every instance and subclass reads the same path; it defaults to Spectrum.dat
        /// in the application's startup folder.
        /// </summary>
        private static string dbpath = System.Windows.Forms.Application.StartupPath + @"\Spectrum.dat";

        /// <summary>
        /// Static initializers run in textual order, so dbpath must stay declared above this line
        /// or DBPath would still be null here.
        /// </summary>
        protected static string ConnectionString = @"Data Source=" + dbConn.DBPath + @";password=<db-password>";

        #region Property
        public static string DBPath
        {
            get { return dbpath; }

            set
            {
                dbpath = value;
                // Rebuilding the connection string here keeps it matched to the path; writing
                // dbpath directly would leave the old string in use.
                ConnectionString = @"Data Source=" + value + @";password=<db-password>";
            }
        }
        #endregion

        #region Event Setups

        public delegate void TextDelegate(string Text);

        public static event TextDelegate ErrorLogged;

        #endregion

        #region Error Handling
        public static void LogError(string error)
        {
            // With no subscribers the message is dropped silently.
            if (ErrorLogged != null) ErrorLogged(error);
        }

        public static bool ErrorLoggingLinked
        {
            get
            {
                if (ErrorLogged == null)
                    return false;
                else
                    return true;

            }
        }


        #endregion

        #region SetDBPath
        public void SetDBPath(string _DBPath)
        {
            // Although an instance method, this changes the static path and connection string for
            // every instance.
            dbConn.DBPath = _DBPath;

        }
        #endregion
        public virtual object GetValue(string sqlQuery)
        {
            return null;
        }

        public virtual object GetValue(string sqlQuery, bool CloseThreaded)
        {
            return null;
        }

        /// <summary>
        /// Values bound to the placeholders @p0, @p1, ... of the query, in order.
        /// </summary>
        public virtual object GetValue(string sqlQuery, params object[] Values)
        {
            return null;
        }

        public virtual bool OpenConn()
        {
            return false;
        }

        public virtual string GetUnlockCode()
        {
            return "";
        }


        public virtual String SaveUnlockCode(String Code)
        {
            return "";
        }

        public virtual void CloseConn()
        { }


        public virtual string DoNonQuery(string sqlQuery)
        {
            return "";

        }

        public virtual string DoNonQuery(String Sql, Byte[] ImageData)
        {
            return "";

        }

        public virtual string DoNonQuery(string sqlQuery, params object[] Values)
        {
            return "";
        }

        public virtual bool GetTable(ref DataSet dsTemp, String TableName)
        {
            // These overloads fill defaults ("*" columns, empty where and order) and resolve to
            // the five-string overload, not the params one, so they return false unless that
            // overload is overridden.
            return this.GetTable(ref dsTemp, TableName, "*", "", "");
        }

        public virtual bool GetTable(ref DataSet dsTemp, String TableName, String Columns)
        {
            return this.GetTable(ref dsTemp, TableName, Columns, "", "");
        }

        public virtual bool GetTable(ref DataSet dsTemp, String TableName, String Columns, String WhereClause)
        {
            return this.GetTable(ref dsTemp, TableName, Columns, WhereClause, "");
        }

        public virtual bool GetTable(ref DataSet dsTemp, String TableName, String Columns, String WhereClause, String OrderByColumns)
        {
            return false;
        }

        public virtual bool GetTable(ref DataSet dsTemp, String TableName, String Columns, String WhereClause, String OrderByColumns, params object[] Values)
        {
            return false;
        }


        #region GetDataBaseTableList

        /// <summary>
        /// The base returns null, so callers must handle a missing list.
        /// </summary>
        public virtual string[] GetTableList()
        {
            return null;
        }

        #endregion

        #region GetDataBaseColumnList

        public virtual string[] GetColumnList(string TableName)
        {
            return null;
        }

        #endregion

    }
}
