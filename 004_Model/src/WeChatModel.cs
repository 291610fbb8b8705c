/*
 * Groups four plain data classes in a nested WeChatModel namespace, each made only of string
 * auto-properties that read null until set.
 */
namespace Model
{
    namespace WeChatModel
    {
        /// <summary>
        /// ReturnWhere mixes a type's tree fields, such as ParID, Leveal, Sonnum and Soncount, with
        /// contact fields and a separate StypeID and StypeName.
        /// </summary>
        public class ReturnWhere
        {
            public string TypeID { get; set; }
            public string ParID { get; set; }
            public string Leveal { get; set; }
            public string Sonnum { get; set; }
            public string Soncount { get; set; }
            public string UserCode { get; set; }
            public string FullName { get; set; }
            public string BarCode { get; set; }
            public string Address { get; set; }
            public string Tel { get; set; }

            public string StypeID { get; set; }
            public string StypeName { get; set; }
        }
        /// <summary>
        /// ReturnBillNameWhere holds bill type, bill name, bill head, type name and a separate
        /// billtypeid, all as text.
        /// </summary>
        public class ReturnBillNameWhere
        {
            public string billtype { get; set; }
            public string billname { get; set; }
            public string billhead { get; set; }
            public string typename { get; set; }

            public string billtypeid { get; set; }
        }

        /// <summary>
        /// GetUserData ties a SysID and LoginID to a mobile number, WeChatID, person, state and
        /// remark.
        /// </summary>
        public class GetUserData
        {
            public string SysID { get; set; }

            public string LoginID { get; set; }

            public string Mobile { get; set; }

            public string WeChatID { get; set; }

            public string Person { get; set; }

            public string State { get; set; }

            public string Comment { get; set; }
        }

        /// <summary>
        /// The quantities and totals here are strings, so summing sale and back-sale figures needs
        /// parsing, and a value like 12.50 keeps its text form.
        /// </summary>
        public class ReportDaySumMaryModel
        {
            public string saleqty { get; set; }

            public string saletotal { get; set; }

            public string backsaleqty { get; set; }

            public string backsaletotal { get; set; }

            public string CollectionBillTotal { get; set; }

            public string loginid { get; set; }

            public string loginname { get; set; }
        }
    }
}
