/*
 * Business-layer checks and cleanup for bills, keyed by bill type and voucher code. The three
 * If...Exists methods resolve the edition-specific interface from EditionName on each call and
 * return its boolean unchanged. ClearBill goes straight to a fixed data-access object with no
 * edition lookup. The checks take DbName before EditionName.
 */
using Maticsoft.DBUtility;//Please add references
using System.Web;
using Newtonsoft.Json;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
	/// <summary>
	/// belrator_cusstock
	/// </summary>
	public class belrator_cusstock
	{
        /// <summary>
        /// Created with each instance; only ClearBill uses it.
        /// </summary>
        private readonly DBUtility.PhoneInterface.belrator_cusstock dal = new DBUtility.PhoneInterface.belrator_cusstock();
        public belrator_cusstock()
		{}

        #region 接口方法

        public bool IfztExists(string DbName, string EditionName, string billtype, string vchcode)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return PhoneVersion.IfztExists(DbName, billtype, vchcode);
        }

        public bool IfusedExists(string DbName, string EditionName, string billtype, string vchcode)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return PhoneVersion.IfusedExists(DbName, billtype, vchcode);
        }

        public bool IfoverExists(string DbName, string EditionName, string billtype, string vchcode)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return PhoneVersion.IfoverExists(DbName, billtype, vchcode);
        }

        public void ClearBill(string DbName, string BillType, string OrderCode, string BillNumberID)
        {
            // Nothing is returned and nothing is caught, so a failure shows only as an exception.
            dal.ClearBill(DbName, BillType, OrderCode, BillNumberID);
        }
        #endregion
    }
}
