using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility.DBManager;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 签到、拜访与考勤：Belrator_Signing（拜访签到）、Belrator_SignCount（每日签到次数）、Belrator_UserSignData（用户签到轨迹）
    /// </summary>
    public partial class BasePhoneInterface
    {
        /// <summary>
        /// 登录人可管辖的用户：本人及 Belrator_UserRight 中授给他的用户（列名由调用处给出）
        /// </summary>
        private static string JurisdictionWhere(string Column)
        {
            // Callers join this straight after "AND" and before "ORDER BY", so the leading and
            // trailing spaces are needed. The query must also supply @LoginID.
            return " (" + Column + "=@LoginID OR " + Column + " IN (SELECT RightID FROM Belrator_UserRight WHERE LoginID=@LoginID)) ";
        }

        /// <summary>
        /// The radius is in kilometres, so the result is in kilometres until it is scaled.
        /// </summary>
        const double EARTH_RADIUS = 6378.137;
        private static double rad(double d)
        {
            return d * Math.PI / 180.0;
        }
        /// <summary>
        /// 计算两点位置的距离，返回两点的距离，单位 米
        /// </summary>
        /// <param name="lat1"></param>
        /// <param name="lng1"></param>
        /// <param name="lat2"></param>
        /// <param name="lng2"></param>
        /// <returns></returns>
        public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
        {
            double radLat1 = rad(lat1);
            double radLat2 = rad(lat2);
            double a = radLat1 - radLat2;
            double b = rad(lng1) - rad(lng2);
            // This is the haversine formula, with a as the latitude difference and b as the
            // longitude difference, both in radians.
            double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2)));
            result = result * EARTH_RADIUS;
            // The distance is rounded to 4 decimals in kilometres and then scaled, so metres keep
            // one decimal. For example, 1.23456789 km becomes 1.2346 km, which is returned as
            // 1234.6.
            result = Math.Round(result * 10000) / 10000 * 1000;
            return result;
        }

        /// <summary>
        /// 签到日期（yyyy-MM-dd）
        /// </summary>
        private static string DateOf(string Time)
        {
            // Convert.ToDateTime throws on text it cannot parse. A null Time becomes
            // DateTime.MinValue.
            return Convert.ToDateTime(Time).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 拜访签到列表，strWhere 为调用处拼好的条件（可空）
        /// </summary>
        public virtual DataSet BelratorSigningGetList(string DbName, string strWhere)
        {
            // "1=1" lets the optional condition always be joined with AND. That condition may use
            // the aliases s and c.
            string sql = "SELECT s.*,c.FullName FROM Belrator_Signing s LEFT JOIN btype c ON c.typeid=s.BtypeID WHERE 1=1 ";
            if (!string.IsNullOrWhiteSpace(strWhere))
            {
                sql += " AND " + strWhere;
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql + " ORDER BY s.EmployeeID,s.Time");
        }

        /// <summary>
        /// 判断今天是否已经签到
        /// </summary>
        public virtual bool TodayExists(string DbName, Model.Belrator_Signing Signing)
        {
            // Time is stored as text whose first 10 characters are yyyy-MM-dd. The date comparison
            // only works with that layout.
            string sql = "SELECT COUNT(1) FROM Belrator_Signing WHERE EmployeeID=@EmployeeID AND substring(Time,1,10)=@Date";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql, TextParameter("@EmployeeID", Signing.EmployeeID), TextParameter("@Date", DateOf(Signing.Time))).Tables[0];
            // COUNT always returns exactly one row, so Rows[0] exists.
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 判断今天是否已有签退（结束时间），有则可算在途时间
        /// </summary>
        public virtual bool TodayendtimeExists(string DbName, Model.Belrator_Signing model)
        {
            string sql = "SELECT COUNT(1) FROM Belrator_Signing WHERE EmployeeID=@EmployeeID AND substring(EndTime,1,10)=@Date";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql, TextParameter("@EmployeeID", model.EmployeeID), TextParameter("@Date", DateOf(model.Time))).Tables[0];
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 在途时间：本次签到与今天上一次签退相隔的分钟数
        /// </summary>
        public virtual string GetLoadTime(string DbName, Model.Belrator_Signing model)
        {
            string sql = "SELECT MAX(EndTime) EndTime FROM Belrator_Signing WHERE EmployeeID=@EmployeeID AND substring(EndTime,1,10)=@Date";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql, TextParameter("@EmployeeID", model.EmployeeID), TextParameter("@Date", DateOf(model.Time))).Tables[0];
            // MAX over no rows still returns one row holding NULL. NULL's text is empty, so this
            // check is what detects that case.
            if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(dt.Rows[0]["EndTime"].ToString()))
            {
                // The result is fractional minutes. For example, 09:30:00 minus 09:05:30 gives
                // "24.5". It is negative if model.Time is earlier than that sign-out.
                return Convert.ToDateTime(model.Time).Subtract(Convert.ToDateTime(dt.Rows[0]["EndTime"])).TotalMinutes.ToString();
            }
            return "0";
        }

        /// <summary>
        /// 服务时间：本次签退与在该客户最近一次签到相隔的分钟数
        /// </summary>
        public virtual string GetBetweenTime(string DbName, Model.Belrator_Signing model)
        {
            // There is no date filter, so this is the latest sign-in at this customer on any day.
            // It is the same row AddBtypeSign updates.
            string sql = "SELECT MAX(Time) Time FROM Belrator_Signing WHERE EmployeeID=@EmployeeID AND BtypeID=@BtypeID";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql, TextParameter("@EmployeeID", model.EmployeeID), TextParameter("@BtypeID", model.BtypeId)).Tables[0];
            if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(dt.Rows[0]["Time"].ToString()))
            {
                return Convert.ToDateTime(model.Time).Subtract(Convert.ToDateTime(dt.Rows[0]["Time"])).TotalMinutes.ToString();
            }
            return "0";
        }

        /// <summary>
        /// 里程：[0] 距今天上一个签到点的米数，[1] 今日至该点的总里程
        /// </summary>
        public virtual string[] GetDistanceAndDayMileage(string DbName, Model.Belrator_Signing model)
        {
            // With no earlier sign-in that day, both values stay "0", so the day's first sign-in
            // adds no mileage.
            string[] result = { "0", "0" };
            // Ordering text times picks the latest sign-in only while every Time uses the same
            // fixed-width format.
            string sql = "SELECT TOP 1 longitude,latitude,DayMileage FROM Belrator_Signing WHERE EmployeeID=@EmployeeID AND substring(Time,1,10)=@Date ORDER BY Time DESC";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql, TextParameter("@EmployeeID", model.EmployeeID), TextParameter("@Date", DateOf(model.Time))).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // GetDistance takes latitude before longitude. double.Parse throws if any stored
                // or incoming coordinate is empty.
                double distance = GetDistance(double.Parse(dt.Rows[0]["latitude"].ToString()), double.Parse(dt.Rows[0]["longitude"].ToString()), double.Parse(model.latitude), double.Parse(model.longitude));
                string dayMileage = dt.Rows[0]["DayMileage"].ToString();
                result[0] = distance.ToString();
                // An empty DayMileage counts as 0. For example, a previous total of 1500 plus a
                // distance of 300.5 gives 1800.5.
                result[1] = ((dayMileage == "" ? 0 : double.Parse(dayMileage)) + distance).ToString();
            }
            return result;
        }

        /// <summary>
        /// 增加一条签到数据，返回写入行数
        /// </summary>
        public virtual int BelratorSigningAdd(string DbName, Model.Belrator_Signing model)
        {
            string sql = @"INSERT INTO Belrator_Signing(EmployeeID,EmployeeName,DepartmentID,DepartmentName,Time,longitude,latitude,Address,Accuracy,obligate,obligate1,obligate2,obligate3,QianType,Comment,BtypeID,Lodeid,OnLineType,Mileage,DayMileage,LoadTime)
                           VALUES(@EmployeeID,@EmployeeName,@DepartmentID,@DepartmentName,@Time,@longitude,@latitude,@Address,@Accuracy,@obligate,@obligate1,@obligate2,@obligate3,@QianType,@Comment,@BtypeID,@Lodeid,@OnLineType,@Mileage,@DayMileage,@LoadTime)";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql,
                TextParameter("@EmployeeID", model.EmployeeID), TextParameter("@EmployeeName", model.EmployeeName), TextParameter("@DepartmentID", model.DepartmentID),
                TextParameter("@DepartmentName", model.DepartmentName), TextParameter("@Time", model.Time), TextParameter("@longitude", model.longitude),
                TextParameter("@latitude", model.latitude), TextParameter("@Address", model.Address), TextParameter("@Accuracy", model.Accuracy),
                TextParameter("@obligate", model.obligate), TextParameter("@obligate1", model.obligate1), TextParameter("@obligate2", model.obligate2),
                TextParameter("@obligate3", model.obligate3), TextParameter("@QianType", model.QianType), TextParameter("@Comment", model.Comment),
                TextParameter("@BtypeID", model.BtypeId), TextParameter("@Lodeid", model.Lodeid), TextParameter("@OnLineType", model.OnLinetype),
                TextParameter("@Mileage", model.Mileage), TextParameter("@DayMileage", model.DayMileage), TextParameter("@LoadTime", model.LoadTime));
        }

        /// <summary>
        /// 签退：在该客户最近一次签到上记下结束时间、服务时间和离开地址
        /// </summary>
        public virtual bool AddBtypeSign(string DbName, string EtypeId, string BtypeId, string BetweenTime, string LeaveAddress)
        {
            // If several rows share the latest Time, all of them are updated. The result is false
            // when the employee has no sign-in at this customer.
            string sql = @"UPDATE Belrator_Signing SET EndTime=@EndTime,BetweenTime=@BetweenTime,LeaveAddress=@LeaveAddress
                           WHERE EmployeeID=@EmployeeID AND BtypeID=@BtypeID AND Time=(SELECT MAX(Time) FROM Belrator_Signing WHERE EmployeeID=@EmployeeID AND BtypeID=@BtypeID)";
            // EndTime is the server's current time in yyyy-MM-dd HH:mm:ss form. TodayendtimeExists
            // and GetLoadTime depend on its first 10 characters being the date.
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, TextParameter("@EndTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), TextParameter("@BetweenTime", BetweenTime),
                TextParameter("@LeaveAddress", LeaveAddress), TextParameter("@EmployeeID", EtypeId), TextParameter("@BtypeID", BtypeId)) > 0;
        }

        /// <summary>
        /// 当天是否已有签到次数记录
        /// </summary>
        public virtual bool BelratorSignCountExists(string DbName, Model.Belrator_SignCount model)
        {
            // Time is compared as a whole value here, not by prefix. Callers must pass it in
            // exactly the form that was stored.
            string sql = "SELECT COUNT(1) FROM Belrator_SignCount WHERE EmployeeID=@EmployeeID AND Time=@Time";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql, TextParameter("@EmployeeID", model.EmployeeID), TextParameter("@Time", model.Time)).Tables[0];
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 添加当天的签到次数记录，返回写入行数
        /// </summary>
        public virtual int Belrator_SignCountAdd(string DbName, Model.Belrator_SignCount model)
        {
            string sql = "INSERT INTO Belrator_SignCount(EmployeeID,EmployeeName,DepartmentID,DepartmentName,Time,obligate) VALUES(@EmployeeID,@EmployeeName,@DepartmentID,@DepartmentName,@Time,@obligate)";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, TextParameter("@EmployeeID", model.EmployeeID), TextParameter("@EmployeeName", model.EmployeeName),
                TextParameter("@DepartmentID", model.DepartmentID), TextParameter("@DepartmentName", model.DepartmentName), TextParameter("@Time", model.Time), TextParameter("@obligate", model.obligate));
        }

        /// <summary>
        /// 当天签到次数记录中 FieldName 列（如 obligate）的最大值，无记录为 0
        /// </summary>
        public virtual int GetMaxId(string DbName, string EmployeeID, string Time, string FieldName)
        {
            // CAST fails the whole query if any matching value is not an integer. With no rows,
            // MAX is NULL, which is returned as 0.
            string sql = "SELECT MAX(CAST(" + FieldName + " AS INT)) FROM Belrator_SignCount WHERE EmployeeID=@EmployeeID AND Time=@Time";
            object max = SQLDBManger.getDbHelper(DbName).Query(sql, TextParameter("@EmployeeID", EmployeeID), TextParameter("@Time", Time)).Tables[0].Rows[0][0];
            return max is DBNull ? 0 : Convert.ToInt32(max);
        }

        /// <summary>
        /// 改写当天的签到次数
        /// </summary>
        public virtual bool BelratorSignCountUpdate(string DbName, string EmployeeID, string Time, string obligate)
        {
            string sql = "UPDATE Belrator_SignCount SET obligate=@obligate WHERE EmployeeID=@EmployeeID AND Time=@Time";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, TextParameter("@obligate", obligate), TextParameter("@EmployeeID", EmployeeID), TextParameter("@Time", Time)) > 0;
        }

        /// <summary>
        /// 拜访合计：期间内每个职员的签到次数、服务时间、在途时间、里程；UserID 为空时取全部职员
        /// </summary>
        public virtual DataTable GetSignTotalDatadal(string DbName, string BeginDate, string EndDate, string LoginID, string UserID)
        {
            // The CAST to FLOAT fails on non-numeric text. ISNULL turns an all-NULL sum into 0.
            // COUNT includes sign-ins that were never signed out.
            string sql = @"SELECT EmployeeID,EmployeeName,COUNT(1) SignCount,ISNULL(SUM(CAST(BetweenTime AS FLOAT)),0) BetweenTime,
                                  ISNULL(SUM(CAST(LoadTime AS FLOAT)),0) LoadTime,ISNULL(SUM(CAST(Mileage AS FLOAT)),0) Mileage
                           FROM Belrator_Signing WHERE Time>=@BeginDate AND substring(Time,1,LEN(@EndDate))<=@EndDate";
            if (!string.IsNullOrEmpty(UserID))
            {
                sql += " AND EmployeeID=@UserID";
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql + " GROUP BY EmployeeID,EmployeeName ORDER BY EmployeeID",
                TextParameter("@BeginDate", BeginDate), TextParameter("@EndDate", EndDate), TextParameter("@UserID", UserID)).Tables[0];
        }

        /// <summary>
        /// 轨迹：期间内的用户签到记录；UserID 为空取全部用户，SignType 为 0（手动）/1（自动）时只取该类，否则全部
        /// </summary>
        public virtual DataTable GetBaiduSignBySignType(string DbName, string BeginDate, string EndDate, string UserID, string SignType)
        {
            string sql = @"SELECT d.LoginID,u.LoginName,d.SignType,d.StoreID,b.FullName StoreName,d.DeviceID,d.SignTime,d.Longitude,d.Latitude,d.Accuracy,d.Address,
                                  d.SignOutTime,d.SignOutAddress,d.Mileage,d.DayMileage,d.BetweenTime,d.LoadTime,d.Comment
                           FROM Belrator_UserSignData d LEFT JOIN Belrator_User u ON u.LoginID=d.LoginID LEFT JOIN Branch b ON b.BranchID=d.StoreID
                           WHERE d.SignTime>=@BeginDate AND substring(d.SignTime,1,LEN(@EndDate))<=@EndDate";
            if (!string.IsNullOrEmpty(UserID))
            {
                sql += " AND d.LoginID=@UserID";
            }
            // Any other SignType, including empty, applies no filter.
            if (SignType == "0" || SignType == "1")
            {
                sql += " AND d.SignType=@SignType";
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql + " ORDER BY d.SignTime",
                TextParameter("@BeginDate", BeginDate), TextParameter("@EndDate", EndDate), TextParameter("@UserID", UserID), TextParameter("@SignType", SignType)).Tables[0];
        }

        /// <summary>
        /// 某日有签到的用户（登录人可管辖的），每人一行带当天签到次数
        /// </summary>
        public virtual DataTable GetUserSignDataUserList(string DbName, string SignDate, string LoginID, string SignType)
        {
            string sql = @"SELECT d.LoginID,u.LoginName,COUNT(1) SignCount FROM Belrator_UserSignData d LEFT JOIN Belrator_User u ON u.LoginID=d.LoginID
                           WHERE substring(d.SignTime,1,10)=@SignDate AND" + JurisdictionWhere("d.LoginID");
            if (SignType == "0" || SignType == "1")
            {
                sql += " AND d.SignType=@SignType";
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql + " GROUP BY d.LoginID,u.LoginName ORDER BY d.LoginID",
                TextParameter("@SignDate", DateOf(SignDate)), TextParameter("@LoginID", LoginID), TextParameter("@SignType", SignType)).Tables[0];
        }

        /// <summary>
        /// 登录人可管辖的用户列表（未删除、未停用）
        /// </summary>
        public virtual DataTable GetJurisdictionalUserList(ReqBaseJson json)
        {
            string sql = "SELECT LoginID,LoginName FROM Belrator_User WHERE Deleted='0' AND IsStop='0' AND" + JurisdictionWhere("LoginID") + "ORDER BY LoginID";
            return SQLDBManger.getDbHelper(json.DbName).Query(sql, TextParameter("@LoginID", json.LoginID)).Tables[0];
        }
    }
}
