namespace Model
{
    /// <summary>
    /// 计量单位（Belrator_Units）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_Units
    {
        public string NUM { get; set; }
        public string UNITID_ { get; set; }
        public string USERCODE { get; set; }
        public string FULLNAME { get; set; }
        public string COMMENT { get; set; }
        public string XIWAMAXTIME { get; set; }
    }
}
