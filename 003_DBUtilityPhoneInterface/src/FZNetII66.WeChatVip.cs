/*
 * Reads and updates a store's SQL Server database for a phone and WeChat front end: member card
 * summary and history, deposited goods, branch address filling, submitting a shelving task, a
 * filtered bill list, and a bill's payment lines. Each override builds its SQL text with values
 * passed as SqlParameter objects and picks the database through SQLDBManger.getDbHelper with the
 * request's database name. Single lookups return Query(...).Tables[0]. The history and list
 * methods pass sql_table a dictionary asking for paging, starting at the request's CountNub, 50
 * rows a page. The bill list also relies on the class helpers GetUserPower, StrConverToWhereLikes
 * and GetLimitSqlStr.
 */
using System;
using DBUtility.DBManager;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Model.JsonClass;
using Model;
using CuidOcx;
using System.Runtime;

namespace DBUtility.PhoneInterface
{
    partial class FZNetII66 : BasePhoneInterface
    {
        #region 获取会员卡基础信息
        /// <summary>
        /// 获取会员卡基础信息
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable Wx_GetUserVipCardInfo(ReqJsonwx_GetUserVipCardInfo json)
        {
            // The card is looked up by its printed card number, not its internal CardID; the other
            // card methods take the CardID this query returns as VipCardID.
            SqlParameter[] parameters =
                {
                    new SqlParameter("@CardNo",SqlDbType.VarChar){Value=json.VipCardNo}
                };

            // TOP 1 with Deleted='0' yields at most one live card, or an empty table. UsedIntegral
            // is the difference of the two point totals, e.g. AllIntegral 500 and UndoIntegral 120
            // give 380. Recharge and gift totals sum the same fill types and are split on paytype
            // 18, so each fill row counts in exactly one of them. A card state of '0', '2' or '3'
            // gets its own label; any other value, NULL included, gets the ELSE label.
            string sql = @" SELECT TOP 1
	                                        vs.CardID VipCardID,vs.CardNo VipCardNo,vt.Name CardTypeName,vs.ValidDate,
	                                        CAST(CAST(vs.UndoIntegral AS DECIMAL(18,8)) AS VARCHAR(20)) AS Integral,--积分余额
	                                        CAST(CAST(vs.AllIntegral AS DECIMAL(18,8)) AS VARCHAR(20)) AS SumIntegral,--积分，累计获得积分
	                                        vs.AllIntegral-vs.UndoIntegral AS UsedIntegral,--积分，已使用积分
	                                        CAST(ISNULL(vs.AllConsume,0) AS DECIMAL(18,8)) StoredConsumptionTotal,--累计消费金额
	                                        vs.SaveMoney StoredTotal,--储值余额
	                                      	ISNULL((SELECT SUM(FillMoney) FROM CardFillList WHERE FillType IN ('1','4','5') AND paytype<>18 AND CardFillList.CardId= vs.CardID),0) StoredRechargeTotal,--累计充值金额
	                                        ISNULL((SELECT SUM(FillMoney) FROM CardFillList WHERE FillType IN ('1','4','5') AND paytype=18 AND CardFillList.CardId= vs.CardID),0) StoredGiftTotal,--累计获赠金额
	                                        vs.CardState,
	                                        CASE WHEN vs.CardState = '0' THEN '停用' WHEN vs.CardState = '2' THEN '挂失' WHEN vs.CardState = '3' 
	                                        THEN '作废' ELSE '启用' END AS StateName,vs.HandOutDept StoreID,br.FullName StoreName,vs.HolderTel,
	                                        vs.HolderName,vs.Sex Gender,vs.Birthday ,vs.HolderAdd Address,vs.Email,vs.Comment
                                        FROM  
	                                        VipCards VS
                                            left join VipCardTypes VT on VT.OrderID=VS.CardTypeID
                                            LEFT JOIN Branch br ON br.BranchID=vs.HandOutDept
                                        WHERE VS.CardNo=@CardNo AND VS.Deleted='0'";

            // Tables[0] assumes the helper returns a DataSet with at least one table; an unknown
            // card number gives zero rows, not an error.
            return DBManager.SQLDBManger.getDbHelper(json.DbName).Query(sql, parameters).Tables[0];
        }
        #endregion

        #region 获取会员卡分页的积分动态
        /// <summary>
        /// 获取会员卡分页的积分动态
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable Wx_GetUserIntegralDetail(ReqJsonwx_GetUserIntegralDetail json)
        {
            // An empty filter means any ChangeType other than "1" or "2", including null, lists
            // both earned and spent points.
            string ChangeTypeSql = "";
            if (json.ChangeType == "1")//收入
            {
                // Keeps only positive changes, which the outer SELECT labels ChangeType 1.
                ChangeTypeSql = " and  ChangeIntegral>0";
            }
            else if (json.ChangeType == "2")//支出
            {
                // Keeps only negative changes, which the outer SELECT labels ChangeType 2.
                ChangeTypeSql = " and ChangeIntegral<0";
            }

            SqlParameter[] parameters =
                {
                    new SqlParameter("@CardID",SqlDbType.VarChar){Value=json.VipCardID}
                };

            // Merges current detail, archived detail and manual transactions into one list.
            // Transaction amounts are negated, so a transact of 30 shows as -30 and falls under
            // ChangeType 2. Zero rows are dropped in every branch, so the CASE never labels a
            // zero. The filter is appended after the union so it applies to all three sources.
            string sql = @"SELECT Case when ChangeIntegral>0 then 1 else 2 end ChangeType,* FROM (
                                                SELECT   cardid, integral ChangeIntegral, IntegralPayType.typename BillTitle,savetime BillDate,' ' Comment
                                                FROM
                                                        VipIntegralDetail
                                                        LEFT  JOIN IntegralPayType ON VipIntegralDetail.dealtype = IntegralPayType.DealType
                                                WHERE  CardID = @CardID and integral<>0
                                          UNION ALL
                                                SELECT cardid,integral ChangeIntegral,IntegralPayType.typename BillTitle,savetime BillDate,' ' Comment
                                                FROM
                                                    VipIntegralDetail_His
                                                    LEFT  JOIN IntegralPayType ON VipIntegralDetail_His.dealtype = IntegralPayType.DealType
                                               WHERE   CardID = @CardID and integral<>0
                                          UNION ALL
                                                SELECT cardid,-transact ChangeIntegral,IntegralPayType.typename BillTitle,SetDate BillDate,Comment
                                                FROM 
                                                    VipCardIntegralTransact
                                                    LEFT  JOIN IntegralPayType ON VipCardIntegralTransact.dealtype = IntegralPayType.DealType
                                                WHERE   CardID = @CardID  and transact<>0
                                   ) T  Where 1=1 " + ChangeTypeSql + " ORDER BY BillDate DESC";

