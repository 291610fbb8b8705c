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
    /// One stand-in catalog "Lists", seeded once for the phone and WeChat list jobs.
    /// </summary>
    public sealed class ListData : IDisposable
    {
        /// <summary>
        /// Created once for all tests in ListTests and disposed after them, so no test may change
        /// its rows.
        /// </summary>
        public const string Db = "ListShop";
        public readonly SqlStandIn Server = SqlStandIn.Start();

        public ListData()
        {
            // Six right tables of one shape. Only u2 has a right, to goods 0000100002, so u2 sees
            // only that item while u1 has no rows and sees all.
            string rights = "(Etypeid varchar(50), RightID varchar(50))";
            // Tree columns: ParID names the parent, Leveal is the depth and Sonnum the child
            // count, and ids grow by five digits per level.
            string tree = "TypeID varchar(50), ParID varchar(50), Leveal int, Sonnum int, UserCode varchar(50), FullName varchar(50), NamePy varchar(50), Deleted int";
            // Seeds that tests depend on: Old coat and Annie are stopped, branch S3 is deleted,
            // and Belrator_BillIndex rows 5, 6 and 7 fall on another day, are deleted, or are a
            // Buy, so the day summary must skip them.
            Server.Exec("Lists",
                "create table Belrator_PRight" + rights + "; create table Belrator_BRight" + rights + "; create table Belrator_KRight" + rights +
                "; create table Belrator_ARight" + rights + "; create table Belrator_SRight" + rights + "; create table Belrator_ERight" + rights + ";" +
                " insert into Belrator_PRight values ('u2','0000100002');" +
                " create table PType (" + tree + ", Stop int, Standard varchar(20), Type varchar(20), BarCode varchar(20));" +
                " insert into PType values ('00000','',0,2,'','Goods','',0,0,'','',''),('00001','00000',1,3,'C','Coats','',0,0,'','','')," +
                "  ('0000100001','00001',2,0,'P1','Wool coat','ymd',0,0,'XL','W-1','6901'),('0000100002','00001',2,0,'P2','Rain coat','yy',0,0,'M','R-1','6902')," +
                "  ('0000100003','00001',2,0,'P3','Old coat','jd',0,1,'L','O-1','6903'),('00002','00000',1,0,'H','Hats','mz',0,0,'','','');" +
                " create table Branch (BranchID varchar(50), ParID varchar(50), Leveal int, Sonnum int, UserCode varchar(50), FullName varchar(50), NamePy varchar(50), Deleted int);" +
                " insert into Branch values ('00001','00000',1,0,'S1','North','bf',0),('00002','00000',1,0,'S2','South','nf',0),('00003','00000',1,0,'S3','Closed','gb',1);" +
                " create table Stock (" + tree + ", BranchId varchar(50));" +
                " insert into Stock values ('00001','00000',1,0,'K1','Main store','zc',0,'00001'),('00002','00000',1,0,'K2','Shop store','dc',0,'00002');" +
                " create table Employee (" + tree + ", Stop int);" +
                " insert into Employee values ('00001','00000',1,0,'E1','Ann','a',0,0),('00002','00000',1,0,'E2','Bob','b',0,0),('00003','00000',1,0,'E3','Annie','an',0,1);" +
                " create table Department (TypeID varchar(50), ParID varchar(50), Leveal int, Sonnum int, UserCode varchar(50), FullName varchar(50), Deleted int);" +
                " insert into Department values ('00001','00000',1,1,'D1','Sales',0),('0000100001','00001',2,0,'D11','Sales east',0),('00002','00000',1,0,'D2','Stores',0);" +
                " create table BType (" + tree + ", Stop int, tel1 varchar(20), tel2 varchar(20), Address varchar(100));" +
                " insert into BType values ('00001','00000',1,0,'B1','East shop','ds',0,0,'0571-1','13900000001','1 East Rd'),('00002','00000',1,0,'B2','West shop','xs',0,0,'0571-2','13900000002','2 West Rd');" +
                " create table Belrator_BillName (SysID integer primary key, BillType varchar(50), BillTypeID varchar(10), BillName varchar(50), BillHead varchar(50), Type varchar(10), TypeName varchar(50));" +
                " insert into Belrator_BillName (BillType,BillTypeID,BillName,BillHead,Type,TypeName) values ('SaleOrder','8','销售订单','XSDD_RALMEVEL','0','订单类')," +
                "  ('Sale','11','销售出库','XSD_RALMEVEL','2','销售类'),('SaleBack','45','销售退货','XSTD_RALMEVEL','2','销售类');" +
                " create table Belrator_UserWeChat (SysID varchar(50), WeChatID varchar(1000), LoginID varchar(50), Mobile varchar(50), Person varchar(50), State varchar(50), cfilldt varchar(50), Comment varchar(50));" +
                " insert into Belrator_UserWeChat values ('1','wx-ann','u1','13800000001','Ann','1','2024-03-01','boss');" +
                " create table Belrator_User (Num integer primary key, LoginID varchar(100), LoginName varchar(60), TypeID_ varchar(120));" +
                " insert into Belrator_User (LoginID,LoginName,TypeID_) values ('u1','Ann','00001'),('u2','Bob','00002');" +
                " create table Belrator_BillIndex (BillNumberID varchar(100), LoginID varchar(100), LoginName varchar(100), BillDate varchar(100), BillType varchar(100), DlySumQty numeric, DlySumTotal numeric, Deleted int);" +
                " insert into Belrator_BillIndex values ('1','u1','Ann','2024-03-05','Sale',2,200,0),('2','u1','Ann','2024-03-05 10:00:00','SaleOrder',1,50,0),('3','u1','Ann','2024-03-05','SaleBack',1,30,0)," +
                "  ('4','u1','Ann','2024-03-05','CollectionBill',0,500,0),('5','u1','Ann','2024-03-04','Sale',9,900,0),('6','u1','Ann','2024-03-05','Sale',9,900,1),('7','u1','Ann','2024-03-05','Buy',4,40,0);" +
                " create table Belrator_UserLimitTeam (TeamID varchar(100), ParID varchar(100), TeamName varchar(200));" +
                " insert into Belrator_UserLimitTeam values ('0000100002','00001','单据权限'),('0000100003','00001','报表权限');" +
                " create table Belrator_UserLimitModel (TeamID varchar(100), LimitID varchar(100), LimitName varchar(100), SortNum int);" +
                " insert into Belrator_UserLimitModel values ('0000100002','Sale','销售出库',1),('0000100002','SaleBack','销售退货',2),('0000100003','StockReportOutOfBaseControl','库存查询不受基础资料权限控制',3);" +
                " create table Belrator_UserLimitMain (SysID integer primary key, LoginID varchar(100), LimitID varchar(100), LimitName varchar(100), Main int, Comment varchar(1000));" +
                " insert into Belrator_UserLimitMain (LoginID,LimitID,LimitName,Main,Comment) values ('u1','Sale','销售出库',1,''),('u1','SaleBack','销售退货',0,'')," +
                "  ('u1','StockReportOutOfBaseControl','库存查询不受基础资料权限控制',1,'report'),('u2','Sale','销售出库',1,'');" +
                " create table Belrator_PromoBtype (Nub integer primary key, BillNumberID varchar(500), BtypeID varchar(100), type varchar(20), xiwamaxtime varchar(1000));" +
                " insert into Belrator_PromoBtype (BillNumberID,BtypeID,type,xiwamaxtime) values ('PR1','00001','0','2024-03-05 10:00:00'),('PR1','00002','0','2024-03-01 10:00:00'),('PR2','00002','1','2024-03-06 10:00:00');" +
                " create table Belrator_AutoSignSet (num integer primary key, billnumberid varchar(50), signbegindate varchar(50), signenddate varchar(50), signweeks varchar(50), loginname varchar(50), loginid varchar(50), xiwamaxtime varchar(50));" +
                " insert into Belrator_AutoSignSet (billnumberid,xiwamaxtime) values ('AS1','2024-03-09 10:00:00')");
            // Registered after seeding so no request can reach a half-built catalog.
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = Server.ConnectionString("Lists") };
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    /// <summary>
    /// The constructor takes ListData only so xUnit creates the shared fixture; the argument itself
    /// is not kept.
    /// </summary>
    public class ListTests : IClassFixture<ListData>
    {
        const string Edition = "FZSIIV30";
        readonly AndroidWebSevice service = new AndroidWebSevice();

        public ListTests(ListData data)
        {
        }

        static string Json(object request)
        {
            return JsonConvert.SerializeObject(request);
        }

        /// <summary>
        /// Values of one field across a JSON array response, in response order.
        /// </summary>
        static string[] Column(string response, string name)
        {
            return JArray.Parse(response).Select(row => (string)row[name]).ToArray();
        }

        [Fact]
        public void GetPtypeList_lists_the_goods_under_a_class_leaving_out_stopped_ones()
        {
            string goods = service.GetPtypeList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", Parid = "00001", CountNub = "1" }));

            // Only direct children of 00001, and the stopped Old coat is left out.
            Assert.Equal(new[] { "0000100001", "0000100002" }, Column(goods, "TypeID"));
            Assert.Equal(new[] { "6901", "6902" }, Column(goods, "BarCode"));
            Assert.Equal("00001", Column(goods, "ParID")[0]);
        }

        [Fact]
        public void GetPtypeList_search_looks_through_the_whole_tree_and_without_a_class_starts_at_the_root()
        {
            // PY matches NamePy anywhere in the tree, and Stand with Type "R-" match by prefix.
            // With no Parid the root's children come back. Page 2 of a three-item class is empty.
            Assert.Equal(new[] { "Wool coat" }, Column(service.GetPtypeList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", PY = "ymd", CountNub = "1" })), "FullName"));
            Assert.Equal(new[] { "Rain coat" }, Column(service.GetPtypeList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", Stand = "M", Type = "R-" })), "FullName"));
            Assert.Equal(new[] { "Coats", "Hats" }, Column(service.GetPtypeList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", CountNub = "1" })), "FullName"));
            Assert.Empty(JArray.Parse(service.GetPtypeList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", Parid = "00001", CountNub = "2" }))));
        }

        [Fact]
        public void GetPtypeList_for_a_user_with_goods_rights_lists_only_those_goods()
        {
            Assert.Equal(new[] { "Rain coat" }, Column(service.GetPtypeList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u2", Parid = "00001", CountNub = "1" })), "FullName"));
        }

        [Fact]
        public void GetStockList_lists_the_stores_of_one_branch_with_the_branch_name()
        {
            // StypeName is the branch's FullName. The second call passes "zc", which is Main
            // store's NamePy rather than its UserCode.
            JObject store = (JObject)JArray.Parse(service.GetStockList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", CountNub = "1", StypeID = "00002" })))[0];

            Assert.Equal(new[] { "00002", "K2", "Shop store", "1", "00002", "South" },
                new[] { "TypeID", "UserCode", "FullName", "Leveal", "StypeID", "StypeName" }.Select(n => (string)store[n]).ToArray());
            Assert.Equal(new[] { "Main store" }, Column(service.GetStockList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", UserCode = "zc", CountNub = "1" })), "FullName"));
        }

        [Fact]
        public void GetBtypeList_finds_a_customer_by_phone_with_its_mobile_and_address()
        {
            // Tel matches tel1, while the Tel returned is tel2.
            JArray found = JArray.Parse(service.GetBtypeList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", Tel = "0571-2", CountNub = "1" })));

            Assert.Single(found);
            Assert.Equal(new[] { "00002", "West shop", "13900000002", "2 West Rd", "0" },
                new[] { "TypeID", "FullName", "Tel", "Address", "Sonnum" }.Select(n => (string)found[0][n]).ToArray());
        }

        [Fact]
        public void GetEmployeeList_searches_working_employees_by_name()
        {
            // "Ann" also matches Annie, who is left out because she is stopped.
            Assert.Equal(new[] { "E1" }, Column(service.GetEmployeeList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", UserCode = "Ann", CountNub = "1" })), "UserCode"));
        }

        [Fact]
        public void GetSTypeList_lists_the_branches_that_are_not_deleted()
        {
            string branches = service.GetSTypeList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", CountNub = "1" }));

            Assert.Equal(new[] { "00001", "00002" }, Column(branches, "TypeID"));
            Assert.Equal(new[] { "North", "South" }, Column(branches, "FullName"));
        }

        [Fact]
        public void GetDepartmentList_lists_one_level_of_departments()
        {
            // Without Parid only the top level comes back, so Sales east appears only under its
            // parent.
            Assert.Equal(new[] { "Sales", "Stores" }, Column(service.GetDepartmentList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", CountNub = "1" })), "FullName"));
            Assert.Equal(new[] { "D11" }, Column(service.GetDepartmentList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", Parid = "00001", CountNub = "1" })), "UserCode"));
        }

        [Fact]
        public void GetBillTypeList_lists_the_bill_names_of_one_kind()
        {
            string bills = service.GetBillTypeList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", Type = "2" }));

            Assert.Equal(new[] { "Sale", "SaleBack" }, Column(bills, "billtype"));
            Assert.Equal(new[] { "XSD_RALMEVEL", "11", "销售类" }, new[] { "billhead", "billtypeid", "typename" }.Select(n => (string)JArray.Parse(bills)[0][n]).ToArray());
            // Without Type every bill name is listed.
            Assert.Equal(3, JArray.Parse(service.GetBillTypeList(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1" }))).Count);
        }

        [Fact]
        public void GetUserInfoList_finds_the_user_bound_to_a_wechat_id()
        {
            JObject user = JObject.Parse(service.GetUserInfoList(Json(new { DbName = ListData.Db, EditionName = Edition, WechatID = "wx-ann" })));

            Assert.Equal(new[] { "1", "u1", "13800000001", "Ann", "1", "boss" }, new[] { "SysID", "LoginID", "Mobile", "Person", "State", "Comment" }.Select(n => (string)user[n]).ToArray());
            // An unbound WeChat id gives an object with no LoginID instead of an error.
            Assert.Null((string)JObject.Parse(service.GetUserInfoList(Json(new { DbName = ListData.Db, EditionName = Edition, WechatID = "wx-nobody" })))["LoginID"]);
        }

        [Fact]
        public void GetReportDaySumMary_sums_each_users_sales_returns_and_collections_of_the_day()
        {
            // On 2024-03-05, Sale (2, 200) plus SaleOrder (1, 50) give 3 and 250, SaleBack gives 1
            // and 30, and CollectionBill gives 500.
            JArray summary = JArray.Parse(service.GetReportDaySumMary(Json(new { DbName = ListData.Db, EditionName = Edition, BeginDate = "2024-03-05", EndDate = "2024-03-05" })));

            Assert.Equal(2, summary.Count);
            // Numbers are normalised with "0.##" so "3.00" and "3" compare equal.
            Assert.Equal(new[] { "u1", "Ann", "3", "250", "1", "30", "500" },
                new[] { "loginid", "loginname", "saleqty", "saletotal", "backsaleqty", "backsaletotal", "CollectionBillTotal" }.Select(n => decimal.TryParse((string)summary[0][n], out decimal d) ? d.ToString("0.##") : (string)summary[0][n]).ToArray());
            // A second row with no loginid follows the user's row.
            Assert.Null((string)summary[1]["loginid"]);
        }

        [Fact]
        public void GetReportPower_lists_the_users_functions_of_one_group()
        {
            // YZM carries the login id and UserLimitType the team id. Sort and SortName come back
            // as that team's id and name.
            JArray power = JArray.Parse(service.GetReportPower(Json(new { DbName = ListData.Db, EditionName = Edition, YZM = "u1", UserLimitType = "0000100003" })));

            Assert.Single(power);
            Assert.Equal(new[] { "u1", "0000100003", "报表权限", "StockReportOutOfBaseControl", "1", "report" },
                new[] { "TypeID_", "Sort", "SortName", "LimitType", "LimitValue", "Comment" }.Select(n => (string)power[0][n]).ToArray());
        }

        [Fact]
        public void GetReportALLPower_lists_all_the_users_functions()
        {
            string power = service.GetReportALLPower(Json(new { DbName = ListData.Db, EditionName = Edition, YZM = "u1" }));

            Assert.Equal(new[] { "Sale", "SaleBack", "StockReportOutOfBaseControl" }, Column(power, "LimitType"));
            Assert.Equal(new[] { "1", "0", "1" }, Column(power, "LimitValue"));
        }

        [Fact]
        public void GetUserLimits_maps_the_asked_limits_to_their_values_and_gives_an_empty_object_for_none()
        {
            // Without Limits, all of u2's limits come back. An unknown user gives an empty object.
            Assert.Equal("{\"Sale\":\"1\",\"SaleBack\":\"0\"}", service.GetUserLimits(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u1", Limits = "Sale,SaleBack" })));
            Assert.Equal("{\"Sale\":\"1\"}", service.GetUserLimits(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u2" })));
            Assert.Equal("{}", service.GetUserLimits(Json(new { DbName = ListData.Db, EditionName = Edition, LoginID = "u9", Limits = "Sale" })));
        }

        [Fact]
        public void UpdateRalmevelCYDatabase_syncs_the_promotion_customers_changed_after_the_cutoff()
        {
            // Of the promotion rows, PR1/00002 changed before the cutoff, and PR2, though later,
            // has type "1". Only PR1/00001 comes back.
            JObject result = JObject.Parse(service.UpdateRalmevelCYDatabase(Json(new { DbName = ListData.Db, EditionName = Edition, Table = "Belrator_PromoBtype", XiwamaxTime = "2024-03-02 00:00:00" })));

            JArray rows = (JArray)result["ResData"]["Belrator_PromoBtype"];
            Assert.Single(rows);
            Assert.Equal(new[] { "PR1", "00001", "0" }, new[] { "BillNumberID", "BtypeID", "type" }.Select(n => (string)rows[0][n]).ToArray());
        }
    }
}
