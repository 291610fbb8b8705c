using DBUtility;
using Model;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    /// <summary>
    /// 描述：手机接口登录业务处理类
    /// </summary>
    public class LoginIF
    {
        /// <summary>
        /// Each instance creates its own data-access object, and both methods delegate to it
        /// unchanged.
        /// </summary>
        private readonly DBUtility.PhoneInterface.LoginIF dal = new DBUtility.PhoneInterface.LoginIF();
        /// <summary>
        /// 检测用户名，密码是否正确
        /// </summary>
        /// <param name="UserID">用户名</param>
        /// <param name="PassWord">密码</param>
        /// <returns>true/false</returns>
        public bool GetLogin(string DbName, string UserID, string PassWord)
        {
            return dal.GetLogin(DbName, UserID, PassWord);
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="userid">用户编码</param>
        /// <param name="oldpwd">原密码</param>
        /// <param name="newpwd">新密码</param>
        /// <returns></returns>
        public string UpdatePassword(string DbName, string userid, string oldpwd, string newpwd)
        {
            return dal.UpdatePassword(DbName, userid, oldpwd, newpwd);
        }


    }
}
