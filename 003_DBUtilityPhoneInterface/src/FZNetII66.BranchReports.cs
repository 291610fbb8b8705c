/*
 * Builds mobile report and VIP card queries against a per-request SQL Server database, chosen by
 * passing json.DbName to SQLDBManger.getDbHelper. Most report methods first call GetUserPower,
 * which fills the shared instance fields PNum, SNum, ENum and ANum; when one of these is not "1",
 * the query is limited to the RightID rows listed for @loginID. Paged queries use a fixed page
 * size of 50: they number the rows with ROW_NUMBER and keep only the requested page. Optional code
 * filters are built as parameterised prefix matches by LikeWhere, or by dbHelper.ParameterSplit.
 * The remaining methods call stored procedures, or read and update VipCards using a password
 * transformed by SysPassWord.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using System.Data.SqlClient;
using DBUtility.DBManager;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    partial class FZNetII66 : BasePhoneInterface
    {

        /// <summary>
        /// Returns three tables built from the same filtered voucher rows. SumDT holds the grand
        /// total. ItemDT holds one page of per-employee totals. ItemBodyDT breaks those same
        /// employees down by pay type. The third query runs last because its IN list is built from
        /// the ItemIDs of the second query's result. Each query takes voucher types 11, 4, 24, 45,
        /// 12, 100, 222 and 224 with Draft 2 and Redold 'F'. For type 222 it uses BranchId2 as the
        /// branch. Rows with paytypeid 2, or paytypeid 3 on the one listed account, are subtracted
        /// instead of added.
        /// </summary>
        public override DataSet GetStatsBoardOfBuySaleTrendReport(ReqJsonGetCollectionReport json)
        {
            DataSet returnDS = new DataSet();
            // The caller's json.DbName selects the database. Every query in this method runs
            // through this one helper.
            DbHelperSQL dbHelper = SQLDBManger.getDbHelper(json.DbName);
            // All three queries share this list, so parameters added for one query are also sent
            // with the queries after it.
            List<SqlParameter> paraList = new List<SqlParameter>();//参数集合
            paraList.Add(new SqlParameter("@beginDate", SqlDbType.VarChar) { Value = json.BeginDate });
            paraList.Add(new SqlParameter("@endDate", SqlDbType.VarChar) { Value = json.EndDate });
            paraList.Add(new SqlParameter("@loginID", SqlDbType.VarChar) { Value = json.LoginID ?? "" });

            // wherestring holds the employee filter chosen by the caller. wherestring2 holds the
            // permission filters and the branch filter. Both are spliced into the inner DLYNDX
            // select of all three queries.
            string wherestring = "";
            string wherestring2 = "";

            // Must run before the checks below, because it sets the ENum, SNum and ANum fields
            // that they read. These are instance fields, so their values persist from the last
            // call.
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

            // An explicit employee takes the place of the employee permission check. The rights
            // subquery is added only when no employee is given and ENum is not "1".
            if (!string.IsNullOrEmpty(json.ETypeID))
            {
                wherestring += " and EtypeId=@etypeid";
                paraList.Add(new SqlParameter("@etypeid", SqlDbType.VarChar) { Value = json.ETypeID });
            }
            else
            {
                if (ENum != "1")
                {
                    wherestring2 += " and   EtypeId  in ( SELECT  RightID FROM  Belrator_ERight WHERE Etypeid=@loginID )";
                }
            }

            // With no branch given, the filter falls back to the branch rights of @loginID unless
            // SNum is "1". The CASE repeats the rule that type 222 uses BranchId2.
            if (string.IsNullOrEmpty(json.STypeID))
            {
                if (SNum != "1")
                {
                    wherestring2 += " and   CASE WHEN VchType=222 THEN BranchId2 ELSE BranchId END  in ( SELECT  RightID FROM  Belrator_SRight WHERE Etypeid=@loginID )";
                }
            }
            else
            {
                // ParameterSplit returns a pair. Element 0 is the placeholder text that goes
                // inside the IN list. Element 1 is a List<SqlParameter> holding the values for
                // those placeholders.
                List<object> ateArray = dbHelper.ParameterSplit(json.STypeID);
                paraList.AddRange(ateArray[1] as List<SqlParameter>);
                wherestring2 += " and  CASE WHEN VchType=222 THEN BranchId2 ELSE BranchId END  in(" + ateArray[0].ToString() + ")";
            }

            string aTypeRightWhere = "";
            // The account rights check applies to DlyA (alias b). That is why it goes into the
            // outer WHERE and not into the DLYNDX subquery.
            if (ANum != "1")
            {
                aTypeRightWhere += " and   b.AtypeId IN (SELECT RightID FROM Belrator_ARight WHERE Etypeid=@loginID )";
            }




            // The grand total over every matching row, not only the current page. ISNULL makes a
            // range with no vouchers return 0 instead of NULL.
            string sql = @"SELECT  isnull(sum(total),0) SumTotal FROM (
	                                                   SELECT a.EtypeId,a.BranchId,b.paytypeid,CASE WHEN (paytypeid = 2 ) OR (paytypeid = 3 and  atypeId ='0000200887') THEN -Total ELSE Total END  Total
	                                            FROM  ( 
                                                                SELECT Vchcode,DATE,Redold,etypeid,inputno,Draft,PHID,vchType,BtypeId,CASE WHEN Vchtype = 222 THEN BranchId2 ELSE BranchId END AS BranchId  
                                                                    FROM DLYNDX 
                                                                WHERE VchType IN (11,4,24,45,12,100,222,224) " + wherestring + wherestring2 + @"
                                                            ) A 
	                                                    INNER JOIN DlyA B ON A.Vchcode = B.VchCode 
	                                            where 1 = 1    AND (B.UsedType <> 3 OR B.VchType <> 12) AND A.Draft = 2 AND A.Redold = 'F' AND paytypeid >-1 " + aTypeRightWhere + @"
		                                                AND A.[DATE]>=@beginDate AND A.[DATE]<=@endDate 
		                                                AND EXISTS (SELECT 1 FROM (SELECT * FROM dbo.FN_GetPowerRangeAFull('00000','0000100003,0000100004,0000400003,0000299999,0000200887',''))#AListTemp WHERE (#AListTemp.TypeID = B.AtypeId AND #AListTemp.BranchID = A.BranchId)
		                                                OR ((SELECT COUNT(1) FROM dbo.Employee WHERE TypeId = '00000' AND BranchId LIKE '00001%') = 1 AND A.BranchId NOT LIKE '00001%'))
                                                ) t  ";
            // Copy() detaches the table from the DataSet returned by Query, so it can be renamed
            // and added to returnDS. A DataTable can belong to only one DataSet.
            DataTable dt1 = dbHelper.Query(sql, paraList.ToArray()).Tables[0].Copy();
            dt1.TableName = "SumDT";
            returnDS.Tables.Add(dt1);


            // Groups by employee and numbers the groups by EtypeId, then keeps rows
            // (CountNub-1)*50+1 to CountNub*50. For example, page 2 keeps ids 51 to 100, and page
            // 0 keeps -49 to 0, so no rows. Unlike SumDT, this query inner joins PayTypeid. Rows
            // whose paytypeid has no PayTypeid row therefore count toward SumDT but not toward
            // these item totals.
            string sqlBody = @"SELECT * FROM (
                                                            SELECT ROW_NUMBER()over(order by t.EtypeId) as id,isnull(sum(total),0) ItemSumTotal,
                                                            t.EtypeId ItemID,bra.FullName ItemName ,bra.UserCode ItemCode FROM
	                                                                (
	                                                                        SELECT a.EtypeId,a.BranchId,b.paytypeid,CASE WHEN (paytypeid = 2 ) OR (paytypeid = 3 and  atypeId ='0000200887') THEN -Total ELSE Total END  Total
	                                                                FROM  ( 
                                                                                    SELECT Vchcode,DATE,Redold,etypeid,inputno,Draft,PHID,vchType,BtypeId,CASE WHEN Vchtype = 222 THEN BranchId2 ELSE BranchId END AS BranchId  
                                                                                        FROM DLYNDX 
                                                                                    WHERE VchType IN (11,4,24,45,12,100,222,224) " + wherestring + wherestring2 + @"
                                                                                ) A 
	                                                                        INNER JOIN DlyA B ON A.Vchcode = B.VchCode 
	                                                                where 1 = 1     AND (B.UsedType <> 3 OR B.VchType <> 12) AND A.Draft = 2 AND A.Redold = 'F' AND paytypeid >-1 " + aTypeRightWhere + @"
		                                                                    AND A.[DATE]>=@beginDate AND A.[DATE]<=@endDate 
		                                                                    AND EXISTS (SELECT 1 FROM (SELECT * FROM dbo.FN_GetPowerRangeAFull('00000','0000100003,0000100004,0000400003,0000299999,0000200887',''))#AListTemp WHERE (#AListTemp.TypeID = B.AtypeId AND #AListTemp.BranchID = A.BranchId)
		                                                                    OR ((SELECT COUNT(1) FROM dbo.Employee WHERE TypeId = '00000' AND BranchId LIKE '00001%') = 1 AND A.BranchId NOT LIKE '00001%'))
                                                                    ) t

                                                                INNER JOIN PayTypeid pay on t.paytypeid=pay.PayTypeid
                                                                LEFT JOIN Employee bra ON bra.TypeId=t.EtypeId
                                                        GROUP BY t.EtypeId,bra.FullName,bra.UserCode
                                                ) t WHERE id BETWEEN " + ((Convert.ToInt32(json.CountNub) - 1) * 50 + 1).ToString() + " AND " + (Convert.ToInt32(json.CountNub) * 50).ToString();
            // The ItemID column read below comes from t.EtypeId in this result.
            DataTable dt2 = dbHelper.Query(sqlBody, paraList.ToArray()).Tables[0].Copy();
            dt2.TableName = "ItemDT";
            returnDS.Tables.Add(dt2);

            // Starts as the literal '' so that an empty page still produces a valid IN ('') list.
            // In that case the third query runs but matches only an empty EtypeId.
            string ht = "''";
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                // Each page row gets its own parameter, @itemID0, @itemID1 and so on. The IN list
                // is therefore made only of parameter names, never of the ID values themselves.
                paraList.Add(new SqlParameter("@itemID" + i, SqlDbType.VarChar) { Value = dt2.Rows[i]["ItemID"].ToString() });
                if (i == 0)
                {
                    ht = "@itemID" + i;
                }
                else
                {
                    ht += ",@itemID" + i;
                }
            }



            // Totals per employee and pay type, limited to the employees on the current page. Pay
            // type 1 is labelled with a fixed text instead of pay.Name. It is still grouped by
            // pay.Name as well, so each distinct name under pay type 1 gives its own row.
            string sqlBodyHT = @"SELECT SUM(t.total) Total,CASE WHEN pay.PayTypeid=1 THEN '银行' ELSE  pay.Name END AccountName,t.EtypeId ItemID
                                                    FROM (
	                                                       SELECT a.EtypeId,a.BranchId,b.paytypeid,CASE WHEN (paytypeid = 2 ) OR (paytypeid = 3 and  atypeId ='0000200887') THEN -Total ELSE Total END  Total
	                                                                FROM  ( 
                                                                                    SELECT Vchcode,DATE,Redold,etypeid,inputno,Draft,PHID,vchType,BtypeId,CASE WHEN Vchtype = 222 THEN BranchId2 ELSE BranchId END AS BranchId  
                                                                                        FROM DLYNDX 
                                                                                    WHERE VchType IN (11,4,24,45,12,100,222,224) " + wherestring + wherestring2 + @"
                                                                                ) A 
	                                                                        INNER JOIN DlyA B ON A.Vchcode = B.VchCode 
	                                                                where 1 = 1  AND (B.UsedType <> 3 OR B.VchType <> 12) AND A.Draft = 2 AND A.Redold = 'F' AND paytypeid >-1 " + aTypeRightWhere + @" 
		                                                                    AND A.[DATE]>=@beginDate AND A.[DATE]<=@endDate 
		                                                                    AND EXISTS (SELECT 1 FROM (SELECT * FROM dbo.FN_GetPowerRangeAFull('00000','0000100003,0000100004,0000400003,0000299999,0000200887',''))#AListTemp WHERE (#AListTemp.TypeID = B.AtypeId AND #AListTemp.BranchID = A.BranchId)
		                                                                    OR ((SELECT COUNT(1) FROM dbo.Employee WHERE TypeId = '00000' AND BranchId LIKE '00001%') = 1 AND A.BranchId NOT LIKE '00001%'))
                                                                    ) t
                                                    INNER JOIN PayTypeid pay on t.paytypeid=pay.PayTypeid
                                                WHERE  t.EtypeId  in (" + ht + @")
                                        group BY pay.Name,pay.PayTypeid,t.EtypeId";
            // The caller can match these rows to ItemDT through the shared ItemID column.
            DataTable dt3 = dbHelper.Query(sqlBodyHT, paraList.ToArray()).Tables[0].Copy();
            dt3.TableName = "ItemBodyDT";
            returnDS.Tables.Add(dt3);

            return returnDS;
        }

        /// <summary>
        /// Looks up one non-deleted card by number. The card's type must be bound to the branch in
        /// json.STypeID. The query does not filter on the password. Instead, it returns the
        /// transformed input as userPass next to the stored PassWord, so the caller can compare the
        /// two. CardState 0, 2 and 3 map to their own labels, and any other value maps to the
        /// default label.
        /// </summary>
        public override DataTable GetVipStoredCard(ReqJsonGetVipStoredCard json)
        {
            // Mode 1 of SysPassWord is also used by the bind and modify-password methods. That
            // keeps all the comparisons against VipCards.PassWord in the same form.
            string passWord = SysPassWord(json.PassWord, 1);
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@BranchId", SqlDbType.VarChar) { Value = json.STypeID },
                new SqlParameter("@PassWord", SqlDbType.VarChar) { Value = passWord },
                new SqlParameter("@CardNo", SqlDbType.VarChar) { Value = json.CardNo }
            };

            string sql = @"SELECT vs.ValidDate,CAST(ISNULL(AllConsume,0) AS DECIMAL(18,8)) SumTotal,
	                                           CAST(CAST(AllIntegral AS DECIMAL(18,8)) AS VARCHAR(20)) AS SumIntegral,
	                                           CAST(CAST(UndoIntegral AS DECIMAL(18,8)) AS VARCHAR(20)) AS Integral,
	                                           SaveMoney StoredTotal,VS.Comment,HolderTel,CardNo,CardID,HolderName,CAST(IsAllowAdd AS VARCHAR(10)) IsAllowAdd,
	                                           CASE WHEN CardState = '0' THEN '停用' WHEN CardState = '2' THEN '挂失' WHEN CardState = '3' THEN '作废' ELSE '启用' END AS StateName,
                                              @PassWord  userPass,PassWord
                                         FROM  VipCards VS
                                                left join VipCardTypes VT on VT.OrderID=VS.CardTypeID
                                         WHERE CardNo=@CardNo AND VS.Deleted='0' AND CardTypeID IN (SELECT CardTypeId FROM dbo.VipCardbound WHERE BranchId=@BranchId)";
            return SQLDBManger.getDbHelper(json.DbName).Query(sql, paras).Tables[0];
        }

        /// <summary>
        /// Returns the card of the given voucher only when the bill total exceeds the card's
        /// SaveMoney. An empty table therefore means no such overrun was found, or no card was used
        /// (VipCardID 0). Only billType "Sale" or "Retail" is queried. Any other value returns a
        /// new DataTable with no columns.
        /// </summary>
        public override DataTable CheckVipBalance(string dbName, string vchCode, string billType)
        {
            DbHelperSQL dbHelper = SQLDBManger.getDbHelper(dbName);
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@VchCode", SqlDbType.VarChar) { Value = vchCode }
            };
            // The two branches differ only in the bill table, SaleBillA or RetailBillA. Both keep
            // only lines with UsedType 2.
            if (billType == "Sale")
            {
                 string sql = @"SELECT  vs.CardID,vs.CardNo
                                                    FROM dbo.SaleBillA sa
                                                            INNER JOIN VipCards vs ON sa.VipCardID = vs.CardID AND sa.Total > vs.SaveMoney
                                                    WHERE VchCode =@VchCode AND UsedType=2
                                                            AND VipCardID<> 0";
                return dbHelper.Query(sql, paras).Tables[0];
            }
            else if (billType == "Retail")
            {
                string sql = @"SELECT  vs.CardID,vs.CardNo
                                                    FROM dbo.RetailBillA sa
                                                            INNER JOIN VipCards vs ON sa.VipCardID = vs.CardID AND sa.Total > vs.SaveMoney
                                                     WHERE VchCode =@VchCode AND UsedType=2
                                                            AND VipCardID<> 0";
                return dbHelper.Query(sql, paras).Tables[0];
            }
            else
                return new DataTable();
        }

        /// <summary>
        /// Hands paging and filtering to a stored procedure with a fixed page size of 50. Null
        /// request fields are sent as empty strings, not as DBNull. The DataSet holds whatever
        /// result sets the procedure returns.
        /// </summary>
        public override DataSet GetBranchInteriorReport(ReqJsonGetBranchInteriorReport json)
        {
            #region sql
            string sql = @"
                    EXEC PR_Belrator_InternalBtypeQry 
                    @branchid = @branchid, -- varchar(1000)
                    @branchid2 = @branchid2, -- varchar(1000)
                    @startdate = @startdate, -- varchar(20)
                    @enddate = @enddate, -- varchar(20)
                    @pagesize = 50, -- int
                    @pagenum = @pagenum, -- int
                    @loginID = @loginID --int";
            #endregion
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@branchid", SqlDbType.VarChar) { Value = json.STypeID ?? "" },
                new SqlParameter("@branchid2", SqlDbType.VarChar) { Value = json.DealingsSTypeID ?? "" },
                new SqlParameter("@startdate", SqlDbType.VarChar) { Value = json.BeginDate ?? "" },
                new SqlParameter("@enddate", SqlDbType.VarChar) { Value = json.EndDate ?? "" },
                new SqlParameter("@pagenum", json.CountNub),
                new SqlParameter("@loginID", SqlDbType.VarChar) { Value = json.LoginID ?? "" }
            };

            return SQLDBManger.getDbHelper(json.DbName).Query(sql, paras);
        }

        public override DataSet GetBranchInteriorDetailReport(ReqJsonGetBranchInteriorDetailReport json)
        {
            #region sql
            string sql = @"EXEC dbo.PR_Belrator_InternalBtypeQryDetail @branchid = @branchid,
                                        @branchid2 = @branchid2, @startdate = @startdate,
                                        @enddate = @enddate, @redword = N'0', @pagesize = 50, -- int
                                        @pagenum = @pagenum";
            #endregion
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@branchid", SqlDbType.NVarChar) { Value = json.STypeID ?? "" },
                new SqlParameter("@branchid2", SqlDbType.NVarChar) { Value = json.DealingsSTypeID ?? "" },
                new SqlParameter("@startdate", SqlDbType.NVarChar) { Value = json.BeginDate ?? "" },
                new SqlParameter("@enddate", SqlDbType.NVarChar) { Value = json.EndDate ?? "" },
                new SqlParameter("@pagenum", json.CountNub)
            };

            return SQLDBManger.getDbHelper(json.DbName).Query(sql, paras);
        }

        /// <summary>
        /// Returns two result sets. The first holds total quantity and tax-inclusive amount of
        /// voucher types 6 and 34 with Draft 2. The second holds one page of per-branch totals. The
        /// branch list left joins the totals, so branches with no matching purchases still appear
        /// with 0. Only Branch rows with Sonnum 0 are listed.
        /// </summary>
        public override DataSet GetSTypeBuyReport(ReqJsonGetSTypeBuyReport json)
        {
            // Sets PNum and SNum, which decide below whether the product and branch rights
            // subqueries are added.
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

            List<SqlParameter> paraList = new List<SqlParameter>();
            paraList.Add(new SqlParameter("@loginID", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
            paraList.Add(new SqlParameter("@beginDate", SqlDbType.VarChar) { Value = json.BeginDate ?? "" });
            paraList.Add(new SqlParameter("@endDate", SqlDbType.VarChar) { Value = json.EndDate ?? "" });

            // where collects the product, store, employee, customer and date filters, which apply
            // only to BuyBillData. where2 holds the branch filter. It is applied inside the totals
            // and again in the outer Branch query, where BranchId resolves to the Branch table.
            string where = "";
            string where2 = "";
            // A given product list replaces the product rights check. For example, "01,02" becomes
            // PtypeId like @ptypeId0 + '%' or PtypeId like @ptypeId1 + '%'.
            if (!string.IsNullOrEmpty(json.PTypeID))
            {
                where = " AND  ( " + LikeWhere("PtypeId", json.PTypeID, "ptypeId", paraList) + ")";
            }
            else
            {
                if (PNum != "1")
                {
                    where = " AND  PtypeId in (SELECT RightID FROM Belrator_PRight WHERE Etypeid=@loginID )";
                }
            }

            // Each filter passes its own parameter prefix to LikeWhere. This keeps the generated
            // names, such as @ktypeId0 and @etypeId0, from clashing within the shared list.
            if (!string.IsNullOrEmpty(json.KTypeID))
            {
                where += " AND ( " + LikeWhere("ktypeid", json.KTypeID, "ktypeId", paraList) + " ) ";
            }
            if (!string.IsNullOrEmpty(json.STypeID))
            {
                where2 = " AND  ( " + LikeWhere("BranchId", json.STypeID, "branchId", paraList) + ")";
            }
            else
            {
                if (SNum != "1")
                {
                    where2 = " AND  BranchId in (SELECT RightID FROM Belrator_SRight WHERE Etypeid=@loginID )";
                }
            }

            if (!string.IsNullOrEmpty(json.ETypeID))
            {
                where += " AND ( " + LikeWhere("EtypeId", json.ETypeID, "etypeId", paraList) + " ) ";
            }

            if (!string.IsNullOrEmpty(json.BTypeID))
            {
                where += " AND ( " + LikeWhere("BtypeId", json.BTypeID, "btypeId", paraList) + " ) ";
            }

            where += " AND Date between @beginDate and @endDate";

            // Two statements separated by ';' give two tables in the DataSet. The same where and
            // where2 strings appear in both, so the summary totals and the page rows are filtered
            // alike. Paging works as in the trend report: page n keeps ROWINDEX (n-1)*50+1 to
            // n*50.
            string sql = @"SELECT ISNULL(SUM(Qty),0) SumQty, ISNULL(SUM(Tax_total),0) SumTotal
                                            FROM BuyBillData
                                         WHERE Vchtype IN ( 6, 34 ) AND Draft = 2 " + where + where2 + @";
                                        SELECT * FROM (
                                                SELECT
	                                                ROW_NUMBER()OVER(ORDER BY BR.BranchID) ROWINDEX,
                                                    br.UserCode STypeCode,br.FullName STypeName,br.BranchID STypeID,ISNULL(T.SaleQty,0) SaleQty,ISNULL(T.SaleTotal,0) SaleTotal
                                                FROM
                                                    Branch br
                                                    LEFT JOIN (
                                                                SELECT
                                                                    BranchId StypeID, SUM(Qty) SaleQty, SUM(Tax_total) SaleTotal
                                                                FROM
                                                                    BuyBillData
                                                                WHERE
                                                                    Vchtype IN ( 6, 34 )AND Draft = 2 " + where + where2 + @"
                                                                GROUP BY BranchId
                                                              ) T ON t.StypeID = br.BranchID
                                                WHERE  Sonnum=0     " + where2 + @" 
                                        ) T WHERE ROWINDEX BETWEEN " + ((Convert.ToInt32(json.CountNub) - 1) * 50 + 1) + " AND " + (Convert.ToInt32(json.CountNub) * 50).ToString();
            return SQLDBManger.getDbHelper(json.DbName).Query(sql, paraList.ToArray());
        }

        public override DataSet GetSTypeBuyPTypeDetailReport(ReqJsonGetSTypeBuyPTypeDetailReport json)
        {
            List<SqlParameter> paraList = new List<SqlParameter>();
            // Null IDs become empty strings, so the exact-match filters then look for an empty
            // BranchId or ptypeid rather than failing on null.
            paraList.Add(new SqlParameter("@branchId", SqlDbType.VarChar) { Value = json.STypeID ?? "" });
            paraList.Add(new SqlParameter("@ptypeId", SqlDbType.VarChar) { Value = json.PTypeID ?? "" });
            paraList.Add(new SqlParameter("@beginDate", SqlDbType.VarChar) { Value = json.BeginDate ?? "" });
            paraList.Add(new SqlParameter("@endDate", SqlDbType.VarChar) { Value = json.EndDate ?? "" });

            string where = "";
            if (!string.IsNullOrEmpty(json.KTypeID))
            {
                where += " AND ( " + LikeWhere("ktypeid", json.KTypeID, "ktypeId", paraList) + " ) ";
            }

            if (!string.IsNullOrEmpty(json.ETypeID))
            {
                where += " AND ( " + LikeWhere("EtypeId", json.ETypeID, "etypeId", paraList) + " ) ";
            }

            if (!string.IsNullOrEmpty(json.BTypeID))
            {
                where += " AND ( " + LikeWhere("BtypeId", json.BTypeID, "btypeId", paraList) + " ) ";
            }

            where += " AND Date between @beginDate and @endDate";

            // Colors and sizes are left joined after grouping, so an ID with no Color or Size row
            // still shows, with a null name. Rows are numbered by ColorID, then SizeId, before the
            // page range is applied.
            string sql = @"SELECT ISNULL(SUM(Qty),0) SumQty, ISNULL(SUM(Tax_total),0) SumTotal
                                            FROM BuyBillData
                                         WHERE Vchtype IN ( 6, 34 ) AND Draft = 2  AND BranchId=@branchId  AND ptypeid=@ptypeId " + where + @";
                                        SELECT * FROM (
                                                SELECT
	                                                 ROW_NUMBER()OVER(ORDER BY c.ColorID,s.SizeId) ROWINDEX,
                                                     c.ColorID,c.Name ColorName,s.SizeId,s.Name SizeName,ISNULL(T.SaleQty,0) SaleQty,ISNULL(T.SaleTotal,0) SaleTotal
                                                FROM (
                                                                    SELECT  ptypeid, SUM(Detail.Qty) SaleQty, SUM(Detail.Tax_total) SaleTotal,  Detail.ColorID,Detail.SizeID
                                                                    FROM
                                                                        BuyBillData bb INNER JOIN BuyBillDataDetail Detail  ON bb.DlyOrder=Detail.DlyOrder AND Detail.Vchcode=bb.Vchcode
                                                                    WHERE  bb.Vchtype IN ( 6, 34 )AND bb.Draft = 2  AND BranchId=@branchId AND ptypeid=@ptypeId " + where + @"
                                                                    GROUP BY ptypeid,Detail.ColorID,Detail.SizeID
                                                              ) T 
                                                            LEFT JOIN Color c ON c.ColorID=t.ColorID
                                                            LEFT JOIN Size s ON s.SizeId=t.SizeID
                                        ) T WHERE ROWINDEX BETWEEN " + ((Convert.ToInt32(json.CountNub) - 1) * 50 + 1) + " AND " + (Convert.ToInt32(json.CountNub) * 50).ToString();
            return SQLDBManger.getDbHelper(json.DbName).Query(sql, paraList.ToArray());
        }
        public override DataSet GetSTypeBuyPTypeReport(ReqJsonGetSTypeBuyPTypeReport json)
        {
            GetUserPower(json.DbName, json.LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

            List<SqlParameter> paraList = new List<SqlParameter>();
            paraList.Add(new SqlParameter("@loginID", SqlDbType.VarChar) { Value = json.LoginID ?? "" });
            paraList.Add(new SqlParameter("@branchId", SqlDbType.VarChar) { Value = json.STypeID ?? "" });
            paraList.Add(new SqlParameter("@beginDate", SqlDbType.VarChar) { Value = json.BeginDate ?? "" });
            paraList.Add(new SqlParameter("@endDate", SqlDbType.VarChar) { Value = json.EndDate ?? "" });

            string where = "";
            if (!string.IsNullOrEmpty(json.PTypeID))
            {
                where = " AND  ( " + LikeWhere("PtypeId", json.PTypeID, "ptypeId", paraList) + ")";
            }
            else
            {
                if (PNum != "1")
                {
                    where = " AND  PtypeId in (SELECT RightID FROM Belrator_PRight WHERE Etypeid=@loginID )";
                }
            }

            if (!string.IsNullOrEmpty(json.KTypeID))
            {
                where += " AND ( " + LikeWhere("ktypeid", json.KTypeID, "ktypeId", paraList) + " ) ";
            }
          
            if (!string.IsNullOrEmpty(json.ETypeID))
            {
                where += " AND ( " + LikeWhere("EtypeId", json.ETypeID, "etypeId", paraList) + " ) ";
            }

            if (!string.IsNullOrEmpty(json.BTypeID))
            {
                where += " AND ( " + LikeWhere("BtypeId", json.BTypeID, "btypeId", paraList) + " ) ";
            }

            where += " AND Date between @beginDate and @endDate";

            // Uses the same two-statement layout as GetSTypeBuyReport. The second statement
            // numbers ptype rows by typeid and keeps only those with Sonnum 0.
            string sql = @"SELECT ISNULL(SUM(Qty),0) SumQty, ISNULL(SUM(Tax_total),0) SumTotal
                                            FROM BuyBillData
                                         WHERE Vchtype IN ( 6, 34 ) AND Draft = 2  AND BranchId=@branchId " + where + @";
                                        SELECT * FROM (
                                                SELECT
	                                                ROW_NUMBER()OVER(ORDER BY BR.typeid) ROWINDEX,
                                                    br.UserCode PTypeCode,br.FullName PTypeName,br.typeid PTypeID,ISNULL(T.SaleQty,0) SaleQty,ISNULL(T.SaleTotal,0) SaleTotal
                                                FROM
                                                    ptype br
                                                    INNER JOIN (
                                                                SELECT
                                                                    ptypeid, SUM(Qty) SaleQty, SUM(Tax_total) SaleTotal
                                                                FROM
                                                                    BuyBillData
                                                                WHERE
                                                                    Vchtype IN ( 6, 34 )AND Draft = 2 AND BranchId=@branchId " + where + @"
                                                                GROUP BY ptypeid
                                                              ) T ON t.ptypeid = br.typeid
                                                WHERE  Sonnum=0    
                                        ) T WHERE ROWINDEX BETWEEN " + ((Convert.ToInt32(json.CountNub) - 1) * 50 + 1) + " AND " + (Convert.ToInt32(json.CountNub) * 50).ToString();
            return SQLDBManger.getDbHelper(json.DbName).Query(sql, paraList.ToArray());
        }

       
        /// <summary>
        /// 费掌柜网店通部分功能
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataSet GetETypeBusinessReportByFZNet(ReqJsonGetETypeBusinessReportByFZNet json)
        {
            #region Sql
            // Writes the default branch "00001" back into the request object when none is given.
            // Any later reader of json.STypeID sees this value too.
            json.STypeID = string.IsNullOrEmpty(json.STypeID) ? "00001" : json.STypeID;
            string sql = @"EXEC PR_Belrator_QueryEmployeeSale 
                                                    @Etypeid = @Etypeid, 
                                                    @szStartDate = @szStartDate,
                                                    @szEndDate = @szEndDate, 
                                                    @branchid = @branchid,
                                                    @loginID=@loginID,
                                                    @pagesize = 50, -- int
                                                    @pagenum = @pagenum,
                                                    @ReferencePrice=@ReferencePrice";
            #endregion
            // Unlike the other string parameters, @branchid skips the ?? "" guard, because the
            // line above has already replaced null. @pagenum and @ReferencePrice take their SQL
            // types from the runtime values.
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@Etypeid", SqlDbType.NVarChar) { Value = json.ETypeID ?? "" },
                new SqlParameter("@szStartDate", SqlDbType.NVarChar) { Value = json.BeginDate ?? "" },
                new SqlParameter("@szEndDate", SqlDbType.NVarChar) { Value = json.EndDate ?? "" },
                new SqlParameter("@branchid", SqlDbType.NVarChar) { Value = json.STypeID },
                new SqlParameter("@loginID", SqlDbType.VarChar) { Value = json.LoginID ?? "" },
                new SqlParameter("@pagenum", json.CountNub),
                new SqlParameter("@ReferencePrice", json.ReferencePrice)
            };

            return SQLDBManger.getDbHelper(json.DbName).Query(sql, paras);
        }

        /// <summary>
        /// Returns the customer's balance at one branch, with the sign set by the side of the bill
        /// type. Sales-side types give ARTotal - APTotal and the deposit. Purchase-side types give
        /// APTotal - ARTotal and the prepayment. Any other BillType returns an empty DataTable with
        /// no columns. CreditLimit is always an empty string.
        /// </summary>
        public override DataTable GetBTypeAPARTotal(ReqJsonGetBTypeAPARTotal json)
        {
            DataTable returnDT = new DataTable();
            DbHelperSQL dbHelper = SQLDBManger.getDbHelper(json.DbName);
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@BtypeID", SqlDbType.VarChar) { Value = json.BTypeID },
                new SqlParameter("@BranchID", SqlDbType.VarChar) { Value = json.STypeID }
            };
            string sql = "";
            if (json.BillType == "Sale" || json.BillType == "SaleOrder" ||
                   json.BillType == "SaleBack" || json.BillType == "SaleBackChange" ||
                   json.BillType == "Retail" || json.BillType == "CollectionBill" ||
                   json.BillType == "ShopRetail" || json.BillType == "JoinOrder" ||
                   json.BillType == "JoinPick" || json.BillType == "JoinBackOrder" || json.BillType == "JoinPickBack")
            {
                // ISNULL is applied to each row inside SUM. If no BranchBtype row matches, SUM
                // still returns a single row holding NULL.
                sql += @"SELECT  SUM(ISNULL(( BB.ARTotal - BB.APTotal ), 0)) ApArTotal,SUM(ISNULL(BB.deposit,0)) YpYrTotal,'' CreditLimit
                                                    FROM    BranchBtype BB
                                               LEFT JOIN Btype B ON BB.BtypeID = B.TypeId
                                                WHERE   b.TypeId=@BtypeID  and bb.BranchID=@BranchID";

                returnDT = dbHelper.Query(sql, paras).Tables[0];
            }
            else if (json.BillType == "PayBill" || json.BillType == "BuyOrder" ||
                json.BillType == "Buy" || json.BillType == "BuyBack")
            {
                // This branch has no ISNULL around the balance difference, so a row with a null
                // ARTotal or APTotal adds nothing to the sum.
                sql += @"SELECT  SUM( BB.APTotal - BB.ARTotal ) ApArTotal,SUM(ISNULL(BB.prepayment,0)) YpYrTotal,'' CreditLimit
                                                            FROM    BranchBtype BB
                                                                    LEFT JOIN Btype B ON BB.BtypeID = B.TypeId
                                                            WHERE   b.TypeId=@BtypeID  and bb.BranchID=@BranchID";

                returnDT = dbHelper.Query(sql, paras).Tables[0];
            }

            return returnDT;
        }

        /// <summary>
        /// Returns a one-row, one-column table holding the number of non-deleted cards that match
        /// both the card number and the transformed password. The caller decides from that count
        /// whether binding is allowed.
        /// </summary>
        public override DataTable Wx_UserBindVipCard(ReqJsonwx_UserBindVipCard json)
        {
            string passWord = SysPassWord(json.PassWord, 1);
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@PassWord", SqlDbType.VarChar) { Value = passWord },
                new SqlParameter("@CardNo", SqlDbType.VarChar) { Value = json.VipCardNo }
            };
            string sql = @"SELECT COUNT(*) FROM  VipCards WHERE   Deleted='0' And  CardNo=@CardNo AND PassWord=@PassWord";

            return SQLDBManger.getDbHelper(json.DbName).Query(sql, paras).Tables[0];
        }

        /// <summary>
        /// Changes a card password in two steps. It first checks that exactly one non-deleted card
        /// matches the card number and the old password. Only then does it run the update. When the
        /// check fails, only Detail is set and Success is not assigned.
        /// </summary>
        public override ResponseJson Wx_UserModifyPassWord(ReqJsonwx_UserModifyPassWord json)
        {
            ResponseJson result = new ResponseJson();
            DbHelperSQL dbHelper = SQLDBManger.getDbHelper(json.DbName);
            string PassWord = SysPassWord(json.OldPassWord, 1);
            SqlParameter[] paras = new SqlParameter[]{                
                new SqlParameter("@PassWord", SqlDbType.VarChar) { Value = PassWord },
                new SqlParameter("@CardNo", SqlDbType.VarChar) { Value = json.VipCardNo }
            };
            string checkSql = @"SELECT COUNT(*) FROM  VipCards WHERE   Deleted='0' And  CardNo=@CardNo AND PassWord=@PassWord";
            string isHave = dbHelper.Query(checkSql, paras).Tables[0].Rows[0][0].ToString();
            // Compares the count as text, so a count of 2 (duplicate card numbers) is treated the
            // same as a wrong password.
            if (isHave == "1")
            {
                string newPassWord = SysPassWord(json.NewPassWord, 1);
                // New parameter objects are created instead of reusing the check's array, and the
                // new password goes through the same SysPassWord mode 1 transform.
                paras = new SqlParameter[]{                
                new SqlParameter("@PassWord", SqlDbType.VarChar) { Value = newPassWord },
                new SqlParameter("@CardNo", SqlDbType.VarChar) { Value = json.VipCardNo }
            };
                // The update matches on card number alone. Every non-deleted row with that CardNo
                // gets the new password.
                string sql = @"Update VipCards set PassWord=@PassWord where Deleted='0' And  CardNo=@CardNo";
                int res = dbHelper.ExecuteSql(sql, paras);
                // Any affected row counts as success, and zero rows give "0".
                result.Success = res > 0 ? "1" : "0";
            }
            else
            {
                result.Detail = "密码错误";
            }
            return result;

        }

        /// <summary>
        /// 按逗号拆分编号，生成参数化的 like 条件
        /// </summary>
        private string LikeWhere(string column, string ids, string prefix, List<SqlParameter> paraList)
        {
            // Splitting an empty string gives one empty element, which becomes a prefix match on
            // '' and so matches any non-null value. A null ids value throws before any SQL is
            // built, so callers check IsNullOrEmpty first. Each piece adds one parameter to
            // paraList, numbered from 0 in order. For example, prefix "ktypeId" with "A,B" adds
            // @ktypeId0 = A and @ktypeId1 = B.
            string[] idArray = ids.Split(',');
            string result = "";
            for (int i = 0; i < idArray.Length; i++)
            {
                string name = "@" + prefix + i;
                // The conditions are joined with or and no parentheses, so callers wrap the
                // returned text in ( ) before adding it after AND.
                result += (i == 0 ? "" : " or ") + column + " like " + name + " + '%'";
                paraList.Add(new SqlParameter(name, SqlDbType.VarChar) { Value = idArray[i] });
            }
            return result;
        }

    }
}
