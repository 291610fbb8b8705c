/*
 * Holds the header of one image upload: bill ID and date, branch ID and name, image type, ETypeID,
 * device ID, GPS, address, remark, Num, delete and stop flags, ZT and two spare obligate slots.
 */
namespace Model
{
    public class UploadImage
    {
        /// <summary>
        /// Every string field starts as an empty string, so no string property reads null on a new
        /// instance unless null is assigned.
        /// </summary>
        private string _billid = "";
        private string _BranchID = "";
        private string _BranchName = "";
        private string _imagetypeid = "";
        /// <summary>
        /// BillDate is text and is neither parsed nor compared here.
        /// </summary>
        private string _billdate = "";
        private string _etypeid = "";
        private string _DeviceID = "";
        /// <summary>
        /// GPS and Address are separate free-text values; nothing derives one from the other or
        /// checks the format of the GPS text.
        /// </summary>
        private string _GPS = "";
        private string _address = "";
        private string _comment = "";
        /// <summary>
        /// Num is an int that defaults to 0, so 0 cannot be told apart from an unset value.
        /// </summary>
        private int _num;
        /// <summary>
        /// Deleted, Isstop and ZT are strings, not booleans, so the class accepts any text for
        /// them.
        /// </summary>
        private string _deleted = "";
        private string _isstop = "";
        private string _zt = "";
        private string _obligate2 = "";
        private string _obligate1 = "";
        public int Num
        {
            get { return _num; }
            set { _num = value; }
        }
        public string BillID
        {
            get { return _billid; }
            set { _billid = value; }
        }
        public string BranchName
        {
            get { return _BranchName; }
            set { _BranchName = value; }
        }
        public string DeviceID
        {
            get { return _DeviceID; }
            set { _DeviceID = value; }
        }
        public string GPS
        {
            get { return _GPS; }
            set { _GPS = value; }
        }
        public string BranchID
        {
            get { return _BranchID; }
            set { _BranchID = value; }
        }
        public string ImageTypeid
        {
            get { return _imagetypeid; }
            set { _imagetypeid = value; }
        }
        public string BillDate
        {
            get { return _billdate; }
            set { _billdate = value; }
        }
        public string ETypeID
        {
            get { return _etypeid; }
            set { _etypeid = value; }
        }
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        public string Deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }
        public string Isstop
        {
            get { return _isstop; }
            set { _isstop = value; }
        }
        public string ZT
        {
            get { return _zt; }
            set { _zt = value; }
        }
        public string obligate1
        {
            get { return _obligate1; }
            set { _obligate1 = value; }
        }
        public string obligate2
        {
            get { return _obligate2; }
            set { _obligate2 = value; }
        }
    }
}
