using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using DBUtility;
using DBUtility.PhoneInterface;
using Xunit;

namespace Backend.Tests
{
    public class DbHelperTests : IDisposable
    {
        readonly SqlStandIn server = SqlStandIn.Start();
        readonly DbHelperSQL db;

        public DbHelperTests()
        {
            db = new DbHelperSQL { connectionString = server.ConnectionString("Shop") };
            server.Exec("Shop", "create table Ptype (TypeID varchar(10), FullName varchar(50), Qty int);" +
                "insert into Ptype values ('P1','Shirt',1),('P2','Coat',2),('P3','Hat',3),('P4','Sock',4),('P5','Belt',5)");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void Failures_come_back_as_the_values_callers_test()
        {
            // The helpers report failure as a value instead of throwing: -1, "-1", null, false, or
            // the caller's fallback.
            Assert.Equal(-1, db.ExecuteSql("update NoSuchTable set Qty=0"));
            Assert.Equal("-1", db.sqltoname("select Qty from NoSuchTable", 0));
            Assert.Null(db.GetSingle("select FullName from Ptype where TypeID='none'"));
            Assert.False(db.sql_table_runfz("DeletePtypePrice", new Dictionary<string, object> { { "ptypeid", "P1" } }));
            // When the procedure fails, the last argument, "00000", comes back as the single cell.
            Assert.Equal("00000", db.sql_table_fz("FzInsertB", new DataTable(), new Dictionary<string, object> { { "Stop", 0 } }, "00000").Rows[0][0]);

            // A failing statement rolls back the whole list, and the total stays 15.
            Assert.Equal(-1, db.ExecuteSqlTran(new List<string> { "update Ptype set Qty=0", "update NoSuchTable set Qty=0" }));
            Assert.Equal("15", db.sqltoname("select sum(Qty) from Ptype", 0));
        }

        [Fact]
        public void Paging_returns_page_startIndex_of_pageLength_rows()
        {
            // startIndex is passed as a string and pageLength as an int, and both forms are read.
            var paging = new Dictionary<string, object> { { "isNeedPaging", true }, { "startIndex", "2" }, { "pageLength", 2 } };
            DataTable dt = db.Sql_table("select TypeID from Ptype order by TypeID", paging);

            // With two-row pages, startIndex 2 returns the third and fourth rows, P3 and P4.
            Assert.Equal(new[] { "P3", "P4" }, new[] { dt.Rows[0][0], dt.Rows[1][0] });
            Assert.Equal(2, dt.Rows.Count);
        }

        [Fact]
        public void SQLiteFill_copies_a_query_into_the_phone_database()
        {
            string file = Path.Combine(server.DataFolder, "phone.db");
            // The phone schema must exist in the file before the fill writes into it.
            DbTable.CreateSqliteDb(file);

            // The TypeID_ alias matches the phone table's column name.
            Assert.True(SQLiteFill.SQLiteDataFill(db, "select TypeID as TypeID_,FullName from Ptype", "PType", "Data Source=" + file, "FZNetII66"));
            // A failing source query returns false rather than throwing.
            Assert.False(SQLiteFill.SQLiteDataFill(db, "select * from NoSuchTable", "Stock", "Data Source=" + file, "FZNetII66"));

            using (var connection = new SQLiteConnection("Data Source=" + file))
            {
                connection.Open();
                Assert.Equal("Coat", new SQLiteCommand("select FullName from PType where TypeID_='P2'", connection).ExecuteScalar());
                Assert.Equal(5L, new SQLiteCommand("select count(*) from PType", connection).ExecuteScalar());
            }
        }
    }
}
