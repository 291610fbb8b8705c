/*
 * Builds and runs purchase report queries: a line-by-line purchase listing, a per-product roll-up
 * and a per-supplier roll-up, each returned as a DataTable. Each method turns request fields into
 * SQL filter text spliced into a literal query, passing text values through EscapeSql first and
 * routing some list filters through StrConverToWhereLikes. The detail and product reports run
 * their query twice: once wrapped in a SUM query to fill the ref totals, then through Sql_table
 * with paging parameters. The product and supplier reports call GetUserPower before building SQL,
 * because the GetLimitSqlStr joins read PNum, SNum, KNum and BNum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DBUtility.DBManager;
using Model.JsonClass;
using Model;
namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 飞智专业版
    /// </summary>
    partial class FZNetII66 : BasePhoneInterface
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, for example
        /// a'b becomes a''b; null is returned as null, and concatenating it yields an empty literal
        /// ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 采购、商品销售明细统计
        /// <summary>
        /// 采购、商品销售明细统计
        /// </summary>
        public override DataTable GetProcurementDetailStat(GetProcurementDetailObject json, ref string SumQty, ref string SumTotal)
        {
            // The date range is always applied and is inclusive at both ends; the other filters
            // below are added only when their field is non-empty, so an empty field means no
            // restriction.
            string sqlstrs = " and a.Date>='" + EscapeSql(json.BeginDate) + "' and a.date<='" + EscapeSql(json.EndDate) + "'";

            if (!string.IsNullOrEmpty(json.KTypeID_))
            {
                sqlstrs += " and a.Ktypeid='" + EscapeSql(json.KTypeID_) + "'";
            }

            if (!string.IsNullOrEmpty(json.BTypeID_))
            {
                sqlstrs += " and a.BTypeID='" + EscapeSql(json.BTypeID_) + "'";
            }

            if (!string.IsNullOrEmpty(json.DTypeID_))
            {
                sqlstrs += " and a.Dtypeid='" + EscapeSql(json.DTypeID_) + "'";
            }

            if (!string.IsNullOrEmpty(json.ETypeID_))
            {
                sqlstrs += " and a.ETypeID='" + EscapeSql(json.ETypeID_) + "'";
            }

            if (!string.IsNullOrEmpty(json.PTypeID_))
            {
                sqlstrs += " and a.PTypeID='" + EscapeSql(json.PTypeID_) + "'";
            }

            if (!string.IsNullOrEmpty(json.STypeID_))
            {
                // Turns a comma-separated list into an IN list, for example 01,02 becomes
                // '01','02'; escaping runs before the comma replacement, so only quotes typed in
                // the input are doubled, not the ones added here.
                string tmpID = "'" + EscapeSql(json.STypeID_).Replace(",", "','") + "'";
                sqlstrs += " and a.BranchId IN(" + tmpID + ")";
            }
            //颜色
            if (!string.IsNullOrEmpty(json.ColorID_))
            {
                string tmpID = "'" + EscapeSql(json.ColorID_).Replace(",", "','") + "'";
                sqlstrs += " and b.ColorID IN(" + tmpID + ")";
            }

            if (!string.IsNullOrEmpty(json.SizeID_))
            {
                string tmpID = "'" + EscapeSql(json.SizeID_).Replace(",", "','") + "'";
                sqlstrs += " and b.SizeID IN(" + tmpID + ")";
            }
            // Stays empty for any SortID other than 1 to 6, so the rows come back with no ORDER
            // BY.
            string sqlsort = "";

            if (!string.IsNullOrEmpty(json.SortID))
            {

                // Values are trimmed before comparing, so " 3 " also selects the Total descending
                // order.
                if (json.SortID.ToString().Trim() == "1")
                {
                    sqlsort = " order by Qty desc ";
                }
                else if (json.SortID.ToString().Trim() == "2")
                {
                    sqlsort = " order by Qty  asc  ";
                }
                else if (json.SortID.ToString().Trim() == "3")
                {
                    sqlsort = " order by Total desc  ";
                }
                else if (json.SortID.ToString().Trim() == "4")
                {
                    sqlsort = " order by Total  asc  ";
                }
                else if (json.SortID.ToString().Trim() == "5")
                {
                    sqlsort = " order by price desc  ";
                }
                else if (json.SortID.ToString().Trim() == "6")
                {
                    sqlsort = " order by price  asc  ";
                }
            }

            // Each output row is one detail line of a bill header, matched on both Vchcode and
            // DlyOrder, so one header row can yield several color and size rows; Qty and Total
            // come from the detail row while Price comes from the header row. Only rows with Draft
            // '2' and Vchtype 34 or 6 are counted.
            string strSQL = string.Format(@"SELECT b.ColorID ColorID,cr.Name ColorName,b.SizeID SizeID,sz.Name SizeName,
                                                            a.Date BillDate,bp.TypeId BTypeID_,bp.UserCode BuserCode,bp.FullName BTypeName,a.PtypeId PTypeID_,p.FullName PTypeName,p.UserCode PuserCode,
                                                            b.Qty,b.Tax_Total Total,a.Tax_price Price 
                                                        FROM BuyBillData  a
                                                            INNER JOIN BuyBillDataDetail b ON b.Vchcode=a.Vchcode AND b.DlyOrder=a.DlyOrder
                                                            LEFT JOIN Color cr ON cr.ColorID=b.ColorID
                                                            LEFT JOIN Size sz ON sz.SizeId=b.SizeID
                                                            LEFT JOIN Ptype p ON p.TypeID=a.PtypeId
                                                            LEFT JOIN Btype bp ON bp.TypeId=a.BtypeId
                                                        WHERE  a.Draft='2' AND a.Vchtype in('34','6') {0}", sqlstrs);

            // The empty table is replaced at once by the totals query result.
            DataTable ResultTable = new DataTable();
            //汇总数量 金额
            ResultTable = SQLDBManger.getDbHelper(json.DbName).Query("SELECT ISNULL(SUM(qty) ,0) sumqty,ISNULL(SUM(Total),0) sumtotal FROM (" + strSQL + ") z").Tables[0];
            // An aggregate with no GROUP BY always returns one row, and ISNULL turns an empty
            // match into 0, so Rows[0] exists and the ref values read "0" rather than empty.
            SumQty = ResultTable.Rows[0]["sumqty"].ToString();
            SumTotal = ResultTable.Rows[0]["sumtotal"].ToString();
            //数据明细
            Dictionary<string, object> parms = new Dictionary<string, object>()
            {
                { "isNeedPaging", true },
                { "startIndex", int.Parse(json.CountNub) },
                { "pageLength", 50},
            };
            // The ORDER BY sits outside the derived table so it sorts the final rows; int.Parse
            // throws if CountNub is null or not a whole number, and the page length is fixed at
            // 50.
            DataTable dt = SQLDBManger.getDbHelper(json.DbName).Sql_table("select * from (" + strSQL + ") t2 " + sqlsort, parms);
            return dt;
        }

        #endregion

        #region 采购商品统计
        /// <summary>
        /// 采购商品统计
        /// </summary>
        public override DataTable GetProcurementGoodsStat(GetProcurementGoodsStatObject json, ref string SumQty, ref string SumTotal)
        {
            // Must run before the SQL is built, since the GetLimitSqlStr calls below read PNum,
            // SNum and KNum.
            GetUserPower(json.DbName, json.LoginID);

            #region SQL排序
            string sqlStrsort = "";
            // Uses the same sort codes as the detail report; any other value leaves the query
            // unsorted.
            switch (json.SortID)
            {
                case "1":
                    sqlStrsort = "ORDER BY Qty DESC";
                    break;
                case "2":
                    sqlStrsort = "ORDER BY Qty  ASC";
                    break;
                case "3":
                    sqlStrsort = "ORDER BY Total DESC";
                    break;
                case "4":
                    sqlStrsort = "ORDER BY Total  ASC";
                    break;
                case "5":
                    sqlStrsort = "ORDER BY price DESC";
                    break;
                case "6":
                    sqlStrsort = "ORDER BY price  ASC";
                    break;
                default:
                    break;
            }
            #endregion

            #region SQL条件获取
            // These conditions use unqualified columns because they are spliced into the inner
            // select over BuyBillData, before grouping.
            string sqlwhere = " and Date>='" + EscapeSql(json.BeginDate) + "' and date<='" + EscapeSql(json.EndDate) + "'";

            // Applied to the outer, already grouped rows; with NotZero "1" it drops products whose
            // summed Qty is 0, including products with no purchases at all.
            string strsqlwhere = "where 1=1";
            //零库存
            if (json.NotZero == "1")
            {
                strsqlwhere += " And qty<>0 ";
            }
            if (!string.IsNullOrEmpty(json.DTypeID_))
            {
                sqlwhere = sqlwhere + " and Dtypeid='" + EscapeSql(json.DTypeID_) + "'";
            }

            // Each call appends whatever clause StrConverToWhereLikes builds for that column and
            // value.
            sqlwhere += StrConverToWhereLikes("ETypeID", json.ETypeID_);
            sqlwhere += StrConverToWhereLikes("BTypeID", json.BTypeID_);
            sqlwhere += StrConverToWhereLikes("Ktypeid", json.KTypeID_);
            sqlwhere += StrConverToWhereLikes("BranchId", json.STypeID_);

            int typeid = 0;
            // typeid is the PtypeId prefix length used for grouping: selected ID length plus 5,
            // for example 5 for "00000" and 15 for a 10-character ID, so purchases of deeper items
            // add up under the prefix that the join below compares with the listed Ptype rows.
            if (json.PTypeID_ == "00000" || string.IsNullOrEmpty(json.PTypeID_))
            {
                typeid = 5 + 0;
                // An empty ID is rewritten to "00000" on the request object itself, so the parid
                // filter below lists the children of "00000".
                json.PTypeID_ = "00000";
            }
            else
            {
                typeid = json.PTypeID_.Length + 5;
            }
            #endregion

            // Lists each Ptype row whose ParID is the selected ID, or the selected ID itself when
            // it has no children and excluding StockType '3' and deleted rows; the LEFT JOIN keeps
            // items with no purchases, and ISNULL makes their Qty, Total and price 0. Price is
            // total over quantity for the group, or 0 when the quantity sums to 0.
            string sqlstr = @"SELECT  CAST( ISNULL(sumqty,0)  AS DECIMAL(18,8)) Qty,CAST(ISNULL(sumtotal,0)  AS DECIMAL(18,8)) Total,
                                                        CAST(ISNULL(price,0)  AS DECIMAL(18,8)) price,Ptype.TypeID,ParID,Ptype.FullName,Ptype.SonNum,Ptype.UserCode 
                                                FROM Ptype
                                                    " + GetLimitSqlStr(PNum, "PNum", "Ptype.typeid", json.LoginID) + @"
                                                    LEFT  JOIN (
	                                                        SELECT SUBSTRING(PtypeId,1," + typeid.ToString() + @") PtypeId,SUM(Qty) sumqty,SUM(Tax_total) sumtotal,
	                                                                CASE WHEN SUM(Qty)<>0 THEN SUM(Tax_total)/SUM(Qty) ELSE 0 END price  
                                                            FROM (
		                                                                SELECT Qty,Tax_price,Tax_total,PtypeId 
                                                                        FROM BuyBillData
                                                                         " + GetLimitSqlStr(SNum, "SNum", "BranchId", json.LoginID) + GetLimitSqlStr(KNum, "KNum", "Ktypeid", json.LoginID) + @"
                                                                        WHERE  Draft='2' AND Vchtype in('34','6') 
                                                                            " + sqlwhere + @"
	                                                        ) t  GROUP BY SUBSTRING(PtypeId,1," + typeid.ToString() + @")
                                                    ) t ON  t.PtypeId=dbo.Ptype.TypeID
                                                WHERE  Ptype.StockType != '3'  and   Ptype.DELETED='0' and 
                                                        (Ptype.parid='" + EscapeSql(json.PTypeID_) + @"' OR (Ptype.TypeID='" + EscapeSql(json.PTypeID_) + @"' AND Ptype.sonnum=0)) ";

            // 统计数量 金额
            DataTable tmpDataTable = new DataTable();

            // The totals use sqlstr without strsqlwhere, so the NotZero filter does not change
            // SumQty or SumTotal.
            tmpDataTable = SQLDBManger.getDbHelper(json.DbName).QueryTable("SELECT ISNULL(SUM(qty) ,0) sumqty,ISNULL(SUM(Total),0) sumtotal FROM (" + sqlstr + ") z");

            SumQty = tmpDataTable.Rows[0]["sumqty"].ToString();
            SumTotal = tmpDataTable.Rows[0]["sumtotal"].ToString();

            Dictionary<string, object> parms = new Dictionary<string, object>()
                {
                    { "isNeedPaging", true },
                    { "startIndex", int.Parse(json.CountNub) },
                    { "pageLength", 50}
                };

            // The paged read adds the NotZero condition and then the sort to the outer select over
            // the same query used for the totals.
            DataTable dt = SQLDBManger.getDbHelper(json.DbName).Sql_table("select * from (" + sqlstr + ") t2 " + strsqlwhere + sqlStrsort, parms);
            return dt;
        }

        #endregion

        #region 采购供应商统计
        /// <summary>
        /// 采购供应商统计
        /// </summary>
        public override DataTable GetProcurementSupplierStat( string DbName, string STypeID_, string BeginDate, string EndDate, string KTypeID_
                                    , string PTypeID_, string ETypeID, string BTypeID_, string DTypeID_, int j, string UserId)
        {
            // Must run before the SQL is built, since GetLimitSqlStr reads BNum, PNum, SNum and
            // KNum below.
            GetUserPower(DbName, UserId);
            // j is how many characters past the parent ID length the supplier IDs are cut to for
            // grouping; with BTypeID_ "00000" it is forced to 0, so the prefix length is 5, while
            // a 10-character parent with j of 5 groups on 15 characters.
            j = BTypeID_ == "00000" ? 0 : j;
            // These values are escaped once here because each is spliced into the query text,
            // several of them more than once; STypeID_, KTypeID_ and DTypeID_ go only through
            // StrConverToWhereLikes.
            BTypeID_ = EscapeSql(BTypeID_);
            PTypeID_ = EscapeSql(PTypeID_);
            ETypeID = EscapeSql(ETypeID);
            BeginDate = EscapeSql(BeginDate);
            EndDate = EscapeSql(EndDate);

            // The inner query sums purchase lines from Dlyndx and dlydata for vchtype 6, 7 and 34
            // with RedOld 'F' and Draft '2'. PTypeID_ and ETypeID are LIKE prefixes, so an empty
            // value matches all rows, and a DTypeID_ of "00000" is treated as no filter. The outer
            // query lists the children of the selected supplier, or the supplier itself when
            // Sonnum is '0', leaving out usertype 0, 1, 6 and 7, with missing sums shown as 0.
            string sqlstr = @"SELECT BT.TypeID AS BTypeID_,BT.ParID as ParID,BT.Sonnum as Sonnum,
                                             BT.UserCode as BTypeCode,BT.FullName as BTypeName,'' as Unit,
                                             ISNULL(B.Qty,0) Qty,ISNULL(B.Price,0)  Price,ISNULL(B.Total,0)  Total 
                                       FROM BType BT
                                                " + GetLimitSqlStr(BNum, "BNum", "BT.typeId", UserId) + @" 
                                                LEFT JOIN ( 
                                                     SELECT SubString(B.bTypeID,1,len('" + BTypeID_ + @"')+" + j + @") as BTypeID,'' as Unit1,Sum(B.Qty) as Qty,
                                                            CASE WHEN SUM(B.QTY)<>0 Then IsNull(Sum(B.Total)/nullif(Sum(B.Qty),0),'0') Else '0' End as Price,Sum(B.Total) as Total
                                                     FROM Dlyndx A  
                                                                INNER JOIN dlydata B ON  A.Vchcode=B.Vchcode
                                                                INNER JOIN PType P  ON B.PTypeID=P.TypeID AND P.Deleted='0' 
                                                                " + GetLimitSqlStr(BNum, "BNum", "b.bTypeID", UserId) + GetLimitSqlStr(PNum, "PNum", "P.typeId", UserId) + GetLimitSqlStr(SNum, "SNum", "B.BranchId", UserId) + GetLimitSqlStr(KNum, "KNum", "B.KTypeID", UserId) + @"
                                                  WHERE   A.vchtype IN ('6','7','34')  AND A.RedOld='F' AND A.Draft='2' 
                                                        AND A.Date>='" + BeginDate + @"'
                                                        AND A.Date<='" + EndDate + @"'  
                                                        AND P.TypeID LIKE  '" + PTypeID_ + @"%'  
                                                        AND A.ETypeID LIKE '" + ETypeID + @"%'
                                                        " + StrConverToWhereLikes("B.BranchID", STypeID_) + StrConverToWhereLikes("B.KTypeID", KTypeID_) + StrConverToWhereLikes("A.DTypeID", DTypeID_ == "00000" ? "" : DTypeID_) + @"
                                                Group By SubString(B.bTypeID,1,len('" + BTypeID_ + @"')+" + j + @")   
                                       ) B On BT.TypeID=SubString(B.BTypeID,1,len('" + BTypeID_ + @"')+" + j + @") 
                                    WHERE  (BT.ParID ='" + BTypeID_ + @"' Or (BT.TypeID='" + BTypeID_ + @"'  and BT.Sonnum='0')) and bt.usertype!='1' 
                                        AND bt.usertype!='0' and bt.usertype!='6' and bt.usertype!='7' ";

            // Runs as one unpaged query and fills no totals, unlike the two reports above.
            return SQLDBManger.getDbHelper(DbName).QueryTable(sqlstr);
        }

        #endregion

    }
}
