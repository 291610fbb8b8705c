/*
 * Builds the account and sales reports for the phone interface and returns each as a DataTable.
 * Most methods assemble SQL text by splicing caller values, mostly after SqlText, into fixed
 * queries and run it through SQLDBManger.getDbHelper(DbName). The two ledger methods instead call
 * stored procedures with name-to-value dictionaries: the opening balance comes back through a ref
 * table and the movements as the result. Several methods call GetUserPower first, because the
 * permission values it leaves (PNum, BNum, KNum, SNum) decide which joins and limit fragments go
 * into the query text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DBUtility.DBManager;
using Model;

namespace DBUtility.PhoneInterface
{
    internal partial class FZNetII66 : BasePhoneInterface
    {
        /// <summary>
        /// Lists bill headers for State "1" or "2", each with its own query; any other value yields
        /// an empty table that still carries the expected column names. Every filter argument
        /// except PtypeID_ is trimmed before testing, so those arguments must not be null. Blank
        /// ones add no condition.
        /// </summary>
        public override DataTable GetFZFZGetBillCourse(string DbName, string BeginDate, string EndDate, string State, string EtypeID_, string BillCode, string KtypeID_, string KtypeID2_, string PtypeID_, string SaveBeginDate, string SaveEnddate, string LoginID, string StypeID_)
        {
            DataTable reTable = new DataTable();
            StringBuilder sql = new StringBuilder();
            string szSql = "";

            // Each non-blank filter appends an AND clause to szSql. That text is spliced into
            // whichever query State picks, so both states apply the same filters. Date and
            // account-time bounds are inclusive on both ends.
            if (BeginDate.Trim().Length != 0)
            {
                szSql += "  and  a.date >= '" + SqlText(BeginDate) + "' ";
            }
            if (EndDate.Trim().Length != 0)
            {
                szSql += "  and  a.date <= '" + SqlText(EndDate) + "' ";
            }
            if (SaveBeginDate.Trim().Length != 0)
            {
                szSql += "  and  a.accounttime >= '" + SqlText(SaveBeginDate) + "'  ";
            }
            if (SaveEnddate.Trim().Length != 0)
            {
                szSql += "  and  a.accounttime <= '" + SqlText(SaveEnddate) + "' ";
            }
            if (EtypeID_.Trim().Length != 0)
            {
                // Id filters match by prefix (value then %), so "001" also selects "00123". The
                // bill number further down instead matches anywhere: "123" finds "XS0123A".
                szSql += "  and  a.EtypeId like '" + SqlText(EtypeID_) + "%' ";
            }
            if (BillCode.Trim().Length != 0)
            {
                szSql += "  and  a.number like '%" + SqlText(BillCode) + "%' ";
            }
            if (KtypeID_.Trim().Length != 0)
            {
                szSql += "  and  a.KtypeId like '" + SqlText(KtypeID_) + "%' ";
            }
            if (KtypeID2_.Trim().Length != 0)
            {
                szSql += "  and  a.KtypeId2 like '" + SqlText(KtypeID2_) + "%' ";
            }
            if (!string.IsNullOrWhiteSpace(PtypeID_))
            {
                // This is the only filter on the detail side (b). It keeps a bill when any of its
                // lines, from dlydata or bakdly, has a product id starting with the value.
                szSql += "  and  b.ptypeid like '" + SqlText(PtypeID_) + "%' ";
            }

            if (State == "1")
            {
                // distinct is needed because the inner join to b yields one row per detail line,
                // while the select list uses only header and lookup columns. Without it, a bill
                // with five lines would appear five times.
                sql.Append(" select distinct a.VerifyFlow,a.vchcode,a.vchtype VCHTYPE,a.draft,CASE WHEN a.PHID='1' THEN '配货' WHEN a.PHID='2' THEN '退货' WHEN a.PHID='3' THEN '调配' ELSE '' END phname,a.date,a.number,a.inputno,a.redold,a.redword,a.acceptstate,a.checkandaccept, ");
                sql.Append(" a.accounttime,a.branchid as bctypeid,a.branchid2 as bctypeid2,a.ktypeid,a.ktypeid2,a.btypeId,a.summary,a.comment,a.vipcardid,a.ifcheck, a.InputNO1,a.InputNO2,a.InputNO3,a.InputNO4, ");
                sql.Append(" a.qty,a.total,(select name from vchtype where vchtype=a.vchtype) as vchname,(select fullname from branch where branchid=a.branchid) as bcfullname, ");
                sql.Append(" (select fullname from branch where branchid=a.branchid2) as bcfullname2,(select fullname from stock where typeid=a.ktypeid) as KTypeName, ");
                sql.Append(" (select fullname from stock where typeid=a.ktypeid2) as KType2Name,(select fullname from employee where typeid=a.etypeid) as efullname, ");
                sql.Append(" (select fullname from employee where typeid=a.inputno) as inputname,(select fullname from employee where typeid=a.inputno1) as inputname1, ");
                // inputname2 comes from inputno2 or inputno3 for voucher types other than 230, and
                // from inputno for type 230.
                sql.Append(" (select fullname from employee where (a.vchtype<>230 and (typeid=a.inputno2 or typeid=a.inputno3)) or (a.vchtype=230 and typeid=a.inputno))  ");
                sql.Append(" as inputname2,(select fullname from employee where typeid=a.inputno4) as inputname4,'' as billstate,Branch.FullName stypename  from dlyndx a left join Branch on Branch.BranchID=a.BranchId  inner join  ");
                sql.Append(" (select atypeid,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6 from dlydata   ");
                sql.Append(" union all select atypeId,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6 from bakdly) b   ");
                // A header passes this check when either of its stock ids appears in the
                // FN_GetStockListOfBranchIni result, or when its KtypeId is empty.
                sql.Append(" on a.vchcode=b.vchcode Where 1=1  and a.vchtype in (212,218,230,232,224)  and (exists(select 1 from FN_GetStockListOfBranchIni('00000','','') l  ");
                sql.Append(" where l.ktypeid=a.ktypeid OR l.ktypeid=a.ktypeid2) OR a.KtypeId = '' ) " + szSql + " ");
                // State "1" keeps bills with draft 4, plus draft 1 bills of types 230, 232 and
                // 224.
                sql.Append("  and (a.draft =4 or (a.vchtype in (230,232,224) and a.draft=1)) ");

            }
            else if (State == "2")
            {
                sql.Append("  select distinct a.VerifyFlow,a.vchcode,a.vchtype VCHTYPE,a.draft,CASE WHEN a.PHID='1' THEN '配货' WHEN a.PHID='2' THEN '退货' WHEN a.PHID='3' THEN '调配' ELSE '' END phname ,a.date,a.number,a.inputno,a.redold,a.redword,a.acceptstate, ");
                sql.Append(" a.checkandaccept,a.accounttime,a.branchid as bctypeid,a.branchid2 as bctypeid2,a.ktypeid,a.ktypeid2,a.btypeId,a.summary, a.InputNO1,a.InputNO2,a.InputNO3,a.InputNO4, ");
                sql.Append(" a.comment,a.vipcardid,a.ifcheck,a.qty,a.total, ");
                sql.Append(" (select name from vchtype where vchtype=a.vchtype) as vchname, ");
                sql.Append(" (select fullname from branch where branchid=a.branchid) as bcfullname,(select fullname from branch where branchid=a.branchid2)  ");
                sql.Append(" as bcfullname2,(select fullname from stock where typeid=a.ktypeid) as KTypeName,(select fullname from stock where typeid=a.ktypeid2)  ");
                sql.Append(" as KType2Name,(select fullname from employee where typeid=a.etypeid) as efullname,(select fullname from employee where typeid=a.inputno)  ");
                sql.Append(" as inputname,(select fullname from employee where typeid=a.inputno1) as inputname1,(select fullname from employee where (a.vchtype<>230  ");
                sql.Append(" and (typeid=a.inputno2 or typeid=a.inputno3)) or (a.vchtype=230 and typeid=a.inputno)) as inputname2,(select fullname from employee  ");
                sql.Append(" where typeid=a.inputno4) as inputname4,'' as billstate,Branch.FullName stypename  from dlyndx a left join Branch on Branch.BranchID=a.BranchId   ");
                sql.Append(" inner join (select atypeid,vchcode,ptypeid,comment,custvalue1, ");
                sql.Append(" custvalue2,custvalue3,custvalue4,custvalue5,custvalue6 from dlydata  ");
                sql.Append("  union all select atypeId,vchcode,ptypeid,comment,custvalue1, ");
                sql.Append(" custvalue2,custvalue3,custvalue4,custvalue5,custvalue6 from bakdly) b  on a.vchcode=b.vchcode Where 1=1   ");
                sql.Append(" and a.vchtype in (212,218,230,232,224)   ");
                sql.Append(" and (exists(select 1 from FN_GetStockListOfBranchIni('00000','','') l where l.ktypeid=a.ktypeid OR l.ktypeid=a.ktypeid2) OR a.KtypeId = '' )  ");
                // State "2" narrows to voucher type 224 with draft 2, redold 'F' and
                // CheckAndAccept other than 2. szSql sits between these conditions, so the user
                // filters are ANDed in before the parenthesised draft test.
                sql.Append(" and a.vchtype=224 " + szSql + "  and (a.draft =2 and a.CheckAndAccept<>2 and redold='F' or (a.draft =2 and a.CheckAndAccept=2  ");
                sql.Append(" and redold='F' and a.vchtype = 230))  ");
            }
            else
            {
                // where 1=2 matches nothing, so the caller gets zero rows but a full column set
                // and can bind it like a real result.
                sql.Append("      select '' VerifyFlow,'' vchcode,'' VCHTYPE,'' vchname,");
                sql.Append("   '' draft,'' date,'' number,''  phname,'' inputno,'' InputNO1,'' InputNO2,'' InputNO3,'' InputNO4,'' redold,'' redword,'' acceptstate,'' checkandaccept,");
                sql.Append("   '' accounttime,'' bctypeid,'' stypename, '' bctypeid2,'' stypename2,'' ktypeid,'' ktypeid2,'' btypeId,'' summary,'' comment,'' vipcardid,'' ifcheck,");
                sql.Append("  ''qty,'' total,'' bcfullname,'' bcfullname2,'' KTypeName,'' KType2Name ,'' efullname,'' inputname,'' inputname1 from  dlyndx where 1=2  ");
            }

            return SQLDBManger.getDbHelper(DbName).sql_table(sql.ToString(), reTable);
        }

        /// <summary>
        /// 取得单据列表商品明细
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="Vchcode"></param>
        /// <returns></returns>
        public override DataTable GetFZFZGetBillCourseDetail(string DbName, string Vchcode)
        {
            // Reads the goods lines of one bill from SendBillData and SendBillDataDetail. Vchcode
            // goes through SqlText once and is then reused in all six places it appears in the
            // query.
            DataTable reTable = new DataTable();
            StringBuilder sql = new StringBuilder();
            Vchcode = SqlText(Vchcode);

            // Three derived tables are joined. M lists each line's colour and size rows with
            // product, colour, size and package names. N supplies the cost price and accepted
            // quantity, matched on phrows, colorid and sizeid. z totals the whole bill, so every
            // row repeats the same sumretailtotal and SumQty.
            sql.Append("     select z.sumretailtotal,z.SumQty,m.Vchcode,  M.DlyOrder,M.phrows,M.usedtype,M.ifsupply,M.comment,M.custvalue1,M.custvalue2,M.custvalue3,M.custvalue4,M.custvalue5,");
            sql.Append("   M.custvalue6,N.costmode,100 as discount,0 as tax, 100 as vipdiscount, M.opid, M.ptypesingleunit,M.singleunit,abs(M.qty) Qty ,0 [convert],");
            // M.qty is the detail quantity with its sign flipped, so a stored -3 becomes 3. All
            // amount columns share round(joincostprice * M.qty, 2): a cost price of 12.5 with qty
            // 3 gives 37.5 for total, bargaintotal, discounttotal and the others. Discount, tax
            // and vipdiscount are fixed constants.
            sql.Append("   round(N.joincostprice * M.qty,2) as bargaintotal,M.duqty,round(N.joincostprice * M.qty,2) as total,N.joincostprice as discountprice,");
            sql.Append("   0 as taxtotal, round(N.joincostprice * M.qty,2) as tax_total ,round(N.joincostprice * M.qty,2) as discounttotal, ");
            sql.Append("  round(N.joincostprice * M.qty,2) as salemoney,round(N.joincostprice * M.qty,2) as joincosttotal,N.joincostprice as joincostpricebak ");
            sql.Append("   ,M.retailprice, round(M.retailprice*abs(M.qty),2) as retailtotal,M.sizegroupid,M.typeid PtypeId,M.usercode pusercode,M.fullname pfullname,M.standard,");
            sql.Append("  M.type,M.area,M.unit1,M.unit2,M.unitrate,M.coloridlist,M.sizeidlist,M.usegoodnumber,M.usegoodvaliddate,M.userule,");
            sql.Append("  M.validday,M.goodsnumber,M.producedate,M.validdate,M.numberorder ,M.colorid ColorID,M.cid,M.colorname colorname,M.sizeid SizeId,M.sid,");
            sql.Append("  M.sizename sizename,M.ordvchcode,M.orddlyorder,M.ntfvchcode,M.ntfdlyorder,M.packqty,M.packid,M.packusercode,M.packname ,");
            sql.Append("  N.joincostprice,N.joincostprice as price,isnull(N.acceptqty,0) acceptqty,round(isnull(N.acceptqty,0)*joincostprice,2)");
            sql.Append("   accepttotal, abs(isnull(N.qty, 0)) as qty,0 as diffqty from(select b.dlyorder,b.Vchcode,b.phrows,b.usedtype,b.ifsupply,b.comment,");
            sql.Append("   b.custvalue1,b.custvalue2,b.custvalue3,b.custvalue4,b.custvalue5,b.custvalue6 ,b.discount, b.tax, b.vipdiscount, ");
            sql.Append("  b.opid, p.singleunit as ptypesingleunit,b.singleunit,-l.qty qty,b.retailprice,-l.duqty duqty,p.sizegroupid,p.typeid,");
            sql.Append("  p.usercode,p.fullname,p.standard,p.type,p.area,p.duunit,p.unit1,p.unit2,p.unitrate1 as unitrate,p.coloridlist,p.sizeidlist,");
            sql.Append("  case p.usegoodnumber when 0 then 0 else 1 end usegoodnumber,case p.usegoodvaliddate when 0 then 0 else 1 end usegoodvaliddate,");
            sql.Append("   case when p.goodsnumberruleid>0 then 1 else 0 end userule,p.validday,l.goodsnumber,l.producedate,l.validdate,l.numberorder ,");
            sql.Append("  l.colorid,l.colorid as cid,c.name as colorname ,l.sizeid,l.sizeid as sid,s.name as sizename ,b.ordvchcode,l.orddlyorder");
            sql.Append("   ,b.ntfvchcode,l.ntfdlyorder,b.packqty,b.packcode as packid,d.usercode as packusercode,d.pmname as packname from SendBillData b");
            sql.Append("    left join SendBillDataDetail l on b.dlyorder=l.dlyorder left join ptype p on b.ptypeid=p.typeid left join ");
            sql.Append("   color c on l.colorid=c.colorid left join size s on l.sizeid=s.sizeid left join pmmain d on b.packcode=d.pmid  ");
            sql.Append("   where b.vchcode='" + Vchcode + "' and l.vchcode='" + Vchcode + "'  ) M left join ");
            sql.Append("   (select b1.dlyorder,b1.phrows, l1.colorid,l1.sizeid,b1.joincostprice,b1.costmode,l1.qty qty,l1.qty acceptqty,l1.bargaintotal  ");
            sql.Append("   accepttotal from SendBillData b1,SendBillDataDetail l1 where b1.vchcode='" + Vchcode + "' and l1.vchcode='" + Vchcode + "' ");
            sql.Append("   and b1.dlyorder=l1.dlyorder) N  on N.phrows=M.phrows and N.colorid=M.colorid and N.sizeid=M.sizeid     ");
            sql.Append("  LEFT JOIN ");
            // z sums round(retailprice * abs(qty), 2) over every detail row of the bill. Lines of
            // 2 at 49.9 and 1 at 10 give a sumretailtotal of 109.8 and a SumQty of 3.
            sql.Append("  (select b.vchcode, SUM(round(b.retailprice * abs(l.qty), 2)) as sumretailtotal, SUM(ABS(l.Qty)) SumQty  from SendBillData b");
            sql.Append("  left  join SendBillDataDetail l on b.dlyorder = l.dlyorder where b.vchcode = '" + Vchcode + "'  and l.vchcode = '" + Vchcode + "'    GROUP BY b.Vchcode");
            sql.Append("  ) z ON z.Vchcode = m.Vchcode ");
            // Ordering by line order, then colour, then size keeps each line's size breakdown
            // together.
            sql.Append("  Order by M.dlyorder,  M.colorid,M.sizeid ");

            return SQLDBManger.getDbHelper(DbName).sql_table(sql.ToString(), reTable);
        }

        /// <summary>
        /// 客户往来账
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="STypeID_"></param>
        /// <param name="starttime"></param>
        /// <param name="endtime"></param>
        /// <param name="BTypeID_"></param>
        /// <param name="dtTotal"></param>
        /// <returns></returns>
        public override DataTable GetReceivableListfz(string DbName, string STypeID_, string starttime, string endtime, string BTypeID_, ref DataTable dtTotal)
        {
            // First asks FZGetCurrentTotal_btype for the customer total with Enddate set to
            // starttime, and returns that figure through dtTotal. Then FZMXZBGetAllList_BK lists
            // the movements between starttime and endtime for the same customer and branch.
            Dictionary<string, object> paraDic1 = new Dictionary<string, object>();
            paraDic1.Add("szSelect", "Btype");
            paraDic1.Add("szAtypeid", "");
            paraDic1.Add("szPtypeid", "");
            paraDic1.Add("szBtypeid", BTypeID_);
            paraDic1.Add("szEtypeid", "");
            paraDic1.Add("szKtypeid", "");
            paraDic1.Add("Enddate", starttime);
            paraDic1.Add("dQty", "");
            paraDic1.Add("dTotal", "");
            paraDic1.Add("BranchId", STypeID_);
            paraDic1.Add("OperatorId", "00000");
            paraDic1.Add("IsStop", 0);
            paraDic1.Add("includeYS", 0);
            paraDic1.Add("includeYF", 0);
            paraDic1.Add("containsWayQty", 0);

            // DataTable.Copy gives dtTotal its own rows and columns, detached from the table the
            // helper filled.
            dtTotal = SQLDBManger.getDbHelper(DbName).sql_table_fzye("FZGetCurrentTotal_btype", dtTotal, paraDic1).Copy();

            DataTable detailTable = new DataTable();

            Dictionary<string, object> paraDic = new Dictionary<string, object>();
            paraDic.Add("cMode", "BK");
            paraDic.Add("szAtypeId", "0000100005");
            paraDic.Add("szPtypeId", "");
            paraDic.Add("szBtypeId", BTypeID_);
            paraDic.Add("szEtypeId", "");
            paraDic.Add("szKtypeId", "");
            paraDic.Add("szPeriod", "");
            paraDic.Add("szBeginData", starttime);
            paraDic.Add("szEndData", endtime);
            paraDic.Add("ifjs", "0");
            paraDic.Add("ifstop", "");
            paraDic.Add("SaleTraitname", "");
            paraDic.Add("deptid", "");
            paraDic.Add("Branchid", STypeID_);
            paraDic.Add("OperatorId", "00000");
            paraDic.Add("IncludeYSYF", "1");
            // The detail call passes a fixed account id, while the total call leaves szAtypeid
            // empty. Both calls restrict to the branch in STypeID_.
            detailTable = SQLDBManger.getDbHelper(DbName).sql_table_erpfzNET("FZMXZBGetAllList_BK", detailTable, paraDic);

            if (detailTable.Rows.Count > 0)
            {
                // When the first column of the first row is the string "B", a new table with no
                // columns is returned instead, so callers must cope with a result that lacks the
                // usual columns.
                if (detailTable.Rows[0][0].ToString() == "B")
                {
                    detailTable = new DataTable();
                }
            }

            return detailTable;
        }

        /// <summary>
        /// 商品销售明细表
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="SortID"></param>
        /// <param name="STypeID_"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="KTypeID_"></param>
        /// <param name="PTypeID_"></param>
        /// <param name="ETypeID"></param>
        /// <param name="BTypeID_"></param>
        /// <param name="UserId"></param>
        /// <param name="PNum"></param>
        /// <param name="BNum"></param>
        /// <param name="ENum"></param>
        /// <returns></returns>
        public override DataTable GetSaleDetaillxReport(string DbName, string SortID, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum)
        {
            // PNum, BNum and ENum go by ref, so GetUserPower may replace the caller's values.
            // KNum, ANum and SNum are class members rather than locals. The values left here
            // decide the joins built next.
            GetUserPower(DbName, UserId, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            DataTable dtSaleDetail = new DataTable();
            StringBuilder sql = new StringBuilder();
            string KEY = "";
            string Plink;
            string pleft;
            string Bleft;
            string TpUNum;
            // PNum "1" joins PType directly. Any other value reaches products only through
            // Belrator_PRight rows for UserId, so products with no rights row for this user drop
            // out of the report.
            if (PNum == "1")
            {
                Plink = " PType P ";
                pleft = " ";
            }
            else
            {
                Plink = " Belrator_PRight W left join PType P on W.RightID=P.typeId and w.Etypeid='" + SqlText(UserId) + "'";
                pleft = "AND B.TypeID=w.rightid ";
            }

            // BNum works the same way for customers. "1" joins BType unrestricted; otherwise
            // Belrator_BRight limits the rows to this user, and TpUNum ties the bill's BTypeID to
            // those rows.
            if (BNum == "1")
            {
                Bleft = " ,BType BT ";
                TpUNum = "";
            }
            else
            {
                Bleft = " ,Belrator_BRight wb left join BType BT on BT.typeId=wb.RightID and wb.Etypeid='" + SqlText(UserId) + "' ";
                TpUNum = " and A.BTypeID=wb.RightID";
            }



            sql.Append(" Select  A.Date billdate,BT.TypeID BTypeID_,BT.UserCode AS BTypeCode,BT.FullName as BTypeName, P.TypeID AS PTypeID_,P.UserCode as PTypeCode,P.FullName as PTypeName,    ");
            sql.Append("   '' Type,  P.Unit1 as Unit, D.ColorID,D.Name Color,E.SizeID,E.Name Size,    ");
            // Qty and Total are negated sums over detail rows (C), cast to decimal(18,8) and
            // returned as varchar(20) text. Stored quantities -3 and -2 give "5.00000000".
            sql.Append(" CASE WHEN Cast(SUM(-c.Qty)  as int)=SUM(-c.Qty)    THEN Cast(Cast(SUM(-c.Qty) as decimal(18,8)) as varchar(20))    ");
            sql.Append(" ELSE Cast(Cast(SUM(-c.Qty)    as decimal(18,8)) as varchar(20)) END  as Qty,     ");
            // Price divides summed DlyData (B) amounts by summed B quantity. It returns '0' when
            // that quantity sums to 0, so no division by zero runs. A SaleMoney of -200 over a qty
            // of -4 gives 50.
            sql.Append(" case when sum(-b.qty)=0  then '0' else case WHEN Cast(sum(-B.SaleMoney)/sum(-B.qty) as int)=sum(-B.SaleMoney)/sum(-B.qty) THEN Cast(Cast(sum(-B.SaleMoney)/sum(-B.qty) as decimal(18,8)) as varchar(20))  ELSE Cast(Cast(sum(-B.SaleMoney)/sum(-B.qty) as decimal(18,8)) as varchar(20)) end END as Price,  ");
            sql.Append(" CASE WHEN Cast(sum(-c.SaleMoney) as int)=sum(-c.SaleMoney)    ");
            sql.Append(" THEN Cast(Cast(sum(-c.SaleMoney)  as decimal(18,8)) as varchar(20))     ");
            sql.Append(" ELSE Cast(Cast(sum(-c.SaleMoney)  as decimal(18,8)) as varchar(20)) END as Total      ");
            sql.Append(" From Dlyndx A,DlyData B,DlyDataDetail C,Color D,Size E ," + Plink + Bleft + "  ");
            // Only bills with RedWord 'F' and Draft '2' of the listed voucher types are counted.
            sql.Append(" Where A.vchcode=B.vchcode and (A.vchtype='11' Or A.vchtype='12' Or A.vchtype='45' Or A.vchtype='24'  or A.vchtype='222' Or A.vchtype='224' ) and A.RedWord='F' and A.Draft='2'    ");
            sql.Append(" and  B.PTypeID=P.TypeID " + pleft + " AND B.Vchcode =C.Vchcode  AND B.DlyOrder =C.DlyOrder    ");
            sql.Append(" AND C.SizeID =E.SizeId AND C.ColorID=D.ColorID  AND P.Deleted='0' and  BT.TypeID=A.BTypeID " + TpUNum);
            // Both dates are applied unconditionally and inclusively. There is no blank check
            // here, unlike the bill list, so an empty BeginDate becomes a comparison with ''.
            sql.Append(" and A.Date>= '" + SqlText(BeginDate) + "' and A.Date<='" + SqlText(EndDate) + "' ");
            // An empty id filter becomes LIKE '%', which matches any non-null id, so blank
            // arguments widen the report. The branch, by contrast, must equal STypeID_ exactly.
            sql.Append(" and P.TypeID LIKE '" + SqlText(PTypeID_) + "%'  and BT.TypeID  Like  '" + SqlText(BTypeID_) + "%'   ");
            sql.Append("  And A.KTypeID like '" + SqlText(KTypeID_) + "%' and A.ETypeID like  '" + SqlText(ETypeID) + "%' and A.BranchId='" + SqlText(STypeID_) + "'   ");
            sql.Append(" GROUP BY  P.TypeID,P.UserCode,P.FullName, ");
            // The report has one row per customer, product, colour, size and date. KEY is empty,
            // so nothing follows the grouping.
            sql.Append(" P.Unit1, D.ColorID,D.Name,E.SizeID,E.Name,A.Date, BT.TypeID,BT.UserCode ,BT.FullName  " + KEY);
            dtSaleDetail = SQLDBManger.getDbHelper(DbName).sql_table(sql.ToString(), dtSaleDetail);
            return dtSaleDetail;
        }


        /// <summary>
        /// 供应商往来账
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="STypeID_"></param>
        /// <param name="starttime"></param>
        /// <param name="endtime"></param>
        /// <param name="BTypeID_"></param>
        /// <param name="dtTotal"></param>
        /// <returns></returns>
        public override DataTable GetPayableListfz(string DbName, string STypeID_, string starttime, string endtime, string BTypeID_, ref DataTable dtTotal)
        {
            // Follows the same flow as GetReceivableListfz, but uses the payable account id for
            // both the opening total and the detail list.
            Dictionary<string, object> paraDic1 = new Dictionary<string, object>();
            paraDic1.Add("szSelect", "Btype");
            paraDic1.Add("szAtypeid", "0000200001");
            paraDic1.Add("szPtypeid", "");
            paraDic1.Add("szBtypeid", BTypeID_);
            paraDic1.Add("szEtypeid", "");
            paraDic1.Add("szKtypeid", "");
            paraDic1.Add("Enddate", starttime);
            paraDic1.Add("dQty", "");
            paraDic1.Add("dTotal", "");
            paraDic1.Add("BranchId", STypeID_);
            paraDic1.Add("OperatorId", "00000");
            paraDic1.Add("IsStop", 0);
            paraDic1.Add("includeYS", 0);
            paraDic1.Add("includeYF", 0);
            paraDic1.Add("containsWayQty", 0);

            dtTotal = SQLDBManger.getDbHelper(DbName).sql_table_fzye("FZGetCurrentTotal_btype", dtTotal, paraDic1).Copy();
            //应付款的方向与应收款相反，取相反数
            if (dtTotal != null && dtTotal.Rows[0][0] != null)
            {
                // The first cell is converted to double, negated and stored back as text, so
                // "1500" becomes "-1500". This reads Rows[0], so the procedure must return at
                // least one row.
                dtTotal.Rows[0][0] = (0 - Convert.ToDouble(dtTotal.Rows[0][0])).ToString();
            }

            Dictionary<string, object> paraDic = new Dictionary<string, object>();
            // The indexer assigns or replaces a key, whereas Add, as used in GetReceivableListfz,
            // throws on a duplicate key. Apart from szAtypeId, the parameter set matches the
            // receivable call.
            paraDic["cMode"] = "BK";
            paraDic["szAtypeId"] = "0000200001";
            paraDic["szPtypeId"] = "";
            paraDic["szBtypeId"] = BTypeID_;
            paraDic["szEtypeId"] = "";
            paraDic["szKtypeId"] = "";
            paraDic["szPeriod"] = "";
            paraDic["szBeginData"] = starttime;
            paraDic["szEndData"] = endtime;
            paraDic["ifjs"] = "0";
            paraDic["ifstop"] = "";
            paraDic["SaleTraitname"] = "";
            paraDic["deptid"] = "";
            paraDic["Branchid"] = STypeID_;
            paraDic["OperatorId"] = "00000";
            paraDic["IncludeYSYF"] = "1";


            DataTable detailTable = new DataTable();
            detailTable = SQLDBManger.getDbHelper(DbName).sql_table_erpfzNET("FZMXZBGetAllList_BK", detailTable, paraDic);

            if (detailTable.Rows.Count > 0)
            {
                // Applies the same "B" check as the receivable ledger and returns an empty table
                // with no columns.
                if (detailTable.Rows[0][0].ToString() == "B")
                {
                    detailTable = new DataTable();
                }
            }

            return detailTable;
        }

        public override DataTable GetATypeTotalReport(string DbName, string SortID, string STypeID_, string ATypeID_, string ANum, string UserID)
        {
            GetUserPower(DbName, UserID);

            string sort = "";
            // Only SortID "3" or "4" orders the rows by Total; any other value leaves the row
            // order to the database.
            switch (SortID)
            {
                case "3":
                    sort = " ORDER BY Total DESC";
                    break;
                case "4":
                    sort = " ORDER BY Total ASC";
                    break;
            }

            // Lists leaf accounts (sonnum '0', not deleted) under the two id prefixes. Total sums
            // ttl00 + total per account and is 0 when nothing sums. The helper fragments for
            // branch and limits are inserted into the WHERE clause.
            string szSql = @"SELECT A.TypeID AS ATypeID_,A.ParID,A.Sonnum as Sonnum,A.FullName as ATypeName,
                                          CAST(ISNULL(sum(A.ttl00+a.total),0) AS decimal(18,8))  Total 
                                    FROM Atype A  
                                    WHERE  a.deleted='0' AND a.sonnum='0' AND (a.typeid like '0000100003%' or a.typeid like '0000100004%') 
                                                 " + StrConverToWhereLikes("A.BranchId", STypeID_) + @"
                                                   " + GetLimitSqlStr("A.TypeID", "ANum", UserID) + @" 
                                    GROUP BY A.TypeID,A.ParID,A.Sonnum,A.FullName " + sort;

            return SQLDBManger.getDbHelper(DbName).QueryTable(szSql);
        }

        /// <summary>
        /// 库房销售统计表
        /// </summary>
        /// <param name="back"></param>
        /// <param name="j"></param>
        /// <returns></returns>
        public override DataTable GetKTypeSaleReport(Model.JsonClass.GetPTypeSaleReportRootObject back, int j)
        {
            // Runs before the query is built, so KNum, BNum, PNum and SNum hold this user's values
            // when GetLimitSqlStr builds its fragments.
            GetUserPower(back.DbName, back.LoginID);

            //1数量降序、2数量升序、3金额降序、4金额升序、5均价降序、6均价升序
            string sort = "";
            switch (back.SortID)
            {
                case "1":
                    sort = " ORDER BY Qty DESC";
                    break;
                case "2":
                    sort = " ORDER BY Qty ASC";
                    break;
                case "3":
                    sort = " ORDER BY Total DESC";
                    break;
                case "4":
                    sort = " ORDER BY Total  ASC";
                    break;
                case "5":
                    // Price is cast back to decimal before sorting. Any SortID outside 1 to 6 adds
                    // no ORDER BY.
                    sort = " ORDER BY CAST(Price AS DECIMAL(18,8)) DESC";
                    break;
                case "6":
                    sort = " ORDER BY CAST(Price AS DECIMAL(18,8)) ASC";
                    break;
            }
            // j is recomputed from KTypeID_, replacing the value passed in: "00000" gives 0, any
            // other id gives 5. With KTypeID_ "0000100002" (10 characters), sales group on the
            // first 15 characters of B.Ktypeid and join to stock rows whose TypeID matches that
            // prefix.
            j = back.KTypeID_ == "00000" ? 0 : 5;
            string ZeroSql = "";
            if (back.NotZreo == 1)
            {
                // NotZreo 1 drops rows with zero quantity. Stocks with no sales also drop, because
                // their kk.Qty is NULL and NULL <> '0' is not true.
                ZeroSql = @" and kk.Qty<>'0'  ";
            }

            // The rows shown are the leaf stock equal to KTypeID_ plus the children whose parid
            // equals it, excluding ids that start with 99999, each left-joined to its grouped
            // sales kk. Sums are negated, and MTotal adds cost back. With ReferencePrice
            // 'ReferenceCostPrice' it uses the CKCB PtypePrice times qty (branch '' when the
            // branch id starts with 00001); otherwise it uses CostTotal. A Tax_total of -100 with
            // qty -2 at price 30 gives 100 - 60 = 40. NULLIF makes MlRate NULL for a zero Total;
            // 40 over 100 gives 40.
            string szSql = @" SELECT stock.FullName kTypeName,STOCK.UserCode KTypeCode, stock.SonNum Sonnum,stock.ParID ParID, kk.KtypeID KTypeID_,
                                                CAST(kk.Qty AS DECIMAL(18,10)) Qty,CAST(kk.price AS DECIMAL(18,10)) Price,CAST(kk.Total  AS  DECIMAL(18,10) ) Total,
                                                CAST(kk.MTotal AS DECIMAL(18,10) ) MTotal,cast(kk.MTotal/NULLIF(kk.Total,0)*100 as dec(18,10))   AS MlRate 
                                        FROM  Stock 
                                                " + GetLimitSqlStr(KNum, "KNum", "stock.typeId", back.LoginID) + @" 
                                                LEFT JOIN (
                                                        SELECT SubString(B.Ktypeid,1,len('" + SqlText(back.KTypeID_) + @"')+" + j + @")   AS KtypeID,     -Sum(B.Qty) as Qty,  
                                                                Case When Sum(B.Qty)<>'0' Then IsNull(Sum(B.Tax_total)/Sum(B.Qty),'0') Else '0' End as Price,  
                                                                -SUM(B.Tax_total) as Total,CASE WHEN '" + SqlText(back.ReferencePrice) + @"'='ReferenceCostPrice' THEN -Sum(B.Tax_total)+SUM(ISNULL(PP.Price,0)*CAST(B.qty AS NUMERIC(24,10))) ELSE -Sum(B.Tax_total)+SUM(CostTotal) END MTotal 
                                                        From Dlyndx A  
                                                                INNER JOIN DlyData B  ON A.vchcode=B.vchcode  
                                                                LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON B.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(B.branchid,5)='00001' THEN '' ELSE B.branchid END)  --参考价格添加
                                                                " + GetLimitSqlStr(KNum, "KNum", "B.ktypeId", back.LoginID) + GetLimitSqlStr(BNum, "BNum", "B.BtypeId", back.LoginID) + GetLimitSqlStr(PNum, "PNum", "B.PtypeId", back.LoginID) + GetLimitSqlStr(SNum, "SNum", "B.BranchID", back.LoginID) + @"  
                                                        WHERE A.vchtype IN('11','12','45','24','222','224','100')  AND A.RedOld='F' and A.Draft='2'  
                                                                AND A.[date] >='" + SqlText(back.BeginDate) + @"' AND a.[date] <=   '" + SqlText(back.EndDate) + @"'
                                                                AND A.BtypeId LIKE '" + SqlText(back.BTypeID_) + @"%' 
                                                                AND B.PtypeId LIKE '" + SqlText(back.PTypeID_) + @"%' 
                                                                AND B.EtypeId LIKE '" + SqlText(back.ETypeID_) + @"%'   
                                                                " + StrConverToWhereLikes("B.BranchID", back.STypeID_) + @"
                                                        GROUP BY SubString(B.Ktypeid,1,len('" + SqlText(back.KTypeID_) + @"')+" + j + @") 
                                               )kk ON kk.KtypeID=stock.TypeID 
                                        WHERE  ((stock.typeid ='" + SqlText(back.KTypeID_) + @"' AND   stock.sonnum = 0 ) OR stock.parid ='" + SqlText(back.KTypeID_) + @"')  
                                        AND (stock.typeid  NOT LIKE '99999%')  " + StrConverToWhereLikes("stock.BranchID", back.STypeID_) + ZeroSql + sort;
            return SQLDBManger.getDbHelper(back.DbName).QueryTable(szSql);
        }

        /// <summary>
        /// 往来单位应收应付汇总
        /// </summary>
        /// <param name="json"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public override DataTable GetBTypeAPTotalLinerReport(Model.JsonClass.GetBTypeAPTotalReportRootObject json, int len)
        {
            // Runs first so the BNum limit fragments below are built from this user's permission
            // values.
            GetUserPower(json.DbName, json.LoginID);
            // "00000" is cleared to "" so the prefix filter becomes LIKE '%'. json is the caller's
            // object, so the caller sees this change too.
            json.BTypeID_ = json.BTypeID_ == "00000" ? "" : json.BTypeID_;
            String sortSql = string.Empty;
            // Despite its name, sortSql holds filters. isShowAPZero "0" hides rows with zero
            // APTotal, isShowARZero "0" hides zero ARTotal, and both can apply at once.
            if (json.isShowAPZero == "0") { sortSql = " and APTotal !=0"; }
            if (json.isShowARZero == "0") { sortSql += " And ARTotal!=0"; }

            // ARTotal per customer is the sum of ARTotal - deposit00 over its BranchBtype rows in
            // the chosen branches: rows of 500/100 and 200/0 give 600. The inner join drops
            // customers with no such rows. Wrapping the query in z lets the outer WHERE and the
            // GetOrderBySql ordering refer to the computed column names.
            string szSql = @"SELECT * FROM 
                                       ( 
                                                SELECT B.TypeID as BTypeID_,B.ParID,B.Sonnum as Sonnum, B.FullName as BTypeName,bb.ArTotal,BB.APTotal  
                                                FROM 
                                                        BType B
                                                        " + GetLimitSqlStr(BNum, "BNum", "B.TypeId", json.LoginID) + @" 
                                                        INNER JOIN  (
                                                                SELECT  BR.BtypeID  as TypeID,Sum(ARTotal-deposit00) as ARTotal,Sum(APTotal) as APTotal
                                                                FROM BranchBtype BR 
                                                                           " + GetLimitSqlStr(BNum, "BNum", "BR.BTypeID", json.LoginID) + @" 
                                                                WHERE 1=1 " + StrConverToWhereLikes("BR.BranchId", json.STypeID_) + @"
                                                                Group By  BR.BtypeID  
                                                        ) BB ON BB.TypeID=B.TypeID   
                                                WHERE  B.Deleted='0'  AND b.TypeID  like '" + SqlText(json.BTypeID_) + @"%'
                                        ) z WHERE 1=1 " + sortSql + json.GetOrderBySql(json.SortParam);
            return SQLDBManger.getDbHelper(json.DbName).QueryTable(szSql);
        }
    }
}
