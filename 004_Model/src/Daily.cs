/*
 * Holds one daily report entry as text fields plus a sequence number: each property reads and
 * writes a private backing field directly, with no validation or conversion, and instances share
 * no state.
 */
namespace Model
{
    /// <summary>
    /// 日报实体
    /// </summary>
   public class Daily
    {
        /// <summary>
        /// Nub starts at 1 rather than 0, so a new entry that is never numbered still reports 1;
        /// nothing here increments it, so two entries left unnumbered both read 1.
        /// </summary>
        private int _nub = 1;
        /// <summary>
        /// 序号
        /// </summary>
        public int Nub
        {
            get { return _nub; }
            set { _nub = value; }
        }
        /// <summary>
        /// None of these string fields has an initializer, so every text property on a new Daily
        /// reads as null, not as an empty string, until it is set.
        /// </summary>
        private string _employeeid;
        private string _employeename;
        private string _departmentid;
        private string _departmentname;
        private string _theme;
        private string _time;
        private string _plantime;
        private string _content;
        private string _customerid;
        private string _customername;
        private string _obligate;
        private string _obligate1;
        private string _obligate2;
        private string _obligate3;
        private string _obligate4;
        /// <summary>
        /// 用户编码
        /// </summary>
        public string EmployeeID
        {
            // The ID and name pairs for employee, department and customer are stored separately,
            // with nothing keeping each pair consistent, so a caller that changes one must update
            // its partner itself.
            get { return _employeeid; }
            set { _employeeid = value; }
        }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string EmployeeName
        {
            get { return _employeename; }
            set { _employeename = value; }
        }
        /// <summary>
        /// 部门编码
        /// </summary>
        public string DepartmentID
        {
            get { return _departmentid; }
            set { _departmentid = value; }
        }
        /// <summary>
        /// 部门名称
        /// </summary>
        public string DepartmentName
        {
            get { return _departmentname; }
            set { _departmentname = value; }
        }
        /// <summary>
        /// 主题
        /// </summary>
        public string Theme
        {
            get { return _theme; }
            set { _theme = value; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string Time
        {
            // Time and PlanTime are plain strings, so no date format is enforced and nothing
            // checks that the planned time falls after the creation time; a value like "tomorrow"
            // is stored as given.
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// 计划完成时间
        /// </summary>
        public string PlanTime
        {
            get { return _plantime; }
            set { _plantime = value; }
        }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string CustomerID
        {
            get { return _customerid; }
            set { _customerid = value; }
        }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustomerName
        {
            get { return _customername; }
            set { _customername = value; }
        }
        /// <summary>
        /// 预留字段
        /// </summary>
        public string obligate
        {
            // obligate through obligate4 carry no rule of their own: each returns exactly the last
            // value written, or null if none.
            get { return _obligate; }
            set { _obligate = value; }
        }
        /// <summary>
        /// 预留字段
        /// </summary>
        public string obligate1
        {
            get { return _obligate1; }
            set { _obligate1 = value; }
        }
        /// <summary>
        /// 预留字段
        /// </summary>
        public string obligate2
        {
            get { return _obligate2; }
            set { _obligate2 = value; }
        }
        /// <summary>
        /// 预留字段
        /// </summary>
        public string obligate3
        {
            get { return _obligate3; }
            set { _obligate3 = value; }
        }
        /// <summary>
        /// 预留字段
        /// </summary>
        public string obligate4
        {
            get { return _obligate4; }
            set { _obligate4 = value; }
        }
    }
}
