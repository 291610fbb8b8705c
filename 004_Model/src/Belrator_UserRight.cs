/*
 * Pairs a login account with one right identifier, plus a sequence number and a modification
 * timestamp; every value, the sequence number included, is kept as a string.
 */
using System;

namespace Model
{
    /// <summary>
    /// 用户权限表
    /// </summary>
    public class Belrator_UserRight
    {
        /// <summary>
        /// Each backing field here starts as an empty string, so an unset property reads "" rather
        /// than null; the setters still store a null they are given.
        /// </summary>
        private String _Num = "";
        /// <summary>
        /// 自增次序号
        /// </summary>
        public String Num
        {
            get { return _Num; }
            set { _Num = value; }
        }

        private String _LoginID = "";
        /// <summary>
        /// 用户账号
        /// </summary>
        public String LoginID
        {
            get { return _LoginID; }
            set { _LoginID = value; }
        }

        private String _RightID = "";
        /// <summary>
        /// 权限ID
        /// </summary>
        public String RightID
        {
            get { return _RightID; }
            set { _RightID = value; }
        }

        private String _xiwamaxtime = "";
        /// <summary>
        /// 最大修改时间戳
        /// </summary>
        public String xiwamaxtime
        {
            get { return _xiwamaxtime; }
            set { _xiwamaxtime = value; }
        }
    }
}
