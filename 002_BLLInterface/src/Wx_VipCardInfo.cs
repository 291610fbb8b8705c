using Model.JsonClass;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    /// <summary>
    /// 会员卡功能
    /// </summary>
    public class Wx_VipCardInfo
    {
        #region 绑定用户会员卡
        /// <summary>
        /// Card shape sent by Wx_GetUserVipCardInfo, filled only from the first row of the backend
        /// table; the integral and stored-value amounts are already normalised through double.
        /// </summary>
        public class ResVipCardInfo
        {
            /// <summary>
            /// 会员卡编号
            /// </summary>
            public string VipCardID { get; set; }
            /// <summary>
            /// 卡号
            /// </summary>
            public string VipCardNo { get; set; }
            /// <summary>
            /// 卡类型名
            /// </summary>
            public string CardTypeName { get; set; }
            /// <summary>
            /// 积分
            /// </summary>
            public string Integral { get; set; }
            /// <summary>
            /// 总积分
            /// </summary>
            public string SumIntegral { get; set; }
            /// <summary>
            /// 已用积分
            /// </summary>
            public string UsedIntegral { get; set; }
            /// <summary>
            /// 储值
            /// </summary>
            public string StoredTotal { get; set; }
            /// <summary>
            /// 充值金额
            /// </summary>
            public string StoredRechargeTotal { get; set; }
            /// <summary>
            /// 赠送金额
            /// </summary>
            public string StoredGiftTotal { get; set; }
            /// <summary>
            /// 消费金额
            /// </summary>
            public string StoredConsumptionTotal { get; set; }
            /// <summary>
            /// 有效期
            /// </summary>
            public string ValidDate { get; set; }
            /// <summary>
            /// State is read from the CardState column, not a State column, while StateName is read
            /// from a column of the same name.
            /// </summary>
            public string State { get; set; }
            public string StateName { get; set; }
            public string StoreID { get; set; }
            public string StoreName { get; set; }
            /// <summary>
            /// Holder fields are copied with DataRow ToString and no reformatting, so a DBNull
            /// column becomes an empty string instead of causing an error.
            /// </summary>
            public string HolderName { get; set; }
            public string HolderTel { get; set; }
            public string Gender { get; set; }
            public string Birthday { get; set; }
            public string Address { get; set; }
            public string EMail { get; set; }
            public string Comment { get; set; }
            
        }
        #endregion

        #region 积分明细
        /// <summary>
        /// One points movement as listed by Wx_GetUserIntegralDetail; StoreID and StoreName are
        /// always sent empty, and ChangeIntegral carries an explicit sign.
        /// </summary>
        public class ResIntegralDetail
        {
            /// <summary>
            /// 发生日期
            /// </summary>
            public string BillDate { get; set; }
            /// <summary>
            /// 单据名
            /// </summary>
            public string BillTitle { get; set; }
            /// <summary>
            /// 门店编号
            /// </summary>
            public string StoreID { get; set; }
            /// <summary>
            /// 门店名
            /// </summary>
            public string StoreName { get; set; }
            /// <summary>
            /// 变动类型
            /// </summary>
            public string ChangeType { get; set; }
            /// <summary>
            /// 变动量
            /// </summary>
            public string ChangeIntegral { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }
        }
        #endregion

        #region 储值明细
        /// <summary>
        /// One stored-value movement as listed by Wx_GetUserStoredDetail; like the points row, its
        /// store fields are always empty and ChangeTotal carries an explicit sign.
        /// </summary>
        public class ResUserStoredDetail
        {
            /// <summary>
            /// 发生日期
            /// </summary>
            public string BillDate { get; set; }
            /// <summary>
            /// 单据名
            /// </summary>
            public string BillTitle { get; set; }
            /// <summary>
            /// 门店编号
            /// </summary>
            public string StoreID { get; set; }
            /// <summary>
            /// 门店名
            /// </summary>
            public string StoreName { get; set; }
            /// <summary>
            /// 变动类型
            /// </summary>
            public string ChangeType { get; set; }
            /// <summary>
            /// 变动量
            /// </summary>
            public string ChangeTotal { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }
        }
        #endregion

        #region 寄存商品
        /// <summary>
        /// One deposited product as listed by Wx_GetUserDepositPTypeList; Comment is always sent
        /// empty, and Qty and SumQty are normalised through double.
        /// </summary>
        public class ResUserDepositPTypeList
        {
            /// <summary>
            /// BranchID and BranchName come from their own columns and are filled alongside StoreID
            /// and StoreName.
            /// </summary>
            public string BranchID { get; set; }
            public string BranchName { get; set; }
            /// <summary>
            /// 商品编号
            /// </summary>
            public string PTypeID { get; set; }
            /// <summary>
            /// 商品编码
            /// </summary>
            public string PTypeCode { get; set; }
            /// <summary>
            /// 商品名
            /// </summary>
            public string PTypeName { get; set; }
            /// <summary>
            /// 规格
            /// </summary>
            public string Standard { get; set; }
            /// <summary>
            /// 中西药
            /// </summary>
            public string Type { get; set; }
            /// <summary>
            /// 产地
            /// </summary>
            public string Area { get; set; }
            /// <summary>
            /// 单位
            /// </summary>
            public string BaseUnit { get; set; }
            /// <summary>
            /// 总数
            /// </summary>
            public string SumQty { get; set; }
            /// <summary>
            /// 现存数
            /// </summary>
            public string Qty { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }
            /// <summary>
            /// 门店名
            /// </summary>
            public string StoreName { get; set; }
            /// <summary>
            /// 门店编号
            /// </summary>
            public string StoreID { get; set; }
        }
        #endregion
        #region 寄存商品详情
        /// <summary>
        /// One deposit movement for a product as listed by Wx_GetUserDepositPTypeDetail; Comment is
        /// always empty and ChangeQty is unsigned text.
        /// </summary>
        public class ResUserDepositPTypeDetail
        {
            /// <summary>
            /// 日期
            /// </summary>
            public string BillDate { get; set; }
            /// <summary>
            /// 单据名
            /// </summary>
            public string BillTitle { get; set; }
            /// <summary>
            /// 操作类型
            /// </summary>
            public string ChangeType { get; set; }
            /// <summary>
            /// 单位
            /// </summary>
            public string BaseUnit { get; set; }
            /// <summary>
            /// 增减
            /// </summary>
            public string ChangeQty { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }
        }
        #endregion

        /// <summary>
        /// 绑定会员卡
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson Wx_UserBindVipCard(ReqJsonwx_UserBindVipCard json)
        {
            // Success stays as ResponseJson constructs it unless the backend confirms the bind
            // below.
            ResponseJson response = new ResponseJson();
            try
            {
                // EditionName alone decides which backend implementation receives the request.
                BasePhoneInterface iphone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataTable dt = iphone.Wx_UserBindVipCard(json);

                // Binding succeeds only when the first column of the first row reads exactly "1";
                // a "0", any other value or an empty table leaves both Success and Detail unset,
                // because only an exception, for example from a null table, sets the bind-failure
                // message.
                if (dt.Rows.Count > 0 && dt.Rows[0][0].ToString()=="1")
                {
                    response.Success = "1";
                }
            }
            catch (Exception)
            {
                response.Detail = "绑定失败";
            }
            return response;
        }
        /// <summary>
        /// Changes the user's password. Unlike its neighbours, this method lets the backend build
        /// the whole ResponseJson and adds only the failure message on exception.
        /// </summary>
        public ResponseJson Wx_UserModifyPassWord(ReqJsonwx_UserModifyPassWord json)
        {
           ResponseJson response = new ResponseJson();
            try
            {
                BasePhoneInterface iphone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
               // The backend's response replaces the local one. If the backend returns null, null
               // is returned to the caller. If it throws, the fresh local response receives the
               // modify-failure Detail.
               response= iphone.Wx_UserModifyPassWord(json);              
            }
            catch (Exception)
            {
                response.Detail = "修改失败";
            }
            return response;
        }
        public ResponseJson Wx_GetUserVipCardInfo(ReqJsonwx_GetUserVipCardInfo json)
        {
            ResponseJson response = new ResponseJson();
            try
            {
                BasePhoneInterface iphone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataTable dt = iphone.Wx_GetUserVipCardInfo(json);

                // A null table, an empty table and any exception during mapping all end with the
                // same not-found message.
                if (dt != null && dt.Rows.Count > 0)
                {
                    ResVipCardInfo r = new ResVipCardInfo()
                    {
                        Address = dt.Rows[0]["Address"].ToString(),
                        Birthday = dt.Rows[0]["Birthday"].ToString(),
                        CardTypeName = dt.Rows[0]["CardTypeName"].ToString(),
                        Comment = dt.Rows[0]["Comment"].ToString(),
                        EMail = dt.Rows[0]["EMail"].ToString(),
                        Gender = dt.Rows[0]["Gender"].ToString(),
                        HolderName = dt.Rows[0]["HolderName"].ToString(),
                        HolderTel = dt.Rows[0]["HolderTel"].ToString(),
                        Integral = Convert.ToDouble(dt.Rows[0]["Integral"]).ToString(),
                        State = dt.Rows[0]["CardState"].ToString(),
                        StateName = dt.Rows[0]["StateName"].ToString(),
                        StoredConsumptionTotal = Convert.ToDouble(dt.Rows[0]["StoredConsumptionTotal"]).ToString(),
                        StoredGiftTotal = Convert.ToDouble(dt.Rows[0]["StoredGiftTotal"]).ToString(),
                        StoredRechargeTotal = Convert.ToDouble(dt.Rows[0]["StoredRechargeTotal"]).ToString(),
                        StoredTotal = Convert.ToDouble(dt.Rows[0]["StoredTotal"]).ToString(),
                        StoreID = dt.Rows[0]["StoreID"].ToString(),
                        StoreName = dt.Rows[0]["StoreName"].ToString(),
                        SumIntegral = Convert.ToDouble(dt.Rows[0]["SumIntegral"]).ToString(),
                        UsedIntegral = Convert.ToDouble(dt.Rows[0]["UsedIntegral"]).ToString(),
                        ValidDate = dt.Rows[0]["ValidDate"].ToString(),
                        VipCardID = dt.Rows[0]["VipCardID"].ToString(),
                        VipCardNo = dt.Rows[0]["VipCardNo"].ToString()
                    };

                    response.ResData = r;
                    response.Success = "1";
                }
                else
                { response.Detail = "未找到会员卡信息"; }
            }
            catch (Exception)
            { response.Detail = "未找到会员卡信息"; }
            return response;
        }
        /// <summary>
        /// 积分明细
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson Wx_GetUserIntegralDetail(ReqJsonwx_GetUserIntegralDetail json)
        {
            ResponseJson response = new ResponseJson();
            try
            {
                BasePhoneInterface iphone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                // There is no null check here. A null table throws inside the try and ends in the
                // catch with its exception text in MsgType.
                DataTable dt = iphone.Wx_GetUserIntegralDetail(json);

                // An empty table still yields an empty list with Success "1", so having no history
                // is not an error.
                List<ResIntegralDetail> list = new List<ResIntegralDetail>();

                foreach (DataRow r in dt.Rows)
                {
                    // A DBNull or non-numeric ChangeIntegral throws here and aborts the whole
                    // list, not just this row.
                    double d = Convert.ToDouble(r["ChangeIntegral"]);

                    // Store columns are not read from the row, so the backend does not need to
                    // supply them.
                    list.Add(new ResIntegralDetail()
                    {
                        Comment = r["Comment"].ToString(),
                        StoreID = "",
                        StoreName = "",
                        BillDate = r["BillDate"].ToString(),
                        BillTitle = r["BillTitle"].ToString(),
                       ChangeIntegral = (d > 0 ? "+" : "") + d,
                        ChangeType = r["ChangeType"].ToString()
                    });

                }

                response.ResData = list;
                response.Success = "1";
            }
            catch (Exception ex)
            {
                // MsgType carries the raw exception message for diagnosis, while Detail carries
                // the user-facing text.
                response.MsgType = ex.Message;
                response.Detail = "未找到积分信息";
            }
            return response;
        }
        /// <summary>
        /// 储值明细
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson Wx_GetUserStoredDetail(ReqJsonwx_GetUserStoredDetail json)
        {
            ResponseJson response = new ResponseJson();
            try
            {
                BasePhoneInterface iphone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                // Same flow as the integral detail method: no null check on the table, and one bad
                // row fails the whole call.
                DataTable dt = iphone.Wx_GetUserStoredDetail(json);

                List<ResUserStoredDetail> list = new List<ResUserStoredDetail>();

                foreach (DataRow r in dt.Rows)
                {
                    // Example: a ChangeTotal of 100.50 becomes "+100.5", and -20 becomes "-20".
                    double d = Convert.ToDouble(r["ChangeTotal"]);

                    list.Add(new ResUserStoredDetail()
                    {
                        Comment = r["Comment"].ToString(),
                        StoreID = "",
                        StoreName = "",
                        BillDate = r["BillDate"].ToString(),
                        BillTitle = r["BillTitle"].ToString(),
                        ChangeTotal = (d > 0 ? "+" : "") + d,
                        ChangeType = r["ChangeType"].ToString()
                    });

                }

                response.ResData = list;
                response.Success = "1";
            }
            catch (Exception ex)
            {
                // The exception text goes to MsgType and the stored-value not-found text goes to
                // Detail.
                response.MsgType = ex.Message;
                response.Detail = "未找到储值信息";
            }
            return response;
        }
        /// <summary>
        /// 寄存商品列表
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson Wx_GetUserDepositPTypeList(ReqJsonwx_GetUserDepositPTypeList json)
        {
            ResponseJson response = new ResponseJson();
            try
            {
                // Feature gate. The check lowercases the name and tests for the substring, so
                // "FZNet" and "xfznety" both pass. A null EditionName throws and ends in the
                // catch. Any other edition gets the not-enabled message without a backend call and
                // with Success unset.
                if (json.EditionName.ToLower().Contains("fznet"))
                {
                    BasePhoneInterface iphone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                    // The table must have every column read below, including BranchID and
                    // BranchName; any missing column fails the whole list.
                    DataTable dt = iphone.Wx_GetUserDepositPTypeList(json);

                    List<ResUserDepositPTypeList> list = new List<ResUserDepositPTypeList>();

                    foreach (DataRow r in dt.Rows)
                    {

                        // Comment is always blank here even if the backend returns one.
                        list.Add(new ResUserDepositPTypeList()
                        {
                            Area = r["Area"].ToString(),
                            BaseUnit = r["BaseUnit"].ToString(),
                            Comment = "",
                            PTypeCode = r["PTypeCode"].ToString(),
                            PTypeID = r["PTypeID"].ToString(),
                            PTypeName = r["PTypeName"].ToString(),
                            Qty = Convert.ToDouble(r["Qty"]).ToString(),
                            Standard = r["Standard"].ToString(),
                            StoreID = r["StoreID"].ToString(),
                            StoreName = r["StoreName"].ToString(),
                            SumQty = Convert.ToDouble(r["SumQty"]).ToString(),
                            Type = r["Type"].ToString(),
                            BranchID = r["BranchID"].ToString(),
                            BranchName = r["BranchName"].ToString()
                        });

                    }

                    response.ResData = list;
                    response.Success = "1";
                }
                else
                {
                    // Detail is set but no exception text is, so callers can tell a disabled
                    // feature from a failed lookup by MsgType.
                    response.Detail = "该功能暂未开通";
                }
            }
            catch (Exception ex)
            {
                // Detail and MsgType are set in reverse order to the other methods, but with the
                // same effect.
                response.Detail = "未找到寄存信息";
                response.MsgType = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// 寄存商品详情
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ResponseJson Wx_GetUserDepositPTypeDetail(ReqJsonwx_GetUserDepositPTypeDetail json)
        {
            ResponseJson response = new ResponseJson();
            try
            {
                // Same "fznet" substring gate as the deposit list, with the same behaviour for
                // null and other editions.
                if (json.EditionName.ToLower().Contains("fznet"))
                {
                    BasePhoneInterface iphone = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                    // The backend receives the whole request; this method does not check which
                    // product is asked for.
                    DataTable dt = iphone.Wx_GetUserDepositPTypeDetail(json);

                    List<ResUserDepositPTypeDetail> list = new List<ResUserDepositPTypeDetail>();

                    foreach (DataRow r in dt.Rows)
                    {


                        // Each row becomes one movement. An empty table returns an empty list with
                        // Success "1".
                        list.Add(new ResUserDepositPTypeDetail()
                        {
                            BaseUnit = r["BaseUnit"].ToString(),
                            Comment = "",     
                            BillDate=r["BillDate"].ToString(),
                            BillTitle = r["BillTitle"].ToString(),
                            ChangeQty = Convert.ToDouble(r["ChangeQty"]).ToString(),
                            ChangeType = r["ChangeType"].ToString()
                    });

                }

                response.ResData = list;
                response.Success = "1";
            }
            else
            {
                // This is the not-enabled path for editions without "fznet", with no backend call
                // made.
                response.Detail = "该功能暂未开通";
            }
        }
            catch (Exception ex)
        {
            // A missing column, a non-numeric ChangeQty or a null table all end here with the
            // deposit-detail not-found text.
            response.Detail = "未找到寄存明细";
            response.MsgType = ex.Message;
        }
            return response;
        }
    }
}
