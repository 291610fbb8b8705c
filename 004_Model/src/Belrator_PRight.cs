namespace Model
{
    /// <summary>
    /// 商品权限（Belrator_PRight）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_PRight
    {
        public string Etypeid { get; set; }
        public string RightID { get; set; }
        public string RState { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
