/*
 * Posts a bill after a chain of checks that each return early. For Sale and Retail bills it checks
 * card balances, and for FZNET or FZSIIV editions it checks whether the bill needs an audit
 * through GetApproved. Only then does it run the PR_BelratorDlyAccount procedure. The outcome is
 * reported in GraspBillDlyAccount, where Success is "1" or "0". The other public methods forward
 * their checks to the interface chosen by edition name.
 */
using System;
using System.Linq;
using DBUtility.PhoneInterface;
using System.Data;
using CuidOcx;
using Model.JsonClass;
using DBUtility.DBManager;

namespace BLL.Interface
{
    /// <summary>
    ///  过账
    /// </summary>
    public class BillPosting
    {
        public bool IfEXistsBillcode(string DbName, string editionname, string  billnumberid, string billtype)
        {
            BasePhoneInterface BillPosting = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            return BillPosting.IfEXistsBillcode(DbName, billnumberid,billtype);
        }
        public bool IfDataTrue(string DbName, string editionname, string billnumberid, string BillType)
        {
            BasePhoneInterface BillPosting = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            return BillPosting.IfDataTrue(DbName, billnumberid, BillType);
        }
        /// <summary>
        /// Posting calls the interface's balance check itself, so for Sale and Retail it runs for
        /// every edition, unlike the filtered CheckVipBalance below.
        /// </summary>
        public GraspBillDlyAccount Posting(GraspBillDlyAccountObject json)
        {
            GraspBillDlyAccount GBDA = new GraspBillDlyAccount();
            BasePhoneInterface BillPosting = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            if(json.BillType =="Sale" || json.BillType=="Retail")
            {
                DataTable dtBalance = BillPosting.CheckVipBalance(json.DbName, json.BillID, json.BillType);
                if (dtBalance != null && dtBalance.Rows.Count > 0)
                {
                    string Card = "";
                    // Every returned row is a card with too little balance; with cards A and B the
                    // detail becomes "A余额不足;B余额不足;", and posting is skipped.
                    foreach (DataRow dr in dtBalance.Rows)
                    {
                        Card += dr["CardNo"]+"余额不足;";
                    }
                    GBDA.Success = "0";
                    GBDA.Detail = Card;
                    GBDA.MsgType = "";
                    return GBDA; 
                }
            }  
            //校验是否需要审核

            if (json.EditionName.ToUpper().Contains("FZNET") || json.EditionName.ToUpper().Contains("FZSIIV"))
            {
                // The edition match ignores case because both sides are upper-cased. A result of 0
                // means the audit flow could not start, and 1 means the bill entered it; both stop
                // with Success "0", while any other value goes on to posting.
                GetApproved gap = new GetApproved();
                int result =gap.IsUserAudits(json.BillID, json.BillType, json.UserID, json.DbName, json.EditionName);
                //进入审核流程
                if (result == 0)
                {
                    GBDA.Success = "0";
                    GBDA.Detail = "单据需要审核，无法直接过账";
                    GBDA.MsgType = "进入审核流程失败";
                    return GBDA; 
                }
                //成功
                else if (result == 1)
                {
                    GBDA.Success = "0";
                    GBDA.Detail = "单据需要审核，进入审核流程";
                    GBDA.MsgType = "进入审核流程";
                    return GBDA; 
                }
            } 
            //校验过后直接过账              

            string perusalcheck = "0";
            //拆零和散拆过账需要根据授权码
            if (json.BillType == "SamePick" || json.BillType == "DistinctPick")
            {
                // Only SamePick and DistinctPick bills pass the value from GetCuid to the
                // procedure; every other bill type passes "0".
                CuidOcx.CuidOcx  ocx=new CuidOcx.CuidOcx ();
                perusalcheck = ocx.GetCuid();
            }
            //进行过账
            DataTable dt = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName).sql_table_billposting("PR_BelratorDlyAccount", json.BillID, perusalcheck);
           
            // Column 0 of the first row is a status and column 1 a message; any status above -1,
            // including 0, counts as success. For example, -1 gives Success "0" with MsgType
            // "DlyAccount:" plus the message.
            if (dt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dt.Rows[0][0]) > -1)
                {
                    GBDA.Success = "1";
                    GBDA.MsgType = "DlyAccount:" + dt.Rows[0][1].ToString();
                    GBDA.Detail = dt.Rows[0][1].ToString();
                }
                else
                {
                    GBDA.Success = "0";
                    GBDA.MsgType = "DlyAccount:" + dt.Rows[0][1].ToString();
                    GBDA.Detail = dt.Rows[0][1].ToString();
                }
            }
            else
            {
                // When the procedure returns no rows, the post is reported as successful with
                // empty texts.
                GBDA.Success = "1";
                GBDA.Detail = "";
                GBDA.MsgType = "";

            }
            return GBDA;
        }

        /// <summary>
        /// 检测卡余额
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="editionName"></param>
        /// <param name="vchcode"></param>
        /// <param name="billType"></param>
        /// <returns></returns>
        public DataTable CheckVipBalance(string dbName, string editionName, string vchcode, string billType)
        {
            BasePhoneInterface BillPosting = PhoneInterfaceManger.getPhoneInterfaceVersion(editionName);
            // This edition match is case-sensitive, so "fznet" does not match; non-matching cases
            // get an empty table with no columns, which callers can read as no shortfall.
            if ((billType == "Sale" || billType == "Retail") && (editionName.Contains("FZNet") || editionName.Contains("FZS")))
            {
                return BillPosting.CheckVipBalance(dbName, vchcode, billType);
            }
            return new DataTable();
        }
        #region 过账标示
        /// <summary>
        /// Result of Posting: Success is "1" or "0", MsgType names the stage that stopped or
        /// finished, and Detail carries the message text.
        /// </summary>
        public class GraspBillDlyAccount
        {
            public string Success { get; set; }
            public string MsgType { get; set; }
            public string Detail { get; set; }
        }
        #endregion

    }
}
