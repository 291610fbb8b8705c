//******************************************************************
//******************福州网络II代 - 小程序后台**************************
//******************************************************************
using Model.JsonClass;
using System.Collections.Generic;
using System.Data;
using System.Text;


namespace DBUtility.PhoneInterface
{
    partial class FZNetII66 : BasePhoneInterface
    {
        /// <summary>
        /// 获取商品列表
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable GetLinearList(GetStockReportRootObject json)
        {

            // Builds and runs the SQL behind mobile back-end reports and one VIP-card insert, each
            // against the database helper picked by DbName: a stock list per product, sales-order
            // summary and colour/size detail reports, and a warehouse distribution of stock. Each
            // report method first calls GetUserPower, which fills the PNum, KNum, BNum and SNum
            // fields that the permission fragments then read, so that call must come before any
            // fragment is built. Filters from the request go through SqlEscape and are joined into
            // one query string, and the finished query runs through QueryTable or Query. Several
            // methods also fill ref tables: totals over the same query, or side lists of
            // warehouses. The stock-list and distribution reports drop the warehouse and branch
            // limits when the user has a main-limit row for StockReportOutOfBaseControl.
            DbHelperSQL TempdbHelperSQL = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);

            // Every condition starts as an empty string, so a filter that does not apply adds
            // nothing to the query text.
            string SnumCondition = string.Empty;
            string SqlCondition = string.Empty;
            string KnumCondition = string.Empty;
            string PTypeIDCondition = string.Empty;

            GetUserPower(json.DbName, json.LoginID);
            //*************增加商品权限***************
            SqlCondition = GetLimitSqlStr(PNum, "PNum", "P.typeId", json.LoginID);
            // The same product limit is applied again to GS.PtypeId inside the stock subquery, so
            // stock is summed only over permitted products and not just filtered in the outer
            // product list.
            PTypeIDCondition = GetLimitSqlStr(PNum, "PNum", "GS.PtypeId", json.LoginID);
            // Counts main-limit rows for StockReportOutOfBaseControl. Any non-zero count means
            // this user's stock report ignores warehouse and branch permissions.
            int MainCount = System.Convert.ToInt32(TempdbHelperSQL.GetFirstCell("SELECT COUNT(SysID) FROM dbo.Belrator_UserLimitMain WHERE LoginID='" + SqlEscape(json.LoginID) + "' AND LimitID='StockReportOutOfBaseControl' AND Main=1"));

            // Warehouse (KNum) and branch (SNum) fragments are built only when no bypass row
            // exists. Otherwise they stay empty and every warehouse and branch is summed.
            if (MainCount == 0)
            {
                SnumCondition = GetLimitSqlStr("st.BranchID", "SNum", json.LoginID);
                KnumCondition = GetLimitSqlStr("GS.KtypeId", "KNum", json.LoginID);
            }

            // The default sorts by product id. SortID "1" to "6" pick Qty, Total or Price,
            // descending then ascending. Any other value, including null, keeps the default. The
            // cast makes the sort use numeric values.
            string OrderByCondition = "ORDER  BY PTypeID_";
            switch (json.SortID)
            {
                case "1": OrderByCondition = "order by cast(Qty as DECIMAL(10,2)) desc"; break;
                case "2": OrderByCondition = "order by cast(Qty as DECIMAL(10,2)) asc"; break;
                case "3": OrderByCondition = "order by cast(Total as DECIMAL(10,2)) desc"; break;
                case "4": OrderByCondition = "order by cast(Total as DECIMAL(10,2)) asc"; break;
                case "5": OrderByCondition = "order by cast(Price as DECIMAL(10,2)) desc"; break;
                case "6": OrderByCondition = "order by cast(Price as DECIMAL(10,2)) asc"; break;
				
            }


            // With NotZreo equal to 1, products are dropped when their summed stock is zero.
            // Products with no stock row at all are dropped too, because the LEFT JOIN gives them
            // NULL and NULL<>'0' is not true.
            string qtyWhere = "";

            //是否显示库存为0
            if (json.NotZreo == 1)
            {
                qtyWhere = " and GS.Qty<>'0'  ";
            }
            // The search text is matched as a substring against full name, user code, pinyin name
            // and both barcode tables. For example "123" matches user code "A1234" or any barcode
            // containing "123". Only leaf products (SonNum=0) can match.
            string typid = "";
            //按名称、编号、拼音或条码查询商品
            if (!string.IsNullOrWhiteSpace(json.PTypeCondition))
            {
                typid = $" AND (P.FullName LIKE '%{SqlEscape(json.PTypeCondition)}%'  OR P.UserCode LIKE '%{SqlEscape(json.PTypeCondition)}%' OR P.Namepy LIKE '%{SqlEscape(json.PTypeCondition)}%'" +
                    $@"
                            OR P.TypeID IN (
                                SELECT DISTINCT PtypeID FROM MultiBarList WHERE BarCode LIKE '%{SqlEscape(json.PTypeCondition)}%'
                                UNION 
                                SELECT DISTINCT PtypeID FROM PtypeBar WHERE FullBarCode LIKE '%{SqlEscape(json.PTypeCondition)}%'
                            )
                    ) AND SonNum=0 ";
            }

