/*
 * Carries a request to update a user's account authorisation: the operation to perform, the login,
 * display name, password, linked employee, validity window and a note.
 */
namespace Model.WebModels
{
    /// <summary>
    ///  更新用户授权
    /// </summary>
    public class ReqUpdateUser
    {
        /// <summary>
        /// 操作指令：删除（ACType=delete）
        /// </summary>
        public string Operation { get; set; }

        /// <summary>
        /// 登录账号
        /// </summary>
        public string LoginID { get; set; }

        /// <summary>
        /// 使用者名称
        /// </summary>
        private string _LoginName = "";
        /// <summary>
        /// Operation and LoginID have no initializer and read null when they are not supplied,
        /// while this property and the ones below start as empty strings.
        /// </summary>
        public string LoginName
        {
            get { return _LoginName; }
            set { _LoginName = value; }
        }


        /// <summary>
        /// 登录密码
        /// </summary>
        private string _PassWord = "";
        /// <summary>
        /// The password is held as a plain string exactly as given; this class neither hashes nor
        /// validates it.
        /// </summary>
        public string PassWord
        {
            get { return _PassWord; }
            set { _PassWord = value; }
        }

        

        /// <summary>
        /// 用户编号（对应到适当的适合人员ID）
        /// </summary>
        private string _EmployeeID = "";
        public string EmployeeID
        {
            get { return _EmployeeID; }
            set { _EmployeeID = value; }
        }

        /// <summary>
        /// 账户生效期
        /// </summary>
        private string _BeginTime = "";
        /// <summary>
        /// BeginTime and EndTime are unparsed strings, so nothing here checks their format or that
        /// the end of the validity window falls after its start.
        /// </summary>
        public string BeginTime
        {
            get { return _BeginTime; }
            set { _BeginTime = value; }
        }

        /// <summary>
        /// 账户失效期
        /// </summary>
        private string _EndTime = "";
        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }

        /// <summary>
        /// 备注信息
        /// </summary>
        private string _Comment = "";
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

    }
}
