/*
 * Holds one login's permitted price type together with a modification timestamp, as plain string
 * properties whose setters store the given value without any checks.
 */
using System;

namespace Model
{
    /// <summary>
    /// 用户权限表
    /// </summary>
    public class Belrator_UserPriceLimit
    {
        private String _xiwamaxtime = "";
        /// <summary>
        /// 最大修改时间戳
        /// </summary>
        public String xiwamaxtime
        {
            get { return _xiwamaxtime; }
            set { _xiwamaxtime = value; }
        }

        /// <summary>
        /// This field has no initializer, so LoginId reads null until it is set, unlike the other
        /// two fields, which start as empty strings.
        /// </summary>
        private String _LoginId;
        /// <summary>
        /// 登录账户
        /// </summary>
        public String LoginId
        {
            get { return _LoginId; }
            set { _LoginId = value; }
        }

        private String _PriceType = "";
        /// <summary>
        /// 库存类别
        /// </summary>
        public String PriceType
        {
            get { return _PriceType; }
            set { _PriceType = value; }
        }
    }
}
