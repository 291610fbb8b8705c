/*
 * Holds one color record as text: the public properties pass values straight through to private
 * storage with no validation, so a caller gets back exactly what it set.
 */
namespace Model
{
    /// <summary>
    /// 颜色实体
    /// </summary>
    public class Color
    {
        /// <summary>
        /// _xiwamaxnumber is a private auto-property rather than a plain field, so it has no
        /// initializer and reads as null until the public xiwamaxnumber setter stores a value; _tag
        /// and _order work the same way.
        /// </summary>
        private string _xiwamaxnumber
        {
            get;
            set;
        }
        private string _tag
        { get; set; }
        public string xiwamaxnumber
        {
            get { return _xiwamaxnumber; }
            set { _xiwamaxnumber = value; }
        }
        public string tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        /// <summary>
        /// 编码
        /// </summary>
        private string _colorid = "";
        /// <summary>
        /// 名称
        /// </summary>
        private string _colorname = "";
        /// <summary>
        /// 条形码
        /// </summary>
        private string _barcode = "";
        /// <summary>
        /// 系统代号
        /// </summary>
        private string _sysrow = "";
        /// <summary>
        /// 备注
        /// </summary>
        private string _comment = "";
        /// <summary>
        /// 序号
        /// </summary>
        private string _order { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public string Order
        {
            // Order returns null on a new instance, whereas ColorID, ColorName, BarCode, SysRow
            // and Comment start as empty strings, so a check for an unset value must allow for
            // both.
            get { return _order; }
            set { _order = value; }
        }
        /// <summary>
        /// 编码
        /// </summary>
        public string ColorID
        {
            get { return _colorid; }
            set { _colorid = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string ColorName
        {
            get { return _colorname; }
            set { _colorname = value; }
        }
        /// <summary>
        /// 条形码
        /// </summary>
        public string BarCode
        {
            get { return _barcode; }
            set { _barcode = value; }
        }
        /// <summary>
        /// 系统代号
        /// </summary>
        public string SysRow
        {
            get { return _sysrow; }
            set { _sysrow = value; }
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