            // Paging options read by sql_table: isNeedPaging turns paging on, startIndex comes
            // from the client's CountNub, and pageLength fixes pages at 50 rows.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("isNeedPaging", true);
            dic.Add("startIndex", json.CountNub);
            dic.Add("pageLength", 50);

            // The ORDER BY BillDate DESC in the text gives the paging a stable newest-first order
            // across the merged sources.
            return DBManager.SQLDBManger.getDbHelper(json.DbName).sql_table(sql, dic, parameters);
        }
        #endregion

        #region 获取会员卡分页的储值动态
        /// <summary>
        /// 获取会员卡分页的储值动态
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable Wx_GetUserStoredDetail(ReqJsonwx_GetUserStoredDetail json)
        {
            // Same sign filter as the points history, applied to FillMoney; with no filter a zero
            // amount still appears and is labelled ChangeType 2.
            string ChangeTypeSql = "";
            if (json.ChangeType == "1")//收入
            {
                ChangeTypeSql = " and  FillMoney>0";
            }
            else if (json.ChangeType == "2")//支出
            {
                ChangeTypeSql = " and FillMoney<0";
            }

            // The parameter is declared as @CardID while the text uses @CardId; the two spellings
            // must keep resolving to the same parameter.
            SqlParameter[] parameters =
                {
                    new SqlParameter("@CardID",SqlDbType.VarChar){Value=json.VipCardID}
                };

            // Unlike the card summary, no FillType or paytype restriction is applied here, so
            // every fill-list row of the card appears, newest first.
            string sql = @"SELECT FillMoney ChangeTotal, FillType.Name BillTitle ,FillTime BillDate,
                                                CASE WHEN FillMoney>0 THEN 1 ELSE 2 END ChangeType,cardfilllist.Comment
                                        FROM
                                            cardfilllist
                                            LEFT JOIN Filltype ON cardfilllist.FillType = FillType.Filltype
                                        WHERE CardId=@CardId " + ChangeTypeSql + "  ORDER BY FillTime DESC";


            // Same 50-row paging request as the other history queries.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("isNeedPaging", true);
            dic.Add("startIndex", json.CountNub);
            dic.Add("pageLength", 50);

            return DBManager.SQLDBManger.getDbHelper(json.DbName).sql_table(sql, dic, parameters);
        }
        #endregion

        #region 获取会员卡分页的寄存商品
        /// <summary>
        /// 获取会员卡分页的寄存商品
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable Wx_GetUserDepositPTypeList(ReqJsonwx_GetUserDepositPTypeList json)
        {
            // Deposits are keyed on the internal card ID, not the card number.
            SqlParameter[] parameters =
                {
                    new SqlParameter("@VipCardID",SqlDbType.VarChar){Value=json.VipCardID}
                };

            // The inner query groups movements per product, branch and shop. A QtyDir of 1 counts
            // as deposited and any other direction as extracted. Depositing 10 and extracting 3
            // gives SumQty 10 and Qty 7. The outer joins only add names, so a product, branch or
            // shop missing from its table still returns a row with NULL or empty names.
            string sql = @"SELECT  t.PtypeId,p.Type,p.UserCode PTypeCode,p.Area,p.Standard,p.Unit1 BaseUnit,T.DepositQty SumQty,T.DepositQty - ISNULL(T.ExtractQty, 0) Qty, p.FullName PTypeName,
                                                t.BranchId BranchID, br.FullName BranchName,isnull(sh.ShopName,'') StoreName,t.shopid StoreID
                                        FROM
                                            (
                                                SELECT bill.BranchId, bill.shopid, data.PtypeId,
                                                    SUM(CASE WHEN data.QtyDir = 1 THEN 0 ELSE data.Qty END) ExtractQty, 
                                                    SUM(CASE WHEN data.QtyDir = 1 THEN data.Qty ELSE 0 END) DepositQty
                                                FROM DepositBill bill
                                                             INNER JOIN depositbilldata data ON bill.Vchcode = data.Vchcode
                                                WHERE VipCardID =@VipCardID
                                                GROUP BY data.PtypeId,bill.BranchId, bill.shopid
                                            ) T
                                            LEFT JOIN Ptype p ON t.PtypeId = p.TypeID
                                            LEFT JOIN Branch br ON t.BranchId = br.BranchID
                                            LEFT JOIN Shop sh ON t.shopid = sh.ShopId";

            // Pages are 50 grouped product rows, not 50 raw movements.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("isNeedPaging", true);
            dic.Add("startIndex", json.CountNub);
            dic.Add("pageLength", 50);

            return DBManager.SQLDBManger.getDbHelper(json.DbName).sql_table(sql, dic, parameters);
        }
        #endregion

