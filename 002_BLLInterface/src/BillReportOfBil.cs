/*
 * Serves four bill-report queries. Each one picks a version-specific BasePhoneInterface from the
 * request's EditionName, asks it for a DataTable, and reshapes the result into a ResponseJson. The
 * joint-search query first maps its bill type codes with Billtype.ConverToGraspBillID. The head
 * and body queries first pass Business through ConverAuditToIsBusiness with the request's
 * BillType. The head query then makes further calls for pay info, opening totals and VIP card
 * data, each keyed on the same request or on the first head row. The class holds no fields, so the
 * methods share no state and can be called in any order.
 */
using DBUtility.PhoneInterface;
using Model.JsonClass;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;

namespace BLL.Interface
{
    /// <summary>
    /// Stateless wrapper: every public method builds its own ResponseJson and interface instance
    /// per call, so nothing carries over between requests.
    /// </summary>
    public class BillReportOfBil
    {
        /// <summary>
        /// 获取单据联查列表
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetBillJointSearchOfBillList(ReqJsonGetBillJointSearchOfBillList json)
        {
            // Created outside the try so that both the success path and the catch fill and return
            // the same object.
            ResponseJson rj = new ResponseJson();
            try
            {
                // The interface implementation depends on EditionName; a failure here is caught
                // below and returned as a message like any other error.
                BasePhoneInterface phoneInterfaceForDBName = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                // Both bill type fields are overwritten on json before the query at the next step
                // reads them, so the query receives the converted codes, not the codes the client
                // sent.
                json.BillType = DBUtility.Billtype.ConverToGraspBillID(json.BillType, json.DbName);
                json.SourceBillType = DBUtility.Billtype.ConverToGraspBillID(json.SourceBillType, json.DbName);
                // Each column below is read by name, and DataRow's string indexer throws
                // ArgumentException when a column is absent. The result must therefore carry every
                // listed column, or the whole call falls to the catch. DBNull values become empty
                // strings through ToString.
                DataTable dtBill = phoneInterfaceForDBName.GetBillJointSearchOfBillList(json);
                var list = new List<object>();
                // An empty table yields an empty list, not an error, and rows keep the table's
                // order.
                foreach (DataRow drBill in dtBill.Rows)
                {
                    list.Add(new
                    {
                        BillID = drBill["BillID"].ToString(),//单据ID
                        BillType = drBill["BillType"].ToString(),//单据类型
                        BillName = drBill["BillName"].ToString(),//单据名称
                        BillCode = drBill["BillCode"].ToString(),//单据号
                        BillDate = drBill["BillDate"].ToString(),//单据日期
                        ArriveDate = drBill["ArriveDate"].ToString(),//到货日期
                        GraspUserID = drBill["GraspUserID"].ToString(),//业务员
                        GraspUserName = drBill["GraspUserName"].ToString(),//业务员
                        STypeID = drBill["STypeID"].ToString(),//供应商
                        STypeCode = drBill["STypeCode"].ToString(),//供应商
                        STypeName = drBill["STypeName"].ToString(),//供应商
                        BTypeID = drBill["BTypeID"].ToString(),//往来单位
                        BTypeCode = drBill["BTypeCode"].ToString(),//往来单位
                        BTypeName = drBill["BTypeName"].ToString(),//往来单位
                        KTypeID = drBill["KTypeID"].ToString(),//仓库
                        KTypeCode = drBill["KTypeCode"].ToString(),//仓库
                        KTypeName = drBill["KTypeName"].ToString(),//仓库
                        DTypeID = drBill["DTypeID"].ToString(),//部门
                        DTypeCode = drBill["DTypeCode"].ToString(),//部门
                        DTypeName = drBill["DTypeName"].ToString(),//部门
                        ETypeID = drBill["ETypeID"].ToString(),//员工
                        ETypeCode = drBill["ETypeCode"].ToString(),//员工
                        ETypeName = drBill["ETypeName"].ToString(),//员工
                        BillQty = drBill["BillQty"].ToString(),//数量
                        BillTotal = drBill["BillTotal"].ToString(),//金额
                        OrderState = drBill["OrderState"].ToString(),//下单状态
                        AuditState = drBill["AuditState"].ToString(),//审核状态
                        AccountState = drBill["AccountState"].ToString(),//记账状态
                        CheckState = drBill["CheckState"].ToString(),//对账状态
                        Explain = drBill["Explain"].ToString(),//备注
                        Comment = drBill["Comment"].ToString()//说明
                    });
                }
                // The list of anonymous objects is handed over as is, so the response field names
                // are exactly the property names written above.
                rj.ToResJsonObj(list);
            }
            catch (Exception ex)
            {
                // Only the exception message is kept; the exception type and stack are not passed
                // on to the caller.
                rj.ToResJsonObj(ex.Message);
            }
            return rj;
        }

