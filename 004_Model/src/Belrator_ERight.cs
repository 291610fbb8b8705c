namespace Model
{
    /// <summary>
    /// 职员权限（Belrator_ERight）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_ERight
    {
        public string Etypeid { get; set; }
        public string RightID { get; set; }
        public string RState { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