            //商品查询
            string sql = $@" SELECT * FROM ( SELECT P.UserCode AS PTypeCode,P.TypeID AS PTypeID_,P.ParID AS ParID_,P.sonnum AS Sonnum,p.UserCode AS BarCode,'' PStandard,
	                                        P.FullName AS PTypeName,P.Unit1 AS Unit,ISNULL(GS.Qty,'0') Qty,P.Unit2 AS Unit1,
	                                        CASE WHEN CAST(p.UnitRate1 AS INT) = 0 THEN '0' ELSE ISNULL(GS.Qty * (1 / p.UnitRate1),'0') END AS Qty1,
	                                        ISNULL(GS.Price,'0') Price,ISNULL(GS.Price,'0')* ISNULL(GS.Qty * (1 / ISNULL(p.UnitRate1,1)),'1') Total,ISNULL(p.RetailPrice,'0') RetailPrice,
	                                        CAST(ISNULL(p.RetailPrice,0) * ISNULL(GS.Qty,0) AS DECIMAL(18,8)) AveTotal
                                        FROM  PType P 
                                                    {SqlCondition}  
                                                    LEFT JOIN  (
                                                            SELECT GS.PTypeID AS PTypeID,ISNULL(SUM(GS.Qty),'0') AS Qty,  --12-13李华让去除库存状况在途数量
	                                                                        CASE WHEN SUM(GS.Qty) <> 0 THEN ISNULL(SUM(Total) / SUM(GS.Qty),'0') ELSE '0' END AS Price
                                                                From Stock st
                                                                        INNER JOIN GoodsStocks GS ON GS.ktypeid = st.typeid 
                                                                        {PTypeIDCondition} 
                                                                WHERE GS.Qty<>0  {KnumCondition}{SnumCondition}{StrConverToWhereLikes("GS.KTypeID", json.KTypeID_)}{StrConverToWhereLikes("st.BranchID", json.STypeID_)}
                                                            Group By  GS.PTypeID  
                                                 )GS On  GS.PTypeID =P.TypeID  
                                        WHERE  P.Deleted='0' and P.sonnum=0 AND p.TypeID<>'00000' {qtyWhere}{typid}";
            // "00000" is the root product id and adds no restriction. Any other id keeps leaf
            // products whose TypeID starts with it, so a category id returns every leaf beneath
            // it. This text is appended inside the derived table, before it is closed.
            sql += json.PTypeID_ == "00000" ? "" : " and (P.TypeID like '" + SqlEscape(json.PTypeID_) + "%' and P.sonnum='0' )";
            // The query is wrapped as derived table T so that ORDER BY can use the aliases Qty,
            // Total and Price, which are computed inside it.
            sql = $@"{ sql } ) T { OrderByCondition}";

