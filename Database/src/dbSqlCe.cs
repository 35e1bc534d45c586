#region Using Directives
using System;
using System.Data;
using System.Data.SqlServerCe;
using DataReaderBase;

#endregion
namespace Database
{
    /// <summary>
    /// This class contains methods related to commonly performed SQL Server database activities.
    /// </summary>
    public class dbSqlCe: dbConn
    {
        /// <summary>
        /// Defines an object that can transfer data from our database to our dataset.
        /// Differs from SqlDataReader in that it is not forward only, and can also write to the database.
        /// </summary>
        private SqlCeDataAdapter sqlDA;

        /// <summary>
        /// Connection object.
        /// </summary>
        private SqlCeConnection sqlConn;

        private bool ShowDebug = false;

        public dbSqlCe()
        {
            sqlConn = new SqlCeConnection(dbConn.ConnectionString);
            sqlCmd.Connection = sqlConn;
            // The adapter uses the shared sqlCmd as its select command, so GetTable and the list
            // methods set sqlCmd.CommandText just before calling Fill.
            sqlDA = new SqlCeDataAdapter(sqlCmd);
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this command already exists when
        /// the constructor assigns its connection and wraps it in the adapter.
        /// </summary>
        private SqlCeCommand sqlCmd = new SqlCeCommand();
        private bool ConnActive = false;
        private bool PerformingAction = false;

        #region Connection Management
        /// <summary>
        /// Opens the database connection.
        /// </summary>
        public override bool OpenConn()
        {
            try
            {
                // ConnActive records that this object has opened the connection. A repeat call
                // while it is open returns true without reopening.
                if (!ConnActive)
                {
                    // Verifying Connection String
                    if (sqlConn.ConnectionString != ConnectionString)
                        sqlConn.ConnectionString = ConnectionString;
                    // The connection string is compared with dbConn.ConnectionString on each open,
                    // so a changed value takes effect the next time the connection is opened.
                    sqlConn.Open();
                    ConnActive = true;
                }
                return true;
            }
            catch (Exception e)
            {
                dbConn.LogError("OpenConn Error: " + e.ToString());
                // Failures are logged and reported as false rather than thrown.
                return false;
            }
        }
        public override string GetUnlockCode()
        {
            bool OpenedConn = false;
            // Methods close the connection only if they opened it themselves, so a connection the
            // caller opened stays open after the call.
            if (!ConnActive)
            {
                OpenConn();
                OpenedConn = true;
            }
            DataSet dsTemp = new DataSet();
            GetTable(ref dsTemp, "ManualCode", "UnlockCode");
            if (OpenedConn)
                CloseConn();

            // Only the first row Fill returns is used. An empty ManualCode table yields an empty
            // string.
            if (dsTemp.Tables["ManualCode"].Rows.Count > 0)
            {
                return (string)dsTemp.Tables["ManualCode"].Rows[0]["UnlockCode"];
            }
            else
                return "";
                        
        }

        public override string SaveUnlockCode(string Code)
        {
            bool OpenedConn = false;
            if (!ConnActive)
            {
                OpenConn();
                OpenedConn = true;
            }
            string Sql;
            string br;
            // Single quotes are doubled so the code stays one SQL string literal, for example
            // O'Neil becomes 'O''Neil'. A null code is stored as an empty string. Each call
            // inserts a new row rather than replacing an existing one.
            Sql = "INSERT INTO ManualCode (UnlockCode) VALUES('" + (Code ?? "").Replace("'", "''") + "')";
            br = DoNonQuery(Sql);
            if (OpenedConn)
                CloseConn();
            // Returns "Done" on success or the exception message from DoNonQuery.
            return br;
        }
        /// <summary>
        /// Closes the database connection.
        /// </summary>
        public override void CloseConn()
        {
            try
            {
                sqlConn.Close();
                // ConnActive is cleared only when Close succeeds. After a failed close the object
                // still treats the connection as open.
                ConnActive = false;
            }
            catch (Exception e)
            {
                dbConn.LogError("CloseConn Error: " + e.ToString());
            }
        }
        #endregion

        #region Get Value
        /// <summary>
        /// Returns an object with the database value associated with the SQL statement passed in. Used for Aggregate Scalar SQL statements.
        /// </summary>
        /// <param name="sqlQuery">SQL statement like -- SELECT Count(*) FROM myTable -- </param>
        /// <returns>An object containing value returned by Database</returns>
        public override object GetValue(string sqlQuery)
        {
            #region Wait until released
            // PerformingAction makes other calls on this object wait for the shared sqlCmd,
            // checking every 50 ms until the running call clears it.
            lock (sqlCmd)
            {
                while (PerformingAction)
                {
                    System.Threading.Thread.Sleep(50);
                }
                PerformingAction = true;
            }
            #endregion
            bool OpenedConn = false;
            if (!ConnActive)
            {
                OpenConn();
                OpenedConn = true;
            }
            try
            {
                sqlCmd.CommandText = sqlQuery;
                object ReturnValue = sqlCmd.ExecuteScalar();
                PerformingAction = false;
                return ReturnValue;
            }
            catch (Exception e)
            {
                dbConn.LogError("GetValue Error: " + e.ToString());
                PerformingAction = false;
                // On failure the exception message is returned in place of the scalar result.
                return e.Message;
            }
            finally
            {
                // The finally block clears the flag and closes an owned connection on every exit
                // path, including the returns above.
                PerformingAction = false;
                if (OpenedConn)
                    CloseConn();
            }
        }

        /// <summary>
        /// Executes an SQL statement against a database and WILL attempt to insert image data (ImageData).
        /// </summary>
        /// <param name="sqlQuery">An expression that contains an SQL statement in the following format:
        /// INSERT INTO table_name 
        /// (column1,column2,column3,...) VALUES (value1,value2,value3,...) WHERE ImageData = @ImageData
        /// </param>
        /// <returns>string "Done" or error message.</returns>
        public override string DoNonQuery(string Sql, byte[] ImageData)
        {
            #region Wait until released
            lock (sqlCmd)
            {
                while (PerformingAction)
                {
                    System.Threading.Thread.Sleep(50);
                }
                PerformingAction = true;
            }
            #endregion

            bool OpenedConn = false;
            if (!ConnActive)
            {
                OpenConn();
                OpenedConn = true;
            }
            try
            {
                // A separate command is built so the @ImageData parameter is not left on the
                // shared sqlCmd for later queries.
                SqlCeCommand SqlSrvCmd = new SqlCeCommand();
                SqlSrvCmd.Connection = sqlConn;
                SqlSrvCmd.CommandText = Sql;
                SqlCeParameter sqlParam;
                // The SQL text must refer to @ImageData. The parameter is typed as Image so the
                // byte array is sent as binary data.
                SqlSrvCmd.Parameters.Add(sqlParam = new SqlCeParameter("@ImageData", SqlDbType.Image));
                sqlParam.Value = ImageData;
                SqlSrvCmd.ExecuteNonQuery();
                PerformingAction = false;
                return "Done";
            }
            catch (Exception e)
            {
                dbConn.LogError("DoNonQuery (Image) Error: " + e.ToString());
                PerformingAction = false;
                // Like the other overload, this returns the exception message instead of "Done"
                // and does not rethrow.
                return e.Message;
            }
            finally
            {
                PerformingAction = false;
                if (OpenedConn)
                    CloseConn();
            }
        }


        #endregion

        #region Methods that do not typically return a result set

        /// <summary>
        /// Executes an SQL statement against a database.
        /// </summary>
        /// <param name="sqlQuery">An expression that contains an SQL statement in the following format:
        /// INSERT INTO table_name 
        /// (column1,column2,column3,...)
        /// VALUES (value1,value2,value3,...)
        /// </param>
        /// <returns>string "Done" or error message.</returns>
        public override string DoNonQuery(string sqlQuery)
        {
            #region Wait until released
            lock (sqlCmd)
            {
                while (PerformingAction)
                {
                    System.Threading.Thread.Sleep(50);
                }
                PerformingAction = true;
            }
            #endregion
            bool OpenedConn = false;
            if (!ConnActive)
            {
                OpenConn();
                OpenedConn = true;
            }
            try
            {
                // The statement reuses the shared sqlCmd, which carries no parameters, so the SQL
                // must be complete text.
                sqlCmd.CommandText = sqlQuery;
                sqlCmd.ExecuteNonQuery();
                PerformingAction = false;
                return "Done";
            }
            catch (Exception e)
            {
                dbConn.LogError("DoNonQuery Error: " + e.ToString());
                PerformingAction = false;
                return e.Message;
            }
            finally
            {
                PerformingAction = false;
                if (OpenedConn)
                    CloseConn();
            }
        }
        #endregion

        #region Methods that Return DataSets

        /// <summary>
        /// Fills a Dataset with the specified columns from the specified table and sets the table names (Overloaded)
        /// </summary>
        /// <param name="dsTemp">Name of dataset to fill.</param>
        /// <param name="TableName">Name of Table to be in dataset.</param>
        /// <returns>True if the table was read, false on error.</returns>
        public override bool GetTable(ref DataSet dsTemp, string TableName)
        {
            return GetTable(ref dsTemp, TableName, "*", "", "");
        }

        /// <summary>
        /// Fills a Dataset with the specified columns from the specified table and sets the table names (Overloaded)
        /// </summary>
        /// <param name="dsTemp">Name of dataset to fill.</param>
        /// <param name="TableName">Name of Table to be in dataset.</param>
        /// <param name="Columns">Columns in table to include in dataset.</param>
        /// <returns>True if the table was read, false on error.</returns>
        public override bool GetTable(ref DataSet dsTemp, string TableName, string Columns)
        {
            return GetTable(ref dsTemp, TableName, Columns, "", "");
        }
        /// <summary>
        /// Fills a Dataset with the specified columns from the specified table and sets the table names (Overloaded)
        /// </summary>
        /// <param name="dsTemp">Name of dataset to fill.</param>
        /// <param name="TableName">Name of Table to be in dataset.</param>
        /// <param name="Columns">Columns in table to include in dataset.</param>
        /// <param name="WhereClause">Where clause sql without the "WHERE".</param>
        /// <returns>True if the table was read, false on error.</returns>
        public override bool GetTable(ref DataSet dsTemp, string TableName, string Columns, string WhereClause)
        {
            return GetTable(ref dsTemp, TableName, Columns, WhereClause, "");
        }

        /// <summary>
        /// Fills a Dataset with the specified columns from the specified table and sets the table names (Overloaded)
        /// </summary>
        /// <param name="dsTemp">Name of dataset to fill.</param>
        /// <param name="TableName">Name of Table to be in dataset.</param>
        /// <param name="Columns">Columns in table to include in dataset.</param>
        /// <param name="WhereClause">Where clause sql without the "WHERE".</param>
        /// <param name="OrderByColumns">Sort order of the data</param>
        /// <returns>True if the table was read, false on error.</returns>
        public override bool GetTable(ref DataSet dsTemp, string TableName, string Columns, string WhereClause, string OrderByColumns)
        {
            #region Wait until released
            lock (sqlCmd)
            {
                while (PerformingAction)
                {
                    System.Threading.Thread.Sleep(50);
                }
                PerformingAction = true;
            }
            #endregion
            bool OpenedConn = false;
            if (!ConnActive)
            {
                OpenConn();
                OpenedConn = true;
            }
            // Example: Columns "UnlockCode", TableName "ManualCode", WhereClause "Id > 1" and
            // OrderByColumns "Id" build SELECT UnlockCode FROM ManualCode WHERE (Id > 1) ORDER BY
            // Id.
            string sqlQuery = "SELECT ";
            sqlQuery += Columns;
            sqlQuery += " FROM ";
            sqlQuery += TableName;
            // An empty string leaves the WHERE clause out. The parentheses keep an OR inside the
            // clause grouped as a single condition.
            if (WhereClause != "")
            {
                sqlQuery += " WHERE (";
                sqlQuery += WhereClause;
                sqlQuery += ")";
            }
            if (OrderByColumns != "")
            {
                sqlQuery += " ORDER BY ";
                sqlQuery += OrderByColumns;
                sqlQuery += "";
            }
            try
            {
                sqlCmd.CommandText = sqlQuery;
                // Clearing both the rows and the tables leaves the DataSet holding only the result
                // of this query, under the name TableName.
                dsTemp.Clear();
                dsTemp.Tables.Clear();
                // Fill receives the table name as a DataSet table name, so callers read the result
                // through dsTemp.Tables[TableName].
                sqlDA.Fill(dsTemp, TableName);
                PerformingAction = false;
                return true;
            }
            catch (Exception e)
            {
                dbConn.LogError("GetTable Error: " + e.ToString() + "\n\nSQL:\n" + sqlQuery);
                PerformingAction = false;
                // An error is logged together with the SQL text and reported as false. dsTemp has
                // already been cleared at that point.
                return false;
            }
            finally
            {
                PerformingAction = false;
                if (OpenedConn)
                    CloseConn();
            }
        }

        /// <summary>
        /// Returns a list of strings containing the table names in the currently accessible database.
        /// </summary>
        /// <returns>String array of table names.</returns>
        public override string[] GetTableList()
        {
            #region Wait until released
            lock (sqlCmd)
            {
                while (PerformingAction)
                {
                    System.Threading.Thread.Sleep(50);
                }
                PerformingAction = true;
            }
            #endregion

            bool OpenedConn = false;
            try
            {
                if (!ConnActive)
                {
                    OpenConn();
                    OpenedConn = true;
                }
                #region Get Table Names
                DataSet dsTables = new DataSet();
                // information_schema.tables returns one row per user table in the open database file.
                sqlCmd.CommandText = "select TABLE_NAME from information_schema.tables";
                dsTables.Clear();
                dsTables.Tables.Clear();
                sqlDA.Fill(dsTables, "TABLES");
                // The array is sized to the row count, so a database with no tables yields an empty
                // array rather than null.
                string[] TableList = new string[dsTables.Tables["TABLES"].Rows.Count];
                for (int i=0; i < TableList.Length; i++)
                    TableList[i] = dsTables.Tables["TABLES"].Rows[i]["TABLE_NAME"].ToString();
                #endregion
                return TableList;
            }
            finally
            {
                // The connection is closed and the flag released on every exit path.
                if (OpenedConn)
                    CloseConn();
                PerformingAction = false;
            }
        }

        /// <summary>
        /// Returns a list of column names from the passed table.
        /// </summary>
        /// <param name="TableName">Table to analyze.</param>
        /// <returns>String array of column names.</returns>
        public override string[] GetColumnList(string TableName)
        {
            #region Wait until released
            lock (sqlCmd)
            {
                while (PerformingAction)
                {
                    System.Threading.Thread.Sleep(50);
                }
                PerformingAction = true;
            }
            #endregion
            bool OpenedConn = false;
            try
            {
                if (!ConnActive)
                {
                    OpenConn();
                    OpenedConn = true;
                }
                DataSet dsTemp = new DataSet();
                // The table name is placed in a string literal with its single quotes doubled, for
                // example Order's becomes 'Order''s'. A null name matches TABLE_NAME = ''.
                sqlCmd.CommandText = "select COLUMN_NAME from information_schema.COLUMNS "
                    + "WHERE TABLE_NAME = '" + (TableName ?? "").Replace("'", "''") + "'";
                dsTemp.Clear();
                dsTemp.Tables.Clear();
                sqlDA.Fill(dsTemp, "Columns");
                // A table name with no matching rows yields an empty array.
                string[] ColNames = new string[dsTemp.Tables["Columns"].Rows.Count];
                for (int i = 0; i < ColNames.Length; i++)
                    ColNames[i] = dsTemp.Tables["Columns"].Rows[i]["COLUMN_NAME"].ToString();
                return ColNames;
            }
            finally
            {
                if (OpenedConn)
                    CloseConn();
                PerformingAction = false;
            }
        }


        #endregion
    }
}
