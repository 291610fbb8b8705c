namespace Model.WebModels
{
    /// <summary>
    /// 用户查看库存类型权限
    /// </summary>
    public class ReqUserPriceLimits
    {

        /// <summary>
        /// 库存类别
        /// </summary>
        public string PriceType { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public string IsCheck { get; set; }

        /// <summary>
        /// 权限名称
        /// </summary>
        public string PriceName { get; set; }
    }
}
