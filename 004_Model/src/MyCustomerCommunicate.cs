/*
 * Holds one customer communication entry as six text properties: login ID, customer name, phone,
 * content, date and person.
 */
namespace Model
{
    public class MyCustomerCommunicate
    {
        /// <summary>
        /// _loginID, _CusName and _tel have no initializer and start null, while Content, Date and
        /// Person start as empty strings.
        /// </summary>
        private string _loginID;
        public string LoginID
        {
            get { return _loginID; }
            set { _loginID = value; }
        }

        private string _CusName;
        public string CusName
        {
            get { return _CusName; }
            set { _CusName = value; }
        }

        private string _tel;
        public string Tel
        {
            get { return _tel; }
            set { _tel = value; }
        }

        private string _content = "";
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        private string _date = "";
        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }

        private string _Person = "";
        public string Person
        {
            get { return _Person; }
            set { _Person = value; }
        }
    }
}
