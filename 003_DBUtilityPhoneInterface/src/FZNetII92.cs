/*
 * Overrides the delivery-bill list query of FZNetII90. GetFZFZGetBillCourse turns its filter
 * arguments into SQL text and runs it on the database named by DbName through
 * getDbHelper(...).sql_table. Optional filters are first gathered into wherePublic and strWhere2.
 * State then picks one of three statements: accepted bills for "1", returned bills for "2", or a
 * zero-row placeholder for any other value. Both real queries read bill headers from dlyndx joined
 * to detail rows from dlydata and bakdly, look up branch, stock, employee and voucher-type names
 * by subquery, and end with wherePublic.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Declares only GetFZFZGetBillCourse; every other member comes from FZNetII90.
    /// </summary>
    internal class FZNetII92 : FZNetII90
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
            string wherePublic = "";
            #region 加参数验证
            // BeginDate, EndDate, SaveBeginDate, SaveEnddate, EtypeID_, BillCode, KtypeID_ and
            // KtypeID2_ are trimmed with no null check, so a null in any of them throws
            // NullReferenceException; pass an empty string to skip a filter.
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
                // Each value goes inside a quoted SQL literal after its single quotes are doubled,
                // so O'Brien becomes 'O''Brien'; here the save window bounds a.accounttime.
                wherePublic = wherePublic + "  and  a.accounttime >= '" + SaveBeginDate.Replace("'", "''") + "'  ";
            }
            if (SaveEnddate.Trim().Length != 0)
            {
                wherePublic = wherePublic + "  and  a.accounttime <= '" + SaveEnddate.Replace("'", "''") + "' ";
            }

            if (EtypeID_.Trim().Length != 0)
            {
                // Ids match as prefixes: EtypeID_ 0012 gives like '0012%', which matches 0012 and
                // 00123 but not 10012; the two warehouse ids and the product id work the same way.
                wherePublic = wherePublic + "  and  a.EtypeId like '" + EtypeID_.Replace("'", "''") + "%' ";
            }
            if (BillCode.Trim().Length != 0)
            {
                // The bill number matches anywhere: BillCode 105 gives like '%105%', which matches
                // both A1050 and 2105.
                wherePublic = wherePublic + "  and  a.number like '%" + BillCode.Replace("'", "''") + "%' ";
            }
            if (KtypeID_.Trim().Length != 0)
            {
                wherePublic = wherePublic + "  and  a.KtypeId like '" + KtypeID_.Replace("'", "''") + "%' ";
            }
            if (KtypeID2_.Trim().Length != 0)
            {
                wherePublic = wherePublic + "  and  a.KtypeId2 like '" + KtypeID2_.Replace("'", "''") + "%' ";
            }
            // Only PtypeID_ may be null or whitespace, and both mean no product filter; b is a
            // detail row, so a bill stays in the result when any of its lines has a matching
            // product.
            if (!string.IsNullOrWhiteSpace(PtypeID_))
            {
                wherePublic = wherePublic + "  and  b.ptypeid like '" + PtypeID_.Replace("'", "''") + "%' ";
            }
            // The branch filter is exact equality and is skipped only for null or empty, so a
            // whitespace-only StypeID_ still adds a filter.
            string strWhere2 = !string.IsNullOrEmpty(StypeID_) ? " and    a.BranchId='" + StypeID_.Replace("'", "''") + "' " : "";
            #endregion
            if (State == "1")//已确认
            {
                // distinct collapses the join fan-out: a bill with three detail rows gives three
                // identical header rows, and only one is returned.
                osb.Append("    select distinct (select checkandaccept from branch where branchid=a.branchid) VerifyFlow,a.vchcode,a.vchtype VCHTYPE,VchType.Name vchname, ");
                // phname maps PHID 1, 2 and 3 to three fixed labels and any other value to an
                // empty string.
                osb.Append("   a.draft,a.date,a.number,CASE WHEN a.PHID='1' THEN '配货' WHEN a.PHID='2' THEN '退货' WHEN a.PHID='3' THEN '调配' ELSE '' END phname,a.inputno,a.InputNO1,a.InputNO2,a.InputNO3,a.InputNO4,a.redold,a.redword,a.acceptstate,a.checkandaccept,a.accounttime,a.branchid as ");
                osb.Append("   bctypeid,Branch.FullName stypename, a.branchid2 as bctypeid2,hh.Name stypename2, a.ktypeid,a.ktypeid2,a.btypeId,a.summary,a.comment,a.vipcardid,a.ifcheck,abs(a.qty) qty,a.total, ");
                osb.Append("   (select name from vchtype where vchtype=a.vchtype) as vchname,(select fullname from branch where branchid=a.branchid) as bcfullname, ");
                osb.Append("   (select fullname from branch where branchid=a.branchid2) as bcfullname2,(select fullname from stock where typeid=a.ktypeid) as KTypeName, ");
                osb.Append("   (select fullname from stock where typeid=a.ktypeid2) as KType2Name,(select fullname from employee where typeid=a.etypeid) as efullname, ");
                osb.Append("   (select fullname from employee where typeid=a.inputno) as inputname,(select fullname from employee where typeid=a.inputno1) as inputname1, ");
                // inputname2 depends on the bill kind: for a vchtype other than 230 it is inputno2
                // when checkandaccept is 1 and inputno3 when it is 2, and for vchtype 230 it is
                // inputno; a non-230 bill with checkandaccept 0 matches no employee, so the column
                // is NULL.
                osb.Append("   (select fullname from employee where (a.vchtype<>230 and ((typeid=a.inputno2 and a.checkandaccept=1)  ");
                osb.Append("   or (typeid=a.inputno3 and a.checkandaccept=2 ))) or (a.vchtype=230 and typeid=a.inputno)) as inputname2, ");
                // ifaudit reads IfAudit from AuditingBill rows that have a matching
                // AuditingFlowSet; this branch drops every bill with any AuditingBill row, so the
                // column comes back NULL here.
                osb.Append("   (select fullname from employee where typeid=a.inputno4) as inputname4,'' as billstate,a.dlyvchcode ,(SELECT IfAudit FROM AuditingBill AB ");
                osb.Append("   WHERE exists(select 1 from AuditingFlowSet AF where AB.AuditingID=AF.AuditingID ) AND AB.VchCode=a.vchcode AND BillIndexType= '1')  ");
                osb.Append("   ifaudit    from dlyndx a inner join (select atypeid,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6 ");
                osb.Append(" from dlydata  union all select atypeId,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6 ");
                osb.Append("  from bakdly) b  on a.vchcode=b.vchcode  left join Branch on Branch.BranchID=a.BranchId left join Branch hh on hh.BranchID=a.BranchId2   ");
                // Only the five listed vchtype codes are read, and because strWhere2 follows Where
                // 1=1, it can be empty without breaking the syntax.
                osb.Append("   left join VchType on a.VchType=VchType.VchType  Where 1=1 " + strWhere2 + " and a.vchtype in (235,236,230,232,224)  and (exists(select 1 from  ");
                // A bill is kept when its ktypeid or ktypeid2 appears in the list from
                // FN_GetStockListOfBranchIni('00000','',''), or when its KtypeId is empty.
                osb.Append("     FN_GetStockListOfBranchIni('00000','','') l where l.ktypeid=a.ktypeid OR l.ktypeid=a.ktypeid2) OR a.KtypeId = '' )  ");
                // Bills with checkandaccept 1 need a checkdate from BeginDate to EndDate; bills
                // with checkandaccept 0 pass whatever their dates.
                osb.Append("       and ((a.checkandaccept=1  and a.checkdate >= '" + BeginDate.Replace("'", "''") + "' and a.checkdate <= '" + EndDate.Replace("'", "''") + "') ");
                // Status rule: draft 4 for all five types, or draft 1 for types 230, 232 and 224,
                // and no AuditingBill row for the vchcode.
                osb.Append("      or a.checkandaccept=0) and (a.draft =4 or (a.vchtype in (230,232,224) and a.draft=1)) and not exists(select 1 from AuditingBill ab ");
                osb.Append("        where ab.vchcode=a.vchcode) " + wherePublic);
            }
            else if (State == "2")//已退回
            {
                // State 2 lists returned bills: draft 2 and redold 'F', with checkandaccept 0 or 1
                // and a.date from BeginDate up to EndDate, or with no upper bound when EndDate is
                // blank. Unlike State 1, bills with an AuditingBill row are not excluded.
                osb.Append("  select distinct (select checkandaccept from branch where branchid=a.branchid) VerifyFlow,a.vchcode,a.vchtype VCHTYPE,VchType.Name vchname,  ");
                osb.Append(" a.draft,a.date,a.number,CASE WHEN a.PHID='1' THEN '配货' WHEN a.PHID='2' THEN '退货' WHEN a.PHID='3' THEN '调配' ELSE '' END phname,a.inputno,a.InputNO1,a.InputNO2,a.InputNO3,a.InputNO4,a.redold,a.redword,a.acceptstate,a.checkandaccept,a.accounttime,a.branchid as   ");
                osb.Append(" bctypeid,Branch.FullName stypename, a.branchid2 as bctypeid2,hh.Name stypename2, a.ktypeid,a.ktypeid2,a.btypeId,a.summary,a.comment,a.vipcardid,a.ifcheck,abs(a.qty) qty,a.total,  ");
                osb.Append(" (select name from vchtype where vchtype=a.vchtype) as vchname,(select fullname from branch where branchid=a.branchid) as bcfullname,  ");
                osb.Append(" (select fullname from branch where branchid=a.branchid2) as bcfullname2,(select fullname from stock where typeid=a.ktypeid) as KTypeName,  ");
                osb.Append(" (select fullname from stock where typeid=a.ktypeid2) as KType2Name,(select fullname from employee where typeid=a.etypeid) as efullname,  ");
                osb.Append(" (select fullname from employee where typeid=a.inputno) as inputname,(select fullname from employee where typeid=a.inputno1) as inputname1,  ");
                osb.Append(" (select fullname from employee where (a.vchtype<>230 and ((typeid=a.inputno2 and a.checkandaccept=1)    ");
                osb.Append(" or (typeid=a.inputno3 and a.checkandaccept=2 ))) or (a.vchtype=230 and typeid=a.inputno)) as inputname2,   ");
                osb.Append(" (select fullname from employee where typeid=a.inputno4) as inputname4,'' as billstate,a.dlyvchcode ,(SELECT IfAudit FROM AuditingBill AB   ");
                osb.Append("  WHERE exists(select 1 from AuditingFlowSet AF where AB.AuditingID=AF.AuditingID ) AND AB.VchCode=a.vchcode AND BillIndexType= '1')    ");
                osb.Append("  ifaudit   from dlyndx a  inner join (select atypeid,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6   ");
                osb.Append("      from dlydata  union all select atypeId,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6  ");
                osb.Append("      from bakdly) b  on a.vchcode=b.vchcode left join Branch on Branch.BranchID=a.BranchId left join Branch hh on hh.BranchID=a.BranchId2     ");
                osb.Append(" left join VchType on a.VchType=VchType.VchType Where 1=1  " + strWhere2 + " and a.vchtype in (  ");
                osb.Append("         235,236,230,232,224)  and (exists(select 1 from FN_GetStockListOfBranchIni('00000','','') l where l.ktypeid=a.ktypeid OR    ");
                osb.Append("         l.ktypeid=a.ktypeid2) OR a.KtypeId = '' ) and a.date >= '" + BeginDate.Replace("'", "''") + "'" + (EndDate.Trim().Length != 0 ? " and a.date <= '" + EndDate.Replace("'", "''") + "'" : "") + " and ((a.checkandaccept=1     ");
                osb.Append("       ) or a.checkandaccept=0) and (a.draft =2 and a.CheckAndAccept<>2    ");
                osb.Append("       and redold='F' or (a.draft =2 and a.CheckAndAccept=2 and redold='F' and a.vchtype = 230))   " + wherePublic);
            }
            else
            {
                // Any other State gives zero rows (1=2), yet the table still carries most of the
                // column names as empty-string columns.
                osb.Append("      select '' VerifyFlow,'' vchcode,'' VCHTYPE,'' vchname,");
                osb.Append("   '' draft,'' date,'' number,''  phname,'' inputno,'' InputNO1,'' InputNO2,'' InputNO3,'' InputNO4,'' redold,'' redword,'' acceptstate,'' checkandaccept,");
                osb.Append("   '' accounttime,'' bctypeid,'' stypename, '' bctypeid2,'' stypename2,'' ktypeid,'' ktypeid2,'' btypeId,'' summary,'' comment,'' vipcardid,'' ifcheck,");
                osb.Append("  ''qty,'' total,'' bcfullname,'' bcfullname2,'' KTypeName,'' KType2Name ,'' efullname,'' inputname,'' inputname1 from  dlyndx where 1=2  ");
            }
            // The text is run on the database chosen by DbName, with Dt passed in as the target
            // table, and that call's table is returned.
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(osb.ToString(), Dt);
        }
        #endregion

    }
}
