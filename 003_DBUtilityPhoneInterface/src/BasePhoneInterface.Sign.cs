using System;
using System.Data;
using Model;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 签到：members no edition implements (issue 5).
    /// </summary>
    public partial class BasePhoneInterface
    {
        public virtual bool AddBtypeSign(string DbName, string EtypeId, string BtypeId, string BetweenTime, string LeaveAddress) { throw new NotImplementedException(); }
        public virtual bool BelratorSignCountExists(string DbName, Belrator_SignCount model) { throw new NotImplementedException(); }
        public virtual bool BelratorSignCountUpdate(string DbName, string EmployeeID, string Time, string obligate) { throw new NotImplementedException(); }
        public virtual int BelratorSigningAdd(string DbName, Belrator_Signing model) { throw new NotImplementedException(); }
        public virtual DataSet BelratorSigningGetList(string DbName, string strWhere) { throw new NotImplementedException(); }
        public virtual int Belrator_SignCountAdd(string DbName, Belrator_SignCount model) { throw new NotImplementedException(); }
        public virtual string GetBetweenTime(string DbName, Belrator_Signing model) { throw new NotImplementedException(); }
        public virtual string[] GetDstance(string DbName, Belrator_Signing model) { throw new NotImplementedException(); }
        public virtual string GetLoadTime(string DbName, Belrator_Signing model) { throw new NotImplementedException(); }
        public virtual int GetMaxId(string DbName, string EmployeeID, string Time, string SomeID) { throw new NotImplementedException(); }
        public virtual bool TodayExists(string DbName, Belrator_Signing Signing) { throw new NotImplementedException(); }
        public virtual bool TodayendtimeExists(string DbName, Belrator_Signing model) { throw new NotImplementedException(); }
        public virtual DataTable GetSignTotalDatadal(string DbName, string BeginDate, string EndDate, string LoginID, string UserID) { throw new NotImplementedException(); }
        public virtual DataTable GetBaiduSignBySignType(string DbName, string BeginDate, string EndDate, string UserID, string SignType) { throw new NotImplementedException(); }
        public virtual DataTable GetUserSignDataUserList(string DbName, string SignDate, string LoginID, string SignType) { throw new NotImplementedException(); }
        public virtual DataTable GetUserSignInToDay(GetBaiduSignBySignTypeRootObject json) { throw new NotImplementedException(); }
        public virtual DataTable GetJurisdictionalUserList(ReqBaseJson json) { throw new NotImplementedException(); }
    }
}
