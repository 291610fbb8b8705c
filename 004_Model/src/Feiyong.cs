namespace Model
{
    /// <summary>
    /// Feiyong has the same tree and code fields as AType, with the same defaults: strings start
    /// empty, tree fields start null.
    /// </summary>
    public class Feiyong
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
            get { return _stypeid_; }
            set { _stypeid_ = value; }
        }
        /// <summary>
        /// 自定义码
        /// </summary>
        private string _xiwamaxnumber = "";
        /// <summary>
        /// 自定义码
        /// </summary>
        public string xiwamaxnumber
        {
            // xiwamaxnumber starts empty; nothing here assigns or increments it, so the caller
            // supplies the value.
            get { return _xiwamaxnumber; }
            set { _xiwamaxnumber = value; }
        }
        /// <summary>
        /// 主键
        /// </summary>
        private string _usercode = "";
        /// <summary>
        /// 名称
        /// </summary>
        private string _fullname = "";
        /// <summary>
        /// 子列表
        /// </summary>
        private string _typeid_;
        /// <summary>
        /// 父级
        /// </summary>
        private string _parid;
        /// <summary>
        /// 拼音码
        /// </summary>
        private string _namepy = "";
        /// <summary>
        /// 级别
        /// </summary>
        private string _leveal;
        /// <summary>
        /// 备注
        /// </summary>
        private string _comment = "";
        /// <summary>
        /// 子数
        /// </summary>
        private string _sonnum;
        /// <summary>
        /// 统计人数
        /// </summary>
        private string _soncount;
        /// <summary>
        /// 子列表
        /// </summary>
        public string TypeID_
        {
            // TypeID_, ParID, Leveal, Sonnum and Soncount start null, so check for null before
            // comparing or parsing them.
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
        /// 主键
        /// </summary>
        public string UserCode
        {
            // UserCode and FullName start empty rather than null, so a blank record can be bound
            // to a screen at once.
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
        /// 拼音码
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
