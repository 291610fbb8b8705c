/*
 * Builds the home page for the logged-in user and answers permission checks. Default loads four
 * permission groups for LoginId, each filtered by a TeamID and ordered by SortNum. It adds the
 * user name, edition, database name, a system display name read by ZTCode from the
 * RalmevelSystemData database, and a version string from GetVersion. It uploads the user portrayal
 * before returning the view. Permissions asks an edition-specific interface for a count and maps
 * it to "yes" or "no".
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Data;
using DBUtility;

namespace EVTAVIA.Controllers
{
    /*
     * 功	能：控制器-->首页
     * 类	名：HomeController
     */
    public class HomeController : BaseController
    {
        //
        // GET: /Home/

        /// <summary>
        /// 我的工作
        /// </summary>
        /// <returns></returns>
        public ViewResult Default()
        {
            DbHelperSQL sqlhelper = DBUtility.DBManager.SQLDBManger.getDbHelper(DBName);//定义一个SqlHelper对象
            // The four queries differ only in TeamID (…00001 to …00004) and the ViewBag key they
            // fill. Each keeps rows where Main='1' for the current LoginID, with the login escaped
            // by SqlEscape.
            ViewBag.UserSet = sqlhelper.QueryTable("SELECT Wum.LimitID LimitType,Wum.LimitName FROM dbo.Belrator_UserLimitMain wul\r\n                                                                            INNER JOIN Belrator_UserLimitModel Wum ON wul.LimitID = Wum.LimitID\r\n                                                                            WHERE   LoginID='" + SqlEscape(LoginId) + "' AND Main='1'  AND  wum.TeamID='000010000100001'\r\n                                                                       ORDER BY Wum.SortNum");
            ViewBag.DataSelect = sqlhelper.QueryTable("SELECT  Wum.LimitID LimitType,Wum.LimitName FROM dbo.Belrator_UserLimitMain wul\r\n                                                                             INNER JOIN Belrator_UserLimitModel Wum ON wul.LimitID = Wum.LimitID\r\n                                                                             WHERE   LoginID='" + SqlEscape(LoginId) + "' AND Main='1' AND  TeamID='000010000100002'\r\n                                                                         ORDER BY Wum.SortNum");
            ViewBag.WeChatSet = sqlhelper.QueryTable("SELECT Wum.LimitID LimitType,Wum.LimitName FROM dbo.Belrator_UserLimitMain wul\r\n                                                                                 INNER JOIN Belrator_UserLimitModel Wum ON wul.LimitID = Wum.LimitID \r\n                                                                                WHERE    LoginID='" + SqlEscape(LoginId) + "' AND Main='1' AND TeamID='000010000100003'\r\n                                                                           ORDER BY Wum.SortNum");
            ViewBag.RegSet = sqlhelper.QueryTable("SELECT Wum.LimitID LimitType,Wum.LimitName FROM dbo.Belrator_UserLimitMain wul\r\n                                                                                INNER JOIN Belrator_UserLimitModel Wum ON wul.LimitID = Wum.LimitID \r\n                                                                                WHERE   LoginID='" + SqlEscape(LoginId) + "' AND Main='1' AND TeamID='000010000100004'\r\n                                                                         ORDER BY Wum.SortNum");
             ViewData["Year"] = DateTime.Now.ToString("yyyy");
            
            ViewBag.LoginName = LoginName;//员工姓名
            ViewBag.EditName = EditionName;//区分封装版本号
            ViewBag.DBName = DBName;//当前使用的数据库名称
            // Reads from the RalmevelSystemData database instead of DBName, matching on the
            // current ZTCode.
            ViewBag.ShowEditionName = DBUtility.DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").GetFirstCell(string.Format("select ZTName from Belrator_ZT where ZTCode='{0}'", SqlEscape(ZTCode))).ToString();//显示使用系统名称
            try
            {
                // Any failure while reading the version falls back to the fixed text "7.6", so the
                // page still renders.
                ViewBag.GyVersion = GetVersion();
            }
            catch (Exception)
            {
                ViewBag.GyVersion = "7.6";
            }
            ViewBag.WLTVERSION = "WLTGY";
            //上传用户画像
            UserPortrayal.UpLoadUserPortrayal(DBName);
            return View();//加载视图
        }

        /// <summary>
        /// 获取系统版本
        /// </summary>
        /// <returns></returns>
        /// 
        public string GetVersion()
        {
            DataTable dt = DBUtility.DBManager.SQLDBManger.getDbHelper(DBName).QueryTable("SELECT TypeValues FROM  dbo.Belrator_Sysdata WHERE TypeName='SerEdition'");

            DataTable dt2 = DBUtility.DBManager.SQLDBManger.getDbHelper(DBName).QueryTable("SELECT TypeValues FROM  dbo.Belrator_Sysdata WHERE TypeName='SerVer'");
            // Returns an empty string unless the SerEdition query returns a row.
            if (dt.Rows.Count > 0 && dt != null)
            {
                if (dt2.Rows.Count > 0 && dt != null)
                {
                    // SerVer comes first, then SerEdition: values "7.6" and "X" give
                    // "当前版本号：7.6~X".
                    return "当前版本号：" + dt2.Rows[0][0].ToString() + "~" + dt.Rows[0][0].ToString();
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// wap首页页面
        /// </summary>
        /// <returns></returns>
        public ActionResult HomePage()
        {
            return View();
        }

        /// <summary>
        /// 多类型权限
        /// </summary>
        /// <param name="limit">权限类型</param>
        /// <returns></returns>
        public string Permissions(string limit)
        {
            // The interface object is picked from EditionName; the limit, login and database are
            // passed through to it.
            int u = DBUtility.WEBEditionName.WEBEditionNameManger.GetPhoneInterfaceVersion(EditionName).Permissions(limit, LoginId, DBName);
            // Only a positive count grants access; zero or a negative value returns "no".
            if (u > 0)
            {
                return "yes";
            }
            else
            {
                return "no";
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubles each single quote, for example a'b becomes a''b; null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
