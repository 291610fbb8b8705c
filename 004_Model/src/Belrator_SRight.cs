namespace Model
{
    /// <summary>
    /// 机构权限（Belrator_SRight）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_SRight
    {
        public string Etypeid { get; set; }
        public string RightID { get; set; }
        public string RState { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
