/*
 * Builds warehouse stock reports for a phone-facing interface: each method picks a data layer by
 * EditionName, pulls DataTables from it and reshapes the rows into nested result objects. The two
 * list methods share one flow: fetch a main table, a per-warehouse detail table and a warehouse
 * list, slice one page of the main table by CountNub, attach the matching detail rows to each
 * paged row, and add totals computed over the whole table. GetPTypeStockAreaDetailReport instead
 * reads three named tables from a DataSet, groups item rows per warehouse and then by color, and
 * wraps the result or any exception message in a ResponseJson.
 */
using System;
using System.Collections.Generic;
using DBUtility.PhoneInterface;
using Newtonsoft.Json.Linq;
using Model.JsonClass;
using Newtonsoft.Json;
using System.Data;
using System.Linq;

namespace BLL.Interface
{
    public class GetFZStockReport
    {
        /// <summary>
        /// Returns a single-element list whose one summary object carries the current page of item
        /// rows plus sums over the whole table.
        /// </summary>
        public List<SumGetFZStockAreaReport> GetFZStockAreaReportList(GetFZStockAreaReportObject json, int len)
        {
            List<SumGetFZStockAreaReport> outputs = new List<SumGetFZStockAreaReport>();
            SumGetFZStockAreaReport output = new SumGetFZStockAreaReport();
            BasePhoneInterface myDal = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            List<GetFZStockAreaReport> body = new List<GetFZStockAreaReport>();
            DataTable dt = new DataTable();
            DataTable dt1 = new DataTable();
            DataTable dtk = new DataTable();
            // The data layer fills dt1 with per-warehouse rows and dtk with the warehouse list;
            // Copy gives this method its own copy of the main table.
            dt = myDal.GetFZStockAreaReportList(json, len, ref dt1, ref dtk).Copy();

            int count = dt.Rows.Count;
            int countNub = json.CountNub;
            int m, n;
            // Page window is rows m up to but not including n: page 1 covers rows 0 to 17 (18
            // rows), and later pages take 20 rows each, e.g. CountNub 2 gives m = 18, n = 38 and
            // CountNub 3 gives m = 38, n = 58.
            if (countNub == 1)
            {               
                m = 0;
                n = 18;
            }
            else
            {
                m = 20 * (countNub - 1) - 1 - 1;
                n = 20 * countNub - 1 - 1;
            }
            // A page starting past the end returns a summary whose body is empty and whose SumQty
            // and SumTotal stay null; when m equals count the loop below simply adds nothing.
            if (m > count)
            {
                output.BodyList = new List<GetFZStockAreaReport>();
                outputs.Add(output);
                return outputs;
            }

            // Clamps the last page, e.g. 25 rows with CountNub 2 yields rows 18 to 24.
            if (n > count)
            {
                n = count;
            }
            string str_id = "";
            string str_name = "";
            // Joins every warehouse ID and name into comma-separated strings and strips the
            // trailing comma; with no warehouses both stay empty. The same two strings are copied
            // into every body row.
            if (dtk.Rows.Count > 0)
            {
                for (int i = 0; i < dtk.Rows.Count; i++)
                {
                    str_id = str_id + dtk.Rows[i]["KTypeID_"].ToString() + ",";
                    str_name = str_name + dtk.Rows[i]["KTypeName"].ToString() + ",";

                }
                str_id = str_id.Remove(str_id.Length - 1, 1);
                str_name = str_name.Remove(str_name.Length - 1, 1);
            }

            string temp_id = "";
            for (int i = m; i < n; i++)
            {
                List<Detail> list_detail = new List<Detail>();
                temp_id = dt.Rows[i]["PTypeID_"].ToString().Trim();
                // Linear scan of all detail rows for each paged item; only the main table's ID is
                // trimmed before comparing.
                for (int j = 0; j < dt1.Rows.Count; j++)
                {
                    if (temp_id == dt1.Rows[j]["PTypeID_"].ToString())
                    {
                        list_detail.Add(new Detail() { KTypeID_ = dt1.Rows[j]["KTypeID_"].ToString(), KTypeName = dt1.Rows[j]["KTypeName"].ToString(), Qty = dt1.Rows[j]["Qty"].ToString(), Total = dt1.Rows[j]["Total"].ToString() });
                    }

                }

                // Blank Qty or Total text is treated as 0; any other non-numeric text makes
                // double.Parse throw, and this method does not catch it.
                body.Add(new GetFZStockAreaReport()
                {
                                             

                    PTypeID_=dt.Rows[i]["PTypeID_"].ToString().Trim(),
                    Sonnum=dt.Rows[i]["Sonnum"].ToString().Trim(),
                    PTypeCode=dt.Rows[i]["PTypeCode"].ToString().Trim(),
                    PTypeName=dt.Rows[i]["PTypeName"].ToString().Trim(),
                    KTypeIDs=str_id,
                    KTypeNames=str_name,
                    Unit ="",
                    Qty=double.Parse(dt.Rows[i]["Qty"].ToString().Trim()=="" ? "0" : dt.Rows[i]["Qty"].ToString().Trim()),
                    Total=double.Parse(dt.Rows[i]["Total"].ToString().Trim()=="" ? "0" : dt.Rows[i]["Total"].ToString().Trim()),
                    Detail=list_detail
                });
            }
            
            // Totals cover every row of dt, not just the current page, because the "true" filter
            // selects all rows.
            output.SumTotal = dt.Compute("sum(Total)", "true").ToString();
            output.SumQty = dt.Compute("sum(Qty)", "true").ToString();
            output.BodyList = body;
            outputs.Add(output);
            return outputs;
        }

