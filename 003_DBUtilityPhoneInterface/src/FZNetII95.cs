/*
 * Overrides InsertVipCard with the same steps as FZNetII93. It fills a parameter dictionary from
 * the Model.InsertVip request and calls FN_FZSetVipCard on the DbName database. It then reads
 * VipCards to return the stored card number and writes an optional base64 card image to
 * VipCardsGraph. The one change is the extra SaveMoneyvalidDate parameter. The result is text: the
 * card number, the procedure's code, the duplicate-number message for -9, or "-1" when anything
 * throws. GetFZFZGetBillCourse is inherited from FZNetII93.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.IO;
namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Derives from FZNetII93, so the bill query and every other member come from there.
    /// </summary>
    internal class FZNetII95 : FZNetII93
    {
        #region VIP卡发卡
        public override string InsertVipCard(string DbName, Model.InsertVip back)
        {
            try
            {
                Dictionary<string, object> sqlParamsResID = new Dictionary<string, object>();
                Dictionary<string, object> sqlParams = new Dictionary<string, object>();
                DataTable DtPXOS = new DataTable();
                sqlParamsResID["CardId"] = "0";
                sqlParamsResID["HolderName"] = back.Person;
                sqlParamsResID["HolderTel"] = back.Mobile;
                sqlParamsResID["Birthday"] = back.Birthday;
                sqlParamsResID["HolderID"] = back.IDCard;
                // An empty BeginDate issues the card today; makeDate below is always today, and
                // both use the yyyy-MM-dd form.
                sqlParamsResID["HandOutDate"] = string.IsNullOrEmpty(back.BeginDate) ? DateTime.Now.ToString("yyyy-MM-dd") : back.BeginDate;//办卡日期
                sqlParamsResID["Email"] = back.Email;
                sqlParamsResID["sex"] = back.SexType;
                sqlParamsResID["HolderAdd"] = back.Address;
                sqlParamsResID["Holderwork"] = back.Company;
                sqlParamsResID["Comment"] = back.Comment;
                sqlParamsResID["AllConsume"] = "0";
                sqlParamsResID["AllIntegral"] = "0";
                sqlParamsResID["LJXFJFJE"] = "0";
                sqlParamsResID["isover"] = "0";
                sqlParamsResID["PassWord"] = FZNetII66.SysPassWord(back.PWD, 1);
                sqlParamsResID["Custom1"] = "";
                sqlParamsResID["Custom2"] = "";
                sqlParamsResID["Custom3"] = "";
                sqlParamsResID["Custom4"] = "";
                sqlParamsResID["Custom5"] = "";
                sqlParamsResID["BranchID"] = back.STypeID;
                sqlParamsResID["CardNo"] = back.CardNO;
                sqlParamsResID["Typeid"] = back.CardTypeID;
                sqlParamsResID["makeDate"] = DateTime.Now.ToString("yyyy-MM-dd");
                sqlParamsResID["State"] = "1";
                // SaveMoneyvalidDate is fixed whatever the request holds; it is the one parameter
                // that FZNetII93 does not send.
                sqlParamsResID["SaveMoneyvalidDate"] = "2099-01-01";
                sqlParamsResID["validDate"] = string.IsNullOrEmpty(back.EndDate) ? "2099-01-01" : back.EndDate;
                sqlParamsResID["HolderPY"] = GetChineseSpell.Convert(back.Person);

                sqlParamsResID["UndoIntegral"] = "0";
                sqlParamsResID["BirthType"] = "0";
                sqlParamsResID["VipRefID"] = "0";
                sqlParamsResID["ifstopvipref"] = "1";
                sqlParamsResID["etypeid"] = "";
                sqlParamsResID["shopid"] = "0";
                sqlParamsResID["Handoutdatetime"] = "";
                sqlParamsResID["bbbirthday"] = "";
                sqlParamsResID["bbsex"] = "0";
                sqlParamsResID["bbfullname"] = "";
                sqlParamsResID["name"] = "";

                sqlParamsResID["shengxiao"] = "0";
                sqlParamsResID["height"] = "0";
                sqlParamsResID["weight"] = "0";
                sqlParamsResID["milk"] = "";
                sqlParamsResID["diapers"] = "";
                sqlParamsResID["Commonbrand"] = "";
                sqlParamsResID["lovecolor"] = "";

                sqlParamsResID["mmname"] = "";
                sqlParamsResID["mmheight"] = "0";
                sqlParamsResID["mmweight"] = "0";
                sqlParamsResID["bodytype"] = "";
                sqlParamsResID["BuyType"] = "";
                sqlParamsResID["saletype"] = "0";
                sqlParamsResID["edd"] = "";
                sqlParamsResID["guoming"] = "";
                sqlParamsResID["mycomment"] = "";

                sqlParamsResID["ptypeids"] = "";
                sqlParamsResID["days"] = "";
                sqlParamsResID["memos"] = "";
                sqlParamsResID["YearIniMoney"] = "0";
                try
                {
                    // Failures inside the call are swallowed, so DtPXOS may still be the empty
                    // table; that case ends in the "-1" path below because ResID stays empty.
                    DtPXOS = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table_erp("FN_FZSetVipCard", DtPXOS, sqlParamsResID).Copy();
                }
                catch
                {
                }

                //保存卡图片
                string ResID = "";
                if (DtPXOS.Rows.Count > 0)
                {
                    // The code is trimmed before parsing, so surrounding spaces in the cell do not
                    // cause a FormatException.
                    ResID = DtPXOS.Rows[0][0].ToString().Trim();
                    string vList = "  select CardNO from VipCards where CardNo='" + (back.CardNO ?? "").Replace("'", "''") + "' and HolderName='" + (back.Person ?? "").Replace("'", "''") + "' ";
                    DataTable olist = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(vList).Tables[0];
                    //校验卡号是否已经存在了
                    if (int.Parse(ResID) > 0 && olist.Rows.Count > 0 && olist != null)
                    {
                        // ResID switches from the procedure code to the stored CardNO, found by
                        // card number and holder name.
                        ResID = olist.Rows[0][0].ToString();
                        if (!string.IsNullOrEmpty(back.Graph))
                        {
                            //Base64String 转换成byte
                            byte[] bytes = Convert.FromBase64String(back.Graph);
                            //byte转换成文件流
                            MemoryStream ms = new MemoryStream(bytes);
                            BinaryReader reader = new BinaryReader(ms);
                            // All decoded bytes are read back out of the stream and then written
                            // through the @image parameter of WriteImage.
                            bytes = reader.ReadBytes(Convert.ToInt32(ms.Length));
                            string psSql = "  insert into VipCardsGraph(CardNo,Graph) values('" + ResID.Replace("'", "''") + "',@image ) ";
                            int IResID = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).WriteImage(psSql, bytes);
                        }
                    }
                    else if (int.Parse(ResID) == -9)
                    {
                        return "卡号已存在！";
                    }
                }
                else
                {
                    // Reached with ResID still empty, so int.Parse throws and the outer catch
                    // returns "-1" instead of this message.
                    if (int.Parse(ResID) == -9)
                    {
                        return "卡号已存在！";
                    }
                }
                DtPXOS.Dispose();
                return ResID;
            }
            catch (Exception)
            {
                return "-1";
            }
        }
        #endregion
    }
}
