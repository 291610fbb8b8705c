/*
 * Thin business layer for device registration and for submitting scanned phone data. Both methods
 * forward their arguments unchanged to one shared data-access instance and return its result.
 */
using DBUtility;
using Model;
using Newtonsoft.Json;
using Model.JsonClass;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    /// <summary>
    /// 描述：手机接口登录业务处理类
    /// </summary>
    public class NEWBelrator_Data
    {
        /// <summary>
        /// Created once per object and reused by both methods; readonly, so it is never replaced.
        /// </summary>
        private readonly DBUtility.PhoneInterface.NEWBelrator_Data dal = new DBUtility.PhoneInterface .NEWBelrator_Data();

        /// <summary>
        /// 点击登录按钮执行注册码和用户的操作  
        /// </summary>
        /// <param name="DeviceID"></param>
        /// <param name="LoginID"></param>
        /// <param name="LoginName"></param>
        /// <returns></returns>
        public string Register(string DbName, string DeviceID, string LoginID, string LoginName)
        {
            return dal.Register(DbName, DeviceID, LoginID, LoginName);
        }

        /// <summary>
        /// 对扫描到的手机数据之间进行操作
        /// </summary>
        /// <param name="json"></param>
        public bool SubmitPhoneInfo(ReqJsonSubmitPhoneInfo json)
        {
            return dal.SubmitPhoneInfo(json);
        }
    }
}
