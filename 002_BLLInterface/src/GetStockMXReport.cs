/*
 * Builds one page of the real-time stock detail report. The BasePhoneInterface for the request's
 * edition returns the stock rows, which first get any columns they lack. The rows are then cut to
 * the requested page and mapped into StockMXReport objects. Totals of Qty, Total and AveTotal are
 * summed over the whole table rather than the page. Everything is returned as a one-element list
 * of SumStockDetailReport.
 */
using DBUtility.PhoneInterface;
using Model.JsonClass;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL.Interface
{
    /// <summary>
    /// 实时库存明细表
    /// </summary>
    public class GetStockMXReport : BaseInterfaceBLL
    {

        public List<SumStockDetailReport> GetList(GetStockFZReportRootObject json)
        {
            List<SumStockDetailReport> sumStockSumReportList = new List<SumStockDetailReport>();
            SumStockDetailReport sumStockTypeSumReport = new SumStockDetailReport();
            List<StockMXReport> StockMXReportList = new List<StockMXReport>();
            BasePhoneInterface _BasePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            DataTable BodyDt = _BasePhoneInterface.GetStockMXReport(json);
            // Missing columns are added so that reading BarCode, AveTotal or RetailPrice by name
            // below does not throw. An added column holds DBNull in every row, which becomes an
            // empty string in the output.
            if (!BodyDt.Columns.Contains("PStandard"))
            {
                BodyDt.Columns.Add("PStandard", typeof(string));
            }
            if (!BodyDt.Columns.Contains("BarCode"))
            {
                BodyDt.Columns.Add("BarCode", typeof(string));
            }
            if (!BodyDt.Columns.Contains("AveTotal"))
            {
                BodyDt.Columns.Add("AveTotal", typeof(decimal));
            }
            if (!BodyDt.Columns.Contains("PType"))
            {
                BodyDt.Columns.Add("PType", typeof(string));
            }
            if (!BodyDt.Columns.Contains("RetailPrice"))
            {
                BodyDt.Columns.Add("RetailPrice", typeof(string));
            }
            if (!BodyDt.Columns.Contains("Unit1"))
            {
                BodyDt.Columns.Add("Unit1", typeof(string));
            }
            if (!BodyDt.Columns.Contains("Qty1"))
            {
                BodyDt.Columns.Add("Qty1", typeof(string));
            }


            int count = BodyDt.Rows.Count;
            // CountNub arrives as a string, and int.Parse throws on text that is not a whole
            // number.
            int CountNum = int.Parse(json.CountNub);
            int Tmp_i; int Tmp_j;
            // Uses the same page bounds as the sales order report. Page 1 is rows 0 to 17, and
            // page n from 2 upward is rows 20n-22 to 20n-3, so page 2 is rows 18 to 37.
            if (CountNum == 1)
            {
                Tmp_i = 0;
                Tmp_j = 18;
            }
            else
            {
                Tmp_i = 20 * (CountNum - 1) - 1 - 1;
                Tmp_j = 20 * CountNum - 1 - 1;
            }

            // A page past the end returns an empty BodyList, and none of the three sums is
            // computed.
            if (Tmp_i > count)
            {
                sumStockTypeSumReport.BodyList = new List<StockMXReport>();
                sumStockSumReportList.Add(sumStockTypeSumReport);
                return sumStockSumReportList;
            }
            if (Tmp_j > count)
            {
                Tmp_j = count;
            }

            for (int i = Tmp_i; i < Tmp_j; i++)
            {
                // Sonnum goes through int.Parse, so an empty or non-integer value throws. The
                // other fields are copied as trimmed strings.
                StockMXReportList.Add(new StockMXReport()
                {
                    PTypeID_ = BodyDt.Rows[i]["PTypeID_"].ToString().Trim(),
                    ParID_ = BodyDt.Rows[i]["ParID_"].ToString().Trim(),
                    Sonnum = int.Parse(BodyDt.Rows[i]["Sonnum"].ToString().Trim()),
                    BarCode = BodyDt.Rows[i]["BarCode"].ToString().Trim(),
                    PTypeName = BodyDt.Rows[i]["PTypeName"].ToString().Trim(),
                    ColorID = BodyDt.Rows[i]["ColorID"].ToString().Trim(),
                    ColorName = BodyDt.Rows[i]["ColorName"].ToString().Trim(),
                    SizeId = BodyDt.Rows[i]["SizeId"].ToString().Trim(),
                    SizeName = BodyDt.Rows[i]["SizeName"].ToString().Trim(),
                    Unit = BodyDt.Rows[i]["Unit"].ToString().Trim(),
                    Qty = BodyDt.Rows[i]["Qty"].ToString().Trim(),
                    Price = BodyDt.Rows[i]["Price"].ToString().Trim(),
                    AveTotal = BodyDt.Rows[i]["AveTotal"].ToString().Trim(),
                    RetailPrice = BodyDt.Rows[i]["RetailPrice"].ToString().Trim(),
                    Total = BodyDt.Rows[i]["Total"].ToString().Trim()
                });
            }
            // Compute with the filter "true" matches every row, so these sums cover the whole
            // table. If AveTotal was added above, all its values are DBNull and SumRetailTotal
            // comes out as an empty string.
            sumStockTypeSumReport.SumTotal = BodyDt.Compute("sum(Total)", "true").ToString();
            sumStockTypeSumReport.SumQty = BodyDt.Compute("sum(Qty)", "true").ToString();
            sumStockTypeSumReport.SumRetailTotal = BodyDt.Compute("sum(AveTotal)", "true").ToString();


            sumStockTypeSumReport.BodyList = StockMXReportList;
            sumStockSumReportList.Add(sumStockTypeSumReport);

            return sumStockSumReportList;
        }
        /// <summary>
        /// Wrapper returned to the caller, holding sums over all rows plus the current page in
        /// BodyList.
        /// </summary>
        public class SumStockDetailReport
        {
            public string SumQty { get; set; }
            public string SumTotal { get; set; }
            public string SumRetailTotal { get; set; }
            public List<StockMXReport> BodyList { get; set; }
        }

        public class StockMXReport
        {
            public string PTypeID_ { get; set; }
            public string ParID_ { get; set; }
            public int Sonnum { get; set; }
            public string BarCode { get; set; }
            public string PTypeName { get; set; }
            public string ColorID { get; set; }
            public string ColorName { get; set; }
            public string SizeId { get; set; }
            public string SizeName { get; set; }
            public string Unit { get; set; }
            public string Qty { get; set; }
            public string Price { get; set; }
            public string AveTotal { get; set; }
            public string RetailPrice { get; set; }
            public string Total { get; set; }
        }
    }
}
