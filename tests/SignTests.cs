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
    public class SignTests : IDisposable
    {
        const string Db = "SignShop";
        /// <summary>
        /// Belrator_Signing keeps every value as text, so the tests compare its mileage and times
        /// as strings such as "0" and "854". Ann (u1) is granted u2 and u4, and u4 is stopped.
        /// </summary>
        const string Schema =
            "create table Belrator_Signing (EmployeeID varchar(50), EmployeeName varchar(50), DepartmentID varchar(50), DepartmentName varchar(50), Time varchar(50), EndTime varchar(50)," +
            " longitude varchar(20), latitude varchar(20), Address varchar(200), LeaveAddress varchar(200), Accuracy varchar(20), obligate varchar(150), obligate1 varchar(150), obligate2 varchar(150)," +
            " obligate3 varchar(150), QianType varchar(10), OnLineType varchar(10), Comment varchar(200), BtypeID varchar(50), Lodeid varchar(50), Mileage varchar(50), DayMileage varchar(50), LoadTime varchar(50), BetweenTime varchar(50));" +
            "create table Belrator_SignCount (EmployeeID varchar(50), EmployeeName varchar(50), DepartmentID varchar(50), DepartmentName varchar(50), Time varchar(50), obligate varchar(150));" +
            "create table btype (typeid varchar(50), FullName varchar(100)); insert into btype values ('B1','East Shop');" +
            "create table Belrator_User (LoginID varchar(50), LoginName varchar(50), IsStop varchar(1), Deleted varchar(1));" +
            " insert into Belrator_User values ('u1','Ann','0','0'),('u2','Bob','0','0'),('u3','Cid','0','0'),('u4','Dan','1','0');" +
            "create table Belrator_UserRight (LoginID varchar(50), RightID varchar(50)); insert into Belrator_UserRight values ('u1','u2'),('u1','u4');" +
            "create table Branch (BranchID varchar(50), FullName varchar(100), Address varchar(200)); insert into Branch values ('S1','North Store','');" +
            "create table Belrator_UserSignData (SysID integer primary key, SignType int default 0, LoginID varchar(100), StoreID varchar(300) default '', DeviceID varchar(100), SignTime varchar(50)," +
            " Longitude varchar(20), Latitude varchar(20), Accuracy varchar(20), Address varchar(500), Comment varchar(1000), SignOutTime varchar(50), SignOutLongitude varchar(20), SignOutLatitude varchar(20), SignOutAccuracy varchar(20), SignOutAddress varchar(500), SignOutComment varchar(1000)," +
            " Mileage numeric(20,2) default 0, DayMileage numeric(20,2) default 0, BetweenTime numeric(20,2) default 0, LoadTime numeric(20,2) default 0)";

        readonly SqlStandIn server = SqlStandIn.Start();
        readonly AndroidWebSevice service = new AndroidWebSevice();
        readonly string today = DateTime.Now.ToString("yyyy-MM-dd");

        public SignTests()
        {
            server.Exec("Sign", Schema);
            // Requests send "SignShop" as DbName, while the catalog behind it is "Sign", which
            // Exec uses directly.
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = server.ConnectionString("Sign") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Timestamps use the stored format, so the service can subtract them from the current time
        /// in minutes.
        /// </summary>
        static string Ago(int minutes)
        {
            return DateTime.Now.AddMinutes(-minutes).ToString("yyyy-MM-dd HH:mm:ss");
        }

        string BaiduSign(string state, string btypeId, string latitude, string longitude, string address)
        {
            return service.BaiduSign(JsonConvert.SerializeObject(new
            {
                DbName = Db, CodeWord = "RalmevelWord", LoginID = "u1", LoginName = "Ann", OnLinetype = "0", QianType = "1", State = state,
                BTypeID_ = btypeId, Latitude = latitude, Longitude = longitude, Address = address
            }));
        }

        DataTable Rows(string sql)
        {
            return SQLDBManger.getDbHelper(Db).Query(sql).Tables[0];
        }

        [Fact]
        public void BaiduSign_first_sign_in_of_the_day_starts_the_count_and_the_mileage()
        {
            // With no row for u1 today, the visit opens with zero mileage and the day's count
            // starts at 1.
            Assert.Equal("true", BaiduSign("0", "B1", "39.9", "116.0", "East gate"));

            DataRow visit = Rows("select * from Belrator_Signing").Rows[0];
            Assert.Equal(new object[] { "u1", "B1", "East gate", "0", "0", "0" },
                new[] { visit["EmployeeID"], visit["BtypeID"], visit["Address"], visit["Mileage"], visit["DayMileage"], visit["LoadTime"] });
            Assert.Equal("1", Rows("select obligate from Belrator_SignCount where EmployeeID='u1' and Time='" + today + "'").Rows[0][0]);
        }

        [Fact]
        public void BaiduSign_sign_out_closes_the_open_visit_with_its_service_time()
        {
            // This is an open visit at B1 from 30 minutes ago, with no EndTime yet.
            server.Exec("Sign", "insert into Belrator_Signing (EmployeeID, Time, latitude, longitude, BtypeID, QianType) values ('u1','" + Ago(30) + "','39.9','116.0','B1','1');" +
                "insert into Belrator_SignCount (EmployeeID, Time, obligate) values ('u1','" + today + "','1')");

            // B9 has no open visit, so the sign-out is refused and nothing changes.
            Assert.Equal("false", BaiduSign("1", "B9", "39.9", "116.0", "Nowhere"));
            Assert.Equal("true", BaiduSign("1", "B1", "39.9", "116.0", "Back door"));

            DataRow visit = Rows("select * from Belrator_Signing").Rows[0];
            Assert.StartsWith(today, visit["EndTime"].ToString());
            Assert.Equal("Back door", visit["LeaveAddress"]);
            // Service time is the minutes from sign-in to sign-out, 30 here, with room for the
            // seconds the test itself takes.
            Assert.InRange(double.Parse(visit["BetweenTime"].ToString()), 29.9, 30.1);
            // Signing out leaves the day's count unchanged.
            Assert.Equal("1", Rows("select obligate from Belrator_SignCount").Rows[0][0]);
        }

        [Fact]
        public void BaiduSign_next_sign_in_adds_mileage_transit_time_and_one_to_the_count()
        {
            // The previous visit closed 10 minutes ago, with 100 already on the day.
            server.Exec("Sign", "insert into Belrator_Signing (EmployeeID, Time, EndTime, latitude, longitude, BtypeID, QianType, DayMileage) values ('u1','" + Ago(40) + "','" + Ago(10) + "','39.9','116.0','B1','1','100');" +
                "insert into Belrator_SignCount (EmployeeID, Time, obligate) values ('u1','" + today + "','1')");

            Assert.Equal("true", BaiduSign("0", "B2", "39.9", "116.01", "West gate"));

            DataRow visit = Rows("select * from Belrator_Signing where BtypeID='B2'").Rows[0];
            // Moving from longitude 116.0 to 116.01 at latitude 39.9 counts as 854. The day total
            // adds the earlier 100, giving 954.
            Assert.Equal(new object[] { "854", "954" }, new[] { visit["Mileage"], visit["DayMileage"] });
            // Transit time is the minutes since the previous visit's EndTime, 10 here.
            Assert.InRange(double.Parse(visit["LoadTime"].ToString()), 9.9, 10.1);
            Assert.Equal("2", Rows("select obligate from Belrator_SignCount").Rows[0][0]);
        }

        [Fact]
        public void GetBaiduSign_lists_one_employees_visits_with_the_customer_name()
        {
            // Bob's visit at the same customer must not show up for u1.
            server.Exec("Sign", "insert into Belrator_Signing (EmployeeID, EmployeeName, Time, BtypeID, QianType) values ('u1','Ann','" + today + " 09:00:00','B1','1'),('u2','Bob','" + today + " 09:30:00','B1','1')");

            JArray visits = JArray.Parse(service.GetBaiduSign(JsonConvert.SerializeObject(new { EditionName = "FZNetII66", DbName = Db, LoginID = "u1", BeginDate = today + " 00:00:00", EndDate = today + " 23:59:59" })));

            Assert.Single(visits);
            // BTypeName comes from btype, so B1 reads "East Shop".
            Assert.Equal(new[] { "Ann", "B1", "East Shop", "1" }, new[] { (string)visits[0]["EmployeeName"], (string)visits[0]["BtypeId"], (string)visits[0]["BTypeName"], (string)visits[0]["QianType"] });
        }

        [Fact]
        public void GetSignTotalData_sums_service_time_transit_time_and_mileage_in_the_period()
        {
            // Only u1's two rows of today count: 30+15=45 service, 0+10=10 transit, 0+854 mileage.
            // The 2020 row lies outside the period, and Bob's row belongs to another employee.
            server.Exec("Sign", "insert into Belrator_Signing (EmployeeID, EmployeeName, Time, BetweenTime, LoadTime, Mileage) values" +
                " ('u1','Ann','" + today + " 09:00:00','30','0','0'),('u1','Ann','" + today + " 11:00:00','15','10','854'),('u1','Ann','2020-01-01 09:00:00','99','99','99'),('u2','Bob','" + today + " 10:00:00','5','5','5')");

            JObject total = (JObject)JArray.Parse(service.GetSignTotalData(JsonConvert.SerializeObject(new { EditionName = "FZNetII66", DbName = Db, LoginID = "u1", UserID = "u1", BeginDate = today, EndDate = today })))[0];

            Assert.Equal(new object[] { "u1", 2L, 45.0, 10.0, 854.0 }, new object[] { (string)total["EmployeeID"], (long)total["SignCount"], (double)total["BetweenTime"], (double)total["LoadTime"], (double)total["Mileage"] });
        }

        [Fact]
        public void UserBaiduSign_signs_in_at_a_store_and_out_again()
        {
            Func<string, string> sign = state => (string)JObject.Parse(service.UserBaiduSign(JsonConvert.SerializeObject(new
            {
                EditionName = "FZNetII66", DbName = Db, LoginID = "u2", DeviceID = "D1", BranchID = "S1", State = state, Latitude = "39.9", Longitude = "116.0", Address = "Main St"
            })))["Success"];

            Assert.Equal("1", sign("0"));
            Assert.Equal("1", sign("1"));

            DataRow visit = Rows("select * from Belrator_UserSignData").Rows[0];
            Assert.StartsWith(today, visit["SignOutTime"].ToString());
            Assert.Equal("Main St", visit["SignOutAddress"]);
        }

        [Fact]
        public void UserBaiduSign_sign_out_counts_the_mileage_and_the_time_since_the_days_sign_in()
        {
            // u2's open row at longitude 116.03 with 500 on it belongs to another user and device.
            // Using it would change both mileage numbers.
            server.Exec("Sign", "insert into Belrator_UserSignData (SignType, LoginID, StoreID, DeviceID, SignTime, Longitude, Latitude) values (0,'u1','S1','PHONE1','" + DateTime.Now.AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:ss") + "','116.0','39.9');" +
                "insert into Belrator_UserSignData (SignType, LoginID, StoreID, DeviceID, SignTime, Longitude, Latitude, Mileage) values (0,'u2','S1','PHONE2','" + Ago(10) + "','116.03','39.9',500)");

            JObject answer = JObject.Parse(service.UserBaiduSign(JsonConvert.SerializeObject(new
            {
                EditionName = "FZNetII66", DbName = Db, CodeWord = "RalmevelWord", LoginID = "u1", DeviceID = "PHONE1", BranchID = "S1", State = "1", Longitude = "116.01", Latitude = "39.9", Address = "West gate"
            })));

            Assert.Equal("1", (string)answer["Success"]);
            DataRow visit = Rows("select * from Belrator_UserSignData where LoginID='u1'").Rows[0];
            // From u1's own sign-in at 116.0 to 116.01 is 854. As the first leg of the day, the
            // day total is 854 too.
            Assert.Equal(new[] { 854.0, 854.0 }, new[] { Convert.ToDouble(visit["Mileage"]), Convert.ToDouble(visit["DayMileage"]) });
            Assert.InRange(Convert.ToDouble(visit["BetweenTime"]), 29.9, 30.1);
        }

        [Fact]
        public void GetBaiduSignBySignType_returns_the_track_of_the_chosen_type_with_user_and_store_names()
        {
            server.Exec("Sign", "insert into Belrator_UserSignData (SignType, LoginID, StoreID, SignTime) values" +
                " (0,'u2','S1','" + today + " 08:00:00'),(1,'u3','S1','" + today + " 09:00:00'),(1,'u2','S1','2020-01-01 09:00:00')");

            // An empty UserID means every user, and SignType 1 keeps only u3's row. An empty
            // SignType means every type, so Bob gets both his rows across the period.
            JArray auto = (JArray)JObject.Parse(service.GetBaiduSignBySignType(JsonConvert.SerializeObject(new { EditionName = "FZNetII66", DbName = Db, UserID = "", SignType = "1", BeginDate = today, EndDate = today })))["ResData"];
            JArray bob = (JArray)JObject.Parse(service.GetBaiduSignBySignType(JsonConvert.SerializeObject(new { EditionName = "FZNetII66", DbName = Db, UserID = "u2", SignType = "", BeginDate = "2020-01-01", EndDate = today })))["ResData"];

            Assert.Equal("u3", (string)((JObject)auto.Single())["UserID"]);
            // The oldest row comes first.
            Assert.Equal(new[] { "2020-01-01 09:00:00", "Bob", "North Store" }, new[] { (string)bob[0]["SignTime"], (string)bob[0]["UserName"], (string)bob[0]["BranchName"] });
            Assert.Equal(2, bob.Count);
        }

        [Fact]
        public void GetUserSignDataUserList_counts_the_days_signs_of_the_users_in_reach()
        {
            server.Exec("Sign", "insert into Belrator_UserSignData (SignType, LoginID, SignTime) values" +
                " (0,'u2','" + today + " 08:00:00'),(0,'u2','" + today + " 12:00:00'),(0,'u3','" + today + " 09:00:00'),(1,'u2','" + today + " 10:00:00')");

            // u1 reaches u2 and u4. u2 has two type 0 signs today, the type 1 sign is not counted,
            // and u3 is out of reach.
            JArray users = (JArray)JObject.Parse(service.GetUserSignDataUserList(JsonConvert.SerializeObject(new { EditionName = "FZNetII66", DbName = Db, LoginID = "u1", SignDate = today, SignType = "0" })))["ResData"];

            Assert.Equal(new object[] { "u2", "Bob", 2L }, new object[] { (string)users.Single()["LoginID"], (string)users.Single()["LoginName"], (long)users.Single()["SignCount"] });
        }

        [Fact]
        public void GetJurisdictionalUserList_gives_oneself_and_the_granted_active_users()
        {
            JArray ann = (JArray)JObject.Parse(service.GetJurisdictionalUserList(JsonConvert.SerializeObject(new { EditionName = "FZNetII66", DbName = Db, LoginID = "u1" })))["ResData"];
            JArray cid = (JArray)JObject.Parse(service.GetJurisdictionalUserList(JsonConvert.SerializeObject(new { EditionName = "FZNetII66", DbName = Db, LoginID = "u3" })))["ResData"];

            // u1 comes first as itself, then u2, while u4 is granted but stopped. u3 has no grants
            // and sees only itself.
            Assert.Equal(new[] { "u1", "u2" }, new[] { (string)ann[0]["LoginID"], (string)ann[1]["LoginID"] });
            Assert.Equal(2, ann.Count);
            Assert.Equal("u3", (string)cid.Single()["LoginID"]);
        }
    }
}
