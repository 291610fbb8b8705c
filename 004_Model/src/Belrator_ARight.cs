/*
 * Holds four text values for one record (Etypeid, RightID, RState and xiwamaxtime) through get/set
 * properties that store whatever they are given, with no validation.
 */
namespace Model
{
    public class Belrator_ARight
    {
        /// <summary>
        /// Every backing field starts as an empty string, so a new instance reads "" rather than
        /// null from each property.
        /// </summary>
        private string _etypeid = "";

        private string _rightid = "";

        private string _rstate = "";

        private string _xiwamaxtime = "";

        public string xiwamaxtime
        {
            get { return _xiwamaxtime; }
            set { _xiwamaxtime = value; }
        }

        public string Etypeid
        {
            get
            {
                return _etypeid;
            }
            set
            {
                _etypeid = value;
            }
        }

        public string RightID
        {
            get
            {
                return _rightid;
            }
            set
            {
                _rightid = value;
            }
        }

        public string RState
        {
            get
            {
                return _rstate;
            }
            set
            {
                _rstate = value;
            }
        }
    }
}
