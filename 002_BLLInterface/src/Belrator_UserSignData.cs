/*
 * Records and queries staff sign-ins and sign-outs in the Belrator_UserSignData table by building
 * SQL text and running it through a database helper chosen by DbName. Before any value goes
 * between single quotes, it passes through SqlValue. Day matching relies on stored SignTime and
 * SignOutTime text that begins with yyyy-MM-dd. Helper methods compute minute gaps, point-to-point
 * distance and running mileage from earlier rows, for a sign record inserted later by
 * BelratorUserSignDataAdd or closed by UpdateBtypeUserSign. Sign photos arrive as Base64 and are
 * saved as JPEG files with image rows. The list queries go to a BasePhoneInterface picked by
 * EditionName and are wrapped in ResponseJson.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using Model;
using Model.JsonClass;
using System.Drawing;
using Newtonsoft.Json;
using System.Data.SqlClient;
using DBUtility.PhoneInterface;
using DBUtility.DBManager;

namespace BLL.Interface
{
    /// <summary>
    /// Holds no fields, so instances share no state. Each method that touches the database obtains
    /// its helper anew on every call.
    /// </summary>
    public class Belrator_UserSignData
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlValue(object value)
        {
            // A null value becomes an empty string, so a null property ends up as '' inside the
            // quotes rather than as SQL NULL.
            if (value == null)
            {
                return "";
            }
            // Doubling every single quote keeps the value inside its surrounding quoted literal;
            // for example a'b becomes a''b.
            return value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 查询当天是否签到
        /// </summary>
        /// <param name="Json"></param>
        /// <returns></returns>
        public string GetUserSignInToDay(GetBaiduSignBySignTypeRootObject Json)
        {
            // The current local time is passed as SignTime, so TodayExists compares against
            // today's date. The bool comes back as its ToString text, "True" or "False".
            string result = TodayExists(Json.EditionName, Json.DbName, new Model.Belrator_UserSignData { LoginID = Json.LoginID, SignTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }).ToString();
            return result;
        }
        /// <summary>
        /// 查询客户默认地理位置
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <param name="Signing"></param>
        public void SelectBranchAddress(string DbName, string EditionName, Model.Belrator_UserSignData Signing)
        {
            // EditionName selects which BasePhoneInterface implementation does the work, and the
            // lookup is repeated on every call.
            BasePhoneInterface phoneUtility = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // This method returns nothing itself; the call works on the Signing instance that was
            // passed in.
            phoneUtility.SelectBranchAddress(DbName, Signing);
        }
        /// <summary>
        /// 获取当前用户是否存在未结束的签到
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DbName"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool TodayUserEndtimeExists(string EditionName, string DbName, Model.Belrator_UserSignData model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine(@"select count(1) from Belrator_UserSignData");
            // In SQL Server, substring(x,0,11) yields characters 1 to 10, which is the yyyy-MM-dd
            // part of SignOutTime, and that is compared with the date of model.SignTime. A null
            // SignTime converts to DateTime.MinValue; unparseable text throws FormatException
            // before any query runs.
            strSql.AppendLine(" where LoginID='" + SqlValue(model.LoginID) + "' and substring(SignOutTime,0,11)='" + Convert.ToDateTime(model.SignTime).ToString("yyyy-MM-dd") + "' " +
                "");
            // The bool returned is whatever GetCounts reports for this count query.
            return SQLDBManger.getDbHelper(DbName).GetCounts(strSql.ToString());
        }
        /// <summary>
        /// 保存签到拍照
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <param name="Image1"></param>
        /// <param name="Image2"></param>
        /// <param name="Image3"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public string SaveSignImage(string DbName, string EditionName, string Image1, string Image2, string Image3, Model.Belrator_UserSignData model)
        {

            //查ID
            string SignID = string.Format("select max(SysID) from Belrator_UserSignData where LoginID='{0}' and DeviceID='{1}'", SqlValue(model.LoginID), SqlValue(model.DeviceID));
            // The newest SysID for this login and device is taken as the sign record the photos
            // belong to. The sign row therefore has to be inserted before this runs, and any later
            // insert for the same pair would change the match.
            SignID = SQLDBManger.getDbHelper(DbName).GetFirstCell(SignID).ToString();
            // A single BillId ties the header row to up to three detail rows. The "N" format gives
            // 32 hex digits with no hyphens.
            string BillId = Guid.NewGuid().ToString("N");
            // An exception from Base64 decoding, bitmap creation, saving or an insert ends the
            // remaining steps without being reported. SignID is still returned, and files or rows
            // written earlier stay in place.
            try
            {
                // Only Image1 writes the Belrator_UpLoadImage header row; Image2 and Image3 only
                // add detail rows under the same BillId.
                if (!string.IsNullOrEmpty(Image1))
                {
                    // Creates the photo folder under the application root if it does not exist
                    // yet.
                    string AppPath = System.Web.HttpRuntime.AppDomainAppPath + "UserData\\签到拍照";
                    if (!Directory.Exists(AppPath))
                    {
                        Directory.CreateDirectory(AppPath);
                    }
                    string SaveDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    // The file name is the timestamp with '-', ':' and spaces removed, followed by
                    // the slot number. A time of 14:05:09 gives yyyyMMdd140509 plus "1.jpg", so
                    // names are distinct only down to the second.
                    string Path = System.Web.HttpRuntime.AppDomainAppPath + "UserData//签到拍照//" + SaveDate.Replace("-", "").Replace(":", "").Replace(" ", "") + "1.jpg";
                    // ImgPath is the relative, forward-slash form stored in the database, while
                    // Path is the location on disk.
                    string ImgPath = "UserData/签到拍照/" + SaveDate.Replace("-", "").Replace(":", "").Replace(" ", "") + "1.jpg";
                    // FromBase64String throws FormatException on text that is not valid Base64.
                    byte[] arr = Convert.FromBase64String(Image1);
                    MemoryStream ms = new MemoryStream(arr);
                    // Bitmap throws ArgumentException when the bytes are not a readable image.
                    Bitmap bmp = new Bitmap(ms);
                    // The image is re-encoded as JPEG whatever format was uploaded.
                    bmp.Save(Path, System.Drawing.Imaging.ImageFormat.Jpeg);
                    ms.Close();
                    //影像显示
                    string sql = string.Format(@"insert into  Belrator_UpLoadImage 
                                                (BillId,StoreID,billdate,DeviceID,GPS,etypeid,COMMENT,deleted,isstop,address,SignID) 
                                                values ('{0}','{1}','{2}','{3}','{4}','{7}','','0','0','{5}','{6}');", BillId, SqlValue(model.BranchID), SaveDate, SqlValue(model.DeviceID), SqlValue(model.Longitude + "," + model.Latitude), SqlValue(model.Address), SqlValue(SignID), SqlValue(model.LoginID));
                    // Placeholder {7} (LoginID) fills etypeid, and GPS holds "Longitude,Latitude".
                    // The deleted and isstop columns start at '0' and COMMENT is empty.
                    SQLDBManger.getDbHelper(DbName).ExecuteNonQuery(sql);


                    // Detail rows use ImageTypeID 99999 and the database clock in style 120
                    // (yyyy-mm-dd hh:mi:ss) as Times. DetailRowID matches the image slot, 1 here.
                    string sql2 = string.Format(@"insert into Belrator_UpLoadImage_list(BillId,ImageTypeID,Times,ImgIn,DetailRowID)
                                                values('{0}','99999',CONVERT(VARCHAR(20),GETDATE(),120),'{1}','1')", BillId, ImgPath);
                    SQLDBManger.getDbHelper(DbName).ExecuteNonQuery(sql2);

                }
                if (!string.IsNullOrEmpty(Image2))
                {
                    // Image2 takes its own timestamp, so its file name can differ by a second from
                    // Image1's.
                    string SaveDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    string Path = System.Web.HttpRuntime.AppDomainAppPath + "UserData//签到拍照//" + SaveDate.Replace("-", "").Replace(":", "").Replace(" ", "") + "2.jpg";
                    string ImgPath = "UserData/签到拍照/" + SaveDate.Replace("-", "").Replace(":", "").Replace(" ", "") + "2.jpg";
                    byte[] arr = Convert.FromBase64String(Image2);
                    MemoryStream ms = new MemoryStream(arr);
                    Bitmap bmp = new Bitmap(ms);
                    bmp.Save(Path, System.Drawing.Imaging.ImageFormat.Jpeg);
                    ms.Close();
                    //影像显示
                    string sql2 = string.Format(@"insert into Belrator_UpLoadImage_list(BillId,ImageTypeID,Times,ImgIn,DetailRowID)
                                                values('{0}','99999',CONVERT(VARCHAR(20),GETDATE(),120),'{1}','2')", BillId, ImgPath);
                    // Detail row for slot 2, under the BillId created above.
                    SQLDBManger.getDbHelper(DbName).ExecuteNonQuery(sql2);


                }
                if (!string.IsNullOrEmpty(Image3))
                {
                    // Same steps as the other slots, with suffix "3.jpg" and DetailRowID 3.
                    string SaveDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    string Path = System.Web.HttpRuntime.AppDomainAppPath + "UserData//签到拍照//" + SaveDate.Replace("-", "").Replace(":", "").Replace(" ", "") + "3.jpg";
                    string ImgPath = "UserData/签到拍照/" + SaveDate.Replace("-", "").Replace(":", "").Replace(" ", "") + "3.jpg";
                    byte[] arr = Convert.FromBase64String(Image3);
                    MemoryStream ms = new MemoryStream(arr);
                    Bitmap bmp = new Bitmap(ms);
                    bmp.Save(Path, System.Drawing.Imaging.ImageFormat.Jpeg);
                    ms.Close();
                    //影像显示
                    string sql2 = string.Format(@"insert into Belrator_UpLoadImage_list(BillId,ImageTypeID,Times,ImgIn,DetailRowID)
                                                values('{0}','99999',CONVERT(VARCHAR(20),GETDATE(),120),'{1}','3')", BillId, ImgPath);
                    // Detail row for slot 3, under the same BillId.
                    SQLDBManger.getDbHelper(DbName).ExecuteNonQuery(sql2);

                }
            }
            catch
            {
            }
            // SignID is returned even when no image was supplied.
            return SignID;
        }

        /// <summary>
        /// 加入签到
        /// </summary>
        /// <param name="LoginID"></param>
        /// <param name="EditionName"></param>
        /// <param name="DbName"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public int BelratorUserSignDataAdd(string LoginID, string EditionName, string DbName, Model.Belrator_UserSignData model)
        {

            // The SQL is assembled only after both lists are complete, because the column count is
            // known only then.
            StringBuilder strSql = new StringBuilder();
            // Columns and values are appended in pairs, so each included column has its value at
            // the same position.
            StringBuilder strCol = new StringBuilder();
            StringBuilder strVal = new StringBuilder();
            // Only non-null properties become columns. An empty string is still inserted as '',
            // while a null leaves the column out of the statement.
            if (model.LoginID != null)
            {
                strCol.Append("LoginID,");
                strVal.Append("'" + SqlValue(model.LoginID) + "',");
            }
            if (model.SignType != null)
            {
                strCol.Append("SignType,");
                strVal.Append("'" + SqlValue(model.SignType) + "',");
            }
            if (model.OffLine != null)
            {
                strCol.Append("OffLine,");
                strVal.Append("'" + SqlValue(model.OffLine) + "',");
            }
            if (model.LodeID != null)
            {
                strCol.Append("LodeID,");
                strVal.Append("'" + SqlValue(model.LodeID) + "',");
            }
            if (model.BranchID != null)
            {
                // BranchID is stored in the StoreID column.
                strCol.Append("StoreID,");
                strVal.Append("'" + SqlValue(model.BranchID) + "',");
            }
            if (model.DeviceID != null)
            {
                strCol.Append("DeviceID,");
                strVal.Append("'" + SqlValue(model.DeviceID) + "',");
            }
            if (model.SignTime != null)
            {
                strCol.Append("SignTime,");
                strVal.Append("'" + SqlValue(model.SignTime) + "',");
            }
            if (model.Longitude != null)
            {
                strCol.Append("Longitude,");
                strVal.Append("'" + SqlValue(model.Longitude) + "',");
            }
            if (model.Latitude != null)
            {
                strCol.Append("Latitude,");
                strVal.Append("'" + SqlValue(model.Latitude) + "',");
            }
            if (model.Accuracy != null)
            {
                strCol.Append("Accuracy,");
                strVal.Append("'" + SqlValue(model.Accuracy) + "',");
            }
            if (model.Address != null)
            {
                strCol.Append("Address,");
                strVal.Append("'" + SqlValue(model.Address) + "',");
            }
            if (model.Comment != null)
            {
                strCol.Append("Comment,");
                strVal.Append("'" + SqlValue(model.Comment) + "',");
            }
            if (model.SignOutTime != null)
            {
                strCol.Append("SignOutTime,");
                strVal.Append("'" + SqlValue(model.SignOutTime) + "',");
            }
            if (model.SignOutLongitude != null)
            {
                strCol.Append("SignOutLongitude,");
                strVal.Append("'" + SqlValue(model.SignOutLongitude) + "',");
            }
            if (model.SignOutLatitude != null)
            {
                strCol.Append("SignOutLatitude,");
                strVal.Append("'" + SqlValue(model.SignOutLatitude) + "',");
            }
            if (model.SignOutAccuracy != null)
            {
                strCol.Append("SignOutAccuracy,");
                strVal.Append("'" + SqlValue(model.SignOutAccuracy) + "',");
            }
            if (model.SignOutAddress != null)
            {
                strCol.Append("SignOutAddress,");
                strVal.Append("'" + SqlValue(model.SignOutAddress) + "',");
            }
            if (model.SignOutComment != null)
            {
                strCol.Append("SignOutComment,");
                strVal.Append("'" + SqlValue(model.SignOutComment) + "',");
            }
            if (model.Mileage != null)
            {
                strCol.Append("Mileage,");
                strVal.Append("'" + SqlValue(model.Mileage) + "',");
            }
            if (model.DayMileage != null)
            {
                strCol.Append("DayMileage,");
                strVal.Append("'" + SqlValue(model.DayMileage) + "',");
            }
            if (model.BetweenTime != null)
            {
                strCol.Append("BetweenTime,");
                strVal.Append("'" + SqlValue(model.BetweenTime) + "',");
            }
            if (model.LoadTime != null)
            {
                strCol.Append("LoadTime,");
                strVal.Append("'" + SqlValue(model.LoadTime) + "',");
            }

            strSql.AppendLine("insert into Belrator_UserSignData(");
            // Remove drops the trailing comma left by the last pair. If every property is null,
            // Length is 0 and Remove(-1) throws ArgumentOutOfRangeException.
            strSql.AppendLine(strCol.ToString().Remove(strCol.Length - 1));
            strSql.AppendLine(")");
            strSql.AppendLine(" values (");
            // The same trailing-comma trim is applied to the value list.
            strSql.AppendLine(strVal.ToString().Remove(strVal.Length - 1));
            strSql.AppendLine(")");
            // @@IDENTITY in the same batch returns the last identity value generated in the
            // session, which is taken as the new row's ID.
            strSql.AppendLine(";select @@IDENTITY");
            // GetSingle returns the first cell of the batch result.
            object obj = SQLDBManger.getDbHelper(DbName).GetSingle(strSql.ToString());

            if (obj == null)
            {
                // No value from the query gives 0.
                return 0;
            }
            else
            {
                // Otherwise the value is converted to int; for example a numeric 125 becomes 125.
                return Convert.ToInt32(obj);
            }

        }

        /// <summary>
        /// 获取常规签到距离
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DbName"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public string GetLoadTime(string EditionName, string DbName, Model.Belrator_UserSignData model)
        {
            // "0" is returned when there is no earlier type '1' sign-out on that day.
            string result = "0";
            // Looks for the latest sign-out among this user's type '1' records whose SignTime
            // falls on the date of model.SignTime.
            string sql = @"    select max(SignOutTime) SignOutTime   from Belrator_UserSignData where    SignType='1' and substring(SignTime,0,11)='" + Convert.ToDateTime(model.SignTime).ToString("yyyy-MM-dd") + "'   and LoginID='" + SqlValue(model.LoginID) + "'  ";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            // max() always returns one row, which holds NULL when nothing matches, so the
            // empty-text check decides rather than the row count.
            if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(dt.Rows[0]["SignOutTime"].ToString()))
            {
                // Result is the minutes from the last sign-out to the new sign time, possibly
                // fractional. A 09:30 sign-out and a 10:15 sign time give "45"; a 09:30:30
                // sign-out gives "44.5". The value is negative if the stored sign-out is later.
                result = Convert.ToDateTime(model.SignTime).Subtract(Convert.ToDateTime(dt.Rows[0]["SignOutTime"])).TotalMinutes.ToString();
            }
            return result;
        }
        /// <summary>
        /// 获取当前用户当天是否存在签到
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DbName"></param>
        /// <param name="Signing"></param>
        /// <returns></returns>
        public bool TodayExists(string EditionName, string DbName, Model.Belrator_UserSignData Signing)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine(@"select count(1) from Belrator_UserSignData");
            // Same ten-character prefix comparison as above, applied to SignTime instead of
            // SignOutTime.
            strSql.AppendLine(" where LoginID='" + SqlValue(Signing.LoginID) + "' and substring(SignTime,0,11)='" + Convert.ToDateTime(Signing.SignTime).ToString("yyyy-MM-dd") + "' " +
                "");
            return SQLDBManger.getDbHelper(DbName).GetCounts(strSql.ToString());
        }
        /// <summary>
        /// 获取里程
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DbName"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public string[] GetDistanceAndDayMileage(string EditionName, string DbName, Model.Belrator_UserSignData model)
        {
            // Both slots default to "0": slot 0 is the distance, slot 1 the running mileage.
            string[] result = new string[2];
            result[0] = "0";
            result[1] = "0";
            // The inner query finds this user's latest SignTime on the date of model.SignTime. The
            // outer query then reads the coordinates and Mileage of the row with exactly that
            // SignTime.
            string sql = @"  select  Longitude,Latitude,Mileage  from Belrator_UserSignData where LoginID='" + SqlValue(model.LoginID) + "' and SignTime=(  select max(SignTime)   from Belrator_UserSignData     where LoginID='" + SqlValue(model.LoginID) + "' and substring(SignTime,0,11)='" + Convert.ToDateTime(model.SignTime).ToString("yyyy-MM-dd") + "')  ";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            // If several rows share that SignTime, only the first one returned is used.
            if (dt.Rows.Count > 0)
            {

                // Distance from the previous point to the model's Latitude and Longitude, with
                // each point given latitude first. double.Parse throws when a stored coordinate is
                // empty or a model coordinate is null or not a number.
                result[0] = BasePhoneInterface.GetDistance(double.Parse(dt.Rows[0]["Latitude"].ToString()), double.Parse(dt.Rows[0]["Longitude"].ToString()), double.Parse(model.Latitude), double.Parse(model.Longitude)).ToString();
                // An empty Mileage is treated as 0; the change touches only the in-memory
                // DataTable, not the database.
                if (dt.Rows[0]["Mileage"].ToString() == "")
                {
                    dt.Rows[0]["Mileage"] = "0";
                }
                // Adds the new leg to the stored mileage: a stored 3.5 plus a distance of 1.2
                // gives "4.7".
                result[1] = (double.Parse(dt.Rows[0]["Mileage"].ToString()) + double.Parse(result[0])).ToString();

            }
            else
            {
                // With no earlier sign-in that day, both values stay zero, so the first sign-in
                // starts the day's mileage.
                result[0] = "0";
                result[1] = "0";
            }
            return result;
        }
        /// <summary>
        /// 获取签到间隔
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DbName"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public string GetBetweenTime(string EditionName, string DbName, Model.Belrator_UserSignData model)
        {
            string result = "0";
            // Latest SignTime for this user at this store, across every date and sign type.
            string sql = @"    select max(SignTime) SignTime   from Belrator_UserSignData where LoginID='" + SqlValue(model.LoginID) + "' and StoreID='" + SqlValue(model.BranchID) + "' ";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            // The aggregate always returns one row, possibly NULL, which is why the text is
            // checked for emptiness.
            if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(dt.Rows[0]["SignTime"].ToString()))
            {
                // Minutes from that sign-in to model.SignOutTime: a sign-in at 10:00 and a
                // sign-out at 11:30 give 90. A null SignOutTime converts to DateTime.MinValue,
                // giving a large negative value.
                TimeSpan ts1 = Convert.ToDateTime(model.SignOutTime).Subtract(Convert.ToDateTime(dt.Rows[0]["SignTime"]));
                result = ts1.TotalMinutes.ToString();
            }
            return result;
        }
        /// <summary>
        /// 修改结束签到
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DbName"></param>
        /// <param name="Signing"></param>
        /// <returns></returns>
        public bool UpdateBtypeUserSign(string EditionName, string DbName, Model.Belrator_UserSignData Signing)
        {
            bool result = false;
            StringBuilder strSql = new StringBuilder();
            // Only the row with the latest SignTime among type '0' rows for this user and store
            // dated today is updated. Today comes from the database clock, since
            // convert(char(10),...,120) yields yyyy-mm-dd, and the model's SignTime is not used.
            strSql.AppendLine(" update Belrator_UserSignData ");
            // Null properties are written as '' through SqlValue, overwriting any earlier values.
            strSql.AppendLine(" set SignOutTime='" + SqlValue(Signing.SignOutTime) + "',SignOutLongitude='" + SqlValue(Signing.SignOutLongitude) + "',SignOutLatitude='" + SqlValue(Signing.SignOutLatitude) + "',");
            strSql.AppendLine(" SignOutAccuracy='" + SqlValue(Signing.SignOutAccuracy) + "',SignOutAddress='" + SqlValue(Signing.SignOutAddress) + "',SignOutComment='" + SqlValue(Signing.SignOutComment) + "',");
            strSql.AppendLine(" Mileage='" + SqlValue(Signing.Mileage) + "',DayMileage='" + SqlValue(Signing.DayMileage) + "',BetweenTime='" + SqlValue(Signing.BetweenTime) + "'");
            // If no matching row exists, nothing is changed and the method returns false.
            strSql.AppendLine(" where LoginID='" + SqlValue(Signing.LoginID) + "' and StoreID='" + SqlValue(Signing.BranchID) + "' and signtype='0' and SignTime=( select  max(SignTime) from Belrator_UserSignData  where LoginID='" + SqlValue(Signing.LoginID) + "' and StoreID='" + SqlValue(Signing.BranchID) + "' and signtype='0' and convert(char(10),SignTime,120)=convert(char(10),GetDate(),120)  )");

            int cmdresult = SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql.ToString());
            // Returns true when ExecuteSql reports at least one affected row.
            if (cmdresult > 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }
        /// <summary>
        /// 根据类型获取签到记录
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetBaiduSignBySignType(ReqJsonGetBaiduSignBySignType json)
        {
            ResponseJson resInfo = new ResponseJson();
            try
            {
                // EditionName picks the implementation that runs the query.
                BasePhoneInterface phoneUtility = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                 
                // Filtering by date range, user and sign type is done inside the implementation.
                DataTable resUser = phoneUtility.GetBaiduSignBySignType(json.DbName, json.BeginDate, json.EndDate, json.UserID, json.SignType);
                List<ResBaiduSignBySignType> ResBaiduSignBySignTypeList = new List<ResBaiduSignBySignType>();
                foreach (DataRow dr in resUser.Rows)
                {
                    // Every row must contain all the named columns; a missing one throws
                    // ArgumentException and the whole call becomes the error response. LodeID is
                    // always returned empty.
                    ResBaiduSignBySignType item = new ResBaiduSignBySignType()
                    {
                        UserID = dr["LoginID"].ToString(),
                        UserName = dr["LoginName"].ToString(),
                        SignType = dr["SignType"].ToString(),
                        LodeID = "",
                        BranchID = dr["StoreID"].ToString(),
                        BranchName = dr["StoreName"].ToString(),
                        DeviceID = dr["DeviceID"].ToString(),
                        SignTime = dr["SignTime"].ToString(),
                        Longitude = dr["Longitude"].ToString(),
                        Latitude = dr["Latitude"].ToString(),
                        Accuracy = dr["Accuracy"].ToString(),
                        Address = dr["Address"].ToString(),
                        SignOutTime = dr["SignOutTime"].ToString(),
                        SignOutAddress = dr["SignOutAddress"].ToString(),
                        Mileage = dr["Mileage"].ToString(),
                        DayMileage = dr["DayMileage"].ToString(),
                        BetweenTime = dr["BetweenTime"].ToString(),
                        LoadTime = dr["LoadTime"].ToString(),
                        Comment = dr["Comment"].ToString()
                    };
                    ResBaiduSignBySignTypeList.Add(item);
                }
                // The mapped list becomes the success payload of the response.
                resInfo.ToResJsonObj(ResBaiduSignBySignTypeList);
            }
            catch (Exception ex)
            {
                // On failure the response carries the exception message plus a fixed failure text.
                resInfo.ToResJsonObj(ex.Message, "获取失败");
            }
            return resInfo;
        }
        /// <summary>
        /// 根据日期查询员工签到列表
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetUserSignDataUserList(ReqJsonGetUserSignDataUserList json)
        {
            ResponseJson resInfo = new ResponseJson();
            try
            {
              
                BasePhoneInterface phoneUtility = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

                // The DataTable is passed into the response as returned, with no column mapping.
                DataTable resUser = phoneUtility.GetUserSignDataUserList(json.DbName, json.SignDate, json.LoginID, json.SignType);
                resInfo.ToResJsonObj(resUser);
            }
            catch (Exception ex)
            {
                // Unlike GetBaiduSignBySignType, the error response here carries only the
                // exception message.
                resInfo.ToResJsonObj(ex.Message);
            }
            return resInfo;
        }

        /// <summary>
        /// 此方法用来获取当前用户的属性用户列表
        /// </summary>
        /// <returns></returns>
        public ResponseJson GetJurisdictionalUserList(ReqBaseJson json)
        {
            ResponseJson resInfo = new ResponseJson();
            try
            {
              
                BasePhoneInterface phoneUtility = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

                // The whole request object is handed on, so the implementation reads whatever
                // fields it needs.
                DataTable resUser = phoneUtility.GetJurisdictionalUserList(json);
                resInfo.ToResJsonObj(resUser);
            }
            catch (Exception ex)
            {
                // Failures surface as the exception message in the response.
                resInfo.ToResJsonObj(ex.Message);
            }
            return resInfo;
        }

        #region 对象实体
        /// <summary>
        /// 签到记录
        /// </summary>
        public class ResBaiduSignBySignType
        {
            /// <summary>
            /// One item in GetBaiduSignBySignType's response. Each property holds the ToString text
            /// of a column, with UserName taken from LoginName and BranchName from StoreName.
            /// </summary>
            public string UserID { get; set; }
            public string SignType { get; set; }
            public string LodeID { get; set; }
            public string BranchID { get; set; }
            public string BranchName { get; set; }
            public string DeviceID { get; set; }
            public string SignTime { get; set; }
            public string Longitude { get; set; }
            public string Latitude { get; set; }
            public string Accuracy { get; set; }
            public string Address { get; set; }
            public string SignOutTime { get; set; }
            public string SignOutAddress { get; set; }
            public string Mileage { get; set; }
            public string DayMileage { get; set; }
            public string BetweenTime { get; set; }
            public string LoadTime { get; set; }
            public string Comment { get; set; }
            public string UserName { get; set; }
        }
        #endregion

    }
}
