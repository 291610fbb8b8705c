/*
 * Login helpers: LoginLoad always reports success, and GetLoginUser fetches the user table through
 * SetIntercalate and hands back a copy.
 */
using RenrevexBLL;
using System.Data;

namespace CalmeVik.PubClass
{
    public class PubLogin
    {
        /// <summary>
        /// 初始化登陆信息
        /// </summary>
        /// <returns></returns>
        public static bool LoginLoad()
        {
            bool result = true;

            return result;
        }

        /// <summary>
        /// 用于获得已选中通知收取用户
        /// </summary>
        public static DataTable GetLoginUser()
        {
            PubReturnExTable result = new PubReturnExTable();

            SetIntercalate _login = new SetIntercalate();

            result = _login.GetLoginUserSqlStr();

            // Copy duplicates structure and rows, so callers can change the returned table without
            // touching _InfoData.
            return result._InfoData.Copy();
        }

    }
}
