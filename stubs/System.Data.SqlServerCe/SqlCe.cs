// Stands in for System.Data.SqlServerCe (SQL Server Compact), which Mono cannot load: the members
// the data parts call, handed on to SQLite through Mono.Data.Sqlite. The SQL Server Compact forms
// of the project's SQL that SQLite lacks are translated here, so that SQL stays as written.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class SqlCeConnection
    {
        private string connectionString;
        internal SqliteConnection Sqlite = new SqliteConnection();

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Only Data Source is kept; SQLite has no password. Backslashes of Windows paths become
        /// the separator of this machine.
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                Sqlite.ConnectionString = "Data Source=" + DataSource + ";Version=3";
            }
        }

        private string DataSource
        {
            get
            {
                Match m = Regex.Match(connectionString ?? "", @"Data Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
                return m.Groups[1].Value.Trim().Replace('\\', Path.DirectorySeparatorChar);
            }
        }

        public ConnectionState State
        {
            get { return Sqlite.State; }
        }

        /// <summary>
        /// Like SQL Server Compact, opening a missing file fails instead of creating it.
        /// </summary>
        public void Open()
        {
            FileMustExist();
            SqlCeCommand.Run(delegate { Sqlite.Open(); return null; });
        }

        internal void FileMustExist()
        {
            if (!File.Exists(DataSource))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + DataSource + " ]", null);
        }

        public void Close()
        {
            Sqlite.Close();
        }
    }

    public class SqlCeParameter
    {
        public string ParameterName;
        public SqlDbType SqlDbType;
        public object Value;

        public SqlCeParameter(string parameterName, SqlDbType dbType)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }
    }

    public class SqlCeParameterCollection : System.Collections.Generic.List<SqlCeParameter>
    {
        public new SqlCeParameter Add(SqlCeParameter parameter)
        {
            base.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// The type follows the value, as the engine's own does.
        /// </summary>
        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            SqlCeParameter parameter = Add(new SqlCeParameter(parameterName, SqlDbType.Variant));
            parameter.Value = value;
            return parameter;
        }
    }

    public class SqlCeCommand
    {
        public SqlCeConnection Connection;
        public string CommandText;
        public SqlCeParameterCollection Parameters = new SqlCeParameterCollection();

        public object ExecuteScalar()
        {
            return Run(delegate { return ToSqlite().ExecuteScalar(); });
        }

        public int ExecuteNonQuery()
        {
            return (int)Run(delegate
            {
                int rows = ToSqlite().ExecuteNonQuery();
                BitsFromText();
                return rows;
            });
        }

        /// <summary>
        /// SQL Server stores the strings 'True' and 'False' written to a bit column as 1 and 0;
        /// SQLite keeps the text, so the bit columns of the table just written are turned here.
        /// </summary>
        private void BitsFromText()
        {
            Match m = Regex.Match(CommandText, @"^\s*(insert\s+into|update)\s+\[?(\w+)", RegexOptions.IgnoreCase);
            if (!m.Success)
                return;
            string table = m.Groups[2].Value;
            SqliteCommand find = new SqliteCommand("select name from pragma_table_info(@table) where lower(type) = 'bit'", Connection.Sqlite);
            find.Parameters.AddWithValue("@table", table);
            DataTable bits = new DataTable();
            new SqliteDataAdapter(find).Fill(bits);
            foreach (DataRow bit in bits.Rows)
            {
                string column = "[" + bit[0] + "]";
                new SqliteCommand("UPDATE [" + table + "] SET " + column + " = (upper(" + column + ") = 'TRUE') WHERE typeof(" + column + ") = 'text'", Connection.Sqlite).ExecuteNonQuery();
            }
        }

        internal SqliteCommand ToSqlite()
        {
            SqliteCommand cmd = new SqliteCommand(Translate(CommandText), Connection.Sqlite);
            foreach (SqlCeParameter p in Parameters)
            {
                SqliteParameter sp = new SqliteParameter(p.ParameterName, p.SqlDbType == SqlDbType.Image ? DbType.Binary : DbType.Object);
                sp.Value = p.Value;
                cmd.Parameters.Add(sp);
            }
            return cmd;
        }

        /// <summary>
        /// SQLite errors come back as SqlCeException, as the engine's own would.
        /// </summary>
        internal static object Run(Func<object> action)
        {
            try
            {
                return action();
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e.Message, e);
            }
        }

        /// <summary>
        /// SQL Server Compact forms that SQLite lacks: SELECT TOP(n) becomes LIMIT n, the
        /// information_schema views become queries of sqlite_master, and an int IDENTITY column
        /// becomes INTEGER, which SQLite numbers itself when it is the primary key.
        /// </summary>
        internal static string Translate(string sql)
        {
            Match top = Regex.Match(sql, @"^(\s*select\s+)top\s*\(?\s*(\d+)\s*\)?\s*", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
            sql = Regex.Replace(sql, @"\binformation_schema\.tables\b",
                "(select name AS TABLE_NAME from sqlite_master where type = 'table' and name not like 'sqlite_%')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\binformation_schema\.columns\b",
                "(select m.name AS TABLE_NAME, c.name AS COLUMN_NAME from sqlite_master m, pragma_table_info(m.name) c where m.type = 'table')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[?int\]?\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", RegexOptions.IgnoreCase);
            return sql;
        }
    }

    public class SqlCeDataAdapter
    {
        private SqlCeCommand selectCommand;

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        /// <summary>
        /// SQLite's adapter opens a closed connection itself, which would create a missing file.
        /// </summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            selectCommand.Connection.FileMustExist();
            return (int)SqlCeCommand.Run(delegate { return new SqliteDataAdapter(selectCommand.ToSqlite()).Fill(dataSet, srcTable); });
        }
    }
}
