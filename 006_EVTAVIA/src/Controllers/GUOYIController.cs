/*
 * Backs the iPad permission settings page and the two actions that save it, all working against
 * the database named by DBName. IpadUserSet reads on/off switches from BELRATOR_SYSDATA, decimal
 * digit counts from numberconfig and the price priority list into ViewBag for the view.
 * SaveRowAlertUserConfiguration updates one named switch. PriceOrder renumbers the price
 * priorities from a posted JSON array. Both save actions build SQL text by concatenation, pass
 * string inputs through SqlEscape, and reply with plain text: "OK", "ERROR" or the exception
 * message.
 */
using DBUtility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Data.SqlClient;

namespace EVTAVIA.Controllers
{
    public class GUOYIController : BaseController
    {
        /// <summary>
        /// iPad权限设置界面
        /// </summary>
        /// <returns></returns>
        public ViewResult IpadUserSet()
        {
           
            DbHelperSQL sqlhelper = DBUtility.DBManager.SQLDBManger.getDbHelper(DBName);
            ViewBag.UserPower = sqlhelper.GetFirstCell("SELECT TypeValues FROM BELRATOR_SYSDATA WHERE TYPENAME='UserPower'");//允许销售人员修改销售价标准（ON：开启，OFF：关闭）
            ViewBag.RetailNotPay = sqlhelper.GetFirstCell("SELECT TypeValues FROM BELRATOR_SYSDATA WHERE TYPENAME='RetailNotPay'");//在开启限制零售限制的情况下零售开单不扣除限额（ON：开启，OFF：关闭）
            ViewBag.QtyPoint = sqlhelper.GetFirstCell("SELECT digits FROM dbo.numberconfig WHERE typename='qty'");//数量小数点
            ViewBag.PricePoint = sqlhelper.GetFirstCell("SELECT digits FROM dbo.numberconfig WHERE typename='price'");//单价小数点
            ViewBag.DiscountPoint = sqlhelper.GetFirstCell("SELECT digits FROM dbo.numberconfig WHERE typename='discount'");//折扣小数点
            ViewBag.TotalPoint = sqlhelper.GetFirstCell("SELECT digits FROM dbo.numberconfig WHERE typename='total'");//金额小数点
            // Ordered by SORT so the view lists prices in their current priority order, the same
            // order PriceOrder writes.
            ViewBag.price = sqlhelper.QueryTable("SELECT NUM,PRICEKEY,PRICENAME,SORT FROM BELRATOR_PRICEPRIORITY ORDER BY SORT");//价格优先级
            return View();
        }
        /// <summary>
        /// 保存ipad权限设置
        /// </summary>
        /// <returns></returns>
        public ActionResult SaveRowAlertUserConfiguration()
        {
            try
            {
                // The timestamp is concatenated into the format string before string.Format runs;
                // it holds no braces, so only {0} and {1} are filled. SqlEscape turns a value such
                // as O'Brien into O''Brien.
                string sql = string.Format("UPDATE BELRATOR_SYSDATA SET TYPEVALUES='{0}',XIWAMAXTIME='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE TYPENAME='{1}'", SqlEscape(Request["typevalues"]), SqlEscape(Request["typename"]));
                // Gives "OK" only when at least one row has the given TYPENAME, so an unknown name
                // yields "ERROR" rather than inserting a row.
                if (DBUtility.DBManager.SQLDBManger.getDbHelper(DBName).ExecuteNonQuery(sql) > 0)
                {
                    return Content("OK");
                }
                else
                {
                    return Content("ERROR");
                }
            }
            catch (Exception ex)
            {
                // Errors go back to the client as the response text instead of as an HTTP error
                // status.
                return Content(ex.Message);

            }
        }
        /// <summary>
        /// 修改价格优先级
        /// </summary>
        /// <returns></returns>
        public ActionResult PriceOrder()
        {
            try
            {
                StreamReader sr = new StreamReader(Request.InputStream);
                string strData = sr.ReadToEnd();
                // Expects a body such as {"data":["KEY1","KEY2"]}; a body that is not a JSON
                // object fails the cast and lands in the catch below.
                JObject ja = (JObject)JsonConvert.DeserializeObject(strData);
                StringBuilder str = new StringBuilder();
                // Positions start at 1 and follow array order: ["B","A"] sets B to SORT 1 and A to
                // SORT 2.
                int sort = 1;
                foreach (var item in ja["data"])
                {
                    str.Append("UPDATE BELRATOR_PRICEPRIORITY SET SORT='" + sort + "' WHERE PRICEKEY='" + SqlEscape(item.ToString()) + "';");
                    sort++;
                }
                // Every UPDATE is sent as one batch, and any positive affected count reports "OK".
                if (DBUtility.DBManager.SQLDBManger.getDbHelper(DBName).ExecuteNonQuery(str.ToString()) > 0)
                {

                    return Content("OK");
                }
                else
                {
                    return Content("ERROR");
                }
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubles each single quote; null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
