namespace Model
{
    /// <summary>
    /// 商品分类（Belrator_PtypeClass）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_PtypeClass
    {
        public string nub { get; set; }
        public string classname { get; set; }
        public string classtype { get; set; }
        public string comment { get; set; }
        public string deleted { get; set; }
        public string isstop { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
