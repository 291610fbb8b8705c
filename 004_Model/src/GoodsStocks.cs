namespace Model
{
    /// <summary>
    /// 商品库存实体类
    /// </summary>
    public class GoodsStocks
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
            // The three type codes STypeID_, KTypeID_ and PTypeID_ all start empty, so an unset
            // code reads as "" and not null.
            get { return _stypeid_; }
            set { _stypeid_ = value; }
        }
        /// <summary>
        /// 仓库自定义码
        /// </summary>
        private string _ktypeid_ = "";
        /// <summary>
        /// 仓库自定义码
        /// </summary>
        public string KTypeID_
        {
            get { return _ktypeid_; }
            set { _ktypeid_ = value; }
        }
        /// <summary>
        /// 往来单位自定义码
        /// </summary>
        private string _ptypeid_ = "";
        /// <summary>
        /// 序号
        /// </summary>
        private string _num;
        /// <summary>
        /// 数量
        /// </summary>
        private decimal _qty;
        /// <summary>
        /// 单价
        /// </summary>
        private decimal _price;
        /// <summary>
        /// 金额
        /// </summary>
        private decimal _total;
        /// <summary>
        /// 颜色编码
        /// </summary>
        private string _colorid = "";
        /// <summary>
        /// 尺码编码
        /// </summary>
        private string _sizeid = "";
        /// <summary>
        /// 出厂日期
        /// </summary>
        private string _inoutfactorydate = "";
        /// <summary>
        /// 款号
        /// </summary>
        private string _goodsnumber = "";
        /// <summary>
        /// 生产日期
        /// </summary>
        private string _producedate = "";
        /// <summary>
        /// 有效期
        /// </summary>
        private string _validdate = "";
        /// <summary>
        /// 系列号
        /// </summary>
        private string _serial = "";
        /// <summary>
        /// 货号
        /// </summary>
        private string _goodsorder = "";
        /// <summary>
        /// 往来单位自定义码
        /// </summary>
        public string PTypeID_
        {
            get { return _ptypeid_; }
            set { _ptypeid_ = value; }
        }
        /// <summary>
        /// 序号
        /// </summary>
        public string Num
        {
            // Num is a string with no default, so it is null until set, unlike the other text
            // fields of this class.
            get { return _num; }
            set { _num = value; }
        }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal Qty
        {
            // Qty, Price and Total are decimal and start at 0. Total is stored, not computed, so
            // it can disagree with Qty times Price; 3 at 2.50 gives 7.50 only if the caller sets
            // it.
            get { return _qty; }
            set { _qty = value; }
        }
        /// <summary>
        /// 单价
        /// </summary>
        public decimal Price
        {
            get { return _price; }
            set { _price = value; }
        }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Total
        {
            get { return _total; }
            set { _total = value; }
        }
        /// <summary>
        /// 颜色编码
        /// </summary>
        public string ColorID
        {
            // ColorID and SizeID hold codes as text and start empty, so a line with no colour or
            // size carries "".
            get { return _colorid; }
            set { _colorid = value; }
        }
        /// <summary>
        /// 尺码编码
        /// </summary>
        public string SizeID
        {
            get { return _sizeid; }
            set { _sizeid = value; }
        }
        /// <summary>
        /// 出厂日期
        /// </summary>
        public string InOutFactoryDate
        {
            // The date fields are plain strings with empty defaults; no parsing or range check
            // happens here.
            get { return _inoutfactorydate; }
            set { _inoutfactorydate = value; }
        }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNumber
        {
            get { return _goodsnumber; }
            set { _goodsnumber = value; }
        }
        /// <summary>
        /// 生产日期
        /// </summary>
        public string ProduceDate
        {
            get { return _producedate; }
            set { _producedate = value; }
        }
        /// <summary>
        /// 有效期
        /// </summary>
        public string ValidDate
        {
            get { return _validdate; }
            set { _validdate = value; }
        }
        /// <summary>
        /// 系列号
        /// </summary>
        public string Serial
        {
            get { return _serial; }
            set { _serial = value; }
        }
        /// <summary>
        /// 货号
        /// </summary>
        public string GoodsOrder
        {
            get { return _goodsorder; }
            set { _goodsorder = value; }
        }
    }
}
