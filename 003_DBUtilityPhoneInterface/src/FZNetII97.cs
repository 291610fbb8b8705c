/*
 * Builds SQL text for bill reports and for a member card recharge, runs it through the helper that
 * SQLDBManger.getDbHelper returns for the named database, and hands back a DataTable or a status
 * string. The two report methods pass every parameter they splice into SQL through SqlText, which
 * doubles single quotes; GetBusinessBillReport also checks its id list with CheckIdList before any
 * query text is built. The IsBusiness mode string picks the query. GetBusinessBillReport chooses
 * among the CheckBill, NoticeBill/Woolaudit/Wooldraft, Woolprocess and Woolorder layouts, and
 * GetBusinessInReport splits between order tables for Woolorder and the dlyndx tables for every
 * other mode. GetBusinessInReport reads the inherited BNum, KNum and PNum to decide which Belrator
 * right-table joins to add, and it sets the inherited ENum. VipCardRecharge checks a permission
 * row, fetches a new bill number and then calls a stored procedure, in that order.
 */
using DBUtility.DBManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Declares no members of its own beyond the helpers at the end. BNum, KNum, PNum and ENum,
    /// used below, come from FZNetII96 or its bases, and the three overrides replace that class's
    /// versions.
    /// </summary>
    class FZNetII97:FZNetII96
    {
        /// <summary>
        /// Returns the header rows for the bills in BillNumberID of type BillTypeID, shaped by
        /// IsBusiness. Two queries run. The first gathers the account lines of the bill's detail
        /// table into three comma lists. The second, built in the switch, repeats those lists as
        /// constant columns on every header row.
        /// </summary>
        public override DataTable GetBusinessBillReport(string DbName, string SortID, string IsBusiness, string BillTypeID, string BillNumberID)
        {
            // Doubles any single quote so the value stays inside the '...' literals it is spliced
            // into, e.g. 8'1 becomes 8''1. Null stays null and then matches none of the type tests
            // below.
            BillTypeID = SqlText(BillTypeID);
            // The list is spliced unquoted into IN (...) clauses below, so it is checked here. An
            // invalid part throws before any query runs.
            BillNumberID = CheckIdList(BillNumberID);
            StringBuilder stb = new StringBuilder();
            string UsedType2 = "";
            // SortID "1" to "4" sorts by quantity or amount, descending then ascending; any other
            // value, or null, leaves the rows unordered. SumQty and SumTotal are varchar in most
            // selects, and text order would put "10.00000000" before "9.00000000", so each query
            // below sorts by the numbers its select builds them from: SQL Server takes a select
            // alias in ORDER BY only on its own, not inside an expression such as this cast.
            if (SortID != null)
            {
                if (SortID.ToString().Trim() == "1")
                {
                    UsedType2 = " order by cast(SumQty as DECIMAL(20,8)) desc ";
                }
                else if (SortID.ToString().Trim() == "2")
                {
                    UsedType2 = " order by cast(SumQty as DECIMAL(20,8)) asc  ";
                }
                else if (SortID.ToString().Trim() == "3")
                {
                    UsedType2 = " order by cast(SumTotal as DECIMAL(20,8)) desc  ";
                }
                else if (SortID.ToString().Trim() == "4")
                {
                    UsedType2 = " order by cast(SumTotal as DECIMAL(20,8)) asc  ";
                }
            }
            // Names the detail table that holds the bill's account lines. It stays empty for any
            // type not listed below, which skips the account lookup.
            string Dly = string.Empty;
            string UsedType = "1";
            // This predicate is spliced in front of the other conditions of the account lookup,
            // which is why it ends in "and". By default it takes lines of UsedType 1 or 2; types
            // 36, 35, 84 and 85 narrow it to 2.
            string UsedType1 = "  (a.UsedType='2' or a.UsedType='1' ) and ";
            #region
            // The tests run top to bottom and the first match wins. Types 4 and 66 map to
            // MoneyBillA here, but the condition in front of the lookup skips them.
            if (BillTypeID == "11" || BillTypeID == "8" || BillTypeID == "45" || BillTypeID == "24")
            {
                Dly = "SalebillA";
            }
            else if (BillTypeID == "12" || BillTypeID == "100")
            {
                Dly = "RetailBillA";
            }
            else if (BillTypeID == "7" || BillTypeID == "34" || BillTypeID == "6")
            {
                Dly = "BuyBillA";
            }
            else if (BillTypeID == "222" || BillTypeID == "236" || BillTypeID == "235")
            {
                Dly = "SendBillA";
            }
            else if (BillTypeID == "17")
            {
                Dly = "StockBillA";
            }
            else if (BillTypeID == "4" || BillTypeID == "66" || BillTypeID == "125")
            {
                Dly = "MoneyBillA";
            }
            else if (BillTypeID == "226" || BillTypeID == "225")
            {
                Dly = "SendBillData";
            }
            else if (BillTypeID == "236")
            {
                Dly = "SendBillData";
                UsedType = "4";
            }
            else if (BillTypeID == "36" || BillTypeID == "35" || BillTypeID == "84" || BillTypeID == "85")
            {
                Dly = "MoneyBillA";
                UsedType1 = " a.UsedType='2' and ";
            }
            #endregion

            string where = "";

            // Affects only the account lookup: in draft mode it keeps only lines whose VipCardID
            // is 0.
            if (IsBusiness == "Wooldraft")
            {
                where = " and VipCardID=0 ";
            }
            // Three parallel lists are built from the same lookup rows, each item followed by a
            // comma. Two rows with totals 10.00 and 25.50 give 10.00,25.50, in atyeptotal, with
            // their ids and names in the same order in the other two lists. All three stay empty
            // when the lookup finds no row.
            string PayMoneyAccount = "";
            string atyeptotal = "";
            string FullName = "";
            if (BillTypeID != "4" && BillTypeID != "66" && !string.IsNullOrEmpty(Dly))
            {
                // Runs for every type with a detail table except 4 and 66; the others leave the
                // three account strings empty. Totals keep their sign for types 12 and 100 and are made positive
                // otherwise. The bill id is compared here as one quoted value, so only a single id
                // finds rows.
                string sqlAtype = string.Format(@"select DISTINCT a.AtypeId,CASE WHEN (a.vchtype = '12' OR a.vchtype = '100') THEN  CAST(a.Total AS DECIMAL(20, 2)) ELSE ABS(CAST(a.Total AS DECIMAL(20, 2))) END  Total,b.fullname from {0} a,atype b where   a.BranchId=b.BranchID AND a.atypeid=b.typeid and vchcode='{1}'  AND  {2} AtypeId<>'0000100001' AND a.Total<>'0'  AND AtypeId<>'0000300001' AND AtypeId<>'0000100005' AND AtypeId<>'0000400001' and AtypeId<>'0000200001'  AND AtypeId<>'000030000200004'  " + where + "", Dly, BillNumberID, UsedType1);
                DataTable DtAtype = new DataTable();
                DtAtype = SQLDBManger.getDbHelper(DbName).sql_table(sqlAtype, DtAtype);
                if (DtAtype.Rows.Count > 0)
                {
                    for (int i = 0; i < DtAtype.Rows.Count; i++)
                    {
                        PayMoneyAccount = PayMoneyAccount + DtAtype.Rows[i]["AtypeId"].ToString() + ",";
                        atyeptotal = atyeptotal + DtAtype.Rows[i]["Total"].ToString() + ",";
                        FullName = FullName + DtAtype.Rows[i]["fullname"].ToString() + ",";
                    }
                }
            }

            // Exact, case-sensitive match on the mode. NoticeBill, Woolaudit and Wooldraft share
            // one case and differ only in the draft filter set first.
            switch (IsBusiness)
            {
                case "CheckBill":
                    // Reads the header from Dlyndx with no draft filter, so a bill in any draft
                    // state is returned. CheckState is 1 for Draft 4 and 2 otherwise. AuditState
                    // is '0' with no AuditingBill row, '1' when IfAudit is 0 and '2' otherwise.
                    // For vchtype 230 the source bill is the top 1 of the sendbill rows whose
                    // dlyvchcode points at this bill; other types use ognvchcode.
                    stb.AppendLine(" select   CASE WHEN Draft=4 THEN 1 ELSE 2 END  CheckState,case vchtype when 230 then (select top 1 cast(vchcode as varchar(50)) from sendbill m where m.dlyvchcode = a.vchcode) else ognvchcode end  SourceBillID,a.SourceVchType SourceBillType,ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,CASE WHEN ab.IfAudit IS NULL THEN '0' WHEN  ab.IfAudit=0 THEN '1' ELSE '2' END  AuditState,'" + BillNumberID + "' BillID,a.VchType BillTypeID,d2.TypeID kTypeID2_,d2.FullName KTypeName2, '" + PayMoneyAccount + "' PayMoneyAccount,'" + atyeptotal + "' atyeptotal,'" + FullName + "' FullName,a.VipCardID ,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet,a.etypeid AS eTypeID_,  ");
                    stb.AppendLine(" ISNULL(a.summary,'') AS Explain, ISNULL(a.number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                    // Only type 12 keeps the sign of the quantity. Every other type reports the
                    // absolute value, so -3 shows as 3.00000000.
                    stb.AppendLine(" CASE WHEN a.vchtype='12' THEN Cast(a.qty as decimal(20,8)) ELSE Cast(abs(a.qty)  as decimal(20,8)) END  as SumQty,   ");
                    // SumTotal is Preferential plus Total. Either CASE branch casts the value to
                    // decimal(20,8) and then to text, so 98 plus 2 comes back as '100.00000000'.
                    // FreeTotal, BillTotal and ReTotal are formatted the same way from
                    // Preferential, Total and AtypeTotal.
                    stb.AppendLine(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                    stb.AppendLine(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                    stb.AppendLine(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                    stb.AppendLine(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                    stb.AppendLine(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                    stb.AppendLine("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                    // Every lookup is a LEFT JOIN, so a bill whose card, branch, department, store
                    // or unit is missing still returns; the names wrapped in ISNULL then come back
                    // as ''. Alias d2 is the ktypeid2 store and br the BranchId2 branch, which
                    // feed the second-store and second-branch columns.
                    stb.AppendLine(" from Dlyndx a  LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                    stb.AppendLine(" left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid   left join Branch br on br.BranchID=a.BranchId2 ");
                    stb.AppendLine(" left join AuditingBill ab on ab.VchCode=a.VchCode");
                    // RedWord must be 'F', and VchType must equal the escaped BillTypeID, so ids
                    // in the list that belong to another type return no row.
                    stb.AppendLine(" where a.vchcode in (" + BillNumberID + ")   and RedWord='F'    and VchType='" + BillTypeID + "'  " + UsedType2.Replace("SumQty", "CASE WHEN a.vchtype='12' THEN a.qty ELSE abs(a.qty) END").Replace("SumTotal", "a.Preferential+a.Total") + "");
                    break;
                case "NoticeBill":
                case "Woolaudit":
                case "Wooldraft":
                    // Woolaudit sets no draft filter. NoticeBill and Wooldraft keep only rows with
                    // draft 1.
                    string cc = IsBusiness == "Woolaudit" ? "" : " and draft='1' ";
                    string sql33 = cc;
                    // Types 17 and 24 differ from the general layout below in three ways. SumQty
                    // is always the absolute quantity. d2 joins on ktypeid and d on ktypeid2, so
                    // the two store columns trade places. The second-branch columns are left out.
                    if (BillTypeID == "17" || BillTypeID == "24")
                    {
                        stb.AppendLine(" select  CASE WHEN Draft=4 THEN 1 ELSE 2 END  CheckState,a.OgnVchCode SourceBillID,a.SourceVchType SourceBillType,CASE WHEN ab.IfAudit IS NULL THEN '0' WHEN  ab.IfAudit=0 THEN '1' ELSE '2' END  AuditState,'" + BillNumberID + "' BillID,a.VchType BillTypeID,d2.TypeID kTypeID2_,d2.FullName KTypeName2, '" + PayMoneyAccount + "' PayMoneyAccount,'" + atyeptotal + "' atyeptotal,'" + FullName + "' FullName,a.VipCardID ,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet,a.etypeid AS eTypeID_,  ");
                        stb.AppendLine(" ISNULL(a.summary,'') AS Explain, ISNULL(a.number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        stb.AppendLine(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        stb.AppendLine(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        stb.AppendLine(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        stb.AppendLine(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        stb.AppendLine(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        stb.AppendLine(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        stb.AppendLine("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        stb.AppendLine(" from Dlyndx a  LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        stb.AppendLine(" left join Stock d2 on a.ktypeid=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid2=d.typeId  left join employee f on f.typeid=a.etypeid  ");
                        stb.AppendLine("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  " + Dly + " where  ");
                        stb.AppendLine("  UsedType='2')gg  ");
                        stb.AppendLine(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
                        stb.AppendLine("  on kk.Vchcode=a.Vchcode ");
                        stb.AppendLine(" left join AuditingBill ab on ab.VchCode=a.VchCode");
                        // The sort clause swaps SumQty for abs(a.qty), matching this branch's
                        // SumQty, which never keeps a sign.
                        stb.AppendLine(" where a.vchcode in (" + BillNumberID + ")   " + sql33 + " and RedWord='F'    and VchType='" + BillTypeID + "'  " + UsedType2.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total") + "");

                    }
                    else if (BillTypeID == "131" || BillTypeID == "132" || BillTypeID == "133" || BillTypeID == "134")
                    {
                        // Types 131 to 134 read from DlyNdxNtf instead of Dlyndx. isUsed is 1 when
                        // some Dlyndx row names this bill as its OgnVchCode. SumTotal and
                        // BillTotal are the summed DlyNtf line totals, or 0 when the bill has no
                        // line. Preferential, FreeTotal and ReTotal are empty strings, and neither
                        // the draft nor the RedWord filter applies.
                        stb.AppendLine("SELECT  CASE WHEN DLY.SOURCEBILLID IS NOT NULL THEN 1 ELSE 0 END isUsed,OgnVchCode SourceBillID,SourceVchType SourceBillType,ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName, '') StypeName2,CASE WHEN ab.IfAudit IS NULL THEN '0' WHEN  ab.IfAudit=0 THEN '1' ELSE '2' END  AuditState,'" + BillNumberID + "' BillID,a.VchType BillTypeID, d2.TypeID kTypeID2_, d2.FullName KTypeName2, '" + PayMoneyAccount + "' PayMoneyAccount,'" + atyeptotal + "' atyeptotal,'" + FullName + "' FullName,a.VipCardID ,VipCards.CardNo, '' Preferential, a.BranchId STypeID, branch.FullName STypeName, c.typeid as bTypeID_,isnull(c.fullname, '') AS BTypeName, isnull(f.fullname, '') AS ETypeName, e.typeid as dTypeID_,isnull(e.FullName, '') AS DTypeName, d.typeid AS  kTypeID_,isnull(d.fullname, '') AS KTypeName, ISNULL(a.Comment, '') AS Commnet, a.etypeid AS eTypeID_,  ");
                        stb.AppendLine(" ISNULL(a.summary, '') AS Explain, ISNULL(a.number, '') AS BillCode, CONVERT(varchar(10), a.Date, 121) BillDate,  ");
                        stb.AppendLine(" CASE WHEN a.vchtype = '12' THEN Cast(a.qty as decimal(20, 8)) ELSE Cast(abs(a.qty)  as decimal(20, 8)) END as SumQty,   ");
                        stb.AppendLine(" ISNULL(BillTotal,0) as SumTotal, '' as FreeTotal ,ISNULL(BillTotal,0) as BillTotal , '' as ReTotal");
                        stb.AppendLine(" from DlyNdxNtf a  LEFT JOIN VipCards ON CardID = a.VipCardID left join Branch on Branch.BranchID = a.BranchId  left join Department e on a.DTypeId = e.typeid left join employee b on a.InputNo = b.typeId");
                        stb.AppendLine("  LEFT JOIN AuditingBill ab on ab.VchCode=a.VchCode ");
                        // Grouped by Vchcode, so T gives one total per bill and this join adds no
                        // rows.
                        stb.AppendLine(" LEFT JOIN (SELECT SUM(Total) BillTotal,Vchcode BillID FROM DlyNtf GROUP BY Vchcode )T ON t.BillID=a.Vchcode");
                        stb.AppendLine(" LEFT JOIN (SELECT CAST(OgnVchCode AS BIGINT) SourceBillID From DlyNdx ) dly on dly.SourceBillID=a.VchCode");
                        stb.AppendLine(" left join Stock d2 on a.ktypeid2 = d2.typeId left join btype c on a.btypeid = c.typeId left join Stock d on a.ktypeid = d.typeId  left join employee f on f.typeid = a.etypeid   left join Branch br on br.BranchID = a.BranchId2");
                        // Sorting by amount uses the same ISNULL(BillTotal,0) that SumTotal shows,
                        // so a bill with no lines sorts as 0.
                        stb.AppendLine(" where a.vchcode in (" + BillNumberID + ")    and VchType = '" + BillTypeID + "' " + UsedType2.Replace("SumQty", "CASE WHEN a.vchtype='12' THEN a.qty ELSE abs(a.qty) END").Replace("SumTotal", "ISNULL(BillTotal,0)") + "");
                    }
                    else
                    {
                        // Every remaining type uses the CheckBill layout, except that SourceBillID
                        // is always OgnVchCode and the draft filter in sql33 applies.
                        stb.AppendLine(" select   CASE WHEN Draft=4 THEN 1 ELSE 2 END  CheckState,a.OgnVchCode SourceBillID,a.SourceVchType SourceBillType,ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,CASE WHEN ab.IfAudit IS NULL THEN '0' WHEN  ab.IfAudit=0 THEN '1' ELSE '2' END  AuditState,'" + BillNumberID + "' BillID,a.VchType BillTypeID,d2.TypeID kTypeID2_,d2.FullName KTypeName2, '" + PayMoneyAccount + "' PayMoneyAccount,'" + atyeptotal + "' atyeptotal,'" + FullName + "' FullName,a.VipCardID ,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet,a.etypeid AS eTypeID_,  ");
                        stb.AppendLine(" ISNULL(a.summary,'') AS Explain, ISNULL(a.number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        stb.AppendLine(" CASE WHEN a.vchtype='12' THEN Cast(a.qty as decimal(20,8)) ELSE Cast(abs(a.qty)  as decimal(20,8)) END  as SumQty,   ");
                        stb.AppendLine(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        stb.AppendLine(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        stb.AppendLine(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        stb.AppendLine(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        stb.AppendLine(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        stb.AppendLine("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        stb.AppendLine(" from Dlyndx a  LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        stb.AppendLine(" left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid   left join Branch br on br.BranchID=a.BranchId2 ");
                        stb.AppendLine("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  " + Dly + " where  ");
                        stb.AppendLine("  UsedType='2')gg  ");
                        stb.AppendLine(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
                        stb.AppendLine("  on kk.Vchcode=a.Vchcode ");
                        stb.AppendLine(" left join AuditingBill ab on ab.VchCode=a.VchCode");
                        stb.AppendLine(" where a.vchcode in (" + BillNumberID + ") " + sql33 + " and RedWord='F'    and VchType='" + BillTypeID + "'  " + UsedType2.Replace("SumQty", "CASE WHEN a.vchtype='12' THEN a.qty ELSE abs(a.qty) END").Replace("SumTotal", "a.Preferential+a.Total") + "");

                    }
                    break;
                // Unlike the other modes, Woolprocess keeps only rows with draft 2 and returns no
                // AuditState. It compares vchcode with BillNumberID as one quoted value instead of
                // an IN list, so only a single id can match.
                case "Woolprocess":
                    if (BillTypeID == "17" || BillTypeID == "24")
                    {
                        // For 17 and 24 the joins match the general layout, but the aliases trade
                        // names. The ktypeid2 store comes back as kTypeID_/KTypeName and the
                        // ktypeid store as kTypeID2_/KTypeName2.
                        stb.AppendLine(" select  CASE WHEN Draft=4 THEN 1 ELSE 2 END  CheckState,a.OgnVchCode SourceBillID,a.SourceVchType SourceBillType,'" + BillNumberID + "' BillID,a.VchType BillTypeID,d2.TypeID kTypeID_,d2.FullName KTypeName ,'" + PayMoneyAccount + "' PayMoneyAccount,'" + atyeptotal + "' atyeptotal,'" + FullName + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID2_,isnull(d.fullname,'') AS KTypeName2, ISNULL(a.Comment,'') AS  Commnet,a.etypeid AS eTypeID_,  ");
                        stb.AppendLine(" ISNULL(a.summary ,'') AS Explain, ISNULL(a.number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        stb.AppendLine(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        stb.AppendLine(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        stb.AppendLine(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        stb.AppendLine(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        stb.AppendLine(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        stb.AppendLine(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        stb.AppendLine("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        stb.AppendLine(" from Dlyndx a LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        stb.AppendLine(" left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid  ");
                        stb.AppendLine(" where a.vchcode='" + BillNumberID + "'  and draft ='2' and RedWord='F'    and VchType='" + BillTypeID + "'  " + UsedType2.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total") + "");
                    }
                    else
                    {
                        // Other types keep ktypeid as kTypeID_ and ktypeid2 as kTypeID2_, and they
                        // add the BranchId2 branch as StypeID2 and StypeName2.
                        stb.AppendLine(" select  CASE WHEN Draft=4 THEN 1 ELSE 2 END  CheckState,a.OgnVchCode SourceBillID,a.SourceVchType SourceBillType,ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,'" + BillNumberID + "' BillID,a.VchType BillTypeID,d2.TypeID kTypeID2_,ISNULL(d2.fullname, '') AS KTypeName2, '" + PayMoneyAccount + "' PayMoneyAccount,'" + atyeptotal + "' atyeptotal,'" + FullName + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet,a.etypeid AS eTypeID_,  ");
                        stb.AppendLine(" ISNULL(a.summary ,'') AS Explain, ISNULL(a.number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        stb.AppendLine(" CASE WHEN a.vchtype='12' THEN Cast(a.qty as decimal(20,8)) ELSE Cast(abs(a.qty)  as decimal(20,8)) END  as SumQty,   ");
                        stb.AppendLine(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        stb.AppendLine(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        stb.AppendLine(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        stb.AppendLine(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        stb.AppendLine(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        stb.AppendLine("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        stb.AppendLine(" from Dlyndx a LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        stb.AppendLine(" left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid   left join Branch br on br.BranchID=a.BranchId2 ");
                        stb.AppendLine(" where a.vchcode='" + BillNumberID + "'  and draft ='2' and RedWord='F'    and VchType='" + BillTypeID + "'  " + UsedType2.Replace("SumQty", "CASE WHEN a.vchtype='12' THEN a.qty ELSE abs(a.qty) END").Replace("SumTotal", "a.Preferential+a.Total") + "");
                    }
                    break;
                // Woolorder reads order headers from DlyNdxOrder and takes its sums from the order
                // lines in BakDlyOrder rather than from header columns. BillID here is each row's
                // own Vchcode, not the request text used in the other modes. No draft or RedWord
                // filter applies.
                case "Woolorder":
                    stb.AppendLine("    select  a.PHID PHType, a.OgnVchCode SourceBillID,a.SourceVchType SourceBillType,ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,CASE WHEN ab.IfAudit IS NULL THEN '0' WHEN  ab.IfAudit=0 THEN '1' ELSE '2' END  AuditState,a.VchType BillTypeID,'" + PayMoneyAccount + "' PayMoneyAccount,'" + atyeptotal + "' atyeptotal,'" + FullName + "' FullName,a.todate, a.BranchId STypeID,branch.FullName STypeName,a.Vchcode BillID,a.VchType BillType,a.inputno CheckID,e2.fullname CheckName, c.typeid bTypeID_,f.typeid eTypeID_, e.typeid dTypeID_, isnull(c.fullname,'') AS BTypeName,f.typeid as eTypeID_, isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,  isnull(e.fullname,'') AS DTypeName,  ");
                    // Type 211 swaps the two stores. Its kTypeID_ and KTypeName come from ktypeid2
                    // (s2), and its kTypeID2_ and KTypeName2 from ktypeid (d). Every other type
                    // keeps ktypeid first.
                    stb.AppendLine("  case when a.VchType='211' then a.KtypeId2 else   d.typeid end AS  kTypeID_,");
                    stb.AppendLine("  case when a.VchType='211' then s2.fullname else  isnull(d.fullname,'') end AS KTypeName,");
                    stb.AppendLine(" case when a.VchType='211' then a.KtypeId  else a.ktypeid2 end kTypeID2_,");
                    stb.AppendLine(" case when a.VchType='211' then isnull(d.fullname,'') else  s2.fullname end KTypeName2, ");
                    // A scalar subquery over the order's own UsedType '2' lines: the first one gives
                    // the name, and no line gives NULL.
                    stb.AppendLine(" (select top 1 ac.fullname  from BakDly c,atype ac where c.vchcode=a.vchcode and c.vchtype='" + BillTypeID + "' and c.atypeid=ac.typeid and c.usedtype='2' ) as PayMoneyAccount1, ISNULL(a.comment,'') AS  Commnet, ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.date,121) billdate,     ");
                    // Take one order whose lines sum to Qty -4 and BargainTotal 200, with YouHui
                    // -15. It gives SumQty '4.00000000', SumTotal and ReTotal '200.00000000',
                    // FreeTotal '15.00000000' and BillTotal '185.00000000'. When no line has the
                    // account that h filters on, h.YouHui is NULL, so FreeTotal and BillTotal come
                    // back NULL.
                    stb.AppendLine("  CASE WHEN Cast(abs(g.qty)  as int)= abs(g.qty)  THEN Cast(Cast(abs(g.qty)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,    ");
                    stb.AppendLine("  CASE WHEN Cast( abs(g.Total) as int)= abs(g.Total) THEN Cast(Cast( abs(g.Total) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total) as decimal(20,8)) as varchar(2000)) END as SumTotal,    ");
                    stb.AppendLine("  CASE WHEN Cast( abs(h.YouHui) as int)= abs(h.YouHui) THEN Cast(Cast( abs(h.YouHui) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(h.YouHui) as decimal(20,8)) as varchar(2000)) END  as FreeTotal ,  ");
                    stb.AppendLine("  CASE WHEN Cast(abs(g.Total)-abs(h.YouHui) as int)=abs(g.Total)-abs(h.YouHui)  THEN Cast(Cast( abs(g.Total)-abs(h.YouHui)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total)-abs(h.YouHui)  as decimal(20,8)) as varchar(2000)) END as BillTotal ,    ");
                    stb.AppendLine("  case WHEN Cast( abs(g.Total) as int)= abs(g.Total) THEN Cast(Cast( abs(g.Total) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total) as decimal(20,8)) as varchar(2000)) END as ReTotal     ");
                    stb.AppendLine("  from DlyNdxOrder a   left join Branch on Branch.BranchID=a.BranchId    left join Branch br on br.BranchID=a.BranchId2");
                    stb.AppendLine("  left join Department e on a.Dtypeid=e.typeid     ");
                    stb.AppendLine("  left join employee b on a.etypeid=b.typeId    left join Stock s2  on a.ktypeid2=s2.typeId left join  employee e2 on  e2.typeid=a.InputNo  ");
                    stb.AppendLine("   left join Stock d2  on a.ktypeid2=d2.typeId left join  employee f2 on  f2.typeid=a.InputNo   ");
                    stb.AppendLine(" left join AuditingBill ab on ab.VchCode=a.VchCode");
                    stb.AppendLine("   left join  employee f on  f.typeid=a.etypeid left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId left join  ");
                    // g sums quantity and BargainTotal per order. Repeating the requested id list
                    // inside it limits the aggregation to those orders.
                    stb.AppendLine("   (select Vchcode,SUM(Qty) AS qty, SUM(BargainTotal) AS Total FROM     ");
                    stb.AppendLine("  BakDlyOrder     ");
                    stb.AppendLine("   where Vchcode in(" + BillNumberID + ") GROUP BY Vchcode) g ON g.Vchcode=a.Vchcode LEFT JOIN    ");
                    // h sums qty*(1-Discount) over the lines with the one account id it filters
                    // on, then negates the sum. For example, qty 10 at Discount 0.9 and qty 5 at
                    // Discount 1 give -(1+0) = -1.
                    stb.AppendLine("  (select Vchcode,-SUM(qty*(1-Discount)) AS YouHui FROM BakDlyOrder where ATypeid='0000100001' and Vchcode in(" + BillNumberID + ") GROUP BY Vchcode) h ON  h.Vchcode=a.Vchcode  ");
                    stb.AppendLine("  left join (select Vchcode,SUM(TOTAL) AS SKTOTAL FROM BakDlyOrder    ");
                    stb.AppendLine("   where ( ATypeid LIKE '0000100003%' OR ATypeid LIKE '0000100004%' ) and Vchcode in(" + BillNumberID + ") GROUP BY Vchcode ) i  ON i.Vchcode=a.Vchcode   ");
                    stb.AppendLine("  where       ");
                    // The sort clause uses abs(g.qty) and abs(g.Total), the same values that
                    // SumQty and SumTotal are built from.
                    stb.AppendLine("  a.vchcode in(" + BillNumberID + ")  and vchtype='" + BillTypeID + "'   " + UsedType2.Replace("SumQty", "abs(g.qty)").Replace("SumTotal", "abs(g.Total)") + "");
                    break;
                // Any other mode, null included, appends a single blank line, and that is the
                // command text run below.
                default:
                    stb.AppendLine(" ");
                    break;
            }
            DataTable Dt = new DataTable();
            // Runs whichever query text the switch built against the named database.
            Dt = SQLDBManger.getDbHelper(DbName).sql_table(stb.ToString(), Dt);
            return Dt;
        }

        /// <summary>
        /// Returns the bill list that matches the filters. For Woolorder it reads DlyNdxOrder
        /// headers with a per-order line total; every other mode reads dlyndx rows in the draft
        /// state the mode selects. Id filters match as prefixes (LIKE 'x%') and the bill code and
        /// comment as substrings (LIKE '%x%'). STypeID_ must not be null, because both branches
        /// call ToString on it.
        /// </summary>
        public override DataTable GetBusinessInReport(string DbName, string SortID, string STypeID_, string IsBusiness, string BTypeID_, string ETypeID_, string ETypeID2_, string KTypeID_, string DTypeID_, string BillCode, string BillType, string Comment, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string ZT, string DJTQ, string UserID, string PTypeID_)
        {
            // Every value spliced into SQL below is escaped first; DJTQ and IsBusiness are only
            // compared, never spliced. Escaping doubles quotes but leaves % and _ alone, so those
            // still act as LIKE wildcards inside a filter.
            STypeID_ = SqlText(STypeID_);
            BTypeID_ = SqlText(BTypeID_);
            ETypeID_ = SqlText(ETypeID_);
            ETypeID2_ = SqlText(ETypeID2_);
            KTypeID_ = SqlText(KTypeID_);
            DTypeID_ = SqlText(DTypeID_);
            BillCode = SqlText(BillCode);
            BillType = SqlText(BillType);
            Comment = SqlText(Comment);
            BeginDate = SqlText(BeginDate);
            EndDate = SqlText(EndDate);
            JHBeginDate = SqlText(JHBeginDate);
            JHEndDate = SqlText(JHEndDate);
            ZT = SqlText(ZT);
            UserID = SqlText(UserID);
            PTypeID_ = SqlText(PTypeID_);
            StringBuilder stb = new StringBuilder();
            string sort = "";
            string BranchIdd = "";
            string ljy = "";
            // Sets the inherited ENum to "1" on every call, whichever branch runs.
            ENum = "1";
            // Order list: BillType and ZT each add a filter on DlyNdxOrder only when they are
            // non-empty.
            if (IsBusiness == "Woolorder")
            {
                string vchtype = "";
                if (!string.IsNullOrEmpty(BillType))
                {
                    vchtype = " and  a.vchtype='" + BillType + "' ";
                }

                string IsOver = "";

                if (!string.IsNullOrEmpty(ZT))
                {
                    // ZT filters on IsOver. The todate range applies only when both ends are
                    // non-empty, and both ends are inclusive.
                    IsOver = " and a.IsOver='" + ZT + "' ";
                }

                if (JHBeginDate != "" && JHEndDate != "")
                {
                    IsOver = IsOver + " and a.todate>='" + JHBeginDate + "' and a.todate<='" + JHEndDate + "'";
                }


                string Input = "";

                #region 机构拼接

                // Branch filter, as a prefix match on BranchID. An empty STypeID_ gives LIKE '%',
                // which keeps every bill with a non-NULL BranchID, and one id gives one prefix
                // test. A list such as 001,002,003 gives And (a.BranchID like '001%' or a.BranchID
                // like '002%' or a.BranchID like '003%' ). Parts are not trimmed, so a space after
                // a comma becomes part of the prefix.
                if (STypeID_.ToString().Trim() == "")
                {
                    BranchIdd = "  And a.BranchID like '" + STypeID_ + "%'  ";
                }
                else
                {
                    string[] Tran1 = STypeID_.Split(',');
                    if (Tran1.Length == 1)
                    {
                        BranchIdd = "  And a.BranchID like '" + STypeID_ + "%'  ";
                    }
                    else
                    {
                        for (int i = 0; i < Tran1.Length; i++)
                        {
                            if (i == 0)
                            {
                                BranchIdd = BranchIdd + "  And (a.BranchID like '" + Tran1[i] + "%'  ";
                            }
                            else if (i == Tran1.Length - 1)
                            {
                                BranchIdd = BranchIdd + "  or a.BranchID like '" + Tran1[i] + "%' ) ";
                            }
                            else
                            {
                                BranchIdd = BranchIdd + "  or a.BranchID like '" + Tran1[i] + "%'  ";
                            }
                        }
                    }
                }
                #endregion


                string Dj = "asaa";
                string vch = "";
                if (BillType != "")
                {
                    vch = " and a.vchtype = '" + BillType + "'";
                }
                if (IsBusiness.Trim() == "Woolprocess")
                {
                    Dj = "2";
                }
                else if (IsBusiness.Trim() == "Wooldraft")
                {
                    Dj = "1";
                }
                else
                {
                    Dj = "xxwwqqttyy";
                }


                // DJTQ "0" limits the list to bills whose InputNo is ETypeID2_. Any other value,
                // null included, adds no such filter.
                if (DJTQ == "0")
                {
                    Input = " and a.InputNo='" + ETypeID2_ + "' ";
                }

                #region 权限

                string sqlBTy = "";
                string sqlep = "";
                // sqlBTy is spliced after the btype c join in the FROM clause, so its ON
                // conditions may use c. Both KNum branches add the Stock d join because the select
                // reads KTypeCode and KTypeName from d. When KNum is not "1", the store right
                // table is also joined for UserID.
                if (BNum == "1")
                {
                    sqlBTy = "  ";
                }
                else
                {
                    sqlBTy = sqlBTy + "   left join Belrator_BRight wb on c.typeid=wb.RightID   and wb.Etypeid='" + UserID + "' ";
                }
                if (KNum == "1")
                {
                    sqlBTy += " left join Stock d on a.ktypeid=d.typeId ";
                }
                else
                {
                    sqlBTy = sqlBTy + "  left join Stock d on a.ktypeid=d.typeId   left join Belrator_KRight k on d.typeid=k.RightID    and k.Etypeid='" + UserID + "' ";
                }


                string sqlp = "";
                string sqlpl = "";
                string sqlIt = "";
                string Itemm = "";
                // With a product filter, Itemm keeps only orders that have at least one
                // BakDlyOrder line whose PtypeId starts with PTypeID_, and it repeats the main
                // filters inside that subquery. UserID "00000" gets no right-table joins. Other
                // users get them according to BNum, KNum and PNum, with sqlpl attached to the line
                // table b and sqlp to the header a.
                if (!string.IsNullOrEmpty(PTypeID_))
                {

                    if (UserID == "00000")
                    {
                        sqlp = "  ";
                        sqlpl = "   ";
                    }
                    else
                    {
                        if (BNum == "1")
                        {
                            sqlp = "  ";
                        }
                        else
                        {
                            sqlp = "  left join Belrator_BRight wb on a.btypeid=wb.RightID   and wb.Etypeid='" + UserID + "' ";
                            if (KNum == "1")
                            {

                            }
                            else
                            {
                                sqlp = "  left join Belrator_BRight wb on a.btypeid=wb.RightID   and wb.Etypeid='" + UserID + "'   left join Belrator_KRight k on a.ktypeid=k.RightID   and k.Etypeid='" + UserID + "'  ";
                            }
                        }

                        if (PNum == "1")
                        {
                            sqlpl = "  ";
                        }
                        else
                        {
                            sqlpl = " left join Belrator_pRight kk on b.PtypeId=kk.RightID  and kk.Etypeid='" + UserID + "' ";
                        }
                    }

                    // The subquery also limits VchType to 7 or 8 and bounds a.Date. GROUP BY
                    // collapses the several matching lines of one order into one Vchcode.
                    Itemm = " and  a.vchcode in (   select a.Vchcode from BakDlyOrder b " + sqlpl + ",DlyNdxOrder a   " + sort + sqlp + " where a.Vchcode=b.Vchcode and b.PtypeId like '" + PTypeID_ + "%'   and  a.etypeid like '" + ETypeID_ + "%'  and  a.Dtypeid like '" + DTypeID_ + "%'  and  (a.VchType='8'  or  a.VchType='7' )  and a.Number like '%" + BillCode + "%' and a.btypeid like '" + BTypeID_ + "%' and a.ktypeid like '" + KTypeID_ + "%'    " + vchtype + " and (a.comment like '%" + Comment + "%'  or a.Summary like '%" + Comment + "%' ) and a.Date>='" + BeginDate + "' " + ljy + "  and a.Date<='" + EndDate + "'  " + sqlIt + "   group by a.Vchcode) ";
                }
                #endregion

                #region wtd test
                // AuditState follows the same 0/1/2 rule as the bill report. The column named
                // Comment carries a.summary, and the one named Summary carries a.comment.
                stb.AppendLine("    select   CASE WHEN ab.IfAudit IS NULL THEN '0' WHEN  ab.IfAudit=0 THEN '1' ELSE '2' END  AuditState,a.todate, a.IsOver,a.vchcode BillNumberID,a.Number BillCode,a.vchtype BillTypeID,e.name BillType,  CONVERT(varchar(10),a.date,121) billdate ");
                stb.AppendLine("  ,c.typeid btypeid,   isnull(c.usercode,'')as BTypeCode,isnull(c.fullname,'')as BTypeName,  ");
                stb.AppendLine("   isnull(f.usercode,'') as ETypeCode,isnull(f.fullname,'') as ETypeName,isnull(d.usercode,'') as KTypeCode,   ");
                stb.AppendLine("   isnull(d.fullname,'')as KTypeName,DE.usercode DTypeCode,DE.fullname DTypeName,g.fullname UserName,a.summary Comment, ");
                stb.AppendLine("   a.comment as Summary,  ");
                stb.AppendLine("  CASE WHEN Cast( b.Total as int)= b.Total THEN Cast(Cast( b.Total as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( b.Total ");
                stb.AppendLine("  as decimal(20,8)) as varchar(2000)) END as Total  ");
                // b, e, g and a are joined with commas, so b, e and g act as inner joins. An order
                // with no BakDlyOrder line, an unknown vchtype, or an InputNo with no employee row
                // drops out. The LEFT JOINs bind to a, the last item of the comma list, so their
                // ON clauses can refer only to a and the tables joined after it; that is why a
                // comes last.
                stb.AppendLine("  from (select b.Vchcode,SUM(b.DiscountPrice*b.Qty)as Total  FROM DlyNdxOrder a,BakDlyOrder b where a.Vchcode=b.Vchcode   group by b.Vchcode ) b,Vchtype e ,employee g,DlyNdxOrder a  " + sort + " left join  btype c on  a.btypeid=c.typeId  left join Stock dd on  dd.typeid=a.ktypeId  " + sqlBTy + " left join employee f on  f.typeid=a.etypeid left join Department DE  on a.Dtypeid=DE.TypeId  ");
                stb.AppendLine(" left join AuditingBill ab on ab.VchCode=a.VchCode");
                stb.AppendLine("   where a.vchcode=b.vchcode and a.vchtype=e.vchtype  and g. typeid=a.InputNo   and a.btypeid  ");
                stb.AppendLine("  like '" + BTypeID_ + "%'   " + vchtype + ljy + sqlep + BranchIdd + Input);
                stb.AppendLine(" and a.Date>='" + BeginDate + "' and a.Date<='" + EndDate + "'    and a.ktypeid like '" + KTypeID_ + "%'  and a.etypeid like '" + ETypeID_ + "%'  AND a.Dtypeid like '" + DTypeID_ + "%'   " + Itemm);
                // Newest bill date first.
                stb.AppendLine("  and a.Number like '%" + BillCode + "%'   and  (a.comment like  '%" + Comment + "%'   or  a.Summary like '%" + Comment + "%' ) " + IsOver + " order by date desc");
                #endregion
            }
            else
            {

                // Every other mode lists dlyndx bills in the draft state that Dj selects below.
                string vch = "";
                string Input = "";
                string Dj = "asaa";

                if (BillType != "")
                {
                    vch = " and a.vchtype = '" + BillType + "'";
                }
                #region MyRegion

                // Same branch filter as for orders, but each prefix may match either BranchID or
                // BranchID2, so a bill shows up under either of its two branches. For example,
                // 001,002 gives And ( (a.BranchID like '001%' or a.BranchID2 like '001%' ) or (
                // a.BranchID like '002%' or a.BranchID2 like '002%') ).
                if (STypeID_.ToString().Trim() == "")
                {
                    BranchIdd = "  And ( a.BranchID like '" + STypeID_ + "%' or a.BranchID2 like '" + STypeID_ + "%' ) ";
                }
                else
                {
                    string[] Tran1 = STypeID_.Split(',');
                    if (Tran1.Length == 1)
                    {
                        BranchIdd = "  And ( a.BranchID like '" + STypeID_ + "%' or a.BranchID2 like '" + STypeID_ + "%' )  ";
                    }
                    else
                    {
                        for (int i = 0; i < Tran1.Length; i++)
                        {
                            if (i == 0)
                            {
                                BranchIdd = BranchIdd + "  And ( (a.BranchID like '" + Tran1[i] + "%' or a.BranchID2 like '" + Tran1[i] + "%' )  ";
                            }
                            else if (i == Tran1.Length - 1)
                            {
                                BranchIdd = BranchIdd + "  or ( a.BranchID like '" + Tran1[i] + "%'or a.BranchID2 like '" + Tran1[i] + "%')  ) ";
                            }
                            else
                            {
                                BranchIdd = BranchIdd + "  or ( a.BranchID like '" + Tran1[i] + "%' or a.BranchID2 like '" + Tran1[i] + "%' )  ";
                            }
                        }

                    }

                }
                #endregion
                // Woolprocess lists bills with draft 2 and Wooldraft those with draft 1. Every
                // other mode compares draft with the fixed literal assigned in the else branch.
                if (IsBusiness.Trim() == "Woolprocess")
                {
                    Dj = "2";
                }
                else if (IsBusiness.Trim() == "Wooldraft")
                {
                    Dj = "1";
                }
                else
                {
                    Dj = "xxwwqqttyy";
                }
                if (DJTQ == "0")
                {
                    Input = " and a.InputNo='" + ETypeID2_ + "' ";
                }

                #region 权限

                // sqlBTy follows the Btype b join and sqlep the Stock d join, so their ON clauses
                // can use b, d and bb. Without a product filter, only the unit right table is
                // joined, on b.typeid, and only when BNum is not "1".
                string sqlBTy = "";
                string MIsHQXBTy = "";
                if (BNum == "1")
                {
                    sqlBTy = " ";
                    MIsHQXBTy = "";
                }
                else
                {
                    sqlBTy = "  left join Belrator_BRight wb on b.typeid=wb.RightID   and wb.Etypeid='" + UserID + "' ";
                }




                string sqlep = "";
                // PTypeID_ must not be null here, because ToString is called on it. With a product
                // filter and a user other than "00000", the unit join moves to a.btypeid, and the
                // store right table is added when KNum is not "1". The product right table is
                // joined on bb.PtypeId when PNum is not "1".
                if (!string.IsNullOrEmpty(PTypeID_.ToString()))
                {
                    if (UserID == "00000")
                    {
                        sqlep = "   ";
                    }
                    else
                    {
                        if (BNum == "1")
                        {
                        }
                        else
                        {
                            sqlBTy = "  left join Belrator_BRight wb on a.btypeid=wb.RightID   and wb.Etypeid='" + UserID + "'  ";
                            if (KNum == "1")
                            {

                            }
                            else
                            {
                                sqlBTy = "  left join Belrator_BRight wb on a.btypeid=wb.RightID   and wb.Etypeid='" + UserID + "'  left join Belrator_KRight k on a.ktypeid=k.RightID   and k.Etypeid='" + UserID + "'  ";
                            }
                        }

                        if (PNum == "1")
                        {
                            sqlep = "  ";
                        }
                        else
                        {
                            sqlep = " left join Belrator_pRight kk on bb.PtypeId=kk.RightID    and kk.Etypeid='" + UserID + "' ";
                        }

                    }
                }

                #endregion

                #region sql拼接

                stb = new StringBuilder();
                // The inner DISTINCT is needed because dlydataall bb is joined to every header and
                // yields one row per matching bb row. None of bb's columns is selected, so the
                // duplicates collapse back to one row per bill. rdate is NULL unless retypeid
                // holds a non-empty value.
                stb.AppendLine(" select '' KTypeName2,'' KTypeCode2,* from ( select distinct CASE WHEN ab.IfAudit IS NULL THEN '0' WHEN  ab.IfAudit=0 THEN '1' ELSE '2' END  AuditState,case when isnull(retypeid,'')='' then null else rdate end rdate,f.retypeid,bfc.ifmust,a.dlyvchcode,a.vchtype BillTypeID, ");

                #region
                // Type 254 gets a fixed label instead of the name from the vchtype table.
                stb.AppendLine("case a.vchtype when 254 then '受托代销结算清单' else v.name end as BillType,a.vchcode BillNumberID,a.draft,a.date BillDate,a.number BillCode, ");
                stb.AppendLine("a.InputNo, b.usercode BTypeCode,b.fullname BTypeName,a.redword,a.AcceptState,e1.fullname UserName, ");
                // checkandaccept comes from the dlyndx row with draft 2 and redold 'F' that
                // dlyvchcode points to, or 0 when there is none. As a scalar subquery, it must
                // find at most one row.
                stb.AppendLine("ISNULL((select checkandaccept from dlyndx where vchcode=a.dlyvchcode and draft=2 and redold='F'),0) checkandaccept, ");
                stb.AppendLine(" d.usercode KTypeCode, DE.usercode DTypeCode,DE.fullname DTypeName,   d.fullName KTypeName, ");
                stb.AppendLine(" a.ktypeid,isnull(k2.fullname,'') as KType2Name,a.etypeid ,e.usercode ETypeCode,e.fullname ETypeName, a.xw_vsf1 as etypeid2,a.redold, ");
                stb.AppendLine(" isnull(vc.cardno,'') as vctypeid,isnull(vc.HolderName,'') as HolderName, ");
                stb.AppendLine(" vc.holderTel,vc.holderAdd, ");
                // Quantity keeps its sign for types 12, 100, 213, 230 and 254 and is made positive
                // otherwise. BranchID shows BranchId2 for types 225, 235, 226, 236, 222 and 234.
                stb.AppendLine(" CASE WHEN a.vchtype in (12,100,213,230,254) THEN a.Qty ELSE ABS(a.Qty) END AS Qty, ");
                stb.AppendLine(" CASE WHEN a.vchtype in (225,235,226,236,222,234) THEN a.BranchId2 ELSE a.BranchId END as BranchID,a.BtypeId,a.summary comment,a.comment summary, ");

                #endregion

                #region
                // Total keeps its sign for types 12, 100, 213, 57, 230, 4, 66 and 254, is 0 for
                // type 125, and is the absolute value otherwise. So -50 shows as -50 for type 12
                // and as 50 for type 11.
                stb.AppendLine("case WHEN a.vchtype in (12,100,213,57,230,4,66,254) THEN a.Total ");
                stb.AppendLine("when a.vchtype=125 then 0 ");
                stb.AppendLine("else ABS(a.Total)  ");
                stb.AppendLine("end as Total,a.PrintNum,AccountTime, e1.fullname as inputname,a.linktel,a.linkman,a.address,  ");
                // auditFlag, yftotal and alltotal are constant placeholders in every row.
                stb.AppendLine(" a.vipcardid,a.ifcheck, '' AS auditFlag ,0 yftotal,0.00 alltotal ,f.petypeid from dlyndx a   ");
                stb.AppendLine(" LEFT JOIN dlydataall bb on a.vchcode=bb.vchcode   ");

                #endregion

                stb.AppendLine(" LEFT JOIN  Btype b ON a.BtypeId=b.TypeId " + sqlBTy);
                stb.AppendLine(" LEFT JOIN Stock d on a.ktypeid=d.typeId  " + sqlep);
                stb.AppendLine(" LEFT JOIN Department DE on a.Dtypeid=DE.typeId  ");

                #region
                stb.AppendLine("LEFT JOIN vchtype v on a.vchtype=v.vchtype   ");
                stb.AppendLine(" LEFT JOIN AuditingBill ab on ab.VchCode=a.VchCode");
                stb.AppendLine(" LEFT JOIN vipcards vc on a.vipcardid=vc.cardid   left join Stock k2 on a.KTypeId2=k2.TypeId   left join employee e on a.EtypeId=e.TypeId  ");
                stb.AppendLine(" LEFT JOIN employee e1 on a.inputno=e1.TypeId   left join dbo.DlyNdxB f ON a.Vchcode = f.Vchcode    ");
                // BillFlowConfig rows with ifmust 1 are matched on a branch key. Types 224, 232,
                // 235 and 236 use BranchId; other types use BranchId2, or BranchId when BranchId2
                // is empty or NULL. A key starting with 00001 is cut to 00001. For example,
                // BranchId2 0000100003 gives 00001, while an empty BranchId2 with BranchId
                // 0000200001 gives 0000200001.
                stb.AppendLine(" LEFT JOIN BillFlowConfig bfc ON bfc.Vchtype=a.VchType AND bfc.ifmust=1 AND bfc.Branchid ");
                stb.AppendLine("=(CASE WHEN LEFT( ");
                stb.AppendLine("(CASE WHEN a.vchtype in (224,232,235,236) THEN a.BranchId ELSE  ");
                stb.AppendLine("(CASE WHEN BranchId2='' OR ISNULL(BranchId2,'')='' THEN a.BranchId ELSE a.BranchId2 END)  END),5)='00001' THEN '00001' ELSE  ");
                stb.AppendLine("(CASE WHEN a.vchtype in (224,232,235,236) THEN a.BranchId ELSE  ");
                stb.AppendLine("(CASE WHEN BranchId2='' OR ISNULL(BranchId2,'')='' THEN a.BranchId ELSE a.BranchId2 END)  END) ");
                stb.AppendLine(" END) ");

                #endregion

                // BETWEEN is inclusive at both ends, and BeginDate and EndDate are compared as
                // given. The same range also bounds the product subqueries below.
                stb.AppendLine("where 1=1  and a.date BETWEEN '" + BeginDate + "' AND '" + EndDate + "'  ");
                if (!string.IsNullOrEmpty(PTypeID_))
                {
                    // Woolprocess looks for the product among dlydata lines and every other mode
                    // among BakDly lines. Either way, the bill needs a line dated inside the range
                    // whose ptypeid starts with PTypeID_.
                    if (IsBusiness.Trim() == "Woolprocess")
                    {
                        stb.AppendLine(" AND a.Vchcode IN ( SELECT Vchcode FROM dlydata WHERE date BETWEEN '" + BeginDate + "' AND '" + EndDate + "' and ptypeid LIKE '" + PTypeID_ + "%')   ");
                    }
                    else
                    {
                        stb.AppendLine(" AND a.Vchcode IN ( SELECT Vchcode FROM BakDly WHERE date BETWEEN '" + BeginDate + "' AND '" + EndDate + "' and  ptypeid LIKE '" + PTypeID_ + "%') ");
                    }
                }
                if (!string.IsNullOrEmpty(BillType))
                {
                    stb.AppendLine("  and  a.vchtype='" + BillType + "'");
                }
                // An empty text filter becomes LIKE '%%' or LIKE '%', which matches any non-NULL
                // value. A bill whose Dtypeid, btypeid, etypeid or ktypeid is NULL, or whose
                // Summary and Comment are both NULL, still drops out when that filter is empty.
                stb.AppendLine("and a.number like '%" + BillCode + "%' and (a.Summary like '%" + Comment + "%' or a.Comment like '%" + Comment + "%' ) AND a.Dtypeid like '" + DTypeID_ + "%'  ");
                stb.AppendLine("  and a.btypeid like '" + BTypeID_ + "%'  and a.etypeid like '" + ETypeID_ + "%' and a.ktypeid like '" + KTypeID_ + "%'   " + MIsHQXBTy + BranchIdd + Input);
                // Types 232, 230 and 234 are never listed, Redold must be 'F', and draft must
                // equal Dj.
                stb.AppendLine(" and a.vchtype <> 232 and a.vchtype <> 230 and a.vchtype <> 234  AND a.Redold = 'F' and a.draft='" + Dj + "' ) temp ");
                stb.AppendLine(" ORDER BY temp.BillDate desc ");
                #endregion



            }
            // Unlike the bill report, this runs through Query and returns the first table of the
            // result.
            DataTable Dt = SQLDBManger.getDbHelper(DbName).Query(stb.ToString()).Tables[0];
            return Dt;
        }

        /// <summary>
        /// Records a member card top-up. It checks that ETypeID_ holds action 088 of module 1005 in
        /// EmployeePower, fetches a new type-125 bill number, then calls FZCardsFillMoneyPro with
        /// the card, amount and that number. It returns a fixed message when the right is missing
        /// and "true" once the procedure call returns; an exception from any step propagates.
        /// </summary>
        public override string VipCardRecharge(string DbName, string CardNO, string ETypeID_, string STypeID_, string PayAtypeID_, string PayMoney, string Preferential, string Comment, string LoginID, string BillCode)
        {

            // Only ETypeID_ is spliced into this text, with null read as empty and single quotes
            // doubled. A count of 0 means no matching right row.
            string str3 = string.Format(" SELECT COUNT(EtypeId) FROM EmployeePower WHERE  EtypeId = '" + (ETypeID_ ?? "").Replace("'", "''") + "' AND ModuleId = '1005' AND ActionId = '088'; ");
            if ((int)SQLDBManger.getDbHelper(DbName).GetFirstCell(str3) == 0)
            {
                return "您没有修改优惠的权限,请到管家婆修改权限后再试!";
            }
            #region 会员充值1.2版本
            //正式会员充值会员时  先取单号           
            string sql = "declare @p6 nvarchar(4000)  set @p6 = N''  exec FN_VchNumber_Get @VchType = 125,@Date = N'" + DateTime.Now.ToString("yyyy-MM-dd") + "',@BranchId = N'',@PCName = N'',@IsMustNoSame = 1,@Number = @p6 output select @p6";

            // The batch runs FN_VchNumber_Get for vchtype 125 on today's local date and selects
            // the @p6 output, so the number arrives as the first cell of the first row. strNumber
            // reads it from there and throws if no row came back.
            DataTable Dt = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            // An empty or null discount is sent as "0".
            Preferential = string.IsNullOrEmpty(Preferential) ? "0" : Preferential;
            string state = "false";
            Dictionary<string, object> paraList = new Dictionary<string, object>();
            DataTable tableRecord = new DataTable();

            paraList["DateTime"] = DateTime.Now.ToString("yyyy-MM-dd");
            paraList["CardId"] = CardNO;
            paraList["Etypeid"] = ETypeID_;
            paraList["Atypeid"] = PayAtypeID_;
            paraList["BranchId"] = STypeID_;
            paraList["FillMoney"] = PayMoney;
            // Seconds since the Unix epoch in UTC: 621355968000000000 is the tick count at that
            // epoch, and 10,000,000 ticks make one second. JMVchcode below is computed the same
            // way from a second clock read, so the two values can differ by one second.
            paraList["TVchcode"] = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
            paraList["Comment"] = Comment;
            paraList["IfTrans"] = "0";
            paraList["OperatorId"] = ETypeID_;
            paraList["strNumber"] = Dt.Rows[0][0].ToString();
            paraList["YHTotal"] = Preferential;
            paraList["cash"] = "1";
            paraList["shopid"] = "";
            paraList["deskid"] = 0;
            paraList["JMVchcode"] = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
            paraList["PayTypeids"] = "0,";
            // Calls the stored procedure FZCardsFillMoneyPro through the helper, handing it
            // paraList.
            tableRecord = SQLDBManger.getDbHelper(DbName).sql_table_cz("FZCardsFillMoneyPro", tableRecord, paraList).Copy();
            // Reached only when no earlier step threw.
            state = "true";

            return state;
            #endregion

        }

        /// <summary>
        /// Doubles each single quote so the result can sit inside a T-SQL '...' literal: a'b
        /// becomes a''b. Null is returned as null. %, _ and [ are left as they are, so inside a
        /// LIKE pattern they keep their wildcard meaning.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns ids unchanged once each comma-separated part, trimmed, parses as a long.
        /// Otherwise long.Parse throws FormatException, as for "101,abc" or the empty part in
        /// "101,", or OverflowException. Null and empty are returned at once without checking.
        /// </summary>
        private static string CheckIdList(string ids)
        {
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            foreach (string part in ids.Split(','))
            {
                long.Parse(part.Trim());
            }
            return ids;
        }
    }
}
