/*
 * Builds the dashboard figures from SQL Server and returns them as DataTables or a DataSet: sales
 * and purchase totals, daily or monthly trends, top-five products, stocks and partners, stock
 * value and receivable/payable balances. Every method follows the same path. It gets a DbHelperSQL
 * for json.DbName, calls GetUserPower to refresh the inherited permission fields, and builds a
 * branch filter string from SNum and STypeID. It then splices that filter into a SQL template and
 * runs the query with a parameter list that matches it. The permission fields live on the
 * instance, so each call overwrites what the previous call left there.
 */
using Model;
using Model.JsonClass;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace DBUtility.PhoneInterface
{
    partial class FZNetII66 : BasePhoneInterface
    {
        /// <summary>
        /// Returns at most five products ranked by SUM(-Tax_total) over the last month, with the
        /// row count and SUM(-Qty) for each product. The dates come from the server clock, not from
        /// the request.
        /// </summary>
        public override DataTable GetStatsBoardOfSaleTopReportOfPtype(ReqJsonGetStatsBoardOfSaleTopReport json)
        {
            // The helper is chosen by json.DbName, so every query in this method runs against that
            // request's database.
            DbHelperSQL DbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);

            // The window runs from exactly one month before now up to now, time of day included.
            // Called at 10:00 on the 15th, it covers 10:00 on the 15th of the previous month
            // through 10:00 today.
            string dBeginDate = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd HH:mm:ss");
            string dEndDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            List<SqlParameter> lp = new List<SqlParameter>();
            lp.Add(new SqlParameter("@beginDate", SqlDbType.VarChar) { Value = dBeginDate });
            lp.Add(new SqlParameter("@endDate", SqlDbType.VarChar) { Value = dEndDate });

            string stringWhereBranch = "";
            // GetUserPower fills the inherited PNum, BNum, KNum, ANum, SNum and ENum fields for
            // this login. It has to run before SNum is tested. Any SNum other than "1" limits rows
            // to the branches listed for the login in Belrator_SRight.
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

            // The fragment begins with " and" because it is appended after the fixed WHERE
            // conditions. It qualifies BranchId with the alias b, which is this query's alias for
            // DlyData.
            if (SNum != "1")
            {
                lp.Add(new SqlParameter("@loginId", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
                stringWhereBranch = " and b.BranchId  in ( SELECT  RightID FROM  Belrator_SRight WHERE Etypeid=@loginId )";
            }
            if (!string.IsNullOrEmpty(json.STypeID))
            {
                // ParameterSplit returns two items. Item [0] is placed as text inside IN( ), and
                // item [1] is a List<SqlParameter> that must be added to lp, so the placeholders
                // in that text have values. Both tests append to the same string, so a restricted
                // login that also sends STypeID must satisfy both IN conditions.
                List<object> objListTemp = DbHelper.ParameterSplit(json.STypeID);
                lp.AddRange(objListTemp[1] as List<SqlParameter>);
                stringWhereBranch += " and b.BranchId  in(" + objListTemp[0].ToString() + ")";
            }

            // Because of the LEFT JOIN, dlydata rows whose PtypeId has no ptype row still count;
            // they group together under NULL product columns.
            string sql = string.Format(@"SELECT  TOP 5 SUM(-b.Tax_total) Total,COUNT(b.Vchcode) BillSQty,p.TypeID,p.UserCode,p.FullName,
                                                                        p.Standard,p.Type,p.Unit1 BaseUnit,SUM(-b.Qty) BaseQty
                                                                    FROM DlyData b  LEFT JOIN ptype p ON p.TypeID=b.PtypeId
                                                                WHERE 
                                                                    b.Vchcode=b.Vchcode AND b.VchType IN ('11','45','24','12','224','222','100') AND b.Draft='2' AND b.Redold='F'   " + stringWhereBranch + @"
                                                                    AND  b.Date>=@beginDate AND b.Date<=@endDate
                                                                GROUP BY p.TypeId,p.FullName,p.UserCode,p.Standard,p.Type,p.Unit1 ORDER BY Total DESC  ");
            // Tables[0] is the single result set of the query, up to five rows ordered by Total
            // descending. It has zero rows when nothing matches.
            return DbHelper.Query(sql, lp.ToArray()).Tables[0];
        }

        /// <summary>
        /// Same window, permission handling and TOP 5 ranking as the product version, but it groups
        /// by the Stock row joined on KtypeId. It uses the alias a, so the filter fragment is
        /// written with a.BranchId to match.
        /// </summary>
        public override DataTable GetStatsBoardOfSaleTopReportOfStock(ReqJsonGetStatsBoardOfSaleTopReport json)
        {
            DbHelperSQL DbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);

            string dBeginDate = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd HH:mm:ss");
            string dEndDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            List<SqlParameter> lp = new List<SqlParameter>();
            lp.Add(new SqlParameter("@beginDate", SqlDbType.VarChar) { Value = dBeginDate });
            lp.Add(new SqlParameter("@endDate", SqlDbType.VarChar) { Value = dEndDate });

            string stringWhereBranch = "";
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

            if (SNum != "1")
            {
                lp.Add(new SqlParameter("@loginId", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
                stringWhereBranch = " and a.BranchId  in ( SELECT  RightID FROM  Belrator_SRight WHERE Etypeid=@loginId )";
            }
            if (!string.IsNullOrEmpty(json.STypeID))
            {
                List<object> objListTemp = DbHelper.ParameterSplit(json.STypeID);
                lp.AddRange(objListTemp[1] as List<SqlParameter>);
                stringWhereBranch += " and a.BranchId  in(" + objListTemp[0].ToString() + ")";
            }

            // In this query Tax_total, Draft, Redold and Date are unqualified. They resolve to
            // dlydata only as long as Stock has no columns with those names.
            string sql = string.Format(@"SELECT  TOP 5 SUM(-Tax_total) Total, count(a.Vchcode) BillSQty,s.FullName,s.UserCode,s.TypeID FROM dlydata A
                                                        LEFT JOIN Stock s ON s.TypeID=a.KtypeId
                                                    WHERE  a.VchType IN ('11','45','12','224','100','24','222') " + stringWhereBranch + @"
                                                                    AND Draft='2' AND Redold='F'   AND  Date>=@beginDate AND Date<=@endDate 
                                                    GROUP  BY s.TypeID,s.UserCode,s.FullName  ORDER BY Total DESC  ");
            return DbHelper.Query(sql, lp.ToArray()).Tables[0];
        }


        /// <summary>
        /// Returns one row per day or per month for the requested range. It also writes the overall
        /// total for the same range and filters into sumtotal, so the chart points and the headline
        /// figure come from identical conditions.
        /// </summary>
        public override DataTable GetStatsBoardOfBuySaleTrendReport(ReqJsonGetStatsBoardOfBuySaleTrendReport json, ref string sumtotal)
        {
            DbHelperSQL DbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);

            List<SqlParameter> lp = new List<SqlParameter>();
            // Unlike the top-five methods, the range comes from the request as strings. A null
            // date becomes an empty string rather than a NULL parameter.
            lp.Add(new SqlParameter("@beginDate", SqlDbType.VarChar) { Value = json.BeginDate ?? "" });
            lp.Add(new SqlParameter("@endDate", SqlDbType.VarChar) { Value = json.EndDate ?? "" });

            string stringWhereBranch = "";
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            if (SNum != "1")
            {
                lp.Add(new SqlParameter("@loginId", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
                stringWhereBranch = " and a.BranchId  in ( SELECT  RightID FROM  Belrator_SRight WHERE Etypeid=@loginId )";
            }
            if (!string.IsNullOrEmpty(json.STypeID))
            {
                List<object> objListTemp = DbHelper.ParameterSplit(json.STypeID);
                lp.AddRange(objListTemp[1] as List<SqlParameter>);
                stringWhereBranch += " and a.BranchId  in(" + objListTemp[0].ToString() + ")";
            }


            string vchtype = "";
            string symbol = "-";
            // Only the exact ReportName "SaleTrendReport" selects the first voucher-type list and
            // the minus sign. Any other value, including null, uses the second list and sums
            // Tax_total with its stored sign. With symbol "-", the SQL text reads SUM(-Tax_total).
            if (json.ReportName == "SaleTrendReport")
            {
                vchtype = "'11','45','12','224','100','24','222'"; //销售
            }
            else
            {
                symbol = "";
                vchtype = "'6','34'";  //采购
            }

            // An aggregate with no GROUP BY always returns exactly one row, so Rows[0][0] exists.
            // ISNULL turns the NULL sum of an empty match into 0, so sumtotal is "0" rather than
            // an empty string.
            sumtotal = DbHelper.Query(@"SELECT ISNULL(SUM(" + symbol + @"Tax_total),0) SumTotal
                                                                             FROM dlydata A
                                                                    WHERE   a.VchType IN (" + vchtype + @") AND Draft = '2'  AND Redold = 'F' " + stringWhereBranch + @"
                                                                                AND Date>= @beginDate AND Date<= @endDate", lp.ToArray()).Tables[0].Rows[0][0].ToString();

            string sql = "";
            // Only DateType "Year" uses the month buckets. "Month" and every other value,
            // including null, take the daily branch.
            if (json.DateType == "Year")
            {
                // master..spt_values with type 'p' supplies numbers, here 1 through 12, one row
                // per month. The LEFT JOIN on MONTH(Date) keeps months without sales, and ISNULL
                // reports them as 0. Only the month number is matched, so with a range longer than
                // a year the same month of different years adds into one bucket.
                sql = @"SELECT CAST(t.BillDate AS VARCHAR(10))+'月' ItemName,
                                                    ISNULL(bill.Total, 0) ItemValue
                                            FROM    ( SELECT    number BillDate FROM master..spt_values    WHERE type = 'p' AND number <= 12 AND number >= 1   ) T
                                                    LEFT JOIN ( SELECT  SUM(" + symbol + @"Tax_total) Total ,
                                                                        MONTH(Date) monthDate
                                                                FROM    dlydata A
                                                                WHERE   a.VchType IN (" + vchtype + @")  AND Draft = '2'  AND Redold = 'F' " + stringWhereBranch + @"
                                                                        AND  Date>=@beginDate AND Date<=@endDate 
                                                                GROUP BY MONTH(Date)
                                                        ) bill ON bill.monthDate = BillDate";
            }
            else
            {
                // day is the number of generated days. The default of 7 gives offsets 0 to 6 from
                // @beginDate, which is seven rows.
                string day = "7";
                if (json.DateType == "Month")
                {
                    // The length comes from the server's current month, not from the month of
                    // BeginDate. If this is a 30-day month, the query yields 30 rows starting at
                    // @beginDate.
                    day = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month).ToString();
                }

                // Each generated day is formatted with CONVERT style 120 into a ten-character
                // yyyy-mm-dd string and left-joined to totals grouped by Date. A day with no
                // matching group shows 0, and the label is the day-of-month number followed by a
                // suffix.
                sql = @" SELECT CAST(DAY(T.BillDate) AS VARCHAR(10))+'号' ItemName,ISNULL(Total,0) ItemValue
                                                 FROM    ( SELECT    CONVERT(VARCHAR(10), DATEADD(day, number, @beginDate ), 120) AS BillDate    FROM      master..spt_values
                                                                        WHERE     type = 'p' AND number < " + day + @"
                                                                    ) t
                                                        LEFT JOIN ( SELECT  SUM(" + symbol + @"Tax_total) Total ,  Date billDate
                                                                    FROM    dlydata A
                                                                    WHERE   a.VchType IN ( " + vchtype + @" )   AND Draft = '2'  AND Redold = 'F' " + stringWhereBranch + @"
                                                                             AND  Date>=@beginDate AND Date<=@endDate 
                                                                    GROUP BY Date
                                                          ) bill ON bill.billDate = t.BillDate";
            }

            return DbHelper.Query(sql, lp.ToArray()).Tables[0];
        }

        /// <summary>
        /// Sums Tax_total with its stored sign for the second voucher-type list over the requested
        /// range. BillsQty counts matching rows with a non-null Vchcode, not distinct Vchcode
        /// values.
        /// </summary>
        public override DataTable GetStatsBoardOfBuyReport(ReqJsonGetStatsBoardOfBuySaleReport json)
        {
            DbHelperSQL DbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);

            List<SqlParameter> lp = new List<SqlParameter>();
            lp.Add(new SqlParameter("@beginDate", SqlDbType.VarChar) { Value = json.BeginDate ?? "" });
            lp.Add(new SqlParameter("@endDate", SqlDbType.VarChar) { Value = json.EndDate ?? "" });

            string stringWhereBranch = "";
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            if (SNum != "1")
            {
                lp.Add(new SqlParameter("@loginId", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
                stringWhereBranch = " and a.BranchId  in ( SELECT  RightID FROM  Belrator_SRight WHERE Etypeid=@loginId )";
            }
            if (!string.IsNullOrEmpty(json.STypeID))
            {
                List<object> objListTemp = DbHelper.ParameterSplit(json.STypeID);
                lp.AddRange(objListTemp[1] as List<SqlParameter>);
                stringWhereBranch += " and a.BranchId  in(" + objListTemp[0].ToString() + ")";
            }

            return DbHelper.Query(@"SELECT ISNULL(SUM(Tax_total),0) SumTotal,COUNT(A.Vchcode) BillsQty
                                                                             FROM dlydata A
                                                                    WHERE   a.VchType IN ('6','34') AND Draft = '2'  AND Redold = 'F' " + stringWhereBranch + @"
                                                                                AND Date>= @beginDate AND Date<= @endDate", lp.ToArray()).Tables[0];
        }

        /// <summary>
        /// Returns one row with the sign-reversed sales total, the row count, and CustomerNewQty.
        /// </summary>
        public override DataTable GetStatsBoardOfSaleReport(ReqJsonGetStatsBoardOfBuySaleReport json)
        {
            DbHelperSQL DbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);
            List<SqlParameter> lp = new List<SqlParameter>();
            lp.Add(new SqlParameter("@beginDate", SqlDbType.VarChar) { Value = json.BeginDate ?? "" });
            lp.Add(new SqlParameter("@endDate", SqlDbType.VarChar) { Value = json.EndDate ?? "" });
            string stringWhereBranch = "";
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            if (SNum != "1")
            {
                lp.Add(new SqlParameter("@loginId", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
                // No alias is used here. The same fragment is spliced into both the outer query
                // and the CustomerNewQty subquery, and both read dlydata, so an unqualified
                // BranchId works in each.
                stringWhereBranch = " and BranchId  in ( SELECT  RightID FROM  Belrator_SRight WHERE Etypeid=@loginId )";
            }
            if (!string.IsNullOrEmpty(json.STypeID))
            {
                List<object> objListTemp = DbHelper.ParameterSplit(json.STypeID);
                lp.AddRange(objListTemp[1] as List<SqlParameter>);
                stringWhereBranch += " and BranchId  in(" + objListTemp[0].ToString() + ")";
            }

            // CustomerNewQty counts distinct BtypeId values that have sales in the range and a
            // Belrator_BTypeEditMain row with Deleted = 0 whose CreateTime falls in the range.
            // SUBSTRING(CreateTime,0,11) yields the first ten characters, because position 0 comes
            // before the first character. That text is compared as a string with @beginDate and
            // @endDate.
            string sql = @"SELECT ISNULL(SUM(-Tax_total),0) SumTotal,COUNT(A.Vchcode) BillsQty,
                                                (  SELECT COUNT( DISTINCT  BtypeId)
                                                    FROM    dlydata 
                                                    WHERE   VchType IN ('11','45','12','224','100','24','222') and  Draft = '2'  AND Redold = 'F' " + stringWhereBranch + @"
                                                            AND Date>= @beginDate AND Date<= @endDate
                                                            AND BtypeId IN ( SELECT BTypeID FROM   Belrator_BTypeEditMain WHERE  Deleted = 0 AND SUBSTRING(CreateTime,0,11) <=@endDate  AND SUBSTRING(CreateTime,0,11) >=@beginDate )
                                                ) CustomerNewQty
                                                    FROM dlydata A
                                        WHERE   VchType IN ('11','45','12','224','100','24','222') and  Draft = '2'  AND Redold = 'F' " + stringWhereBranch + @"
                                                    AND Date>= @beginDate AND Date<= @endDate";

            return DbHelper.Query(sql, lp.ToArray()).Tables[0];
        }


        /// <summary>
        /// Ranks Stock rows by the SUM(Total) of their GoodsStocks rows and returns the top five
        /// with quantity, value and share of the filtered grand total. The query takes no date
        /// parameters.
        /// </summary>
        public override DataTable GetStatsBoardOfInventoryTopReport(ReqJsonGetStatsBoardOfInventoryTopReport json)
        {
            DbHelperSQL DbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);
            List<SqlParameter> lp = new List<SqlParameter>();
            string stringWhereBranch = "";
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            if (SNum != "1")
            {
                lp.Add(new SqlParameter("@loginId", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
                // This query has no WHERE of its own, so a restricted login's fragment starts with
                // " where".
                stringWhereBranch = " where  BranchId  in ( SELECT  RightID FROM  Belrator_SRight WHERE Etypeid=@loginId )";
            }
            if (!string.IsNullOrEmpty(json.STypeID))
            {
                List<object> objListTemp = DbHelper.ParameterSplit(json.STypeID);
                lp.AddRange(objListTemp[1] as List<SqlParameter>);
                // The STypeID condition starts with " where" when no permission fragment was
                // added, and with " and" otherwise. This keeps the spliced text valid in both
                // cases.
                stringWhereBranch += (stringWhereBranch.Length == 0 ? " where" : " and") + " BranchId  in(" + objListTemp[0].ToString() + ")";
            }

            // Percentage is a stock's SUM(Total) divided by the grand total from the subquery,
            // times 100. For example, 250 out of 1000 gives 25. With no rows, the subquery's
            // ISNULL yields 1. If the grand total is exactly 0, NULLIF turns it into NULL, so the
            // division gives NULL instead of a divide-by-zero error, and the outer ISNULL returns
            // 0.
            string sql = @" SELECT TOP 5 SUM(Qty) SumQty,SUM(Total) SumTotal,s.TypeID KTypeID,s.UserCode KTypeCode,s.FullName KTypeName,
                                                ISNULL(CAST(SUM(Total) /NULLIF(( SELECT  ISNULL(SUM(Total), 1) SumAllTotal FROM GoodsStocks a  INNER JOIN Stock s ON s.TypeID = a.KtypeId " + stringWhereBranch + @" ) ,0)* 100 AS DECIMAL(18,8)),0)  Percentage
                                        FROM    GoodsStocks a
                                                INNER JOIN Stock s ON s.TypeID = a.KtypeId " + stringWhereBranch + @"
                                        GROUP BY s.TypeID,s.UserCode,s.FullName
                                        ORDER BY SumTotal DESC";

            return DbHelper.Query(sql, lp.ToArray()).Tables[0];
        }

        /// <summary>
        /// Returns one row that combines stock quantity and value, a product count, receivable and
        /// payable balances, and an account total. Each figure comes from its own subquery.
        /// </summary>
        public override DataTable GetStatsBoardOfInstantSumReports(ReqJsonGetStatsBoardOfInstantSumReports json)
        {
            DbHelperSQL DbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);

            List<SqlParameter> lp = new List<SqlParameter>();
            string stringWhereBranch = "";
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            if (SNum != "1")
            {
                lp.Add(new SqlParameter("@loginId", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
                // Every place this fragment is spliced has a WHERE already in front of it ("1=1"
                // or fixed conditions), so it always starts with " and".
                stringWhereBranch = " and   BranchId  in ( SELECT  RightID FROM  Belrator_SRight WHERE Etypeid=@loginId )";
            }
            if (!string.IsNullOrEmpty(json.STypeID))
            {
                List<object> objListTemp = DbHelper.ParameterSplit(json.STypeID);
                lp.AddRange(objListTemp[1] as List<SqlParameter>);
                stringWhereBranch += " and  BranchId  in(" + objListTemp[0].ToString() + ")";
            }

            // The two derived tables each produce one row, and LEFT JOIN ON 1 = 1 pastes them side
            // by side into a single row. Balances are grouped by the first five characters of
            // BTypeID and looked up in Btype. A group with UserType '1' contributes AP minus AR to
            // SumAPTotal; any other group contributes AR minus AP to SumARTotal. For example, AR
            // 500, Deposit 100, AP 300 and prepayment 0 give AR 400 and AP 300. With UserType not
            // '1', that adds 100 to SumARTotal.
            string sql = @"SELECT  *  FROM 
                                        ( SELECT ISNULL(SUM(Qty), 0) InventoryQty ,
                                            ISNULL(SUM(Total), 0) InventoryTotal ,
                                            (SELECT  COUNT(TypeID) FROM dbo.Ptype WHERE  SonNum = 0 AND Deleted = 0 ) PTypeQty
                                            FROM  GoodsStocks LEFT JOIN Stock ON Stock.TypeID=GoodsStocks.KtypeId
                                            WHERE  1=1 " + stringWhereBranch + @"
                                        ) T
                                        LEFT JOIN ( 
			                                 SELECT ISNULL(SUM(ARTotal ), 0) SumARTotal ,
                                                    ISNULL(SUM( ApTotal ), 0) SumAPTotal ,
                                                    (SELECT Cast( CASE WHEN Cast(ISNULL(sum(A.ttl00+a.total),0) as int)=ISNULL(sum(A.ttl00+a.total),0) 
                                                                THEN Cast(Cast(ISNULL(sum(A.ttl00+a.total),0) as decimal(18,8)) as varchar(20))
                                                                ELSE Cast(Cast(ISNULL(sum(A.ttl00+a.total),0) as decimal(18,8)) as varchar(20))
                                                               END as decimal(18,8)) as Total  
                                                    FROM Atype a WHERE  sonnum='0'  AND (typeid like '0000100003%' or typeid like '0000100004%')  " + stringWhereBranch + @" ) SumAccountTotal
                                            FROM  (
                                                        SELECT  CAST(CASE WHEN b.UserType != '1'
                                                                      THEN CAST(ISNULL(t.ARTotal, '0') AS DECIMAL(18,8))
                                                                           - CAST(ISNULL(t.APTotal, '0') AS DECIMAL(18,8))
                                                                      ELSE 0  END AS DECIMAL(18,8)) AS ARTotal ,
                                                                CAST(CASE WHEN b.UserType = '1' THEN CAST(ISNULL(t.APTotal, '0') AS DECIMAL(18,8))
                                                                           - CAST(ISNULL(t.ARTotal, '0') AS DECIMAL(18,8))
                                                                      ELSE 0 END AS DECIMAL(18,8)) APTotal 
                                                         FROM (
                                                                SELECT ISNULL(SUM(ARTotal - Deposit), 0) ARTotal ,
	                                                                   ISNULL(SUM( ApTotal  - prepayment), 0) ApTotal,SUBSTRING(BTypeID, 1,5) BTypeID
                                                                        FROM BranchBtype  WHERE 1=1 " + stringWhereBranch + @"
                                                                        group BY SUBSTRING(BTypeID, 1, 5) 
                                                                    ) t LEFT JOIN Btype b ON t.BTypeID=b.TypeId
                                            ) T
                                      ) T2 ON 1 = 1";

            return DbHelper.Query(sql, lp.ToArray()).Tables[0];
        }

        /// <summary>
        /// Runs three queries with the same filter and parameters and returns them in one DataSet:
        /// the totals, then the top five by the receivable formula, then the top five by the
        /// payable formula.
        /// </summary>
        public override DataSet GetStatsBoardOfARAPTotalReport(ReqJsonGetStatsBoardOfARAPTotalReport json)
        {
            DataSet ds = new DataSet();
            DbHelperSQL DbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);

            List<SqlParameter> lp = new List<SqlParameter>();
            string stringWhereBranch = "";
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            if (SNum != "1")
            {
                lp.Add(new SqlParameter("@loginId", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
                // The filter uses the alias bb, which is the alias for BranchBtype in all three
                // queries below.
                stringWhereBranch = " and   bb.BranchId  in ( SELECT  RightID FROM  Belrator_SRight WHERE Etypeid=@loginId )";
            }
            if (!string.IsNullOrEmpty(json.STypeID))
            {
                List<object> objListTemp = DbHelper.ParameterSplit(json.STypeID);
                lp.AddRange(objListTemp[1] as List<SqlParameter>);
                stringWhereBranch += " and  bb.BranchId  in(" + objListTemp[0].ToString() + ")";
            }

            //汇总
            string sumTable = @"SELECT ISNULL(SUM(ARTotal), 0) SumARTotal ,
                                                    ISNULL(SUM(ApTotal), 0) SumAPTotal 
                                            FROM (
                                                        SELECT  CAST(CASE WHEN b.UserType != '1'
                                                                  THEN CAST(ISNULL(t.ARTotal, '0') AS DECIMAL(18,8))
                                                                       - CAST(ISNULL(t.APTotal, '0') AS DECIMAL(18,8))
                                                                  ELSE 0  END AS DECIMAL(18,8)) AS ARTotal ,
                                                            CAST(CASE WHEN b.UserType = '1' THEN CAST(ISNULL(t.APTotal, '0') AS DECIMAL(18,8))
                                                                       - CAST(ISNULL(t.ARTotal, '0') AS DECIMAL(18,8))
                                                                  ELSE 0 END AS DECIMAL(18,8)) APTotal 
                                                     FROM (
                                                            SELECT ISNULL(SUM(ARTotal - Deposit), 0) ARTotal ,
	                                                                        ISNULL(SUM( ApTotal  - prepayment), 0) ApTotal,SUBSTRING(BTypeID, 1,5) BTypeID
                                                                            FROM BranchBtype  bb WHERE 1=1 " + stringWhereBranch + @"
                                                                            group BY SUBSTRING(BTypeID, 1, 5) 
                                                            ) t LEFT JOIN Btype b ON t.BTypeID=b.TypeId
                                          ) bb";


            // Copy detaches the result from the DataSet that Query returned, because a DataTable
            // that already belongs to one DataSet cannot be added to another. Each table is
            // renamed before it is added. Every result table otherwise carries the same default
            // name, and a DataSet rejects duplicate names. Callers find the tables as SumDT, ArDT
            // and ApDT.
            DataTable sumDT = DbHelper.Query(sumTable, lp.ToArray()).Tables[0].Copy();
            sumDT.TableName = "SumDT";
            ds.Tables.Add(sumDT);

            //应收
            string arSql = @"SELECT  TOP 5 SUM(bb.ARTotal-bb.Deposit+bb.prepayment-bb.ApTotal) SumTotal,b.FullName BTypeName,b.UserCode BTypeCode,b.TypeId BTypeID,b.Tel1 BTypeTel
                                                    FROM    BranchBtype bb
                                                            LEFT JOIN dbo.Btype b ON b.TypeId = bb.BtypeID
                                                            WHERE (bb.BtypeID like '00002%' OR bb.BtypeID like '00003%' OR bb.BtypeID like '00004%'   OR bb.BtypeID like '00006%'  ) " + stringWhereBranch + @"
                                                    GROUP BY b.FullName,b.UserCode,b.TypeId,b.Tel1
                                                    ORDER BY SumTotal DESC";
            // arSql ranks the Btype rows with IDs under the listed prefixes by ARTotal − Deposit +
            // prepayment − ApTotal. For example, AR 800, Deposit 100, prepayment 50 and AP 200
            // give 550.
            DataTable arDT = DbHelper.Query(arSql, lp.ToArray()).Tables[0].Copy();
            arDT.TableName = "ArDT";
            ds.Tables.Add(arDT);

            //应付
            string apSql = @"SELECT  TOP 5 SUM(bb.APTotal+bb.Deposit-bb.ARTotal-bb.prepayment) SumTotal,b.FullName BTypeName,b.UserCode BTypeCode,b.TypeId BTypeID,b.Tel1 BTypeTel
                                                    FROM    BranchBtype bb
                                                            LEFT JOIN dbo.Btype b ON b.TypeId = bb.BtypeID
                                                            WHERE ( bb.BtypeID like '00001%' OR bb.BtypeID like '00007%'  )" + stringWhereBranch + @"
                                                    GROUP BY b.FullName,b.UserCode,b.TypeId,b.Tel1
                                                    ORDER BY SumTotal DESC";
            // apSql uses the negated formula, APTotal + Deposit − ARTotal − prepayment, over its
            // own prefixes. The same figures as above would give −550.
            DataTable apDT = DbHelper.Query(apSql, lp.ToArray()).Tables[0].Copy();
            apDT.TableName = "ApDT";
            ds.Tables.Add(apDT);


            // The DataSet always holds the three tables in this order. Any of them can be empty
            // apart from SumDT, which as an ungrouped aggregate always has one row.
            return ds;
        }
    }
}
