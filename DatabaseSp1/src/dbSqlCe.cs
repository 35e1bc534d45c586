/*
 * Wraps a SQL Server Compact database behind the dbConn operations, using one connection, one
 * command and one adapter built on that command, all shared by every query. Each method that
 * executes SQL first claims a shared busy flag, opens the connection if it is closed, runs its
 * statement, and closes the connection again only if it was the one that opened it. Because the
 * command is shared, each call rewrites its text and parameters, and the adapter fills from
 * whatever the command holds at that moment. Values are bound as @p0, @p1 through AddValues. Most
 * failures are logged and reported as false, an error string or a message rather than thrown.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Threading;
using DataReaderBase;


namespace DatabaseSp1
{
    public class dbSqlCe : dbConn
    {
        /// <summary>
        /// Built over sqlCmd in the constructor, so Fill runs whatever CommandText and Parameters
        /// sqlCmd holds when it is called.
        /// </summary>
        private SqlCeDataAdapter sqlDA;
        private SqlCeConnection sqlConn;
        private SqlCeCommand sqlCmd = new SqlCeCommand();
        /// <summary>
        /// Set true only after Open succeeds and false only after Close succeeds, so a failed open
        /// leaves it false.
        /// </summary>
        private bool ConnActive = false; //Is Connection active. False = closed, true = open;
        /// <summary>
        /// Claimed and released by the query methods; the check and the set happen inside
        /// lock(sqlCmd), so only one caller can switch it from false to true.
        /// </summary>
        private bool PerformingAction = false; //current is being used, just wait here until previous SQL is completed;

        /// <summary>
        /// When true, the methods write progress steps through LogError; nothing shown sets it.
        /// </summary>
        private bool LogObject = false;

        public dbSqlCe()
        {

            // Takes the shared connection string as it is now; OpenConn copies in any later change
            // before it opens.
            sqlConn = new SqlCeConnection(dbConn.ConnectionString);
            sqlCmd.Connection = sqlConn;
            sqlDA = new SqlCeDataAdapter(sqlCmd);
        }

        public override bool OpenConn()
        {
            try
            {
                
                if (ConnActive == false)
                {
                    if (LogObject == true)
                        LogError("Openening Connection");

                    // The string is only reassigned while the connection is known to be closed.
                    if (sqlConn.ConnectionString != dbConn.ConnectionString)
                        sqlConn.ConnectionString = dbConn.ConnectionString;

                    sqlConn.Open();
                    ConnActive = true;
                }
                else
                    LogError("???Connection alread open");
                return true;
            }
            catch (Exception ex)
            {
                dbConn.LogError("OpenConn Error: " + ex.ToString());
                return false;
            }
        }

        public override string GetUnlockCode()
        {
            // Lets a caller that holds the connection open keep it open across this call.
            bool OpenedWhenNeeded = false; //set to true by THIS function, and need to be closed by THIS function

            if (ConnActive == false)
            {
                OpenConn();
                OpenedWhenNeeded = true;
            }

            DataSet dsTmp = new DataSet();
            // GetTable claims the busy flag itself, so this method does not claim it; the query is
            // "SELECT UnlockCode FROM ManualCode".
            GetTable(ref dsTmp, "ManualCode", "UnlockCode");

            if (OpenedWhenNeeded == true)
                CloseConn();



            // With several rows only the first is used; with none the result is an empty string.
            if (dsTmp.Tables["ManualCode"].Rows.Count > 0)
            {
                return (string)dsTmp.Tables["ManualCode"].Rows[0]["UnlockCode"];
            }
            else
                return "";



        }

        public override string SaveUnlockCode(string Code)
        {
            bool OpenedWhenNeeded = false; //set to true by THIS function, and need to be closed by THIS function

            if (ConnActive == false)
            {
                OpenConn();
                OpenedWhenNeeded = true;
            }

            // Single quotes are doubled so the code stays one literal, e.g. a'b becomes
            // VALUES('a''b'); a null code is stored as an empty string.
            string sqlQuery = "INSERT INTO ManualCode (UnlockCode) VALUES('" + (Code ?? "").Replace("'", "''") + "')";

            // The result is "Done" on success or the exception message on failure.
            string RetStr = DoNonQuery(sqlQuery);

            if (OpenedWhenNeeded == true)
                CloseConn();



            return RetStr;
        }

        public override void CloseConn()
        {
            try
            {
                if (LogObject == true)
                    LogError("Closing connection, state is " + sqlConn.State);

                // ConnActive stays true if Close throws, because the next line is then skipped.
                sqlConn.Close();

                ConnActive = false;
                if (LogObject == true)
                    LogError("Connection Closed");
            }
            catch (Exception ex)
            {
                dbConn.LogError("CloseConn Error: " + ex.ToString());
            }
        }

        public override object GetValue(string sqlQuery)
        {
            // Passing an empty array still clears any parameters left on the shared command by an
            // earlier call.
            return GetValue(sqlQuery, new object[0]);
        }

        public override object GetValue(string sqlQuery, params object[] Values)
        {
            if (LogObject == true)
                LogError("===Starting GetValue");

            if (LogObject == true)
                LogError("===sqlQuery: " + sqlQuery);

            lock (sqlCmd)
            {
                // The waiting caller sleeps while holding the lock, so other callers queue on the
                // lock until the flag is released.
                while (PerformingAction == true) { Thread.Sleep(50); }
                PerformingAction = true;
            }

            if (LogObject == true) 
                dbConn.LogError("===DB Available");

            bool OpenedWhenNeeded = false; //set to true by THIS function, and need to be closed by THIS function

            if (ConnActive == false)
            {
                OpenConn();
                OpenedWhenNeeded = true;
            }

            try
            {
                if (LogObject == true)
                    LogError("===Executing query");
                sqlCmd.CommandText = sqlQuery;
                AddValues(Values);
                // Returns the first column of the first row, or null when there are no rows.
                object Ret = sqlCmd.ExecuteScalar();
                PerformingAction = false;
                return Ret;
            }
            catch (Exception ex)
            {
                dbConn.LogError("!!GetValue Error: " + ex.ToString());
                PerformingAction = false;
                // Failure is returned as a string beginning "!!GetValue Error: ", so callers must
                // tell it apart from a real value.
                return "!!GetValue Error: " + ex.Message;
            }
            finally
            {
                if (LogObject == true) 
                    dbConn.LogError("==Finalizing GetValue");
                    
                // The flag is also cleared in the try and catch; this line covers every exit path.
                PerformingAction = false;
                if (OpenedWhenNeeded == true)
                {
                    CloseConn();
                }
            }
        }

        public override string DoNonQuery(string Sql, byte[] ImageData)
        {
            lock (sqlCmd)
            {
                while (PerformingAction == true) { Thread.Sleep(50); }
                PerformingAction = true;
            }

            bool OpenedWhenNeeded = false; //need to be closed by function that opened it

            if (ConnActive == false)
            {
                OpenConn();
                OpenedWhenNeeded = true;
            }

            try
            {
                // A separate command, so the shared sqlCmd text and parameters are left untouched;
                // it still shares the connection, which is why the busy flag is claimed.
                SqlCeCommand sqlCmdImage = new SqlCeCommand();
                sqlCmdImage.Connection = sqlConn;
                sqlCmdImage.CommandText = Sql;

                // The SQL must refer to @ImageData; the bytes are bound to it as an image value.
                System.Data.SqlServerCe.SqlCeParameter sqlPrmData = sqlCmdImage.Parameters.Add(new SqlCeParameter("@ImageData", SqlDbType.Image));
                sqlPrmData.Value = ImageData;                
                
                sqlCmdImage.ExecuteNonQuery();
                PerformingAction = false;
                return "Done";
            }
            catch (Exception ex)
            {
                
                dbConn.LogError("DoNonQuery (Image) Error: " + ex.ToString() + "\n\nSql: " + Sql);
                PerformingAction = false;
                return ex.Message;
            }
            finally
            {
                PerformingAction = false;
                if (OpenedWhenNeeded == true)
                    CloseConn();
            }
        }

        public override string DoNonQuery(string sqlQuery)
        {
            // An empty array clears parameters left over from earlier calls.
            return DoNonQuery(sqlQuery, new object[0]);
        }

        public override string DoNonQuery(string sqlQuery, params object[] Values)
        {
            lock (sqlCmd)
            {
                while (PerformingAction == true) { Thread.Sleep(50); }
                PerformingAction = true;
            }

            bool OpenedWhenNeeded = false; //need to be closed by function that opened it

            if (ConnActive == false)
            {
                OpenConn();
                OpenedWhenNeeded = true;
            }
            
            try
            {
                sqlCmd.CommandText = sqlQuery;
                AddValues(Values);
                sqlCmd.ExecuteNonQuery();
                PerformingAction = false;
                return "Done";
            }
            catch (Exception ex)
            {

                dbConn.LogError("DoNonQuery Error: " + ex.ToString() + "\n\nSql: " + sqlQuery);
                PerformingAction = false;
                return ex.Message; 
            }
            finally
            {
                PerformingAction = false;
                if (OpenedWhenNeeded == true)
                    CloseConn();
            }
  

        }

        public override bool GetTable(ref DataSet dsTemp, string TableName)
        {
            return GetTable(ref dsTemp, TableName, "*", "", "");
        }

        public override bool GetTable(ref DataSet dsTemp, string TableName, string Columns)
        {
            return GetTable(ref dsTemp, TableName, Columns, "", "");
        }

        public override bool GetTable(ref DataSet dsTemp, string TableName, string Columns, string WhereClause)
        {
            return GetTable(ref dsTemp, TableName, Columns, WhereClause, "");
        }

        public override bool GetTable(ref DataSet dsTemp, string TableName, string Columns, string WhereClause, string OrderByColumns)
        {
            return GetTable(ref dsTemp, TableName, Columns, WhereClause, OrderByColumns, new object[0]);
        }

        public override bool GetTable(ref DataSet dsTemp, string TableName, string Columns, string WhereClause, string OrderByColumns, params object[] Values)
        {
            lock (sqlCmd)
            {
                while (PerformingAction == true) { Thread.Sleep(50); }
                PerformingAction = true;
            }

            bool OpenedWhenNeeded = false; //need to be closed by function that opened it

            if (ConnActive == false)
            {
                OpenConn();
                OpenedWhenNeeded = true;
            }

            // Example: TableName "T", Columns "*", WhereClause "Id = @p0", Values {5} gives
            // "SELECT * FROM T WHERE (Id = @p0)" with @p0 bound to 5.
            string sqlQuery = "SELECT ";
            sqlQuery += Columns;
            sqlQuery += " FROM ";
            sqlQuery += TableName;

            // An empty WhereClause or OrderByColumns leaves that clause out entirely.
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
                AddValues(Values);

                // Rows and tables from an earlier fill are dropped, so the DataSet holds only this
                // result, in a table named TableName.
                dsTemp.Clear();
                dsTemp.Tables.Clear();
                sqlDA.Fill(dsTemp, TableName);
                PerformingAction = false;
                return true;
            }
            catch (Exception ex)
            {

                dbConn.LogError("GetTable Error: " + ex.ToString() + "\n\nSQL:\n" + sqlQuery);
                PerformingAction = false;
                // On failure the DataSet has already been emptied if the error came from Fill.
                return false;
            }
            finally
            {
                PerformingAction = false;
                if (OpenedWhenNeeded == true)
                    CloseConn();
            }


            
            
        }

        /// <summary>
        /// Binds Values to the placeholders @p0, @p1, ... of the shared command, in order, in
        /// place of the ones bound before.
        /// </summary>
        private void AddValues(object[] Values)
        {
            // Clearing first stops parameters from an earlier call on the shared command leaking
            // into this one.
            sqlCmd.Parameters.Clear();
            for (int i = 0; i < Values.Length; i++)
                sqlCmd.Parameters.AddWithValue("@p" + i, Values[i]);
        }

        public override string[] GetTableList()
        {
            lock (sqlCmd)
            {
                while (PerformingAction == true) { Thread.Sleep(50); }
                PerformingAction = true;
            }

            bool OpenedWhenNeeded = false; //need to be closed by function that opened it

            // There is no catch here, so errors reach the caller after the finally block has
            // closed the connection and released the flag.
            try
            {
                if (ConnActive == false)
                {
                    OpenConn();
                    OpenedWhenNeeded = true;
                }

                DataSet dsTemp = new DataSet();
                // Setting only CommandText leaves any earlier parameters on the shared command in
                // place.
                sqlCmd.CommandText = "select TABLE_NAME from information_schema.tables";
                dsTemp.Clear();
                dsTemp.Tables.Clear();
                sqlDA.Fill(dsTemp, "TABLES");

                // The array has one slot per row returned, so an empty database gives an empty
                // array.
                string[] strTables = new string[dsTemp.Tables["TABLES"].Rows.Count];

                for (int i = 0; i < strTables.Length; i++)
                {
                    strTables[i] = dsTemp.Tables["TABLES"].Rows[i]["TABLE_NAME"].ToString();
                }

                return strTables;
            }
            finally
            {
                if (OpenedWhenNeeded == true)
                    CloseConn();
                PerformingAction = false;
            }

            
        }



        public override string[] GetColumnList(string TableName)
        {
            lock (sqlCmd)
            {
                while (PerformingAction == true) { Thread.Sleep(50); }
                PerformingAction = true;
            }

            bool OpenedWhenNeeded = false; //need to be closed by function that opened it

            try
            {
                if (ConnActive == false)
                {
                    OpenConn();
                    OpenedWhenNeeded = true;
                }

                DataSet dsTemp = new DataSet();
                // Quotes in the table name are doubled to keep it one literal; an unknown table
                // yields an empty array.
                sqlCmd.CommandText = "select COLUMN_NAME from information_schema.COLUMNS WHERE TABLE_NAME = '" + (TableName ?? "").Replace("'", "''") + "'";
                dsTemp.Clear();
                dsTemp.Tables.Clear();
                sqlDA.Fill(dsTemp, "Columns");

                string[] strColumns = new string[dsTemp.Tables["Columns"].Rows.Count];

                for (int i = 0; i < strColumns.Length; i++)
                {
                    strColumns[i] = dsTemp.Tables["Columns"].Rows[i]["COLUMN_NAME"].ToString();
                }

                return strColumns;
            }
            finally
            {
                if (OpenedWhenNeeded == true)
                    CloseConn();
                PerformingAction = false;
            }



        }

    }
}
