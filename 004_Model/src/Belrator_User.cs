namespace Model
{
    /// <summary>
    /// 操作员（Belrator_User）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_User
    {
        public string num { get; set; }
        public string STypeID_ { get; set; }
        public string LoginID { get; set; }
        public string LoginName { get; set; }
        public string TypeID_ { get; set; }
        /// <summary>
        /// IsStop and Deleted are text flags compared as strings. No field here is a bool or a
        /// number.
        /// </summary>
        public string PassWord { get; set; }
        public string SysID { get; set; }
        public string IsStop { get; set; }
        public string LoginSet { get; set; }
        public string Deleted { get; set; }
        public string xiwamaxtime { get; set; }
        public string RetailEffaceDigit { get; set; }
        public string RetailEffaceType { get; set; }
    }
}
