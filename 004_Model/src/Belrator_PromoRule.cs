namespace Model
{
    /// <summary>
    /// 促销规则（Belrator_PromoRule）：property names are the columns of the query that fills it.
    /// </summary>
    public class Belrator_PromoRule
    {
        public string Nub { get; set; }
        public string BillNumberID { get; set; }
        public string billcode { get; set; }
        public string PromoName { get; set; }
        public string PromoType { get; set; }
        public string Loginid { get; set; }
        public string CreateDate { get; set; }
        /// <summary>
        /// Dates and times are separate text fields. Callers parse StartDate/EndDate and
        /// StartTime/EndTime themselves before comparing them with the current time.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string PromoDays { get; set; }
        public string PromoDayDetail { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string PromoPtypeQty { get; set; }
        public string Commet { get; set; }
        /// <summary>
        /// deleted and isstop are text flags, not booleans, so compare them as strings.
        /// </summary>
        public string deleted { get; set; }
        public string isstop { get; set; }
        public string xiwamaxtime { get; set; }
    }
}
