/*
 * Builds one large T-SQL statement that ranks products under a chosen parent category by their
 * sales over a date range. It runs the statement against the database named in the request and
 * returns the rows as a DataTable. Bill lines from four bill tables are merged and split into
 * ordinary sales, supply sales and returns. They are then rolled up to a fixed-length product ID
 * prefix and joined to the product list, so each listed product gets net quantity, money, cost,
 * average price, a percentage rate and margin. Request fields are pasted into the SQL text through
 * QuoteSafe, and string switches pick color/size splitting, a zero-sales filter and the sort order
 * before the text is assembled.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Timers;
using DBUtility.DBManager;
using DBUtility.PhoneInterface;
using Model.JsonClass;
using Newtonsoft.Json;

namespace DBUtility.PhoneInterface
{
    internal partial class FZNetII66:BasePhoneInterface
    {
        #region 获取单品销售排行

        /// <summary>
        /// Returns one row per product whose ParID is back.PTypeID_, or the product itself when its
        /// TypeID equals it and Sonnum is '0', skipping deleted rows and StockType '3'. Sales of
        /// every sold ID are cut to len(PTypeID_) + j characters and then summed, and only cut IDs
        /// that equal a listed TypeID are kept by the join. So j has to produce exactly the length
        /// of those IDs: with PTypeID_ "00001" and j 5, sold IDs are cut to their first 10
        /// characters.
        /// </summary>
        public override DataTable GetPTypeSaleReport(GetPTypeSaleReportRootObject back,int j)
        {
             // Called only for its effect on the instance, before the GetLimitSqlStr calls below
             // that take the same LoginID.
             GetUserPower(back.DbName,back.LoginID);   
            // The returned text is spliced directly after FROM PType B in the outer query and
            // refers to B.typeId there.
            string Pnum=GetLimitSqlStr(PNum,"PNum","B.typeId",back.LoginID);
            // Spliced after each of the three T derived tables, ahead of their WHERE, and refers
            // to T.BTypeID.
            string Bnum=GetLimitSqlStr(BNum,"BNum","T.BTypeID",back.LoginID);
            // Joins a LIKE filter built from back.STypeID_ with a login-based limit on T.BranchID.
            // The combined text is appended at the end of the WHERE clause of all three branches,
            // right after DistributionType, so it adds further conditions there.
            string SCondition=StrConverToWhereLikes( "T.BranchID" ,back.STypeID_)
                +GetLimitSqlStr("T.BranchID","SNum",back.LoginID);
            // Same pattern for T.KTypeID, using back.KTypeID_ and the KNum limit; it is appended
            // right after SCondition in all three branches.
            string KCondition=StrConverToWhereLikes("T.KTypeID",back.KTypeID_)+
                               GetLimitSqlStr("T.KTypeID","KNum",back.LoginID);
            // Appended as the very last part of the statement, after the optional NotZero WHERE on
            // derived table z.
            string SortID="";
            // A null or unknown SortID matches no case and falls to default, so the result is then
            // ordered by product ID.
            switch (back.SortID)
            {
                // qty is the net quantity. Sale and supply lines are picked with qty < 0 and
                // flipped by -qty at the middle level, while returns stay positive as TQty. So 10
                // sold, 3 supplied and 2 returned give 10 - 2 + 3 = 11. Products with no sales
                // have NULL qty, which SQL Server sorts last when descending and first when
                // ascending.
                case "1": SortID = " ORDER BY cast(Qty as DECIMAL(10,2)) desc "; break;
                // DECIMAL(10,2) holds values up to 99,999,999.99, and the sort compares values
                // rounded to two decimals while the returned column keeps eight.
                case "2": SortID = " ORDER BY cast(Qty as DECIMAL(10,2)) asc"; break;
                // Total is the summed SaleMoney, which is the lines' bargain total negated at the
                // middle level, so positive return amounts lower it. For example, sale lines
                // totalling -1000 and a return of +200 give 1000 - 200 = 800.
                case "3": SortID = " ORDER BY cast(Total as DECIMAL(10,2)) desc "; break;
                case "4": SortID = " ORDER BY cast(Total as DECIMAL(10,2)) asc"; break;
                // Ordering by the ID column gives a stable, predictable order when no ranking is
                // asked for.
                default: SortID = " ORDER BY   PTypeID_"; break;
            }
            //是否去零
            string NotZero = "";              
            // Only the value 1 enables the filter. HasQty counts the grouped rows behind a
            // product, and products that matched no bill lines get 0 from the ISNULL in the outer
            // SUM.
            if (back.NotZreo == 1)//过滤无销售记录的商品
            {
                // Applied to derived table z, so filtering happens after all aggregation and
                // before ORDER BY.
                NotZero = " WHERE HasQty>0 ";
            }  
            //配送类型
            string DistributionType = "";
            // Null, empty and "00000" all leave the distribution filter out.
            if (!string.IsNullOrEmpty(back.DTypeID_) && back.DTypeID_ != "00000")
            {
                // This is an exact match on T.Dtypeid, unlike the prefix LIKE used for BTypeID_
                // and ETypeID_.
                DistributionType = "   and T.Dtypeid ='" + QuoteSafe(back.DTypeID_) + "' ";
            }         
             // Adds the detail line's color and size to every bill SELECT, so the next level can
             // pick them up through GroupColoSiz when a split is requested.
             string ColoSizHix = " ,b.Colorid,b.SizeID";
            // Each of these four joins attaches detail lines to their bill header by DlyOrder. A
            // header with no matching detail still yields one row, whose detail values are NULL.
            string SaleBillHix = " LEFT JOIN SaleBillDataDetail B ON s.DlyOrder=b.DlyOrder ";
            // In the CommStock source, cost is not read from the detail line. It is the CostPrice
            // of the referenced original row cc, or of ee when cc has none, times the line
            // quantity. The other three sources take costtotal from the detail line.
            string ComSaleHix = " LEFT JOIN CommStockBillDataDetail B ON s.DlyOrder=b.DlyOrder ";
            // In every branch, a back.ReferencePrice of 'ReferenceCostPrice' replaces CostTotal
            // with quantity times the 'CKCB' price from ptypeprice for the line's branch. A branch
            // ID starting with '00001' looks up the price row whose branchid is empty instead.
            string SendHix = " LEFT JOIN SendbilldataDetail B ON s.DlyOrder=b.DlyOrder ";
            string RetailHix = " LEFT JOIN RetailBillDataDetail  B ON s.DlyOrder=b.DlyOrder ";
            // Color/size columns added to the a-level projection inside each branch, so they can
            // be grouped on.
            string GroupColoSiz = "";
            // Joins Color to the aggregated p rows to supply ColorName.
            string LeftJoin1 = "";
            // Carries the same split columns through every SELECT and GROUP BY from the branch
            // level up to Salebill. This keeps one row per product and color/size at each level.
            string left2 = "";
            // Joins SIZE under alias S at the outer level to supply SizeName.
            string Left3 = "";
            // Select adds ID and name columns to the outer result, and GroupBy lists the same
            // columns so the outer GROUP BY stays valid.
            string Select = "";
            string GroupBy = "";
            // A null or empty GroupID leaves every split fragment empty, and so does any value
            // other than "1", "2" or "3". Each product then gives a single row.
            if (!string.IsNullOrEmpty(back.GroupID))
            {              
                SaleBillHix = " LEFT JOIN SaleBillDataDetail B ON s.DlyOrder=b.DlyOrder ";
                ComSaleHix = " LEFT JOIN CommStockBillDataDetail B ON s.DlyOrder=b.DlyOrder ";
                SendHix = " LEFT JOIN SendbilldataDetail B ON s.DlyOrder=b.DlyOrder ";
                RetailHix = " LEFT JOIN RetailBillDataDetail  B ON s.DlyOrder=b.DlyOrder ";
                // "1" splits rows by color only.
                if (back.GroupID == "1")
                {
                    // Exactly one leading comma in each fragment, because each one is appended
                    // after an existing column list.
                    GroupColoSiz = " ,a.Colorid ";
                    left2 = " ,Colorid ";
                    LeftJoin1 = "  LEFT  JOIN Color C ON  c.Colorid=p.Colorid ";
                    Select = ",p.Colorid,C.Name ColorName";
                    GroupBy = ",p.Colorid,C.Name";
                }
                else if (back.GroupID == "2")
                {
                    // "2" splits rows by size only; Color is not joined here.
                    GroupColoSiz = " ,a.SizeID";
                    left2 = " ,SizeID";
                     // Only the SIZE join is added, so ColorName does not appear in this shape.
                     Left3 = " LEFT  JOIN SIZE S ON  s.SizeID=p.SizeID ";
                    Select = ",p.SizeID,S.Name SizeName";
                    GroupBy = ",p.SizeID,S.Name";
                }
                else if (back.GroupID == "3")
                {
                    // "3" splits by both color and size, so a product gets one row per
                    // combination, and both name tables are joined.
                    GroupColoSiz = " ,a.Colorid,a.SizeID";
                    left2 = " ,Colorid,SizeID";
                    LeftJoin1 = "  LEFT  JOIN Color C ON  c.Colorid=p.Colorid ";
                    Left3 = " LEFT  JOIN SIZE S ON  s.SizeID=p.SizeID ";
                   
                    // This column order differs from the single-split cases, but the column names
                    // are the same.
                    Select = ",P.SizeId,S.Name SizeName,C.Name ColorName,P.ColorID ";
                    GroupBy = ",p.Colorid,p.SizeID,S.Name,C.Name";
                }
            }
            // The statement nests several levels. Level a unions bill lines from the sale,
            // CommStock (vchtype 172), send (vchtype 222, 224, 232, 234) and retail tables, each
            // limited to the dates and to BillType 2, draft 2, redold 'F', and T attaches cost.
            // Three branches then take sale lines (qty < 0, ifSupply 0), supply lines (qty < 0,
            // ifSupply 1) and returns (qty > 0), grouped by ptypeid and vchtype. C regroups by
            // truncated ID, and the outer query joins the result to the products.
            string NewSql2 =
                            " SELECT * FROM  (\r\n" +
                            @"                          SELECT b.TypeID AS PTypeID_,b.ParID AS ParID,b.Sonnum AS Sonnum,b.UserCode AS PTypeCode,b.FullName AS PTypeName,b.Unit1 AS Unit,
                                                    SUM(CAST(qty AS DECIMAL(28, 8))) - SUM(CAST(Tqty AS DECIMAL(28, 8))) - SUM(CAST(Bqty AS DECIMAL(28, 8))) + SUM(ISNULL(CAST(SupplyQty AS DECIMAL(28, 8)), 0)) AS qty, SUM(CAST(SaleMoney AS DECIMAL(28, 8))) AS Total,
                                                    SUM(CAST(CostTotal AS DECIMAL(28, 8))) AS CostTotal,SUM(ISNULL(HasQty,0)) HasQty,
                                                    CAST(SUM(CAST(SaleMoney AS DECIMAL(28, 8))) / NULLIF(SUM(CAST(qty AS DECIMAL(28, 8))) - SUM(CAST(Tqty AS DECIMAL(28, 8))) - SUM(CAST(Bqty AS DECIMAL(28, 8))) + SUM(ISNULL(CAST(SupplyQty AS DECIMAL(28, 8)), 0)), 0) AS DECIMAL(28, 8)) AS price,
                                                    CAST(CAST((CASE WHEN SUM(Total) = 0.00 THEN 0.00 ELSE(SUM(Total) - SUM(BargainTotal)) / SUM(Total)  END * 100) AS NUMERIC(24, 2)) AS VARCHAR(30)) + '%' AS RLrate,
                                                    CAST(SUM(CAST(SaleMoney AS DECIMAL(28,8))) -SUM(CAST(CostTotal AS DECIMAL(28,8)))  AS DECIMAL(28,8)) MTotal  " + Select + @"
                                          FROM    PType B 
                                                        " + Pnum + @" 
                                                        LEFT JOIN  ( 
                                                                SELECT HasQty,Salebill.ptypeid typeid,ISNULL([Qty],0) AS [Qty],ISNULL([SaleMoney],0) AS [SaleMoney],ISNULL(Total,0) AS Total,
                                                                        ISNULL([taxtotal],0) AS Taxtotal,ISNULL(BargainTotal,0) AS BargainTotal,ISNULL(Tqty,0) AS Tqty,
                                                                        ISNULL(TTotal,0) AS TTotal,ISNULL(STotal,0) AS STotal,ISNULL(CostTotal,0) AS CostTotal,ISNULL(BQty,0) AS BQty,
                                                                        ISNULL(BTotal,0) AS BTotal,ISNULL(SupplyQty,0) AS SupplyQty" + left2 + @"
                                                                FROM  ( 
                                                                            SELECT  SUBSTRING(ptypeid, 1, len('" + QuoteSafe(back.PTypeID_) + @"')+" + j + @") ptypeid,Count(*) as HasQty,
                                                                                    SUM(ISNULL(-qty, 0)) qty, SUM(ISNULL(-STotal, 0)) STotal, 
                                                                                    SUM(ISNULL(tqty, 0)) tqty, SUM(ISNULL(TTotal, 0)) TTotal, SUM(ISNULL(-salemoney, 0)) salemoney, 
                                                                                    SUM(ISNULL(-taxtotal, 0)) taxtotal,   SUM(ISNULL(-Total, 0)) Total, 
                                                                                    SUM(ISNULL(-BargainTotal, 0)) BargainTotal, SUM(ISNULL(-CostTotal, 0)) AS CostTotal, SUM(ISNULL(BQty, 0)) AS BQty, 
                                                                                    SUM(ISNULL(BTotal, 0)) AS BTotal, SUM(ISNULL(-SupplyQty, 0)) AS SupplyQty  " + left2 + @"
                                                                            FROM   ( 
                                                                                        SELECT  Ptypeid, --销售数量(不包括补货) 
                                                                                                SUM(ISNULL([Qty], 0)) AS [Qty],SUM(ISNULL(STotal, 0)) AS STotal, 
                                                                                                0 AS [TQty], 0 AS TTotal, 0 AS BQty, 0 AS BTotal, 0 AS SupplyQty,   
                                                                                                SUM(ISNULL(CostTotal, 0)) AS CostTotal, SUM(ISNULL(SaleMoney, 0)) AS SaleMoney,
                                                                                                SUM(ISNULL(Taxtotal, 0)) AS Taxtotal,   
                                                                                                SUM(ISNULL(total, 0)) AS total, SUM(ISNULL(BargainTotal, 0)) AS BargainTotal " + left2 + @"
                                                                                        FROM   (
                                                                                                    SELECT    a.BtypeId" + GroupColoSiz + ",a.EtypeId,a.KtypeId,a.Dtypeid,a.BranchId,a.Ptypeid,  (a.[qty]) AS [Qty], \r\n" + @"
                                                                                                            a.[BargainTotal] AS STotal,  (a.[qty]) AS [TQty],  (a.[BargainTotal]) AS TTotal,  0 AS BQty,  0 AS BTotal,  (a.[qty]) AS SupplyQty,  
                                                                                                            CASE WHEN '" + QuoteSafe(back.ReferencePrice) + @"'='ReferenceCostPrice' THEN a.qty*ISNULL(b.price,0) ELSE (a.CostTotal) END AS CostTotal,  (a.[BargainTotal]) AS SaleMoney,  (a.[taxtotal]) AS Taxtotal,   
                                                                                                            (a.[total]) AS total,  (a.bargaintotal) AS BargainTotal,  IfSupply,  a.vchtype  
                                                                                                    FROM  ( 
                                                                                                                        SELECT  S.Vchcode, s.BtypeId " + ColoSizHix + @",s.EtypeId,s.KtypeId,s.Dtypeid,s.branchid,s.ptypeid,s.vchtype,s.ifsupply ,
                                                                                                                                B.qty,B.bargaintotal,b.costtotal,b.taxtotal, b.total,s.retailprice  
                                                                                                                        FROM salebilldata S  
                                                                                                                                    " + SaleBillHix + @"
                                                                                                                        WHERE  s.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND s.BillType = 2 AND s.draft=2 AND s.redold = 'F'   
                                                                                                               UNION ALL  
                                                                                                                         SELECT   S.Vchcode, S.BtypeId" + @ColoSizHix + @",s.EtypeId,s.KtypeId,s.Dtypeid,s.branchid,s.ptypeid,s.vchtype,s.ifsupply ,b.qty,b.bargaintotal,
                                                                                                                                CAST(CASE WHEN cc.CostPrice IS NULL THEN ee.CostPrice ELSE cc.costprice END  AS NUMERIC(24,10))*CAST(b.Qty AS NUMERIC(24,10)) AS costtotal,b.taxtotal, b.total,s.retailprice  
                                                                                                                         FROM CommStockBillData S   
                                                                                                                                    LEFT JOIN CommStockBillData cc ON s.OrdDlyorder=cc.DlyOrder and s.OrdVchcode=cc.vchcode  
                                                                                                                                    LEFT JOIN dbo.IniCommStockBillData ee ON s.OrdDlyorder=ee.DlyOrder and s.OrdVchcode=ee.vchcode 
                                                                                                                                    " + ComSaleHix + @"
                                                                                                                         WHERE  s.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND s.BillType = 2 
                                                                                                                                    AND s.draft=2 AND s.redold = 'F' AND s.Vchtype = 172 
                                                                                                               UNION ALL  
                                                                                                                        SELECT S.Vchcode, s.BtypeId" + ColoSizHix + @",s.EtypeId,s.KtypeId,s.Dtypeid,s.branchid,s.ptypeid,s.vchtype,s.ifsupply ,b.qty,
                                                                                                                                B.bargaintotal,b.costtotal,b.taxtotal, b.total,s.retailprice  
                                                                                                                        FROM Sendbilldata S   
                                                                                                                                    " + SendHix + @"
                                                                                                                        WHERE  S.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND 
                                                                                                                                S.BillType = 2 AND s.draft=2 AND s.vchtype IN(222, 224,232,234)  AND s.redold = 'F'   
                                                                                                                UNION ALL  
                                                                                                                         SELECT S.Vchcode,S.BtypeId" + ColoSizHix + @",s.EtypeId,s.KtypeId,Dtypeid,s.branchid,s.ptypeid,s.vchtype,s.ifsupply,
                                                                                                                                B.qty,B.bargaintotal,b.costtotal,b.taxtotal, b.total,s.retailprice  
                                                                                                                         FROM Retailbilldata S
                                                                                                                                    " + RetailHix + @"
                                                                                                                        WHERE  s.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND s.BillType = 2 
                                                                                                                                AND s.draft=2 AND s.redold = 'F'   
                                                                                                    ) a   
                                                                                                    LEFT JOIN  ( SELECT ptypeid,price,branchid FROM ptypeprice WHERE PriceTypeId='CKCB'    ) b ON a.ptypeid=b.ptypeid AND b.branchid=(CASE WHEN LEFT(a.branchid,5)='00001' THEN '' ELSE a.branchid END) 
                                                                                        ) T 
                                                                                        " + Bnum + @"
                                                                                        WHERE  qty < 0 AND ifSupply = 0   AND  t.BTypeID LIKE '" + QuoteSafe(back.BTypeID_) + "%' AND t.EtypeId LIKE '" + QuoteSafe(back.ETypeID_) + @"%' " + DistributionType + @"" + SCondition + @"" + KCondition + @"
                                                                                        GROUP BY  ptypeid, vchtype " + left2 + @"
                                                                                 UNION ALL 
                                                                                        SELECT  Ptypeid, --     补货数量 
                                                                                                    0 AS [Qty], 0 AS STotal, 0 AS [TQty], 0 AS TTotal, 0 AS BQty, 0 AS BTotal, 
                                                                                                    SUM(ISNULL(SupplyQty, 0)) AS SupplyQty, SUM(ISNULL(CostTotal, 0)) AS CostTotal, 
                                                                                                    SUM(ISNULL(SaleMoney, 0)) AS SaleMoney, SUM(ISNULL(Taxtotal, 0)) AS Taxtotal, 
                                                                                                    SUM(ISNULL(total, 0)) AS total, SUM(ISNULL(BargainTotal, 0)) AS BargainTotal " + left2 + @"
                                                                                        FROM  (
                                                                                                    SELECT A.BtypeId" + GroupColoSiz + @",a.EtypeId,a.KtypeId,a.Dtypeid,a.BranchId, a.Ptypeid,  (a.[qty]) AS [Qty],  a.[BargainTotal] AS STotal,  (a.[qty]) AS [TQty],  (a.[BargainTotal]) AS TTotal,  0 AS BQty,  0 AS BTotal,  (a.[qty]) AS SupplyQty,  
                                                                                                                CASE WHEN '" + QuoteSafe(back.ReferencePrice) + @"'='ReferenceCostPrice' THEN a.qty*b.price ELSE (a.CostTotal) END AS CostTotal,  (a.[BargainTotal]) AS SaleMoney,
                                                                                                                (A.[taxtotal]) AS Taxtotal, (a.[total]) AS total,  (a.bargaintotal) AS BargainTotal,  IfSupply,  a.vchtype  
                                                                                                   FROM  ( 
                                                                                                                    SELECT S.Vchcode,S.BtypeId " + ColoSizHix + @",s.EtypeId,s.KtypeId,s.Dtypeid,s.branchid,s.ptypeid,s.vchtype,
                                                                                                                                  S.ifsupply,b.qty,b.bargaintotal,b.costtotal,b.taxtotal, b.total,s.retailprice   
                                                                                                                    FROM salebilldata S  
                                                                                                                                " + SaleBillHix + @"
                                                                                                                    WHERE  s.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND s.BillType = 2   AND s.draft=2 AND s.redold = 'F'    
                                                                                                          UNION ALL  
                                                                                                                    SELECT S.Vchcode, s.BtypeId" + ColoSizHix + @",s.EtypeId,s.KtypeId,s.Dtypeid,s.branchid,s.ptypeid,s.vchtype,s.ifsupply ,b.qty,b.bargaintotal,
                                                                                                                                 CAST(CASE WHEN cc.CostPrice IS NULL THEN ee.CostPrice ELSE cc.costprice END  AS NUMERIC(24,10))*CAST(b.Qty AS NUMERIC(24,10)) AS costtotal,b.taxtotal, b.total,s.retailprice  
                                                                                                                    FROM dbo.CommStockBillData S    
                                                                                                                                LEFT JOIN CommStockBillData cc ON s.OrdDlyorder=cc.DlyOrder and s.OrdVchcode=cc.vchcode  
                                                                                                                                LEFT JOIN IniCommStockBillData ee ON s.OrdDlyorder=ee.DlyOrder and s.OrdVchcode=ee.vchcode  
                                                                                                                                " + ComSaleHix + @"
                                                                                                                    WHERE  s.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND s.BillType = 2 AND s.draft=2 AND s.redold = 'F' AND s.Vchtype = 172 
                                                                                                           UNION ALL  
                                                                                                                    SELECT S.Vchcode, s.BtypeId" + ColoSizHix + @",s.EtypeId,s.KtypeId,s.Dtypeid,s.branchid,s.ptypeid,s.vchtype,s.ifsupply,
                                                                                                                                 B.qty,B.bargaintotal,b.costtotal,b.taxtotal, b.total,s.retailprice   
                                                                                                                    FROM Sendbilldata S   
                                                                                                                                " + SendHix + @"
                                                                                                                    WHERE  s.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND s.BillType = 2 AND s.draft=2 AND s.vchtype IN(222, 224,232,234)  AND s.redold = 'F'  
                                                                                                            UNION ALL  
                                                                                                                    SELECT S.Vchcode,S.BtypeId" + ColoSizHix + @",S.EtypeId,S.KtypeId,Dtypeid,S.branchid,S.ptypeid,S.vchtype,S.ifsupply,b.qty,b.bargaintotal,
                                                                                                                            B.costtotal,B.taxtotal,B.total,S.retailprice   
                                                                                                                    FROM Retailbilldata S   
                                                                                                                                " + RetailHix + @"
                                                                                                                    WHERE  s.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND s.BillType = 2 AND s.draft=2 AND s.redold = 'F' 
                                                                                                    ) a 
                                                                                                    LEFT JOIN  ( SELECT ptypeid,price,branchid FROM ptypeprice WHERE PriceTypeId='CKCB'    ) b ON a.ptypeid=b.ptypeid  
                                                                                                                        AND b.branchid=(CASE WHEN LEFT(a.branchid,5)='00001' THEN '' ELSE a.branchid END)  
                                                                                         ) T 
                                                                                        " + Bnum + @"
                                                                                        WHERE  QTY< 0 AND ifSupply = 1    AND  t.BTypeID LIKE '" + QuoteSafe(back.BTypeID_) + "%' AND t.EtypeId LIKE '" + QuoteSafe(back.ETypeID_) + @"%' " + DistributionType + @"" + SCondition + @"" + KCondition + @"
                                                                                        GROUP BY  ptypeid, vchtype " + left2 + @"
                                                                              UNION ALL 
                                                                                        SELECT  Ptypeid,  --退货数量 
                                                                                                0 AS [Qty], 0 AS STOtal, SUM(ISNULL([TQty], 0)) AS [TQty],  SUM(ISNULL(TTotal, 0)) AS TTotal,0 AS BQty, 0 AS BTotal, 0 AS SupplyQty, 
                                                                                                SUM(ISNULL(CostTotal, 0)) AS CostTotal, SUM(ISNULL(SaleMoney, 0)) AS SaleMoney, SUM(ISNULL(Taxtotal, 0)) AS Taxtotal, 
                                                                                                SUM(ISNULL(total, 0)) AS total, SUM(ISNULL(BargainTotal, 0)) AS BargainTotal " + left2 + @"
                                                                                        FROM   (
                                                                                                   SELECT    a.BtypeId" + GroupColoSiz + @",a.EtypeId,a.KtypeId,a.Dtypeid,a.BranchId,a.Ptypeid,  (a.[qty]) AS [Qty],  a.[BargainTotal] AS STotal,   
                                                                                                                (a.[qty]) AS [TQty],  (a.[BargainTotal]) AS TTotal,  0 AS BQty,  0 AS BTotal,  (a.[qty]) AS SupplyQty,  
                                                                                                                CASE WHEN '" + QuoteSafe(back.ReferencePrice) + @"'='ReferenceCostPrice' THEN a.qty*b.price ELSE (a.CostTotal) END AS CostTotal,  (a.[BargainTotal]) AS SaleMoney,  (a.[taxtotal]) AS Taxtotal,   
                                                                                                                (a.[total]) AS total,  (a.bargaintotal) AS BargainTotal,  IfSupply,  a.vchtype  
                                                                                                    FROM  ( 
                                                                                                                        SELECT   S.Vchcode, s.BtypeId " + ColoSizHix + @",s.EtypeId,s.KtypeId,s.Dtypeid,s.branchid,s.ptypeid,s.vchtype,s.ifsupply,
                                                                                                                                    B.qty,b.bargaintotal,b.costtotal,b.taxtotal, b.total,s.retailprice   
                                                                                                                        FROM Salebilldata S  
                                                                                                                        " + SaleBillHix + @"
                                                                                                                        WHERE  s.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND s.BillType = 2 AND s.draft=2 AND s.redold = 'F'
                                                                                                            UNION ALL 
                                                                                                                        SELECT  S.Vchcode,S.BtypeId" + ColoSizHix + @",s.EtypeId,s.KtypeId,s.Dtypeid,s.branchid,s.ptypeid,s.vchtype,
                                                                                                                                    S.ifsupply ,b.qty,b.bargaintotal,CAST(CASE WHEN cc.CostPrice IS NULL THEN ee.CostPrice ELSE cc.costprice END  
                                                                                                                                    AS NUMERIC(24,10))*CAST(b.Qty AS NUMERIC(24,10)) AS costtotal,b.taxtotal, b.total,s.retailprice  FROM dbo.CommStockBillData S    
                                                                                                                        LEFT JOIN CommStockBillData cc ON s.OrdDlyorder=cc.DlyOrder and s.OrdVchcode=cc.vchcode  
                                                                                                                        LEFT JOIN dbo.IniCommStockBillData ee ON s.OrdDlyorder=ee.DlyOrder and s.OrdVchcode=ee.vchcode  
                                                                                                                        " + ComSaleHix + @"
                                                                                                                        WHERE  s.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND s.BillType = 2 AND s.draft=2 AND s.redold = 'F' AND s.Vchtype = 172 
                                                                                                            UNION ALL  
                                                                                                                        SELECT S.Vchcode, s.BtypeId" + ColoSizHix + @",s.EtypeId,s.KtypeId,s.Dtypeid,s.branchid,s.ptypeid,s.vchtype,s.ifsupply,
                                                                                                                                B.qty,B.bargaintotal,b.costtotal,b.taxtotal, b.total,s.retailprice  
                                                                                                                        FROM Sendbilldata S   
                                                                                                                                    " + SendHix + @"
                                                                                                                        WHERE  s.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND s.BillType = 2 AND 
                                                                                                                            S.draft=2 AND s.vchtype IN(222, 224,232,234)  AND s.redold = 'F'   
                                                                                                            UNION ALL 
                                                                                                                        SELECT  S.Vchcode, s.BtypeId" + ColoSizHix + @",s.EtypeId,s.KtypeId,Dtypeid,s.branchid,s.ptypeid,s.vchtype,s.ifsupply ,
                                                                                                                                B.qty,B.bargaintotal,b.costtotal,b.taxtotal, b.total,s.retailprice   
                                                                                                                        FROM Retailbilldata S   
                                                                                                                                    " + RetailHix + @"
                                                                                                                        WHERE  s.[DATE] between '" + QuoteSafe(back.BeginDate) + @"' and '" + QuoteSafe(back.EndDate) + @"' AND s.BillType = 2 AND s.draft=2 AND s.redold = 'F'   
                                                                                                    ) a 
                                                                                                    left JOIN  ( SELECT ptypeid,price,branchid FROM ptypeprice WHERE PriceTypeId='CKCB'    ) b ON a.ptypeid=b.ptypeid AND b.branchid=(CASE WHEN LEFT(a.branchid,5)='00001' THEN '' ELSE a.branchid END) 
                                                                                        ) T 
                                                                                        " + Bnum + @"
                                                                                        WHERE     qty > 0    AND  t.BTypeID LIKE '" + QuoteSafe(back.BTypeID_) + "%' AND t.EtypeId LIKE '" + QuoteSafe(back.ETypeID_) + @"%' " + DistributionType + @"" + SCondition + @"" + KCondition + @" 
                                                                                        GROUP BY  ptypeid, vchtype " + left2 + @"
                                                                             ) C 
                                                                             GROUP BY SUBSTRING(ptypeid, 1,len('" + QuoteSafe(back.PTypeID_) + @"')+" + j + @")   " + left2 + @"
                                                                )  Salebill  
                                                    ) p ON p.typeid=b.typeid  " + LeftJoin1 + Left3 + @"
                                                    WHERE (b.ParID ='" + QuoteSafe(back.PTypeID_) + @"' Or (b.TypeID='" + QuoteSafe(back.PTypeID_) + @"'  and b.Sonnum='0')) and b.Deleted=0 and b.StockType != '3' --母婴版 and p.StockType != '3' 
                                                    GROUP BY b.TypeID,b.ParID ,b.Sonnum , b.UserCode ,b.FullName,b.Unit1 " + GroupBy + @"
                                             ) z " + NotZero + SortID;

            // price is Total divided by net qty, and NULLIF makes it NULL when net qty is 0.
            // RLrate is (Total - BargainTotal) / Total as a two-decimal percent string: '0.00%'
            // when Total is 0, NULL with no sales, and 1000 with 900 gives '10.00%'. MTotal is
            // SaleMoney minus CostTotal.
            return SQLDBManger.getDbHelper(back.DbName).QueryTable(NewSql2);

        }

        /// <summary>
        /// Turns a value into text for inside a single-quoted T-SQL literal. Null becomes an empty
        /// string; otherwise ToString() is used and each single quote is doubled, so a'b becomes
        /// a''b. It adds no surrounding quotes, because every call site already sits between them.
        /// </summary>
        private static string QuoteSafe(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
        #endregion
    }
}
