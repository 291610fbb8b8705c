namespace Model
{
    /// <summary>
    /// 促销职员（Belrator_PromoEtype）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_PromoEtype
    {
        public string nub { get; set; }
        public string billnumberid { get; set; }
        public string etypeid { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
