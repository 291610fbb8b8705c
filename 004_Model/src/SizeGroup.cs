/*
 * Holds one size group row: ID, name, remark, updatetag, tag and an xiwamaxnumber value.
 */
namespace Model
{
    public class SizeGroup
    {
        /// <summary>
        /// Each backing member is a private auto-property with no initializer, so every public
        /// property reads null on a new instance. The public lowercase properties only forward to
        /// these members.
        /// </summary>
        private string _sizegroupid { get; set; }
        private string _name { get; set; }
        private string _remark { get; set; }
        private string _updatetag { get; set; }
        private string _xiwamaxnumber { get; set; }
        private string _tag { get; set; }
        public string sizegroupid
        {
            get { return _sizegroupid; }
            set { _sizegroupid = value; }
        }

        public string xiwamaxnumber
        {
            get { return _xiwamaxnumber; }
            set { _xiwamaxnumber = value; }
        }

        public string tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        public string updatetag
        {
            get { return _updatetag; }
            set { _updatetag = value; }
        }
    }
}
