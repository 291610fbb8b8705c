namespace Model
{
    /// <summary>
    /// 促销规则明细（Belrator_PromoRule_list）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_PromoRule_list
    {
        public string Nub { get; set; }
        public string BillNumberID { get; set; }
        /// <summary>
        /// PromoPrice, BuyCoditionQty and GiftQty are text. Parse them before comparing quantities
        /// or pricing a line.
        /// </summary>
        public string PromoPrice { get; set; }
        public string BuyCoditionQty { get; set; }
        public string GiftId { get; set; }
        public string GiftUsercode { get; set; }
        public string GiftFullname { get; set; }
        public string GiftQty { get; set; }
        public string Commet { get; set; }
        public string unitname { get; set; }
        public string unitid { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
