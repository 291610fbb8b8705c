using System;
using System.Data;
using Model;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 微信与基础资料列表：members no edition implements (issue 6).
    /// </summary>
    public partial class BasePhoneInterface
    {
        public virtual DataTable GetPtypeList(string DBName, string loginid, string Parid, string UserCode, string FullName, string PY, string Stand, string Type, string CountNub) { throw new NotImplementedException(); }
        public virtual DataTable GetStockList(string DBName, string loginid, string parid, string Searchstr, string CountNub, string StypeID) { throw new NotImplementedException(); }
        public virtual DataTable GetEmployeeList(string DBName, string loginid, string parid, string SearchStr, string CountNub) { throw new NotImplementedException(); }
        public virtual DataTable GetSTypeList(string DBName, string loginid, string parid, string SearchStr, string CountNub) { throw new NotImplementedException(); }
        public virtual DataTable GetDepartmentList(string DBName, string loginid, string Parid) { throw new NotImplementedException(); }
        public virtual DataTable GetBillTypeList(string DBName, string loginid, string billtype, string type, string typename) { throw new NotImplementedException(); }
        public virtual DataTable GetUserList(string DBName, string weichatid) { throw new NotImplementedException(); }
        public virtual DataTable GetBelrator_User(string DBName, string strWhere) { throw new NotImplementedException(); }
        public virtual DataTable GetALLListWeChat(string DBName, string YZM) { throw new NotImplementedException(); }
        public virtual DataTable GetListWeChat(string DBName, string UserLimitType, string YZM) { throw new NotImplementedException(); }
        public virtual DataTable GetToDayReport(string DBName, string stradate, string enddate) { throw new NotImplementedException(); }
        public virtual DataTable GetUserLimits(string DBName, string LoginID, string Limits) { throw new NotImplementedException(); }
        public virtual DataTable GetCustomerList(string DBName, string loginid, string parid, string usercode, string fullname, string tel, string py, string CountNub) { throw new NotImplementedException(); }
    }
}
