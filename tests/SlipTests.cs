using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using DBUtility;
using DBUtility.DBManager;
using EVTAVIA;
using EVTAVIA.Controllers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Issue 17: slips of the web service seen when tried as a new user would (one account set, FZNetII66).
    /// </summary>
    public class SlipTests : IDisposable
    {
        const string Db = "SlipShop";
        readonly SqlStandIn server = SqlStandIn.Start();
        readonly AndroidWebSevice service = new AndroidWebSevice();

        public SlipTests()
        {
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = server.ConnectionString("Slips") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        DataTable Rows(string sql)
        {
            return SQLDBManger.getDbHelper(Db).Query(sql).Tables[0];
        }

        [Fact]
        public void GetStatsBoardOfBuySaleTrendReport_runs_its_total_and_its_trend_on_one_parameter_list()
        {
            string rights = "(Etypeid varchar(50), RightID varchar(50));", today = DateTime.Now.ToString("yyyy-MM-dd");
            server.Exec("Slips",
                "create table Belrator_PRight" + rights + "create table Belrator_BRight" + rights + "create table Belrator_KRight" + rights +
                "create table Belrator_ARight" + rights + "create table Belrator_ERight" + rights + "create table Belrator_SRight" + rights +
                "insert into Belrator_SRight values ('u1','S1'),('u1','S2');" +
                "create table dlydata (VchType varchar(10), Draft varchar(1), Redold varchar(1), BranchId varchar(50), Tax_total numeric(18,4), Date varchar(10));" +
                "insert into dlydata values ('11','2','F','S1',-100,'" + today + "'),('45','2','F','S1',-50,'" + today + "'),('11','2','F','S2',-70,'" + today + "'),('34','2','F','S1',30,'" + today + "')");
            Func<string, JToken> trend = dateType => JObject.Parse(service.GetStatsBoardOfBuySaleTrendReport(JsonConvert.SerializeObject(new
            {
                EditionName = "FZNetII66", DbName = Db, LoginID = "u1", STypeID = "S1", ReportName = "SaleTrendReport", DateType = dateType
            })))["ResData"];

            JToken year = trend("Year"), week = trend("SevenDay");

            Assert.Equal(new[] { "150", "12", DateTime.Now.Month + "月", "150" },
                new[] { (string)year["SumTotal"], year["BodyList"].Count().ToString(), (string)year["BodyList"][DateTime.Now.Month - 1]["ItemName"], (string)year["BodyList"][DateTime.Now.Month - 1]["ItemValue"] });
            Assert.Equal(Enumerable.Range(0, 7).Select(k => DateTime.Now.AddDays(k - 6).Day + "号:" + (k == 6 ? "150" : "0")), week["BodyList"].Select(r => (string)r["ItemName"] + ":" + (string)r["ItemValue"]));
        }

        [Fact]
        public void GetDifDloadInfoByBType_answers_each_customers_update_tag()
        {
            server.Exec("Slips",
                "create table BType (BranchId varchar(50), TypeID varchar(50), ParID varchar(50), Leveal int, Sonnum int, Soncount int, UserCode varchar(50), FullName varchar(50), Address varchar(100)," +
                " tel1 varchar(20), Person varchar(20), tel2 varchar(20), PostCode varchar(20), taxno varchar(20), Account varchar(20), Bank varchar(20), faxno varchar(20), Email varchar(20), NamePy varchar(20)," +
                " Comment varchar(20), ARTotal numeric, APTotal numeric, updatetag int, ARWarnUp numeric, deleted int, stop int);" +
                "insert into BType (BranchId, TypeID, ParID, UserCode, FullName, ARTotal, APTotal, updatetag, ARWarnUp, deleted, stop) values" +
                " ('S1','0000200001','00002','C1','East shop',0,0,7,0,0,0),('S1','0000200002','00002','C2','West shop',0,0,3,0,0,0),('S1','0000200003','00002','C3','Old shop',0,0,9,0,1,0);" +
                "create table BtypeDistribute (BtypeId varchar(50), DiscountTypeId varchar(50), PriceTypeid varchar(50));" +
                "create table Belrator_BRight (Etypeid varchar(50), RightID varchar(50), RState varchar(10), xiwamaxtime varchar(50))");

            JObject answer = JObject.Parse(service.GetDifDloadInfoByBType(JsonConvert.SerializeObject(new { EditionName = "FZNetII66", DbName = Db, LoginID = "u1", BType_XiwaMaxNumber = "5", BRight_XiwaMaxTime = "" })));

            Assert.Equal("1", (string)answer["Success"]);
            JToken customer = ((JArray)answer["ResData"]["BType"]).Single();
            Assert.Equal(new[] { "0000200001", "7" }, new[] { (string)customer["TypeID_"], (string)customer["xiwamaxnumber"] });
        }

        [Fact]
        public void UserBaiduSign_sign_out_counts_the_mileage_and_the_time_since_the_days_sign_in()
        {
            server.Exec("Slips",
                "create table Belrator_UserSignData (SysID integer primary key, SignType int default 0, LoginID varchar(100), StoreID varchar(300) default '', DeviceID varchar(100), SignTime varchar(50)," +
                " Longitude varchar(20), Latitude varchar(20), Accuracy varchar(20), Address varchar(500), Comment varchar(1000), SignOutTime varchar(50), SignOutLongitude varchar(20), SignOutLatitude varchar(20), SignOutAccuracy varchar(20), SignOutAddress varchar(500), SignOutComment varchar(1000)," +
                " Mileage numeric(20,2) default 0, DayMileage numeric(20,2) default 0, BetweenTime numeric(20,2) default 0, LoadTime numeric(20,2) default 0);" +
                "insert into Belrator_UserSignData (SignType, LoginID, StoreID, DeviceID, SignTime, Longitude, Latitude) values (0,'u1','S1','PHONE1','" + DateTime.Now.AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:ss") + "','116.0','39.9')");

            JObject answer = JObject.Parse(service.UserBaiduSign(JsonConvert.SerializeObject(new
            {
                EditionName = "FZNetII66", DbName = Db, CodeWord = "RalmevelWord", LoginID = "u1", DeviceID = "PHONE1", BranchID = "S1", State = "1", Longitude = "116.01", Latitude = "39.9", Address = "West gate"
            })));

            Assert.Equal("1", (string)answer["Success"]);
            DataRow visit = Rows("select * from Belrator_UserSignData").Rows[0];
            Assert.Equal(new[] { 854.0, 854.0 }, new[] { Convert.ToDouble(visit["Mileage"]), Convert.ToDouble(visit["DayMileage"]) });
            Assert.InRange(Convert.ToDouble(visit["BetweenTime"]), 29.9, 30.1);
        }

        [Fact]
        public void FZUpdatePtype_answers_BarCodeRepeat_when_another_product_holds_the_barcode()
        {
            server.Exec("Slips",
                "create table ptype (TypeID varchar(50), UserCode varchar(50), FullName varchar(50), Name varchar(50), Namepy varchar(50), BarCode varchar(50), Standard varchar(50), Type varchar(50), Area varchar(50)," +
                " Comment varchar(200), IssueDate varchar(50), StopDate varchar(50), PtypeStr varchar(500), Deleted int, btypeid1 varchar(50), FORMATID varchar(10), sizegroupid varchar(10), ColorIdList varchar(100)," +
                " SizeIdList varchar(100), UpdateTag int, MininumPrice numeric, RetailPrice numeric);" +
                "insert into ptype (TypeID, UserCode, FullName, BarCode, Deleted, sizegroupid, ColorIdList, SizeIdList) values" +
                " ('0000100001','P1','Wool coat','6901',0,'1','1','1'),('0000100002','P2','Old coat','0000100001',1,'1','1','1');" +
                "create table BarCodePlan (PlanId varchar(10), PlanDetail varchar(100)); create table PtypePrice (Ptypeid varchar(50), PriceTypeid varchar(50), Price numeric)");

            string answer = service.FZUpdatePtype(Db, JsonConvert.SerializeObject(new
            {
                EditionName = "FZNetII66", PTypeID_ = "0000100001", UserCode = "P1", FullName = "Wool coat", NamePy = "", Barcode = "6901", Sizegroupid = "1", SizeIdList = "1", ColorIdList = "1",
                Comment = "", BarPlan = "", Img = "", PriceList = new object[0]
            }), "RalmevelWord");

            Assert.Equal("BarCodeRepeat", JsonConvert.DeserializeObject<string>(answer));
        }
    }

    /// <summary>
    /// Issue 17: the slips whose path reads the registration catalog RalmevelSystemData (PhoneChecked, the iPad login).
    /// </summary>
    [Collection("RalmevelSystemData")]
    public class SlipSiteTests : IDisposable
    {
        readonly SqlStandIn server = SqlStandIn.Start();
        readonly string root = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N")) + "/";

        public SlipSiteTests()
        {
            // The site as ASP.NET hosts it (FormsAuthentication reads the application's path): application "/" in the folder root.
            Directory.CreateDirectory(root);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", root);
            foreach (string catalog in new[] { "RalmevelSystemData", "WebZT" })
                SQLDBManger.operClassesDict[catalog] = new DbHelperSQL { connectionString = server.ConnectionString(catalog) };
            server.Exec("RalmevelSystemData",
                "CREATE TABLE Belrator_ZT (Nub INTEGER PRIMARY KEY AUTOINCREMENT, ZTCode varchar(100), ZTname varchar(100), EditionType varchar(100), EditionName varchar(100), SqlDatatBase varchar(100), Virtual varchar(1000), State varchar(100));" +
                "INSERT INTO Belrator_ZT (ZTCode, ZTname, EditionType, EditionName, SqlDatatBase, Virtual, State) VALUES ('001', 'Shop', '2', 'FZSIIV30', 'WebZT', '', '0');" +
                "CREATE TABLE Belrator_Data (FirstStartTime varchar(50), RegisterTime varchar(50), RegisterEndTime varchar(50), RegisterUsercount varchar(50), RegisterHardWareInfo varchar(200), PCHardWareInfo varchar(200), Type varchar(50), IsStop varchar(50), Virtual varchar(100));" +
                "INSERT INTO Belrator_Data (FirstStartTime, RegisterEndTime, RegisterUsercount, IsStop, Virtual) VALUES ('2020-01-01', '2099-12-31', '1', '0', '')");
            server.Exec("WebZT",
                "CREATE TABLE Belrator_User (Num INTEGER PRIMARY KEY AUTOINCREMENT, SysType int, LoginID varchar(100), LoginName nvarchar(60), PassWord nvarchar(120), IsStop int DEFAULT 0, Deleted int DEFAULT 0);" +
                "INSERT INTO Belrator_User (SysType, LoginID, LoginName, PassWord) VALUES (1, 'u1', 'Ann', 'pw');" +
                "CREATE TABLE Belrator_RegisterUser (Num INTEGER PRIMARY KEY AUTOINCREMENT, Guid varchar(50), Loginid varchar(50), UserName varchar(50), Imie varchar(100), PhoneType varchar(50), PhoneTel varchar(50), UsePeople varchar(50), logindate varchar(50), Virtual varchar(100), Deleted varchar(10) DEFAULT '0', IsStop varchar(10) DEFAULT '0', UpID varchar(50))");
        }

        public void Dispose()
        {
            SQLDBManger.operClassesDict.Remove("RalmevelSystemData");
            SQLDBManger.operClassesDict.Remove("WebZT");
            server.Dispose();
            Directory.Delete(root, true);
        }

        [Fact]
        public void PhoneChecked_answers_a_wrong_CodeWord_with_ServerFail_and_registers_nothing()
        {
            JObject result = JObject.Parse(new AndroidWebSevice().PhoneChecked("{\"CodeWord\":\"WrongWord\",\"DbName\":\"WebZT\",\"DeviceID\":\"PHONE1\",\"LoginID\":\"u1\",\"LoginName\":\"Ann\"}"));

            Assert.Equal("ServerFail", (string)result["ResData"]);
            Assert.Equal(0, SQLDBManger.getDbHelper("WebZT").Query("select * from Belrator_RegisterUser").Tables[0].Rows.Count);
        }

        [Fact]
        public void IPAD_Login_goes_to_the_iPad_settings_page_of_GUOYI_with_the_login_cookie()
        {
            var form = new NameValueCollection { { "LoginName", "Ann" }, { "ZtCode", "001" }, { "PassWord", "pw" }, { "ViewUrl", "IpadUserSet" } };
            var controller = new IPADController();
            var context = new FakeContext(form);
            controller.ControllerContext = new ControllerContext(new RequestContext(context, new RouteData()), controller);

            var result = (RedirectToRouteResult)controller.Login();

            Assert.Equal(new object[] { "GUOYI", "IpadUserSet" }, new[] { result.RouteValues["controller"], result.RouteValues["action"] });
            Assert.Equal("Ann,FZSIIV30,WebZT,001,pw,1", FormsAuthentication.Decrypt(context.Response.Cookies[FormsAuthentication.FormsCookieName].Value).Name);
        }

        class FakeContext : HttpContextBase
        {
            readonly HttpRequestBase request;
            readonly HttpResponseBase response = new FakeResponse();
            public FakeContext(NameValueCollection form) { request = new FakeRequest(form); }
            public override HttpRequestBase Request { get { return request; } }
            public override HttpResponseBase Response { get { return response; } }
            public override IPrincipal User { get; set; }
        }

        class FakeRequest : HttpRequestBase
        {
            readonly NameValueCollection form;
            public FakeRequest(NameValueCollection form) { this.form = form; }
            public override string this[string key] { get { return form[key]; } }
        }

        class FakeResponse : HttpResponseBase
        {
            readonly HttpCookieCollection cookies = new HttpCookieCollection();
            public override HttpCookieCollection Cookies { get { return cookies; } }
        }
    }
}
