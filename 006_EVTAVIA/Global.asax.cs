using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using EVTAVIA.App_Start;

namespace EVTAVIA
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            //用户行为记录（每个结果执行后）
            GlobalFilters.Filters.Add(new UserPortrayalFilterAttribute());
            //路由：Login、Home、GUOYI、IPAD、Uploader；AndroidWebSevice.asmx 等现有文件不经路由
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // The site root and any URL without a controller fall back to Login/Default. The id
            // segment can be left out.
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Login", action = "Default", id = UrlParameter.Optional });
        }
    }
}
