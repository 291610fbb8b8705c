namespace Model
{
    /// <summary>
    /// 操作员权限（Belrator_UserLimit）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_UserLimit
    {
        public string Num { get; set; }
        public string TypeID_ { get; set; }
        public string Sort { get; set; }
        public string SortName { get; set; }
        public string LimitType { get; set; }
        public string LimitName { get; set; }
        public string LimitValue { get; set; }
        public string Comment { get; set; }
    }
}
