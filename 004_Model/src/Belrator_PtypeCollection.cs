namespace Model
{
    /// <summary>
    /// 商品收藏（Belrator_PtypeCollection）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_PtypeCollection
    {
        public string nub { get; set; }
        public string LoginId { get; set; }
        public string Ptypeid_ { get; set; }
        public string Createdate { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
