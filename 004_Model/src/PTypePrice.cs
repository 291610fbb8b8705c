/*
 * Holds one price entry for a product and unit: Num, product and unit IDs, a price type, the price
 * and a remark.
 */
namespace Model
{
    public class PTypePrice
    {
        private string _num;
        private string _ptypeid_;
        private string _unitid_;
        private string _pricetype;
        /// <summary>
        /// This is the only non-string member. A decimal defaults to 0, so an unset Price reads 0
        /// rather than null, and negative values are accepted.
        /// </summary>
        private decimal _price;
        private string _comment = "";
        public string Num
        {
            get { return _num; }
            set { _num = value; }
        }
        public string PTypeID_
        {
            get { return _ptypeid_; }
            set { _ptypeid_ = value; }
        }
        public string UnitID_
        {
            get { return _unitid_; }
            set { _unitid_ = value; }
        }
        public string PriceType
        {
            get { return _pricetype; }
            set { _pricetype = value; }
        }
        public decimal Price
        {
            get { return _price; }
            set { _price = value; }
        }
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
    }
}
