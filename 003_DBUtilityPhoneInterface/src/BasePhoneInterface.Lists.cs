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
    /// 微信与基础资料列表：members no edition implements.
    /// </summary>
    public partial class BasePhoneInterface
    {
        /// <summary>
        /// 模糊条件 " AND (列1 LIKE @名 OR 列2 LIKE @名…)"；值为空时返回空串
        /// </summary>
        private static string ListLike(string Name, string Value, List<SqlParameter> Parameters, params string[] Columns)
        {
            if (string.IsNullOrWhiteSpace(Value))
            {
                return "";
            }
            // Trimmed and wrapped for a contains match, so "ab " becomes "%ab%". Any % or _ typed
            // by the user still acts as a wildcard.
            Parameters.Add(TextParameter(Name, "%" + Value.Trim() + "%"));
            // All listed columns share one parameter. For example, tel1 and tel2 give " AND
            // (B.tel1 LIKE @Tel OR B.tel2 LIKE @Tel) ". Name must not repeat within one parameter
            // list.
            return " AND (" + string.Join(" OR ", Array.ConvertAll(Columns, c => c + " LIKE " + Name)) + ") ";
        }

        /// <summary>
        /// 基础资料树形列表：没有查询条件时取 Parid（空为根 00000）下一级，有查询条件时在全部资料中查找；
        /// CountNub 为页码（从1起，每页50行），空为不分页
        /// </summary>
        private static DataTable BaseTreeList(string DBName, string Sql, string ParColumn, string Parid, string SearchWhere, List<SqlParameter> Parameters, string CountNub, string OrderBy)
        {
            // Any non-empty search clause switches to searching the whole tree, and Parid is then
            // ignored. ListLike returns "" for blank input, so the exact comparison with "" works.
            if (SearchWhere == "")
            {
                Sql += " AND " + ParColumn + "=@ParID ";
                Parameters.Add(TextParameter("@ParID", string.IsNullOrWhiteSpace(Parid) ? "00000" : Parid));
            }
            Dictionary<string, object> paging = new Dictionary<string, object>();
            paging.Add("isNeedPaging", !string.IsNullOrWhiteSpace(CountNub));
            // With no CountNub, paging is off and startIndex is just a placeholder 1. A
            // non-numeric CountNub makes int.Parse throw.
            paging.Add("startIndex", string.IsNullOrWhiteSpace(CountNub) ? 1 : int.Parse(CountNub));
            paging.Add("pageLength", 50);
            // Sql must already end inside a WHERE clause, because both the parent and the search
            // conditions start with AND. ORDER BY must come last.
            return SQLDBManger.getDbHelper(DBName).sql_table(Sql + SearchWhere + " ORDER BY " + OrderBy, paging, Parameters.ToArray());
        }

        /// <summary>
        /// 商品查询（编号、名称、拼音码、规格、型号）
        /// </summary>
        public virtual DataTable GetPtypeList(string DBName, string loginid, string Parid, string UserCode, string FullName, string PY, string Stand, string Type, string CountNub)
        {
            GetUserPower(DBName, loginid);
            List<SqlParameter> parameters = new List<SqlParameter>();
            string where = ListLike("@UserCode", UserCode, parameters, "P.UserCode") + ListLike("@FullName", FullName, parameters, "P.FullName")
                + ListLike("@PY", PY, parameters, "P.NamePy") + ListLike("@Stand", Stand, parameters, "P.Standard") + ListLike("@Type", Type, parameters, "P.Type");
            string sql = "SELECT P.TypeID,P.ParID,P.Leveal,P.Sonnum,P.UserCode,P.FullName,P.BarCode FROM PType P " + GetLimitSqlStr(PNum, "PNum", "P.TypeID", loginid)
                + " WHERE P.TypeID<>'00000' AND P.Deleted='0' AND P.Stop='0' ";
            return BaseTreeList(DBName, sql, "P.ParID", Parid, where, parameters, CountNub, "P.TypeID");
        }

        /// <summary>
        /// 仓库查询（编号、名称、拼音码），StypeID 为所属分支机构
        /// </summary>
        public virtual DataTable GetStockList(string DBName, string loginid, string parid, string Searchstr, string CountNub, string StypeID)
        {
            GetUserPower(DBName, loginid);
            List<SqlParameter> parameters = new List<SqlParameter>();
            string sql = "SELECT K.TypeID,K.ParID,K.Leveal,K.Sonnum,K.UserCode,K.FullName,K.BranchId StypeID,ISNULL(B.FullName,'') StypeName FROM Stock K LEFT JOIN Branch B ON B.BranchID=K.BranchId "
                + GetLimitSqlStr(KNum, "KNum", "K.TypeID", loginid) + " WHERE K.TypeID<>'00000' AND K.Deleted='0' ";
            // Added to the same parameter list before the search clause, so it applies in both the
            // browse and search modes.
            if (!string.IsNullOrWhiteSpace(StypeID))
            {
                sql += " AND K.BranchId=@StypeID ";
                parameters.Add(TextParameter("@StypeID", StypeID));
            }
            return BaseTreeList(DBName, sql, "K.ParID", parid, ListLike("@Search", Searchstr, parameters, "K.UserCode", "K.FullName", "K.NamePy"), parameters, CountNub, "K.TypeID");
        }

        /// <summary>
        /// 经手人（职员）查询
        /// </summary>
        public virtual DataTable GetEmployeeList(string DBName, string loginid, string parid, string SearchStr, string CountNub)
        {
            GetUserPower(DBName, loginid);
            List<SqlParameter> parameters = new List<SqlParameter>();
            string sql = "SELECT E.TypeID,E.ParID,E.Leveal,E.Sonnum,E.UserCode,E.FullName FROM Employee E " + GetLimitSqlStr(ENum, "ENum", "E.TypeID", loginid)
                + " WHERE E.TypeID<>'00000' AND E.Deleted='0' AND E.Stop='0' ";
            return BaseTreeList(DBName, sql, "E.ParID", parid, ListLike("@Search", SearchStr, parameters, "E.UserCode", "E.FullName", "E.NamePy"), parameters, CountNub, "E.TypeID");
        }

        /// <summary>
        /// 分支机构查询
        /// </summary>
        public virtual DataTable GetSTypeList(string DBName, string loginid, string parid, string SearchStr, string CountNub)
        {
            GetUserPower(DBName, loginid);
            List<SqlParameter> parameters = new List<SqlParameter>();
            string sql = "SELECT S.BranchID TypeID,S.ParID,S.Leveal,S.Sonnum,S.UserCode,S.FullName FROM Branch S " + GetLimitSqlStr(SNum, "SNum", "S.BranchID", loginid)
                + " WHERE S.BranchID<>'00000' AND S.Deleted='0' ";
            return BaseTreeList(DBName, sql, "S.ParID", parid, ListLike("@Search", SearchStr, parameters, "S.UserCode", "S.FullName", "S.NamePy"), parameters, CountNub, "S.BranchID");
        }

        /// <summary>
        /// 部门查询：Parid 下一级的全部部门（由调用处分页）
        /// </summary>
        public virtual DataTable GetDepartmentList(string DBName, string loginid, string Parid)
        {
            string sql = "SELECT D.TypeID,D.ParID,D.Leveal,D.Sonnum,D.UserCode,D.FullName FROM Department D WHERE D.TypeID<>'00000' AND D.Deleted='0' ";
            // No search and no page number, so this always returns one level unpaged.
            return BaseTreeList(DBName, sql, "D.ParID", Parid, "", new List<SqlParameter>(), "", "D.TypeID");
        }

        /// <summary>
        /// 单据类型列表（Belrator_BillName），单据类型、类别、类别名称为空时不限
        /// </summary>
        public virtual DataTable GetBillTypeList(string DBName, string loginid, string billtype, string type, string typename)
        {
            string sql = "SELECT BillHead billhead,BillName billname,BillType billtype,BillTypeID billtypeid,TypeName typename FROM Belrator_BillName WHERE 1=1 ";
            List<SqlParameter> parameters = new List<SqlParameter>();
            // Column names come only from this fixed array. Request values are trimmed and bound
            // as parameters.
            string[,] filters = { { "BillType", billtype }, { "Type", type }, { "TypeName", typename } };
            for (int i = 0; i < filters.GetLength(0); i++)
            {
                if (!string.IsNullOrWhiteSpace(filters[i, 1]))
                {
                    sql += " AND " + filters[i, 0] + "=@" + filters[i, 0];
                    parameters.Add(TextParameter("@" + filters[i, 0], filters[i, 1].Trim()));
                }
            }
            return SQLDBManger.getDbHelper(DBName).Query(sql + " ORDER BY SysID", parameters.ToArray()).Tables[0];
        }

        /// <summary>
        /// 根据微信号取绑定的用户（Belrator_UserWeChat）
        /// </summary>
        public virtual DataTable GetUserList(string DBName, string weichatid)
        {
            string sql = "SELECT SysID,WeChatID,LoginID,Mobile,Person,State,Comment FROM Belrator_UserWeChat WHERE WeChatID=@WeChatID";
            return SQLDBManger.getDbHelper(DBName).Query(sql, TextParameter("@WeChatID", weichatid)).Tables[0];
        }

        /// <summary>
        /// 用户列表，strWhere 为调用处拼好的条件（如 " 1=1 "）
        /// </summary>
        public virtual DataTable GetBelrator_User(string DBName, string strWhere)
        {
            return SQLDBManger.getDbHelper(DBName).Query("SELECT * FROM Belrator_User WHERE " + strWhere).Tables[0];
        }

        /// <summary>
        /// 用户的功能权限（Belrator_UserLimitMain，按权限组 Belrator_UserLimitModel/Team 归类）：
        /// LimitType 为权限键名，LimitValue 为主权限（1 有，0 无）
        /// </summary>
        private static DataTable UserLimitList(string DBName, string LoginID, string Where, List<SqlParameter> Parameters)
        {
            // The INNER JOIN drops limits that have no Belrator_UserLimitModel row. A missing team
            // gives an empty SortName rather than dropping the row.
            string sql = "SELECT m.SysID Num,m.LoginID TypeID_,d.TeamID Sort,ISNULL(t.TeamName,'') SortName,m.LimitID LimitType,m.LimitName,m.Main LimitValue,m.Comment"
                + " FROM Belrator_UserLimitMain m INNER JOIN Belrator_UserLimitModel d ON d.LimitID=m.LimitID LEFT JOIN Belrator_UserLimitTeam t ON t.TeamID=d.TeamID"
                + " WHERE m.LoginID=@LoginID " + Where + " ORDER BY d.TeamID,d.SortNum";
            Parameters.Add(TextParameter("@LoginID", LoginID));
            return SQLDBManger.getDbHelper(DBName).Query(sql, Parameters.ToArray()).Tables[0];
        }

        /// <summary>
        /// 用户勾选的全部功能，YZM 为用户的登录账号
        /// </summary>
        public virtual DataTable GetALLListWeChat(string DBName, string YZM)
        {
            return UserLimitList(DBName, YZM, "", new List<SqlParameter>());
        }

        /// <summary>
        /// 用户某一权限组（UserLimitType，如报表权限 0000100003）的功能
        /// </summary>
        public virtual DataTable GetListWeChat(string DBName, string UserLimitType, string YZM)
        {
            return UserLimitList(DBName, YZM, " AND d.TeamID=@TeamID", new List<SqlParameter>() { TextParameter("@TeamID", UserLimitType) });
        }

        /// <summary>
        /// 今日抄单汇总：各用户在日期范围内的手机单据，按销售（销售单、销售订单）、销售退货、收款单汇总数量与金额
        /// </summary>
        public virtual DataTable GetToDayReport(string DBName, string startDate, string enddate)
        {
            // Sale and SaleOrder collapse into one billtype, 'saleorsaleorder'. Only the first 10
            // characters of BillDate are compared, so the whole end day counts.
            string sql = "SELECT loginid,loginname,billtype,SUM(qty) qty,SUM(total) total FROM ("
                + " SELECT LoginID loginid,LoginName loginname,CASE WHEN BillType IN ('Sale','SaleOrder') THEN 'saleorsaleorder' ELSE BillType END billtype,DlySumQty qty,DlySumTotal total"
                + " FROM Belrator_BillIndex WHERE Deleted=0 AND BillType IN ('Sale','SaleOrder','SaleBack','CollectionBill')"
                + " AND substring(BillDate,1,10)>=@BeginDate AND substring(BillDate,1,10)<=@EndDate ) t GROUP BY loginid,loginname,billtype";
            return SQLDBManger.getDbHelper(DBName).Query(sql, TextParameter("@BeginDate", startDate), TextParameter("@EndDate", enddate)).Tables[0];
        }

        /// <summary>
        /// 在线获取权限：Limits 为逗号分隔的权限键名，为空时取该用户的全部权限
        /// </summary>
        public virtual DataTable GetUserLimits(string DBName, string LoginID, string Limits)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            string where = "";
            if (!string.IsNullOrWhiteSpace(Limits))
            {
                // The code reads [0] as the placeholder text for IN and [1] as the matching
                // parameter list.
                List<object> split = SQLDBManger.getDbHelper(DBName).ParameterSplit(Limits);
                where = " AND m.LimitID IN (" + split[0] + ")";
                parameters.AddRange((List<SqlParameter>)split[1]);
            }
            return UserLimitList(DBName, LoginID, where, parameters);
        }

        /// <summary>
        /// 往来单位查询（编号、名称、电话、拼音码）
        /// </summary>
        public virtual DataTable GetCustomerList(string DBName, string loginid, string parid, string usercode, string fullname, string tel, string py, string CountNub)
        {
            GetUserPower(DBName, loginid);
            List<SqlParameter> parameters = new List<SqlParameter>();
            string where = ListLike("@UserCode", usercode, parameters, "B.UserCode") + ListLike("@FullName", fullname, parameters, "B.FullName")
                + ListLike("@Tel", tel, parameters, "B.tel1", "B.tel2") + ListLike("@PY", py, parameters, "B.NamePy");
            string sql = "SELECT B.TypeID TypeID_,B.ParID,B.Leveal,B.Sonnum sonnum,B.UserCode,B.FullName,B.tel2 MoPhone,B.Address FROM BType B " + GetLimitSqlStr(BNum, "BNum", "B.TypeID", loginid)
                + " WHERE B.TypeID<>'00000' AND B.Deleted='0' AND B.Stop='0' ";
            return BaseTreeList(DBName, sql, "B.ParID", parid, where, parameters, CountNub, "B.TypeID");
        }
    }
}
