namespace Model
{
    /// <summary>
    /// 商品图片（Belrator_PtypeImage）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_PtypeImage
    {
        public string Nub { get; set; }
        public string PtypeID_ { get; set; }
        public string NubCount { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
