/*
 * An MVC action filter that, after an action's result has executed, turns the request's controller
 * and action route into a fixed tracking key and, when a key matches, passes it with the
 * controller's DBName value to UserPortrayal.UpLoadUserPortrayal. OnResultExecuted runs the base
 * handler first and then the private upload method. Any exception from route lookup, reflection or
 * the upload is swallowed, so the reporting never changes the outcome of the request.
 */
using DBUtility;
using Model;
using Newtonsoft.Json;
using System;
using System.Web;
using System.Web.Mvc;

namespace EVTAVIA.App_Start
{
    /// <summary>
    /// 用户行为刷新拦截器
    /// </summary>
    public class UserPortrayalFilterAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Runs once the result has executed, so the response itself is not held up by any tracking
        /// logic.
        /// </summary>
        public override void OnResultExecuted(ResultExecutedContext filterContext)
        {
            base.OnResultExecuted(filterContext);
            UpLoadUserPortrayal(filterContext);
        }

        private void UpLoadUserPortrayal(ResultExecutedContext filterContext)
        {
            // If RouteData has no controller or action value, or the controller type has no DBName
            // property, the ToString and GetValue calls below throw and the catch ends the method
            // quietly with nothing uploaded.
            try
            {
                //为了避免影响业务影响分支都进行了TryCatch

                //路由获取
                var filterUrl = filterContext.RouteData.Values["controller"].ToString() + "/" + filterContext.RouteData.Values["action"].ToString();
                //获取当前客户号
                var context = filterContext.Controller.GetType().GetProperty("DBName").GetValue(filterContext.Controller, null).ToString();
                // The switch compares the joined route text case-sensitively; for example, a
                // request routed to DataQuery/PunchList gives "DataQuery/PunchList" and the key
                // "WLTGY_Server_Main_AttenceDetail", while "dataquery/punchlist" matches no case.
                string userPortrayal = string.Empty;
                //判断当前路由，是做出对应对应的处理
                switch (filterUrl)
                {
                    //用户管理
                    case "RALMEVELManage/UserConfiguration":
                        userPortrayal = "WLTGY_Server_Main_UserConfig";
                        break;
                    //权限设置
                    case "RALMEVELManage/GetUserRightsList":
                        userPortrayal = "WLTGY_Server_Main_UserLimit";
                        break;
                    //流媒体严选
                    case "RALMEVELManage/CommodityInformation":
                        userPortrayal = "WLTGY_Server_Main_PTypeInfo";
                        break;
                    //二维码统计
                    case "RALMEVELManage/QRCode":
                        userPortrayal = "WLTGY_Server_Main_QRCodeUrl";
                        break;
                    //照片管理
                    case "DataQuery/PhotoSummary":
                        userPortrayal = "WLTGY_Server_Main_PhotoManager";
                        break;
                    //照片明细
                    case "DataQuery/PhotoQuery":
                        userPortrayal = "WLTGY_Server_Main_PhotoQuery";
                        break;
                    //考勤设置
                    case "RALMEVELManage/AttendanceGroupSetting":
                        userPortrayal = "WLTGY_Server_Main_Attence";
                        break;
                    //打卡明细
                    case "DataQuery/PunchList":
                        userPortrayal = "WLTGY_Server_Main_AttenceDetail";
                        break;
                    //考勤统计
                    case "DataQuery/AttendanceStatistics":
                        userPortrayal = "WLTGY_Server_Main_SignCount";
                        break;
                    //考勤明细
                    case "DataQuery/AttendanceList":
                        userPortrayal = "WLTGY_Server_Main_SignDetail";
                        break;
                    //助手设置
                    case "WeChatAssistant/V_ConnConfiguration":
                        userPortrayal = "WLTGY_Server_Main_SqlServerSet";
                        break;
                    //小程序客户管理
                    case "WeChatAssistant/V_MiniProgram":
                        userPortrayal = "WLTGY_Server_Main_WeChatMiniProgramUser";
                        break;
                    //公众号客户管理
                    case "WeChatAssistant/V_Subscription":
                        userPortrayal = "WLTGY_Server_Main_WeChatServiceUser";
                        break;
                    // Routes not listed leave the key empty, so they are never reported.
                    default:
                        break;
                }
                //为空不做处理，不为空，记录对应的行为
                if (!String.IsNullOrWhiteSpace(userPortrayal))
                {
                    // The value read from the controller's DBName property is passed as the second
                    // argument alongside the key.
                    UserPortrayal.UpLoadUserPortrayal(userPortrayal, context);
                }
                return;

            }
            catch (Exception)
            {
                //不处理，避免影响业务
            }
        }
    }
}
