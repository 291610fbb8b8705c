/*
 * Overrides the recharge again, sending the FZSIIV88 field set plus an empty zfborwxGuid entry.
 * The voucher fetch, the five-digit padding and the KJPZ bill-number steps stay the same. VIP card
 * insertion comes from FZSIIV87 through FZSIIV88.
 */
using System;
using System.Collections.Generic;
using DBUtility.DBManager;
using System.Data;
using System.Data.SqlClient;

namespace DBUtility.PhoneInterface
{
    class FZSIIV89 : FZSIIV88
    {
        public override string VipCardRecharge(string DbName, string CardNO, string ETypeID_, string STypeID_, string PayAtypeID_, string PayMoney, string Preferential, string Comment, string LoginID, string BillCode)
        {
            string getcode = "declare @p5 varchar(50) set @p5 = '0' exec FZGetVchNumber; 1 2,125,'" + DateTime.Now.ToString("yyyy-MM-dd") + "','',@p5 output select @p5";
            DataTable dtcode = SQLDBManger.getDbHelper(DbName).Query(getcode).Tables[0];

            string vch = "00000" + dtcode.Rows[0][0].ToString();
            // Keeps the last five characters after left-padding with zeros. A voucher value of "7"
            // gives "00007", so the bill number ends in -00007.
            vch = vch.Substring(vch.Length - 5, 5);
            Preferential = string.IsNullOrEmpty(Preferential) ? "0" : Preferential;
            string strNumber = "KJPZ-" + DateTime.Now.ToString("yyyy-MM-dd") + "-" + vch;
            string result = "false";
            Dictionary<string, object> dic = new Dictionary<string, object>();
            DataTable dt = new DataTable();
            dic["DateTime"] = DateTime.Now.ToString("yyyy-MM-dd");
            dic["CardId"] = CardNO;
            dic["Etypeid"] = ETypeID_;
            dic["Atypeid"] = PayAtypeID_;
            dic["BranchId"] = STypeID_;
            dic["FillMoney"] = PayMoney;
            dic["TVchcode"] = "0";
            dic["Comment"] = Comment;
            dic["IfTrans"] = "0";
            dic["OperatorId"] = ETypeID_;
            dic["strNumber"] = strNumber;
            dic["GiveMoney"] = Preferential;
            dic["mode"] = "1";
            dic["posid"] = 0;
            dic["payType"] = 0;
            dic["FillDateTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Always an empty string here. This key is the only change from the FZSIIV88
            // dictionary.
            dic["zfborwxGuid"] = "";
            // Exceptions from sql_table_cz propagate; otherwise the method returns "true".
            dt = SQLDBManger.getDbHelper(DbName).sql_table_cz("FZCardsFillMoneyPro", dt, dic).Copy();
            result = "true";
            return result;
        }
    }
}
