/*
 * Carries a result as three strings: ReCode, ReMessage and ReValue.
 */
namespace Model
{
    public class RegModel
    {
        public string ReCode { get; set; }

        public string ReMessage { get; set; }

        public string ReValue { get; set; }
    }
}
