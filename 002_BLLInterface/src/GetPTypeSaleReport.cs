/*
 * Turns report tables returned by an edition-specific phone interface into string-only objects for
 * the phone client. Each public method picks the interface from the request's EditionName and asks
 * it for one or more DataTables. It then copies the rows column by column into the nested classes
 * declared at the end, together with totals. The first two methods page the rows themselves and
 * compute totals with DataTable.Compute. The rest take totals from a second table, filled through
 * a ref argument or held in a DataSet. Several methods rewrite the request's ID filter fields into
 * SQL fragments before passing the request on, so the caller's request object is changed by the
 * call.
 */
namespace BLL.Interface
{
    using DBUtility.PhoneInterface;
    using Model.JsonClass;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Has no fields. Every method gets its own interface and builds its own result, so one
    /// instance can serve any number of calls.
    /// </summary>
    public class GetPTypeSaleReport
    {
        /// <summary>
        /// 查询商品销售统计报表
        /// </summary>
        public List<SumPTypeSaleReport> GetList(GetPTypeSaleReportRootObject back, int j)
        {
            // The result is a one-element list that wraps a single header object. Both return
            // paths add s to it.
            List<SumPTypeSaleReport> dd = new List<SumPTypeSaleReport>();
            SumPTypeSaleReport s = new SumPTypeSaleReport();

            // Selects the data-access implementation that matches the client's edition. Every
            // query below goes through it.
            var re = PhoneInterfaceManger.getPhoneInterfaceVersion(back.EditionName);

            System.Data.DataTable dt = new System.Data.DataTable();
            List<PTypeSaleReport> list1 = new List<PTypeSaleReport>();

            // A ClassLinear of "0", null or empty selects the plain query. Any other value selects
            // the by-line variant.
            if ((back.ClassLinear == "0") || (string.IsNullOrEmpty(back.ClassLinear)))
            {
                dt = re.GetPTypeSaleReport(back, j);
            }
            else
            {
                dt = re.GetPTypeSaleReportByLine(back, j);
            }

            // The two queries may return different column sets. Adding whichever of these eight
            // columns is absent, empty in every row, lets the copy loop read them without a
            // missing-column exception. The other nine columns the loop reads must come from the
            // query itself.
            if (!dt.Columns.Contains("PStandard")) dt.Columns.Add("PStandard", typeof(String));
            if (!dt.Columns.Contains("PType")) dt.Columns.Add("PType", typeof(String));
            if (!dt.Columns.Contains("MTotal")) dt.Columns.Add("MTotal", typeof(Decimal));
            if (!dt.Columns.Contains("MlRate")) dt.Columns.Add("MlRate", typeof(String));
            if (!dt.Columns.Contains("ColorID")) dt.Columns.Add("ColorID", typeof(String));
            if (!dt.Columns.Contains("ColorName")) dt.Columns.Add("ColorName", typeof(String));
            if (!dt.Columns.Contains("SizeID")) dt.Columns.Add("SizeID", typeof(String));
            if (!dt.Columns.Contains("SizeName")) dt.Columns.Add("SizeName", typeof(String));
            int num = dt.Rows.Count;

            // CountNub is the 1-based page number. Values below 1 become 1, and a non-numeric
            // string makes int.Parse throw.
            int pageindex = int.Parse(back.CountNub) < 1 ? 1 : int.Parse(back.CountNub);
            int count;
            int count2;
            // Page 1 covers rows 0 to 17, which is 18 rows. Later pages cover 20 rows each. For
            // example, page 2 gives count 18 and count2 38, so rows 18 to 37; page 3 gives rows 38
            // to 57. Pages therefore join with no gap and no overlap.
            if (pageindex == 1)
            {

                count = 0;
                count2 = 18;
            }
            else
            {
                count = 20 * (pageindex - 1) - 1 - 1;
                count2 = 20 * pageindex - 1 - 1;
            }

            // A start past the row count returns the header with an empty BodyList and null
            // totals. A start equal to the row count passes this check, runs the loop zero times
            // and still fills the totals.
            if (count > num)
            {
                s.BodyList = new List<PTypeSaleReport>();
                dd.Add(s);
                return dd;
            }
            // Clamps the end to the row count, so the last page can be short. For example, 45 rows
            // on page 3 gives rows 38 to 44.
            if (count2 > num)
            {
                count2 = num;
            }

            for (int i = count; i < count2; i++)
            {
                // Each value is copied as trimmed text, and DBNull cells become empty strings
                // through ToString. Source column ParID feeds ParID_ and PTypeCode feeds UserCode.
                list1.Add(new PTypeSaleReport
                {
                    PTypeID_ = dt.Rows[i]["PTypeID_"].ToString().Trim(),
                    ParID_ = dt.Rows[i]["ParID"].ToString().Trim(),
                    Sonnum = dt.Rows[i]["Sonnum"].ToString().Trim(),
                    UserCode = dt.Rows[i]["PTypeCode"].ToString().Trim(),
                    PTypeName = dt.Rows[i]["PTypeName"].ToString().Trim(),
                    Unit = dt.Rows[i]["Unit"].ToString().Trim(),
                    Qty = dt.Rows[i]["Qty"].ToString().Trim(),
                    Price = dt.Rows[i]["Price"].ToString().Trim(),
                    Total = dt.Rows[i]["Total"].ToString().Trim(),
                    MTotal = dt.Rows[i]["MTotal"].ToString().Trim(),
                    PStandard = dt.Rows[i]["PStandard"].ToString().Trim(),
                    PType = dt.Rows[i]["PType"].ToString().Trim(),
                    MlRate = dt.Rows[i]["MlRate"].ToString().Trim(),
                    ColorID = dt.Rows[i]["ColorID"].ToString().Trim(),
                    ColorName = dt.Rows[i]["ColorName"].ToString().Trim(),
                    SizeID = dt.Rows[i]["SizeID"].ToString().Trim(),
                    SizeName = dt.Rows[i]["SizeName"].ToString().Trim(),
                });
            }

            // The "true" filter matches every row. The totals therefore cover the whole query
            // result, not only the page placed in BodyList.
            s.SumQty = dt.Compute("sum(Qty)", "true").ToString();
            s.SumTotal = dt.Compute("sum(Total)", "true").ToString();
            s.SumMTotal = dt.Compute("sum(MTotal)", "true").ToString();
            s.BodyList = list1;
            dd.Add(s);

            return dd;
        }