        #region 获取会员卡分页寄取商品的寄存明细
        /// <summary>
        /// 获取会员卡分页寄取商品的寄存明细
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable Wx_GetUserDepositPTypeDetail(ReqJsonwx_GetUserDepositPTypeDetail json)
        {
            // The four keys match the grouping of the deposit list, so a list row's PTypeID,
            // BranchID and StoreID select exactly the movements that were summed into it.
            SqlParameter[] parameters =
                {
                    new SqlParameter("@VipCardID",SqlDbType.VarChar){Value=json.VipCardID},
                    new SqlParameter("@PtypeId",SqlDbType.VarChar){Value=json.PTypeID},
                    new SqlParameter("@BranchId",SqlDbType.VarChar){Value=json.BranchID},
                    new SqlParameter("@ShopID",SqlDbType.VarChar){Value=json.StoreID}
                };

            // QtyDir -1 is shown as an extraction with ChangeType 2. Every other direction is
            // shown as a deposit and passes its QtyDir through as ChangeType, so a deposit with
            // QtyDir 1 gets ChangeType 1.
            string sql = @"SELECT data.BusTime BillDate,  CASE WHEN data.QtyDir=-1 THEN '提取' ELSE '寄存' END BillTitle,
                                                    CASE WHEN data.QtyDir=-1 THEN 2 ELSE data.QtyDir END ChangeType,data.Qty ChangeQty, p.Unit1 BaseUnit, '' Comment
                                        FROM
                                            DepositBill bill
                                            INNER JOIN depositbilldata data ON bill.Vchcode = data.Vchcode
                                            LEFT JOIN Ptype p ON data.PtypeId = p.TypeID
                                        WHERE
                                            VipCardID =@VipCardID AND data.PtypeId=@PtypeId
                                            AND bill.BranchId=@BranchId AND bill.ShopID=@ShopID
                                        ORDER BY data.BusTime DESC";

            // Same 50-row paging as the other history queries.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("isNeedPaging", true);
            dic.Add("startIndex", json.CountNub);
            dic.Add("pageLength", 50);

            return DBManager.SQLDBManger.getDbHelper(json.DbName).sql_table(sql, dic, parameters);
        }
        #endregion

        #region 员工签到
        /// <summary>
        /// 修改仓库地址
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="Signing"></param>
        public override void SelectBranchAddress(string DbName, Model.Belrator_UserSignData Signing)
        {
            // A null BranchID is sent as an empty string so the parameter always carries a value.
            SqlParameter[] selectParameters =
                {
                    new SqlParameter("@BranchID",SqlDbType.VarChar){Value=(object)Signing.BranchID ?? ""}
                };
            // Reads the branch first so an existing address is never overwritten.
            string sqlselect = "SELECT * FROM dbo.Branch WHERE BranchID=@BranchID";
            DataTable dtAddress = SQLDBManger.getDbHelper(DbName).Query(sqlselect, selectParameters).Tables[0];
            if (dtAddress.Rows.Count > 0 && dtAddress != null)
            {
                // The update runs only when the stored Address is empty or NULL. The first sign-in
                // with an address for a branch sets it, and later sign-ins leave it unchanged.
                if (string.IsNullOrEmpty(dtAddress.Rows[0]["Address"].ToString()))
                {
                    SqlParameter[] updateParameters =
                        {
                            new SqlParameter("@Address",SqlDbType.VarChar){Value=(object)Signing.Address ?? ""},
                            new SqlParameter("@BranchID",SqlDbType.VarChar){Value=(object)Signing.BranchID ?? ""}
                        };
                    // Query is used for the UPDATE as well; its result is discarded.
                    string sqlUpdate = " update Branch set Address=@Address where BranchID=@BranchID";
                    SQLDBManger.getDbHelper(DbName).Query(sqlUpdate, updateParameters);
                }
            }
        }
        #endregion

        #region 送货单上架

        #region 添加上架任务
        /// <summary>
        /// 提交上架任务
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override bool SubmitSendBillCheck(ReqJsonSubmitSendBillCheck json)
        {
            // Each call generates a fresh identifier to serve as the new voucher code for the
            // stored procedure.
            CuidOcx.CuidOcx cuid = new CuidOcx.CuidOcx();
            string NewVchcodeID = cuid.GetCuid();
            // Longer identifiers are cut to their first 19 characters; shorter ones pass
            // unchanged.
            if (NewVchcodeID.Length > 19)
            {
                NewVchcodeID = NewVchcodeID.Substring(0, 19);
            }

            SqlParameter[] parameters =
                {
                    new SqlParameter("@BillNumberID",SqlDbType.VarChar){Value=(object)json.BillIndex.BillID ?? ""},
                    new SqlParameter("@NewVchcode",SqlDbType.VarChar){Value=NewVchcodeID},
                    new SqlParameter("@Operator",SqlDbType.VarChar){Value=(object)json.UserID ?? ""}
                };
            // All the shelving work happens inside PR_BelratorDistributionYS; this method only
            // passes the source bill ID, the new voucher code and the operating user.
            string sql = @" EXEC dbo.PR_BelratorDistributionYS
                                        @BillNumberID = @BillNumberID,
                                        @NewVchcode = @NewVchcode,
                                        @Operator = @Operator";
            DataSet ds = SQLDBManger.getDbHelper(json.DbName).Query(sql, parameters);
            DataTable dt = ds.Tables[0];
            // Success requires exactly one result table whose first cell reads "1"; any other
            // value, or more than one table, returns false.
            if (dt != null && ds.Tables.Count == 1)
            {
                return dt.Rows[0][0].ToString() == "1";
            }
            return false;
        }

