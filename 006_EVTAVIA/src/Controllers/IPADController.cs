/*
 * Signs in a tablet client from request fields, then redirects to an action on the GUOYI
 * controller named by the request's ViewUrl field. Login looks up the account set by its code to
 * get the edition name and database. It asks the edition-specific phone interface to check the
 * user, and on a match calls FormsAuthen to add the forms-authentication cookie. The redirect
 * happens whether or not sign-in succeeded.
 */
using BLL;
using DBUtility;
using DBUtility.WEBEditionName;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Model;
using Newtonsoft.Json;
using DBUtility.DBManager;
namespace EVTAVIA.Controllers
{
    public class IPADController : Controller
    {
        public ActionResult Login()
        {
            // Missing request fields become empty strings, so FilterVal is never given null.
            string username = LoginController.FilterVal(Request["LoginName"] ?? string.Empty);
            string ztcode = LoginController.FilterVal(Request["ZtCode"] ?? string.Empty);
            string password = LoginController.FilterVal(Request["PassWord"] ?? string.Empty);
            string editionName = string.Empty;
            string sqldatabase = string.Empty;
            DataTable dt = new NewLoginBLL().GetZTInfoWithZTCode(ztcode);
            foreach (DataRow row in dt.Rows)
            {
                // Rows are matched on the trimmed code. If no row matches, editionName and
                // sqldatabase stay empty and are passed to the login call as they are.
                if (row["ZTCode"].ToString().Trim() == ztcode.Trim())
                {
                    editionName = LoginController.FilterVal(row["EditionName"].ToString().Trim());
                    sqldatabase = LoginController.FilterVal(row["SqlDatatBase"].ToString().Trim());
                    break;
                }
            }
            DataTable dtlogin = WEBEditionNameManger.GetPhoneInterfaceVersion(editionName).Login(username, password, sqldatabase);
            if (dtlogin != null && dtlogin.Rows.Count > 0)
            {
                string id = dtlogin.Rows[0]["LoginID"].ToString();
                FormsAuthen(id, username, editionName, sqldatabase, ztcode, password, dtlogin.Rows[0]["SysType"].ToString());
            }
         
            return RedirectToAction(Request["ViewUrl"], "GUOYI");
        }



        /// <summary>
        /// COOKIE
        /// </summary>
        public void FormsAuthen(string id, string name, string editionName, string dBName, string ztcode, string pwd, string systype)
        {
            // ASP.NET Forms验证
            bool createPersistentCookie = false;
            // loginData only becomes the ticket name, because the ticket is rebuilt below with the
            // login id as its user data. The empty fifth field takes the password's place.
            string loginData = name + "," + editionName + "," + dBName + "," + ztcode + ",," + systype;//密码不写入票据

            //保存在COOKIE
            var cookie = FormsAuthentication.GetAuthCookie(loginData,
                                                           createPersistentCookie);
            FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(cookie.Value);

            // Copies every field of the ticket issued by GetAuthCookie except its user data, which
            // becomes the login id. For example, the name "a,Std,Db1,001,,1" is kept and the user
            // data becomes "17".
            FormsAuthenticationTicket newTicket =
                    new FormsAuthenticationTicket(ticket.Version, //版本号, 和传入的Ticket 相同
                        ticket.Name, //与用户相关的信息，和传入的Ticket 相同 (用户名)
                        ticket.IssueDate, //和传入的Ticket 相同
                        ticket.Expiration, //和传入的Ticket 相同
                        ticket.IsPersistent, //和传入的Ticket 相同 是否长久化
                        id);//用户数据
            cookie.Value = FormsAuthentication.Encrypt(newTicket);
            Response.Cookies.Add(cookie);
        }
    }
}
