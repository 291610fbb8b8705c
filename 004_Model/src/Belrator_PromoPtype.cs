namespace Model
{
    /// <summary>
    /// 促销商品（Belrator_PromoPtype）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_PromoPtype
    {
        public string nub { get; set; }
        public string billnumberid { get; set; }
        public string price { get; set; }
        public string unitid { get; set; }
        public string unitname { get; set; }
        public string comment { get; set; }
        public string ptypeid { get; set; }
        public string qty { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
