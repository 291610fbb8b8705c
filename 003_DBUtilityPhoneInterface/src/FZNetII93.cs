/*
 * Overrides two members of FZNetII92: the delivery-bill list query GetFZFZGetBillCourse and the
 * VIP card issue method InsertVipCard. The bill query builds SQL text from optional filters and
 * runs it on the DbName database. Unlike its base, it collects every filter, including the a.date
 * bounds, into one strWhere that both real branches append, and it adds a BillSource column.
 * InsertVipCard fills a parameter dictionary from the Model.InsertVip request and calls
 * FN_FZSetVipCard. It then reads VipCards to return the card number and store an optional base64
 * card image. Every failure is reported through the returned string.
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
    /// Declares only these two overrides; every other member comes from FZNetII92.
    /// </summary>
    internal class FZNetII93 : FZNetII92
    {
        #region 配送单
        /// <summary>
        /// 配送单
        /// </summary>
        /// <param name="State">1：已确认，2：已退回，其他：空结果</param>
        /// <param name="KtypeID_">调出仓库</param>
        /// <param name="PtypeID_">商品</param>
        /// <returns></returns>
        public override DataTable GetFZFZGetBillCourse(string DbName, string BeginDate, string EndDate, string State, string EtypeID_, string BillCode, string KtypeID_, string KtypeID2_, string PtypeID_, string SaveBeginDate, string SaveEnddate, string LoginID, string StypeID_)
        {
            DataTable Dt = new DataTable();
            StringBuilder osb = new StringBuilder();
            string strWhere = "";
            #region 加参数验证
            // Every filter argument except PtypeID_ and StypeID_ is trimmed with no null check. An
            // empty or whitespace value skips that filter, and the a.date bounds built here are
            // the only date limit on a.date for State 1 bills.
            if (BeginDate.Trim().Length != 0)
            {
                strWhere = strWhere + "  and  a.date >= '" + BeginDate.Replace("'", "''") + "' ";
            }
            if (EndDate.Trim().Length != 0)
            {
                strWhere = strWhere + "  and  a.date <= '" + EndDate.Replace("'", "''") + "' ";
            }
            //暂存认时间加where条件
            if (SaveBeginDate.Trim().Length != 0)
            {
                // Here the save window bounds a.checkdate, whereas FZNetII92 bounds a.accounttime.
                strWhere = strWhere + "  and  a.checkdate >= '" + SaveBeginDate.Replace("'", "''") + "'  ";
            }
            if (SaveEnddate.Trim().Length != 0)
            {
                strWhere = strWhere + "  and  a.checkdate <= '" + SaveEnddate.Replace("'", "''") + "' ";
            }

            if (EtypeID_.Trim().Length != 0)
            {
                strWhere = strWhere + "  and  a.EtypeId like '" + EtypeID_.Replace("'", "''") + "%' ";
            }
            if (BillCode.Trim().Length != 0)
            {
                strWhere = strWhere + "  and  a.number like '%" + BillCode.Replace("'", "''") + "%' ";
            }
            if (KtypeID_.Trim().Length != 0)
            {
                strWhere = strWhere + "  and  a.KtypeId like '" + KtypeID_.Replace("'", "''") + "%' ";
            }
            if (KtypeID2_.Trim().Length != 0)
            {
                strWhere = strWhere + "  and  a.KtypeId2 like '" + KtypeID2_.Replace("'", "''") + "%' ";
            }
            // PtypeID_ may be null or blank; a non-blank value keeps a bill when the product id of
            // any of its detail lines starts with it.
            if (!string.IsNullOrEmpty(PtypeID_) && PtypeID_.Trim().Length != 0)
            {
                strWhere = strWhere + "  and  b.ptypeid like '" + PtypeID_.Replace("'", "''") + "%' ";
            }
            // Exact branch match, placed right after Where 1=1 in both queries, so an empty value
            // leaves valid syntax.
            string strWhere2 = !string.IsNullOrEmpty(StypeID_) ? " and   a.BranchId='" + StypeID_.Replace("'", "''") + "' " : "";
            #endregion
            if (State == "1")//已确认
            {
                // BillSource is added after VerifyFlow; the other change from the base select list
                // is in inputname2 below.
                osb.Append("    select distinct (select checkandaccept from branch where branchid=a.branchid) VerifyFlow,a.BillSource,a.vchcode,a.vchtype VCHTYPE,VchType.Name vchname, ");
                osb.Append("   a.draft,a.date,a.number,CASE WHEN a.PHID='1' THEN '配货' WHEN a.PHID='2' THEN '退货' WHEN a.PHID='3' THEN '调配' ELSE '' END phname,a.inputno,a.InputNO1,a.InputNO2,a.InputNO3,a.InputNO4,a.redold,a.redword,a.acceptstate,a.checkandaccept,a.accounttime,a.branchid as ");
                osb.Append("   bctypeid,Branch.FullName stypename, a.branchid2 as bctypeid2,hh.Name stypename2, a.ktypeid,a.ktypeid2,a.btypeId,a.summary,a.comment,a.vipcardid,a.ifcheck,abs(a.qty) qty,a.total, ");
                osb.Append("   (select name from vchtype where vchtype=a.vchtype) as vchname,(select fullname from branch where branchid=a.branchid) as bcfullname, ");
                osb.Append("   (select fullname from branch where branchid=a.branchid2) as bcfullname2,(select fullname from stock where typeid=a.ktypeid) as KTypeName, ");
                osb.Append("   (select fullname from stock where typeid=a.ktypeid2) as KType2Name,(select fullname from employee where typeid=a.etypeid) as efullname, ");
                osb.Append("   (select fullname from employee where typeid=a.inputno) as inputname,(select fullname from employee where typeid=a.inputno1) as inputname1, ");
                // For a vchtype other than 230, inputname2 is the inputno4 employee when
                // checkandaccept is 1 (FZNetII92 uses inputno2) and the inputno3 employee when it
                // is 2; for vchtype 230 it is inputno.
                osb.Append("   (select fullname from employee where (a.vchtype<>230 and ((typeid=a.inputno4 and a.checkandaccept=1)  ");
                osb.Append("   or (typeid=a.inputno3 and a.checkandaccept=2 ))) or (a.vchtype=230 and typeid=a.inputno)) as inputname2, ");
                osb.Append("   (select fullname from employee where typeid=a.inputno4) as inputname4,'' as billstate,a.dlyvchcode ,(SELECT IfAudit FROM AuditingBill AB ");
                osb.Append("   WHERE exists(select 1 from AuditingFlowSet AF where AB.AuditingID=AF.AuditingID ) AND AB.VchCode=a.vchcode AND BillIndexType= '1')  ");
                osb.Append("   ifaudit    from dlyndx a inner join (select atypeid,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6 ");
                osb.Append(" from dlydata  union all select atypeId,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6 ");
                osb.Append("  from bakdly) b  on a.vchcode=b.vchcode  left join Branch on Branch.BranchID=a.BranchId left join Branch hh on hh.BranchID=a.BranchId2   ");
                osb.Append("   left join VchType on a.VchType=VchType.VchType  Where 1=1 " + strWhere2 + " and a.vchtype in (235,236,230,232,224)  and (exists(select 1 from  ");
                osb.Append("     FN_GetStockListOfBranchIni('00000','','') l where l.ktypeid=a.ktypeid OR l.ktypeid=a.ktypeid2) OR a.KtypeId = '' )  ");
                // No checkdate bound in the text itself: checkandaccept 0 and 1 both qualify, and
                // dates are limited only by the a.date and a.checkdate clauses in strWhere, when
                // given.
                osb.Append("       and ((a.checkandaccept=1 ) ");
                osb.Append("      or a.checkandaccept=0) and (a.draft =4 or (a.vchtype in (230,232,224) and a.draft=1)) and not exists(select 1 from AuditingBill ab ");
                // strWhere goes last, after the AuditingBill exclusion, so its leading and-clauses
                // extend the where chain; with every filter blank, it is empty.
                osb.Append("        where ab.vchcode=a.vchcode) " + strWhere);
            }
            else if (State == "2")//已退回
            {
                // State 2: returned bills with draft 2, redold 'F' and checkandaccept 0 or 1.
                // BeginDate is written into the text unconditionally here, EndDate only when it is
                // non-blank, and strWhere adds the same bounds again when they are non-blank.
                osb.Append("  select distinct (select checkandaccept from branch where branchid=a.branchid) VerifyFlow,a.BillSource,a.vchcode,a.vchtype VCHTYPE,VchType.Name vchname,  ");
                osb.Append(" a.draft,a.date,a.number,CASE WHEN a.PHID='1' THEN '配货' WHEN a.PHID='2' THEN '退货' WHEN a.PHID='3' THEN '调配' ELSE '' END phname,a.inputno,a.InputNO1,a.InputNO2,a.InputNO3,a.InputNO4,a.redold,a.redword,a.acceptstate,a.checkandaccept,a.accounttime,a.branchid as   ");
                osb.Append(" bctypeid,Branch.FullName stypename, a.branchid2 as bctypeid2,hh.Name stypename2, a.ktypeid,a.ktypeid2,a.btypeId,a.summary,a.comment,a.vipcardid,a.ifcheck,abs(a.qty) qty,a.total,  ");
                osb.Append(" (select name from vchtype where vchtype=a.vchtype) as vchname,(select fullname from branch where branchid=a.branchid) as bcfullname,  ");
                osb.Append(" (select fullname from branch where branchid=a.branchid2) as bcfullname2,(select fullname from stock where typeid=a.ktypeid) as KTypeName,  ");
                osb.Append(" (select fullname from stock where typeid=a.ktypeid2) as KType2Name,(select fullname from employee where typeid=a.etypeid) as efullname,  ");
                osb.Append(" (select fullname from employee where typeid=a.inputno) as inputname,(select fullname from employee where typeid=a.inputno1) as inputname1,  ");
                osb.Append(" (select fullname from employee where (a.vchtype<>230 and ((typeid=a.inputno4 and a.checkandaccept=1)    ");
                osb.Append(" or (typeid=a.inputno3 and a.checkandaccept=2 ))) or (a.vchtype=230 and typeid=a.inputno)) as inputname2,   ");
                osb.Append(" (select fullname from employee where typeid=a.inputno4) as inputname4,'' as billstate,a.dlyvchcode ,(SELECT IfAudit FROM AuditingBill AB   ");
                osb.Append("  WHERE exists(select 1 from AuditingFlowSet AF where AB.AuditingID=AF.AuditingID ) AND AB.VchCode=a.vchcode AND BillIndexType= '1')    ");
                osb.Append("  ifaudit   from dlyndx a  inner join (select atypeid,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6   ");
                osb.Append("      from dlydata  union all select atypeId,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6  ");
                osb.Append("      from bakdly) b  on a.vchcode=b.vchcode left join Branch on Branch.BranchID=a.BranchId left join Branch hh on hh.BranchID=a.BranchId2     ");
                osb.Append(" left join VchType on a.VchType=VchType.VchType Where 1=1 " + strWhere2 + "  and a.vchtype in (  ");
                osb.Append("         235,236,230,232,224)  and (exists(select 1 from FN_GetStockListOfBranchIni('00000','','') l where l.ktypeid=a.ktypeid OR    ");
                osb.Append("         l.ktypeid=a.ktypeid2) OR a.KtypeId = '' ) and a.date >= '" + BeginDate.Replace("'", "''") + "'" + (EndDate.Trim().Length != 0 ? " and a.date <= '" + EndDate.Replace("'", "''") + "'" : "") + " and ((a.checkandaccept=1  ");
                osb.Append("       ) or a.checkandaccept=0) and (a.draft =2 and a.CheckAndAccept<>2    ");
                osb.Append("       and redold='F' or (a.draft =2 and a.CheckAndAccept=2 and redold='F' and a.vchtype = 230))   " + strWhere);
            }
            else
            {
                // Zero-row result with empty-string columns; BillSource, inputname2, inputname4,
                // billstate, dlyvchcode and ifaudit are not among them.
                osb.Append("      select '' VerifyFlow,'' vchcode,'' VCHTYPE,'' vchname,");
                osb.Append("   '' draft,'' date,'' number,''  phname,'' inputno,'' InputNO1,'' InputNO2,'' InputNO3,'' InputNO4,'' redold,'' redword,'' acceptstate,'' checkandaccept,");
                osb.Append("   '' accounttime,'' bctypeid,'' stypename, '' bctypeid2,'' stypename2,'' ktypeid,'' ktypeid2,'' btypeId,'' summary,'' comment,'' vipcardid,'' ifcheck,");
                osb.Append("  ''qty,'' total,'' bcfullname,'' bcfullname2,'' KTypeName,'' KType2Name ,'' efullname,'' inputname,'' inputname1 from  dlyndx where 1=2  ");
            }
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(osb.ToString(), Dt);
        }
        #endregion
        #region VIP卡发卡
        /// <summary>
        /// Returns the stored card number on success, "卡号已存在！" when FN_FZSetVipCard reports -9,
        /// "-1" when any step throws, and otherwise the procedure's code as text.
        /// </summary>
        public override string InsertVipCard(string DbName,Model.InsertVip back)
        {
            try
            {
                Dictionary<string, object> sqlParamsResID = new Dictionary<string, object>();
                Dictionary<string, object> sqlParams = new Dictionary<string, object>();
                DataTable DtPXOS = new DataTable();
                // Keys are the parameter names handed to FN_FZSetVipCard; CardId and the counters
                // below are sent as 0.
                sqlParamsResID["CardId"] = "0";
                sqlParamsResID["HolderName"] = back.Person;
                sqlParamsResID["HolderTel"] = back.Mobile;
                sqlParamsResID["Birthday"] = back.Birthday;
                sqlParamsResID["HolderID"] = back.IDCard;
                // HandOutDate falls back to today's date as yyyy-MM-dd when BeginDate is null or
                // empty, while makeDate below is always today.
                sqlParamsResID["HandOutDate"] = string.IsNullOrEmpty(back.BeginDate) ? DateTime.Now.ToString("yyyy-MM-dd") : back.BeginDate;    //办卡日期
                sqlParamsResID["Email"] = back.Email;
                sqlParamsResID["sex"] = back.SexType;
                sqlParamsResID["HolderAdd"] = back.Address;
                sqlParamsResID["Holderwork"] = back.Company;
                sqlParamsResID["Comment"] = back.Comment;
                sqlParamsResID["AllConsume"] = "0";
                sqlParamsResID["AllIntegral"] = "0";
                sqlParamsResID["LJXFJFJE"] = "0";
                sqlParamsResID["isover"] = "0";
                // The password is sent as the value FZNetII66.SysPassWord returns for PWD with
                // second argument 1, not as typed.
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
                // With no EndDate, the card gets the fixed validDate constant.
                sqlParamsResID["validDate"] = string.IsNullOrEmpty(back.EndDate) ? "2099-01-01" : back.EndDate;
                // HolderPY is derived from the holder name by GetChineseSpell.Convert.
                sqlParamsResID["HolderPY"] = GetChineseSpell.Convert(back.Person);

                sqlParamsResID["UndoIntegral"] = "0";
                sqlParamsResID["BirthType"] = "0";
                sqlParamsResID["VipRefID"] = "0";
                sqlParamsResID["ifstopvipref"] = "1";
                // Every key from here through YearIniMoney carries a fixed value; none is taken
                // from the request.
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
                    // sql_table_erp runs FN_FZSetVipCard with the dictionary, and a copy of its
                    // table replaces DtPXOS. Any exception is swallowed, which leaves DtPXOS as
                    // the empty table created above.
                    DtPXOS = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table_erp("FN_FZSetVipCard", DtPXOS, sqlParamsResID).Copy();
                }
                catch
                {
                }

                //保存卡图片
                string ResID = "";
                // When no row came back, ResID stays empty, so int.Parse in the else branch throws
                // FormatException and the outer catch returns "-1".
                if (DtPXOS.Rows.Count > 0)
                {
                    // The first cell of the first row is the procedure's code: -9 gets the
                    // duplicate-number message, and a positive value leads to the lookup below.
                    ResID = DtPXOS.Rows[0][0].ToString().Trim();
                    // The lookup runs before the code is tested and finds the card by number and
                    // holder name; a null CardNO or Person is compared as an empty string.
                    string vList = "  select CardNO from VipCards where CardNo='" + (back.CardNO ?? "").Replace("'", "''") + "' and HolderName='" + (back.Person ?? "").Replace("'", "''") + "' ";
                    DataTable olist = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(vList).Tables[0];
                    //校验卡号是否已经存在了
                    if (int.Parse(ResID) > 0 && olist.Rows.Count > 0 && olist != null)
                    {
                        // A positive code with a matching VipCards row makes the return value the
                        // stored CardNO: code 57 with card A001 found returns "A001", not "57".
                        ResID = olist.Rows[0][0].ToString();
                        // Graph holds base64 text; invalid base64 throws FormatException, and the
                        // method returns "-1" even though the card row was found.
                        if (!string.IsNullOrEmpty(back.Graph))
                        {
                            //Base64String 转换成byte
                            byte[] bytes = Convert.FromBase64String(back.Graph);
                            //byte转换成文件流
                            MemoryStream ms = new MemoryStream(bytes);
                            BinaryReader reader = new BinaryReader(ms);
                            bytes = reader.ReadBytes(Convert.ToInt32(ms.Length));
                            // The image bytes go in through the @image parameter of WriteImage,
                            // while the card number is embedded as a quoted literal.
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
                    if (int.Parse(ResID) == -9)
                    {
                        return "卡号已存在！";
                    }
                }
                DtPXOS.Dispose();
                // A positive code with no matching VipCards row, or any code other than -9, is
                // returned as its numeric text.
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
