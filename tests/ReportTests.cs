using System;
using System.Linq;
using BLL.Interface;
using EVTAVIA;
using DBUtility;
using DBUtility.DBManager;
using DBUtility.PhoneInterface;
using Model.JsonClass;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// One stand-in catalog "Reports", seeded once for the report, bill-state and audit jobs.
    /// </summary>
    public sealed class ReportData : IDisposable
    {
        /// <summary>
        /// Requests pick this catalog through DbName. The key differs from the one in
        /// FZNetReportTests, so the two classes never replace each other's entry in the shared
        /// static dictionary.
        /// </summary>
        public const string Db = "ReportShop";
        /// <summary>
        /// xUnit builds a class fixture once and gives it to every test in ReportTests, so these
        /// tests share one seeded catalog and its changes.
        /// </summary>
        public readonly SqlStandIn Server = SqlStandIn.Start();

        public ReportData()
        {
            // The six right tables share these two columns and stay empty in every test here.
            string rights = "(Etypeid varchar(50), RightID varchar(50))";
            // Sale lines store Qty and money as negatives, and the reports return them positive.
            // Bill 1003 has Draft 1 while the others have 2, and every expected total below leaves
            // it out. Bill 1005 (VchType 66) carries the two expense lines of the cost report. No
            // seed row uses BillNumberID 2001, so the download test starts from nothing.
            Server.Exec("Reports",
                "create table Belrator_PRight" + rights + "; create table Belrator_BRight" + rights + "; create table Belrator_KRight" + rights +
                "; create table Belrator_ARight" + rights + "; create table Belrator_SRight" + rights + "; create table Belrator_ERight" + rights + ";" +
                " create table Employee (TypeID varchar(50), ParID varchar(50), Sonnum int, UserCode varchar(50), FullName varchar(50), Deleted int);" +
                " insert into Employee values ('00001','00000',2,'E','Sales',0),('0000100001','00001',0,'E1','Ann',0),('0000100002','00001',0,'E2','Bob',0);" +
                " create table Ptype (TypeID varchar(50), ParID varchar(50), Sonnum int, UserCode varchar(50), FullName varchar(50), Unit1 varchar(10), Deleted int, Standard varchar(10), Type varchar(10), Area varchar(10));" +
                " insert into Ptype values ('00001','00000',1,'C1','Coats','',0,'','',''),('0000100001','00001',0,'P1','Wool coat','pc',0,'','','');" +
                " create table Color (ColorID int, Name varchar(20)); insert into Color values (1,'Red'),(2,'Blue');" +
                " create table Size (SizeID int, Name varchar(20)); insert into Size values (1,'M'),(2,'L');" +
                " create table Stock (TypeID varchar(50), UserCode varchar(50), FullName varchar(50), BranchID varchar(50)); insert into Stock values ('K1','K1','Main','00001'),('K2','K2','Shop','00001');" +
                " create table DlyNdx (Vchcode varchar(20), VchType int, Date varchar(20), Draft int, RedWord varchar(1), EtypeId varchar(50), BranchId varchar(50), BtypeId varchar(50), KtypeId varchar(50), VipCardID int, YSYFTotal numeric);" +
                " insert into DlyNdx values ('1001',11,'2024-03-05',2,'F','0000100001','00001','B1','K1',7,150),('1002',12,'2024-03-06',2,'F','0000100002','00001','B1','K1',0,0)," +
                "  ('1003',11,'2024-03-07',1,'F','0000100001','00001','B1','K1',0,10),('1004',34,'2024-03-08',2,'F','0000100001','00001','B2','K1',0,80),('1005',66,'2024-03-09',2,'F','0000100001','00001','','',0,0);" +
                " create table DlyData (Vchcode varchar(20), DlyOrder int, PtypeId varchar(50), DiscountPrice numeric);" +
                " insert into DlyData values ('1001',1,'0000100001',50),('1002',2,'0000100001',40),('1003',3,'0000100001',50);" +
                " create table DlyDataDetail (Vchcode varchar(20), DlyOrder int, ColorID int, SizeID int, Qty numeric, Tax_Total numeric, CostTotal numeric);" +
                " insert into DlyDataDetail values ('1001',1,1,1,-2,-100,-60),('1001',1,2,1,-1,-50,-30),('1002',2,1,2,-3,-120,-90),('1003',3,1,1,-10,-500,-300);" +
                " create table DlyA (Vchcode varchar(20), BranchId varchar(50), AtypeId varchar(50), Total numeric);" +
                " insert into DlyA values ('1001','00001','000010000300001',100),('1005','00001','0000400001',30),('1005','00001','0000400002',20);" +
                " create table Atype (TypeID varchar(50), ParID varchar(50), Sonnum int, UserCode varchar(50), FullName varchar(50), BranchID varchar(50), Deleted int);" +
                " insert into Atype values ('00004','00000',2,'66','Expenses','00001',0),('0000400001','00004',0,'6601','Rent','00001',0),('0000400002','00004',0,'6602','Travel','00001',0);" +
                " create table Belrator_BillNameGrasp (BillTypeID varchar(10), BillType varchar(50), BillName varchar(50)); insert into Belrator_BillNameGrasp values ('11','Sale','销售出库'),('8','SaleOrder','销售订单');" +
                " create table VchType (VchType int, Name varchar(20)); insert into VchType values (11,'销售单');" +
                " create table VipCards (CardID int, CardNo varchar(20), HolderName varchar(20)); insert into VipCards values (7,'VIP007','Lily');" +
                " create table GoodsStocks (OrderId int, PtypeId varchar(50), KtypeId varchar(50)); insert into GoodsStocks values (1,'0000100001','K1'),(2,'0000100001','K2');" +
                " create table GoodsStockDetail (OrderId int, ColorID int, SizeID int, Qty numeric, WayQty numeric, Total numeric);" +
                " insert into GoodsStockDetail values (1,1,1,5,1,300),(2,1,1,2,0,100),(1,2,1,0,0,0);" +
                " create table Belrator_BillCheckFillState (SysID integer primary key, BillItem int, BillType varchar(100), BillNumberID varchar(100), BillState int, DownLoadUser varchar(2000), SubmitUser varchar(2000), Comment varchar(1000));" +
                " create table Belrator_BillCheckFillDetail (SysID integer primary key, BillItem int, BillType varchar(100), BillNumberID varchar(100), SubType int, CreateTime varchar(50), LoginID varchar(100), LoginName varchar(100), Comment varchar(1000));" +
                " create table StockPdState (KtypeId varchar(50), PdDate varchar(20)); insert into StockPdState values ('K1','2024-03-01');" +
                " create table Belrator_User (LoginID varchar(50), TypeID_ varchar(50)); insert into Belrator_User values ('u1','0000100001');" +
                " create table Belrator_BillIndex (BillNumberID varchar(50), STypeID_ varchar(50)); insert into Belrator_BillIndex values ('M1','00001');" +
                " create table AuditingBill (VchCode varchar(20), BillDetail varchar(2000), IfAudit int);" +
                " create table Allbilldata (BranchId varchar(50), Vchcode varchar(20), DlyOrder int, OrdVchcode varchar(20), OrdDlyorder int, NtfVchcode varchar(20), NtfDlyOrder int, Vchtype int, Qty numeric, Usedtype int, OpID varchar(20), PTypeID varchar(50), RetailPrice numeric, Price numeric, Discount numeric, DiscountPrice numeric, VipDiscount numeric, Comment varchar(100));" +
                " insert into Allbilldata values ('00001','1003',3,'',0,'',0,11,-10,1,'','0000100001',60,50,100,50,100,'draft');" +
                " create table AllBillDatadetail (Vchcode varchar(20), DlyOrder int, ColorID int, SizeID int, Qty numeric, DiscountTotal numeric, Total numeric, [Convert] numeric, BargainTotal numeric);" +
                " insert into AllBillDatadetail values ('1003',3,1,1,-10,-500,-500,0,-500);" +
                " create table OperationInfo (BranchID varchar(50), OpID varchar(20), OperName varchar(20)); create table PtypeBar (PtypeID varchar(50), ColorID int, SizeID int, FullBarCode varchar(50));" +
                " create table Belrator_PTypeUnits (PTypeID_ varchar(50), IsDefault varchar(1), UnitID_ varchar(20), UnitNum int, UnitName varchar(20), UnitRate numeric);" +
                " create table RetailBillData (Vchcode varchar(20), DlyOrder int, Ptypestate int); create table SaleBillData (Vchcode varchar(20), DlyOrder int, Ptypestate int); create table SendBillData (Vchcode varchar(20), DlyOrder int, Ptypestate int);" +
                " create table Branch (BranchID varchar(50), UserCode varchar(50), FullName varchar(50)); create table BType (TypeID varchar(50), UserCode varchar(50), FullName varchar(50)); create table Department (TypeID varchar(50), UserCode varchar(50), FullName varchar(50));" +
                " create table DlyNdxOrder (Vchcode varchar(20), VchType int, Number varchar(20), Date varchar(20), ToDate varchar(20), BranchId varchar(50), BranchId2 varchar(50), KtypeID varchar(50), KtypeId2 varchar(50), BtypeID varchar(50), EtypeId varchar(50)," +
                "  DtypeID varchar(50), InputNo varchar(50), Qty numeric, Summary varchar(100), Comment varchar(100), IsOver int, PHID int, SourceVchType int, BillSource varchar(20), OgnVchCode varchar(20)); create table BakDlyOrder (Vchcode varchar(20), Tax_Total numeric);" +
                " insert into DlyNdxOrder values ('3001',8,'SO-1','2024-03-05','2024-03-12','00001','','K1','','B1','0000100001','','0000100001',4,'','',0,0,0,'','0'),('3002',8,'SO-2','2024-03-05','2024-03-20','00001','','K1','','B1','0000100001','','0000100001',2,'','',0,0,0,'','0');" +
                " insert into AuditingBill values ('1001','2024-03-05 10:00ж1ж0000100001ж1жokи2024-03-06 09:00ж2ж0000100002ж1жи',null)");
            // The service looks up its connection in this static dictionary by DbName. Without
            // this entry the requests below would name an unknown catalog.
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = Server.ConnectionString("Reports") };
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    public class ReportTests : IClassFixture<ReportData>
    {
        const string Db = ReportData.Db;
        /// <summary>
        /// The edition selects the phone interface version. Tests that need FZNetII66 pass it
        /// inline.
        /// </summary>
        const string Edition = "FZSIIV80";
        readonly ReportData data;

        public ReportTests(ReportData data)
        {
            this.data = data;
        }

        /// <summary>
        /// The anonymous object's property names become the JSON keys verbatim, so they must be
        /// spelled as the service reads them. Each call gets a new service instance, so only the
        /// database keeps state between calls.
        /// </summary>
        static JToken Call(Func<AndroidWebSevice, Func<string, string>> method, object request)
        {
            return JToken.Parse(method(new AndroidWebSevice())(JObject.FromObject(request).ToString()));
        }

        [Fact]
        public void Cost_report_lists_the_expense_accounts_under_the_root_with_their_period_totals()
        {
            // Only the accounts under 00004 are listed: Rent 30 and Travel 20 from bill 1005. The
            // 100 on account 000010000300001 in bill 1001 does not appear.
            JToken list = Call(w => w.GetCostReport, new { DbName = Db, EditionName = Edition, STypeID_ = "00001", BeginDate = "2024-03-01", EndDate = "2024-03-31", ETypeID_ = "", ATypeID_ = "", CountNub = "1", LoginID = "u1" });

            Assert.Equal(new[] { "0000400001:Rent:30", "0000400002:Travel:20" }, list.Select(r => r["ATypeID_"] + ":" + r["ATypeName"] + ":" + r["Total"]).ToArray());
        }

        [Fact]
        public void Employee_report_sums_sales_cost_receivable_payable_and_collections_per_employee()
        {
            JToken result = Call(w => w.GetETypeBusinessReportByFZS, new { DbName = Db, EditionName = Edition, ETypeID = "00001", BeginDate = "2024-03-01", EndDate = "2024-03-31", STypeID = "00001", CountNub = "1" });

            Assert.Equal("1", (string)result["Success"]);
            // 270 is Ann's 150 plus Bob's 120 from bill 1002.
            Assert.Equal(270m, (decimal)result["ResData"]["SumTotal"]);
            JToken ann = result["ResData"]["BodyList"][0];
            // Ann sold 2 + 1 = 3 for 100 + 50 = 150, at a cost of 60 + 30 = 90, leaving a margin
            // of 60. The receivable 150 comes from bill 1001, the payable 80 from bill 1004
            // (VchType 34), and the collection 100 from bill 1001's DlyA row. Draft 1003 would
            // have added 10 pieces.
            Assert.Equal(new[] { "Ann", "3", "150", "90", "60", "150", "80", "100" }, new[] { "ETypeName", "SaleQty", "SaleTotal", "CostTotal", "MLTotal", "ARTotal", "APTotal", "CollectionTotal" }.Select(k => (string)ann[k]).ToArray());
            Assert.Equal("Bob", (string)result["ResData"]["BodyList"][1]["ETypeName"]);
        }

        [Fact]
        public void Stock_area_detail_groups_stock_by_class_colour_and_size_with_its_warehouses()
        {
            // NotZero "1" drops order 1's Blue M row, whose Qty is 0.
            JToken output = Call(w => w.GetFZStockAreaDetailReport, new { DbName = Db, EditionName = Edition, LoginID = "u1", PTypeID_ = "", CountNub = 1, NotZero = "1" })[0];

            JToken row = Assert.Single(output["BodyList"]);
            // Qty 8 is K1's 5, plus K1's 1 in WayQty, plus K2's 2. Total 400 is 300 + 100. The
            // product rolls up to its class, so class 00001 and its name are returned.
            Assert.Equal(new[] { "00001", "Coats", "Red", "M", "8", "400", "K1,K2" }, new[] { "PTypeID_", "PTypeName", "ColorName", "SizeName", "Qty", "Total", "KTypeIDs" }.Select(k => (string)row[k]).ToArray());
            // K1's 6 includes the 1 held in WayQty.
            Assert.Equal(new[] { "K1:6", "K2:2" }, row["Detail"].Select(d => d["KTypeID_"] + ":" + d["Qty"]).ToArray());
        }

        [Fact]
        public void Vip_consumption_detail_lists_the_lines_of_one_member_bill()
        {
            JToken output = Call(w => w.GetFZVipCardConsumptionDetail, new { DbName = Db, EditionName = Edition, BillType = "Sale", BillID = "1001", CountNub = 1 })[0];

            Assert.Equal(new[] { "VIP007:Lily:Red:2:100", "VIP007:Lily:Blue:1:50" }, output["BodyList"].Select(r => r["VipCardCode"] + ":" + r["CardHolder"] + ":" + r["ColorName"] + ":" + r["Qty"] + ":" + r["Total"]).ToArray());
            // 3 is 2 + 1, the quantities of the two lines, not their money.
            Assert.Equal("3", (string)output["SumConsumeTotal"]);
        }

        [Fact]
        public void Sale_top_list_ranks_employees_by_total()
        {
            JToken list = Call(w => w.GetSaleTopDataList, new { DbName = Db, EditionName = Edition, Cmode = "E", SortID = "3", BeginDate = "2024-03-01", EndDate = "2024-03-31", STypeID_ = "", ETypeID_ = "" });

            // Both employees sold 3, and Ann ranks first on money, 150 against 120. If her draft
            // bill 1003 were counted she would show 13.
            Assert.Equal(new[] { "Ann:3:150", "Bob:3:120" }, list.Select(r => r["FullName"] + ":" + r["Qty"] + ":" + r["Total"]).ToArray());
        }

        [Fact]
        public void Profit_ranking_groups_posted_sales_by_product_or_by_month()
        {
            JToken byProduct = Call(w => w.GetSaleProfitRanking, new { DbName = Db, EditionName = Edition, BeginDate = "2024-03-01", EndDate = "2024-03-31", BranchIDs = "00001", CountNub = "1" })["ResData"][0];
            JToken byMonth = Call(w => w.GetSaleProfitRanking, new { DbName = Db, EditionName = Edition, InfoType = "Month", BeginDate = "2024-03-01", EndDate = "2024-03-31", BranchIDs = "00001", CountNub = "1" })["ResData"];

            // 6 is 2 + 1 + 3 from bills 1001 and 1002. 270 is 100 + 50 + 120 and 180 is 60 + 30 +
            // 90. The rate 0.5 is the margin 90 over the cost 180.
            Assert.Equal(new[] { "0000100001", "Wool coat", "6", "270", "180", "90", "0.5" }, new[] { "ItemID", "ItemName", "SaleQty", "SaleTotal", "CostTotal", "MLTotal", "CostProfitRate" }.Select(k => (string)byProduct[k]).ToArray());
            // Every posted sale falls in the same month, so grouping by month gives one row keyed
            // yyyyMM.
            Assert.Equal("202403", (string)Assert.Single(byMonth)["ItemID"]);
        }

        [Fact]
        public void Colour_size_ranking_of_one_product_orders_by_quantity()
        {
            JToken rows = Call(w => w.GetOnePTypeColorSizeSaleRanking, new { DbName = Db, EditionName = Edition, PTypeID = "0000100001", CountNub = "1" })["ResData"];

            // Red L 3 comes from bill 1002. Counting draft bill 1003's 10 would put Red M first
            // with 12.
            Assert.Equal(new[] { "Red:L:3", "Red:M:2", "Blue:M:1" }, rows.Select(r => r["ColorName"] + ":" + r["SizeName"] + ":" + r["Qty"]).ToArray());
        }

        [Fact]
        public void Bill_body_of_a_bill_in_audit_is_read_as_a_draft()
        {
            // The audit business reads bill 1003 from Allbilldata, where it is still a draft. The
            // stored -10 and -500 come back as 10 and 500.
            JToken res = Call(w => w.GetBillReportOfBillBody, new { DbName = Db, EditionName = "FZNetII66", Business = "AuditBill", BillType = "Sale", BillID = "1003" });

            JToken line = Assert.Single(res["ResData"]);
            Assert.Equal(new[] { "1003", "Wool coat", "Red", "10", "500" }, new[] { "BillID", "PTypeName", "ColorName", "UnitQty", "Total" }.Select(k => (string)line[k]).ToArray());
        }

        [Fact]
        public void Order_bill_list_keeps_the_orders_arriving_between_the_two_arrival_dates()
        {
            // Both orders are dated inside BeginDate..EndDate. Only 3001's ToDate falls in the
            // arrival window; 3002 arrives after it. The bill name is looked up in
            // Belrator_BillNameGrasp for SaleOrder.
            JToken res = Call(w => w.GetBillReportOfBillList, new { DbName = Db, EditionName = "FZNetII66", LoginID = "u1", Business = "OrderBill", BillType = "SaleOrder", BeginDate = "2024-03-01", EndDate = "2024-03-31", ArriveBeginDate = "2024-03-10", ArriveEndDate = "2024-03-15", CountNub = "1" });

            JToken bill = Assert.Single(res["ResData"]);
            Assert.Equal("SO-1:2024-03-12:销售订单", bill["BillCode"] + ":" + bill["ArriveDate"] + ":" + bill["BillName"]);
        }

        [Fact]
        public void Audit_business_becomes_the_bill_query_business_of_its_bill_type()
        {
            BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(Edition);

            // Under AuditBill, SaleOrder maps to OrderBill, BuyNotice to NoticeBill and Sale to
            // DraftBill. AccountBill is returned unchanged.
            Assert.Equal(new[] { "OrderBill", "NoticeBill", "DraftBill", "AccountBill" }, new[] { phone.ConverAuditToIsBusiness("AuditBill", "SaleOrder"),
                phone.ConverAuditToIsBusiness("AuditBill", "BuyNotice"), phone.ConverAuditToIsBusiness("AuditBill", "Sale"), phone.ConverAuditToIsBusiness("AccountBill", "Sale") });
        }

        [Fact]
        public void Download_state_records_each_operator_once_and_logs_every_download()
        {
            // u2 downloads twice. The state row lists each login once ("u1,u2"), while the detail
            // log gets one row per call, three in all.
            Call(w => w.GetCheckDownLoadState, new { DbName = Db, EditionName = Edition, BillItem = "1", BillType = "Sale", BillNumberID = "2001", LoginID = "u1" });
            Call(w => w.GetCheckDownLoadState, new { DbName = Db, EditionName = Edition, BillItem = "1", BillType = "Sale", BillNumberID = "2001", LoginID = "u2" });
            JToken result = Call(w => w.GetCheckDownLoadState, new { DbName = Db, EditionName = Edition, BillItem = "1", BillType = "Sale", BillNumberID = "2001", LoginID = "u2" });

            Assert.Equal("1", (string)result[0]["Success"]);
            DbHelperSQL db = SQLDBManger.getDbHelper(Db);
            Assert.Equal("u1,u2", db.GetFirstCell("select DownLoadUser from Belrator_BillCheckFillState where BillNumberID='2001'"));
            Assert.Equal(3, Convert.ToInt32(db.GetFirstCell("select count(*) from Belrator_BillCheckFillDetail where BillNumberID='2001' and SubType=1")));
        }

        [Fact]
        public void Stocktake_state_is_on_only_for_a_warehouse_counted_by_that_time()
        {
            // K1's StockPdState date lies between the two times asked. K2 has no StockPdState row
            // at all.
            Func<string, string, bool> state = (k, time) => (bool)Call(w => w.StockPDState, new { DbName = Db, EditionName = Edition, KTypeID_ = k, Time = time });

            Assert.True(state("K1", "2024-03-10"));
            Assert.False(state("K1", "2024-02-10"));
            Assert.False(state("K2", "2024-03-10"));
        }

        [Fact]
        public void Send_check_of_an_fzs_bill_fails_where_the_acceptance_procedure_is_missing()
        {
            YanhuoRootObject back = new YanhuoRootObject { DbName = Db, EditionName = Edition, Billndex = new YanhuoBillndex { OrderCode = "1001", BillNumberID = "M1", ETypeID_ = "0000100001", UserTypeID = "0000100001" } };

            // The catalog holds tables only and no stored procedures, so the acceptance step
            // cannot run and the submit returns false.
            Assert.False(new BLL.Interface.SubmitBill().SubmitSendCheckBill(back));
        }

        [Fact]
        public void Login_maps_to_its_employee_and_an_unknown_login_to_nothing()
        {
            BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(Edition);

            Assert.Equal("0000100001", phone.GetTypeidByLid(Db, "u1"));
            // An unknown login gives an empty string, not null.
            Assert.Equal("", phone.GetTypeidByLid(Db, "nobody"));
        }

        [Fact]
        public void Audit_repeat_lists_the_earlier_audits_of_that_auditor_only()
        {
            // Only entries by the given employee come back. 0000100002 is Bob, and 00000 matches
            // no entry, so the second list is empty.
            JToken found = Call(w => w.GetBillAuditRepeat, new { DbName = Db, EditionName = Edition, BillNumberD = "1001", BillType = "Sale", UserID_ = "0000100002" });
            JToken none = Call(w => w.GetBillAuditRepeat, new { DbName = Db, EditionName = Edition, BillNumberD = "1001", BillType = "Sale", UserID_ = "00000" });

            Assert.Equal("2024-03-06 09:00 Bob", string.Join(";", found.Select(r => r["BillDate"] + " " + r["FullName"])));
            Assert.Empty(none);
        }
    }

    /// <summary>
    /// FZNetII66 report jobs whose T-SQL reaches SQLite through the stand-in: sale and stock detail, audit history.
    /// </summary>
    public class FZNetReportTests : IDisposable
    {
        /// <summary>
        /// This key differs from ReportData.Db, so both catalogs can be registered at the same
        /// time.
        /// </summary>
        const string Db = "DetailShop";
        /// <summary>
        /// This class is not a fixture, so xUnit creates it for each test. Every test therefore
        /// gets a new server and a freshly seeded catalog, which Dispose then ends.
        /// </summary>
        readonly SqlStandIn server = SqlStandIn.Start();

        public FZNetReportTests()
        {
            string rights = "(Etypeid varchar(50), RightID varchar(50))";
            // All five bill data tables share this column layout, and the four line tables share
            // the one below. They are created even where they stay empty.
            string bill = "(Vchcode varchar(20), DlyOrder int, Date varchar(20), BillType int, Draft int, Redold varchar(1), VchType int, IfSupply int, BtypeId varchar(50), EtypeId varchar(50), KtypeId varchar(50)," +
                " Dtypeid varchar(50), BranchId varchar(50), PtypeId varchar(50), RetailPrice numeric, OrdVchcode varchar(20), OrdDlyorder int, CostPrice numeric)";
            string lines = "(DlyOrder int, ColorID int, SizeID int, Qty numeric, BargainTotal numeric, CostTotal numeric, TaxTotal numeric, Total numeric)";
            // Only SaleBillData and SaleBillDataDetail hold bill lines. Ptype lists colours 1,2
            // and sizes 1,2, which the stock detail expands into four rows. The backslashes before
            // the double quotes in StepReasons escape them for C# only.
            server.Exec("Detail",
                "create table Belrator_PRight" + rights + "; create table Belrator_BRight" + rights + "; create table Belrator_KRight" + rights +
                "; create table Belrator_ARight" + rights + "; create table Belrator_SRight" + rights + "; create table Belrator_ERight" + rights + ";" +
                " create table Belrator_UserLimitMain (SysID integer primary key, LoginID varchar(100), LimitID varchar(100), Main int);" +
                " create table Ptype (TypeID varchar(50), ParID varchar(50), Sonnum int, UserCode varchar(50), FullName varchar(50), Unit1 varchar(10), RetailPrice numeric, ColorIDList varchar(100), SizeIDList varchar(100), Deleted int, StockType int);" +
                " insert into Ptype values ('0000100001','00001',0,'P1','Wool coat','pc',60,'1,2','1,2',0,0);" +
                " create table Color (ColorID int, Name varchar(20)); insert into Color values (1,'Red'),(2,'Blue');" +
                " create table Size (SizeID int, Name varchar(20)); insert into Size values (1,'M'),(2,'L');" +
                " create table Stock (TypeID varchar(50), FullName varchar(50), BranchID varchar(50)); insert into Stock values ('K1','Main','00001');" +
                " create table GoodsStocks (OrderId int, PtypeId varchar(50), KtypeId varchar(50)); insert into GoodsStocks values (1,'0000100001','K1');" +
                " create table GoodsStockDetail (OrderId int, ColorID int, SizeID int, Qty numeric, Total numeric); insert into GoodsStockDetail values (1,1,1,5,250),(1,2,2,3,150);" +
                " create table BType (TypeID varchar(50), UserCode varchar(50), FullName varchar(50)); insert into BType values ('B1','B1','East shop');" +
                " create table Dlyndx (Vchcode varchar(20), VchType int, Date varchar(20), Draft int, Redold varchar(1), ETypeID varchar(50), BTypeID varchar(50), Dtypeid varchar(50));" +
                " insert into Dlyndx values ('1001',11,'2024-03-05 00:00:00',2,'F','E1','B1','');" +
                " create table DlyData (Vchcode varchar(20), DlyOrder int, PTypeID varchar(50), KtypeId varchar(50), BranchId varchar(50), Qty numeric, SaleMoney numeric, DiscountTotal numeric, CostTotal numeric);" +
                " insert into DlyData values ('1001',1,'0000100001','K1','00001',-3,-150,-150,-90);" +
                " create table DlyDataDetail (Vchcode varchar(20), DlyOrder int, ColorID int, SizeID int, Qty numeric, SaleMoney numeric); insert into DlyDataDetail values ('1001',1,1,1,-2,-100),('1001',1,2,1,-1,-50);" +
                " create table Belrator_BillNameGrasp (BillTypeID int, BillType varchar(100)); insert into Belrator_BillNameGrasp values (11,'Sale');" +
                " create table Employee (TypeID varchar(50), FullName varchar(50), Dtypeid varchar(50)); insert into Employee values ('E1','Ann','D1'),('E2','Bob','D1');" +
                " create table Department (TypeID varchar(50), FullName varchar(50)); insert into Department values ('D1','Sales');" +
                " create table AuditingFlowSet (AuditingID int, BillType int, AuditingType int, BranchID varchar(50), IfUse int); insert into AuditingFlowSet values (5,11,1,'00001',1);" +
                " create table AuditingFlowDetail (AuditingID int, AuditingDescription varchar(50), ETypeID varchar(50), AuditingStep int); insert into AuditingFlowDetail values (5,'Check','E1',1),(5,'Approve','E2',2);" +
                " create table AuditingBill (VchCode int, BillDate varchar(20), IfAudit int, BillDetail varchar(2000), StepReasons varchar(200), AuditingID int, ETypeID varchar(50));" +
                " insert into AuditingBill values (1001,'2024-03-05',0,'2024-03-05 10:00жCheckжAnnж1жokи','1ж请\"加急\"处理и',5,'E1');" +
                " alter table Dlyndx add CreateDate varchar(20); update Dlyndx set CreateDate='2024-03-05 09:00:00';" +
                " create table DlyNdxOrder (Vchcode varchar(20), VchType int, CreateDate varchar(20)); create table DlyNdxNtf (Vchcode varchar(20), VchType int, CreateDate varchar(20));" +
                " create table SaleBillData" + bill + "; create table CommStockBillData" + bill + "; create table IniCommStockBillData" + bill + "; create table SendBillData" + bill + "; create table RetailBillData" + bill + ";" +
                " create table SaleBillDataDetail" + lines + "; create table CommStockBillDataDetail" + lines + "; create table SendBillDataDetail" + lines + "; create table RetailBillDataDetail" + lines + ";" +
                " create table PtypePrice (PtypeId varchar(50), Price numeric, BranchId varchar(50), PriceTypeId varchar(10));" +
                " insert into SaleBillData values ('1001',1,'2024-03-05',2,2,'F',11,0,'B1','E1','K1','','00001','0000100001',60,'',0,0);" +
                " insert into SaleBillDataDetail values (1,1,1,-2,-100,-60,-100,-100),(1,2,1,-1,-50,-30,-50,-50)");
            // Each new instance overwrites this entry with its own connection.
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = server.ConnectionString("Detail") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void Sale_detail_report_lists_the_sold_colours_and_sizes_by_bill_date()
        {
            JToken rows = JToken.Parse(new AndroidWebSevice().GetSaleDetailReport(JObject.FromObject(new
            {
                DbName = Db, EditionName = "FZNetII66", LoginID = "u1", BeginDate = "2024-03-01", EndDate = "2024-03-31", STypeID_ = "", KTypeID_ = "", PTypeID_ = "", ETypeID_ = "", BTypeID_ = "", DTypeID_ = "", CountNub = "1"
            }).ToString()));

            // MlRate 40 is (100 - 60) / 100 for Red and (50 - 30) / 50 for Blue, as a percentage.
            Assert.Equal(new[] { "2024-03-05:East shop:Red:M:2:100:40", "2024-03-05:East shop:Blue:M:1:50:40" }, rows.Select(r => r["BillDate"] + ":" + r["BTypeName"] + ":" + r["ColorName"] + ":" + r["SizeName"] + ":" + r["Qty"] + ":" + r["Total"] + ":" + r["MlRate"]).ToArray());
        }

        [Fact]
        public void Stock_detail_report_counts_every_colour_and_size_of_the_product()
        {
            JToken report = JToken.Parse(new AndroidWebSevice().GetStockMXReport(JObject.FromObject(new
            {
                DbName = Db, EditionName = "FZNetII66", LoginID = "u1", PTypeID_ = "", KTypeID_ = "", STypeID_ = "", CountNub = "1", NotZreo = 0
            }).ToString()))[0];

            // NotZreo = 0 keeps the zero combinations. The rows are sorted here so the check does
            // not depend on the order the report returns them in.
            Assert.Equal(new[] { "Blue:L:3", "Blue:M:0", "Red:L:0", "Red:M:5" }, report["BodyList"].Select(r => r["ColorName"] + ":" + r["SizeName"] + ":" + r["Qty"]).OrderBy(r => r).ToArray());
            // 8 is 5 + 3.
            Assert.Equal("8", (string)report["SumQty"]);
        }

        [Fact]
        public void Product_sale_report_without_grouping_answers_the_sold_quantity_and_money()
        {
            JToken report = JToken.Parse(new AndroidWebSevice().GetPTypeSaleReport(JObject.FromObject(new
            {
                DbName = Db, EditionName = "FZNetII66", LoginID = "u1", ClassLinear = "0", PTypeID_ = "00001", BeginDate = "2024-03-01", EndDate = "2024-03-31", STypeID_ = "", KTypeID_ = "", BTypeID_ = "", ETypeID_ = "", DTypeID_ = "", SortID = "", CountNub = "1", NotZreo = 1
            }).ToString()))[0];

            JToken row = Assert.Single(report["BodyList"]);
            // Bill 1001's DlyData line stores -3 and -150.
            Assert.Equal("Wool coat:3:150", row["PTypeName"] + ":" + row["Qty"] + ":" + row["Total"]);
        }

        [Fact]
        public void Audit_history_lists_every_step_of_the_flow_with_what_was_done_at_it()
        {
            JToken steps = JToken.Parse(new AndroidWebSevice().GetBillAuditHistory(JObject.FromObject(new { DbName = Db, EditionName = "FZNetII66", BillType = "Sale", BillNumberD = "1001" }).ToString()));

            // The first row, 发起, names Ann, the ETypeID of the AuditingBill row. Check carries
            // Ann's state 1 and reason "ok". Approve has nothing recorded yet, so it comes back as
            // -1 with no reason.
            Assert.Equal(new[] { "发起:Ann::", "Check:Ann:1:ok", "Approve:Bob:-1:" }, steps.Select(s => s["AuditLevelName"] + ":" + s["AuditUser"] + ":" + s["AudState"] + ":" + s["AuditReson"]).ToArray());
        }

        [Fact]
        public void Audit_reason_of_the_auditors_step_comes_back_as_json_with_its_quotes()
        {
            JToken res = JToken.Parse(new AndroidWebSevice().GetBillAndits(JObject.FromObject(new { DbName = Db, EditionName = "FZNetII66", BillType = "Sale", BillNumberID = "1001", UserID_ = "E1" }).ToString()));

            // E1 holds step 1. The reason keeps its double quotes inside valid JSON and ends with
            // a semicolon.
            Assert.Equal("请\"加急\"处理;", (string)res["Reason"]);
        }
    }
}
