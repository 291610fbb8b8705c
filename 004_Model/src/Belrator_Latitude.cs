namespace Model
{
    /// <summary>
    /// 往来单位坐标（Belrator_Latitude）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_Latitude
    {
        public string btypeid { get; set; }
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