        /// <summary>
        /// Result wrapper: sums are the text of DataTable.Compute results, while BodyList holds
        /// only the current page.
        /// </summary>
        public class SumGetFZStockAreaReport
        {
            public string SumQty { get; set; }

            public string SumTotal { get; set; }

            public List<GetFZStockAreaReport> BodyList { get; set; }
        }

        /// <summary>
        /// One item row; KTypeIDs and KTypeNames are the full warehouse lists, and Detail holds
        /// that item's per-warehouse quantities and totals.
        /// </summary>
        public class GetFZStockAreaReport
        {
            public string PTypeID_ { get; set; }
            public string Sonnum { get; set; }
            public string PTypeCode { get; set; }
            public string PTypeName { get; set; }
            public string KTypeIDs { get; set; }
            public string KTypeNames { get; set; }
            public string Unit { get; set; }
            public double Qty { get; set; }
            public double Total { get; set; }
            public List<Detail> Detail { get; set; }
        }

        /// <summary>
        /// Same paging, warehouse-list and totals logic as GetFZStockAreaReportList, but each row
        /// is an item in one color and size.
        /// </summary>
        public List<SumGetFZStockAreaDetailReport> GetFZStockAreaDetailReportList(GetFZStockAreaDetailReportObject json, int len)
        {
            List<SumGetFZStockAreaDetailReport> outputs = new List<SumGetFZStockAreaDetailReport>();
            SumGetFZStockAreaDetailReport output = new SumGetFZStockAreaDetailReport();
            BasePhoneInterface myDal = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            List<GetFZStockAreaDetailReport> body = new List<GetFZStockAreaDetailReport>();
            DataTable dt = new DataTable();
            DataTable dt1 = new DataTable();
            DataTable dtk = new DataTable();
            // Here the data layer hands back the detail and warehouse tables through out
            // parameters.
            dt = myDal.GetFZStockAreaDetailReportList(json, len, out dt1, out dtk).Copy();

            int count = dt.Rows.Count;
            int countNub = json.CountNub;
            int m, n;
            if (countNub == 1)
            {
                m = 0;
                n = 18;
            }
            else
            {
                m = 20 * (countNub - 1) - 1 - 1;
                n = 20 * countNub - 1 - 1;
            }
            if (m > count)
            {
                output.BodyList = new List<GetFZStockAreaDetailReport>();
                outputs.Add(output);
                return outputs;
            }

            if (n > count)
            {
                n = count;
            }
            string str_id = "";
            string str_name = "";
            if (dtk.Rows.Count > 0)
            {
                for (int i = 0; i < dtk.Rows.Count; i++)
                {
                    str_id = str_id + dtk.Rows[i]["KTypeID_"].ToString() + ",";
                    str_name = str_name + dtk.Rows[i]["KTypeName"].ToString() + ",";

                }
                str_id = str_id.Remove(str_id.Length - 1, 1);
                str_name = str_name.Remove(str_name.Length - 1, 1);
            }

            string temp_id = "";
            for (int i = m; i < n; i++)
            {
                List<Detail> list_detail = new List<Detail>();
                for (int j = 0; j < dt1.Rows.Count; j++)
                {
                    temp_id = dt.Rows[i]["PTypeID_"].ToString().Trim();
                    // A detail row belongs to the paged row only when item, size and color IDs all
                    // match; only the item ID from dt is trimmed.
                    if ((temp_id == dt1.Rows[j]["PTypeID_"].ToString()) && (dt.Rows[i]["SizeID"].ToString() == dt1.Rows[j]["SizeID"].ToString()) && (dt.Rows[i]["ColorID"].ToString() == dt1.Rows[j]["ColorID"].ToString()))
                    {
                        list_detail.Add(new Detail() { KTypeID_ = dt1.Rows[j]["KTypeID_"].ToString(), KTypeName = dt1.Rows[j]["KTypeName"].ToString(), Qty = dt1.Rows[j]["Qty"].ToString(), Total = dt1.Rows[j]["Total"].ToString() });
                    }
                }                                

                // Sonnum is fixed at "0" for every row.
                body.Add(new GetFZStockAreaDetailReport()
                {
                    PTypeID_ = dt.Rows[i]["PTypeID_"].ToString().Trim(),
                    Sonnum ="0",
                    PTypeCode = dt.Rows[i]["PTypeCode"].ToString().Trim(),
                    PTypeName = dt.Rows[i]["PTypeName"].ToString().Trim(),
                    KTypeIDs = str_id,
                    KTypeNames = str_name,
                    Unit = "",
                    ColorID = dt.Rows[i]["ColorID"].ToString().Trim(),
                    ColorName = dt.Rows[i]["ColorName"].ToString().Trim(),
                    SizeID = dt.Rows[i]["SizeID"].ToString().Trim(),
                    SizeName = dt.Rows[i]["SizeName"].ToString().Trim(),
                    Qty = double.Parse(dt.Rows[i]["Qty"].ToString().Trim() == "" ? "0" : dt.Rows[i]["Qty"].ToString().Trim()),
                    Total = double.Parse(dt.Rows[i]["Total"].ToString().Trim() == "" ? "0" : dt.Rows[i]["Total"].ToString().Trim()),
                    Detail = list_detail
                });
            }

            output.SumTotal = dt.Compute("sum(Total)", "true").ToString();
            output.SumQty = dt.Compute("sum(Qty)", "true").ToString();
            output.BodyList = body;
            outputs.Add(output);
            return outputs;
        }      

