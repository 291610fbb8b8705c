/*
 * Runs the mobile app's report and lookup queries against the SQL Server database picked by name
 * through SQLDBManger.getDbHelper. Most report methods first call GetUserPower, which fills the
 * shared rights fields PNum, BNum, KNum, ANum, SNum and ENum. Wherever a flag is not "1", the
 * method adds an INNER JOIN to the matching Belrator rights table so only rows granted to the
 * login remain. The SQL is built either by splicing values through EscapeSqlLiteral or by binding
 * SqlParameters. Paged reports fetch 50 rows a page through Sql_table, starting at the caller's
 * CountNub. A separate unpaged query fills the ref table or string with totals or detail.
 */
using Model;
using Model.JsonClass;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;

namespace DBUtility.PhoneInterface
{
    internal partial class FZNetII66 : BasePhoneInterface
    {
        #region 获取进销存表--按商品分析
        /// <summary>
        /// 获取进销存表--按商品分析
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable GetStockSalePTypeDistrReport(GetStockSalePTypeDistrReport json, ref DataTable dtBody)
        {
            // Fills the shared rights fields for this login. The BNum and KNum checks below read
            // those fields, so this call must run before they are tested.
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            DBUtility.DbHelperSQL dbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);
            StringBuilder orderByWhere = new StringBuilder("");
            // SortID "1" to "4" picks an ORDER BY on the aggregated qty or Total columns,
            // descending for "1" and "3". Any other value leaves the clause empty, so rows come
            // back in whatever order the database returns them.
            switch (json.SortID)
            {
                //销售数量从高到低
                case "1":
                    orderByWhere.Append(" order by qty DESC");
                    break;
                //销售数量从低到高
                case "2":
                    orderByWhere.Append(" order by qty ");
                    break;
                //销售金额从高到低
                case "3":
                    orderByWhere.Append(" order by Total DESC");
                    break;
                //销售金额从低到高
                case "4":
                    orderByWhere.Append(" order by Total ");
                    break;
            }
            // For each rights flag that is not "1", an INNER JOIN keeps only DlyData rows whose
            // BtypeId or KtypeId is granted to this login. The same fragment is reused in the
            // color/size query, so both result sets are limited to the same rows.
            StringBuilder skuRight = new StringBuilder("");
            if (BNum!="1")
            {
                skuRight.Append(" INNER JOIN Belrator_BRight wb ON wb.RightID=dl.BtypeId AND wb.Etypeid='" + EscapeSqlLiteral(json.LoginID) + "' ");
            }
            if (KNum != "1")
            {
                skuRight.Append(" INNER JOIN Belrator_kRight wk ON wk.RightID=dl.KtypeId AND wk.Etypeid='" + EscapeSqlLiteral(json.LoginID) + "' ");
            }
            // Sums sales per product and warehouse with quantities and totals negated. For
            // example, lines with Qty -3 and -2 and Tax_Total -60 and -40 give Qty 5, Total 100
            // and price 20. A zero quantity gives price 0 instead of dividing by zero. KTypeID_
            // and STypeID_ are placed unescaped right after their column names, so each must carry
            // the whole comparison.
            var strSQL = string.Format(@"
                        SELECT saleData.PTypeID,saleData.KTypeID,s.UserCode KTypeCode,s.FullName KTypeName,p.UserCode PTypeCode,p.FullName PTypeName,saleData.qty,saleData.price,saleData.total from 
                            (  
                                SELECT  dl.PtypeId,dl.KtypeId ,
                                        SUM(-dl.[Qty]) AS [Qty],
                                        CASE WHEN SUM(-dl.[Qty]) = '0' THEN '0' ELSE CAST(SUM(-dl.[Tax_Total]) / SUM(-dl.[Qty]) AS DECIMAL(18,8)) END price,
                                        SUM(-dl.[Tax_Total]) AS [Total]
                                FROM    DlyData dl {5}
                                    WHERE dl.vchtype in('11','12','45','24','222','224','100')  
                                        AND dl.PtypeId = '{0}'
                                        AND dl.[date] >= '{1}'
                                        AND dl.[date] <= '{2}' 
                                        AND dl.KtypeID {3}
                                        AND dl.Redold = 'F'
                                        AND dl.Draft = '2'
                                        AND dl.BranchID {4}
                                GROUP BY dl.PtypeId,dl.KtypeId
                          ) saleData 
                          LEFT JOIN Stock s on saleData.KtypeId=s.typeid  
                          LEFT JOIN Ptype p on saleData.PtypeId=p.typeid {6}", EscapeSqlLiteral(json.PTypeID_), EscapeSqlLiteral(json.BeginDate), EscapeSqlLiteral(json.EndDate), json.KTypeID_, json.STypeID_, skuRight.ToString(), orderByWhere.ToString());

            // Sql_table receives paging settings: start at json.CountNub, with 50 rows per page.
            Dictionary<string, object> param = new Dictionary<string, object>()
            {
                {"isNeedPaging",true},
                {"startIndex",json.CountNub},
                {"pageLength",50}
            };
            var dt = dbHelper.Sql_table(strSQL, param);

            // Builds the IN list of warehouse IDs on this page. The seed "''," is followed by each
            // escaped ID, so rows K1 and K2 give "'','K1','K2',", which the trim turns into
            // "'','K1','K2'". With no rows the list is "''", so the IN clause is never empty.
            string skustr = "'',";
            foreach (DataRow item in dt.Rows)
            {
                skustr += "'" + EscapeSqlLiteral(item["KTypeID"].ToString()) + "',";
            }
            skustr = skustr.Substring(0, skustr.LastIndexOf(","));
            // Breaks the same sales down by warehouse, color and size by joining DlyDataDetail on
            // Vchcode and DlyOrder. Only warehouses listed on the current summary page are
            // included.
            var strsql1 = string.Format(@"
                        SELECT detalied.KtypeId,detalied.ColorID,detalied.SizeID,detalied.qty,s.Name SizeName,c.Name ColorName From
                               (
                                    SELECT dl.KtypeId,dd.ColorID,dd.SizeID,SUM(-dd.Qty) qty FROM 
	                                    DlyData dl 
	                                    INNER JOIN DlyDataDetail dd ON dd.Vchcode=dl.Vchcode AND dd.DlyOrder=dl.DlyOrder
                                        {5}
                                    WHERE dl.vchtype IN ( 11, 12, 24, 45, 100, 222, 224 )
                                                    AND dl.PtypeId = '{0}'
                                                    AND dl.[date] >= '{1}'
                                                    AND dl.[date] <= '{2}' 
                                                    AND dl.KtypeID in ({3})
                                                    AND dl.Redold = 'F'
                                                    AND dl.Draft = '2'
                                                    AND dl.BranchID {4}
                                    GROUP BY dl.KtypeId,dd.ColorID,dd.SizeID
                               ) detalied 
                              LEFT JOIN dbo.Color c ON detalied.ColorID=c.ColorID
                              LEFT JOIN dbo.Size s ON  detalied.SizeID=s.SizeId", EscapeSqlLiteral(json.PTypeID_), EscapeSqlLiteral(json.BeginDate), EscapeSqlLiteral(json.EndDate), skustr, json.STypeID_, skuRight.ToString());
            // Runs without paging, so every color/size row for the page's warehouses goes out
            // through dtBody while the method returns the paged summary.
            dtBody = dbHelper.Query(strsql1).Tables[0];
            return dt;
        }
        #endregion
        #region 成本费用分摊统计---按机构分摊
        /// <summary>
        /// 成本费用分摊统计---按机构分摊
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable GetCostBranchReport(GetCostBranchReport json, ref DataTable dtSum)
        {
            // Two-argument overload. ANum below is read as the field holds it after this call.
            GetUserPower(json.DbName, json.LoginID);
            DBUtility.DbHelperSQL dbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);
            string strWhere = "";
            // NotZero "1" adds moneys.total<>0 to the outer WHERE. Branches with no matching bills
            // join a NULL total and fail that test, so they drop out. Without the filter they
            // appear with total 0 through ISNULL.
            if (json.NotZero == "1")
            {
                strWhere = " and moneys.total<>0";
            }
            string expensesWhere = "";
            // A non-"1" ANum joins Belrator_ARight so only account types granted to the login are
            // counted. Only the first UNION branch carries this join.
            if (ANum != "1")
            {
                expensesWhere = " INNER JOIN Belrator_ARight T ON  T.RightID = b.atypeid  AND t.etypeid = '" + EscapeSqlLiteral(json.LoginID) + "'";
            }

            // The StrConverToWhereLikes fragments are spliced as returned. The b.BranchId filter
            // feeds only the sum query; the main query filters on br.BranchId in its outer WHERE.
            // The employee filter goes inside both UNION branches of both queries.
            string branchWhere = StrConverToWhereLikes("b.BranchId", json.STypeID_);
            string loginEtypeIDWhere = StrConverToWhereLikes("b.EtypeId", json.ETypeID_);

            // Starts from every Branch row with Sonnum 0 and LEFT JOINs bill amounts, giving one
            // row per such branch. The first UNION branch takes atypeid values beginning '00004',
            // except the two excluded prefixes. The second takes the three listed atypeid values.
            // Totals for '0000200004' are negated. Both branches skip vchtype 125 rows with an
            // empty xtypeid, and rows whose vchcode is the dlyvchcode of an unreversed vchtype 35
            // MoneyBill.
            var strSQL = string.Format(@"  
                SELECT br.BranchID STypeID,br.FullName STypeName,br.UserCode STypeCode,SUM(CAST(ISNULL(moneys.total,0) AS DECIMAL(18,8))) total
                FROM  Branch  br  LEFT JOIN
                   (       
                        SELECT CASE WHEN b.atypeid = '0000200004' THEN -b.Total ELSE b.Total END AS total,BranchId 
                                FROM MoneyBillA  b {5}
                        WHERE   b.vchtype IN ( 35, 36, 125,4,66 ) 
                                AND b.date >= '{3}'
                                AND b.date <= '{4}'
                                AND LEFT(b.atypeid, 5) = '00004'
                                AND b.atypeid NOT LIKE '0000400001%'
                                AND b.atypeid NOT LIKE '0000400002%'
                                AND ( b.vchtype <> 125 OR ( b.vchtype = 125  AND b.xtypeid <> '' ) )
                                AND b.draft = 2
                                AND NOT EXISTS ( SELECT 1 FROM   MoneyBill d WHERE  dlyvchcode = b.vchcode AND vchtype = 35 AND redold = 'F' )
                                {1}
                      UNION ALL
                                SELECT CASE WHEN b.atypeid = '0000200004' THEN -b.Total ELSE b.Total END AS total,BranchId 
                                        FROM MoneyBillA b
                                WHERE   b.vchtype IN ( 35, 36, 125 ,4,66) 
                                        AND b.date >= '{3}'
                                        AND b.date <= '{4}'
                                        AND ( b.atypeid = '000010188800002' OR b.atypeid = '000010188800003' OR b.atypeid = '0000200004' )
                                        AND ( b.vchtype <> 125 OR ( b.vchtype = 125  AND b.xtypeid <> '' ) )
                                        AND b.draft = 2
                                        AND NOT EXISTS ( SELECT 1 FROM   MoneyBill d WHERE  dlyvchcode = b.vchcode AND vchtype = 35 AND redold = 'F' )
                                        {1}
                ) moneys ON br.BranchID=moneys.BranchId
                WHERE  br.Sonnum=0  {0}  {2}
                GROUP BY br.BranchID,br.FullName,br.UserCode",
                StrConverToWhereLikes("br.BranchId", json.STypeID_), loginEtypeIDWhere, strWhere, EscapeSqlLiteral(json.BeginDate), EscapeSqlLiteral(json.EndDate), expensesWhere);

            // Applies the same two-branch selection and sums it into a single SumTotal row,
            // without the NotZero filter. Zero rows add nothing, so the figure equals the sum of
            // the per-branch totals. ISNULL yields 0 when nothing matches.
            var sumSQL = string.Format(@"  
                SELECT  CAST(ISNULL(SUM(total),0) AS DECIMAL(18,8)) SumTotal
                FROM  
                   (       
                        SELECT CASE WHEN b.atypeid = '0000200004' THEN -b.Total ELSE b.Total END AS total,BranchId 
                             FROM MoneyBillA b  {4}
                        WHERE   b.vchtype IN ( 35, 36, 125,4,66 ) 
                                AND b.date >= '{2}'
                                AND b.date <= '{3}'
                                AND LEFT(b.atypeid, 5) = '00004'
                                AND b.atypeid NOT LIKE '0000400001%'
                                AND b.atypeid NOT LIKE '0000400002%'
                                AND ( b.vchtype <> 125 OR ( b.vchtype = 125  AND b.xtypeid <> '' ) )
                                AND b.draft = 2
                                AND NOT EXISTS ( SELECT 1 FROM   MoneyBill d WHERE  dlyvchcode = b.vchcode AND vchtype = 35 AND redold = 'F' )
                                 {0}    {1}
                  UNION ALL
                        SELECT CASE WHEN b.atypeid = '0000200004' THEN -b.Total ELSE b.Total END AS total,BranchId 
                             FROM MoneyBillA b
                        WHERE   b.vchtype IN ( 35, 36, 125 ,4,66) 
                                AND b.date >= '{2}'
                                AND b.date <= '{3}'
                                AND ( b.atypeid = '000010188800002' OR b.atypeid = '000010188800003' OR b.atypeid = '0000200004' )
                                AND ( b.vchtype <> 125 OR ( b.vchtype = 125  AND b.xtypeid <> '' ) )
                                AND b.draft = 2
                                AND NOT EXISTS ( SELECT 1 FROM   MoneyBill d WHERE  dlyvchcode = b.vchcode AND vchtype = 35 AND redold = 'F' )
                                 {0}  {1}
                 ) moneys ", branchWhere, loginEtypeIDWhere, EscapeSqlLiteral(json.BeginDate), EscapeSqlLiteral(json.EndDate), expensesWhere);
            // The unpaged grand total goes into dtSum before the paged per-branch query runs.
            dtSum = dbHelper.Query(sumSQL).Tables[0];
            Dictionary<string, object> param = new Dictionary<string, object>()
            {
                {"isNeedPaging",true},
                {"startIndex",json.CountNub},
                {"pageLength",50}
            };
            return dbHelper.Sql_table(strSQL, param);
        }

        #endregion
        #region 成本费用分摊统计---按费用科目分摊
        /// <summary>
        /// 成本费用分摊统计---按费用科目分摊
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable GetCostATypeReport(GetCostATypeReport json)
        {
            // Fills the rights fields; ANum decides the expense-rights join below.
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            // Dates and the login ID are bound as SqlParameters here rather than escaped into
            // literals; a null becomes an empty string.
            List<SqlParameter> paraList = new List<SqlParameter>()
            {
                new SqlParameter("@beginDate", SqlDbType.VarChar){ Value=json.BeginDate ?? ""},
                new SqlParameter("@endDate",SqlDbType.VarChar){Value=json.EndDate ?? ""}
            };
            string expensesWhere = "";
            if (ANum != "1")
            {
                // @loginID is added only together with the join, because only the join text refers
                // to it.
                expensesWhere = " INNER JOIN Belrator_ARight T ON  T.RightID = b.atypeid  AND t.etypeid = @loginID";
                paraList.Add(new SqlParameter("@loginID", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
            }
            string strWhere = "";
            if (strWhere == "1")
            {
                strWhere = " and b.total<>0";
            }

            string branchWhere = StrConverToWhereLikes("b.BranchId", json.STypeID_);
            string loginEtypeIDWhere = StrConverToWhereLikes("b.EtypeId", json.ETypeID_);

            // Joins each bill line to the Expenses row with the same branchid and with typeid
            // equal to the bill's xtypeid. Totals are then grouped per AtypeId, FullName, UserCode
            // and Rec and ordered by Rec. The selection rules match the branch report, and the
            // rights join again sits only in the first UNION branch.
            var strSQL = string.Format(@"  
                SELECT SUM(CAST(ISNULL(moneys.total,0) AS DECIMAL(18,8))) Total,AtypeId ATypeID,FullName ATypeName,UserCode ATypeCode
                FROM   
                   (       
                                SELECT  a.Rec,CASE WHEN b.atypeid = '0000200004' THEN -b.Total ELSE b.Total END AS total,a.AtypeId,a.FullName,a.UserCode  
                                        FROM 
                                                Expenses a INNER JOIN MoneyBillA  b  ON A.branchid = b.branchid AND A.typeid = b.xtypeid  {2}
                                WHERE   b.vchtype IN ( 35, 36, 125 ,4,66) 
                                        AND b.date >= @beginDate
                                        AND b.date <= @endDate
                                        AND LEFT(b.atypeid, 5) = '00004'
                                        AND b.atypeid NOT LIKE '0000400001%'
                                        AND b.atypeid NOT LIKE '0000400002%'
                                        AND ( b.vchtype <> 125 OR ( b.vchtype = 125  AND b.xtypeid <> '' ) )
                                        AND b.draft = 2
                                        AND NOT EXISTS ( SELECT 1 FROM   MoneyBill d WHERE  dlyvchcode = b.vchcode AND vchtype = 35 AND redold = 'F' )
                                        {0}  {1}  {3}
                      UNION ALL
                                SELECT a.Rec,CASE WHEN b.atypeid = '0000200004' THEN -b.Total ELSE b.Total END AS total,a.AtypeId,a.FullName,a.UserCode 
                                        FROM  Expenses a INNER JOIN MoneyBillA  b  ON A.branchid = b.branchid AND A.typeid = b.xtypeid
                                WHERE   b.vchtype IN ( 35, 36, 125,4,66 ) 
                                        AND b.date >= @beginDate
                                        AND b.date <= @endDate
                                        AND ( b.atypeid = '000010188800002'
                                                   OR b.atypeid = '000010188800003'
                                                  OR b.atypeid = '0000200004'
                                            )
                                        AND ( b.vchtype <> 125 OR ( b.vchtype = 125  AND b.xtypeid <> '' ) )
                                        AND b.draft = 2
                                        AND NOT EXISTS ( SELECT 1 FROM   MoneyBill d WHERE  dlyvchcode = b.vchcode AND vchtype = 35 AND redold = 'F' )
                                        {0}  {1}  {3}
                ) moneys 
                GROUP BY AtypeId,FullName,UserCode,Rec order by Rec  ", branchWhere, loginEtypeIDWhere, expensesWhere, strWhere);
            // Returns every row unpaged, unlike the other report methods here.
            var dt = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName).Query(strSQL, paraList: paraList.ToArray()).Tables[0];
            return dt;
        }
        #endregion    
        #region 门店商品历史销售分析
        /// <summary>
        /// 门店商品历史销售分析
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable PTypeHistorySaleReportData(GetPTypeHistorySaleReport json, ref DataTable sumdt)
        {
            // Fills the rights fields; PNum and BNum decide the joins below.
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            DBUtility.DbHelperSQL dbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);
            // PNum adds a product-rights join on b.PtypeId, and BNum adds a unit-rights join on
            // A.BtypeId. Both may apply at once.
            string rightJoin = "";
            if (PNum != "1")
            {
                rightJoin = rightJoin + " INNER JOIN Belrator_PRight wp ON wp.RightID=b.PtypeId AND wp.Etypeid='" + EscapeSqlLiteral(json.LoginID) + "' ";
            }
            if (BNum != "1")
            {
                rightJoin = rightJoin + " INNER JOIN Belrator_BRight wb ON wb.RightID=A.BtypeId AND wb.Etypeid='" + EscapeSqlLiteral(json.LoginID) + "' ";
            }
            // This FROM/WHERE fragment joins Dlyndx headers to DlyData lines by vchcode. It is
            // shared by the total query and the detail query, so the totals cover exactly the rows
            // spread across all pages. STypeID_ follows A.BranchID unescaped and must hold the
            // whole comparison; BTypeID_ is compared as an escaped literal.
            var wherestr = string.Format(@" 
                                                                      FROM   Dlyndx A 
		                                                                    INNER JOIN  DlyData B  ON   A.vchcode = B.vchcode 
                                                                            {4}
                                                                      WHERE A.vchtype IN ('11','12','45','24','222','224','100') 
                                                                            AND A.Redold = 'F'
                                                                            AND A.Draft = '2'
                                                                            AND A.Date >= '{0}'
                                                                            AND A.Date <= '{1}'
                                                                            AND A.BranchID {2}
                                                                            AND A.BtypeId='{3}'
                                                                     ", EscapeSqlLiteral(json.BeginDate), EscapeSqlLiteral(json.EndDate), json.STypeID_, EscapeSqlLiteral(json.BTypeID_), rightJoin);
            //计算总计数量和总金额
            var sumSql = string.Format(@"SELECT   CAST(ISNULL(SUM(-b.Qty),0) as DECIMAL(18,8)) SumQty,CAST(ISNULL(SUM(-B.Tax_total),0) as DECIMAL(18,8)) SumTotal  {0}  ", wherestr);

            string selectSql = "";
            // SumType "1" groups per product and returns an empty BillDate. Any other value groups
            // per product and bill date, newest date first, so a product sold on three days gives
            // three rows. Price is -SUM(Tax_total)/SUM(-Qty): Tax_total -90 and Qty -3 give 30,
            // and zero quantity gives 0.
            if (json.SumType == "1")
            {
                selectSql = string.Format(@" 
                                    SELECT p.TypeID PTypeID,p.FullName PTypeName,p.UserCode PTypeCode,detaile.Qty,'' BillDate,detaile.Price,detaile.Total,p.RetailPrice
                                                FROM
                                                    (
                                                        SELECT  b.PTypeID,SUM(-b.Qty) Qty,SUM(-B.Tax_total) Total,
                                                            CASE WHEN SUM(-b.Qty) = 0 THEN 0 ELSE - SUM(Tax_total) / SUM(-b.Qty) END price
                                                        {0} GROUP BY b.PtypeId
                                                   ) detaile
                                                     INNER JOIN Ptype p ON p.TypeID=detaile.PTypeID order by p.TypeID asc", wherestr);
            }
            else
            {
                selectSql = string.Format(@" 
                                    SELECT p.TypeID PTypeID,p.FullName PTypeName,p.UserCode PTypeCode,detaile.Qty,detaile.Date BillDate,detaile.Price,detaile.Total,p.RetailPrice
                                                FROM
                                                    (
                                                        SELECT   A.date, b.PTypeID,SUM(-b.Qty) Qty,SUM(-B.Tax_total) Total,
                                                            CASE WHEN SUM(-b.Qty) = 0 THEN 0 ELSE - SUM(Tax_total) / SUM(-b.Qty) END price
                                                        {0} GROUP BY b.PtypeId,a.date
                                                   ) detaile
                                                     INNER JOIN Ptype p ON p.TypeID=detaile.PTypeID order by detaile.date desc,p.typeid asc", wherestr);
            }
            // The unpaged quantity and amount totals are read into sumdt first.
            sumdt = dbHelper.Query(sumSql).Tables[0];
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("isNeedPaging", true);
            param.Add("startIndex", json.CountNub);
            param.Add("pageLength", 50);

            // The detail query is paged at 50 rows from json.CountNub.
            var detailRetails = dbHelper.Sql_table(selectSql, param);
            return detailRetails;
        }
        #endregion

        #region 获取往来单位详情
        /// <summary>
        /// 获取往来单位详情
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="bTypeID"></param>
        /// <returns></returns>
        public override DataTable GetBTypeDetailInfo(string dbName, string bTypeID, string loginID)
        {
            // Returns the unit's details, kept only if deleted and stop are both '0'. The subquery
            // sums BranchBtype over all branches for the unit as ARTotal minus deposit and APTotal
            // minus prepayment. For example, branches with ARTotal 100 and deposit 20, and ARTotal
            // 50 and deposit 0, give ARTotal 130. ON 1=1 attaches that single aggregate row to
            // each result row, and ISNULL gives 0 when the unit has no BranchBtype rows.
            var sqlStr = @" SELECT UserCode,FullName,
                                                Address AS Area,tel1 AS Tel,Person ,tel2 AS MoPhone ,
                                                PostCode,faxno AS Fax,Email,Comment,Address,taxno AS TaxNumber ,
                                                Account AS BankAccount ,
                                                Bank AS BankName,
                                                a.ARTotal,a.APTotal
                                         FROM   BType b
                                                LEFT JOIN BtypeDistribute bb ON b.TypeId = bb.BtypeId
                                                LEFT JOIN  (SELECT  
                                                                                ISNULL(SUM(ARTotal - deposit),0) ARTotal ,
                                                                                ISNULL(SUM(APTotal - prepayment),0) AS APTotal
                                                                        FROM   BranchBtype BR
                                                                        WHERE     BR.BtypeID=@bTypeID ) a ON 1=1
                                         WHERE  deleted = '0'
                                                AND stop = '0'
                                                AND TypeId = @bTypeID";

            SqlParameter[] paraList = new SqlParameter[]
            {
                new SqlParameter("@bTypeID", SqlDbType.VarChar){ Value=bTypeID ?? ""}
            };
            DataTable dt = DBManager.SQLDBManger.getDbHelper(dbName).Query(sqlStr, paraList: paraList).Tables[0];
            return dt;
        }
        #endregion

        #region 获取商品库存
        public override DataTable GetPtypeStock(string DbName, string pTypeID, string loginID, string CountNub, ref string sumQty)
        {
            DBUtility.DbHelperSQL dbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName);

            // Fills the rights fields; only KNum is used below.
            GetUserPower(DbName, loginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

            string kRight = "";
            // A non-"1" KNum limits stock to warehouses granted to the login, matched on
            // a.KtypeId.
            if (KNum != "1")
            {
                kRight = kRight + "  INNER JOIN Belrator_kRight wk ON wk.RightID=a.KtypeId AND wk.Etypeid='" + EscapeSqlLiteral(loginID) + "'  ";
            }

            // Lists each warehouse, color and size quantity for the product, skipping zero
            // quantities. The INNER JOINs drop lines with no matching Stock, Size or Color row.
            var wherestr = @"SELECT  a.KtypeId ,stock.FullName KtypeName,c.ColorId ,Color.Name ColorName,c.Qty ,c.SizeId ,Size.Name SizeName
                                                    FROM    GoodsStocks a
                                                            INNER JOIN Goodsstockdetail c ON a.OrderId = c.OrderId 
                                                            INNER JOIN Stock ON Stock.TypeID = a.KtypeId
                                                            INNER JOIN Size ON Size.SizeId = c.SizeId
                                                            INNER JOIN Color ON Color.ColorId = c.ColorId " + kRight + @"
                                                    WHERE   a.PtypeId = '" + EscapeSqlLiteral(pTypeID) + @"'
                                                            AND c.Qty <> 0
                                                    ORDER BY a.KtypeId,a.PtypeId , c.ColorId,c.SizeId";

            // Totals the product's nonzero quantities across all permitted warehouses, not only
            // the current page. An aggregate with no GROUP BY always returns one row, and isnull
            // turns an empty match into 0.
            var sumQtySql = @"SELECT  isnull(sum(c.Qty),0) sumQty
                                                    FROM    GoodsStocks a
                                                            INNER JOIN Goodsstockdetail c ON a.OrderId = c.OrderId " + kRight + @"
                                                            LEFT JOIN Stock ON Stock.TypeID = a.KtypeId
                                                            LEFT JOIN Size ON Size.SizeId = c.SizeId
                                                            LEFT JOIN Color ON Color.ColorId = c.ColorId
                                                    WHERE   a.PtypeId = '" + EscapeSqlLiteral(pTypeID) + @"'
                                                            AND c.Qty <> 0";

            // Reads that single cell as text into the caller's sumQty.
            sumQty = dbHelper.Query(sumQtySql).Tables[0].Rows[0][0].ToString();

            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("isNeedPaging", true);
            param.Add("startIndex", CountNub);
            param.Add("pageLength", 50);

            // The detail list is paged at 50 rows starting at CountNub.
            var dtStock = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Sql_table(wherestr, param);
            return dtStock;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal: ab'c becomes
        /// ab''c. A null input becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? "").Replace("'", "''");
        }
        #endregion

        #region 获取商品价格---会员专用
        public override DataTable GetPtypePrice(string dbName, string pTypeID, string loginID)
        {
            // For each price-limit row of the login whose PriceType does not start with YSZK or
            // YSCGZK, looks up the product's price of that type. LSSJ1 is renamed RetailPrice so
            // it can match PriceType. Types M, K and D and the CKCB price type are excluded. The
            // UNION adds the product's MininumPrice under PriceTypeID '88881'. A limit with no
            // matching price shows 0 through ISNULL, and rows are ordered by PriceType.
            var strSQL = @"SELECT  wupl.FullName priceName,ISNULL(t.Price,0) price,wupl.PriceType
                                        FROM    Belrator_UserPriceLimit wupl
                                                LEFT JOIN ( SELECT  pt.type ,
                                                                    pp.Price ,
                                                                    pt.DisplayName ,
                                                                    CASE WHEN pp.PriceTypeID = 'LSSJ1'
                                                                            THEN 'RetailPrice'
                                                                            ELSE pp.PriceTypeID
                                                                    END PriceTypeID
                                                            FROM    PtypePrice pp
                                                                    LEFT JOIN PriceType pt ON pp.PriceTypeid = pt.PriceTypeID
                                                            WHERE   pp.Ptypeid = @pTypeID
                                                                    AND pt.type != 'M'
                                                                    AND pt.type != 'K'
                                                                        AND pt.type != 'D'
                                                                    AND pt.PriceTypeID != 'CKCB'
                                                            UNION ALL
                                                            SELECT  '2' ,
                                                                    MininumPrice Price ,
                                                                    '最低售价' ,
                                                                    '88881' PriceTypeID
                                                            FROM    Ptype
                                                            WHERE   typeid = @pTypeID
                                                            ) T ON t.PriceTypeID = wupl.PriceType
                                        WHERE   wupl.loginid = @loginID AND wupl.PriceType NOT LIKE 'YSZK%' AND wupl.PriceType NOT LIKE 'YSCGZK%' ORDER BY wupl.PriceType";
            SqlParameter[] paraList = new SqlParameter[]
            {
                new SqlParameter("@pTypeID", SqlDbType.VarChar){ Value=pTypeID ?? ""},
                new SqlParameter("@loginID", SqlDbType.VarChar){ Value=loginID ?? ""}
            };
            return DBManager.SQLDBManger.getDbHelper(dbName).Query(strSQL, paraList: paraList).Tables[0];
        }
        #endregion

        #region 获取相关单据之前的应加挂应挂预加预挂等合计
        /// <summary>
        /// 获取相关单据之前的应加挂应挂预加预挂等合计
        /// </summary>
        /// <param name="billTypeID"></param>
        /// <param name="billNumberID"></param>
        /// <param name="dbName"></param>
        /// <param name="IsBusiness"></param>
        /// <returns></returns>
        public override DataTable GetBillBeforeTotal(string billTypeID, string billNumberID, string dbName, string IsBusiness)
        {
            // Starts as a table with no columns. It is returned unchanged when IsBusiness matches
            // neither case or billTypeID is not in the listed names.
            DataTable dt = new DataTable();
            DBUtility.DbHelperSQL dbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(dbName);
            // "DraftBill" reads the current BranchBtype balance for the bill's unit and branch.
            // "AccountBill" reads YSYFTotal stored on the bill header.
            switch (IsBusiness)
            {
                case "DraftBill":
                    var strSQL = "";
                    // For sale-side bill types the balance is ARTotal minus APTotal, plus deposit.
                    // ARTotal 500 and APTotal 200 give 300. The unit and branch are both looked up
                    // in DlyNdx by the bill's Vchcode.
                    if (billTypeID == "Sale" || billTypeID == "SaleBack" || billTypeID == "SaleBackChange" || billTypeID == "Retail" || billTypeID == "CollectionBill")
                    {
                        strSQL += @"SELECT  ISNULL(( BB.ARTotal - BB.APTotal ), 0) BeforeApArTotal,ISNULL(BB.deposit,0) BeforeYpYrTotal
                                                    FROM    dbo.BranchBtype BB
                                               LEFT JOIN dbo.Btype B ON BB.BtypeID = B.TypeId
                                               WHERE b.TypeId IN (SELECT BtypeId FROM dbo.DlyNdx WHERE Vchcode=@billNumberID)
                                                         and bb.BranchID=(SELECT BranchID FROM dbo.DlyNdx WHERE Vchcode=@billNumberID)    ";
                        dt = dbHelper.Query(strSQL, paraList: new SqlParameter[] { new SqlParameter("@billNumberID", SqlDbType.VarChar) { Value = billNumberID ?? "" } }).Tables[0];
                    }
                    else if (billTypeID == "PayBill" || billTypeID == "Buy" || billTypeID == "BuyBack")
                    {
                        // Purchase-side types reverse the sign and use prepayment, so the same
                        // balances give -300. This first column has no ISNULL, so a NULL APTotal
                        // or ARTotal yields NULL.
                        strSQL += @"SELECT  ( BB.APTotal - BB.ARTotal ) BeforeApArTotal,ISNULL(BB.prepayment,0) BeforeYpYrTotal
                                                            FROM    dbo.BranchBtype BB
                                                                    LEFT JOIN dbo.Btype B ON BB.BtypeID = B.TypeId
                                                            WHERE   b.TypeId IN ( SELECT    BtypeId FROM      dbo.DlyNdx  WHERE     Vchcode = @billNumberID )
                                                                    and bb.BranchID=(SELECT BranchID FROM dbo.DlyNdx WHERE Vchcode=@billNumberID)";
                        dt = dbHelper.Query(strSQL, paraList: new SqlParameter[] { new SqlParameter("@billNumberID", SqlDbType.VarChar) { Value = billNumberID ?? "" } }).Tables[0];
                    }
                    break;
                case "AccountBill":
                    if (billTypeID == "Sale" || billTypeID == "SaleBack" || billTypeID == "SaleBackChange" || billTypeID == "Retail" || billTypeID == "CollectionBill" || billTypeID == "PayBill" || billTypeID == "Buy" || billTypeID == "BuyBack")
                    {
                        // For posted bills the stored YSYFTotal is returned as-is, and
                        // BeforeYpYrTotal is always 0.
                        var strSQL1 = "SELECT YSYFTotal BeforeApArTotal,0 BeforeYpYrTotal FROM dbo.DlyNdx  where  Vchcode = @billNumberID";
                        dt = dbHelper.Query(strSQL1, paraList: new SqlParameter[] { new SqlParameter("@billNumberID", SqlDbType.VarChar) { Value = billNumberID ?? "" } }).Tables[0];
                    }
                    break;
            }
            return dt;
        }
        #endregion
        #region 数据看板--销售前五排行---往来单位
        public override DataTable GetStatsBoardOfSaleTopReportOfBtype(ReqJsonGetStatsBoardOfSaleTopReport json)
        {
            DBUtility.DbHelperSQL dbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);
            // The window runs from one month ago to today, as day strings without time. AddMonths
            // clamps the day, so from the 31st it lands on the last day of a shorter previous
            // month.
            string beginDate = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");//默认统计近一个月
            string endDate = DateTime.Now.ToString("yyyy-MM-dd");
            List<SqlParameter> paraList = new List<SqlParameter>()
            {
                new SqlParameter("@beginDate", SqlDbType.VarChar){ Value=beginDate},
                new SqlParameter("@endDate",SqlDbType.VarChar){Value=endDate}
            };
            string sTypeID = "";
            // With no STypeID, rights are loaded and, unless SNum is "1", the query keeps only
            // branches granted to the login. A supplied STypeID is used as given, with no rights
            // check.
            if (string.IsNullOrEmpty(json.STypeID))
            {
                GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
                if (SNum != "1")//是否有查看所有门店权限
                {
                    sTypeID = " and a.BranchId  in ( SELECT  RightID FROM  Belrator_SRight WHERE Etypeid=@loginID )";
                    paraList.Add(new SqlParameter("@loginID", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
                }
            }
            else
            {
                // ParameterSplit returns a pair: element 0 is the placeholder text for the IN
                // list, and element 1 is the List<SqlParameter> binding those placeholders. Both
                // must be added for the query to bind.
                var sTypeIDlist = dbHelper.ParameterSplit(json.STypeID);
                paraList.AddRange(sTypeIDlist[1] as List<SqlParameter>);
                sTypeID = " and a.BranchId  in(" + sTypeIDlist[0].ToString() + ")";
            }

            // Ranks units by negated Tax_total and keeps the top 5. count(a.Vchcode) counts
            // DlyData lines, so a bill with three lines adds three. Because of the LEFT JOIN,
            // lines whose btypeId matches no btype row group into one row with NULL names.
            var strSQL = string.Format(@"SELECT  TOP 5 SUM(-Tax_total) Total, count(a.Vchcode) BillSQty,bt.FullName,bt.UserCode,bt.TypeID 
                                                    FROM dlydata A
                                                            LEFT JOIN btype bt ON bt.TypeID = a.btypeId
                                                    WHERE  a.VchType IN ('11','45','12','224','100','24','222')   {0}
                                                             AND Draft='2' AND Redold='F'   AND  Date>=@beginDate  AND Date<=@endDate
                                                   GROUP  BY bt.TypeId,bt.FullName,bt.UserCode  ORDER BY Total DESC  ", sTypeID);
            var dt = dbHelper.Query(strSQL, paraList: paraList.ToArray()).Tables[0];
            return dt;
        }
        #endregion

        #region 数据看板--销售前五排行---营业员
        public override DataTable GetStatsBoardOfSaleTopReportOfEtype(ReqJsonGetStatsBoardOfSaleTopReport json)
        {
            DBUtility.DbHelperSQL dbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);
            // Unlike the unit ranking, this window includes the time of day, running from the same
            // clock time one month earlier up to now.
            string beginDate = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd HH:mm:ss");
            string endDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            List<SqlParameter> paraList = new List<SqlParameter>()
            {
                new SqlParameter("@beginDate", SqlDbType.VarChar){ Value=beginDate},
                new SqlParameter("@endDate",SqlDbType.VarChar){Value=endDate}
            };
            string sTypeID = "";
            // Same branch scoping as the unit ranking: rights apply only when no STypeID is given.
            if (string.IsNullOrEmpty(json.STypeID))
            {
                GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
                if (SNum != "1")//是否有查看所有门店权限
                {
                    sTypeID = " and a.BranchId  in ( SELECT  RightID FROM  Belrator_SRight WHERE Etypeid=@loginID )";
                    paraList.Add(new SqlParameter("@loginID", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
                }
            }
            else
            {
                var sTypeIDlist = dbHelper.ParameterSplit(json.STypeID);
                paraList.AddRange(sTypeIDlist[1] as List<SqlParameter>);
                sTypeID = " and a.BranchId  in(" + sTypeIDlist[0].ToString() + ")";
            }

            // Ranks salespeople by EtypeId with the same sale selection, line counting and top-5
            // cut as the unit ranking.
            var strSQL = string.Format(@"SELECT  TOP 5 SUM(-Tax_total) Total, count(a.Vchcode) BillSQty,e.FullName,e.UserCode,e.TypeID 
                                                    FROM dlydata A
                                                            LEFT JOIN Employee e ON e.TypeId=a.EtypeId
                                                    WHERE  a.VchType IN ('11','45','12','224','100','24','222')  {0}
                                                             AND Draft='2' AND Redold='F'   AND  Date>=@beginDate  AND Date<=@endDate
                                                   GROUP  BY e.TypeId,e.FullName,e.UserCode  ORDER BY Total DESC  ", sTypeID);
            var dt = dbHelper.Query(strSQL, paraList: paraList.ToArray()).Tables[0];
            return dt;
        }
        #endregion
    }
}
