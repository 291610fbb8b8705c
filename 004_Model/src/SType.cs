/*
 * Describes one record with a TypeID_, type and type name, parent ID, Leveal, Sonnum and Soncount,
 * plus user code, full name, address, person, phone, MoPhone, NamePy, remark and an xiwamaxnumber
 * value. Every member is a string passed straight through its property, with no parsing or
 * validation.
 */
using System;

namespace Model
{
    public class SType
    {
        /// <summary>
        /// The seven fields from _typeid_ to _soncount have no initializer and start null;
        /// _usercode onward start as empty strings.
        /// </summary>
        private string _typeid_;
        private string _type;
        private string _typename;
        /// <summary>
        /// ParID is not checked against TypeID_ or any other record; it is only a string.
        /// </summary>
        private string _parid;
        /// <summary>
        /// Leveal, Sonnum and Soncount are text, so sorting them as strings puts 10 before 2, and
        /// any arithmetic needs parsing first.
        /// </summary>
        private string _leveal;
        private string _sonnum;
        private string _soncount;
        private string _usercode = "";
        private string _fullname = "";
        private string _address = "";
        private string _person = "";
        /// <summary>
        /// Tel and MoPhone are separate strings, and neither is checked for format, so digits,
        /// spaces or empty text are stored as given.
        /// </summary>
        private string _tel = "";
        private string _mophone = "";
        private string _namepy = "";
        private string _comment = "";
        private string _xiwamaxnumber = "";
        public string xiwamaxnumber
        {
            get { return _xiwamaxnumber; }
            set { _xiwamaxnumber = value; }
        }

        public string TypeID_
        {
            get { return _typeid_; }
            set { _typeid_ = value; }
        }
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string TypeName
        {
            get { return _typename; }
            set { _typename = value; }
        }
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
        public string Address
        {
            get { return _address; }
            set { _address = value; }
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