        public class SumGetFZStockAreaDetailReport
        {
            public string SumQty { get; set; }

            public string SumTotal { get; set; }

            public List<GetFZStockAreaDetailReport> BodyList { get; set; }
        }

        /// <summary>
        /// One color and size row, with the same warehouse strings and Detail shape as the
        /// item-level report.
        /// </summary>
        public class GetFZStockAreaDetailReport
        {
            public string PTypeID_ { get; set; }
            public string Sonnum { get; set; }
            public string PTypeCode { get; set; }
            public string PTypeName { get; set; }
            public string KTypeIDs { get; set; }
            public string KTypeNames { get; set; }
            public string Unit { get; set; }
            /// <summary>
            /// 颜色id
            /// </summary>
            public string ColorID { get; set; }
            /// <summary>
            /// 颜色name
            /// </summary>
            public string ColorName { get; set; }
            /// <summary>
            /// 尺码id
            /// </summary>
            public string SizeID { get; set; }
            /// <summary>
            /// 尺码name
            /// </summary>
            public string SizeName { get; set; }
            public double Qty { get; set; }
            public double Total { get; set; }
            public List<Detail> Detail { get; set; }
        }

        /// <summary>
        /// Per-warehouse figure for one row, kept as raw text from the detail table.
        /// </summary>
        public class Detail
        {
            public string KTypeID_ { get; set; }
            public string KTypeName { get; set; }
            public string Qty { get; set; }
            public string Total { get; set; }
        }

