/*
 * Describes one member card record: the holder's personal and contact data, the card's type, issue
 * and expiry dates, and a few lookup fields. All values, dates included, are strings stored
 * exactly as given, so any format or range checking has to happen wherever the record is filled or
 * read.
 */
using System;

namespace Model
{
    /// <summary>
    ///  会员档案
    /// </summary>
    public class Belrator_VipCardInfo
    {

        /// <summary>
        /// Every backing field in this class starts as an empty string, so a freshly built record
        /// reads "" for each property, and null only if null is assigned.
        /// </summary>
        private String _VipCardID = "";
        /// <summary>
        /// 系统编号
        /// </summary>
        public String VipCardID
        {
            get { return _VipCardID; }
            set { _VipCardID = value; }
        }

        /// <summary>
        /// VipCardNO and VipCardID are separate values; nothing here ties one to the other or makes
        /// either unique.
        /// </summary>
        private String _VipCardNO = "";
        /// <summary>
        /// 会员卡号
        /// </summary>
        public String VipCardNO
        {
            get { return _VipCardNO; }
            set { _VipCardNO = value; }
        }

        private String _VipPerson = "";
        /// <summary>
        /// 会员姓名
        /// </summary>
        public String VipPerson
        {
            get { return _VipPerson; }
            set { _VipPerson = value; }
        }

        /// <summary>
        /// Holds the type code that Belrator_VipCardType.VipTypeID uses, which lets a card look up
        /// its discount and price type.
        /// </summary>
        private String _VipTypeID = "";
        /// <summary>
        /// 会员类别
        /// </summary>
        public String VipTypeID
        {
            get { return _VipTypeID; }
            set { _VipTypeID = value; }
        }

        private String _SexType = "";
        /// <summary>
        /// 性别
        /// </summary>
        public String SexType
        {
            get { return _SexType; }
            set { _SexType = value; }
        }

        /// <summary>
        /// The birthday is kept as text with no parsing, so "1990-05-01" and a malformed value are
        /// both accepted; comparing birthdays or working out an age needs a conversion first.
        /// </summary>
        private String _VipBirthday = "";
        /// <summary>
        ///会员生日
        /// </summary>
        public String VipBirthday
        {
            get { return _VipBirthday; }
            set { _VipBirthday = value; }
        }

        private String _VipTel = "";
        /// <summary>
        ///联系电话
        /// </summary>
        public String VipTel
        {
            get { return _VipTel; }
            set { _VipTel = value; }
        }

        private String _VipAddress = "";
        /// <summary>
        ///会员地址
        /// </summary>
        public String VipAddress
        {
            get { return _VipAddress; }
            set { _VipAddress = value; }
        }

        private String _PostCode = "";
        /// <summary>
        ///邮政编码
        /// </summary>
        public String PostCode
        {
            get { return _PostCode; }
            set { _PostCode = value; }
        }


        private String _VipIDCard = "";
        /// <summary>
        ///证件号
        /// </summary>
        public String VipIDCard
        {
            get { return _VipIDCard; }
            set { _VipIDCard = value; }
        }


        private String _Distribute = "";
        /// <summary>
        ///发放人
        /// </summary>
        public String Distribute
        {
            get { return _Distribute; }
            set { _Distribute = value; }
        }

        /// <summary>
        /// CreateDate and EndDate are both unparsed strings, so this class does not check that the
        /// expiry date comes after the date the card was made.
        /// </summary>
        private String _CreateDate = "";
        /// <summary>
        ///制卡日期
        /// </summary>
        public String CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        private String _VipCardName = "";
        /// <summary>
        ///卡名
        /// </summary>
        public String VipCardName
        {
            get { return _VipCardName; }
            set { _VipCardName = value; }
        }


        private String _EndDate = "";
        /// <summary>
        ///有效期至
        /// </summary>
        public String EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }


        /// <summary>
        /// The backing field name starts in lower case while the property is Xiwamaxnumber with a
        /// capital X, and other models in this namespace use xiwamaxtime for a similar value; code
        /// that maps members by exact name must use this spelling.
        /// </summary>
        private String _xiwamaxnumber = "";
        /// <summary>
        ///最大修改时间戳
        /// </summary>
        public String Xiwamaxnumber
        {
            get { return _xiwamaxnumber; }
            set { _xiwamaxnumber = value; }
        }


        /// <summary>
        /// NamePy is stored on its own; nothing here derives it from VipPerson, so changing the
        /// name does not update the pinyin value.
        /// </summary>
        private String _NamePy = "";
        /// <summary>
        ///名称拼音
        /// </summary>
        public String NamePy
        {
            get { return _NamePy; }
            set { _NamePy = value; }
        }


        private String _BTypeID = "";
        /// <summary>
        ///往来单位类别
        /// </summary>
        public String BTypeID
        {
            get { return _BTypeID; }
            set { _BTypeID = value; }
        }

        private String _Comment = "";
        /// <summary>
        ///备注
        /// </summary>
        public String Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

    }





}
