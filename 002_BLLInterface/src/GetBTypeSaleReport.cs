/*
 * Builds one page of a supplier sales report. GetList picks a version-specific provider from
 * back.EditionName and asks it for a DataTable, using one of two queries depending on ClassLinear.
 * It then adds any missing columns it reads and copies a window of rows into BTypeSaleReport
 * objects. Qty, MTotal and Total are summed over the whole table, not just the page. The page rows
 * and the sums come back in one SumBTypeSaleReport, wrapped in a one-element list; both result
 * types are nested in the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Model.JsonClass;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
   public class GetBTypeSaleReport
    {
      
        /// <summary>
        /// 供应商销售明细表
        /// </summary>
        /// <param name="back"></param>
        /// <param name="j"></param>
        /// <returns></returns>
       public List<SumBTypeSaleReport> GetList(GetPTypeSaleReportRootObject back, int j)
        {
            // The caller gets exactly one SumBTypeSaleReport in this list, whether or not the
            // requested page has rows.
            List<SumBTypeSaleReport> blist = new List<SumBTypeSaleReport>();
            SumBTypeSaleReport sb_b = new SumBTypeSaleReport();
            // The provider is resolved per request from EditionName; both report queries below go
            // through it, and j is passed on unchanged.
            BasePhoneInterface bfi = PhoneInterfaceManger.getPhoneInterfaceVersion(back.EditionName);
            List<BTypeSaleReport> list = new List<BTypeSaleReport>();
            DataTable dt = new DataTable();
            // A ClassLinear of "0", null or empty uses GetBTypeSaleReport; any other value, e.g.
            // "1", uses GetBTypeSaleReportLine.
            if (back.ClassLinear == "0" || String.IsNullOrEmpty(back.ClassLinear))
            {
                 dt = bfi.GetBTypeSaleReport(back, j);
            }
            else
            {
                dt = bfi.GetBTypeSaleReportLine(back, j);
            }

            int Rcount = dt.Rows.Count;
            // Columns read below that the provider may omit are added empty, so the row indexers
            // don't throw. Qty, MTotal and Total are added as decimal so the Compute sums still
            // run. BTypeID_, ParID, Sonnum, BTypeCode, BTypeName, Unit and Price are not added and
            // must come from the provider.
            if (!dt.Columns.Contains("HK")) { dt.Columns.Add("HK", typeof(string)); }
            if (!dt.Columns.Contains("Counts")) { dt.Columns.Add("Counts", typeof(string)); }
            if (!dt.Columns.Contains("PStandard")) { dt.Columns.Add("PStandard", typeof(string)); }
            if (!dt.Columns.Contains("PType")) { dt.Columns.Add("PType", typeof(string)); }
            if (!dt.Columns.Contains("MTotal")) { dt.Columns.Add("MTotal", typeof(decimal)); }
            if (!dt.Columns.Contains("MlRate")) { dt.Columns.Add("MlRate", typeof(string)); }
            if (!dt.Columns.Contains("Qty")) { dt.Columns.Add("Qty", typeof(decimal)); }
            if (!dt.Columns.Contains("MTotal")) { dt.Columns.Add("MTotal", typeof(decimal)); }
            if (!dt.Columns.Contains("Total")) { dt.Columns.Add("Total", typeof(decimal)); }
            // int.Parse throws for a CountNub that is null or not a number.
            int pageNumber = int.Parse(back.CountNub);
            int startNub;
            int endNub;
            // Page 1 covers rows 0–17 (18 rows). Page n after that covers 20(n−1)−2 up to 20n−2
            // exclusive, e.g. page 2 is rows 18–37 and page 3 is rows 38–57, so the pages follow
            // each other without gaps or overlap.
            if (pageNumber == 1)
            {
                startNub = 0;
                endNub = 17 + 1;
            }
            else
            {
                startNub = 20 * (pageNumber - 1) - 1 - 1;
                endNub = 20 * (pageNumber) - 1 - 1;
            }

            // Past the end of the data the result is a wrapper with an empty BodyList and null
            // sums. When startNub equals the row count the else branch runs instead: it adds no
            // rows but still fills the sums.
            if (startNub > Rcount)
            {
                sb_b.BodyList =  new List<BTypeSaleReport>();      
                blist.Add(sb_b);
                return blist;
            }
            else
            {
                // Clamping lets the last page be short, e.g. 25 rows on page 2 gives rows 18–24.
                if (endNub > Rcount) { endNub = Rcount; }

                for (int p = startNub; p < endNub; p++)
                {

                    list.Add(new BTypeSaleReport
                    {
                        BTypeID_ = dt.Rows[p]["BTypeID_"].ToString().Trim(),

                        ParID_ = dt.Rows[p]["ParID"].ToString().Trim(),

                        Sonnum = dt.Rows[p]["Sonnum"].ToString().Trim(),

                        BTypeCode = dt.Rows[p]["BTypeCode"].ToString().Trim(),

                        BTypeName = dt.Rows[p]["BTypeName"].ToString().Trim(),

                        Unit = dt.Rows[p]["Unit"].ToString().Trim(),

                        Qty = dt.Rows[p]["Qty"].ToString().Trim(),

                        Price = dt.Rows[p]["Price"].ToString().Trim(),

                        Total = dt.Rows[p]["Total"].ToString().Trim(),

                        MTotal = dt.Rows[p]["MTotal"].ToString().Trim(),

                        HK = dt.Rows[p]["HK"].ToString().Trim(),

                        Counts = dt.Rows[p]["Counts"].ToString().Trim(),

                        MlRate = dt.Rows[p]["MlRate"].ToString().Trim(),

                    });

                }
                // The sums span every row in the table, not only this page, since the filter
                // "true" selects all rows. A column with no non-null values sums to DBNull, which
                // turns into an empty string here.
                sb_b.SumQty = dt.Compute("sum(Qty)", "true").ToString();
                sb_b.SumMTotal = dt.Compute("sum(MTotal)", "true").ToString();
                sb_b.SumTotal = dt.Compute("sum(Total)", "true").ToString();
                sb_b.BodyList = list;
                blist.Add(sb_b);
                return blist;
            }

        }





       /// <summary>
       /// One report line, filled by GetList from a single DataTable row with each value trimmed to
       /// text.
       /// </summary>
       public class BTypeSaleReport
       {

           public string BTypeID_ { get; set; }

           public string ParID_ { get; set; }

           public string Sonnum { get; set; }

           public string BTypeCode { get; set; }

           public string BTypeName { get; set; }
           public string Unit { get; set; }


           public string Qty { get; set; }
           public string Price { get; set; }
           public string Total { get; set; }
           public string MTotal { get; set; }
           public string PStandard { get; set; }
           public string PType { get; set; }


           public string HK { get; set; }


           public string Counts { get; set; }


           public string MlRate { get; set; }



       }
       /// <summary>
       /// Page wrapper: the three sums carry whole-table totals as text, while BodyList holds only
       /// the current page.
       /// </summary>
       public class SumBTypeSaleReport
       {

           public string SumQty { get; set; }
           public string SumTotal { get; set; }
           public string SumMTotal { get; set; }


           public List<BTypeSaleReport> BodyList { get; set; }
       }
    }
}
