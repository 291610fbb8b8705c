/*
 * Builds dashboard summaries by choosing a data-access object from the request's EditionName,
 * asking it for a DataTable or DataSet, and copying named columns into small nested result classes
 * whose properties are all strings. Every public method follows the same shape: it creates a
 * ResponseJson, fetches and maps the data inside one try block, then sets Success to "1" and puts
 * the result in ResData. Any exception along the way is caught, whether from the data call, a
 * missing row or table, or a failed number conversion. Only its message is stored in MsgType, so a
 * caller never receives partial data. The methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL.Interface
{
    /// <summary>
    /// Has no fields, and each method gets a fresh data-access object per call, so one instance can
    /// serve several requests.
    /// </summary>
    public class DataKanBan
    {
        /// <summary>
        /// 获取实时数据概览
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public Model.JsonClass.ResponseJson GetStatsBoardOfInstantSumReports(Model.JsonClass.ReqJsonGetStatsBoardOfInstantSumReports json)
        {
            // Created before the try so the catch block can still return it carrying the error
            // message.
            Model.JsonClass.ResponseJson rj = new Model.JsonClass.ResponseJson();
            try
            {     

                // The implementation is chosen from json.EditionName; a null json throws here and
                // is handled by the catch like any other failure.
                DBUtility.PhoneInterface.BasePhoneInterface pi = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

                // Only the first row is read below; an empty table makes Rows[0] throw
                // IndexOutOfRangeException, which the catch turns into an error response.
                System.Data.DataTable dt = pi.GetStatsBoardOfInstantSumReports(json);


                ResStatsBoardOfInstantSumReports Res = new ResStatsBoardOfInstantSumReports()
                {
                     BossReport = new BossReportItem(){  
                           SumAccountTotal=dt.Rows[0]["SumAccountTotal"].ToString(),
                           SumAPTotal=dt.Rows[0]["SumAPTotal"].ToString(), 
                           SumARTotal=dt.Rows[0]["SumARTotal"].ToString() },

                     InventoryReport = new InventoryReportItem()
                     {
                          InventoryQty=dt.Rows[0]["InventoryQty"].ToString(),
                          InventoryTotal=dt.Rows[0]["InventoryTotal"].ToString(),
                          PTypeQty=dt.Rows[0]["PTypeQty"].ToString() }

                };
                 

   
               
                // Reached only when every column lookup succeeded; a column name absent from the
                // table throws ArgumentException before this point.
                rj.Success = "1";
                rj.ResData = Res;
                return rj;
            }
            catch (Exception exp)
            {
                // Success is not assigned on this path, so the response keeps whatever default
                // ResponseJson gives it, plus the exception text.
                rj.MsgType = exp.Message;
                
                return rj;
            }
        }


        /// <summary>
        /// Filled from the first row's SumAccountTotal, SumARTotal and SumAPTotal columns, each
        /// kept as the raw string form of the column value.
        /// </summary>
        public class BossReportItem
        {
            /// <summary>
            /// 资金结余
            /// </summary>
            public string SumAccountTotal { get; set; }

            /// <summary>
            /// 应收Ar金额
            /// </summary>
            public string SumARTotal { get; set; }

            /// <summary>
            /// 应付Ap金额
            /// </summary>
            public string SumAPTotal { get; set; }

        }



        /// <summary>
        /// Filled from the same first row as BossReportItem, so both halves of the instant summary
        /// come from one query result.
        /// </summary>
        public class InventoryReportItem
        {
            /// <summary>
            /// 商品数量
            /// </summary>
            public string PTypeQty { get; set; }

            /// <summary>
            /// 总库存数量
            /// </summary>
            public string InventoryQty { get; set; }

            /// <summary>
            /// 库存金额
            /// </summary>
            public string InventoryTotal { get; set; }
        }


        /// <summary>
        /// Result placed in ResData by GetStatsBoardOfInstantSumReports.
        /// </summary>
        public class ResStatsBoardOfInstantSumReports
        {
            /// <summary>
            /// 老板报表
            /// </summary>
            public BossReportItem BossReport { get; set; }
            /// <summary>
            /// 库存报表
            /// </summary>
            public InventoryReportItem InventoryReport { get; set; }
        }


        /// <summary>
        /// 获取进货数据概览
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public Model.JsonClass.ResponseJson GetStatsBoardOfBuyReport(Model.JsonClass.ReqJsonGetStatsBoardOfBuySaleReport json)
        {
            Model.JsonClass.ResponseJson rj = new Model.JsonClass.ResponseJson();
            try
            {

                DBUtility.PhoneInterface.BasePhoneInterface pi = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

                // Expected to return one row with BillsQty and SumTotal; as with the instant
                // summary, a zero-row table ends in the catch.
                System.Data.DataTable dt = pi.GetStatsBoardOfBuyReport(json);


                ResStatsBoardOfBuyReport Res = new ResStatsBoardOfBuyReport()
                {
                    BillsQty = dt.Rows[0]["BillsQty"].ToString(),
                    SumTotal = Convert.ToDouble(dt.Rows[0]["SumTotal"]).ToString()
                };


                rj.Success = "1";
                rj.ResData = Res;
                return rj;
            }
            catch (Exception exp)
            {
                // Only the message is kept; the exception type and stack trace are not part of the
                // response.
                rj.MsgType = exp.Message;
                return rj;
            }

        }


        /// <summary>
        /// 获取销售数据概览
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public Model.JsonClass.ResponseJson GetStatsBoardOfSaleReport(Model.JsonClass.ReqJsonGetStatsBoardOfBuySaleReport json)
        {
            Model.JsonClass.ResponseJson rj = new Model.JsonClass.ResponseJson();
            try
            {

                DBUtility.PhoneInterface.BasePhoneInterface pi = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

                // Shares its request type with the purchase summary but calls the sale query, so
                // the same request fields select a different report.
                System.Data.DataTable dt = pi.GetStatsBoardOfSaleReport(json);


                // CustomerNewQty and BillsQty are copied raw, while SumTotal is normalised through
                // a double, as in the purchase summary.
                ResStatsBoardOfSaleReport Res = new ResStatsBoardOfSaleReport()
                {  CustomerNewQty = dt.Rows[0]["CustomerNewQty"].ToString(), 
                   BillsQty = dt.Rows[0]["BillsQty"].ToString(),
                   SumTotal = Convert.ToDouble(dt.Rows[0]["SumTotal"]).ToString()
                };


                rj.Success = "1";
                rj.ResData = Res;
                return rj;
            }
            catch (Exception exp)
            {
                rj.MsgType = exp.Message;
                return rj;
            }

        }

        /// <summary>
        /// Purchase summary returned in ResData, holding a bill count and a converted total.
        /// </summary>
        public class ResStatsBoardOfBuyReport
        {
            public string BillsQty { get; set; }
            public string SumTotal { get; set; }
        }

        /// <summary>
        /// Sale summary; it has the purchase fields plus CustomerNewQty.
        /// </summary>
        public class ResStatsBoardOfSaleReport
        {
            public string BillsQty { get; set; }
            public string CustomerNewQty { get; set; }
            public string SumTotal { get; set; }
        }


        /// <summary>
        /// 获取趋势数据概览
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public Model.JsonClass.ResponseJson GetStatsBoardOfBuySaleTrendReport(Model.JsonClass.ReqJsonGetStatsBoardOfBuySaleTrendReport json)
        {
            Model.JsonClass.ResponseJson rj = new Model.JsonClass.ResponseJson();
            try
            {
                DBUtility.PhoneInterface.BasePhoneInterface pi = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                string SumTotal = "0"; //由底层接口返回总金额
                // Returns the per-item rows and, through the ref argument, a separate grand total,
                // so the total is never recomputed from the rows here.
                System.Data.DataTable qdt = pi.GetStatsBoardOfBuySaleTrendReport(json, ref SumTotal);

                List<StatsBoardOfTrendReportBodyList> obody = new List<StatsBoardOfTrendReportBodyList>();

                // Rows keep the order the data layer returns them in; an empty table gives an
                // empty BodyList with a success response.
                for (int i = 0; i < qdt.Rows.Count; i++)
                {
                    // ItemID is the 1-based position in the table, not a database key: the third
                    // row (i = 2) gets "3". ItemValue is copied raw while SumTotal is converted,
                    // so the two may show different number formats.
                    StatsBoardOfTrendReportBodyList ob = new StatsBoardOfTrendReportBodyList()
                    {
                        ItemID = (i + 1).ToString(),
                        ItemName = qdt.Rows[i]["ItemName"].ToString(),
                        ItemValue = qdt.Rows[i]["ItemValue"].ToString(),
                    };
                    obody.Add(ob);
                }

                // Built only after every row has been mapped, so an error on any row yields no
                // trend output at all.
                ResStatsBoardOfTrendReport TrendReport = new ResStatsBoardOfTrendReport()
                {
                    BodyList = obody,
                    SumTotal = Convert.ToDouble(SumTotal).ToString()
                };


                rj.Success = "1";
                rj.ResData = TrendReport;
                return rj;
            }
            catch (Exception exp)
            {
                rj.MsgType = exp.Message;
                return rj;
            }
        }


        /// <summary>
        /// One point of the trend, whose ItemID is the position string produced by the loop.
        /// </summary>
        public class StatsBoardOfTrendReportBodyList
        {
            /// <summary>
            /// 报表项目ID
            /// </summary>
            public string ItemID { get; set; }
            /// <summary>
            /// 报表项目名称
            /// </summary>
            public string ItemName { get; set; }
            /// <summary>
            /// 报表项目合计值
            /// </summary>
            public string ItemValue { get; set; }
        }

        /// <summary>
        /// Trend result pairing the grand total from the ref argument with the item list.
        /// </summary>
        public class ResStatsBoardOfTrendReport
        { 
            /// <summary>
            /// 总金额
            /// </summary>
            public string  SumTotal { get; set; }
            
            public List<StatsBoardOfTrendReportBodyList> BodyList{ get; set; }
        }


        /// <summary>
        /// 获取业务往来单位数据概览
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public Model.JsonClass.ResponseJson GetStatsBoardOfARAPTotalReport(Model.JsonClass.ReqJsonGetStatsBoardOfARAPTotalReport json)
        {
            Model.JsonClass.ResponseJson rj = new Model.JsonClass.ResponseJson();
            try
            {

                DBUtility.PhoneInterface.BasePhoneInterface pi = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

                // Expects a DataSet with tables named ArDT, ApDT and SumDT. A missing name makes
                // Tables[name] return null, and the next member access throws
                // NullReferenceException, which the catch reports.
                System.Data.DataSet ds = pi.GetStatsBoardOfARAPTotalReport(json);

                List<BtypeBodyList> ArBody = new List<BtypeBodyList>();
                // Each receivable row becomes one entry, with the row's SumTotal column stored as
                // BTypeTotal after conversion through a double; a DBNull total fails the whole
                // report.
                foreach (System.Data.DataRow dr in ds.Tables["ArDT"].Rows)
                {
                     
                    ArBody.Add(new BtypeBodyList()
                    {
                        BTypeCode = dr["BTypeCode"].ToString(),
                        BTypeID = dr["BTypeID"].ToString(),
                        BTypeName = dr["BTypeName"].ToString(),
                        BTypeTel = dr["BTypeTel"].ToString(),
                        BTypeTotal = Convert.ToDouble(dr["SumTotal"]).ToString()
                    });
                }


                // Uses the same mapping as the receivable list, but reads from ApDT.
                List<BtypeBodyList> ApBody = new List<BtypeBodyList>();
                foreach (System.Data.DataRow dr in ds.Tables["ApDT"].Rows)
                {
                    ApBody.Add(new BtypeBodyList()
                    {
                        BTypeCode = dr["BTypeCode"].ToString(),
                        BTypeID = dr["BTypeID"].ToString(),
                        BTypeName = dr["BTypeName"].ToString(),
                        BTypeTel = dr["BTypeTel"].ToString(),
                        BTypeTotal = Convert.ToDouble(dr["SumTotal"]).ToString()
                    });
                }



                // The two grand totals are read from the first row of SumDT rather than summed
                // from the list rows here; an empty SumDT throws and fails the call even if the
                // lists were filled.
                ResStatsBoardOfARAPTotalReport Res = new ResStatsBoardOfARAPTotalReport()
                {
                    APTotalReport = new APTotalReportList(){ //获取总应付金额
                        SumTotal =Convert.ToDouble(ds.Tables["SumDT"].Rows[0]["SumAPTotal"]).ToString(),
                        BodyList = ApBody
                    },
                    

                    ARTotalReport = new ARTotalReportList(){ //获取总应收金额
                        SumTotal = Convert.ToDouble(ds.Tables["SumDT"].Rows[0]["SumARTotal"]).ToString(),
                        BodyList = ArBody
                    }

                };



                rj.Success = "1";
                rj.ResData = Res;
                return rj;
            }
            catch (Exception exp)
            {
                rj.MsgType = exp.Message;
                return rj;
            }

        }


        /// <summary>
        /// One business partner line used by both the receivable and payable lists; BTypeTotal
        /// holds the converted SumTotal column.
        /// </summary>
        public class BtypeBodyList
        {
            /// <summary>
            /// 往来单位ID
            /// </summary>
            public string BTypeID { get; set; }
            /// <summary>
            /// 往来单位编号
            /// </summary>
            public string BTypeCode { get; set; }
            /// <summary>
            /// 往来单位名称
            /// </summary>
            public string BTypeName { get; set; }
            /// <summary>
            /// 往来单位电话
            /// </summary>
            public string BTypeTel { get; set; }

            /// <summary>
            /// 往来单位总金额
            /// </summary>
            public string BTypeTotal { get; set; }
        }

        /// <summary>
        /// Receivable side, whose SumTotal comes from SumDT's SumARTotal column.
        /// </summary>
        public class ARTotalReportList
        {
            public string SumTotal { get; set; }
            /// <summary>
            /// 往来单位实体
            /// </summary>
            public List<BtypeBodyList> BodyList { get; set; }
        }

        /// <summary>
        /// Payable side, whose SumTotal comes from SumDT's SumAPTotal column.
        /// </summary>
        public class APTotalReportList
        {
            public string SumTotal { get; set; }
            /// <summary>
            /// 往来单位实体
            /// </summary>
            public List<BtypeBodyList> BodyList { get; set; }
        }

        /// <summary>
        /// Result placed in ResData by GetStatsBoardOfARAPTotalReport.
        /// </summary>
        public class ResStatsBoardOfARAPTotalReport
        {
            /// <summary>
            /// 应收往来单位列表
            /// </summary>
            public ARTotalReportList ARTotalReport { get; set; }
            /// <summary>
            /// 应付往来单位列表
            /// </summary>
            public APTotalReportList APTotalReport { get; set; }
        }


        /// <summary>
        /// 获取业务TOP数据概览
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public Model.JsonClass.ResponseJson GetStatsBoardOfSaleTopReport(Model.JsonClass.ReqJsonGetStatsBoardOfSaleTopReport json)
        {
            Model.JsonClass.ResponseJson rj = new Model.JsonClass.ResponseJson();
            try
            {
                // Four queries run one after another on this object; if any of them throws, the
                // lists built so far are discarded and only the error message is returned.
                DBUtility.PhoneInterface.BasePhoneInterface pi = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

                // Ranking order is whatever the data layer returns, because the loop appends rows
                // in sequence without sorting.
                System.Data.DataTable qrPType = pi.GetStatsBoardOfSaleTopReportOfPtype(json);
                List<PTypeSaleTopReportList> ListPType = new List<PTypeSaleTopReportList>();
                foreach (System.Data.DataRow dr in qrPType.Rows)
                {
                    PTypeSaleTopReportList ot = new PTypeSaleTopReportList()
                    {
                        Total = Convert.ToDouble(dr["Total"]).ToString(),
                        BaseQty = Convert.ToDouble(dr["BaseQty"]).ToString(),
                        PTypeCode = dr["UserCode"].ToString(),
                        PTypeID = dr["TypeID"].ToString(),
                        PTypeName = dr["FullName"].ToString(),
                        Standard = dr["Standard"].ToString(),
                        Type = dr["Type"].ToString(),
                        BillsQty = Convert.ToDouble(dr["BillsQty"]).ToString(),
                        BaseUnit= dr["BaseUnit"].ToString()

                    };
                    ListPType.Add(ot);
                }


                // Warehouse ranking, read with the same column names as the product query, with
                // its Total column stored as SaleTotal.
                System.Data.DataTable qdtStock = pi.GetStatsBoardOfSaleTopReportOfStock(json);
                List<KTypeSaleTopReportList> ListStock = new List<KTypeSaleTopReportList>();
                foreach (System.Data.DataRow dr in qdtStock.Rows)
                {
                    KTypeSaleTopReportList ot = new KTypeSaleTopReportList()
                    {
                        SaleTotal = Convert.ToDouble(dr["Total"]).ToString(),
                        BillsQty = Convert.ToDouble(dr["BillsQty"]).ToString(),
                        KTypeCode = dr["UserCode"].ToString(),
                        KTypeID = dr["TypeID"].ToString(),
                        KTypeName = dr["FullName"].ToString()

                    };
                    ListStock.Add(ot);
                }


                // Employee ranking, mapped the same way as the warehouse rows.
                System.Data.DataTable qdtEtype = pi.GetStatsBoardOfSaleTopReportOfEtype(json);
                List<ETypeSaleTopReportList> ListEtype = new List<ETypeSaleTopReportList>();
                foreach (System.Data.DataRow dr in qdtEtype.Rows)
                {
                    ETypeSaleTopReportList ot = new ETypeSaleTopReportList()
                    {
                        SaleTotal = Convert.ToDouble(dr["Total"]).ToString(),
                        BillsQty = Convert.ToDouble(dr["BillsQty"]).ToString(),
                        ETypeCode = dr["UserCode"].ToString(),
                        ETypeID = dr["TypeID"].ToString(),
                        ETypeName = dr["FullName"].ToString()

                    };
                    ListEtype.Add(ot);
                }



                // Business partner ranking, mapped the same way as the warehouse rows.
                System.Data.DataTable qdtBtype = pi.GetStatsBoardOfSaleTopReportOfBtype(json);
                List<BTypeSaleTopReportList> listBtype = new List<BTypeSaleTopReportList>();
                foreach (System.Data.DataRow dr in qdtBtype.Rows)
                {
                    BTypeSaleTopReportList ot = new BTypeSaleTopReportList()
                    {
                        SaleTotal = Convert.ToDouble(dr["Total"]).ToString(),
                        BillsQty = Convert.ToDouble(dr["BillsQty"]).ToString(),
                        BTypeCode = dr["UserCode"].ToString(),
                        BTypeID = dr["TypeID"].ToString(),
                        BTypeName = dr["FullName"].ToString()

                    };
                    listBtype.Add(ot);
                }

                // A query that returned no rows gives an empty list for that category, not an
                // error.
                ResStatsBoardOfSaleTopReport Res = new ResStatsBoardOfSaleTopReport()
                {
                    BTypeSaleTopReport = listBtype,
                    ETypeSaleTopReport = ListEtype,
                    KTypeSaleTopReport = ListStock,
                    PTypeSaleTopReport = ListPType

                };

                rj.Success = "1";
                rj.ResData = Res;
                return rj;
            }
            catch (Exception exp)
            {
                rj.MsgType = exp.Message;
                return rj;
            }
        }


        /// <summary>
        /// Partner ranking row, filled from the UserCode, TypeID, FullName, BillsQty and Total
        /// columns.
        /// </summary>
        public class BTypeSaleTopReportList
        {
            /// <summary>
            /// 往来单位ID
            /// </summary>
            public string BTypeID { get; set; }
            /// <summary>
            /// 往来单位编号
            /// </summary>
            public string BTypeCode { get; set; }
            /// <summary>
            /// 往来单位名称
            /// </summary>
            public string BTypeName { get; set; }

            /// <summary>
            /// 客户独立单数
            /// </summary>
            public string BillsQty { get; set; }
            /// <summary>
            /// 客户总销售额
            /// </summary>
            public string SaleTotal { get; set; }
        }

        /// <summary>
        /// Product ranking row, the only ranking type that carries Standard, Type, BaseUnit and
        /// BaseQty.
        /// </summary>
        public class PTypeSaleTopReportList
        {
            /// <summary>
            /// 商品ID
            /// </summary>
            public string PTypeID { get; set; }
            /// <summary>
            /// 商品编号
            /// </summary>
            public string PTypeCode { get; set; }
            /// <summary>
            /// 商品名称
            /// </summary>
            public string PTypeName { get; set; }

            /// <summary>
            /// 规格型号
            /// </summary>
            public string Standard { get; set; }
            /// <summary>
            /// 品牌型号
            /// </summary>
            public string Type { get; set; }
            /// <summary>
            /// 基本单位
            /// </summary>
            public string BaseUnit { get; set; }
            /// <summary>
            /// 销售总数量
            /// </summary>
            public string BaseQty { get; set; }

            /// <summary>
            /// 销售总金额
            /// </summary>
            public string Total { get; set; }

            /// <summary>
            /// 商品销售总单数
            /// </summary>
            public string BillsQty { get; set; }
        }

        /// <summary>
        /// Warehouse ranking row, filled from the UserCode, TypeID, FullName, BillsQty and Total
        /// columns of the stock query.
        /// </summary>
        public class KTypeSaleTopReportList
        {
            /// <summary>
            /// 仓库ID
            /// </summary>
            public string KTypeID { get; set; }
            /// <summary>
            /// 仓库编号
            /// </summary>
            public string KTypeCode { get; set; }

            /// <summary>
            /// 仓库名称
            /// </summary>
            public string KTypeName { get; set; }


            /// <summary>
            /// 仓库商品销售总单数
            /// </summary>
            public string BillsQty { get; set; }

            /// <summary>
            /// 仓库商品销售总额
            /// </summary>
            public string SaleTotal { get; set; }
        }


        /// <summary>
        /// Employee ranking row, filled from the same column names as the warehouse row.
        /// </summary>
        public class ETypeSaleTopReportList
        {
            /// <summary>
            /// 职员ID
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 职员编号
            /// </summary>
            public string ETypeCode { get; set; }

            /// <summary>
            /// 职员名称
            /// </summary>
            public string ETypeName { get; set; }


            /// <summary>
            /// 职员销售总单数
            /// </summary>
            public string BillsQty { get; set; }

            /// <summary>
            /// 职员销售总额
            /// </summary>
            public string SaleTotal { get; set; }
        }

        /// <summary>
        /// All four ranking lists are returned together in ResData.
        /// </summary>
        public class ResStatsBoardOfSaleTopReport
        {
            /// <summary>
            /// 往来单位销售排行
            /// </summary>
            public List<BTypeSaleTopReportList> BTypeSaleTopReport { get; set; }
            /// <summary>
            /// 商品销售排行
            /// </summary>
            public List<PTypeSaleTopReportList> PTypeSaleTopReport { get; set; }
            /// <summary>
            /// 仓库销售排行
            /// </summary>
            public List<KTypeSaleTopReportList> KTypeSaleTopReport { get; set; }
            /// <summary>
            /// 职员销售排行
            /// </summary>
            public List<ETypeSaleTopReportList> ETypeSaleTopReport { get; set; }

        }



        /// <summary>
        /// 获取库存TOP数据概览
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public Model.JsonClass.ResponseJson GetStatsBoardOfInventoryTopReport(Model.JsonClass.ReqJsonGetStatsBoardOfInventoryTopReport json)
        {
            Model.JsonClass.ResponseJson rj = new Model.JsonClass.ResponseJson();
            try
            {

                DBUtility.PhoneInterface.BasePhoneInterface pi = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

                // One row per warehouse is read; no first-row access is made, so an empty table
                // simply gives an empty list.
                System.Data.DataTable dt = pi.GetStatsBoardOfInventoryTopReport(json);

                // This list itself becomes ResData, so here the response data is a bare list
                // instead of an object with named properties.
                List<ResStatsBoardOfInventoryTopReport> List = new List<ResStatsBoardOfInventoryTopReport>();

                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    // Percentage is copied raw and keeps the database formatting, while SumQty and
                    // SumTotal are converted through a double; a DBNull in either numeric column
                    // fails the whole report.
                    ResStatsBoardOfInventoryTopReport ot = new ResStatsBoardOfInventoryTopReport()
                    {
                        KTypeCode = dr["KTypeCode"].ToString(),
                        KTypeID = dr["KTypeID"].ToString(),
                        KTypeName = dr["KTypeName"].ToString(),
                        Percentage = dr["Percentage"].ToString(),
                        SumQty = Convert.ToDouble(dr["SumQty"]).ToString(),
                        SumTotal = Convert.ToDouble(dr["SumTotal"]).ToString()

                    };
                    List.Add(ot);
                }


                rj.Success = "1";
                rj.ResData = List;
                return rj;
            }
            catch (Exception exp)
            {
                rj.MsgType = exp.Message;
                return rj;
            }
        }

        /// <summary>
        /// One warehouse's stock totals, together with its share as given by the Percentage column.
        /// </summary>
        public class ResStatsBoardOfInventoryTopReport
        {
            /// <summary>
            /// 仓库ID
            /// </summary>
            public string KTypeID { get; set; }
            /// <summary>
            /// 仓库编号
            /// </summary>
            public string KTypeCode { get; set; }
            /// <summary>
            /// 仓库名称
            /// </summary>
            public string KTypeName { get; set; }
            /// <summary>
            /// 库存总数量
            /// </summary>
            public string SumQty { get; set; }
            /// <summary>
            /// 库存总金额
            /// </summary>
            public string SumTotal { get; set; }
            /// <summary>
            /// 库存百分比
            /// </summary>
            public string Percentage { get; set; }
        }
    }
}
