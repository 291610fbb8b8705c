/*
 * Records one plan entry: the employee and department with their IDs and names, a theme, time,
 * content, the related customer's ID and name, six spare obligate slots and an integer Nub.
 */
namespace Model
{
    public class Plan
    {
        /// <summary>
        /// None of the string fields has an initializer, so every string property reads null on a
        /// new instance.
        /// </summary>
        private string _employeeid;
        public string EmployeeID
        {
            get { return _employeeid; }
            set { _employeeid = value; }
        }

        private string _employeename;
        public string EmployeeName
        {
            get { return _employeename; }
            set { _employeename = value; }
        }

        private string _departmentid;
        public string DepartmentID
        {
            get { return _departmentid; }
            set { _departmentid = value; }
        }

        private string _departmentname;
        public string DepartmentName
        {
            get { return _departmentname; }
            set { _departmentname = value; }
        }

        private string _theme;
        public string Theme
        {
            get { return _theme; }
            set { _theme = value; }
        }

        /// <summary>
        /// Time is stored as text with no enforced format or range, so any string is accepted.
        /// </summary>
        private string _time;
        public string Time
        {
            get { return _time; }
            set { _time = value; }
        }

        private string _content;
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        private string _customerid;
        public string CustomerID
        {
            get { return _customerid; }
            set { _customerid = value; }
        }

        private string _customername;
        public string CustomerName
        {
            get { return _customername; }
            set { _customername = value; }
        }

        /// <summary>
        /// The six obligate slots, obligate through obligate5, are free text that this class gives
        /// no meaning to.
        /// </summary>
        private string _obligate;
        public string obligate
        {
            get { return _obligate; }
            set { _obligate = value; }
        }

        private string _obligate1;
        public string obligate1
        {
            get { return _obligate1; }
            set { _obligate1 = value; }
        }

        private string _obligate2;
        public string obligate2
        {
            get { return _obligate2; }
            set { _obligate2 = value; }
        }

        private string _obligate3;
        public string obligate3
        {
            get { return _obligate3; }
            set { _obligate3 = value; }
        }

        private string _obligate4;
        public string obligate4
        {
            get { return _obligate4; }
            set { _obligate4 = value; }
        }

        private string _obligate5;
        public string obligate5
        {
            get { return _obligate5; }
            set { _obligate5 = value; }
        }

        /// <summary>
        /// Nub is the only integer and the only field with a non-default starting value, so a new
        /// Plan has Nub 1, not 0. Any int, including 0 or a negative number, may be assigned.
        /// </summary>
        private int _nub = 1;
        public int Nub
        {
            get { return _nub; }
            set { _nub = value; }
        }
    }
}
