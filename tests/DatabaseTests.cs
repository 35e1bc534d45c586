using System;
using System.Data;
using System.IO;
using System.Threading;
using DataReaderBase;
using Xunit;

namespace Tests
{
    // dbConn.DBPath is static: every test that points it at a database runs in this collection.
    [Collection("Spectrum.dat")]
    public class DatabaseTests : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "Spectrum-" + Guid.NewGuid().ToString("N") + ".dat");

        public DatabaseTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Spectrum.dat"), path);
            dbConn.DBPath = path;
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void GetValueReadsTheVersionRow()
        {
            Assert.Equal("5.7.1.0", new DatabaseSp1.dbSqlCe().GetValue("SELECT Version FROM Version"));
        }

        [Fact]
        public void ImageWrittenIsReadBackOnANewConnection()
        {
            byte[] picture = { 0, 1, 2, 255, 0, 42 };
            Assert.Equal("Done", new DatabaseSp1.dbSqlCe().DoNonQuery("INSERT INTO Images (ImageDesc, Image) VALUES ('Chart', @ImageData)", picture));

            DataSet ds = new DataSet();
            Assert.True(new DatabaseSp1.dbSqlCe().GetTable(ref ds, "Images", "*", "ImageDesc = 'Chart'"));
            DataRow row = ds.Tables["Images"].Rows[0];
            Assert.Equal(picture, (byte[])row["Image"]);
            Assert.Equal(Convert.ToInt32(new DatabaseSp1.dbSqlCe().GetValue("SELECT MAX(ImageID) FROM Images")), (int)row["ImageID"]);
        }

        [Fact]
        public void TablesAndColumnsAreListed()
        {
            dbConn db = new DatabaseSp1.dbSqlCe();
            Assert.Contains("UserSettings", db.GetTableList());
            Assert.Contains("SettingValue", db.GetColumnList("UserSettings"));
            Assert.Empty(db.GetColumnList("NoSuchTable"));

            // A list that fails, as the file is gone, leaves the object free for the next call.
            dbConn.DBPath = Path.Combine(path, "missing.dat");
            Assert.ThrowsAny<Exception>(() => db.GetTableList());
            dbConn.DBPath = path;
            Thread next = new Thread(() => db.GetValue("SELECT Version FROM Version"));
            next.IsBackground = true;
            next.Start();
            Assert.True(next.Join(5000));
        }

        [Fact]
        public void QueryErrorIsReturnedAndLogged()
        {
            string logged = null;
            dbConn.TextDelegate log = delegate(string text) { logged = text; };
            dbConn.ErrorLogged += log;
            try
            {
                object value = new DatabaseSp1.dbSqlCe().GetValue("SELECT NoSuchColumn FROM Version");
                Assert.StartsWith("!!GetValue Error:", (string)value);
                Assert.StartsWith("!!GetValue Error: System.Data.SqlServerCe.SqlCeException", logged);
            }
            finally
            {
                dbConn.ErrorLogged -= log;
            }
        }
    }
}
