#region Imports
using System;
using System.Data;
#endregion

namespace Libraries
{
    /// <summary>
    /// Static front for the SqlCe connection. Most calls open it lazily on first use.
    /// </summary>
    public sealed class DatabaseObject
    {
        private static bool LogObject = false;
        private static bool Initialized = false;
        private static DataReaderBase.dbConn mydbConn = null;

        private static void Init()
        {
            if (LogObject)
                Logging.Log.Addline("DatabaseObject Initializing");

            mydbConn = Database.ProtectedReference.dbSqlCe;

            if (LogObject)
                Logging.Log.Addline("DatabaseObject created");

            // When opening fails Initialized stays false, so the next call tries to open again.
            Initialized = mydbConn.OpenConn();

            if (Initialized)
            {
                if (LogObject)
                    Logging.Log.Addline("DatabaseObject Opened");
            }
            else
                if (LogObject)
                Logging.Log.Addline("DatabaseObject Open Failed");
        }

        /// <summary>
        /// Gets or sets the path to the current database
        /// </summary>
        public static string DBPath
        {
            get
            {
                if (!Initialized)
                    Init();
                // The getter opens the connection first, but the setter does not, so a path set
                // before first use is in place when Init opens the connection.
                return DataReaderBase.dbConn.DBPath;
            }
            set
            {
                DataReaderBase.dbConn.DBPath = value;
            }
        }

        /// <summary>
        /// Function to execute an SQL query to get a single value
        /// </summary>
        /// <param name="Query">SQL Query to execute on the underlying database: must return a single value</param>
        /// <returns>the value returned from the database, or NULL</returns>
        public static object GetValue(string Query)
        {
            if (LogObject)
                Logging.Log.Addline("DatabaseObject GetValue Started");
            if (!Initialized)
                Init();
            if (LogObject)
                Logging.Log.Addline("DatabaseObject GetValue executing");
            object Res = mydbConn.GetValue(Query);
            if (LogObject)
                Logging.Log.Addline("DatabaseObject GetValue executed");
            return Res;
        }

        /// <summary>
        /// Function to execute an SQL query to get a single value
        /// </summary>
        /// <param name="Query">SQL Query to execute on the underlying database: must return a single value</param>
        /// <param name="Values">values bound to the placeholders @p0, @p1, ... of the query, in order</param>
        /// <returns>the value returned from the database, or NULL</returns>
        public static object GetValue(string Query, params object[] Values)
        {
            if (!Initialized)
                Init();
            return mydbConn.GetValue(Query, Values);
        }

        /// <summary>
        /// Function to return all the tables in the database
        /// </summary>
        /// <returns>a list of the table names in the database</returns>
        public static string[] GetTableList()
        {
            // The table and column lists open the connection lazily, like the other calls. The
            // unlock-code pass-throughs below skip the lazy Init, so calling them first uses a
            // null connection.
            if (!Initialized)
                Init();
            return mydbConn.GetTableList();
        }

        /// <summary>
        /// fuction to return the columns in a table
        /// </summary>
        /// <param name="TableName">Name of Table</param>
        /// <returns>a string array containg the column names in the base</returns>
        public static string[] GetColumnList(string TableName)
        {
            if (!Initialized)
                Init();
            return mydbConn.GetColumnList(TableName);
        }

        /// <summary>
        /// function to get the user unlock code
        /// </summary>
        /// <returns>string contining the user unlock code</returns>
        public static string GetUnlockCode()
        {
            return mydbConn.GetUnlockCode();
        }

        /// <summary>
        /// function to save the user unlock code
        /// </summary>
        /// <param name="UnlockCode">user unlock code to be saved</param>
        /// <returns>string contining error from the save, no error returns EMPTY string</returns>
        public static string SaveUnlockCode(string UnlockCode)
        {
            return mydbConn.SaveUnlockCode(UnlockCode);
        }

        /// <summary>
        /// function to populate a dataset with a table
        /// </summary>
        /// <param name="dsTemp"> dataset to populate</param>
        /// <param name="TableName"> name of table to copy to dataset</param>
        /// <returns>true; completed with success</returns>
        public static bool GetTable(ref System.Data.DataSet dsTemp, string TableName)
        {
            return GetTable(ref dsTemp, TableName, "*", "", "");
        }

        /// <summary>
        /// function to populate a dataset with a table
        /// </summary>
        /// <param name="dsTemp"> dataset to populate</param>
        /// <param name="TableName"> name of table to copy to dataset</param>
        /// <param name="Columns">string containg comma separated names of columns to retrieve</param>
        /// <returns>true; completed with success</returns>
        public static bool GetTable(ref System.Data.DataSet dsTemp, string TableName, string Columns)
        {
            return GetTable(ref dsTemp, TableName, Columns, "", "");
        }

