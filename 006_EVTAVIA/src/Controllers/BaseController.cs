/*
 * Gives each logged-in controller the operator's identity from the forms-authentication ticket,
 * and sends requests without a ticket to the login page. The ticket's Name is split on commas, and
 * each property reads its part by position. LoginId comes from UserData instead.
 */
using System.Web.Mvc;
using System.Web.Security;

namespace EVTAVIA.Controllers
{
    /// <summary>
    /// 登录后页面的基类：登录信息取自 Login/FormsAuthen 写入的票据
    /// （Name = "name,editionName,dBName,ztcode,,systype"，密码位留空；UserData = LoginID）
    /// </summary>
    public class BaseController : Controller
    {
        private FormsAuthenticationTicket Ticket
        {
            // Gives null when the principal is not a FormsIdentity, and the redirect check and
            // every property below treat that as not logged in.
            get { return User != null && User.Identity is FormsIdentity ? ((FormsIdentity)User.Identity).Ticket : null; }
        }

        private string TicketPart(int index)
        {
            // A missing ticket or a short Name gives null instead of throwing: "Ann,FZNetII66"
            // gives null for index 2.
            string[] parts = Ticket == null ? new string[0] : Ticket.Name.Split(',');
            return parts.Length > index ? parts[index] : null;
        }

        /// <summary>
        /// 操作员ID
        /// </summary>
        public string LoginId { get { return Ticket == null ? null : Ticket.UserData; } }

        /// <summary>
        /// 操作员名称
        /// </summary>
        public string LoginName { get { return TicketPart(0); } }

        /// <summary>
        /// 版本名称
        /// </summary>
        public string EditionName { get { return TicketPart(1); } }

        /// <summary>
        /// 账套数据库名称
        /// </summary>
        public string DBName { get { return TicketPart(2); } }

        /// <summary>
        /// 账套编号
        /// </summary>
        public string ZTCode { get { return TicketPart(3); } }

        /// <summary>
        /// 未登录时转到登录页
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (Ticket == null)
            {
                // Setting Result skips the action entirely, so actions run only when a ticket is
                // present.
                filterContext.Result = RedirectToAction("Default", "Login");
                return;
            }
            base.OnActionExecuting(filterContext);
        }
    }
}
