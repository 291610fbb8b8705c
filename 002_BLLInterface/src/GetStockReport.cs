/*
 * Turns report tables from a version-specific phone interface into lists of DTOs for the mobile
 * client. Every method except GetBillTypeName picks a BasePhoneInterface through
 * PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName) and asks it for a DataTable. It then
 * adds any columns the later row reads expect and copies rows into the nested DTO classes declared
 * at the end of the class. The report methods page the table in memory by CountNub, while their
 * totals come from DataTable.Compute over every row, not just the page. The receivable and payable
 * ledgers also run a balance from an opening figure and pass their table through GetBillTypeName
 * so each row can carry a bill type name.
 */
namespace BLL.Interface
{
    using DBUtility;
    using DBUtility.PhoneInterface;
    using Model;
    using Model.JsonClass;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 库存报表
    /// </summary>
    public class GetStockReport : BaseInterfaceBLL
    {
        /// <summary>
        /// 库存报表
        /// </summary>
        public List<SumStockReport> GetList(GetStockReportRootObject json, int j)
        {
            // Fetches the whole stock table for the filter in json, passing j through, and pads
            // the columns it lacks. It then pages the table by CountNub and wraps the page and the
            // whole-table totals in one SumStockReport. Every return path adds that single item,
            // so the list always holds exactly one element, even when there is no data.
            int num;
            List<SumStockReport> list = new List<SumStockReport>();
            SumStockReport item = new SumStockReport();
            List<StockReport> source = new List<StockReport>();
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            DataTable dt = new DataTable();
            // A null or empty STypeID_ becomes an empty string before it reaches the interface; a
            // non-empty value is assigned to itself and left unchanged.
            if (!string.IsNullOrEmpty(json.STypeID_))
            {
                json.STypeID_ = json.STypeID_;
            }
            else
            {
                json.STypeID_ = "";
            }
            dt = phoneInterfaceVersion.GetStockReport(json, j);
            // A null or row-less table short-circuits to one SumStockReport with an empty BodyList
            // and null totals.
            if ((dt == null) || (dt.Rows.Count < 1))
            {
                item.BodyList = new List<StockReport>();
                list.Add(item);
                return list;
            }
            // The row mapping below reads these columns by name, and DataRow throws for a column
            // the table lacks. An added column holds only nulls, which DBNull.ToString turns into
            // empty strings.
            if (!dt.Columns.Contains("PStandard"))
            {
                dt.Columns.Add("PStandard", typeof(string));
            }
            if (!dt.Columns.Contains("BarCode"))
            {
                dt.Columns.Add("BarCode", typeof(string));
            }
            if (!dt.Columns.Contains("AveTotal"))
            {
                dt.Columns.Add("AveTotal", typeof(decimal));
            }
            if (!dt.Columns.Contains("PType"))
            {
                dt.Columns.Add("PType", typeof(string));
            }
            if (!dt.Columns.Contains("RetailPrice"))
            {
                dt.Columns.Add("RetailPrice", typeof(string));
            }
            if (!dt.Columns.Contains("Unit1"))
            {
                dt.Columns.Add("Unit1", typeof(string));
            }
            if (!dt.Columns.Contains("Qty1"))
            {
                dt.Columns.Add("Qty1", typeof(string));
            }
            int count = dt.Rows.Count;
            // num is the first row index and num3 the exclusive end. Page 1 covers rows 0 to 17
            // (18 rows), and page n ≥ 2 covers rows 20(n-1)-2 up to 20n-2. Example: CountNub "3"
            // gives num = 38 and num3 = 58, so rows 38..57. int.Parse throws on a non-numeric
            // CountNub.
            int num3 = int.Parse(json.CountNub);
            if (num3 == 1)
            {
                num = 0;
                num3 = (num + 20) - 2;
            }
            else
            {
                num = (20 * (num3 - 1)) - 2;
                num3 = (20 * num3) - 2;
            }
            // A start index past the row count falls through to the empty result at the end. A
            // start equal to the count gives an empty page, but the totals are still filled.
            if (num <= count)
            {
                // Clamps the end so the last, partial page stops at the final row; for example, 45
                // rows on page 3 gives rows 38..44.
                if (num3 > count)
                {
                    num3 = count;
                }
                for (int i = num; i < num3; i++)
                {
                    // Sonnum is parsed with int.Parse, so the source column must hold integer text
                    // on every paged row; the other fields are trimmed strings. None of these
                    // assignments reads BarCode.
                    source.Add(new StockReport { UserCode = dt.Rows[i]["PTypeCode"].ToString().Trim(), PTypeID_ = dt.Rows[i]["PTypeID_"].ToString().Trim(), ParID_ = dt.Rows[i]["ParID_"].ToString().Trim(), Sonnum = int.Parse(dt.Rows[i]["Sonnum"].ToString().Trim()), PStandard = dt.Rows[i]["PStandard"].ToString().Trim(), PType = dt.Rows[i]["PType"].ToString().Trim(), PTypeName = dt.Rows[i]["PTypeName"].ToString().Trim(), Unit = dt.Rows[i]["Unit"].ToString().Trim(), Qty = dt.Rows[i]["Qty"].ToString().Trim(), Unit1 = dt.Rows[i]["Unit1"].ToString().Trim(), Qty1 = dt.Rows[i]["Qty1"].ToString().Trim(), Price = dt.Rows[i]["Price"].ToString().Trim(), AveTotal = dt.Rows[i]["AveTotal"].ToString().Trim(), RetailPrice = dt.Rows[i]["RetailPrice"].ToString().Trim(), Total = dt.Rows[i]["Total"].ToString().Trim() });
                }
                // The "true" filter selects every row, so these sums cover the whole table, not
                // only the current page. SumRetailTotal is the sum of AveTotal.
                item.SumQty = dt.Compute("sum(Qty)", "true").ToString();
                item.SumRetailTotal = dt.Compute("sum(AveTotal)", "true").ToString();
                item.SumTotal = dt.Compute("sum(Total)", "true").ToString();
                item.BodyList = source;
                list.Add(item);
                return list;
            }
            item.BodyList = new List<StockReport>();
            list.Add(item);
            return list;
        }

