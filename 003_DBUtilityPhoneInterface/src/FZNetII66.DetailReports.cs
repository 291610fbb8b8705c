/*
 * Builds three report queries against the helper returned by SQLDBManger.getDbHelper for the
 * request's database. SQL text is concatenated from request fields escaped with EscapeSqlLiteral,
 * plus filter fragments from StrConverToWhereLikes, StrConverToWhereIN and GetLimitSqlStr. The
 * sale-detail report runs one grouped query twice: once paged 50 rows at a time, once wrapped to
 * total quantity and amount. The VIP card report hands its filters to a stored procedure. The
 * stock-area report returns a totals table, a paged per-warehouse table and a color/size breakdown
 * limited to the warehouses on that page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBUtility.DBManager;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 服装II66
    /// </summary>
    internal partial class FZNetII66 : BasePhoneInterface
    {

        #region 报表查询

        /// <summary>
        /// Returns an anonymous object whose SumQty and SumTotal are strings covering every
        /// matching row, while data holds only the requested page.
        /// </summary>
        public override object GetPTypeSaleBillDetailReport(ReqJsonGetPTypeSaleBillDetailReport json)
        {
            GetUserPower(json.DbName, json.LoginID);
            DbHelperSQL Sql = SQLDBManger.getDbHelper(json.DbName);
            // With no BillType a fixed list of vchtype codes is used; otherwise the requested bill
            // types are mapped to vchtype codes through Belrator_BillNameGrasp.
            string _BillTypeWhere = string.IsNullOrWhiteSpace(json.BillType) ? @" A.vchtype IN ('11' ,'12','45','24','222','224','100')" : " A.vchtype IN (SELECT BillTypeID FROM dbo.Belrator_BillNameGrasp WHERE 1=1  " + StrConverToWhereIN("BillType", json.BillType) + " )";
            string _sqlsWhere = string.Empty;
            // Color and size filters are optional and are appended only when non-blank.
            if (!String.IsNullOrWhiteSpace(json.ColorID))
            {
                _sqlsWhere += " AND C.ColorID='" + EscapeSqlLiteral(json.ColorID) + @"' ";
            }
            if (!String.IsNullOrWhiteSpace(json.SizeID))
            {
                _sqlsWhere += " AND E.SizeID='" + EscapeSqlLiteral(json.SizeID) + @"' ";
            }
            // Quantities and money are negated. MTotal splits each line's discount and cost over
            // its color/size rows by C.Qty/B.Qty: with B.Qty 10, C.Qty 4 and B.CostTotal 100, that
            // row's cost share is 40. MlRate divides MTotal by the row total times 100 and is NULL
            // when the total is zero. BasePrice is '0' when line quantity sums to zero. PTypeID is
            // matched as a prefix, so a blank value matches every product, and both dates are
            // inclusive.
            string Sql_1 = @"
                                SELECT A.Vchcode BillID,A.Number BillCode,CONVERT(varchar(10),A.Date,121) AS BillDate,ISNULL(BG.BillName,'') BillTypeName,ISNULL(BG.BillType,'') BillType,BT.TypeId AS BTypeID,BT.UserCode AS BTypeCode,BT.FullName as BTypeName,
                                        P.TypeID AS PTypeID,P.UserCode as PTypeCode,P.FullName as PTypeName,D.ColorID,D.Name ColorName,E.SizeID,E.Name SizeName, CAST(SUM(-c.Qty) as decimal(18,8))  as BaseQty, 
                                        CASE WHEN SUM(-b.qty) = 0 THEN '0' ELSE CAST(SUM(-B.SaleMoney) / NULLIF(SUM(-B.qty),0) AS DECIMAL(18,8)) END AS BasePrice,
                                        CAST(SUM(-c.SaleMoney) AS DECIMAL(18,8)) AS Total,-SUM(B.DiscountTotal * C.Qty / NULLIF(B.Qty,0)) + SUM(B.CostTotal * C.Qty / NULLIF(B.Qty,0)) MTotal,
                                        CAST((-SUM(B.DiscountTotal * C.Qty / NULLIF(B.Qty,0)) + SUM(B.CostTotal * C.Qty / NULLIF(B.Qty,0))) / (NULLIF(SUM(-c.SaleMoney),0)) * 100 AS dec(18,8)) AS MlRate
                                FROM Dlyndx A 
                                            INNER JOIN DlyData B ON A.vchcode=B.vchcode
                                            INNER JOIN DlyDataDetail C ON B.Vchcode =C.Vchcode  AND B.DlyOrder =C.DlyOrder    
                                            INNER JOIN Color D ON C.ColorID=D.ColorID 
                                            INNER JOIN Size E ON C.SizeID =E.SizeId 
                                            INNER JOIN PType P ON B.PTypeID=P.TypeID  AND   P.Deleted='0' 
                                            INNER JOIN BType BT ON  BT.TypeID=A.BTypeID
                                            LEFT  JOIN dbo.Belrator_BillNameGrasp BG ON BG.BillTypeID=a.VchType
                                WHERE  " + _BillTypeWhere + _sqlsWhere + @" and A.Redold='F' and A.Draft='2'   
                                        AND A.Date>= '" + EscapeSqlLiteral(json.BeginDate) + @"' AND A.Date<='" + EscapeSqlLiteral(json.EndDate) + @"' 
                                        AND P.TypeID LIKE '" + EscapeSqlLiteral(json.PTypeID) + @"%'  
                                        --AND BG.BillType IN  (SELECT LimitID FROM dbo.Belrator_UserLimitMain  WHERE LoginID='" + EscapeSqlLiteral(json.LoginID) + @"' AND BillQuery=1 )   

                                        " + StrConverToWhereLikes("B.KtypeId", json.KTypeID) + StrConverToWhereLikes("B.BranchId", json.STypeID) + StrConverToWhereLikes("A.BTypeID", json.BTypeID) + @"

                                         " + GetLimitSqlStr("P.typeId", "PNum", json.LoginID) + GetLimitSqlStr("BT.typeId", "BNum", json.LoginID) + GetLimitSqlStr("B.KtypeId", "KNum", json.LoginID) + GetLimitSqlStr("B.BranchId", "SNum", json.LoginID) + @"
                                GROUP BY A.Vchcode,A.Number,A.Date,BT.TypeId ,BT.UserCode ,BT.FullName ,P.TypeID,P.UserCode,P.FullName, 
                                        P.Unit1, D.ColorID,D.Name,E.SizeID,E.Name,bg.BillName,BG.BillType ";
            //分页
            Dictionary<string, object> _paging = new Dictionary<string, object>
            {
                { "isNeedPaging", true },
                { "startIndex", Convert.ToInt32(json.CountNub) },
                { "pageLength", 50 }
            };
            // The grouped query is wrapped so ORDER BY and paging apply to its result;
            // Convert.ToInt32 turns a null CountNub into 0.
            DataTable _dt = Sql.Sql_table(@"SELECT * FROM ( " + Sql_1 + " ) a ORDER BY BillDate DESC,PTypeID,ColorID,SizeID", _paging);
            #region 当前查询条件的商品总数量及总金额
            // An aggregate without GROUP BY always yields one row, and ISNULL gives 0 when nothing
            // matches, so Rows[0] below is always present.
            DataTable _dtsum = Sql.QueryTable(@"SELECT ISNULL(SUM(BaseQty),0) SumQty,ISNULL(SUM(Total),0) SumTotal FROM (" + Sql_1 + ") T");
            #endregion
            return new { SumQty = _dtsum.Rows[0]["SumQty"].ToString(), SumTotal = _dtsum.Rows[0]["SumTotal"].ToString(), data = _dt };
        }

        /// <summary>
        /// The operator passed to the procedure is the type id that GetTypeidByLid looks up for the
        /// login, not the login itself; the first result table is returned.
        /// </summary>
        public override DataTable GetVipCardConsumeReport(ReqJsonGetVipCardConsumeReport json)
        {
            string sql = @"EXEC dbo.PR_Belrator_GetVipSaleTotal 
                                    @VipCardNo = '" + EscapeSqlLiteral(json.VipCardNo) + @"', -- varchar(18)
                                    @HolderName = '" + EscapeSqlLiteral(json.HolderName) + @"', -- varchar(66)
                                    @CardTypeID = '" + EscapeSqlLiteral(json.CardTypeID) + @"', -- varchar(10)
                                    @BeginDate = N'" + EscapeSqlLiteral(json.BeginDate) + @"',
                                    @EndDate = N'" + EscapeSqlLiteral(json.EndDate) + @"',
                                    @Operator = N'" + EscapeSqlLiteral(GetTypeidByLid(json.DbName, json.LoginID)) + @"',
                                    @HolderTel = '" + EscapeSqlLiteral(json.HolderTel) + @"' -- varchar(20)";
            return SQLDBManger.getDbHelper(json.DbName).Query(sql).Tables[0];
        }
        #endregion

        /// <summary>
        /// The DataSet holds SUMDT (overall totals), KDT (one page of warehouse rows) and PDT
        /// (size/color rows for the warehouses in KDT), in that order.
        /// </summary>
        public override DataSet GetPTypeStockAreaDetailReport(ReqJsonGetPTypeStockAreaDetailReport json)
        {
            DbHelperSQL Sql = SQLDBManger.getDbHelper(json.DbName);
            GetUserPower(json.DbName, json.LoginID);
            string whereKTypeID = StrConverToWhereLikes("GS.KtypeId", json.KTypeIDs);
            string colorID = StrConverToWhereLikes("GSD.ColorId", json.ColorIDs);
            string sizeID = StrConverToWhereLikes("GSD.SizeId", json.SizeIDs);

            // This warehouse filter keeps only stock locations whose BranchID matches STypeIDs,
            // and it applies whether or not the user's limits apply.
            string sNumWhere = @" AND GS.KtypeId IN (SELECT TypeID FROM dbo.Stock WHERE 1=1 " + StrConverToWhereLikes("BranchID", json.STypeIDs) + ")";
            // A login holding an active StockReportOutOfBaseControl grant skips the KNum and SNum
            // limit filters; any other login gets them.
            int outOfBaseControlCount = Convert.ToInt32(Sql.GetFirstCell("SELECT COUNT(SysID) FROM dbo.Belrator_UserLimitMain WHERE LoginID='" + EscapeSqlLiteral(json.LoginID) + "' AND LimitID='StockReportOutOfBaseControl' AND Main=1"));
            string pNumWhere = string.Empty;
            if (outOfBaseControlCount == 0)
            {
                // In the summary query below, quantity includes in-transit WayQty while Price
                // averages only on-hand Total over Qty. Because GS.Price is grouped, one warehouse
                // can produce several rows when its stock rows carry different prices.
                pNumWhere = GetLimitSqlStr("GS.KtypeId", "KNum", json.LoginID) + GetLimitSqlStr("S.BranchID", "SNum", json.LoginID);
            }
            //库存汇总
            string sql = @"SELECT S.UserCode KTypeCode,S.FullName KTypeName,GS.KTypeID,
                                                 SUM(GSD.Qty+GSD.WayQty) Qty,SUM(GSD.Qty+GSD.WayQty)*GS.Price Total,
                                                 CASE WHEN SUM(GSD.Qty)=0 THEN 0 ELSE 
                                                 SUM(GSD.Total)/SUM(GSD.Qty) END Price
	                               FROM dbo.GoodsStocks GS
		                                    INNER JOIN dbo.Goodsstockdetail GSD ON GS.OrderId = GSD.OrderId
		                                    INNER JOIN dbo.Stock S ON S.TypeID=GS.KtypeId
	                               WHERE GS.PtypeId='" + EscapeSqlLiteral(json.PTypeID) + @"' AND (GSD.Qty+GSD.WayQty)<>0
                                            " + whereKTypeID + colorID + sizeID + sNumWhere + @"
                                            " + pNumWhere + @"
                                   GROUP BY S.UserCode,S.FullName,GS.KtypeId,GS.Price ";
            // Totals are taken over the whole unpaged summary, so they do not depend on CountNub.
            string sumSql = @"SELECT ISNULL(SUM(Total),0) SumTotal,ISNULL(SUM(Qty),0) SumQty FROM (" + sql + @") T ";//总金额总数量sql
            // Copy yields a table the new DataSet can own whatever the helper's table belonged to;
            // each table is renamed so callers can find it by name.
            DataTable sumDT = Sql.QueryTable(sumSql).Copy();
            sumDT.TableName = "SUMDT";
            Dictionary<string, object> _paging = new Dictionary<string, object>
            {
                { "isNeedPaging", true },
                { "startIndex", int.Parse(json.CountNub)  },
                { "pageLength", 50 }
            };
            DataTable kdt = Sql.Sql_table(sql, _paging).Copy();
            kdt.TableName = "KDT";
            // Only warehouses on the current page are collected, so the breakdown below stays in
            // step with KDT.
            string[] kdts = kdt.AsEnumerable().Select(t => t["KTypeID"].ToString()).ToArray();
            string kdtsInSql = StrConverToWhereLikes("AND", "GS.KtypeID", kdts);
            //商品
            sql = @"SELECT GS.KtypeId,GSD.SizeID,s.Name SizeName,GSD.ColorID,c.Name ColorName,
		                               CAST(SUM(GSD.Qty+GSD.WayQty) as float) Qty,CAST(SUM(GSD.Qty+GSD.WayQty)*gs.Price as float)  Total
	                    FROM dbo.GoodsStocks GS
		                        INNER JOIN dbo.Goodsstockdetail GSD ON GS.OrderId = GSD.OrderId
		                        INNER JOIN dbo.Color C ON C.ColorID=GSD.ColorId
		                        INNER JOIN dbo.Size S ON s.SizeId=GSD.SizeId
                        WHERE   (GSD.Qty+GSD.WayQty) <>0 AND GS.PtypeId='" + EscapeSqlLiteral(json.PTypeID) + @"'
                                       " + kdtsInSql + colorID + sizeID + @"
	                    GROUP BY GS.KtypeId,GSD.SizeID,GSD.ColorId,s.Name,c.Name,gs.Price ";
            // This query repeats the color and size filters but gets its warehouse scope only from
            // the page's warehouse ids, not from the branch or limit filters.
            DataTable pdt = Sql.QueryTable(sql).Copy();
            pdt.TableName = "PDT";
            // Tables are added in a fixed order, so index-based readers see SUMDT, KDT, PDT.
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.Tables.Add(sumDT);
            ds.Tables.Add(kdt);
            ds.Tables.Add(pdt);
            return ds;
        }
    }
}
