/*
 * Pairs one sizegroupid with one sizeid and adds rec, tag and xiwamaxnumber values, all held as
 * strings.
 */
namespace Model
{
    public class SizeGroupRelation
    {
        /// <summary>
        /// The backing members are private auto-properties without initializers, so all five public
        /// properties start null, and nothing checks that the pair refers to existing rows.
        /// </summary>
        private string _sizegroupid { get; set; }
        private string _sizeid { get; set; }
        private string _rec { get; set; }


        private string _xiwamaxnumber { get; set; }
        private string _tag { get; set; }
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
        public string sizegroupid
        {
            get { return _sizegroupid; }
            set { _sizegroupid = value; }
        }

        public string sizeid
        {
            get { return _sizeid; }
            set { _sizeid = value; }
        }

        public string rec
        {
            get { return _rec; }
            set { _rec = value; }
        }
    }
}