        /// <summary>
        /// 获取单据报表列表
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public object GetBillReportOfBillList(ReqJsonGetBillReportOfBillList json)
        {
            // Unlike its siblings, this method declares object as its return type, though the
            // value returned is still the ResponseJson.
            ResponseJson rj = new ResponseJson();
            try
            {
                BasePhoneInterface phoneInterfaceForDBName = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                // No bill type or Business conversion is applied here, and the request goes to the
                // query untouched.
                DataTable dtBill = phoneInterfaceForDBName.GetBillReportOfBillList(json);
                // The DataTable is passed whole, so the response columns are whatever the query
                // returns, with no renaming or filtering.
                rj.ToResJsonObj(dtBill);
            }
            catch (Exception ex)
            {
                rj.ToResJsonObj(ex.Message);
            }
            return rj;
        }

        /// <summary>
        /// 获取单据报表单头
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetBillReportOfBillHead(ReqJsonGetBillReportOfBillHead json)
        {
            // Everything from the head query through the VIP lookup runs inside one try, so any
            // step that throws discards the partly built entity and returns only the message.
            ResponseJson rj = new ResponseJson();
            try
            {
                BasePhoneInterface phoneInterfaceForDBName = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                // Business is replaced before any query runs. The head query, GetBillHeadPayInfo
                // and GetBillBeforeTotal all receive this converted value.
                json.Business = phoneInterfaceForDBName.ConverAuditToIsBusiness(json.Business, json.BillType);
                DataTable dtBill = phoneInterfaceForDBName.GetBillReportOfBillHead(json);
                // An ExpandoObject is used because some members are added only conditionally. The
                // VIP holder fields exist only when a card is found, so the response shape differs
                // between bills.
                dynamic entity = new ExpandoObject();
                // The three check fields fall back to an empty string when their column is
                // missing, but Rows[0] is still read. An empty table throws
                // IndexOutOfRangeException, which the catch turns into a message.
                entity.CheckUserID = dtBill.Columns.Contains("CheckUserID") ? dtBill.Rows[0]["CheckUserID"].ToString() : "";//审核人ID
                entity.CheckUserName = dtBill.Columns.Contains("CheckUserName") ? dtBill.Rows[0]["CheckUserName"].ToString() : "";//审核人
                entity.CheckDate = dtBill.Columns.Contains("CheckDate") ? dtBill.Rows[0]["CheckDate"].ToString() : "";//审核时间
                // From here on, columns are required: a missing column throws ArgumentException
                // instead of defaulting to an empty string like the check fields above.
                entity.BillID = dtBill.Rows[0]["BillID"].ToString();//单据ID
                entity.SourceBillType = dtBill.Rows[0]["SourceBillType"].ToString();//源单类型
                entity.SourceBillID = dtBill.Rows[0]["SourceBillID"].ToString();//源单ID
                entity.BillType = dtBill.Rows[0]["BillType"].ToString();//单据类型
                entity.PHType = dtBill.Rows[0]["PHType"].ToString();//采购/批发
                entity.BillName = dtBill.Rows[0]["BillName"].ToString();//单据名称
                // The table column is BillTypeID, but the response member is named
                // GraspBillTypeID.
                entity.GraspBillTypeID = dtBill.Rows[0]["BillTypeID"].ToString();//云天正式的BillTypeID
                entity.BillCode = dtBill.Rows[0]["BillCode"].ToString();//单据号
                entity.BillDate = dtBill.Rows[0]["BillDate"].ToString();//单据日期
                entity.ArriveDate = dtBill.Rows[0]["ArriveDate"].ToString();//到货日期
                entity.GraspUserID = dtBill.Rows[0]["GraspUserID"].ToString();//业务员ID
                entity.GraspUserName = dtBill.Rows[0]["GraspUserName"].ToString();//业务员姓名
                entity.STypeID = dtBill.Rows[0]["STypeID"].ToString();//供应商ID(采购)
                entity.STypeCode = dtBill.Rows[0]["STypeCode"].ToString();//供应商编号
                entity.STypeName = dtBill.Rows[0]["STypeName"].ToString();//供应商名称
                entity.STypeIDIn = dtBill.Rows[0]["STypeIDIn"].ToString();//供应商ID(调入/调出)
                entity.STypeCodeIn = dtBill.Rows[0]["STypeCodeIn"].ToString();//供应商编号
                entity.STypeNameIn = dtBill.Rows[0]["STypeNameIn"].ToString();//供应商名称
                entity.BTypeID = dtBill.Rows[0]["BTypeID"].ToString();//往来单位ID(批发)
                entity.BTypeCode = dtBill.Rows[0]["BTypeCode"].ToString();//往来单位编号
                entity.BTypeName = dtBill.Rows[0]["BTypeName"].ToString();//往来单位名称
                entity.Address = dtBill.Rows[0]["Address"].ToString();//送货地址
                entity.Tel = dtBill.Rows[0]["Tel"].ToString();//客户电话
                entity.Person = dtBill.Rows[0]["Person"].ToString();//联系人
                entity.KTypeID = dtBill.Rows[0]["KTypeID"].ToString();//仓库ID
                entity.KTypeCode = dtBill.Rows[0]["KTypeCode"].ToString();//仓库编号
                entity.KTypeName = dtBill.Rows[0]["KTypeName"].ToString();//仓库名称
                entity.KTypeIDIn = dtBill.Rows[0]["KTypeIDIn"].ToString();//仓库ID(调入/调出)
                entity.KTypeCodeIn = dtBill.Rows[0]["KTypeCodeIn"].ToString();//仓库编号
                entity.KTypeNameIn = dtBill.Rows[0]["KTypeNameIn"].ToString();//仓库名称
                entity.DTypeID = dtBill.Rows[0]["DTypeID"].ToString();//部门ID
                entity.DTypeCode = dtBill.Rows[0]["DTypeCode"].ToString();//部门编号
                entity.DTypeName = dtBill.Rows[0]["DTypeName"].ToString();//部门名称
                entity.ETypeID = dtBill.Rows[0]["ETypeID"].ToString();//员工ID
                entity.ETypeCode = dtBill.Rows[0]["ETypeCode"].ToString();//员工编号
                entity.ETypeName = dtBill.Rows[0]["ETypeName"].ToString();//员工名称
                entity.BillQty = dtBill.Rows[0]["BillQty"].ToString();//单据数量
                entity.BillTotal = dtBill.Rows[0]["BillTotal"].ToString();//单据金额
                entity.PreferentialTotal = dtBill.Rows[0]["PreferentialTotal"].ToString();//优惠金额
                entity.OrderUsed = dtBill.Rows[0]["OrderUsed"].ToString();//在途数量
                entity.OrderState = dtBill.Rows[0]["OrderState"].ToString();//在途状态
                entity.AuditState = dtBill.Rows[0]["AuditState"].ToString();//审核状态
                entity.AccountState = dtBill.Rows[0]["AccountState"].ToString();//记账状态
                entity.CheckState = dtBill.Rows[0]["CheckState"].ToString();//对账状态
                entity.Explain = dtBill.Rows[0]["Explain"].ToString();//备注
                entity.Comment = dtBill.Rows[0]["Comment"].ToString();//说明
                //拼接单据付款表里的数据
                entity.BillPayList = phoneInterfaceForDBName.GetBillHeadPayInfo(json.BillType, json.Business, json.BillID, json.DbName);
                // The opening totals are fetched with the converted Business and the request's
                // BillID. They are independent of the head row except through the shared request.
                DataTable dtBeforeTotal= phoneInterfaceForDBName.GetBillBeforeTotal(json.BillType, json.BillID, json.DbName, json.Business);
                // A null result or an empty table both lead to zeros. The two branches store
                // different types: strings read from the row versus the integer 0. For example, a
                // bill with no total row is serialized as 0, not "0".
                if (dtBeforeTotal != null && dtBeforeTotal.Rows.Count > 0)
                {
                    //期初/往来未付金额---当管理系统的单据为单据87-销售订单、64-采购订单的时候，此金额取应收直接压单金额/应付直接压单金额；其它的单据都为期初金额取值
                    entity.BeforeApArTotal = dtBeforeTotal.Rows[0]["BeforeApArTotal"].ToString();
                    //期初应付/应收余额---当管理系统的单据为单据87-销售订单、64-采购订单的时候，此金额取应收直接压单在途金额/应付直接压单在途金额；其它的单据都为期初金额取值
                    entity.BeforeYpYrTotal = dtBeforeTotal.Rows[0]["BeforeYpYrTotal"].ToString();
                }
                else
                {
                    //期初/往来未付金额---当管理系统的单据为单据87-销售订单、64-采购订单的时候，此金额取应收直接压单金额/应付直接压单金额；其它的单据都为期初金额取值
                    entity.BeforeApArTotal =0;
                    //期初应付/应收余额---当管理系统的单据为单据87-销售订单、64-采购订单的时候，此金额取应收直接压单在途金额/应付直接压单在途金额；其它的单据都为期初金额取值
                    entity.BeforeYpYrTotal = 0;
                }
                
                //获取vip会员信息
                DataTable dtvip = phoneInterfaceForDBName.GetVipCardInfo(dtBill.Rows[0]["CardNo"].ToString(), json.DbName);
                // VipCardID and VipCardNo are set from the head row whether or not the card lookup
                // finds anything. An empty CardNo still reaches GetVipCardInfo.
                entity.VipCardID = dtBill.Rows[0]["VipCardID"].ToString();//VIPID
                entity.VipCardNo = dtBill.Rows[0]["CardNo"].ToString();//会员卡号
                // When the lookup returns null or no rows, none of the holder, points, stored
                // value or discount members are added, rather than being set to empty values.
                if (dtvip != null && dtvip.Rows.Count > 0)
                {
                    entity.HolderName = dtvip.Rows[0]["HolderName"].ToString();//会员卡持有人姓名
                    entity.HolderTel = dtvip.Rows[0]["HolderTel"].ToString();//会员卡持有人电话
                    entity.Integral = dtvip.Rows[0]["Integral"].ToString();//积分
                    entity.StoredTotal = dtvip.Rows[0]["StoredTotal"].ToString();//储值
                    entity.CardType = dtvip.Rows[0]["CardType"].ToString();//卡类型ID
                    entity.PriceType = dtvip.Rows[0]["PriceType"].ToString();//卡类型
                    entity.DiscountType = dtvip.Rows[0]["DiscountType"].ToString();//折扣类型
                    // The card table's Discount column is exposed as VipDiscount, matching the
                    // member name used in the body rows.
                    entity.VipDiscount = dtvip.Rows[0]["Discount"].ToString();//卡号的折扣/专柜(折扣IDI
                    entity.DiscountMode = dtvip.Rows[0]["DiscountMode"].ToString();//销售模式
                }
                // The entity is stored only after all lookups succeed, so the response never holds
                // a half-filled head.
                rj.ToResJsonObj(entity);
                //End获取vip会员信息
            }
            catch (Exception ex)
            {
                // Errors from the head query, the pay info, the totals or the VIP lookup all
                // arrive here as a single message string.
                rj.ToResJsonObj(ex.Message);
            }
            return rj;
        }

