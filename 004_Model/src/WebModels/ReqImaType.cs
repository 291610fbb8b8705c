namespace Model.WebModels
{
    /// <summary>
    /// Per its comments, IsStop uses 1 for enabled and 0 for disabled, despite the name; SysType
    /// picks the kind of record the category belongs to: 1 goods, 2 departments, 3 trading
    /// partners.
    /// </summary>
    public class ReqImaType
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int Num { get; set; }

        /// <summary>
        /// 类别编码
        /// </summary>
        public string TypelID { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// 是否启用（0-不启用、1-启用）
        /// </summary>
        public int IsStop { get; set; }

        /// <summary>
        /// 系统类型（1-商品、2-部门、3-往来单位）
        /// </summary>
        public int SysType { get; set; }
    }
}
