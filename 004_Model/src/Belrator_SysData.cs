namespace Model
{
    /// <summary>
    /// 系统配置（Belrator_SysData）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_SysData
    {
        public string SysID { get; set; }
        public string TypeClass { get; set; }
        public string SysValue { get; set; }
        public string ValueType { get; set; }
        public string TypeName { get; set; }
        public string FullName { get; set; }
        public string TypeValues { get; set; }
        public string Comment { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
