/*
 * Builds SQL Server query text for a phone interface and runs it. The queries return three kinds
 * of results: a paged list of bills to be checked, the detail lines of chosen bills with
 * already-checked quantities subtracted, and sales summaries grouped by branch, by stock or by
 * product. Each public method assembles its SQL from the fields of its json request. Quoted values
 * pass through EscapeSqlQuote, and comma lists become quoted IN lists through QuoteSqlList. The
 * text runs on the helper that SQLDBManger.getDbHelper returns for json.DbName. The report methods
 * must call GetUserPower before building their right-table joins, because that call fills the
 * PNum, BNum and KNum members by ref and those values decide which joins are added.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
   internal partial class FZNetII66 : BasePhoneInterface
    {
       #region 单据查账


       /// <summary> 
       /// 查账单据列表
       /// </summary>
       /// <param name="json"></param>
       /// <returns></returns>
       public override DataTable GetCheckBillList(Model.JsonClass.GetCheckBillList json)
       {
           // sqlW collects filter fragments that each start with AND. Either query branch appends
           // them after its "where 1=1", so they can be added in any order.
           string sqlW = "";
           if (!string.IsNullOrEmpty(json.BTypeID_))
           {
               // EscapeSqlQuote doubles embedded quotes so the value stays inside the literal; for
               // example, O'Brien becomes 'O''Brien'.
               sqlW += "  And  a.btypeid ='" + EscapeSqlQuote(json.BTypeID_) + "' ";
           }
           if (!string.IsNullOrEmpty(json.BillType))
           {
               sqlW += "   And a.vchtype = '" + EscapeSqlQuote(json.BillType) + "' ";
           }
           if (!string.IsNullOrEmpty(json.STypeID_))
           {
               // Both query branches alias their line table as bk, so this branch filter fits
               // either one. QuoteSqlList turns a list such as "01,02" into '01','02'.
               sqlW += "  AND bk.BranchID In (" + QuoteSqlList(json.STypeID_) + ") ";

           }
           if (!string.IsNullOrEmpty(json.BeginDate))
           {
               sqlW += " AND a.Date >='" + EscapeSqlQuote(json.BeginDate) + "' ";
           }
           if (!string.IsNullOrEmpty(json.EndDate))
           {
               sqlW += " AND a.Date <='" + EscapeSqlQuote(json.EndDate) + "' ";
           }
           if (!string.IsNullOrEmpty(json.KTypeID_))
           {
               // This always filters on a.ktypeid. For vchtype 211, the select swaps the stock
               // columns, so this filter matches the column returned as KTypeID2.
               sqlW += " AND a.ktypeid in(" + QuoteSqlList(json.KTypeID_) + ")";
           }
           if (!string.IsNullOrEmpty(json.KTypeID2_))
           {
               sqlW += " AND a.ktypeid2 in(" + QuoteSqlList(json.KTypeID2_) + ")  ";
           }
           if (!string.IsNullOrEmpty(json.ETypeID_))
           {
               sqlW += " AND a.etypeid = '" + EscapeSqlQuote(json.ETypeID_) + "' ";
           }
           if (!string.IsNullOrEmpty(json.BillCode))
           {
               // Matches any bill number that contains the text, so "12" finds both 0012 and 1203.
               sqlW += "  AND a.Number like '%" + EscapeSqlQuote(json.BillCode) + "%'  ";
           }
           if (!string.IsNullOrEmpty(json.Comment))
           {
               // The request's Comment filters the summary column and Explain filters the comment
               // column, matching the select, which returns summary AS Comment and comment AS
               // Explain.
               sqlW += "  AND a.summary like '%" + EscapeSqlQuote(json.Comment) + "%' ";
           }
           if (!string.IsNullOrEmpty(json.Explain))
           {
               sqlW += "   AND a.comment like '%" + EscapeSqlQuote(json.Explain) + "%'  ";
           }


           // A bill with no row in Belrator_BillCheckFillState is reported with BillState '0'
           // through ISNULL. Filtering on "0" therefore has to test for NULL rather than compare
           // with '0'.
           if (!string.IsNullOrEmpty(json.BillState))
           {
               if (json.BillState == "0")
               {
                   sqlW += "   AND billcheck.BillState is null  ";
               }
               else
               {
                   sqlW += "   AND billcheck.BillState ='" + EscapeSqlQuote(json.BillState) + "'  ";
               }
              
           }


           // The select and its joins go into sb first, and the collected sqlW filters are
           // appended last, after "where 1=1".
           StringBuilder sb = new StringBuilder();

           // Bill types 7, 8, 211 and 221 are read from DlyNdxOrder/BakDlyOrder. Every other type
           // is read from Dlyndx/bakdly, and only that other branch adds the draft and RedWord
           // filters.
           if (json.BillType == "7" || json.BillType == "8" || json.BillType == "211" ||json.BillType == "221")
           {

               // DISTINCT collapses the repeated rows that the BakDlyOrder join produces when a
               // bill has several lines.
               sb.AppendLine(" SELECT DISTINCT ");
               sb.AppendLine("          a.Vchcode BillNumberID,");
               sb.AppendLine("          a.VchType BillTypeID,");
               sb.AppendLine("          a.Number BillCode,");
               sb.AppendLine("          CONVERT(VARCHAR(10), a.date, 121) BillDate,");
               sb.AppendLine("          a.todate ArriveDate,");
               sb.AppendLine("          a.BranchId STypeID,");
               sb.AppendLine("          Branch.UserCode STypeCode,");
               sb.AppendLine("          Branch.FullName STypeName,");
               sb.AppendLine("          b.typeid BTypeID,");
               sb.AppendLine("          b.UserCode BTypeCode,");
               sb.AppendLine("          b.fullname BTypeName,");
               // For vchtype 211, KTypeID reports ktypeid2 and KTypeID2 reports ktypeid. The code
               // and name columns follow the same swap through the s and s2 aliases.
               sb.AppendLine("          CASE WHEN a.VchType = '211' THEN a.KtypeId2 ELSE a.KtypeId END AS KTypeID,");
               sb.AppendLine("          CASE WHEN a.VchType = '211' THEN s2.UserCode ELSE s.UserCode END AS KTypeCode,");
               sb.AppendLine("          CASE WHEN a.VchType = '211' THEN s2.fullname ELSE s.fullname END AS KTypeName,");
               sb.AppendLine("          CASE WHEN a.VchType = '211' THEN a.KtypeId ELSE a.ktypeid2 END KTypeID2,");
               sb.AppendLine("          CASE WHEN a.VchType = '211' THEN s.UserCode ELSE s2.UserCode END KTypeCode2,");
               sb.AppendLine("          CASE WHEN a.VchType = '211' THEN s.fullname ELSE s2.fullname  END KTypeName2,");
               sb.AppendLine("          e.TypeId ETypeID,");
               sb.AppendLine("          e.UserCode ETypeCode,");
               sb.AppendLine("          e.FullName ETypeName,");
               sb.AppendLine("          d.TypeId DTypeID,");
               sb.AppendLine("          d.UserCode DTypeCode,");
               sb.AppendLine("          d.FullName DTypeName,");
               sb.AppendLine("          e2.TypeId UserID,");
               sb.AppendLine("          e2.UserCode UserCode,");
               sb.AppendLine("          e2.FullName UserName,");
               // BillQty is the absolute per-bill quantity from g, rounded to 2 decimals and
               // returned as text. A summed qty of -12.5 gives '12.50'.
               sb.AppendLine("         CAST(CAST(ABS(g.qty) AS DECIMAL(20, 2)) AS VARCHAR(2000))   BillQty,");
               sb.AppendLine("          ABS(g.Total) BillTotal,");
               sb.AppendLine("          ISNULL(a.comment, '') AS Explain,");
               sb.AppendLine("          ISNULL(a.summary, '') AS Comment,");
               sb.AppendLine("          ISNULL(billcheck.BillState,'0') BillState");

               sb.AppendLine(" FROM");
               sb.AppendLine("      DlyNdxOrder a");
               sb.AppendLine("     LEFT JOIN BakDlyOrder bk ON bk.Vchcode=a.Vchcode  ");
               sb.AppendLine("      LEFT JOIN Branch ON Branch.BranchID = bk.BranchId--机构 ");
               sb.AppendLine("      LEFT JOIN btype b ON a.btypeid = b.typeId--客户 ");
               sb.AppendLine("      LEFT JOIN Department d  ON a.Dtypeid = d.typeid--部门");
               sb.AppendLine("      LEFT JOIN Stock s  ON a.ktypeid = s.typeId--仓库出");
               sb.AppendLine("      LEFT JOIN Stock s2 ON a.ktypeid2 = s2.typeId--仓库入");
               sb.AppendLine("      LEFT JOIN employee e  ON a.etypeid = e.typeId--经手人");
               sb.AppendLine("      LEFT JOIN employee e2 ON e2.typeid = a.InputNo--制单人");
               // BillItem sits in the join condition rather than in the WHERE clause. Bills that
               // lack a check row for that item therefore still appear, with BillState '0'.
               sb.AppendLine("      LEFT JOIN Belrator_BillCheckFillState billcheck on a.Vchcode= billcheck.BillNumberID AND BillItem='" + EscapeSqlQuote(json.BillItem) + "'");
               // g sums Qty and Total for each Vchcode over BakDlyOrder rows of the requested
               // BillType. This branch is only reached when BillType is one of the four order
               // types, so the type is never empty here.
               sb.AppendLine("      LEFT JOIN(SELECT  Vchcode, SUM(Qty) AS qty, SUM(Total) AS Total");
               sb.AppendLine("                          FROM    BakDlyOrder");
               sb.AppendLine("                          WHERE   vchtype='" + EscapeSqlQuote(json.BillType)+"'");
               sb.AppendLine("                          GROUP BY Vchcode");
               // "where 1=1" gives every later fragment that begins with AND a valid place to
               // attach.
               sb.AppendLine("         ) g ON g.Vchcode = a.Vchcode where 1=1 ");
               // Excludes every bill whose VchCode appears in AuditingBill with IfAudit = 0.
               sb.AppendLine("     and   a.Vchcode not in ( SELECT VchCode  FROM    AuditingBill   WHERE   IfAudit = 0) ");

               // Arrival-date filters are added only here, because only this branch returns
               // a.todate. The other branch returns an empty ArriveDate. Adding to sqlW at this
               // point still works because sqlW is appended to sb only at the end.
               if (!string.IsNullOrEmpty(json.ArriveBeginDate))
               {
                   sqlW += " AND a.ToDate >='" + EscapeSqlQuote(json.ArriveBeginDate) + "' ";
               }
               if (!string.IsNullOrEmpty(json.ArriveEndDate))
               {
                   sqlW += " AND a.ToDate <='" + EscapeSqlQuote(json.ArriveEndDate) + "' ";
               }
           }
           else
           {
               // Same column list as the order branch, except that stock columns are never swapped
               // and quantities come from the header row a itself rather than from a summed line
               // subquery.
               sb.AppendLine(" SELECT  DISTINCT ");
               sb.AppendLine("          a.Vchcode BillNumberID,");
               sb.AppendLine("          a.VchType BillTypeID,");
               sb.AppendLine("          a.Number BillCode,");
               sb.AppendLine("          CONVERT(VARCHAR(10), a.date, 121) BillDate,");
               sb.AppendLine("          '' ArriveDate,");
               sb.AppendLine("          a.BranchId STypeID,");
               sb.AppendLine("          Branch.UserCode STypeCode,");
               sb.AppendLine("          Branch.FullName STypeName,");
               sb.AppendLine("          b.typeid BTypeID,");
               sb.AppendLine("          b.UserCode BTypeCode,");
               sb.AppendLine("          b.fullname BTypeName,");
               sb.AppendLine("          a.KtypeId KTypeID,");
               sb.AppendLine("          s.UserCode KTypeCode,");
               sb.AppendLine("          s.fullname KTypeName,");
               sb.AppendLine("          a.ktypeid2 KTypeID2,");
               sb.AppendLine("          s2.UserCode KTypeCode2,");
               sb.AppendLine("          s2.fullname KTypeName2,");
               sb.AppendLine("          e.TypeId ETypeID,");
               sb.AppendLine("          e.UserCode ETypeCode,");
               sb.AppendLine("          e.FullName ETypeName,");
               sb.AppendLine("          d.TypeId DTypeID,");
               sb.AppendLine("          d.UserCode DTypeCode,");
               sb.AppendLine("          d.FullName DTypeName,");
               sb.AppendLine("          e2.TypeId UserID,");
               sb.AppendLine("          e2.UserCode UserCode,");
               sb.AppendLine("          e2.FullName UserName,");
               sb.AppendLine("          CAST(CAST(ABS(a.qty) AS DECIMAL(20, 2)) AS VARCHAR(2000))   BillQty,");
               // BillTotal adds Preferential to Total, so a Total of 95 with a Preferential of 5
               // is reported as '100.00'.
               sb.AppendLine("          CAST(CAST(a.Preferential + a.Total AS DECIMAL(20, 2)) AS VARCHAR(2000)) BillTotal,");
               sb.AppendLine("          a.comment AS Explain,");
               sb.AppendLine("          a.summary AS Comment,");
               sb.AppendLine("          ISNULL(billcheck.BillState,'0') BillState");
               sb.AppendLine(" FROM");
               sb.AppendLine("      Dlyndx  a");
               // bakdly can hold several rows per Vchcode. The DISTINCT above keeps one output row
               // per bill.
               sb.AppendLine("      LEFT JOIN bakdly bk ON bk.Vchcode=a.Vchcode  LEFT JOIN Branch ON Branch.BranchID = bk.BranchId--机构");
               sb.AppendLine("      LEFT JOIN btype b ON a.btypeid = b.typeId--客户");
               sb.AppendLine("      LEFT JOIN Department d  ON a.Dtypeid = d.typeid--部门");
               sb.AppendLine("      LEFT JOIN Stock s  ON a.ktypeid = s.typeId--仓库出");
               sb.AppendLine("      LEFT JOIN Stock s2 ON a.ktypeid2 = s2.typeId--仓库入");
               sb.AppendLine("      LEFT JOIN employee e  ON a.etypeid = e.typeId--经手人");
               sb.AppendLine("      LEFT JOIN employee e2 ON e2.typeid = a.InputNo --制单人  ");
               sb.AppendLine("      LEFT JOIN Belrator_BillCheckFillState billcheck on a.Vchcode= billcheck.BillNumberID AND BillItem='" + EscapeSqlQuote(json.BillItem) + "'   where 1=1 ");
               sb.AppendLine("      and  a.Vchcode not in ( SELECT VchCode  FROM    AuditingBill   WHERE   IfAudit = 0) ");

               // Prepending puts these two header conditions ahead of the user filters. Only
               // non-order bills get draft = '1' and RedWord = 'F'.
               sqlW = "   AND a.draft = '1'  " + sqlW;
               sqlW = "   AND a.RedWord = 'F' " + sqlW;

           }

           sb.AppendLine(sqlW);

           // int.Parse turns CountNub into the start index and throws on a non-numeric or null
           // value. The report methods pass CountNub through unparsed. Each page is 50 rows.
           Dictionary<string, object> dic = new Dictionary<string, object>
            {
                {"isNeedPaging",true},
                 {"startIndex",int.Parse(json.CountNub)},
                  {"pageLength",50}
            };

           return DBManager.SQLDBManger.getDbHelper(json.DbName).Sql_table(sb.ToString(), dic);
       }



       /// <summary>
       /// 单据查账单据明细
       /// </summary>
       /// <param name="json"></param>
       /// <returns></returns>
       public override DataTable GetCheckBillDetail(Model.JsonClass.GetCheckBillDetail json)
       {
           StringBuilder sb = new StringBuilder();

           // BillNumberID may hold several comma-separated bill codes. They become one quoted list
           // for the IN filters of both detail queries.
           string numberid = QuoteSqlList(json.BillNumberID);


           //创建销售时的通用表可以多次需要 在临时表保存统计已出库基本数量
           sb.AppendLine("CREATE TABLE #Belrator_BaseCheckQty\r\n                                        (\r\n\t                                        OrderID NVARCHAR(100),\r\n\t                                        BaseCheckQty NUMERIC,\r\n\t                                        ColorID INT,\r\n\t                                        SizeId INT\r\n                                        );\r\n                                        CREATE INDEX In_Belrator_BaseCheckQty_OrderID ON #Belrator_BaseCheckQty(OrderID);\r\n                                        CREATE INDEX In_Belrator_BaseCheckQty_ColorID ON #Belrator_BaseCheckQty(ColorID);\r\n                                        CREATE INDEX In_Belrator_BaseCheckQty_SizeId ON #Belrator_BaseCheckQty(SizeId);");


           // The temp table created above holds the base quantity already checked for each order
           // line, color and size. Both branches fill it and then subtract it from the detail
           // quantities. The order types use the order detail tables, and the other types use
           // bakdly/bakdlydetail.
           if (json.BillTypeID == "7" || json.BillTypeID == "8" || json.BillTypeID == "211" || json.BillTypeID == "221")
           {

               // Sums PDAQty times UintRate from Belrator_Billindex_List rows whose header
               // BillTypeCheck equals BillType followed by "Check"; BillType "7" matches '7Check'.
               // Rows with an empty OrderID are skipped. The key for this lookup is BillType,
               // while the branch choice and row filter use BillTypeID.
               sb.AppendLine("INSERT INTO #Belrator_BaseCheckQty ( OrderID, BaseCheckQty, ColorID, SizeId )\r\n                                            SELECT WBL.OrderID,SUM(WBL.PDAQty*WBL.UintRate) AS BaseCheckQty,wbl.ColorID,WBL.SizeID\r\n                                            FROM dbo.Belrator_Billindex WB,dbo.Belrator_Billindex_List WBL\r\n                                            WHERE 1=1 AND WB.BillNumberID=WBL.BillNumberID AND WB.BillTypeCheck='" + EscapeSqlQuote(json.BillType) + "Check'  AND WBL.OrderID<>'' \r\n                                            GROUP BY WBL.OrderID,wbl.ColorID,WBL.SizeID; ");
               sb.AppendLine(" SELECT  a.DlyOrder DlyOrder, '0' DetailType , a.vchcode BillNumberID,a.PtypeId PTypeID, a.KtypeId KTypeID, '' KTypeID2,");
               sb.AppendLine("   '1' UsedType ,'' unitid_ ,'' UnitNum ,'' UnitRate,'' UnitName, ");
               // UnitQty is the absolute line quantity at 2 decimals minus the checked base
               // quantity, which counts as 0 when no row matches. For example, 10 ordered with 4
               // already checked gives 6.
               sb.AppendLine("   CAST(CAST(ABS(bdtil.Qty) AS DECIMAL(20,2)) - ISNULL(tb.BaseCheckQty,0)  AS VARCHAR(2000)) UnitQty , ");
               sb.AppendLine("   bdtil.colorid,Color.name ColorName,bdtil.sizeid,size.name SizeName,a.Comment  ");
               sb.AppendLine("   FROM BakDlyOrder a  left join BakDlyOrderDetail  bdtil on bdtil.DlyOrder= a.DlyOrder  ");
               sb.AppendLine("   LEFT JOIN Color on color.ColorID=bdtil.ColorID left join size on size.SizeId=bdtil.SizeID   left join Stock  s on s.typeid =a.ktypeid   ");
               // The join matches on order line, size and color together, so each size/color cell
               // subtracts only its own checked quantity.
               sb.AppendLine("LEFT JOIN #Belrator_BaseCheckQty TB  on TB.OrderID = bdtil.DlyOrder AND tb.SizeID=bdtil.SizeID AND tb.ColorID=bdtil.ColorID ");
               sb.AppendLine("  WHERE   a.vchcode in (" + numberid + ") and a.vchtype='" + EscapeSqlQuote(json.BillTypeID)+"'  ");
           }
           else
           {
               sb.AppendLine("INSERT INTO #Belrator_BaseCheckQty ( OrderID, BaseCheckQty, ColorID, SizeId )\r\n                                             SELECT WBL.OrderID,SUM(WBL.PDAQty*WBL.UintRate) AS BaseCheckQty,wbl.ColorID,WBL.SizeID\r\n                                                FROM dbo.Belrator_Billindex WB,dbo.Belrator_Billindex_List WBL\r\n                                                WHERE 1=1 AND WB.BillNumberID=WBL.BillNumberID AND WB.BillTypeCheck='" + EscapeSqlQuote(json.BillType) + "Check'  AND WBL.OrderID<>'' \r\n                                                GROUP BY WBL.OrderID,wbl.ColorID,WBL.SizeID; ");
               // A DlyOrder longer than 8 characters loses its first two characters and is cast to
               // INT. For example, 1234567890 becomes 34567890, which lines up with OrderID values
               // written by the check lists.
               sb.AppendLine(" select CASE WHEN LEN(a.DlyOrder)>8 THEN  CAST(SUBSTRING(CAST(a.DlyOrder AS VARCHAR(20)), 3, LEN(a.DlyOrder))AS INT) ELSE a.DlyOrder END DlyOrder,");
               sb.AppendLine(" '0' DetailType ,a.vchcode BillNumberID,a.PtypeId PTypeID,a.KtypeId KTypeID, '' KTypeID2,a.UsedType,  ");
               sb.AppendLine(" '' unitid_,'' UnitNum,'' UnitRate,'' UnitName,  ");
               // This branch keeps 8 decimals before subtracting, while the order branch rounds to
               // 2.
               sb.AppendLine(" CAST(CAST(ABS(e.Qty) AS DECIMAL(20, 8))-ISNULL(tb.BaseCheckQty,0) AS VARCHAR(2000)) UnitQty , ");
               sb.AppendLine(" d.colorid,d.name ColorName,c.sizeid,c.name SizeName,a.Comment FROM ");
               // The INNER JOINs to size and color drop any detail line without a matching size or
               // color row. The temp-table key repeats the same shortening of DlyOrder that the
               // select column uses.
               sb.AppendLine("  BakDly   a \r\n                                                                            INNER JOIN bakdlydetail e ON a.DlyOrder = e.DlyOrder AND a.Vchcode = e.Vchcode\r\n                                                                            INNER JOIN size c ON e.SizeID = c.SizeID\r\n                                                                            INNER JOIN color d ON e.ColorID = d.ColorID\r\n                                                                            LEFT JOIN #Belrator_BaseCheckQty TB  on TB.OrderID = CASE WHEN LEN(e.DlyOrder) > 8 THEN CAST(SUBSTRING(CAST(e.DlyOrder AS VARCHAR(20)), 3,\r\n                             LEN(e.DlyOrder)) AS INT) ELSE a.DlyOrder END AND tb.SizeID=e.SizeID AND tb.ColorID=e.ColorID ");
               sb.AppendLine(" where  a.vchcode in (" + numberid + ") and a.vchtype='" + EscapeSqlQuote(json.BillTypeID) + "' ");

           }
           // The temp table is dropped inside the same batch, so a later batch in the same session
           // can create it again without a name clash.
           sb.AppendLine(" DROP TABLE #Belrator_BaseCheckQty;");
           // CREATE, INSERT and DROP return no result set. The single SELECT is therefore the
           // first table in the returned DataSet.
           return DBManager.SQLDBManger.getDbHelper(json.DbName).Query(sb.ToString()).Tables[0];
       }
       #endregion


       #region 统计报表

       /// <summary>
       /// 机构销售统计
       /// </summary>
       /// <param name="json"></param>
       /// <returns></returns>
       public override DataTable GetStockSaleBranchReport(Model.JsonClass.GetStockSaleBranchReport json,ref DataTable dtSum)
       {
           // One helper serves both the totals query and the paged query.
           DbHelperSQL seDbHelperSQL = SQLDBManger.getDbHelper(json.DbName);

           //该登录员的权限
           GetUserPower(json.DbName,json.LoginID , ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

           // SortID "1" and "2" sort by quantity, descending and ascending. "3" and "4" do the
           // same by Total. Any other value leaves orderby empty, and the rows come back unsorted.
           string orderby = "";

           switch (json.SortID)
           {
               case "1":
                   orderby = " order by qty DESC";
                   break;

               case "2":
                   orderby = " order by qty ";
                   break;
               case "3":
                   orderby = " order by Total DESC";
                   break;
               case "4":
                   orderby = " order by Total ";
                   break;
           }


           string SQLWrite = "";//单据权限

           // A right value of "1" means unrestricted. Any other value adds an INNER JOIN that
           // keeps only DlyData rows whose product, customer or stock id is listed for LoginID in
           // the matching right table. The joins land at {3} inside the grouped subquery, where b
           // resolves to DlyData B.
           if (PNum != "1")
           {
               SQLWrite += " INNER JOIN belrator_pright wp ON wp.RightID=b.PtypeId AND wp.Etypeid='" + EscapeSqlQuote(json.LoginID) + "' ";

           }
           if (BNum != "1")
           {
               SQLWrite += " INNER JOIN Belrator_BRight wb ON wb.RightID=b.BtypeId AND wb.Etypeid='" + EscapeSqlQuote(json.LoginID) + "' ";

           }

           // In the query below, the sums are negated, so a stored Qty sum of -30 reports 30.
           // MLTotal is either the negated Tax_total plus qty times the CKCB reference price, or
           // the negated Tax_total plus CostTotal. Tax_total -100, qty -2 and price 30 give 100 -
           // 60 = 40. Branches whose id starts with '00001' use the price row with an empty
           // branchid. STypeID_ goes in right after b.BranchID, so the caller's value must carry
           // its own comparison, such as "in ('01','02')".
           if (KNum != "1")
           {
               SQLWrite += " INNER JOIN dbo.Belrator_kRight wk ON wk.RightID=b.KtypeId AND wk.Etypeid='" + EscapeSqlQuote(json.LoginID) + "' ";

           }

           //查询语句
           #region

           string sql = string.Format(@"  
                    SELECT b.*,br.FullName,br.UserCode FROM (    
                            SELECT    B.BranchId,CAST(ISNULL(-SUM(B.Qty),0) AS DECIMAL(18,8)) Qty, CAST(ISNULL(-SUM(B.Tax_total),0)AS DECIMAL(18,8)) Total,
                                      CASE WHEN '"+ EscapeSqlQuote(json.ReferencePrice) +@"'='ReferenceCostPrice' THEN SUM(-B.Tax_total+CAST(B.qty AS NUMERIC(24,10))*CAST(isnull(PP.price,0) AS NUMERIC(24,10))) ELSE -Sum(B.Tax_total)+SUM(CostTotal) END MLTotal
                            FROM    Dlyndx A 
                                    INNER JOIN DlyData B ON A.vchcode=B.vchcode
                                    LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON B.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(B.branchid,5)='00001' THEN '' ELSE B.branchid END)  --参考价格添加
                                    {3}
                            WHERE  A.vchtype in('11','12','45','24','222','224','100')  
                                AND A.RedOld = 'F'
                                AND A.Draft = '2'
                                AND a.[date] >= '{0}'
                                AND a.[date] <= '{1}'
                                AND a.ktypeid NOT LIKE '99999%'
                                AND b.BranchID {2}
                            GROUP BY B.BranchId 
                    ) b LEFT JOIN dbo.Branch br ON br.BranchID=b.BranchId {4}",
                                                            EscapeSqlQuote(json.BeginDate), EscapeSqlQuote(json.EndDate), json.STypeID_,
                                                            SQLWrite,
                               orderby);


           #endregion

           #region　合计值查询

           // Uses the same filters and right joins as the page query but without GROUP BY. It
           // therefore returns one row of totals across all matching branches, independent of
           // paging and sorting.
           string sumSql = string.Format(@"
                        SELECT   CAST(ISNULL(-SUM(B.Qty),0) AS DECIMAL(18,8)) SumQty, CAST(ISNULL(-SUM(B.Tax_total),0)AS DECIMAL(18,8)) SumTotal,
                                 CASE WHEN '" + EscapeSqlQuote(json.ReferencePrice) + @"'='ReferenceCostPrice' THEN SUM(-B.Tax_total+CAST(B.qty AS NUMERIC(24,10))*CAST(isnull(PP.price,0) AS NUMERIC(24,10))) ELSE -Sum(B.Tax_total)+SUM(CostTotal) END SumMLTotal
                        FROM    Dlyndx A 
                                INNER JOIN DlyData B ON A.vchcode=B.vchcode 
                                LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON B.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(B.branchid,5)='00001' THEN '' ELSE B.branchid END)  --参考价格添加
                                {3}
                        WHERE  A.vchtype in('11','12','45','24','222','224','100')  
                            AND A.RedOld = 'F'
                            AND A.Draft = '2'
                            AND a.[date] >= '{0}'
                            AND a.[date] <= '{1}'
                            AND a.ktypeid NOT LIKE '99999%'
                            AND b.BranchID {2}", EscapeSqlQuote(json.BeginDate), EscapeSqlQuote(json.EndDate), json.STypeID_, SQLWrite);


           #endregion

           // dtSum goes back to the caller through the ref parameter before the page is fetched,
           // so the totals cover every row, not only the 50 shown.
           dtSum = seDbHelperSQL.Query(sumSql).Tables[0];

           Dictionary<string, object> dic = new Dictionary<string, object>();
           dic.Add("isNeedPaging", true);
           // Here CountNub is passed as a string; the detail list above parses it to int first.
           dic.Add("startIndex", json.CountNub);
           dic.Add("pageLength", 50);

           return seDbHelperSQL.Sql_table(sql, dic);

       }

       /// <summary>
       /// 仓库销售统计
       /// </summary>
       /// <param name="json"></param>
       /// <returns></returns>
       public override DataTable GetStockSaleStockReport(Model.JsonClass.GetStockSaleStockReport json)
       {
           // Follows the branch report's steps. Rows are grouped by ktypeid for a single branch,
           // with no totals table and no paging.
           DbHelperSQL seDbHelperSQL = SQLDBManger.getDbHelper(json.DbName);

           //该登录员的权限
           GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

           string orderby = "";

           // Same SortID mapping as the branch report. Qty and Total are the grouped column names
           // in the subquery.
           switch (json.SortID)
           {
               case "1":
                   orderby = " order by qty DESC";
                   break;

               case "2":
                   orderby = " order by qty ";
                   break;
               case "3":
                   orderby = " order by Total DESC";
                   break;
               case "4":
                   orderby = " order by Total ";
                   break;
           }


           string SQLWrite = "";//单据权限

           // These are the same right joins as in the branch report. They are placed inside the
           // subquery, before the grouping by stock.
           if (PNum != "1")
           {
               SQLWrite += " INNER JOIN belrator_pright wp ON wp.RightID=b.PtypeId AND wp.Etypeid='" + EscapeSqlQuote(json.LoginID) + "' ";

           }
           if (BNum != "1")
           {
               SQLWrite += " INNER JOIN Belrator_BRight wb ON wb.RightID=b.BtypeId AND wb.Etypeid='" + EscapeSqlQuote(json.LoginID) + "' ";

           }

           // In the query below, STypeID_ is quoted and escaped as a single branch id, unlike the
           // branch report, which takes it raw with its own operator.
           if (KNum != "1")
           {
               SQLWrite += " INNER JOIN dbo.Belrator_kRight wk ON wk.RightID=b.KtypeId AND wk.Etypeid='" + EscapeSqlQuote(json.LoginID) + "' ";

           }

           //查询语句
           #region

           string sql = string.Format(@"  
                    SELECT b.*,st.FullName KTypeName,st.UserCode KTypeCode FROM (    
                            SELECT    B.KTypeID,CAST(ISNULL(-SUM(B.Qty),0) AS DECIMAL(18,8)) Qty, CAST(ISNULL(-SUM(B.Tax_total),0)AS DECIMAL(18,8)) Total,
                                      CASE WHEN '" + EscapeSqlQuote(json.ReferencePrice) + @"'='ReferenceCostPrice' THEN SUM(-B.Tax_total+CAST(B.qty AS NUMERIC(24,10))*CAST(isnull(PP.price,0) AS NUMERIC(24,10))) ELSE -Sum(B.Tax_total)+SUM(CostTotal) END MLTotal
                            FROM    Dlyndx A 
                                    INNER JOIN DlyData B ON A.vchcode=B.vchcode
                                    LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON B.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(B.branchid,5)='00001' THEN '' ELSE B.branchid END)  --参考价格添加	
                                    {3}
                            WHERE  A.vchtype in('11','12','45','24','222','224','100')  
                                AND A.RedOld = 'F'
                                AND A.Draft = '2'
                                AND A.vchcode = B.vchcode
                                AND a.[date] >= '{0}'
                                AND a.[date] <= '{1}'
                                AND b.BranchID ='{2}'
                            GROUP BY B.ktypeid 
                    ) b LEFT JOIN Stock st ON st.typeid=b.ktypeid {4}",
                                                            EscapeSqlQuote(json.BeginDate), EscapeSqlQuote(json.EndDate), EscapeSqlQuote(json.STypeID_),
                                                            SQLWrite,
                               orderby);


           #endregion

           // Returns every stock row for the branch in one table, with no paging and no sum
           // output.
           return seDbHelperSQL.Query(sql).Tables[0];

       }

       /// <summary>
       /// 商品销售统计
       /// </summary>
       /// <param name="json"></param>
       /// <returns></returns>
       public override DataTable GetStockSalePTypeReport(Model.JsonClass.GetStockSalePTypeReport json,ref DataTable dtSum)
       {
           // Sales are grouped one level under the product PTypeID_, and dtSum receives the
           // overall totals.
           DbHelperSQL seDbHelperSQL = SQLDBManger.getDbHelper(json.DbName);

           //该登录员的权限
           GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

           string orderby = "";

           switch (json.SortID)
           {
               case "1":
                   orderby = " order by qty DESC";
                   break;

               case "2":
                   orderby = " order by qty ";
                   break;
               case "3":
                   orderby = " order by Total DESC";
                   break;
               case "4":
                   orderby = " order by Total ";
                   break;
           }


           string SQLWrite = "";//单据权限
           // The product right join is also applied to ptype p at {8}, so products the user may
           // not see are removed from the listing itself, not only from the sums.
           string SQLPTypeWrite = "";//商品权限

           if (PNum != "1")
           {
               SQLWrite += " INNER JOIN belrator_pright wp ON wp.RightID=b.PtypeId AND wp.Etypeid='" + EscapeSqlQuote(json.LoginID) + "' ";

               SQLPTypeWrite = " INNER JOIN belrator_pright wp ON wp.RightID=p.typeId AND wp.Etypeid='" + EscapeSqlQuote(json.LoginID) + "' ";
           }
           if (BNum != "1")
           {
               SQLWrite += " INNER JOIN Belrator_BRight wb ON wb.RightID=b.BtypeId AND wb.Etypeid='" + EscapeSqlQuote(json.LoginID) + "' ";

           }

           if (KNum != "1")
           {
               SQLWrite += " INNER JOIN dbo.Belrator_kRight wk ON wk.RightID=b.KtypeId AND wk.Etypeid='" + EscapeSqlQuote(json.LoginID) + "' ";
           }


           //查询json.PTypeID_如果不为丁00000丁则进行位数筛选
           int QueryNum = 0;

           // An empty id or "00000" means the top level, with QueryNum 0. Any other id sets
           // QueryNum to 5, the extra id length used to reach its children.
           if (string.IsNullOrEmpty(json.PTypeID_) || json.PTypeID_ == "00000")
           {
               // Writes the default back into the request object, so the caller's json afterwards
               // holds "00000".
               json.PTypeID_ = "00000";
           }
           else
           {
               QueryNum = 5;
           }

           // With NotZero "1", products with zero sales are dropped. Products with no sales at all
           // are dropped too, because kk.qty is NULL for them and NULL <> 0 is not true.
           string Condition = json.NotZero == "1" ? " AND kk.qty<>0" : "";


           //查询语句
           #region
 


           string sql = string.Format(@"
                    SELECT  p.FullName PTypeName ,
	                                p.UserCode PTypeCode ,
	                                p.SonNum Sonnum ,
	                                p.ParID ParID ,
	                                p.typeId PTypeID ,
	                                CAST(ISNULL(kk.Qty,0)    AS DECIMAL(30, 2)) Qty,
	                                CAST(ISNULL(kk.price,0)  AS DECIMAL(30, 2)) Price,
	                                CAST(ISNULL(kk.Total,0)  AS DECIMAL(30, 2)) Total ,
                                    CAST(ISNULL(kk.MLTotal,0)  AS DECIMAL(30, 2)) MLTotal
                    FROM   ptype p
                                {8}
                                LEFT JOIN (
                                            SELECT  SUBSTRING(B.PtypeId, 1, LEN('{4}') + {5}) AS PtypeId , -SUM(B.Qty) AS Qty ,
                                                    CASE WHEN SUM(B.Qty) <> '0' THEN ISNULL(SUM(B.Tax_total) / SUM(B.Qty),'0') ELSE '0' END AS Price ,-SUM(B.Tax_total) AS Total ,
                                                    CASE WHEN '" + EscapeSqlQuote(json.ReferencePrice) + @"'='ReferenceCostPrice' THEN SUM(-B.Tax_total+CAST(B.qty AS NUMERIC(24,10))*CAST(isnull(PP.price,0) AS NUMERIC(24,10))) ELSE -Sum(B.Tax_total)+SUM(CostTotal) END MLTotal
                                             FROM    --Dlyndx A ,
                                                    DlyData B 
                                                    LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON B.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(B.branchid,5)='00001' THEN '' ELSE B.branchid END)  --参考价格添加
                                                    {0}
                                            WHERE    B.vchtype in('11','12','45','24','222','224','100')  
                                                        AND B.RedOld = 'F'
                                                        AND B.Draft = '2'
                                                        --AND B.vchcode = B.vchcode
                                                        --AND B.PtypeId LIKE '{4}%'
                                                        AND B.KtypeID  {9}
                                                        AND B.[date] >= '{1}'
                                                        AND B.[date] <= '{2}'
                                                        AND B.BranchID {3}
                                            GROUP BY SUBSTRING(B.PtypeId, 1, LEN('{4}') + {5})
                                ) kk ON kk.PtypeId = p.TypeID
                WHERE   p.StockType != '3'  and  ((p.typeid ='{4}' AND   p.sonnum = 0 ) OR p.parid ='{4}') {6} {7}", SQLWrite,
                                                            EscapeSqlQuote(json.BeginDate), EscapeSqlQuote(json.EndDate), json.STypeID_, EscapeSqlQuote(json.PTypeID_), QueryNum, Condition, orderby, SQLPTypeWrite, json.KTypeID_);


           #endregion

           #region 合计值查询

           // Uses the same prefix grouping as the list query: SUBSTRING keeps the first
           // LEN(PTypeID_) + QueryNum characters. Parent "00001" with QueryNum 5 groups sales into
           // 10-character prefixes, each matching a child whose TypeID is that prefix. A shorter
           // leaf id is kept whole and so still matches itself. The list query shows each child of
           // PTypeID_, or PTypeID_ itself when it is a leaf. Price is SUM(Tax_total)/SUM(Qty), for
           // example -200 / -4 = 50, and 0 when the quantity sum is 0. KTypeID_ goes in right
           // after B.KtypeID and must carry its own comparison. This totals query sums the rounded
           // per-prefix values straight from kk, without the ptype join.
           string sumSql = string.Format(@"
                      SELECT sum(cast(isnull(kk.Qty,0)  as decimal(30, 2))) sumQty,sum(cast(isnull(kk.Total,0)  as decimal(30, 2))) sumTotal,sum(cast(isnull(kk.MLTotal,0)  as decimal(30, 2))) sumMLTotal
                        From (
                            SELECT  SUBSTRING(B.PtypeId, 1, LEN('{4}') + {5}) AS PtypeId , -SUM(B.Qty) AS Qty ,  -SUM(B.Tax_total) AS Total ,
                                    CASE WHEN '" + EscapeSqlQuote(json.ReferencePrice) + @"'='ReferenceCostPrice' THEN SUM(-B.Tax_total+CAST(B.qty AS NUMERIC(24,10))*CAST(isnull(PP.price,0) AS NUMERIC(24,10))) ELSE -Sum(B.Tax_total)+SUM(CostTotal) END MLTotal
                            FROM    --Dlyndx A ,
                                    DlyData B 
                                    LEFT JOIN ( SELECT Ptypeid,Price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON B.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(B.branchid,5)='00001' THEN '' ELSE B.branchid END)  --参考价格添加	
                                    {0}
                            WHERE    B.vchtype in('11','12','45','24','222','224','100')  
                                AND B.RedOld = 'F'
                                AND B.Draft = '2'
                                --AND a.vchcode = B.vchcode
                                --AND a.PtypeId LIKE '{4}%'
                                AND B.KtypeID  {6}
                                AND B.[date] >= '{1}'
                                AND B.[date] <= '{2}'
                                AND B.BranchID {3}
                        GROUP BY SUBSTRING(B.PtypeId, 1, LEN('{4}') + {5}) 
                ) kk", SQLWrite,
                                                                      EscapeSqlQuote(json.BeginDate), EscapeSqlQuote(json.EndDate), json.STypeID_, EscapeSqlQuote(json.PTypeID_), QueryNum, json.KTypeID_);


           #endregion

           // Totals are fetched first and returned through dtSum. The paged product rows follow.
           dtSum = seDbHelperSQL.Query(sumSql).Tables[0];

           Dictionary<string, object> dic = new Dictionary<string, object>();
           dic.Add("isNeedPaging", true);
           dic.Add("startIndex", json.CountNub);
           dic.Add("pageLength", 50);

           // The page starts at CountNub and holds 50 rows, with ordering from SortID when that is
           // 1 to 4.
           return seDbHelperSQL.Sql_table(sql, dic);
       }




       #endregion

       /// <summary>
       /// 转义SQL字符串中的单引号
       /// </summary>
       private static string EscapeSqlQuote(string value)
       {
           // A null value is returned as null. String concatenation and string.Format both turn
           // that into an empty literal.
           return value == null ? value : value.Replace("'", "''");
       }

       /// <summary>
       /// 将逗号分隔的值列表转为SQL字符串常量列表
       /// </summary>
       private static string QuoteSqlList(string value)
       {
           // Null passes through unchanged. The list methods only call this after an IsNullOrEmpty
           // check, but the detail query calls it directly.
           if (value == null)
           {
               return value;
           }
           // An empty string splits into one empty item and yields '', so an empty list never
           // produces "IN ()".
           string[] items = value.Split(',');
           for (int i = 0; i < items.Length; i++)
           {
               string item = items[i].Trim();
               // Items the caller already wrapped in quotes are unwrapped and their doubled quotes
               // undone before re-escaping. "'a', b" and "a,b" both become 'a','b', and no item is
               // ever quoted twice.
               if (item.Length >= 2 && item[0] == '\'' && item[item.Length - 1] == '\'')
               {
                   item = item.Substring(1, item.Length - 2).Replace("''", "'");
               }
               // Every item ends up as one escaped literal, so a quote inside an item cannot close
               // the list early.
               items[i] = "'" + EscapeSqlQuote(item) + "'";
           }
           return string.Join(",", items);
       }

    }
}
