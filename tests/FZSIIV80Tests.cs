/*
 * Runs two web-service calls against one FZSIIV80 account set, each on a fresh SqlStandIn database
 * under the helper registered as Db. Each test creates only the tables its call reads. The product
 * update is checked for how it stores text with apostrophes. The business bill report is checked
 * for returning the lines of only the bills it is asked for.
 */
using System;
using System.Linq;
using DBUtility;
using DBUtility.DBManager;
using EVTAVIA;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Web-service jobs on one FZSIIV80 account set: the product update and the bill lines of a draft.
    /// </summary>
    public class FZSIIV80Tests : IDisposable
    {
        /// <summary>
        /// Key of the registered helper, passed to FZUpdatePtype and sent as DbName.
        /// </summary>
        const string Db = "SIIV80Shop";
        readonly SqlStandIn server = SqlStandIn.Start();
        readonly AndroidWebSevice service = new AndroidWebSevice();

        public FZSIIV80Tests()
        {
            // Registering under the same key replaces any helper left by another test class.
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = server.ConnectionString("SIIV80") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void FZUpdatePtype_saves_a_name_and_a_comment_with_an_apostrophe()
        {
            // This ptype has no PtypeStr, UpdateTag or price columns, and there is no PtypePrice
            // table. The update for this edition must still succeed, and PriceList is sent empty.
            server.Exec("SIIV80",
                "create table ptype (TypeID varchar(50), UserCode varchar(50), FullName varchar(50), Name varchar(50), Namepy varchar(50), BarCode varchar(50), Standard varchar(50), Type varchar(50), Area varchar(50)," +
                " Comment varchar(200), IssueDate varchar(50), StopDate varchar(50), Deleted int, btypeid1 varchar(50), FORMATID varchar(10), sizegroupid varchar(10), ColorIdList varchar(100), SizeIdList varchar(100));" +
                "insert into ptype (TypeID, UserCode, FullName, BarCode, Deleted, sizegroupid, ColorIdList, SizeIdList) values ('0000100001','P1','Wool coat','6901',0,'1','1','1');" +
                "create table BarCodePlan (PlanId varchar(10), PlanDetail varchar(100))");

            // Both FullName and Comment contain apostrophes; the call's answer is not checked,
            // only the stored row.
            service.FZUpdatePtype(Db, JsonConvert.SerializeObject(new
            {
                EditionName = "FZSIIV80", PTypeID_ = "0000100001", UserCode = "P1", FullName = "O'Neil coat", NamePy = "", Barcode = "6901", Sizegroupid = "1", SizeIdList = "1", ColorIdList = "1",
                Comment = "O'Neil's", BarPlan = "", Img = "", PriceList = new object[0]
            }), "RalmevelWord");

            DbHelperSQL db = SQLDBManger.getDbHelper(Db);
            // The stored comment carries a fixed prefix ahead of the sent text, and both
            // apostrophes come back intact.
            Assert.Equal(new object[] { "O'Neil coat", "【果易修改】O'Neil's" }, new[] { db.GetSingle("select FullName from ptype"), db.GetSingle("select Comment from ptype") });
        }

        [Fact]
        public void GetBusinessBillListReport_answers_the_lines_of_the_bills_listed_with_a_trailing_comma()
        {
            // Bill 1005 has two lines, Rent 30 and Travel 20. Bill 1006 has one Rent line and must
            // not appear in the answer.
            server.Exec("SIIV80",
                "create table Belrator_BillNameGrasp (BillTypeID varchar(10), BillType varchar(50), BillName varchar(50)); insert into Belrator_BillNameGrasp values ('66','Expense','费用单');" +
                "create table BakDly (Vchcode int, VchType int, DlyOrder int, phrows int, UsedType varchar(1), AtypeId varchar(50), BranchId varchar(50), Total numeric, Comment varchar(100));" +
                "insert into BakDly values (1005,66,1,1,'1','0000400001','00001',30,''),(1005,66,2,2,'1','0000400002','00001',20,''),(1006,66,3,1,'1','0000400001','00001',7,'');" +
                "create table Atype (TypeID varchar(50), UserCode varchar(50), Name varchar(50), BranchID varchar(50));" +
                "insert into Atype values ('0000400001','6601','Rent','00001'),('0000400002','6602','Travel','00001')");

            // The bill numbers go to the IN list as parameters, so a list that ends in a comma still reads.
            JToken lines = JToken.Parse(service.GetBusinessBillListReport(JsonConvert.SerializeObject(new
            {
                DbName = Db, EditionName = "FZSIIV80", IsBusiness = "Wooldraft", BillTypeID = "Expense", BillNumberID = "1005,", SortID = "", UsedType = "", CountNub = "1"
            })));

            // Lines come back with their expense names in DlyOrder order, and nothing from 1006.
            Assert.Equal(new[] { "1005:Rent", "1005:Travel" }, lines.Select(r => r["BillID"] + ":" + r["PTypeName"]).ToArray());
        }
    }
}
