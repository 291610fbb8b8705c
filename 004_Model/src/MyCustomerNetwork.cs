/*
 * Describes one customer record tied to a salesperson: the IDs and names of both, a contact person
 * and phone, an address with longitude and latitude, an area name, delete and stop flags, a remark
 * and seven spare text slots. Every member is a string held in a private field and exposed through
 * a plain property, so no value is parsed, trimmed or validated here.
 */
namespace Model
{
    /// <summary>
    /// 提示客户资料信息表
    /// </summary>
    public class MyCustomerNetwork
    {
        /// <summary>
        /// The first five fields have no initializer, so LoginID, LoginName, CustomID, CustomName
        /// and Tel read null on a new instance.
        /// </summary>
        private string _loginID;
        private string _loginName;
        private string _customID;
        private string _customName;
        private string _tel;
        /// <summary>
        /// From here on every field starts as an empty string, so the remaining properties read
        /// null only if null is assigned.
        /// </summary>
        private string _billNumberID = "";
        private string _address = "";
        private string _TypeName = "";
        /// <summary>
        /// Coordinates are kept as text; nothing converts them to numbers or checks their ranges,
        /// so a longitude of 200 is stored as is.
        /// </summary>
        private string _longitude = "";
        private string _latitude = "";
        /// <summary>
        /// Deleted and Isstop are strings rather than booleans, so the class imposes no fixed set
        /// of values on either flag.
        /// </summary>
        private string _deleted = "";
        private string _person = "";
        private string _isstop = "";
        private string _comment = "";
        /// <summary>
        /// There are seven spare slots, _obligate through _obligate6. Obligate pairs with
        /// _obligate, and Obligate1 through Obligate6 each pair with the field of the same number.
        /// </summary>
        private string _obligate = "";
        private string _obligate1 = "";
        private string _obligate2 = "";
        private string _obligate3 = "";
        private string _obligate4 = "";
        private string _obligate5 = "";
        private string _obligate6 = "";

        /// <summary>
        /// 联系人
        /// </summary>
        public string Person
        {
            // Person returns whatever was last assigned, including null, because the setter does
            // not guard against it.
            get { return _person; }
            set { _person = value; }
        }
        /// <summary>
        /// 片区
        /// </summary>
        public string TypeName
        {
            get { return _TypeName; }
            set { _TypeName = value; }
        }
        /// <summary>
        /// 编号
        /// </summary>
        public string BillNumberID
        {
            get { return _billNumberID; }
            set { _billNumberID = value; }
        }
        /// <summary>
        /// 业务员ID
        /// </summary>
        public string LoginID
        {
            get { return _loginID; }
            set { _loginID = value; }
        }
        /// <summary>
        /// 业务员名称
        /// </summary>
        public string LoginName
        {
            get { return _loginName; }
            set { _loginName = value; }
        }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomID
        {
            get { return _customID; }
            set { _customID = value; }
        }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustomName
        {
            get { return _customName; }
            set { _customName = value; }
        }
        /// <summary>
        /// 联系方式
        /// </summary>
        public string Tel
        {
            get { return _tel; }
            set { _tel = value; }
        }
        /// <summary>
        /// 详细地址
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        /// <summary>
        /// 经度
        /// </summary>
        public string Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }
        /// <summary>
        /// 纬度
        /// </summary>
        public string Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        /// <summary>
        /// 是否删除
        /// </summary>
        public string Deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }
        ///<summary>
        /// 停用
        ///</summary>
        public string Isstop
        {
            get { return _isstop; }
            set { _isstop = value; }
        }
        /// <summary>
        /// 备注1
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        /// <summary>
        /// 备用1
        /// </summary>
        public string Obligate
        {
            get { return _obligate; }
            set { _obligate = value; }
        }
        /// <summary>
        /// 备用2
        /// </summary>
        public string Obligate1
        {
            get { return _obligate1; }
            set { _obligate1 = value; }
        }
        /// <summary>
        /// 备用3
        /// </summary>
        public string Obligate2
        {
            get { return _obligate2; }
            set { _obligate2 = value; }
        }
        /// <summary>
        /// 备用4
        /// </summary>
        public string Obligate3
        {
            get { return _obligate3; }
            set { _obligate3 = value; }
        }
        /// <summary>
        /// 备用5
        /// </summary>
        public string Obligate4
        {
            get { return _obligate4; }
            set { _obligate4 = value; }
        }
        /// <summary>
        /// 备用6
        /// </summary>
        public string Obligate5
        {
            get { return _obligate5; }
            set { _obligate5 = value; }
        }
        /// <summary>
        /// 备用7
        /// </summary>
        public string Obligate6
        {
            get { return _obligate6; }
            set { _obligate6 = value; }
        }
    }
}
