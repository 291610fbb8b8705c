namespace Model
{
    /// <summary>
    /// 仓库权限（Belrator_KRight）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_KRight
    {
        public string Etypeid { get; set; }
        public string RightID { get; set; }
        public string RState { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