        /// <summary>
        /// function to populate a dataset with a table
        /// </summary>
        /// <param name="dsTemp"> dataset to populate</param>
        /// <param name="TableName"> name of table to copy to dataset</param>
        /// <param name="Columns">string containg comma separated names of columns to retrieve</param>
        /// <param name="WhereClause">string containg the where clause to the query</param>
        /// <returns>true; completed with success</returns>
        public static bool GetTable(ref System.Data.DataSet dsTemp, string TableName, string Columns, string WhereClause)
        {
            return GetTable(ref dsTemp, TableName, Columns, WhereClause, "");
        }

        /// <summary>
        /// function to populate a dataset with a table
        /// </summary>
        /// <param name="dsTemp"> dataset to populate</param>
        /// <param name="TableName"> name of table to copy to dataset</param>
        /// <param name="Columns">string containg comma separated names of columns to retrieve</param>
        /// <param name="WhereClause">string containg the where clause to the query</param>
        /// <param name="OrderByColumns">string containg the order by clause</param>
        /// <returns>true; completed with success</returns>
        public static bool GetTable(ref System.Data.DataSet dsTemp, string TableName, string Columns, string WhereClause, string OrderByColumns)
        {
            if (!Initialized)
                Init();
            return mydbConn.GetTable(ref dsTemp, TableName, Columns, WhereClause, OrderByColumns);
        }

        /// <summary>
        /// function to populate a dataset with a table
        /// </summary>
        /// <param name="dsTemp"> dataset to populate</param>
        /// <param name="TableName"> name of table to copy to dataset</param>
        /// <param name="Columns">string containg comma separated names of columns to retrieve</param>
        /// <param name="WhereClause">string containg the where clause to the query</param>
        /// <param name="OrderByColumns">string containg the order by clause</param>
        /// <param name="Values">values bound to the placeholders @p0, @p1, ... of the where clause, in order</param>
        /// <returns>true; completed with success</returns>
        public static bool GetTable(ref System.Data.DataSet dsTemp, string TableName, string Columns, string WhereClause, string OrderByColumns, params object[] Values)
        {
            if (!Initialized)
                Init();
            return mydbConn.GetTable(ref dsTemp, TableName, Columns, WhereClause, OrderByColumns, Values);
        }

        /// <summary>
        /// Test function to test openning the db
        /// </summary>
        /// <returns> returns the success result as a string</returns>
        public static string TestOpen()
        {
            // Only reports on a fresh connection; it refuses once the shared one is open.
            if (Initialized)
            {
                return "cannot open, db already initialized";
            }
            else
            {
                DataReaderBase.dbConn myTestdbConn = Database.ProtectedReference.dbSqlCe;
                bool retTest = myTestdbConn.OpenConn();
                if (retTest)
                {
                    myTestdbConn.CloseConn();
                    myTestdbConn = null;
                    return "PASS";
                }
                else
                {
                    myTestdbConn = null;
                    return "FAILED";
                }
                
            }
        }

        /// <summary>
        /// Function to do a non query SQL statement
        /// </summary>
        /// <param name="sqlQuery">string containg the SQL query to execute</param>
        /// <returns>string containing the results of the query</returns>
        public static string DoNonQuery(string sqlQuery)
        {
            if (!Initialized)
                Init();
            return mydbConn.DoNonQuery(sqlQuery);
        }

        /// <summary>
        /// Function to do a non query SQL statement
        /// </summary>
        /// <param name="sqlQuery">string containg the SQL query to execute</param>
        /// <param name="ImageData">Image binary containg data to be entered into the database</param>
        /// <returns>string containing the results of the query</returns>
        public static string DoNonQuery(string sqlQuery, Byte[] ImageData)
        {
            if (!Initialized)
                Init();
            return mydbConn.DoNonQuery(sqlQuery, ImageData);
        }

        /// <summary>
        /// Function to do a non query SQL statement
        /// </summary>
        /// <param name="sqlQuery">string containg the SQL query to execute</param>
        /// <param name="Values">values bound to the placeholders @p0, @p1, ... of the query, in order</param>
        /// <returns>string containing the results of the query</returns>
        public static string DoNonQuery(string sqlQuery, params object[] Values)
        {
            if (!Initialized)
                Init();
            return mydbConn.DoNonQuery(sqlQuery, Values);
        }

        /// <summary>
        /// Function to close the underlying connection
        /// does not throw exception if database already closed
        /// </summary>
        public static void Close()
        {
            if (LogObject)
                Logging.Log.Addline("DatabaseObject Close requested");
            if (Initialized)
            {
                // Drops the reference without closing the connection; the next call runs Init
                // again.
                mydbConn = null;
                if (LogObject)
                    Logging.Log.Addline("DatabaseObject null completed.");
                Initialized = false;
            }
            else
                if (LogObject)
                Logging.Log.Addline("DatabaseObject Close Not needed");
        }
    }
}
