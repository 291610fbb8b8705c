/*
 * Runs the web service's product update and bill report against a catalog named "Logic" on a
 * SqlStandIn server, which the service reaches through the database name "LogicShop" registered in
 * SQLDBManger's cache. xUnit builds a new instance for each test, so each test gets its own server
 * and registration, set up in the constructor and shut down in Dispose. Each test first creates
 * the tables it needs with server.Exec. It then calls the service and checks both the answer and
 * the rows left behind.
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
    /// Product updates and the bill report through the web service, on one stand-in catalog "Logic".
    /// </summary>
    public class LogicFindTests : IDisposable
    {
        /// <summary>
        /// Name the service is given as its database; the constructor maps it to the "Logic"
        /// catalog.
        /// </summary>
        const string Db = "LogicShop";
        /// <summary>
        /// Table script for the product tables, put in front of each update test's insert. Comment
        /// is held to 30 characters by a check constraint, which is how the first test makes the
        /// update fail.
        /// </summary>
        const string Ptype = "create table ptype (TypeID varchar(50), UserCode varchar(50), FullName varchar(50), Name varchar(50), Namepy varchar(50), BarCode varchar(50), Standard varchar(50)," +
            " Type varchar(50), Area varchar(50), Comment varchar(30) check (length(Comment) <= 30), IssueDate varchar(50), StopDate varchar(50), PtypeStr varchar(500), Deleted int, btypeid1 varchar(50)," +
            " FORMATID varchar(10), sizegroupid varchar(10), ColorIdList varchar(100), SizeIdList varchar(100), UpdateTag int, MininumPrice numeric, RetailPrice numeric, PCustom1 varchar(50)," +
            " PCustom2 varchar(50), PCustom3 varchar(50), PCustom4 varchar(50), PCustom5 varchar(50), UseDays int, breakwarn int, DefCostPrice numeric);" +
            "create table BarCodePlan (PlanId varchar(10), PlanDetail varchar(100)); create table PtypePrice (Ptypeid varchar(50), PriceTypeid varchar(50), Price numeric);";
        /// <summary>
        /// A fresh server for each test instance; Dispose shuts it down.
        /// </summary>
        readonly SqlStandIn server = SqlStandIn.Start();
        /// <summary>
        /// The service under test; it finds its database through SQLDBManger by the name passed in.
        /// </summary>
        readonly AndroidWebSevice service = new AndroidWebSevice();

        public LogicFindTests()
        {
            // Registering under Db replaces any helper a previous test left at the same key, so
            // this test's calls go to its own server.
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = server.ConnectionString("Logic") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Sends product 0000100001 as JSON to FZUpdatePtype with the given edition, comment and
        /// price list, and unwraps the answer, which comes back as a JSON-encoded string. Its id,
        /// code, name, barcode and size and colour lists match the seeded row, so only the comment
        /// and prices differ.
        /// </summary>
        string UpdateProduct(string edition, string comment, object[] prices)
        {
            return JsonConvert.DeserializeObject<string>(service.FZUpdatePtype(Db, JsonConvert.SerializeObject(new
            {
                EditionName = edition, PTypeID_ = "0000100001", UserCode = "P1", FullName = "Wool coat", NamePy = "", Barcode = "6901", Sizegroupid = "1", SizeIdList = "1", ColorIdList = "1",
                Comment = comment, BarPlan = "", Img = "", PriceList = prices
            }), "RalmevelWord"));
        }

        /// <summary>
        /// Runs once for each edition name, checking that all four behave the same way.
        /// </summary>
        [Theory]
        [InlineData("FZNetII66")]
        [InlineData("FZPJ58")]
        [InlineData("FZPJ55")]
        [InlineData("FZBANV30")]
        public void FZUpdatePtype_answers_FAI_and_stops_when_the_product_update_fails(string edition)
        {
            // Seeds the one product with no RetailPrice, so a price still null afterwards shows
            // nothing was written.
            server.Exec("Logic", Ptype + "insert into ptype (TypeID, UserCode, FullName, BarCode, Deleted, sizegroupid, ColorIdList, SizeIdList) values ('0000100001','P1','Wool coat','6901',0,'1','1','1')");

            // The comment is 33 characters, three over the check limit, so writing the row fails;
            // the retail price of 99 sent with it must not land either.
            string answer = UpdateProduct(edition, "Lined for the coldest winter days", new object[] { new { PriceType = "RetailPrice", PriceValue = "99" } });

            Assert.Equal("FAI", answer);
            // Exactly one row for the product with RetailPrice still null shows the price was not
            // written after the failure.
            Assert.Equal("1", Convert.ToString(SQLDBManger.getDbHelper(Db).GetSingle("select count(*) from ptype where TypeID='0000100001' and RetailPrice is null")));
        }

        [Theory]
        [InlineData("FZNetII66")]
        [InlineData("FZPJ58")]
        [InlineData("FZPJ55")]
        [InlineData("FZBANV30")]
        public void FZUpdatePtype_rebuilds_the_barcodes_when_another_product_holds_the_products_id_as_barcode(string edition)
        {
            // Product 0000100002 is deleted and holds the first product's id as its barcode;
            // ptypebar holds one barcode row for the first product.
            server.Exec("Logic", Ptype + "insert into ptype (TypeID, UserCode, FullName, BarCode, Deleted, sizegroupid, ColorIdList, SizeIdList) values" +
                " ('0000100001','P1','Wool coat','6901',0,'1','1','1'),('0000100002','P2','Old coat','0000100001',1,'1','1','1');" +
                "create table ptypebar (Ptypeid varchar(50), FullBarCode varchar(50)); insert into ptypebar values ('0000100001','6901')");

            // The clash with the deleted product's barcode must not be answered as BarCodeRepeat.
            // The update is sent with an empty price list and an empty barcode plan.
            Assert.NotEqual("BarCodeRepeat", UpdateProduct(edition, "", new object[0]));
            // A count of 0 shows the update cleared the old ptypebar row and added none back.
            Assert.Equal("0", Convert.ToString(SQLDBManger.getDbHelper(Db).GetSingle("select count(*) from ptypebar")));
        }

        [Fact]
        public void GetBusinessInReport_draft_bills_keep_only_those_holding_the_product()
        {
            // Two draft bills (Draft 1) of type 11 fall in the date range. BakDly ties bill 2001
            // to product 0000100001 and bill 2002 to 0000100002, and user u1 holds product rights
            // to both, so only the product filter can drop a bill. The remaining tables are
            // created empty.
            server.Exec("Logic",
                "create table Belrator_BillNameGrasp (BillTypeID varchar(10), BillType varchar(50), BillName varchar(50));" +
                "create table dlyndx (Vchcode varchar(20), VchType int, Draft int, Date varchar(20), Number varchar(50), InputNo varchar(50), Account int, RedWord varchar(1), AcceptState int, CheckAndAccept int," +
                " KtypeId varchar(50), EtypeId varchar(50), RedOld varchar(1), VipCardID int, Qty numeric, BranchId varchar(50), BranchId2 varchar(50), BtypeId varchar(50), Comment varchar(100), Summary varchar(100)," +
                " Total numeric, PrintNum int, AccountTime varchar(20), IfCheck int, Dtypeid varchar(50));" +
                "insert into dlyndx values ('2001',11,1,'2024-03-05','XS-1','E1',0,'F',0,0,'K1','E1','F',0,2,'00001','','B1','','',100,0,'2024-03-05 10:00',0,'D1')," +
                " ('2002',11,1,'2024-03-06','XS-2','E1',0,'F',0,0,'K1','E1','F',0,1,'00001','','B1','','',40,0,'2024-03-06 10:00',0,'D1');" +
                "create table BakDly (Vchcode varchar(20), PtypeId varchar(50)); insert into BakDly values ('2001','0000100001'),('2002','0000100002');" +
                "create table vchtype (VchType int, Name varchar(20)); insert into vchtype values (11,'销售单');" +
                "create table Stock (TypeID varchar(50), UserCode varchar(50), FullName varchar(50)); create table Department (TypeID varchar(50), UserCode varchar(50), FullName varchar(50));" +
                "create table employee (TypeID varchar(50), UserCode varchar(50), FullName varchar(50)); create table btype (TypeID varchar(50), UserCode varchar(50), FullName varchar(50));" +
                "create table AuditingBill (VchCode varchar(20), AuditingID int, IfAudit int, BillIndexType varchar(10)); create table AuditingFlowSet (AuditingID int);" +
                "create table Belrator_PRight (Etypeid varchar(50), RightID varchar(50)); insert into Belrator_PRight values ('u1','0000100001'),('u1','0000100002');" +
                "create table Belrator_BRight (Etypeid varchar(50), RightID varchar(50)); create table Belrator_KRight (Etypeid varchar(50), RightID varchar(50)); create table Belrator_ARight (Etypeid varchar(50), RightID varchar(50));" +
                "create table Belrator_SRight (Etypeid varchar(50), RightID varchar(50)); create table Belrator_ERight (Etypeid varchar(50), RightID varchar(50))");

            // Asks for u1's bills with IsBusiness "Wooldraft", filtered to product 0000100001,
            // with every other filter blank.
            JArray rows = JArray.Parse(service.GetBusinessInReport(JsonConvert.SerializeObject(new
            {
                EditionName = "FZNetII66", DbName = Db, LoginID = "u1", IsBusiness = "Wooldraft", SortID = "", STypeID_ = "", BTypeID_ = "", ETypeID_ = "", ETypeID2_ = "", KTypeID_ = "", DTypeID_ = "",
                BillCode = "", BillType = "", Comment = "", BeginDate = "2024-03-01", EndDate = "2024-03-31", JHBeginDate = "", JHEndDate = "", ZT = "", DJTQ = "1", CountNub = "1", PTypeID_ = "0000100001"
            })));

            // Bill 2002 holds only the other product, so it drops out and 2001 alone remains.
            Assert.Equal(new[] { "2001" }, rows.Select(r => (string)r["BillNumberID"]).ToArray());
        }
    }
}
