/*
 * Reads rows from SQL Server tables in the database named by DbName, using the helper that
 * SQLDBManger.getDbHelper returns, and hands each result back as a DataSet. Each method builds one
 * SELECT string and runs it with Query, and the methods share no state, so they can be called in
 * any order. Some queries add a comparison on xiwamaxtime so that only rows whose xiwamaxtime is
 * greater than the given value come back. Every caller value placed inside the SQL text goes
 * through SqlText first, which doubles single quotes so the value stays inside its quoted literal.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    public class RalmevelBtype
    {
        #region  往来单位 权限

        //往来单位类型业务权限(Belrator_DealersSRight)，
        public DataSet Belrator_DealersSRightDealers(string DbName, string typeid)
        {
            string subCondition = "";//定义收索条件
            StringBuilder strtempSql = new StringBuilder();
            // The fixed "where 1=1" lets further " and ..." clauses be appended without checking
            // whether a WHERE is already present; here the appended condition text is empty.
            strtempSql.Append("select * FROM Belrator_DealersSRight where 1=1 " + subCondition + "");
            return SQLDBManger.getDbHelper(DbName).Query(strtempSql.ToString());
        }

        //往来单位类型基本信息(Belrator_DealersARight)，
        public DataSet BelratorDealersARightDealers(string DbName, string typeid)
        {
            string subCondition = "";//定义收索条件
            StringBuilder strtempSql = new StringBuilder();
            // DISTINCT drops rows that repeat the same Etypeid, RightID, RState and xiwamaxtime,
            // so each right appears once per combination.
            strtempSql.Append("select distinct Etypeid,RightID,RState,xiwamaxtime FROM Belrator_DealersARight where 1=1 " + subCondition + "");
            return SQLDBManger.getDbHelper(DbName).Query(strtempSql.ToString());
        }
        #endregion

        #region  往来单位  权限
        //往来单位出入库权限（Belrator_DealersPRight），
        public DataSet BelratorDealersPRightGetCYList(string DbName, string typeid)
        {
            string subCondition = "";//定义收索条件
            StringBuilder strtempSql = new StringBuilder();
            strtempSql.Append("select distinct Etypeid,RightID,RState,xiwamaxtime FROM Belrator_DealersPRight where 1=1 " + subCondition + "");
            return SQLDBManger.getDbHelper(DbName).Query(strtempSql.ToString());
        }
        #endregion

        #region  往来单位基础资料


        //往来单位基础资料(Belrator_DealersSysdata)，
        public DataSet GetBelrator_DealersSysdataListDealers(string DbName, string strWhere)
        {
            StringBuilder strBelrator = new StringBuilder();
            // SysValues is renamed SysValue in the result, so readers of this DataSet must use the
            // name SysValue.
            strBelrator.Append(" Select SysID,TypeClass,SysValues SysValue,ValueType, TypeName,FullName,TypeValues,Comment,xiwamaxtime  From Belrator_DealersSysdata    ");
            return SQLDBManger.getDbHelper(DbName).Query(strBelrator.ToString());
        }
        #endregion

        #region  往来单位权限控制
        //往来单位权限控制表(Belrator_DealersUserlimit)，
        public DataSet BelratorDealersUserlimitGetCYList(string DbName, string strWhere)
        {
            StringBuilder WSetWtr = new StringBuilder();
            // strWhere is used as the lower bound for xiwamaxtime, and its quotes are doubled
            // first. For example, a'b becomes a''b and stays one literal.
            WSetWtr.Append("Select * From  Belrator_DealersUserlimit where  xiwamaxtime>'" + SqlText(strWhere) + "'");
            return SQLDBManger.getDbHelper(DbName).Query(WSetWtr.ToString());
        }
        #endregion

        #region  往来单位系统配置信息

        //往来单位系统配置信息(Belrator_Sysdata)，
        public DataSet GetBelratorSysdataCYList(string DbName, string strWhere)
        {

            StringBuilder strBelrator = new StringBuilder();
            // Uses the same column list and the SysValue alias as the Belrator_DealersSysdata
            // query, so both results have the same shape.
            strBelrator.Append(" Select SysID,TypeClass,SysValues SysValue,ValueType, TypeName,FullName,TypeValues,Comment,xiwamaxtime  From Belrator_Sysdata    ");

            return SQLDBManger.getDbHelper(DbName).Query(strBelrator.ToString());
        }

        #endregion

        #region   往来单位其他信息（客户类别表Belrator_BtypeLode和往来单位客户类别权限表 Belrator_BtypeCusLode ）

        //往来单位客户登录用户信息()，
        public DataSet GetBelratorUserCYList(string DbName, string strWhere)
        {
            StringBuilder WUnits = new StringBuilder();
            // Only rows with Deleted=0 and a SysType other than '8' are returned, and SysType
            // comes back under the name SysID.
            WUnits.Append(" Select num,STypeID_,LoginID,LoginName,TypeID_,PassWord,SysType as SysID,IsStop,LoginSet,Deleted,xiwamaxtime,RetailEffaceDigit,RetailEffaceType    From Belrator_User Where  Deleted=0 AND    SysType<>'8' ");
            return SQLDBManger.getDbHelper(DbName).Query(WUnits.ToString());
        }

        //坐标定位()，
        public DataSet GetBelratorUnitsCYList(string DbName, string strWhere)
        {
            StringBuilder WUnits = new StringBuilder();
            // Column names are written in upper case here, and the rows are limited to those with
            // xiwamaxtime greater than strWhere.
            WUnits.Append(" Select  NUM,UNITID_,USERCODE,FULLNAME,COMMENT,XIWAMAXTIME FROM Belrator_Units WHERE   xiwamaxtime>'" + SqlText(strWhere) + "'  ");
            return SQLDBManger.getDbHelper(DbName).Query(WUnits.ToString());
        }
        //往来单位客户类别表Belrator_BtypeLode，
        public DataSet GetAllCYLodeList(string DbName, string xiwamaxtime)
        {
            string ret = "";
            // A blank or whitespace-only xiwamaxtime adds no filter, so every row is read. A null
            // value throws on Trim before any query runs.
            if (xiwamaxtime.Trim() != "")
            {
                ret = " and xiwamaxtime>'" + SqlText(xiwamaxtime) + "' ";
            }
            string wltbtype = @" select Num,UserCode,FullName,Comment,ETypeId,Date,xiwamaxtime from belrator_btypelode where 1=1 " + ret;
            return SQLDBManger.getDbHelper(DbName).Query(wltbtype.ToString());
        }

        //往来单位客户类别权限表（Belrator_BtypeCusLode ）
        public DataSet GetAllCYCusLodeList(string DbName, string xiwamaxtime)
        {
            string ret = "";
            // Same rule as the customer category query: blank means all rows, a value means only
            // rows with a greater xiwamaxtime, and null throws on Trim.
            if (xiwamaxtime.Trim() != "")
            {
                ret = " and xiwamaxtime>'" + SqlText(xiwamaxtime) + "' ";
            }
            string wltbtype = @" select Num,Btypeid,Lodeid,MonSignNum,loginid, xiwamaxtime,Deleted from Belrator_BtypeCusLode where 1=1 " + ret;
            return SQLDBManger.getDbHelper(DbName).Query(wltbtype.ToString());
        }
        #endregion

        #region    往来单位权限控制

        //往来单位权限控制
        public DataSet GetwltbrightCYList(string DbName, string loginID)
        {
            StringBuilder strBelrator = new StringBuilder();
            // The login ID is compared against the Etypeid column, so only rights stored for that
            // ID are returned.
            strBelrator.Append("select distinct Etypeid,RightID,RState,xiwamaxtime  FROM Belrator_BRight  where Etypeid='" + SqlText(loginID) + "' ");
            return SQLDBManger.getDbHelper(DbName).Query(strBelrator.ToString());
        }

        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Same quote doubling as in UpdateRalmevelDatabase.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