        #endregion

        #endregion

        #region 获取查询单据列表 GetBillReportOfBillList
        /// <summary>
        /// 获取查询单据列表
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable GetBillReportOfBillList(ReqJsonGetBillReportOfBillList json)
        {
            // Runs before any GetLimitSqlStr call below.
            GetUserPower(json.DbName, json.LoginID);
            // Bill types in this list have their source and destination branch and stock columns
            // swapped in the SELECTs below, so STypeID and KtypeID always refer to the same side
            // of the transfer.
            string Ltypeid = "211,221,223,226,222,225,230,235,236";
            string sql = string.Empty;
            // Every filter is bound as VarChar with an empty string for null. A prefix filter such
            // as like @KTypeID + '%' with an empty value then matches any non-NULL column.
            List<SqlParameter> parameters = new List<SqlParameter>()
            {
                new SqlParameter("@BeginDate",SqlDbType.VarChar){Value=(object)json.BeginDate ?? ""},
                new SqlParameter("@EndDate",SqlDbType.VarChar){Value=(object)json.EndDate ?? ""},
                new SqlParameter("@LoginID",SqlDbType.VarChar){Value=(object)json.LoginID ?? ""},
                new SqlParameter("@ArriveBeginDate",SqlDbType.VarChar){Value=(object)json.ArriveBeginDate ?? ""},
                new SqlParameter("@ArriveEndDate",SqlDbType.VarChar){Value=(object)json.ArriveEndDate ?? ""},
                new SqlParameter("@KTypeID",SqlDbType.VarChar){Value=(object)json.KTypeID ?? ""},
                new SqlParameter("@ETypeID",SqlDbType.VarChar){Value=(object)json.ETypeID ?? ""},
                new SqlParameter("@DTypeID",SqlDbType.VarChar){Value=(object)json.DTypeID ?? ""},
                new SqlParameter("@BillCode",SqlDbType.VarChar){Value=(object)json.BillCode ?? ""},
                new SqlParameter("@Comment",SqlDbType.VarChar){Value=(object)json.Comment ?? ""},
                new SqlParameter("@BTypeID",SqlDbType.VarChar){Value=(object)json.BTypeID ?? ""},
                new SqlParameter("@PTypeID",SqlDbType.VarChar){Value=(object)json.PTypeID ?? ""},
                new SqlParameter("@CheckDate",SqlDbType.VarChar){Value=(object)json.CheckDate ?? ""},
                new SqlParameter("@CheckEndDate",SqlDbType.VarChar){Value=(object)json.CheckEndDate ?? ""},
                new SqlParameter("@KTypeIDIn",SqlDbType.VarChar){Value=(object)json.KTypeIDIn ?? ""}
            };
            //公用条件
            string WhereSql = " And a.Date>=@BeginDate and a.Date<=@EndDate  ";
            // When BillType is given, its comma-separated codes each become their own parameter.
            // "A,B" turns into @BillType0,@BillType1 inside the IN list, so the codes never enter
            // the SQL text.
            if (!string.IsNullOrWhiteSpace(json.BillType))//传递BillType,部分单据
            {
                string[] billTypes = json.BillType.Split(',');
                List<string> billTypeNames = new List<string>();
                for (int i = 0; i < billTypes.Length; i++)
                {
                    string paramName = "@BillType" + i;
                    billTypeNames.Add(paramName);
                    parameters.Add(new SqlParameter(paramName, SqlDbType.VarChar) { Value = billTypes[i] });
                }
                var TypeStr = string.Join(",", billTypeNames.ToArray());
                WhereSql += " and  a.vchtype IN (SELECT BillTypeID FROM dbo.Belrator_BillNameGrasp WHERE BillType IN (" + TypeStr + "))  ";
            }
            else//查询权限
            {
                // Without BillType, the bill types are those the login may query, taken from the
                // permission rows with BillQuery=1.
                WhereSql += @" and  a.vchtype IN (
                                    SELECT BillTypeID FROM dbo.Belrator_BillNameGrasp WHERE BillType IN
                                        (SELECT LimitID FROM dbo.Belrator_UserLimitMain
                                                WHERE LoginID=@LoginID AND BillQuery=1 ) )  ";
            }

            // The arrival-date range is applied only when both ends are supplied; a single end is
            // ignored.
            if (!string.IsNullOrWhiteSpace(json.ArriveBeginDate) && !string.IsNullOrWhiteSpace(json.ArriveEndDate))
            {
                WhereSql += " and a.todate>=@ArriveBeginDate and a.todate<=@ArriveEndDate ";
            }

            // The stock filter reads KtypeId2 for the swapped types in Ltypeid, matching the
            // KtypeID column the branches below return.
            WhereSql += @"and  ( CASE WHEN a.VchType IN (" + Ltypeid + @")  THEN a.KtypeId2 ELSE a.KtypeID END) like @KTypeID + '%'  and a.etypeid like @ETypeID + '%'  AND a.Dtypeid like @DTypeID + '%'
                                    and a.Number like '%' + @BillCode + '%'   and  (a.comment like  '%' + @Comment + '%'   or  a.Summary like '%' + @Comment + '%' )
                                    and a.btypeid  like @BTypeID + '%'  ";

