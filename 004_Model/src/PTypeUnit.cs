/*
 * Describes one unit of a product: its IDs, UnitNum, name, rate, RateType, default flag, remark
 * and unitprice, each held as a string.
 */
namespace Model
{
    public class PTypeUnit
    {
        /// <summary>
        /// Every field from _ptypeid_ to _isdefault starts null; only _comment and _unitprice start
        /// as empty strings.
        /// </summary>
        private string _ptypeid_;
        private string _unitid_;
        private string _unitnum;
        private string _unitname;
        /// <summary>
        /// UnitRate and unitprice are text, so a value like 12 or 0.5 must be parsed before any
        /// multiplication, and a non-numeric string is stored without complaint.
        /// </summary>
        private string _unitrate;
        private string _ratetype;
        private string _isdefault;
        private string _comment = "";
        private string _unitprice = "";

        public string unitprice
        {
            get { return _unitprice; }
            set { _unitprice = value; }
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
        public string UnitNum
        {
            get { return _unitnum; }
            set { _unitnum = value; }
        }
        public string UnitName
        {
            get { return _unitname; }
            set { _unitname = value; }
        }
        public string UnitRate
        {
            get { return _unitrate; }
            set { _unitrate = value; }
        }
        public string RateType
        {
            get { return _ratetype; }
            set { _ratetype = value; }
        }
        public string IsDefault
        {
            get { return _isdefault; }
            set { _isdefault = value; }
        }
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
    }
}