        /// <summary>
        /// 库存即时查询
        /// </summary>
        public List<SumStockReport> GetLinearList(GetStockReportRootObject json)
        {
            // Mirrors GetList, except that it calls the interface's GetLinearList with json alone
            // and does not touch STypeID_. The padding, paging and totals are the same, and it
            // likewise returns exactly one SumStockReport.
            int num;
            List<SumStockReport> list = new List<SumStockReport>();
            SumStockReport item = new SumStockReport();
            List<StockReport> source = new List<StockReport>();
            DataTable linearList = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName).GetLinearList(json);
            if ((linearList == null) || (linearList.Rows.Count < 1))
            {
                item.BodyList = new List<StockReport>();
                list.Add(item);
                return list;
            }
            if (!linearList.Columns.Contains("PStandard"))
            {
                linearList.Columns.Add("PStandard", typeof(string));
            }
            if (!linearList.Columns.Contains("PType"))
            {
                linearList.Columns.Add("PType", typeof(string));
            }
            // The first check above has already added PStandard when it was missing, so this
            // repeat does nothing; the same holds for the second PType check.
            if (!linearList.Columns.Contains("PStandard"))
            {
                linearList.Columns.Add("PStandard", typeof(string));
            }
            if (!linearList.Columns.Contains("BarCode"))
            {
                linearList.Columns.Add("BarCode", typeof(string));
            }
            if (!linearList.Columns.Contains("AveTotal"))
            {
                linearList.Columns.Add("AveTotal", typeof(decimal));
            }
            if (!linearList.Columns.Contains("PType"))
            {
                linearList.Columns.Add("PType", typeof(string));
            }
            if (!linearList.Columns.Contains("RetailPrice"))
            {
                linearList.Columns.Add("RetailPrice", typeof(string));
            }
            if (!linearList.Columns.Contains("Unit1"))
            {
                linearList.Columns.Add("Unit1", typeof(string));
            }
            if (!linearList.Columns.Contains("Qty1"))
            {
                linearList.Columns.Add("Qty1", typeof(string));
            }
            int count = linearList.Rows.Count;
            // Same paging as GetList: page 1 is rows 0..17, and page n ≥ 2 is rows 20(n-1)-2
            // through 20n-3.
            int num3 = int.Parse(json.CountNub);
            if (num3 == 1)
            {
                num = 0;
                num3 = (num + 20) - 2;
            }
            else
            {
                num = (20 * (num3 - 1)) - 2;
                num3 = (20 * num3) - 2;
            }
            if (num <= count)
            {
                if (num3 > count)
                {
                    num3 = count;
                }
                for (int i = num; i < num3; i++)
                {
                    source.Add(new StockReport { UserCode = linearList.Rows[i]["PTypeCode"].ToString().Trim(), PTypeID_ = linearList.Rows[i]["PTypeID_"].ToString().Trim(), ParID_ = linearList.Rows[i]["ParID_"].ToString().Trim(), Sonnum = int.Parse(linearList.Rows[i]["Sonnum"].ToString().Trim()), PStandard = linearList.Rows[i]["PStandard"].ToString().Trim(), PType = linearList.Rows[i]["PType"].ToString().Trim(), PTypeName = linearList.Rows[i]["PTypeName"].ToString().Trim(), Unit = linearList.Rows[i]["Unit"].ToString().Trim(), Qty = linearList.Rows[i]["Qty"].ToString().Trim(), Unit1 = linearList.Rows[i]["Unit1"].ToString().Trim(), Qty1 = linearList.Rows[i]["Qty1"].ToString().Trim(), Price = linearList.Rows[i]["Price"].ToString().Trim(), Total = linearList.Rows[i]["Total"].ToString().Trim(), AveTotal = linearList.Rows[i]["AveTotal"].ToString().Trim(), RetailPrice = linearList.Rows[i]["RetailPrice"].ToString().Trim() });
                }
                // The totals again span every row of linearList, whatever the page.
                item.SumQty = linearList.Compute("sum(Qty)", "true").ToString();
                item.SumRetailTotal = linearList.Compute("sum(AveTotal)", "true").ToString();
                item.SumTotal = linearList.Compute("sum(Total)", "true").ToString();
                item.BodyList = source;
                list.Add(item);
                return list;
            }
            item.BodyList = new List<StockReport>();
            list.Add(item);
            return list;
        }

