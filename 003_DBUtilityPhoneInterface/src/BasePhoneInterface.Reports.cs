using System;
using System.Data;
using Model;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 报表与单据状态：members no edition implements (issue 8).
    /// </summary>
    public partial class BasePhoneInterface
    {
        public virtual DataTable GetCostReport(string DbName, string STypeid, string StartTime, string EndTime, string Etypeid_, string ATypeID_, string loginid) { throw new NotImplementedException(); }
        public virtual DataSet GetETypeBusinessReportByFZS(ReqJsonGetETypeBusinessReportByFZS json) { throw new NotImplementedException(); }
        public virtual DataTable GetFZStockAreaDetailReportList(GetFZStockAreaDetailReportObject json, int len, out DataTable dt1, out DataTable dtk) { throw new NotImplementedException(); }
        public virtual DataTable GetFZVipCardConsumptionDetail(VipCardFZConsumptionObject back, string billType) { throw new NotImplementedException(); }
        public virtual DataTable GetOnePTypeColorSizeSaleRanking(ReqJsonGetOnePTypeColorSizeSaleRanking json) { throw new NotImplementedException(); }
        public virtual DataTable GetSaleProfitRanking(ReqJsonGetSaleProfitRanking json) { throw new NotImplementedException(); }
        public virtual DataTable SalesRanking(GetSaleTopDataListRootObject json) { throw new NotImplementedException(); }
        public virtual string ConverAuditToIsBusiness(string Business, string BillType) { throw new NotImplementedException(); }
        public virtual bool GetCheckDownLoadState(GetCheckDownLoadState json) { throw new NotImplementedException(); }
        public virtual bool StockPDState(string DbName, string KTypeID_, string Time) { throw new NotImplementedException(); }
        public virtual bool SubmitSendCheckBill(string billnumberid, string DbName, string ETypeID_, string UserTypeID, string BillNumberID) { throw new NotImplementedException(); }
        public virtual string GetTypeidByLid(string DbName, string LoginID) { throw new NotImplementedException(); }
    }
}
