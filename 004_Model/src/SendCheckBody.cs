/*
 * Carries one check line: order, product, color and size IDs, plus three integer quantities that
 * default to 0.
 */
namespace Model
{
    public class SendCheckBody
    {
        public string DlyOrder { get; set; }

        public string PTypeID { get; set; }

        public string ColorID { get; set; }

        public string SizeID { get; set; }

        public int Qty { get; set; }

        public int PDAQty { get; set; }

        public int SourceQty { get; set; }
    }
}
