/*
 * Business-layer operations for staff attendance: listing attendance over a date range, submitting
 * sign-in or sign-out records and remarks, and reading today's status. Each method calls one
 * shared data-access object. The two read methods copy every row of the returned DataTable into a
 * flat, string-only record, and the two submit methods pass the data layer's ReturnList results
 * back unchanged. No exceptions are caught here, so data-layer and conversion errors reach the
 * caller.
 */
using DBUtility.PhoneInterface;

using System;
using System.Collections.Generic;
using System.Data;

namespace BLL.Interface
{
    /// <summary>
    /// 人员考勤
    /// </summary>
    public class Belrator_UserKaoQin : BaseInterfaceBLL
    {
        /// <summary>
        /// Created once per instance and used by every method; this class makes no edition lookup.
        /// </summary>
        private readonly DBUtility.PhoneInterface.Belrator_UserKaoQin dal = new DBUtility.PhoneInterface.Belrator_UserKaoQin();
       
        #region 考勤人员状态
        /// <summary>
        /// 获取考勤人员状态
        /// </summary>
        public List<GetUserKaoQinStateAllData> GetUserKaoQinList(string DbName, string LoginID, string BeginDate, string EndDate,
            string OneSelf, string UseID, string State, string TeamID, string CountNub)
        {
            DataTable dt = new DataTable();
            // CountNub becomes an int before the call. Convert.ToInt32 gives 0 for null and throws
            // FormatException for non-numeric text.
            dt = dal.GetUserKaoQinList(DbName, LoginID, BeginDate, EndDate, OneSelf, UseID, State, TeamID, Convert.ToInt32(CountNub));
            List<GetUserKaoQinStateAllData> gs = new List<GetUserKaoQinStateAllData>();
            // Rows are read in table order and each becomes exactly one record, so the result
            // count equals the row count. An empty table yields an empty list.
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++ )
            {
                // Every column named in this initializer must exist in the table; otherwise the
                // DataRow indexer throws ArgumentException. Database nulls come out as empty
                // strings because DBNull.ToString() returns "".
                gs.Add(new GetUserKaoQinStateAllData
                {
                    LoginID = dt.Rows[i]["LoginID"].ToString(),
                    LoginName = dt.Rows[i]["LoginName"].ToString(),
                    Date = dt.Rows[i]["DATE"].ToString(),
                    SingInID = dt.Rows[i]["SingInID"].ToString(),
                    Week = dt.Rows[i]["Week"].ToString(),
                    SignInTimer = dt.Rows[i]["SignInTimer"].ToString(),
                    SignInState = dt.Rows[i]["SignInState"].ToString(),
                    SignInLongitude = dt.Rows[i]["SignInLongitude"].ToString(),
                    SignInLatitude = dt.Rows[i]["SignInLatitude"].ToString(),
                    SignInAddress = dt.Rows[i]["SignInAddress"].ToString(),
                    SignInSay = dt.Rows[i]["SignInSay"].ToString(),
                    SignInImage1 = dt.Rows[i]["SignInImage1"].ToString(),
                    SignInImage2 = dt.Rows[i]["SignInImage2"].ToString(),
                    SignInImage3 = dt.Rows[i]["SignInImage3"].ToString(),
                    SignOutID = dt.Rows[i]["SignOutID"].ToString(),
                    SignOutTimer = dt.Rows[i]["SignOutTimer"].ToString(),
                    SignOutState = dt.Rows[i]["SignOutState"].ToString(),
                    SignOutLongitude = dt.Rows[i]["SignOutLongitude"].ToString(),
                    SignOutLatitude = dt.Rows[i]["SignOutLatitude"].ToString(),
                    SignOutAddress = dt.Rows[i]["SignOutAddress"].ToString(),
                    SignOutSay = dt.Rows[i]["SignOutSay"].ToString(),
                    SignOutImage1 = dt.Rows[i]["SignOutImage1"].ToString(),
                    SignOutImage2 = dt.Rows[i]["SignOutImage2"].ToString(),
                    SignOutImage3 = dt.Rows[i]["SignOutImage3"].ToString(),
                    TimeID = dt.Rows[i]["TimeID"].ToString(),
                    TimeName = dt.Rows[i]["TimeName"].ToString(),
                    BeginTime = dt.Rows[i]["BeginTime"].ToString(),
                    EndTime = dt.Rows[i]["EndTime"].ToString()
                });
            }
            return gs;
        }
        #endregion

        #region  提交考勤信息
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public List<Model.JsonClass.ReturnList> SubmitUserKaoQin(string DbName, string EditionName, string LoginID, string SignType,
            string Longitude, string Latitude, string Address,  string Distance, string Image1,
            string Image2, string Image3, string SAY, string PhoneNum, string TeamID, string TimeID)
        {
            List<Model.JsonClass.ReturnList> flag = new List<Model.JsonClass.ReturnList>();
           // This is the only method in the class that forwards EditionName to the data layer. The
           // list comes back unchanged.
           flag = dal.SubmitUserKaoQin(DbName, EditionName,LoginID,  SignType,
             Longitude,  Latitude,  Address,   Distance,   Image1,
             Image2,   Image3,   SAY,   PhoneNum,   TeamID,   TimeID);
            return flag;
        }
        #endregion

        #region 提交考勤备注
        /// <summary>
        /// 提交考勤备注
        /// </summary>
        public List<Model.JsonClass.ReturnList> SubmitKaoQinSay(string DbName, string LoginID, string SignType, string SignID, string Say, string Date, string TimeID, string TeamID)
        {
            List<Model.JsonClass.ReturnList> ls=new List<Model.JsonClass.ReturnList>();
            // The remark is tied to a record through SignType and SignID together with Date,
            // TimeID and TeamID. All are passed as given, and the data layer's list is returned as
            // is.
            ls = dal.SubmitKaoQinSay(DbName, LoginID, SignType, SignID, Say, Date, TimeID, TeamID);
            return ls;
        }
        #endregion