        /// <summary>
        /// 库位查询
        /// </summary>
        public List<StockAreaReport> GetStockAreaReport(string EditionName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, string CountNub, string UserId, string DbName, string CargoID, string ColorID, string SizeID)
        {
            // Asks the interface for stock-location rows, always passing "1" as its page argument,
            // and pages locally by CountNub. It returns a flat list of StockAreaReport rows with
            // no totals, and an empty list when the page starts past the data.
            int num;
            List<StockAreaReport> list = new List<StockAreaReport>();
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Copy() gives a separate DataTable with the same schema and rows, so the columns
            // added below change only this copy.
            DataTable dt = phoneInterfaceVersion.GetStockAreaReport(DbName, SortID, KTypeID_, PTypeID_, STypeID_, "1", UserId, CargoID, ColorID, SizeID).Copy();
            if (!dt.Columns.Contains("AveTotal"))
            {
                dt.Columns.Add("AveTotal", typeof(string));
            }
            if (!dt.Columns.Contains("RetailPrice"))
            {
                dt.Columns.Add("RetailPrice", typeof(string));
            }
            if (!dt.Columns.Contains("SizeId"))
            {
                dt.Columns.Add("SizeId", typeof(string));
            }
            if (!dt.Columns.Contains("SizeName"))
            {
                dt.Columns.Add("SizeName", typeof(string));
            }
            if (!dt.Columns.Contains("ColorName"))
            {
                dt.Columns.Add("ColorName", typeof(string));
            }
            if (!dt.Columns.Contains("ColorID"))
            {
                dt.Columns.Add("ColorID", typeof(string));
            }
            if (!dt.Columns.Contains("BarCode"))
            {
                dt.Columns.Add("BarCode", typeof(string));
            }
            if (!dt.Columns.Contains("ParID_"))
            {
                dt.Columns.Add("ParID_", typeof(string));
            }
            // Sonnum is added as a string column, because StockAreaReport.Sonnum is a string and
            // is copied without parsing.
            if (!dt.Columns.Contains("Sonnum"))
            {
                dt.Columns.Add("Sonnum", typeof(string));
            }
            if (!dt.Columns.Contains("PStandard"))
            {
                dt.Columns.Add("PStandard", typeof(string));
            }
            if (!dt.Columns.Contains("PType"))
            {
                dt.Columns.Add("PType", typeof(string));
            }
            int count = dt.Rows.Count;
            // Same page arithmetic as the stock reports; for example, CountNub "2" yields rows
            // 18..37.
            int num3 = int.Parse(CountNub);
            if (num3 == 1)
            {
                num = 0;
                num3 = (num + 20) - 2;
            }
            else
            {
                num = (20 * (num3 - 1)) - 2;
                num3 = (20 * num3) - 2;
            }
            // Unlike the stock methods, this returns the bare empty list rather than a wrapper
            // item.
            if (num > count)
            {
                return list;
            }
            if (num3 > count)
            {
                num3 = count;
            }
            for (int i = num; i < num3; i++)
            {
                list.Add(new StockAreaReport { PTypeID_ = dt.Rows[i]["PTypeID_"].ToString().Trim(), ColorID = dt.Rows[i]["ColorID"].ToString().Trim(), ColorName = dt.Rows[i]["ColorName"].ToString().Trim(), SizeId = dt.Rows[i]["SizeId"].ToString().Trim(), SizeName = dt.Rows[i]["SizeName"].ToString().Trim(), ParID_ = dt.Rows[i]["ParID_"].ToString().Trim(), Sonnum = dt.Rows[i]["Sonnum"].ToString().Trim(), BarCode = dt.Rows[i]["BarCode"].ToString().Trim(), PTypeName = dt.Rows[i]["PTypeName"].ToString().Trim(), KTypeID_ = dt.Rows[i]["KTypeID_"].ToString().Trim(), KTypeName = dt.Rows[i]["KTypeName"].ToString().Trim(), Unit = dt.Rows[i]["Unit"].ToString().Trim(), Qty = dt.Rows[i]["Qty"].ToString().Trim(), Price = dt.Rows[i]["Price"].ToString().Trim(), Total = dt.Rows[i]["Total"].ToString().Trim(), AveTotal = dt.Rows[i]["AveTotal"].ToString().Trim(), RetailPrice = dt.Rows[i]["RetailPrice"].ToString().Trim(), PStandard = dt.Rows[i]["PStandard"].ToString().Trim(), PType = dt.Rows[i]["PType"].ToString().Trim() });
            }
            return list;
        }

        /// <summary>
        /// 应收账款汇总查询(按往来单位)按分页获取
        /// </summary>
        public List<SumBTypeAPTotalReport> GetBTypeAPTotalReport(GetBTypeAPTotalReportRootObject json, int len)
        {
            // Pages the per-counterparty receivable/payable summary and returns one
            // SumBTypeAPTotalReport. It holds the page plus SumAPTotal and SumARTotal over all
            // rows; len is only passed on to the interface.
            int num;
            List<SumBTypeAPTotalReport> list = new List<SumBTypeAPTotalReport>();
            SumBTypeAPTotalReport item = new SumBTypeAPTotalReport();
            List<BTypeAPTotalReport> source = new List<BTypeAPTotalReport>();
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            DataTable dt = phoneInterfaceVersion.GetBTypeAPTotalReport(json, len);
            if ((dt == null) || (dt.Rows.Count < 1))
            {
                item.BodyList = new List<BTypeAPTotalReport>();
                list.Add(item);
                return list;
            }
            // ARTotal and APTotal are added as decimal columns and are the ones Compute sums
            // later. YPTotal and YRTotal are only read as text.
            if (!dt.Columns.Contains("ARTotal"))
            {
                dt.Columns.Add("ARTotal", typeof(decimal));
            }
            if (!dt.Columns.Contains("APTotal"))
            {
                dt.Columns.Add("APTotal", typeof(decimal));
            }
            if (!dt.Columns.Contains("YPTotal"))
            {
                dt.Columns.Add("YPTotal", typeof(string));
            }
            if (!dt.Columns.Contains("YRTotal"))
            {
                dt.Columns.Add("YRTotal", typeof(string));
            }
            int count = dt.Rows.Count;
            // Same paging keyed by CountNub: 18 rows on page 1, then 20 per page.
            int num3 = int.Parse(json.CountNub);
            if (num3 == 1)
            {
                num = 0;
                num3 = (num + 20) - 2;
            }
            else
            {
                num = (20 * (num3 - 1)) - 2;
                num3 = (20 * num3) - 2;
            }
            if (num <= count)
            {
                if (num3 > count)
                {
                    num3 = count;
                }
                for (int i = num; i < num3; i++)
                {
                    // ParID_ is read from a column named ParID, not ParID_, so the interface's
                    // table must carry that name; ParID is not among the padded columns.
                    source.Add(new BTypeAPTotalReport { BTypeID_ = dt.Rows[i]["BTypeID_"].ToString().Trim(), ParID_ = dt.Rows[i]["ParID"].ToString().Trim(), Sonnum = dt.Rows[i]["Sonnum"].ToString().Trim(), BTypeName = dt.Rows[i]["BTypeName"].ToString().Trim(), ARTotal = dt.Rows[i]["ARTotal"].ToString().Trim(), APTotal = dt.Rows[i]["APTotal"].ToString().Trim(), YPTotal = dt.Rows[i]["YPTotal"].ToString().Trim(), YRTotal = dt.Rows[i]["YRTotal"].ToString().Trim() });
                }
                // Both sums cover every row of dt, independent of the page.
                item.SumAPTotal = dt.Compute("sum(APTotal)", "true").ToString();
                item.SumARTotal = dt.Compute("sum(ARTotal)", "true").ToString();
                item.BodyList = source;
                list.Add(item);
                return list;
            }
            item.BodyList = new List<BTypeAPTotalReport>();
            list.Add(item);
            return list;
        }

