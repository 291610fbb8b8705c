/*
 * Registers and recharges VIP cards in the database that DbName selects through
 * SQLDBManger.getDbHelper. InsertVipCard fills a field dictionary from the caller's InsertVip
 * values and fixed defaults, and passes it to FN_FZSetVipCard. It reads the new card id from the
 * first cell of the result and stores an optional photo under that id. VipCardRecharge first
 * fetches a voucher number and turns it into a KJPZ bill number. It then sends the recharge fields
 * to FZCardsFillMoneyPro.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DBUtility.DBManager;
using System.Data;
using System.Data.SqlClient;

namespace DBUtility.PhoneInterface
{
    class FZSIIV87 : FZSIIV80
    {
        #region IPhoneInterface 成员

        /// <summary>
        /// Returns the new card id on success, or "-1" on any exception. It returns the card-exists
        /// message when the procedure reports -9 or gives no rows. Any other non-positive id is
        /// returned as is, so "0" comes back as "0".
        /// </summary>
        public override string InsertVipCard(string DbName, Model.InsertVip back)
        {
            try
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                DataTable dt = new DataTable();
                Dictionary<string, object> dic1 = new Dictionary<string, object>();
                dic["CardId"] = "0";
                dic["HolderName"] = back.Person;
                dic["HolderTel"] = back.Mobile;
                dic["Birthday"] = back.Birthday;
                dic["HolderID"] = back.IDCard;
                // An empty or null BeginDate falls back to today as yyyy-MM-dd. An empty EndDate
                // likewise falls back to the fixed 2099-01-01 below.
                dic["HandOutDate"] = string.IsNullOrEmpty(back.BeginDate) ? DateTime.Now.ToString("yyyy-MM-dd") : back.BeginDate;
                dic["Email"] = back.Email;
                dic["sex"] = back.SexType;
                dic["HolderAdd"] = back.Address;
                dic["Holderwork"] = back.Company;
                dic["Comment"] = back.Comment;
                dic["AllConsume"] = "0";
                dic["AllIntegral"] = "0";
                dic["LJXFJFJE"] = "0";
                dic["isover"] = "0";
                // The caller's PWD passes through FZSIIV30.SysPassWord, with second argument 1,
                // before it is sent.
                dic["PassWord"] = FZSIIV30.SysPassWord(back.PWD, 1);
                dic["Custom1"] = "";
                dic["Custom2"] = "";
                dic["Custom3"] = "";
                dic["Custom4"] = "";
                dic["Custom5"] = "";
                dic["BranchID"] = back.STypeID;
                dic["CardNo"] = back.CardNO;
                dic["Typeid"] = back.CardTypeID;
                dic["makeDate"] = DateTime.Now.ToString("yyyy-MM-dd");
                dic["State"] = "1";
                dic["validDate"] = string.IsNullOrEmpty(back.EndDate) ? "2099-01-01" : back.EndDate;
                dic["HolderPY"] = GetChineseSpell.Convert(back.Person);
                dic["UndoIntegral"] = "0";
                dic["BirthType"] = "0";
                dic["etypeid"] = "";
                dic["momname"] = "";
                dic["expectbornday"] = "";
                dic["babyname"] = "";
                dic["babybirthday"] = "";
                dic["babyBirthType"] = "2";
                dic["babysex"] = back.SexType;
                dic["paperdiaper"] = "";
                dic["Milkpowder1"] = "";
                dic["Milkpowder2"] = "";
                dic["Milkpowder3"] = "";
                dic["Milkpowder4"] = "";
                dic["RecommendVipID"] = "0";
                dic["operatorid"] = "";
                dic["opbranchid"] = "";
                dic["opsiteid"] = "0";

                dic["AllowdibsMoney"] = "0";
                dic["jfold"] = "0";
                dic["jfnew"] = "0";
                try
                {
                    // A failure inside the procedure call is caught here and reported as "-1".
                    // Copy() gives dt its own table, with its own structure and rows.
                    dt = SQLDBManger.getDbHelper(DbName).sql_table_erp("FN_FZSetVipCard", dt, dic).Copy();
                }
                catch
                {
                    return "-1";
                }
                string cardid = "";
                if (dt.Rows.Count > 0)
                {
                    cardid = dt.Rows[0][0].ToString().Trim();
                    // A non-numeric first cell makes int.Parse throw, and the outer catch turns
                    // that into "-1". For example, " 125 " trims to "125", which is positive, so
                    // "125" is returned after the optional photo insert.
                    if (int.Parse(cardid) > 0)
                    {
                        if (!string.IsNullOrEmpty(back.Graph))
                        {
                            // The photo arrives as base64. The decoded bytes go to WriteImage as
                            // the @image parameter, while cardid, already parsed as an integer, is
                            // placed into the SQL text.
                            byte[] bw = Convert.FromBase64String(back.Graph);
                            System.IO.MemoryStream stream = new System.IO.MemoryStream(bw);
                            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);
                            bw = br.ReadBytes(Convert.ToInt32(stream.Length));
                            string sql = "  insert into VIPGraph(CardID,Graph) values('" + cardid + "',@image ) ";
                            int r = SQLDBManger.getDbHelper(DbName).WriteImage(sql, bw);
                        }
                    }
                    else if (int.Parse(cardid) == -9)
                    {
                        return "卡号已存在！";
                    }
                }
                // cardid is still empty only when the procedure returned no rows, and that case is
                // also reported as the card-exists message.
                if (cardid.Trim() == "")
                {
                    return "卡号已存在！";
                }
                dt.Dispose();
                return cardid;
            }
            catch
            {
                return "-1";
            }
        }


        public override string VipCardRecharge(string DbName, string CardNO, string ETypeID_, string STypeID_, string PayAtypeID_, string PayMoney, string Preferential, string Comment, string LoginID,string BillCode)
        {
            // Calls the numbered procedure FZGetVchNumber;1 with today's date, and the trailing
            // select returns its @p5 output. This method has no try/catch, so a failure here or
            // below reaches the caller.
            string getcode = "declare @p5 varchar(50) set @p5 = '0' exec FZGetVchNumber; 1 2,125,'" + DateTime.Now.ToString("yyyy-MM-dd") + "','',@p5 output select @p5";
            DataTable dtcode = SQLDBManger.getDbHelper(DbName).Query(getcode).Tables[0];

            // Left-pads with zeros and keeps the last five characters, so "37" becomes "00037" and
            // "123456" becomes "23456". Rows[0] throws if the voucher query returns no row.
            string vch = "00000" + dtcode.Rows[0][0].ToString();
            vch = vch.Substring(vch.Length - 5, 5);
            Preferential = string.IsNullOrEmpty(Preferential) ? "0" : Preferential;
            // The bill number takes the form KJPZ-yyyy-MM-dd-00037 and uses the local date.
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
            dt = SQLDBManger.getDbHelper(DbName).sql_table_cz("FZCardsFillMoneyPro", dt, dic).Copy();
            // The result becomes "true" as soon as sql_table_cz returns without throwing.
            result = "true";
            return result;
        }

        #endregion
    }
}
