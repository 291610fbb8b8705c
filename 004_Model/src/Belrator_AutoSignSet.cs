/*
 * Carries one auto sign-in setting as text: its bill number, begin and end dates, weekday list,
 * login name and login ID, plus Num and an xiwamaxtime value. The properties only read and write
 * their backing fields, so dates and weekdays are never parsed or checked here.
 */
namespace Model
{
    /// <summary>
    /// 自动签到表
    /// </summary>
    public class Belrator_AutoSignSet
    {
        /// <summary>
        /// Unlike the other fields, _num has no initializer, so Num reads null until it is set,
        /// while every other property reads an empty string.
        /// </summary>
        private string _num;

        private string _billnumberid = "";

        /// <summary>
        /// Begin and end dates are plain strings and nothing here compares them, so an end date
        /// earlier than the begin date is stored as given.
        /// </summary>
        private string _signbegindate = "";

        private string _signenddate = "";

        /// <summary>
        /// The weekday list is held as one string; the class does not split it or check that each
        /// entry lies between 1 and 7, so a value like 4,5,9 is kept unchanged.
        /// </summary>
        private string _signweeks = "";

        private string _loginname = "";

        private string _loginid = "";

        private string _xiwamaxtime = "";

        public string Num
        {
            get { return _num; }
            set { _num = value; }
        }

        /// <summary>
        /// 最后时间戳
        /// </summary>
        public string xiwamaxtime
        {
            get { return _xiwamaxtime; }
            set { _xiwamaxtime = value; }
        }

        /// <summary>
        /// 自动签到单据编号
        /// </summary>
        public string billnumberid
        {
            get
            {
                return _billnumberid;
            }
            set
            {
                _billnumberid = value;
            }
        }

        /// <summary>
        /// 自动签到开始时间
        /// </summary>
        public string signbegindate
        {
            get
            {
                return _signbegindate;
            }
            set
            {
                _signbegindate = value;
            }
        }

        /// <summary>
        /// 自动签到结束日期
        /// </summary>
        public string signenddate
        {
            get
            {
                return _signenddate;
            }
            set
            {
                _signenddate = value;
            }
        }

        /// <summary>
        /// 自动签到周类型(1:周一；2：周二；……7：周日；精确到每天，格式：4,5,6)
        /// </summary>
        public string signweeks
        {
            get
            {
                return _signweeks;
            }
            set
            {
                _signweeks = value;
            }
        }

        /// <summary>
        /// 自动签到姓名
        /// </summary>
        public string loginname
        {
            get
            {
                return _loginname;
            }
            set
            {
                _loginname = value;
            }
        }

        /// <summary>
        /// 登入账号
        /// </summary>
        public string loginid
        {
            get
            {
                return _loginid;
            }
            set
            {
                _loginid = value;
            }
        }
    }
}
