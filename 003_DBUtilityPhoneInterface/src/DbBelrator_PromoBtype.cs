/*
 * Builds and runs SQL Server SELECT queries, each against a database picked by name through
 * SQLDBManger.getDbHelper, and returns the helper's Query result. Most methods return only rows
 * changed after a caller-supplied cutoff. That cutoff goes into the SQL text as a quoted literal
 * escaped by SqlText, or as a number checked by NumericLiteral in the location query. The
 * system-data query adds two computed rows for some editions, and the user-limit methods return
 * module and price rights for one login.
 */
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Shared by the query classes below to put caller text inside single-quoted SQL literals.
    /// </summary>
    internal static class SqlText
    {
        //单引号转义，防止拼接时被注入
        internal static string Escape(string value)
        {
            // Doubling each single quote lets the value stay inside a '...' literal, so O'Neil
            // becomes O''Neil. A null input returns null, and C# concatenation adds nothing for
            // null, giving the empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }
    }

    /// <summary>
    /// Despite its name, strWhere is a cutoff value and not a WHERE clause. Each change query
    /// returns rows whose xiwamaxtime is greater than it, and the value is spliced in as a quoted
    /// literal (GetCYList passes it as a parameter).
    /// </summary>
    public class DbBelrator_PromoBtype
    {
        //特价促销作用往来单位 Belrator_PromoBtype
        public System.Data.DataSet GetCYList(string DbName, string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Only type '0' rows are returned, and the cutoff is bound as @xiwamaxtime rather than
            // spliced, so it needs no escaping.
            strSql.Append("select Nub,BillNumberID,BtypeID,type,xiwamaxtime from Belrator_PromoBtype WHERE type='0' and xiwamaxtime>@xiwamaxtime ");
            // A null cutoff is sent as an empty string.
            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString(), new System.Data.SqlClient.SqlParameter("@xiwamaxtime", (object)strWhere ?? ""));
        }

        //特价促销-用到的商品 Belrator_PromoEtype
        public System.Data.DataSet GetBelratorPromoEtypeCYList(string DbName, string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Like the customer query, this keeps only type '0' rows; the gift-product query below
            // has no type filter.
            strSql.Append("select nub,billnumberid,etypeid,xiwamaxtime from Belrator_PromoEtype  WHERE type='0' and xiwamaxtime>'" + SqlText.Escape(strWhere) + "' ");
            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        //特价促销赠送商品—Belrator_PromoPtype
        public System.Data.DataSet GetBelratorPromoPtypeCYList(string DbName, string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // With no type filter, rows of every type newer than the cutoff are returned.
            strSql.Append("select nub,billnumberid,price,unitid,unitname,comment,ptypeid,qty,xiwamaxtime from Belrator_PromoPtype  WHERE xiwamaxtime>'" + SqlText.Escape(strWhere) + "' ");
            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        //促销发布表
        public System.Data.DataSet GetBelratorPromoRuleCYList(string DbName, string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select Nub,BillNumberID,billcode,PromoName,PromoType,Loginid,CreateDate,StartDate,EndDate,PromoDays,PromoDayDetail,StartTime,EndTime,PromoPtypeQty,Commet,deleted,isstop,xiwamaxtime  from Belrator_PromoRule  WHERE xiwamaxtime>'" + SqlText.Escape(strWhere) + "' ");
            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        //促销发布明细表
        public System.Data.DataSet GetBelratorPromoRulelistCYList(string DbName, string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select Nub,BillNumberID,PromoPrice,BuyCoditionQty,GiftId,GiftUsercode,GiftFullname,GiftQty,Commet,unitname,unitid,xiwamaxtime  from Belrator_PromoRule_list   WHERE xiwamaxtime>'" + SqlText.Escape(strWhere) + "' ");
            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        //特价促销生效仓库—Belrator_PromoStock
        public System.Data.DataSet GetBelratorPromoStockCYList(string DbName, string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Stock rows are limited to type '0', as in the customer and product queries.
            strSql.Append(" select Nub,BillNumberID,KtypeID,xiwamaxtime  from Belrator_PromoStock WHERE type='0' and xiwamaxtime>'" + SqlText.Escape(strWhere) + "' ");
            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        //商品分类表
        public System.Data.DataSet GetBelratorPtypeClassCYList(string DbName, string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select nub,classname,classtype,comment,deleted,isstop,xiwamaxtime from  Belrator_PtypeClass   WHERE xiwamaxtime>'" + SqlText.Escape(strWhere) + "' ");
            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        //商品收藏夹
        public System.Data.DataSet GetPtypeCollectionCYList(string DbName, string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(" select nub,LoginId,Ptypeid_,Createdate,xiwamaxtime from Belrator_PtypeCollection   WHERE xiwamaxtime>'" + SqlText.Escape(strWhere) + "' ");
            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        //用户详细权限表
        public System.Data.DataSet GetBelratorUserRightCYList(string DbName, string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // This table's key column is read as Num, not Nub as in the other tables.
            strSql.Append("Select Num,LoginID,RightID,xiwamaxtime   From Belrator_UserRight   WHERE xiwamaxtime>'" + SqlText.Escape(strWhere) + "' ");
            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        //GIS Belrator_Latitude
        public System.Data.DataSet GetBelratorLatitudeCYList(string DbName, string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Unlike the others, this filter compares BType.xiwamaxnumber with a bare numeric
            // literal, so the cutoff goes through NumericLiteral instead of quoting. The BType
            // conditions sit in WHERE, so Latitude rows with no matching BType row are dropped:
            // their NULL columns fail the tests.
            strSql.Append(" select btypeid,Longitude,Latitude,xiwamaxtime from  Belrator_Latitude a  left join  BType b ON a.Btypeid=b.typeId WHERE TypeID<>'00000' and deleted='0' and b.xiwamaxnumber>" + NumericLiteral(strWhere));
            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        //数值条件只接受十进制数或0x十六进制数
        private static string NumericLiteral(string value)
        {
            // Null becomes empty and surrounding whitespace is removed. The trimmed text, not the
            // parsed number, is what gets spliced into the query.
            string text = value == null ? string.Empty : value.Trim();
            decimal number;
            // Invariant culture with only a sign and a decimal point allowed: "42" and "-12.5"
            // pass, while "1,000", "1e5" and an empty string do not.
            if (decimal.TryParse(text, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out number))
                return text;
            // The length test requires at least one digit after the prefix, so "0x" alone is
            // rejected.
            if (text.Length > 2 && text.StartsWith("0x", System.StringComparison.OrdinalIgnoreCase))
            {
                bool hex = true;
                for (int i = 2; i < text.Length; i++)
                {
                    char c = text[i];
                    // Every character after the prefix must be a hex digit in either case: "0x1aF"
                    // passes, while "0x1g" stops the loop with hex false.
                    if (!((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F')))
                    {
                        hex = false;
                        break;
                    }
                }
                if (hex)
                    return text;
            }
            // Text that is neither form, including null or blank input, throws before any SQL is
            // sent.
            throw new System.ArgumentException("strWhere");
        }
    }



    /// <summary>
    /// Reads system settings, adding two computed rows when the edition name contains FZNet.
    /// </summary>
    public class DBBelrator_Sysdata
    {
        public System.Data.DataSet GetCYList(string DbName, string strWhere, string editionName)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(" Select SysID,TypeClass,SysValues SysValue,ValueType, TypeName,FullName,TypeValues,Comment,xiwamaxtime  From Belrator_Sysdata    ");

            // String.Contains is case-sensitive, so "FZNetPlus" matches but "fznet" does not. A
            // null editionName throws here.
            if (editionName.Contains("FZNet"))
            {
                // Each added row must match the first SELECT column for column: nine values in the
                // same order. The ISNULL result lands in TypeValues and falls back to '否' when
                // BillFlowConfig has no matching row. UNION ALL keeps these rows even if they
                // duplicate a real Belrator_Sysdata row.
                strSql.Append(" UNION ALL \r\n" +
                              "                                        SELECT '1','A服务器隐藏配置','1','IfNot','OpenBuyNoticeBill','开启采购类通知单据',\r\n" +
                              "                                        ISNULL((SELECT CASE WHEN IfInclude=1 THEN '是' ELSE '否' END FROM dbo.BillFlowConfig\r\n" +
                              "                                        WHERE  Vchtype=134 AND Branchid='00001'),'否'),'',''\r\n" +
                              "                                        UNION ALL \r\n" +
                              "                                        SELECT '1','A服务器隐藏配置','1','IfNot','OpenSaleNoticeBill','开启销售类通知单据',\r\n" +
                              "                                        ISNULL((SELECT CASE WHEN IfInclude=1 THEN '是' ELSE '否' END FROM dbo.BillFlowConfig\r\n" +
                              "                                        WHERE  Vchtype=133 AND Branchid='00001'),'否'),'',''");
              
            }

            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }
    }

    /// <summary>
    /// Returns a login's module rights and its price rights.
    /// </summary>
    public class DbBelrator_UserLimit
    {
        //权限模块
        public System.Data.DataTable GetCYList(string DbName, string LoginID)
        {
            // The LoginID test sits in the ON clause, not in WHERE, so every row of
            // Belrator_UserLimitModel comes back. Modules the user has no entry for show every
            // flag as 0. Moving the test to WHERE would drop those modules.
            string sql = "SELECT  '"+ SqlText.Escape(LoginID) +"' LoginID,userModel.LimitID,userModel.LimitName,userModel.BillTag,\r\n                                            ISNULL(userMain.Main,0) Main,ISNULL(userMain.BillEdit,0) BillEdit, ISNULL(userMain.BillAccount,0) BillAccount,\r\n                                            ISNULL(userMain.BillRedAccount,0) BillRedAccount, ISNULL(userMain.BillQuery,0) BillQuery, ISNULL(userMain.BillCall,0) BillCall,\r\n                                            ISNULL(userMain.BillShare,0) BillShare,ISNULL(userMain.BillAudit,0) BillAudit, ISNULL(userMain.BillCheck,0) BillCheck,\r\n                                            ISNULL(userMain.BillPickCheck,0) BillPickCheck, userModel.Comment\r\n                                        FROM\r\n                                            Belrator_UserLimitModel userModel\r\n                                            LEFT JOIN Belrator_UserLimitMain userMain ON userModel.LimitID = userMain.LimitID AND LoginID = '"+ SqlText.Escape(LoginID) +"'";

            // Only the first table of the returned DataSet is passed back, so callers get a
            // DataTable.
            return SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
        }

        //价格权限
        public System.Data.DataSet GetPriceCYList(string DbName, string strWhere, string LoginID)
        {
            // The login is spliced in as an escaped literal, and rows for other logins are
            // excluded.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Price rights whose PriceType is absent from Belrator_PriceType are left out.
            strSql.Append("Select LoginId,xiwamaxtime,PriceType From  Belrator_UserPriceLimit where PriceType IN (SELECT PriceType FROM Belrator_PriceType) " +"and  LoginId='" + SqlText.Escape(LoginID)+ "'" );
            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }
    }
}