            // Each case builds the inner query in sql; the statement after the switch wraps it
            // with name lookups and permission limits.
            switch (json.Business)
            {
                case "NoticeBill"://采购通知单/通知退回单
                    {
                        #region
                        string stypeid = "";
                        if (!string.IsNullOrWhiteSpace(json.STypeID))
                        {
                            // The STypeID filter accepts either branch column, so a bill matches
                            // whether the branch is its source or its destination.
                            WhereSql += " AND ( " + StrConverToWhereLikes("", "a.BranchId", json.STypeID) +
                                StrConverToWhereLikes("OR", "a.BranchId2", json.STypeID) + " ) ";
                        }
                        // OrderState "0" or empty means no filter. "1" keeps notices that no later
                        // bill references, and any other value keeps referenced ones. This matches
                        // the OrderState column below, which is 1 when dly.SourceBillID is NULL.
                        if (!string.IsNullOrWhiteSpace(json.OrderState) && json.OrderState != "0")
                        {
                            WhereSql += @" and dly.SourceBillID IS  " + (json.OrderState == "1" ? "" : " Not ") + @" NULL ";
                        }
                        if (!String.IsNullOrEmpty(json.PTypeID))
                        {
                            // Built after the STypeID and OrderState clauses, so the product
                            // subquery repeats all filters gathered so far together with the
                            // product prefix match.
                            stypeid = @" and  a.vchcode in ( Select a.Vchcode from DlyNdxNtf a,DlyNtf b Where a.Vchcode=b.Vchcode and b.PtypeId like @PTypeID + '%' " + WhereSql + "  )";
                        }
                        // Totals are summed from the detail lines per voucher. The dly join looks
                        // for non-red-reversed bills whose OgnVchCode points back at this notice,
                        // which drives OrderState.
                        sql = @"  SELECT a.PHID PHType,'' DispatchUserID,'' DispatchUserName,'' CheckUserName,'' CheckUserID,SourceVchType,BillSource SourceBillCode,CASE WHEN OgnVchCode ='0' THEN '' ELSE OgnVchCode END SourceBillID,
                                            a.Vchcode BillID,VchType BillTypeID,Number BillCode,Date BillDate,ToDate ArriveDate,
	                                        InputNo GraspUserID,BranchId STypeID,BranchId2  STypeIDIn,BtypeID,KtypeID,KtypeId2 KTypeIDIn,DtypeID,EtypeId,Qty BillQty,ISNULL(BillTotal,0) BillTotal,'' CheckState,
                                            Summary Comment,Comment Explain,1 AccountState,CASE WHEN dly.SOURCEBILLID IS NOT NULL THEN 2 ELSE 1 END  OrderState
	                                    FROM DlyNdxNtf a
	                                        INNER JOIN (SELECT SUM(Tax_Total) BillTotal,Vchcode BillID FROM DlyNtf  GROUP BY Vchcode )T ON t.BillID=a.Vchcode
                                            LEFT JOIN (SELECT CAST(OgnVchCode AS BIGINT) SourceBillID From DlyNdx WHERE Redold ='F' AND OgnVchCode<>'0') dly on dly.SourceBillID = a.VchCode
                                        Where 1=1 " + WhereSql + stypeid;
                        #endregion
                    }
                    break;
                case "CheckBill"://盘点单
                    #region 盘点单
                    {
                        string pd = "";
                        if (!string.IsNullOrEmpty(json.PTypeID))
                        {
                            // Built before the CheckState, branch and date clauses are added, so
                            // this subquery carries only the common filters and the product match.
                            pd = @" and  a.vchcode in ( Select a.Vchcode from DlyNdx a,bakdly b Where a.Vchcode=b.Vchcode and a.vchtype in (235,236,230,232,224) and b.PtypeId like @PTypeID + '%' " + WhereSql + "  )";
                        }
                        // CheckState "0" adds no filter. "2" keeps Draft 2. Any other value keeps
                        // Draft 4, or Draft 1 when VchType is 230.
                        WhereSql += json.CheckState == "0" ? "" : (json.CheckState == "2" ? "  and a.Draft='2' " : " and ( a.Draft='4'  or (a.Draft='1' and a.VchType='230')) ");
                        if (!string.IsNullOrWhiteSpace(json.STypeID))
                        {
                            // For stocktake bills the STypeID filter applies to BranchId2 and
                            // STypeIDIn to BranchId, matching the swapped STypeID column for the
                            // types in Ltypeid.
                            WhereSql += StrConverToWhereLikes(" a.BranchId2", json.STypeID);
                        }
                        if (!string.IsNullOrWhiteSpace(json.STypeIDIn))
                        {
                            WhereSql += StrConverToWhereLikes(" a.BranchId", json.STypeIDIn);
                        }
                        // A CheckDate of "无" is treated like an empty one. With an end date the
                        // check date must fall in the range; without one it must equal CheckDate
                        // exactly.
                        if (!string.IsNullOrWhiteSpace(json.CheckDate) && json.CheckDate != "无")
                        {
                            if (!string.IsNullOrWhiteSpace(json.CheckEndDate))
                            {
                                WhereSql += " and a.checkdate >= @CheckDate AND a.checkdate<=@CheckEndDate";
                            }
                            else
                            {
                                WhereSql += " and a.checkdate = @CheckDate";
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(json.KTypeIDIn))
                        {
                            // The CASE is the reverse of the KtypeID column mapping, so it
                            // compares against the KTypeIDIn column the SELECT returns.
                            WhereSql += " and ( CASE WHEN VchType IN (" + Ltypeid + @")  THEN a.KtypeID ELSE a.KtypeId2  END) = @KTypeIDIn";
                        }

                        // CheckState in the result depends on type. For 230, Draft 2 gives 2 and
                        // anything else 1. For other types, Draft 4 gives 1 and anything else 2.
                        // The KNum limit is applied here to a.KtypeID, and the outer query skips
                        // its own KNum limit for CheckBill.
                        sql = @" SELECT a.PHID PHType,InputNO1 DispatchUserID,ISNULL(DispatchUserName,'') DispatchUserName,InputNO2 CheckUserID,ISNULL(CheckUserName,'') CheckUserName,
                                                SourceVchType,BillSource SourceBillCode,CASE WHEN OgnVchCode ='0' THEN '' ELSE OgnVchCode END SourceBillID,
                                                Vchcode BillID,VchType BillTypeID,Number BillCode,Date BillDate,'' ArriveDate,
                                                CASE WHEN VchType IN (" + Ltypeid + @")  THEN a.BranchId2 ELSE a.BranchId END STypeID,
                                                CASE WHEN VchType IN (" + Ltypeid + @")  THEN a.BranchId ELSE a.BranchId2 END STypeIDIn,
                                                CASE WHEN VchType IN (" + Ltypeid + @")  THEN a.KtypeId2 ELSE KtypeID END KtypeID,
                                                CASE WHEN VchType IN (" + Ltypeid + @")  THEN KtypeID ELSE a.KtypeId2  END KTypeIDIn,
	                                            InputNo GraspUserID,BtypeID,DtypeID,EtypeId,Qty BillQty,Total BillTotal,CASE WHEN VchType=230 THEN CASE WHEN Draft=2 THEN 2 ELSE 1 END  ELSE CASE WHEN Draft=4 THEN 1 ELSE 2 END  END 
                                                CheckState,Summary Comment,Comment Explain,CASE WHEN Draft=2 THEN 1 ELSE 0 END  AccountState,2 OrderState
	                                    FROM  DlyNdx a
                                                    LEFT JOIN (SELECT TypeId,FullName DispatchUserName FROM  dbo.Employee) T1 ON T1.TypeId=a.InputNO1
                                                    LEFT JOIN (SELECT TypeId,FullName CheckUserName FROM  dbo.Employee) T2 ON T2.TypeId=a.InputNO2
	                                    WHERE VchType IN (230,235,236) " + WhereSql + pd
                                            + GetLimitSqlStr("a.KtypeID", "KNum", json.LoginID);
                    }
                    #endregion
                    break;
                case "DraftBill"://草稿单
                case "AccountBill"://已入账单据
                    {
                        #region 
                        // summary2 is a copy, so WhereSql is left as it was. AccountBill selects
                        // Draft '2' and DraftBill selects Draft '1'.
                        string summary2 = WhereSql + " and a.Draft='" + (json.Business == "AccountBill" ? "2" : "1") + "'";
                        if (!string.IsNullOrWhiteSpace(json.STypeID))
                        {
                            summary2 += " AND ( " + StrConverToWhereLikes("", "a.BranchId", json.STypeID) +
                                StrConverToWhereLikes("OR", "a.BranchId2", json.STypeID) + " ) ";
                        }
                        string summary = "";
                        if (!string.IsNullOrEmpty(json.PTypeID))
                        {
                            // The product subquery uses summary2, so the draft and branch clauses
                            // also apply inside it.
                            summary = " AND  a.vchcode IN ( SELECT a.Vchcode from DlyNdx a,Allbilldata b WHERE a.Vchcode=b.Vchcode and b.PtypeId like @PTypeID + '%' " + summary2 + "  )";
                        }

                        // Types 17 and 24 swap stock columns here but not branch columns. The
                        // stocktake types 230, 232, 235 and 236 and red-reversed bills (Redold
                        // other than 'F') are excluded. AccountState is a constant chosen by
                        // Business.
                        sql = @"SELECT a.PHID PHType,InputNO1 DispatchUserID,InputNO2 CheckUserID,SourceVchType,BillSource SourceBillCode,CASE WHEN OgnVchCode ='0' THEN '' ELSE OgnVchCode END SourceBillID,
                                                a.Vchcode BillID,VchType BillTypeID,Number BillCode,Date BillDate,'' ArriveDate,
                                                CASE WHEN VchType IN (" + Ltypeid + @")  THEN a.BranchId2 ELSE a.BranchId END STypeID,
                                                CASE WHEN VchType IN (" + Ltypeid + @")  THEN a.BranchId ELSE a.BranchId2 END STypeIDIn,
                                                CASE WHEN VchType IN (" + Ltypeid + @",17,24)  THEN a.KtypeId2 ELSE KtypeID END KtypeID,
                                                CASE WHEN VchType IN (" + Ltypeid + @",17,24)  THEN KtypeID ELSE a.KtypeId2 END KTypeIDIn,
                                                InputNo GraspUserID,BtypeID,DtypeID,EtypeId,Qty BillQty,ISNULL(Total,0) BillTotal,'' CheckState,
                                                Summary Comment,Comment Explain," + (json.Business == "AccountBill" ? "1" : "0") + @" AccountState,'2' OrderState
                                        FROM dbo.DlyNdx a
                                        WHERE 1=1 and a.VchType not in (232,230,235,236)  AND a.Redold = 'F' " + summary2 + summary;
                        #endregion
                    }
                    break;
                case "OrderBill"://销售订单、采购订单、委托代销订单
                    #region  订单
                    {
                        string WhereSql2 = "";
                        if (!string.IsNullOrWhiteSpace(json.STypeID))
                        {
                            // Same either-branch match as the notice bills.
                            WhereSql += " AND ( " + StrConverToWhereLikes("", "a.BranchId", json.STypeID) +
                                StrConverToWhereLikes("OR", "a.BranchId2", json.STypeID) + " ) ";
                        }
                        if (!string.IsNullOrWhiteSpace(json.OrderState) && json.OrderState != "0")
                        {
                            // OrderState "1" keeps orders with IsOver 0 and any other non-zero
                            // value keeps IsOver 1. This matches the OrderState column, which is 1
                            // when IsOver is 0.
                            WhereSql += @" AND a.IsOver =" + (json.OrderState == "1" ? "0" : "1");
                        }

                        if (!String.IsNullOrEmpty(json.PTypeID))
                        {
                            // Built after the branch and IsOver clauses, so the product subquery
                            // includes them.
                            WhereSql2 = @" AND  a.vchcode in ( SELECT a.Vchcode FROM DlyNdxOrder a,BakDlyOrder b Where a.Vchcode=b.Vchcode and b.PtypeId like @PTypeID + '%' " + WhereSql + "  )";
                        }
                        // BillTotal is summed from the order detail lines and falls back to 0 when
                        // an order has none, through the LEFT JOIN and ISNULL.
                        sql = @"SELECT a.PHID PHType,'' DispatchUserID,'' DispatchUserName,'' CheckUserName,'' CheckUserID,SourceVchType,BillSource SourceBillCode,CASE WHEN OgnVchCode ='0' THEN '' ELSE OgnVchCode END SourceBillID,
                                            a.Vchcode BillID,VchType BillTypeID,Number BillCode,Date BillDate,a.ToDate ArriveDate,
                                            CASE WHEN VchType IN (" + Ltypeid + @")  THEN a.KtypeId2 ELSE KtypeID END KtypeID,
                                            CASE WHEN VchType IN (" + Ltypeid + @")  THEN KtypeID ELSE a.KtypeId2 END KTypeIDIn,
                                            CASE WHEN VchType IN (" + Ltypeid + @")  THEN a.BranchId2 ELSE a.BranchId END STypeID,
                                            CASE WHEN VchType IN (" + Ltypeid + @")  THEN a.BranchId ELSE a.BranchId2 END STypeIDIn,
	                                        InputNo GraspUserID, BtypeID,DtypeID,EtypeId,Qty BillQty,ISNULL(t.BillTotal,0) BillTotal,'' CheckState,
	                                        Summary Comment,Comment Explain,1 AccountState,case when a.IsOver=0 then 1 else 2 end OrderState
                                        FROM dbo.DlyNdxOrder a 
                                                LEFT JOIN (SELECT SUM(Tax_Total) BillTotal,Vchcode BillID FROM dbo.BakDlyOrder GROUP BY Vchcode )T ON t.BillID=a.Vchcode
                                        WHERE 1=1 " + WhereSql + WhereSql2;
                        #endregion
                    }
                    break;
                default:
                    break;
            }

            // Every branch exposes the same column names, so this wrapper can resolve branch,
            // unit, stock, department, employee and bill-type names for any Business. AuditState
            // is '0' with no AuditingBill row, '1' when IfAudit is 0, and '2' otherwise. The
            // limits returned by GetLimitSqlStr are appended on the unit, stock (except for
            // CheckBill) and branch columns.
            sql = @"SELECT t.*,
                                ISNULL(br.FullName,'') STypeName,ISNULL(br.UserCode,'') STypeCode,
                                ISNULL(brIn.FullName,'') STypeNameIn,ISNULL(brIn.UserCode,'') STypeCodeIn,
                                ISNULL(bt.FullName,'') BTypeName,ISNULL(bt.UserCode,'') BTypeCode,
                                ISNULL(st.FullName,'') KTypeName,ISNULL(st.UserCode,'') KTypeCode,
                                ISNULL(stIn.FullName,'') KTypeNameIn,ISNULL(stIn.UserCode,'') KTypeCodeIn,
                                ISNULL(dp.FullName,'') DTypeName,ISNULL(dp.UserCode,'') DTypeCode,
                                ISNULL(el.FullName,'') ETypeName,ISNULL(el.UserCode,'') ETypeCode,
                                ISNULL(el2.FullName,'') GraspUserName,wbg.BillName BillName,wbg.BillType,
                                wbg2.BillName  SourceBillName,wbg2.BillType SourceBillType,
                                CASE WHEN ab.IfAudit IS NULL THEN '0' WHEN  ab.IfAudit=0 THEN '1' ELSE '2' END  AuditState
                            FROM (" + sql + @" )  T
                                LEFT JOIN Branch br ON br.BranchID=t.STypeID
                                LEFT JOIN Branch brIn ON brIn.BranchID=t.STypeIDIn
                                LEFT JOIN Btype bt ON bt.TypeId=t.BtypeID
                                LEFT JOIN Stock st ON st.TypeId=t.KtypeID
                                LEFT JOIN Stock stIn ON stIn.TypeId=t.KTypeIDIn
                                LEFT JOIN Department dp ON dp.TypeId=t.DtypeID
                                LEFT JOIN Employee el ON el.TypeId=t.EtypeId
                                LEFT JOIN AuditingBill ab on ab.VchCode=T.BillID
                                LEFT JOIN VchType vc on vc.Vchtype=T.BillTypeID
                                LEFT JOIN Employee el2 ON el2.TypeId=t.GraspUserID
                                LEFT JOIN Belrator_BillNameGrasp wbg on wbg.BillTypeID=T.BillTypeID
                                LEFT JOIN Belrator_BillNameGrasp wbg2 on wbg2.BillTypeID=T.SourceVchType
                            WHERE 1=1  "
                                + GetLimitSqlStr("T.BtypeID", "BNum", json.LoginID)
                                + (json.Business == "CheckBill" ? "" : GetLimitSqlStr("T.KtypeID", "KNum", json.LoginID))
                                + GetLimitSqlStr("T.STypeID", "SNum", json.LoginID);


            // Here CountNub goes through Convert.ToInt32 before it is passed as the page start;
            // pages are again 50 rows.
            Dictionary<string, object> dic = new Dictionary<string, object>() {
                {"isNeedPaging",true},
                {"startIndex", Convert.ToInt32(json.CountNub)},
                {"pageLength", 50}
            };

            // The list of parameters, which includes any @BillTypeN entries added above, is turned
            // into an array for the helper.
            return DBManager.SQLDBManger.getDbHelper(json.DbName).sql_table(sql, dic, parameters.ToArray());
        }
        #endregion

