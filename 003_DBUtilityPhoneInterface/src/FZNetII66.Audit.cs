/*
 * Builds T-SQL text from request objects and runs it on the database helper that
 * SQLDBManger.getDbHelper returns for the request's DbName. The code covers a paged customer
 * receivable/payable detail listing and a bill approval workflow: listing and counting bills,
 * approving and un-approving them, reading approval history and step reasons, and checking
 * permission, submission and last-level status. Text values pass through SqlText and go inside
 * quotes, while numeric values pass through SqlNumberOrNull and go in unquoted. Approval and
 * un-approval first run a stored procedure and read its scalar return value; only when that value
 * is "0" and the bill's IfAudit flag matches does a follow-up quantity procedure run.
 */
using DBUtility.DBManager;
using Model;
using Model.JsonClass;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    ///  佛展II系列
    /// </summary>
    partial class FZNetII66:BasePhoneInterface
    {
        /// <summary>
        /// Returns "" for null; otherwise returns ToString with every single quote doubled, so the
        /// text can sit between single quotes in a T-SQL literal. For example, ab'c becomes ab''c.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Trims the value and parses it as a long. The number's text goes into SQL unquoted; null,
        /// non-numeric text or a value outside the long range becomes the keyword NULL. For
        /// example, " 42 " gives 42 and "4x" gives NULL.
        /// </summary>
        private static string SqlNumberOrNull(object value)
        {
            long number;
            return value != null && long.TryParse(value.ToString().Trim(), out number) ? number.ToString() : "NULL";
        }

        #region 获取客户往来统计
        /// <summary>
        /// Unions four row sources for one customer (BTypeID_) between BeginDate and EndDate and
        /// returns a single 50-row page of them. Placeholders {0} to {3} mean the same values in
        /// all four queries: begin date, end date, customer id and the optional red-bill filter.
        /// </summary>
        public override System.Data.DataTable GetBTypeARAPTotalDetailList(BTypeARAPTotalDetailList json)
        {
            // The filter stays empty unless IncludeRedBill is exactly "0", so null or any other
            // value keeps bills of every RedWord state. The alias dn exists in all four queries,
            // so one string serves each of them.
            string strWhere2 = "";
            if (json.IncludeRedBill == "0")
                strWhere2 = "  and  dn.RedWord='F'";
            // Gives detail-line rows (DlyData) of vouchers whose dlya rows carry the first account
            // id with a nonzero total and a listed vchtype, grouped per bill, product and
            // employee. A negative Tax_total is negated into AddTotal and a positive one goes to
            // RecTotal; for example, -120 gives AddTotal 120 and RecTotal 0. Qty, price and total
            // are summed and cast through DECIMAL(18,8) to VARCHAR(20), which keeps them
            // compatible with the '' columns of sql3 and sql4 in the UNION ALL.
            string sql = string.Format(@"
                                    SELECT BillID,BillType,BillCode,BillDate,PTypeCode,PTypeName,ETypeCode,ETypeName,
                                    CAST(CAST(SUM(Qty)AS DECIMAL(18,8)) AS VARCHAR(20)) Qty,
                                    CAST(CAST(SUM(price)AS DECIMAL(18,8)) AS VARCHAR(20)) price,
                                    CAST(CAST(SUM(total) AS DECIMAL(18,8)) AS VARCHAR(20)) total,
                                    SUM(AddTotal) AddTotal,SUM(RecTotal) RecTotal   FROM (	
                                                    SELECT  dn.vchcode BillID,dn.vchtype BillType,dn.Number BillCode,dn.date BillDate,p.UserCode PTypeCode,p.FullName PTypeName,e.UserCode ETypeCode,e.FullName ETypeName,
                                                       b.Qty  Qty,b.price price,b.Tax_total Total,
                                                        CASE WHEN b.Tax_total< 0 THEN CAST(-1*b.Tax_total AS DECIMAL(18,8)) ELSE 0  END AS AddTotal,  
                                                        CASE WHEN b.Tax_total> 0 THEN CAST(b.Tax_total AS DECIMAL(18,8)) ELSE 0  END AS RecTotal
                                                    FROM      
                                                        DlyData b  
                                                       -- INNER JOIN dlya a ON b.vchcode = a.vchcode  
                                                        INNER JOIN DlyNdx dn ON dn.Vchcode=b.Vchcode
                                                        LEFT JOIN btype c ON dn.btypeid = c.typeid
                                                        LEFT JOIN Employee e ON e.TypeId=dn.EtypeId
                                                        LEFT JOIN Ptype  p ON p.TypeID=b.PtypeId
                                                    WHERE   '{0}' <= b.[date]  AND '{1}' >= b.[date]  {3}
                                                    --AND dn.atypeid = '0000100005'  
                                                    --AND b.vchtype IN ( 34, 6, 28, 11, 45, 12, 13, 100, 101, 222, 224, 24, 66, 4, 26 )  
                                                    AND dn.Vchcode IN (SELECT VchCode FROM dlya WHERE atypeid = '0000100005' and total<>0 and  vchtype IN ( 34, 6, 28, 11, 45, 12, 13, 100, 101, 222, 224, 24, 66, 4, 26 ))
                                                    AND dn.btypeid ='{2}' 
                                )T1  GROUP BY BillID,BillType,BillCode,BillDate,PTypeCode,PTypeName,ETypeCode,ETypeName", SqlText(json.BeginDate), SqlText(json.EndDate), SqlText(json.BTypeID_), strWhere2);
            // Has the same shape as sql, but for vouchers that carry the second account id, and
            // the sign mapping is reversed. A positive Tax_total becomes AddTotal; for example, 80
            // gives AddTotal 80 and RecTotal 0.
            string sql2 = string.Format(@"
                                    SELECT BillID,BillType,BillCode,BillDate,PTypeCode,PTypeName,ETypeCode,ETypeName,
                                    CAST(CAST(SUM(Qty)AS DECIMAL(18,8)) AS VARCHAR(20)) Qty,
                                    CAST(CAST(SUM(price)AS DECIMAL(18,8)) AS VARCHAR(20)) price,
                                    CAST(CAST(SUM(total) AS DECIMAL(18,8)) AS VARCHAR(20)) total,
                                    SUM(AddTotal) AddTotal,SUM(RecTotal) RecTotal   FROM (	
                                                    SELECT  dn.vchcode BillID,dn.vchtype BillType,dn.Number BillCode,dn.date BillDate,p.UserCode PTypeCode,p.FullName PTypeName,e.UserCode ETypeCode,e.FullName ETypeName,
                                                        b.Qty  Qty,b.price price,b.Tax_total Total,
                                                        CASE WHEN b.Tax_total> 0  THEN  CAST(b.Tax_total AS DECIMAL(18,8))  ELSE 0  END AS AddTotal,
                                                        CASE WHEN b.Tax_total< 0  THEN  CAST(-1*b.Tax_total AS DECIMAL(18,8))  ELSE 0  END AS RecTotal
                                                    FROM     
                                                        DlyData b  
                                                        --INNER JOIN dlya a ON b.vchcode = a.vchcode  
                                                        INNER JOIN DlyNdx dn ON dn.Vchcode=b.Vchcode
                                                        LEFT JOIN btype c ON dn.btypeid = c.typeid
                                                        LEFT JOIN Employee e ON e.TypeId=dn.EtypeId
                                                        LEFT JOIN Ptype  p ON p.TypeID=b.PtypeId
                                                    WHERE   '{0}' <= b.[date]  AND '{1}' >= b.[date]  {3}
                                                    --AND dn.atypeid = '0000200001'  
                                                    --AND b.vchtype IN ( 34, 6, 28, 11, 45, 12, 13, 100, 101, 222, 224, 24, 66, 4, 26 )  
                                                    AND dn.Vchcode IN  (SELECT VchCode FROM dlya WHERE atypeid = '0000200001' and total<>0 and  vchtype IN ( 34, 6, 28, 11, 45, 12, 13, 100, 101, 222, 224, 24, 66, 4, 26 ))
                                                    AND dn.btypeid ='{2}'  
                                    )T2  GROUP BY BillID,BillType,BillCode,BillDate,PTypeCode,PTypeName,ETypeCode,ETypeName", SqlText(json.BeginDate), SqlText(json.EndDate), SqlText(json.BTypeID_), strWhere2);
            // Gives voucher-level rows read from dlya itself for the first account. It keeps only
            // rows with a non-empty UsedType, leaves the product, quantity, price and total
            // columns blank, and maps a negative a.Total to AddTotal just as sql does.
            string sql3 = string.Format(@"SELECT dn.Vchcode BillID,dn.VchType BillType,dn.Number BillCode,dn.Date BillDate,
			                                                '' PTypeCode,'' PTypeName,e.UserCode ETypeCode,e.FullName ETypeName,'' Qty,'' Price,'' Total,
                                                            CASE WHEN a.Total< 0  THEN CAST(-1*a.Total AS DECIMAL(18,8)) ELSE 0 END AddTotal,
                                                            CASE WHEN a.Total> 0  THEN CAST(a.Total AS DECIMAL(18,8)) ELSE 0 END RecTotal
			                                            FROM 
			                                                dbo.dlya a 
			                                                INNER JOIN  DlyNdx dn ON a.VchCode=dn.Vchcode
			                                                LEFT JOIN Employee e ON e.TypeId=a.EtypeId
			                                            WHERE  '{0}' <= a.[date]  
			                                            AND '{1}' >= a.[date] {3}  and  a.Vchcode IN  (SELECT VchCode FROM dlya WHERE atypeid = '0000100005' and total<>0 and vchtype IN ( 34, 6, 28, 11, 45, 12, 13, 100, 101, 222, 224, 24, 66, 4, 26 ))
		                                                AND  a.UsedType!='' and a.btypeid ='{2}'", SqlText(json.BeginDate), SqlText(json.EndDate), SqlText(json.BTypeID_), strWhere2);

            // Is the voucher-level counterpart of sql2: it reads rows for the second account, and
            // a positive a.Total becomes AddTotal.
            string sql4 = string.Format(@"SELECT dn.Vchcode BillID,dn.VchType BillType,dn.Number BillCode,dn.Date BillDate,
			                                               '' PTypeCode,'' PTypeName, e.UserCode ETypeCode,e.FullName ETypeName,'' Qty,'' Price,'' Total,
                                                            CASE WHEN a.Total> 0  THEN CAST(a.Total AS DECIMAL(18,8)) ELSE 0 END AddTotal,
                                                            CASE WHEN a.Total< 0  THEN CAST(-1*a.Total AS DECIMAL(18,8)) ELSE 0 END RecTotal
			                                            FROM 
			                                                dbo.dlya a 
			                                                INNER JOIN  DlyNdx dn ON a.VchCode=dn.Vchcode
			                                                LEFT JOIN Employee e ON e.TypeId=a.EtypeId
			                                            WHERE  '{0}' <= a.[date]  
			                                            AND '{1}' >= a.[date]  {3} and  a.Vchcode IN  (SELECT VchCode FROM dlya WHERE atypeid = '0000200001' and total<>0 and  vchtype IN ( 34, 6, 28, 11, 45, 12, 13, 100, 101, 222, 224, 24, 66, 4, 26 ))
		                                                AND  a.UsedType!='' and a.btypeid ='{2}'", SqlText(json.BeginDate), SqlText(json.EndDate), SqlText(json.BTypeID_), strWhere2);
            // Numbers the combined rows by BillDate descending, then BillID ascending, and keeps
            // rows (CountNub-1)*50+1 to CountNub*50. For example, CountNub 3 gives rows 101 to
            // 150. A null CountNub converts to 0, which gives the range -49 to 0 and so no rows;
            // non-numeric text makes Convert.ToInt32 throw.
            string sql5 = string.Format(@"Select * from ( SELECT  ROW_NUMBER()OVER(order BY BillDate DESC,BillID ASC ) num,* FROM (
                                                                  {0}   UNION ALL  {1}  UNION ALL  {2}  UNION ALL  {3} 
                                                                    ) T1 ) T2 WHERE num BETWEEN {4} AND {5} ", sql, sql2, sql3, sql4, (Convert.ToInt32(json.CountNub) - 1) * 50 + 1, Convert.ToInt32(json.CountNub) * 50);
            // Query returns a DataSet, and the paged SELECT is its only result set, so Tables[0]
            // is the page.
            return SQLDBManger.getDbHelper(json.DbName).Query(sql5).Tables[0];
        }
        #endregion

        #region 审核
        #region 获取单据
        /// <summary>
        ///  获取已审核单据数据
        /// </summary>
        public override DataTable GetApprovedBillList(GetApprovedBillList json)
        {
            // IfAudit goes in unquoted and becomes NULL when it is not numeric. The input-number
            // slot {5} is always given "", and the employee, customer, comment and both ktype
            // parameters are fixed empty. beginPage is (CountNub-1)*50 and endPage is CountNub*50,
            // so page 2 passes 50 and 100.
            string sql = string.Format(@"
                                    EXEC   Pr_Belrator_AuditingBillReport
                                                @IFAudit_Bill={0},
                                                @szBeginData=N'{1}',
                                                @szEndData=N'{2}',
                                                @vchtype_Bill=N'{3}',
                                                @branchid_Bill=N'{4}',
                                                @etypeid_Bill=N'',
                                                @inputno_Bill=N'{5}',
                                                @btypeid_Bill=N'',
                                                @numberid_Bill=N'{6}',
                                                @summary_Bill=N'{7}',
                                                @comment_Bill=N'',
                                                @ktypeid=N'',
                                                @ktypeid2=N'',
                                                @OperatorID=N'{8}',
                                                @beginPage={9},
                                                @endPage={10}",
                                                 SqlNumberOrNull(json.IfAudit), SqlText(json.BeginDate), SqlText(json.EndDate), SqlText(json.BillType), SqlText(json.STypeID_), "", SqlText(json.BillCode), SqlText(json.Comment), SqlText(json.UserID_), (Convert.ToInt32(json.CountNub) - 1) * 50, Convert.ToInt32(json.CountNub) * 50);
            // Table_strProc returns a DataTable directly, so the procedure's result comes back
            // without a Tables[0] step.
            return SQLDBManger.getDbHelper(json.DbName).Table_strProc(sql);

        }

        /// <summary>
        ///  获取单据审核数量统计
        /// </summary>
        public override DataTable GetAuditBillQty(GetAuditBillQty json)
        {
            // Uses the same date, branch, operator and IfAudit filters as GetApprovedBillList, but
            // has no paging and always passes an empty bill type, so the sum covers every bill
            // type.
            string sql = string.Format(@"EXEC [Pr_Belrator_AuditingBillSum] 
                                                                @IFAudit_Bill={0},
                                                                @szBeginData=N'{1}',
                                                                @szEndData=N'{2}',
                                                                @vchtype_Bill=N'',
                                                                @branchid_Bill=N'{3}',
                                                                @inputno_Bill=N'{4}',
                                                                @btypeid_Bill=N'',
                                                                @OperatorID=N'{5}'", SqlNumberOrNull(json.IfAudit), SqlText(json.BeginDate), SqlText(json.EndDate), SqlText(json.STypeID_), "", SqlText(json.UserID_));
            return SQLDBManger.getDbHelper(json.DbName).Table_strProc(sql);
        }
        #endregion

        #region 提交单据审核

        /// <summary>
        ///  提交单据审核
        /// </summary>
        public override string BillAuditingDeal(SubmitBillAudit json)
        {
            // One helper instance runs the approval procedure and every follow-up statement, so
            // all of them go to the same DbName database.
            DbHelperSQL sqlHelperGJP = SQLDBManger.getDbHelper(json.DbName);
            //执行审核
            string sql = string.Format(@"
                        DECLARE @count INT 
                        EXEC @count=Pr_Belrator_BillAuditingDeal 
                                 @OperatorID=N'{0}',
                                 @nBillID={1},
                                 @AudStat={2},
                                 @AudExplain=N'{3}',
                                 @BillIndexType=N'{4}'
                        SELECT @count", SqlText(json.UserID_), SqlNumberOrNull(json.BillNumberID), SqlNumberOrNull(json.AuditState), SqlText(json.AuditExplain), SqlText(json.BillIType));
            //1、审核通过，2审核不通过  0通过 -1不通过
            string count = sqlHelperGJP.Table_strProc(sql).Rows[0][0].ToString();

            // Index type "0" is followed up on DlyNdxOrder. The IfAudit read runs after the
            // approval procedure, so it sees the state that procedure left. The reference quantity
            // is updated with sign 1 only when AuditState is "1", the procedure returned "0" and
            // IfAudit is now "1".
            if (json.BillIType == "0")
            {
                string str = " SELECT IfAudit FROM DlyNdxOrder WHERE Vchcode = " + SqlNumberOrNull(json.BillNumberID) + "";
                DataTable dt = sqlHelperGJP.Query(str).Tables[0];
                // Requiring Rows.Count > 0 means a voucher with no DlyNdxOrder row skips the
                // update instead of failing on Rows[0].
                if (json.AuditState == "1" && count == "0" && dt != null && dt.Rows.Count > 0 && dt.Rows[0][0].ToString() == "1")
                {
                    //给参考量赋值
                    string sql2 = "DECLARE @ret INT; exec @ret=BillOrderUpdateVirtualQty @vchcode=" + SqlNumberOrNull(json.BillNumberID) + ",@sign=1; select @ret";
                    // The return value of the quantity procedure is not read, so it never changes
                    // the count returned to the caller.
                    sqlHelperGJP.Table_strProc(sql2);
                }
            }
            // Index type "2" is followed up on DlyNdxNtf under the same three conditions, but it
            // calls BillReverseUpdateNtfQty instead.
            if (json.BillIType == "2")
            {
                string strsss = "SELECT IfAudit FROM DlyNdxNtf WHERE Vchcode = " + SqlNumberOrNull(json.BillNumberID) + "";
                DataTable dtsss = sqlHelperGJP.Query(strsss).Tables[0];
                if (json.AuditState == "1" && count == "0" && dtsss != null && dtsss.Rows.Count > 0 && dtsss.Rows[0][0].ToString() == "1")
                {
                    // Unlike the order branch, this one passes vchcode as a quoted N'' string
                    // built with SqlText rather than as an unquoted number.
                    string strWhere = @"DECLARE @p VARBINARY(200);
                                                                            EXEC @p =BillReverseUpdateNtfQty @vchcode=N'" + SqlText(json.BillNumberID) + "'\r\n                                                                           SELECT @p";
                    sqlHelperGJP.Table_strProc(strWhere);
                }
            }
            // Returns the approval procedure's raw return value as text; for example, "0" is what
            // enables the follow-up updates above.
            return count;
        }

        /// <summary>
        ///  单据反审核
        /// </summary>
        public override string UnCheckBill(Model.JsonClass.SubmitBillAudit json)
        {
            // Un-approves a bill and turns the procedure's numeric return into either "0" or a
            // Chinese message for the user.
            DbHelperSQL sqlHelperGJP = SQLDBManger.getDbHelper(json.DbName);

            //根据单据获取审核流程所属机构
            string sql = string.Format("SELECT TOP 1 af.BranchID FROM dbo.AuditingBill ab INNER JOIN \r\n                                 AuditingFlowSet af ON ab.AuditingID = af.AuditingID  WHERE VchCode='{0}'", SqlText(json.BillNumberID));
            // Looks up the branch of the approval flow linked to the bill. A bill with no
            // AuditingBill row joined to a flow gets the generic failure message, and the
            // procedure never runs.
            DataTable dtable = sqlHelperGJP.Query(sql).Tables[0];
            if (dtable.Rows.Count < 1)
            {
                return "单据反审核失败，请确认后重试！";
            }
            else
            {
                //审核
                #region 审核
                string sqlUpdate = string.Format(@"
                                        DECLARE @count INT    
                                        EXEC @count=Pr_Belrator_UnCheckBill 
                                                 @OperatorId=N'{0}',
                                                 @BillNumberId={1},
                                                 @BillType={2},
                                                 @branchid=N'{3}'
                                        SELECT @count", SqlText(json.UserID_), SqlNumberOrNull(json.BillNumberID), SqlNumberOrNull(json.BillIType), dtable.Rows[0]["BranchID"].ToString());

                // The procedure receives the flow branch from the first lookup row as @branchid,
                // and its scalar return decides both the quantity follow-up and the message.
                string count = sqlHelperGJP.Table_strProc(sqlUpdate).Rows[0][0].ToString();
                #endregion
                //2.订单的反审核时修改参考量
                if (json.BillIType == "8" || json.BillIType == "7")
                {
                    #region 反审核
                    // Only for index types "8" and "7": when the procedure returned "0" and
                    // DlyNdxOrder IfAudit reads "2", the reference quantity is updated with sign
                    // -1. This reverses the sign 1 update that BillAuditingDeal applies.
                    string sql2 = " SELECT IfAudit FROM DlyNdxOrder WHERE Vchcode = " + SqlNumberOrNull(json.BillNumberID) + "";
                    DataTable dt2 = sqlHelperGJP.Query(sql2).Tables[0];
                    if (count == "0" && dt2 != null && dt2.Rows.Count > 0 && dt2.Rows[0][0].ToString() == "2")
                    {
                        // Any exception from the quantity update is swallowed, so the message
                        // below still depends only on count.
                        try
                        {
                            string sql3 = "DECLARE @ret INT; exec  @ret=BillOrderUpdateVirtualQty @vchcode=" + SqlNumberOrNull(json.BillNumberID) + ",@sign=-1;select @ret";
                            sqlHelperGJP.Table_strProc(sql3);

                        }
                        catch (Exception)
                        {
                        }

                    }
                    #endregion
                }
                string message = string.Empty;
                #region 状态
                // "0" passes through unchanged as the success marker, and the codes "-1" to "-14"
                // each map to a fixed message. For example, "-3" says the bill is already posted.
                // Any other value, including one not listed, falls to the generic failure text.
                switch (count)
                {
                    case "0":
                        message = "0";
                        break;
                    case "-1":
                        message = "审核不通过，无需反审核！";
                        break;
                    case "-2":
                        message = "您不是审核人，不能进行反审核！";
                        break;
                    case "-3":
                        message = "该单据已经过账，不能进行反审核！";
                        break;
                    case "-4":
                        message = "订单已经被调用过，不能进行反审核！";
                        break;
                    case "-5":
                        message = "反审核失败，请确认后重试！";
                        break;
                    case "-6":
                        message = "该种单据没有设置审核，无需进行反审核！";
                        break;
                    case "-7":
                        message = "该单据没有提交审核，役有审核记录，无需进行反审核！";
                        break;
                    case "-8":
                        message = "该单隔已经在智能配货中暂存，现在不能进行反审核！";
                        break;
                    case "-9":
                        message = "重新处理通知数失败！";
                        break;
                    case "-10":
                        message = "单据存在下游单据，无法反审核";
                        break;
                    case "-11":
                        message = "委外订单已经被调用过，不能进行反审核！";
                        break;
                    case "-12":
                        message = "收货检验单已经被调用过，不能进行反审核！";
                        break;
                    case "-13":
                        message = "由 366Ec 订货生成的订单不能反审核！";
                        break;
                    case "-14":
                        message = "物料需求单已经被调用过，不能进行反审核！";
                        break;
                    default:
                        message = "单据反审核失败，请确认后重试！";
                        break;
                }
                #endregion
                return message;
            }
        }

        /// <summary>
        /// 获取单据审核历史记录
        /// </summary>
        public override DataSet GetBillAuditHistory(GetBillAuditHistory json)
        {
            // Sends two statements in one batch, so the DataSet holds two tables: first the bill
            // header, then the approval steps.
            DbHelperSQL sqlHelperGJP = SQLDBManger.getDbHelper(json.DbName);

            //单据信息
            string sql = string.Format(@"SELECT t.*,T2.CreateDate FROM ( 
                                                           SELECT TOP 1 a.BillDate,a.VchCode,a.IfAudit,a.BillDetail,a.StepReasons,b.BillType,b.AuditingType,e.FullName FROM AuditingBill a,AuditingFlowSet b,Employee e
                                                          WHERE a.AuditingID = b.AuditingID AND a.ETypeID = e.TypeID  AND a.VchCode={0} AND b.BillType={1}
                                                 UNION ALL
                                                          SELECT TOP 1 a.BillDate, a.VchCode, a.IfAudit, a.BillDetail, a.StepReasons,{1} as BillType, 1 as AuditingType, e.FullName FROM AuditingBill a, Employee e
                                                          WHERE a.AuditingID = 0 AND a.ETypeID = e.TypeID  AND a.VchCode = {0}
                                                ) T
                                                INNER JOIN
                                                (
	                                                SELECT Vchcode,CreateDate FROM dbo.DlyNdx WHERE VchType={1}
		                                                UNION ALL
	                                                SELECT Vchcode,CreateDate FROM dbo.DlyNdxOrder WHERE VchType={1}
		                                                UNION ALL
	                                                SELECT Vchcode,CreateDate FROM dbo.DlyNdxNtf  WHERE VchType={1}
                                                ) T2 ON T.VchCode=T2.Vchcode;", SqlNumberOrNull(json.BillNumberD), SqlNumberOrNull(json.BillType));
            //审核队列
            sql += @"SELECT a.AuditingDescription AS StepName,CASE WHEN ISNULL(d.FullName,'')='' THEN '管理员' ELSE ISNULL(d.FullName,'') END as UserName,
                                                    CASE c.AuditingType WHEN 1 THEN '顺序审核' WHEN 2 THEN '任意审核' WHEN 3 THEN '会签审核' END AS AudiType,a.AuditingStep,
                                                    ISNULL(dep.FullName,'') DeptName,a.ETypeID
                                            FROM dbo.AuditingFlowDetail a 
                                                    INNER JOIN dbo.AuditingFlowSet c ON a.AuditingID = c.AuditingID 
                                                    LEFT JOIN dbo.Employee d ON a.ETypeID = d.TypeId
                                                    LEFT JOIN dbo.Department dep ON d.Dtypeid=dep.TypeId
                                            WHERE EXISTS(SELECT 1 FROM dbo.AuditingBill b WHERE b.VchCode =" + SqlNumberOrNull(json.BillNumberD) + " AND a.AuditingID = b.AuditingID)\r\n                                            ORDER BY a.AuditingStep";
            // Query returns every result set of the batch, and the DataSet is handed back
            // unchanged.
            return sqlHelperGJP.Query(sql);
        }
        #endregion

        #region 获取单据审核原因

        /// <summary>
        /// 获取单据审核原因
        /// </summary>
        public override string GetBillAndits(GetBillAndits json)
        {
            // Returns the reasons recorded for the current user's approval step, joined with ";".
            // It returns "" when the user has no step and is not "00000", and "-10" when the bill
            // has no flow.
            string voidstr = "";
            DbHelperSQL sqlHelperGJP = SQLDBManger.getDbHelper(json.DbName);
            //根据单据获取审核流程所属机构
            string sql = string.Format(@"SELECT TOP 1 af.BranchID FROM dbo.AuditingBill ab INNER JOIN 
                                 AuditingFlowSet af ON ab.AuditingID = af.AuditingID  WHERE VchCode='{0}'", SqlText(json.BillNumberID));
            DataTable dtable = sqlHelperGJP.Query(sql).Tables[0];
            if (dtable.Rows.Count < 1)
            {
                return "-10";
            }
            //获取审核单据权限
            string sqlstr = string.Format(@"SELECT FD.AuditingStep,fs.AuditingType FROM  
                                                                AuditingFlowDetail FD LEFT JOIN  AuditingFlowSet FS ON FS.AuditingID=FD.AuditingID
                                                                WHERE  FS.BranchID like'{0}%'  AND fs.IfUse='1' AND FS.BillType='{1}' AND FD.ETypeID='{2}'", dtable.Rows[0][0].ToString(), SqlText(json.BillType), SqlText(json.UserID_));
            // Matches flows whose BranchID starts with the bill's flow branch, so branch 001 also
            // matches 00102. Only enabled flows of the given bill type that list this user are
            // kept.
            DataTable dt = sqlHelperGJP.Query(sqlstr).Tables[0];
            string sqlstr1 = string.Format("SELECT StepReasons FROM  dbo.AuditingBill WHERE VchCode='{0}'", SqlText(json.BillNumberID));
            DataTable dtable1 = sqlHelperGJP.Query(sqlstr1).Tables[0];
            // && binds tighter than ||, so the condition is true either when the user has step
            // rows and the bill has a reasons row, or when the user id is "00000" whatever dt
            // holds. For "00000" the step becomes "0".
            if (dt.Rows.Count > 0 && dt != null && dtable1.Rows.Count > 0 && dtable1 != null || json.UserID_ == "00000" && dtable1 != null)
            {
                string fanhui = "";
                //特别审核时，审核级别就为0
                string Step = json.UserID_=="00000"? "0" : dt.Rows[0]["AuditingStep"].ToString();
                // StepReasons is split on 'и' into entries, and each entry is split on 'ж' into a
                // step and a reason. Every entry whose step equals Step adds its reason plus ";".
                // For example, with Step "1", "1жAи2жBи1жC" gives "A;C;".
                string[] strArray = dtable1.Rows[0][0].ToString().Split('и');
                foreach (var item in strArray)
                {
                    var itemvoid = item.Split('ж');
                    if (itemvoid[0] == Step)
                    {
                        fanhui += itemvoid[1] + ";";
                    }
                }
                voidstr = fanhui;
            }
            // Stays "" when the permission check above fails.
            return voidstr;
        }

        /// <summary>
        /// 获取单据审核原因
        /// </summary>
        public override string GetBillAuditReason(GetBillAuditReason json)
        {
            // Works like GetBillAndits, but the result is "type label,flag,reasons". For a
            // sequential flow, the step used is the user's next step above the level recorded in
            // BillDetail.
            string voidstr = "";
            DbHelperSQL sqlHelperGJP = SQLDBManger.getDbHelper(json.DbName);
            //根据单据获取审核流程所属机构
            string sql = string.Format(@"SELECT TOP 1 af.BranchID FROM dbo.AuditingBill ab INNER JOIN 
                                 AuditingFlowSet af ON ab.AuditingID = af.AuditingID  WHERE VchCode='{0}'", SqlText(json.BillID));
            DataTable dtable = sqlHelperGJP.Query(sql).Tables[0];
            if (dtable.Rows.Count < 1)
            {
                return "-10";
            }
            //获取审核权限
            string sqlstr = string.Format(@"SELECT FD.AuditingStep,fs.AuditingType FROM  
                                                                AuditingFlowDetail FD LEFT JOIN  AuditingFlowSet FS ON FS.AuditingID=FD.AuditingID
                                                                WHERE  FS.BranchID like'{0}%'  AND fs.IfUse='1' AND FS.BillType='{1}' AND FD.ETypeID='{2}'", dtable.Rows[0][0].ToString(), SqlText(json.BillType), SqlText(json.GraspUserID));
            DataTable dt = sqlHelperGJP.Query(sqlstr).Tables[0];
            // ISNULL turns missing StepReasons or BillDetail into "", so the Split and
            // IsNullOrWhiteSpace calls below see text instead of DBNull.
            string sqlstr1 = string.Format("SELECT ISNULL(StepReasons,'') AS StepReasons,ISNULL(BillDetail,'') AS BillDetail FROM  dbo.AuditingBill WHERE VchCode='{0}'", SqlText(json.BillID));
            DataTable dtable1 = sqlHelperGJP.Query(sqlstr1).Tables[0];
            // Uses the same precedence as GetBillAndits: either the user has permission rows and a
            // reasons row exists, or the user is "00000".
            if (dt.Rows.Count > 0 && dt != null && dtable1.Rows.Count > 0 && dtable1 != null || json.GraspUserID == "00000" && dtable1 != null)
            {
                string fanhui = "";
                string isrea = "0";
                //根据审核类型判断（特别审核、顺序审核、任意审核）
                string auditingType = json.GraspUserID == "00000" ? "0" : dt.Rows[0]["AuditingType"].ToString();
                switch (auditingType)
                {
                    case "0":
                        auditingType = "特别审核";
                        break;
                    case "1":
                        auditingType = "顺序审核";
                        break;
                    case "2":
                        auditingType = "任意审核";
                        break;
                    default:
                        auditingType = "会签审核";
                        break;
                }
                string Step = json.GraspUserID == "00000" ? "0" : dt.Rows[0]["AuditingStep"].ToString();
                //如果是顺序审核，找系统已经审核的最大级别
                if (auditingType == "顺序审核" && json.GraspUserID != "00000")
                {
                    // For sequential flows, BillDetail is split on 'и' and its second-to-last
                    // entry is split on 'ж', and field index 6 is read as an already-reached
                    // level. Step becomes the first of the user's rows whose AuditingStep is
                    // higher; for example, level 1 with user steps 1, 2, 3 gives "2". The query
                    // has no ORDER BY, so "first" follows the database's row order, and with no
                    // higher row Step keeps its first value.
                    string billdetailstr = dtable1.Rows[0]["BillDetail"].ToString();
                    if (!string.IsNullOrWhiteSpace(billdetailstr))
                    {
                        string[] str = billdetailstr.Split('и');
                        string[] detail = str[str.Length - 2].Split('ж');
                        //找该登陆用户   当前登录级别【当前登录级别> 待审核存储第7位级别】
                        List<DataRow> workType = (from T in dt.AsEnumerable()
                                                  where Convert.ToInt32(T["AuditingStep"]) > Convert.ToInt32(detail[6])
                                                  select T).ToList();
                        if (workType.Count > 0)
                        {
                            Step = workType[0]["AuditingStep"].ToString();
                        }
                    }
                }
                // Collects matching reasons exactly as GetBillAndits does, and also sets isrea to
                // "1" when any matching reason contains the text 出入库校验.
                string[] strArray = dtable1.Rows[0]["StepReasons"].ToString().Split('и');
                foreach (var item in strArray)
                {
                    var itemvoid = item.Split('ж');
                    if (itemvoid[0] == Step)
                    {
                        if (itemvoid[1].Contains(@"出入库校验"))
                        {
                            isrea = "1";
                        }
                        fanhui += itemvoid[1] + ";";
                    }
                }
                // For example, this gives "顺序审核,1,A;C;". When the check above fails, "" is
                // returned instead.
                voidstr = auditingType + "," + isrea + "," + fanhui;
            }
            return voidstr;
        }

        #endregion

        #region 回调

        /// <summary>
        /// 查看当前审核人员是否有审核权限 true有权限，false无权限
        /// </summary>
        public override bool IsUserAudits(string billID, string BillIndexType, string dBName, string loginID)
        {
            // Chooses the check procedure from BillIndexType: "1" and "2" each have their own, and
            // any other value, null included, uses the order variant with index 0. The user counts
            // as permitted when the procedure returns at least one row, and any exception gives
            // false.
            try
            {
                string Str = "";
                switch (BillIndexType)
                {
                    case "1":
                        Str = string.Format(@"EXEC Pr_Belrator_BillAudtingCheckReason 
                                            @vchcode = {0}, --bigint
                                            @BillIndexType = 1, --int
                                            @OperatorID = '{1}'", SqlNumberOrNull(billID), SqlText(loginID));
                        break;
                    case "2":
                        Str = string.Format(@"EXEC PR_Belrator_BillAudtingCheckReason_Ntf 
                                            @vchcode = {0}, --bigint
                                            @BillIndexType = 2, --int
                                            @OperatorID = '{1}'", SqlNumberOrNull(billID), SqlText(loginID));
                        break;
                    default:
                        Str = string.Format(@"EXEC PR_Belrator_BillAudtingCheckReason_Order 
                                            @vchcode = {0}, --bigint
                                            @BillIndexType = 0, --int
                                            @OperatorID = '{1}'", SqlNumberOrNull(billID), SqlText(loginID));
                        break;
                }
                DataTable dt = SQLDBManger.getDbHelper(dBName).Table_strProc(Str);
                return dt.Rows.Count > 0 && dt != null ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 提交审核
        /// </summary>
        public override bool SubAudits(string billID, string billTypeID, string billIndexType, string loginID, string dBName)
        {
            // Submits the bill into the approval flow through Pr_Belrator_AddDataToAuditingBill.
            // It passes the table name that GetGJPTabName returns for billTypeID, and it treats
            // any exception as a failed submission.
            try
            {
                string tabName = GetGJPTabName(billTypeID);
                string Str = string.Format(@"DECLARE @S INT
                                                                            EXEC @S=Pr_Belrator_AddDataToAuditingBill 
                                                                            @VchCode = {0}, -- bigint
                                                                            @BillIndexType = {1}, -- int
                                                                            @OperatorETypeID = '{2}', -- varchar(50)
                                                                            @JoinBill = NULL, -- bit
                                                                            @tbName = '{3}' -- varchar(50)
                                                                            SELECT @S ", SqlNumberOrNull(billID), SqlNumberOrNull(billIndexType), SqlText(loginID), tabName);
                //0为成功，1提交审核失败
                DataSet ds = SQLDBManger.getDbHelper(dBName).Query(Str);

                // Reads the last result set, which is the closing SELECT @S of the batch, so any
                // result sets the procedure emits before it are skipped. A value of "0" means
                // success.
                DataTable dt = ds.Tables[ds.Tables.Count - 1];
                return dt.Rows.Count > 0 && dt.Rows[0][0].ToString() == "0" ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region 是否是最后审核人判断
        /// <summary>
        /// Converts billtype with Billtype.ConverToGraspBillID, then returns false when the bill
        /// has no linked flow branch.
        /// </summary>
        public override bool IsLastLevel(Model.JsonClass.SubmitBillAudit json, string billtype)
        {
            string treeID = Billtype.ConverToGraspBillID(billtype, json.DbName);
            DbHelperSQL sqlHelperGJP = SQLDBManger.getDbHelper(json.DbName);
            //根据单据获取审核流程所属机构
            string sql = string.Format(@"SELECT TOP 1 af.BranchID FROM dbo.AuditingBill ab INNER JOIN 
                                 AuditingFlowSet af ON ab.AuditingID = af.AuditingID  WHERE VchCode='{0}'", SqlText(json.BillNumberID));
            DataTable dtable = sqlHelperGJP.Query(sql).Tables[0];
            if (dtable.Rows.Count < 1)
            {
                return false;
            }
            //判断当前审核人是不是最后一道审核的人
            string strvoid = string.Format(@"SELECT a.BillType,a.AuditingLevel,b.AuditingStep,b.ETypeID FROM AuditingFlowSet a
                                        JOIN AuditingFlowDetail b ON a.AuditingID=b.AuditingID
                                        WHERE a.AuditingType='1' AND a.BillType='{0}' AND a.BranchID='{1}' AND IfUse='1'  AND b.AuditingStep!='0'
                                        and a.AuditingLevel=b.AuditingStep
                                        AND b.ETypeID='{2}'
                                        UNION ALL --特审
                                        SELECT a.BillType,a.AuditingLevel,b.AuditingStep,b.ETypeID FROM AuditingFlowSet a
                                        JOIN AuditingFlowDetail b ON a.AuditingID=b.AuditingID
                                        WHERE a.AuditingType='1' AND a.BillType='{0}' AND a.BranchID='{1}' AND IfUse='1'  AND b.AuditingStep='0'
                                        and a.AuditingLevel=b.AuditingStep
                                        AND b.ETypeID='{2}'", treeID, dtable.Rows[0][0].ToString(), SqlText(json.UserID_));
            DataTable dt = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName).Query(strvoid).Tables[0];
            // Any matching row means the user holds the flow's final level; no row gives false.
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