        /// <summary>
        /// Same paging and totals as GetList, applied to the store-level sale query. Only MlRate is
        /// added here when absent, so every other column read below must come from the query.
        /// </summary>
        public List<SumKTypeSaleReport> GetStockList(GetPTypeSaleReportRootObject back, int j)
        {
            List<SumKTypeSaleReport> dd = new List<SumKTypeSaleReport>();
            SumKTypeSaleReport s = new SumKTypeSaleReport();
            var re = PhoneInterfaceManger.getPhoneInterfaceVersion(back.EditionName);
            System.Data.DataTable dt = new System.Data.DataTable();
            List<KTypeSaleReport> list1 = new List<KTypeSaleReport>();


            // Unlike GetList there is no ClassLinear branch. This one query is the only source.
            dt = re.GetKTypeSaleReport(back, j);
            if (!dt.Columns.Contains("MlRate")) dt.Columns.Add("MlRate", typeof(String));
            int num = dt.Rows.Count;

            // Uses the same clamping and page arithmetic as GetList, so both reports page
            // identically. Change the two together.
            int pageindex = int.Parse(back.CountNub) < 1 ? 1 : int.Parse(back.CountNub);
            int count;
            int count2;

            if (pageindex == 1)
            {
                count = 0;
                count2 = 18;
            }
            else
            {
                count = 20 * (pageindex - 1) - 1 - 1;
                count2 = 20 * pageindex - 1 - 1;
            }

            // Same out-of-range rule as GetList: an empty BodyList, with the totals left null.
            if (count > num)
            {
                s.BodyList = new List<KTypeSaleReport>();
                dd.Add(s);
                return dd;
            }
            if (count2 > num)
            {
                count2 = num;
            }

            for (int i = count; i < count2; i++)
            {
                // Columns are read by the names given here, such as kTypeName with a lower-case k
                // and ParID into ParID_. DataTable column lookup falls back to a case-insensitive
                // match when there is no exact one.
                list1.Add(new KTypeSaleReport
                {
                    KTypeID_ = dt.Rows[i]["KTypeID_"].ToString().Trim(),
                    ParID_ = dt.Rows[i]["ParID"].ToString().Trim(),
                    Sonnum = dt.Rows[i]["Sonnum"].ToString().Trim(),
                    KTypeCode = dt.Rows[i]["KTypeCode"].ToString().Trim(),
                    KTypeName = dt.Rows[i]["kTypeName"].ToString().Trim(),
                    Qty = dt.Rows[i]["Qty"].ToString().Trim(),
                    Price = dt.Rows[i]["Price"].ToString().Trim(),
                    Total = dt.Rows[i]["Total"].ToString().Trim(),
                    MTotal = dt.Rows[i]["MTotal"].ToString().Trim(),
                    MlRate = dt.Rows[i]["MlRate"].ToString().Trim(),
                });
            }

            // These sums also span every row in dt, not only the page.
            s.SumQty = dt.Compute("sum(Qty)", "true").ToString();
            s.SumTotal = dt.Compute("sum(Total)", "true").ToString();
            s.SumMTotal = dt.Compute("sum(MTotal)", "true").ToString();
            s.BodyList = list1;
            dd.Add(s);

            return dd;
        }