        /// <summary>
        /// 应收账款汇总查询(线性)(按往来单位)按分页获取
        /// </summary>
        public List<SumBTypeAPTotalReport> GetBTypeAPTotalLinerReport(GetBTypeAPTotalReportRootObject json, int len)
        {
            // Same as GetBTypeAPTotalReport, but it calls the interface's
            // GetBTypeAPTotalLinerReport and pads only YPTotal and YRTotal. ARTotal, APTotal,
            // BTypeID_, ParID, Sonnum and BTypeName must therefore all come from the interface.
            int num;
            List<SumBTypeAPTotalReport> list = new List<SumBTypeAPTotalReport>();
            SumBTypeAPTotalReport item = new SumBTypeAPTotalReport();
            List<BTypeAPTotalReport> source = new List<BTypeAPTotalReport>();
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            DataTable dt = phoneInterfaceVersion.GetBTypeAPTotalLinerReport(json, len);
            if ((dt == null) || (dt.Rows.Count < 1))
            {
                item.BodyList = new List<BTypeAPTotalReport>();
                list.Add(item);
                return list;
            }
            // Adding columns does not change the row count, so reading it first gives the same
            // value.
            int count = dt.Rows.Count;
            if (!dt.Columns.Contains("YPTotal"))
            {
                dt.Columns.Add("YPTotal", typeof(string));
            }
            if (!dt.Columns.Contains("YRTotal"))
            {
                dt.Columns.Add("YRTotal", typeof(string));
            }
            // By now both columns exist, so these repeated checks do nothing.
            if (!dt.Columns.Contains("YPTotal"))
            {
                dt.Columns.Add("YPTotal", typeof(string));
            }
            if (!dt.Columns.Contains("YRTotal"))
            {
                dt.Columns.Add("YRTotal", typeof(string));
            }
            int num3 = int.Parse(json.CountNub);
            if (num3 == 1)
            {
                num = 0;
                num3 = (num + 20) - 2;
            }
            else
            {
                num = (20 * (num3 - 1)) - 2;
                num3 = (20 * num3) - 2;
            }
            // A start index beyond the data yields the empty wrapper at the end.
            if (num <= count)
            {
                if (num3 > count)
                {
                    num3 = count;
                }
                for (int i = num; i < num3; i++)
                {
                    source.Add(new BTypeAPTotalReport { BTypeID_ = dt.Rows[i]["BTypeID_"].ToString().Trim(), ParID_ = dt.Rows[i]["ParID"].ToString().Trim(), Sonnum = dt.Rows[i]["Sonnum"].ToString().Trim(), BTypeName = dt.Rows[i]["BTypeName"].ToString().Trim(), ARTotal = dt.Rows[i]["ARTotal"].ToString().Trim(), APTotal = dt.Rows[i]["APTotal"].ToString().Trim(), YPTotal = dt.Rows[i]["YPTotal"].ToString().Trim(), YRTotal = dt.Rows[i]["YRTotal"].ToString().Trim() });
                }
                // As in the non-linear version, the sums are over the whole table.
                item.SumAPTotal = dt.Compute("sum(APTotal)", "true").ToString();
                item.SumARTotal = dt.Compute("sum(ARTotal)", "true").ToString();
                item.BodyList = source;
                list.Add(item);
                return list;
            }
            item.BodyList = new List<BTypeAPTotalReport>();
            list.Add(item);
            return list;
        }

        /// <summary>
        ///  应收款分组查询()按分页获取
        /// </summary>
        public List<SumBTypeDetailReport> GetReceivableListfz(string EditionName, string STypeID_, string BeginDate, string EndDate, string BTypeID_, string CountNub, string DbName)
        {
            // Builds a paged receivable ledger for one counterparty and date range. The interface
            // fills dt with the bill rows and, through ref, fills bL with the opening balance.
            // Each returned row carries the running balance up to and including that bill. The
            // single SumBTypeDetailReport carries the opening balance, the column totals and the
            // closing balance.
            int num;
            List<SumBTypeDetailReport> list = new List<SumBTypeDetailReport>();
            SumBTypeDetailReport item = new SumBTypeDetailReport();
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = new DataTable();
            List<BTypeDetailReport> source = new List<BTypeDetailReport>();
            DataTable bL = new DataTable();
            // GetBillTypeName adds and fills BillTypeName before the padding below, so the later
            // BillTypeName check finds the column already present.
            dt = this.GetBillTypeName(EditionName, phoneInterfaceVersion.GetReceivableListfz(DbName, STypeID_, BeginDate, EndDate, BTypeID_, ref bL));
            // Of the padded columns, the mapping below reads only BillTypeName. The other columns
            // it reads (vchcode, date, number, Comment, increase, reduce, vchtype) must come from
            // the interface.
            if (!dt.Columns.Contains("nystotal"))
            {
                dt.Columns.Add("nystotal", typeof(decimal));
            }
            if (!dt.Columns.Contains("addtotal"))
            {
                dt.Columns.Add("addtotal", typeof(decimal));
            }
            if (!dt.Columns.Contains("rate"))
            {
                dt.Columns.Add("rate", typeof(decimal));
            }
            if (!dt.Columns.Contains("RedWord"))
            {
                dt.Columns.Add("RedWord", typeof(decimal));
            }
            if (!dt.Columns.Contains("cfullname"))
            {
                dt.Columns.Add("cfullname", typeof(decimal));
            }
            if (!dt.Columns.Contains("rectotal"))
            {
                dt.Columns.Add("rectotal", typeof(decimal));
            }
            if (!dt.Columns.Contains("BeforeData"))
            {
                dt.Columns.Add("BeforeData", typeof(decimal));
            }
            if (!dt.Columns.Contains("BillTypeName"))
            {
                dt.Columns.Add("BillTypeName", typeof(decimal));
            }
            int count = dt.Rows.Count;
            // Same paging: page 1 covers rows 0..17, and page n ≥ 2 covers rows 20(n-1)-2 through
            // 20n-3.
            int num3 = int.Parse(CountNub);
            if (num3 == 1)
            {
                num = 0;
                num3 = (num + 20) - 2;
            }
            else
            {
                num = (20 * (num3 - 1)) - 2;
                num3 = (20 * num3) - 2;
            }
            // A page past the data returns here, before the opening balance is read, so BeforeData
            // stays null in that case.
            if (num > count)
            {
                item.BodyList = new List<BTypeDetailReport>();
                list.Add(item);
                return list;
            }
            if (num3 > count)
            {
                num3 = count;
            }
            // num5 is the opening balance from the first cell of bL, with a blank cell read as 0.
            // num6 starts from it and becomes the running balance. double.Parse throws on
            // non-numeric text.
            double num5 = 0.0;
            double num6 = 0.0;
            if (bL.Rows.Count > 0)
            {
                num5 = double.Parse(((bL.Rows[0][0].ToString().Trim() == "") ? "0" : bL.Rows[0][0].ToString().Trim()));
                num6 += num5;
            }
            // With an empty ledger, only page 1 reaches here, since later pages leave at the
            // earlier check. It reports the opening balance with no rows.
            if ((dt == null) || (dt.Rows.Count < 1))
            {
                item.BeforeData = num5.ToString();
                item.BodyList = new List<BTypeDetailReport>();
                list.Add(item);
                return list;
            }
            // The loop starts at row 0, not at the page start, so the running balance includes
            // every earlier bill. Rows before num only update the balance and are then skipped by
            // continue.
            for (int i = 0; i < num3; i++)
            {
                double num7 = double.Parse(((dt.Rows[i]["increase"].ToString().Trim() == "") ? "0" : dt.Rows[i]["increase"].ToString().Trim()));
                double num8 = double.Parse(((dt.Rows[i]["reduce"].ToString().Trim() == "") ? "0" : dt.Rows[i]["reduce"].ToString().Trim()));
                // A receivable balance rises by increase and falls by reduce. Example: opening 100
                // and a row with increase 50 and reduce 20 gives 130.
                num6 = (num6 + num7) - num8;
                if (i < num)
                {
                    continue;
                }
                string billType = Billtype.GetBillType(EditionName, dt.Rows[i]["vchtype"].ToString());
                // Naddtotal takes the increase and Rectotal the reduce. Nystotal is the balance
                // after this row, and every row repeats the opening balance in BeforeData.
                source.Add(new BTypeDetailReport { BillNumberId = dt.Rows[i]["vchcode"].ToString().Trim(), BillDate = dt.Rows[i]["date"].ToString().Trim(), BillCode = dt.Rows[i]["number"].ToString().Trim(), Comment = dt.Rows[i]["Comment"].ToString().Trim(), Naddtotal = num7.ToString(), BillName = dt.Rows[i]["BillTypeName"].ToString().Trim(), BillType = billType, Rectotal = num8.ToString(), Nystotal = num6.ToString(), BeforeData = num5.ToString() });
            }
            // These column totals are computed over all rows of dt, not only the page.
            item.SumRecTotal = dt.Compute("sum(reduce)", "true").ToString();
            item.SumNaddTotal = dt.Compute("sum(increase)", "true").ToString();
            item.BodyList = source;
            item.BeforeData = num5.ToString();
            // Closing balance = opening - total reduce + total increase, which equals the balance
            // after the last row of the whole table. For the one-row example above: 100 - 20 + 50
            // = 130.
            item.SumTotal = ((Convert.ToDecimal(item.BeforeData) - Convert.ToDecimal(item.SumRecTotal)) + Convert.ToDecimal(item.SumNaddTotal)).ToString();
            list.Add(item);
            return list;
        }

