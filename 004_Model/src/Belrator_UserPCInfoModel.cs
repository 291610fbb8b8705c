using System;

namespace Model
{
    /// <summary>
    /// 用户电脑信息类
    /// </summary>
    public class Belrator_UserPCInfoModel
    {
        /// <summary>
        /// 软件编号
        /// </summary>
        public string Codenumber { get; set; }
        /// <summary>
        /// 系统编码
        /// </summary>
        public string SysID { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string Compary { get; set; }
        /// <summary>
        /// 行业
        /// </summary>
        public string Industry { get; set; }
        /// <summary>
        /// 所在地区
        /// </summary>
        public string Area { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public string Person { get; set; }
        /// <summary>
        /// 联系方式
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 软件地址
        /// </summary>
        public string PCUrl { get; set; }
        /// <summary>
        /// 端口
        /// </summary>
        public string PCPort { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// 微信服务器地址
        /// </summary>
        public string WXSerUrl { get; set; }
        /// <summary>
        /// 软件版本信息
        /// </summary>
        public string Version { get; set; }
    }
}
