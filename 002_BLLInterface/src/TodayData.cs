/*
 * Builds one summary of rows keyed by KtypeID and BillDate from the edition-specific GetListFZ.
 * That call returns a main table and fills two side tables by ref: atypedt lists A types, and
 * atypedt2 holds A-type totals per KtypeID and date. Absent columns are added to the main table
 * first. Each main row is then matched to its side-table totals, and whole-table column sums fill
 * the single summary object. The nested classes are the shapes returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using Model.JsonClass;
using DBUtility.DBManager;
using DBUtility;
using DBUtility.PhoneInterface;



namespace BLL.Interface
{
    public class TodayData
    {

        public List<SumTodayDatafz> GetListFZ(string DbName, string editionname, string stypeid, string StartTime, string EndTime, string Type, string LoginID)
        {

            List<SumTodayDatafz> rs = new List<SumTodayDatafz>();
            SumTodayDatafz s = new SumTodayDatafz();
            List<TodayDatafz> body = new List<TodayDatafz>();

            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            DataTable model = null;
            DataTable atypedt = new DataTable();
            DataTable atypedt2 = new DataTable();
            // The copy is the table the column additions below change. atypedt and atypedt2 go by
            // ref so GetListFZ can supply the two side tables.
            model = bpi.GetListFZ(DbName, editionname, stypeid, StartTime, EndTime, Type, LoginID, ref atypedt, ref atypedt2).Copy();

            // An added column is filled with DBNull, so the reads below give empty strings for it
            // instead of throwing on a missing column.
            if (!model.Columns.Contains("KtypeName"))
                model.Columns.Add("KtypeName", typeof(string));
            if (!model.Columns.Contains("BillDate"))
                model.Columns.Add("BillDate", typeof(string));
            if (!model.Columns.Contains("KtypeID"))
                model.Columns.Add("KtypeID", typeof(string));
            if (!model.Columns.Contains("TrueTotal"))
                model.Columns.Add("TrueTotal", typeof(decimal));
            if (!model.Columns.Contains("SaleTotal"))
                model.Columns.Add("SaleTotal", typeof(decimal));
            if (!model.Columns.Contains("BuyTotal"))
                model.Columns.Add("BuyTotal", typeof(string));
            if (!model.Columns.Contains("SaleBackTotal"))
                model.Columns.Add("SaleBackTotal", typeof(string));
            if (!model.Columns.Contains("BuyBackTotal"))
                model.Columns.Add("BuyBackTotal", typeof(string));
            if (!model.Columns.Contains("purchasetotal"))
                model.Columns.Add("purchasetotal", typeof(string));

            // The joined ids and names are the same on every body row. For example, rows (1, A)
            // and (2, B) give "1,2" and "A,B". With no rows both stay empty.
            string atypeids = "";
            string atypenames = "";
            if (atypedt.Rows.Count > 0)
            {
                for (int i = 0; i < atypedt.Rows.Count; i++)
                {
                    atypeids += atypedt.Rows[i]["AtypeId"].ToString() + ",";
                    atypenames += atypedt.Rows[i]["FullName"].ToString() + ",";
                }
                // This is reached only when at least one row exists, so there is always a trailing
                // comma to remove.
                atypeids = atypeids.Remove(atypeids.Length - 1, 1);
                atypenames = atypenames.Remove(atypenames.Length - 1, 1);
            }


            int rows = model.Rows.Count;
            string date = "";
            string KtypeID = "";
            for (int i = 0; i < rows; i++)
            {
                List<ATypeList> dl = new List<ATypeList>();
                KtypeID = model.Rows[i]["KtypeID"].ToString().Trim();
                date = model.Rows[i]["BillDate"].ToString().Trim();
                double total = 0;
                // Every main row scans all of atypedt2, matching KtypeID and date as exact
                // strings. The main-row values are trimmed, while the side-table values are
                // compared as stored.
                for (int j = 0; j < atypedt2.Rows.Count; j++)
                {
                    if (KtypeID == atypedt2.Rows[j]["KtypeID"].ToString() && date == atypedt2.Rows[j]["date"].ToString())
                    {
                        // A blank Total counts as 0. For example, side totals "10.5", "" and "4"
                        // under the same key give SumTotal 14.5. Non-numeric text makes
                        // double.Parse throw.
                        dl.Add(new ATypeList() { ATypeID_ = atypedt2.Rows[j]["AtypeId"].ToString(), ATypeName = atypedt2.Rows[j]["FullName"].ToString(), Total = double.Parse(atypedt2.Rows[j]["Total"].ToString().Trim() == "" ? "0" : atypedt2.Rows[j]["Total"].ToString().Trim()) });
                        total += double.Parse(atypedt2.Rows[j]["Total"].ToString().Trim() == "" ? "0" : atypedt2.Rows[j]["Total"].ToString().Trim());
                    }
                }
                body.Add(new TodayDatafz()
                {
                    BillDate = model.Rows[i]["BillDate"].ToString().Trim(),
                    KtypeID = model.Rows[i]["KtypeID"].ToString().Trim(),
                    KtypeName = model.Rows[i]["KtypeName"].ToString().Trim(),
                    TrueTotal = model.Rows[i]["TrueTotal"].ToString().Trim(),
                    SaleQty = model.Rows[i]["saleqty"].ToString().Trim(),
                    SaleTotal = model.Rows[i]["saletotal"].ToString().Trim(),
                    BuyQty = model.Rows[i]["purchaseqty"].ToString().Trim(),
                    BuyTotal = model.Rows[i]["purchasetotal"].ToString().Trim(),
                    SaleBackQty = model.Rows[i]["saletuiqty"].ToString().Trim(),
                    SaleBackTotal = model.Rows[i]["saletuitotal"].ToString().Trim(),
                    BuyBackQty = model.Rows[i]["purchasetuiqty"].ToString().Trim(),
                    BuyBackTotal = model.Rows[i]["purchasetuitotal"].ToString().Trim(),
                    ATypeIds = atypeids,
                    ATypeNames = atypenames,
                    SumTotal = total,
                    ATypeList = dl
                });
            }

            s.BodyList = body;
            // Compute sums the named column over all rows and skips DBNull values. With no rows,
            // "0" is used instead of calling Compute.
            s.SumBuyQty = model.Rows.Count > 0 ? model.Compute("sum(purchaseqty)", "true").ToString() : "0";
            s.SumSaleBackQty = model.Rows.Count > 0 ? model.Compute("sum(saletuiqty)", "true").ToString() : "0";
            s.SumSaleBackTotal = model.Rows.Count > 0 ? model.Compute("sum(saletuitotal)", "true").ToString() : "0";
            s.SumSaleQty = model.Rows.Count > 0 ? model.Compute("sum(saleqty)", "true").ToString() : "0";
            s.SumSaleTotal = model.Rows.Count > 0 ? model.Compute("sum(saletotal)", "true").ToString() : "0";
            // SumSumTotal sums every atypedt2 row, including rows whose KtypeID and date match no
            // main row. It can therefore differ from the sum of the body SumTotal values.
            s.SumSumTotal = atypedt2.Rows.Count > 0 ? atypedt2.Compute("sum(Total)", "true").ToString() : "0";
            s.SumTrueTotal = model.Rows.Count > 0 ? model.Compute("sum(TrueTotal)", "true").ToString() : "0";
            // The result is always a one-element list holding the single summary.
            rs.Add(s);

            return rs;
        }

        /// <summary>
        /// Holds the column sums as strings produced by DataTable.Compute, plus the body rows.
        /// </summary>
        public class SumTodayDatafz
        {
            public string SumBuyQty { get; set; }
            public string SumSaleQty { get; set; }
            public string SumSaleTotal { get; set; }
            public string SumSaleBackQty { get; set; }
            public string SumSaleBackTotal { get; set; }
            public string SumTrueTotal { get; set; }
            public string SumSumTotal { get; set; }
            public List<TodayDatafz> BodyList { get; set; }

        }

        /// <summary>
        /// One entry per main-table row. Amounts stay as the trimmed strings read from the table,
        /// and SumTotal is the matched side-table total.
        /// </summary>
        public class TodayDatafz
        {
            public string BillDate { get; set; }
            public string KtypeID { get; set; }
            public string KtypeName { get; set; }

            public string TrueTotal { get; set; }

            public string SaleQty { get; set; }
            public string SaleTotal { get; set; }
            public string BuyQty { get; set; }
            public string BuyTotal { get; set; }
            public string SaleBackQty { get; set; }
            public string SaleBackTotal { get; set; }
            public string BuyBackQty { get; set; }
            public string BuyBackTotal { get; set; }

            public string ATypeIds { get; set; }
            public string ATypeNames { get; set; }

            public double SumTotal { get; set; }

            public List<ATypeList> ATypeList { get; set; }
        }


        /// <summary>
        /// One matched atypedt2 entry, where Total is parsed with a blank value read as 0.
        /// </summary>
        public class ATypeList
        {
            public string ATypeID_ { get; set; }
            public string ATypeName { get; set; }
            public double Total { get; set; }
        }


    }
}
