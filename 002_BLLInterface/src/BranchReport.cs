/*
 * Turns report DataSets into response objects for a phone client. Each public Get...Report method
 * picks a version-specific BasePhoneInterface from PhoneInterfaceManger by the request's
 * EditionName, asks it for a DataSet, and copies the rows into the nested report classes declared
 * beside it. Every value is copied as text through ToString, so the report classes hold only
 * strings, and a database null (DBNull) arrives as an empty string. Each method catches any
 * exception and returns a ResponseJson describing it instead of throwing. Methods share no state;
 * each call builds its own interface, DataSet and response.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility.PhoneInterface;
using Model.JsonClass;
using DBUtility;

namespace BLL.Interface
{
    /// <summary>
    /// Holds no fields; every method works only from its request argument, so one instance can
    /// serve any number of calls.
    /// </summary>
    public class BranchReport
    {

        #region====机构进销存统计表GetBranchInteriorReport

        /// <summary>
        /// One row of the branch stock summary, one per goods category. Quantities stay as the text
        /// the DataSet gave, so no number format or rounding is applied here.
        /// </summary>
        public class BranchInteriorReportList
        {
            /// <summary>
            /// 商品分类ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 商品分类编码
            /// </summary>
            public string STypeCode { get; set; }
            /// <summary>
            /// 商品分类名称
            /// </summary>
            public string STypeName { get; set; }
            /// <summary>
            /// 期初数量
            /// </summary>
            public string BeforeTotal { get; set; }
            /// <summary>
            /// 增加数量
            /// </summary>
            public string AddTotal { get; set; }
            /// <summary>
            /// 减少数量
            /// </summary>
            public string ReduceTotal { get; set; }
            /// <summary>
            /// 库存数量
            /// </summary>
            public string Total { get; set; }
        }

        /// <summary>
        /// Envelope placed in ResData by GetBranchInteriorReport: a single total taken from the
        /// second table plus the per-category rows from the first.
        /// </summary>
        public class BranchInteriorReport
        {
            /// <summary>
            /// 期初数量
            /// </summary>
            public string SumTotal { get; set; }
            /// <summary>
            /// 报表数据返回
            /// </summary>
            public List<BranchInteriorReportList> BodyList { get; set; }
        }

        /// <summary>
        /// 获得机构进销存统计表
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetBranchInteriorReport(ReqJsonGetBranchInteriorReport json)
        {
            // Built before the try so the catch below can fill and return the same object.
            ResponseJson response = new ResponseJson();
            try
            {
                // EditionName selects which BasePhoneInterface implementation runs the query.
                // Every method in this class starts this way, so the same request shape can be
                // answered by different backends.
                BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataSet ds = phone.GetBranchInteriorReport(json);
                BranchInteriorReport branchInterior = new BranchInteriorReport();
                // Only a DataSet with no tables reaches the failure branch. Tables without rows
                // still enter this branch, and a null DataSet throws here and ends in the catch.
                if (ds.Tables.Count > 0)
                {
                    // The total is the first cell of the first row of table 1. If that table has
                    // no rows, Rows[0] throws and the catch reports an exception instead of a
                    // failure.
                    branchInterior.SumTotal = ds.Tables[1].Rows[0][0].ToString();

                    List<BranchInteriorReportList> list = new List<BranchInteriorReportList>();
                    // Table 0 holds one row per category. Each named column must exist, or the
                    // indexer throws and control goes to the catch. A table with no rows yields an
                    // empty BodyList, not a failure.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        list.Add(new BranchInteriorReportList
                        {
                            AddTotal = dr["AddTotal"].ToString(),
                            BeforeTotal = dr["BeforeTotal"].ToString(),
                            ReduceTotal = dr["ReduceTotal"].ToString(),
                            STypeCode = dr["STypeCode"].ToString(),
                            STypeID = dr["STypeID"].ToString(),
                            STypeName = dr["STypeName"].ToString(),
                            Total = dr["Total"].ToString()
                        });
                    }

                    branchInterior.BodyList = list;
                    response.ResData = branchInterior;
                    // Success is set to "1" only here. The failure and exception paths set Detail
                    // instead and leave Success as the new ResponseJson had it.
                    response.Success = "1";
                }
                else
                {
                    // Reached when the interface returned a DataSet with no tables; ResData is
                    // left unset.
                    response.Detail = "查询失败";
                }

                return response;
            }
            catch (Exception ex)
            {
                // The exception text goes into MsgType while Detail holds the fixed label, so a
                // caller reading only Detail sees a generic message.
                response.Detail = "查询异常";
                response.MsgType = ex.Message;
                return response;
            }
        }

        #endregion

        #region====机构进销存统计表明细GetBranchInteriorDetailReport

        /// <summary>
        /// One bill line in the branch stock detail, giving a bill that added or removed quantity.
        /// </summary>
        public class BranchInteriorDetailReportList
        {
            /// <summary>
            /// 单据ID
            /// </summary>
            public string BillID { get; set; }
            /// <summary>
            /// 单据日期
            /// </summary>
            public string BillDate { get; set; }
            /// <summary>
            /// 单据编码
            /// </summary>
            public string BillCode { get; set; }
            /// <summary>
            /// 单据类型
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 单据类型名称
            /// </summary>
            public string BillTypeName { get; set; }
            /// <summary>
            /// 增加数量
            /// </summary>
            public string AddTotal { get; set; }
            /// <summary>
            /// 减少数量
            /// </summary>
            public string ReduceTotal { get; set; }
            /// <summary>
            /// 结存数量
            /// </summary>
            public string Total { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }
        }

        /// <summary>
        /// Envelope for GetBranchInteriorDetailReport: the opening quantity from table 1 and the
        /// bill lines from table 0. This is the same table layout as GetBranchInteriorReport.
        /// </summary>
        public class BranchInteriorDetailReport
        {
            /// <summary>
            /// 期初数量
            /// </summary>
            public string BeforeTotal { get; set; }
            /// <summary>
            /// 报表数据返回
            /// </summary>
            public List<BranchInteriorDetailReportList> BodyList { get; set; }
        }

        /// <summary>
        /// 获得机构进销存统计表明细
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetBranchInteriorDetailReport(ReqJsonGetBranchInteriorDetailReport json)
        {
            ResponseJson response = new ResponseJson();
            try
            {
                BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataSet ds = phone.GetBranchInteriorDetailReport(json);
                BranchInteriorDetailReport branchInteriorDetail = new BranchInteriorDetailReport();

                if (ds.Tables.Count > 0)
                {
                    // As in the summary report, the opening quantity is the first cell of table 1,
                    // and an empty table 1 throws into the catch.
                    branchInteriorDetail.BeforeTotal = ds.Tables[1].Rows[0][0].ToString();

                    List<BranchInteriorDetailReportList> list = new List<BranchInteriorDetailReportList>();
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Total and BillTypeName are always sent as empty strings here, so no
                        // running balance is computed on this side. BillType holds what
                        // Billtype.GetBillType returns for the edition and the row's BillTypeID,
                        // not the raw ID.
                        list.Add(new BranchInteriorDetailReportList
                        {
                            AddTotal = dr["AddTotal"].ToString(),
                            ReduceTotal = dr["ReduceTotal"].ToString(),
                            Total = "",
                            BillID = dr["BillID"].ToString(),
                            BillCode = dr["BillCode"].ToString(),
                            BillDate = dr["BillDate"].ToString(),
                            BillType = Billtype.GetBillType(json.EditionName, dr["BillTypeID"].ToString()),
                            BillTypeName = "",
                            Comment = dr["Comment"].ToString()
                        });
                    }
                    branchInteriorDetail.BodyList = list;
                    // Unlike the sibling methods, this one hands the result to ToResJsonObj rather
                    // than setting ResData and Success directly. How the success flag is written
                    // therefore depends on that method.
                    response.ToResJsonObj(branchInteriorDetail);
                }
                else
                {
                    // Both arguments here are the same failure text. The catch below passes the
                    // exception message first and the fixed label second.
                    response.ToResJsonObj("查询失败", "查询失败");
                }
            }
            catch (Exception ex)
            {
                response.ToResJsonObj(ex.Message, "查询异常");
            }

            // A single return after the try/catch serves all three paths, since each branch only
            // fills response.
            return response;
        }

        #endregion

        #region====按商品分类统计销售数量和销售额GetSTypeBuyReport

        /// <summary>
        /// One category row in the sales-by-category report.
        /// </summary>
        public class STypeBuyReportList
        {
            /// <summary>
            /// 商品分类ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 商品分类编码
            /// </summary>
            public string STypeCode { get; set; }
            /// <summary>
            /// 商品分类名称
            /// </summary>
            public string STypeName { get; set; }
            /// <summary>
            /// 销售数量
            /// </summary>
            public string SaleQty { get; set; }
            /// <summary>
            /// 销售金额
            /// </summary>
            public string SaleTotal { get; set; }
        }

        /// <summary>
        /// Envelope for GetSTypeBuyReport. Here the totals come from table 0 and the rows from
        /// table 1, the reverse of the branch stock reports above.
        /// </summary>
        public class STypeBuyReport
        {
            /// <summary>
            /// 合计销售数量
            /// </summary>
            public string SumQty { get; set; }
            /// <summary>
            /// 合计销售金额
            /// </summary>
            public string SumTotal { get; set; }
            /// <summary>
            /// 报表数据返回
            /// </summary>
            public List<STypeBuyReportList> BodyList { get; set; }
        }

        /// <summary>
        /// 获得按商品分类统计销售数量和销售额
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetSTypeBuyReport(ReqJsonGetSTypeBuyReport json)
        {
            ResponseJson response = new ResponseJson();
            try
            {
                BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataSet ds = phone.GetSTypeBuyReport(json);
                STypeBuyReport group = new STypeBuyReport();

                if (ds.Tables.Count > 0)
                {
                    // The totals are read by column name from the first row of table 0. That table
                    // must have SumQty and SumTotal columns and at least one row, or the catch
                    // runs.
                    group.SumQty = ds.Tables[0].Rows[0]["SumQty"].ToString();
                    group.SumTotal = ds.Tables[0].Rows[0]["SumTotal"].ToString();

                    List<STypeBuyReportList> list = new List<STypeBuyReportList>();
                    // Rows come from table 1. If the DataSet holds only one table, Tables[1]
                    // throws and the method returns the exception response.
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        list.Add(new STypeBuyReportList
                        {
                            SaleQty = dr["SaleQty"].ToString(),
                            SaleTotal = dr["SaleTotal"].ToString(),
                            STypeCode = dr["STypeCode"].ToString(),
                            STypeID = dr["STypeID"].ToString(),
                            STypeName = dr["STypeName"].ToString()
                        });
                    }

                    group.BodyList = list;
                    response.ResData = group;
                    response.Success = "1";
                }
                else
                {
                    response.Detail = "查询失败";
                }

                return response;
            }
            catch (Exception ex)
            {
                response.Detail = "查询异常";
                response.MsgType = ex.Message;
                return response;
            }
        }

        #endregion

        #region====按商品分类统计销售数量和销售额GetSTypeBuyPTypeReport

        /// <summary>
        /// One goods row in the sales report for a single category, keyed by goods ID rather than
        /// category ID.
        /// </summary>
        public class STypeBuyPTypeReportList
        {
            /// <summary>
            /// 商品ID
            /// </summary>
            public string PTypeID { get; set; }
            /// <summary>
            /// 商品编码
            /// </summary>
            public string PTypeCode { get; set; }
            /// <summary>
            /// 商品名称
            /// </summary>
            public string PTypeName { get; set; }
            /// <summary>
            /// 销售数量
            /// </summary>
            public string SaleQty { get; set; }
            /// <summary>
            /// 销售金额
            /// </summary>
            public string SaleTotal { get; set; }
        }

        /// <summary>
        /// Envelope for GetSTypeBuyPTypeReport, with the same layout as STypeBuyReport: totals from
        /// table 0, rows from table 1.
        /// </summary>
        public class STypeBuyPTypeReport
        {
            /// <summary>
            /// 合计销售数量
            /// </summary>
            public string SumQty { get; set; }
            /// <summary>
            /// 合计销售金额
            /// </summary>
            public string SumTotal { get; set; }
            /// <summary>
            /// 报表数据返回
            /// </summary>
            public List<STypeBuyPTypeReportList> BodyList { get; set; }
        }

        /// <summary>
        /// 获得按商品分类统计商品销售数量和金额
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetSTypeBuyPTypeReport(ReqJsonGetSTypeBuyPTypeReport json)
        {
            ResponseJson response = new ResponseJson();
            try
            {
                BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataSet ds = phone.GetSTypeBuyPTypeReport(json);
                STypeBuyPTypeReport group = new STypeBuyPTypeReport();

                if (ds.Tables.Count > 0)
                {
                    // Same layout as GetSTypeBuyReport: totals by name from row 0 of table 0, line
                    // items from table 1.
                    group.SumQty = ds.Tables[0].Rows[0]["SumQty"].ToString();
                    group.SumTotal = ds.Tables[0].Rows[0]["SumTotal"].ToString();

                    List<STypeBuyPTypeReportList> list = new List<STypeBuyPTypeReportList>();
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        list.Add(new STypeBuyPTypeReportList
                        {
                            SaleQty = dr["SaleQty"].ToString(),
                            SaleTotal = dr["SaleTotal"].ToString(),
                            PTypeCode = dr["PTypeCode"].ToString(),
                            PTypeID = dr["PTypeID"].ToString(),
                            PTypeName = dr["PTypeName"].ToString()
                        });
                    }

                    group.BodyList = list;
                    response.ResData = group;
                    response.Success = "1";
                }
                else
                {
                    response.Detail = "查询失败";
                }

                return response;
            }
            catch (Exception ex)
            {
                response.Detail = "查询异常";
                response.MsgType = ex.Message;
                return response;
            }
        }

        #endregion

        #region====按商品分类统计商品销售数量销售额GetSTypeBuyPTypeDetailReport

        /// <summary>
        /// One color and size combination within the goods-level sales report.
        /// </summary>
        public class STypeBuyPTypeDetailReportList
        {
            /// <summary>
            /// 颜色ID
            /// </summary>
            public string ColorID { get; set; }
            /// <summary>
            /// 颜色
            /// </summary>
            public string ColorName { get; set; }
            /// <summary>
            /// 尺寸ID
            /// </summary>
            public string SizeID { get; set; }
            /// <summary>
            /// 尺寸
            /// </summary>
            public string SizeName { get; set; }

            /// <summary>
            /// Sales quantity for this color and size, copied as text from the SaleQty column.
            /// </summary>
            public string SaleQty { get; set; }

            /// <summary>
            /// Sales amount for this color and size, copied as text from the SaleTotal column.
            /// </summary>
            public string SaleTotal { get; set; }
        }

        /// <summary>
        /// Envelope for GetSTypeBuyPTypeDetailReport. Totals and rows follow the same two-table
        /// layout as the other category sales reports.
        /// </summary>
        public class STypeBuyPTypeDetailReport
        {
            /// <summary>
            /// 合计销售数量
            /// </summary>
            public string SumQty { get; set; }
            /// <summary>
            /// 合计销售金额
            /// </summary>
            public string SumTotal { get; set; }
            /// <summary>
            /// 报表数据返回
            /// </summary>
            public List<STypeBuyPTypeDetailReportList> BodyList { get; set; }
        }

        /// <summary>
        /// 按商品分类统计商品销售数量销售额
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetSTypeBuyPTypeDetailReport(ReqJsonGetSTypeBuyPTypeDetailReport json)
        {
            ResponseJson response = new ResponseJson();
            try
            {
                BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataSet ds = phone.GetSTypeBuyPTypeDetailReport(json);
                STypeBuyPTypeDetailReport group = new STypeBuyPTypeDetailReport();

                if (ds.Tables.Count > 0)
                {
                    // Totals again come by name from row 0 of table 0, and the rows from table 1.
                    // An empty table 0 throws into the catch.
                    group.SumQty = ds.Tables[0].Rows[0]["SumQty"].ToString();
                    group.SumTotal = ds.Tables[0].Rows[0]["SumTotal"].ToString();

                    List<STypeBuyPTypeDetailReportList> list = new List<STypeBuyPTypeDetailReportList>();
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        list.Add(new STypeBuyPTypeDetailReportList
                        {
                            SaleQty = dr["SaleQty"].ToString(),
                            SaleTotal = dr["SaleTotal"].ToString(),
                            ColorID = dr["ColorID"].ToString(),
                            ColorName = dr["ColorName"].ToString(),
                            SizeID = dr["SizeID"].ToString(),
                            SizeName = dr["SizeName"].ToString()
                        });
                    }

                    group.BodyList = list;
                    response.ResData = group;
                    response.Success = "1";
                }
                else
                {
                    response.Detail = "查询失败";
                }

                return response;
            }
            catch (Exception ex)
            {
                response.Detail = "查询异常";
                response.MsgType = ex.Message;
                return response;
            }
        }

        #endregion

        #region====经营分析(FZNet)GetETypeBusinessReportByFZNet

        /// <summary>
        /// One row of the FZNet business analysis. ParID and Sonnum carry each row's parent ID and
        /// child count, so rows from different levels of the hierarchy arrive in one flat list.
        /// </summary>
        public class ETypeBusinessReportByFZNetDataList
        {
            /// <summary>
            /// 类别ID
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 类别编码
            /// </summary>
            public string ETypeCode { get; set; }
            /// <summary>
            /// 类别
            /// </summary>
            public string ETypeName { get; set; }
            /// <summary>
            /// 本期毛利
            /// </summary>
            public string ProfitTotal { get; set; }
            /// <summary>
            /// 销售数量
            /// </summary>
            public string SaleQty { get; set; }
            /// <summary>
            /// 销售金额
            /// </summary>
            public string SaleTotal { get; set; }
            /// <summary>
            /// 优惠金额
            /// </summary>
            public string PreferenTotal { get; set; }
            /// <summary>
            /// 销售成本
            /// </summary>
            public string CostTotal { get; set; }
            /// <summary>
            /// 让利金额
            /// </summary>
            public string MLTotal { get; set; }
            /// <summary>
            /// 未到金额
            /// </summary>  
            public string OtherTotal { get; set; }
            /// <summary>
            /// 开支金额
            /// </summary>  
            public string OutlayTotal { get; set; }
            /// <summary>
            /// 应收金额
            /// </summary>  
            public string ARTotal { get; set; }
            /// <summary>
            /// 实收金额
            /// </summary>  
            public string CollectionTotal { get; set; }

            /// <summary>
            /// 类型父ID
            /// </summary>  
            public string ParID { get; set; }
            /// <summary>
            /// 类型下级数量
            /// </summary>  
            public string Sonnum { get; set; }
        }

        /// <summary>
        /// Envelope for GetETypeBusinessReportByFZNet: one profit total from table 1 and the flat
        /// row list from table 0.
        /// </summary>
        public class ETypeBusinessReportByFZNetData
        {
            /// <summary>
            /// 合计毛利
            /// </summary>
            public string SumProfitTotal { get; set; }
            /// <summary>
            /// 报表数据返回
            /// </summary>
            public List<ETypeBusinessReportByFZNetDataList> BodyList { get; set; }
        }


        /// <summary>
        /// 获得往来单位经营分析(FZNet)
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetETypeBusinessReportByFZNet(ReqJsonGetETypeBusinessReportByFZNet json)
        {
            ResponseJson response = new ResponseJson();
            try
            {
                BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataSet ds = phone.GetETypeBusinessReportByFZNet(json);
                ETypeBusinessReportByFZNetData businessReport = new ETypeBusinessReportByFZNetData();
                //合计清单 
                if (ds.Tables.Count > 0)
                {
                    // Same position as the branch stock total: the first cell of table 1, throwing
                    // into the catch if that table has no rows.
                    businessReport.SumProfitTotal = ds.Tables[1].Rows[0][0].ToString();
                    List<ETypeBusinessReportByFZNetDataList> list = new List<ETypeBusinessReportByFZNetDataList>();
                    // All fifteen columns must exist on table 0. A missing one throws, and the
                    // whole report becomes an exception response rather than partial data.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        list.Add(new ETypeBusinessReportByFZNetDataList
                        {
                            SaleQty = dr["SaleQty"].ToString(),
                            SaleTotal = dr["SaleTotal"].ToString(),
                            ARTotal = dr["ARTotal"].ToString(),
                            CollectionTotal = dr["CollectionTotal"].ToString(),
                            CostTotal = dr["CostTotal"].ToString(),
                            ETypeCode = dr["ETypeCode"].ToString(),
                            ETypeID = dr["ETypeID"].ToString(),
                            ETypeName = dr["ETypeName"].ToString(),
                            MLTotal = dr["MLTotal"].ToString(),
                            OtherTotal = dr["OtherTotal"].ToString(),
                            OutlayTotal = dr["OutlayTotal"].ToString(),
                            PreferenTotal = dr["PreferenTotal"].ToString(),
                            ProfitTotal = dr["ProfitTotal"].ToString(),
                            ParID = dr["ParID"].ToString(),
                            Sonnum = dr["Sonnum"].ToString()
                        });
                    }

                    businessReport.BodyList = list;
                    response.ResData = businessReport;
                    response.Success = "1";
                }
                else
                {
                    response.Detail = "查询失败";
                }

                return response;
            }
            catch (Exception ex)
            {
                response.Detail = "查询异常";
                response.MsgType = ex.Message;
                return response;
            }
        }

        #endregion

        #region====经营分析(FZS)GetETypeBusinessReportByFZS

        /// <summary>
        /// One row of the FZS business analysis. Compared with the FZNet row, it has no
        /// ProfitTotal, PreferenTotal, OtherTotal or OutlayTotal, adds APTotal, and uses MLTotal
        /// for the period profit.
        /// </summary>
        public class ETypeBusinessReportByFZSDataList
        {
            /// <summary>
            /// 类别ID
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 类别编码
            /// </summary>
            public string ETypeCode { get; set; }
            /// <summary>
            /// 类别
            /// </summary>
            public string ETypeName { get; set; }
            /// <summary>
            /// 本期毛利
            /// </summary>
            public string MLTotal { get; set; }
            /// <summary>
            /// 销售数量
            /// </summary>
            public string SaleQty { get; set; }
            /// <summary>
            /// 销售金额
            /// </summary>
            public string SaleTotal { get; set; }
            /// <summary>
            /// 销售成本
            /// </summary>
            public string CostTotal { get; set; }
            /// <summary>
            /// 应收金额
            /// </summary>  
            public string ARTotal { get; set; }
            /// <summary>
            /// 应付金额
            /// </summary>  
            public string APTotal { get; set; }
            /// <summary>
            /// 实收金额
            /// </summary>  
            public string CollectionTotal { get; set; }

            /// <summary>
            /// 类型父ID
            /// </summary>  
            public string ParID { get; set; }
            /// <summary>
            /// 类型下级数量
            /// </summary>  
            public string Sonnum { get; set; }
        }

        /// <summary>
        /// Envelope for GetETypeBusinessReportByFZS, holding one total and the row list.
        /// </summary>
        public class ETypeBusinessReportByFZSData
        {
            /// <summary>
            /// 合计销售金额
            /// </summary>
            public string SumTotal { get; set; }
            /// <summary>
            /// 报表数据返回
            /// </summary>
            public List<ETypeBusinessReportByFZSDataList> BodyList { get; set; }
        }


        /// <summary>
        /// 获得往来单位经营分析(FZS)
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public object GetETypeBusinessReportByFZS(ReqJsonGetETypeBusinessReportByFZS json)
        {
            // The method is declared to return object, but both paths return this ResponseJson, so
            // callers that need its fields must cast.
            ResponseJson response = new ResponseJson();
            try
            {
                BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataSet ds = phone.GetETypeBusinessReportByFZS(json);
                // There is no table-count check in this method. Tables are looked up by the names
                // SumDT and ListDT. If either name is absent, the lookup yields null and the
                // following access throws into the catch.
                ETypeBusinessReportByFZSData businessReport = new ETypeBusinessReportByFZSData();
                //合计清单 
                businessReport.SumTotal = ds.Tables["SumDT"].Rows[0][0].ToString();
                List<ETypeBusinessReportByFZSDataList> list = new List<ETypeBusinessReportByFZSDataList>();
                // Rows are taken by table name, so the order in which the tables come back does
                // not matter here, unlike in the index-based methods.
                foreach (DataRow dr in ds.Tables["ListDT"].Rows)
                {
                    list.Add(new ETypeBusinessReportByFZSDataList
                    {
                        APTotal = dr["APTotal"].ToString(),
                        ARTotal = dr["ARTotal"].ToString(),
                        CollectionTotal = dr["CollectionTotal"].ToString(),
                        CostTotal = dr["CostTotal"].ToString(),
                        ETypeCode = dr["ETypeCode"].ToString(),
                        ETypeID = dr["ETypeID"].ToString(),
                        ETypeName = dr["ETypeName"].ToString(),
                        MLTotal = dr["MLTotal"].ToString(),
                        SaleQty = dr["SaleQty"].ToString(),
                        SaleTotal = dr["SaleTotal"].ToString(),
                        ParID = dr["ParID"].ToString(),
                        Sonnum = dr["Sonnum"].ToString()
                    });
                }

                businessReport.BodyList = list;

                response.ResData = businessReport;
                // The only path that sets Success. There is no separate failure branch, so an
                // empty ListDT still returns success with an empty BodyList.
                response.Success = "1";
                return response;
            }
            catch (Exception ex)
            {
                // Same exception shape as the other methods: the fixed label in Detail and the
                // exception message in MsgType.
                response.Detail = "查询异常";
                response.MsgType = ex.Message;
                return response;
            }
        }

        #endregion
    }
}
