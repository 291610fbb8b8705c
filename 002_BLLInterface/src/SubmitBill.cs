/*
 * Business layer for bill submission and checking. Most methods pass straight through, either to a
 * data-access SubmitBill instance or to the edition-specific BasePhoneInterface that
 * PhoneInterfaceManger picks from the edition name. SubmitSendBillCheck has its own flow. A
 * SendDifference bill is posted by a stored procedure and returns at once. Any other bill must
 * pass a draft check and an audit check, then a check record is inserted, and finally the
 * edition-specific submit runs with a user id looked up from the login. Failures come back as a
 * ResponseJson message instead of an exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Model.JsonClass;
using Newtonsoft.Json.Linq;
using DBUtility.PhoneInterface;
using DBUtility.DBManager;
using DBUtility;

namespace BLL.Interface
{
    using System;

    public class SubmitBill
    {
        /// <summary>
        /// One data-access instance is created per SubmitBill object and is shared by the
        /// pass-through methods and SubmitSendBillCheck.
        /// </summary>
        private readonly DBUtility.PhoneInterface.SubmitBill dal = new DBUtility.PhoneInterface.SubmitBill();

        //判断单据是否已经审核

        public bool IsSubmitBill(string DbName, string BillNumberID, string Billtype, string editionname, string imageimage)
        {
            return dal.IsSubmitBill(DbName, BillNumberID, Billtype, editionname);
        }
        public bool FZPosting(string DbName, string stypeid, string oldvchcode, string yanshouid, string etypeid, string editionname, string billnumberid)
        {
            return dal.FZPosting(DbName, stypeid, oldvchcode, yanshouid, etypeid, editionname, billnumberid);

        }
        public DataTable Posting(string DbName, string vchcode, string newvchcode)
        {
            return dal.Posting(DbName, vchcode, newvchcode);

        }
        public bool FzGetData(string DbName, string DbNameid)
        {
            return dal.FzGetData(DbName, DbNameid);
        }
        public string GerVchcodeById(string DbName, string billnumberid)
        {
            return dal.GerVchcodeById(DbName, billnumberid);
        }

        public bool SubmitSendCheckBill(YanhuoRootObject back)
        {

            string billnumberid = back.Billndex.OrderCode;
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(back.EditionName);
            // The bill index's OrderCode goes in as the first argument, separately from the bill
            // index's own BillNumberID.
            return bpi.SubmitSendCheckBill(billnumberid, back.DbName, back.Billndex.ETypeID_, back.Billndex.UserTypeID, back.Billndex.BillNumberID);
        }
        
        public ResponseJson SubmitSendBillCheck(ReqJsonSubmitSendBillCheck json)
        {
            ResponseJson res = new ResponseJson();
            try
            {
                if (json.BillIndex.BillType == "SendDifference")
                {
                    // The procedure gets the source bill id and "0". The first cell of its first
                    // row is read as a status: -1 or above counts as success, below -1 as failure.
                    // An empty result makes Rows[0] throw, and the catch turns that into the
                    // message.
                    DataTable dt = SQLDBManger.getDbHelper(json.DbName).sql_table_billposting("PR_BelratorDlyAccount", json.BillIndex.SourceBillID, "0");
                    if (Convert.ToInt32(dt.Rows[0][0]) > -1)
                    {
                        res.Success = "1";
                    }
                    else
                    {
                        res.ToResJsonObj("验收失败");
                    }

                    return res;
                }

                //判断是否草稿改单据生成
                DBUtility.PhoneInterface.Belrator_BillIndex model = new DBUtility.PhoneInterface.Belrator_BillIndex();
                // When IfDraft is true for the source bill, the request stops with an "already
                // checked" message before any audit or insert work.
                if (model.IfDraft(json.DbName, json.BillIndex.SourceBillID))
                {
                    res.ToResJsonObj("此单据已经验收");
                    return res;
                }

                //判断人员和单据审核状态
                GetApproved glHelp = new GetApproved();
                // The result is read as a code. 0 returns res with Success left untouched, 1
                // returns an "entered audit" message, and any other value lets the check go ahead.
                int msg = glHelp.IsUserAudits(json.BillIndex.SourceBillID, json.BillIndex.BillType, json.BillIndex.CheckUserID, json.DbName, json.EditionName);
                if (msg == 0)
                {
                    return res;
                }
                else if (msg == 1)
                {
                    res.ToResJsonObj("单据进入审核");
                    return res;
                }

                //生成验收单据
                if (!dal.InsertSendCheckBill(json))
                {
                    res.ToResJsonObj("验收失败");
                    return res;
                }

                BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                // UserID is overwritten from the login id before the submit, so any UserID sent in
                // the request is replaced.
                json.UserID = bpi.GetTypeidByLid(json.DbName, json.LoginID);

                bool bResult = bpi.SubmitSendBillCheck(json);
                if (!bResult)
                {
                    res.ToResJsonObj("验收失败");
                    return res;
                }

                res.Success = "1";

            }
            catch (Exception ex)
            {
                // Any exception, including a database error or an empty SendDifference result,
                // becomes the response message instead of propagating.
                res.ToResJsonObj(ex.Message);
            }
            return res;
           
        }

    }
}
