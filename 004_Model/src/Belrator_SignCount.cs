namespace Model
{
    /// <summary>
    /// 签到次数（Belrator_SignCount）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_SignCount
    {
        public string EmployeeID { get; set; }
        public string EmployeeName { get; set; }
        public string DepartmentID { get; set; }
        public string DepartmentName { get; set; }
        public string Time { get; set; }
        public string obligate { get; set; }
    }
}