        /// <summary>
        /// 直营店商品销售统计
        /// </summary>
        public List<StockSaleBranchReportData> GetStockSaleBranchReport(GetStockSaleBranchReport json)
        {
            // The interface is chosen before STypeID_ is rewritten. The query call below receives
            // the rewritten field.
            var phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // Turns the comma-separated store IDs into a predicate tail. Empty gives " like '%' "
            // and "a,b" gives " IN('a','b') ". Any single quote inside an ID is doubled before the
            // commas are split, and the caller's json object keeps the rewritten value.
            json.STypeID_ = string.IsNullOrEmpty(json.STypeID_) ? " like '%' " : " IN('" + json.STypeID_.Replace("'", "''").Replace(",", "','") + "') ";
            System.Data.DataTable SumDT = new System.Data.DataTable();
            // Returns one row per store and fills SumDT with the totals row through the ref
            // argument.
            System.Data.DataTable dt = phoneInterface.GetStockSaleBranchReport(json, ref SumDT);
            List<StockSaleBranchReportList> BodyList = new List<StockSaleBranchReportList>();
            // No paging and no trimming here; all rows go into BodyList. Source columns BranchId,
            // UserCode and FullName map to STypeID, STypeCode and STypeName.
            foreach (DataRow dr in dt.Rows)
            {
                StockSaleBranchReportList s = new StockSaleBranchReportList
                {
                    STypeID = dr["BranchId"].ToString(),
                    STypeCode = dr["UserCode"].ToString(),
                    STypeName = dr["FullName"].ToString(),
                    Qty = dr["Qty"].ToString(),
                    Total = dr["Total"].ToString(),
                    MLTotal = dr["MLTotal"].ToString()
                };
                BodyList.Add(s);
            }
            List<StockSaleBranchReportData> head = new List<StockSaleBranchReportData>();
            // Totals come from the first row of SumDT, so the query must return a totals row even
            // when dt has no rows. Otherwise the row index throws.
            head.Add(new StockSaleBranchReportData
            {
                SumQty = SumDT.Rows[0]["SumQty"].ToString(),
                SumTotal = SumDT.Rows[0]["SumTotal"].ToString(),
                SumMLTotal = SumDT.Rows[0]["SumMLTotal"].ToString(),
                BodyList = BodyList
            });
            return head;
        }

        /// <summary>
        /// 仓库商品销售统计
        /// </summary>
        public ReturnJSon GetStockSaleStockReport(GetStockSaleStockReport json)
        {
            // No paging and no totals. Each row becomes one entry in DataList.
            ReturnJSon Rjson = new ReturnJSon();
            var phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            List<StockSaleStockReportData> s1 = new List<StockSaleStockReportData>();
            DataTable dt = phoneInterface.GetStockSaleStockReport(json);
            // DataList is set in both branches, so an empty result gives the client an empty list
            // rather than null.
            if (dt.Rows.Count > 0 && dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    StockSaleStockReportData s = new StockSaleStockReportData
                    {
                        KTypeID = dr["KTypeID"].ToString(),
                        KTypeCode = dr["KTypeCode"].ToString(),
                        KTypeName = dr["KTypeName"].ToString(),
                        Qty = dr["Qty"].ToString(),
                        Total = dr["Total"].ToString(),
                        MLTotal = dr["MLTotal"].ToString()
                    };
                    s1.Add(s);
                }
                // ConvertAll to object lets the typed rows fit the object-typed DataList of
                // ReturnJSon.
                Rjson.DataList = s1.ConvertAll<object>(t => t);
            }
            else
            {
                Rjson.DataList = new List<object>();
            }
            return Rjson;
        }