        #region 获取当日考勤状态
        /// <summary>
        /// 获取当日考勤状态
        /// </summary>
        public List<GetUserKaoQinStateData> GetUserKaoQinState(string DbName, string LoginID, string TeamID)
        {
            DataTable dt = new DataTable();
            // Unlike GetUserKaoQinList, this read takes no date range or page, only the login and
            // team.
            dt = dal.GetUserKaoQinState(DbName, LoginID, TeamID);
            List<GetUserKaoQinStateData> gs = new List<GetUserKaoQinStateData>();
            // Each row maps to one GetUserKaoQinStateData in table order, with the same rules for
            // missing columns and nulls as in GetUserKaoQinList.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                gs.Add(new GetUserKaoQinStateData
                {
                    SignIn = dt.Rows[i]["SignIn"].ToString(),
                    SignInState = dt.Rows[i]["SignInState"].ToString(),
                    SignInTimer = dt.Rows[i]["SignInTimer"].ToString(),
                    SignInSay = dt.Rows[i]["SignInSay"].ToString(),
                    SignOut = dt.Rows[i]["SignOut"].ToString(),
                    SignOutState = dt.Rows[i]["SignOutState"].ToString(),
                    SignOutTimer = dt.Rows[i]["SignOutTimer"].ToString(),
                    SignOutSay = dt.Rows[i]["SignOutSay"].ToString(),
                    TimeID = dt.Rows[i]["TimeID"].ToString(),
                    TimeName = dt.Rows[i]["TimeName"].ToString(),
                    BeginTime = dt.Rows[i]["BeginTime"].ToString(),
                    EndTime = dt.Rows[i]["EndTime"].ToString()
                });
            }
            return gs;
        }
        #endregion

        #region 返回类集合

        /// <summary>
        /// 获取签到时间
        /// </summary>
        public class GetUserKaoQinStateData
        {
            /// <summary>
            /// 上班签到
            /// </summary>
            public string SignIn { get; set; }

            /// <summary>
            /// 上班签到状态
            /// </summary>
            public string SignInState { get; set; }

            /// <summary>
            /// 上班签到时间
            /// </summary>
            public string SignInTimer { get; set; }

            /// <summary>
            /// 上班签到备注
            /// </summary>
            public string SignInSay { get; set; }

            /// <summary>
            /// 下班签到
            /// </summary>
            public string SignOut { get; set; }

            /// <summary>
            /// 下班签到状态
            /// </summary>
            public string SignOutState { get; set; }

            /// <summary>
            /// 下班签到时间
            /// </summary>
            public string SignOutTimer { get; set; }

            /// <summary>
            /// 下班签到备注
            /// </summary>
            public string SignOutSay { get; set; }

            /// <summary>
            /// 时段ID
            /// </summary>
            public string TimeID { get; set; }

            /// <summary>
            /// 时段名称
            /// </summary>
            public string TimeName { get; set; }

            /// <summary>
            /// 开始时间
            /// </summary>
            public string BeginTime { get; set; }

            /// <summary>
            /// 结束时间
            /// </summary>
            public string EndTime { get; set; }
        }
        /// <summary>
        /// 获取考勤实体类
        /// </summary>
        public class GetUserKaoQinStateAllData
        {
            /// <summary>
            /// GetUserKaoQinStateAllData holds the sign-in and sign-out fields of one row side by
            /// side, together with the login they belong to.
            /// </summary>
            public string LoginID { get; set; }

            public string LoginName { get; set; }

            /// <summary>
            /// Filled from the upper-case DATE column.
            /// </summary>
            public string Date { get; set; }

            /// <summary>
            /// Week comes from its own column; nothing here derives it from Date.
            /// </summary>
            public string Week { get; set; }

            /// <summary>
            /// Named SingInID to match the column it is filled from; its sign-out counterpart is
            /// SignOutID.
            /// </summary>
            public string SingInID { get; set; }

            public string SignInTimer { get; set; }

            public string SignInState { get; set; }

            /// <summary>
            /// Coordinates and addresses stay as the column text; nothing here parses them.
            /// </summary>
            public string SignInLongitude { get; set; }

            public string SignInLatitude { get; set; }

            public string SignInAddress { get; set; }

            public string SignInSay { get; set; }

            /// <summary>
            /// The three image fields on each side hold whatever text their columns contain; no
            /// path handling is done here.
            /// </summary>
            public string SignInImage1 { get; set; }

            public string SignInImage2 { get; set; }

            public string SignInImage3 { get; set; }

            public string SignOutID { get; set; }

            public string SignOutTimer { get; set; }

            public string SignOutState { get; set; }

            public string SignOutLongitude { get; set; }

            public string SignOutLatitude { get; set; }

            public string SignOutAddress { get; set; }

            public string SignOutSay { get; set; }

            public string SignOutImage1 { get; set; }

            public string SignOutImage2 { get; set; }

            public string SignOutImage3 { get; set; }

            /// <summary>
            /// TimeID, TimeName, BeginTime and EndTime are copied from same-named columns, matching
            /// the time-slot fields of GetUserKaoQinStateData.
            /// </summary>
            public string TimeID { get; set; }

            public string TimeName { get; set; }

            public string BeginTime { get; set; }

            public string EndTime { get; set; }
        }
        #endregion
    }
}
