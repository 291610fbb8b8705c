/*
 * Stores and looks up device tokens in the Belrator_DevicePigeon table. ExistsPigeon counts rows
 * for a token, UpdatePigeon rewrites the login and device ID stored against an existing token, and
 * AddPigeon inserts a new row. Each method builds its SQL text by joining request values, with
 * single quotes doubled by EscapeSql, and runs it on the helper picked by the request's DbName.
 * The methods share no state, so the caller decides the order of calls.
 */
using System;
using Model.JsonClass;

namespace BLL.Interface
{
    public class Pigeon
    {
        //判断设备等ID是否存在
        public bool ExistsPigeon(ReqJsonPigeon json)
        {
            string strSql = "SELECT COUNT(1) FROM Belrator_DevicePigeon WHERE DeviceToken='" + EscapeSql(json.DeviceToken) + "'";
            return DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName).Exists(strSql);
        }

        //修改旧的IOS设备BDToken
        public ResponseJson UpdatePigeon(ReqJsonPigeon json)
        {
            ResponseJson res = new ResponseJson();
            // The token is the match key, so only rows already holding this token change. Success
            // is "1" when at least one row was updated and "0" when none matched.
            string strSql = "UPDATE Belrator_DevicePigeon SET LoginID='" + EscapeSql(json.LoginID) + "',IMIE='" + EscapeSql(json.DeviceID) + "' WHERE DeviceToken='" + EscapeSql(json.DeviceToken) + "'";
            int rowsAffected = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName).ExecuteSql(strSql);

            if (rowsAffected > 0)
            {
                res.Success = "1";
            }
            else
            {
                res.Success = "0";              
            }
            return res;
        }

        //绑定IOS设备BDToken
        public ResponseJson AddPigeon(ReqJsonPigeon json)
        {
            ResponseJson res = new ResponseJson();
            string strSql = string.Format(@"INSERT INTO dbo.Belrator_DevicePigeon (IMIE,DeviceToken,LoginID)
                                                                 VALUES  ('{0}','{1}','{2}')", EscapeSql(json.DeviceID), EscapeSql(json.DeviceToken), EscapeSql(json.LoginID));
            // This method does not check whether the token already exists, and Success reflects
            // only the affected row count.
            int rowsAffected = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName).ExecuteSql(strSql);
            if (rowsAffected > 0)
            {
                res.Success = "1";
            }
            else
            {
                res.Success = "0";
            }
            return res;
        }

        //转义SQL字符串中的单引号
        private static string EscapeSql(string value)
        {
            // Doubling each quote (ab'c becomes ab''c) keeps the value inside its quoted SQL
            // literal. Null stays null, which string concatenation and string.Format then render
            // as an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
