namespace Model
{
    /// <summary>
    /// Employee repeats the tree fields of Department and adds its own contact and birthday fields;
    /// both take the same null and empty defaults.
    /// </summary>
    public class Employee
    {
        /// <summary>
        /// 自定义码
        /// </summary>
        private string _stypeid_ = "";

        /// <summary>
        /// 自定义码
        /// </summary>
        public string STypeID_
        {
            // STypeID_ is declared before its backing comments in this file, but order of
            // declaration does not affect behaviour.
            get { return _stypeid_; }
            set { _stypeid_ = value; }
        }
        /// <summary>
        /// 行号
        /// </summary>
        private string _RowIndex = "";

        /// <summary>
        /// 行号
        /// </summary>
        public string RowIndex
        {
            get { return _RowIndex; }
            set { _RowIndex = value; }
        }
        /// <summary>
        /// 自定义码
        /// </summary>
        private string _xiwamaxnumber = "";
        /// <summary>
        /// 职务
        /// </summary>
        private string _isemployee = "";
        /// <summary>
        /// 编号
        /// </summary>
        private string _usercode = "";
        /// <summary>
        /// 名称
        /// </summary>
        private string _fullname = "";
        /// <summary>
        /// 电话
        /// </summary>
        private string _tel = "";
        /// <summary>
        /// 区域
        /// </summary>
        private string _area = "";
        /// <summary>
        /// 移动电话
        /// </summary>
        private string _mophone = "";
        /// <summary>
        /// 电子邮件
        /// </summary>
        private string _email = "";
        /// <summary>
        /// 生日
        /// </summary>
        private string _birthday = "";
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
        public string xiwamaxnumber
        {
            get { return _xiwamaxnumber; }
            set { _xiwamaxnumber = value; }
        }
        /// <summary>
        /// 职务
        /// </summary>
        public string IsEmployee
        {
            // IsEmployee holds a job title as text, not a flag, despite its name, and defaults to
            // empty.
            get { return _isemployee; }
            set { _isemployee = value; }
        }
        /// <summary>
        /// 子列表
        /// </summary>
        public string TypeID_
        {
            // TypeID_ to Soncount have no default and stay null until loaded, unlike the
            // empty-defaulted contact fields.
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
        /// 电话
        /// </summary>
        public string Tel
        {
            get { return _tel; }
            set { _tel = value; }
        }
        /// <summary>
        /// 区域
        /// </summary>
        public string Area
        {
            get { return _area; }
            set { _area = value; }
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
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        /// <summary>
        /// 生日
        /// </summary>
        public string Birthday
        {
            // Birthday is kept as text with an empty default, so no date is checked here and an
            // empty string means not given.
            get { return _birthday; }
            set { _birthday = value; }
        }
        /// <summary>
        /// 拼音
        /// </summary>
        public string NamePy
        {
            // NamePy starts empty; nothing here fills it from FullName, so the caller must set
            // both.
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
