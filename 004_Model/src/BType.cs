namespace Model
{
    /// <summary>
    /// 往来单位实体类
    /// </summary>
    public class BType
    {
        /// <summary>
        /// Every text field in this class except TypeID_, ETypeID, ParID, Leveal, Sonnum and
        /// Soncount defaults to empty, so those six can be null.
        /// </summary>
        private string _DiscountType = "";
        /// <summary>
        /// 自定义码
        /// </summary>
        private string _stypeid_ = "";
        /// <summary>
        /// 主键
        /// </summary>
        private string _usercode = "";
        /// <summary>
        /// 名称
        /// </summary>
        private string _fullname = "";
        /// <summary>
        /// 是否为客户
        /// </summary>
        private string _isclient = "0";
        /// <summary>
        /// 区域
        /// </summary>
        private string _area = "";
        /// <summary>
        /// 电话
        /// </summary>
        private string _tel = "";
        /// <summary>
        /// 联系人
        /// </summary>
        private string _person = "";
        /// <summary>
        /// 手机
        /// </summary>
        private string _mophone = "";
        /// <summary>
        /// 邮编
        /// </summary>
        private string _postcode = "";
        /// <summary>
        /// 税号
        /// </summary>
        private string _taxnumber = "";
        /// <summary>
        /// 银行
        /// </summary>
        private string _bankname = "";
        /// <summary>
        /// 账户
        /// </summary>
        private string _bankaccount = "";
        /// <summary>
        /// 传真号码
        /// </summary>
        private string _fax = "";
        /// <summary>
        /// 电子邮件
        /// </summary>
        private string _email = "";
        /// <summary>
        /// 拼音
        /// </summary>
        private string _namepy = "";
        /// <summary>
        /// 价格类型
        /// </summary>
        private string _pricetype = "";
        /// <summary>
        /// 余额
        /// </summary>
        private decimal _artotal;
        /// <summary>
        /// 应付款项
        /// </summary>
        private decimal _aptotal;
        /// <summary>
        /// 信用额度
        /// </summary>
        private decimal _arlimit;
        /// <summary>
        /// 信用期限
        /// </summary>
        private decimal _aplimit;
        /// <summary>
        /// 建立时间
        /// </summary>
        private string _arapdate = "";
        /// <summary>
        /// 备注
        /// </summary>
        private string _comment = "";
        /// <summary>
        /// 子列表
        /// </summary>
        private string _typeid_;
        private string _xiwamaxnumber = "";
        /// <summary>
        /// 商城ID
        /// </summary>
        private string _ETypeID;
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
        /// 行号
        /// </summary>
        private string _RowIndex = "";
        /// <summary>
        /// 地址
        /// </summary>
        private string _address = "";
        /// <summary>
        /// 往来单位
        /// </summary>
        private string _zt = string.Empty;

        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        /// <summary>
        /// 行号
        /// </summary>
        public string RowIndex
        {
            get { return _RowIndex; }
            set { _RowIndex = value; }
        }
        /// <summary>
        /// 商城ID
        /// </summary>
        public string ETypeID
        {
            get { return _ETypeID; }
            set { _ETypeID = value; }
        }
        /// <summary>
        /// 唯一标示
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
        /// 是否为客户
        /// </summary>
        public string IsClient
        {
            // IsClient is text that starts as "0", not a bool; compare it as a string and keep the
            // same spelling when writing it back.
            get { return _isclient; }
            set { _isclient = value; }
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
        /// 电话
        /// </summary>
        public string Tel
        {
            get { return _tel; }
            set { _tel = value; }
        }
        /// <summary>
        /// 联系人
        /// </summary>
        public string Person
        {
            get { return _person; }
            set { _person = value; }
        }
        /// <summary>
        /// 手机
        /// </summary>
        public string MoPhone
        {
            get { return _mophone; }
            set { _mophone = value; }
        }
        /// <summary>
        /// 邮编
        /// </summary>
        public string PostCode
        {
            get { return _postcode; }
            set { _postcode = value; }
        }
        /// <summary>
        /// 税号
        /// </summary>
        public string TaxNumber
        {
            get { return _taxnumber; }
            set { _taxnumber = value; }
        }
        /// <summary>
        /// 银行
        /// </summary>
        public string BankName
        {
            get { return _bankname; }
            set { _bankname = value; }
        }
        /// <summary>
        /// 账户
        /// </summary>
        public string BankAccount
        {
            get { return _bankaccount; }
            set { _bankaccount = value; }
        }
        /// <summary>
        /// 传真号码
        /// </summary>
        public string Fax
        {
            get { return _fax; }
            set { _fax = value; }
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
        /// 拼音
        /// </summary>
        public string NamePy
        {
            get { return _namepy; }
            set { _namepy = value; }
        }
        /// <summary>
        /// 价格类型
        /// </summary>
        public string PriceType
        {
            get { return _pricetype; }
            set { _pricetype = value; }
        }
        /// <summary>
        /// 余额
        /// </summary>
        public decimal ARTotal
        {
            // The four money fields are decimal and start at 0, never null, so an unloaded partner
            // reads as a zero balance.
            get { return _artotal; }
            set { _artotal = value; }
        }
        /// <summary>
        /// 应付款项
        /// </summary>
        public decimal APTotal
        {
            get { return _aptotal; }
            set { _aptotal = value; }
        }
        /// <summary>
        /// 信用额度
        /// </summary>
        public decimal ARLimit
        {
            get { return _arlimit; }
            set { _arlimit = value; }
        }
        /// <summary>
        /// 信用期限
        /// </summary>
        public decimal APLimit
        {
            // APLimit is a decimal like the amounts; a stored term must convert to decimal before
            // it is assigned.
            get { return _aplimit; }
            set { _aplimit = value; }
        }
        /// <summary>
        /// 建立时间
        /// </summary>
        public string ArApDate
        {
            // ArApDate is kept as text with an empty default, so any date parsing and its format
            // are up to the caller.
            get { return _arapdate; }
            set { _arapdate = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        /// <summary>
        /// 往来单位
        /// </summary>
        public string ZT
        {
            // ZT starts as string.Empty, which equals "", so it behaves like the other
            // empty-defaulted fields.
            get { return _zt; }
            set { _zt = value; }
        }
        /// <summary>
        /// 折扣
        /// </summary>
        public string DiscountType
        {
            get { return _DiscountType; }
            set { _DiscountType = value; }
        }
    }
}