        /// <summary>
        /// 应付账款分组查询按分页获取
        /// </summary>
        public List<SumBTypeDetailReport> GetPayableListfz(string EditionName, string STypeID_, string BeginDate, string EndDate, string BTypeID_, string CountNub, string DbName)
        {
            // Follows GetReceivableListfz step for step, but runs the balance in the payable
            // direction and swaps which column feeds Naddtotal and Rectotal.
            int num;
            List<SumBTypeDetailReport> list = new List<SumBTypeDetailReport>();
            SumBTypeDetailReport item = new SumBTypeDetailReport();
            List<BTypeDetailReport> source = new List<BTypeDetailReport>();
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = new DataTable();
            DataTable bL = new DataTable();
            dt = this.GetBillTypeName(EditionName, phoneInterfaceVersion.GetPayableListfz(DbName, STypeID_, BeginDate, EndDate, BTypeID_, ref bL));
            if (!dt.Columns.Contains("nystotal"))
            {
                dt.Columns.Add("nystotal", typeof(decimal));
            }
            if (!dt.Columns.Contains("addtotal"))
            {
                dt.Columns.Add("addtotal", typeof(decimal));
            }
            if (!dt.Columns.Contains("rate"))
            {
                dt.Columns.Add("rate", typeof(decimal));
            }
            if (!dt.Columns.Contains("RedWord"))
            {
                dt.Columns.Add("RedWord", typeof(decimal));
            }
            if (!dt.Columns.Contains("cfullname"))
            {
                dt.Columns.Add("cfullname", typeof(decimal));
            }
            if (!dt.Columns.Contains("rectotal"))
            {
                dt.Columns.Add("rectotal", typeof(decimal));
            }
            if (!dt.Columns.Contains("BeforeData"))
            {
                dt.Columns.Add("BeforeData", typeof(decimal));
            }
            if (!dt.Columns.Contains("BillTypeName"))
            {
                dt.Columns.Add("BillTypeName", typeof(decimal));
            }
            int count = dt.Rows.Count;
            // Same 18-then-20 paging as the receivable ledger.
            int num3 = int.Parse(CountNub);
            if (num3 == 1)
            {
                num = 0;
                num3 = (num + 20) - 2;
            }
            else
            {
                num = (20 * (num3 - 1)) - 2;
                num3 = (20 * num3) - 2;
            }
            if (num > count)
            {
                item.BodyList = new List<BTypeDetailReport>();
                list.Add(item);
                return list;
            }
            if (num3 > count)
            {
                num3 = count;
            }
            double num5 = 0.0;
            double num6 = 0.0;
            if (bL.Rows.Count > 0)
            {
                num5 = double.Parse(((bL.Rows[0][0].ToString().Trim() == "") ? "0" : bL.Rows[0][0].ToString().Trim()));
                // Assigning here gives the same start value as the receivable version's addition,
                // since num6 was 0.
                num6 = num5;
            }
            if ((dt == null) || (dt.Rows.Count < 1))
            {
                item.BeforeData = num5.ToString();
                item.BodyList = new List<BTypeDetailReport>();
                list.Add(item);
                return list;
            }
            for (int i = 0; i < num3; i++)
            {
                double num7 = double.Parse(((dt.Rows[i]["increase"].ToString().Trim() == "") ? "0" : dt.Rows[i]["increase"].ToString().Trim()));
                double num8 = double.Parse(((dt.Rows[i]["reduce"].ToString().Trim() == "") ? "0" : dt.Rows[i]["reduce"].ToString().Trim()));
                // A payable balance falls by increase and rises by reduce. Example: opening 100,
                // increase 50 and reduce 20 gives 70.
                num6 = (num6 - num7) + num8;
                if (i < num)
                {
                    continue;
                }
                string billType = Billtype.GetBillType(EditionName, dt.Rows[i]["vchtype"].ToString());
                // Here Naddtotal is the reduce value and Rectotal the increase value, the reverse
                // of the receivable mapping.
                source.Add(new BTypeDetailReport { BillNumberId = dt.Rows[i]["vchcode"].ToString().Trim(), BillDate = dt.Rows[i]["date"].ToString().Trim(), BillCode = dt.Rows[i]["number"].ToString().Trim(), Comment = dt.Rows[i]["Comment"].ToString().Trim(), Naddtotal = num8.ToString(), BillName = dt.Rows[i]["BillTypeName"].ToString().Trim(), BillType = billType, Rectotal = num7.ToString(), Nystotal = num6.ToString(), BeforeData = num5.ToString() });
            }
            // SumRecTotal sums increase and SumNaddTotal sums reduce, mirroring the swap above.
            item.SumRecTotal = dt.Compute("sum(increase)", "true").ToString();
            item.SumNaddTotal = dt.Compute("sum(reduce)", "true").ToString();
            item.BodyList = source;
            item.BeforeData = num5.ToString();
            // The shared formula, opening - SumRecTotal + SumNaddTotal, therefore reads opening -
            // increase + reduce. For example, 100 - 50 + 20 = 70, matching the running balance.
            item.SumTotal = ((Convert.ToDecimal(item.BeforeData) - Convert.ToDecimal(item.SumRecTotal)) + Convert.ToDecimal(item.SumNaddTotal)).ToString();
            list.Add(item);
            return list;
        }

