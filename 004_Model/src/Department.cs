namespace Model
{
    /// <summary>
    /// 部门
    /// </summary>
    public class Department
    {
        /// <summary>
        /// 自定义码
        /// </summary>
        private string _stypeid_ = "";
        /// <summary>
        /// 编号
        /// </summary>
        private string _usercode = "";
        /// <summary>
        /// 名称
        /// </summary>
        private string _fullname = "";
        /// <summary>
        /// 负责人
        /// </summary>
        private string _person = "";
        /// <summary>
        /// 电话
        /// </summary>
        private string _tel = "";
        /// <summary>
        /// 移动电话
        /// </summary>
        private string _mophone = "";
        /// <summary>
        /// 拼音
        /// </summary>
        private string _namepy = "";
        /// <summary>
        /// 备注
        /// </summary>
        private string _comment = "";
        /// <summary>
        /// 子列表
        /// </summary>
        private string _typeid_;
        /// <summary>
        /// 父级
        /// </summary>
        private string _parid;
        /// <summary>
        /// 级别
        /// </summary>
        private string _leveal;
        /// <summary>
        /// 子数
        /// </summary>
        private string _sonnum;
        /// <summary>
        /// 统计人数
        /// </summary>
        private string _soncount;
        /// <summary>
        /// 自定义码
        /// </summary>
        private string _xiwamaxnumber = "";
        /// <summary>
        /// 行号
        /// </summary>
        private string _RowIndex = "";
        /// <summary>
        /// 行号
        /// </summary>
        public string RowIndex
        {
            // RowIndex is text with an empty default, so a fresh record has no row number, and
            // comparing indexes compares strings.
            get { return _RowIndex; }
            set { _RowIndex = value; }
        }
        /// <summary>
        /// 自定义码
        /// </summary>
        public string xiwamaxnumber
        {
            get { return _xiwamaxnumber; }
            set { _xiwamaxnumber = value; }
        }
        /// <summary>
        /// 自定义码
        /// </summary>
        public string STypeID_
        {
            get { return _stypeid_; }
            set { _stypeid_ = value; }
        }
        /// <summary>
        /// 子列表
        /// </summary>
        public string TypeID_
        {
            // The five tree fields TypeID_, ParID, Leveal, Sonnum and Soncount have no default and
            // are null on a new department.
            get { return _typeid_; }
            set { _typeid_ = value; }
        }
        /// <summary>
        /// 父级
        /// </summary>
        public string ParID
        {
            get { return _parid; }
            set { _parid = value; }
        }
        /// <summary>
        /// 级别
        /// </summary>
        public string Leveal
        {
            get { return _leveal; }
            set { _leveal = value; }
        }
        /// <summary>
        /// 子数
        /// </summary>
        public string Sonnum
        {
            // Sonnum and Soncount are strings; parse them before any arithmetic, and treat null as
            // unloaded, not zero.
            get { return _sonnum; }
            set { _sonnum = value; }
        }
        /// <summary>
        /// 统计人数
        /// </summary>
        public string Soncount
        {
            get { return _soncount; }
            set { _soncount = value; }
        }
        /// <summary>
        /// 编号
        /// </summary>
        public string UserCode
        {
            // UserCode and the contact fields start empty, so a new department can be saved
            // without null checks on them.
            get { return _usercode; }
            set { _usercode = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string FullName
        {
            get { return _fullname; }
            set { _fullname = value; }
        }
        /// <summary>
        /// 负责人
        /// </summary>
        public string Person
        {
            get { return _person; }
            set { _person = value; }
        }
        /// <summary>
        /// 电话
        /// </summary>
        public string Tel
        {
            get { return _tel; }
            set { _tel = value; }
        }
        /// <summary>
        /// 移动电话
        /// </summary>
        public string MoPhone
        {
            get { return _mophone; }
            set { _mophone = value; }
        }
        /// <summary>
        /// 拼音
        /// </summary>
        public string NamePy
        {
            get { return _namepy; }
            set { _namepy = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
    }
}
