/*
 * Holds one category record as plain text values: every property reads and writes its own private
 * backing field with no checks, conversion or side effects, so whatever a caller assigns,
 * including null, is returned unchanged. The parent, level, child-count and total fields are
 * strings too, so any numeric meaning or tree linking is left to the code that fills and reads
 * these objects. Instances share no state and need no call order.
 */
using System;

namespace Model
{
    /// <summary>
    /// 商品分类实体类
    /// </summary>
    public class AType
    {
        //子列表
        private string _typeid_;
        //自定义码
        private string _stypeid_ = "";
        //主键
        private string _usercode = "";
        //名称
        private string _fullname = "";
        //父级
        private string _parid;
        //商品拼音
        private string _namepy = "";
        //级别
        private string _leveal;
        //备注
        private string _comment = "";
        //子数
        private string _sonnum;
        //子统计
        private string _soncount;
        //最大号
        private string _xiwamaxnumber = "";
        //单据类型
        private string _type = "";

        /// <summary>
        /// 单据类型
        /// </summary>
        public string Type
        {
            // Type starts as an empty string, so an object nobody has filled reads as "" here
            // rather than null.
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// 唯一码(新增更新删除)
        /// </summary>
        public string STypeID_
        {
            get { return _stypeid_; }
            set { _stypeid_ = value; }
        }
        /// <summary>
        /// 最大号
        /// </summary>
        public string xiwamaxnumber
        {
            get { return _xiwamaxnumber; }
            set { _xiwamaxnumber = value; }
        }
        /// <summary>
        /// 子列表
        /// </summary>
        public string TypeID_
        {
            // TypeID_ has no initializer, so it reads as null until set; ParID, Leveal, Sonnum and
            // Soncount behave the same, while the other properties start as empty strings.
            get { return _typeid_; }
            set { _typeid_ = value; }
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
        /// 父级
        /// </summary>
        public string ParID
        {
            get { return _parid; }
            set { _parid = value; }
        }
        /// <summary>
        /// 商品拼音
        /// </summary>
        public string NamePy
        {
            get { return _namepy; }
            set { _namepy = value; }
        }
        /// <summary>
        /// 级别
        /// </summary>
        public string Leveal
        {
            // Leveal is stored as text with no parsing, so a value such as "2" must be converted
            // by the caller before any arithmetic.
            get { return _leveal; }
            set { _leveal = value; }
        }
        /// <summary>
        /// 自定义码(备注)
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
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
    }
}