        /// <summary>
        /// 获得单据类型名称
        /// </summary>
        public DataTable GetBillTypeName(string EditionName, DataTable dt)
        {
            // Adds a string BillTypeName column without checking first, so the table passed in
            // must not already have one. It returns the same table instance after filling it.
            dt.Columns.Add("BillTypeName", typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                // Only the editions listed here fall through to the mapping below. For any other
                // EditionName, the default's continue skips every row and leaves BillTypeName null
                // throughout. Matching is exact and case-sensitive.
                switch (EditionName)
                {
                    case "FZSIIV54":
                        break;

                    case "FZPJ55":
                        break;

                    case "FZSIIV30":
                        break;

                    case "FZSIIV80":
                        break;

                    case "FZPJ58":
                        break;

                    case "FZPJ59":
                        break;

                    case "FZMYDPV1_0":
                        break;

                    case "FZBANV90":
                        break;

                    case "FZBANV58":
                        break;

                    case "FZBANV30":
                        break;

                    case "FZBANV55":
                        break;

                    case "FZNetII64":
                        break;

                    case "FZNetII66":
                        break;

                    case "FZNetII81":
                        break;

                    case "FZNetII90":
                        break;

                    case "FZNetII92":
                        break;

                    case "FZNetII93":
                        break;

                    case "FZNetII95":
                        break;

                    case "FZNetII96":
                        break;

                    case "FZNetII97":
                        break;

                    case "FZNetII98":
                        break;

                    case "FZNetII995":
                        break;

                    case "FZSIIV87":
                        break;

                    case "FZSIIV88":
                        break;

                    case "FZSIIV89":
                        break;

                    default:
                        continue;
                }
                // vchtype is compared as text against fixed codes; for example, "11" becomes
                // 销售出库单. A code not listed leaves BillTypeName null.
                if (row["vchtype"].ToString() == "34")
                {
                    row["BillTypeName"] = "采购入库单";
                }
                else if (row["vchtype"].ToString() == "6")
                {
                    row["BillTypeName"] = "采购退货单";
                }
                else if (row["vchtype"].ToString() == "11")
                {
                    row["BillTypeName"] = "销售出库单";
                }
                else if (row["vchtype"].ToString() == "45")
                {
                    row["BillTypeName"] = "销售退货单";
                }
                else if (row["vchtype"].ToString() == "7")
                {
                    row["BillTypeName"] = "采购订单";
                }
                else if (row["vchtype"].ToString() == "8")
                {
                    row["BillTypeName"] = "销售订单";
                }
                else if (row["vchtype"].ToString() == "17")
                {
                    row["BillTypeName"] = "同价调拨单";
                }
                else if (row["vchtype"].ToString() == "4")
                {
                    row["BillTypeName"] = "收款单";
                }
                else if (row["vchtype"].ToString() == "35")
                {
                    row["BillTypeName"] = "现金费用单";
                }
                else if (row["vchtype"].ToString() == "36")
                {
                    row["BillTypeName"] = "一般费用单";
                }
                else if (row["vchtype"].ToString() == "24")
                {
                    row["BillTypeName"] = "销售换货单";
                }
                else if (row["vchtype"].ToString() == "12")
                {
                    row["BillTypeName"] = "零售单";
                }
                else if (row["vchtype"].ToString() == "100")
                {
                    row["BillTypeName"] = "商场专柜零售单";
                }
                else if (row["vchtype"].ToString() == "66")
                {
                    row["BillTypeName"] = "付款单";
                }
                else if (row["vchtype"].ToString() == "222")
                {
                    row["BillTypeName"] = "加盟店配货单";
                }
            }
            return dt;
        }