        /// <summary>
        /// 门店营业分布统计
        /// </summary>
        public ReturnJSon GetStockSalePTypeDistrReport(GetStockSalePTypeDistrReport json)
        {
            ReturnJSon Rjson = new ReturnJSon();
            var phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // Same rewrite as the branch report, with a lower-case in and no trailing space. Empty
            // gives " like '%' " and "1,2" gives " in('1','2')".
            json.STypeID_ = string.IsNullOrEmpty(json.STypeID_) ? " like '%' " : " in('" + json.STypeID_.Replace("'", "''").Replace(",", "','") + "')";
            // The warehouse IDs get the identical treatment, so both filters reach the query as
            // predicate tails.
            json.KTypeID_ = string.IsNullOrEmpty(json.KTypeID_) ? " like '%' " : " in('" + json.KTypeID_.Replace("'", "''").Replace(",", "','") + "')";
            DataTable ColorSizeDt = new DataTable();
            // Returns one row per store and product, and fills ColorSizeDt with the colour and
            // size breakdown through the ref argument.
            DataTable dt = phoneInterface.GetStockSalePTypeDistrReport(json, ref ColorSizeDt);
            List<StockSalePTypeDistrReportData> s1 = new List<StockSalePTypeDistrReportData>();
            if (dt.Rows.Count > 0 && dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    StockSalePTypeDistrReportData s = new StockSalePTypeDistrReportData
                    {
                        KTypeID = dr["KTypeID"].ToString(),
                        KTypeCode = dr["KTypeCode"].ToString(),
                        KTypeName = dr["KTypeName"].ToString(),
                        PTypeID = dr["PTypeID"].ToString(),
                        PTypeCode = dr["PTypeCode"].ToString(),
                        PTypeName = dr["PTypeName"].ToString(),
                        Qty = dr["Qty"].ToString(),
                        Price = dr["Price"].ToString(),
                        Total = dr["Total"].ToString()
                    };
                    List<ColorSizeList> ColorSize = new List<ColorSizeList>();
                    // Each row scans the whole breakdown table, so the work grows as rows times
                    // breakdown rows. Matching uses the store ID alone, so every row that shares a
                    // KTypeID gets an equal list of entries.
                    foreach (DataRow dr1 in ColorSizeDt.Rows)
                    {
                        if (dr1["ktypeid"].ToString() == s.KTypeID)
                        {
                            ColorSizeList c = new ColorSizeList
                            {
                                ColorID = dr1["ColorID"].ToString(),
                                ColorName = dr1["ColorName"].ToString(),
                                SizeID = dr1["SizeID"].ToString(),
                                SizeName = dr1["SizeName"].ToString(),
                                Qty = dr1["Qty"].ToString()
                            };
                            ColorSize.Add(c);
                        }
                    }
                    // An empty list, not null, is attached when no breakdown row matches.
                    s.BodyList = ColorSize;
                    s1.Add(s);
                }
                Rjson.DataList = s1.ConvertAll<object>(t => t);
            }
            else
            {
                Rjson.DataList = new List<object>();
            }
            return Rjson;
        }

        /// <summary>
        /// 商品销售统计
        /// </summary>
        public List<StockSalePTypeReportData> GetStockSalePTypeReport(GetStockSalePTypeReport json)
        {
            var phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // Same store and warehouse ID rewrite as the distribution report. Empty fields become
            // " like '%' ".
            json.STypeID_ = string.IsNullOrEmpty(json.STypeID_) ? " like '%' " : " in('" + json.STypeID_.Replace("'", "''").Replace(",", "','") + "')";
            json.KTypeID_ = string.IsNullOrEmpty(json.KTypeID_) ? " like '%' " : " in('" + json.KTypeID_.Replace("'", "''").Replace(",", "','") + "')";
            System.Data.DataTable SumDT = new System.Data.DataTable();
            // Returns product rows and fills SumDT with the totals row through the ref argument.
            DataTable dt = phoneInterface.GetStockSalePTypeReport(json, ref SumDT);
            List<StockSalePTypeReportListData> list1 = new List<StockSalePTypeReportListData>();
            foreach (DataRow dr in dt.Rows)
            {
                // All rows are copied untrimmed into BodyList with no paging. ParID and Sonnum
                // pass through as text.
                StockSalePTypeReportListData s = new StockSalePTypeReportListData
                {
                    PTypeID = dr["PTypeID"].ToString(),
                    ParID = dr["ParID"].ToString(),
                    Sonnum = dr["Sonnum"].ToString(),
                    PTypeCode = dr["PTypeCode"].ToString(),
                    PTypeName = dr["PTypeName"].ToString(),
                    Qty = dr["Qty"].ToString(),
                    Price = dr["Price"].ToString(),
                    Total = dr["Total"].ToString(),
                    MLTotal = dr["MLTotal"].ToString()
                };
                list1.Add(s);
            }
            List<StockSalePTypeReportData> head = new List<StockSalePTypeReportData>();
            // Reads the totals from row 0 of SumDT, so a missing totals row throws here.
            StockSalePTypeReportData s1 = new StockSalePTypeReportData
            {
                SumQty = SumDT.Rows[0]["SumQty"].ToString(),
                SumTotal = SumDT.Rows[0]["SumTotal"].ToString(),
                SumMLTotal = SumDT.Rows[0]["SumMLTotal"].ToString(),
                BodyList = list1
            };
            head.Add(s1);
            return head;
        }

        /// <summary>
        /// 进销存 -> 门店进销、利润统计
        /// </summary>
        public CostBranchReportData GetCostBranchReport(GetCostBranchReport json)
        {
            // No ID rewrite is done for this report; the request goes to the interface as
            // received.
            var phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            System.Data.DataTable SumDT = new System.Data.DataTable();
            DataTable dt = phoneInterface.GetCostBranchReport(json, ref SumDT);
            // Returns the data object itself rather than a one-element list like the sale reports.
            CostBranchReportData Body = new CostBranchReportData();
            List<CostBranchReportListData> list1 = new List<CostBranchReportListData>();
            foreach (DataRow dr in dt.Rows)
            {
                CostBranchReportListData s = new CostBranchReportListData
                {
                    STypeCode = dr["STypeCode"].ToString(),
                    STypeID = dr["STypeID"].ToString(),
                    STypeName = dr["STypeName"].ToString(),
                    Total = dr["Total"].ToString()
                };
                list1.Add(s);
            }
            Body.BodyList = list1;
            // Only a single total amount is read from SumDT, and its first row must exist.
            Body.SumTotal = SumDT.Rows[0]["SumTotal"].ToString();
            return Body;
        }

        /// <summary>
        ///  费用统计
        /// </summary>
        public ReturnJSon GetCostATypeReport(GetCostATypeReport json)
        {
            ReturnJSon Rjson = new ReturnJSon();
            var phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // Same pattern as the warehouse report: a flat DataList with no totals, and an empty
            // list when there are no rows.
            DataTable dt = phoneInterface.GetCostATypeReport(json);
            List<CostATypeReportData> list1 = new List<CostATypeReportData>();
            if (dt.Rows.Count > 0 && dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    CostATypeReportData s1 = new CostATypeReportData
                    {
                        ATypeID = dr["ATypeID"].ToString(),
                        ATypeCode = dr["ATypeCode"].ToString(),
                        ATypeName = dr["ATypeName"].ToString(),
                        Total = dr["Total"].ToString()
                    };
                    list1.Add(s1);
                }
                Rjson.DataList = list1.ConvertAll<object>(t => t);
            }
            else
            {
                Rjson.DataList = new List<object>();
            }
            return Rjson;
        }

        /// <summary>
        /// 查询科目下店铺消费记录（财务收支统计表）
        /// </summary>
        public ResponseJson GetCollectionReport(ReqJsonGetCollectionReport json)
        {
            ResponseJson Rjson = new ResponseJson();
            try
            {
                var phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                // One call returns a DataSet whose tables are found by name. ItemDT holds one row
                // per subject, ItemBodyDt holds per-account detail, and SumDT holds the grand
                // total in its first cell. A missing table or column throws and is caught below.
                DataSet ds = phoneInterface.GetStatsBoardOfBuySaleTrendReport(json);
                // 科目列表
                List<CollectionReportListData> list1 = new List<CollectionReportListData>();
                DataTable dtBody = ds.Tables["ItemBodyDt"];
                foreach (DataRow dr in ds.Tables["ItemDT"].Rows)
                {
                    CollectionReportListData s = new CollectionReportListData
                    {
                        ItemID = dr["ItemID"].ToString(),
                        ItemCode = dr["ItemCode"].ToString(),
                        ItemName = dr["ItemName"].ToString(),
                        ItemSumTotal = dr["ItemSumTotal"].ToString()
                    };
                    // Builds a Select filter such as ItemID='12' from this subject's ID to pick
                    // its account rows. A subject with no detail rows gets an empty BodyList.
                    var list3 = dtBody.Select("ItemID='" + dr["ItemID"] + "'");
                    List<AccountItem> accountList = new List<AccountItem>();
                    foreach (var reason in list3)
                    {
                        accountList.Add(new AccountItem { AccountName = reason["AccountName"].ToString(), Total = reason["Total"].ToString() });
                    }
                    s.BodyList = accountList;
                    list1.Add(s);
                }
                // 科目汇总信息
                CollectionReportData s1 = new CollectionReportData
                {
                    DataList = list1,
                    SumTotal = ds.Tables["SumDT"].Rows[0][0].ToString()
                };
                // Success is set to "1" only after every step above completes. On an exception it
                // stays at its default and only MsgType is set.
                Rjson.Success = "1";
                Rjson.ResData = s1;
                return Rjson;
            }
            catch (Exception ex)
            {
                // Errors are returned inside the response instead of being thrown, with the
                // exception message placed in MsgType.
                Rjson.MsgType = ex.Message;
                return Rjson;
            }
        }
        /// <summary>
        /// 商品销售统计-详单
        /// </summary>
        public ResponseJson GetPTypeSaleBillDetailReport(ReqJsonGetPTypeSaleBillDetailReport json)
        {
            ResponseJson Rjson = new ResponseJson();
            try
            {
                var phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                // The interface result goes straight to ToResJsonObj, with no mapping in this
                // layer.
                Rjson.ToResJsonObj(phoneInterface.GetPTypeSaleBillDetailReport(json));
            }
            catch (Exception ex)
            {
                // The exception message goes through the same ToResJsonObj call, so callers read
                // both outcomes from one response object.
                Rjson.ToResJsonObj(ex.Message);
            }
            return Rjson;
        }

        /// <summary>
        /// Header returned by GetList. The totals are text forms of Compute sums over the full
        /// result, while BodyList holds only the requested page.
        /// </summary>
        public class SumPTypeSaleReport
        {
            public string SumQty { get; set; }
            public string SumTotal { get; set; }
            public string SumMTotal { get; set; }
            public List<PTypeSaleReport> BodyList { get; set; }
        }

        /// <summary>
        /// One product row of GetList. Each field is the trimmed text of a table cell, so numbers
        /// keep the text form ToString gave them.
        /// </summary>
        public class PTypeSaleReport
        {
            public string PTypeID_ { get; set; }
            public string ParID_ { get; set; }
            public string Sonnum { get; set; }
            public string UserCode { get; set; }
            public string PTypeName { get; set; }
            public string Unit { get; set; }
            public string Qty { get; set; }
            public string Price { get; set; }
            public string Total { get; set; }
            public string MTotal { get; set; }
            public string PStandard { get; set; }
            public string PType { get; set; }
            public string MlRate { get; set; }
            public string ColorID { get; set; }
            public string ColorName { get; set; }
            public string SizeID { get; set; }
            public string SizeName { get; set; }
        }

        /// <summary>
        /// Header returned by GetStockList, with the same rule: totals for all rows, BodyList for
        /// one page.
        /// </summary>
        public class SumKTypeSaleReport
        {
            public string SumQty { get; set; }
            public string SumTotal { get; set; }
            public string SumMTotal { get; set; }
            public List<KTypeSaleReport> BodyList { get; set; }
        }

        /// <summary>
        /// One store row of GetStockList. KTypeName comes from the column kTypeName.
        /// </summary>
        public class KTypeSaleReport
        {
            public string KTypeID_ { get; set; }
            public string ParID_ { get; set; }
            public string Sonnum { get; set; }
            public string KTypeCode { get; set; }
            public string KTypeName { get; set; }
            public string Price { get; set; }
            public string Qty { get; set; }
            public string Total { get; set; }
            public string MTotal { get; set; }
            public string MlRate { get; set; }
        }

        /// <summary>
        /// One store row of the direct-store sale report, copied untrimmed from BranchId, UserCode
        /// and FullName plus the figures.
        /// </summary>
        public class StockSaleBranchReportList
        {
            public string STypeID { get; set; }
            public string STypeCode { get; set; }
            public string STypeName { get; set; }
            public string Qty { get; set; }
            public string Total { get; set; }
            public string MLTotal { get; set; }
        }

        /// <summary>
        /// Header for the direct-store report. Its totals come from the query's totals row, not
        /// from summing BodyList.
        /// </summary>
        public class StockSaleBranchReportData
        {
            public string SumQty { get; set; }
            public string SumTotal { get; set; }
            public string SumMLTotal { get; set; }
            public List<StockSaleBranchReportList> BodyList { get; set; }
        }

        /// <summary>
        /// One warehouse row of the warehouse sale report, placed as an object in
        /// ReturnJSon.DataList.
        /// </summary>
        public class StockSaleStockReportData
        {
            public string KTypeID { get; set; }
            public string KTypeCode { get; set; }
            public string KTypeName { get; set; }
            public string Qty { get; set; }
            public string Total { get; set; }
            public string MLTotal { get; set; }
        }

        /// <summary>
        /// Colour and size entry attached to a distribution row, built from breakdown rows whose
        /// store ID matches that row's KTypeID.
        /// </summary>
        public class ColorSizeList
        {
            public string ColorID { get; set; }
            public string ColorName { get; set; }
            public string SizeID { get; set; }
            public string SizeName { get; set; }
            public string Qty { get; set; }
        }

        /// <summary>
        /// One store and product row of the distribution report, with its matching colour and size
        /// entries in BodyList.
        /// </summary>
        public class StockSalePTypeDistrReportData
        {
            public string KTypeID { get; set; }
            public string KTypeCode { get; set; }
            public string KTypeName { get; set; }
            public string PTypeID { get; set; }
            public string PTypeCode { get; set; }
            public string PTypeName { get; set; }
            public string Qty { get; set; }
            public string Price { get; set; }
            public string Total { get; set; }
            public List<ColorSizeList> BodyList { get; set; }
        }

        /// <summary>
        /// One product row of the product sale report. ParID and Sonnum are copied as given.
        /// </summary>
        public class StockSalePTypeReportListData
        {
            public string PTypeID { get; set; }
            public string ParID { get; set; }
            public string Sonnum { get; set; }
            public string PTypeCode { get; set; }
            public string PTypeName { get; set; }
            public string Qty { get; set; }
            public string Price { get; set; }
            public string Total { get; set; }
            public string MLTotal { get; set; }
        }

        /// <summary>
        /// Header for the product sale report, with totals read from SumDT and all product rows in
        /// BodyList.
        /// </summary>
        public class StockSalePTypeReportData
        {
            public string SumQty { get; set; }
            public string SumTotal { get; set; }
            public string SumMLTotal { get; set; }
            public List<StockSalePTypeReportListData> BodyList { get; set; }
        }

        /// <summary>
        /// One store row of the store cost report, holding only the store fields and a total.
        /// </summary>
        public class CostBranchReportListData
        {
            public string STypeID { get; set; }
            public string STypeCode { get; set; }
            public string STypeName { get; set; }
            public string Total { get; set; }
        }

        /// <summary>
        /// Result of GetCostBranchReport, returned directly rather than inside a list.
        /// </summary>
        public class CostBranchReportData
        {
            public string SumTotal { get; set; }
            public List<CostBranchReportListData> BodyList { get; set; }
        }

        /// <summary>
        /// One expense-type row of the expense report, placed as an object in ReturnJSon.DataList.
        /// </summary>
        public class CostATypeReportData
        {
            public string ATypeID { get; set; }
            public string ATypeCode { get; set; }
            public string ATypeName { get; set; }
            public string Total { get; set; }
        }

        /// <summary>
        /// Payload of GetCollectionReport. SumTotal is the first cell of the SumDT table.
        /// </summary>
        public class CollectionReportData
        {
            public string SumTotal { get; set; }
            public List<CollectionReportListData> DataList { get; set; }
        }

        /// <summary>
        /// One subject from ItemDT, with its account rows from ItemBodyDt in BodyList.
        /// </summary>
        public class CollectionReportListData
        {
            public string ItemID { get; set; }
            public string ItemCode { get; set; }
            public string ItemName { get; set; }
            public string ItemSumTotal { get; set; }
            public List<AccountItem> BodyList { get; set; }
        }

        /// <summary>
        /// One account line under a subject, taken from the ItemBodyDt rows whose ItemID matches.
        /// </summary>
        public class AccountItem
        {
            public string AccountName { get; set; }
            public string Total { get; set; }
        }
    }
}
