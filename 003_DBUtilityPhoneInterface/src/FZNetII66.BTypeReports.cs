/*
 * Builds and runs SQL reports over account and trading-unit tables and returns each result as a
 * DataTable from the database helper for the given DbName. Every method first loads the user's
 * power flags (PNum, BNum, SNum, ANum), which are shared fields, and then turns them into join or
 * WHERE fragments, so GetUserPower must run before any fragment that reads them is built.
 * GetATypeTotalDetailList fills the caller's dtTotal with an opening balance and returns the
 * voucher lines for the period. The other three roll balances or sales up to one level of the unit
 * tree under a parent ID, except GetBTypeSaleReportLine, which lists the leaf units under a
 * prefix.
 */
using System;
using System.Data;
using System.Text;

namespace DBUtility.PhoneInterface
{
  /// <summary>
  /// x网通66
  /// </summary>
  partial class FZNetII66 : BasePhoneInterface
  {
    /// <summary>
    /// 资金汇总表-明细
    /// </summary>
    /// <param name="DbName">数据库名称</param>
    /// <param name="BeginDate">起始日期</param>
    /// <param name="EndDate">截止日期</param>
    /// <param name="STypeID_">机构IDs</param>
    /// <param name="ATypeID_">科目ID</param>
    /// <param name="UserID">用户ID</param>
    /// <param name="dtTotal">总额表</param>
    /// <returns>明细表</returns>
    public override DataTable GetATypeTotalDetailList(string DbName, string BeginDate, string EndDate, string STypeID_, string ATypeID_, string UserID, ref DataTable dtTotal)
    {
      // Fills the power flags by ref; ANum and SNum are read below to choose the account source
      // and the branch filter, so this call must come first.
      GetUserPower(DbName, UserID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
      StringBuilder sbtotalSql = new StringBuilder();
      String totalAtypeSql = "";
      String total = "";

      if (UserID == "00000")
      {
        totalAtypeSql = "  DlyA  ";
      }
      if (ANum == "1")
      {
        totalAtypeSql = "  DlyA  ";
      }
      else
      {
        // Without full account rights, DlyA is left-joined to the user's rights rows by atypeid.
        // Being a left join, it keeps DlyA rows that have no matching right, and the same source
        // text is reused in the detail query below.
        totalAtypeSql = "  DlyA left join (SELECT RightID,RState FROM dbo.Belrator_ARight where  Etypeid='" + SqlText(UserID) + "'   GROUP BY Etypeid,RightID,RState) wa on DlyA.atypeid=wa.RightID  ";

      }

      // Opening balance: the sum of DlyA totals dated before BeginDate, plus the ttl00 starting
      // value from Atype for that account ID in the branches the user may see. ISNULL turns an
      // empty sum into 0 on both sides.
      sbtotalSql.Append(@" SELECT ISNULL(SUM(total), 0) + 
                                    ( SELECT ISNULL(SUM(A.ttl00),0) FROM Atype A 
                                    WHERE TypeID='" + SqlText(ATypeID_) + "' AND BranchID IN (SELECT BranchID FROM  FN_GetPowerRangeBCList('" + SqlText(UserID) + "','00001'))  )  total  ");


      sbtotalSql.Append(" FROM   " + totalAtypeSql);

      // The EXISTS keeps only DlyA rows whose branch is in the user's power range for '00001'.
      sbtotalSql.Append(" WHERE   EXISTS ( SELECT 1 ");
      sbtotalSql.Append("  FROM   FN_GetPowerRangeBCList('" + SqlText(UserID) + "', '00001') ");
      sbtotalSql.Append("  WHERE  BranchID = dlya.branchid ) ");
      // The strict '<' leaves BeginDate itself out, so the figure is the balance at the start of
      // the period; the detail rows below cover BeginDate onward.
      sbtotalSql.Append("  AND [date] < '" + SqlText(BeginDate) + "' " + total);
      // Prefix match on the account: with ATypeID_ '00002', atypeid '0000200015' counts and
      // '0000300001' does not, so a parent account sums all of its sub-accounts.
      sbtotalSql.Append("  AND LEFT(atypeid,  LEN('" + SqlText(ATypeID_) + "')) = '" + SqlText(ATypeID_) + "' ");

      // The opening balance is written into the caller's dtTotal; the detail table comes from the
      // separate query returned at the end.
      DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(sbtotalSql.ToString(), dtTotal);

      string branchSql = "";

      // An explicit branch list takes priority over rights. The comma list becomes a quoted IN
      // list, so 'A01,B02' becomes in ('A01','B02').
      if (!string.IsNullOrEmpty(STypeID_))
      {
        //按页面条件取最底层部门
        branchSql = "  and a.BranchID in ('"+ SqlText(STypeID_).Replace(",", "','") + "') ";
      }
      else
      {
        // With no branch list and without full branch rights (SNum not "1"), rows are limited to
        // the branches in the user's Belrator_SRight entries. With SNum "1", no branch filter is
        // added.
        if (SNum != "1")//机构控制
        {
          branchSql="  and  a.BranchID in (SELECT RightID FROM  Belrator_SRight WHERE Etypeid='" + SqlText(UserID) + "')  ";
        }
      }
     

      sbtotalSql = new StringBuilder();
      // Detail query: non-deleted accounts joined to DlyA lines and DlyNdx voucher headers, both
      // limited to BeginDate through EndDate inclusive and matched on vchcode. Unit and employee
      // names come from left joins, so lines without a unit or employee still appear.
      sbtotalSql.Append(" SELECT dn.BtypeId BtypeID,dbo.Btype.FullName BfullName , ISNULL(dn.[summary], '') AS comment , dn.Number Number, dn.EtypeId EtypeID,Employee.FullName EfullName,  da.AtypeId AtypeID, a.[fullname] AfullName, da.[vchcode] Vchcode, da.[vchtype] ");

      //元数据增加单据来源字段V10.6
      sbtotalSql.Append(" BillTypeID,VchType.Name BillTypeName,cast( ISNULL(da.total, 0) AS decimal(18,8)) AS Total, CASE WHEN da.total > 0 THEN cast( ISNULL(da.total, 0) AS decimal(18,8))  ");  //10.6新增单据类型显示

      // Each signed total is split into two columns: 120 gives Increase 120 and Reduce 0, while
      // -30 gives Increase 0 and Reduce 30.
      sbtotalSql.Append("       ELSE 0 END AS Increase,CASE WHEN da.total < 0 THEN ABS(cast( ISNULL(da.total, 0) AS decimal(18,8)))   ELSE 0  END AS Reduce, da.[date], ");
      // Style 120 in varchar(10) keeps only the yyyy-mm-dd part of AccountTime.
      sbtotalSql.Append("     ISNULL(dn.[number], '') AS number, dn.redold, da.redword,convert(varchar(10),dn.AccountTime,120)  Date ");
      sbtotalSql.Append("  FROM    ( SELECT * FROM      atype  WHERE     [deleted] <> 1 ) a, ");
      sbtotalSql.Append("          ( SELECT * FROM      " + totalAtypeSql + "  WHERE     Date <= '" + SqlText(EndDate) + "' AND Date >= '" + SqlText(BeginDate) + "'");
      sbtotalSql.Append("                     AND (atypeid='0000299999'  OR  atypeid<>'0000299999') ) da LEFT JOIN dbo.VchType ON da.VchType=VchType.VchType, ");
      sbtotalSql.Append("         ( SELECT    *  FROM      DlyNdx WHERE     Date <= '" + SqlText(EndDate) + "' AND Date >= '" + SqlText(BeginDate) + "') dn LEFT JOIN  dbo.Employee ON  ");
      sbtotalSql.Append("         dn.EtypeId=dbo.Employee.TypeId LEFT JOIN btype ON dbo.Btype.TypeId=dn.BtypeId ");
      // LEFT of the ID to the length of ATypeID_ is compared to ATypeID_, giving the same prefix
      // rule as the opening-balance query.
      sbtotalSql.Append("  WHERE   LEFT(da.[atypeId], LEN('" + SqlText(ATypeID_) + "')) LIKE '" + SqlText(ATypeID_) + "' ");
      sbtotalSql.Append("          AND da.[vchcode] = dn.[vchcode] ");
      sbtotalSql.Append("         AND a.[typeid] = da.[atypeid] ");
      // The account and line must share a branch. The UsedType comparison also drops lines whose
      // UsedType is empty or NULL.
      sbtotalSql.Append("         AND a.BranchID = da.BranchId  AND da.UsedType!='' ");
      sbtotalSql.Append("         AND a.BranchID IN (SELECT Branchid FROM dbo.Branch) " + branchSql);//添加部门控制
      // Lines come back in date order, then by posting time within a date.
      sbtotalSql.Append(" ORDER BY da.date,dn.AccountTime ");

      DataTable dtDetail = new DataTable();
      // The detail rows go into a new table, and that is the method's return value.
      return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(sbtotalSql.ToString(), dtDetail);
    }

    /// <summary>
    /// 单位往来余额表
    /// </summary>
    /// <param name="json">Json对象</param>
    /// <param name="len">len</param>
    /// <returns>单位往来余额表表</returns>
    public override DataTable GetBTypeAPTotalReport(Model.JsonClass.GetBTypeAPTotalReportRootObject json, int len)
    {
      #region 参数处理
      // Lj stays empty for login "00000", so that login gets no branch-rights join; every other
      // login gets one built from SNum.
      string stypeidSql = string.Empty;
      string Lj = string.Empty;

      if (json.LoginID != "00000")
      {
        // Must run before GetLimitSqlStr reads SNum on the next line.
        GetUserPower(json.DbName, json.LoginID);
        Lj = GetLimitSqlStr(SNum, "SNum", "BR.BranchId", json.LoginID);
      }
      // Filters BranchBtype rows by the requested branch IDs.
      stypeidSql = StrConverToWhereLikes("BR.BranchId", json.STypeID_);
      string APTotal = string.Empty;
      // "0" in either flag hides zero rows. Both fragments are appended to the outer WHERE 1=1, so
      // hiding both keeps only units whose AP and AR totals are both non-zero.
      if (json.isShowAPZero == "0")
      {
        APTotal = " and APTotal !=0";
      }
      if (json.isShowARZero == "0")
      {
        APTotal += " And ARTotal!=0";
      }
      #endregion

      #region sql 代码
      // The inner query rolls BranchBtype rows up by ID prefix, LEN(BTypeID_)+len characters long.
      // For example, BTypeID_ '00001' with len 5 groups '000010000300002' under '0000100003', one
      // level below the parent. ARTotal and APTotal are net of deposit and prepayment, and YRTotal
      // and YPTotal carry those two amounts separately. The inner join to BType keeps only
      // non-deleted direct children of BTypeID_, or BTypeID_ itself when it has no children. Units
      // with no BranchBtype rows drop out, and the sort comes from json.GetOrderBySql.
      string sql = @"SELECT * FROM   
                                          (     SELECT DISTINCT
                                                        B.TypeID AS BTypeID_,B.ParID,B.Sonnum AS Sonnum,B.FullName AS BTypeName,
                                                        CAST(ISNULL(BB.ArTotal,0) AS DECIMAL(18,8)) ArTotal,CAST(ISNULL(bb.APTotal,0) AS DECIMAL(18,8)) APTotal,
                                                        CAST(ISNULL(YPTotal,0) AS DECIMAL(18,8)) YPTotal,CAST(ISNULL(YRTotal,0) AS DECIMAL(18,8)) YRTotal
                                                  FROM  BType B 
                                                        INNER JOIN 
                                                        (
                                                            SELECT SUBSTRING(BR.BtypeID,1,Len('" + SqlText(json.BTypeID_) + @"')+" + len + @") as TypeID,  
                                                                SUM(ARTotal - deposit) AS ARTotal,SUM(APTotal - prepayment) AS APTotal,SUM(ISNULL(prepayment,0)) AS YPTotal,SUM(ISNULL(deposit,0)) AS YRTotal
                                                            From BranchBtype BR 
                                                                " + Lj + @"  
                                                                WHERE 1=1  " + stypeidSql + GetLimitSqlStr("BR.BTypeID", "BNum", json.LoginID) + @"
                                                            GROUP BY SUBSTRING(BR.BtypeID,1,Len('" + SqlText(json.BTypeID_) + @"')+" + len + @") 
                                                        ) BB  ON  BB.TypeID=B.TypeID  
                                                   WHERE  B.Deleted='0' and (B.ParID='" + SqlText(json.BTypeID_) + @"'  Or (B.TypeID='" + SqlText(json.BTypeID_) + @"'  and B.sonnum='0'))
                                                        " + GetLimitSqlStr("B.TypeId", "BNum", json.LoginID) + @"
                                        ) m   WHERE 1=1 " + APTotal + json.GetOrderBySql(json.SortParam);
      #endregion
      // QueryTable returns the finished table; nothing here changes the caller's objects.
      return DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName).QueryTable(sql);
    }

    /// <summary>
    /// 往来单位销售汇总-列表
    /// </summary>
    /// <param name="back">Json对象</param>
    /// <param name="lv">层级</param>
    /// <returns>往来单位销售汇总-列表datatable</returns>
    public override DataTable GetBTypeSaleReport(Model.JsonClass.GetPTypeSaleReportRootObject back, int lv)
    {
      #region varos
      // Stays empty for any SortID other than "1" through "6", which leaves the result unsorted.
      string orderby = string.Empty;

      switch (back.SortID)
      {
        case "1":
          orderby = " order by Qty desc ";
          break;
        case "2":
          orderby = " order by Qty asc  ";
          break;
        case "3":
          orderby = " order by Total desc  ";
          break;
        case "4":
          orderby = " order by Total asc  ";
          break;
        case "5":
          orderby = " order by Price desc  ";
          break;
        case "6":
          orderby = " order by Price asc  ";
          break;
      }


      // Loads PNum, BNum and SNum for the limit strings built next.
      GetUserPower(back.DbName, back.LoginID);

      // PowerSql1 is placed right after the BType table, so the unit-rights limit applies to the
      // rows listed. PowerSql2 goes into each of the three bill branches to limit goods, units and
      // branches at line level.
      string PowerSql1 = GetLimitSqlStr(BNum, "BNum", "BT.typeId", back.LoginID);
      string PowerSql2 = GetLimitSqlStr(PNum, "PNum", "P.typeId", back.LoginID) + GetLimitSqlStr(BNum, "BNum", "s.BtypeId", back.LoginID) + GetLimitSqlStr(SNum, "SNum", "s.BranchId", back.LoginID);

      string KWHERE = string.Empty;
      string STypeIDWhere = string.Empty;
      string BTypeIDWhere = string.Empty;
      string DTypeIDWhere = string.Empty;

      KWHERE = StrConverToWhereLikes("s.KTypeID", back.KTypeID_);
      STypeIDWhere = StrConverToWhereLikes("s.BranchId", back.STypeID_);

      // "00000" means all departments, so no department filter is built; the same rule applies to
      // the unit ID just below.
      if (back.DTypeID_ != "00000")
      {
        DTypeIDWhere = StrConverToWhereLikes("ST.Dtypeid", back.DTypeID_);
      }
      if (back.BTypeID_ != "00000")
      {
        BTypeIDWhere = StrConverToWhereLikes("s.BtypeId", back.BTypeID_);
      }

      string NotZreo = "";
      if (back.NotZreo == 1)
      {
        NotZreo = " and B.HasQty>0  ";
      }

      // valLen sets how many characters the grouping prefix extends past BTypeID_. A null, empty
      // or "00000" unit resets BTypeID_ to "00000" with valLen 0, so lines are grouped by their
      // first 5 characters and joined to units whose ParID is '00000'. Any other unit groups one
      // 5-character level deeper.
      int valLen = 0;
      if (string.IsNullOrEmpty(back.BTypeID_) || back.BTypeID_ == "00000")
      {
        back.BTypeID_ = "00000";
      }
      else
      {
        valLen = 5;
      }
      #endregion
      #region Sql
      // Sales, retail and send bills are unioned. Only non-red (redold 'F') lines with Draft 2
      // dated BeginDate through EndDate inclusive are used, and send bills are further limited to
      // vchtype 222 or 224. Quantity, bargain and total are negated, and HasQty counts detail
      // rows. With ReferencePrice 'ReferenceCostPrice', cost is the CKCB reference price times
      // quantity, using the '' price row for branches starting '00001'; otherwise the stored
      // CostTotal is used. Price is bargaintotal/Qty, and MlRate is
      // (bargaintotal+CostTotal)/bargaintotal*100, which is NULL when bargaintotal is 0. For
      // example, bargaintotal 200, Qty 4 and CostTotal -150 give Price 50, MTotal 50 and MlRate
      // 25. Units with usertype 0, 1 or 7 are left out. With NotZreo, units with no lines drop out
      // too, because their HasQty is NULL.
      string sql = @"SELECT BT.TypeID AS BTypeID_,BT.ParID as ParID,BT.Sonnum as Sonnum,    BT.UserCode as BTypeCode,BT.FullName as BTypeName,'' as Unit,    
                                                Cast(CASE WHEN Cast(ISNULL(B.Qty,0) as DECIMAL(18, 8))=ISNULL(B.Qty,0) THEN Cast(Cast(ISNULL(B.Qty,0) as decimal(18,8)) as varchar(20)) 
                                                ELSE Cast(Cast(ISNULL(B.Qty,0) as decimal(18,8)) as varchar(20)) END as decimal(18,8)) Qty ,
                                                Case When B.bargaintotal<>0 Then IsNull(B.bargaintotal/nullif(B.Qty,0),'0') Else '0' End as Price, 
                                                ISNULL(B.bargaintotal,0) Total,ISNULL((bargaintotal + CostTotal),0) AS MTotal,cast((bargaintotal + CostTotal)/nullif(B.bargaintotal,0)*100 as dec(18,8))   AS MlRate,
                                                ISNULL(HasQty,0) HasQty
                                      FROM  BType BT
                                              " + PowerSql1 + @"
                                              LEFT JOIN  (  
                                                          SELECT Substring( bTypeID, 1, LEN('" + SqlText(back.BTypeID_) + @"')+" + valLen + @")  bTypeID,SUM(qty) Qty,SUM(bargaintotal) bargaintotal,
                                                                        SUM(taxtotal) taxtotal,SUM(tax_total) tax_total,SUM(total) total,SUM(CostTotal) CostTotal ,sum(HasQty) HasQty
                                                          FROM ( 
                                                                            SELECT  S.bTypeID,SUM(-ds.qty) Qty,SUM(-ds.bargaintotal) bargaintotal,SUM(ds.taxtotal) taxtotal,SUM(ds.tax_total) tax_total,
                                                                                        SUM(-ds.total) total,CASE WHEN '" + SqlText(back.ReferencePrice) + @"'='ReferenceCostPrice' THEN SUM(ISNULL(PP.Price,0)*ds.Qty) ELSE SUM(ds.CostTotal) END CostTotal,Count(*) as HasQty
                                                                            FROM   SaleBill  ST 
                                                                                    INNER JOIN SaleBillData S   ON ST.Vchcode=s.Vchcode  
                                                                                    INNER JOIN Salebilldatadetail ds  ON s.dlyorder = ds.dlyorder AND s.vchcode = ds.vchcode  
                                                                                    INNER JOIN PType P ON  p.TypeID=s.PtypeId
                                                                                    LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON S.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(S.branchid,5)='00001' THEN '' ELSE S.branchid END)   --参考价格添加
                                                                                        " + PowerSql2 + @"
                                                                            WHERE  S.[date] between '" + SqlText(back.BeginDate) + @"' and '" + SqlText(back.EndDate) + @"'  
                                                                                        AND S.redold = 'F'  AND S.Draft=2    " + BTypeIDWhere + @" and  s.ETypeID like  '" + SqlText(back.ETypeID_) + @"%'   and s.pTypeID LIKE  '" + SqlText(back.PTypeID_) + @"%' 
                                                                                        AND S.Dtypeid LIKE '%' " + KWHERE + DTypeIDWhere + STypeIDWhere + @"
                                                                            GROUP BY  S.bTypeID 
                                                                    UNION ALL 
                                                                            SELECT S.bTypeID,SUM(-ds.qty) Qty,SUM(-ds.bargaintotal) bargaintotal,SUM(ds.taxtotal) taxtotal,
                                                                                        SUM(ds.tax_total) tax_total,SUM(-ds.total) total,CASE WHEN '" + SqlText(back.ReferencePrice) + @"'='ReferenceCostPrice' THEN SUM(ISNULL(PP.Price,0)*ds.Qty) ELSE SUM(ds.CostTotal) END CostTotal ,Count(*) as HasQty
                                                                            FROM RetailBill  ST  
                                                                                        INNER JOIN  RetailBillData S  ON ST.Vchcode=s.Vchcode  
                                                                                        INNER JOIN  Retailbilldatadetail ds    ON s.dlyorder = ds.dlyorder AND s.vchcode = ds.vchcode
                                                                                        INNER JOIN PType P ON  p.TypeID=s.PtypeId
                                                                                        LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON S.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(S.branchid,5)='00001' THEN '' ELSE S.branchid END)  --参考价格添加
                                                                                        " + PowerSql2 + @"
                                                                            WHERE  S.[date] between '" + SqlText(back.BeginDate) + @"' and '" + SqlText(back.EndDate) + @"'  
                                                                                        AND s.redold = 'F'  AND s.Draft=2    " + BTypeIDWhere + @" and  s.ETypeID like  '" + SqlText(back.ETypeID_) + @"%'   and s.pTypeID LIKE  '" + SqlText(back.PTypeID_) + @"%'
                                                                                        AND s.Dtypeid LIKE  '%' " + KWHERE + DTypeIDWhere + STypeIDWhere + @"
                                                                            GROUP BY  s.bTypeID 
                                                                    UNION ALL 
                                                                            SELECT S.bTypeID,SUM(-ds.qty) Qty,SUM(-ds.bargaintotal) bargaintotal,SUM(ds.taxtotal) taxtotal,SUM(ds.tax_total) tax_total,
                                                                                        SUM(-ds.total) total,CASE WHEN '" + SqlText(back.ReferencePrice) + @"'='ReferenceCostPrice' THEN SUM(ISNULL(PP.Price,0)*ds.Qty) ELSE SUM(ds.CostTotal) END CostTotal,Count(*) as HasQty
                                                                            FROM SendBill ST 
                                                                                        INNER JOIN SendBillData S   ON ST.Vchcode=s.Vchcode   
                                                                                        INNER JOIN Sendbilldatadetail ds  ON s.dlyorder = ds.dlyorder AND s.vchcode = ds.vchcode 
                                                                                        INNER JOIN PType P ON  p.TypeID=s.PtypeId
                                                                                        LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON S.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(S.branchid,5)='00001' THEN '' ELSE S.branchid END)  --参考价格添加
                                                                                        " + PowerSql2 + @"
                                                                            WHERE  S.[date] between '" + SqlText(back.BeginDate) + @"' and '" + SqlText(back.EndDate) + @"'  
                                                                                        AND s.redold = 'F'  AND s.Draft=2    " + BTypeIDWhere + @" and  s.ETypeID like  '" + SqlText(back.ETypeID_) + @"%'     and s.pTypeID LIKE  '" + SqlText(back.PTypeID_) + @"%'  
                                                                                        AND s.vchtype IN(222,224)   AND s.Dtypeid LIKE  '%' " + KWHERE + DTypeIDWhere + STypeIDWhere + @"
                                                                            GROUP BY  s.bTypeID 
                                                          ) t GROUP BY substring( t.BtypeId, 1, LEN('" + SqlText(back.BTypeID_) + @"')+" + valLen + @") 
                                           ) B On BT.TypeID=B.BTypeID 
                                   WHERE bt.deleted='0' and  bt.usertype!='1' and bt.usertype!='0' and bt.usertype!='7' " + NotZreo + @"
                                   AND (BT.ParID ='" + SqlText(back.BTypeID_) + @"' Or (BT.TypeID='" + SqlText(back.BTypeID_) + @"'  and BT.Sonnum='0')) " + orderby;

