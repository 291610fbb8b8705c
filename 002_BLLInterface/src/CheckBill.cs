/*
 * Reads stock-count bills for a phone client through the version-specific BasePhoneInterface
 * chosen by the request's EditionName, and converts the returned DataTable rows into lists of
 * string-only data objects. Before querying, GetCheckBillList rewrites the request's filter fields
 * into quoted, comma-separated lists and maps its bill type through Billtype.ConverToGraspBillID.
 * GetCheckBillDetail likewise fills BillTypeID from BillType. GetCheckDownLoadState wraps a
 * boolean result in a one-item ReturnList. None of these methods catches exceptions, so query or
 * column errors reach the caller.
 */
using BLL.Interface;
using DBUtility;
using DBUtility.PhoneInterface;
using Model.JsonClass;
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL.Interface
{
    /// <summary>
    /// Stateless; each method creates its own interface from the request and keeps nothing between
    /// calls.
    /// </summary>
    public class CheckBill
    {
        #region =====获取盘点单列表=====
        /// <summary>
        /// One bill header as returned by GetCheckBillList. Many party, store, department and staff
        /// fields are documented as empty for count bills, and KTypeID2 through KTypeName2 name the
        /// receiving store.
        /// </summary>
        public class GetCheckBillListData
        {
            /// <summary>
            /// 单据主表ID
            /// </summary>
            public string BillNumberID { get; set; }
            /// <summary>
            /// 单据名称
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 单据类型ID
            /// </summary>
            public string BillTypeID { get; set; }
            /// <summary>
            /// 单据编码
            /// </summary>
            public string BillCode { get; set; }
            /// <summary>
            /// 制单日期
            /// </summary>
            public string BillDate { get; set; }
            /// <summary>
            /// 到货日期
            /// </summary>
            public string ArriveDate { get; set; }
            /// <summary>
            /// 调出调入盘点盘亏商品分类
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 调出调入盘点盘亏商品分类
            /// </summary>
            public string STypeCode { get; set; }
            /// <summary>
            /// 调出调入盘点盘亏商品分类
            /// </summary>
            public string STypeName { get; set; }
            /// <summary>
            /// 往来单位(盘点单为空)
            /// </summary>
            public string BTypeID { get; set; }
            /// <summary>
            /// 往来单位(盘点单为空)
            /// </summary>
            public string BTypeCode { get; set; }
            /// <summary>
            /// 往来单位(盘点单为空)
            /// </summary>
            public string BTypeName { get; set; }
            /// <summary>
            /// 仓库(盘点单为空)
            /// </summary>
            public string KTypeCode { get; set; }
            /// <summary>
            /// 仓库(盘点单为空)
            /// </summary>
            public string KTypeID { get; set; }
            /// <summary>
            /// 仓库(盘点单为空)
            /// </summary>
            public string KTypeName { get; set; }
            /// <summary>
            /// 调入仓库
            /// </summary>
            public string KTypeID2 { get; set; }
            /// <summary>
            /// 调入仓库
            /// </summary>
            public string KTypeCode2 { get; set; }
            /// <summary>
            /// 调入仓库
            /// </summary>
            public string KTypeName2 { get; set; }
            /// <summary>
            /// 部门(盘点单为空)
            /// </summary>
            public string DTypeID { get; set; }
            /// <summary>
            /// 部门(盘点单为空)
            /// </summary>
            public string DTypeCode { get; set; }
            /// <summary>
            /// 部门(盘点单为空)
            /// </summary>
            public string DTypeName { get; set; }
            /// <summary>
            /// 职员(盘点单为空)
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 职员(盘点单为空)
            /// </summary>
            public string ETypeCode { get; set; }
            /// <summary>
            /// 职员(盘点单为空)
            /// </summary>
            public string ETypeName { get; set; }
            /// <summary>
            /// 制单人ID
            /// </summary>
            public string UserID { get; set; }
            /// <summary>
            /// 制单人code
            /// </summary>
            public string UserCode { get; set; }
            /// <summary>
            /// 制单人Name
            /// </summary>
            public string UserName { get; set; }

            /// <summary>
            /// 数量
            /// </summary>
            public string BillQty { get; set; }
            /// <summary>
            /// 金额
            /// </summary>
            public string BillTotal { get; set; }

            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }
            /// <summary>
            /// 说明
            /// </summary>
            public string Explain { get; set; }
            /// <summary>
            /// 单据状态
            /// </summary>
            public string BillState { get; set; }
        }

        #endregion

        #region =====获取盘点单明细=====
        /// <summary>
        /// One line of a bill, filled column by column from the detail DataTable. Every value is
        /// the row's text, with database nulls as empty strings.
        /// </summary>
        public class GetCheckBillDetailData
        {
            /// <summary>
            /// 单据主表ID
            /// </summary>
            public string BillNumberID { set; get; }
            /// <summary>
            /// 单据详细类别
            /// </summary>
            public string DetailType { set; get; }
            /// <summary>
            /// 单据排序
            /// </summary>
            public string DlyOrder { set; get; }
            /// <summary>
            /// 商品类型ID
            /// </summary>
            public string PTypeID { set; get; }
            /// <summary>
            /// 仓库ID
            /// </summary>
            public string KTypeID { set; get; }
            /// <summary>
            /// 辅助仓库ID
            /// </summary>
            public string KTypeID2 { set; get; }
            /// <summary>
            /// 资金来源使用情况
            /// </summary>
            public string UsedType { set; get; }
            /// <summary>
            /// 商品单位
            /// </summary>
            public string UnitID_ { set; get; }
            /// <summary>
            /// 数量
            /// </summary>
            public string UnitNum { set; get; }
            /// <summary>
            /// 商品单位比率
            /// </summary>
            public string UnitRate { set; get; }
            /// <summary>
            /// 商品单位Name名称
            /// </summary>
            public string UnitName { set; get; }

            /// <summary>
            /// Qty数量
            /// </summary>
            public string UnitQty { set; get; }
            /// <summary>
            /// 颜色
            /// </summary>
            public string ColorID { set; get; }
            /// <summary>
            /// ColorName颜色名称
            /// </summary>
            public string ColorName { set; get; }
            /// <summary>
            /// 尺码
            /// </summary>
            public string SizeID { set; get; }
            /// <summary>
            /// SizeName尺码名称
            /// </summary>
            public string SizeName { set; get; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { set; get; }
        }
        #endregion

        #region 获取盘点单列表
        /// <summary>
        /// 获取盘点单列表
        /// </summary>
        /// <returns></returns>
        public List<GetCheckBillListData> GetCheckBillList(GetCheckBillList json)
        {
            // EditionName selects the implementation that runs the query; the fields rewritten
            // below do not affect this choice.
            BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // Turns a comma-separated ID list into a quoted list. Single quotes are doubled first,
            // then each comma becomes ',' and the whole is wrapped in quotes: "A,B" becomes
            // 'A','B', and "O'K" becomes 'O''K'. The doubling must come first, or the quotes added
            // around the commas would be doubled too. A null or empty value becomes "".
            json.STypeID_ = string.IsNullOrEmpty(json.STypeID_) ? "" : "'" + json.STypeID_.Replace("'", "''").Replace(",", "','") + "'";
            // Same rewrite for the store filter, and next for the receiving-store filter. The
            // request object is changed in place, so after this call these fields no longer hold
            // what the caller sent.
            json.KTypeID_ = string.IsNullOrEmpty(json.KTypeID_) ? "" : "'" + json.KTypeID_.Replace("'", "''").Replace(",", "','") + "'";
            json.KTypeID2_ = string.IsNullOrEmpty(json.KTypeID2_) ? "" : "'" + json.KTypeID2_.Replace("'", "''").Replace(",", "','") + "'";
            // BillType is overwritten with the value ConverToGraspBillID gives for it and DbName,
            // so the query sees the converted value rather than the caller's.
            json.BillType = Billtype.ConverToGraspBillID(json.BillType, json.DbName);
            DataTable dt = phone.GetCheckBillList(json);
            List<GetCheckBillListData> returnList = new List<GetCheckBillListData>();
            // One output item per row; an empty table gives an empty list rather than null.
            foreach (DataRow dr in dt.Rows)
            {
                // BillType here is what Billtype.GetBillType gives for the edition and the raw
                // BillTypeID, which is kept separately in BillTypeID.
                GetCheckBillListData listOne = new GetCheckBillListData
                {
                    BillNumberID = dr["BillNumberID"].ToString(),
                    BillType = Billtype.GetBillType(json.EditionName, dr["BillTypeID"].ToString()),
                    BillTypeID = dr["BillTypeID"].ToString(),
                    BillCode = dr["BillCode"].ToString(),
                    BillDate = dr["BillDate"].ToString(),
                    ArriveDate = dr["ArriveDate"].ToString(),
                    STypeID = dr["STypeID"].ToString(),
                    STypeCode = dr["STypeCode"].ToString(),
                    STypeName = dr["STypeName"].ToString(),
                    BTypeID = dr["BTypeID"].ToString(),
                    BTypeCode = dr["BTypeCode"].ToString(),
                    BTypeName = dr["BTypeName"].ToString(),
                    KTypeCode = dr["KTypeCode"].ToString(),
                    KTypeID = dr["KTypeID"].ToString(),
                    KTypeName = dr["KTypeName"].ToString(),
                    KTypeID2 = dr["KTypeID2"].ToString(),
                    KTypeCode2 = dr["KTypeCode2"].ToString(),
                    KTypeName2 = dr["KTypeName2"].ToString(),
                    DTypeID = dr["DTypeID"].ToString(),
                    DTypeCode = dr["DTypeCode"].ToString(),
                    DTypeName = dr["DTypeName"].ToString(),
                    ETypeID = dr["ETypeID"].ToString(),
                    ETypeCode = dr["ETypeCode"].ToString(),
                    ETypeName = dr["ETypeName"].ToString(),
                    UserID = dr["UserID"].ToString(),
                    UserCode = dr["UserCode"].ToString(),
                    UserName = dr["UserName"].ToString(),
                    BillQty = dr["BillQty"].ToString(),
                    BillTotal = dr["BillTotal"].ToString(),
                    Comment = dr["Comment"].ToString(),
                    Explain = dr["Explain"].ToString(),
                    BillState = dr["BillState"].ToString()
                };
                returnList.Add(listOne);
            }
            return returnList;
        }
        #endregion

        #region 获取盘点单明细
        /// <summary>
        /// 获取盘点单明细
        /// </summary>
        /// <returns></returns>
        public List<GetCheckBillDetailData> GetCheckBillDetail(GetCheckBillDetail json)
        {
            BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // Unlike GetCheckBillList, this method writes the converted ID into BillTypeID and
            // leaves BillType as sent.
            json.BillTypeID = Billtype.ConverToGraspBillID(json.BillType, json.DbName);
            DataTable dt = phone.GetCheckBillDetail(json);
            List<GetCheckBillDetailData> returnList = new List<GetCheckBillDetailData>();
            // Every listed column must exist in the table, or the indexer throws; there is no
            // catch here to turn that into a response.
            foreach (DataRow dr in dt.Rows)
            {
                GetCheckBillDetailData listOne = new GetCheckBillDetailData
                {
                    BillNumberID = dr["BillNumberID"].ToString(),
                    DetailType = dr["DetailType"].ToString(),
                    DlyOrder = dr["DlyOrder"].ToString(),
                    PTypeID = dr["PTypeID"].ToString(),
                    KTypeID = dr["KTypeID"].ToString(),
                    KTypeID2 = dr["KTypeID2"].ToString(),
                    UsedType = dr["UsedType"].ToString(),
                    UnitID_ = dr["UnitID_"].ToString(),
                    UnitNum = dr["UnitNum"].ToString(),
                    UnitRate = dr["UnitRate"].ToString(),
                    UnitName = dr["UnitName"].ToString(),
                    UnitQty = dr["UnitQty"].ToString(),
                    ColorID = dr["ColorID"].ToString(),
                    ColorName = dr["ColorName"].ToString(),
                    SizeID = dr["SizeID"].ToString(),
                    SizeName = dr["SizeName"].ToString(),
                    Comment = dr["Comment"].ToString()
                };
                returnList.Add(listOne);
            }
            return returnList;
        }
        #endregion

        /// <summary>
        /// 获取单据下载状态
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public List<Model.JsonClass.ReturnList> GetCheckDownLoadState(Model.JsonClass.GetCheckDownLoadState json)
        {
            BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // The interface reports the state as a single boolean. The list built below always
            // holds exactly one ReturnList made from it.
            bool x = phone.GetCheckDownLoadState(json);
            List<Model.JsonClass.ReturnList> returnList = new List<Model.JsonClass.ReturnList>();
            if (x == true)
            {
                // True maps to Success "1" with an empty Detail and MsgType.
                returnList.Add(new Model.JsonClass.ReturnList
                {
                    Detail = "",
                    MsgType = "",
                    Success = "1"
                });
            }
            else
            {
                // False maps to Success "0" with a failure text in Detail; MsgType stays empty in
                // both cases.
                returnList.Add(new Model.JsonClass.ReturnList
                {
                    Detail = "保存失败！",
                    MsgType = "",
                    Success = "0"
                });
            }
            // Always a one-element list, never empty or null.
            return returnList;
        }
    }
}
