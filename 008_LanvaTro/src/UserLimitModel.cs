using System.Data.SqlClient;
using Renrevex.DBUtility;//Please add references
namespace LanvaTro
{
	/// <summary>
	/// 实体数据访问类UserLimitModel。
	/// </summary>
    public class UserLimitModel
    {
        #region  Model
        /// <summary>
		/// 用户拥有的权限
		/// </summary>
		public string TeamID
		{
			get;
			set;
		}
		/// <summary>
		/// 单据权限
		/// </summary>
		public string LimitID
		{
			get;
			set;
		}
		/// <summary>
		/// 单据权限名称
		/// </summary>
		public string LimitName
		{
			get;
			set;
		}
		/// <summary>
		/// 排序序号
		/// </summary>
		public int SortNum
		{
			get;
			set;
		}
		/// <summary>
		/// 单据标识
		/// </summary>
		public int BillTag
		{
			get;
			set;
		}
		/// <summary>
		/// 主菜单
		/// </summary>
		public int HasMain
		{
			get;
			set;
		}
		/// <summary>
		/// 编辑
		/// </summary>
		public int HasBillEdit
		{
			get;
			set;
		}
		/// <summary>
		/// 记账
		/// </summary>
		public int HasBillAccount
		{
			get;
			set;
		}
		/// <summary>
		/// 红冲
		/// </summary>
		public int HasBillRedAccount
		{
			get;
			set;
		}
		/// <summary>
		/// 查询
		/// </summary>
		public int HasBillQuery
		{
			get;
			set;
		}
		/// <summary>
		/// 提取
		/// </summary>
		public int HasBillCall
		{
			get;
			set;
		}
		/// <summary>
		/// 分享
		/// </summary>
		public int HasBillShare
		{
			get;
			set;
		}
		/// <summary>
		/// 审核
		/// </summary>
		public int HasBillAudit
		{
			get;
			set;
		}
		/// <summary>
		/// 盘点
		/// </summary>
		public int HasBillCheck
		{
			get;
			set;
		}
		/// <summary>
		/// 盘点是否进行拣货检查
		/// </summary>
		public int HasBillPickCheck
		{
			get;
			set;
		}
		/// <summary>
		/// 说明
		/// </summary>
		public string Explain
		{
			get;
			set;
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string Comment
		{
			get;
			set;
		}
		/// <summary>
		/// 是否总部
		/// </summary>
		public int HeadquartersTag
		{
			get;
			set;
		}
		/// <summary>
		/// 是否自营
		/// </summary>
		public int SelfShopTag
		{
			get;
			set;
		}
		/// <summary>
		/// 是否加盟商超
		/// </summary>
		public int ShoppeTag
		{
			get;
			set;
		}
		/// <summary>
		/// 是否加盟个体
		/// </summary>
		public int JoinShopTag
		{
			get;
			set;
		}
		#endregion Model

        /// <summary>
        /// Defaults give a new record menu access and headquarters scope only. Every bill right and
        /// the other store-type tags start at 0, so each must be granted explicitly.
        /// </summary>
        public UserLimitModel()
        {

            SortNum = 0;
            BillTag = 0;
            // 1 on a flag means granted or applies and 0 means not. The int flags are meant to
            // hold only these two values.
            HasMain = 1;
            HasBillEdit = 0;
            HasBillAccount = 0;
            HasBillRedAccount = 0;
            HasBillQuery = 0;
            HasBillCall = 0;
            HasBillShare = 0;
            HasBillAudit = 0;
            HasBillCheck = 0;
            // The pick check during stock count is kept apart from HasBillCheck and defaults off
            // even when a count right is later granted.
            HasBillPickCheck = 0;
            // Empty strings rather than null, so the record can be written without null handling
            // for these columns.
            Explain = "";
            Comment = "";
            // Headquarters is the only store type on by default. The other three tags can be set
            // independently of it.
            HeadquartersTag = 1;
            SelfShopTag =0;
            ShoppeTag= 0;
            JoinShopTag= 0;


        }
    }
}
