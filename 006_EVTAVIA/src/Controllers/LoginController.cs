/*
 * Serves the web sign-in page, its JSON login endpoint and sign-out. Default chooses which account
 * sets to list by comparing the application's root folder name with the site's root folder name.
 * It passes the result to the view both as a table and as JSON. GetLogin cleans its arguments with
 * FilterVal, resolves the edition and database from the account-set code, and checks the user
 * through the edition-specific interface. On success it issues the forms-authentication cookie
 * through FormsAuthen. Cancellation signs out, ends the session and replaces the cookie with an
 * expired one, then returns to Default.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using DBUtility;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
 
using BLL;
using Model;
using Newtonsoft.Json;
using DBUtility.DBManager;
using DBUtility.WEBEditionName;

namespace EVTAVIA.Controllers
{
    public class LoginController : Controller
    {
        //
        // GET: /Login/
        public string username = "";
        public string zt = "";
        public ViewResult Default()
        {
            ViewBag.GyVersion = "v7.6~2021-11-11";
            //判断当前路径是否合法（根据文件夹）
            DataTable dt = new DataTable();
            //根据上面两个值，到指定的账套库中查过相关数据
            string rootPah = HttpContext.Server.MapPath("~/").TrimEnd('\\');
            // MapPath("~/") resolves the application root and MapPath("/") the site root. Trimming
            // the trailing backslash makes the last path segment the folder name. For example,
            // "D:\web\Shop" and "D:\web" give rootName "Shop" and bolName "web".
            string sitePath = HttpContext.Server.MapPath("/").TrimEnd('\\');
            int rootLast = rootPah.LastIndexOf("\\");
            int bolDirectory = sitePath.LastIndexOf("\\");
            string rootName = rootPah.Substring(rootLast + 1);
            string bolName = sitePath.Substring(bolDirectory + 1);

            // This check runs first: a root folder name containing this text lists account sets
            // with an empty filter.
            if (rootName.Contains("管家婆物联通"))
            {
                dt = new NewLoginBLL().GetZTInfo("");
            }
            else
            {
                //根据IIS当前网页路径文件夹获取匹配相关数据数据
                if (rootName.ToUpper().Trim() != bolName.ToUpper().Trim())
                {
                    dt = new NewLoginBLL().GetZTInfo(rootName);
                }
                else
                {
                    dt = new NewLoginBLL().GetZTInfo("");
                }
            }

            ViewBag.WLTVERSION = "WLTGY";
            ViewBag.dt = dt;
            ViewBag.ZtList = JsonConvert.SerializeObject(dt);

            return View();
        }
        /// <summary>
        /// Runs two queries against the Belrator_Sysdata table of the database chosen by name, one
        /// for the edition and one for the version. It joins the results as version, then "~", then
        /// edition, after a label. For example, SerVer "7.6" and SerEdition "Pro" give the label
        /// followed by "7.6~Pro". It returns an empty string when either query has no rows.
        /// </summary>
        public string GetVersion(string name)
        {
            //在账套名称中查询数据库当前版本
            DataTable dtedition = SQLDBManger.getDbHelper(name).QueryTable("SELECT TypeValues FROM  dbo.Belrator_Sysdata WHERE TypeName='SerEdition'");
            DataTable dtversion = SQLDBManger.getDbHelper(name).QueryTable("SELECT TypeValues FROM  dbo.Belrator_Sysdata WHERE TypeName='SerVer'");
            if (dtedition.Rows.Count > 0 && dtedition != null && dtversion.Rows.Count > 0 && dtedition != null)
            {
                return "当前版本号：" + dtversion.Rows[0][0].ToString() + "~" + dtedition.Rows[0][0].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 登录方法
        /// </summary>
        public ActionResult GetLogin(string zt, string ztcode, string username, string password)
        {
            // Every argument, the password included, is filtered before use, so the password is
            // checked in its filtered form.
            zt = FilterVal(zt); username = FilterVal(username); ztcode = FilterVal(ztcode); password = FilterVal(password);
            //执行登录操作
            string editionName = string.Empty;
            string sqldatabase = string.Empty;
            DataTable dt = new NewLoginBLL().GetZTInfoWithZTCode(ztcode);
            foreach (DataRow row in dt.Rows)
            {
                if (row["ZTCode"].ToString().Trim() == ztcode.Trim())
                {
                    editionName = FilterVal(row["EditionName"].ToString().Trim());
                    sqldatabase = FilterVal(row["SqlDatatBase"].ToString().Trim());
                    break;
                }
            }
            AjaxResult ajax = new AjaxResult();
            DataTable dtlogin = WEBEditionNameManger.GetPhoneInterfaceVersion(editionName).Login(username, password, sqldatabase);
            if (dtlogin.Rows.Count > 0)
            {
                //记录其他信息
                string id = dtlogin.Rows[0]["LoginID"].ToString();
                // Code 0 with Result true means success, and Code 1 with Result false means
                // failure. The client reads these from the serialized AjaxResult.
                ajax.Code = 0;
                ajax.Result = true;
                ajax.Message = "登录成功";
                FormsAuthen(id, username, editionName, sqldatabase, ztcode, password, dtlogin.Rows.Count >= 1 ? dtlogin.Rows[0]["SysType"].ToString() : "1");
            }
            else
            {
                ajax.Code = 1;
                ajax.Result = false;
                ajax.Message = "用户名或密码错误！";
            }
            // The result is serialized with Newtonsoft and returned as plain content.
            return Content(JsonConvert.SerializeObject(ajax));
        }

        /// <summary>
        /// 防止sql注入
        /// </summary>
        public static string FilterVal(String Val)
        {

            // The replacements run in the order written. Single quotes and "--" are removed, and
            // characters such as ;, @, =, +, *, #, % and $ become full-width forms. &, < and >
            // become HTML entities. & is handled first, so the entities made for < and > are not
            // escaped again: "a'<b" becomes "a&lt;b". A null argument throws on the first Replace.
            String InString = Val;

            InString = InString.Replace("'", "");

            InString = InString.Replace("--", "");

            InString = InString.Replace(";", "；");

            InString = InString.Replace(",", ",");

            InString = InString.Replace("?", "?");

            InString = InString.Replace("(", "(");

            InString = InString.Replace(")", ")");

            InString = InString.Replace("@", "＠");

            InString = InString.Replace("=", "＝");

            InString = InString.Replace("+", "＋");

            InString = InString.Replace("*", "＊");

            InString = InString.Replace("#", "＃");

            InString = InString.Replace("%", "％");

            InString = InString.Replace("$", "￥");

            InString = InString.Replace("&", "&amp;");

            InString = InString.Replace("<", "&lt;");

            InString = InString.Replace(">", "&gt;");

            return InString;

        }

        /// <summary>
        /// COOKIE
        /// </summary>
        public void FormsAuthen(string id, string name, string editionName, string dBName, string ztcode, string pwd, string systype)
        {
            // ASP.NET Forms验证
            bool createPersistentCookie = false;
            // Uses the same ticket layout as the tablet login: the comma-joined values are the
            // ticket name and the login id is its user data.
            string loginData = name + "," + editionName + "," + dBName + "," + ztcode + ",," + systype;//密码不写入票据
            //保存在COOKIE
            var cookie = FormsAuthentication.GetAuthCookie(loginData,
                                                           createPersistentCookie);
            FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(cookie.Value);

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
        /// <summary>
        /// 注销登录(清除授权)
        /// </summary>
        public ActionResult Cancellation()
        {
            FormsAuthentication.SignOut();
            Session.Abandon();

            //清除COKIE
            HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, "");
            // An empty forms cookie dated a year in the past makes the browser discard the stored
            // one, in addition to what SignOut does.
            cookie.Expires = DateTime.Now.AddYears(-1);
            Response.Cookies.Add(cookie);
            return RedirectToAction("Default");
        }
    }
}