        /// <summary>
        /// 指定仓库下的商品明细查询
        /// </summary>
        /// <param name="json">接收数据</param>
        public ResponseJson GetPTypeStockAreaDetailReport(ReqJsonGetPTypeStockAreaDetailReport json)
        {
            ResponseJson res = new ResponseJson();
            try
            {
                //API　インターフェース取得
                BasePhoneInterface myDal = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                //Sql文実行
                DataSet dtset = myDal.GetPTypeStockAreaDetailReport(json);
                // Tables are looked up by name: SUMDT for grand totals, KDT for one row per
                // warehouse, PDT for color and size rows; a missing table leaves null, which fails
                // when read below and is caught.
                DataTable dtSum = dtset.Tables["SUMDT"];          
                DataTable dtK = dtset.Tables["KDT"];               
                DataTable dtP = dtset.Tables["PDT"];
                var data = new List<Object>();
                List<GetPTypeStockAreaDetailReport_Temp> detailDatas = new List<GetPTypeStockAreaDetailReport_Temp>();
                // Flattens PDT into typed rows once, so each warehouse can filter them in memory.
                foreach (DataRow dr in dtP.Rows)
                {
                    detailDatas.Add(new GetPTypeStockAreaDetailReport_Temp()
                    {
                        KTypeId = dr["KTypeId"].ToString(),
                        ColorID = dr["ColorID"].ToString(),
                        ColorName = dr["ColorName"].ToString(),
                        SizeID = dr["SizeID"].ToString(),
                        SizeName = dr["SizeName"].ToString(),
                        Qty = dr["Qty"].ToString(),
                        Total = dr["Total"].ToString()
                    });
                }
                foreach (DataRow dr in dtK.Rows)
                {
                    
                    // Selects this warehouse's rows, then groups them by the pair of color ID and
                    // name, so one ID appearing with two names would form two groups.
                    List<GetPTypeStockAreaDetailReport_Temp> tmps = detailDatas.Where(t => t.KTypeId == dr["KTypeID"].ToString()).ToList();
                    List<GetPTypeStockAreaDetailReportGroup_Temp> tmps2 = tmps.GroupBy(x => new { x.ColorID, x.ColorName }).Select(t => new GetPTypeStockAreaDetailReportGroup_Temp
                    {
                        ColorID = t.Key.ColorID,
                        ColorName = t.Key.ColorName,
                        ColorDatas = t.ToList()
                    }).ToList();
                    data.Add(new
                    {
                        KTypeId = dr["KTypeID"].ToString(),
                        KTypeCode = dr["KTypeCode"].ToString(),
                        KTypeName = dr["KTypeName"].ToString(),
                        Qty = Convert.ToDouble(dr["Qty"].ToString()).ToString(),
                        Price = Convert.ToDouble(dr["Price"].ToString()).ToString(),
                        Total = Convert.ToDouble(dr["Total"].ToString()).ToString(),
                        Groups = tmps2,
                    });
                }

                // Grand totals come from the first SUMDT row; an empty SUMDT throws and lands in
                // the catch.
                res.ToResJsonObj(new
                {
                    SumQty = Convert.ToDouble(dtSum.Rows[0]["SumQty"]).ToString(),
                    SumTotal = Convert.ToDouble(dtSum.Rows[0]["SumTotal"]).ToString(),
                    DataList = data
                });
            }
            catch (Exception ex)
            {
                // On any failure the exception message is passed to the same response method in
                // place of the data.
                res.ToResJsonObj(ex.Message);
            }
            return res;
        }
        /// <summary>
        /// One color and size row from PDT, tagged with its warehouse ID so it can be filtered per
        /// warehouse.
        /// </summary>
        public class GetPTypeStockAreaDetailReport_Temp
        {
            public string KTypeId { get; set; }
            public string SizeID { get; set; }
            public string SizeName { get; set; }
            public string ColorID { get; set; }
            public string ColorName { get; set; }
            public string Qty { get; set; }
            public string Total { get; set; }
        }

        /// <summary>
        /// One color group within a warehouse, holding all of its size rows.
        /// </summary>
        public class GetPTypeStockAreaDetailReportGroup_Temp
        {
            public string ColorID { get; set; }
            public string ColorName { get; set; }

            public List<GetPTypeStockAreaDetailReport_Temp> ColorDatas { get; set; }
        }
    }
}
