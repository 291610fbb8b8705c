/*
 * Runs single web-service calls against one FZNetII66 account set, each on a fresh SqlStandIn
 * database. The constructor only registers a helper under Db. Each test then creates and fills
 * just the tables its call reads, sends JSON naming Db, and checks the parsed answer. The cases
 * cover the trend and warehouse reports, a customer diff download filtered by update tag, and a
 * product update refused on a duplicate barcode. Dispose stops the server after each test.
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
    /// Web-service jobs on one FZNetII66 account set: the stats-board reports, the customers' diff download and the product update.
    /// </summary>
    public class FZNetII66ServiceTests : IDisposable
    {
        /// <summary>
        /// Key of the registered helper, sent as DbName or passed directly to the service.
        /// </summary>
        const string Db = "ServiceShop";
        // The six rights tables that GetUserPower reads.
        const string RightsTables = "create table Belrator_PRight (Etypeid varchar(50), RightID varchar(50)); create table Belrator_BRight (Etypeid varchar(50), RightID varchar(50));" +
            " create table Belrator_KRight (Etypeid varchar(50), RightID varchar(50)); create table Belrator_ARight (Etypeid varchar(50), RightID varchar(50));" +
            " create table Belrator_ERight (Etypeid varchar(50), RightID varchar(50)); create table Belrator_SRight (Etypeid varchar(50), RightID varchar(50));";
        /// <summary>
        /// A new server per test instance, so tables created in one test never reach another.
        /// </summary>
        readonly SqlStandIn server = SqlStandIn.Start();
        readonly AndroidWebSevice service = new AndroidWebSevice();

        public FZNetII66ServiceTests()
        {
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = server.ConnectionString("Service") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void GetStatsBoardOfBuySaleTrendReport_runs_its_total_and_its_trend_on_one_parameter_list()
        {
            // Rows are dated today as yyyy-MM-dd text, so they fall in the current month and on
            // the last of the seven days.
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // The expected 150 is the two S1 rows of types 11 and 45 (100 + 50, sign flipped). The
            // S2 row and the type 34 row are left out of the asserted total.
            server.Exec("Service",
                RightsTables +
                "insert into Belrator_SRight values ('u1','S1'),('u1','S2');" +
                "create table dlydata (VchType varchar(10), Draft varchar(1), Redold varchar(1), BranchId varchar(50), Tax_total numeric(18,4), Date varchar(10));" +
                "insert into dlydata values ('11','2','F','S1',-100,'" + today + "'),('45','2','F','S1',-50,'" + today + "'),('11','2','F','S2',-70,'" + today + "'),('34','2','F','S1',30,'" + today + "')");
            // Sends one request per date type and returns only ResData.
            Func<string, JToken> trend = dateType => JObject.Parse(service.GetStatsBoardOfBuySaleTrendReport(JsonConvert.SerializeObject(new
            {
                EditionName = "FZNetII66", DbName = Db, LoginID = "u1", STypeID = "S1", ReportName = "SaleTrendReport", DateType = dateType
            })))["ResData"];

            // Both date types share the same seed and request fields; only DateType differs.
            JToken year = trend("Year"), week = trend("SevenDay");

            // Year answers twelve items, one per month, named with the month number and "月". Only
            // the current month holds 150, matching SumTotal.
            Assert.Equal(new[] { "150", "12", DateTime.Now.Month + "月", "150" },
                new[] { (string)year["SumTotal"], year["BodyList"].Count().ToString(), (string)year["BodyList"][DateTime.Now.Month - 1]["ItemName"], (string)year["BodyList"][DateTime.Now.Month - 1]["ItemValue"] });
            // SevenDay runs from six days ago to today, each item named by day of month plus "号".
            // Only today (k = 6) holds 150 and the rest hold 0.
            Assert.Equal(Enumerable.Range(0, 7).Select(k => DateTime.Now.AddDays(k - 6).Day + "号:" + (k == 6 ? "150" : "0")), week["BodyList"].Select(r => (string)r["ItemName"] + ":" + (string)r["ItemValue"]));
        }

        [Fact]
        public void GetStatsBoardOfInventoryTopReport_answers_each_warehouses_share_of_the_stock_total()
        {
            server.Exec("Service",
                RightsTables +
                "insert into Belrator_SRight values ('u1','S1');" +
                "create table Stock (TypeID varchar(50), UserCode varchar(50), FullName varchar(50), BranchId varchar(50));" +
                "insert into Stock values ('K1','W1','Main','S1'),('K2','W2','Side','S1');" +
                "create table GoodsStocks (KtypeId varchar(50), Qty [numeric](18, 4), Total [numeric](18, 4));" +
                "insert into GoodsStocks values ('K1',10,200),('K1',5,100),('K2',4,100)");

            // The service answers a JSON object and the rows sit under ResData.
            JToken rows = JObject.Parse(service.GetStatsBoardOfInventoryTopReport(JsonConvert.SerializeObject(new { EditionName = "FZNetII66", DbName = Db, LoginID = "u1" })))["ResData"];

            // K1 sums to 10 + 5 = 15 with total 200 + 100 = 300, and K2 to 4 and 100. Of the 400
            // overall that makes 300/400 = 75 and 100/400 = 25 percent.
            Assert.Equal(new[] { "W1:15:300:75", "W2:4:100:25" }, rows.Select(r => r["KTypeCode"] + ":" + r["SumQty"] + ":" + r["SumTotal"] + ":" + double.Parse((string)r["Percentage"])).ToArray());
        }

        [Fact]
        public void GetDifDloadInfoByBType_answers_each_customers_update_tag()
        {
            // Customers carry update tags 7, 3 and 9, and C3 is marked deleted.
            server.Exec("Service",
                "create table BType (BranchId varchar(50), TypeID varchar(50), ParID varchar(50), Leveal int, Sonnum int, Soncount int, UserCode varchar(50), FullName varchar(50), Address varchar(100)," +
                " tel1 varchar(20), Person varchar(20), tel2 varchar(20), PostCode varchar(20), taxno varchar(20), Account varchar(20), Bank varchar(20), faxno varchar(20), Email varchar(20), NamePy varchar(20)," +
                " Comment varchar(20), ARTotal numeric, APTotal numeric, updatetag int, ARWarnUp numeric, deleted int, stop int);" +
                "insert into BType (BranchId, TypeID, ParID, UserCode, FullName, ARTotal, APTotal, updatetag, ARWarnUp, deleted, stop) values" +
                " ('S1','0000200001','00002','C1','East shop',0,0,7,0,0,0),('S1','0000200002','00002','C2','West shop',0,0,3,0,0,0),('S1','0000200003','00002','C3','Old shop',0,0,9,0,1,0);" +
                "create table BtypeDistribute (BtypeId varchar(50), DiscountTypeId varchar(50), PriceTypeid varchar(50));" +
                "create table Belrator_BRight (Etypeid varchar(50), RightID varchar(50), RState varchar(10), xiwamaxtime varchar(50))");

            // With BType_XiwaMaxNumber 5, only 0000200001 is expected: its tag 7 exceeds 5, C2's 3
            // does not, and C3's 9 is deleted.
            JObject answer = JObject.Parse(service.GetDifDloadInfoByBType(JsonConvert.SerializeObject(new { EditionName = "FZNetII66", DbName = Db, LoginID = "u1", BType_XiwaMaxNumber = "5", BRight_XiwaMaxTime = "" })));

            Assert.Equal("1", (string)answer["Success"]);
            JToken customer = ((JArray)answer["ResData"]["BType"]).Single();
            // xiwamaxnumber echoes the customer's updatetag, 7.
            Assert.Equal(new[] { "0000200001", "7" }, new[] { (string)customer["TypeID_"], (string)customer["xiwamaxnumber"] });
        }

        [Fact]
        public void FZUpdatePtype_refuses_a_barcode_that_another_product_holds()
        {
            // P3 already holds barcode 6903, the one the update below asks for.
            server.Exec("Service",
                "create table ptype (TypeID varchar(50), UserCode varchar(50), FullName varchar(50), Name varchar(50), Namepy varchar(50), BarCode varchar(50), Standard varchar(50), Type varchar(50), Area varchar(50)," +
                " Comment varchar(200), IssueDate varchar(50), StopDate varchar(50), PtypeStr varchar(500), Deleted int, btypeid1 varchar(50), FORMATID varchar(10), sizegroupid varchar(10), ColorIdList varchar(100)," +
                " SizeIdList varchar(100), UpdateTag int, MininumPrice numeric, RetailPrice numeric);" +
                "insert into ptype (TypeID, UserCode, FullName, BarCode, Deleted, sizegroupid, ColorIdList, SizeIdList) values" +
                " ('0000100001','P1','Wool coat','6901',0,'1','1','1'),('0000100003','P3','Rain coat','6903',0,'1','1','1');" +
                "create table BarCodePlan (PlanId varchar(10), PlanDetail varchar(100)); create table PtypePrice (Ptypeid varchar(50), PriceTypeid varchar(50), Price numeric)");

            // Asks to move P1 from barcode 6901 to 6903.
            string answer = service.FZUpdatePtype(Db, JsonConvert.SerializeObject(new
            {
                EditionName = "FZNetII66", PTypeID_ = "0000100001", UserCode = "P1", FullName = "Wool coat", NamePy = "", Barcode = "6903", Sizegroupid = "1", SizeIdList = "1", ColorIdList = "1",
                Comment = "", BarPlan = "", Img = "", PriceList = new object[0]
            }), "RalmevelWord");

            // The answer is a JSON-encoded string holding the duplicate-barcode message.
            Assert.Equal("商品条码重复!", JsonConvert.DeserializeObject<string>(answer));
            // P1 keeps 6901, so the refusal leaves ptype untouched.
            Assert.Equal("6901", SQLDBManger.getDbHelper(Db).GetSingle("select BarCode from ptype where TypeID='0000100001'"));
        }
    }
}
