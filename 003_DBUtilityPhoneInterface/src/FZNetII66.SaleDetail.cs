/*
 * Builds T-SQL text for two sales reports, runs it on the database named by the caller through
 * SQLDBManger.getDbHelper(...).QueryTable, and returns the resulting DataTable.
 * GetPTypeSaleReportByLine totals sales, replenishment and returns per leaf product across four
 * bill sources. GetSaleDetailReport lists sold quantity, price and margin per bill date, BType,
 * product, colour and size. Both methods call GetUserPower first, then splice GetLimitSqlStr and
 * StrConverToWhereLikes fragments into the query. Caller values that the code wraps in quotes
 * itself go through SqlEscape first.
 */
using System;
using System.Data;
using System.Web;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    partial class FZNetII66 : BasePhoneInterface
    {

        /// <summary>
        /// Returns one row per non-deleted leaf product (SonNum '0', StockType not '3'). The
        /// per-product totals are LEFT JOINed, so a product with no matching lines still appears,
        /// with zero or NULL totals, unless NotZreo is 1. The method builds the filter fragments,
        /// picks the sort, and fills the twelve placeholders {0} to {11} of one string.Format
        /// query.
        /// </summary>
        public override DataTable GetPTypeSaleReportByLine(Model.JsonClass.GetPTypeSaleReportRootObject back, int j)
        {
            // GetUserPower is called with the same database and login before any limit fragment is
            // built, the same order that GetSaleDetailReport uses.
            GetUserPower(back.DbName, back.LoginID);
            // PNum_Str lands at {0}, right after FROM PType P. BNum_Str lands at {6}, right after
            // the derived table T in each of the three branches. Both must therefore read as text
            // that can follow a table source and refer to the aliases P and T.
            string PNum_Str = GetLimitSqlStr(PNum, "PNum", "P.typeId", back.LoginID);
            string BNum_Str = GetLimitSqlStr(BNum, "BNum", "T.BTypeID", back.LoginID);
            // The branch and warehouse values are escaped before StrConverToWhereLikes builds its
            // fragment. The results land at {10} and {11} in the WHERE of every branch, where
            // T.BranchID and T.KTypeID are in scope.
            string STypeID_Str = StrConverToWhereLikes("T.BranchID", SqlEscape(back.STypeID_)) + GetLimitSqlStr("T.BranchID", "SNum", back.LoginID);
            string KTypeID_Str = StrConverToWhereLikes("T.KTypeID", SqlEscape(back.KTypeID_)) + GetLimitSqlStr("T.KTypeID", "KNum", back.LoginID);

            string sortsql = "";
            // Any SortID other than "1" to "4", null included, falls to the default and orders by
            // product id. The casts sort Qty and Total as decimals rounded to two places.
            switch (back.SortID)
            {
                case "1":
                    sortsql = " ORDER BY cast(Qty as DECIMAL(10,2)) desc ";
                    break;
                case "2":
                    sortsql = " ORDER BY cast(Qty as DECIMAL(10,2)) asc ";
                    break;
                case "3":
                    sortsql = " ORDER BY cast(Total as DECIMAL(10,2)) desc ";
                    break;
                case "4":
                    sortsql = " ORDER BY cast(Total as DECIMAL(10,2)) asc ";
                    break;
                default:
                    sortsql = " ORDER BY   PTypeID_ ";
                    break;
            }

            // where_Q goes in at {4}, on the outermost alias Z, so it filters finished product
            // rows rather than bill lines.
            string where_Q = "";
            // BTypeID_Str, ETypeID_Str and Dtypeid_Str2 fill {5}, {7} and {8}. They filter T again
            // in each branch, after the same conditions were already applied on D through where_w.
            string BTypeID_Str = "";
            string ETypeID_Str = "";
            // where_w goes in at {1} inside each of the twelve source selects that feed ND: three
            // branches times sale, CommStock (Vchtype '172' only), send and retail lines. All of
            // these also require BillType '2', Draft '2' and RedOld 'F'. CommStock cost is the
            // originating bill's CostPrice, or IniCommStockBillData's when that is NULL, times
            // DD.Qty.
            string where_w = "";
            // The date filter is added only when both ends are given, so a lone BeginDate or
            // EndDate means no date limit at all. BETWEEN includes both end dates.
            if (!string.IsNullOrEmpty(back.BeginDate) && !string.IsNullOrEmpty(back.EndDate))
            {
                where_w += " AND D.Date BETWEEN '" + SqlEscape(back.BeginDate)
                  + "' AND '" + SqlEscape(back.EndDate) + "' ";
            }
            // A DTypeID_ of "00000" is handled exactly like an empty one, so no department
            // condition is added.
            if (!string.IsNullOrEmpty(back.DTypeID_) && back.DTypeID_ != "00000")
            {
                where_w += " AND D.Dtypeid ='" + SqlEscape(back.DTypeID_) + "'";
            }
            // The match is a prefix LIKE, so "001" selects ids "001", "00101" and so on.
            if (!string.IsNullOrEmpty(back.BTypeID_))
            {
                BTypeID_Str += " AND T.BTypeID LIKE '" + SqlEscape(back.BTypeID_) + "%' ";
                where_w += " AND D.BtypeId LIKE '" + SqlEscape(back.BTypeID_) + "%'";
            }
            if (!string.IsNullOrEmpty(back.ETypeID_))
            {
                ETypeID_Str += " AND T.EtypeId LIKE '" + SqlEscape(back.ETypeID_) + "%' ";
                where_w += " AND D.EtypeId LIKE '" + SqlEscape(back.ETypeID_) + "%'";
            }
            // HasQty is COUNT(*) over the product-and-Vchtype groups of the three branches,
            // wrapped in ISNULL. A product with no matched bill line has 0 and is dropped when
            // NotZreo is 1.
            if (back.NotZreo == 1)
            {
                where_Q = " AND HasQty>0 ";
            }
            string Dtypeid_Str2 = "";
            if (!string.IsNullOrEmpty(back.DTypeID_) && back.DTypeID_ != "00000")
            {
                Dtypeid_Str2 = "   and T.Dtypeid ='" + SqlEscape(back.DTypeID_) + "' ";
            }
            // Each branch rebuilds the same ND union. It left-joins PtypePrice rows of type 'CKCB'
            // on product and branch, where a line whose branch id starts with '00001' is matched
            // to the price row with an empty branch id. Cost is Qty*Price when {3} ReferencePrice
            // is 'ReferenceCostPrice', otherwise the stored cost. The branches then split lines by
            // sign and flag: Qty<0 with IfSupply=0 feeds Qty, Qty<0 with IfSupply=1 feeds
            // SupplyQty, and Qty>0 feeds TQty. Each branch groups by product and Vchtype.
            string sql = string.Format(@"SELECT * FROM (
                                            SELECT P.TypeID PTypeID_,P.ParID ParID,P.SonNum Sonnum,P.UserCode PTypeCode,P.FullName PTypeName,P.Unit1 Unit,
                                                    SUM(CAST(ISNULL(Qty,0) AS DECIMAL(28, 8))) - SUM(CAST(ISNULL(Tqty,0) AS DECIMAL(28, 8))) - SUM(CAST(ISNULL(SB.Bqty,0) AS DECIMAL(28, 8))) + SUM(CAST(ISNULL(SupplyQty,0) AS DECIMAL(28, 8))) Qty, 
                                                    SUM(CAST(ISNULL(SaleMoney,0) AS DECIMAL(28, 8))) Total,
                                                    SUM(CAST(ISNULL(CostTotal,0) AS DECIMAL(28, 8))) AS CostTotal,SUM(ISNULL(HasQty,0)) HasQty,
                                                    CAST(SUM(CAST(ISNULL(SaleMoney,0) AS DECIMAL(28, 8))) / NULLIF(SUM(CAST(ISNULL(qty,0) AS DECIMAL(28, 8))) - SUM(CAST(ISNULL(Tqty,0) AS DECIMAL(28, 8))) - SUM(CAST(ISNULL(Bqty,0) AS DECIMAL(28, 8))) + SUM(CAST(ISNULL(SupplyQty,0) AS DECIMAL(28, 8))), 0) AS DECIMAL(28, 8)) AS price,
                                                    CAST(CAST((CASE WHEN SUM(Total) = 0.00 THEN 0.00 ELSE(SUM(Total) - SUM(BargainTotal)) / SUM(Total)  END * 100) AS NUMERIC(24, 2)) AS VARCHAR(30)) + '%' AS RLrate,
                                                    CAST(SUM(CAST(SaleMoney AS DECIMAL(28,8))) -SUM(CAST(CostTotal AS DECIMAL(28,8)))  AS DECIMAL(28,8)) MTotal
                                            FROM PType P
                                            {0} 
                                            LEFT JOIN (
	                                            SELECT C.PtypeId typeid,COUNT(*) HasQty,SUM(ISNULL(-C.Qty,0)) Qty,SUM(ISNULL(-C.STotal,0)) STotal,SUM(ISNULL(C.TQty,0)) TQty,SUM(ISNULL(C.TTotal,0)) TTotal,
			                                            SUM(ISNULL(-C.SaleMoney,0)) SaleMoney,SUM(ISNULL(-C.TaxTotal,0)) TaxTotal,SUM(ISNULL(-C.Total,0)) Total,SUM(ISNULL(-C.BargainTotal,0)) BargainTotal,
			                                            SUM(ISNULL(-C.CostTotal,0)) CostTotal,SUM(ISNULL(C.BQty,0)) BQty,SUM(ISNULL(C.BTotal,0)) BTotal,SUM(ISNULL(-C.SupplyQty,0)) SupplyQty
	                                            FROM (		
		                                            --销售数量(不包括补货) 		
		                                            SELECT T.PtypeId,SUM(ISNULL(T.Qty, 0)) Qty,SUM(ISNULL(T.STotal, 0)) STotal,0 TQty, 0 TTotal, 0 BQty, 0 BTotal, 0 SupplyQty,SUM(ISNULL(T.CostTotal, 0)) CostTotal, 
			                                            SUM(ISNULL(T.SaleMoney, 0)) SaleMoney,SUM(ISNULL(T.TaxTotal, 0)) TaxTotal,SUM(ISNULL(T.Total, 0)) Total, SUM(ISNULL(T.BargainTotal, 0)) BargainTotal		
		                                            FROM( 
			                                            SELECT ND.BtypeId,ND.EtypeId,ND.KtypeId,ND.Dtypeid,ND.BranchId,ND.PtypeId,ND.Qty,ND.BargainTotal STotal,ND.Qty TQty,ND.BargainTotal TTotal,0 BQty,0 BTotal,
					                                            ND.Qty SupplyQty,CASE WHEN '{3}'='ReferenceCostPrice' THEN ISNULL(ND.Qty,0)*ISNULL(PP.Price,0) ELSE ND.CostTotal END CostTotal,
					                                            ND.BargainTotal SaleMoney,ND.TaxTotal,ND.Total,ND.BargainTotal,ND.IfSupply,ND.Vchtype 
			                                            FROM (
				                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
						                                            DD.Qty,DD.BargainTotal,DD.CostTotal,DD.TaxTotal,DD.Total,D.Retailprice 
				                                            FROM dbo.SaleBillData D
				                                            LEFT JOIN SaleBillDataDetail DD ON DD.DlyOrder = D.DlyOrder
				                                            WHERE D.BillType='2' AND D.Draft='2' AND D.RedOld='F' {1}  --代表时间部门条件 AND D.Date BETWEEN '' AND ''
				                                            UNION ALL
				                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
						                                            DD.Qty,DD.BargainTotal,
						                                            CAST(CASE WHEN CSBD.CostPrice IS NULL THEN ICSBD.CostPrice ELSE CSBD.costprice END  AS NUMERIC(24,10))*CAST(DD.Qty AS NUMERIC(24,10)) AS CostTotal,
						                                            DD.TaxTotal,DD.Total,D.Retailprice
				                                            FROM CommStockBillData D
				                                            LEFT JOIN CommStockBillData CSBD ON D.OrdDlyorder=CSBD.DlyOrder and D.OrdVchcode=CSBD.vchcode  
				                                            LEFT JOIN dbo.IniCommStockBillData ICSBD ON D.OrdDlyorder=ICSBD.DlyOrder and D.OrdVchcode=ICSBD.vchcode
				                                            LEFT JOIN CommStockBillDataDetail DD ON D.DlyOrder=DD.DlyOrder 
				                                            WHERE D.BillType='2' AND D.Draft='2' AND D.RedOld='F' AND D.Vchtype='172' {1} --代表时间部门条件 AND D.Date BETWEEN '' AND ''
				                                            UNION ALL
				                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
						                                            DD.Qty,DD.BargainTotal,DD.CostTotal,DD.TaxTotal,DD.Total,D.Retailprice 
				                                            FROM Sendbilldata D
				                                            LEFT JOIN SendbilldataDetail DD ON DD.DlyOrder = D.DlyOrder
				                                            WHERE D.BillType='2' AND D.Draft='2' AND D.Vchtype IN('222', '224','232','234') AND D.RedOld='F' {1} --代表时间部门条件
				                                            UNION ALL
				                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
						                                            DD.Qty,DD.BargainTotal,DD.CostTotal,DD.TaxTotal,DD.Total,D.Retailprice
				                                            FROM Retailbilldata D
				                                            LEFT JOIN RetailBillDataDetail DD ON DD.DlyOrder = D.DlyOrder
				                                            WHERE D.BillType='2' AND D.Draft='2' AND D.RedOld='F' {1} --代表时间部门条件
			                                            ) ND
			                                            LEFT JOIN ( SELECT ptypeid,price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON ND.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(ND.branchid,5)='00001' THEN '' ELSE ND.branchid END) 
			                                            ) T
			                                            {6}
			                                            WHERE T.Qty<0 AND T.IfSupply=0  {5} {7} {8} {10} {11}
			                                            GROUP BY T.PtypeId, T.Vchtype
			                                            UNION ALL
			                                            -- 补货数量
			                                            SELECT T.PtypeId,0 Qty,0 STotal,0 TQty, 0 TTotal, 0 BQty, 0 BTotal, SUM(ISNULL(T.SupplyQty, 0)) SupplyQty,SUM(ISNULL(T.CostTotal, 0)) CostTotal, 
			                                            SUM(ISNULL(T.SaleMoney, 0)) SaleMoney,SUM(ISNULL(T.TaxTotal, 0)) TaxTotal,SUM(ISNULL(T.Total, 0)) Total, SUM(ISNULL(T.BargainTotal, 0)) BargainTotal
			                                            FROM (
				                                            SELECT ND.BtypeId,ND.EtypeId,ND.KtypeId,ND.Dtypeid,ND.BranchId,ND.PtypeId,ND.Qty,ND.BargainTotal STotal,ND.Qty TQty,ND.BargainTotal TTotal,0 BQty,0 BTotal,
						                                            ND.Qty SupplyQty,CASE WHEN '{3}'='ReferenceCostPrice' THEN ISNULL(ND.Qty,0)*ISNULL(PP.Price,0) ELSE ND.CostTotal END CostTotal,
						                                            ND.BargainTotal SaleMoney,ND.TaxTotal,ND.Total,ND.BargainTotal,ND.IfSupply,ND.Vchtype 
				                                            FROM (
					                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
							                                            DD.Qty,DD.BargainTotal,DD.CostTotal,DD.TaxTotal,DD.Total,D.Retailprice 
					                                            FROM dbo.SaleBillData D
					                                            LEFT JOIN SaleBillDataDetail DD ON DD.DlyOrder = D.DlyOrder
					                                            WHERE D.BillType='2' AND D.Draft='2' AND D.RedOld='F' {1} --代表时间部门条件 
					                                            UNION ALL
					                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
							                                            DD.Qty,DD.BargainTotal,
							                                            CAST(CASE WHEN CSBD.CostPrice IS NULL THEN ICSBD.CostPrice ELSE CSBD.costprice END  AS NUMERIC(24,10))*CAST(DD.Qty AS NUMERIC(24,10)) AS CostTotal,
							                                            DD.TaxTotal,DD.Total,D.Retailprice
					                                            FROM CommStockBillData D
					                                            LEFT JOIN CommStockBillData CSBD ON D.OrdDlyorder=CSBD.DlyOrder and D.OrdVchcode=CSBD.vchcode  
					                                            LEFT JOIN dbo.IniCommStockBillData ICSBD ON D.OrdDlyorder=ICSBD.DlyOrder and D.OrdVchcode=ICSBD.vchcode
					                                            LEFT JOIN CommStockBillDataDetail DD ON D.DlyOrder=DD.DlyOrder 
					                                            WHERE D.BillType='2' AND D.Draft='2' AND D.RedOld='F' AND D.Vchtype='172' {1} --代表时间部门条件 
					                                            UNION ALL
					                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
							                                            DD.Qty,DD.BargainTotal,DD.CostTotal,DD.TaxTotal,DD.Total,D.Retailprice 
					                                            FROM Sendbilldata D
					                                            LEFT JOIN SendbilldataDetail DD ON DD.DlyOrder = D.DlyOrder
					                                            WHERE D.BillType='2' AND D.Draft='2' AND D.Vchtype IN('222', '224','232','234') AND D.RedOld='F' {1} --代表时间部门条件
					                                            UNION ALL
					                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
							                                            DD.Qty,DD.BargainTotal,DD.CostTotal,DD.TaxTotal,DD.Total,D.Retailprice
					                                            FROM Retailbilldata D
					                                            LEFT JOIN RetailBillDataDetail DD ON DD.DlyOrder = D.DlyOrder
					                                            WHERE D.BillType='2' AND D.Draft='2' AND D.RedOld='F' {1} --代表时间部门条件
				                                            ) ND
				                                            LEFT JOIN ( SELECT ptypeid,price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON ND.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(ND.branchid,5)='00001' THEN '' ELSE ND.branchid END) 
				                                            ) T
				                                            {6}
			                                            WHERE  T.Qty< 0 AND T.IfSupply = 1  {5} {7} {8} {10} {11}
			                                            GROUP BY  T.PtypeId,T.Vchtype
			                                            UNION ALL
			                                            --退货数量
			                                            SELECT T.PtypeId,0 Qty,0 STotal,SUM(ISNULL(T.TQty, 0)) TQty, SUM(ISNULL(T.TTotal, 0)) TTotal, 0 BQty, 0 BTotal, 0 SupplyQty,SUM(ISNULL(T.CostTotal, 0)) CostTotal, 
			                                            SUM(ISNULL(T.SaleMoney, 0)) SaleMoney,SUM(ISNULL(T.TaxTotal, 0)) TaxTotal,SUM(ISNULL(T.Total, 0)) Total, SUM(ISNULL(T.BargainTotal, 0)) BargainTotal
			                                            FROM (
				                                            SELECT ND.BtypeId,ND.EtypeId,ND.KtypeId,ND.Dtypeid,ND.BranchId,ND.PtypeId,ND.Qty,ND.BargainTotal STotal,ND.Qty TQty,ND.BargainTotal TTotal,0 BQty,0 BTotal,
						                                            ND.Qty SupplyQty,CASE WHEN '{3}'='ReferenceCostPrice' THEN ISNULL(ND.Qty,0)*ISNULL(PP.Price,0) ELSE ND.CostTotal END CostTotal,
						                                            ND.BargainTotal SaleMoney,ND.TaxTotal,ND.Total,ND.BargainTotal,ND.IfSupply,ND.Vchtype 
				                                            FROM (
					                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
							                                            DD.Qty,DD.BargainTotal,DD.CostTotal,DD.TaxTotal,DD.Total,D.Retailprice 
					                                            FROM dbo.SaleBillData D
					                                            LEFT JOIN SaleBillDataDetail DD ON DD.DlyOrder = D.DlyOrder
					                                            WHERE D.BillType='2' AND D.Draft='2' AND D.RedOld='F' {1} --代表时间部门条件
					                                            UNION ALL
					                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
							                                            DD.Qty,DD.BargainTotal,
							                                            CAST(CASE WHEN CSBD.CostPrice IS NULL THEN ICSBD.CostPrice ELSE CSBD.costprice END  AS NUMERIC(24,10))*CAST(DD.Qty AS NUMERIC(24,10)) AS CostTotal,
							                                            DD.TaxTotal,DD.Total,D.Retailprice
					                                            FROM CommStockBillData D
					                                            LEFT JOIN CommStockBillData CSBD ON D.OrdDlyorder=CSBD.DlyOrder and D.OrdVchcode=CSBD.vchcode  
					                                            LEFT JOIN dbo.IniCommStockBillData ICSBD ON D.OrdDlyorder=ICSBD.DlyOrder and D.OrdVchcode=ICSBD.vchcode
					                                            LEFT JOIN CommStockBillDataDetail DD ON D.DlyOrder=DD.DlyOrder 
					                                            WHERE D.BillType='2' AND D.Draft='2' AND D.RedOld='F' AND D.Vchtype='172' {1} --代表时间部门条件
					                                            UNION ALL
					                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
							                                            DD.Qty,DD.BargainTotal,DD.CostTotal,DD.TaxTotal,DD.Total,D.Retailprice 
					                                            FROM Sendbilldata D
					                                            LEFT JOIN SendbilldataDetail DD ON DD.DlyOrder = D.DlyOrder
					                                            WHERE D.BillType='2' AND D.Draft='2' AND D.Vchtype IN('222', '224','232','234') AND D.RedOld='F' {1} --代表时间部门条件
					                                            UNION ALL
					                                            SELECT D.Vchcode,D.BtypeId,D.EtypeId,D.KtypeId,D.Dtypeid,D.BranchId,D.PtypeId,D.Vchtype,D.IfSupply,
							                                            DD.Qty,DD.BargainTotal,DD.CostTotal,DD.TaxTotal,DD.Total,D.Retailprice
					                                            FROM Retailbilldata D
					                                            LEFT JOIN RetailBillDataDetail DD ON DD.DlyOrder = D.DlyOrder
					                                            WHERE D.BillType='2' AND D.Draft='2' AND D.RedOld='F' {1} --代表时间部门条件
				                                            ) ND
				                                            LEFT JOIN ( SELECT ptypeid,price,branchid FROM dbo.PtypePrice WHERE PriceTypeId='CKCB' ) PP ON ND.ptypeid=PP.ptypeid AND PP.branchid=(CASE WHEN LEFT(ND.branchid,5)='00001' THEN '' ELSE ND.branchid END) 
				                                            ) T
				                                            {6}
			                                            WHERE  T.Qty> 0  {5} {7} {8} {10} {11}
			                                            GROUP BY  T.PtypeId,T.Vchtype
	                                            ) C 
	                                            GROUP BY C.PtypeId
                                            ) SB ON SB.typeid = P.TypeID
                                            WHERE P.SonNum='0' AND P.Deleted='0' AND P.StockType!='3'  --母婴版 and p.StockType != '3' 
                                            GROUP BY P.TypeID,P.ParID ,P.Sonnum , P.UserCode ,P.FullName,P.Unit1 ) Z WHERE 1=1 AND Z.PTypeID_ LIKE '{2}%' {4} {9} ", PNum_Str, where_w, SqlEscape(back.PTypeID_), SqlEscape(back.ReferencePrice), where_Q, BTypeID_Str, BNum_Str, ETypeID_Str, Dtypeid_Str2, sortsql, STypeID_Str, KTypeID_Str);

            // The derived table C negates quantities, money and cost, but not TQty, TTotal or
            // BQty, before summing per product. Outer Qty is then sales - returns - BQty +
            // replenishment: lines of -5 (sale), -2 (supply) and 1 (return) give 5 - 1 - 0 + 2 =
            // 6. price divides SaleMoney by that net quantity and becomes NULL when it is 0.
            // RLrate is (Total - BargainTotal) / Total as a two-place percent string, so 200 and
            // 180 give '10.00%'. MTotal is SaleMoney - CostTotal.
            return SQLDBManger.getDbHelper(back.DbName).QueryTable(sql);
        }

        /// <summary>
        /// Returns one row per bill date, BType, product, colour and size, built by concatenating
        /// filters directly into one query.
        /// </summary>
        public override DataTable GetSaleDetailReport(string DbName, string SortID, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum, int NotZreo, string DTypeID)
        {
            // GetUserPower runs before the GetLimitSqlStr calls that are concatenated into the
            // join list below.
            GetUserPower(DbName, UserId);

            string where_ = "";
            // where_ filters the outer alias a, so rows whose summed quantity is zero are dropped
            // after grouping.
            if (NotZreo == 1)
            {
                where_ = " WHERE  a.Qty<>'0' ";
            }

            // Only detail rows whose colour, size, non-deleted product and BType all exist survive
            // the inner joins. Both date ends are inclusive. ETypeID, PTypeID_ and BTypeID_ are
            // prefix LIKEs, so a null or empty value, escaped to '', matches every non-null id.
            // The limit fragments sit among the joins, and the StrConverToWhereLikes fragments
            // follow the WHERE conditions.
            string sql = @"SELECT * FROM (
                                                SELECT CONVERT(varchar(10),A.Date,121) AS BillDate,BT.TypeId AS BTypeID_,BT.UserCode AS BTypeCode,BT.FullName as BTypeName,P.TypeID AS PTypeID_,P.UserCode as PTypeCode,P.FullName as PTypeName, 
                                                        '' Type,  P.Unit1 as Unit, D.ColorID,D.Name Color,E.SizeID,E.Name Size, CAST(SUM(-c.Qty) as decimal(28,8))  as Qty, 
                                                        CASE WHEN SUM(-b.qty) = 0 THEN '0' ELSE CAST(SUM(-B.SaleMoney) / NULLIF(SUM(-B.qty),0) AS DECIMAL(28,8)) END AS Price,
                                                        CAST(SUM(-c.SaleMoney) AS DECIMAL(28,8)) AS Total,-SUM(B.DiscountTotal * C.Qty / NULLIF(B.Qty,0)) + SUM(B.CostTotal * C.Qty / NULLIF(B.Qty,0)) MTotal,
                                                        CAST((-SUM(B.DiscountTotal * C.Qty / NULLIF(B.Qty,0)) + SUM(B.CostTotal * C.Qty / NULLIF(B.Qty,0))) / (NULLIF(SUM(-c.SaleMoney),0)) * 100 AS dec(28,8)) AS MlRate
                                                FROM Dlyndx A 
                                                            INNER JOIN DlyData B ON A.vchcode=B.vchcode
                                                            INNER JOIN DlyDataDetail C ON B.Vchcode =C.Vchcode  AND B.DlyOrder =C.DlyOrder    
                                                            INNER JOIN Color D ON C.ColorID=D.ColorID 
                                                            INNER JOIN Size E ON C.SizeID =E.SizeId 
                                                            INNER JOIN PType P ON B.PTypeID=P.TypeID  AND   P.Deleted='0' 
                                                            INNER JOIN BType BT ON  BT.TypeID=A.BTypeID
                                                            " + GetLimitSqlStr(PNum, "PNum", "P.typeId", UserId) + GetLimitSqlStr(BNum, "BNum", "BT.typeId", UserId) + GetLimitSqlStr(KNum, "KNum", "B.KtypeId", UserId) + GetLimitSqlStr(SNum, "SNum", "B.BranchId", UserId) + @"
                                                WHERE  A.vchtype IN ('11' ,'12','45','24','222','224','100') and A.Redold='F' and A.Draft='2'   
                                                        AND A.Date>= '" + SqlEscape(BeginDate) + "' AND A.Date<='" + SqlEscape(EndDate) + @"' 
                                                        AND A.ETypeID like  '" + SqlEscape(ETypeID) + @"%' 
                                                        AND P.TypeID LIKE '" + SqlEscape(PTypeID_) + @"%'  
                                                        AND BT.TypeID  Like  '" + SqlEscape(BTypeID_) + @"%' 
                                                        " + StrConverToWhereLikes("B.KtypeId", SqlEscape(KTypeID_)) + StrConverToWhereLikes("A.Dtypeid", SqlEscape(DTypeID)) + StrConverToWhereLikes("B.BranchId", SqlEscape(STypeID_)) + @"
                                                GROUP BY  A.Date,BT.TypeId ,BT.UserCode ,BT.FullName ,P.TypeID,P.UserCode,P.FullName, 
                                                        P.Unit1, D.ColorID,D.Name,E.SizeID,E.Name
                                            ) a " + where_ + " ORDER BY BillDate DESC,PTypeID_,ColorID,SizeID ";
            // Price is -SaleMoney / -Qty summed over the DlyData lines, and becomes 0 when that
            // quantity sums to 0. MTotal prorates each line's DiscountTotal and CostTotal by the
            // detail share C.Qty / B.Qty: with B.Qty -10, C.Qty -4, DiscountTotal -500 and
            // CostTotal -300 it is 200 - 120 = 80. MlRate is MTotal over the detail's sale money
            // times 100, and is NULL when that money is 0. BillDate uses style 121, yyyy-mm-dd, so
            // the descending text sort is also newest first.
            return SQLDBManger.getDbHelper(DbName).QueryTable(sql);
        }

        /// <summary>
        /// Doubles every single quote so a value stays inside the quoted SQL literal it is placed
        /// in: ab'c becomes ab''c, which SQL Server reads back as ab'c. A null value becomes an
        /// empty string, which turns a prefix LIKE into a match on any non-null id.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
