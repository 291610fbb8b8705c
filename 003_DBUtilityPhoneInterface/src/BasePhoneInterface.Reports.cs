using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DBUtility.DBManager;
using Model;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 报表与单据状态：members no edition implements.
    /// 销售数据取已过账(Draft=2)、未红冲(RedWord='F')的销售类单据：DlyNdx 单据头，DlyData 明细，DlyDataDetail 颜色尺码明细（销售数量、金额为负）。
    /// </summary>
    public partial class BasePhoneInterface
    {
        /// <summary>
        /// 销售类单据(11销售出库 12零售 45销售退货 24、222、224配送)明细，Joins 为另加的连接
        /// </summary>
        static string SaleDetailFrom(string Joins)
        {
            // Joins is placed before WHERE, so it may hold only JOIN clauses. Callers append
            // further conditions starting with AND. Sales rows are stored negative, which is why
            // callers negate Qty, Tax_Total and CostTotal.
            return @" FROM DlyNdx n
                        INNER JOIN DlyData a ON a.Vchcode=n.Vchcode
                        INNER JOIN DlyDataDetail b ON b.DlyOrder=a.DlyOrder " + Joins + @"
                    WHERE n.VchType IN (11,12,45,24,222,224) AND n.Draft=2 AND n.RedWord='F' ";
        }

        #region 费用报表 GetCostReport
        /// <summary>
        /// 费用报表：ATypeID_ 的下级费用科目（空时为费用科目 00004 的下级），各科目含下级在期间内的发生额
        /// </summary>
        public virtual DataTable GetCostReport(string DbName, string STypeid, string StartTime, string EndTime, string Etypeid_, string ATypeID_, string loginid)
        {
            GetUserPower(DbName, loginid);
            List<SqlParameter> paras = new List<SqlParameter>()
            {
                new SqlParameter("@ParID", SqlDbType.VarChar) { Value = string.IsNullOrEmpty(ATypeID_) ? "00004" : ATypeID_ },
                new SqlParameter("@BeginDate", SqlDbType.VarChar) { Value = StartTime ?? "" },
                new SqlParameter("@EndDate", SqlDbType.VarChar) { Value = EndTime ?? "" },
                new SqlParameter("@BranchID", SqlDbType.VarChar) { Value = (STypeid ?? "") + "%" },
                new SqlParameter("@EtypeID", SqlDbType.VarChar) { Value = (Etypeid_ ?? "") + "%" }
            };
            // 科目权限：受限时只计该登录人有权的科目
            string rightWhere = "";
            // Any ANum other than "1" adds the per-login account restriction and its @LoginID
            // parameter.
            if (ANum != "1")
            {
                rightWhere = " AND b.AtypeId IN (SELECT RightID FROM Belrator_ARight WHERE Etypeid=@LoginID) ";
                paras.Add(new SqlParameter("@LoginID", SqlDbType.VarChar) { Value = loginid ?? "" });
            }
            string sql = @"SELECT ac.TypeID ATypeID_,ac.UserCode,ac.FullName ATypeName,ac.ParID ParID_,ac.Sonnum,ISNULL(SUM(t.Total),0) Total
                            FROM Atype ac
                                LEFT JOIN (SELECT b.BranchId,b.AtypeId,b.Total
                                            FROM DlyA b INNER JOIN DlyNdx n ON n.Vchcode=b.Vchcode
                                            WHERE n.Draft=2 AND n.RedWord='F' AND n.Date>=@BeginDate AND n.Date<=@EndDate AND n.EtypeId LIKE @EtypeID " + rightWhere + @"
                                          ) t ON t.BranchId=ac.BranchID AND SUBSTRING(t.AtypeId,1,LEN(ac.TypeID))=ac.TypeID
                            WHERE ac.Deleted=0 AND ac.ParID=@ParID AND ac.BranchID LIKE @BranchID
                            GROUP BY ac.TypeID,ac.UserCode,ac.FullName,ac.ParID,ac.Sonnum
                            ORDER BY ac.TypeID";
            return SQLDBManger.getDbHelper(DbName).Query(sql, paras.ToArray()).Tables[0];
        }
        #endregion

        #region 服装S职员业绩统计 GetETypeBusinessReportByFZS
        /// <summary>
        /// 职员业绩：ETypeID 的下级职员（空时为全部顶级职员），各职员含下级的销售数量、金额、成本、毛利，
        /// 销售单应收、进货单应付(单据的应收应付 YSYFTotal)与销售单现金银行实收；SumDT 为合计销售金额，ListDT 为第 CountNub 页(每页50)
        /// </summary>
        public virtual DataSet GetETypeBusinessReportByFZS(ReqJsonGetETypeBusinessReportByFZS json)
        {
            DbHelperSQL dbHelper = SQLDBManger.getDbHelper(json.DbName);
            SqlParameter[] paras = new SqlParameter[]
            {
                new SqlParameter("@ParID", SqlDbType.VarChar) { Value = string.IsNullOrEmpty(json.ETypeID) ? "00000" : json.ETypeID },
                new SqlParameter("@BeginDate", SqlDbType.VarChar) { Value = json.BeginDate ?? "" },
                new SqlParameter("@EndDate", SqlDbType.VarChar) { Value = json.EndDate ?? "" },
                new SqlParameter("@BranchID", SqlDbType.VarChar) { Value = (json.STypeID ?? "") + "%" }
            };
            string where = " AND n.Date>=@BeginDate AND n.Date<=@EndDate AND n.BranchId LIKE @BranchID ";
            string sale = "SELECT n.EtypeId,-b.Qty SaleQty,-b.Tax_Total SaleTotal,-b.CostTotal CostTotal,0 ARTotal,0 APTotal,0 CollectionTotal " + SaleDetailFrom("") + where;
            string sql = @"SELECT e.TypeID ETypeID,e.UserCode ETypeCode,e.FullName ETypeName,e.ParID,e.Sonnum,
                                ISNULL(SUM(t.SaleQty),0) SaleQty,ISNULL(SUM(t.SaleTotal),0) SaleTotal,ISNULL(SUM(t.CostTotal),0) CostTotal,
                                ISNULL(SUM(t.SaleTotal),0)-ISNULL(SUM(t.CostTotal),0) MLTotal,
                                ISNULL(SUM(t.ARTotal),0) ARTotal,ISNULL(SUM(t.APTotal),0) APTotal,ISNULL(SUM(t.CollectionTotal),0) CollectionTotal
                            FROM Employee e
                                LEFT JOIN (" + sale + @"
                                    UNION ALL
                                    SELECT n.EtypeId,0,0,0,CASE WHEN n.VchType IN (34,6) THEN 0 ELSE n.YSYFTotal END,CASE WHEN n.VchType IN (34,6) THEN n.YSYFTotal ELSE 0 END,0
                                        FROM DlyNdx n WHERE n.VchType IN (11,12,45,24,222,224,34,6) AND n.Draft=2 AND n.RedWord='F' " + where + @"
                                    UNION ALL
                                    SELECT n.EtypeId,0,0,0,0,0,c.Total
                                        FROM DlyNdx n INNER JOIN DlyA c ON c.Vchcode=n.Vchcode
                                        WHERE n.VchType IN (11,12,45,24,222,224) AND n.Draft=2 AND n.RedWord='F' AND (c.AtypeId LIKE '0000100003%' OR c.AtypeId LIKE '0000100004%') " + where + @"
                                ) t ON SUBSTRING(t.EtypeId,1,LEN(e.TypeID))=e.TypeID
                            WHERE e.Deleted=0 AND e.ParID=@ParID
                            GROUP BY e.TypeID,e.UserCode,e.FullName,e.ParID,e.Sonnum
                            ORDER BY e.TypeID";
            DataSet ds = new DataSet();
            // SumDT uses the same date and branch filters but is not limited to @ParID's subtree,
            // so it totals every employee. Copy detaches the table from Query's DataSet so it can
            // be added here.
            DataTable sumDT = dbHelper.Query("SELECT ISNULL(SUM(-b.Tax_Total),0) SumTotal " + SaleDetailFrom("") + where, paras).Tables[0].Copy();
            sumDT.TableName = "SumDT";
            ds.Tables.Add(sumDT);
            DataTable listDT = dbHelper.sql_table(sql, Paging(json.CountNub), paras);
            listDT.TableName = "ListDT";
            ds.Tables.Add(listDT);
            return ds;
        }
        #endregion

        #region 服装库存分布明细 GetFZStockAreaDetailReportList
        /// <summary>
        /// 库存分布明细(按商品、颜色、尺码)：PTypeID_ 下一级(len 为下一级编号的长度)的库存；
        /// dt1 为其中每个仓库的数量金额，dtk 为有库存的仓库
        /// </summary>
        public virtual DataTable GetFZStockAreaDetailReportList(GetFZStockAreaDetailReportObject json, int len, out DataTable dt1, out DataTable dtk)
        {
            DbHelperSQL dbHelper = SQLDBManger.getDbHelper(json.DbName);
            GetUserPower(json.DbName, json.LoginID);
            string pTypeID = string.IsNullOrEmpty(json.PTypeID_) ? "00000" : json.PTypeID_;
            List<SqlParameter> list = new List<SqlParameter>();
            string where = " WHERE p.Deleted=0 ";
            // The root ID means no product filter. Otherwise the prefix match covers the product
            // and all its descendants.
            if (pTypeID != "00000")
            {
                where += " AND SUBSTRING(a.PtypeId,1,LEN(@PTypeID))=@PTypeID ";
                list.Add(new SqlParameter("@PTypeID", SqlDbType.VarChar) { Value = pTypeID });
            }
            where += WhereIn("c.ColorID", json.ColorID, "C", list)
                + WhereIn("c.SizeID", json.SizeID, "Z", list)
                + WhereIn("a.KtypeId", json.KTypeID_, "K", list)
                + WhereIn("s.BranchID", json.STypeID_, "S", list)
                + GetLimitSqlStr("a.PtypeId", "PNum", json.LoginID)
                + GetLimitSqlStr("a.KtypeId", "KNum", json.LoginID)
                + GetLimitSqlStr("s.BranchID", "SNum", json.LoginID);
            string from = @" FROM GoodsStocks a
                                INNER JOIN GoodsStockDetail c ON a.OrderId=c.OrderId
                                INNER JOIN Stock s ON s.TypeID=a.KtypeId
                                INNER JOIN Ptype p ON p.TypeID=a.PtypeId " + where;
            // Rows are grouped by the leading pTypeLen characters of the product ID. A
            // five-character PTypeID_ with len 5 groups by the first 10, which is one level down.
            string pTypeLen = (pTypeID.Length + len).ToString();
            // NotZero only filters the returned list. dt1 always drops zero quantities through
            // HAVING, and dtk through the WHERE.
            string notZero = json.NotZero == "1" ? " WHERE t.Qty<>0 " : "";

            // Quantity includes in-transit stock (WayQty). Copy detaches the table from Query's
            // DataSet.
            dtk = dbHelper.Query("SELECT DISTINCT s.TypeID KTypeID_,s.FullName KTypeName " + from + " AND c.Qty+c.WayQty<>0 ORDER BY s.TypeID", list.ToArray()).Tables[0].Copy();
            dt1 = dbHelper.Query(@"SELECT SUBSTRING(a.PtypeId,1," + pTypeLen + @") PTypeID_,c.ColorID,c.SizeID,a.KtypeId KTypeID_,s.FullName KTypeName,
                                        SUM(c.Qty+c.WayQty) Qty,SUM(c.Total) Total " + from + @"
                                    GROUP BY SUBSTRING(a.PtypeId,1," + pTypeLen + @"),c.ColorID,c.SizeID,a.KtypeId,s.FullName
                                    HAVING SUM(c.Qty+c.WayQty)<>0", list.ToArray()).Tables[0].Copy();
            string sql = @"SELECT t.PTypeID_,p.UserCode PTypeCode,p.FullName PTypeName,t.ColorID,co.Name ColorName,t.SizeID,sz.Name SizeName,t.Qty,t.Total
                            FROM (SELECT SUBSTRING(a.PtypeId,1," + pTypeLen + ") PTypeID_,c.ColorID,c.SizeID,SUM(c.Qty+c.WayQty) Qty,SUM(c.Total) Total " + from + @"
                                    GROUP BY SUBSTRING(a.PtypeId,1," + pTypeLen + @"),c.ColorID,c.SizeID) t
                                LEFT JOIN Ptype p ON p.TypeID=t.PTypeID_
                                LEFT JOIN Color co ON co.ColorID=t.ColorID
                                LEFT JOIN Size sz ON sz.SizeID=t.SizeID " + notZero + @"
                            ORDER BY t.PTypeID_,t.ColorID,t.SizeID";
            return dbHelper.Query(sql, list.ToArray()).Tables[0];
        }
        #endregion

        #region 服装会员消费明细 GetFZVipCardConsumptionDetail
        /// <summary>
        /// 会员消费明细：一张单据(BillID，单据类型 billType 为后台编号)的商品颜色尺码明细及会员卡
        /// </summary>
        public virtual DataTable GetFZVipCardConsumptionDetail(VipCardFZConsumptionObject back, string billType)
        {
            string sql = @"SELECT n.Vchcode vchcode,bn.Name billname,n.Date billdate,v.CardNo cardno,v.HolderName vipcardname,
                                p.TypeID typeid,p.UserCode usercode,p.FullName fullname,p.Unit1 unit,b.ColorID colorid,co.Name ColorName,b.SizeID SizeID,sz.Name SizeName,
                                ABS(b.Qty) qty,ABS(a.DiscountPrice) Price,ABS(b.Tax_Total) Total
                            FROM DlyNdx n
                                INNER JOIN DlyData a ON a.Vchcode=n.Vchcode
                                INNER JOIN DlyDataDetail b ON b.DlyOrder=a.DlyOrder
                                LEFT JOIN VipCards v ON v.CardID=n.VipCardID
                                LEFT JOIN VchType bn ON bn.VchType=n.VchType
                                LEFT JOIN Ptype p ON p.TypeID=a.PtypeId
                                LEFT JOIN Color co ON co.ColorID=b.ColorID
                                LEFT JOIN Size sz ON sz.SizeID=b.SizeID
                            WHERE n.Vchcode=@BillID AND n.VchType=@BillType
                            ORDER BY a.DlyOrder,b.ColorID,b.SizeID";
            return SQLDBManger.getDbHelper(back.DbName).Query(sql,
                new SqlParameter("@BillID", SqlDbType.VarChar) { Value = back.BillID ?? "" },
                new SqlParameter("@BillType", SqlDbType.VarChar) { Value = billType ?? "" }).Tables[0];
        }
        #endregion

        #region 销售排行
        /// <summary>
        /// 单商品颜色尺码销售排行：PTypeID 各颜色尺码的销售数量、金额，按 SortParam(Qty/Total，默认 Qty)降序，第 CountNub 页(每页50)
        /// </summary>
        public virtual DataTable GetOnePTypeColorSizeSaleRanking(ReqJsonGetOnePTypeColorSizeSaleRanking json)
        {
            string sql = @"SELECT b.ColorID,co.Name ColorName,b.SizeID,sz.Name SizeName,SUM(-b.Qty) Qty,SUM(-b.Tax_Total) Total
                                " + SaleDetailFrom(" LEFT JOIN Color co ON co.ColorID=b.ColorID LEFT JOIN Size sz ON sz.SizeID=b.SizeID ") + @" AND a.PtypeId=@PTypeID
                            GROUP BY b.ColorID,co.Name,b.SizeID,sz.Name
                            ORDER BY " + (json.SortParam == "Total" ? "Total" : "Qty") + " DESC,b.ColorID,b.SizeID";
            return SQLDBManger.getDbHelper(json.DbName).sql_table(sql, Paging(json.CountNub),
                new SqlParameter[] { new SqlParameter("@PTypeID", SqlDbType.VarChar) { Value = json.PTypeID ?? "" } });
        }

        /// <summary>
        /// 销售利润排行：按 InfoType(STypeName 机构，PTypeID 商品，PType 商品类别，Year/Month/Day 年月日，默认商品)分组的销售数量、金额、成本、毛利、
        /// 进价利润率(毛利/成本)、销售价利润率(毛利/金额)，按 SortParam(这些列名之一，默认毛利)降序，第 CountNub 页(每页50)
        /// </summary>
        public virtual DataTable GetSaleProfitRanking(ReqJsonGetSaleProfitRanking json)
        {
            string id, name, join;
            switch (json.InfoType)
            {
                case "STypeName":
                    id = "n.BranchId"; name = "g.FullName"; join = " LEFT JOIN Branch g ON g.BranchID=n.BranchId "; break;
                case "PType":
                    // p is joined only so that grouping can use the parent class p.ParID.
                    id = "p.ParID"; name = "g.FullName"; join = " LEFT JOIN Ptype p ON p.TypeID=a.PtypeId LEFT JOIN Ptype g ON g.TypeID=p.ParID "; break;
                case "Year":
                    id = "YEAR(n.Date)"; name = id; join = ""; break;
                case "Month":
                    // Year Y and month M give Y*100+M, so months sort as integers in time order.
                    // For Year, Month and Day, ItemName equals ItemID.
                    id = "YEAR(n.Date)*100+MONTH(n.Date)"; name = id; join = ""; break;
                case "Day":
                    id = "YEAR(n.Date)*10000+MONTH(n.Date)*100+DAY(n.Date)"; name = id; join = ""; break;
                default:
                    id = "a.PtypeId"; name = "g.FullName"; join = " LEFT JOIN Ptype g ON g.TypeID=a.PtypeId "; break;
            }
            List<SqlParameter> list = new List<SqlParameter>()
            {
                new SqlParameter("@BeginDate", SqlDbType.VarChar) { Value = json.BeginDate ?? "" },
                new SqlParameter("@EndDate", SqlDbType.VarChar) { Value = json.EndDate ?? "" }
            };
            string where = " AND n.Date>=@BeginDate AND n.Date<=@EndDate " + WhereIn("n.BranchId", json.BranchIDs, "S", list);
            string[] sorts = { "SaleQty", "SaleTotal", "CostTotal", "MLTotal", "CostProfitRate", "SaleProfitRate" };
            // SortParam is concatenated into ORDER BY, so only names from the list are used.
            // Anything else sorts by MLTotal.
            string sort = Array.IndexOf(sorts, json.SortParam) < 0 ? "MLTotal" : json.SortParam;
            // Multiplying by 1.0 avoids integer division, and a zero divisor yields 0 instead of
            // an error. For example, margin 180 on cost 320 gives 0.5625, and on sales 500 gives
            // 0.36.
            string sql = @"SELECT t.*,CASE WHEN t.CostTotal=0 THEN 0 ELSE t.MLTotal*1.0/t.CostTotal END CostProfitRate,
                                CASE WHEN t.SaleTotal=0 THEN 0 ELSE t.MLTotal*1.0/t.SaleTotal END SaleProfitRate
                            FROM (SELECT " + id + " ItemID," + name + @" ItemName,SUM(-b.Qty) SaleQty,SUM(-b.Tax_Total) SaleTotal,SUM(-b.CostTotal) CostTotal,
                                        SUM(-b.Tax_Total)-SUM(-b.CostTotal) MLTotal
                                    " + SaleDetailFrom(join) + where + @"
                                    GROUP BY " + id + "," + name + @") t
                            ORDER BY " + sort + " DESC,ItemID";
            return SQLDBManger.getDbHelper(json.DbName).sql_table(sql, Paging(json.CountNub), list.ToArray());
        }

        /// <summary>
        /// 销售排行榜：按 Cmode(P商品，B往来单位，E职员，K仓库，默认商品)的销售数量、金额，
        /// SortID 1数量降序 2数量升序 3金额降序 4金额升序(默认金额降序)
        /// </summary>
        public virtual DataTable SalesRanking(GetSaleTopDataListRootObject json)
        {
            string column, table;
            switch (json.Cmode)
            {
                case "B": column = "n.BtypeId"; table = "Btype"; break;
                case "E": column = "n.EtypeId"; table = "Employee"; break;
                case "K": column = "n.KtypeId"; table = "Stock"; break;
                default: column = "a.PtypeId"; table = "Ptype"; break;
            }
            string order;
            switch (json.SortID)
            {
                case "1": order = "Qty DESC"; break;
                case "2": order = "Qty ASC"; break;
                case "4": order = "Total ASC"; break;
                default: order = "Total DESC"; break;
            }
            string sql = @"SELECT g.TypeID,g.UserCode,g.FullName,SUM(-b.Qty) Qty,SUM(-b.Tax_Total) Total
                            " + SaleDetailFrom(" INNER JOIN " + table + " g ON g.TypeID=" + column) + @"
                                AND n.Date>=@BeginDate AND n.Date<=@EndDate AND n.BranchId LIKE @BranchID AND n.EtypeId LIKE @EtypeID
                            GROUP BY g.TypeID,g.UserCode,g.FullName
                            ORDER BY " + order + ",g.TypeID";
            return SQLDBManger.getDbHelper(json.DbName).Query(sql,
                new SqlParameter("@BeginDate", SqlDbType.VarChar) { Value = json.BeginDate ?? "" },
                new SqlParameter("@EndDate", SqlDbType.VarChar) { Value = json.EndDate ?? "" },
                new SqlParameter("@BranchID", SqlDbType.VarChar) { Value = (json.STypeID_ ?? "") + "%" },
                new SqlParameter("@EtypeID", SqlDbType.VarChar) { Value = (json.ETypeID_ ?? "") + "%" }).Tables[0];
        }
        #endregion

        #region 单据
        /// <summary>
        /// 审核中的单据(AuditBill)按单据类型转为单据查询的业务：订单 OrderBill，通知单 NoticeBill，其它为草稿 DraftBill；其它业务原样返回
        /// </summary>
        public virtual string ConverAuditToIsBusiness(string Business, string BillType)
        {
            if (Business != "AuditBill")
            {
                return Business;
            }
            switch (BillType)
            {
                case "SaleOrder":
                case "BuyOrder":
                case "SendOrder":
                    return "OrderBill";
                case "BuyNotice":
                case "BuyBackNotice":
                case "SaleNotice":
                case "SaleBackNotice":
                    return "NoticeBill";
                default:
                    return "DraftBill";
            }
        }

        /// <summary>
        /// 记录验货、补录单据的下载：单据状态表加入下载操作员(首次下载时新建，状态1正在进行中)，明细表记一行下载
        /// </summary>
        public virtual bool GetCheckDownLoadState(GetCheckDownLoadState json)
        {
            DbHelperSQL dbHelper = SQLDBManger.getDbHelper(json.DbName);
            SqlParameter[] paras = new SqlParameter[]
            {
                new SqlParameter("@BillItem", SqlDbType.Int) { Value = Convert.ToInt32(string.IsNullOrEmpty(json.BillItem) ? "0" : json.BillItem) },
                new SqlParameter("@BillType", SqlDbType.VarChar) { Value = json.BillType ?? "" },
                new SqlParameter("@BillNumberID", SqlDbType.VarChar) { Value = json.BillNumberID ?? "" },
                new SqlParameter("@LoginID", SqlDbType.VarChar) { Value = json.LoginID ?? "" },
                new SqlParameter("@CreateTime", SqlDbType.VarChar) { Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }
            };
            DataTable dt = dbHelper.Query("SELECT DownLoadUser FROM Belrator_BillCheckFillState WHERE BillItem=@BillItem AND BillNumberID=@BillNumberID", paras).Tables[0];
            int rows;
            if (dt.Rows.Count == 0)
            {
                rows = dbHelper.ExecuteSql(@"INSERT INTO Belrator_BillCheckFillState (BillItem,BillType,BillNumberID,BillState,DownLoadUser)
                                                VALUES (@BillItem,@BillType,@BillNumberID,1,@LoginID)", paras);
            }
            else
            {
                // Empty entries are dropped and a login is added only once. "u1,u2" plus u1 stays
                // unchanged, while "u1,u2" plus u3 becomes "u1,u2,u3".
                List<string> users = new List<string>(dt.Rows[0][0].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                if (!users.Contains(json.LoginID))
                {
                    users.Add(json.LoginID);
                }
                List<SqlParameter> list = new List<SqlParameter>(paras);
                list.Add(new SqlParameter("@DownLoadUser", SqlDbType.VarChar) { Value = string.Join(",", users) });
                rows = dbHelper.ExecuteSql("UPDATE Belrator_BillCheckFillState SET DownLoadUser=@DownLoadUser WHERE BillItem=@BillItem AND BillNumberID=@BillNumberID", list.ToArray());
            }
            // The detail row is written only if the state insert or update affected a row. It is
            // written on every call, even when the user was already listed.
            return rows > 0 && dbHelper.ExecuteSql(@"INSERT INTO Belrator_BillCheckFillDetail (BillItem,BillType,BillNumberID,SubType,CreateTime,LoginID)
                                                        VALUES (@BillItem,@BillType,@BillNumberID,1,@CreateTime,@LoginID)", paras) > 0;
        }

        /// <summary>
        /// 仓库在 Time 时是否处于盘点中(StockPdState 有不晚于 Time 的盘点日期)
        /// </summary>
        public virtual bool StockPDState(string DbName, string KTypeID_, string Time)
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query("SELECT COUNT(1) FROM StockPdState WHERE KtypeId=@KtypeId AND PdDate IS NOT NULL AND PdDate<=@Time",
                new SqlParameter("@KtypeId", SqlDbType.VarChar) { Value = KTypeID_ ?? "" },
                new SqlParameter("@Time", SqlDbType.VarChar) { Value = Time ?? "" }).Tables[0];
            // COUNT(1) always returns one row, so Rows[0] exists.
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 服装S验收配送单：billnumberid 为配送单 vchcode，机构取手机单据 BillNumberID 的机构，ETypeID_ 验收人，UserTypeID 经手人
        /// </summary>
        public virtual bool SubmitSendCheckBill(string billnumberid, string DbName, string ETypeID_, string UserTypeID, string BillNumberID)
        {
            DbHelperSQL dbHelper = SQLDBManger.getDbHelper(DbName);
            DataTable dt = dbHelper.Query("SELECT STypeID_ FROM Belrator_BillIndex WHERE BillNumberID=@BillNumberID",
                new SqlParameter("@BillNumberID", SqlDbType.VarChar) { Value = BillNumberID ?? "" }).Tables[0];
            IDataParameter[] parameters = {
                    new SqlParameter("@Branchid", dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : ""),
                    new SqlParameter("@VchCode", billnumberid),
                    new SqlParameter("@ConditionStr", ""),
                    new SqlParameter("@Oprid", ETypeID_),
                    new SqlParameter("@ErrorStr", ""),
                    new SqlParameter("@etypeid", UserTypeID)};
            return dbHelper.IsRunProcedure("PR_BelratorDistributionYS", parameters);
        }

        /// <summary>
        /// 登录人对应的职员ID(Belrator_User.TypeID_)，没有该登录人时为空串
        /// </summary>
        public virtual string GetTypeidByLid(string DbName, string LoginID)
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query("SELECT TypeID_ FROM Belrator_User WHERE LoginID=@LoginID",
                new SqlParameter("@LoginID", SqlDbType.VarChar) { Value = LoginID ?? "" }).Tables[0];
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }
        #endregion

        /// <summary>
        /// 第 CountNub 页(从1起，每页50)
        /// </summary>
        static Dictionary<string, object> Paging(string CountNub)
        {
            return new Dictionary<string, object>()
            {
                { "isNeedPaging", true },
                { "startIndex", Convert.ToInt32(string.IsNullOrEmpty(CountNub) ? "1" : CountNub) },
                { "pageLength", 50 }
            };
        }

        /// <summary>
        /// 逗号分隔的值 → " AND 列 IN (@前缀0,@前缀1…)"，参数加入 paras；没有值时返回空串
        /// </summary>
        static string WhereIn(string Column, string Values, string Prefix, List<SqlParameter> paras)
        {
            // A null or empty value adds no condition, and empty entries are skipped. "a, b" with
            // prefix S gives " AND col IN (@S0,@S1) " with "a" and "b". Each call on the same list
            // needs its own prefix.
            string[] items = (Values ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (items.Length == 0)
            {
                return "";
            }
            string[] names = new string[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                names[i] = "@" + Prefix + i;
                paras.Add(new SqlParameter(names[i], SqlDbType.VarChar) { Value = items[i].Trim() });
            }
            return " AND " + Column + " IN (" + string.Join(",", names) + ") ";
        }
    }
}
