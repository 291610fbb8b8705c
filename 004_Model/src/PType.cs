/*
 * Carries one product row as strings only: type and parent IDs, Leveal, Sonnum and Soncount, user
 * code, full name, barcode, standard, area, NamePy, unit, color and size ID lists, and further
 * text such as UseLifeDay, PerMitNo and IssueDate. Properties only pass values to and from their
 * backing fields, so counts and dates are never parsed here and need conversion before any
 * arithmetic.
 */
using System;

namespace Model
{
    public class PType
    {
        /// <summary>
        /// The first five fields, plus _uselifeday and _permitno, have no initializer and read null
        /// on a new instance; every other private field starts as an empty string.
        /// </summary>
        private string _typeid_;
        private string _parid;
        /// <summary>
        /// Leveal, Sonnum and Soncount look numeric but are stored as text, so ordinal string
        /// ordering puts 10 before 9.
        /// </summary>
        private string _leveal;
        private string _sonnum;
        private string _soncount;
        private string _stypeid_ = "";
        private string _usercode = "";
        private string _fullname = "";
        private string _barcode = "";
        private string _standard = "";
        private string _type = "";
        private string _area = "";
        private string _namepy = "";
        private string _unit1 = "";
        /// <summary>
        /// ColorIdList and SizeIdList each hold a whole list in one string; this class neither
        /// splits nor checks the entries.
        /// </summary>
        private string _coloridlist = "";
        private string _sizeidlist = "";
        private string _uselifeday;
        private string _permitno;
        private string _comment = "";
        private string _xiwamaxnumber = "";
        private string _RowIndex = "";
        private string _SizeGroupid = "";
        private string _IssueDate = "";
        private string _BTypeID_ = "";
        private string _BarPlan = "";

        /// <summary>
        /// IssueDate is free text with no enforced format, so any string, including an empty one,
        /// is accepted.
        /// </summary>
        public string IssueDate
        {
            get { return _IssueDate; }
            set { _IssueDate = value; }
        }

        public string SizeGroupid
        {
            get { return _SizeGroupid; }
            set { _SizeGroupid = value; }
        }

        public string BarPlan
        {
            get { return _BarPlan; }
            set { _BarPlan = value; }
        }

        /// <summary>
        /// BTypeID_ and STypeID_ sit beside TypeID_ as separate strings, and nothing here keeps
        /// them consistent with each other.
        /// </summary>
        public string BTypeID_
        {
            get { return _BTypeID_; }
            set { _BTypeID_ = value; }
        }

        public string STypeID_
        {
            get { return _stypeid_; }
            set { _stypeid_ = value; }
        }
        public string RowIndex
        {
            get { return _RowIndex; }
            set { _RowIndex = value; }
        }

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
        public string BarCode
        {
            get { return _barcode; }
            set { _barcode = value; }
        }
        public string Standard
        {
            get { return _standard; }
            set { _standard = value; }
        }
        public string Type
        {
            get { return _type; }
            set { _type = value; }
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
        public string Unit1
        {
            get { return _unit1; }
            set { _unit1 = value; }
        }
        public string ColorIdList
        {
            get { return _coloridlist; }
            set { _coloridlist = value; }
        }
        public string SizeIdList
        {
            get { return _sizeidlist; }
            set { _sizeidlist = value; }
        }
        public string UseLifeDay
        {
            get { return _uselifeday; }
            set { _uselifeday = value; }
        }
        public string PerMitNo
        {
            get { return _permitno; }
            set { _permitno = value; }
        }
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        /// <summary>
        /// The six UserDefined auto-properties have no initializer, so each reads null until
        /// assigned, unlike Comment above.
        /// </summary>
        public string UserDefined1 { get; set; }
        public string UserDefined2 { get; set; }
        public string UserDefined3 { get; set; }
        public string UserDefined4 { get; set; }
        public string UserDefined5 { get; set; }
        public string UserDefined6 { get; set; }
    }
}
