namespace Model
{
    /// <summary>
    /// 促销往来单位（Belrator_PromoBtype）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_PromoBtype
    {
        public string Nub { get; set; }
        public string BillNumberID { get; set; }
        public string BtypeID { get; set; }
        public string type { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
