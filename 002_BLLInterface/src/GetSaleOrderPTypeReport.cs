/*
 * Builds one page of the sales order statistics report, in a summary form per product and a detail
 * form that adds color and size. Each method picks a BasePhoneInterface by edition name. That
 * interface fills a body table as its return value and a totals table through a ref parameter. The
 * body rows are cut to the requested page and mapped into row objects. The totals come from the
 * first row of the totals table, so they cover the whole result, not just the page. Both methods
 * return a list holding one wrapper object that carries the totals and the page as BodyList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility.PhoneInterface;
using Model.JsonClass;

namespace BLL.Interface
{
    /// <summary>
    /// 销售订单统计
    /// </summary>
    public class GetSaleOrderPTypeReport
    {
        /// <summary>
        /// 获取销售订单统计数据
        /// </summary>
        public List<SumGetSaleOrderPTypeSumReport> GetSaleOrderPTypeSumReportList(GetSaleOrderPTypeReportObject back, int Type)
        {
            // The result is always a one-element list, including when the requested page lies past
            // the end.
            List<SumGetSaleOrderPTypeSumReport> sumGetSaleOrderPTypeSumReportList = new List<SumGetSaleOrderPTypeSumReport>();
            SumGetSaleOrderPTypeSumReport sumList = new SumGetSaleOrderPTypeSumReport();

            BasePhoneInterface _BasePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(back.EditionName);
            List<GetSaleOrderPTypeSumReport> GetSaleOrderPTypeSumReportList = new List<GetSaleOrderPTypeSumReport>();
            DataTable BodyDt = new DataTable(); DataTable SumDt = new DataTable();
            // SumDt is filled by this call through ref and must be ready before the totals are
            // read below. Copy gives this method its own table of the body rows.
            BodyDt = _BasePhoneInterface.GetSaleOrderPTypeSumReport(back, Type, ref SumDt).Copy();

            int count = BodyDt.Rows.Count;
            int CountNum = back.CountNub;
            int Tmp_i; int Tmp_j;

            // Page 1 covers rows 0 to 17 (18 rows). Each later page covers 20 rows, starting where
            // the previous one ended, and Tmp_j is exclusive. For example, page 2 gives 20*1-2 =
            // 18 up to 20*2-2 = 38, so rows 18 to 37, and page 3 gives rows 38 to 57. Page numbers
            // are expected to start at 1.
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

            // A start beyond the row count returns a wrapper with an empty BodyList and no totals
            // set. A start equal to the row count passes this check, adds no rows and still reads
            // the totals.
            if (Tmp_i > count)
            {
                sumList.BodyList = new List<GetSaleOrderPTypeSumReport>();
                sumGetSaleOrderPTypeSumReportList.Add(sumList);
                return sumGetSaleOrderPTypeSumReportList;
            }
            // Clamps the end so the last page stops at the final row. With 25 rows, page 2 reads
            // rows 18 to 24.
            if (Tmp_j > count)
            {
                Tmp_j = count;
            }

            for (int i = Tmp_i; i < Tmp_j; i++)
            {
                // A numeric column that is blank after trimming, including DBNull, whose ToString
                // is empty, becomes "0" before Double.Parse. Double.Parse uses the current
                // culture, and any other non-numeric text throws. SonNum and NotToQty are kept as
                // trimmed strings.
                GetSaleOrderPTypeSumReportList.Add(new GetSaleOrderPTypeSumReport()
                {
                    PTypeID_ = BodyDt.Rows[i]["PTypeID"].ToString().Trim(),
                    PTypeCode = BodyDt.Rows[i]["PUserCode"].ToString().Trim(),
                    PTypeName = BodyDt.Rows[i]["PFullName"].ToString().Trim(),
                    Unit = BodyDt.Rows[i]["Unit"].ToString().Trim(),
                    StockQty = Double.Parse(BodyDt.Rows[i]["StockQty"].ToString().Trim() == "" ? "0" : BodyDt.Rows[i]["StockQty"].ToString().Trim()),
                    OrderQty =Double.Parse( BodyDt.Rows[i]["OrderQty"].ToString().Trim() == "" ? "0" :  BodyDt.Rows[i]["OrderQty"].ToString().Trim()),
                    OrderToQty = Double.Parse(BodyDt.Rows[i]["OrderToQty"].ToString().Trim() == "" ? "0" : BodyDt.Rows[i]["OrderToQty"].ToString().Trim()),
                    StockTotal = Double.Parse(BodyDt.Rows[i]["StockTotal"].ToString().Trim() == "" ? "0" : BodyDt.Rows[i]["StockTotal"].ToString().Trim()),
                    OrderTotal  =Double.Parse(BodyDt.Rows[i]["OrderTotal"].ToString().Trim() == "" ? "0" : BodyDt.Rows[i]["OrderTotal"].ToString().Trim()),
                    CompleteRate = Double.Parse(BodyDt.Rows[i]["CompleteRate"].ToString().Trim() == "" ? "0" :  BodyDt.Rows[i]["CompleteRate"].ToString().Trim()),
                    Sonnum = BodyDt.Rows[i]["SonNum"].ToString().Trim(),
                    OrderNotToQty = BodyDt.Rows[i]["NotToQty"].ToString().Trim()
                                      
                });
                             
            }

            // Totals are read as strings from the first row of SumDt. The totals table must
            // therefore have at least one row whenever the page is not past the end.
            sumList.SumOrderQty = SumDt.Rows[0]["SumOrderQty"].ToString();
            sumList.SumOrderToQty = SumDt.Rows[0]["SumOrderToQty"].ToString();
            sumList.SumOrderTotal = SumDt.Rows[0]["SumOrderTotal"].ToString();
            sumList.SumStockQty = SumDt.Rows[0]["SumStockQty"].ToString();
            sumList.SumStockTotal = SumDt.Rows[0]["SumStockTotal"].ToString();
            sumList.SumOrderNotToQty = SumDt.Rows[0]["SumNotToQty"].ToString();
             sumList.BodyList = GetSaleOrderPTypeSumReportList;
            sumGetSaleOrderPTypeSumReportList.Add(sumList);

            return sumGetSaleOrderPTypeSumReportList;
        }

        /// <summary>
        /// 获取销售订单统计详细查询数据
        /// </summary>
        public List<SumGetSaleOrderPTypeDetailReport> GetSaleOrderPTypeDetailReportList(string EditionName, string DbName, string LoginID, string BeginDate,
                                                                                        string EndDate,string JHBeginDate,string JHEndDate, string STypeID_, string KTypeID_,
                                                                                        string BTypeID_, string ETypeID_, string PTypeID_, int CountNub, int NotZreo,int Type)
        {
            // Uses the same paging, clamping and totals logic as GetSaleOrderPTypeSumReportList.
            // Here the filters arrive as separate arguments and are all passed on, together with
            // CountNub, NotZreo and Type. Each row also carries color and size.
            List<SumGetSaleOrderPTypeDetailReport> sumGetSaleOrderPTypeDetailReportList = new List<SumGetSaleOrderPTypeDetailReport>();
            SumGetSaleOrderPTypeDetailReport sumList = new SumGetSaleOrderPTypeDetailReport();

            BasePhoneInterface _BasePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<GetSaleOrderPTypeDetailReport> GetSaleOrderPTypeDetailReportList = new List<GetSaleOrderPTypeDetailReport>();
            DataTable BodyDt = new DataTable(); DataTable SumDt = new DataTable();
            BodyDt = _BasePhoneInterface.GetSaleOrderPTypeDetailReport(DbName, LoginID, BeginDate, EndDate, JHBeginDate, JHEndDate, STypeID_, KTypeID_,
                                                                                        BTypeID_, ETypeID_, PTypeID_,CountNub,   NotZreo,Type, ref SumDt).Copy();

            int count = BodyDt.Rows.Count;
            int CountNum =CountNub;
            int Tmp_i; int Tmp_j;

            // Uses the same page bounds as the summary. Page 1 is rows 0 to 17, and page n from 2
            // upward covers rows 20n-22 to 20n-3.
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

            // A page past the end returns an empty BodyList with the Sum fields left unset. The
            // totals table is not read in this case.
            if (Tmp_i > count)
            {
                sumList.BodyList = new List<GetSaleOrderPTypeDetailReport>();
                sumGetSaleOrderPTypeDetailReportList.Add(sumList);
                return sumGetSaleOrderPTypeDetailReportList;
            }
            if (Tmp_j > count)
            {
                Tmp_j = count;
            }

            for (int i = Tmp_i; i < Tmp_j; i++)
            {
                // Color and size values are copied as trimmed strings. The numeric columns get the
                // same blank-to-zero parsing as the summary rows, and NotToQty stays a string.
                GetSaleOrderPTypeDetailReportList.Add(new GetSaleOrderPTypeDetailReport()
                {
                    PTypeID_ = BodyDt.Rows[i]["PTypeID"].ToString().Trim(),
                    PTypeCode = BodyDt.Rows[i]["PUserCode"].ToString().Trim(),
                    PTypeName = BodyDt.Rows[i]["PFullName"].ToString().Trim(),
                    Unit = BodyDt.Rows[i]["Unit"].ToString().Trim(),
                    ColorID = BodyDt.Rows[i]["ColorID"].ToString().Trim(),
                    ColorName = BodyDt.Rows[i]["ColorName"].ToString().Trim(),
                    SizeID = BodyDt.Rows[i]["SizeID"].ToString().Trim(),
                    SizeName = BodyDt.Rows[i]["SizeName"].ToString().Trim(),
                    StockQty = Double.Parse(BodyDt.Rows[i]["StockQty"].ToString().Trim() == "" ? "0" : BodyDt.Rows[i]["StockQty"].ToString().Trim()),
                    OrderQty = Double.Parse(BodyDt.Rows[i]["OrderQty"].ToString().Trim() == "" ? "0" : BodyDt.Rows[i]["OrderQty"].ToString().Trim()),
                    OrderToQty = Double.Parse(BodyDt.Rows[i]["OrderToQty"].ToString().Trim() == "" ? "0" : BodyDt.Rows[i]["OrderToQty"].ToString().Trim()),
                    StockTotal = Double.Parse(BodyDt.Rows[i]["StockTotal"].ToString().Trim() == "" ? "0" : BodyDt.Rows[i]["StockTotal"].ToString().Trim()),
                    OrderTotal = Double.Parse(BodyDt.Rows[i]["OrderTotal"].ToString().Trim() == "" ? "0" : BodyDt.Rows[i]["OrderTotal"].ToString().Trim()),
                    CompleteRate = Double.Parse(BodyDt.Rows[i]["CompleteRate"].ToString().Trim() == "" ? "0" : BodyDt.Rows[i]["CompleteRate"].ToString().Trim()),
                    OrderNotToQty = BodyDt.Rows[i]["NotToQty"].ToString().Trim()
                });
            }

            // These sums describe the whole query result rather than the rows in BodyList.
            sumList.SumOrderQty = SumDt.Rows[0]["SumOrderQty"].ToString();
            sumList.SumOrderToQty = SumDt.Rows[0]["SumOrderToQty"].ToString();
            sumList.SumOrderTotal = SumDt.Rows[0]["SumOrderTotal"].ToString();
            sumList.SumStockQty = SumDt.Rows[0]["SumStockQty"].ToString();
            sumList.SumStockTotal = SumDt.Rows[0]["SumStockTotal"].ToString();
            sumList.SumOrderNotToQty = SumDt.Rows[0]["SumNotToQty"].ToString();
            sumList.BodyList = GetSaleOrderPTypeDetailReportList;
            sumGetSaleOrderPTypeDetailReportList.Add(sumList);

            return sumGetSaleOrderPTypeDetailReportList;
        }

        //销售订单统计表
        public class SumGetSaleOrderPTypeSumReport
        {
            public string SumStockQty { get; set; }
            public string SumStockTotal { get; set; }
            public string SumOrderToQty { get; set; }
            public string SumOrderQty { get; set; }
            public string SumOrderTotal { get; set; }
            public string SumOrderNotToQty { get; set; }
            /// <summary>
            /// Holds only the current page's rows, while the Sum fields hold the totals row as
            /// text.
            /// </summary>
            public List<GetSaleOrderPTypeSumReport> BodyList { get; set; }
        }
        /// <summary>
        /// One product line of the summary report. The numeric amounts are doubles parsed from the
        /// body table, while Sonnum and OrderNotToQty stay strings.
        /// </summary>
        public class GetSaleOrderPTypeSumReport
        {
            public string PTypeID_ { get; set; }
            public string PTypeCode { get; set; }
            public string PTypeName { get; set; }
            public string Unit { get; set; }
            public double StockQty { get; set; }
            public double OrderQty { get; set; }
            public double OrderToQty { get; set; }
            public double StockTotal { get; set; }
            public double OrderTotal { get; set; }
            public double CompleteRate { get; set; }
            public string Sonnum { get; set; }
            public string OrderNotToQty { get; set; }
        }

        //销售订单统计表详细
        public class GetSaleOrderPTypeDetailReport
        {
            public string PTypeID_ { get; set; }
            public string PTypeCode { get; set; }
            public string PTypeName { get; set; }
            public string Unit { get; set; }
            public string ColorID { get; set; }
            public string ColorName { get; set; }
            public string SizeID { get; set; }
            public string SizeName { get; set; }
            public double StockQty { get; set; }
            public double OrderQty { get; set; }
            public double OrderToQty { get; set; }
            public double StockTotal { get; set; }
            public double OrderTotal { get; set; }
            public double CompleteRate { get; set; }
            public string OrderNotToQty { get; set; }
        }

        /// <summary>
        /// Wrapper for the detail report, shaped like SumGetSaleOrderPTypeSumReport but holding
        /// GetSaleOrderPTypeDetailReport rows.
        /// </summary>
        public class SumGetSaleOrderPTypeDetailReport
        {
            public string SumStockQty { get; set; }
            public string SumStockTotal { get; set; }
            public string SumOrderToQty { get; set; }
            public string SumOrderQty { get; set; }
            public string SumOrderTotal { get; set; }
            public string SumOrderNotToQty { get; set; }
            public List<GetSaleOrderPTypeDetailReport> BodyList { get; set; }
        }
    }
}
