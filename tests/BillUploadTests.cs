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
    /// Bill uploads through the web service into the stand-in (issue 16): the bill tables with the columns of 008 Install.*.
    /// </summary>
    public class BillUploadTests : IDisposable
    {
        const string Db = "UploadShop";
        const string Schema =
            "CREATE TABLE Belrator_Billindex (Num INTEGER PRIMARY KEY AUTOINCREMENT, BillNumberID varchar(100) NOT NULL, STypeID_ varchar(100) DEFAULT '', STypeID2_ varchar(100) DEFAULT '', LoginID varchar(100) DEFAULT '', LoginName varchar(100) DEFAULT '', UserTypeID varchar(100) DEFAULT '', UserFullName varchar(100) DEFAULT '', LoginDate datetime DEFAULT '', BillDate varchar(100) DEFAULT '', DeviceName varchar(100) DEFAULT '', BillType varchar(100) DEFAULT '', BillTypeID varchar(100) DEFAULT '', BillName varchar(100) DEFAULT '', VchCode varchar(50) DEFAULT '', BillCode varchar(100) DEFAULT '', BillCheckID varchar(100) DEFAULT '', BillCheckCode varchar(100) DEFAULT '', BTypeID_ varchar(100) DEFAULT '', BTypeName varchar(200) DEFAULT '', KTypeID_ varchar(100) DEFAULT '', KTypeName varchar(100) DEFAULT '', KTypeID2_ varchar(100) DEFAULT '', KTypeName2 varchar(100) DEFAULT '', ETypeID_ varchar(100) DEFAULT '', ETypeName varchar(100) DEFAULT '', DTypeID_ varchar(100) DEFAULT '', DTypeName varchar(100) DEFAULT '', ArriveDate datetime DEFAULT '', BarterType varchar(300) DEFAULT '0', DlySumQty numeric(20,8) DEFAULT '0', DlySumTotal numeric(20,8) DEFAULT '0', PreferenceMoney numeric(12,8) DEFAULT '0', PayATypeID_ varchar(2000) DEFAULT '', PayATypeName varchar(2000) DEFAULT '', PayMoney varchar(1000) DEFAULT '', PriceTrack varchar(2) DEFAULT '0', Deleted int DEFAULT '0', State numeric(5,0) DEFAULT '0', Feld2 varchar(200) DEFAULT '', VipCardID varchar(200) DEFAULT '', IfEditBill nvarchar(100) DEFAULT '', OrderCode nvarchar(100) DEFAULT '', Pictuers image, BillGuid varchar(100) DEFAULT '', Size varchar(100) DEFAULT '', DetailCounts numeric(12,0) DEFAULT '0', SaveTime varchar(200) DEFAULT '', BillTypeCheck varchar(200) DEFAULT '', PosID varchar(100) DEFAULT '', OrderLink varchar(50) DEFAULT '0', PHID varchar(50) DEFAULT '', EditBillID varchar(100) DEFAULT '', SourceBillCheckType varchar(100) DEFAULT '', SourceBillType varchar(100) DEFAULT '', BillImage image, YRYPTotal numeric(28,8) DEFAULT 0, BeforeARAPTotal numeric(28,8) DEFAULT 0, ARAPTotal numeric(28,8) DEFAULT 0, BillArrears numeric(28,8) DEFAULT 0, Explain varchar(300) DEFAULT '', Comment varchar(300) DEFAULT '');" +
            "CREATE TABLE Belrator_Billindex_List (Num INTEGER PRIMARY KEY AUTOINCREMENT, BillNumberID varchar(100) NOT NULL, DetailRowID int DEFAULT '0', STypeID_ varchar(100) DEFAULT '', IsPayAType numeric(12,0) DEFAULT '0', PTypeID_ varchar(100) DEFAULT '', PTypeUserCode varchar(100) DEFAULT '', PTypeName varchar(100) DEFAULT '', KTypeID_ varchar(100) DEFAULT '', KTypeID2_ varchar(100) DEFAULT '', UnitID_ varchar(100) DEFAULT '', UintNum varchar(100) DEFAULT '', UintName varchar(100) DEFAULT '', UintRate numeric(16,6) DEFAULT '1', PDAQty numeric(12,2) DEFAULT '0', PDAPrice numeric(12,4) DEFAULT '0', PDADiscount numeric(28,8) DEFAULT '1', PDADistPrice numeric(12,4) DEFAULT '0', UnitPrice numeric(12,4) DEFAULT '0', GoodsNumber varchar(120) DEFAULT '', ProduceDate varchar(120) DEFAULT '', ValidDate varchar(120) DEFAULT '', Serial varchar(8000) DEFAULT '', ColorID varchar(50) DEFAULT '', ColorName varchar(100) DEFAULT '', SizeID varchar(50) DEFAULT '', SizeName varchar(100) DEFAULT '', OrderCode varchar(100) DEFAULT '', OrderDlyID varchar(100) DEFAULT '', OrderBakID varchar(100) DEFAULT '', CostPrice numeric(20,8) DEFAULT '0', StockQty numeric(20,8) DEFAULT '0', RetailPrice numeric(20,8) DEFAULT '0', Discount numeric(20,8) DEFAULT '1', BillQTY numeric(20,4) DEFAULT '0', BillPrice numeric(20,8) DEFAULT '0', BillDistPrice numeric(20,8) DEFAULT '0', BillTotal numeric(20,8) DEFAULT '0', BillDistTotal numeric(20,8) DEFAULT '0', TaxRate numeric(20,8) DEFAULT '0', Tax numeric(20,4) DEFAULT '0', TaxTotal numeric(20,8) DEFAULT '0', PriceTrack varchar(2) DEFAULT '0', DlyOrder varchar(100) DEFAULT '', GoodSorder varchar(1000) DEFAULT '', OrderID varchar(100) DEFAULT '', DetailType varchar(100) DEFAULT '', UsedType varchar(100) DEFAULT '', ParBarcode varchar(1000) DEFAULT '', stockuniqueid varchar(1000) DEFAULT '', PreferenTotal numeric(20,8) DEFAULT 0, DistTotal numeric(20,8) DEFAULT 0, VipDiscount numeric(20,4) DEFAULT 100, VipPreferenTotal numeric(20,8) DEFAULT 0, PackQty varchar(1000) DEFAULT '', Uint2Rate numeric(20,8) DEFAULT '0', SourceQty numeric(20,8) DEFAULT '0', SourceOrderBillID varchar(50) DEFAULT '', SourceOrderDlyOrder int DEFAULT 0, SourceNoticeBillID varchar(50) DEFAULT '', SourceNoticeDlyOrder int DEFAULT 0, Feld1 varchar(100) DEFAULT '', Feld2 varchar(100) DEFAULT '', Feld3 varchar(100) DEFAULT '', Comment varchar(300) DEFAULT '');" +
            "CREATE TABLE Belrator_BillPay (SysID INTEGER PRIMARY KEY AUTOINCREMENT, BillNumberID varchar(100), PayType varchar(100), PayID varchar(100), PayName varchar(200), PayTotal varchar(100), Comment varchar(600) DEFAULT '');" +
            "create table BranchBtype (BranchID varchar(50), BtypeID varchar(50), ARTotal numeric(18,4), APTotal numeric(18,4), deposit numeric(18,4), prepayment numeric(18,4));" +
            " insert into BranchBtype values ('00001','B1',300,0,20,0);" +
            "create table dlyndx (vchcode varchar(20), draft int);" +
            "CREATE TABLE Belrator_BillNameGrasp (SysID INTEGER PRIMARY KEY AUTOINCREMENT, Type int DEFAULT 0, TypeName varchar(50) DEFAULT '', BillTypeID int DEFAULT 0, BillType varchar(100) DEFAULT '', BillName varchar(100) DEFAULT '', IndexTable varchar(100) DEFAULT '', DetailTable varchar(100) DEFAULT '', Explain varchar(1000) DEFAULT '', Comment varchar(1000) DEFAULT '');" +
            " insert into Belrator_BillNameGrasp (BillTypeID, BillType, BillName) values (11,'Sale','销售出库');" +
            "create table BakDly (Vchcode varchar(20), VchType int, DlyOrder int, PtypeId varchar(50), KtypeId varchar(50), UsedType varchar(10), Comment varchar(100)); insert into BakDly values ('5001',11,1,'0000100001','K1','1','');" +
            "create table BakDlyDetail (Vchcode varchar(20), DlyOrder int, ColorID int, SizeID int, Qty numeric); insert into BakDlyDetail values ('5001',1,1,1,-5),('5001',1,2,1,-2);" +
            "create table Color (ColorID int, Name varchar(20)); insert into Color values (1,'Red'),(2,'Blue'); create table Size (SizeID int, Name varchar(20)); insert into Size values (1,'M')";

        readonly SqlStandIn server = SqlStandIn.Start();
        readonly AndroidWebSevice service = new AndroidWebSevice();

        public BillUploadTests()
        {
            server.Exec("Upload", Schema);
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = server.ConnectionString("Upload") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        static string SaleBill(string id, string edition)
        {
            Func<string, string, string, object> line = (row, color, qty) => new
            {
                DetailRowID = row, PTypeID_ = "0000100001", PTypeName = "Wool coat", KTypeID_ = "K1", STypeID_ = "00001", UnitNum = "1", UintName = "pc", UintRate = "1",
                PDAQty = qty, SourceQty = qty, PDAPrice = "50", PDADiscount = "1", PDADiscountPrice = "50", ColorID = color, SizeID = "1"
            };
            return JsonConvert.SerializeObject(new
            {
                DbName = Db, EditionName = edition, BillNumberID = id,
                Billndex = new { BillNumberID = id, BillType = "Sale", LoginId = "u1", LoginName = "Ann", UserTypeID = "0000100001", BillDate = "2024-03-05", BTypeID_ = "B1", KTypeID_ = "K1", ETypeID_ = "0000100001", STypeID_ = "00001", sumQty = "3", sumTotal = "150" },
                BillList = new[] { line("1", "1", "2"), line("2", "2", "1") }
            });
        }

        string[] Lines(string id)
        {
            return SQLDBManger.getDbHelper(Db).Query("select ColorID, PDAQty from Belrator_Billindex_List where BillNumberID='" + id + "' order by DetailRowID").Tables[0].Rows
                .Cast<DataRow>().Select(r => r[0] + ":" + Convert.ToDouble(r[1])).ToArray();
        }

        DataRow Bill(string id)
        {
            return SQLDBManger.getDbHelper(Db).Query("select * from Belrator_Billindex where BillNumberID='" + id + "'").Tables[0].Rows[0];
        }

        [Fact]
        public void Sale_bill_upload_keeps_the_bill_with_both_lines_and_stops_at_the_missing_posting_procedure()
        {
            JToken answer = JArray.Parse(service.UpLoadBelratorBillServer(SaleBill("M1", "FZNetII66")))[0];

            Assert.Equal(new[] { "0", "存储过程执行失败" }, new[] { (string)answer["Success"], (string)answer["MsgType"] });
            Assert.Equal(new[] { "1:2", "2:1" }, Lines("M1"));
            Assert.Equal(150.0, Convert.ToDouble(Bill("M1")["DlySumTotal"]));
        }

        [Fact]
        public void Print_upload_keeps_the_bill_and_works_out_its_arrears_from_the_customer_balance()
        {
            Assert.Equal("SUC", (string)JArray.Parse(service.UpLoadPrintBelratorBillServer(SaleBill("M2", "FZNetII66")))[0]["ReturnValues"]);

            DataRow bill = Bill("M2");
            Assert.Equal(new[] { 20.0, 280.0, 430.0, 150.0 }, new[] { "YRYPTotal", "BeforeARAPTotal", "ARAPTotal", "BillArrears" }.Select(c => Convert.ToDouble(bill[c])).ToArray());
            Assert.Equal(2, Lines("M2").Length);
        }

        [Fact]
        public void Check_bill_detail_takes_off_what_earlier_checks_counted()
        {
            server.Exec("Upload", "insert into Belrator_Billindex (BillNumberID, BillTypeCheck) values ('C1','SaleCheck');" +
                "insert into Belrator_Billindex_List (BillNumberID, OrderID, PDAQty, UintRate, ColorID, SizeID) values ('C1','1',2,1,'1','1')");

            JToken lines = JArray.Parse(service.GetCheckBillDetail(JsonConvert.SerializeObject(new { DbName = Db, EditionName = "FZNetII66", BillType = "Sale", BillNumberID = "5001" })));

            Assert.Equal(new[] { "Red:M:3", "Blue:M:2" }, lines.Select(l => l["ColorName"] + ":" + l["SizeName"] + ":" + l["UnitQty"]).ToArray());
        }

        [Fact]
        public void Acceptance_upload_keeps_the_bill_with_both_lines()
        {
            Assert.Equal("SUC", (string)JArray.Parse(service.UpLoadBillAcceptanceServer(SaleBill("M3", "FZSIIV80")))[0]["ReturnValues"]);

            Assert.Equal(new[] { "1:2", "2:1" }, Lines("M3"));
            Assert.Equal("B1", Bill("M3")["BTypeID_"]);
        }
    }
}
