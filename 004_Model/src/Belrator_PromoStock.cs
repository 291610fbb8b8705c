namespace Model
{
    /// <summary>
    /// 促销仓库（Belrator_PromoStock）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_PromoStock
    {
        public string Nub { get; set; }
        public string BillNumberID { get; set; }
        public string KtypeID { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
