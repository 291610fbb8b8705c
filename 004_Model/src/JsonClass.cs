using System;

namespace Model
{
    /// <summary>
    /// Container for every request and response shape the service exchanges. The nested types are
    /// plain data holders bound from JSON bodies; only ResponseJson, the two dashboard requests and
    /// GetBTypeAPTotalReportRootObject carry logic of their own.
    /// </summary>
    namespace JsonClass
    {
        #region【用于数据库返回List<Dictionary>格式Json封装类】

        /// <summary>
        /// Wraps a database result set as a list of rows, with each row held as an object.
        /// </summary>
        public class ReturnJSon
        {
            public System.Collections.Generic.List<object> DataList { get; set; }
        }

        #endregion

        #region 业务处理标准返回JSON 格式

        /// <summary>
        /// Data 实体类封装数据结果集合Datalist，Success 表示成功或失败：0表示失败 1表示成功，MsgType 信息类型 error失败信息，success成功信息，Detail 具体信息
        /// </summary>
        public class ResponseJson
        {
            /// <summary>
            /// Every field starts as an empty string, not null. A response that is never filled in
            /// still serialises with ResData "" and Success "0", so callers see a failure by
            /// default.
            /// </summary>
            private object _rs = "";
            /// <summary>
            /// "1" means success and "0" means failure. The value is a string, so clients must
            /// compare it as text, not as a number or boolean.
            /// </summary>
            public string Success
            {
                get { return _success; }
                set { _success = value; }
            }
            /// <summary>
            /// Failure is the starting state. Only the overloads that set it explicitly, or the
            /// ones that take a result object, turn it into "1".
            /// </summary>
            private string _success = "0";
            public string MsgType
            {
                get { return _msgtype; }
                set { _msgtype = value; }
            }
            private string _msgtype = "";
            public string Detail
            {
                get { return _detail; }
                set { _detail = value; }
            }
            private string _detail = "";
            /// <summary>
            /// Holds whatever was passed in: a DataTable, a list or a model. Its runtime type
            /// decides the JSON shape.
            /// </summary>
            public object ResData
            {
                get { return _rs; }
                set { _rs = value; }
            }

            /// <summary>
            /// 返回JSON 包含 实体类
            /// </summary>
            /// <param name="obj"></param>
            public void ToResJsonObj(object obj)
            {
                // Attaching a result counts as success. MsgType and Detail keep whatever they
                // already held.
                _rs = obj;
                _success = "1";//默认成功
            }

            /// <summary>
            /// 返回JSON 包含 实体类
            /// </summary>
            /// <param name="obj"></param>
            public void ToResJsonObj<T>(System.Data.DataTable obj, T model)
            {
                _rs = obj;
                _success = "1";//默认成功
            }

            /// <summary>
            /// 返回JSON 包含 成功或失败信息类型
            /// </summary>
            /// <param name="msgtype"></param>
            public void ToResJsonObj(string msgtype)
            {
                _msgtype = msgtype;
            }

            /// <summary>
            /// 返回JSON 包含 成功或失败信息类型和具体信息
            /// </summary>
            /// <param name="msgtype"></param>
            /// <param name="detail"></param>
            public void ToResJsonObj(string msgtype, string detail)
            {
                _msgtype = msgtype;
                _detail = detail;
            }

            /// <summary>
            /// 返回JSON 包含 成功或失败，成功或失败信息类型和具体信息
            /// </summary>
            /// <param name="success"></param>
            /// <param name="detail"></param>
            /// <param name="msgtype"></param>
            public void ToResJsonObj(string success, string detail, string msgtype)
            {
                _success = success;
                _msgtype = msgtype;
                _detail = detail;
            }

            /// <summary>
            /// 返回JSON 成功或失败，包含 实体类，成功或失败信息类型，具体信息
            /// </summary>
            /// <param name="obj"></param>
            /// <param name="success"></param>
            /// <param name="msgtype"></param>
            /// <param name="detail"></param>
            public void ToResJsonObj(object obj, string success, string msgtype, string detail)
            {
                _rs = obj;
                _success = success;
                _msgtype = msgtype;
                _detail = detail;
            }
        }
        #endregion

