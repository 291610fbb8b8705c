/*
 * Holds one row of an image upload list: bill ID, Detailrowid, Times, image type, ImgIn, remark,
 * Num, delete and stop flags and two spare obligate slots.
 */
namespace Model
{
    public class UploadImage_list
    {
        /// <summary>
        /// Every string field starts as an empty string. BillID is a plain value, and this class
        /// holds no reference to an UploadImage object.
        /// </summary>
        private string _billid = "";
        private string _ImageTypeid = "";
        /// <summary>
        /// ImgIn is one string of any length; the class neither checks its content nor limits its
        /// size.
        /// </summary>
        private string _ImgIn = "";
        private string _comment = "";
        /// <summary>
        /// Num is an int that defaults to 0 and is the only non-string member.
        /// </summary>
        private int _num;
        private string _times = "";
        private string _deleted = "";
        private string _isstop = "";
        private string _Detailrowid = "";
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
        public string Detailrowid
        {
            get { return _Detailrowid; }
            set { _Detailrowid = value; }
        }
        public string Times
        {
            get { return _times; }
            set { _times = value; }
        }
        public string ImageTypeid
        {
            get { return _ImageTypeid; }
            set { _ImageTypeid = value; }
        }
        public string ImgIn
        {
            get { return _ImgIn; }
            set { _ImgIn = value; }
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
