/*
 * Links one full barcode to a product and unit, together with color and size IDs, names and bar
 * values, a SysRow value and a remark, all held as strings.
 */
namespace Model
{
    public class PTypeBarCode
    {
        /// <summary>
        /// _fullbarcode, _ptypeid_, _unitid_ and _sysrow have no initializer and start null; the
        /// color, size and comment fields start as empty strings.
        /// </summary>
        private string _fullbarcode;
        private string _ptypeid_;
        private string _unitid_;
        private string _colorid = "";
        private string _colorname = "";
        /// <summary>
        /// ColorBar and SizeBar are stored apart from FullBarCode; nothing here builds the full
        /// code from them or checks that they match it.
        /// </summary>
        private string _colorbar = "";
        private string _sizeid = "";
        private string _sizename = "";
        private string _sizebar = "";
        private string _sysrow;
        private string _comment = "";
        public string FullBarCode
        {
            get { return _fullbarcode; }
            set { _fullbarcode = value; }
        }
        public string PTypeID_
        {
            get { return _ptypeid_; }
            set { _ptypeid_ = value; }
        }
        public string UnitID_
        {
            get { return _unitid_; }
            set { _unitid_ = value; }
        }
        public string ColorID
        {
            get { return _colorid; }
            set { _colorid = value; }
        }
        public string ColorName
        {
            get { return _colorname; }
            set { _colorname = value; }
        }
        public string ColorBar
        {
            get { return _colorbar; }
            set { _colorbar = value; }
        }
        public string SizeID
        {
            get { return _sizeid; }
            set { _sizeid = value; }
        }
        public string SizeName
        {
            get { return _sizename; }
            set { _sizename = value; }
        }
        public string SizeBar
        {
            get { return _sizebar; }
            set { _sizebar = value; }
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
    }
}