        #region 获取单据的支付信息
        /// <summary>
        /// 获取单据的支付信息
        /// </summary>
        /// <param name="billtype"></param>
        /// <param name="IsBusiness"></param>
        /// <param name="billID"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public override DataTable GetBillHeadPayInfo(string billtype, string IsBusiness, string billID, string dbName)
        {
            string bill = string.Empty;
            // Default rule: payment lines with UsedType 1 or 2. The cash and money bills below
            // narrow this to UsedType 2.
            string where = "  (a.UsedType='2' or a.UsedType='1' ) and ";
            switch (billtype)
            {
                case "CollectionBill":
                case "PayBill":
                    // Collection and payment bills return an empty DataTable with no columns
                    // rather than querying.
                    return new DataTable();
                //销售类
                case "Sale":
                case "SaleOrder":
                case "SaleBackChange":
                case "SaleBack":
                    // Each group of bill types maps to the detail table that holds its account
                    // lines; the table name is later inserted into the SQL text.
                    bill = "SalebillA";
                    break;
                //零售类
                case "Retail":
                case "ShopRetail"://门店零售单
                    bill = "RetailBillA";
                    break;
                //采购类
                case "Buy":
                case "BuyOrder":
                case "BuyBack":
                    bill = "BuyBillA";
                    break;
                //同仓上架、移仓移库、库内调整
                case "DistinctSendCheck":
                case "JoinPick":
                case "SameSendCheck":
                case "DistinctPick":
                case "SamePick":
                    bill = "SendBillA";
                    break;
                case "SameMove":
                    bill = "StockBillA";
                    break;
                case "Voucher"://付款通知单
                    // Payment notices share MoneyBillA with the cash bills but keep the default
                    // UsedType 1 or 2 rule.
                    bill = "MoneyBillA";
                    break;
                case "CashBill":// 现金收支单 
                case "MoneyBill"://两客户往来
                case "FixedAssetsBuy":
                case "FixedAssetsSell":
                case "MoveMoneyBill":
                    // The cash and money bills read MoneyBillA with only UsedType '2'.
                    bill = "MoneyBillA";
                    where = " a.UsedType='2' and ";
                    break;
                default:
                    // Unknown bill types get the same empty table as collection and payment bills.
                    return new DataTable();
            }
            string where2 = "";
            if (IsBusiness == "DraftBill")
            {
                // Draft bills also require VipCardID=0; other IsBusiness values add nothing.
                where2 = " and VipCardID=0 ";
            }

            SqlParameter[] parameters =
                {
                    new SqlParameter("@BillID",SqlDbType.VarChar){Value=(object)billID ?? ""}
                };

            // The three format slots take only the fixed table names and clauses chosen above,
            // while the bill ID stays a parameter. Totals keep their sign for vchtype 12 or 100
            // and are made positive for all other types. The listed account IDs and zero totals
            // are skipped. DISTINCT merges lines that match in every selected column, so two
            // identical account lines show once.
            string str = string.Format(@"Select DISTINCT '' Comment,a.AtypeId PayID, CASE WHEN ( a.vchtype = '12'OR a.vchtype = '100' ) THEN 
                                                                    CAST(a.Total AS DECIMAL(20, 8)) ELSE ABS(CAST(a.Total AS DECIMAL(20, 8))) END  PayTotal, b.fullname PayName,
                                                                    CASE WHEN  TypeID='0000299999'  THEN '3'  WHEN b.TypeID='0000100888' THEN '2'  WHEN b.TypeID='0000200888' THEN '1'   ELSE  '0' END as PayType  
                                                                from {0} a,atype b 
                                                                Where  a.BranchId=b.BranchID AND a.Atypeid=b.typeid and vchcode=@BillID  AND  {1} 
                                                                    AtypeId<>'0000100001' AND a.Total<>'0'  AND AtypeId<>'0000300001'
                                                                    AND AtypeId<>'0000100005' AND AtypeId<>'0000400001' and 
                                                                    AtypeId<>'0000200001'  AND AtypeId<>'000030000200004' {2}", bill, where, where2);

            // One row per remaining payment account line of the bill, or zero rows when it has
            // none.
            return DBManager.SQLDBManger.getDbHelper(dbName).Query(str, parameters).Tables[0];
        }
        #endregion
    }
}
