/*
 * Holds one stock row with STypeID_, TypeID_, parent ID, Leveal, Sonnum, Soncount, user code, full
 * name, person, phone, MoPhone, area, NamePy, remark, RowIndex and an xiwamaxnumber value, each as
 * a string passed straight through its property.
 */
namespace Model
{
    public class Stock
    {
        /// <summary>
        /// These ten fields start as empty strings, while _typeid_, _parid, _leveal, _sonnum and
        /// _soncount below have no initializer and start null.
        /// </summary>
        private string _stypeid_ = "";
        private string _usercode = "";
        private string _fullname = "";
        private string _person = "";
        private string _tel = "";
        private string _mophone = "";
        private string _area = "";
        private string _namepy = "";
        private string _comment = "";
        private string _RowIndex = "";

        /// <summary>
        /// xiwamaxnumber uses _xiwamaxnumber, which is declared further down. Field order inside a
        /// C# class does not matter, and that field starts as an empty string.
        /// </summary>
        public string xiwamaxnumber
        {
            get { return _xiwamaxnumber; }
            set { _xiwamaxnumber = value; }
        }


        public string RowIndex
        {
            get { return _RowIndex; }
            set { _RowIndex = value; }
        }

        public string STypeID_
        {
            get { return _stypeid_; }
            set { _stypeid_ = value; }
        }
        /// <summary>
        /// TypeID_ and STypeID_ are independent strings, so setting one never changes the other.
        /// </summary>
        private string _typeid_;

        public string TypeID_
        {
            get { return _typeid_; }
            set { _typeid_ = value; }
        }
        private string _parid;
        private string _leveal;
        /// <summary>
        /// Sonnum and Soncount are text, so any count arithmetic needs parsing, and a value like 3
        /// and a value like abc are stored alike.
        /// </summary>
        private string _sonnum;
        private string _soncount;
        private string _xiwamaxnumber = "";
        public string ParID
        {
            get { return _parid; }
            set { _parid = value; }
        }
        public string Leveal
        {
            get { return _leveal; }
            set { _leveal = value; }
        }
        public string Sonnum
        {
            get { return _sonnum; }
            set { _sonnum = value; }
        }
        public string Soncount
        {
            get { return _soncount; }
            set { _soncount = value; }
        }
        public string UserCode
        {
            get { return _usercode; }
            set { _usercode = value; }
        }
        public string FullName
        {
            get { return _fullname; }
            set { _fullname = value; }
        }
        public string Person
        {
            get { return _person; }
            set { _person = value; }
        }
        public string Tel
        {
            get { return _tel; }
            set { _tel = value; }
        }
        public string MoPhone
        {
            get { return _mophone; }
            set { _mophone = value; }
        }
        public string Area
        {
            get { return _area; }
            set { _area = value; }
        }
        public string NamePy
        {
            get { return _namepy; }
            set { _namepy = value; }
        }
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
    }
}
