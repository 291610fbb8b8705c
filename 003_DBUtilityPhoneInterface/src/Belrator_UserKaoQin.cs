using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DBUtility.DBManager;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 人员考勤（Belrator_UserKaoQin）：SignType 1 为上班签到、2 为下班签退，每个排班时段（Belrator_UserKaoQinTime）每天各一次。
    /// State：0 正常，1 迟到（上班晚于 BeginTime）或早退（下班早于 EndTime）。
    /// </summary>
    public class Belrator_UserKaoQin
    {
        //上班、下班两侧的列：ID、时间、状态、坐标、地址、备注、图片
        const string SideColumns = @"{0}.Num {1}ID,{0}.SignTimer {1}Timer,{0}.State {1}State,{0}.Longitude {1}Longitude,{0}.Latitude {1}Latitude,
                                     {0}.Address {1}Address,{0}.Say {1}Say,{0}.Image1 {1}Image1,{0}.Image2 {1}Image2,{0}.Image3 {1}Image3";

        /// <summary>
        /// Joined once with SignType 1 and once with 2, so a slot with only a sign-in still gets
        /// its row, with the sign-out columns NULL.
        /// </summary>
        const string SideJoin = " LEFT JOIN Belrator_UserKaoQin {0} ON {0}.LoginID=K.LoginID AND {0}.Date=K.Date AND {0}.TimeID=K.TimeID AND {0}.SignType={1}";

        /// <summary>
        /// 考勤列表：每人每天每个时段一行，带上班与下班两次签到；每页 50 行，CountNub 为页码
        /// </summary>
        public DataTable GetUserKaoQinList(string DbName, string LoginID, string BeginDate, string EndDate, string OneSelf, string UseID, string State, string TeamID, int CountNub)
        {
            string where = "";
            // OneSelf and UseID add their conditions together, so setting both with different IDs
            // returns no rows.
            if (OneSelf == "1")
            {
                where += " AND K.LoginID=@LoginID";
            }
            if (!string.IsNullOrEmpty(UseID))
            {
                where += " AND K.LoginID=@UseID";
            }
            if (!string.IsNullOrEmpty(TeamID))
            {
                where += " AND K.TeamID=@TeamID";
            }
            // A row is kept when either side matches, so a slot with a late sign-in and a normal
            // sign-out is listed under both states.
            if (!string.IsNullOrEmpty(State))
            {
                where += " AND (I.State=@State OR O.State=@State)";
            }
            // K groups by LoginID, Date and TimeID, so each slot appears once whether one or both
            // signs exist. The Replace makes the in-side ID column SingInID, while the out side
            // stays SignOutID.
            string sql = "SELECT K.LoginID,U.LoginName,K.Date AS DATE,K.Week," + string.Format(SideColumns, "I", "SignIn").Replace("SignInID", "SingInID") + "," + string.Format(SideColumns, "O", "SignOut")
                + @",K.TimeID,T.TimeName,T.BeginTime,T.EndTime
                   FROM (SELECT LoginID,Date,MAX(Week) Week,TimeID,MAX(TeamID) TeamID FROM Belrator_UserKaoQin WHERE Date>=@BeginDate AND Date<=@EndDate GROUP BY LoginID,Date,TimeID) K"
                + string.Format(SideJoin, "I", 1) + string.Format(SideJoin, "O", 2)
                + @" LEFT JOIN Belrator_UserKaoQinTime T ON CAST(T.TimeID AS VARCHAR(100))=K.TimeID
                     LEFT JOIN Belrator_User U ON U.LoginID=K.LoginID
                   WHERE 1=1" + where + " ORDER BY K.Date DESC,K.LoginID,T.BeginTime";
            // CountNub is passed as startIndex, with 50 rows per page.
            Dictionary<string, object> paging = new Dictionary<string, object> { { "isNeedPaging", true }, { "startIndex", CountNub }, { "pageLength", 50 } };
            // Every parameter is sent even when its condition was not added, and nulls become
            // empty strings.
            return SQLDBManger.getDbHelper(DbName).sql_table(sql, paging, new SqlParameter[] {
                new SqlParameter("@LoginID", LoginID ?? ""), new SqlParameter("@UseID", UseID ?? ""), new SqlParameter("@TeamID", TeamID ?? ""),
                new SqlParameter("@State", State ?? ""), new SqlParameter("@BeginDate", BeginDate ?? ""), new SqlParameter("@EndDate", EndDate ?? "") });
        }

        /// <summary>
        /// 当日考勤状态：考勤组的每个时段一行，带当天的上班、下班签到
        /// </summary>
        public DataTable GetUserKaoQinState(string DbName, string LoginID, string TeamID)
        {
            // Starting from the team's undeleted slots with LEFT JOINs lists every slot, including
            // unsigned ones, with NULL sign columns.
            string sql = @"SELECT I.Num SignIn,I.State SignInState,I.SignTimer SignInTimer,I.Say SignInSay,
                                  O.Num SignOut,O.State SignOutState,O.SignTimer SignOutTimer,O.Say SignOutSay,
                                  T.TimeID,T.TimeName,T.BeginTime,T.EndTime
                           FROM Belrator_UserKaoQinTime T
                                LEFT JOIN Belrator_UserKaoQin I ON I.TimeID=CAST(T.TimeID AS VARCHAR(100)) AND I.LoginID=@LoginID AND I.Date=@Date AND I.SignType=1
                                LEFT JOIN Belrator_UserKaoQin O ON O.TimeID=CAST(T.TimeID AS VARCHAR(100)) AND O.LoginID=@LoginID AND O.Date=@Date AND O.SignType=2
                           WHERE T.TeamID=@TeamID AND T.Deleted=0 ORDER BY T.BeginTime";
            // Today on the server clock as yyyy-MM-dd, the same text SubmitUserKaoQin writes to
            // Date, so the two formats have to stay equal.
            return SQLDBManger.getDbHelper(DbName).Query(sql, new SqlParameter("@LoginID", LoginID ?? ""), new SqlParameter("@TeamID", TeamID ?? ""),
                new SqlParameter("@Date", DateTime.Now.ToString("yyyy-MM-dd"))).Tables[0];
        }

        /// <summary>
        /// 提交考勤：同一时段当天已签过同类型的不再重复记录
        /// </summary>
        public List<ReturnList> SubmitUserKaoQin(string DbName, string EditionName, string LoginID, string SignType, string Longitude, string Latitude, string Address, string Distance,
            string Image1, string Image2, string Image3, string SAY, string PhoneNum, string TeamID, string TimeID)
        {
            DbHelperSQL db = SQLDBManger.getDbHelper(DbName);
            // Date and time come from one DateTime.Now read, so a sign at midnight cannot pair one
            // day's date with the next day's time.
            DateTime now = DateTime.Now;
            string date = now.ToString("yyyy-MM-dd");
            string timer = now.ToString("HH:mm:ss");
            if (db.Query("SELECT Num FROM Belrator_UserKaoQin WHERE LoginID=@LoginID AND Date=@Date AND TimeID=@TimeID AND SignType=@SignType",
                new SqlParameter("@LoginID", LoginID ?? ""), new SqlParameter("@Date", date), new SqlParameter("@TimeID", TimeID ?? ""), new SqlParameter("@SignType", SignType ?? "")).Tables[0].Rows.Count > 0)
            {
                return Result("0", "今日该时段已考勤");
            }
            // When no slot matches, the record is stored as normal (state 0).
            DataTable slot = db.Query("SELECT BeginTime,EndTime FROM Belrator_UserKaoQinTime WHERE CAST(TimeID AS VARCHAR(100))=@TimeID", new SqlParameter("@TimeID", TimeID ?? "")).Tables[0];
            string state = "0";
            if (slot.Rows.Count > 0)
            {
                string begin = slot.Rows[0]["BeginTime"].ToString(), end = slot.Rows[0]["EndTime"].ToString();
                // The times are compared as text, which only orders correctly when BeginTime and
                // EndTime are zero-padded 24-hour values like the HH:mm:ss written here. A sign-in
                // at 08:30:00 against a BeginTime of "08:30" counts as late, because the longer
                // string with the same prefix sorts after it.
                bool late = SignType == "1" && begin != "" && string.CompareOrdinal(timer, begin) > 0;
                bool early = SignType == "2" && end != "" && string.CompareOrdinal(timer, end) < 0;
                state = late || early ? "1" : "0";
            }
            int distance;
            // A missing or non-numeric Distance is stored as 0, because TryParse sets the out
            // value to 0 on failure.
            int.TryParse(Distance, out distance);
            // Week indexes the weekday characters with DayOfWeek, where Sunday is 0, so Wednesday
            // (3) gives 星期三.
            int rows = db.ExecuteSql(@"INSERT INTO Belrator_UserKaoQin(LoginID,Date,Week,SignType,SignTimer,State,Longitude,Latitude,Address,Distance,Say,Image1,Image2,Image3,PhoneNum,TeamID,TimeID)
                                      VALUES(@LoginID,@Date,@Week,@SignType,@SignTimer,@State,@Longitude,@Latitude,@Address,@Distance,@Say,@Image1,@Image2,@Image3,@PhoneNum,@TeamID,@TimeID)",
                new SqlParameter("@LoginID", LoginID ?? ""), new SqlParameter("@Date", date), new SqlParameter("@Week", "星期" + "日一二三四五六"[(int)now.DayOfWeek]),
                new SqlParameter("@SignType", SignType ?? "1"), new SqlParameter("@SignTimer", timer), new SqlParameter("@State", state),
                new SqlParameter("@Longitude", Longitude ?? ""), new SqlParameter("@Latitude", Latitude ?? ""), new SqlParameter("@Address", Address ?? ""),
                new SqlParameter("@Distance", distance), new SqlParameter("@Say", SAY ?? ""), new SqlParameter("@Image1", Image1 ?? ""), new SqlParameter("@Image2", Image2 ?? ""),
                new SqlParameter("@Image3", Image3 ?? ""), new SqlParameter("@PhoneNum", PhoneNum ?? ""), new SqlParameter("@TeamID", TeamID ?? ""), new SqlParameter("@TimeID", TimeID ?? ""));
            // A late or early sign still returns success "1", and only the message differs.
            return rows > 0 ? Result("1", state == "1" ? (SignType == "1" ? "迟到" : "早退") : "正常") : Result("0", "考勤提交失败");
        }

        /// <summary>
        /// 提交考勤备注：写到 SignID 那次签到上；没有 SignID 时写到该人当日该时段该类型的签到上
        /// </summary>
        public List<ReturnList> SubmitKaoQinSay(string DbName, string LoginID, string SignType, string SignID, string Say, string Date, string TimeID, string TeamID)
        {
            // With a SignID the LoginID must also match, so the note goes only on that user's own
            // record. Without one, the TeamID has to match as well.
            string where = string.IsNullOrEmpty(SignID) ? "LoginID=@LoginID AND Date=@Date AND TimeID=@TimeID AND TeamID=@TeamID AND SignType=@SignType" : "Num=@SignID AND LoginID=@LoginID";
            int rows = SQLDBManger.getDbHelper(DbName).ExecuteSql("UPDATE Belrator_UserKaoQin SET Say=@Say WHERE " + where,
                new SqlParameter("@Say", Say ?? ""), new SqlParameter("@SignID", SignID ?? ""), new SqlParameter("@LoginID", LoginID ?? ""), new SqlParameter("@Date", Date ?? ""),
                new SqlParameter("@TimeID", TimeID ?? ""), new SqlParameter("@TeamID", TeamID ?? ""), new SqlParameter("@SignType", SignType ?? ""));
            return rows > 0 ? Result("1", "备注已提交") : Result("0", "未找到该考勤记录");
        }

        /// <summary>
        /// This always returns a one-item list, and MsgType is empty only on success.
        /// </summary>
        static List<ReturnList> Result(string success, string detail)
        {
            return new List<ReturnList> { new ReturnList { Success = success, MsgType = success == "1" ? "" : "error", Detail = detail } };
        }
    }
}
