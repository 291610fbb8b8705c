/*
 * Turns a bill report query into a list of flat, all-string BusinessBillReport objects. GetList
 * picks a version-specific phone interface from EditionName and maps the bill type ID. It runs the
 * report query, passes a copy of the result through Billtype.GetBillTypeName, and adds any missing
 * optional columns so that reading them cannot fail. It then walks the rows: image bytes become
 * Base64 text, each row is copied into a BusinessBillReport, and a separate member-card query per
 * row fills in the card-holder fields.
 */
using DBUtility;
using DBUtility.PhoneInterface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL.Interface
{
    /// <summary>
    /// 获取业务单据报表
    /// </summary>
    public class GetBusinessBillReport
    {
        /// <summary>
        /// 获取业务单据报表
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="sortid"></param>
        /// <param name="IsBusiness"></param>
        /// <param name="BillTypeID"></param>
        /// <param name="BillNumberID"></param>
        /// <returns></returns>
        public List<BusinessBillReport> GetList(string EditionName,string sortid, string IsBusiness, string BillTypeID,string BillNumberID,string DbName)
        {
            //用于调用Interface接口类
            BasePhoneInterface basePhone = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Built up one entry per result row and returned as is, so a query with no rows gives
            // an empty list rather than null.
            List<BusinessBillReport> BBRList = new List<BusinessBillReport>();
            DataTable rDt = null;

            #region 添加字段
            //标签单据此ID为单据类型，无法转换，业务系统查询此业务单据时用到
            //因都是标签单据类型将BillTypeName都转换为146；非标签类型转化时转换为空
            string GraspID = DBUtility.Billtype.ConverToGraspBillID(BillTypeID, DbName);
            // If the bill type cannot be mapped and an empty or blank string comes back, the
            // caller's raw BillTypeID is passed to the query instead. For example, a BillTypeID of
            // "11" that maps to "" is sent as "11".
            if (GraspID.ToString().Trim() == "")
            {
                GraspID = BillTypeID;
            }
            // The interface result is copied before it goes to GetBillTypeName, so the table that
            // name lookup works on is separate from the one the interface returned. rDt is
            // whatever GetBillTypeName returns, and all later steps work on it.
            rDt = DBUtility.Billtype.GetBillTypeName(EditionName, basePhone.GetBusinessBillReport(DbName, sortid, IsBusiness, GraspID, BillNumberID).Copy());
            //增加会员信息
            if (!rDt.Columns.Contains("VipCardID"))
            {
                // Every optional column the row loop reads is added here when the query did not
                // supply it. A DataRow indexer with an unknown column name throws
                // ArgumentException. A newly added column holds DBNull in every existing row, and
                // DBNull.ToString() gives "", so a missing CardNo becomes an empty VipCardNo.
                // Because of the Contains check, a column the query already supplied keeps its own
                // values and type.
                rDt.Columns.Add("VipCardID", typeof(string));
            }
            if (!rDt.Columns.Contains("CardNo"))
            {
                rDt.Columns.Add("CardNo", typeof(string));
            }
            if (!rDt.Columns.Contains("isUsed"))
            {
                rDt.Columns.Add("isUsed", typeof(string));
            }
            if (!rDt.Columns.Contains("CheckName"))
            {
                rDt.Columns.Add("CheckName", typeof(string));
            }
            if (!rDt.Columns.Contains("CheckID"))
            {
                rDt.Columns.Add("CheckID", typeof(string));
            }
            if (!rDt.Columns.Contains("ToDate"))
            {
                rDt.Columns.Add("ToDate", typeof(string));
            }
            if (!rDt.Columns.Contains("STypeName"))
            {
                rDt.Columns.Add("STypeName", typeof(string));
            }
            // A column name that was already added by an earlier check is skipped here, because
            // Contains now returns true, so no duplicate-column exception is thrown.
            if (!rDt.Columns.Contains("ToDate"))
            {
                rDt.Columns.Add("ToDate", typeof(string));
            }
            if (!rDt.Columns.Contains("BillType"))
            {
                rDt.Columns.Add("BillType", typeof(string));
            }
            if (!rDt.Columns.Contains("BillID"))
            {
                rDt.Columns.Add("BillID", typeof(string));
            }
            if (!rDt.Columns.Contains("STypeID"))
            {
                rDt.Columns.Add("STypeID", typeof(string));
            }

            // The second warehouse ID and name are read into KTypeID2_ and KTypeName2 further
            // down. When this column is added here, both come out as "".
            if (!rDt.Columns.Contains("kTypeID2_"))
            {
                rDt.Columns.Add("kTypeID2_", typeof(string));
            }
            if (!rDt.Columns.Contains("KTypeName2"))
            {
                rDt.Columns.Add("KTypeName2", typeof(string));
            }
            if (!rDt.Columns.Contains("Preferential"))
            {
                rDt.Columns.Add("Preferential", typeof(string));
            }
            // The lower-case column name must match the spelling the row loop reads later, because
            // only that spelling is added and read.
            if (!rDt.Columns.Contains("atyeptotal"))
            {
                rDt.Columns.Add("atyeptotal", typeof(string));
            }
            if (!rDt.Columns.Contains("FullName"))
            {
                rDt.Columns.Add("FullName", typeof(string));
            }
            if (!rDt.Columns.Contains("UserCode"))
            {
                rDt.Columns.Add("UserCode", typeof(string));
            }
            // AtypeID is only added to the table. The row loop does not copy it, so
            // BusinessBillReport.AtypeID is not set by GetList.
            if (!rDt.Columns.Contains("AtypeID"))
            {
                rDt.Columns.Add("AtypeID", typeof(string));
            }
            if (!rDt.Columns.Contains("bTypeID_"))
            {
                rDt.Columns.Add("bTypeID_", typeof(string));
            }
            if (!rDt.Columns.Contains("eTypeID_"))
            {
                rDt.Columns.Add("eTypeID_", typeof(string));
            }
            if (!rDt.Columns.Contains("kTypeID_"))
            {
                rDt.Columns.Add("kTypeID_", typeof(string));
            }
            if (!rDt.Columns.Contains("dTypeID_"))
            {
                rDt.Columns.Add("dTypeID_", typeof(string));
            }
            if (!rDt.Columns.Contains("distotal"))
            {
                rDt.Columns.Add("distotal", typeof(string));
            }
            if (!rDt.Columns.Contains("PayMoneyAccount"))
            {
                rDt.Columns.Add("PayMoneyAccount", typeof(string));
            }

            // PStandard and PType are added as empty columns, but the row loop copies neither of
            // them into the report object.
            if (!rDt.Columns.Contains("PStandard"))
            {
                rDt.Columns.Add("PStandard", typeof(string));
            }
            if (!rDt.Columns.Contains("PType"))
            {
                rDt.Columns.Add("PType", typeof(string));
            }
            if (!rDt.Columns.Contains("eTypeID_"))
            {
                rDt.Columns.Add("eTypeID_", typeof(string));
            }
            if (!rDt.Columns.Contains("PayATypeID"))
            {
                rDt.Columns.Add("PayATypeID", typeof(string));
            }
            //图片装换64位字符串
            if (!rDt.Columns.Contains("FileName"))
            {
                // FileName is the source for the image conversion in the row loop. When it is
                // added here rather than returned by the query, every value is DBNull, so the
                // conversion is skipped for every row.
                rDt.Columns.Add("FileName", typeof(string));
            }
            // FileNamee is the target that receives the Base64 text. Rows without an image keep
            // DBNull here, which maps to an empty BillImage.
            if (!rDt.Columns.Contains("FileNamee"))
            {
                rDt.Columns.Add("FileNamee", typeof(string));
            }

            if (!rDt.Columns.Contains("STypeID2"))
            {
                rDt.Columns.Add("STypeID2", typeof(string));
            }
            if (!rDt.Columns.Contains("STypeName2"))
            {
                rDt.Columns.Add("STypeName2", typeof(string));
            }
            if (!rDt.Columns.Contains("Explain"))
            {
                rDt.Columns.Add("Explain", typeof(string));
            }
            if (!rDt.Columns.Contains("AuditState"))
            {
                // AuditState is added as an empty string column. The row loop turns an empty value
                // into "0", so a query without this column reports every bill as state "0".
                rDt.Columns.Add("AuditState", typeof(string));
            }  
            if (!rDt.Columns.Contains("SourceBillType"))
            {
                rDt.Columns.Add("SourceBillType", typeof(string));
            }
            if (!rDt.Columns.Contains("SourceBillID"))
            {
                rDt.Columns.Add("SourceBillID", typeof(string));
            }
            if (!rDt.Columns.Contains("CheckState"))
            {
                rDt.Columns.Add("CheckState", typeof(string));
            }

            // PHType is the last padded column. Columns the loop reads but that are not listed
            // here (BTypeName, ETypeName, DTypeName, KTypeName, Commnet, BillCode, BillDate,
            // SumQty, SumTotal, FreeTotal, BillTotal, ReTotal, BillTypeName) must be in the table
            // rDt already holds, or the loop throws.
            if (!rDt.Columns.Contains("PHType"))
            {
                rDt.Columns.Add("PHType", typeof(string));
            }


            #endregion

            // The row count is read once before the loop. The loop only edits cells and never adds
            // or removes rows, so the count stays correct.
            int RCount = rDt.Rows.Count;
            for (int i = 0; i < RCount; i++)
            {
                // Converting the image can fail without stopping the report. If FileName holds
                // something other than a byte array, the as cast gives null and
                // Convert.ToBase64String throws ArgumentNullException. That exception is
                // swallowed, FileNamee stays DBNull, and the row still gets mapped with an empty
                // BillImage.
                try
                {
                    // DBNull and blank values give an empty string here, so only rows with real
                    // content go on to the conversion. A byte array's ToString() returns its type
                    // name, so it passes this check.
                    if (!string.IsNullOrEmpty(rDt.Rows[i]["FileName"].ToString().Trim()))
                    {
                        Object obj = rDt.Rows[i]["FileName"];

                        // Base64 turns every three bytes into four characters. The bytes 01 02 03
                        // become "AQID", and a ten-byte image becomes a sixteen-character string
                        // with padding.
                        Byte[] bytes = obj as Byte[];
                        //将二进制转成64位字符串
                        string Filenamem = Convert.ToBase64String(bytes);
                        // 返回64位字符串
                        rDt.Rows[i]["FileNamee"] = Filenamem;
                        // AcceptChanges commits the pending edit and sets every row's RowState
                        // back to Unchanged. It runs once per row that has an image, and it does
                        // not change the values that are read below.
                        rDt.AcceptChanges();
                    }
                }
                catch { }

                // Each field is copied as trimmed text, so numbers and dates arrive as strings in
                // whatever format the DataTable column's ToString() produces. Empty or DBNull
                // cells become "".
                BusinessBillReport BBR = new BusinessBillReport();
                BBR.isUsed = rDt.Rows[i]["isUsed"].ToString().Trim();
                BBR.BTypeName = rDt.Rows[i]["BTypeName"].ToString().Trim();//往来单位
                BBR.ETypeName = rDt.Rows[i]["ETypeName"].ToString().Trim();//部门
                BBR.DTypeName = rDt.Rows[i]["DTypeName"].ToString().Trim();//物流方式
                BBR.KTypeName = rDt.Rows[i]["KTypeName"].ToString().Trim();//仓库
                // Commnet is filled from the padded Explain column, while Explain is filled
                // further down from the query's Commnet column. That Commnet column is not padded,
                // so the query must supply it.
                BBR.Commnet = rDt.Rows[i]["Explain"].ToString().Trim();//备注
                BBR.BillImage = rDt.Rows[i]["FileNamee"].ToString().Trim();//图片
                BBR.PayATypeID_ = rDt.Rows[i]["PayATypeID"].ToString().Trim();//付款账号
                BBR.PayMoneyAccount = rDt.Rows[i]["PayMoneyAccount"].ToString().Trim();//账号余额

                // Reads the Commnet column, which has no padding step, so a result without that
                // column throws here.
                BBR.Explain = rDt.Rows[i]["Commnet"].ToString().Trim();//备注
                BBR.BillCode = rDt.Rows[i]["BillCode"].ToString().Trim();//单据编码
                BBR.BillDate = rDt.Rows[i]["BillDate"].ToString().Trim();//单据日期
                BBR.SumQty = rDt.Rows[i]["SumQty"].ToString().Trim();//合计数量
                BBR.SumTotal = rDt.Rows[i]["SumTotal"].ToString().Trim();//合计金额
                BBR.ToDate = rDt.Rows[i]["ToDate"].ToString().Trim();//交货日期

                BBR.FreeTotal = rDt.Rows[i]["FreeTotal"].ToString().Trim();//优惠金额
                BBR.BillTotal = rDt.Rows[i]["BillTotal"].ToString().Trim();//单据金额
                BBR.ReTotal = rDt.Rows[i]["ReTotal"].ToString().Trim();//应收金额
                // These ID columns are added when the query does not supply them, so a missing one
                // comes back as "" rather than throwing.
                BBR.BTypeID_ = rDt.Rows[i]["bTypeID_"].ToString().Trim();//往来单位编号
                BBR.ETypeID_ = rDt.Rows[i]["eTypeID_"].ToString().Trim();//部门编号
                BBR.KTypeID_ = rDt.Rows[i]["kTypeID_"].ToString().Trim();//仓库编号
                BBR.DTypeID_ = rDt.Rows[i]["dTypeID_"].ToString().Trim();//物流编号

                BBR.AtypeUserCode = rDt.Rows[i]["UserCode"].ToString().Trim();//收款账号编号
                BBR.AtypeName = rDt.Rows[i]["FullName"].ToString().Trim();//收款账号名称
                BBR.AtypeTotal = rDt.Rows[i]["atyeptotal"].ToString().Trim();//收款金额
                // The same Preferential cell is copied into both Preferential and PreferenceMoney,
                // so the two properties always hold the same text after GetList.
                BBR.Preferential = rDt.Rows[i]["Preferential"].ToString().Trim();//优惠
                BBR.PreferenceMoney = rDt.Rows[i]["Preferential"].ToString().Trim();//优惠

                BBR.KTypeID2_ = rDt.Rows[i]["kTypeID2_"].ToString().Trim();//调出仓库编号
                BBR.KTypeName2 = rDt.Rows[i]["KTypeName2"].ToString().Trim();//调出仓库名称
                // CheckName and CheckID are each copied from the column with the same name,
                // whatever their inline labels say.
                BBR.CheckName = rDt.Rows[i]["CheckName"].ToString().Trim();//审核人编号
                BBR.CheckID = rDt.Rows[i]["CheckID"].ToString().Trim();//审核人名称
                // BillType takes the BillTypeName column. That column is not added above, so it
                // has to be in the table GetBillTypeName returned.
                BBR.BillType = rDt.Rows[i]["BillTypeName"].ToString().Trim();//单据类型
                BBR.BillID = rDt.Rows[i]["BillID"].ToString().Trim();//单据ID
                BBR.STypeID = rDt.Rows[i]["STypeID"].ToString().Trim();//结算方式ID
                BBR.STypeName = rDt.Rows[i]["STypeName"].ToString().Trim();//结算方式名称
                BBR.STypeID2 = rDt.Rows[i]["STypeID2"].ToString().Trim();//结算方式ID
                BBR.STypeName2 = rDt.Rows[i]["STypeName2"].ToString().Trim();//结算方式名称
                BBR.VipCardID = rDt.Rows[i]["VipCardID"].ToString().Trim();//会员Id
                BBR.VipCardNo = rDt.Rows[i]["CardNo"].ToString().Trim();//会员卡号
                BBR.CheckState = rDt.Rows[i]["CheckState"].ToString().Trim();
                // An empty AuditState cell, including DBNull from the padded column, is reported
                // as "0". Any other value passes through without trimming, so " 1 " stays " 1 ".
                BBR.AuditState = string.IsNullOrEmpty(rDt.Rows[i]["AuditState"].ToString())?"0":rDt.Rows[i]["AuditState"].ToString();
                // Unlike most fields, SourceBillID and PHType are not trimmed.
                BBR.SourceBillID = rDt.Rows[i]["SourceBillID"].ToString();
                // SourceBillType is not copied directly but passed, untrimmed, through
                // Billtype.GetBillType together with EditionName, and the result is stored.
                BBR.SourceBillType = DBUtility.Billtype.GetBillType(EditionName, rDt.Rows[i]["SourceBillType"].ToString());
                BBR.PHType = rDt.Rows[i]["PHType"].ToString();
                // The member-card query runs once per row, so a report with 50 rows makes 50
                // calls. It also runs when CardNo is empty, for example when the column was
                // padded. The card number is passed without trimming.
                DataTable Dt = basePhone.GetVipCardInfo(rDt.Rows[i]["CardNo"].ToString(), DbName);
                // Only the first returned row is used. When the result is null or empty, the
                // member fields keep their "" initial values from BusinessBillReport instead of
                // becoming null.
                if (Dt != null && Dt.Rows.Count > 0)
                {
                    BBR.HolderName = Dt.Rows[0]["HolderName"].ToString();//会员名称
                    BBR.HolderTel = Dt.Rows[0]["HolderTel"].ToString();//会员手机
                    BBR.Integral = Dt.Rows[0]["Integral"].ToString();//会员积分
                    BBR.StoredTotal = Dt.Rows[0]["StoredTotal"].ToString();//会员储值
                    BBR.CardType = Dt.Rows[0]["CardType"].ToString();//卡类型
                    BBR.PriceType = Dt.Rows[0]["PriceType"].ToString();//价格类别
                    BBR.DiscountType = Dt.Rows[0]["DiscountType"].ToString();//折扣类别
                    // The interface's Discount column is stored in VipDiscount, not in a property
                    // of the same name.
                    BBR.VipDiscount = Dt.Rows[0]["Discount"].ToString();//折扣
                    BBR.DiscountMode = Dt.Rows[0]["DiscountMode"].ToString ();//折扣模式
                }

                BBRList.Add(BBR);
            }
            // The list order follows the row order of rDt.
            return BBRList;
        }
        /// <summary>
        /// A plain data holder whose values are all strings. The member-card properties use backing
        /// fields that start as "", so they read as "" until set. The auto-properties start as
        /// null, including ones GetList does not assign, such as AtypeID, PStandard, PType and
        /// BeforeTotal.
        /// </summary>
        public class BusinessBillReport
        {
            /// <summary>
            /// The "" initial values make the card fields read as empty text when the card lookup
            /// finds nothing, so callers do not get null for these fields.
            /// </summary>
            private string _VipCardID = "";//会员Id
            private string _VipCardNo = "";//会员卡号
            private string _HolderName = "";//会员名称
            private string _HolderTel = "";//会员手机
            private string _Integral = "";//会员积分
            private string _StoredTotal = "";//会员储值
            private string _CardType = "";//卡类型
            private string _PriceType = "";//价格类别
            private string _DiscountType = "";//折扣类别
            private string _VipDiscount = "";//折扣
            private string _discountMode = "";//折扣模式

            /// <summary>
            /// 往来单位
            /// </summary>
            public string BTypeName { get; set; }

            /// <summary>
            /// 部门
            /// </summary>
            public string ETypeName { get; set; }

            /// <summary>
            /// 物流方式
            /// </summary>
            public string DTypeName { get; set; }

            /// <summary>
            /// 仓库
            /// </summary>
            public string KTypeName { get; set; }

            /// <summary>
            /// 备注
            /// </summary>
            public string Commnet { get; set; }

            /// <summary>
            /// 条码
            /// </summary>
            public string PStandard { get; set; }

            /// <summary>
            /// 条码
            /// </summary>
            public string PType { get; set; }



            /// <summary>
            /// Explain is filled from the query's Commnet column, not from the Explain column.
            /// </summary>
            public string Explain { get; set; }

            /// <summary>
            /// 单据编码
            /// </summary>
            public string BillCode { get; set; }
            /// <summary>
            /// 单据日期
            /// </summary>
            public string BillDate { get; set; }
            /// <summary>
            /// 合计数量
            /// </summary>
            public string SumQty { get; set; }
            /// <summary>
            /// 合计金额
            /// </summary>
            public string SumTotal { get; set; }
            /// <summary>
            /// 账户余额
            /// </summary>
            public string PayMoneyAccount { get; set; }

            /// <summary>
            /// 优惠金额
            /// </summary>
            public string FreeTotal { get; set; }
            /// <summary>
            /// 单据金额
            /// </summary>
            public string BillTotal { get; set; }
            /// <summary>
            /// 应收金额
            /// </summary>
            public string ReTotal { get; set; }
            /// <summary>
            /// 往来单位编号
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 部门编号
            /// </summary>
            public string ETypeID_ { get; set; }
            /// <summary>
            /// 仓库编号
            /// </summary>
            public string KTypeID_ { get; set; }
            /// <summary>
            /// 物流编号
            /// </summary>
            public string DTypeID_ { get; set; }
            /// <summary>
            /// 账户编号
            /// </summary>
            public string AtypeID { get; set; }
            /// <summary>
            /// 用户编号
            /// </summary>
            public string AtypeUserCode { get; set; }
            /// <summary>
            /// 用户名称
            /// </summary>
            public string AtypeName { get; set; }
            /// <summary>
            /// 账户金额
            /// </summary>
            public string AtypeTotal { get; set; }
            /// <summary>
            /// 优惠
            /// </summary>
            public string Preferential { get; set; }
            /// <summary>
            /// 调出仓库编号
            /// </summary>
            public string KTypeID2_ { get; set; }
            /// <summary>
            /// 调出仓库名称
            /// </summary>
            public string KTypeName2 { get; set; }
            /// <summary>
            /// 复核人编号
            /// </summary>
            public string CheckName { get; set; }
            /// <summary>
            /// 复核人名称
            /// </summary>
            public string CheckID { get; set; }
            /// <summary>
            /// 单据类型
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 单据ID
            /// </summary>
            public string BillID { get; set; }
            /// <summary>
            /// 结算方式编号
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 结算方式名称
            /// </summary>
            public string STypeName { get; set; }

            /// <summary>
            /// 往来结算方式编号
            /// </summary>
            public string STypeID2 { get; set; }
            /// <summary>
            /// 往来结算方式名称
            /// </summary>
            public string STypeName2 { get; set; }


            /// <summary>
            /// 交货日期
            /// </summary>
            public string ToDate { get; set; }

            /// <summary>
            /// 图片
            /// </summary>
            public string BillImage { get; set; }
            /// <summary>
            /// 付款账号
            /// </summary>
            public string PayATypeID_ { get; set; }

            /// <summary>
            /// 单据是否删除
            /// </summary>
            public string isUsed { get; set; }

            /// <summary>
            /// 优惠[用于交班库存盘点统计]
            /// </summary>
            public string PreferenceMoney { get; set; }

            /// <summary>
            /// 审核状态 
            /// </summary>
            public string AuditState { get; set; }
            /// <summary>
            /// 优惠前单据
            /// </summary>
            public string BeforeTotal { get; set; }
            /// <summary>
            /// 会员Id
            /// </summary>
            public string VipCardID
            {
                // A plain pass-through to the backing field. Assigning null replaces the ""
                // default, but GetList only assigns results of ToString(), which are never null.
                get { return _VipCardID; }
                set { _VipCardID = value; }
            }
            /// <summary>
            /// 会员卡号
            /// </summary>
            public string VipCardNo
            {
                get { return _VipCardNo; }
                set { _VipCardNo = value; }
            }
            /// <summary>
            /// 会员名称
            /// </summary>
            public string HolderName
            {
                get { return _HolderName; }
                set { _HolderName = value; }
            }
            /// <summary>
            /// 会员手机
            /// </summary>
            public string HolderTel
            {
                get { return _HolderTel; }
                set { _HolderTel = value; }
            }
            /// <summary>
            /// 会员积分
            /// </summary>
            public string Integral
            {
                get { return _Integral; }
                set { _Integral = value; }
            }
            /// <summary>
            /// 会员储值
            /// </summary>
            public string StoredTotal
            {
                get { return _StoredTotal; }
                set { _StoredTotal = value; }
            }
            /// <summary>
            /// 卡类型
            /// </summary>
            public string CardType
            {
                get { return _CardType; }
                set { _CardType = value; }
            }
            /// <summary>
            /// 价格类型
            /// </summary>
            public string PriceType
            {
                get { return _PriceType; }
                set { _PriceType = value; }
            }
            /// <summary>
            /// 折扣类型
            /// </summary>
            public string DiscountType
            {
                get { return _DiscountType; }
                set { _DiscountType = value; }
            }
            /// <summary>
            /// 折扣
            /// </summary>
            public string VipDiscount
            {
                get { return _VipDiscount; }
                set { _VipDiscount = value; }
            }
            /// <summary>
            /// 折扣模式
            /// </summary>
            public string DiscountMode
            {
                // DiscountMode follows the same pattern as the other card fields. It keeps ""
                // unless the card lookup returned at least one row with a DiscountMode column.
                get { return _discountMode; }
                set { _discountMode = value; }
            }

            /// <summary>
            /// 业务源头类型
            /// </summary>
            public string SourceBillType { get; set; }

            /// <summary>
            /// 业务源头单据编号
            /// </summary>
            public string SourceBillID { get; set; }

            /// <summary>
            /// 复核状态
            /// </summary>
            public string CheckState { get; set; }

            /// <summary>
            /// 显示平移
            /// </summary>
            public string PHType { get; set; }
        }
    }
}
