/*
 * Virtual-account counterpart of device registration and phone data submission. Each call adds the
 * virtual account name and forwards everything to a single data-access instance, returning its
 * result unchanged.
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
    public class NEWBelrator_VirtualData
    {
        /// <summary>
        /// There is one data-access instance per object, shared by both methods.
        /// </summary>
        private readonly DBUtility.PhoneInterface.NEWBelrator_VirtualData dal = new DBUtility.PhoneInterface.NEWBelrator_VirtualData();
        /// <summary>
        /// 调用虚拟表专用
        /// 点击登录按钮执行注册码和用户的操作  
        /// </summary>
        /// <param name="DeviceID">设备ID</param>
        /// <param name="LoginID">登陆用户编码</param>
        /// <param name="LoginName">登陆用户名称</param>
        /// <param name="VirtualName">虚拟账套名称</param>
        /// <returns></returns>
        public string Registerstring(string DbName, string DeviceID, string LoginID, string LoginName, string VirtualName)
        {
            // VirtualName is passed to Register as the extra last argument; this method's name
            // differs from the one it calls.
            return dal.Register(DbName, DeviceID, LoginID, LoginName, VirtualName);
        }
        /// <summary>
        /// 调用虚拟表专用
        /// 对扫描到的手机数据之间进行操作
        /// </summary>
        /// <param name="json"></param>
        public bool SubmitPhoneInfo(ReqJsonSubmitPhoneInfo json, string virtualname)
        {
            return dal.SubmitPhoneInfo(json, virtualname);
        }


    }
}