            // Each row is one non-deleted leaf product. Stock is summed over all permitted
            // warehouses, and Price is the weighted average SUM(Total)/SUM(Qty). For example, rows
            // of qty 4 / total 40 and qty 6 / total 72 give Qty 10 and Price 11.2. Qty1 is Qty
            // divided by UnitRate1 (24 with rate 12 gives 2), or '0' when the rate casts to zero.
            // AveTotal is retail price times quantity.
            return TempdbHelperSQL.QueryTable(sql);
        }

        /// <summary>
        /// 会员办理
        /// </summary>
        /// <param name="back"></param>
        /// <returns></returns>
        public override string InsertVipCard(string DbName, Model.InsertVip back)
        {
            // Any exception outside the inner call, including one from the fallback lookup, makes
            // the method return "-1" instead of an id or a message.
            try
            {

                // The keys are the parameter names handed to FN_FZSetVipCard through
                // sql_table_erp. Each entry must be present, even when its value is empty.
                Dictionary<string, object> ParamList = new Dictionary<string, object>();
                Dictionary<string, object> OutputParamList = new Dictionary<string, object>();
                DataTable OutputTable = new DataTable();

                // A new card starts with CardId "0" and with zero consumption, points and undo
                // points.
                ParamList["CardId"] = "0";
                ParamList["HolderName"] = back.Person;//姓名
                ParamList["HolderTel"] = back.Mobile;//手机
                ParamList["Birthday"] = back.Birthday;
                ParamList["HolderID"] = back.IDCard;//身份证号
                // An empty or null BeginDate is replaced by today's date as yyyy-MM-dd.
                ParamList["HandOutDate"] = string.IsNullOrEmpty(back.BeginDate) ? System.DateTime.Now.ToString("yyyy-MM-dd") : back.BeginDate;
                ParamList["Email"] = back.Email;
                ParamList["sex"] = back.SexType;//性别
                ParamList["HolderAdd"] = back.Address;
                ParamList["Holderwork"] = back.Company;
                ParamList["Comment"] = back.Comment;
                ParamList["AllConsume"] = "0";
                ParamList["AllIntegral"] = "0";
                ParamList["LJXFJFJE"] = "0";
                ParamList["isover"] = "0";
                // The stored password is PWD after it passes through SysPassWord with argument 1.
                ParamList["PassWord"] = FZNetII66.SysPassWord(back.PWD, 1); ;
                ParamList["Custom1"] = "";
                ParamList["Custom2"] = "";
                ParamList["Custom3"] = "";
                ParamList["Custom4"] = "";
                ParamList["Custom5"] = "";
                ParamList["BranchID"] = back.STypeID;
                ParamList["CardNo"] = back.CardNO;
                ParamList["Typeid"] = back.CardTypeID;
                ParamList["makeDate"] = System.DateTime.Now.ToString("yyyy-MM-dd");
                ParamList["State"] = "1";
                // An empty EndDate falls back to the fixed date 2099-01-01.
                ParamList["validDate"] = string.IsNullOrEmpty(back.EndDate) ? "2099-01-01" : back.EndDate;
                // The pinyin form of the holder name is stored as HolderPY. The product search
                // above uses a similar pinyin column (Namepy).
                ParamList["HolderPY"] = GetChineseSpell.Convert(back.Person);
                ParamList["UndoIntegral"] = "0";
                ParamList["BirthType"] = "0";
                ParamList["VipRefID"] = "0";
                ParamList["ifstopvipref"] = "1";

                ParamList["etypeid"] = "";
                ParamList["shopid"] = "0";
                ParamList["Handoutdatetime"] = "";

                // An exception from the procedure is swallowed. OutputTable then stays empty, and
                // control falls through to the lookup by card number and name. Copy() keeps the
                // result apart from the table the helper returned.
                try
                {
                    OutputTable = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table_erp("FN_FZSetVipCard", OutputTable, ParamList).Copy();
                }
                catch
                {

                }

                string guid = "";
                // The first cell of the first returned row is taken as the new card's id.
                if (OutputTable.Rows.Count > 0)
                {
                    guid = OutputTable.Rows[0][0].ToString().Trim();
                }
                else
                {
                    // If the procedure returned no row, a card with the same CardNo and HolderName
                    // is looked up, and its CardID is used when found.
                    string selSql = "  select CardID from VipCards where CardNo='" + SqlEscape(back.CardNO) + "' and HolderName='" + SqlEscape(back.Person) + "' ";
                    DataTable selDt = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(selSql).Tables[0];
                    if (selDt.Rows.Count > 0)
                    {
                        guid = selDt.Rows[0][0].ToString();
                    }
                    else
                    {
                        guid = "";
                    }
                }

                // An empty id gives the "card number already exists" message. Callers get three
                // kinds of string back (an id, this message or "-1"), so they must tell success
                // apart by its content.
                if (guid.Trim() == "")
                {
                    return "卡号已存在！";
                }
                else
                {
                    // OutputTable is disposed only on the success path.
                    OutputTable.Dispose();
                    return guid;
                }
            }
            catch
            {
                return "-1";
            }
        }

        /// <summary>
        ///  获取订货情况商品报表(合计)
        /// </summary>
        public override DataTable GetSaleOrderPTypeSumReport(Model.JsonClass.GetSaleOrderPTypeReportObject back, int j, ref DataTable SumDt)
        {
            // Builds one level of the product tree for sales orders (VchType=8) dated between
            // BeginDate and EndDate. Product ids are cut to len(PTypeID_)+j characters, so
            // everything beneath a child rolls up into that child's row. For example, a
            // 5-character PTypeID_ with j=5 groups by the first 10 characters.
            DbHelperSQL TdbHelperSQL = DBUtility.DBManager.SQLDBManger.getDbHelper(back.DbName);
            GetUserPower(back.DbName, back.LoginID);

            // Delivery dates filter on dx.ToDate. Employee and customer ids are prefix matches, so
            // a parent id also matches all its descendants.
            string strwhere = "";
            //交货日期
            if (!string.IsNullOrEmpty(back.JHBeginDate))
            {
                strwhere = strwhere + " AND dx.ToDate >= '" + SqlEscape(back.JHBeginDate) + "' ";
            }
            if (!string.IsNullOrEmpty(back.JHEndDate))
            {
                strwhere = strwhere + " AND dx.ToDate <= '" + SqlEscape(back.JHEndDate) + "' ";
            }
            if (!string.IsNullOrEmpty(back.ETypeID_))
            {
                strwhere = strwhere + " AND d.EtypeId LIKE '" + SqlEscape(back.ETypeID_) + "%' ";
            }
            if (!string.IsNullOrEmpty(back.BTypeID_))
            {
                strwhere = strwhere + " AND d.BtypeId LIKE '" + SqlEscape(back.BTypeID_) + "%' ";
            }
            if (!string.IsNullOrEmpty(back.STypeID_))
            {
                strwhere += StrConverToWhereLikes("d.BranchId", back.STypeID_);
            }
            // The warehouse filter is added whenever KTypeID_ is not exactly the empty string.
            if (back.KTypeID_ != "")
            {
                strwhere += StrConverToWhereLikes("d.KtypeId", back.KTypeID_);
            }


            // The order subquery sums ordered qty1 and delivered qty2, and NotToQty adds each
            // line's shortfall, floored at 0. As written, every branch of the qty2 CASE yields
            // toqty. qty3 is qty1-qty2 when positive, else 0: ordered 10 and delivered 7 give qty3
            // 3 and CompleteRate 70.00, while qty1 0 gives a NULL rate through division by NULL.
            // The outer WHERE keeps the direct children of PTypeID_, plus PTypeID_ itself when it
            // is a leaf. Stock type 3 is excluded.
            string sql = "SELECT  p.typeid AS ptypeid,p.SonNum,d.qty1 OrderQty,d.qty2 OrderToQty,NotToQty,d.Total OrderTotal, \r\n                                            CASE WHEN ( ( d.qty2 - d.qty1 ) >= 0 ) THEN 0  ELSE d.qty1 - d.qty2 END AS qty3 ,G.qty AS Stockqty,CosTTotal StockTotal, \r\n                                            CAST(d.qty2/(case d.qty1 when 0 then null else d.qty1 end)*100 as dec(18,2)) CompleteRate,p.Unit1 Unit,p.FullName PFullName,p.UserCode PUserCode \r\n                                     FROM PType P\r\n                                                  " + GetLimitSqlStr(PNum, "PNum", "P.typeId", back.LoginID) + @"
                                                  LEFT JOIN ( 
                                                                SELECT  SUBSTRING(Ptypeid,1,len('" + SqlEscape(back.PTypeID_) + "')+" + j + @") AS PtypeID,SUM(qty1) AS qty1, 
                                                                        SUM(qty2) AS qty2,SUM(total) AS total ,SUM(NotToQty) NotToQty
                                                                FROM  ( 
                                                                        SELECT d.ptypeid,SUM(dxDetail.Qty) AS [Qty1],SUM(CASE dx.isover WHEN 0 THEN dxDetail.Toqty  ELSE ( CASE WHEN dxDetail.qty < dxDetail.toqty THEN dxDetail.toqty ELSE 
                                                                                CASE WHEN 0 = 1 then dxDetail.qty ELSE dxDetail.toqty END  END )  END ) AS qty2, 
                                                                                SUM(dxDetail.bargaintotal) AS total,dx.vchtype, SUM(CASE WHEN dxDetail.Qty- dxDetail.ToQty<0 THEN 0 ELSE dxDetail.Qty-dxDetail.ToQty END) NotToQty
                                                                        FROM BakDlyOrder d 
                                                                                    INNER JOIN dlyndxorder dx ON d.Vchcode = dx.Vchcode  
                                                                                    INNER JOIN BakDlyOrderDetail dxDetail ON dxDetail.Vchcode = d.Vchcode AND d.dlyorder=dxDetail.DlyOrder 
                                                                                    " + GetLimitSqlStr(PNum, "PNum", "d.PtypeId", back.LoginID) + GetLimitSqlStr(KNum, "KNum", "d.KtypeId", back.LoginID) + GetLimitSqlStr(BNum, "BNum", "d.BtypeId", back.LoginID) + GetLimitSqlStr(SNum, "SNum", "d.BranchId", back.LoginID) + @" 
                                                                        WHERE  dx.VchType=8 AND  dx.Date BETWEEN '" + SqlEscape(back.BeginDate) + @"' AND '" + SqlEscape(back.EndDate) + @"' 
                                                                                    " + strwhere + @"
                                                                        GROUP BY d.ptypeid,dx.VchType
                                                                ) T   GROUP BY SUBSTRING(Ptypeid,1,len('" + SqlEscape(back.PTypeID_) + @"')+" + j + @")  
                                                 ) d ON d.ptypeid = p.typeid  
                                                 LEFT JOIN ( 
                                                        SELECT  SUBSTRING(ptypeid, 1, len('" + SqlEscape(back.PTypeID_) + @"')+" + j + @") AS ptypeid, 
                                                                  SUM(Qty) qty,  SUM(Total) AS CostTotal  
                                                        FROM GoodsStocks g
                                                                    INNER JOIN Stock S ON  G.ktypeid = S.typeid  
                                                                    " + GetLimitSqlStr(PNum, "PNum", "g.PTypeID", back.LoginID) + GetLimitSqlStr(KNum, "KNum", "g.KtypeId", back.LoginID) + GetLimitSqlStr(SNum, "SNum", "s.BranchID", back.LoginID) + @"
                                                            WHERE EXISTS ( SELECT 1 FROM   dbo.Ptype FilterP  WHERE  g.PtypeId = FilterP.TypeId ) 
                                                                        " + StrConverToWhereLikes("s.BranchID", back.STypeID_) + StrConverToWhereLikes("s.typeId", back.KTypeID_) + @"
                                                            GROUP BY SUBSTRING(Ptypeid, 1, len('" + SqlEscape(back.PTypeID_) + @"')+" + j + @")
                                                  ) G ON p.Typeid = G.Ptypeid  
                                    WHERE  P.Deleted='0' AND p.StockType != '3'  AND (P.ParID ='" + SqlEscape(back.PTypeID_) + @"' Or (P.TypeID='" + SqlEscape(back.PTypeID_) + @"' and P.sonnum='0'))   ";

            // Drops rows whose order quantity is zero. Products with no orders have NULL qty1 and
            // are dropped as well.
            if (back.NotZreo == 1)
            {
                sql = sql + @"  AND  d.qty1<>0  ";
            }

            // The totals wrap the exact same query, so SumDt always matches the returned rows.
            // This costs a second run of the whole query.
            string sql4 = string.Format(@"SELECT SUM(NotToQty) sumNotToQty,SUM(OrderQty) sumOrderQty,SUM(OrderToQty) sumOrderToQty, SUM(OrderTotal) sumOrderTotal, SUM(StockTotal) sumStockTotal, SUM(StockQty) SumStockQty   FROM( {0} ) M", sql);
            SumDt = TdbHelperSQL.QueryTable(sql4);  //总共
            return TdbHelperSQL.QueryTable(sql);
        }

        /// <summary>
        ///  获取订货情况商品报表(明细-颜色尺码)
        /// </summary>
        public override DataTable GetSaleOrderPTypeDetailReport(string DbName, string LoginID, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate,
                                          string STypeID_, string KTypeID_, string BTypeID_, string ETypeID_, string PTypeID_, int CountNub, int NotZreo,
                                          int j, ref DataTable SumDt)
        {
            // The ref overload writes the permission flags into the class fields, and the branches
            // below read them. A value of "1" means no restriction for that dimension.
            GetUserPower(DbName, LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

            DataTable newDt = new DataTable();
            StringBuilder sb = new StringBuilder();
            string UserStr = "";
            string BTypeStr = "";
            string PNumStr = "";
            string strWhere = "";
            string ptypewhere = "";
            // For the root id "00000", no permission tables are joined. The product source is
            // plain PType, and the order subquery's extra text is just "where".
            if (PTypeID_ == "00000")
            {
                UserStr = " PType Pa ";
                BTypeStr = " where ";
            }
            else
            {
                // When products are limited, PType is reached through the user's rows in
                // Belrator_PRight. ptypewhere then keeps only that user's rows.
                if (PNum == "1")
                {
                    UserStr = " PType Pa ";
                }
                else
                {
                    UserStr = " Belrator_PRight W left join PType Pa on W.RightID=Pa.typeId  ";
                    ptypewhere = " and w.Etypeid='" + SqlEscape(LoginID) + "'";
                }
                // BTypeStr adds right tables to the FROM list of the order subquery and always
                // ends with "where " or "and ". This lets the VchType condition appended later
                // follow it directly. The tables joined depend on which of PNum, BNum and KNum are
                // "1".
                if (BNum == "1")
                {
                    BTypeStr = " where ";
                }
                else
                {
                    if (PNum == "1")
                    {
                        BTypeStr = " ,Belrator_BRight w where w.RightID=d.BTypeID and w.Etypeid='" + SqlEscape(LoginID) + "' and ";
                    }
                    else
                    {
                        if (KNum == "1")
                        {
                            BTypeStr = " ,Belrator_PRight wp,Belrator_BRight w where wp.RightID=d.PTypeID and w.RightID=d.BTypeID and w.Etypeid='" + SqlEscape(LoginID) + "' and wp.Etypeid='" + SqlEscape(LoginID) + "' and ";
                        }
                        else
                        {
                            BTypeStr = " ,Belrator_PRight wp,Belrator_BRight w ,Belrator_KRight wK where wp.RightID=d.PTypeID   AND wK.RightID=dX.KtypeId and w.RightID=d.BTypeID and w.Etypeid='" + SqlEscape(LoginID) + "' and wK.Etypeid='" + SqlEscape(LoginID) + "' and wp.Etypeid='" + SqlEscape(LoginID) + "' and ";
                        }
                    }
                }
            }
            // PNumStr plays the same role for the stock subquery. It ends in " WHERE " or "and ",
            // and the join condition on ktypeid is appended right after it.
            if (PNum == "1")
            {
                PNumStr = " WHERE  ";
            }
            else
            {
                if (KNum == "1")
                {
                    PNumStr = "   ,Belrator_PRight wp where wp.RightID=g.PTypeID    and wp.Etypeid='" + SqlEscape(LoginID) + "' and  ";
                }
                else
                {
                    PNumStr = "   ,Belrator_PRight wp,Belrator_kRight w  where wp.RightID=g.PTypeID  and w.RightID=g.KtypeId and w.Etypeid='" + SqlEscape(LoginID) + "'    and wp.Etypeid='" + SqlEscape(LoginID) + "' and  ";
                }
            }
            //交货日期
            if (!string.IsNullOrEmpty(JHBeginDate))
            {
                strWhere = strWhere + " AND dx.ToDate >= '" + SqlEscape(JHBeginDate) + "' ";
            }
            if (!string.IsNullOrEmpty(JHEndDate))
            {
                strWhere = strWhere + " AND dx.ToDate <= '" + SqlEscape(JHEndDate) + "' ";
            }
            // The base set p has one row per leaf product, colour and size, taken from PtypeColor
            // and PtypeSize. Order and stock aggregates are LEFT JOINed on all three keys, so a
            // combination without orders or stock still shows with zeros.
            sb.Append(" SELECT  p.ptypeid AS ptypeid, ");
            sb.Append("  ISNULL(qty1, 0) AS  OrderQty, ");
            sb.Append("  ISNULL(qty2, 0) AS  OrderToQty, ");
            sb.Append("  ISNULL(total, 0) AS  OrderTotal, ");
            // Unlike the summary report, qty3 here is not floored: delivering 12 against an order
            // of 10 gives -2.
            sb.Append(" ISNULL(d.qty1 - d.qty2, 0) AS qty3, NotToQty,");
            sb.Append(" ISNULL(G.qty, 0) AS Stockqty, ");
            sb.Append("  CosTTotal StockTotal,   G.qty,p.Unit,p.PFullName,p.PUserCode,   ");
            sb.Append(" s.SizeId,s.Name SizeName,s.BarCode SizeCode,c.ColorID,c.Name ColorName,c.BarCode ColorCode, ");
            sb.Append("  cast(d.qty2/(case d.qty1 when 0 then null else d.qty1 end)*100 as dec(18,2)) CompleteRate ");
            sb.Append("  FROM    ( SELECT    typeid ptypeid,   ps.sizeid,pc.colorid,porder,pa.Unit1 Unit,pa.FullName PFullName,pa.UserCode PUserCode  ");
            sb.Append("  FROM   " + UserStr);
            sb.Append(" LEFT JOIN PtypeColor pc ON pa.typeid = pc.ptypeid  ");
            sb.Append("   LEFT JOIN PtypeSize ps ON pa.typeid = ps.ptypeid ");
            sb.Append("    WHERE pa.Deleted=0 AND pa.SonNum=0  AND pa.typeid <> '00000' "+ptypewhere);
            // Under a non-root id, products whose ParID or TypeID starts with the id are kept, so
            // the whole subtree is included.
            if (PTypeID_ != "00000")
            {
                sb.Append("   AND  (Pa.ParID  LIKE '" + SqlEscape(PTypeID_) + "%' Or Pa.TypeID LIKE '" + SqlEscape(PTypeID_) + "%' )   ");
            }
            sb.Append("   ) p ");
            sb.Append("  LEFT JOIN ( SELECT  Ptypeid, SUM(qty1) AS qty1, SUM(qty2) AS qty2, SUM(NotToQty) NotToQty,");
            sb.Append("    SUM(total) AS total, sizeid, colorid ");
            sb.Append("  FROM    ( SELECT  d.ptypeid, SUM(dd.Qty) AS Qty1, ");
            sb.Append(" \tSUM(CASE dx.isover WHEN 0 THEN dd.Toqty  ");
            sb.Append(" \tELSE  ");
            sb.Append(" \t( CASE WHEN dd.qty < dd.toqty THEN dd.toqty ELSE  ");
            sb.Append(" \tCASE WHEN 0 = 1 then dd.qty ELSE dd.toqty END  ");
            sb.Append(" END )  END ) AS qty2,               ");
            // Total is forced to 0 when the summed order quantity is zero.
            sb.Append(" CASE SUM(dd.qty) WHEN 0 THEN 0 ELSE SUM(dd.bargaintotal) END AS total,  SUM(CASE WHEN dd.Qty- dd.ToQty<0 THEN 0 ELSE dd.Qty-dd.ToQty END) NotToQty, ");
            sb.Append(" dd.sizeid, dd.colorid, dx.vchtype ");
            sb.Append(" FROM    BakDlyOrder d JOIN ");
            sb.Append(" \tbakdlyOrderDetail dd ON d.DlyOrder = dd.DlyOrder ");
            sb.Append(" \tJOIN dlyndxorder dx ON d.Vchcode = dx.Vchcode " + BTypeStr);
            // BTypeID_ is a prefix match, so an empty string matches every customer. The date
            // range is on the order date dx.Date.
            sb.Append("    dx.VchType=8 AND   dx.BtypeId LIKE '" + SqlEscape(BTypeID_) + "%' AND dx.Date BETWEEN '" + SqlEscape(BeginDate) + "' AND '" + SqlEscape(EndDate) + "'  " + strWhere);
            // The branch filter is applied to both the order and the stock subquery, so both sides
            // cover the same branches.
            if (STypeID_ != "")
            {
                sb.Append(" AND dx.BranchID like '" + SqlEscape(STypeID_) + "%'   ");
            }

            sb.Append(" GROUP BY d.ptypeid,dx.vchtype,dd.sizeid,dd.colorid ) t ");
            sb.Append("  GROUP BY ptypeid,  sizeid, colorid ");
            sb.Append("  ) d ON d.ptypeid = p.ptypeid ");
            sb.Append("   AND d.sizeid = p.sizeid  AND d.colorid = p.colorid ");
            sb.Append("   LEFT JOIN ( SELECT  g.ptypeid, SUM(gd.Qty) qty, SUM(gd.Total) AS CostTotal, sizeid, colorid ");
            // The stock side uses comma joins. Its join conditions come after PNumStr, which has
            // already opened the WHERE clause.
            sb.Append("   FROM    GoodsStocks g,  dbo.Goodsstockdetail gd, stock s " + PNumStr);
            sb.Append("       g.ktypeid = s.typeid AND gd.OrderId=g.OrderId  ");
            // The warehouse filter keeps children of KTypeID_, or leaf warehouses whose id starts
            // with it.
            if (KTypeID_ != "")
            {
                sb.Append("   AND (s.ParID like '" + SqlEscape(KTypeID_) + "%' Or (s.TypeID like '" + SqlEscape(KTypeID_) + "%' and s.sonnum='0'))       ");
            }
            if (STypeID_ != "")
            {
                sb.Append(" AND s.BranchID like '" + SqlEscape(STypeID_) + "%'   ");
            }
            sb.Append("  GROUP BY g.ptypeid,  sizeid, colorid ");
            sb.Append("   ) G ON p.ptypeid = g.ptypeid AND p.sizeid = g.sizeid  AND p.colorid = g.colorid  ");
            sb.Append("  LEFT JOIN Color c ON c.ColorId = p.ColorId ");
            sb.Append(" \tLEFT JOIN Size s ON s.SizeID = p.SizeID\t ");
            // These LIKE '%' tests are true for any non-null value. They drop base rows whose
            // product has no colour or no size, because the LEFT JOIN left sizeid or colorid NULL.
            sb.Append(" WHERE   CAST(p.sizeid AS VARCHAR(4)) LIKE '%' ");
            sb.Append("   AND CAST(p.colorid AS VARCHAR(4)) LIKE '%'  ");

            // Keeps only combinations with a positive ordered quantity. This also removes
            // combinations without orders, whose qty1 is NULL.
            if (NotZreo == 1)
            {
                sb.Append("    AND  qty1>0  ");
            }

            // The totals are taken before ORDER BY is appended, because SQL Server rejects ORDER
            // BY inside a derived table without TOP.
            string sql4 = string.Format(@"SELECT Sum(NotToQty) sumNotToQty,SUM(OrderQty)sumOrderQty, SUM(OrderToQty) sumOrderToQty, SUM(OrderTotal) sumOrderTotal, SUM(StockTotal) sumStockTotal, SUM(StockQty) SumStockQty   FROM(
                                                                        {0} ) M", sb.ToString());
            SumDt = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(sql4.ToString()).Tables[0];  //总共

            // Rows are sorted by product, then colour, then size.
            sb.Append(" ORDER BY p.ptypeid,p.colorid, p.sizeid ");
            newDt = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(sb.ToString()).Tables[0];

            return newDt;
        }

        /// <summary>
        /// 获取存货地分布
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override DataTable GetFZStockAreaReportList(GetFZStockAreaReportObject json, int len, ref DataTable kdt, ref DataTable dts)
        {

            // Runs three queries over the same filters. dts gets the warehouses that hold stock,
            // kdt gets the quantity per product group per warehouse, and the return value holds
            // the totals per product group. Quantity here is on-hand Qty plus WayQty, read from
            // Goodsstockdetail.
            DbHelperSQL TdbHelperSQL = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);

            GetUserPower(json.DbName, json.LoginID);
            DataTable dt = new DataTable();

            string TempRecording = string.Empty;
            string PidWhere1 = string.Empty;
            string KidWhere = string.Empty;
            string SidWhere = string.Empty;
            string KTable = "";

            // Under a non-root id, products are kept when their ParID starts with it, or when they
            // are that exact leaf.
            if (!string.IsNullOrEmpty(json.PTypeID_) && json.PTypeID_ != "00000")
            {
                PidWhere1 = " and  ( p.ParID  like '" + SqlEscape(json.PTypeID_) + "%'  OR ( p.TypeID = '" + SqlEscape(json.PTypeID_) + "' AND p.SonNum = '0' ))";
            }

            if (json.PTypeID_ != "00000")
            {
                TempRecording = " and   p.ParID  like '%" + SqlEscape(json.PTypeID_) + "%' ";
            }


            string PNumber = string.Empty;
            string KNumber = string.Empty;
            string SNumber = string.Empty;

            //*************增加商品权限***************
            PNumber = GetLimitSqlStr("P.typeId", "PNum", json.LoginID);

            // Same bypass check as in the stock list. A non-zero count leaves KNumber and SNumber
            // empty.
            int MainCount = System.Convert.ToInt32(TdbHelperSQL.GetFirstCell("SELECT COUNT(SysID) FROM dbo.Belrator_UserLimitMain WHERE LoginID='" + SqlEscape(json.LoginID) + "' AND LimitID='StockReportOutOfBaseControl' AND Main=1"));
            if (MainCount == 0)
            {
                KNumber = GetLimitSqlStr("s.typeId", "KNum", json.LoginID);
                SNumber = GetLimitSqlStr("s.Branchid", "SNum", json.LoginID);
                //***********************************************
            }
            // Warehouse and branch selections from the request are applied whether or not the
            // permission bypass is active.
            KidWhere = StrConverToWhereLikes("A.KTypeID", json.KTypeID_);
            SidWhere = StrConverToWhereLikes("s.Branchid", json.STypeID_);

            // Lists each warehouse once when it holds a detail row with non-zero Qty+WayQty for a
            // non-deleted product. The permission fragments and filters are appended as further
            // WHERE conditions.
            string KKK = @"SELECT DISTINCT  s.typeid KTypeID_,s.FullName KTypeName
                                   FROM  Stock s 
                                        LEFT JOIN GoodsStocks a  ON s.TypeID=a.KtypeId  
                                        INNER JOIN Goodsstockdetail c ON a.OrderId = c.OrderId   
                                        INNER JOIN Ptype p ON p.TypeID=a.PtypeId AND p.Deleted=0
                                   WHERE   EXISTS (SELECT 1 from stock b,ptype p WHERE a.KtypeId = b.typeId AND a.ptypeid = p.typeid) AND (c.WayQty+c.Qty)<>'0' 
                                        " + KNumber + SNumber + PNumber + "\r\n                                        " + PidWhere1 + KidWhere + SidWhere;

            // dts is filled first. It does not depend on len, so it lists warehouses without
            // regard to the grouping level.
            dts = TdbHelperSQL.QueryTable(KKK);

            // Groups by product id cut to len(PTypeID_)+len characters and by warehouse. The outer
            // filter removes pairs whose summed quantity nets to zero, for example +5 and -5.
            KTable = @"SELECT * FROM ( 
                            SELECT  SUBSTRING(a.Ptypeid,1 ,len('" + SqlEscape(json.PTypeID_) + @"')+" + len + @") PTypeID_ , a.ktypeid KTypeID_,
                                        s.FullName KTypeName,SUM(ISNULL(c.Qty+c.WayQty, 0)) AS Qty, SUM(ISNULL(c.total, 0)) total  
             	                        FROM  GoodsStocks a  
                                        INNER JOIN Goodsstockdetail c ON a.OrderId = c.OrderId
                                        INNER JOIN stock s ON s.TypeID=a.KtypeId  
                                        INNER JOIN Ptype p ON p.TypeID=a.PtypeId AND p.Deleted=0
                            WHERE   EXISTS (SELECT 1 from stock b,ptype p WHERE a.KtypeId = b.typeId AND a.ptypeid = p.typeid)
                                        " + KNumber + SNumber + PNumber + @"
                                        " + PidWhere1 + KidWhere + SidWhere + "\r\n             \t            GROUP BY \t SUBSTRING(a.Ptypeid,1 ,len('" + SqlEscape(json.PTypeID_) + @"')+" + len + @"), a.ktypeid,s.FullName  
                       ) a WHERE a.Qty<>'0'  ";

            // kdt and the returned table share the same cut ids in PTypeID_, so a caller can match
            // each group's row to its per-warehouse rows.
            kdt = TdbHelperSQL.QueryTable(KTable);


            // Sums the same detail rows per group across all permitted warehouses. The cut id is
            // joined back to Ptype for name, code and SonNum, and a group id with no matching
            // non-deleted product keeps NULL names through the LEFT JOIN.
            string sql = @"SELECT PTypeID_,p.SonNum,Qty,total,p.FullName PTypeName,p.UserCode PTypeCode 
                        FROM  (
                                    SELECT SUBSTRING(a.Ptypeid,1 ,len('" + SqlEscape(json.PTypeID_) + @"')+" + len + @") PTypeID_, 
                                               CAST(SUM(ISNULL(c.WayQty+c.Qty, 0))  AS decimal(18,8)) Qty, CAST(SUM(ISNULL(c.total, 0)) as  decimal(18,8)) total  
                                    FROM  GoodsStocks a   
                                                INNER JOIN Goodsstockdetail c ON a.OrderId = c.OrderId  
                                                INNER JOIN stock s ON s.TypeID=a.KtypeId  
                                                INNER JOIN Ptype p ON p.TypeID=a.PtypeId AND p.Deleted=0
                                    WHERE  EXISTS (SELECT 1 from stock b,ptype p WHERE a.KtypeId = b.typeId AND a.ptypeid = p.typeid)  
                                            " + KNumber + SNumber + PNumber + @"
                                            " + PidWhere1 + KidWhere + SidWhere + "\r\n                                    GROUP by SUBSTRING(a.Ptypeid,1 ,len('" + SqlEscape(json.PTypeID_) + @"')+" + len + @")  
                                ) p1 
                                LEFT JOIN  ptype p ON p1.PTypeID_=p.TypeID AND p.Deleted=0  
                        WHERE  qty<>'0'  order by PTypeID_ ";

            // Rows come back ordered by group id, and groups whose total quantity is zero are
            // omitted.
            return TdbHelperSQL.QueryTable(sql);

        }
    }
}
