/*
 * Each read of dbSqlCe builds a new connection object, preferring DatabaseSp1.dbSqlCe and falling
 * back to Database.dbSqlCe.
 */
namespace Database
{
    /// <summary>
    /// Chooses the SQL Server Compact implementation to use.
    /// </summary>
    public sealed class ProtectedReference
    {
        #region Pointers to MSDE & SQLCE
        public static DataReaderBase.dbConn dbSqlCe
        {
            get
            {
                try
                {
                    return new DatabaseSp1.dbSqlCe();
                }
                catch
                {
                    // Any exception from the first constructor leads here, and an exception from
                    // this constructor is not caught.
                    return new Database.dbSqlCe();
                }
            }
        }
        #endregion
    }
}
