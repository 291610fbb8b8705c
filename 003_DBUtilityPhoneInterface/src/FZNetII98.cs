/*
 * Creates a membership card and records a card top-up. Both build a dictionary of named parameters
 * and pass it to a stored procedure through the helper that SQLDBManger.getDbHelper(DbName)
 * returns. Card creation maps the InsertVip fields and fixed starting values onto FN_FZSetVipCard
 * and reads the first cell of the result as its answer. When a Base64 photo is supplied, it then
 * writes the photo to VipCardsGraph. A top-up first checks EmployeePower for the operator, then
 * fetches a voucher number from FN_VchNumber_Get and passes it with the payment to
 * FZCardsFillMoneyPro.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using DBUtility.DBManager;
using Model;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    ///  会员卡
    /// </summary>
    internal class FZNetII98 : FZNetII97
    {
        /// <summary>
        /// 添加会员卡
        /// </summary>
        /// <param name="DbName">数据库连接</param>
        /// <param name="back">会员卡实体类</param>
        public override string InsertVipCard(string DbName, InsertVip back)
        {
            // Any exception in the method ends in "-1". That includes a non-numeric first cell
            // reaching int.Parse and a Graph value that is not valid Base64.
            try
            {
                // The keys in sq are the parameter names of FN_FZSetVipCard. Values not taken from
                // back are starting values for a new card: zero totals, empty custom fields and
                // state "1".
                Dictionary<string, object> sq = new Dictionary<string, object>();
                Dictionary<string, object> dic_parameter = new Dictionary<string, object>();
                DataTable dtInfo = new DataTable();

                sq["CardId"] = "0";
                sq["HolderName"] = back.Person;
                sq["HolderTel"] = back.Mobile;
                sq["Birthday"] = back.Birthday;
                sq["HolderID"] = back.IDCard;
                // A blank BeginDate falls back to today's date, written as yyyy-MM-dd.
                sq["HandOutDate"] = string.IsNullOrEmpty(back.BeginDate) ? DateTime.Now.ToString("yyyy-MM-dd") : back.BeginDate;
                sq["Email"] = back.Email;
                sq["sex"] = back.SexType;
                sq["HolderAdd"] = back.Address;
                sq["Holderwork"] = back.Company;
                sq["Comment"] = back.Comment;
                sq["AllConsume"] = "0";
                sq["AllIntegral"] = "0";
                sq["LJXFJFJE"] = "0";
                sq["isover"] = "0";
                // PWD is not stored as given. It first passes through FZNetII66.SysPassWord with
                // the argument 1.
                sq["PassWord"] = FZNetII66.SysPassWord(back.PWD, 1);
                sq["Custom1"] = "";
                sq["Custom2"] = "";
                sq["Custom3"] = "";
                sq["Custom4"] = "";
                sq["Custom5"] = "";
                sq["BranchID"] = back.STypeID;
                sq["CardNo"] = back.CardNO;
                sq["Typeid"] = back.CardTypeID;
                sq["makeDate"] = DateTime.Now.ToString("yyyy-MM-dd");
                sq["State"] = "1";
                sq["SaveMoneyvalidDate"] = "2099-01-01";
                // A blank EndDate gives the same fixed far-off date that SaveMoneyvalidDate always
                // gets.
                sq["validDate"] = string.IsNullOrEmpty(back.EndDate) ? "2099-01-01" : back.EndDate;
                // HolderPY is derived from the holder name by GetChineseSpell.Convert.
                sq["HolderPY"] = GetChineseSpell.Convert(back.Person);
                sq["UndoIntegral"] = "0";
                sq["BirthType"] = "0";
                sq["VipRefID"] = "0";
                sq["ifstopvipref"] = "1";
                sq["etypeid"] = "";
                sq["shopid"] = "0";
                sq["Handoutdatetime"] = "";
                sq["bbbirthday"] = "";
                sq["bbsex"] = "0";
                sq["bbfullname"] = "";
                sq["name"] = "";
                sq["shengxiao"] = "0";
                sq["height"] = "0";
                sq["weight"] = "0";
                sq["milk"] = "";
                sq["diapers"] = "";
                sq["Commonbrand"] = "";
                sq["lovecolor"] = "";
                sq["mmheight"] = "0";
                sq["mmweight"] = "0";
                sq["bodytype"] = "";
                sq["BuyType"] = "";
                sq["saletype"] = "0";
                sq["edd"] = "";
                sq["guoming"] = "";
                sq["ptypeids"] = "";
                sq["days"] = "";
                sq["memos"] = "";
                sq["YearIniMoney"] = "0";
                try
                {
                    // If the procedure call itself throws, the method returns "-1" at once. Copy
                    // gives a table of its own that does not depend on the helper's result.
                    dtInfo = SQLDBManger.getDbHelper(DbName).sql_table_erp("FN_FZSetVipCard", dtInfo, sq).Copy();
                }
                catch { return "-1"; }
                string listint = "";
                if (dtInfo.Rows.Count > 0)
                {
                    // The procedure reports through the first cell. The value -9 marks a card
                    // number that already exists and is turned into the duplicate-card message.
                    // For example, a first cell of " -9 " is trimmed, parses to -9 and returns
                    // that message.
                    listint = dtInfo.Rows[0][0].ToString().Trim();
                    if (int.Parse(listint) == -9)
                        return "卡号已存在！";
                    // The photo is written only after the card row was accepted and only when
                    // Graph is non-empty.
                    if (!string.IsNullOrEmpty(back.Graph))
                    {
                        byte[] pBytes = Convert.FromBase64String(back.Graph);
                        MemoryStream ms = new MemoryStream(pBytes);
                        BinaryReader br = new BinaryReader(ms);
                        // ReadBytes over the full stream length hands the decoded bytes on to
                        // WriteImage.
                        pBytes = br.ReadBytes(Convert.ToInt32(ms.Length));
                        // Single quotes in CardNO are doubled so the number can sit inside the SQL
                        // literal, and a null CardNO becomes an empty string. The image bytes
                        // travel separately as the @image parameter.
                        var sqImage = "  insert into VipCardsGraph(CardNo,Graph) values('" + (back.CardNO ?? "").Replace("'", "''") + "',@image ) ";
                        int res = SQLDBManger.getDbHelper(DbName).WriteImage(sqImage, pBytes);
                    }
                }
                // No rows, or a blank first cell, is reported with the same duplicate-card
                // message.
                if (listint.Trim() == "")
                    return "卡号已存在！";
                dtInfo.Dispose();

                // Any other result returns the trimmed first cell as text. For example, " 15 "
                // becomes "15".
                return listint;
            }
            catch
            {
                return "-1";
            }
        }


        /// <summary>
        /// 会员卡充值
        /// </summary>
        /// <param name="DbName">数据库连接</param>
        public override string VipCardRecharge(string DbName, string CardNO, string ETypeID_, string STypeID_, string PayAtypeID_, string PayMoney, string Preferential, string Comment, string LoginID, string BillCode)
        {
            //权限校验
            string str = string.Format(" SELECT COUNT(EtypeId) FROM EmployeePower WHERE  EtypeId = '" + (ETypeID_ ?? "").Replace("'", "''") + "' AND ModuleId = '1005' AND ActionId = '088'; ");
            // The count is cast straight to int. Zero means the operator has no row for module
            // 1005, action 088, and the method returns the message before any voucher number is
            // taken or money recorded.
            object objCount = SQLDBManger.getDbHelper(DbName).GetFirstCell(str);
            if ((int)objCount == 0)
            {
                return "您没有修改优惠的权限,请到管家婆修改权限后再试!"; ;
            }
            // The batch declares an output variable, runs FN_VchNumber_Get for today's date and
            // selects the variable. As a result, Query returns the new number as the first cell of
            // its first table, which is later passed as strNumber.
            string str1 = "declare @p6 nvarchar(4000)  set @p6 = N''  exec FN_VchNumber_Get @VchType = 125,@Date = N'";
            string sql = str1 + DateTime.Now.ToString("yyyy-MM-dd") + "',@BranchId = N'',@PCName = N'',@IsMustNoSame = 1,@Number = @p6 output select @p6";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            // An empty discount is sent as "0".
            Preferential = string.IsNullOrEmpty(Preferential) ? "0" : Preferential;
            string response = "false";

            Dictionary<string, object> dic_parameter = new Dictionary<string, object>();
            DataTable dtInfo = new DataTable();
            dic_parameter["DateTime"] = DateTime.Now.ToString("yyyy-MM-dd");
            dic_parameter["CardId"] = CardNO;
            dic_parameter["Etypeid"] = ETypeID_;
            dic_parameter["Atypeid"] = PayAtypeID_;
            dic_parameter["BranchId"] = STypeID_;
            dic_parameter["FillMoney"] = PayMoney;
            // Ticks are 100-nanosecond units, so dividing the difference from the Unix epoch by
            // 10,000,000 gives whole seconds. For example, a difference of 17,000,000,000 ticks
            // gives 1700.
            dic_parameter["TVchcode"] = (DateTime.Now.ToUniversalTime().Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / 10000000;
            dic_parameter["Comment"] = Comment;
            dic_parameter["IfTrans"] = "0";
            dic_parameter["OperatorId"] = ETypeID_;
            dic_parameter["strNumber"] = dt.Rows[0][0].ToString();
            dic_parameter["YHTotal"] = Preferential;
            dic_parameter["cash"] = "1";
            dic_parameter["shopid"] = "";
            dic_parameter["deskid"] = 0;
            // JMVchcode is computed on its own with the same formula. It can therefore be one
            // second ahead of TVchcode if a second boundary passes between the two lines.
            dic_parameter["JMVchcode"] = (DateTime.Now.ToUniversalTime().Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / 10000000;
            dic_parameter["PayTypeids"] = "0,";
            dic_parameter["zsjf"] = 0;
            // The procedure's returned table is not inspected. The method returns "true" whenever
            // the call returns, and exceptions from any step propagate to the caller because this
            // method has no try block.
            dtInfo = SQLDBManger.getDbHelper(DbName).sql_table_cz("FZCardsFillMoneyPro", dtInfo, dic_parameter).Copy();
            response = "true";
            return response;
        }
    }
}
