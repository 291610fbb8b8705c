/*
 * Drives the web service's bill upload, print upload, acceptance upload and check-detail calls
 * against a fresh SqlStandIn database, seeded with the demo account set plus the tables in Schema.
 * Each test builds a bill's JSON with SaleBill and calls one service method. It then reads the
 * stored rows back through Lines and Bill, using the helper registered under Db. The constructor
 * must register that helper before any read-back, and the bill JSON sends the same name as DbName.
 */
using System;
using System.Data;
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
    /// Bill uploads through the web service into the stand-in: the bill tables of the seeded account set (scripts/seed/DemoZT.sql).
    /// </summary>
    public class BillUploadTests : IDisposable
    {
        /// <summary>
        /// Key of the registered helper and the DbName carried by every bill built here.
        /// </summary>
        const string Db = "UploadShop";
        /// <summary>
        /// Customer B1 of branch 00001 holds ARTotal 300 and deposit 20, which the print test's
        /// balances rest on. Bill 5001 in BakDly/BakDlyDetail holds Red 5 and Blue 2 (stored
        /// negative) for the check-detail test.
        /// </summary>
        const string Schema =
            "create table BranchBtype (BranchID varchar(50), BtypeID varchar(50), ARTotal numeric(18,4), APTotal numeric(18,4), deposit numeric(18,4), prepayment numeric(18,4));" +
            " insert into BranchBtype values ('00001','B1',300,0,20,0);" +
            "create table dlyndx (vchcode varchar(20), draft int);" +
            " insert into Belrator_BillNameGrasp (BillTypeID, BillType, BillName) values (11,'Sale','销售出库');" +
            "create table BakDly (Vchcode varchar(20), VchType int, DlyOrder int, PtypeId varchar(50), KtypeId varchar(50), UsedType varchar(10), Comment varchar(100)); insert into BakDly values ('5001',11,1,'0000100001','K1','1','');" +
            "create table BakDlyDetail (Vchcode varchar(20), DlyOrder int, ColorID int, SizeID int, Qty numeric); insert into BakDlyDetail values ('5001',1,1,1,-5),('5001',1,2,1,-2);" +
            "create table Color (ColorID int, Name varchar(20)); insert into Color values (1,'Red'),(2,'Blue'); create table Size (SizeID int, Name varchar(20)); insert into Size values (1,'M')";

        /// <summary>
        /// Every test instance starts its own server, so tests share no rows; Dispose stops it.
        /// </summary>
        readonly SqlStandIn server = SqlStandIn.Start();
        readonly AndroidWebSevice service = new AndroidWebSevice();

        public BillUploadTests()
        {
            // The demo seed must run first, because Schema inserts into Belrator_BillNameGrasp
            // without creating it.
            server.Exec("Upload", SqlStandIn.DemoSeed() + Schema);
            // Assigning by key replaces any helper another test class left under the same name.
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = server.ConnectionString("Upload") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        static string SaleBill(string id, string edition)
        {
            // Builds one line for product 0000100001 in warehouse K1 at price 50, varying only row
            // id, colour and quantity.
            Func<string, string, string, object> line = (row, color, qty) => new
            {
                DetailRowID = row, PTypeID_ = "0000100001", PTypeName = "Wool coat", KTypeID_ = "K1", STypeID_ = "00001", UnitNum = "1", UintName = "pc", UintRate = "1",
                PDAQty = qty, SourceQty = qty, PDAPrice = "50", PDADiscount = "1", PDADiscountPrice = "50", ColorID = color, SizeID = "1"
            };
            // Red quantity 2 plus Blue quantity 1 gives sumQty 3, and 3 × 50 gives sumTotal 150,
            // the totals the tests expect back.
            return JsonConvert.SerializeObject(new
            {
                DbName = Db, EditionName = edition, BillNumberID = id,
                Billndex = new { BillNumberID = id, BillType = "Sale", LoginId = "u1", LoginName = "Ann", UserTypeID = "0000100001", BillDate = "2024-03-05", BTypeID_ = "B1", KTypeID_ = "K1", ETypeID_ = "0000100001", STypeID_ = "00001", sumQty = "3", sumTotal = "150" },
                BillList = new[] { line("1", "1", "2"), line("2", "2", "1") }
            });
        }

        string[] Lines(string id)
        {
            // Each row becomes "ColorID:PDAQty" in DetailRowID order, e.g. "1:2"; the double
            // conversion drops numeric scale such as 2.0000.
            return SQLDBManger.getDbHelper(Db).Query("select ColorID, PDAQty from Belrator_Billindex_List where BillNumberID='" + id + "' order by DetailRowID").Tables[0].Rows
                .Cast<DataRow>().Select(r => r[0] + ":" + Convert.ToDouble(r[1])).ToArray();
        }

        DataRow Bill(string id)
        {
            // Rows[0] throws when no bill was stored, so a lost bill fails the test here.
            return SQLDBManger.getDbHelper(Db).Query("select * from Belrator_Billindex where BillNumberID='" + id + "'").Tables[0].Rows[0];
        }

        [Fact]
        public void Sale_bill_upload_keeps_the_bill_with_both_lines_and_stops_at_the_missing_posting_procedure()
        {
            // The answer is a JSON array, and only its first element is read.
            JToken answer = JArray.Parse(service.UpLoadBelratorBillServer(SaleBill("M1", "FZNetII66")))[0];

            // Success "0" with the procedure-failure message, yet the next asserts show the bill
            // and both lines stay stored.
            Assert.Equal(new[] { "0", "存储过程执行失败" }, new[] { (string)answer["Success"], (string)answer["MsgType"] });
            Assert.Equal(new[] { "1:2", "2:1" }, Lines("M1"));
            Assert.Equal(150.0, Convert.ToDouble(Bill("M1")["DlySumTotal"]));
        }

        [Fact]
        public void Print_upload_keeps_the_bill_and_works_out_its_arrears_from_the_customer_balance()
        {
            Assert.Equal("SUC", (string)JArray.Parse(service.UpLoadPrintBelratorBillServer(SaleBill("M2", "FZNetII66")))[0]["ReturnValues"]);

            DataRow bill = Bill("M2");
            // The expected figures follow from B1's seed: YRYPTotal is the deposit 20, 300 − 20 =
            // 280 before the bill, 280 + 150 = 430 after, and the whole 150 remains as arrears.
            Assert.Equal(new[] { 20.0, 280.0, 430.0, 150.0 }, new[] { "YRYPTotal", "BeforeARAPTotal", "ARAPTotal", "BillArrears" }.Select(c => Convert.ToDouble(bill[c])).ToArray());
            Assert.Equal(2, Lines("M2").Length);
        }

        [Fact]
        public void Check_bill_detail_takes_off_what_earlier_checks_counted()
        {
            // This earlier check counted 2 of Red/M. The expected Red 3 is bill 5001's 5 less
            // those 2, while Blue keeps its 2.
            server.Exec("Upload", "insert into Belrator_Billindex (BillNumberID, BillTypeCheck) values ('C1','SaleCheck');" +
                "insert into Belrator_Billindex_List (BillNumberID, OrderID, PDAQty, UintRate, ColorID, SizeID) values ('C1','1',2,1,'1','1')");

            JToken lines = JArray.Parse(service.GetCheckBillDetail(JsonConvert.SerializeObject(new { DbName = Db, EditionName = "FZNetII66", BillType = "Sale", BillNumberID = "5001" })));

            Assert.Equal(new[] { "Red:M:3", "Blue:M:2" }, lines.Select(l => l["ColorName"] + ":" + l["SizeName"] + ":" + double.Parse((string)l["UnitQty"])).ToArray());
        }

        [Fact]
        public void Order_edit_goes_on_when_the_original_order_has_no_to_quantity()
        {
            // Original order 7001 has a null ToQty; the upload must still reach the posting step
            // and store both lines.
            server.Exec("Upload", "create table dlyndxorder (vchcode varchar(20), ToQty numeric); insert into dlyndxorder values ('7001', null)");
            JObject order = JObject.Parse(SaleBill("M4", "FZNetII66"));
            order["Billndex"]["BillType"] = "SaleOrder";
            order["Billndex"]["IfEditBill"] = "1";
            order["Billndex"]["EditBillID"] = "7001";

            JToken answer = JArray.Parse(service.UpLoadBelratorBillServer(order.ToString()))[0];

            Assert.Equal("存储过程执行失败", (string)answer["MsgType"]);
            Assert.Equal(new[] { "1:2", "2:1" }, Lines("M4"));
        }

        [Fact]
        public void Acceptance_upload_keeps_the_bill_with_both_lines()
        {
            // Sent with edition FZSIIV80, unlike the other uploads here.
            Assert.Equal("SUC", (string)JArray.Parse(service.UpLoadBillAcceptanceServer(SaleBill("M3", "FZSIIV80")))[0]["ReturnValues"]);

            Assert.Equal(new[] { "1:2", "2:1" }, Lines("M3"));
            Assert.Equal("B1", Bill("M3")["BTypeID_"]);
        }
    }
}
