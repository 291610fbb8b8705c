/*
 * Turns provider DataTables into string-only DTO lists for the phone interface. Each method
 * resolves a BasePhoneInterface from the edition name, runs one provider query and maps the rows
 * field by field; no state is kept between calls. GetList returns every line for a bill type and
 * number, after translating the bill type ID and adding missing columns.
 * GetProcurementSupplierStat returns one page of a supplier purchase summary. The goods and detail
 * statistics methods return a single wrapper holding provider-computed totals plus all rows; the
 * result DTOs are nested types of this class.
 */
using System;
using System.Collections.Generic;
using System.Data;


using Model;
using Model.JsonClass;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
   public class GetBusinessBillListReport
    {

        //获取销售单，采购单，退货单

       public List<BusinessBillListReport> GetList(string EditionName, string SortID, string UsedType, string IsBusiness, string BillTypeID, string BillNumberID, string CountNub, string DbName)
       {

           BasePhoneInterface bfi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
           List<BusinessBillListReport> List = new List<BusinessBillListReport>();
           DataTable dt = new DataTable();

           dt = null;

           // The incoming BillTypeID is translated to the back end's own bill type ID for DbName.
           // If the translation is blank, the ID is used as sent, so a type with no mapping passes
           // through unchanged.
           string GraspBillTypeID = DBUtility.Billtype.ConverToGraspBillID(BillTypeID, DbName);//移动数据库BilltypeID转换为颗粒通
           if (GraspBillTypeID.Trim() == "")
               GraspBillTypeID = BillTypeID;

           //调用接口--获取颗粒通销售单据
           dt = bfi.GetBusinessBillListReport(DbName, SortID, UsedType, IsBusiness, GraspBillTypeID, BillNumberID);

           // Each optional column the mapping reads is added as an empty string column when the
           // provider omits it, so the row indexers below return empty text rather than throwing.
           // PTypeId, PTypeCode, PTypeName, KTypeCode, Unit, UnitQty, Price and Total are not
           // added and must be present in the provider's table.
           if (!dt.Columns.Contains("BargainTotal")) { dt.Columns.Add("BargainTotal", typeof(string)); }   //议价金额
           if (!dt.Columns.Contains("Preferential")) { dt.Columns.Add("Preferential", typeof(string)); }    //优惠金额
           if (!dt.Columns.Contains("DetailType")) { dt.Columns.Add("DetailType", typeof(string)); }
           if (!dt.Columns.Contains("Blockno")) { dt.Columns.Add("Blockno", typeof(string)); }
           if (!dt.Columns.Contains("Serial")) { dt.Columns.Add("Serial", typeof(string)); }
           if (!dt.Columns.Contains("UnitRate")) { dt.Columns.Add("UnitRate", typeof(string)); }
           if (!dt.Columns.Contains("PassQty")) { dt.Columns.Add("PassQty", typeof(string)); }
           if (!dt.Columns.Contains("comment")) { dt.Columns.Add("comment", typeof(string)); }
           if (!dt.Columns.Contains("Vchcode")) { dt.Columns.Add("Vchcode", typeof(string)); }
           if (!dt.Columns.Contains("dlyorder")) { dt.Columns.Add("dlyorder", typeof(string)); }
           if (!dt.Columns.Contains("UsedType")) { dt.Columns.Add("UsedType", typeof(string)); }
           if (!dt.Columns.Contains("Size")) { dt.Columns.Add("Size", typeof(string)); }
           if (!dt.Columns.Contains("Color")) { dt.Columns.Add("Color", typeof(string)); }
           if (!dt.Columns.Contains("SizeID")) { dt.Columns.Add("SizeID", typeof(string)); }
           if (!dt.Columns.Contains("UnitNum")) { dt.Columns.Add("UnitNum", typeof(string)); }
           if (!dt.Columns.Contains("ColorID")) { dt.Columns.Add("ColorID", typeof(string)); }
           if (!dt.Columns.Contains("OrderID")) { dt.Columns.Add("OrderID", typeof(string)); }
           if (!dt.Columns.Contains("unitID_")) { dt.Columns.Add("unitID_", typeof(string)); }
           if (!dt.Columns.Contains("PStandard")) { dt.Columns.Add("PStandard", typeof(string)); }
           if (!dt.Columns.Contains("PType")) { dt.Columns.Add("PType", typeof(string)); }
           if (!dt.Columns.Contains("distotal")) { dt.Columns.Add("distotal", typeof(string)); }
           if (!dt.Columns.Contains("discountmoney")) { dt.Columns.Add("discountmoney", typeof(string)); }
           if (!dt.Columns.Contains("PayMoneyAccount")) { dt.Columns.Add("PayMoneyAccount", typeof(string)); }
           if (!dt.Columns.Contains("Discount")) { dt.Columns.Add("Discount", typeof(string)); }
           if (!dt.Columns.Contains("DiscountPrice")) { dt.Columns.Add("DiscountPrice", typeof(string)); }
           if (!dt.Columns.Contains("DiscountTotal")) { dt.Columns.Add("DiscountTotal", typeof(string)); }
           if (!dt.Columns.Contains("Retailprice")) { dt.Columns.Add("Retailprice", typeof(string)); }
           if (!dt.Columns.Contains("Remark")) { dt.Columns.Add("Remark", typeof(string)); }
           if (!dt.Columns.Contains("BarCode")) { dt.Columns.Add("BarCode", typeof(string)); }

           if (!dt.Columns.Contains("KTypeID_")) { dt.Columns.Add("KTypeID_", typeof(string)); }
           if (!dt.Columns.Contains("KTypeName")) { dt.Columns.Add("KTypeName", typeof(string)); }
           if (!dt.Columns.Contains("KTypeName2")) { dt.Columns.Add("KTypeName2", typeof(string)); }
           if (!dt.Columns.Contains("KTypeID2_")) { dt.Columns.Add("KTypeID2_", typeof(string)); }

           if (!dt.Columns.Contains("GoodsOrder")) { dt.Columns.Add("GoodsOrder", typeof(string)); }
           if (!dt.Columns.Contains("ProduceDate")) { dt.Columns.Add("ProduceDate", typeof(string)); } //生产日期

           if (!dt.Columns.Contains("VipDiscount")) { dt.Columns.Add("VipDiscount", typeof(string)); } //VIP折扣

           if (!dt.Columns.Contains("FirstATypeName")) { dt.Columns.Add("FirstATypeName", typeof(string)); } //FirstATypeName  	商品类别
           
           if (!dt.Columns.Contains("Tax_total")) { dt.Columns.Add("Tax_total", typeof(string)); } //Tax_total  	实收金额

           if (!dt.Columns.Contains("SourceOrderBillID")) { dt.Columns.Add("SourceOrderBillID", typeof(string)); } //SourceOrderBillID  	来源订单编号
           if (!dt.Columns.Contains("SourceOrderDlyOrder")) { dt.Columns.Add("SourceOrderDlyOrder", typeof(string)); } //SourceOrderDlyOrder  	来源订单行号

           if (!dt.Columns.Contains("SourceNoticeBillID")) { dt.Columns.Add("SourceNoticeBillID", typeof(string)); } //SourceNoticeBillID  	来源通知单编号
           if (!dt.Columns.Contains("SourceNoticeDlyOrder")) { dt.Columns.Add("SourceNoticeDlyOrder", typeof(string)); } //SourceNoticeDlyOrder  	来源通知单行号

           // All rows are returned; unlike the report methods, nothing is paged here.
           int Rcount = dt.Rows.Count;

           for (int i = 0; i < Rcount; i++)
           {

               // Several properties read differently named columns: BillID from Vchcode,
               // GoodsNumber from Blockno, discountmoney from distotal, BargainTotal from
               // Tax_total and PreferenTotal from Preferential. An empty Discount becomes "1" and
               // an empty VipDiscount becomes "100", so these two never come back blank.
               List.Add(new BusinessBillListReport
               {

                               //销售单前台
                               KTypeID_ = dt.Rows[i]["KTypeID_"].ToString().Trim(),
                               KTypeID2_ = dt.Rows[i]["KTypeID2_"].ToString().Trim(),
                               KTypeName2 = dt.Rows[i]["KTypeName2"].ToString().Trim(),


                               //销售单后台
                               Dlyorder = dt.Rows[i]["dlyorder"].ToString().Trim(),//单据编号
                               OrderID = dt.Rows[i]["OrderID"].ToString().Trim(),//序号
                               PTypeId = dt.Rows[i]["PTypeId"].ToString().Trim(),//商品ID
                               PTypeCode = dt.Rows[i]["PTypeCode"].ToString().Trim(),//商品编号

                               PStandard = dt.Rows[i]["PStandard"].ToString().Trim(),//规格型号
                               PType = dt.Rows[i]["PType"].ToString().Trim(),//条形码
                               DetailType = dt.Rows[i]["DetailType"].ToString().Trim(),//DetailType 单据类型
                               PTypeName = dt.Rows[i]["PTypeName"].ToString().Trim(),//商品名称
                               KTypeCode = dt.Rows[i]["KTypeCode"].ToString().Trim(),//仓库简码
                               KTypeName = dt.Rows[i]["KTypeName"].ToString().Trim(),//仓库名称
                               Unit = dt.Rows[i]["Unit"].ToString().Trim(),//单位
                               UnitQty = dt.Rows[i]["UnitQty"].ToString().Trim(),//数量
                               Price = dt.Rows[i]["Price"].ToString().Trim(),//单价
                               Total = dt.Rows[i]["Total"].ToString().Trim(),//金额
                               Discount = string.IsNullOrEmpty(dt.Rows[i]["Discount"].ToString().Trim()) ? "1" : dt.Rows[i]["Discount"].ToString().Trim(),//折扣
                               DiscountPrice = dt.Rows[i]["DiscountPrice"].ToString().Trim(),//折扣单价
                               ColorID = dt.Rows[i]["ColorID"].ToString().Trim(),//颜色ID
                               SizeID = dt.Rows[i]["SizeID"].ToString().Trim(),//尺码ID
                               Color = dt.Rows[i]["Color"].ToString().Trim(),//颜色
                               Size = dt.Rows[i]["Size"].ToString().Trim(),//尺码
                               UnitNum = dt.Rows[i]["unitnum"].ToString().Trim(),//辅助单位数量
                               discountmoney = dt.Rows[i]["distotal"].ToString().Trim(),//优惠金额
                               PayMoneyAccount = dt.Rows[i]["PayMoneyAccount"].ToString().Trim(),//实收金额
                               DiscountTotal = dt.Rows[i]["DiscountTotal"].ToString().Trim(),//整单优惠
                               Retailprice = dt.Rows[i]["Retailprice"].ToString().Trim(),//零售价
                               Remark = dt.Rows[i]["Remark"].ToString().Trim(),//备注
                               BarCode = dt.Rows[i]["BarCode"].ToString().Trim(),//自编码
                               unitID_ = dt.Rows[i]["unitID_"].ToString().Trim(),//unitID_
                               UsedType = dt.Rows[i]["UsedType"].ToString().Trim(),//业务类型
                               BillID = dt.Rows[i]["Vchcode"].ToString().Trim(),//单据ID
                               Comment = dt.Rows[i]["comment"].ToString().Trim(),//表体备注
                               PassQty = dt.Rows[i]["Remark"].ToString().Trim(),//回传数量
                               GoodsNumber = dt.Rows[i]["Blockno"].ToString().Trim(),//批次号
                               Serial = dt.Rows[i]["Serial"].ToString().Trim(),//序列号
                               UnitRate = dt.Rows[i]["UnitRate"].ToString().Trim(),//辅助单位系数
                               PreferenTotal = dt.Rows[i]["Preferential"].ToString().Trim(),//优惠金额
                               BargainTotal = dt.Rows[i]["Tax_total"].ToString().Trim(),//议价金额
                               GoodsOrder = dt.Rows[i]["GoodsOrder"].ToString().Trim(),      //单据顺序号
                               ProduceDate = dt.Rows[i]["ProduceDate"].ToString().Trim(),    //生产日期
                               VipDiscount = string.IsNullOrEmpty(dt.Rows[i]["VipDiscount"].ToString().Trim()) ? "100" : dt.Rows[i]["VipDiscount"].ToString().Trim(),//VIP折扣
                               FirstATypeName = dt.Rows[i]["FirstATypeName"].ToString().Trim(),//FirstATypeName  	商品类别
                               SourceNoticeBillID = dt.Rows[i]["SourceNoticeBillID"].ToString().Trim(),//SourceNoticeBillID  	来源通知单编号 
                               SourceNoticeDlyOrder = dt.Rows[i]["SourceNoticeDlyOrder"].ToString().Trim(),//SourceNoticeDlyOrder  	来源通知单行号 
                               SourceOrderBillID = dt.Rows[i]["SourceOrderBillID"].ToString().Trim(),//SourceOrderBillID  	来源订单编号 
                               SourceOrderDlyOrder = dt.Rows[i]["SourceOrderDlyOrder"].ToString().Trim(),//SourceOrderDlyOrder  	来源订单行号 
               });
           }
           // The list holds one DTO per table row, in the provider's row order.
           return List;

       }






       /// <summary>
       /// Returns a one-element list whose wrapper carries the totals and every goods row, unpaged.
       /// </summary>
       public List<ListGetProcurementGoods> GetProcurementGoodsStat(GetProcurementGoodsStatObject json)
       {
           BasePhoneInterface bfi = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
           List<ListGetProcurementGoods> list = new List<ListGetProcurementGoods>();
           // The totals come back from the provider through the ref arguments. They start as "0",
           // so a provider that leaves them unassigned yields "0" totals.
           string SumQty = "0";
           string SumTotal = "0";
            
           DataTable dt = bfi.GetProcurementGoodsStat(json, ref SumQty, ref SumTotal);
           ListGetProcurementGoods LP_G = new ListGetProcurementGoods();
           LP_G.SumQty = SumQty;
           LP_G.SumTotal = SumTotal;
         

           List<GetProcurementGoods> List = new List<GetProcurementGoods>();
           // Values are copied without Trim and no columns are added. TypeID, ParID, FullName,
           // SonNum, UserCode, Qty, Price and Total must all exist in the table, and PTypeID_ and
           // PTypeName are taken from TypeID and FullName.
           foreach (DataRow Row in dt.Rows)
           {
               List.Add(new GetProcurementGoods
               {
                   PTypeID_ = Row["TypeID"].ToString(),
                   ParID_ = Row["ParID"].ToString(),
                   PTypeName = Row["FullName"].ToString(),
                   Sonnum = Row["SonNum"].ToString(),
                   UserCode = Row["UserCode"].ToString(),
                   Qty = Row["Qty"].ToString(),
                   Price = Row["Price"].ToString(),
                   Total = Row["Total"].ToString(),
               });
           }
           LP_G.BodyList = List;
           list.Add(LP_G);
           return list;
       }
       /// <summary>
       /// Pages the supplier purchase summary and returns the rows directly, with no totals
       /// wrapper, unlike the other statistics methods.
       /// </summary>
       public List<GetProcurementSupplier> GetProcurementSupplierStat(string EditionName, string DbName, string stypeId, string StartDate, string EndDate, string KTypeId, string PTypeId, string ETypeId, string BTypeId, string DTypeId, int j, string CountNub, string UserId)
       {
           List<GetProcurementSupplier> list = new List<GetProcurementSupplier>();
           DataTable dt = new DataTable();
           BasePhoneInterface bfi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
           // Copy() duplicates the provider's table, schema and rows included, and the reads below
           // work on that copy.
           dt = bfi.GetProcurementSupplierStat(DbName, stypeId, StartDate, EndDate, KTypeId, PTypeId, ETypeId, BTypeId, DTypeId, j, UserId).Copy();//生成表结构副本
           int Rcount = dt.Rows.Count;
           // int.Parse throws on a null or non-numeric CountNub.
           int pageNumber = int.Parse(CountNub);
           int startNub;
           int endNub;
           // Page 1 is rows 0–17. Page n>1 starts at 20(n−1)−2 and stops before 20n−2, e.g. page 2
           // is rows 18–37 and page 3 rows 38–57, so pages are contiguous.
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

           // A start past the last row yields an empty list; when startNub equals the row count,
           // the loop below simply adds nothing.
           if (startNub > Rcount)
           {
               return list;
           }
           else
           {

               // Clamping shortens the final page, e.g. 30 rows on page 2 gives rows 18–29.
               if (endNub > Rcount) { endNub = Rcount; }

               for (int i = startNub; i < endNub; i++)
               {

                   // PTypeName is filled from the BTypeName column and UserCode from btypecode.
                   // The supplier's name and code therefore travel under goods-style property
                   // names.
                   list.Add(new GetProcurementSupplier
                   {
                       BTypeID_ = dt.Rows[i]["BTypeID_"].ToString().Trim(),
                       PTypeName = dt.Rows[i]["BTypeName"].ToString().Trim(),

                       ParID_ = dt.Rows[i]["ParID"].ToString().Trim(),
                       Sonnum = dt.Rows[i]["Sonnum"].ToString().Trim(),
                       UserCode = dt.Rows[i]["btypecode"].ToString().Trim(),
                       Qty = dt.Rows[i]["Qty"].ToString().Trim(),
                       Price = dt.Rows[i]["Price"].ToString().Trim(),
                       Total = dt.Rows[i]["Total"].ToString().Trim(),
                       Unit = dt.Rows[i]["unit"].ToString().Trim(),
                   });
               }
               return list;
           }

       }
       /// <summary>
       /// Same shape as GetProcurementGoodsStat: provider-filled totals plus every row, returned as
       /// a one-element list.
       /// </summary>
       public List<ListProcurementDetail> GetProcurementDetailStat(GetProcurementDetailObject json)
       {
           List<ListProcurementDetail> list = new List<ListProcurementDetail>();
           DataTable dt = new DataTable();
           BasePhoneInterface bfi = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

           // The totals start empty, so a provider that does not assign them leaves SumQty and
           // SumTotal as empty strings rather than "0".
           string SumQty = "";
           string SumTotal = "";
           dt = bfi.GetProcurementDetailStat(json, ref SumQty, ref SumTotal);

           ListProcurementDetail PL = new ListProcurementDetail();
           PL.SumQty = SumQty;
           PL.SumTotal = SumTotal;
           List<ProcurementDetail> List = new List<ProcurementDetail>();

           // Fields are copied untrimmed and no columns are added, so every column named below
           // must be present in the provider's table.
           foreach (DataRow dr in dt.Rows)
           {
               List.Add(new ProcurementDetail
               {
                   BillDate = dr["BillDate"].ToString(),
                   BTypeID_ = dr["BTypeID_"].ToString(),
                   BTypeName = dr["BTypeName"].ToString(),
                   BuserCode = dr["BuserCode"].ToString(),
                   ColorID = dr["ColorID"].ToString(),
                   ColorName = dr["ColorName"].ToString(),
                   SizeID = dr["SizeID"].ToString(),
                   SizeName = dr["SizeName"].ToString(),
                   Price = dr["Price"].ToString(),
                   PTypeID_ = dr["PTypeID_"].ToString(),
                   PTypeName = dr["PTypeName"].ToString(),
                   PuserCode = dr["PuserCode"].ToString(),
                   Qty = dr["Qty"].ToString(),
                   Total = dr["Total"].ToString(),

               });
           }
           PL.BodyList = List;
           list.Add(PL);
           return list;
       }



    /// <summary>
    /// 单据列表 [ 销售、采购、退货 ]
    /// </summary>
    public class BusinessBillListReport
    {

        /// <summary>
        /// GetList fills one of these per DataTable row, with each value as trimmed text. Numeric
        /// fields such as UnitQty, Price and Total stay strings and are not parsed here.
        /// </summary>
        public string BillNumberID { get; set; }

        public string UnitRate { get; set; }

        public string StockUniqueID { get; set; }

        public string GoodsOrder { get; set; }

        public string GoodsNumber { get; set; }

        public string ProduceDate { get; set; }

        public string ValidDate { get; set; }

        public string Serial { get; set; }

        public string OrderID { get; set; }

        public string PTypeId { get; set; }

        public string PTypeCode { get; set; }

        public string PStandard { get; set; }//规格型号

        public string PType { get; set; }//条形码

        public string PTypeName { get; set; }

        public string KTypeCode { get; set; }

        public string KTypeName { get; set; }

        public string Unit { get; set; }//单位

        public string discountmoney { get; set; }//优惠金额

        public string UnitQty { get; set; }//数量

        public string Price { get; set; }//单价

        public string Total { get; set; }//总金额

        /// <summary>
        /// Never empty after GetList, because a blank source value becomes "1".
        /// </summary>
        public string Discount { get; set; }//折扣   

        public string DiscountPrice { get; set; }//折扣单价

        public string PayMoneyAccount { get; set; }//实结金额

        public string DiscountTotal { get; set; }

        public string Retailprice { get; set; }//零售价

        public string Remark { get; set; }

        public string BarCode { get; set; }//自编码

        public string unitID_ { get; set; }

        public string Dlyorder { get; set; }//单据编号

        public string UsedType { get; set; }//业务类型

        public string ColorID { get; set; }//颜色ID

        public string SizeID { get; set; }//尺码ID

        public string Color { get; set; }//颜色

        public string Size { get; set; }//尺码

        public string BillID { get; set; }//单据ID

        public string Comment { get; set; }//表体备注

        public string UnitNum { get; set; }//辅助单位数量

        public string PassQty { get; set; }//确认数量

        public string DetailType { get; set; }//单据类型

        public string PreferenTotal { get; set; }//优惠金额

        public string BargainTotal { get; set; }//议价金额

        public string KTypeID_ { get; set; }

        public string KTypeID2_ { get; set; }

        public string KTypeName2 { get; set; }

        /// <summary>
        /// Never empty after GetList, because a blank source value becomes "100".
        /// </summary>
        public string VipDiscount { get; set; }//VIP折扣

        public string FirstATypeName { get; set; }//商品类别

        public string SourceOrderBillID { get; set; }//来源订单编号

        public string SourceOrderDlyOrder { get; set; }//来源订单行号

        public string SourceNoticeBillID { get; set; }//来源通知单编号

        public string SourceNoticeDlyOrder { get; set; }//来源通知单行号

    }


    /// <summary>
    /// 单据列表:供应商
    /// </summary>
    public class GetProcurementSupplier
    {
        
        /// <summary>
        /// One supplier line of the paged purchase summary, with all values as trimmed text.
        /// </summary>
        public string BTypeID_ { get; set; }

        public string ParID_ { get; set; }

        public string PTypeName { get; set; }

        public string Sonnum { get; set; }

        public string UserCode { get; set; }


        public string Qty { get; set; }

        public string Price { get; set; }

        public string Total { get; set; }

        public string Unit { get; set; }

    }


    //单据列表:商品资料
    public class GetProcurementGoods
    {

        /// <summary>
        /// One goods row of the purchase summary; values keep any padding the provider returns,
        /// because GetProcurementGoodsStat does not trim them.
        /// </summary>
        public string PTypeID_ { get; set; }

        public string ParID_ { get; set; }

        public string PTypeName { get; set; }

        public string Sonnum { get; set; }

        public string UserCode { get; set; }


        public string Qty { get; set; }

        public string Price { get; set; }

        public string Total { get; set; }
    }


    /// <summary>
    /// 商品资料：[ 商品采购汇总表 ]
    /// </summary>
    public class ListGetProcurementGoods
    {


        /// <summary>
        /// The provider supplies these totals through ref arguments, and they stay "0" when it does
        /// not set them. BodyList holds every row, unpaged.
        /// </summary>
        public string SumQty { get; set; }
        public string SumTotal { get; set; }


        public List<GetProcurementGoods> BodyList { get; set; }
    }


    /// <summary>
    /// 商品资料：采购明细表
    /// </summary>
    public class ProcurementDetail
    {
        /// <summary>
        /// One detail row from GetProcurementDetailStat, copied untrimmed. The color and size IDs
        /// and names are taken as the provider gives them, with no lookup.
        /// </summary>
        public string ColorID { get; set; }

        public string SizeID { get; set; }

        public string ColorName { get; set; }

        public string SizeName { get; set; }

        public string BillDate { get; set; }
        
        public string BTypeID_ { get; set; }
        
        public string BuserCode { get; set; }
        
        public string BTypeName { get; set; }
        
        public string PTypeID_ { get; set; }
        
        public string PuserCode { get; set; }
        
        public string PTypeName { get; set; }
        
        public string Qty { get; set; }
        
        public string Price { get; set; }
        
        public string Total { get; set; }
    }


    /// <summary>
    /// 商品资料：[ 采购明细表 ]
    /// </summary>
    public class ListProcurementDetail
    {

        /// <summary>
        /// SumQty and SumTotal are empty strings when the provider does not set them; BodyList
        /// holds all rows.
        /// </summary>
        public string SumQty { get; set; }
        public string SumTotal { get; set; }

        public List<ProcurementDetail> BodyList { get; set; }


    }


    /// <summary>
    /// 单据列表 [ 提取附件 ]
    /// </summary>
    public class GetBillLookFujinList
    {

        /// <summary>
        /// Attachment details are carried as plain text. Size and Uploaddate are strings, so any
        /// numeric or date formatting is left to whatever code fills them.
        /// </summary>
        public string FileName { get; set; }

        public string Size { get; set; }

        public string Uploadid { get; set; }

        public string Uploadfullname { get; set; }

        public string Uploaddate { get; set; }

        public string Comment { get; set; }

        public string Data { get; set; }
    }

    }
}