        #region【微信公众号玩转云店】
        /// <summary>
        /// 1.0.0 会员卡绑定接口
        /// </summary>
        public class ReqJsonwx_UserBindVipCard
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }


            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }

            /// <summary>
            ///会员卡号
            /// </summary>
            public string VipCardNo { get; set; }

            /// <summary>
            ///会员卡密码
            /// </summary>
            public string PassWord { get; set; }
        }

        /// <summary>
        /// 1.0.2 会员资料PDA修改接口
        /// </summary>
        public class ReqJsonwx_UserModifyPassWord
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }


            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }

            /// <summary>
            ///会员卡号
            /// </summary>
            public string VipCardNo { get; set; }

            /// <summary>
            ///会员卡密码
            /// </summary>
            public string OldPassWord { get; set; }
            /// <summary>
            /// 新密码
            /// </summary>
            public string NewPassWord { get; set; }
        }

        /// <summary>
        /// 1.0.3 获取用户会员卡资料
        /// </summary>
        public class ReqJsonwx_GetUserVipCardInfo
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }

            /// <summary>
            ///会员卡号
            /// </summary>
            public string VipCardNo { get; set; }
        }

        /// <summary>
        /// 1.0.4 获取会员存货明细列表
        /// </summary>
        public class ReqJsonwx_GetUserDepositPTypeList
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }

            /// <summary>
            /// 会员卡号
            /// </summary>
            public string VipCardNo { get; set; }
            /// <summary>
            /// 会员ID
            /// </summary>
            public string VipCardID { get; set; }

            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
        }

        /// <summary>
        /// 1.0.5 获取会员积分明细列表
        /// </summary>
        public class ReqJsonwx_GetUserIntegralDetail
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }

            /// <summary>
            /// 会员卡号
            /// </summary>
            public string VipCardNo { get; set; }
            /// <summary>
            /// 会员ID
            /// </summary>
            public string VipCardID { get; set; }
            /// <summary>
            /// 积分类型
            /// </summary>
            public string ChangeType { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
        }

        /// <summary>
        /// 1.0.6 获取会员储值明细列表
        /// </summary>
        public class ReqJsonwx_GetUserStoredDetail
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }

            /// <summary>
            /// 会员卡号
            /// </summary>
            public string VipCardNo { get; set; }
            /// <summary>
            /// 会员ID
            /// </summary>
            public string VipCardID { get; set; }
            /// <summary>
            /// 储值类型 '消费,升值', BranchID 部门   PTypeID存货   StoreID门店
            /// </summary>
            public string ChangeType { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
        }

        /// <summary>
        /// 1.0.7 获取会员存货明细详细
        /// </summary>
        public class ReqJsonwx_GetUserDepositPTypeDetail
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }

            /// <summary>
            /// 会员卡号
            /// </summary>
            public string VipCardNo { get; set; }
            /// <summary>
            /// 会员ID
            /// </summary>
            public string VipCardID { get; set; }
            /// <summary>
            /// 机构
            /// </summary>
            public string BranchID { get; set; }
            /// <summary>
            /// 存货ID
            /// </summary>
            public string PTypeID { get; set; }
            /// <summary>
            /// 储值类型 '消费,升值', BranchID 部门   PTypeID存货   StoreID门店
            /// </summary>
            public string StoreID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
        }

        #endregion

        #region 【分站云】

        #region 1.0.1 会员管理模块

        /// <summary>
        /// 1.0.1 会员管理模块 需要登录的请求结构体
        /// </summary>
        public class ReqBaseJson
        {
            /// <summary>
            /// 客户账套名称
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// 客户服务器门店数据库
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginID { get; set; }
        }
        #endregion

        #region 1.0.1 查询存货尺寸库存明细
        /// <summary>
        /// 1.0.1 查询存货尺寸库存明细
        /// </summary>
        public class ReqJsonGetPTypeStockAreaDetailReport : JsonClass.ReqBaseJson
        {
            /// <summary>
            /// 返回的条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 季节
            /// </summary>
            public string STypeIDs { get; set; }
            /// <summary>
            /// 仓位
            /// </summary>
            public string KTypeIDs { get; set; }
            /// <summary>
            /// 存货ID
            /// </summary>
            public string PTypeID { get; set; }
            /// <summary>
            /// 颜色
            /// </summary>
            public string ColorIDs { get; set; }
            /// <summary>
            /// 尺码
            /// </summary>
            public string SizeIDs { get; set; }
        }
        #endregion

        #region 1.0.2 查询会员消费统计列表
        /// <summary>
        /// 1.0.2 查询会员消费统计列表
        /// </summary>
        public class ReqJsonGetVipCardConsumeReport : JsonClass.ReqBaseJson
        {
            /// <summary>
            /// 入会开始时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 入会结束时间
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 卡类型ID多个会员类型用','隔开
            /// </summary>
            public string CardTypeID { get; set; }//可为空
            /// <summary>
            /// 卡号
            /// </summary>
            public string VipCardNo { get; set; }
            /// <summary>
            /// 会员名称
            /// </summary>
            public string HolderName { get; set; }
            /// <summary>
            /// 会员电话
            /// </summary>
            public string HolderTel { get; set; }
            /// <summary>
            /// 返回的条数
            /// </summary>
            public string CountNub { get; set; }
        }
        #endregion

        #region 1.0.3 查询存货销售对账明细
        /// <summary>
        /// 1.0.3 查询存货销售对账明细
        /// </summary>
        public class ReqJsonGetPTypeSaleBillDetailReport : JsonClass.ReqBaseJson
        {
            /// <summary>
            /// 查询单据类型31=零售单 34=批发出库单 44=N收银单
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 季节ID多个季节用','隔开
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 仓位ID多个仓位用','隔开
            /// </summary>
            public string KTypeID { get; set; }
            /// <summary>
            /// 客户ID多个客户用','隔开
            /// </summary>
            public string BTypeID { get; set; }
            /// <summary>
            /// 存货ID多个存货用','隔开
            /// </summary>
            public string PTypeID { get; set; }
            /// <summary>
            /// 颜色
            /// </summary>
            public string ColorID { get; set; }
            /// <summary>
            /// 尺码
            /// </summary>
            public string SizeID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
        }
        #endregion

        #region 1.0.4 远程提交单据盘点调整
        /// <summary>
        /// 1.0.4远程提交单据盘点调整
        /// </summary>
        public class ReqJsonSubmitSendBillCheck
        {
            /// <summary>
            /// 云店版本类型名称 0200零售系统
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员ID
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 用生成的单据唯一ID编码
            /// </summary>
            public string UserID { get; set; }
            /// <summary>
            /// Header of the stock-check bill being submitted.
            /// </summary>
            public ReqJsonSubmitSendBillCheck_BillIndex BillIndex { get; set; }
            /// <summary>
            /// Detail rows of the bill. Each row pairs a source quantity with the counted quantity
            /// for one item, colour and size.
            /// </summary>
            public System.Collections.Generic.List<ReqJsonSubmitSendBillCheck_BillBody> BillBody { get; set; }
        }
        /// <summary>
        /// 表头
        /// </summary>
        public class ReqJsonSubmitSendBillCheck_BillIndex
        {
            /// <summary>
            /// 单据编号,'新增','新增'
            /// </summary>
            public string BillID { get; set; }
            /// <summary>
            /// 单据类型，BillType='41'盘点明细质检单
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 来源单据类型，BillType='41'盘点明细质检单
            /// </summary>
            public string SourceBillType { get; set; }
            /// <summary>
            /// 来源单据编号,'新增','新增'
            /// </summary>
            public string SourceBillID { get; set; }
            /// <summary>
            /// 单据日期
            /// </summary>
            public string BillDate { get; set; }
            /// <summary>
            /// 盘点方式
            /// </summary>
            public string CheckMode { get; set; }
            /// <summary>
            /// 盘点人ID
            /// </summary>
            public string CheckUserID { get; set; }
            /// <summary>
            /// 盘点日期
            /// </summary>
            public string CheckDate { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }
        }
        /// <summary>
        /// 表身
        /// </summary>
        public class ReqJsonSubmitSendBillCheck_BillBody
        {
            /// <summary>
            /// 来源单据序号
            /// </summary>
            public string SourceDlyOrder { get; set; }
            /// <summary>
            /// 存货ID
            /// </summary>
            public string PTypeID { get; set; }

            /// <summary>
            /// 单位ID
            /// </summary>
            public string UnitID { get; set; }
            /// <summary>
            /// 单位数量
            /// </summary>
            public string UnitNum { get; set; }
            /// <summary>
            /// 来源数量
            /// </summary>
            public string SourceQty { get; set; }
            /// <summary>
            /// 实盘数量
            /// </summary>
            public string CheckQty { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }
            /// <summary>
            /// 尺码ID
            /// </summary>
            public string SizeID { get; set; }
            /// <summary>
            /// 颜色ID
            /// </summary>
            public string ColorID { get; set; }
        }
        #endregion

        #region 1.0.5 获取仓库可头款、定金、余额，区域可头款、定金、余额信息

        /// <summary>
        /// 1.0.5 获取仓库可头款、定金、余额，区域可头款、定金、余额信息
        /// </summary>
        public class ReqJsonGetOnePTypeColorSizeSaleRanking
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员ID
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 存货ID
            /// </summary>
            public string PTypeID { get; set; }
            /// <summary>
            /// 排序字段
            /// </summary>
            public string SortParam { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
        }

        #endregion

        #region 1.0.6 查询区域毛利统计

        /// <summary>
        /// 1.0.6 查询区域毛利统计
        /// </summary>
        public class ReqJsonGetSaleProfitRanking
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登录名
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 查询方式 季节STypeName,货号PTypeID,类别PType,年份Year,月份Month,日Day
            /// </summary>
            public string InfoType { get; set; }
            /// <summary>
            /// 门店
            /// </summary>
            public string BranchIDs { get; set; }
            /// <summary>
            /// 开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 排序 销售数量,毛利,进价利润率,销售价利润率
            /// </summary>
            public string SortParam { get; set; }
            /// <summary>
            /// 返回条数当前的配置
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 货品统计毛利参考价格，0成本价，成本=(购销存_存货数据源_采购价 + 购销存_存货数据源_运杂费)，1零售价,
            /// 2VIP价,3批发价
            /// </summary>
            public string ReferencePrice { get; set; }
        }
        #endregion

        #region 1.0.7 查询门店价格变动轨迹

        /// <summary>
        /// 1.0.7 查询门店价格变动轨迹
        /// </summary>
        public class ReqJsonGetBranchPriceTrack : JsonClass.ReqBaseJson
        {
            /// <summary>
            /// 查询的门店ID
            /// </summary>
            public string BranchID { get; set; }

            /// <summary>
            /// 查询的存货ID
            /// </summary>
            public string PTypeID { get; set; }
        }
        #endregion

        #region 1.0.8 提交存货采集终端信息
        /// <summary>
        /// 1.0.8提交存货采集终端信息
        /// </summary>
        public class ReqJsonSubmitPhoneInfo
        {
            /// <summary>
            /// 企业服务器名称
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+企业服务器门店数据库
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }

            /// <summary>
            ///当前设备的唯一ID
            /// </summary>
            public string DeviceID { get; set; }

            /// <summary>
            ///当前操作员ID
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            ///当前操作员姓名
            /// </summary>
            public string LoginName { get; set; }

            /// <summary>
            ///设备型号
            /// </summary>
            public string PhoneType { get; set; }

            /// <summary>
            ///手机号码
            /// </summary>
            public string PhoneTel { get; set; }
            /// <summary>
            ///设备持有者
            /// </summary>
            public string UsePeople { get; set; }

        }
        #endregion

        #region 1.0.9 单据联查责任人列表接口
        /// <summary>
        /// 1.0.9 单据联查责任人列表接口
        /// </summary>
        public class ReqJsonGetBillJointSearchOfBillList
        {
            /// <summary>
            /// 云店版本类型名称 0200批发企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人姓名
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 经办人
            /// </summary>
            public string GraspUserID { get; set; }
            /// <summary>
            /// 开单类型：1零售开单，2批发开单
            /// </summary>
            public string Business { get; set; }
            /// <summary>
            /// 季节
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 单据类型：31零售单，34批发出库单，36批发退货单，41盘点单
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 单据编号
            /// </summary>
            public string BillID { get; set; }
            /// <summary>
            /// 查询类型：1历史单据查询，2来源单据查询
            /// </summary>
            public string QueryType { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 来源单据编号
            /// </summary>
            public string SourceBillID { get; set; }
            /// <summary>
            /// 来源单据类型
            /// </summary>
            public string SourceBillType { get; set; }
            /// <summary>
            /// 单据开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 单据结束日期
            /// </summary>
            public string EndDate { get; set; }
        }

        #endregion

        #region 小程序 开关接口
        /// <summary>
        /// 小程序 开关接口
        /// </summary>
        public class Belrator_UserObject
        {
            /// <summary>
            /// Carries no CodeWord or LoginID, unlike most requests here. It is identified by the
            /// chat user ID alone.
            /// </summary>
            public string DbName { get; set; }

            public string EditionName { get; set; }
            /// <summary>
            /// 微信ID
            /// </summary>
            public string WechatID { get; set; }

        }
        #endregion
        #region 单据清单查询

        /// <summary>
        /// 单据清单查询
        /// </summary>
        public class ReqJsonGetBillReportOfBillList
        {
            /// <summary>
            /// 云店版本类型名称 0200批发企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 单据业务( '批发业务','零售业务')
            /// </summary>
            public string Business { get; set; }
            /// <summary>
            /// 单据类型编码(31=零售单 32=零售退货单 133=N会员储值/升值单)单据类型编码(31=零售单 32=零售退货单 133=N会员储值/升值单)
            /// 单据类型编码(41=盘点调整单 34=批发出库单 41=盘点明细质检单 501=存货远程提醒单)
            /// </summary>
            public string BillType { get; set; }

            /// <summary>
            /// 开单开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 开单结束日期
            /// </summary>
            public string EndDate { get; set; }

            /// <summary>
            /// 预约交货开始时间
            /// </summary>
            public string ArriveBeginDate { get; set; }
            /// <summary>
            /// 预约交货结束时间
            /// </summary>
            public string ArriveEndDate { get; set; }
            /// <summary>
            /// 盘点开始时间
            /// </summary>
            public string CheckDate { get; set; }
            /// <summary>
            /// 盘点结束时间
            /// </summary>
            public string CheckEndDate { get; set; }

            /// <summary>
            /// 存货类别ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 存货类别ID 多条数据用 , 隔开
            /// </summary>
            public string STypeIDIn { get; set; }
            /// <summary>
            /// 往来单位编号
            /// </summary>
            public string BTypeID { get; set; }
            /// <summary>
            /// 仓位编号
            /// </summary>
            public string KTypeID { get; set; }
            /// <summary>
            /// 仓位编号 多条数据用 , 隔开
            /// </summary>
            public string KTypeIDIn { get; set; }
            /// <summary>
            /// 部门编号
            /// </summary>
            public string DTypeID { get; set; }
            /// <summary>
            /// 人员编号
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 盘点人编号
            /// </summary>
            public string CheckETypeID { get; set; }

            /// <summary>
            /// 存货编号
            /// </summary>
            public string PTypeID { get; set; }
            /// <summary>
            /// 单据编号(表头>ID)
            /// </summary>
            public string BillCode { get; set; }
            /// <summary>
            /// 摘要备注
            /// </summary>
            public string Explain { get; set; }
            /// <summary>
            /// 备注说明
            /// </summary>
            public string Comment { get; set; }
            /// <summary>
            /// 订货状态    1灰  2绿  3黄 4蓝 5紫 6红
            /// </summary>
            public string OrderState { get; set; }
            /// <summary>
            /// 审核状态    灰绿黄红 
            /// </summary>
            public string AuditState { get; set; }
            /// <summary>
            /// 盘点状态    0灰 否 1绿 是 2黄 部分 3红 非盘点单 
            /// </summary>
            public string CheckState { get; set; }

            /// <summary>
            /// 排序字段
            /// </summary>
            public string SortParam { get; set; }
            /// <summary>
            /// "1=倒序 0=（默认）顺序
            /// </summary>
            public string SortType { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
        }

        #endregion

        #region 单据概要
        /// <summary>
        /// 单据概要
        /// </summary>
        public class ReqJsonGetBillReportOfBillHead
        {
            /// <summary>
            /// 云店版本类型名称 0200批发
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 单据业务( '批发业务','零售业务')
            /// </summary>
            public string Business { get; set; }
            /// <summary>
            /// 单据类型编码( 31=零售单 32=零售退货单 133=N会员储值/升值单 34=批发出库单 38=批发出库核销单 33=批发换货单 36=批发退货单)
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 账款状态    0 已付讫  1 未付讫 2 部分付 3部分付讫
            /// </summary>
            public string AccountState { get; set; }
            /// <summary>
            /// 单据编号(表头>ID)
            /// </summary>
            public string BillID { get; set; }
        }
        #endregion

        #region 单据概要-单据明细
        /// <summary>
        /// 单据概要-单据明细
        /// </summary>
        public class ReqJsonGetBillReportOfBillBody
        {
            /// <summary>
            /// 云店版本类型名称 0200批发
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 单据业务( '批发业务','零售业务')
            /// </summary>
            public string Business { get; set; }
            /// <summary>
            /// 单据类型编码( 31=零售单 32=零售退货单 133=N会员储值/升值单 34=批发出库单 38=批发出库核销单 33=批发换货单 36=批发退货单)
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 账款状态    0 已付讫  1 未付讫 2 部分付 3部分付讫
            /// </summary>
            public string AccountState { get; set; }
            /// <summary>
            /// 单据编号(表头>ID)
            /// </summary>
            public string BillID { get; set; }
        }
        #endregion

        #region 往来单位列表

        /// <summary>
        /// 往来单位列表
        /// </summary>
        public class ReqJsonGetBTypeAPARTotal
        {
            /// <summary>
            /// 云店版本类型名称 0200批发企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 单据类型编码 38M(数据1=应收款,数据2=已收款) 306C(数据1=应付款,数据2=已付款
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// -1时，查询全部  客户ID
            /// </summary>
            public string BTypeID { get; set; }
        }
        #endregion

        #region 4.1.15 往来账款统计列表-按职员

        /// <summary>
        /// 4.1.15 往来账款统计列表-按职员
        /// </summary>
        public class ReqJsonGetETypeBusinessReportByFZS
        {
            /// <summary>
            /// 云店版本类型名称 0200批发
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 往来开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 往来结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 往来职员ID
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 货品价格类型
            /// </summary>
            public string ReferencePrice { get; set; }
        }

        #endregion

        #region 4.1.16 往来账款统计列表-按往来单位

        /// <summary>
        /// 4.1.16 往来账款统计列表-按往来单位
        /// </summary>
        public class ReqJsonGetETypeBusinessReportByFZNet
        {
            /// <summary>
            /// 云店版本类型名称 0200批发
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 往来开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 往来结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 往来职员ID
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 货品价格类型
            /// </summary>
            public string ReferencePrice { get; set; }
        }
        #endregion

        #region 4.1.17 采购入库单统计报表
        /// <summary>
        /// 4.1.17 采购入库单统计报表-按单据
        /// </summary>
        public class ReqJsonGetSTypeBuyReport
        {
            /// <summary>
            /// 云店版本类型名称 0200批发
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 往来开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 往来结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 往来职员ID
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 仓位ID
            /// </summary>
            public string KTypeID { get; set; }
            /// <summary>
            /// 供应商ID
            /// </summary>
            public string BTypeID { get; set; }
            /// <summary>
            /// 存货ID
            /// </summary>
            public string PTypeID { get; set; }
        }

        #endregion

        #region 4.1.18 采购入库单统计报表
        /// <summary>
        /// 4.1.18 采购入库单统计报表-按存货
        /// </summary>
        public class ReqJsonGetSTypeBuyPTypeReport
        {
            /// <summary>
            /// 云店版本类型名称 0200批发
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 往来开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 往来结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 往来职员ID
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 仓位ID
            /// </summary>
            public string KTypeID { get; set; }
            /// <summary>
            /// 供应商ID
            /// </summary>
            public string BTypeID { get; set; }
            /// <summary>
            /// 存货ID
            /// </summary>
            public string PTypeID { get; set; }
        }

        #endregion

        #region 4.1.19 采购入库单统计报表-按存货详细
        /// <summary>
        /// 4.1.19 采购入库单统计报表-按存货详细
        /// </summary>
        public class ReqJsonGetSTypeBuyPTypeDetailReport
        {
            /// <summary>
            /// 云店版本类型名称 0200批发
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 往来开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 往来结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 往来职员ID
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 仓位ID
            /// </summary>
            public string KTypeID { get; set; }
            /// <summary>
            /// 供应商ID
            /// </summary>
            public string BTypeID { get; set; }
            /// <summary>
            /// 存货ID
            /// </summary>
            public string PTypeID { get; set; }
        }
        #endregion

        #region 4.1.7 查询仓库盘点详细统计列表
        /// <summary>
        /// 4.1.7 查询仓库盘点详细统计列表
        /// </summary>
        public class ReqJsonGetBranchInteriorDetailReport
        {
            /// <summary>
            /// 云店版本类型名称 0200批发
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 往来开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 往来结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 业务类别ID
            /// </summary>
            public string DealingsSTypeID { get; set; }
        }
        #endregion

        #region 4.1.7 查询仓库盘点统计列表
        /// <summary>
        /// 4.1.7 查询仓库盘点统计列表
        /// </summary>
        public class ReqJsonGetBranchInteriorReport
        {
            /// <summary>
            /// 云店版本类型名称 0200批发
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 往来开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 往来结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 业务类别ID
            /// </summary>
            public string DealingsSTypeID { get; set; }
        }
        #endregion
        #region 【分站云6.0.0 PDA接口部分】
        #region 7.3.1 按卡号密码查询储值会员卡
        /// <summary>
        /// 7.3.1 按卡号密码查询储值会员卡
        /// </summary>
        public class ReqJsonGetVipStoredCard
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 当前操作员名称
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 充值柜台ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 卡号
            /// </summary>
            public string CardNo { get; set; }
            /// <summary>
            /// 卡密码
            /// </summary>
            public string PassWord { get; set; }
        }
        #endregion
        #region 7.4.2 PDA获取存货首条记录前后差异信息包
        /// <summary>
        /// 7.4.2 PDA获取存货首条记录前后差异信息包
        /// </summary>
        public class ReqJsonGetDifDloadInfoByPType
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 海报异动时间戳
            /// </summary>
            public string Units_XiwaMaxTime { get; set; }
            /// <summary>
            /// 颜色属性异动表唯一码
            /// </summary>
            public string Color_XiwaMaxNumber { get; set; }
            /// <summary>
            /// 尺码属性重新定义后的异动表唯一码
            /// </summary>
            public string Size_XiwaMaxNumber { get; set; }
            /// <summary>
            /// 尺码组属性异动表唯一码
            /// </summary>
            public string SizeGroup_XiwaMaxNumber { get; set; }
            /// <summary>
            /// 存货资料异动表唯一码
            /// </summary>
            public string PType_XiwaMaxNumber { get; set; }
            /// <summary>
            /// 存货价格表异动时间戳
            /// </summary>
            public string PRight_XiwaMaxTime { get; set; }
            /// <summary>
            /// 价格类型：Wholesale批发价格<br>Retail零售价格<br>Distribution配送价格<br>VIP价格
            /// </summary>
            public string PriceTypes { get; set; }
        }
        #endregion
        #region 7.4.3 PDA获取往来单位差异信息包
        /// <summary>
        /// 7.4.3 PDA获取往来单位差异信息包
        /// </summary>
        public class ReqJsonGetDifDloadInfoByBType
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 往来单位唯一编码
            /// </summary>
            public string BType_XiwaMaxNumber { get; set; }
            /// <summary>
            /// 往来单位图片异动时间戳
            /// </summary>
            public string BRight_XiwaMaxTime { get; set; }
        }
        #endregion
        #region 4.1.2 查询单据收款统计列表
        /// <summary>
        /// 4.1.2 查询单据收款统计列表
        /// </summary>
        public class ReqJsonGetCollectionReport
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数1000
            /// </summary>
            public string CountNub { get; set; }

            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 职员ID
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 开始时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public string EndDate { get; set; }
        }
        #endregion
        #endregion

        #region 6.7 查询往来对账金额里程表
        /// <summary>
        /// 6.7查询往来对账金额里程表
        /// </summary>
        public class ReqJsonGetStatsBoardOfARAPTotalReport
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 季节ID,-1时查询所有季节数据
            /// </summary>
            public string STypeID { get; set; }
        }
        #endregion

        #region 6.6 查询往来对账查询数统计表
        /// <summary>
        /// 6.6 查询往来对账查询数统计表
        /// </summary>
        public class ReqJsonGetStatsBoardOfInstantSumReports
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 季节ID,-1时查询所有季节数据
            /// </summary>
            public string STypeID { get; set; }
        }
        #endregion

        #region 6.5 查询临期存货统计表
        /// <summary>
        /// 6.5 查询临期存货统计表
        /// </summary>
        public class ReqJsonGetStatsBoardOfSaleTopReport
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 季节ID,-1时查询所有季节数据
            /// </summary>
            public string STypeID { get; set; }
        }
        #endregion

        #region 6.4 查询库存销售统计表
        /// <summary>
        /// 6.4 查询库存销售统计表
        /// </summary>
        public class ReqJsonGetStatsBoardOfInventoryTopReport
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 季节ID,-1时查询所有季节数据
            /// </summary>
            public string STypeID { get; set; }
        }

        #endregion

        #region 6.2 门店销售里程表
        /// <summary>
        /// 6.2 门店销售里程表
        /// </summary>
        public class ReqJsonGetStatsBoardOfBuySaleReport
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginID { get; set; }


            /// <summary>
            /// 季节ID,-1时查询所有季节数据
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 日期类型：Day:当天,Week本周,Month:本月
            /// </summary>
            public string DateType { get; set; }
            /// <summary>
            /// Computed on every read, not stored. It has no setter, so a value sent in the request
            /// body for it is not kept.
            /// </summary>
            public string EndDate
            {
                get
                {
                    return GetEndDate();
                }
            }
            /// <summary>
            /// Computed on every read from the current clock and DateType. Begin and end are read
            /// separately, so a pair read across midnight can come from two different days.
            /// </summary>
            public string BeginDate
            {
                get
                {

                    return GetBeginDate();
                }
            }
            /// <summary>
            /// Works out the first day of the range as yyyy-MM-dd. "Day" gives today, "Week" gives
            /// the Monday of this week, and any other value gives the first of the month. That
            /// includes "Month", null and misspelt values.
            /// </summary>
            private string GetBeginDate()
            {
                DateTime dtNow = DateTime.Now;
                // The comparison is exact and case-sensitive, so "day" falls through to the month
                // branch.
                if (DateType == "Day")
                {
                    return dtNow.ToString("yyyy-MM-dd");
                }
                else if (DateType == "Week")
                {
                    // DayOfWeek formatted with "d" gives its number, with Sunday 0 through
                    // Saturday 6. Shifting it so Monday is 0 and Sunday is 6 gives the days to
                    // move back: a Wednesday (3) moves by -2 days, and a Sunday moves back 6 days
                    // to the Monday before.
                    return dtNow.AddDays(-((int.Parse(dtNow.DayOfWeek.ToString("d")) + 6) % 7)).ToString("yyyy-MM-dd");
                }
                else
                {
                    // "01" is a literal in the custom format, so this always yields the first day
                    // of the current month.
                    return dtNow.ToString("yyyy-MM-01");
                }
            }
            /// <summary>
            /// Works out the last day of the range. It uses the same DateType branches as
            /// GetBeginDate, and the two must stay in step so each begin matches its end.
            /// </summary>
            private string GetEndDate()
            {
                DateTime dtNow = DateTime.Now;
                if (DateType == "Day")
                {
                    return dtNow.ToString("yyyy-MM-dd");
                }
                else if (DateType == "Week")
                {
                    // Uses the same Monday as GetBeginDate and adds 6 days to reach Sunday. The
                    // round trip through a date-only string drops the time of day before the
                    // addition. On a Sunday this gives that same Sunday.
                    return Convert.ToDateTime(dtNow.AddDays(-((int.Parse(dtNow.DayOfWeek.ToString("d")) + 6) % 7)).ToString("yyyy-MM-dd")).AddDays(6).ToString("yyyy-MM-dd");
                }
                else
                {
                    // The day count for the month is spliced into the format as literal digits.
                    // For example, a 30-day month gives "yyyy-MM-30", and February gives 28 or 29
                    // depending on the year.
                    return dtNow.ToString("yyyy-MM-" + DateTime.DaysInMonth(dtNow.Year, dtNow.Month).ToString());
                }
            }
        }
        #endregion

        #region 6.3 买卖统计趋势表
        /// <summary>
        /// 6.3 买卖统计趋势表
        /// </summary>
        public class ReqJsonGetStatsBoardOfBuySaleTrendReport
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 季节ID,-1时查询所有季节数据
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 报表图形名称,保障店_利润趋势图,保障店_数量趋势图,休闲装_利润趋势图,休闲装_数量趋势图
            /// </summary>
            public string ReportName { get; set; }
            /// <summary>
            /// 日期类型：SevenDay近7日,Month本月至今,Year本年至今
            /// </summary>
            public string DateType { get; set; }
            /// <summary>
            /// Computed on every read; a value sent in the body is not kept.
            /// </summary>
            public string EndDate
            {
                get
                {
                    return GetEndDate();
                }
            }
            /// <summary>
            /// Computed on every read from the current clock and DateType.
            /// </summary>
            public string BeginDate
            {
                get
                {

                    return GetBeginDate();
                }
            }
            /// <summary>
            /// "SevenDay" starts 6 days back, so together with today it covers 7 calendar days.
            /// "Month" starts on the first of the month. Any other value, including "Year" and
            /// null, starts on the first of January.
            /// </summary>
            private string GetBeginDate()
            {
                DateTime dtNow = DateTime.Now;
                // The comparison is exact and case-sensitive; unrecognised values fall into the
                // year branch.
                if (DateType == "SevenDay")
                {
                    // Subtracting 6 days, not 7, keeps today inside the seven-day window. The
                    // subtraction crosses month and year boundaries as needed.
                    return dtNow.AddDays(-6).ToString("yyyy-MM-dd");
                }
                else if (DateType == "Month")
                {
                    // "01" is a literal, so this is the first day of the current month.
                    return dtNow.ToString("yyyy-MM-01");
                }
                else
                {
                    // "01-01" is literal, so this is the first day of the current year.
                    return dtNow.ToString("yyyy-01-01");
                }
            }
            /// <summary>
            /// Must use the same branches as GetBeginDate. "Month" and the year case end at the
            /// period's last day, not today, so the range can include future dates.
            /// </summary>
            private string GetEndDate()
            {
                DateTime dtNow = DateTime.Now;
                if (DateType == "SevenDay")
                {
                    // The seven-day window ends today.
                    return dtNow.ToString("yyyy-MM-dd");
                }
                else if (DateType == "Month")
                {
                    // The month length is written in as literal digits, giving the last calendar
                    // day of the current month.
                    return dtNow.ToString("yyyy-MM-" + DateTime.DaysInMonth(dtNow.Year, dtNow.Month).ToString());
                }
                else
                {
                    // "12-31" is literal, giving the last day of the current year.
                    return dtNow.ToString("yyyy-12-31");
                }
            }
        }
        #endregion

        #region 4.1.3 查询仓库销售统计列表
        /// <summary>
        /// 4.1.3 查询仓库销售统计列表
        /// </summary>
        public class GetPTypeSaleReportRootObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// 排序列名
            /// </summary>
            public string SortID { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 开始时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 仓位ID
            /// </summary>
            public string KTypeID_ { get; set; }
            /// <summary>
            /// 存货ID
            /// </summary>
            public string PTypeID_ { get; set; }
            /// <summary>
            /// 职员ID
            /// </summary>
            public string ETypeID_ { get; set; }
            /// <summary>
            /// 分店ID
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 部门ID
            /// </summary>
            public string DTypeID_ { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 是否显示0库存数据
            /// </summary>
            public int NotZreo { get; set; }
            /// <summary>
            /// Grouping key passed on to the report. Its permitted values are not fixed here.
            /// </summary>
            public string GroupID { get; set; }
            /// <summary>
            /// 货品价格类型
            /// </summary>
            public string ReferencePrice { get; set; }
            /// <summary>
            /// Level selector for the report. GetBTypeAPTotalReportRootObject documents the same
            /// name as the account level: 0, 1, 4 or 5.
            /// </summary>
            public string ClassLinear { get; set; }
        }
        #endregion

        #region 4.1.2 查询往来对账汇总表
        /// <summary>
        /// 4.1.2 查询往来对账汇总表
        /// </summary>
        public class GetATypeTotalDetailReportRootObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// 排序列名
            /// </summary>
            public string SortID { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 往来账户ID
            /// </summary>
            public string ATypeID_ { get; set; }
            /// <summary>
            /// 开始时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
        }
        #endregion

        #region 4.1.1 查询往来账款统计列表
        /// <summary>
        /// 4.1.1 查询往来账款统计列表
        /// </summary>
        public class GetATypeTotalReportRootObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// 排序列名
            /// </summary>
            public string SortID { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 往来账户ID
            /// </summary>
            public string ATypeID_ { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
        }
        #endregion

        /// <summary>
        /// Request for the sign-in user list on one date, filtered by sign type.
        /// </summary>
        public class ReqJsonGetUserSignDataUserList
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string SignDate { get; set; }
            public string SignType { get; set; }
        }

        /// <summary>
        /// Request for sign records between two dates, filtered by sign type and user.
        /// </summary>
        public class ReqJsonGetBaiduSignBySignType
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string SignType { get; set; }
            public string UserID { get; set; }
        }

        /// <summary>
        /// Adds the module and type to the shared login fields inherited from ReqBaseJson.
        /// </summary>
        public class UploadUserPortrayal : JsonClass.ReqBaseJson
        {
            public string ModuleID { get; set; }
            public string Type { get; set; }
        }

        /// <summary>
        /// Request for item detail by item ID, with a row limit.
        /// </summary>
        public class GetPTypeDetailInfoObject
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string PTypeID { get; set; }
            public string CountNub { get; set; }
        }

        /// <summary>
        /// Request for partner detail by partner ID.
        /// </summary>
        public class GetBTypeDetailInfoObject
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string BTypeID { get; set; }
        }

        /// <summary>
        /// Request for an item sales history between two dates. SumType selects the grouping.
        /// </summary>
        public class GetPTypeHistorySaleReport
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string STypeID_ { get; set; }
            public string BTypeID_ { get; set; }
            public string SumType { get; set; }
            public string CountNub { get; set; }
        }

        /// <summary>
        /// Cost report request. NotZero is text here, while other requests use an int flag with a
        /// similar name.
        /// </summary>
        public class GetCostATypeReport
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string STypeID_ { get; set; }
            public string ETypeID_ { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string NotZero { get; set; }
        }

        /// <summary>
        /// Branch cost report request with a row limit.
        /// </summary>
        public class GetCostBranchReport
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string CountNub { get; set; }
            public string STypeID_ { get; set; }
            public string ETypeID_ { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string NotZero { get; set; }
        }

        /// <summary>
        /// Stock and sales report by item.
        /// </summary>
        public class GetStockSalePTypeReport
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string CountNub { get; set; }
            public string STypeID_ { get; set; }
            public string KTypeID_ { get; set; }
            public string PTypeID_ { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string SortID { get; set; }
            public string NotZero { get; set; }
            public string ReferencePrice { get; set; }
            public string ClassLinear { get; set; }
        }

        /// <summary>
        /// Stock and sales distribution report by item.
        /// </summary>
        public class GetStockSalePTypeDistrReport
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string CountNub { get; set; }
            public string STypeID_ { get; set; }
            public string KTypeID_ { get; set; }
            public string PTypeID_ { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string SortID { get; set; }
        }

        /// <summary>
        /// Stock and sales report by warehouse.
        /// </summary>
        public class GetStockSaleStockReport
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string CountNub { get; set; }
            public string STypeID_ { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string SortID { get; set; }
            public string ReferencePrice { get; set; }
        }

        /// <summary>
        /// Stock and sales report by branch.
        /// </summary>
        public class GetStockSaleBranchReport
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string CountNub { get; set; }
            public string STypeID_ { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string SortID { get; set; }
            public string ReferencePrice { get; set; }
        }

        /// <summary>
        /// Asks whether a bill has been downloaded, identified by type, item and number.
        /// </summary>
        public class GetCheckDownLoadState
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string BillType { get; set; }
            public string BillItem { get; set; }
            public string BillNumberID { get; set; }
        }

        /// <summary>
        /// Fetches one bill for checking. It carries no LoginID.
        /// </summary>
        public class GetCheckBillDetail
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string BillType { get; set; }
            public string BillTypeID { get; set; }
            public string BillNumberID { get; set; }
        }

        /// <summary>
        /// Bill list query for checking, filtered by bill dates, delivery dates and several ID
        /// filters. It carries no LoginID.
        /// </summary>
        public class GetCheckBillList
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string CountNub { get; set; }
            public string BillItem { get; set; }
            public string BillType { get; set; }
            public string BillState { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string ArriveBeginDate { get; set; }
            public string ArriveEndDate { get; set; }
            public string STypeID_ { get; set; }
            public string BTypeID_ { get; set; }
            public string KTypeID_ { get; set; }
            public string KTypeID2_ { get; set; }
            public string ETypeID_ { get; set; }
            public string BillCode { get; set; }
            public string Comment { get; set; }
            public string Explain { get; set; }
        }

        /// <summary>
        /// Stock quantity detail for one item, warehouse and season.
        /// </summary>
        public class GetPTypeStockQtyDetail
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string STypeID_ { get; set; }
            public string KTypeID_ { get; set; }
            public string PTypeID_ { get; set; }
        }

        /// <summary>
        /// Stock quantity totals for the same filters as GetPTypeStockQtyDetail.
        /// </summary>
        public class GetPTypeStockQty
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string STypeID_ { get; set; }
            public string KTypeID_ { get; set; }
            public string PTypeID_ { get; set; }
        }

        /// <summary>
        /// Image list for one item.
        /// </summary>
        public class GetPTypeImageList
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string PTypeID_ { get; set; }
        }

        /// <summary>
        /// Counts bills for audit between two dates. IfAudit selects audited or pending bills.
        /// </summary>
        public class GetAuditBillQty
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string STypeID_ { get; set; }
            public string UserID_ { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string IfAudit { get; set; }
        }

        /// <summary>
        /// Lists bills for audit. The filters match GetAuditBillQty, plus code, type, comment and a
        /// row limit.
        /// </summary>
        public class GetApprovedBillList
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string STypeID_ { get; set; }
            public string UserID_ { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string BillCode { get; set; }
            public string BillType { get; set; }
            public string Comment { get; set; }
            public string IfAudit { get; set; }
            public string CountNub { get; set; }
        }

        /// <summary>
        /// Checks an audit again for one bill. The field is spelt BillNumberD, so JSON must use
        /// that exact name.
        /// </summary>
        public class GetBillAuditRepeat
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string STypeID_ { get; set; }
            public string UserID_ { get; set; }
            public string BillNumberD { get; set; }
            public string BillType { get; set; }
        }

        /// <summary>
        /// Audit request for one bill, identified by BillNumberID.
        /// </summary>
        public class GetBillAndits
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string STypeID_ { get; set; }
            public string UserID_ { get; set; }
            public string BillNumberID { get; set; }
            public string BillType { get; set; }
        }

        /// <summary>
        /// Requests the audit reason for one bill. This shape uses STypeID and GraspUserID without
        /// the trailing underscore.
        /// </summary>
        public class GetBillAuditReason
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string STypeID { get; set; }
            public string GraspUserID { get; set; }
            public string BillID { get; set; }
            public string BillType { get; set; }
        }

        /// <summary>
        /// Submits an audit decision. AuditCheckData carries the counted quantities per item,
        /// colour and size when the audit includes a check.
        /// </summary>
        public class SubmitBillAudit
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string STypeID_ { get; set; }
            public string UserID_ { get; set; }
            public string AuditType { get; set; }
            public string BillIType { get; set; }
            public string BillIndexType { get; set; }
            public string BillNumberID { get; set; }
            public string AuditState { get; set; }
            public string AuditExplain { get; set; }
            public string AuditCheckBillID { get; set; }
            /// <summary>
            /// Can be null or empty when the audit carries no counted rows.
            /// </summary>
            public System.Collections.Generic.List<AuditCheckData> AuditCheckData { get; set; }
        }

        /// <summary>
        /// One counted line in an audit, keyed by item, colour, size and detail row.
        /// </summary>
        public class AuditCheckData
        {
            public string PTypeID { get; set; }
            public string ColorID { get; set; }
            public string SizeID { get; set; }
            public string CheckQty { get; set; }
            public string DetailID { get; set; }
            public string Comment { get; set; }
        }

        /// <summary>
        /// Audit history for one bill, up to CountNub rows. BillNumberD is spelt as in
        /// GetBillAuditRepeat.
        /// </summary>
        public class GetBillAuditHistory
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string UserID_ { get; set; }
            public string BillType { get; set; }
            public string BillNumberD { get; set; }
            public string CountNub { get; set; }
        }

        /// <summary>
        /// Receivable and payable detail for one partner between two dates. IncludeRedBill controls
        /// whether reversing bills are counted.
        /// </summary>
        public class BTypeARAPTotalDetailList
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string CountNub { get; set; }
            public string STypeID_ { get; set; }
            public string BTypeID_ { get; set; }
            public string ArApType { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string IncludeRedBill { get; set; }
        }

        /// <summary>
        /// Request for the account lines of one bill.
        /// </summary>
        public class GraspBillDlyAccountObject
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string UserID { get; set; }
            public string BillType { get; set; }
            public string BillID { get; set; }
            public string STypeID_ { get; set; }
        }

        /// <summary>
        /// Top-sales list. Cmode selects the ranking mode and SortID the order.
        /// </summary>
        public class GetSaleTopDataListRootObject
        {
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string STypeID_ { get; set; }
            public string Cmode { get; set; }
            public string ETypeID_ { get; set; }
            public string SortID { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
        }

        /// <summary>
        /// Visit sign-in with location, up to three images and a comment. bTypeID_ starts with a
        /// lowercase b, unlike the other partner ID fields.
        /// </summary>
        public class UserBaiduSignObject
        {
            public string bTypeID_ { get; set; }
            public string EditionName { get; set; }
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string LoginName { get; set; }
            public string DeviceID { get; set; }
            public string BranchID { get; set; }
            public string SignTime { get; set; }
            public string State { get; set; }
            public string Longitude { get; set; }
            public string Latitude { get; set; }
            public string Accuracy { get; set; }
            public string Address { get; set; }
            public string Image1 { get; set; }
            public string Image2 { get; set; }
            public string Image3 { get; set; }
            public string Comment { get; set; }
        }

        /// <summary>
        /// Reply posted against a bill photo.
        /// </summary>
        public class PhotoReply
        {
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string LoginName { get; set; }
            public string BillID { get; set; }
            public string ImageTypeID { get; set; }
            public string Content { get; set; }
            public string Comment { get; set; }
        }

        /// <summary>
        /// Lists replies for one bill and image type.
        /// </summary>
        public class PhotoReplyList
        {
            public string DbName { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string BillID { get; set; }
            public string ImageTypeID { get; set; }
        }

        /// <summary>
        /// Minimal result with the same three string fields as ResponseJson but no data.
        /// </summary>
        public class ReturnList
        {
            public string Success { get; set; }
            public string MsgType { get; set; }
            public string Detail { get; set; }
        }

        /// <summary>
        /// Member card top-up: the amount paid, the discount and the payment account. Amounts
        /// arrive as text.
        /// </summary>
        public class VipCardRechargeoObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string CardNO { get; set; }
            public string ETypeID_ { get; set; }
            public string STypeID_ { get; set; }
            public string PayAtypeID_ { get; set; }
            public string PayMoney { get; set; }
            public string Preferential { get; set; }
            public string Comment { get; set; }
            public string BillCode { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
        }

        /// <summary>
        /// Request naming one partner for the card upload.
        /// </summary>
        public class UpLoadBtyBcardRootObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string BTypeID_ { get; set; }
        }

        /// <summary>
        /// Request for the current attendance state of a user in a team.
        /// </summary>
        public class GetUserKaoQinState
        {
            public string DbName { get; set; }
            public string LoginID { get; set; }
            public string EditionName { get; set; }
            public string CodeWord { get; set; }
            public string TeamID { get; set; }
        }

        /// <summary>
        /// Submits a note against one attendance record.
        /// </summary>
        public class SubmitKaoQinSay
        {
            public string DbName { get; set; }
            public string LoginID { get; set; }
            public string EditionName { get; set; }
            public string SignType { get; set; }
            public string SignID { get; set; }
            public string Date { get; set; }
            public string Say { get; set; }
            public string CodeWord { get; set; }
            public string TeamID { get; set; }
            public string TimeID { get; set; }
        }

        /// <summary>
        /// Submits an attendance punch with location, distance, up to three images and a note.
        /// </summary>
        public class SubmitUserKaoQin
        {
            public string DbName { get; set; }
            public string LoginID { get; set; }
            public string LoginName { get; set; }
            public string EditionName { get; set; }
            public string CodeWord { get; set; }
            public string TeamID { get; set; }
            public string TimeID { get; set; }
            public string SignType { get; set; }
            public string PhoneNum { get; set; }
            public string Longitude { get; set; }
            public string Latitude { get; set; }
            public string Address { get; set; }
            public string Distance { get; set; }
            public string Image1 { get; set; }
            public string Image2 { get; set; }
            public string Image3 { get; set; }
            public string Say { get; set; }
        }

        /// <summary>
        /// Attendance list between two dates. OneSelf limits it to the caller, and UseID is spelt
        /// as shown.
        /// </summary>
        public class GetUserKaoQinList
        {
            public string DbName { get; set; }
            public string LoginID { get; set; }
            public string EditionName { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string UseID { get; set; }
            public string State { get; set; }
            public string OneSelf { get; set; }
            public string CodeWord { get; set; }
            public string TeamID { get; set; }
            public string CountNub { get; set; }
        }

        /// <summary>
        /// One detail row of an uploaded sales bill. Every quantity, price and rate is text and
        /// must be parsed on the server.
        /// </summary>
        public class BillList
        {
            public string BillNumberID { get; set; }
            public string Comment { get; set; }
            public string DetailRowID { get; set; }
            public string KTypeID2_ { get; set; }
            public string KTypeID_ { get; set; }
            public string PDADiscount { get; set; }
            public string PDADiscountPrice { get; set; }
            /// <summary>
            /// Lowercase property name; JSON binding must use it as written.
            /// </summary>
            public string stockuniqueid { get; set; }
            public string ColorID { get; set; }
            public string ColorName { get; set; }
            public string SizeID { get; set; }
            public string SizeName { get; set; }
            public string STypeID_ { get; set; }
            public string PDAPrice { get; set; }
            public string PDAQty { get; set; }
            public string PTypeID_ { get; set; }
            public string PTypeName { get; set; }
            /// <summary>
            /// Spelt "Uint" here and in UintRate, while UnitID_ uses "Unit". Clients must send both
            /// spellings exactly.
            /// </summary>
            public string UintName { get; set; }
            public string UintRate { get; set; }
            public string UnitID_ { get; set; }
            public string UnitNum { get; set; }
            public string DetailType { get; set; }
            public string UsedType { get; set; }
            public string Serial { get; set; }
            public string Goodsorder { get; set; }
            public string Goodsnumber { get; set; }
            public string Producedate { get; set; }
            public string Validdate { get; set; }
            public string OrderID { get; set; }
            public string ParBarcode { get; set; }
            public string PackQty { get; set; }
            public string PreferenTotal { get; set; }
            public string DistTotal { get; set; }
            public string StockQty { get; set; }
            public string VipDiscount { get; set; }
            public string SourceOrderBillID { get; set; }
            public string SourceOrderDlyOrder { get; set; }
            public string SourceNoticeBillID { get; set; }
            public string SourceNoticeDlyOrder { get; set; }
        }

        /// <summary>
        /// Header of an uploaded sales bill. The type name is spelt Billndex, and RootObject
        /// exposes it under that same property name.
        /// </summary>
        public class Billndex
        {
            public string STypeID_ { get; set; }
            public string STypeID2_ { get; set; }
            public string ImgIn { get; set; }
            public string LoginId { get; set; }
            public string LoginName { get; set; }
            public string BarterType { get; set; }
            public string BTypeID_ { get; set; }
            public string BillDate { get; set; }
            public string BillCode { get; set; }
            public string BillNumberID { get; set; }
            public string BillType { get; set; }
            public string Comment { get; set; }
            public string DTypeID_ { get; set; }
            public string ETypeID_ { get; set; }
            public string KTypeID2_ { get; set; }
            public string KTypeID_ { get; set; }
            public string PriceTrack { get; set; }
            public string UserFullName { get; set; }
            public string UserTypeID { get; set; }
            public string LoginDate { get; set; }
            public string PreferenceMoney { get; set; }
            public string PayATypeID_ { get; set; }
            public string PayATypeName { get; set; }
            public string PayMoney { get; set; }
            /// <summary>
            /// sumQty and sumTotal are lowercase, unlike the other fields in this header.
            /// </summary>
            public string sumQty { get; set; }
            public string sumTotal { get; set; }
            public string OrderCode { get; set; }
            public string VipCardID { get; set; }
            public string isDEALER { get; set; }
            public string BillImage { get; set; }
            public string IfEditBill { get; set; }
            public string PosID { get; set; }
            public string CargoID { get; set; }
            public string CargoName { get; set; }
            public string CargoID2 { get; set; }
            public string CargoName2 { get; set; }
            public string DlyAccount { get; set; }
            public string Explain { get; set; }
            public string PHID { get; set; }
            public string BillCheckCode { get; set; }
            public string OrderLink { get; set; }
            public string SourceBillType { get; set; }
            public string EditBillID { get; set; }
        }

        /// <summary>
        /// Result of a bill upload. ReValue carries the value returned on success.
        /// </summary>
        public class UpLoadBelratorBillServerData
        {
            public string Success { get; set; }
            public string ReValue { get; set; }
            public string MsgType { get; set; }
            public string Detail { get; set; }
        }

        /// <summary>
        /// Full bill upload: the header, detail rows and payment rows, all sharing BillNumberID.
        /// </summary>
        public class RootObject
        {
            public System.Collections.Generic.List<BillList> BillList { get; set; }
            public string BillNumberID { get; set; }
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public Billndex Billndex { get; set; }
            public System.Collections.Generic.List<BillPayList> BillPayList { get; set; }
        }

        /// <summary>
        /// One payment line of an uploaded bill.
        /// </summary>
        public class BillPayList
        {
            public string BillNumberID { get; set; }
            public string PayType { get; set; }
            public string PayID { get; set; }
            public string PayTotal { get; set; }
            public string Comment { get; set; }
        }

        /// <summary>
        /// Detail row of a goods-receipt bill. It matches BillList up to PreferenTotal, then adds
        /// SourceQty instead of the extra pricing and source fields.
        /// </summary>
        public class YanhuoBillList
        {
            public string BillNumberID { get; set; }
            public string Comment { get; set; }
            public string DetailRowID { get; set; }
            public string KTypeID2_ { get; set; }
            public string KTypeID_ { get; set; }
            public string PDADiscount { get; set; }
            public string PDADiscountPrice { get; set; }
            public string stockuniqueid { get; set; }
            public string ColorID { get; set; }
            public string ColorName { get; set; }
            public string SizeID { get; set; }
            public string SizeName { get; set; }
            public string STypeID_ { get; set; }
            public string PDAPrice { get; set; }
            public string PDAQty { get; set; }
            public string PTypeID_ { get; set; }
            public string PTypeName { get; set; }
            public string UintName { get; set; }
            public string UintRate { get; set; }
            public string UnitID_ { get; set; }
            public string UnitNum { get; set; }
            public string DetailType { get; set; }
            public string UsedType { get; set; }
            public string Serial { get; set; }
            public string Goodsorder { get; set; }
            public string Goodsnumber { get; set; }
            public string Producedate { get; set; }
            public string Validdate { get; set; }
            public string OrderID { get; set; }
            public string ParBarcode { get; set; }
            public string PackQty { get; set; }
            public string PreferenTotal { get; set; }
            public string SourceQty { get; set; }
        }

        /// <summary>
        /// Header of a goods-receipt bill. It adds BillTypeID, and the login date field is spelt
        /// Logindate, not LoginDate as in Billndex.
        /// </summary>
        public class YanhuoBillndex
        {
            public string STypeID_ { get; set; }
            public string STypeID2_ { get; set; }
            public string ImgIn { get; set; }
            public string LoginId { get; set; }
            public string LoginName { get; set; }
            public string BarterType { get; set; }
            public string BTypeID_ { get; set; }
            public string BillDate { get; set; }
            public string BillCode { get; set; }
            public string BillNumberID { get; set; }
            public string BillType { get; set; }
            public string BillTypeID { get; set; }
            public string Comment { get; set; }
            public string DTypeID_ { get; set; }
            public string ETypeID_ { get; set; }
            public string KTypeID2_ { get; set; }
            public string KTypeID_ { get; set; }
            public string PriceTrack { get; set; }
            public string UserFullName { get; set; }
            public string UserTypeID { get; set; }
            public string Logindate { get; set; }
            public string PreferenceMoney { get; set; }
            public string PayATypeID_ { get; set; }
            public string PayATypeName { get; set; }
            public string PayMoney { get; set; }
            public string sumQty { get; set; }
            public string sumTotal { get; set; }
            public string OrderCode { get; set; }
            public string VipCardID { get; set; }
        }

        /// <summary>
        /// Goods-receipt upload with header and detail rows. Unlike RootObject, it has no payment
        /// list.
        /// </summary>
        public class YanhuoRootObject
        {
            public System.Collections.Generic.List<YanhuoBillList> BillList { get; set; }
            public string BillNumberID { get; set; }
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public YanhuoBillndex Billndex { get; set; }
        }

        /// <summary>
        /// Stock report request. NotZreo is an int, so an absent value binds as 0.
        /// </summary>
        public class GetStockReportRootObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string SortID { get; set; }
            public string KTypeID_ { get; set; }
            public string PTypeID_ { get; set; }
            public string PTypeCondition { get; set; }
            public string ClassLinear { get; set; }
            public string CountNub { get; set; }
            public string CodeWord { get; set; }
            public string LoginID { get; set; }
            public string STypeID_ { get; set; }
            public int NotZreo { get; set; }
        }

        /// <summary>
        /// Stock report per colour and size. It carries both show0 as text and NotZreo as an int.
        /// </summary>
        public class GetStockFZReportRootObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string ColorID { get; set; }
            public string KTypeID_ { get; set; }
            public string PTypeID_ { get; set; }
            public string SizeID { get; set; }
            public string CountNub { get; set; }
            public string CodeWord { get; set; }
            public string STypeID_ { get; set; }
            public string LoginID { get; set; }
            public string show0 { get; set; }
            public int NotZreo { get; set; }
        }

        /// <summary>
        /// Stock-by-location report down to colour and size.
        /// </summary>
        public class GetStockAreaReportRootObject
        {
            public string LoginID { get; set; }
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string SortID { get; set; }
            public string PTypeID_ { get; set; }
            public string KTypeID_ { get; set; }
            public string STypeID_ { get; set; }
            public string CountNub { get; set; }
            public string CodeWord { get; set; }
            public string CargoID { get; set; }
            public string ColorID { get; set; }
            public string SizeID { get; set; }
        }

        /// <summary>
        /// Visit count for one date. ZT is the status filter.
        /// </summary>
        public class BaiFangCountRootObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string LoginID { get; set; }
            public string Date { get; set; }
            public string ZT { get; set; }
            public string CountNub { get; set; }
        }

        #region 7.6.2 应提醒应收账款(所有)单据列表
        /// <summary>
        /// 7.6.2 应提醒应收账款(所有)单据列表
        /// </summary>
        public class GetReceivableListReportRootObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 单据开始时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 单据结束时间
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 客户ID
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
        }
        #endregion

        #region 7.6.1应付账款往来客户余额列表（所有）
        /// <summary>
        /// 7.6.1应付账款往来客户余额列表（所有）
        /// </summary>
        public class GetBTypeAPTotalReportRootObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 往来账户ID
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 往来账户等级：0会计科目，1往来单位，4往来职员，5往来部门
            /// </summary>
            public string ClassLinear { get; set; }
            /// <summary>
            /// 排序字段
            /// </summary>
            public string SortParam { get; set; }
            /// <summary>
            /// 排序方式0倒序 1顺序
            /// </summary>
            public string SortType { get; set; }

            /// <summary>
            /// Builds the ORDER BY clause from the column argument, not from SortParam; the caller
            /// passes whichever column it wants. The result begins with a space so it can be
            /// appended straight after a query. For example, "Name" with SortType "0" gives " ORDER
            /// BY  Name DESC".
            /// </summary>
            public string GetOrderBySql(string column)
            {
                // Null, blank and the literal "Empty" all mean no sorting, and the result is an
                // empty string.
                if (string.IsNullOrWhiteSpace(column)
                     || column == "Empty")
                {
                    return "";
                }
                else
                {
                    // Every character must be a letter, digit, underscore, dot or square bracket.
                    // The first other character, such as a space, comma or quote, drops the whole
                    // clause and returns an empty string, so the query runs unsorted.
                    foreach (char c in column)
                    {
                        // char.IsLetterOrDigit accepts any Unicode letter or digit, so non-Latin
                        // column names also pass.
                        if (!char.IsLetterOrDigit(c) && c != '_' && c != '.' && c != '[' && c != ']')
                        {
                            return "";
                        }
                    }
                    //0倒序 1顺序
                    return " ORDER BY  " + column + (this.SortType == "0" ? " DESC" : " ASC");
                }
            }
            /// <summary>
            /// 是否显示应付余额为0的数据
            /// </summary>
            public string isShowAPZero { get; set; }
            /// <summary>
            /// 是否显示应收余额为0的数据
            /// </summary>
            public string isShowARZero { get; set; }
        }
        #endregion

        #region 7.6.3 应付账款往来客户余额列表（有小数店）
        /// <summary>
        /// 7.6.3应付账款往来客户余额列表（有小数店）
        /// </summary>
        public class GetBTypeAPTotalLinearReportRootObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 往来账户ID
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// SumpBalance账户余额，ARSumpBalance应收总余额，APSumpBalance应付总余额，ARNow应收欠款，APNow应付欠款
            /// </summary>
            public string SortID { get; set; }
            /// <summary>
            /// 是否显示应付余额为0的数据
            /// </summary>
            public string isShowAPZero { get; set; }
            /// <summary>
            /// 是否显示应收余额为0的数据
            /// </summary>
            public string isShowARZero { get; set; }
        }
        #endregion

        #region 7.7 查询职员销售统计报表
        /// <summary>
        /// 7.7 查询职员销售统计报表
        /// </summary>
        public class GetSaleDetailReportRootObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// 排序列名
            /// </summary>
            public string SortID { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 仓位ID
            /// </summary>
            public string KTypeID_ { get; set; }
            /// <summary>
            /// 存货ID
            /// </summary>
            public string PTypeID_ { get; set; }
            /// <summary>
            /// 职员ID
            /// </summary>
            public string ETypeID_ { get; set; }
            /// <summary>
            /// 门店ID
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 是否显示0库存数据
            /// </summary>
            public int NotZreo { get; set; }
            /// <summary>
            /// 部门ID
            /// </summary>
            public string DTypeID_ { get; set; }
            /// <summary>
            /// 颜色ID
            /// </summary>
            public string ColorID { get; set; }
            /// <summary>
            /// 尺码ID
            /// </summary>
            public string SizeID { get; set; }
        }
        #endregion

        #region 7.9.1 返单明细统计表
        /// <summary>
        /// 7.9.1 返单明细统计表
        /// </summary>
        public class FZSearchFZGetBillCourseRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }

            /// <summary>
            /// 开始下单时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束下单时间
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// The fields from here on use mixed casing such as EtypeID_ and KtypeID_. JSON must
            /// match the exact names.
            /// </summary>
            public string State { get; set; }
            public string EtypeID_ { get; set; }
            public string BillCode { get; set; }
            public string KtypeID_ { get; set; }
            public string KtypeID2_ { get; set; }
            public string PtypeID_ { get; set; }
            public string SaveBeginDate { get; set; }
            public string SaveEnddate { get; set; }
            public string StypeID_ { get; set; }
        }
        #endregion

        #region 7.9.2 返单单据明细
        /// <summary>
        /// 7.9.2 返单单据明细
        /// </summary>
        public class GetFZFZGetBillCourseDetailRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }

            /// <summary>
            /// Identifies the bill whose history is fetched.
            /// </summary>
            public string Vchcode { get; set; }
        }
        #endregion

        #region 7.3.6 服装行业业务信息统计表
        /// <summary>
        /// 7.3.6 服装行业业务信息统计表
        /// </summary>
        public class GetBusinessInReportRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 排序列名
            /// </summary>
            public string SortID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// Has no doc comment, unlike its neighbours; it is still sent with the query.
            /// </summary>
            public string LoginID { get; set; }
            
            /// <summary>
            /// Season filter for this statistics query.
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 申请终止单据状态 标识,符号分割
            /// </summary>
            public string IsBusiness { get; set; }

            /// <summary>
            /// 门店
            /// </summary>
            public string BTypeID_ { get; set; }


            /// <summary>
            /// 往来职员
            /// </summary>
            public string ETypeID_ { get; set; }
            /// <summary>
            /// 业务主管
            /// </summary>
            public string ETypeID2_ { get; set; }
            /// <summary>
            /// 领导审批
            /// </summary>
            public string KTypeID_ { get; set; }

            /// <summary>
            /// 审批类别
            /// </summary>
            public string DTypeID_ { get; set; }
            /// <summary>
            /// 货品编号
            /// </summary>
            public string PTypeID_ { get; set; }
            /// <summary>
            /// 单据编号
            /// </summary>
            public string BillCode { get; set; }
            /// <summary>
            /// 单据类别
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 备注说明
            /// </summary>
            public string Comment { get; set; }
            /// <summary>
            /// 审核起始时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 审核截止时间
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 单据日期起始时间
            /// </summary>
            public string JHBeginDate { get; set; }
            /// <summary>
            /// 单据日期截止时间
            /// </summary>
            public string JHEndDate { get; set; }
            /// <summary>
            /// 申请终止流程状态 标识,符号分割
            /// </summary>
            public string ZT { get; set; }

            /// <summary>
            /// 对单据的时间天数对比：等于从后台查出天数
            /// </summary>
            public string DJTQ { get; set; }
        }
        #endregion

        #region 7.3.2 服装行业业务信息详细统计表
        /// <summary>
        /// 7.3.2 服装行业业务信息详细统计表
        /// </summary>
        public class GetBusinessBillListReportRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 排序列名
            /// </summary>
            public string SortID { get; set; }
            /// <summary>
            /// 类型true查询存货明细 ，false查询单据明细
            /// </summary>
            public string UsedType { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }

            /// <summary>
            /// 申请终止单据状态 标识,符号分割
            /// </summary>
            public string IsBusiness { get; set; }

            /// <summary>
            /// 单据编号
            /// </summary>
            public string BillTypeID { get; set; }


            /// <summary>
            /// 明细查询时单据编号不为空,
            /// </summary>
            public string BillNumberID { get; set; }
        }
        #endregion

        #region 7.3.1 服装行业业务信息单据明细统计表
        /// <summary>
        /// 7.3.1 服装行业业务信息单据明细统计表
        /// </summary>
        public class GetBusinessBillReportRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 排序列名
            /// </summary>
            public string SortID { get; set; }

            /// <summary>
            /// 申请终止单据状态 标识,符号分割
            /// </summary>
            public string IsBusiness { get; set; }

            /// <summary>
            /// 单据编号
            /// </summary>
            public string BillTypeID { get; set; }

            /// <summary>
            /// Bill number whose detail rows are returned.
            /// </summary>
            public string BillNumberID { get; set; }
        }
        #endregion

        #region 7.4服务端可下载升级文件列表
        /// <summary>
        /// 7.4.服务端可下载升级文件列表
        /// </summary>
        public class Successs
        {
            /// <summary>
            /// Single success flag returned as text.
            /// </summary>
            public string Success { get; set; }

        }
        #endregion

        #region 7.4.1 提交业务款升级文件
        /// <summary>
        /// 7.4.1 提交业务款升级文件
        /// </summary>
        public class UpdateRalmevelDatabaseRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }

            /// <summary>
            /// 升级文件版本
            /// </summary>
            public string Version { get; set; }
            /// <summary>
            /// 图片时间戳
            /// </summary>
            public string xiwamaxtime { get; set; }


        }
        #endregion

        #region 7.3.2 返回指定存货图片列表
        /// <summary>
        /// 7.3.2 返回指定存货图片列表
        /// </summary>
        public class GetPTypeImageRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 存货编号
            /// </summary>
            public string PtypeID_ { get; set; }

            /// <summary>
            /// 图片张数
            /// </summary>
            public string NubCount { get; set; }

        }
        #endregion

        #region 7.3.3提交存货信息到待下载表
        /// <summary>
        /// 7.3.3提交存货信息到待下载表
        /// </summary>
        public class UpdateRalmevelCYDatabaseRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 当前操作员名称
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 时间最大值
            /// </summary>
            public string XiwamaxTime { get; set; }
            /// <summary>
            /// 存货资料异动表唯一码
            /// </summary>
            public string XiwamaxNumber { get; set; }
            /// <summary>
            /// 存货资料表异动表还是价格异动表TableType = "Tb_BasicData_PType,Tb_BasicData_ColorInfo,Tb_BasicData_SizeInfo,Tb_BasicData_SizeGroup" 或 "Tb_BasicData_PTypePrice"
            /// </summary>
            public string Table { get; set; }

            /// <summary>
            /// 价格类型：Wholesale批发价格<br>Retail零售价格<br>Distribution配送价格<br>VIP价格
            /// </summary>
            public string PriceTypes { get; set; }
        }

        #endregion

        #region 7.3.28 返回HTTP服务器数据库时间信息
        /// <summary>
        /// 7.3.28 返回HTTP服务器数据库时间信息
        /// </summary>
        public class GetDBtimeRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// Client version sent alongside the time request.
            /// </summary>
            public string Version { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }

        }
        #endregion

        #region 7.3.3 返回指定存货图片列表
        /// <summary>
        /// 7.3.3 返回指定存货图片列表
        /// </summary>
        public class GetImagesRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 存货编号
            /// </summary>
            public string PtypeID_ { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
        }
        #endregion

        #region 6.1 SetPDA中单据图片上传

        /// <summary>
        /// 6.1 SetPDA中单据图片上传
        /// </summary>
        public class UploadImageRootObject
        {
            /// <summary>
            /// UpLoad图片集合，Exam单据表头，Detailreference单据表身
            /// </summary>
            public System.Collections.Generic.List<UploadImageBillindexList> UPbillList { get; set; }
            /// <summary>
            /// 单据编号
            /// </summary>
            public string BillID { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 服务器名称，默认CityIxverix_Server
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// UpLoad图片集合，Exam单据表头，Detailreference单据表身
            /// </summary>
            public UploadImageBillindex Upbillindex { get; set; }

        }
        #endregion

        #region 单据表头
        /// <summary>
        /// 单据表头
        /// </summary>
        public class UploadImageBillindex
        {
            /// <summary>
            /// 单据编号
            /// </summary>
            public string BillID { get; set; }
            /// <summary>
            /// 机构ID
            /// </summary>
            public string BranchID { get; set; }

            /// <summary>
            /// 机构名称
            /// </summary>
            public string BranchName { get; set; }
            /// <summary>
            /// 单据日期
            /// </summary>
            public string Billdate { get; set; }
            /// <summary>
            /// 职员编号，登陆操作员编码
            /// </summary>
            public string ETypeID_ { get; set; }
            /// <summary>
            /// 当前设备的唯一ID
            /// </summary>
            public string DeviceID { get; set; }
            /// <summary>
            /// 拍照时的GPS数据
            /// </summary>
            public string GPS { get; set; }
            /// <summary>
            /// 拍照时的该GPS信息转换后的地址
            /// </summary>
            public string Address { get; set; }
            /// <summary>
            /// 备注说明
            /// </summary>
            public string Comment { get; set; }

            /// <summary>
            /// The flag fields from here to Obligate1 are passed through as text without
            /// interpretation in this type.
            /// </summary>
            public string Deleted { get; set; }
            public string Isstop { get; set; }
            public string Zt { get; set; }
            public string Obligate2 { get; set; }
            public string Obligate1 { get; set; }
        }
        #endregion

        #region 单据表身
        /// <summary>
        /// 单据表身
        /// </summary>
        public class UploadImageBillindexList
        {
            /// <summary>
            /// 单据编号
            /// </summary>
            public string Billid { get; set; }
            /// <summary>
            /// 图片类型类型表
            /// </summary>
            public string ImageTypeid { get; set; }
            /// <summary>
            /// 图片编码
            /// </summary>
            public string ImgIn { get; set; }
            /// <summary>
            /// 行编号顺序
            /// </summary>
            public string Times { get; set; }
            /// <summary>
            /// 图片路径
            /// </summary>
            public string Detailrowid { get; set; }
            /// <summary>
            /// 备注说明
            /// </summary>
            public string Comment { get; set; }

            /// <summary>
            /// Same pass-through flag fields as on the header.
            /// </summary>
            public string Deleted { get; set; }
            public string Isstop { get; set; }
            public string Obligate2 { get; set; }
            public string Obligate1 { get; set; }
        }
        #endregion

        #region 7.1 SetPDA中单据图片上传

        /// <summary>
        /// 7.1 SetPDA中单据图片查看Base64
        /// </summary>
        public class GetPtypeImagesRootObject
        {

            /// <summary>
            /// 服务器名称，默认CityIxverix_Server
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 图片数量
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 单据编号
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 单据编号
            /// </summary>
            public string PTypeID_ { get; set; }
        }
        #endregion

        #region 6.15 查询存货更新标识
        /// <summary>
        /// 6.15查询存货更新标识
        /// </summary>
        public class ZtUniqueRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }

            /// <summary>
            /// Client version used when asking for update markers.
            /// </summary>
            public string Version { get; set; }

        }
        #endregion

        #region 6.10 签到接口
        /// <summary>
        /// 6.10签到接口
        /// </summary>
        public class BaiduSignRootObject
        {

            /// <summary>
            /// EditionName and DbName have no doc comments, but every sign request here carries
            /// them.
            /// </summary>
            public string EditionName { get; set; }
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码,test001
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// LoginName操作员姓名
            /// </summary>
            public string LoginName { get; set; }
            /// <summary>
            /// 上线6，下线7，暂时离开8
            /// </summary>
            public string OnLinetype { get; set; }
            /// <summary>
            /// 签到2，物品签出15，物品签入16
            /// </summary>
            public string QianType { get; set; }
            /// <summary>
            /// 时间日期戳
            /// </summary>
            public string Datetime { get; set; }
            /// <summary>
            /// 客户ID
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 签到时为空，签出时为签出的物品状态,良好,破损，待修复
            /// </summary>
            public string State { get; set; }
            /// <summary>
            /// 机构ID
            /// </summary>
            public string DepartmentID { get; set; }
            /// <summary>
            /// 机构名称
            /// </summary>
            public string DepartmentName { get; set; }
            /// <summary>
            /// 经度
            /// </summary>
            public string Longitude { get; set; }
            /// <summary>
            /// 纬度
            /// </summary>
            public string Latitude { get; set; }
            /// <summary>
            /// 地址
            /// </summary>
            public string Address { get; set; }
            /// <summary>
            /// 精度,50米误差范围
            /// </summary>
            public string Accuracy { get; set; }
            /// <summary>
            /// 操作员手机IMEI码
            /// </summary>
            public string IMEI { get; set; }
            /// <summary>
            /// 操作员移动电话
            /// </summary>
            public string Phonenub { get; set; }

            /// <summary>
            /// Reserved text field, stored as received.
            /// </summary>
            public string Obligate { get; set; }
            /// <summary>
            /// 预留字段
            /// </summary>
            public string Obligate1 { get; set; }
            /// <summary>
            /// 备注说明
            /// </summary>
            public string Comment { get; set; }
            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 实际加密时采用起签账号LodeID去截取CodeWord
            /// </summary>
            public string LodeID { get; set; }
        }
        #endregion

        #region 6.7 查询考勤签到，7.3.1.31查询巡店拜访列表
        /// <summary>
        /// 6.7查询考勤签到
        /// </summary>
        public class GetBaiduSignRootObject
        {
            /// <summary>
            /// Server name; this shape has no separate doc comment for it.
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// Land+DB开始时间戳
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// Land+DB结束时间戳
            /// </summary>
            public string EndDate { get; set; }
            
            /// <summary>
            /// 企业唯一编码,test001
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }
        }
        #endregion

        #region 6.1.6 查询考勤签到列表根据签到签出时间排序,7.3.1.32查询巡店拜访列表根据签到签出时间排序
        /// <summary>
        /// 6.1.6 查询考勤签到列表根据签到签出时间排序
        /// </summary>
        public class GetBaiduSignBySignTypeRootObject
        {
            /// <summary>
            /// Server name; this shape has no separate doc comment for it.
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// Land+DB开始时间戳
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// Land+DB结束时间戳
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 企业唯一编码,test001
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 参数是空查询所有否则查询指定操作员编号
            /// </summary>
            public string SignType { get; set; }
            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }
        }
        #endregion
        #region 追踪价格上线
        /// <summary>
        /// 追踪价格上线
        /// </summary>
        public class GetPriceTrackOnLineRootObject
        {

            /// <summary>
            /// Server name; this shape has no separate doc comment for it.
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 存货编号
            /// </summary>
            public string PTypeID_ { get; set; }
            /// <summary>
            /// 客户ID
            /// </summary>
            public string BTypeID_ { get; set; }

            /// <summary>
            /// 店铺ID PTypeName返回时使用[Id]识别
            /// </summary>
            public string STypeID_ { get; set; }

            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 追踪表返回条数
            /// </summary>
            public string CountNub { get; set; }

        }
        #endregion

        #region 6.7.1 查询会员资料 vipcard表
        /// <summary>
        /// 6.7.1 会员卡资料表里的保存时间查询此接口
        /// </summary>
        public class GetVipCardRootObject
        {

            /// <summary>
            /// Server name; this shape has no separate doc comment for it.
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数1000
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 零售发卡机构ID
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 开始时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 会员类型
            /// </summary>
            public string CardTypeID { get; set; }
            /// <summary>
            /// 0无效卡,1注册卡,3正常使用卡
            /// </summary>
            public string State { get; set; }
            /// <summary>
            /// 卡号
            /// </summary>
            public string VipCardNo { get; set; }
            /// <summary>
            /// 会员姓名
            /// </summary>
            public string HolderName { get; set; }
            /// <summary>
            /// 电话号码
            /// </summary>
            public string HolderTel { get; set; }
            /// <summary>
            /// 搜索值
            /// </summary>
            public string SearchValue { get; set; }
        }
        #endregion

        #region 6.8 增加往来单位
        /// <summary>
        /// 6.8增加往来单位
        /// </summary>
        public class AddNewBtypeRootObject
        {

            /// <summary>
            /// Server name; this shape has no separate doc comment for it.
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 存货父ID，默认2020
            /// </summary>
            public string Parid { get; set; }
            /// <summary>
            /// 用户编码，供应商编码
            /// </summary>
            public string UserCode { get; set; }
            /// <summary>
            /// 往来单位名称
            /// </summary>
            public string FullName { get; set; }
            /// <summary>
            /// 备用联系地址
            /// </summary>
            public string TelAndAddress { get; set; }
            /// <summary>
            /// 主联系人
            /// </summary>
            public string LinkMan1 { get; set; }
            /// <summary>
            /// 主联系人手机
            /// </summary>
            public string LinkMobile1 { get; set; }
            /// <summary>
            /// 主联系人座机
            /// </summary>
            public string LinkTel1 {get;set;}
            /// <summary>
            /// 主联系人备注
            /// </summary>
            public string LinkComment1 {get;set;}
            /// <summary>
            /// 价格类型
            /// </summary>
            public string PriceType { get; set; }
            /// <summary>
            /// 往来职员编号
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 更改原因
            /// </summary>
            public string UpdateReason { get; set; }
            /// <summary>
            /// 头像
            /// </summary>
            public string Image1 { get; set; }
            /// <summary>
            /// 门头照片
            /// </summary>
            public string Image2 { get; set; }
            /// <summary>
            /// 门内照片
            /// </summary>
            public string Image3 { get; set; }
            /// <summary>
            /// 签到时的经度
            /// </summary>
            public string Longitude { get; set; }

            /// <summary>
            /// 签到时的纬度
            /// </summary>
            public string Latitude { get; set; }
            /// <summary>
            /// 距离
            /// </summary>
            public string Distance { get; set; }

            /// <summary>
            /// 路线编码
            /// </summary>
            public string LineID { get; set; }

            /// <summary>
            /// 操作员
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 供应商Id
            /// </summary>
            public string GatherBTypeID { get; set; }
            /// <summary>
            /// 名称拼音
            /// </summary>
            public string NamePY { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID { get; set; }
        }
        #endregion

        #region 6.8.1 更新往来单位图片修改记录
        /// <summary>
        /// 6.8.1 更新往来单位图片修改记录
        /// </summary>
        public class UploadBtypeDataRootObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 往来单位编号
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 往来单位名称
            /// </summary>
            public string BTypeName { get; set; }
            /// <summary>
            /// 操作员ID
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 修改前地址
            /// </summary>
            public string OldAddress { get; set; }
            /// <summary>
            /// 修改后地址
            /// </summary>
            public string NewAddress { get; set; }
            /// <summary>
            /// 修改原因
            /// </summary>
            public string UpdateReason { get; set; }
            /// <summary>
            /// 主联系人，负责人张三
            /// </summary>
            public string Person { get; set; }
            /// <summary>
            /// 主联系人手机
            /// </summary>
            public string Mobile { get; set; }
            /// <summary>
            /// 主联系人座机
            /// </summary>
            public string Phone { get; set; }
            /// <summary>
            /// 头像
            /// </summary>
            public string Image1 { get; set; }
            /// <summary>
            /// 门头照片
            /// </summary>
            public string Image2 { get; set; }
            /// <summary>
            /// 门内照片
            /// </summary>
            public string Image3 { get; set; }
            /// <summary>
            /// 签到时的经度
            /// </summary>
            public string Longitude { get; set; }
            /// <summary>
            /// 签到时的纬度
            /// </summary>
            public string Latitude { get; set; }
            /// <summary>
            /// 距离
            /// </summary>
            public string Distance { get; set; }
            /// <summary>
            /// 路线编码
            /// </summary>
            public string LineID { get; set; }
            /// <summary>
            /// 价格类型confirminfo[0]
            /// </summary>
            public string priceType { get; set; }
            /// <summary>
            /// 原价格类型
            /// </summary>
            public string oldPriceType { get; set; }

        }
        #endregion

        #region 返单增加往来单位
        /// <summary>
        /// 增加往来单位
        /// </summary>
        public class FZUploadBtypeDataRootObject
        {

            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 往来单位编号
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 往来单位名称
            /// </summary>
            public string BTypeName { get; set; }
            /// <summary>
            /// 操作员ID
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 地址
            /// </summary>
            public string Address { get; set; }
            /// <summary>
            /// 主联系人，负责人张三
            /// </summary>
            public string Person { get; set; }
            /// <summary>
            /// 主联系人手机
            /// </summary>
            public string Mobile { get; set; }
            /// <summary>
            /// 主联系人座机
            /// </summary>
            public string Phone { get; set; }

            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }

            /// <summary>
            /// 编码
            /// </summary>
            public string UserCode { get; set; }
            /// <summary>
            /// 原价格类型
            /// </summary>
            public string PriceTypeid { get; set; }
            /// <summary>
            /// 名称拼音
            /// </summary>
            public string NamePY { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID { get; set; }
        }
        #endregion

        #region 6.7获取往来单位
        /// <summary>
        /// 6.7获取往来单位
        /// </summary>
        public class LookBtypeImageRootObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 往来单位编码
            /// </summary>
            public string BTypeID_ { get; set; }
        }
        #endregion

        #region 返单今日数据
        /// <summary>
        /// 返单今日数据
        /// </summary>
        public class fzTodayDataaRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 季节，商品ID
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 0下单1发货2核销
            /// </summary>
             public string Type { get; set; }
            /// <summary>
            /// 単据开始时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 単据结束时间
            /// </summary>
            public string EndDate { get; set; }
        }
        #endregion

        #region 登录拿权限
        /// <summary>
        /// 登录拿权限
        /// </summary>
        public class LoginRootObject
        {
            /// <summary>
            /// Login request. It carries no EditionName, so the database is named by DbName alone.
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 操作员ID
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 密码
            /// </summary>
            public string PassWord { get; set; }
            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }
        }
        #endregion

        #region 6.4.5 存货收发明细统计表
        /// <summary>
        /// 6.4.5 存货收发明细统计表
        /// </summary>
        public class GetCostReportRootObject
        {
            /// <summary>
            /// 云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登入人
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 仓库ID
            /// </summary>
            public string ETypeID_ { get; set; }
            /// <summary>
            /// 开始时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 存货名称/编码
            /// </summary>
            public string ATypeID_ { get; set; }
        }
        #endregion

        #region 鸽子接口的DeviceToken
        /// <summary>
        /// 鸽子接口
        /// </summary>
        public class ReqJsonPigeon 
        {
            /// <summary>
            /// 企业服务器名称,云店版本类型名称 0200零售企业版
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+企业服务器门店数据库,Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 登录账户ID
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 发送者客户端手机唯一DeviceID
            /// </summary>
            public string DeviceID { get; set; }
            /// <summary>
            /// 发送者客户端设备唯一令牌 默认""
            /// </summary>
            public string DeviceToken { get; set; }

        }
        #endregion
        #region 服装新增存货
        /// <summary>
        /// 服装原有存货
        /// </summary>
        public class InsertP
        {
            /// <summary>
            /// 企业服务器名称
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// 存货父ID，默认2020
            /// </summary>
            public string Parid { get; set; }
            /// <summary>
            /// 用户编码，供应商编码拼音
            /// </summary>
            public string UserCode { get; set; }
            /// <summary>
            /// 往来单位名称
            /// </summary>
            public string FullName { get; set; }
            /// <summary>
            /// 备用联系地址
            /// </summary>
            public string NamePy { get; set; }
         
            /// <summary>
            /// 条码
            /// </summary>
            public string Barcode { get; set; }
            /// <summary>
            /// 主单位
            /// </summary>
            public string Unit1 { get; set; }
            /// <summary>
            /// 辅单位
            /// </summary>
            public string Unit2 { get; set; }
            /// <summary>
            /// 小单位
            /// </summary>
            public string Unit3 { get; set; }
            /// <summary>
            /// 辅单位换算
            /// </summary>
            public string UnitRate2 { get; set; }
            /// <summary>
            /// 小单位换算
            /// </summary>
            public string UnitRate3 { get; set; }
            /// <summary>
            /// 供应商编号
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 货品类型
            /// </summary>
            public string Type { get; set; }
            /// <summary>
            /// 货品规格
            /// </summary>
            public string Standard { get; set; }
            /// <summary>
            /// 产地
            /// </summary>
            public string Area { get; set; }
            /// <summary>
            /// 保质期
            /// </summary>
            public string Issuedate { get; set; }
            /// <summary>
            /// 保质结束期
            /// </summary>
            public string StopDate { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }

            /// <summary>
            /// 尺码组编号
            /// </summary>
            public string Sizegroupid { get; set; }
            /// <summary>
            /// 配色列表,[{JB:1,ID:0000000003}]
            /// </summary>
            private string _SizeIdList = "";
            /// <summary>
            /// Reads come back with leading and trailing commas removed, so ",A,B," returns "A,B".
            /// Inner empty entries such as "A,,B" are kept. Setting null makes the next read throw,
            /// because Trim is called on the stored value.
            /// </summary>
            public string SizeIdList
            {
                get
                {
                    // A string made only of commas reads back as an empty string.
                    return _SizeIdList.TrimStart(',').TrimEnd(',');
                }
                set
                {
                    _SizeIdList = value;
                }
            }


            /// <summary>
            /// 配码列表,[{JB:1,ID:0000000003}]
            /// </summary>
            private string _ColorIdList = "";
            /// <summary>
            /// Same trimming rule as SizeIdList: only the outer commas are stripped, and a null
            /// value makes the read throw.
            /// </summary>
            public string ColorIdList
            {
                get
                {
                    return _ColorIdList.TrimStart(',').TrimEnd(',');
                }
                set
                {
                    _ColorIdList = value;
                }
            }
            /// <summary>
            /// 存货图片Base64集合
            /// </summary>
            public string Img { get; set; }
            /// <summary>
            /// 条码规则编号
            /// </summary>
            public string BarPlan { get; set; }

            /// <summary>
            /// 价格类目
            /// </summary>
            public System.Collections.Generic.List<PriceList> PriceList { get; set; }
        }
        #endregion

         #region 服装修改存货
        /// <summary>
        /// 服装原有存货
        /// </summary>
        public class UpdatePFZ
        {
             /// <summary>
            /// 存货编号
            /// </summary>
            public string PTypeID_ { get; set; }
            /// <summary>
            /// 企业服务器名称
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// 存货父ID，默认2020
            /// </summary>
            public string Parid { get; set; }
            /// <summary>
            /// 用户编码，供应商编码拼音
            /// </summary>
            public string UserCode { get; set; }
            /// <summary>
            /// 往来单位名称
            /// </summary>
            public string FullName { get; set; }
            /// <summary>
            /// 备用联系地址
            /// </summary>
            public string NamePy { get; set; }
         
            /// <summary>
            /// 条码
            /// </summary>
            public string Barcode { get; set; }
            /// <summary>
            /// 主单位
            /// </summary>
            public string Unit1 { get; set; }
            /// <summary>
            /// 辅单位
            /// </summary>
            public string Unit2 { get; set; }
            /// <summary>
            /// 小单位
            /// </summary>
            public string Unit3 { get; set; }
            /// <summary>
            /// 辅单位换算
            /// </summary>
            public string UnitRate2 { get; set; }
            /// <summary>
            /// 小单位换算
            /// </summary>
            public string UnitRate3 { get; set; }
            /// <summary>
            /// 供应商编号
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 货品类型
            /// </summary>
            public string Type { get; set; }
            /// <summary>
            /// 货品规格
            /// </summary>
            public string Standard { get; set; }
            /// <summary>
            /// 产地
            /// </summary>
            public string Area { get; set; }
            /// <summary>
            /// 保质期
            /// </summary>
            public string Issuedate { get; set; }
            /// <summary>
            /// 保质结束期
            /// </summary>
            public string StopDate { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }

            /// <summary>
            /// 尺码组编号
            /// </summary>
            public string Sizegroupid { get; set; }
            /// <summary>
            /// 配色列表,[{JB:1,ID:0000000003}]OldSizeIdList
            /// </summary>
            private string _SizeIdList = "";
            /// <summary>
            /// Same outer-comma trimming as InsertP.SizeIdList. Keep the two in step, since the add
            /// and edit requests carry the same list.
            /// </summary>
            public string SizeIdList
            {
                get
                {
                    return _SizeIdList.TrimStart(',').TrimEnd(',');
                }
                set
                {
                    _SizeIdList = value;
                }
            }


            /// <summary>
            /// 配码列表,[{JB:1,ID:0000000003}]OldColorIdList
            /// </summary>
            private string _ColorIdList = "";
            /// <summary>
            /// Same outer-comma trimming as InsertP.ColorIdList. A null value makes the read throw.
            /// </summary>
            public string ColorIdList
            {
                get
                {
                    return _ColorIdList.TrimStart(',').TrimEnd(',');
                }
                set
                {
                    _ColorIdList = value;
                }
            }

            /// <summary>
            /// 存货图片Base64集合
            /// </summary>
            public string Img { get; set; }
            /// <summary>
            /// 条码规则编号
            /// </summary>
            public string BarPlan { get; set; }

            /// <summary>
            /// 价格类目
            /// </summary>
            public System.Collections.Generic.List<PriceList> PriceList { get; set; }
        }
        #endregion
        #region 服装新增存货,服装修改存货
        /// <summary>
        /// 服装新增存货,服装修改存货
        /// </summary>
        public class PriceList
        {
            //[{"PriceType":"Wholesale","PriceValue":"100"},{"PriceType":"Retail","PriceValue":"200"}]
            /// <summary>
            /// 价格类型：Wholesale批发价格，Retail零售价格
            /// </summary>
            public string PriceType { get; set; }
            /// <summary>
            /// 价格值
            /// </summary>
            public string PriceValue { get; set; }
        }
        #endregion

        #region 修改密码
        /// <summary>
        /// Password change for an operator. Both passwords arrive as plain strings in the body.
        /// </summary>
        public class LogUpdatePwdRootObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 旧密码
            /// </summary>
            public string OldPassWord { get; set; }
            /// <summary>
            /// 新密码
            /// </summary>
            public string NewPassWord { get; set; }
            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }
        }
        #endregion

        #region 7.3.36.提交存货采集终端信息
        /// <summary>
        /// 7.3.36提交存货采集终端信息
        /// </summary>
        public class PhoneCheckedRootObject
        {
            /// <summary>
            /// Server name; this shape has no separate doc comment for it.
            /// </summary>
            public string EditionName { get; set; }

            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 当前设备的唯一ID
            /// </summary>
            public string DeviceID { get; set; }
            /// <summary>
            /// 设备操作员
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 设备操作员姓名
            /// </summary>
            public string LoginName { get; set; }
        }
        #endregion

        #region 6.82  盘点任务开启关闭状态
        /// <summary>
        /// 6.82  盘点任务开启关闭状态
        /// </summary>
        public class StockPDStateRootObject
        {

            /// <summary>
            /// Server name; this shape has no separate doc comment for it.
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码,test001
            /// </summary>
            public string KTypeID_ { get; set; }
            /// <summary>
            /// Land+DB开始时间戳
            /// </summary>
            public string Time { get; set; }
            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }
        }
        #endregion

        #region 门店分析-储值趋势报表

        /// <summary>
        /// Stored-value trend request. It uses StartDate and LoginId, not the BeginDate and LoginID
        /// used elsewhere.
        /// </summary>
        public class VipCardRechargeObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// Server name for this request.
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginId { get; set; }

            /// <summary>
            /// 开始日期
            /// </summary>
            public string StartDate { get; set; }
            /// <summary>
            /// 结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// Member card number filter.
            /// </summary>
            public string CardNO { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
        }
        #endregion
        #region 门店分析-消费趋势报表

        /// <summary>
        /// Consumption trend request. It follows the same StartDate and LoginId naming as
        /// VipCardRechargeObject.
        /// </summary>
        public class VipCardConsumptionObject
        {
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// Server name for this request.
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// 操作员编号
            /// </summary>
            public string LoginId { get; set; }
            /// <summary>
            /// 开始日期
            /// </summary>
            public string StartDate { get; set; }
            /// <summary>
            /// 结束日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// Member card number filter.
            /// </summary>
            public string CardNO { get; set; }
            /// <summary>
            /// 会员类型 多个用逗号分隔
            /// </summary>
            public string CardType { get; set; }
            /// <summary>
            /// 会员名称
            /// </summary>
            public string VipCardName { get; set; }
            /// <summary>
            /// 会员电话
            /// </summary>
            public string VipCardPhone { get; set; }
            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
        }
        #endregion 

        #region 会员生日信息

        /// <summary>
        /// Member birthday query over a date range for one or more issuing stores.
        /// </summary>
        public class GetVipCardBirthdayObject
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 发卡门店ID,多个门店用逗号分隔
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 查询开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 查询截止日期
            /// </summary>
            public string EndDate { get; set; }

            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }
            
        }
        #endregion

        #region 货品采购明细

        /// <summary>
        /// Purchase detail by item. NotZero is text here.
        /// </summary>
        public class GetProcurementGoodsStatObject
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 查询开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 查询截止日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 货品编码
            /// </summary>
            public string PTypeID_ { get; set; }
            /// <summary>
            /// 往来客户编码
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 收货机构编码
            /// </summary>
            public string ETypeID_ { get; set; }
            /// <summary>
            /// 收货仓位编码
            /// </summary>
            public string KTypeID_ { get; set; }
            /// <summary>
            /// 收货部门ID
            /// </summary>
            public string DTypeID_ { get; set; }
            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID_ {get;set;}
            /// <summary>
            /// 操作员ID
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }

            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 显示0库存数据
            /// </summary>
            public string NotZero { get; set; }
            /// <summary>
            /// 排序规则
            /// </summary>
            public string SortID { get; set; }
        }
        #endregion

        #region 采购进销存汇总
        /// <summary>
        /// Purchase summary by supplier. The start date field is the lowercase beginDate, so JSON
        /// must match it.
        /// </summary>
        public class GetProcurementSupplierStatObject
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 查询开始日期
            /// </summary>
            public string beginDate { get; set; }
            /// <summary>
            /// 查询截止日期
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 货品编码
            /// </summary>
            public string PTypeID_ { get; set; }
            /// <summary>
            /// 往来客户编码
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 收货机构编码
            /// </summary>
            public string ETypeID_ { get; set; }
            /// <summary>
            /// 收货仓位编码
            /// </summary>
            public string KTypeID_ { get; set; }
            /// <summary>
            /// 收货部门ID
            /// </summary>
            public string DTypeID_ { get; set; }

            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 操作员ID
            /// </summary>
            public string LoginID { get; set; }

            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }

            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }

        }
        #endregion

        #region 采购明细表
        /// <summary>
        /// Purchase detail report. NotZero is an int here, so an absent value binds as 0.
        /// </summary>
        public class GetProcurementDetailObject
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 排序字段
            /// </summary>
            public string SortID { get; set; }


            /// <summary>
            /// 季节ID
            /// </summary>
            public string STypeID_ { get; set; }
            /// <summary>
            /// 开始日期
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束日期
            /// </summary>
            public string EndDate { get; set; }

            /// <summary>
            /// 仓位ID
            /// </summary>
            public string KTypeID_ { get; set; }
            /// <summary>
            /// 存货ID
            /// </summary>
            public string PTypeID_ { get; set; }
            /// <summary>
            /// 操作员ID
            /// </summary>
            public string ETypeID_ { get; set; }
            /// <summary>
            /// 往来部门ID
            /// </summary>
            public string DTypeID_ { get; set; }
            /// <summary>
            /// 往来单位ID
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 颜色组ID
            /// </summary>
            public string ColorID_ { get; set; }
            /// <summary>
            /// 尺码ID
            /// </summary>
            public string SizeID_ { get; set; }

            /// <summary>
            /// 返回条数
            /// </summary>
            public string CountNub { get; set; }

            /// <summary>
            /// 二代接口加密混淆
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员ID
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 0显示 0库存数据
            /// </summary>
            public int NotZero { get; set; }


        }
        #endregion

        #region 相片统计查看获取图片类別
        /// <summary>
        /// Photo statistics by branch, user and image type between two dates.
        /// </summary>
        public class GetPhotoListObject
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员编码
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 开始时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 部门编号
            /// </summary>
            public string BranchID { get; set; }
            /// <summary>
            /// 职员编號
            /// </summary>
            public string UserID { get; set; }
            /// <summary>
            /// 图片分类ID
            /// </summary>
            public string ImageTypeID { get; set; }

            /// <summary>
            /// 查询前10条
            /// </summary>
            public string CountNub { get; set; }
        }
        #endregion

        #region 统计签到，拜访趋势图,签到查询
        /// <summary>
        /// Sign-in and visit totals for one user between two dates.
        /// </summary>
        public class GetSignTotalDataObject
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }

            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员编码
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 开始时间
            /// </summary>
            public string BeginDate { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public string EndDate { get; set; }
            /// <summary>
            /// 职员编号
            /// </summary>
            public string UserID { get; set; }


            /// <summary>
            /// 查询前10条
            /// </summary>
            public string CountNub { get; set; }
        }
        #endregion

        /// <summary>
        /// Generic lookup of base records. TypeId selects the table, Parid the parent, and the
        /// name, code, pinyin, phone and spec fields filter the rows.
        /// </summary>
        public class PBSGetObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string TypeId { get; set; }
            public string Parid { get; set; }
            public string CountNub { get; set; }
            public string UserCode { get; set; }
            public string FullName { get; set; }
            public string PY { get; set; }
            public string Tel { get; set; }
            public string Stand { get; set; }
            public string Type { get; set; }
            public string LoginID { get; set; }
            public string StypeID { get; set; }
        }

        /// <summary>
        /// Lookup of bill types.
        /// </summary>
        public class GetBillTypeObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string Billtype { get; set; }
            public string Type { get; set; }
            public string Typename { get; set; }
            public string LoginID { get; set; }
        }

        /// <summary>
        /// Daily summary between two dates. It carries no login fields.
        /// </summary>
        public class ReportDaySumObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
        }

        /// <summary>
        /// Report permission lookup by YZM and limit type.
        /// </summary>
        public class GetReportPowerObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string YZM { get; set; }
            public string UserLimitType { get; set; }
        }

        /// <summary>
        /// Sales order report by item. CountNub and NotZreo are ints here, so absent values bind as
        /// 0.
        /// </summary>
        public class GetSaleOrderPTypeReportObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string LoginID { get; set; }
            public string CodeWord { get; set; }
            public string BeginDate { get; set; }
            public string EndDate { get; set; }
            public string JHBeginDate { get; set; }
            public string JHEndDate { get; set; }
            public string STypeID_ { get; set; }
            public string KTypeID_ { get; set; }
            public string BTypeID_ { get; set; }
            public string ETypeID_ { get; set; }
            public string PTypeID_ { get; set; }
            public int CountNub { get; set; }
            public int NotZreo { get; set; }
        }

        /// <summary>
        /// Stock-by-location report. CountNub is an int.
        /// </summary>
        public class GetFZStockAreaReportObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string LoginID { get; set; }
            public string CodeWord { get; set; }
            public string STypeID_ { get; set; }
            public string KTypeID_ { get; set; }
            public string PTypeID_ { get; set; }
            public int CountNub { get; set; }
        }

        /// <summary>
        /// Stock-by-location detail down to colour and size. CountNub is an int and NotZero is
        /// text.
        /// </summary>
        public class GetFZStockAreaDetailReportObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string LoginID { get; set; }
            public string CodeWord { get; set; }
            public string STypeID_ { get; set; }
            public string KTypeID_ { get; set; }
            public string PTypeID_ { get; set; }
            public string ColorID { get; set; }
            public string SizeID { get; set; }
            public int CountNub { get; set; }
            public string NotZero { get; set; }
        }

        /// <summary>
        /// Member consumption for one bill. CountNub is an int.
        /// </summary>
        public class VipCardFZConsumptionObject
        {
            public string DbName { get; set; }
            public string EditionName { get; set; }
            public string LoginID { get; set; }
            public string CodeWord { get; set; }
            public string BillType { get; set; }
            public string BillID { get; set; }
            public int CountNub { get; set; }
        }

        #region 存货  进销存总查询 From BILLLIST
        /// <summary>
        /// 查询远程联合单据列表
        /// </summary>
        public class GetBillCodeFromGraspObject
        {
            /// <summary>
            /// 线上服务器名
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// 线上数据库
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 唯一性编码
            /// </summary>
            public string CodeWord { get; set; }


            /// <summary>
            /// 登陆人ID
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            ///近看的单据类型 用逗号隔开 31,34,37 
            /// </summary>
            public string nWork { get; set; }
            /// <summary>
            /// 购销存当前单据类型
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 购销存单据时间
            /// </summary>
            public string BillDate { get; set; }
            /// <summary>
            /// 如果是盘点单时，里面有Oldbillcode用此判断
            /// </summary>

            public string oldBillCode { get; set; }

        }
        #endregion

        #region 登入拿权限
        /// <summary>
        /// Fetches the operator's permissions; Limits names the permission codes asked for.
        /// </summary>
        public class UserLimits
        {
            /// <summary>
            /// 云店版本类型名称 0500VIP管理系统
            /// </summary>
            public string EditionName { get; set; }
            /// <summary>
            /// Land+DB数据库名称
            /// </summary>
            public string DbName { get; set; }
            /// <summary>
            /// 企业唯一编码  测试公司
            /// </summary>
            public string CodeWord { get; set; }
            /// <summary>
            /// 操作员ID
            /// </summary>
            public string LoginID { get; set; }
            /// <summary>
            /// 权限编号
            /// </summary>
            public string Limits { get; set; }

        }
        #endregion

        #endregion
    }
}