        /// <summary>
        /// 往来单位应收应付对账单
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public List<ARAPTotalList> GetBTypeARAPTotalDetailList(BTypeARAPTotalDetailList json)
        {
            // Returns one ARAPTotalList holding every statement row, unpaged and untrimmed. Its
            // BeforeTotal comes from a second interface call using ArApType, BTypeID_, BeginDate,
            // STypeID_ and DbName from json.
            DataTable dt = new DataTable();
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            dt = phoneInterfaceVersion.GetBTypeARAPTotalDetailList(json);
            List<ARAPTotalList> list = new List<ARAPTotalList>();
            ARAPTotalList item = new ARAPTotalList();
            List<ARAPTotalDetailList> source = new List<ARAPTotalDetailList>();
            foreach (DataRow row in dt.Rows)
            {
                // Each listed column must exist in dt. Values are copied with ToString only, so
                // surrounding spaces are kept.
                source.Add(new ARAPTotalDetailList { BillID = row["BillID"].ToString(), BillType = row["BillType"].ToString(), BillCode = row["BillCode"].ToString(), BillDate = row["BillDate"].ToString(), ETypeCode = row["ETypeCode"].ToString(), ETypeName = row["ETypeName"].ToString(), PTypeCode = row["PTypeCode"].ToString(), PTypeName = row["PTypeName"].ToString(), Qty = row["Qty"].ToString(), Price = row["Price"].ToString(), Total = row["Total"].ToString(), AddTotal = row["AddTotal"].ToString(), RecTotal = row["RecTotal"].ToString() });
            }
            // The opening total comes from its own query, independent of the rows above.
            item.BeforeTotal = phoneInterfaceVersion.GetBeforeTotal(json.ArApType, json.BTypeID_, json.BeginDate, json.STypeID_, json.DbName);
            item.BodyList = source;
            list.Add(item);
            return list;
        }

