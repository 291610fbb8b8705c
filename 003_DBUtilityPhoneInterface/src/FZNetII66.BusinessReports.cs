/*
 * Builds and runs SQL Server report queries for bills as text: one returns the header of a single
 * bill or of a set of order bills, and the other lists bills that match a set of filters. Both
 * methods pass their string inputs through SqlText, then branch on IsBusiness (Woolaudit,
 * Wooldraft, Woolprocess, Woolorder) to pick the tables, draft states and joins. They append the
 * optional clauses and hand the finished text to the helper that SQLDBManger.getDbHelper returns
 * for DbName. The listing method reads the class members BNum, KNum and PNum to decide which
 * per-user right tables to join, and sets ENum to 1 first. SqlTextList turns a comma-separated
 * list of bill codes into the quoted list used inside the order IN clauses.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using DBUtility.DBManager;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// FZNetII66类 继承BasePhoneIntrtface
    /// </summary>
    internal partial class FZNetII66 : BasePhoneInterface
    {
        /// <summary>
        /// 获得某一单据的报表  平板
        /// </summary>
        /// <param name="SortID">排序方式</param>
        /// <param name="IsBusiness">单据类型</param>
        /// <param name="BillTypeID">单据类型编号</param>
        /// <param name="BillNumberID">单据编号</param>
        /// <returns></returns>
        public override System.Data.DataTable GetBusinessBillReport(string DbName, string SortID, string IsBusiness, string BillTypeID, string BillNumberID)
        {
            // Returns one row per matching bill header: its type, branch, btype, employee,
            // department and stock names, plus quantity and money columns formatted as text.
            // SortID picks an ORDER BY, IsBusiness picks the source table and draft state, and
            // BillNumberID is used both as one value and, for orders, as a comma list.
            StringBuilder Str = new StringBuilder();
            string str = "";
            // Built before BillNumberID is rewritten below, so each comma-separated code is
            // handled on its own. For example, 101,102 yields two quoted items for the Woolorder
            // IN lists, while the other cases compare a.vchcode with the whole string.
            string BillNumberList = SqlTextList(BillNumberID);
            BillTypeID = SqlText(BillTypeID);
            BillNumberID = SqlText(BillNumberID);
            // A null SortID, or any value other than 1 to 4, leaves str empty and adds no ORDER
            // BY. The clauses name the text columns SumQty and SumTotal and cast them back to
            // DECIMAL(20,8), so ordering is numeric rather than textual, where '9' would sort
            // after '10'.
            if (SortID != null)
            {
                if (SortID.ToString().Trim() == "1")
                {
                    str = " order by cast(SumQty as DECIMAL(20,8)) desc ";
                }
                else if (SortID.ToString().Trim() == "2")
                {
                    str = " order by cast(SumQty as DECIMAL(20,8)) asc  ";
                }
                else if (SortID.ToString().Trim() == "3")
                {
                    // Values 3 and 4 sort by the money total, descending and ascending; 1 and 2 do
                    // the same for quantity.
                    str = " order by cast(SumTotal as DECIMAL(20,8)) desc  ";
                }
                else if (SortID.ToString().Trim() == "4")
                {
                    str = " order by cast(SumTotal as DECIMAL(20,8)) asc  ";
                }
            }
            {
                // Woolaudit and Wooldraft fall through to the same query with draft = 1,
                // Woolprocess repeats it with draft = 2, and Woolorder reads the order tables
                // instead.
                switch (IsBusiness)
                {
                    case "Woolaudit":
                    case "Wooldraft":
                        // BillTypeID and BillID are echoed back as literal columns, so the caller
                        // gets the requested values on every row.
                        Str.Append(" select '" + BillTypeID + "' BillTypeID,'" + BillNumberID + "' BillID,a.VipCardID,VipCards.CardNo, a.BranchId STypeID,branch.FullName STypeName , c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.summary,'') AS  Commnet, a.etypeid AS eTypeID_, ");
                        Str.Append(" ISNULL(a.Comment,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        // Each CASE below yields the same text in either branch: the value cast to
                        // decimal(20,8) and then to varchar, so 5 comes back as 5.00000000 and
                        // 12.5 as 12.50000000. abs turns a stored negative quantity into a
                        // positive one.
                        Str.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        // SumTotal adds Preferential back onto Total: Preferential 20 and Total
                        // 180 give SumTotal 200, with FreeTotal 20 and BillTotal 180.
                        Str.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        Str.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        Str.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        Str.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        // ReTotal carries AtypeTotal in the same text format.
                        Str.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        Str.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");

                        // Every join here is a left join, so a header with no matching card,
                        // branch, department, btype, stock or employee still returns. ISNULL turns
                        // the missing names into empty strings where it is applied; STypeName and
                        // CardNo can still come back NULL.
                        Str.Append(" from Dlyndx a  LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        Str.Append(" left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid  ");
                        // SQL Server accepts a select alias in ORDER BY only on its own, not
                        // inside an expression such as cast. The alias names in str are therefore
                        // replaced with their source expressions, so SortID 1 becomes order by
                        // cast(abs(a.qty) as DECIMAL(20,8)) desc. Only rows with RedWord F are
                        // read.
                        Str.Append(" where a.vchcode='" + BillNumberID + "'  and draft ='1' and RedWord='F'    and VchType='" + BillTypeID + "'  " + str.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        break;
                    case "Woolprocess":
                        Str.Append(" select '" + BillTypeID + "' BillTypeID,'" + BillNumberID + "' BillID,a.VipCardID,VipCards.CardNo, a.BranchId STypeID,branch.FullName STypeName ,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.summary,'') AS  Commnet,a.etypeid AS eTypeID_,  ");
                        Str.Append(" ISNULL(a.Comment,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        Str.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        Str.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        Str.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        Str.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        Str.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        Str.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        Str.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");

                        Str.Append(" from Dlyndx a LEFT JOIN VipCards ON CardID=a.VipCardID  left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        Str.Append(" left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid  ");
                        // Same as the Woolaudit and Wooldraft query except that it reads headers
                        // with draft = 2.
                        Str.Append(" where a.vchcode='" + BillNumberID + "'  and draft ='2' and RedWord='F'    and VchType='" + BillTypeID + "'  " + str.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        break;
                    case "Woolorder":
                        // The same quantity and money columns are computed from aggregates over
                        // the order lines rather than from header columns. The select also returns
                        // todate, the input employee and a second stock.
                        Str.Append("    select  '" + BillTypeID + "' BillTypeID,'" + BillNumberID + "' BillID,a.todate, a.BranchId STypeID,branch.FullName STypeName,a.Vchcode BillID,a.VchType BillType,a.inputno CheckID,e2.fullname CheckName, c.typeid bTypeID_,f.typeid eTypeID_, e.typeid dTypeID_, isnull(c.fullname,'') AS BTypeName,f.typeid as eTypeID_, isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,  isnull(e.fullname,'') AS DTypeName,  ");
                        // For VchType 211 the two stock columns swap: kTypeID_ takes KtypeId2 and
                        // kTypeID2_ takes KtypeId, with their names following. Every other type
                        // keeps KtypeId first.
                        Str.Append("  case when a.VchType='211' then a.KtypeId2 else   d.typeid end AS  kTypeID_,");
                        Str.Append("  case when a.VchType='211' then s2.fullname else  isnull(d.fullname,'') end AS KTypeName,");
                        Str.Append(" case when a.VchType='211' then a.KtypeId  else a.ktypeid2 end kTypeID2_,");
                        Str.Append(" case when a.VchType='211' then isnull(d.fullname,'') else  s2.fullname end KTypeName2, ");
                        // PayMoneyAccount takes the atype name from one matching BakDly line with
                        // usedtype 2. When several lines match, top 1 without ORDER BY leaves the
                        // choice to the database; when none match, the column is NULL.
                        Str.Append(" (select top 1 ac.fullname  from BakDly c,atype ac where c.vchcode=a.vchcode and c.vchtype='" + BillTypeID + "' and c.atypeid=ac.typeid and c.usedtype='2' ) as PayMoneyAccount, ISNULL(a.comment,'') AS  Commnet, ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.date,121) billdate,     ");
                        // g, h and i below are single-row aggregates over all lines of every
                        // listed order, so with two bills listed, each header row shows the
                        // combined figures of both.
                        Str.Append("  CASE WHEN Cast(abs(g.qty)  as int)= abs(g.qty)  THEN Cast(Cast(abs(g.qty)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,    ");
                        Str.Append("  CASE WHEN Cast( abs(g.Total) as int)= abs(g.Total) THEN Cast(Cast( abs(g.Total) as decimal(20,8)) as varchar(20))  ELSE Cast(Cast(abs(g.Total) as decimal(20,8)) as varchar(2000)) END as SumTotal,    ");
                        Str.Append("  CASE WHEN Cast( abs(h.YouHui) as int)= abs(h.YouHui) THEN Cast(Cast( abs(h.YouHui) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(h.YouHui) as decimal(20,8)) as varchar(2000)) END  as FreeTotal ,  ");
                        // BillTotal subtracts h from g: abs(g.Total) 500 and abs(h.YouHui) 30 give
                        // 470. ReTotal and SumTotal both show abs(g.Total).
                        Str.Append("  CASE WHEN Cast(abs(g.Total)-abs(h.YouHui) as int)=abs(g.Total)-abs(h.YouHui)  THEN Cast(Cast( abs(g.Total)-abs(h.YouHui)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total)-abs(h.YouHui)  as decimal(20,8)) as varchar(2000)) END as BillTotal ,    ");
                        Str.Append("  case WHEN Cast( abs(g.Total) as int)= abs(g.Total) THEN Cast(Cast( abs(g.Total) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total) as decimal(20,8)) as varchar(2000)) END as ReTotal     ");
                        Str.Append("  from DlyNdxOrder a    left join Branch on Branch.BranchID=a.BranchId ");
                        Str.Append("  left join Department e on a.Dtypeid=e.typeid     ");
                        Str.Append("  left join employee b on a.etypeid=b.typeId    left join Stock s2  on a.ktypeid2=s2.typeId left join  employee e2 on  e2.typeid=a.InputNo  ");
                        Str.Append("   left join Stock d2  on a.ktypeid2=d2.typeId left join  employee f2 on  f2.typeid=a.InputNo   ");
                        // The line ends with a comma, so the derived tables that follow are cross
                        // joined with the header. Each returns exactly one row, which keeps one
                        // output row per header. When no lines match, SUM yields NULL, and so do
                        // the columns derived from it.
                        Str.Append("   left join  employee f on  f.typeid=a.etypeid left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId ,  ");
                        Str.Append("   (select SUM(Qty) AS qty, SUM(Total) AS Total FROM     ");
                        Str.Append("  BakDlyOrder       ");
                        Str.Append("   where Vchcode in(" + BillNumberList + ")) g,    ");
                        // h sums -qty*(1-Discount) over the lines of one ATypeid: qty 10 at
                        // Discount 0.9 gives -1.
                        Str.Append("  (select -SUM(qty*(1-Discount)) AS YouHui FROM BakDlyOrder where ATypeid='0000100001' and Vchcode in(" + BillNumberList + ")) h,   ");
                        Str.Append("  (select SUM(TOTAL) AS SKTOTAL FROM BakDlyOrder    ");
                        Str.Append("   where ( ATypeid LIKE '0000100003%' OR ATypeid LIKE '0000100004%' ) and Vchcode in(" + BillNumberList + ") ) i    ");
                        Str.Append("  where       ");
                        // The sort aliases are swapped for abs(g.qty) and abs(g.Total), for the
                        // same ORDER BY alias rule as above.
                        Str.Append("  a.vchcode in(" + BillNumberList + ")  and vchtype='" + BillTypeID + "'   " + str.Replace("SumQty", "abs(g.qty)").Replace("SumTotal", "abs(g.Total)"));
                        break;
                    default:
                        // Any other IsBusiness leaves only a space as the command text.
                        Str.Append(" ");
                        break;
                }
            }

            DataTable MyDt = new DataTable();
            // The table returned by sql_table, not the one created above, is what the caller
            // receives.
            MyDt = SQLDBManger.getDbHelper(DbName).sql_table(Str.ToString(), MyDt);
            return MyDt;
        }


        /// <summary>
        /// 进销存报表中需要的查询方法（专用）
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="SortID">排序方式</param>
        /// <param name="STypeID_"></param>
        /// <param name="IsBusiness">单据类型</param>
        /// <param name="BTypeID_"></param>
        /// <param name="ETypeID_"></param>
        /// <param name="ETypeID2_"></param>
        /// <param name="KTypeID_"></param>
        /// <param name="DTypeID_"></param>
        /// <param name="BillCode">单据编号</param>
        /// <param name="BillType">单据类型</param>
        /// <param name="Comment">备注</param>
        /// <param name="BeginDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="JHBeginDate"></param>
        /// <param name="JHEndDate"></param>
        /// <param name="ZT"></param>
        /// <param name="DJTQ"></param>
        /// <param name="UserID"></param>
        /// <param name="PTypeID_"></param>
        /// <returns></returns>
        public override DataTable GetBusinessInReport(string DbName, string SortID, string STypeID_, string IsBusiness, string BTypeID_, string ETypeID_, string ETypeID2_, string KTypeID_, string DTypeID_, string BillCode, string BillType, string Comment, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string ZT, string DJTQ, string UserID, string PTypeID_)
        {
            // Lists the bills that match the given filters. Woolorder reads DlyNdxOrder with
            // totals computed from its lines, while Woolprocess and Wooldraft read dlyndx with an
            // audit state column. Most filters are prefix LIKE patterns, so a value that reaches
            // the text empty leaves only the wildcard and matches every non-null column. BillCode
            // is matched anywhere in the number.
            StringBuilder Str = new StringBuilder();
            string str = "";
            string p = "";
            // Sets the shared ENum member to 1 on every call, before any query is built.
            ENum = "1";
            // Every filter value written into the SQL passes through SqlText first; IsBusiness and
            // DJTQ are only compared and stay as given.
            STypeID_ = SqlText(STypeID_);
            BTypeID_ = SqlText(BTypeID_);
            ETypeID_ = SqlText(ETypeID_);
            ETypeID2_ = SqlText(ETypeID2_);
            KTypeID_ = SqlText(KTypeID_);
            DTypeID_ = SqlText(DTypeID_);
            BillCode = SqlText(BillCode);
            BillType = SqlText(BillType);
            Comment = SqlText(Comment);
            BeginDate = SqlText(BeginDate);
            EndDate = SqlText(EndDate);
            JHBeginDate = SqlText(JHBeginDate);
            JHEndDate = SqlText(JHEndDate);
            ZT = SqlText(ZT);
            UserID = SqlText(UserID);
            PTypeID_ = SqlText(PTypeID_);
            // HttpMar holds the branch filter and is built the same way in both branches below.
            string HttpMar = "";
            if (IsBusiness == "Woolorder")
            {
                string vStr = "";
                // vStr limits the list to one vchtype when BillType is given, and is used both in
                // the main query and in the product subquery.
                if (!string.IsNullOrEmpty(BillType))
                {
                    vStr = " and  a.vchtype='" + BillType + "' ";
                }
                string JHVchStr = "";

                // IsOver must equal ZT when ZT is non-empty. The todate range is added only when
                // both ends are given; one end alone adds no todate filter.
                if (!string.IsNullOrEmpty(ZT))
                {
                    JHVchStr = " and a.IsOver='" + ZT + "' ";
                }
                if (JHBeginDate != "" && JHEndDate != "")
                {
                    JHVchStr = JHVchStr + " and a.todate>='" + JHBeginDate + "' and a.todate<='" + JHEndDate + "'";
                }

                // An empty STypeID_ still adds the clause as like '%', which excludes headers
                // whose BranchID is NULL. A comma list becomes an OR group: 01,02,03 gives And
                // (a.BranchID like '01%' or a.BranchID like '02%' or a.BranchID like '03%' ).
                if (STypeID_.ToString().Trim() == "")
                {
                    HttpMar = "  And a.BranchID like '" + STypeID_ + "%'  ";
                }
                else
                {
                    string[] SNameList = STypeID_.Split(',');
                    // A single value is matched as a prefix on its own, with no parentheses.
                    if (SNameList.Length == 1)
                    {
                        HttpMar = "  And a.BranchID like '" + STypeID_ + "%'  ";
                    }
                    else
                    {
                        for (int j = 0; j < SNameList.Length; j++)
                        {
                            // The first piece opens the parenthesis and the last closes it; with
                            // exactly two pieces there is no middle piece, and the group still
                            // closes.
                            if (j == 0)
                            {
                                HttpMar = HttpMar + "  And (a.BranchID like '" + SNameList[j] + "%'  ";
                            }
                            else if (j == SNameList.Length - 1)
                            {
                                HttpMar = HttpMar + "  or a.BranchID like '" + SNameList[j] + "%' ) ";
                            }
                            else
                            {
                                HttpMar = HttpMar + "  or a.BranchID like '" + SNameList[j] + "%'  ";
                            }
                        }
                    }



                }
                string sss = "asaa";
                string str2 = "";
                string str1 = "";
                if (BillType != "")
                {
                    str1 = " and a.vchtype = '" + BillType + "'";
                }
                if (IsBusiness.Trim() == "Woolprocess")
                {
                    sss = "2";
                }
                else if (IsBusiness.Trim() == "Wooldraft")
                {
                    sss = "1";
                }
                else
                {
                    sss = "xxwwqqttyy";
                }
                // DJTQ 0 restricts the list to bills whose InputNo equals ETypeID2_; any other
                // DJTQ, including null, adds nothing.
                if (DJTQ == "0")
                {
                    str2 = " and a.InputNo='" + ETypeID2_ + "' ";
                }
                string BufferRight1 = "";
                string BufferRight2 = "";
                // UserID 00000 gets no right joins. For any other user, a BNum other than 1 joins
                // Belrator_BRight on c.typeid, and a KNum other than 1 joins Belrator_KRight on
                // dd.typeid, each matched to UserID.
                if (UserID == "00000")
                {

                }
                else
                {
                    if (BNum == "1")
                    {
                        BufferRight1 = "  ";
                    }
                    else
                    {
                        // These joins refer to aliases c and dd, so BufferRight1 must be placed
                        // after the btype c and Stock dd joins in the main query, as it is below.
                        BufferRight1 = BufferRight1 + "   left join Belrator_BRight wb on c.typeid=wb.RightID   and wb.Etypeid='" + UserID + "' ";
                    }
                    if (KNum == "1")
                    {
                        BufferRight1 += " ";
                    }
                    else
                    {
                        BufferRight1 = BufferRight1 + "   left join Belrator_KRight k on dd.typeid=k.RightID   and k.Etypeid='" + UserID + "' ";
                    }
                }
                string ptyperight = "";
                string PRight1 = "";
                string PRight2 = "";
                string PTypeStr = "";
                // The product filter is applied only when PTypeID_ is neither null nor empty.
                if (PTypeID_ != "" && !string.IsNullOrEmpty(PTypeID_))
                {
                    if (UserID == "00000")
                    {
                        ptyperight = "  ";
                        PRight1 = "   ";
                    }
                    else
                    {

                        // KNum is consulted only when BNum is not 1. When both differ from 1,
                        // ptyperight holds the Belrator_BRight and Belrator_KRight joins, keyed on
                        // the header's btypeid and ktypeid.
                        if (BNum == "1")
                        {
                            ptyperight = "  ";
                        }
                        else
                        {
                            ptyperight = "  left join Belrator_BRight wb on a.btypeid=wb.RightID   and wb.Etypeid='" + UserID + "' ";
                            if (KNum == "1")
                            {
                            }
                            else
                                ptyperight = "  left join Belrator_BRight wb on a.btypeid=wb.RightID and wb.Etypeid='" + UserID + "'" +
                                    "    left join Belrator_KRight k on a.ktypeid=k.RightID    and k.Etypeid='" + UserID + "'  ";
                        }
                        if (PNum == "1")
                        {
                            PRight1 = "  ";
                        }
                        else
                        {
                            // PRight1 joins on b.PtypeId, so it is placed right after BakDlyOrder
                            // b in the subquery, before the comma that brings in DlyNdxOrder a.
                            PRight1 = " left join Belrator_pRight kk on b.PtypeId=kk.RightID   and kk.Etypeid='" + UserID + "' ";
                        }

                    }
                    // Keeps an order only if one of its lines has a PtypeId starting with
                    // PTypeID_. The subquery repeats the etypeid, Dtypeid, Number, btypeid,
                    // ktypeid, vchtype, comment and Date filters, limits VchType to 7 or 8, and
                    // returns each Vchcode once through group by.
                    PTypeStr = " and " +
                        " a.vchcode in (" +
                        "   select a.Vchcode from BakDlyOrder b " + PRight1 + ",DlyNdxOrder a   " + str + ptyperight +
                        " where a.Vchcode=b.Vchcode and b.PtypeId like '" + PTypeID_ + "%'  " +
                        " and  a.etypeid like '" + ETypeID_ + "%'  and  a.Dtypeid like '" + DTypeID_ + "%' " +
                        " and  (a.VchType='8'  or  a.VchType='7' )  and a.Number like '%" + BillCode + "%' and a.btypeid like '" + BTypeID_ + "%' and a.ktypeid like '" + KTypeID_ + "%'    " + vStr + " and a.comment like '" + Comment + "%'  and a.Date>='" + BeginDate + "' " + p + "  and a.Date<='" + EndDate + "'  " + PRight2 + "  " +
                        " group by a.Vchcode) ";
                }
                // Main order query: one row per header with its Vchtype name, btype, employee,
                // Stock and Department codes and names, the input user's name and Total as text.
                Str.Append("    select   a.todate, a.IsOver,a.vchcode BillNumberID,a.Number BillCode,a.vchtype BillTypeID,e.name BillType,  CONVERT(varchar(10),a.date,121) billdate ");
                Str.Append("  ,c.typeid btypeid,   isnull(c.usercode,'')as BTypeCode,isnull(c.fullname,'')as BTypeName,  ");
                Str.Append("   isnull(f.usercode,'') as ETypeCode,isnull(f.fullname,'') as ETypeName,isnull(dd.usercode,'') as KTypeCode,   ");
                Str.Append("   isnull(dd.fullname,'')as KTypeName,DE.usercode DTypeCode,DE.fullname DTypeName,g.fullname UserName,a.summary Comment, ");
                Str.Append("   a.comment as Summary,  ");
                Str.Append("  CASE WHEN Cast( b.Total as int)= b.Total THEN Cast(Cast( b.Total as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( b.Total ");
                Str.Append("  as decimal(20,8)) as varchar(2000)) END as Total  ");
                // Derived table b sums DiscountPrice*Qty per order, so lines of 3 at 10 and 2 at 5
                // give 40. Joining DlyNdxOrder inside it keeps only lines whose header exists.
                Str.Append("  from (select b.Vchcode,SUM(b.DiscountPrice*b.Qty)as Total FROM DlyNdxOrder a     ,BakDlyOrder b where a.Vchcode=b.Vchcode  ");
                // Vchtype e and employee g are inner joined through the where clause, so an order
                // whose vchtype has no Vchtype row, or whose InputNo has no employee row, is left
                // out.
                Str.Append(" group by b.Vchcode ) b,Vchtype e ,employee g,DlyNdxOrder a  " + str + " left join  btype c on  a.btypeid=c.typeId "
                    + " left join Stock dd on  dd.typeid=a.ktypeId  " + BufferRight1 + " left join employee f on  f.typeid=a.etypeid left join Department DE ");
                Str.Append("    on a.Dtypeid=DE.TypeId  ");
                Str.Append("   where a.vchcode=b.vchcode and a.vchtype=e.vchtype  and g. typeid=a.InputNo   and a.btypeid  ");
                Str.Append("  like '" + BTypeID_ + "%'   " + vStr + p + BufferRight2 + HttpMar + str2);
                // PTypeStr is appended last in this part of the clause.
                Str.Append(" and a.Date>='" + BeginDate + "' and a.Date<='" + EndDate + "'    and a.ktypeid like '" + KTypeID_ + "%'  and a.etypeid like '" + ETypeID_ + "%'  AND a.Dtypeid like '" + DTypeID_ + "%'   " + PTypeStr);
                // Number matches BillCode anywhere, comment matches only as a prefix, and JHVchStr
                // adds the IsOver and todate filters built above.
                Str.Append("  and a.Number like '%" + BillCode + "%'   and a.comment like  '" + Comment + "%'   " + JHVchStr);
            }
            else
            {


                // Used for Woolprocess and Wooldraft, which differ in the draft states read and in
                // the line table searched by the product filter. For any other IsBusiness the
                // filters are built, but no query text is appended.
                string StockStr = "";
                string str2 = "";
                string str1 = "";
                // str1 adds an exact vchtype match when BillType is non-empty.
                if (BillType != "")
                {
                    str1 = " and a.vchtype = '" + BillType + "'";
                }
                string BufferRight1 = "";
                string BufferRight2 = "";
                string PTypeStr = "";
                // Same branch filter construction as on the order path.
                if (STypeID_.ToString().Trim() == "")
                {
                    HttpMar = "  And a.BranchID like '" + STypeID_ + "%'  ";
                }
                else
                {
                    string[] SNameList = STypeID_.Split(',');
                    if (SNameList.Length == 1)
                    {
                        HttpMar = "  And a.BranchID like '" + STypeID_ + "%'  ";
                    }
                    else
                    {
                        for (int j = 0; j < SNameList.Length; j++)
                        {
                            if (j == 0)
                            {
                                HttpMar = HttpMar + "  And (a.BranchID like '" + SNameList[j] + "%'  ";
                            }
                            else if (j == SNameList.Length - 1)
                            {
                                HttpMar = HttpMar + "  or a.BranchID like '" + SNameList[j] + "%' ) ";
                            }
                            else
                            {
                                HttpMar = HttpMar + "  or a.BranchID like '" + SNameList[j] + "%'  ";
                            }
                        }
                    }



                }
                if (DJTQ == "0")
                {
                    str2 = " and a.InputNo='" + ETypeID2_ + "' ";
                }
                // Every path starts BufferRight1 with the btype c join, which the select needs for
                // c.fullname and c.usercode. For a user other than 00000 with a BNum other than 1,
                // the Belrator_BRight join is appended to it.
                if (UserID == "00000")
                {
                    BufferRight1 = " left join  btype c on a.btypeid=c.typeId";
                    BufferRight2 = "";
                }
                else
                {
                    if (BNum == "1")
                    {
                        BufferRight1 = " left join  btype c on a.btypeid=c.typeId";
                        BufferRight2 = "";
                    }
                    else
                    {
                        BufferRight1 = " left join  btype c on a.btypeid=c.typeId" +
                            "  left join Belrator_BRight wb on c.typeid=wb.RightID   and wb.Etypeid='" + UserID + "' ";
                    }


                }
                string PRight1Username = "";
                // With a product filter, BufferRight1 is rebuilt, now keyed on a.btypeid, and
                // gains Belrator_KRight on a.ktypeid when KNum is not 1. KNum is read only here,
                // and only when BNum is not 1.
                if (PTypeID_.ToString() != "")
                {
                    if (UserID == "00000")
                    {
                        BufferRight1 = " left join  btype c on a.btypeid=c.typeId";
                        PRight1Username = "   ";
                    }
                    else
                    {
                        if (BNum == "1")
                        {

                            BufferRight1 = " left join  btype c on a.btypeid=c.typeId";
                        }
                        else
                        {
                            BufferRight1 = " left join  btype c on a.btypeid=c.typeId  left join Belrator_BRight wb on a.btypeid=wb.RightID   and wb.Etypeid='" + UserID + "'  ";
                            if (KNum == "1")
                            {
                            }
                            else
                            {
                                BufferRight1 = " left join  btype c on a.btypeid=c.typeId  left join Belrator_BRight wb on a.btypeid=wb.RightID   and wb.Etypeid='" + UserID + "'" +
                                    "  left join Belrator_KRight k on a.ktypeid=k.RightID    and k.Etypeid='" + UserID + "'  ";
                            }
                        }
                        if (PNum == "1")
                        {
                            PRight1Username = "  ";
                        }
                        else
                        {
                            PRight1Username = " left join Belrator_pRight kk on b.PtypeId=kk.RightID " +
                                "   and kk.Etypeid='" + UserID + "' ";
                        }
                    }
                    // Woolprocess searches DlyData lines and Wooldraft searches BakDly lines for a
                    // PtypeId starting with PTypeID_. PRight1Username attaches to b because its
                    // join uses b.PtypeId.
                    PTypeStr = " and a.vchcode in (select b.Vchcode from " + (IsBusiness.Trim() == "Woolprocess" ? "DlyData" : "BakDly") + " b " + PRight1Username + " where b.PtypeId like '" + PTypeID_ + "%') ";
                }
                if (IsBusiness.Trim() == "Woolprocess")
                {
                    // distinct drops repeated headers. SQL Server requires ORDER BY columns to
                    // appear in a DISTINCT select list, and AccountTime is in it.
                    Str.Append(" select distinct a.vchcode BillNumberID,a.vchtype BillTypeID,  ");
                    Str.Append(" v.name as BillType,a.vchcode,a.draft,CONVERT(varchar(10),a.date,121) BillDate  ");
                    Str.Append(" ,a.number BillCode,a.InputNo, '' as BTypeCode,c.fullname as BTypeName,isnull(e1.fullname,'') as ETypeName,  ");

                    Str.Append(" a.account, a.redword,a.AcceptState,a.checkandaccept, isnull(e1.usercode,'') as ETypeCode,  ");
                    // vctypeid left-pads the card id with zeros to ten characters, so 123 becomes
                    // 0000000123; a NULL card id gives NULL.
                    Str.Append(" a.ktypeid,isnull(k2.fullname,'') as KType2Name,a.etypeid,a.redold,right('0000000000'+cast(a.vipcardid as varchar),10) as vctypeid,  ");

                    // For vchtype 212, 218, 222 and 234 the branch comes from BranchId2, and for
                    // all others from BranchId. Total is reported as 0 for vchtype 170 and 125.
                    Str.Append("  a.qty,CASE WHEN a.vchtype in (212,218,222,234) THEN a.BranchId2 ELSE a.BranchId END as BcTypeId,  ");
                    Str.Append("  a.BtypeId    , a.comment as Summary ,a.summary Comment,     case when a.vchtype=170 then 0 when a.vchtype=125 then 0 else a.Total    ");
                    Str.Append("  end as Total,a.PrintNum,AccountTime,e.fullname as inputname , e1.fullname as inputname1, '' AS inputname2,  ");
                    Str.Append("  '' AS inputname3, '' AS inputname4,'' AS inputname5, a.vipcardid,a.ifcheck,	c.usercode BTypeCode,c.fullname BTypeName,  ");

                    Str.Append("  k2.usercode KTypeCode,  DE.usercode DTypeCode,DE.fullname DTypeName,  k2.fullname KTypeName,e.fullname UserName,  ");
                    // auditFlag maps IfAudit from the AuditingBill row that has a flow set: 0
                    // shows pending audit, 1 audit passed, and -1 audit not passed. No row, or any
                    // other value, shows the original-bill label. The subquery must return at most
                    // one row, or SQL Server raises an error.
                    Str.Append("  CASE (SELECT IfAudit FROM AuditingBill AB WHERE  exists(select 1 from AuditingFlowSet AF where AB.AuditingID=AF.AuditingID )   ");
                    Str.Append("  AND AB.VchCode=a.vchcode AND BillIndexType= '1')  WHEN 0 THEN '待审核' WHEN 1 THEN '审核通过' WHEN -1 THEN '审核未通过' ELSE '原始单据'   ");
                    Str.Append("  END AS auditFlag   from dlyndx a   left join vchtype v on a.vchtype=v.vchtype   ");
                    Str.Append("  left join Stock k2 on a.KTypeId=k2.TypeId   ");
                    Str.Append(" left join Department DE on a.Dtypeid=DE.typeId    ");
                    Str.Append("  left join employee e on a.inputno=e.TypeId  " + str + "  ");
                    Str.Append("  left join employee e1 on a.etypeid=e1.TypeId  " + BufferRight1 + " ");
                    // Only headers with draft 2 and with both RedOld and RedWord F are listed.
                    Str.Append(" where draft='2'  and a.btypeid like '" + BTypeID_ + "%' and RedOld ='F' and RedWord  ='F' " + BufferRight2 + StockStr + p);
                    Str.Append(" and a.etypeid like '" + ETypeID_ + "%' " + str2 + " and a.ktypeid like '" + KTypeID_ + "%' " + HttpMar);
                    // Comment here matches anywhere in the text, unlike the prefix match on the
                    // order path.
                    Str.Append(" and a.number like '%" + BillCode + "%' " + str1 + " and a.Comment like '%" + Comment + "%' ");
                    Str.Append(" and a.Date>='" + BeginDate + "' and a.Date<='" + EndDate + "' and redword='F' " + PTypeStr);
                    Str.Append(" ORDER BY accounttime");
                }
                else if (IsBusiness.Trim() == "Wooldraft")
                {
                    // Same columns as the Woolprocess query; the where clause reads draft 1 or 10
                    // and checks only RedWord.
                    Str.Append(" select distinct a.vchcode BillNumberID,a.vchtype BillTypeID,  ");
                    Str.Append(" v.name as BillType,a.vchcode,a.draft,CONVERT(varchar(10),a.date,121) BillDate  ");
                    Str.Append(" ,a.number BillCode,a.InputNo, '' as BTypeCode,c.fullname as BTypeName,isnull(e1.fullname,'') as ETypeName,  ");
                    Str.Append(" a.account, a.redword,a.AcceptState,a.checkandaccept, isnull(e1.usercode,'') as ETypeCode,  ");
                    Str.Append(" a.ktypeid,isnull(k2.fullname,'') as KType2Name,a.etypeid,a.redold,right('0000000000'+cast(a.vipcardid as varchar),10) as vctypeid,  ");


                    Str.Append("  a.qty,CASE WHEN a.vchtype in (212,218,222,234) THEN a.BranchId2 ELSE a.BranchId END as BcTypeId,  ");
                    Str.Append("  a.BtypeId,  a.comment as Summary ,a.summary Comment, case when a.vchtype=170 then 0 when a.vchtype=125 then 0 else a.Total    ");
                    Str.Append("  end as Total,a.PrintNum,AccountTime,e.fullname as inputname , e1.fullname as inputname1, '' AS inputname2,  ");
                    Str.Append("  '' AS inputname3, '' AS inputname4,'' AS inputname5, a.vipcardid,a.ifcheck,	c.usercode BTypeCode,c.fullname BTypeName,  ");

                    Str.Append("  k2.usercode KTypeCode,  DE.usercode DTypeCode,DE.fullname DTypeName,  k2.fullname KTypeName,e.fullname UserName,  ");
                    Str.Append("  CASE (SELECT IfAudit FROM AuditingBill AB WHERE  exists(select 1 from AuditingFlowSet AF where AB.AuditingID=AF.AuditingID )   ");
                    Str.Append("  AND AB.VchCode=a.vchcode AND BillIndexType= '1')  WHEN 0 THEN '待审核' WHEN 1 THEN '审核通过' WHEN -1 THEN '审核未通过' ELSE '原始单据'   ");
                    Str.Append("  END AS auditFlag   from dlyndx a  left join vchtype v on a.vchtype=v.vchtype   ");
                    Str.Append(" left join Department DE on a.Dtypeid=DE.typeId    ");
                    Str.Append(" left join Stock k2 on a.KTypeId=k2.TypeId   ");
                    Str.Append(" left join employee e on a.inputno=e.TypeId  " + str + " ");
                    Str.Append(" left join employee e1 on a.etypeid=e1.TypeId   ");
                    // BufferRight1 brings in btype c here, so the c columns in the select resolve
                    // only because every path above puts that join into it.
                    Str.Append(" " + BufferRight1 + " where  a.draft in(1,10)   and a.btypeid like '" + BTypeID_ + "%'   " + BufferRight2 + StockStr + p);
                    Str.Append(" and a.etypeid like '" + ETypeID_ + "%' " + str2 + " and a.ktypeid like '" + KTypeID_ + "%' " + HttpMar);
                    Str.Append(" and a.number like '%" + BillCode + "%' " + str1 + " and a.Comment like '%" + Comment + "%' ");
                    Str.Append(" and a.Date>='" + BeginDate + "' and a.Date<='" + EndDate + "' and redword='F' " + PTypeStr);
                    Str.Append("  ORDER BY accounttime");

                }
            }
            // The first table of the result that Query returns for the database named by DbName is
            // handed back.
            DataTable MyDt1 = SQLDBManger.getDbHelper(DbName).Query(Str.ToString()).Tables[0];
            return MyDt1;
        }

        /// <summary>
        /// Splits on commas, passes each piece through SqlText and wraps it in single quotes, then
        /// rejoins the pieces with commas. So 101,102 becomes '101','102' when SqlText leaves those
        /// digits as they are. A null input returns null.
        /// </summary>
        private static string SqlTextList(string values)
        {
            if (values == null)
            {
                return null;
            }
            string[] items = values.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = "'" + SqlText(items[i]) + "'";
            }
            return string.Join(",", items);
        }
    }
}