      #endregion
      // QueryTable runs the assembled text against the DbName database and returns the result.
      return DBUtility.DBManager.SQLDBManger.getDbHelper(back.DbName).QueryTable(sql);
    }

    /// <summary>
    /// WebAPp-往来单位销售汇总-下钻
    /// </summary>
    /// <param name="back">JSON</param>
    /// <param name="lv">层集</param>
    /// <returns>往来单位销售汇总-下钻Datatable</returns>
    public override DataTable GetBTypeSaleReportLine(Model.JsonClass.GetPTypeSaleReportRootObject back, int lv)
    {
      #region SQL
      // Same sort map as the list report; an unknown SortID gives no ORDER BY.
      string orderby = string.Empty;

      switch (back.SortID)
      {
        case "1":
          orderby = " order by Qty desc ";
          break;
        case "2":
          orderby = " order by Qty asc  ";
          break;
        case "3":
          orderby = " order by Total desc  ";
          break;
        case "4":
          orderby = " order by Total asc  ";
          break;
        case "5":
          orderby = " order by Price desc  ";
          break;
        case "6":
          orderby = " order by Price asc  ";
          break;
      }


      // Loads the power flags before the limit strings read them.
      GetUserPower(back.DbName, back.LoginID);

      //btype表和bill表关联
      string PowerSql1 = GetLimitSqlStr(BNum, "BNum", "B.typeId", back.LoginID);

      // Applied inside each bill branch with D as the line alias. PowerSql1 is applied to the
      // Btype rows instead.
      string PowerSql2 = GetLimitSqlStr(PNum, "PNum", "P.typeId", back.LoginID) + GetLimitSqlStr(BNum, "BNum", "D.BtypeId", back.LoginID) + GetLimitSqlStr(SNum, "SNum", "D.BranchId", back.LoginID);

      string KWHERE = string.Empty;
      string STypeIDWhere = string.Empty;
      string BTypeIDWhere = string.Empty;
      string DTypeIDWhere = string.Empty;
      string DateWhere = string.Empty;

      // Warehouse and branch filters apply to the bill lines, not the unit rows.
      KWHERE = StrConverToWhereLikes("D.KTypeID", back.KTypeID_);
      STypeIDWhere = StrConverToWhereLikes("D.BranchId", back.STypeID_);
      // The date range is added only if at least one bound is supplied; when both are empty, lines
      // from every date are counted.
      if (!string.IsNullOrEmpty(back.BeginDate) || !string.IsNullOrEmpty(back.EndDate))
      {
        DateWhere += " AND D.Date BETWEEN '" + SqlText(back.BeginDate) + "' AND '" + SqlText(back.EndDate) + "' ";
      }
      // "00000" means no department or unit filter, as in the list report. The department filter
      // reads the bill header SB.
      if (back.DTypeID_ != "00000")
      {
        DTypeIDWhere = StrConverToWhereLikes("SB.Dtypeid", back.DTypeID_);
      }
      if (back.BTypeID_ != "00000")
      {
        BTypeIDWhere = StrConverToWhereLikes("D.BtypeId", back.BTypeID_);
      }
      string ETypeIDWhere = "";
      // The employee and goods IDs go through the same StrConverToWhereLikes helper as the other
      // filters, where the list report uses a plain prefix LIKE.
      ETypeIDWhere = StrConverToWhereLikes("D.ETypeID", back.ETypeID_);
      string PTypeIDWhere = "";
      PTypeIDWhere = StrConverToWhereLikes("D.PTypeID", back.PTypeID_);

      string NotZreo = "";
      // Keeps only units with at least one counted detail line. Units with no lines have a NULL
      // HasQty from the left join and are excluded as well.
      if (back.NotZreo == 1)
      {
        NotZreo = " and NSB.HasQty>0  ";
      }
      // This drill-down uses no prefix roll-up: totals are grouped by the full BtypeId and joined
      // only to leaf units (SonNum '0') whose TypeID starts with BTypeID_. Deleted goods are
      // excluded by the Ptype join. The CKCB price row is chosen by the header branch. The
      // send-bill type is checked on the detail row. Qty, Price, MTotal, MlRate and HasQty follow
      // the same arithmetic as the list report, so for the same lines a leaf's figures here equal
      // its own row there.
      string sql = string.Format(@"SELECT B.TypeId BTypeID_,B.ParID,B.SonNum,B.UserCode BTypeCode,B.FullName BTypeName,'' as Unit,    
                                                    CAST(CASE WHEN CAST(ISNULL(NSB.Qty,0) AS DECIMAL(18, 8))=ISNULL(NSB.Qty,0) THEN CAST(CAST(ISNULL(NSB.Qty,0) AS DECIMAL(18,8)) AS VARCHAR(20)) 
		                                              ELSE CAST(CAST(ISNULL(NSB.Qty,0) AS DECIMAL(18,8)) AS VARCHAR(20)) END AS DECIMAL(18,8)) Qty ,
                                                    CASE WHEN NSB.BargainTotal<>0 THEN ISNULL(NSB.BargainTotal/NULLIF(NSB.Qty,0),'0') ELSE '0' END AS Price, 
                                                    ISNULL(NSB.BargainTotal,0) Total,ISNULL((NSB.BargainTotal + NSB.CostTotal),0) AS MTotal,CAST((NSB.BargainTotal + NSB.CostTotal)/NULLIF(NSB.BargainTotal,0)*100 AS DEC(18,8)) AS MlRate,
                                                    ISNULL(HasQty,0) HasQty
                                            FROM dbo.Btype B
                                            " + PowerSql1 + @"
                                            LEFT JOIN (
	                                            SELECT T.BtypeId,SUM(T.Qty) Qty,SUM(T.BargainTotal) BargainTotal,SUM(T.TaxTotal) TaxTotal,SUM(T.Tax_Total) Tax_Total,SUM(T.Total) Total,SUM(T.CostTotal) CostTotal,SUM(T.HasQty) HasQty
	                                            FROM (
		                                            SELECT D.BtypeId,SUM(ISNULL(-DD.Qty,0)) Qty,SUM(ISNULL(-DD.BargainTotal,0)) BargainTotal,SUM(ISNULL(DD.TaxTotal,0)) TaxTotal,SUM(ISNULL(DD.Tax_Total,0)) Tax_Total,SUM(ISNULL(-DD.Total,0)) Total,
			                                            CASE WHEN '" + SqlText(back.ReferencePrice) + @"'='ReferenceCostPrice' THEN SUM(ISNULL(PP.Price,0)*ISNULL(DD.Qty,0)) ELSE SUM(ISNULL(DD.CostTotal,0)) END CostTotal,COUNT(*) HasQty
		                                            FROM SaleBill SB
		                                            INNER JOIN dbo.SaleBillData D ON D.Vchcode = SB.Vchcode
		                                            INNER JOIN dbo.SaleBillDataDetail DD ON DD.DlyOrder = D.DlyOrder AND DD.Vchcode = D.Vchcode
		                                            INNER JOIN dbo.Ptype P ON P.TypeID=D.PtypeId AND P.Deleted='0'
		                                            LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON PP.Ptypeid = D.PtypeId AND PP.branchid=(CASE WHEN LEFT(SB.branchid,5)='00001' THEN '' ELSE SB.branchid END) 
		                                            " + PowerSql2 + @"
                                                    WHERE D.RedOld='F' AND D.Draft='2' " + DateWhere + BTypeIDWhere + ETypeIDWhere + PTypeIDWhere + KWHERE + DTypeIDWhere + STypeIDWhere + @"  --乱七八糟的条件
		                                            GROUP BY D.BtypeId
		                                            UNION ALL
		                                            SELECT D.BtypeId,SUM(ISNULL(-DD.Qty,0)) Qty,SUM(ISNULL(-DD.BargainTotal,0)) BargainTotal,SUM(ISNULL(DD.TaxTotal,0)) TaxTotal,SUM(ISNULL(DD.Tax_Total,0)) Tax_Total,SUM(ISNULL(-DD.Total,0)) Total,
			                                            CASE WHEN '" + SqlText(back.ReferencePrice) + @"'='ReferenceCostPrice' THEN SUM(ISNULL(PP.Price,0)*ISNULL(DD.Qty,0)) ELSE SUM(ISNULL(DD.CostTotal,0)) END CostTotal,COUNT(*) HasQty
		                                            FROM RetailBill SB
		                                            INNER JOIN RetailBillData D ON D.Vchcode = SB.Vchcode 
		                                            INNER JOIN Retailbilldatadetail DD ON DD.DlyOrder = D.DlyOrder AND DD.Vchcode = D.Vchcode
		                                            INNER JOIN PType P ON P.TypeID=D.PtypeId AND P.Deleted='0'
		                                            LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON PP.Ptypeid = D.PtypeId AND PP.branchid=(CASE WHEN LEFT(SB.branchid,5)='00001' THEN '' ELSE SB.branchid END) 
		                                            " + PowerSql2 + @"
                                                    WHERE D.RedOld='F' AND D.Draft='2' " + DateWhere + BTypeIDWhere + ETypeIDWhere + PTypeIDWhere + KWHERE + DTypeIDWhere + STypeIDWhere + @" 
		                                            GROUP BY D.BtypeId
		                                            UNION ALL
		                                            SELECT D.BtypeId,SUM(ISNULL(-DD.Qty,0)) Qty,SUM(ISNULL(-DD.BargainTotal,0)) BargainTotal,SUM(ISNULL(DD.TaxTotal,0)) TaxTotal,SUM(ISNULL(DD.Tax_Total,0)) Tax_Total,SUM(ISNULL(-DD.Total,0)) Total,
			                                            CASE WHEN '" + SqlText(back.ReferencePrice) + @"'='ReferenceCostPrice' THEN SUM(ISNULL(PP.Price,0)*ISNULL(DD.Qty,0)) ELSE SUM(ISNULL(DD.CostTotal,0)) END CostTotal,COUNT(*) HasQty
		                                            FROM SendBill SB 
		                                            INNER JOIN SendBillData D ON D.Vchcode = SB.Vchcode 
		                                            INNER JOIN Sendbilldatadetail DD ON DD.DlyOrder = D.DlyOrder AND DD.Vchcode = D.Vchcode
		                                            INNER JOIN PType P ON P.TypeID=D.PtypeId AND P.Deleted='0'
		                                            LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON PP.Ptypeid = D.PtypeId AND PP.branchid=(CASE WHEN LEFT(SB.branchid,5)='00001' THEN '' ELSE SB.branchid END) 
		                                            " + PowerSql2 + @"
                                                    WHERE D.RedOld='F' AND D.Draft='2' AND DD.vchtype IN('222','224') " + DateWhere + BTypeIDWhere + ETypeIDWhere + PTypeIDWhere + KWHERE + DTypeIDWhere + STypeIDWhere + @" 
		                                            GROUP BY D.BtypeId
	                                            ) T 
	                                            GROUP BY T.BtypeId 
                                            ) NSB ON NSB.BtypeId=B.TypeId
                                            WHERE B.Deleted='0' AND B.UserType NOT IN ('1','0','7') AND B.SonNum='0' AND B.TypeID LIKE '" + SqlText(back.BTypeID_) + @"%' " + NotZreo + orderby);

      #endregion
      // Returns the leaf rows, sorted when a known SortID was given.
      return DBUtility.DBManager.SQLDBManger.getDbHelper(back.DbName).QueryTable(sql);
    }

  }
}
