/*
 * Holds one size row as strings: ID, name, barcode, SysRow, remark, order, tag and an
 * xiwamaxnumber value.
 */
namespace Model
{
    public class SIZE
    {
        /// <summary>
        /// _order is a private auto-property rather than a plain field, and Order reads and writes
        /// it. It has no initializer, so Order is null on a new instance while every other property
        /// reads an empty string.
        /// </summary>
        private string _order {get;set;}
        private string _sizeid = "";
        private string _sizename = "";
        private string _barcode = "";
        private string _sysrow = "";
        private string _comment = "";
        private string _xiwamaxnumber = "";
        private string _tag = "";

        public string SizeID
        {
            get { return _sizeid; }
            set { _sizeid = value; }
        }

        public string tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public string xiwamaxnumber
        {
            get { return _xiwamaxnumber; }
            set { _xiwamaxnumber = value; }
        }
        public string SizeName
        {
            get { return _sizename; }
            set { _sizename = value; }
        }
        public string BarCode
        {
            get { return _barcode; }
            set { _barcode = value; }
        }
        public string SysRow
        {
            get { return _sysrow; }
            set { _sysrow = value; }
        }
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        public string Order
        {
            get { return _order; }
            set { _order = value; }
        }
    }
}
