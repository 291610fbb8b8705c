/*
 * Builds and runs SQL Server queries for stock balance reports and membership card reports, and
 * performs one card top-up. Each method opens its database through SQLDBManger.getDbHelper with
 * the database name it is given. The stock methods call GetUserPower first, so that rights values
 * such as PNum and KNum can decide which permission joins or limit clauses are spliced into the
 * query text. Filters are added as SQL fragments only when their input is non-empty, but the user
 * values are created as SqlParameters up front, so some parameters are sent without being used.
 * The card top-up checks an employee right, draws a voucher number, then passes a parameter
 * dictionary to a stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DBUtility.DBManager;
using Model;
using Model.JsonClass;
namespace DBUtility.PhoneInterface
{
    partial class FZNetII66 : BasePhoneInterface
    {
        /// <summary>
        /// 库存分布报表
        /// </summary>
        public override DataTable GetStockAreaReport(string DbName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, string KNum, string LoginID, string CargoID, string ColorID, string SizeID)
        {
            // PNum, BNum, KNum, ANum, SNum and ENum are passed by reference, and the branches
            // below read PNum and the KNum argument only after this call has run.
            GetUserPower(DbName, LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            DataTable dt = new DataTable();
            StringBuilder strSql = new StringBuilder();
            // @PTypeID is created even when PTypeID_ is empty and no fragment refers to it; the
            // IN-list helper calls below receive this same list.
            List<SqlParameter> parameters = new List<SqlParameter> { TextParameter("@LoginID", LoginID), TextParameter("@PTypeID", PTypeID_) };
            string order = "";
            // Each SortID code from 1 to 6 picks a cast column and a direction: 1 and 2 sort by
            // quantity (descending, then ascending), 3 and 4 by total, 5 and 6 by price; any other
            // value or null leaves order empty.
            if (SortID != null)
            {
                if (SortID.ToString().Trim() == "1")
                {
                    order = " order by cast(Qty as DECIMAL(10,2)) desc ";
                }
                if (SortID.ToString().Trim() == "2")
                {
                    order = " order by cast(Qty as DECIMAL(10,2)) asc  ";
                }
                if (SortID.ToString().Trim() == "3")
                {
                    order = " order by cast(Total as DECIMAL(10,2)) desc  ";
                }
                if (SortID.ToString().Trim() == "4")
                {
                    order = " order by cast(Total as DECIMAL(10,2)) asc  ";
                }
                if (SortID.ToString().Trim() == "5")
                {
                    order = " order by cast(Price as DECIMAL(10,2)) desc  ";
                }
                if (SortID.ToString().Trim() == "6")
                {
                    order = " order by cast(Price as DECIMAL(10,2)) asc  ";
                }
            }
            string strCol = "";
            if (!string.IsNullOrEmpty(PTypeID_))
            {
                // Matches products under the chosen class: any product whose ParID starts with the
                // ID, or a leaf (sonnum '0') whose own TypeID starts with it. For example, ID
                // "0001" matches ParID "000105" and leaf "00012".
                strCol = strCol + " and (P.ParID like @PTypeID+'%'  Or (P.TypeID like @PTypeID+'%' and P.sonnum='0')) ";
            }
            if (!string.IsNullOrEmpty(ColorID))
            {
                // ColorID is a list handed to InParameters, and the text it returns becomes the IN
                // list; SizeID below is handled the same way.
                strCol = strCol + " and c.colorid in (" + InParameters("@ColorID", ColorID, parameters) + ") ";
            }
            if (!string.IsNullOrEmpty(SizeID))
            {
                strCol = strCol + " and s.sizeid in (" + InParameters("@SizeID", SizeID, parameters) + ") ";
            }
            string tables_p = "";
            string p_Sql = "";
            string k_Sql = "";
            string XT_K = "";
            // Login "00000" gets no rights joins at all, so no product or warehouse right is
            // checked for it.
            if (LoginID == "00000")
            {
                tables_p = "  ";
                k_Sql = "   ";
            }
            else
            {


                // When PNum is "1" no product-right join is added; otherwise Belrator_PRight is
                // joined on the product ID and XT_K limits it to this login.
                if (PNum == "1")
                {
                    tables_p = "  ";
                }
                else
                {
                    // Although this is written as a left join, the Wp.Etypeid test goes into the
                    // WHERE clause, so only products that have a right row for this login remain.
                    tables_p = "   left join   Belrator_PRight Wp  on  Wp.RightID=gs.ptypeid   ";//限制商品权限
                    XT_K = " and Wp.Etypeid=@LoginID  ";
                }
                if (KNum == "1")
                {
                    k_Sql = "     ";
                }
                else
                {
                    // Warehouses follow the same pattern, but here p_Sql, not XT_K, carries the
                    // Wk.Etypeid test, so rows need a warehouse right for the login.
                    k_Sql = "   left join   Belrator_KRight WK  on  Wk.RightID=gs.ktypeid  ";
                    p_Sql = "   and WK.Etypeid=@LoginID  ";

                }
            }


            string KTypeID = "";//选择仓库
            // KTypeID_ must not be null, because Trim is called on it directly. An empty value
            // becomes like '%', which still drops rows whose KTypeID is null.
            if (KTypeID_.Trim() == "")
            {
                KTypeID = "  and gs.KTypeID   like '%'    ";
            }
            else
            {
                KTypeID = "  and gs.KTypeID   in (" + InParameters("@KTypeID", KTypeID_, parameters) + ")   ";
            }
            strSql.Append("  Select stock.TypeID  KTypeID_,stock.FullName KTypeName, P.TypeID as PTypeID_,P.ParID as ParID_,P.sonnum as Sonnum,p.UserCode as BarCode,P.FullName as PTypeName,c.ColorID,c.Name AS ColorName,s.SizeId,s.Name as SizeName, P.Unit1 as  Unit,    ");
            // Whichever branch the CASE takes, Qty comes out as the summed quantity cast to
            // decimal(18,8) and then to varchar(20), with a null sum read as '0'. Total,
            // RetailPrice and AveTotal below follow the same shape.
            strSql.Append("  CASE WHEN Cast(IsNull(sum(gss.Qty),'0') as int)=IsNull(sum(gss.Qty),'0') THEN Cast(Cast(IsNull(sum(gss.Qty),'0') as decimal(18,8)) as varchar(20))  ELSE Cast(Cast(IsNull(sum(gss.Qty),'0') as decimal(18,8)) as varchar(20)) END as Qty,    ");
            // Price is total divided by quantity for each group; for example, Total 150 over Qty 3
            // gives 50. The zero test sums each quantity cast to int before comparing.
            strSql.Append("  CASE WHEN sum(CAST( gss.Qty  AS int))=0 THEN '0' ELSE  sum( CAST(gss.Total  as decimal(18,8)) ) /sum(Cast(gss.qty  as decimal(18,8)))end    as Price,       ");
            strSql.Append("  CASE WHEN Cast(IsNull(sum(gss.Total),'0')  as int)=IsNull(sum(gss.Total),'0')   THEN Cast(Cast(IsNull(sum(gss.Total),'0')  as decimal(18,8)) as varchar(20))   ELSE Cast(Cast(IsNull(sum(gss.Total),'0')  as decimal(18,8)) as varchar(20)) END as Total ,      ");
            strSql.Append("  CASE WHEN Cast(IsNull(p.RetailPrice,'0') as int)=IsNull(p.RetailPrice,'0')  THEN Cast(Cast(IsNull(p.RetailPrice,'0') as decimal(18,8)) as varchar(20))         ELSE Cast(Cast(IsNull(p.RetailPrice,'0') as decimal(18,8)) as varchar(20)) END  as RetailPrice,   ");
            // AveTotal values the stock at retail price: the summed quantity times p.RetailPrice.
            strSql.Append("  CASE WHEN Cast(IsNull(sum(gss.Qty)*p.RetailPrice ,'0') as int)=IsNull(sum(gss.Qty)*p.RetailPrice ,'0')  THEN Cast(Cast(IsNull(sum(gss.Qty)*p.RetailPrice ,'0') as decimal(18,8)) as varchar(20))  ELSE Cast(Cast(IsNull(sum(gss.Qty)*p.RetailPrice ,'0') as decimal(18,8)) as varchar(20)) END as  AveTotal     ");


            // tables_p and k_Sql must come directly after GoodsStocks gs, because their ON clauses
            // refer to gs; the other tables in this comma list are tied together in the WHERE
            // clause.
            strSql.Append("  From Color c,Size s,PtypeSize ps,  PtypeColor Pc , PType P ,stock  ,GoodsStocks gs " + tables_p + k_Sql + ", Goodsstockdetail gss  ");


            // These equalities link each detail row to its stock header, its warehouse, its
            // product, and the product's registered color and size rows.
            strSql.Append("  Where  P.Deleted='0' and gss.orderid=gs.orderid AND gs.KtypeId=stock.TypeID   and  ps.SizeID=gss.SizeID and pc.ColorID=gss.ColorID and gs.ptypeid=p.typeid  " + KTypeID + p_Sql + XT_K);
            strSql.Append("  and pc.PtypeID=p.TypeID and ps.PtypeID=p.TypeID and pc.ColorID=c.ColorID and ps.SizeID=s.SizeId " + strCol);

            // Produces one row per warehouse, product, color and size, ordered by warehouse and
            // then by color.
            strSql.Append("   group by stock.TypeID ,stock.FullName, P.TypeID  ,P.ParID ,P.sonnum  ,p.UserCode  ,P.FullName  ,s.SizeId,c.ColorID,c.Name  ,s.Name  , P.Unit1   , p.RetailPrice  order by  stock.TypeID ,c.ColorID  "
                            );

            // Returns the first table of the result set.
            return DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString(), parameters.ToArray()).Tables[0];
        }
        /// <summary>
        /// 库存余额表 明细
        /// </summary>
        public override DataTable GetStockMXReport(GetStockFZReportRootObject json)
        {           
            DbHelperSQL dbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);
            // This overload takes only the database name and the login; the limit helpers below
            // are also given the login.
            GetUserPower(json.DbName, json.LoginID);
            string strCol = "";
            // Color and size are bound even when empty; they are referenced only once their filter
            // has been added.
            SqlParameter[] parameters = { TextParameter("@PTypeID", json.PTypeID_), TextParameter("@ColorID", json.ColorID), TextParameter("@SizeID", json.SizeID) };
            // A class ID of "00000" is treated like an empty one, so no product-class filter is
            // added.
            if (!string.IsNullOrEmpty(json.PTypeID_) && json.PTypeID_ != "00000")
            {
                strCol = strCol + " and (P.ParID like @PTypeID+'%'  Or (P.TypeID like @PTypeID+'%' and P.sonnum='0')) ";
            }
            if (!string.IsNullOrEmpty(json.ColorID))
            {
                // Unlike the distribution report, color and size are single values compared with
                // =.
                strCol = strCol + " and c.colorid=@ColorID ";
            }
            if (!string.IsNullOrEmpty(json.SizeID))
            {
                strCol = strCol + " and s.sizeid=@SizeID ";
            }
            string Rsql = "";
            // When NotZreo is 1, a WHERE is added to the outer query, so zero-quantity rows are
            // dropped after grouping rather than before it.
            if (json.NotZreo == 1)
            {
                Rsql = " where a.Qty<>'0'  ";
            }
            // Counts the rows granting StockReportOutOfBaseControl to this login. A count of 0
            // applies the warehouse limit from GetLimitSqlStr; any other count skips it.
            int GSControl = Convert.ToInt32(dbHelper.GetFirstCell("SELECT COUNT(SysID) FROM dbo.Belrator_UserLimitMain WHERE LoginID=@LoginID AND LimitID='StockReportOutOfBaseControl' AND Main=1", TextParameter("@LoginID", json.LoginID)));
            // Colors and sizes are joined by membership in the product's comma lists, with both
            // sides wrapped in commas: ",1," is not found in ",3,12," while ",12," is. The
            // placeholders take, in order, the warehouse limit, the product limit, the warehouse
            // and branch selections, strCol, and Rsql. The outer query adds Price as Total divided
            // by Qty (for example, 120 over 4 gives 30), or 0 when Qty is 0.
            string strSql = string.Format(@" SELECT CAST (CASE WHEN Qty=0 THEN 0 ELSE  Total/Qty END AS DECIMAL(18,10)) AS Price,* 
                                        FROM ( 
                                                      SELECT  Cast(sum(ISNULL(gss.total,'0'))  as decimal(18,8)) Total,   
                                                            Cast(sum(ISNULL(gss.Qty,'0'))  as decimal(18,8))  Qty, 
                                                            P.TypeID as PTypeID_,P.ParID as ParID_,P.sonnum as Sonnum,p.UserCode as BarCode,P.FullName as PTypeName,
                                                            c.ColorID,c.Name AS ColorName,s.SizeId,s.Name as SizeName, P.Unit1 as  Unit,    
                                                            IsNull(p.RetailPrice,'0')  as RetailPrice,   
                                                            Cast(Cast(IsNull(sum(gss.Qty)*p.RetailPrice ,'0') as decimal(18,8)) as decimal(18,8))    AveTotal     
                                                      FROM  ptype P 
                                                                    LEFT JOIN color c ON CHARINDEX(',' + CAST(c.colorid AS VARCHAR) + ',', ',' + p.coloridlist + ',') > 0 
                                                                    LEFT JOIN size s ON CHARINDEX(',' + CAST(s.sizeid AS VARCHAR) + ',', ',' + p.sizeidlist + ',') > 0 
                                                                    LEFT JOIN GoodsStocks gs ON gs.PtypeID = P.TypeId LEFT JOIN stock ON stock.TypeID=gs.ktypeid  
                                                                    LEFT  JOIN goodsStockdetail gss ON gss.orderid = gs.orderid  AND gss.ColorID = c.ColorId  AND gss.SizeID = s.SizeID
                                                     WHERE  P.Deleted='0'   
                                                                {0}{1}{2}{3}{4}
                                                     GROUP BY P.TypeID ,P.ParID ,P.sonnum,p.UserCode,P.FullName,s.SizeId,c.ColorID,c.Name  ,s.Name,P.Unit1,p.RetailPrice   
                                        )a  {5} ORDER BY a.SizeId"
                                   , GSControl == 0 ?GetLimitSqlStr("GS.KTypeID", "KNum", json.LoginID, new string[] { "99999" }) : ""
                                   , GetLimitSqlStr("p.typeid", "PNum", json.LoginID)
                                   , StrConverToWhereLikes("GS.KTypeID", json.KTypeID_)
                                   , StrConverToWhereLikes("stock.BranchID", json.STypeID_)
                                   , strCol, Rsql);

            // Runs the finished text with the three parameters through a second helper obtained
            // for the same database.
            return DBManager.SQLDBManger.getDbHelper(json.DbName).QueryTable(strSql, parameters);          
        }

        /// <summary>
        /// 库存余额表
        /// </summary>
        public override DataTable GetStockReport(GetStockReportRootObject json, int len)
        {
            DbHelperSQL dbHelper = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);
            // STypeID and KTypeID hold branch and warehouse filter fragments from
            // StrConverToWhereLikes; both are placed inside the inner stock subquery.
            string STypeID = StrConverToWhereLikes("st.BranchID", json.STypeID_);
            string KTypeID = StrConverToWhereLikes("GS.KTypeID", json.KTypeID_);
            // This is an exact match, not a prefix match: the rows are the direct children of
            // @PTypeID, or the product itself when it is a leaf.
            string PTypeID = "   and (P.ParID = @PTypeID  Or (P.TypeID = @PTypeID and P.sonnum='0'))";//选择商品
            string OrderByStr = string.Empty;
            string P_Sql = string.Empty;
            string S_Sql = string.Empty;
            string XT_K_Sql = string.Empty;
            string Rsql = "";
            switch (json.SortID)//1、按数量降序 2、按数量升序 3、按金额降序 4、按金额升序 5、按成本降序 6、按成本升序 
            {
                // A SortID outside 1 to 6, or null, matches no case and leaves OrderByStr empty,
                // so no ORDER BY is added.
                case "1": OrderByStr = "order by cast(Qty as DECIMAL(10,2)) desc"; break;
                case "2": OrderByStr = "order by cast(Qty as DECIMAL(10,2)) asc"; break;
                case "3": OrderByStr = "order by cast(Total as DECIMAL(10,2)) desc"; break;
                case "4": OrderByStr = "order by cast(Total as DECIMAL(10,2)) asc"; break;
                case "5": OrderByStr = "order by cast(Price as DECIMAL(10,2)) desc"; break;
                case "6": OrderByStr = "order by cast(Price as DECIMAL(10,2)) asc"; break;
            }
            // PNum is passed to GetLimitSqlStr on the next line only after GetUserPower has run
            // for this login.
            GetUserPower(json.DbName, json.LoginID);
            // The product limit text is spliced after both PType references: the outer one and the
            // one joined inside the stock subquery.
            P_Sql = GetLimitSqlStr(PNum, "PNum", "P.typeId", json.LoginID);
            int GSControl = Convert.ToInt32(dbHelper.GetFirstCell("SELECT COUNT(SysID) FROM dbo.Belrator_UserLimitMain WHERE LoginID=@LoginID AND LimitID='StockReportOutOfBaseControl' AND Main=1", TextParameter("@LoginID", json.LoginID)));
            if (GSControl == 0)//权限控制是否按基础控制 ：0是 1：否
            {
                // Branch and warehouse limits apply only when the login has no
                // StockReportOutOfBaseControl row.
                S_Sql = GetLimitSqlStr("st.BranchID", "SNum", json.LoginID);
                XT_K_Sql = GetLimitSqlStr("gs.ktypeId", "KNum", json.LoginID);
            }
            // len is the number of characters beyond the length of @PTypeID that each detail
            // product ID keeps when stock is rolled up. For the root ID "00000" it is forced to 0,
            // so IDs are cut to five characters.
            len = json.PTypeID_ == "00000" ? 0 : len;
            if (json.NotZreo == 1)
            {
                // Rsql is used twice. Inside the subquery it drops detail rows with zero quantity.
                // In the outer WHERE it tests the rolled-up quantity, which also removes products
                // with no stock, because a null Qty fails the <> test.
                Rsql = " and GS.Qty<>'0'  ";
            }
            // Each detail product ID is cut to LEN(@PTypeID)+len characters, grouped, and joined
            // back to the PType row with exactly that ID. For example, @PTypeID "00001" with len 5
            // sums all stock under each 10-character child such as "0000100002". Qty1 restates Qty
            // through the reciprocal of UnitRate1. RetailPrice is the product's own price for a
            // leaf; otherwise it is RetailTotal divided by Qty (300 over 6 gives 50), or the raw
            // RetailTotal when Qty is 0.
            string strSql = "SELECT * FROM (" +
                                        "SELECT P.UserCode AS PTypeCode,P.TypeID AS PTypeID_,P.ParID AS ParID_,P.sonnum AS Sonnum,p.UserCode AS BarCode,P.FullName AS PTypeName,"
                                        + "P.Unit1 AS Unit,GS.Qty,P.Unit2 AS Unit1,ISNULL(GS.Qty * (1 / p.UnitRate1),'0') Qty1,ISNULL(GS.Price,'0') Price,"
                                        + "ISNULL(GS.Total,'0') Total,CAST(ISNULL(GS.RetailTotal,'0') AS DECIMAL(36,8)) AveTotal,"
                                        + " CASE WHEN p.SonNum=0 THEN p.RetailPrice ELSE CASE WHEN GS.Qty='0' then  Cast(gs.Retailtotal as decimal(36,8))  ELSE CAST(gs.Retailtotal/GS.Qty as decimal(36,8))  END END  RetailPrice "
                                        + " FROM  PType P " + P_Sql + " " +
                                                    "LEFT JOIN  " +
                                                    "( " +
                                                        "SELECT SUBSTRING(GS.PTypeID,1,LEN(@PTypeID) + " + len + ") AS PTypeID,ISNULL(SUM(GS.Qty),'0') AS Qty,"
                                                            + "CASE WHEN SUM(GS.Qty) <> 0 THEN ISNULL(SUM(GS.Total) / SUM(GS.Qty),'0') ELSE '0' END AS Price,"
                                                            + "SUM(ISNULL(CAST(GS.Qty*a.Price as float),'0')) AS Total,"
                                                            + "CONVERT(NUMERIC(36,10),SUM(CONVERT(NUMERIC(36,10),p.retailprice) * CONVERT(NUMERIC(36,10),GS.Qty))) AS RetailTotal"
                                                        + " From Goodsstockdetail GS"
                                                                + " INNER JOIN GoodsStocks a ON a.OrderId = GS.OrderId"
                                                                + " INNER JOIN Stock st ON a.ktypeid = st.typeid "
                                                                + " INNER JOIN PType  p on p.TypeID=gs.PtypeId "
                                                                + P_Sql
                                                        + " WHERE   1=1 " + XT_K_Sql + S_Sql + KTypeID + STypeID + Rsql
                                                        + " Group By SubString(GS.PTypeID,1,len(@PTypeID)+" + len + ")   " +
                                                    ")GS On SubString(GS.PTypeID,1,len(@PTypeID)+" + len + ")=P.TypeID  " +
                                        "Where  P.Deleted='0'  AND p.TypeID<>'00000' and p.StockType != '3' " + PTypeID + Rsql + " " +
                                "    ) t  " + OrderByStr;

            // Only @PTypeID is bound here; the other filters arrive as SQL text returned by the
            // helpers.
            return dbHelper.QueryTable(strSql, TextParameter("@PTypeID", json.PTypeID_));
        }

        /// <summary>
        /// 获取会员IC卡信息
        /// </summary>
        /// <param name="vipCardNo">卡号</param>
        public override System.Data.DataTable GetVipCardInfo(string vipCardNo, string DbName)
        {
            // Looks up a single card number with no Deleted filter, so deleted cards are returned
            // too. CardState values 0, 2 and 3 map to their labels, and any other value maps to
            // 启用. For card Type 0, PriceTypeId is exposed as PriceType, with LSSJ1 renamed to
            // RetailPrice. For Type 1 it is exposed as DiscountType. For Type 2 it is cast to a
            // number as Discount (for example, "85" gives 85.0000), while other types show 100.
            string strSql = @"
                                        SELECT  vs.ValidDate,vs.SaveMoney StoredTotal,VS.Deleted,CAST(CAST(vs.UndoIntegral AS DECIMAL(18,8)) AS VARCHAR(20)) AS Integral,vs.CardTypeID,CAST(IsAllowAdd AS VARCHAR(10)) AllowStored,
                                                vs.HandOutDate MakeDate,VS.Birthday Birthday,VS.HolderTel HolderTel, Vs.HandOutDept STypeID_, vs.CardNo,vs.CardID,vt.Name CardTypeName,vs.HolderName HolderName ,
                                                CASE WHEN CardState = '0' THEN '停用' WHEN CardState = '2' THEN '挂失' WHEN CardState = '3' THEN '作废' ELSE '启用' END AS StateName ,
                                                CAST(CAST(vs.AllIntegral AS DECIMAL(18,8)) AS VARCHAR(20)) AS SumIntegral,vs.CardState State,
                                                CAST(ISNULL(vs.AllConsume,0) AS DECIMAL(18,8)) SumTotal ,
                                                ISNULL(VS.Comment, '') AS Comment,VT.Type AS CardType ,
                                                CASE WHEN Type = 0 THEN 
                                                            CASE WHEN VT.PriceTypeId ='LSSJ1' THEN 'RetailPrice'
                                                            ELSE VT.PriceTypeId END 
                                                ELSE '' END AS PriceType ,
                                                CASE WHEN Type = 1 THEN VT.PriceTypeId ELSE '' END AS DiscountType ,
                                                CASE WHEN Type = 2 THEN CAST(VT.PriceTypeId AS NUMERIC(20, 4))  ELSE '100' END AS Discount ,
                                                VT.DisCountMode AS DiscountMode
                                        FROM  VipCards VS
                                                left join VipCardTypes VT on VT.OrderID=VS.CardTypeID
                                        where vs.CardNo=@CardNo";
            // Returns the first table, which is empty when no card matches.
            return DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql, TextParameter("@CardNo", vipCardNo)).Tables[0];
        }
        /// <summary>
        /// 会员卡查询报表
        /// </summary>
        public override System.Data.DataTable GetVipCard(GetVipCardRootObject json)
        {
            DataTable dt = new DataTable();
            StringBuilder strSql = new StringBuilder();
            string sql = string.Empty;
            // All eight values become parameters whether or not their filter is used; STypeID goes
            // through InParameters instead.
            List<SqlParameter> parameters = new List<SqlParameter> { TextParameter("@SearchValue", json.SearchValue), TextParameter("@HolderName", json.HolderName), TextParameter("@HolderTel", json.HolderTel),
                TextParameter("@VipCardNo", json.VipCardNo), TextParameter("@BeginDate", json.BeginDate), TextParameter("@EndDate", json.EndDate), TextParameter("@State", json.State), TextParameter("@CardTypeID", json.CardTypeID) };
            if (!string.IsNullOrEmpty(json.SearchValue))
            {
                // SearchValue is one search box matched as a substring against the card number,
                // the phone and the holder name at the same time.
                sql = sql + "AND ( ISNULL(VS.CardNo,'') like '%'+@SearchValue+'%' or   Vs.HolderTel like '%'+@SearchValue+'%'  OR ISNULL(VS.HolderName,'') like '%'+@SearchValue+'%') ";
            }
            if (!string.IsNullOrEmpty(json.HolderName))
            {
                sql = sql + "AND ISNULL(VS.HolderName,'') like '%'+@HolderName+'%' ";
            }
            if (!string.IsNullOrEmpty(json.HolderTel))
            {
                sql = sql + "AND Vs.HolderTel like '%'+@HolderTel+'%' ";
            }
            if (!string.IsNullOrEmpty(json.VipCardNo))
            {
                sql = sql + "AND  ISNULL(VS.CardNo,'')  like '%'+@VipCardNo+'%' ";
            }
            if (!string.IsNullOrEmpty(json.BeginDate))
            {
                // Begin and end dates bound the issue date inclusively, and either one may be
                // given on its own.
                sql = sql + "AND vs.HandOutDate >= @BeginDate ";
            }
            if (!string.IsNullOrEmpty(json.EndDate))
            {
                sql = sql + "AND vs.HandOutDate <= @EndDate ";
            }
            if (!string.IsNullOrEmpty(json.State))
            {
                sql = sql + "AND vs.CardState= @State ";
            }
            if (!string.IsNullOrEmpty(json.CardTypeID))
            {
                sql = sql + "AND  vs.CardTypeID= @CardTypeID ";
            }
            if (!string.IsNullOrEmpty(json.STypeID))
            {
                sql = sql + "AND  VS.HandOutDept in  (" + InParameters("@STypeID", json.STypeID, parameters) + ") ";
            }
            // Deleted cards are excluded here, unlike GetVipCardInfo, and Branch is joined to show
            // the issuing branch's name.
            strSql.Append(@" SELECT  vs.ValidDate,vs.SaveMoney StoredTotal,VS.Deleted,CAST(CAST(vs.UndoIntegral AS DECIMAL(18,8)) AS VARCHAR(20)) AS Integral,vs.CardTypeID,CAST(IsAllowAdd AS VARCHAR(10)) AllowStored,
                                                                vs.HandOutDate MakeDate,VS.Birthday Birthday,VS.HolderTel HolderTel, Vs.HandOutDept STypeID_,Branch.FullName STypeName, vs.CardNo,vs.CardID,vt.Name CardTypeName,vs.HolderName HolderName ,
                                                                CASE WHEN CardState = '0' THEN '停用' WHEN CardState = '2' THEN '挂失' WHEN CardState = '3' THEN '作废' ELSE '启用' END AS StateName ,
                                                                CAST(CAST(vs.AllIntegral AS DECIMAL(18,8)) AS VARCHAR(20)) AS SumIntegral,vs.CardState State,
                                                                CAST(ISNULL(vs.AllConsume,0) AS DECIMAL(18,8)) SumTotal ,
                                                                ISNULL(VS.Comment, '') AS Comment,VT.Type AS CardType ,
                                                                CASE WHEN Type = 0 THEN 
                                                                            CASE WHEN VT.PriceTypeId ='LSSJ1' THEN 'RetailPrice'
                                                                            ELSE VT.PriceTypeId END 
                                                                ELSE '' END AS PriceType ,
                                                                CASE WHEN Type = 1 THEN VT.PriceTypeId ELSE '' END AS DiscountType ,
                                                                CASE WHEN Type = 2 THEN CAST(VT.PriceTypeId AS NUMERIC(20, 4))  ELSE '100' END AS Discount ,
                                                                VT.DisCountMode AS DiscountMode
                                                 FROM  VipCards VS
                                                                left join VipCardTypes VT on VT.OrderID=VS.CardTypeID
                                                                left join Branch on Branch.BranchID=VS.HandOutDept 
                                                WHERE VS.Deleted='0' " + sql + "");
            // Paging asks sql_table for 50 rows starting at CountNub; int.Parse throws if CountNub
            // is null or is not a whole number.
            Dictionary<string, object> dic = new Dictionary<string, object>
            {
                { "isNeedPaging", true },
                { "startIndex",int.Parse(json.CountNub) },
                { "pageLength", 50 }
            };
            dt = DBManager.SQLDBManger.getDbHelper(json.DbName).sql_table(strSql.ToString(), dic, parameters.ToArray());
            return dt;
        }
        /// <summary>
        /// 注事报表 会员生日
        /// </summary>
        public override DataTable GetVipCardBirthday(string DbName, string STypeID_, string BeginDate, string EndDate)
        {
            DataTable dt = new DataTable();
            string strSql_ = "";          
            string strsql = String.Empty;
            List<SqlParameter> parameters = new List<SqlParameter> { TextParameter("@BeginDate", BeginDate), TextParameter("@EndDate", EndDate) };
            // BeginDate, EndDate and STypeID_ must not be null, since Trim is called on each of
            // them.
            if (BeginDate.Trim().Length != 0)
            {
                // The substring starting at position 6 drops the first five characters, so a
                // Birthday of "1990-03-15" yields "03-15". The bounds are compared as text, so
                // they order correctly only when written in that same month-day form.
                strSql_ += "    and substring(Birthday,6,11)>=@BeginDate ";
            }
            if (EndDate.Trim().Length != 0)
            {
                strSql_ += "    and substring(Birthday,6,11)<=@EndDate ";
            }
            if (STypeID_.Trim().Length != 0)
            {
                strSql_ += "  and VipCards.HandOutDept in ( " + InParameters("@STypeID", STypeID_, parameters) + ") ";
            }
            // Only cards with a non-empty birthMD are listed; there is no Deleted or state filter.
            strsql = " select CardNo VipCardCode,HandOutDate CardActivateDate,HolderName VipCardName,HolderTel VipCardPhone," +
                              "  CardTypeID CardType,CardState CardState,HolderAdd CardholderAddress,HolderID CardholderID,Birthday Birthday, Holderwork CardholderOrganization " +
                              "  from VipCards  left join  VipCardTypes on vipcards.CardTypeID =VipCardTypes.OrderID " +
                              "    where 1=1 and  VipCards.birthMD<>''  " + strSql_;
            // The empty dt is passed into sql_table together with the parameter list.
            dt = DBManager.SQLDBManger.getDbHelper(DbName).sql_table(strsql.ToString(), dt, parameters.ToArray());
            return dt;
        }
        /// <summary>
        /// 注事报表  会员消费表
        /// </summary>
        public override DataTable GetVipCardConsumption(string DbName, string VipCardCode, string LoginId,
            string StartDate, string EndDate, string CardType, string VipCardName, string VipCardPhone)
        {
            DataTable dt = new DataTable();
            string strsql = String.Empty;
            string strSql = string.Empty;
            string strcol = "";
            // The same six parameters serve both halves of the UNION below, because strcol is
            // appended to each half.
            SqlParameter[] parameters = { TextParameter("@VipCardCode", VipCardCode), TextParameter("@VipCardName", VipCardName), TextParameter("@VipCardPhone", VipCardPhone),
                TextParameter("@CardType", CardType), TextParameter("@StartDate", StartDate), TextParameter("@EndDate", EndDate) };
            if (!string.IsNullOrEmpty(VipCardCode))
            {
                strcol = strcol + " and d.cardno like '%'+@VipCardCode+'%' ";
            }
            if (!string.IsNullOrEmpty(VipCardName))
            {
                strcol = strcol + " and d.HolderName like '%'+@VipCardName+'%'  ";
            }
            if (!string.IsNullOrEmpty(VipCardPhone))
            {
                strcol = strcol + " and d.HolderTel like '%'+@VipCardPhone+'%'  ";
            }
            if (!string.IsNullOrEmpty(CardType))
            {
                strcol = strcol + " and d.CardTypeID=@CardType  ";
            }
            // The date range applies only when both ends are given. Style 20 cut to ten characters
            // gives yyyy-mm-dd, so the bounds are compared as text in that form.
            if (!string.IsNullOrEmpty(StartDate) && !string.IsNullOrEmpty(EndDate))
            {
                strcol = strcol + " and CONVERT(varchar(10), b.Date, 20)  between @StartDate and @EndDate ";
            }

            // Two identical selects, one for voucher type 11 and one for type 12, are combined
            // with UNION ALL. Each reads only bills that carry a card (vipCardID > 0). Quantity
            // and tax total are summed per voucher from dlydata and shown as absolute values; for
            // example, a summed Qty of -3 shows as 3.
            strsql = "  select  b.Vchcode BillID,b.VchType BillTypeID ,d.SaveMoney CZTotal,d.AllConsume SumTotal, d.HolderName VipCardName, b.vipCardID as CardID,d.cardno as cardno,d.CardTypeID as CardType,bb.name CardTypename,CONVERT(varchar(10),b.Date,121) as BillDate, " +
                            "bn.name as BillName,b.number as billcode,CAST(abs(f.Qty) as numeric(12,0)) Qty,CAST(abs(f.total) as numeric(16,2)) Total,b.comment " +
                            "from Dlyndx b " +
                            "left join VipCards d on b.vipcardid=d.cardid " +
                            "left join VipCardTypes bb on d.CardTypeID=bb.OrderID " +
                            "join (select sum(qty)as qty,sum(Tax_total) as total,vchcode from dlydata group by vchcode) f on b.vchcode=f.vchcode " +
                            "join vchtype bn on b.vchtype=bn.vchtype " +
                            "where  b.vchtype='11' and  b.vipCardID>0 " + strcol + 
                            "UNION ALL " +
                            "select b.Vchcode BillID,b.VchType BillTypeID ,d.SaveMoney CZTotal,d.AllConsume SumTotal, d.HolderName VipCardName,  b.vipCardID as CardID,d.cardno as cardno,d.CardTypeID as CardType,bb.name CardTypename,CONVERT(varchar(10),b.Date,121) as BillDate, " +
                          "bn.name as BillName,b.number as billcode,CAST(abs(f.Qty) as numeric(12,0)) Qty,CAST(abs(f.total) as numeric(16,2)) Total,b.comment " +
                          "from Dlyndx b " +
                          "left join VipCards d on b.vipcardid=d.cardid " +
                          "left join VipCardTypes bb on d.CardTypeID=bb.OrderID " +
                          "join (select sum(qty)as qty,sum(Tax_total) as total,vchcode from dlydata group by vchcode) f on b.vchcode=f.vchcode " +
                          "join vchtype bn on b.vchtype=bn.vchtype " +
                          "where  b.vchtype='12' and  b.vipCardID>0 " + strcol ;

            dt = DBManager.SQLDBManger.getDbHelper(DbName).sql_table(strsql.ToString(), dt, parameters);
            return dt;
        }
        /// <summary>
        /// 代销储值卡查询
        /// </summary>
        public override DataTable GetVipCardRecharge(string DbName, string VipCardCode, string LoginId, string StartDate,
            string EndDate,string CountNub)
        {
            // Each fill row's total is the card's current SaveMoney minus all fills recorded after
            // it (those with a higher OrderId), which gives the balance just after that fill. For
            // example, SaveMoney 500 with fills of 200 and then 300 shows 200 for the first fill
            // and 500 for the second. The date range compares the fill time cut to yyyy-mm-dd
            // text.
            string strSql = string.Format(
                           @"
                                            SELECT  v.CardNo ,
                                                    t.Name TYpeName ,
                                                    CONVERT(VARCHAR(10), a.FillTime, 121) Data ,
                                                    A.FillMoney ,
                                                    v.SaveMoney - ( SELECT  ISNULL(SUM(A1.FillMoney), 0)
                                                                    FROM    CardFillList A1
                                                                    WHERE   A1.OrderId > A.OrderId
                                                                            AND a.CardId = a1.CardId
                                                                  ) AS total,
                                                    a.Comment
                                            FROM    dbo.CardFillList A
                                                    INNER JOIN VipCards v ON a.CardId = v.CardID
                                                    LEFT JOIN VipCardTypes t ON t.OrderID = v.CardTypeID
                                            WHERE  v.CardNo=@CardNo-- AND a.FillType = '1'
                                                    --AND v.cardstate != 0
                                                    AND CONVERT(varchar(10), a.FILLTIME, 20)  between @StartDate and @EndDate ");

            // Here CountNub is passed to sql_table as the raw string, whereas GetVipCard parses it
            // first; pages hold 50 rows.
            Dictionary<string, object> dic = new Dictionary<string, object>
                {
                    { "isNeedPaging", true },
                    { "startIndex",CountNub },
                    { "pageLength", 50 }
                };

            return DBManager.SQLDBManger.getDbHelper(DbName).sql_table(strSql, dic, new[] { TextParameter("@CardNo", VipCardCode), TextParameter("@StartDate", StartDate), TextParameter("@EndDate", EndDate) });
        }
        /// <summary>
        /// 代销储值卡充值
        /// </summary>
        public override string VipCardRecharge(string DbName, string CardNO, string ETypeID_, string STypeID_, string PayAtypeID_, 
            string PayMoney, string Preferential, string Comment, string LoginID,string BillCode)
        {
            string Msg = "false";
            // The employee must hold action 088 in module 1005 in EmployeePower.
            string sql = string.Format(" SELECT COUNT(EtypeId) FROM EmployeePower WHERE  EtypeId = @EtypeId AND ModuleId = '1005' AND ActionId = '088'; ");
            // The (int) cast unboxes the COUNT result. A count of zero returns this message text
            // instead of "true", and nothing is written.
            if ((int)DBManager.SQLDBManger.getDbHelper(DbName).GetFirstCell(sql, TextParameter("@EtypeId", ETypeID_)) == 0)
            {
                return "您没有修改优惠的权限,请到管家婆修改权限后再试!";
            }
            // Calls FN_VchNumber_Get for a type 125 voucher number on today's date, receives it
            // through an output parameter and selects it, so the first cell of the first table
            // holds that number.
            string t = "declare @p6 nvarchar(4000)  set @p6 = N''  exec FN_VchNumber_Get @VchType = 125,@Date = N'"+DateTime.Now.ToString("yyyy-MM-dd")+"',@BranchId = N'',@PCName = N'',@IsMustNoSame = 1,@Number = @p6 output select @p6";
            string sqlt = DBManager.SQLDBManger.getDbHelper(DbName).Query(t).Tables[0].Rows[0][0].ToString();
            // An empty preferential amount is sent as "0".
            Preferential =  string.IsNullOrEmpty(Preferential)?"0":Preferential;
            Dictionary<string, object> Params = new Dictionary<string, object>();
            System.Data.DataTable dt = new System.Data.DataTable();
            Params["DateTime"] = DateTime.Now.ToString("yyyy-MM-dd");
            // CardId is filled with the card number that was passed in.
            Params["CardId"] = CardNO;
            Params["Etypeid"] = ETypeID_;
            Params["Atypeid"] = PayAtypeID_;
            Params["BranchId"] = STypeID_;
            Params["FillMoney"] = PayMoney;
            // UTC ticks minus a fixed offset, divided by 10,000,000 ticks per second, give a
            // whole-second count; JMVchcode below is computed the same way.
            Params["TVchcode"] = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
            Params["Comment"] = Comment;
            Params["IfTrans"] = "0";
            Params["OperatorId"] = ETypeID_;
            Params["strNumber"] = sqlt;
            Params["YHTotal"] = Preferential;
            Params["cash"] = "1";
            Params["shopid"] = "";
            Params["deskid"] = 0;
            Params["JMVchcode"] = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
            // The stored procedure FZCardsFillMoneyPro receives the dictionary. There is no catch
            // here, so any exception propagates and "true" is returned only when the call
            // completes.
            dt = DBManager.SQLDBManger.getDbHelper(DbName).sql_table_cz("FZCardsFillMoneyPro", dt, Params).Copy();
            Msg = "true";
            return Msg;
        }
    }
}
