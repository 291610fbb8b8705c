namespace Model
{
    /// <summary>
    /// 微信用户
    /// </summary>
    public class WxSmallProModel
    {

        /// <summary>
        /// 数据中心名称
        /// </summary>
        public string ZTDBName { get; set; }

        /// <summary>
        /// 帐套名称
        /// </summary>
        public string ZTName { get; set; }


        /// <summary>
        /// 软件编号
        /// </summary>
        public string Codenumber { get; set; }
        /// <summary>
        /// 系统编码
        /// </summary>
        public string SysID { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string PassWord { get; set; }

        /// <summary>
        /// 登录账号
        /// </summary>
        public string LoginID { get; set; }

        /// <summary>
        /// 联系方式
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public string Person { get; set; }
        /// <summary>
        /// 是否启用，0－停用，1－启用
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public string Cfilldt { get; set; }
    }
}
