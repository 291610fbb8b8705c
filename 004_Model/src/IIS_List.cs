/*
 * Holds one record of plain values: a server address, a path, a virtual name, a remark, four spare
 * string slots and an integer. Every property only reads or writes its own private field with no
 * checks, so values can be set and read in any order.
 */
namespace Model
{
    /// <summary>
    /// Table 
    /// </summary>
    public class IIS_List
    {
        /// <summary>
        /// Like every string field here, this is null until assigned, so a fresh instance returns
        /// null rather than an empty string.
        /// </summary>
        private string _serverip;
        
        /// <summary>
        ///ServerIP
        /// </summary>
        public string ServerIP
        {
            get { return _serverip; }
            set { _serverip = value; }
        }
        private string _path;

        /// <summary>
        ///path
        /// </summary>
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
        private string _virtualname;

        /// <summary>
        ///VirtualName
        /// </summary>
        public string VirtualName
        {
            get { return _virtualname; }
            set { _virtualname = value; }
        }
        private string _remark;

        /// <summary>
        ///Remark
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// The four objectN slots give no meaning to what they hold; each keeps whatever string the
        /// caller stores.
        /// </summary>
        private string _object1;

        /// <summary>
        ///object1
        /// </summary>
        public string object1
        {
            get { return _object1; }
            set { _object1 = value; }
        }
        private string _object2;

        /// <summary>
        ///object2
        /// </summary>
        public string object2
        {
            get { return _object2; }
            set { _object2 = value; }
        }
        private string _object3;

        /// <summary>
        ///object3
        /// </summary>
        public string object3
        {
            get { return _object3; }
            set { _object3 = value; }
        }
        private string _object4;

        /// <summary>
        ///object4
        /// </summary>
        public string object4
        {
            get { return _object4; }
            set { _object4 = value; }
        }

        /// <summary>
        /// Unlike the string fields, this starts at 1 instead of 0, so a new instance reports Nub
        /// as 1; any int is accepted.
        /// </summary>
        private int _nub = 1;

        public int Nub
        {
            get { return _nub; }
            set { _nub = value; }
        }
    }
}
