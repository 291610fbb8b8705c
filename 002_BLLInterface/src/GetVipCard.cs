/*
 * Serves member-card requests from the phone interface. Each public method asks
 * PhoneInterfaceManger for the data interface that matches the caller's EditionName, calls the
 * matching query or update on it, and reshapes the returned DataTable rows into the nested model
 * classes or a ResponseJson. The consumption, grouped-consumption and birthday lists share the
 * same page-number slicing over the full result, and the two consumption queries compute their
 * totals across the whole table, not just the page. GetList, GetVipStoredCard and
 * GetVipCardConsumeReport turn exceptions into fields of the returned ResponseJson, and
 * GetGetBillCodeFromGrasp turns a failed fetch into an empty list. The remaining methods let
 * exceptions from the interface propagate, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model.JsonClass;
using DBUtility.PhoneInterface;
using DBUtility;

namespace BLL.Interface
{
    /// <summary>
    /// 描述：手机接口处理类
    /// </summary>
    public class GetVipCard
    {
        /// <summary>
        /// Flat, all-string view of one card row, built by GetList. Every property is copied with
        /// ToString from the DataTable column of the same name, so a database null becomes an empty
        /// string rather than null.
        /// </summary>
        public class VipCard
        {
            /// <summary>
            /// 会员卡类型ID
            /// </summary>
            public string CardTypeID { get; set; }

            /// <summary>
            /// 会员卡类型名称
            /// </summary>
            public string CardTypeName { get; set; }

            /// <summary>
            /// 会员卡类型编码
            /// </summary>
            public string CardType { get; set; }

            /// <summary>
            /// 价格类型
            /// </summary>
            public string PriceType { get; set; }

            /// <summary>
            /// 折扣类型
            /// </summary>
            public string DiscountType { get; set; }

            /// <summary>
            /// 折扣
            /// </summary>
            public string Discount { get; set; }

            /// <summary>
            /// 折扣模式
            /// </summary>
            public string DiscountMode { get; set; }

            /// <summary>
            /// 是否允许储值
            /// </summary>
            public string AllowStored { get; set; }

            /// <summary>
            /// 会员卡号
            /// </summary>
            public string CardID { get; set; }

            /// <summary>
            /// 会员卡号
            /// </summary>
            public string CardNo { get; set; }

            /// <summary>
            /// 商家ID
            /// </summary>
            public string STypeID_ { get; set; }

            /// <summary>
            /// 商家
            /// </summary>
            public string STypeName { get; set; }

            /// <summary>
            /// 会员姓名
            /// </summary>
            public string HolderName { get; set; }

            /// <summary>
            /// 累计消费金额
            /// </summary>
            public string SumTotal { get; set; }

            /// <summary>
            /// 累计消费积分
            /// </summary>
            public string SumIntegral { get; set; }

            /// <summary>
            /// 储值余额
            /// </summary>
            public string StoredTotal { get; set; }

            /// <summary>
            /// 可用积分
            /// </summary>
            public string Integral { get; set; }

            /// <summary>
            /// 登记日期
            /// </summary>
            public string MakeDate { get; set; }

            /// <summary>
            /// 到期日期
            /// </summary>
            public string ValidDate { get; set; }

            /// <summary>
            /// 手机号码
            /// </summary>
            public string HolderTel { get; set; }

            /// <summary>
            /// 生日
            /// </summary>
            public string Birthday { get; set; }

            /// <summary>
            /// 状态
            /// </summary>
            public string State { get; set; }

            /// <summary>
            /// 状态名
            /// </summary>
            public string StateName { get; set; }

            /// <summary>
            /// Deleted
            /// </summary>
            public string Deleted { get; set; }

            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }
        }

        /// <summary>
        /// 获取会员卡信息
        /// </summary>
        /// <param name="json"></param>
        /// <returns>ResponseJson</returns>
        public ResponseJson GetList(GetVipCardRootObject json)
        {
            // Created before the try so the catch can still fill it in; this method therefore
            // always returns a ResponseJson and never throws.
            ResponseJson responseJson = new ResponseJson();
            try
            {
                // Rows are collected here and only assigned to ResData after every row has
                // converted, so a failure partway through never leaves a partial list in the
                // response.
                List<VipCard> getVipCardRoot = new List<VipCard>();

                // EditionName chooses which BasePhoneInterface implementation serves the request;
                // every method in this class starts with the same lookup.
                BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                // The whole request object is handed to the interface; this method only reshapes
                // the rows that come back.
                DataTable table = jk.GetVipCard(json);


                // An empty table yields an empty list and still counts as success. A null table,
                // or one lacking any of the 25 columns read below, throws on first use and ends in
                // the catch.
                foreach (DataRow getVipCard in table.Rows)
                {
                    // Dates and amounts are passed through as their ToString text, so their format
                    // follows the column type and the current culture rather than a fixed layout.
                    VipCard vipCardNew = new VipCard { AllowStored = getVipCard["AllowStored"].ToString(), Birthday = getVipCard["Birthday"].ToString(), CardID = getVipCard["CardID"].ToString(), CardNo = getVipCard["CardNo"].ToString(), CardType = getVipCard["CardType"].ToString(), CardTypeID = getVipCard["CardTypeID"].ToString(), CardTypeName = getVipCard["CardTypeName"].ToString(), Comment = getVipCard["Comment"].ToString(), Deleted = getVipCard["Deleted"].ToString(), Discount = getVipCard["Discount"].ToString(), DiscountMode = getVipCard["DiscountMode"].ToString(), DiscountType = getVipCard["DiscountType"].ToString(), HolderName = getVipCard["HolderName"].ToString(), HolderTel = getVipCard["HolderTel"].ToString(), Integral = getVipCard["Integral"].ToString(), MakeDate = getVipCard["MakeDate"].ToString(), PriceType = getVipCard["PriceType"].ToString(), State = getVipCard["State"].ToString(), StateName = getVipCard["StateName"].ToString(), StoredTotal = getVipCard["StoredTotal"].ToString(), STypeID_ = getVipCard["STypeID_"].ToString(), STypeName = getVipCard["STypeName"].ToString(), SumIntegral = getVipCard["SumIntegral"].ToString(), SumTotal = getVipCard["SumTotal"].ToString(), ValidDate = getVipCard["ValidDate"].ToString() };
                    getVipCardRoot.Add(vipCardNew);
                }
                responseJson.ResData = getVipCardRoot;
                // Success is set to "1" only on this path; the catch path returns without
                // assigning Success or ResData.
                responseJson.Success = "1";
            }
            catch (Exception ex)
            {
                // Only the exception text is recorded, in MsgType; Detail is not filled on this
                // path, unlike in GetVipStoredCard.
                responseJson.MsgType = ex.Message;
            }
            return responseJson;
        }


        /// <summary>
        /// 会员卡储值
        /// </summary>
        /// <param name="CardNO"></param>
        /// <param name="ETypeID_"></param>
        /// <param name="STypeID_"></param>
        /// <param name="PayAtypeID_"></param>
        /// <param name="PayMoney"></param>
        /// <param name="Preferential"></param>
        /// <param name="Comment"></param>
        /// <param name="LoginID"></param>
        public string VipCardRecharge(string DbName, string EditionName, string CardNO, string ETypeID_, string STypeID_, string PayAtypeID_, string PayMoney, string Preferential, string Comment, string LoginID, string BillCode)
        {
            BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // No checks are made here on the amount, the preferential value or the bill code; the
            // selected interface performs the recharge, and its result string is returned
            // unchanged. Exceptions from it reach the caller.
            return jk.VipCardRecharge(DbName, CardNO, ETypeID_, STypeID_, PayAtypeID_, PayMoney, Preferential, Comment, LoginID, BillCode);
        }

        /// <summary>
        /// 会员卡储值记录
        /// </summary>
        public class GetVipCardRechargeModel
        {

            /// <summary>
            /// 会员卡号
            /// </summary>
            public string cardno { get; set; }

            /// <summary>
            /// 会员卡类别
            /// </summary>
            public string CardType { get; set; }

            /// <summary>
            /// 充值金额
            /// </summary>
            public string cztotal { get; set; }

            /// <summary>
            /// 实收金额
            /// </summary>
            public string total { get; set; }

            /// <summary>
            /// 备注
            /// </summary>
            public string comment { get; set; }

            /// <summary>
            /// 单据类型
            /// </summary>
            public string billname { get; set; }

            /// <summary>
            /// 单据时间
            /// </summary>
            public string billdate { get; set; }

        }
        /// <summary>
        /// Lists recharge records for one card. Unlike the consumption queries, no paging is
        /// applied here: CountNub is passed to the interface as is, and the list holds every row
        /// that comes back.
        /// </summary>
        public List<GetVipCardRechargeModel> GetVipCardRecharge(string DbName, string EditionName, string VipCardCode, string LoginId, string StartDate, string EndDate, string CountNub)
        {
            List<GetVipCardRechargeModel> GetVipCardRechargeList = new List<GetVipCardRechargeModel>();

            BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The result is read through the column names TYpeName, Data and FillMoney, which map
            // to CardType, billdate and cztotal below. DataRow column lookup falls back to a
            // case-insensitive match, so TYpeName still matches a column spelled differently in
            // case.
            DataTable table = jk.GetVipCardRecharge(DbName, VipCardCode, LoginId, StartDate, EndDate, CountNub);

            // Every returned row is converted, and an empty table gives an empty list. Nothing
            // here catches errors, so a missing column throws out of the method.
            foreach (DataRow model in table.Rows)
            {
                // FillMoney becomes cztotal and total is copied separately, so each record keeps
                // both the recharged amount and the amount actually received.
                GetVipCardRechargeModel storeroomSheetDetailNewObject = new GetVipCardRechargeModel
                {
                    cardno = model["CardNo"].ToString(),
                    CardType = model["TYpeName"].ToString(),
                    billdate = model["Data"].ToString(),
                    cztotal = model["FillMoney"].ToString(),
                    total = model["total"].ToString(),
                    comment = model["Comment"].ToString(),
                };
                GetVipCardRechargeList.Add(storeroomSheetDetailNewObject);
            }
            return GetVipCardRechargeList;
        }

        /// <summary>
        /// 主表消费model
        /// </summary>
        public class SumGetVipCardConsumptionModel
        {
            /// <summary>
            /// 消费总金额
            /// </summary>
            public string SumConsumeTotal { get; set; }

            /// <summary>
            /// 充值总金额
            /// </summary>
            public string SumCZTotal { get; set; }

            /// <summary>
            /// 表身电子单据
            /// </summary>
            public List<GetVipCardConsumptionModel> BodyList { get; set; }

        }

        /// <summary>
        /// 会员卡消费查询
        /// </summary>
        public class GetVipCardConsumptionModel
        {
            /// <summary>
            /// 单据ID
            /// </summary>
            public string BillID { get; set; }
            /// <summary>
            /// 会员卡类型
            /// </summary>
            public string BillType { get; set; }

            /// <summary>
            /// 会员卡号
            /// </summary>
            public string cardno { get; set; }

            /// <summary>
            /// 会员卡类别
            /// </summary>
            public string CardType { get; set; }

            /// <summary>
            /// 单据时间
            /// </summary>
            public string billdate { get; set; }

            /// <summary>
            /// 单据类型
            /// </summary>
            public string billname { get; set; }

            /// <summary>
            /// 单据编号
            /// </summary>
            public string billcode { get; set; }

            /// <summary>
            /// 商品数量
            /// </summary>
            public string qty { get; set; }

            /// <summary>
            /// 商品金额
            /// </summary>
            public string total { get; set; }

            /// <summary>
            /// 备注
            /// </summary>
            public string comment { get; set; }

            /// <summary>
            /// 会员姓名
            /// </summary>
            public string VipCardName { get; set; }

            /// <summary>
            /// 消费金额
            /// </summary>
            public string CZTotal { get; set; }

            /// <summary>
            /// 累计消费金额
            /// </summary>
            public string SumTotal { get; set; }

            /// <summary>
            /// 卡类型
            /// </summary>
            public string CardTypeName { get; set; }
        }
        /// <summary>
        /// 会员卡消费查询
        /// </summary>
        /// <param name="DbName">账套名称</param>
        /// <param name="EditionName">机构名</param>
        /// <param name="VipCardCode">会员卡号</param>
        /// <param name="LoginId">登录员Id</param>
        /// <param name="StartDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <param name="CardType">会员类型</param>
        /// <param name="VipCardName">会员名称</param>
        /// <param name="VipCardPhone">会员电话</param>
        /// <param name="CountNub">页码</param>
        public List<SumGetVipCardConsumptionModel> GetVipCardConsumption(string DbName, string EditionName, string VipCardCode, string LoginId, string StartDate, string EndDate, string CardType, string VipCardName, string VipCardPhone, string CountNub)
        {
            // The result is one summary object that wraps the page of detail rows, returned inside
            // a single-element list. It is created up front so the early empty-page return below
            // can reuse it.
            List<SumGetVipCardConsumptionModel> sumGetVipCardConsumptionList = new List<SumGetVipCardConsumptionModel>();
            SumGetVipCardConsumptionModel sumGetVipCardConsumption = new SumGetVipCardConsumptionModel();
            List<GetVipCardConsumptionModel> GetVipCardConsumptionList = new List<GetVipCardConsumptionModel>();

            BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The raw consumption table passes through Billtype.GetBillTypeName before use; the
            // BillTypeName column read below for BillType comes from the table that call returns.
            DataTable table =Billtype.GetBillTypeName(EditionName,jk.GetVipCardConsumption(DbName, VipCardCode, LoginId, StartDate, EndDate, CardType, VipCardName, VipCardPhone));
            // Any of six columns the query did not return is added, so the row lookups below read
            // empty values instead of throwing. Columns.Contains ignores case, so the check for
            // CardTypename also matches an existing CardTypeName column.
            if (!table.Columns.Contains("VipCardName"))//会员名称
            {
                table.Columns.Add("VipCardName", typeof(string));
            }
            if (!table.Columns.Contains("CZTotal"))//消费金额
            {
                // CZTotal is added as decimal, not string, because it is summed with Compute
                // further down, and Sum cannot aggregate a string column.
                table.Columns.Add("CZTotal", typeof(decimal));
            }
            if (!table.Columns.Contains("SumTotal"))//累计消费金额
            {
                table.Columns.Add("SumTotal", typeof(string));
            }
            if (!table.Columns.Contains("CardTypename"))//卡类型
            {
                table.Columns.Add("CardTypename", typeof(string));
            }
            if (!table.Columns.Contains("BillID"))//单据ID
            {
                table.Columns.Add("BillID", typeof(string));
            }
            if (!table.Columns.Contains("BillType"))//单据类型
            {
                table.Columns.Add("BillType", typeof(string));
            }
            // i is the total number of rows in the full result; the page window below is clamped
            // against it.
            int i = table.Rows.Count;
            int firstIndex;
            int secondIndex;
            try
            {
                // A null, non-numeric or out-of-range CountNub throws here, and the catch below
                // then falls back to returning every row.
                int showPageNumber = Int32.Parse(CountNub);
                // Page 1 runs from index 0 up to but not including 18, so it shows 18 rows.
                if (showPageNumber == 1)
                {
                    firstIndex = 0;
                    secondIndex = 18;
                }
                else
                {
                    // Later pages take 20 rows starting two before a multiple of 20. Page 2 gives
                    // 18 to 38 and page 3 gives 38 to 58, so they follow page 1 without gap or
                    // overlap.
                    firstIndex = 20 * (showPageNumber - 1) - 1 - 1;
                    secondIndex = 20 * showPageNumber - 1 - 1;
                }
                // A start beyond the row count returns an empty body with no totals filled in. For
                // example, 25 rows on page 3 gives a firstIndex of 38, which is past 25. A start
                // exactly equal to the count falls through, runs no loop iterations and still
                // computes the totals.
                if (firstIndex > i)
                {
                    sumGetVipCardConsumption.BodyList = new List<GetVipCardConsumptionModel>();
                    sumGetVipCardConsumptionList.Add(sumGetVipCardConsumption);
                    return sumGetVipCardConsumptionList;
                }
                else if (secondIndex > i)
                {
                    // The last page is clamped to the row count. With 25 rows, page 2 runs from 18
                    // to 25 and shows 7 rows.
                    secondIndex = i;
                }
            }
            catch
            {
                // This fallback runs when CountNub cannot be parsed; the body then holds the whole
                // table.
                firstIndex = 0;
                secondIndex = table.Rows.Count;
            }

            // Only rows in the half-open window are read. Each value becomes text, so nulls,
            // including those in the columns added above, become empty strings.
            for (int a = firstIndex; a < secondIndex; a++)
            {
                GetVipCardConsumptionModel GetVipCardConsumptionNewObject = new GetVipCardConsumptionModel
                {
                    BillID = table.Rows[a]["BillID"].ToString(),
                    BillType = table.Rows[a]["BillTypeName"].ToString(),
                    cardno = table.Rows[a]["cardno"].ToString(),
                    CardType = table.Rows[a]["cardType"].ToString(),
                    billdate = table.Rows[a]["billDate"].ToString(),
                    billname = table.Rows[a]["billName"].ToString(),
                    billcode = table.Rows[a]["billCode"].ToString(),
                    CardTypeName=table.Rows[a]["CardTypename"].ToString(),
                    qty = table.Rows[a]["qty"].ToString(),
                    total = table.Rows[a]["total"].ToString(),
                    VipCardName =table.Rows[a]["VipCardName"].ToString(),
                    CZTotal = table.Rows[a]["CZTotal"].ToString(),
                    SumTotal = table.Rows[a]["SumTotal"].ToString(),
                    comment = table.Rows[a]["comment"].ToString(),
                };

                GetVipCardConsumptionList.Add(GetVipCardConsumptionNewObject);
            }
            if (table.Rows.Count > 0)
            {
                // The consumed total is read from the first row's SumTotal of the full table,
                // whichever page is shown; it is "0" when there are no rows.
                sumGetVipCardConsumption.SumConsumeTotal = table.Rows[0]["SumTotal"].ToString();
            }
            else
            {
                sumGetVipCardConsumption.SumConsumeTotal = "0";
            }
            // The charged total sums CZTotal over all rows, not just the page. When there are no
            // non-null values, Compute returns DBNull and the text is empty.
            sumGetVipCardConsumption.SumCZTotal = table.Compute("sum(CZTotal)", "true").ToString();
            sumGetVipCardConsumption.BodyList = GetVipCardConsumptionList;
            sumGetVipCardConsumptionList.Add(sumGetVipCardConsumption);
            return sumGetVipCardConsumptionList;
        }


        /// <summary>
        /// 根据生日查询会员卡
        /// </summary>
        public class GetVipCardBirthdayModel
        {
            /// <summary>
            /// 会员卡号
            /// </summary>
            public string VipCardCode { get; set; }

            /// <summary>
            /// 会员发卡日期
            /// </summary>
            public string CardActivateDate { get; set; }

            /// <summary>
            /// 会员名字
            /// </summary>
            public string VipCardName { get; set; }

            /// <summary>
            /// 会员手机
            /// </summary>
            public string VipCardPhone { get; set; }

            /// <summary>
            /// 卡类型
            /// </summary>
            public string CardType { get; set; }

            /// <summary>
            /// 卡状态
            /// </summary>
            public string CardState { get; set; }

            /// <summary>
            /// 卡状态中文
            /// </summary>
            public string CardStateName { get; set; }

            /// <summary>
            /// 会员卡地址
            /// </summary>
            public string CardholderAddress { get; set; }

            /// <summary>
            /// 会员身份证ID
            /// </summary>
            public string CardholderID { get; set; }

            /// <summary>
            /// 会员生日
            /// </summary>
            public string Birthday { get; set; }

            /// <summary>
            /// 会员单位
            /// </summary>
            public string CardholderOrganization { get; set; }

        }

        /// <summary>
        /// 生日会员卡查询
        /// </summary>
        /// <param name="DbName">账套代码</param>
        /// <param name="EditionName">机构名</param>
        /// <param name="BeginDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="CountNub">页码</param>
        public List<GetVipCardBirthdayModel> GetVipCardBirthday(string DbName, string EditionName, string STypeID_, string BeginDate, string EndDate, string CountNub)
        {
            List<GetVipCardBirthdayModel> getVipCardBirthdayList = new List<GetVipCardBirthdayModel>();

            BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The interface receives STypeID_ and the date range only; CountNub is used solely for
            // the paging below.
            DataTable table = jk.GetVipCardBirthday(DbName, STypeID_, BeginDate, EndDate);
            // The window is the same as in GetVipCardConsumption: 18 rows on page 1, then 20 per
            // page starting at row 18. A start past the end returns an empty list, and an
            // unparseable page number returns all rows.
            int i = table.Rows.Count;
            int firstIndex;
            int secondIndex;
            try
            {
                int showPageNumber = Int32.Parse(CountNub);
                if (showPageNumber == 1)
                {
                    firstIndex = 0;
                    secondIndex = 18;
                }
                else
                {
                    firstIndex = 20 * (showPageNumber - 1) - 1 - 1;
                    secondIndex = 20 * showPageNumber - 1 - 1;
                }
                if (firstIndex > i)
                {
                    return getVipCardBirthdayList;
                }
                else if (secondIndex > i)
                {
                    secondIndex = i;
                }
            }
            catch
            {
                firstIndex = 0;
                secondIndex = table.Rows.Count;
            }
            // Columns are added here, after paging. Of them, only VipCardName is read below, and
            // adding it keeps that lookup from throwing when the query omits it.
            if (!table.Columns.Contains("VipCardName"))//会员名称
            {
                table.Columns.Add("VipCardName", typeof(string));
            }
            if (!table.Columns.Contains("CZTotal"))//消费金额
            {
                table.Columns.Add("CZTotal", typeof(string));
            }
            if (!table.Columns.Contains("SumTotal"))//累计消费金额
            {
                table.Columns.Add("SumTotal", typeof(string));
            }
            // The name is declared outside the loop. A CardState other than 0 to 3 therefore keeps
            // the previous row's name, or the empty string before any row has matched.
            string CardStateName = "";
            for (int a = firstIndex; a < secondIndex; a++)
            {
                // State codes map to names: 0 disabled, 1 enabled, 2 reported lost, 3 voided.
                if (table.Rows[a]["CardState"].ToString() == "0")
                {
                    CardStateName = "停用";
                }
                else if (table.Rows[a]["CardState"].ToString() == "1")
                {
                    CardStateName = "启用";
                }
                else if (table.Rows[a]["CardState"].ToString() == "2")
                {
                    CardStateName = "挂失";
                }
                else if (table.Rows[a]["CardState"].ToString() == "3")
                {
                    CardStateName = "作废";
                }
                // CardState keeps the raw code, while CardStateName carries the text chosen above.
                GetVipCardBirthdayModel GetVipCardBirthdayNewObject = new GetVipCardBirthdayModel
                {
                    VipCardCode = table.Rows[a]["VipCardCode"].ToString(),
                    CardActivateDate = table.Rows[a]["CardActivateDate"].ToString(),
                    VipCardName = table.Rows[a]["VipCardName"].ToString(),
                    VipCardPhone = table.Rows[a]["VipCardPhone"].ToString(),
                    CardType = table.Rows[a]["CardType"].ToString(),
                    CardState = table.Rows[a]["CardState"].ToString(),
                    CardholderAddress = table.Rows[a]["CardholderAddress"].ToString(),
                    CardholderID = table.Rows[a]["CardholderID"].ToString(),
                    Birthday = table.Rows[a]["Birthday"].ToString(),
                    CardStateName=CardStateName,
                    CardholderOrganization = table.Rows[a]["CardholderOrganization"].ToString(),
                };

                getVipCardBirthdayList.Add(GetVipCardBirthdayNewObject);
            }

            return getVipCardBirthdayList;
        }

        /// <summary>
        /// 主表消费model
        /// </summary>
        public class SumGetFZVipCardConsumptionModel
        {
            /// <summary>
            /// 消费总数量
            /// </summary>
            public string SumConsumeTotal { get; set; }

            /// <summary>
            /// 消费总金额
            /// </summary>
            public string SumCZTotal { get; set; }

            /// <summary>
            /// 表身电子单据
            /// </summary>
            public List<GetFZVipCardConsumptionModel> BodyList { get; set; }

        }

        /// <summary>
        /// 分组会员消费model
        /// </summary>
        public class GetFZVipCardConsumptionModel
        {
            /// <summary>
            /// 单据ID
            /// </summary>
            public string BillID { get; set; }
            /// <summary>
            /// 单据类型
            /// </summary>
            public string BillType { get; set; }

            /// <summary>
            /// 单据日期
            /// </summary>
            public string BillDate { get; set; }

            /// <summary>
            /// 会员卡号
            /// </summary>
            public string VipCardCode { get; set; }

            /// <summary>
            /// 会员名称
            /// </summary>
            public string CardHolder { get; set; }

            /// <summary>
            /// 商品代码ID
            /// </summary>
            public string PTypeID_ { get; set; }
            /// <summary>
            /// 商品代码
            /// </summary>
            public string PTypeCode { get; set; }

            /// <summary>
            /// 商品名称
            /// </summary>
            public string PTypeName { get; set; }

            /// <summary>
            /// 单位
            /// </summary>
            public string Unit { get; set; }

            /// <summary>
            /// 颜色代码
            /// </summary>
            public string ColorID { get; set; }

            /// <summary>
            /// 颜色名称
            /// </summary>
            public string ColorName { get; set; }

            /// <summary>
            /// 尺码代码
            /// </summary>
            public string SizeID { get; set; }


            /// <summary>
            /// 尺码
            /// </summary>
            public string SizeName { get; set; }

            /// <summary>
            /// 数量
            /// </summary>
            public string Qty { get; set; }

            /// <summary>
            /// 价格
            /// </summary>
            public string Price { get; set; }

            /// <summary>
            /// 金额
            /// </summary>
            public string Total { get; set; }

        }

        /// <summary>
        /// 分组会员卡消费查询
        /// </summary>
        /// <param name="back">查询条件</param>
        public List<SumGetFZVipCardConsumptionModel> GetFZVipCardConsumptionDetail(VipCardFZConsumptionObject back)
        {
            List<SumGetFZVipCardConsumptionModel> sumGetFZVipCardConsumptionList = new List<SumGetFZVipCardConsumptionModel>();
            SumGetFZVipCardConsumptionModel sumGetVipCardConsumption = new SumGetFZVipCardConsumptionModel();
            List<GetFZVipCardConsumptionModel> GetVipCardConsumptionList = new List<GetFZVipCardConsumptionModel>();

            BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(back.EditionName);
            // The caller's BillType is converted by Billtype.ConverToGraspBillID, using DbName,
            // and the converted value goes to the interface together with the whole request. A
            // failure in either call propagates.
            string billType = Billtype.ConverToGraspBillID(back.BillType, back.DbName);

            DataTable table = jk.GetFZVipCardConsumptionDetail(back, billType);
            // Of the four columns added when missing, only VipCardName is read below, as
            // vipcardname, which matches because column lookup ignores case.
            if (!table.Columns.Contains("VipCardName"))//会员名称
            {
                table.Columns.Add("VipCardName", typeof(string));
            }
            if (!table.Columns.Contains("CZTotal"))//消费金额
            {
                table.Columns.Add("CZTotal", typeof(string));
            }
            if (!table.Columns.Contains("SumTotal"))//累计消费金额
            {
                table.Columns.Add("SumTotal", typeof(string));
            }
            if (!table.Columns.Contains("CardTypename"))//卡类型
            {
                table.Columns.Add("CardTypename", typeof(string));
            }
            int i = table.Rows.Count;
            int firstIndex;
            int secondIndex;
            try
            {
                // CountNub is turned into text before parsing. A null reference or non-numeric
                // text throws here and lands in the catch, which returns all rows.
                int showPageNumber = Int32.Parse(back.CountNub.ToString());
                if (showPageNumber == 1)
                {
                    firstIndex = 0;
                    secondIndex = 18;
                }
                else
                {
                    // This is the same window arithmetic as the other paged queries: page 2 covers
                    // rows 18 to 37.
                    firstIndex = 20 * (showPageNumber - 1) - 1 - 1;
                    secondIndex = 20 * showPageNumber - 1 - 1;
                }
                if (firstIndex > i)
                {
                    sumGetVipCardConsumption.BodyList = new List<GetFZVipCardConsumptionModel>();
                    sumGetFZVipCardConsumptionList.Add(sumGetVipCardConsumption);
                    return sumGetFZVipCardConsumptionList;
                }
                else if (secondIndex > i)
                {
                    secondIndex = i;
                }
            }
            catch
            {
                firstIndex = 0;
                secondIndex = table.Rows.Count;
            }

            // Rows in the window become detail lines. vchcode becomes the bill ID, while typeid,
            // usercode and fullname become the product's id, code and name.
            for (int a = firstIndex; a < secondIndex; a++)
            {
                GetFZVipCardConsumptionModel GetVipCardConsumptionNewObject = new GetFZVipCardConsumptionModel
                {
                    BillID = table.Rows[a]["vchcode"].ToString(),
                    BillType = table.Rows[a]["billname"].ToString(),
                    BillDate = table.Rows[a]["billdate"].ToString(),
                    VipCardCode = table.Rows[a]["cardno"].ToString(),
                    CardHolder = table.Rows[a]["vipcardname"].ToString(),
                    PTypeID_ = table.Rows[a]["typeid"].ToString(),
                    PTypeCode = table.Rows[a]["usercode"].ToString(),
                    PTypeName = table.Rows[a]["fullname"].ToString(),
                    Unit = table.Rows[a]["unit"].ToString(),
                    ColorID = table.Rows[a]["colorid"].ToString(),
                    ColorName = table.Rows[a]["ColorName"].ToString(),
                    SizeID = table.Rows[a]["SizeID"].ToString(),
                    SizeName = table.Rows[a]["SizeName"].ToString(),
                    Qty = table.Rows[a]["qty"].ToString(),
                    Price = table.Rows[a]["Price"].ToString(),
                    Total = table.Rows[a]["Total"].ToString()
                };

                GetVipCardConsumptionList.Add(GetVipCardConsumptionNewObject);
            }
            // The quantity and amount totals cover the whole table, not the page shown; they are
            // empty text when there are no non-null values to sum.
            sumGetVipCardConsumption.SumConsumeTotal = table.Compute("sum(qty)", "true").ToString();
            sumGetVipCardConsumption.SumCZTotal = table.Compute("sum(Total)", "true").ToString();
            sumGetVipCardConsumption.BodyList = GetVipCardConsumptionList;
            sumGetFZVipCardConsumptionList.Add(sumGetVipCardConsumption);
            return sumGetFZVipCardConsumptionList;
        }

        /// <summary>
        /// 获取单据编号对象
        /// </summary>
        public class GetGetBillCode
        {
            /// <summary>
            /// 返回格式类型
            /// </summary>
            public string ReturnType { get; set; }

            /// <summary>
            /// 返回值
            /// </summary>
            public string ReturnValue { get; set; }

            /// <summary>
            /// 提示信息
            /// </summary>
            public string ReturnMsg { get; set; }
        }

        /// <summary>
        /// 获取单据编号
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <param name="LoginID"></param>
        /// <param name="nWork"></param>
        /// <param name="BillType"></param>
        /// <param name="oldBillCode"></param>
        /// <param name="BillDate"></param>
        public List<GetGetBillCode> GetGetBillCodeFromGrasp(string DbName, string EditionName, string LoginID, string nWork, string BillType, string oldBillCode, string BillDate)
        {
            List<GetGetBillCode> ls = new List<GetGetBillCode>();
            BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);

            // BillType is converted to the interface's bill ID before the call. This conversion
            // sits outside the try, so a failure here propagates to the caller.
            string billType = Billtype.ConverToGraspBillID(BillType, DbName);
            // The table starts empty, so if the interface call throws, the loop below runs zero
            // times and an empty list is returned.
            DataTable dt = new DataTable();
            string msg = "";
            try
            {
                // Copy gives this method its own table with the same structure and rows, separate
                // from the one the interface returned.
                dt = jk.GetGetBillCodeFromGrasp(DbName, LoginID, nWork, billType, oldBillCode, BillDate).Copy();
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            // Each row becomes one entry, with column 0 read as the return type and column 1 as
            // the value by position, so the column order coming from the interface matters.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ls.Add(new GetGetBillCode()
                {
                    ReturnType = dt.Rows[i][0].ToString(),
                    ReturnValue = dt.Rows[i][1].ToString(),
                    ReturnMsg = msg

                });
            }
            return ls;
        }

        /// <summary>
        /// 会员卡储值卡信息返回model
        /// </summary>
        public class VipStoredCard
        {
            /// <summary>
            /// 会员卡ID
            /// </summary>
            public string CardID { get; set; }
            /// <summary>
            /// 会员卡号
            /// </summary>
            public string CardNo { get; set; }

            /// <summary>
            /// 持有人名字
            /// </summary>
            public string HolderName { get; set; }

            /// <summary>
            /// 电话
            /// </summary>
            public string HolderTel { get; set; }

            /// <summary>
            /// 累计消费
            /// </summary>
            public string SumTotal { get; set; }

            /// <summary>
            /// 累计消费积分
            /// </summary>
            public string SumIntegral { get; set; }

            /// <summary>
            /// 可用积分
            /// </summary>
            public string Integral { get; set; }

            /// <summary>
            /// 储值余额
            /// </summary>
            public string StoredTotal { get; set; }

            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }
        }

        /// <summary>
        /// 获取会员卡储值卡信息
        /// </summary>
        /// <param name="json"></param>
        public ResponseJson GetVipStoredCard(ReqJsonGetVipStoredCard json)
        {
            ResponseJson responseJson = new ResponseJson();
            try
            {
                BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataTable tbVipCard = jk.GetVipStoredCard(json);
                // Only the first row is examined. A null or empty table gives the card-not-found
                // message, with Success left unset.
                if (tbVipCard != null && tbVipCard.Rows.Count > 0)
                {
                    // An IsAllowAdd of "0" refuses the card as not being a stored-value card. This
                    // check comes before the password test, so such a card is refused whatever
                    // password was sent.
                    if (tbVipCard.Rows[0]["IsAllowAdd"].ToString() == "0")
                    {
                        responseJson.Detail = "不是储值卡";
                        return responseJson;
                    }
                    // userPass and PassWord are compared as text. The only mismatch that is let
                    // through is a stored PassWord of "||" together with an empty userPass.
                    if (tbVipCard.Rows[0]["userPass"].ToString() != tbVipCard.Rows[0]["PassWord"].ToString())
                    {
                        if (tbVipCard.Rows[0]["PassWord"].ToString() == "||" && tbVipCard.Rows[0]["userPass"].ToString() == "")
                        {

                        }
                        else
                        {
                            responseJson.Detail = "密码错误";
                            return responseJson;
                        }
                    }
                    string ValidDate = tbVipCard.Rows[0]["ValidDate"].ToString();
                    // ValidDate must parse as a date, and an unparseable value throws into the
                    // catch. The comparison is with today's date at midnight, so a card expiring
                    // today still passes.
                    if (Convert.ToDateTime(ValidDate) >= DateTime.Now.Date)
                    {
                        string cardstate = tbVipCard.Rows[0]["StateName"].ToString();
                        // The StateName text itself goes into the message, so a card in any state
                        // other than enabled is refused with "此卡已" followed by that state's name.
                        if (cardstate != "启用")//卡状态判断
                        {
                            responseJson.Detail = "此卡已" + cardstate;
                        }
                        else
                        {
                            VipStoredCard VipStoredCard = new VipStoredCard
                            {
                                CardID = tbVipCard.Rows[0]["CardID"].ToString(),
                                CardNo = tbVipCard.Rows[0]["CardNo"].ToString(),
                                Comment = tbVipCard.Rows[0]["Comment"].ToString(),
                                HolderName = tbVipCard.Rows[0]["HolderName"].ToString(),
                                HolderTel = tbVipCard.Rows[0]["HolderTel"].ToString(),
                                Integral = tbVipCard.Rows[0]["Integral"].ToString(),
                                StoredTotal = tbVipCard.Rows[0]["StoredTotal"].ToString(),
                                SumIntegral = tbVipCard.Rows[0]["SumIntegral"].ToString(),
                                SumTotal = tbVipCard.Rows[0]["SumTotal"].ToString()
                            };
                            responseJson.ResData = VipStoredCard;
                            responseJson.Success = "1";
                            return responseJson;
                        }
                    }
                    else
                    {
                        responseJson.Detail = "此卡已到期";
                    }
                }
                else
                {
                    responseJson.Detail = "查询不到此卡号";
                }
                // Every refusal path either returns here or returned earlier, with Detail set and
                // Success not set.
                return responseJson;
            }
            catch (Exception ex)
            {
                // Any failure, including a bad ValidDate or a missing column, gives the generic
                // query-failed Detail, with the exception text in MsgType.
                responseJson.Detail = "查询失败";
                responseJson.MsgType = ex.Message;
                return responseJson;
            }

        }

        /// <summary>
        /// 通过会员卡号查询会员卡消费报表
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson GetVipCardConsumeReport(ReqJsonGetVipCardConsumeReport json)
        {
            //一页显示50行
            int pageLines = 50;
            ResponseJson responseJson = new ResponseJson();
            try
            {
                BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataTable tbVipReport = jk.GetVipCardConsumeReport(json);
                // This stays a bare object when no rows are found, so ToResJsonObj then receives
                // that placeholder rather than a report.
                object a = new object();
                if (tbVipReport != null && tbVipReport.Rows.Count > 0)
                {
                    List<Object> vipCardConsumeReportList = new List<Object>();
                    int totalPageLines = tbVipReport.Rows.Count;
                    //分页
                    List<DataRow> rowlist = tbVipReport.AsEnumerable().Skip((Convert.ToInt32(json.CountNub) - 1) * pageLines).Take(pageLines).ToList<DataRow>();
                    // Pages are 50 rows and numbered from 1, so page 2 skips 50 and takes rows 50
                    // to 99. A null CountNub converts to 0, and Skip with a negative count skips
                    // nothing, giving page 1's rows; non-numeric text throws into the catch.
                    foreach (DataRow tbVip in rowlist)
                    {
                        vipCardConsumeReportList.Add(new
                        {
                            CardTypeID = tbVip["CardTypeID"].ToString(),
                            CardTypeName = tbVip["CardTypeName"].ToString(),
                            CardID = tbVip["CardID"].ToString(),
                            CardNo = tbVip["CardNo"].ToString(),
                            STypeID = tbVip["STypeID"].ToString(),
                            STypeName = tbVip["STypeName"].ToString(),
                            HolderName = tbVip["HolderName"].ToString(),
                            HolderTel = tbVip["HolderTel"].ToString(),
                            BeforeTotalByStored = Convert.ToDouble(tbVip["BeforeTotalByStored"]).ToString(),
                            SumConsumeTotalByStored = Convert.ToDouble(tbVip["SumConsumeTotalByStored"]).ToString(),
                            PeriodConsumeTotalByStored = Convert.ToDouble(tbVip["PeriodConsumeTotalByStored"]).ToString(),
                            PeriodStoredTotalByStored = Convert.ToDouble(tbVip["PeriodStoredTotalByStored"]).ToString(),
                            StoredTotal = Convert.ToDouble(tbVip["StoredTotal"]).ToString(),
                            SumConsumeTotal = Convert.ToDouble(tbVip["SumConsumeTotal"]).ToString(),
                            PeriodConsumeTotal = Convert.ToDouble(tbVip["PeriodConsumeTotal"]).ToString(),
                            LastConsumeTotal = Convert.ToDouble(tbVip["LastConsumeTotal"]).ToString()
                        });
                    }
                    // The totals are computed over every row of the report, and the current page's
                    // row list is attached alongside them.
                    a = new
                    {
                        BeforeTotalByStored = Convert.ToDouble(tbVipReport.Compute("sum(BeforeTotalByStored)", "true")).ToString(),
                        SumConsumeTotalByStored = Convert.ToDouble(tbVipReport.Compute("sum(SumConsumeTotalByStored)", "true")).ToString(),
                        PeriodConsumeTotalByStored = Convert.ToDouble(tbVipReport.Compute("sum(PeriodConsumeTotalByStored)", "true")).ToString(),
                        PeriodStoredTotalByStored = Convert.ToDouble(tbVipReport.Compute("sum(PeriodStoredTotalByStored)", "true")).ToString(),
                        StoredTotal = Convert.ToDouble(tbVipReport.Compute("sum(StoredTotal)", "true")).ToString(),
                        SumConsumeTotal = Convert.ToDouble(tbVipReport.Compute("sum(SumConsumeTotal)", "true")).ToString(),
                        PeriodConsumeTotal = Convert.ToDouble(tbVipReport.Compute("sum(PeriodConsumeTotal)", "true")).ToString(),
                        LastConsumeTotal = Convert.ToDouble(tbVipReport.Compute("sum(LastConsumeTotal)", "true")).ToString(),
                        VipCardConsumeReportList = vipCardConsumeReportList
                    };

                }
                // ToResJsonObj receives the report object on success and the exception message on
                // failure; both paths then return the same ResponseJson.
                responseJson.ToResJsonObj(a);
            }
            catch (Exception ex)
            {
                responseJson.ToResJsonObj(ex.Message);
            }
            return responseJson;
        }
    }
}
