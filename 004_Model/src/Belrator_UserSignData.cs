namespace Model
{
    /// <summary>
    /// 用户签到数据信息
    /// </summary>
    public class Belrator_UserSignData
    {
        /// <summary>
        /// 签到类型
        /// </summary>
        public string SignType { get; set; }
        /// <summary>
        /// 是否为离线签到
        /// </summary>
        public string OffLine { get; set; }
        /// <summary>
        /// 登录账号
        /// </summary>
        public string LoginID { get; set; }
        /// <summary>
        /// 操作员编号
        /// </summary>
        public string LodeID { get; set; }
        /// <summary>
        /// 部门编号
        /// </summary>
        public string BranchID { get; set; }
        /// <summary>
        /// 设备ID
        /// </summary>
        public string DeviceID { get; set; }
        /// <summary>
        /// 签到时间
        /// </summary>
        public string SignTime { get; set; }
        /// <summary>
        /// 经度
        /// </summary>
        public string Longitude { get; set; }
        /// <summary>
        /// 纬度
        /// </summary>
        public string Latitude { get; set; }
        /// <summary>
        /// 准确度
        /// </summary>
        public string Accuracy { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// 签退时间
        /// </summary>
        public string SignOutTime { get; set; }
        /// <summary>
        /// 签退经度
        /// </summary>
        public string SignOutLongitude { get; set; }
        /// <summary>
        /// 签退纬度
        /// </summary>
        public string SignOutLatitude { get; set; }
        /// <summary>
        /// 签退准确度
        /// </summary>
        public string SignOutAccuracy { get; set; }
        /// <summary>
        /// 签退地址
        /// </summary>
        public string SignOutAddress { get; set; }
        /// <summary>
        /// 签退备注
        /// </summary>
        public string SignOutComment { get; set; }
        /// <summary>
        /// 签到里程
        /// </summary>
        public string Mileage { get; set; }
        /// <summary>
        /// 当天里程
        /// </summary>
        public string DayMileage { get; set; }
        /// <summary>
        /// 间隔时间
        /// </summary>
        public string BetweenTime { get; set; }
        /// <summary>
        /// 加载耗时
        /// </summary>
        public string LoadTime { get; set; }
    }
}