        /// <summary>
        /// 查询商品的当前库存数
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ReturnJSon GetPTypeStockQty(GetPTypeStockQty json)
        {
            // Rewrites the id filters in json into SQL text fragments, asks the interface for the
            // stock of each product, and returns the rows as ReturnJSon.DataList.
            ReturnJSon json2 = new ReturnJSon();
            DataTable dt = new DataTable();
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // Turns a comma list into quoted SQL literals after doubling any embedded single
            // quotes; for example, A1,B'2 becomes 'A1','B''2'. json is changed in place, so
            // reusing the same object applies the quoting again.
            json.PTypeID_ = "'" + json.PTypeID_.Replace("'", "''").Replace(",", "','") + "'";
            // An empty STypeID_ becomes a match-all like '%' fragment; otherwise x,y becomes in
            // ('x','y'). Either way the fragment carries its own operator.
            json.STypeID_ = string.IsNullOrEmpty(json.STypeID_) ? " like '%' " : (" in ('" + json.STypeID_.Replace("'", "''").Replace(",", "','") + "') ");
            dt = phoneInterfaceVersion.GetPTypeStockQty(json);
            List<PTypeStockQtyData> list = new List<PTypeStockQtyData>();
            if ((dt.Rows.Count > 0) && (dt != null))
            {
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(new PTypeStockQtyData
                    {
                        PTypeID = row["PTypeID"].ToString(),
                        StockQty = row["StockQty"].ToString()
                    });
                }
                // ConvertAll widens each PTypeStockQtyData to object to fit DataList's element
                // type; no row data changes.
                json2.DataList = list.ConvertAll<object>(t => t);
            }
            else
            {
                // No rows yields an empty list rather than null.
                json2.DataList = new List<object>();
            }
            return json2;
        }

        /// <summary>
        /// 查询商品的当前库存数明细
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public PTypeStockQtyDetailDataList GetPTypeStockQtyDetail(GetPTypeStockQtyDetail json)
        {
            // Lists the stock of one product split by colour and size, and adds up StockQty across
            // all rows.
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // Same STypeID_ rewriting as GetPTypeStockQty, except the in fragment has no space
            // after in and no trailing space.
            json.STypeID_ = string.IsNullOrEmpty(json.STypeID_) ? " like '%' " : (" in('" + json.STypeID_.Replace("'", "''").Replace(",", "','") + "')");
            DataTable dt = phoneInterfaceVersion.GetPTypeStockQtyDetail(json);
            List<PTypeStockQtyDetailData> list = new List<PTypeStockQtyDetailData>();
            // Running decimal total of StockQty; with no rows, SumQty comes out as "0".
            decimal num = new decimal();
            foreach (DataRow row in dt.Rows)
            {
                PTypeStockQtyDetailData item = new PTypeStockQtyDetailData
                {
                    ColorID = row["ColorID"].ToString(),
                    ColorName = row["ColorName"].ToString(),
                    SizeID = row["SizeID"].ToString(),
                    SizeName = row["SizeName"].ToString(),
                    StockQty = row["StockQty"].ToString()
                };
                // Convert.ToDecimal needs each StockQty cell to hold a number. The sum uses the
                // raw cell, while the DTO keeps its text.
                num += Convert.ToDecimal(row["StockQty"]);
                list.Add(item);
            }
            return new PTypeStockQtyDetailDataList
            {
                SumQty = num.ToString(),
                BodyList = list
            };
        }

        /// <summary>
        /// 获取往来单位应收应付总额
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetBTypeAPARTotal(ReqJsonGetBTypeAPARTotal json)
        {
            // Returns the counterparty's ApArTotal and YpYrTotal from the first row of the
            // interface table, or "0" for both when there is no row.
            ResponseJson respJson = new ResponseJson();
            try
            {
                BasePhoneInterface version = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

                // Only row 0 is read; any further rows are ignored.
                DataTable dt = version.GetBTypeAPARTotal(json);

                if (dt != null && dt.Rows.Count > 0)
                {
                    respJson.ToResJsonObj(new { ApArTotal = dt.Rows[0]["ApArTotal"].ToString(), YpYrTotal = dt.Rows[0]["YpYrTotal"].ToString(), Remark = "" });
                }
                else
                {
                    respJson.ToResJsonObj(new { ApArTotal = "0", YpYrTotal = "0", Remark = "" });
                }
            }
            catch (Exception)
            {
                // Any exception while fetching or reading the table is swallowed and answered with
                // the same zero result as an empty table, so callers cannot tell the two cases
                // apart.
                respJson.ToResJsonObj(new { ApArTotal = "0", YpYrTotal = "0", Remark = "" });
            }
            return respJson;
        }

        /// <summary>
        /// 应收账款汇总查询
        /// </summary>
        public class SumBTypeAPTotalReport
        {
            /// <summary>
            /// SumARTotal and SumAPTotal hold the Compute sums as text, covering every row rather
            /// than only the returned page.
            /// </summary>
            public string SumARTotal { get; set; }

            public string SumAPTotal { get; set; }

            /// <summary>
            /// Holds only the requested page.
            /// </summary>
            public List<BTypeAPTotalReport> BodyList { get; set; }
        }

        /// <summary>
        /// 应收账款汇总查询
        /// </summary>
        public class BTypeAPTotalReport
        {
            public string BTypeID_ { get; set; }

            /// <summary>
            /// Filled from the ParID column of the interface table.
            /// </summary>
            public string ParID_ { get; set; }

            /// <summary>
            /// Kept as text, unlike StockReport.Sonnum.
            /// </summary>
            public string Sonnum { get; set; }

            public string BTypeName { get; set; }

            public string ARTotal { get; set; }

            public string APTotal { get; set; }

            public string YPTotal { get; set; }

            public string YRTotal { get; set; }
        }

        /// <summary>
        /// 往来单位分组查询按分页获取
        /// </summary>
        public class SumBTypeDetailReport
        {
            /// <summary>
            /// The ledger methods set all four totals as text. SumTotal is the closing balance,
            /// BeforeData - SumRecTotal + SumNaddTotal.
            /// </summary>
            public string SumNaddTotal { get; set; }

            public string SumRecTotal { get; set; }

            public string BeforeData { get; set; }

            public string SumTotal { get; set; }

            public List<BTypeDetailReport> BodyList { get; set; }
        }

        /// <summary>
        /// 往来单位分组查询按分页获取
        /// </summary>
        public class BTypeDetailReport
        {
            /// <summary>
            /// The ledger methods set BillNumberId, BillDate, BillCode, Comment, Naddtotal,
            /// BillName, BillType, Rectotal, Nystotal and BeforeData. No method in this class sets
            /// the remaining properties.
            /// </summary>
            public string BillNumberId { get; set; }

            public string BillDate { get; set; }

            public string STypeID { get; set; }

            public string UserCode { get; set; }

            public string FullName { get; set; }

            public string BillCode { get; set; }

            public string BillType { get; set; }

            public string BillName { get; set; }

            public string Comment { get; set; }

            public string BtypeId { get; set; }

            public string Addtotal { get; set; }

            public string Naddtotal { get; set; }

            public string Rectotal { get; set; }

            /// <summary>
            /// Running balance after this bill, counted from the opening balance through every
            /// earlier row.
            /// </summary>
            public string Nystotal { get; set; }

            public string BeforeData { get; set; }

            public string Rate { get; set; }

            public string RedWord { get; set; }

            public string Cfullname { get; set; }

            public string YPTotal { get; set; }

            public string YRTotal { get; set; }
        }

        /// <summary>
        /// 库位查询
        /// </summary>
        public class StockAreaReport
        {
            public string PTypeID_ { get; set; }

            public string PTypeName { get; set; }

            public string KTypeID_ { get; set; }

            public string KTypeName { get; set; }

            public string Unit { get; set; }

            public string Qty { get; set; }

            public string Price { get; set; }

            public string Total { get; set; }

            public string PStandard { get; set; }

            public string PType { get; set; }

            public string ParID_ { get; set; }

            /// <summary>
            /// Copied from the table as text, without parsing.
            /// </summary>
            public string Sonnum { get; set; }

            public string BarCode { get; set; }

            public string ColorID { get; set; }

            public string ColorName { get; set; }

            public string SizeId { get; set; }

            public string SizeName { get; set; }

            public string AveTotal { get; set; }

            public string RetailPrice { get; set; }
        }

        /// <summary>
        /// 库存报表
        /// </summary>
        public class SumStockReport
        {
            /// <summary>
            /// Whole-table sums as text; SumRetailTotal is the sum of AveTotal.
            /// </summary>
            public string SumQty { get; set; }

            public string SumTotal { get; set; }

            public string SumRetailTotal { get; set; }

            /// <summary>
            /// 实体集合
            /// </summary>
            public List<StockReport> BodyList { get; set; }
        }

        /// <summary>
        /// 库存报表
        /// </summary>
        public class StockReport
        {
            public string UserCode { get; set; }

            public string PTypeID_ { get; set; }

            public string ParID_ { get; set; }

            /// <summary>
            /// Parsed with int.Parse from the table's Sonnum column.
            /// </summary>
            public int Sonnum { get; set; }

            public string PStandard { get; set; }

            public string PType { get; set; }

            public string PTypeName { get; set; }

            /// <summary>
            /// Neither stock method assigns BarCode, so it stays null.
            /// </summary>
            public string BarCode { get; set; }

            public string Unit { get; set; }

            public string Qty { get; set; }

            public string Unit1 { get; set; }

            public string Qty1 { get; set; }

            public string Price { get; set; }

            public string AveTotal { get; set; }

            public string RetailPrice { get; set; }

            public string Total { get; set; }
        }

        public class ARAPTotalDetailList
        {
            /// <summary>
            /// One row of the counterparty statement, filled field for field from the like-named
            /// columns.
            /// </summary>
            public string BillID { get; set; }

            public string BillType { get; set; }

            public string BillCode { get; set; }

            public string BillDate { get; set; }

            public string ETypeCode { get; set; }

            public string ETypeName { get; set; }

            public string PTypeCode { get; set; }

            public string PTypeName { get; set; }

            public string Qty { get; set; }

            public string Price { get; set; }

            public string Total { get; set; }

            public string AddTotal { get; set; }

            public string RecTotal { get; set; }
        }

        public class ARAPTotalList
        {
            /// <summary>
            /// Opening total from the interface's GetBeforeTotal, returned as it comes.
            /// </summary>
            public string BeforeTotal { get; set; }

            public List<ARAPTotalDetailList> BodyList { get; set; }
        }

        public class PTypeStockQtyData
        {
            public string PTypeID { get; set; }

            /// <summary>
            /// Stock quantity kept as text from the StockQty column.
            /// </summary>
            public string StockQty { get; set; }
        }

        public class PTypeStockQtyDetailData
        {
            public string ColorID { get; set; }

            public string ColorName { get; set; }

            public string SizeID { get; set; }

            public string SizeName { get; set; }

            public string StockQty { get; set; }
        }

        public class PTypeStockQtyDetailDataList
        {
            /// <summary>
            /// Sum of StockQty over all colour/size rows, as decimal text.
            /// </summary>
            public string SumQty { get; set; }

            public List<PTypeStockQtyDetailData> BodyList { get; set; }
        }
    }
}