        /// <summary>
        /// 获取单据报表单体
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetBillReportOfBillBody(ReqJsonGetBillReportOfBillBody json)
        {
            // Built the same way as the head method: the response object is shared by the success
            // and error paths.
            ResponseJson rj = new ResponseJson();
            try
            {
                BasePhoneInterface phoneInterfaceForDBName = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                // The same Business conversion as the head method is applied here, so head and
                // body queries for one bill see the same Business value.
                json.Business = phoneInterfaceForDBName.ConverAuditToIsBusiness(json.Business, json.BillType);
                // Each listed column must exist in this table, because the row indexer throws on
                // an unknown name and the whole body is then returned as an error message.
                DataTable dtBill = phoneInterfaceForDBName.GetBillReportOfBillBody(json);
                var list = new List<object>();
                // One anonymous object per detail row, in table order; a bill with no details
                // gives an empty list.
                foreach (DataRow drBill in dtBill.Rows)
                {
                    list.Add(new
                    {
                        BillID = drBill["BillID"].ToString(),//单据ID
                        DetailID = drBill["DetailID"].ToString(),//单据明细ID
                        SourceOrderBillID = drBill["SourceOrderBillID"].ToString(),//源单ID
                        SourceOrderDlyOrder = drBill["SourceOrderDlyOrder"].ToString(),//源单明细号
                        SourceNoticeBillID = drBill["SourceNoticeBillID"].ToString(),//发货通知ID
                        SourceNoticeDlyOrder = drBill["SourceNoticeDlyOrder"].ToString(),//通知单明细号
                        DetailType = drBill["DetailType"].ToString(),//明细类型
                        UsedType = drBill["UsedType"].ToString(),//在用类型

                        OpID = drBill["OpID"].ToString(),//操作人ID
                        OpName = drBill["OpName"].ToString(),//操做人
                        FirstATypeName = drBill["FirstATypeName"].ToString(),//品牌
                        PTypeID = drBill["PTypeID"].ToString(),//商品ID
                        PTypeCode = drBill["PTypeCode"].ToString(),//商品编号
                        PTypeName = drBill["PTypeName"].ToString(),//商品名称
                        Standard = drBill["Standard"].ToString(),//规格
                        Type = drBill["Type"].ToString(),//款号
                        Area = drBill["Area"].ToString(),//产地
                        ColorID = drBill["ColorID"].ToString(),//颜色ID
                        ColorName = drBill["ColorName"].ToString(),//颜色名称
                        SizeID = drBill["SizeID"].ToString(),//尺码ID
                        SizeName = drBill["SizeName"].ToString(),//尺码名称
                        UnitID = drBill["UnitID"].ToString(),//单位ID
                        UnitNum = drBill["UnitNum"].ToString(),//单位数量
                        UnitRate = drBill["UnitRate"].ToString(),//单位换算率
                        UnitName = drBill["UnitName"].ToString(),//单位名称
                        BarCode = drBill["BarCode"].ToString(),//条码
                        UnitQty = drBill["UnitQty"].ToString(),//单位数量
                        PassQty = drBill["PassQty"].ToString(),//吊牌数量
                        RetailPrice = drBill["RetailPrice"].ToString(),//零售价
                        Price = drBill["Price"].ToString(),//单价
                        Discount = drBill["Discount"].ToString(),//折扣
                        DiscountPrice = drBill["DiscountPrice"].ToString(),//折后单价
                        Total = drBill["Total"].ToString(),//金额
                        PassTotal = drBill["PassTotal"].ToString(),//吊牌金额
                        DiscountTotal = drBill["DiscountTotal"].ToString(),//折后金额
                        VipDiscount = drBill["VipDiscount"].ToString(),//会员折扣
                        VipPrice = "",//会员折扣率
                        PreferentialTotal = drBill["PreferentialTotal"].ToString(),//优惠金额／使用金额
                        BargainTotal = drBill["BargainTotal"].ToString(),//特惠金额
                        Comment = drBill["Comment"].ToString()//说明
                    });
                }
                // The list is wrapped unchanged, so clients read the member names exactly as
                // declared in the anonymous type above.
                rj.ToResJsonObj(list);
            }
            catch (Exception ex)
            {
                // Only ex.Message is returned, so the caller cannot tell a missing column from a
                // failed query.
                rj.ToResJsonObj(ex.Message);
            }
            // The same ResponseJson comes back on both paths; callers tell success from failure
            // only by what ToResJsonObj stored in it.
            return rj;
        }
    }
}
