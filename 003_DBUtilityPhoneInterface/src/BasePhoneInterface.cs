/*
 * Builds the shared base of the phone interface classes. It loads six per-login permission flags
 * from the Belrator_?Right tables and turns those flags, and comma-separated ID or value lists,
 * into SQL fragments: joins, AND/IN/LIKE conditions and IN parameter lists. It also holds a
 * reversible password cipher and a long set of virtual data methods, each of which throws
 * NotSupportedException unless a derived class overrides it. GetUserPower must run before the
 * GetLimitSqlStr overloads that read the flags from the instance, because an unset field is null
 * rather than "1" and so produces the restricted form. Every fragment builder returns an empty
 * string when nothing applies, so callers can append its result to a FROM or WHERE clause without
 * checking.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DBUtility.DBManager;
using Model;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 手机接口基类：每个版本（FZNetII66、FZSIIV30……）都从这里派生，由 PhoneInterfaceManger 按版本名创建。
    /// A member that an edition overrides throws NotSupportedException here: the edition at hand lacks it.
    /// </summary>
    public partial class BasePhoneInterface
    {
        /// <summary>
        /// 权限标记：商品、往来单位、仓库、科目、机构、职员。"1" 表示不受限，其它值按 Belrator_?Right 中该登录人的行限制。
        /// </summary>
        public string PNum, BNum, KNum, ANum, SNum, ENum;

        /// <summary>
        /// 取登录人的权限标记，写入本实例的六个字段
        /// </summary>
        public void GetUserPower(string DbName, string LoginID)
        {
            // Passes this instance's own fields by ref, so the six-argument overload writes
            // straight into them. After this call, the GetLimitSqlStr overloads that look a flag
            // up by name see the current values.
            GetUserPower(DbName, LoginID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
        }

        /// <summary>
        /// 取登录人的权限标记：某权限表里没有该登录人的行即为 "1"（不受限），否则为 "0"
        /// </summary>
        public void GetUserPower(string DbName, string LoginID, ref string PNum, ref string BNum, ref string KNum, ref string ANum, ref string SNum, ref string ENum)
        {
            // Builds one SELECT with six scalar subqueries, each counting the login's rows in one
            // right table and aliased with that table's flag name. One round trip therefore
            // returns a single row with columns PNum, BNum, KNum, ANum, SNum and ENum. The order
            // of columns follows the dictionary's enumeration, but the values are read back by
            // name, so the order does not matter.
            string sql = "SELECT " + string.Join(",", RightTables.Select(t => "(SELECT COUNT(1) FROM " + t.Value + " WHERE Etypeid=@LoginID) AS " + t.Key));
            // A SELECT without FROM always yields exactly one row, so Tables[0].Rows[0] exists
            // even when every count is zero. A null LoginID is sent as an empty string rather than
            // DBNull, so the comparison is still made against a value.
            DataRow row = SQLDBManger.getDbHelper(DbName).Query(sql, new SqlParameter("@LoginID", LoginID ?? "")).Tables[0].Rows[0];
            // A count of zero means no restriction. For example, a login with 3 rows in
            // Belrator_PRight and none in the other tables ends with PNum "0" (goods limited to
            // those RightIDs) and all other flags "1".
            PNum = Convert.ToInt32(row["PNum"]) == 0 ? "1" : "0";
            BNum = Convert.ToInt32(row["BNum"]) == 0 ? "1" : "0";
            KNum = Convert.ToInt32(row["KNum"]) == 0 ? "1" : "0";
            ANum = Convert.ToInt32(row["ANum"]) == 0 ? "1" : "0";
            SNum = Convert.ToInt32(row["SNum"]) == 0 ? "1" : "0";
            ENum = Convert.ToInt32(row["ENum"]) == 0 ? "1" : "0";
        }

        /// <summary>
        /// 权限标记名 → 权限表
        /// </summary>
        static readonly Dictionary<string, string> RightTables = new Dictionary<string, string>
        {
            { "PNum", "Belrator_PRight" }, { "BNum", "Belrator_BRight" }, { "KNum", "Belrator_KRight" },
            { "ANum", "Belrator_ARight" }, { "SNum", "Belrator_SRight" }, { "ENum", "Belrator_ERight" }
        };

        /// <summary>
        /// 权限连接：受限时返回 INNER JOIN 到该登录人的权限行（放在 FROM/JOIN 之后），不受限（"1"）时返回空串
        /// </summary>
        public string GetLimitSqlStr(string NumValue, string NumName, string Column, string LoginID)
        {
            // Only the exact string "1" skips the restriction; null or any other value produces
            // the join. This overload takes the flag value as an argument, and its argument order
            // (value, name, column, login) differs from the overloads below (column, name, login).
            if (NumValue == "1")
            {
                return "";
            }
            // Derives the alias from the flag name, e.g. "Limit_BNum", so joins for different
            // flags in one query do not clash. Using the same flag twice in one FROM clause would
            // repeat the alias.
            string alias = "Limit_" + NumName;
            // DISTINCT keeps repeated RightID rows for a login from multiplying result rows
            // through the inner join. Example: flag "KNum" on column "k.KTypeID" gives " INNER
            // JOIN (SELECT DISTINCT RightID FROM Belrator_KRight WHERE Etypeid='…') Limit_KNum ON
            // Limit_KNum.RightID=k.KTypeID ". NumName must be a key of RightTables, otherwise the
            // indexer throws KeyNotFoundException.
            return " INNER JOIN (SELECT DISTINCT RightID FROM " + RightTables[NumName] + " WHERE Etypeid='" + SqlText.Escape(LoginID) + "') " + alias + " ON " + alias + ".RightID=" + Column + " ";
        }

        /// <summary>
        /// 权限条件：按 NumName 所指字段，受限时返回 " AND 列 IN (该登录人的权限ID)"，不受限时返回空串
        /// </summary>
        public string GetLimitSqlStr(string Column, string NumName, string LoginID)
        {
            // Passes an empty array, so the four-argument overload adds no OR branch for
            // always-allowed IDs.
            return GetLimitSqlStr(Column, NumName, LoginID, new string[0]);
        }

        /// <summary>
        /// 权限条件，另加总是允许的ID（如 "99999"）
        /// </summary>
        public string GetLimitSqlStr(string Column, string NumName, string LoginID, string[] AllowIDs)
        {
            // Reads, by reflection, the public instance field whose name is NumName. NumName must
            // therefore be exactly one of PNum, BNum, KNum, ANum, SNum or ENum; any other name
            // makes GetField return null and the GetValue call throw NullReferenceException. The
            // value comes from this instance, so GetUserPower must have filled it first.
            string numValue = (string)GetType().GetField(NumName).GetValue(this);
            if (numValue == "1")
            {
                return "";
            }
            // Uses an IN subquery rather than a join, so duplicate RightID rows cannot multiply
            // the outer rows and no DISTINCT is needed. LoginID is passed through SqlText.Escape
            // before it is quoted.
            string rights = Column + " IN (SELECT RightID FROM " + RightTables[NumName] + " WHERE Etypeid='" + SqlText.Escape(LoginID) + "')";
            if (AllowIDs.Length > 0)
            {
                // Example: AllowIDs {"99999"} on column "b.BTypeID" gives "(b.BTypeID IN (SELECT
                // RightID …) OR b.BTypeID IN ('99999'))". The outer parentheses keep the OR inside
                // the leading AND, so the other conditions of the query still apply. A null
                // AllowIDs throws at .Length.
                rights = "(" + rights + " OR " + Column + " IN (" + string.Join(",", AllowIDs.Select(id => "'" + SqlText.Escape(id) + "'")) + "))";
            }
            // The leading and trailing spaces let the fragment be concatenated directly after any
            // WHERE condition.
            return " AND " + rights + " ";
        }

        /// <summary>
        /// 逗号分隔的树形ID → " AND (列 LIKE 'id%' OR …)"；没有ID时返回空串
        /// </summary>
        public string StrConverToWhereLikes(string Column, string IDs)
        {
            // Defaults the connective to AND, so the result can follow an existing WHERE
            // condition.
            return StrConverToWhereLikes("AND", Column, IDs);
        }

        /// <summary>
        /// 逗号分隔的树形ID → " 连接词 (列 LIKE 'id%' OR …)"，连接词可为 ""、"AND"、"OR"
        /// </summary>
        public string StrConverToWhereLikes(string AndOr, string Column, string IDs)
        {
            // A null IDs becomes "", whose Split yields one empty element that the array overload
            // drops, so the result is "".
            return StrConverToWhereLikes(AndOr, Column, (IDs ?? "").Split(','));
        }

        public string StrConverToWhereLikes(string AndOr, string Column, string[] IDs)
        {
            // Drops blank entries, then trims and escapes each remaining ID. The trailing % makes
            // each LIKE match every value that begins with that ID. Example: Column "p.typeid" and
            // IDs "00001, 00002,," give " AND (p.typeid LIKE '00001%' OR p.typeid LIKE '00002%')
            // ". A null array throws ArgumentNullException from Where.
            string[] likes = IDs.Where(id => !string.IsNullOrWhiteSpace(id)).Select(id => Column + " LIKE '" + SqlText.Escape(id.Trim()) + "%'").ToArray();
            // The parentheses group the OR list, so AndOr applies to the whole list. With AndOr ""
            // the fragment starts with spaces and a parenthesis, for use as the first condition
            // after WHERE.
            return likes.Length == 0 ? "" : " " + AndOr + " (" + string.Join(" OR ", likes) + ") ";
        }

        /// <summary>
        /// 逗号分隔的值 → " AND 列 IN ('a','b')"；没有值时返回空串
        /// </summary>
        public string StrConverToWhereIN(string Column, string Values)
        {
            // Same steps as the LIKE builder: split, drop blanks, trim, escape and single-quote.
            // Example: "A, B," gives " AND col IN ('A','B') ". When every entry is blank it
            // returns "" instead of "IN ()", which SQL Server would reject.
            string[] items = (Values ?? "").Split(',').Where(v => !string.IsNullOrWhiteSpace(v)).Select(v => "'" + SqlText.Escape(v.Trim()) + "'").ToArray();
            return items.Length == 0 ? "" : " AND " + Column + " IN (" + string.Join(",", items) + ") ";
        }

        /// <summary>
        /// 逗号分隔的值 → IN 列表的参数占位 "@名0,@名1…"，参数加入 Parameters（每项去掉空格和两端的单引号）
        /// </summary>
        public static string InParameters(string Name, string Values, List<SqlParameter> Parameters)
        {
            // Unlike the builders above, blank entries are kept: "a,,b" gives three parameters,
            // the middle one bound to "", and a null Values gives one "" parameter. Trim('\'')
            // removes surrounding quotes, so "'01'" binds as 01 rather than '01'.
            string[] items = (Values ?? "").Split(',').Select(v => v.Trim().Trim('\'')).ToArray();
            // Parameter names are Name plus the item index. For example, Name "@k" with Values
            // "01,02" adds @k0="01" and @k1="02" and returns "@k0,@k1". The index restarts at 0 on
            // every call, so two calls sharing one Parameters list need different Names to avoid
            // duplicate parameter names.
            Parameters.AddRange(items.Select((v, i) => TextParameter(Name + i, v)));
            return string.Join(",", items.Select((v, i) => Name + i));
        }

        /// <summary>
        /// 文本参数（null 作 ""）
        /// </summary>
        protected static SqlParameter TextParameter(string Name, string Value)
        {
            // A null value becomes "" rather than DBNull, so the parameter is always sent as a
            // non-null NVarChar.
            return new SqlParameter(Name, SqlDbType.NVarChar) { Value = (object)Value ?? "" };
        }

        /// <summary>
        /// 密码加密算法
        /// </summary>
        /// <param name="str">明文</param>
        /// <param name="encodeType">-1：已加密的字符串解密，1：明文加密</param>
        /// <returns>返回加密或解密后的字符串</returns>
        public static string SysPassWord(string str, int encodeType)
        {
            // The key is the two parts joined together. Each character of the text is shifted by
            // the key character at the same position, and the key repeats every ilen characters.
            string strA = "YOUR_KEY_PART_A";
            string strB = "YOUR_KEY_PART_B";
            string strK = strA + strB;
            int ilen = strK.Length;
            string backstr = "";
            // Null or empty input returns "" in both directions, so an empty password encrypts to
            // "", not "||".
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }

            if (encodeType == -1)
            {
                // Decoding drops the first and last characters, which encoding adds as "|"
                // delimiters; their presence is not checked. Input of length 2 decodes to "", and
                // input of length 1 makes Substring throw ArgumentOutOfRangeException.
                string enpwd = str.Substring(1, str.Length - 2);
                for (int i = 0; i < enpwd.Length; i++)
                {
                    char aa = enpwd[i];
                    // The key index starts at 0 on the text inside the delimiters, matching
                    // encoding, which indexes the plain text from 0.
                    char bb = strK[i % ilen];
                    // Subtracts the key character and adds 128 when the result is negative, which
                    // undoes the wrap used in encoding. Example: encoded code 59 with a key
                    // character of code 65 gives -6, then 122 ('z').
                    int tm = aa - bb;
                    if (tm < 0)
                    {
                        backstr = backstr + ((char)(tm + 128)).ToString();
                    }
                    else
                    {
                        backstr = backstr + ((char)(tm)).ToString();
                    }
                }
            }
            else
            {
                for (int i = 0; i < str.Length; i++)
                {
                    char aa = str[i];
                    char bb = strK[i % ilen];
                    // Adds the key character and subtracts 128 when the sum passes 127, so 7-bit
                    // text and key stay within 0–127. Example: 'z' (122) with a key character of
                    // code 65 gives 187, then 59 (';').
                    int tm = aa + bb;
                    if (tm > 127)
                    {
                        backstr = backstr + ((char)(tm - 128)).ToString();
                    }
                    else
                    {
                        backstr = backstr + ((char)(tm)).ToString();
                    }
                }
                // Wraps the result in "|" delimiters, which the decoding branch strips before
                // shifting back.
                backstr = "|" + backstr + "|";
            }

            return backstr;
        }

        /// <summary>
        /// Several of these members take permission flags (PNum, BNum, ENum, KNum, ANum) as
        /// arguments instead of reading the instance fields. Several also return a second table or
        /// totals through ref parameters (dtTotal, SumDt, dtSum, sumQty, SumTotal, sumtotal)
        /// alongside the main result.
        /// </summary>
        public virtual string AddBtype(string DbName, string editionname, string Parid, string UserCode, string FullName, string TelAndAddress, string LinkMan1, string LinkMobile1, string LinkTel1, string LinkComment1, string pricetype, string ETypeID, string UpdateReason, string Image1, string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string loginid, string GatherBTypeID, string NamePY, string STypeID) { throw new NotSupportedException(); }
        public virtual bool AuditCheckData(SubmitBillAudit json, string BillType) { throw new NotSupportedException(); }
        public virtual bool Belrator_PriceType_BasicInfoData_FillSqlite(string DbName, string connectstr, string typeid, string EditionName) { throw new NotSupportedException(); }
        public virtual string BillAuditingDeal(SubmitBillAudit json) { throw new NotSupportedException(); }
        public virtual bool CheckPriceSort(string dbName, string priceTypes) { throw new NotSupportedException(); }
        public virtual DataTable CheckVipBalance(string dbName, string vchCode, string billType) { throw new NotSupportedException(); }
        public virtual DataTable GetATypeTotalDetailList(string DbName, string BeginDate, string EndDate, string STypeID_, string ATypeID_, string UserID, ref DataTable dtTotal) { throw new NotSupportedException(); }
        public virtual DataTable GetATypeTotalReport(string DbName, string SortID, string STypeID_, string ATypeID_, string ANum, string UserID) { throw new NotSupportedException(); }
        public virtual DataTable GetApprovedBillList(GetApprovedBillList json) { throw new NotSupportedException(); }
        public virtual DataTable GetAuditBillQty(GetAuditBillQty json) { throw new NotSupportedException(); }
        public virtual DataTable GetBTypeAPARTotal(ReqJsonGetBTypeAPARTotal json) { throw new NotSupportedException(); }
        public virtual DataTable GetBTypeAPTotalLinerReport(Model.JsonClass.GetBTypeAPTotalReportRootObject json, int len) { throw new NotSupportedException(); }
        public virtual DataTable GetBTypeAPTotalReport(Model.JsonClass.GetBTypeAPTotalReportRootObject json, int len) { throw new NotSupportedException(); }
        public virtual System.Data.DataTable GetBTypeARAPTotalDetailList(BTypeARAPTotalDetailList json) { throw new NotSupportedException(); }
        public virtual DataTable GetBTypeCYList(string DbName, string strWhere) { throw new NotSupportedException(); }
        public virtual DataTable GetBTypeDetailInfo(string dbName, string bTypeID, string loginID) { throw new NotSupportedException(); }
        public virtual DataTable GetBTypeSaleReport(Model.JsonClass.GetPTypeSaleReportRootObject back, int lv) { throw new NotSupportedException(); }
        public virtual DataTable GetBTypeSaleReportLine(Model.JsonClass.GetPTypeSaleReportRootObject back, int lv) { throw new NotSupportedException(); }
        public virtual string GetBeforeTotal(string type, string BTypeID_, string starttime, string STypeID_, string DbName) { throw new NotSupportedException(); }
        public virtual DataTable GetBelratorLatitudeCYList(string DbName, string strWhere) { throw new NotSupportedException(); }
        public virtual string GetBillAndits(GetBillAndits json) { throw new NotSupportedException(); }
        public virtual DataSet GetBillAuditHistory(GetBillAuditHistory json) { throw new NotSupportedException(); }
        public virtual string GetBillAuditReason(GetBillAuditReason json) { throw new NotSupportedException(); }
        public virtual DataTable GetBillBeforeTotal(string billTypeID, string billNumberID, string dbName, string IsBusiness) { throw new NotSupportedException(); }
        public virtual DataTable GetBillHeadPayInfo(string billtype, string IsBusiness, string billID, string dbName) { throw new NotSupportedException(); }
        public virtual DataTable GetBillJointSearchOfBillList(ReqJsonGetBillJointSearchOfBillList json) { throw new NotSupportedException(); }
        public virtual DataTable GetBillReportOfBillBody(ReqJsonGetBillReportOfBillBody json) { throw new NotSupportedException(); }
        public virtual DataTable GetBillReportOfBillHead(ReqJsonGetBillReportOfBillHead json) { throw new NotSupportedException(); }
        public virtual DataTable GetBillReportOfBillList(ReqJsonGetBillReportOfBillList json) { throw new NotSupportedException(); }
        public virtual DataSet GetBranchInteriorDetailReport(ReqJsonGetBranchInteriorDetailReport json) { throw new NotSupportedException(); }
        public virtual DataSet GetBranchInteriorReport(ReqJsonGetBranchInteriorReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetBranchPriceTrack(ReqJsonGetBranchPriceTrack json) { throw new NotSupportedException(); }
        public virtual System.Data.DataTable GetBusinessBillListReport(string DbName, string SortID, string UsedType, string IsBusiness, string BillTypeID, string BillNumberID) { throw new NotSupportedException(); }
        public virtual System.Data.DataTable GetBusinessBillReport(string DbName, string SortID, string IsBusiness, string BillTypeID, string BillNumberID) { throw new NotSupportedException(); }
        public virtual DataTable GetBusinessInReport(string DbName, string SortID, string STypeID_, string IsBusiness, string BTypeID_, string ETypeID_, string ETypeID2_, string KTypeID_, string DTypeID_, string BillCode, string BillType, string Comment, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string ZT, string DJTQ, string UserID, string PTypeID_) { throw new NotSupportedException(); }
        public virtual DataTable GetCYListDealers(string DbName, string strWhere) { throw new NotSupportedException(); }
        public virtual DataTable GetCheckBillDetail(Model.JsonClass.GetCheckBillDetail json) { throw new NotSupportedException(); }
        public virtual DataTable GetCheckBillList(Model.JsonClass.GetCheckBillList json) { throw new NotSupportedException(); }
        public virtual DataTable GetColorCYList(string DbName, string strWhere) { throw new NotSupportedException(); }
        public virtual DataTable GetCostATypeReport(GetCostATypeReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetCostBranchReport(GetCostBranchReport json, ref DataTable dtSum) { throw new NotSupportedException(); }
        public virtual DataSet GetETypeBusinessReportByFZNet(ReqJsonGetETypeBusinessReportByFZNet json) { throw new NotSupportedException(); }
        public virtual DataTable GetFZFZGetBillCourse(string DbName, string BeginDate, string EndDate, string State, string EtypeID_, string BillCode, string KtypeID_, string KtypeID2_, string PtypeID_, string SaveBeginDate, string SaveEnddate, string LoginID, string StypeID_) { throw new NotSupportedException(); }
        public virtual DataTable GetFZFZGetBillCourseDetail(string DbName, string Vchcode) { throw new NotSupportedException(); }
        public virtual DataTable GetFZSaleDetailReport(Model.JsonClass.GetSaleDetailReportRootObject back, string PNum, string BNum, string ENum) { throw new NotSupportedException(); }
        public virtual DataTable GetFZSaleDetaillxReport(string DbName, string SortID, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum) { throw new NotSupportedException(); }
        public virtual DataTable GetFZStockAreaReportList(GetFZStockAreaReportObject json, int len, ref DataTable kdt, ref DataTable dts) { throw new NotSupportedException(); }
        public virtual DataTable GetGetBillCodeFromGrasp(string DbName, string LoginID, string nWork, string BillType, string oldBillCode, string BillDate) { throw new NotSupportedException(); }
        public virtual bool GetIfAudit(string DbName, string ETypeID_) { throw new NotSupportedException(); }
        public virtual DataTable GetKTypeSaleReport(Model.JsonClass.GetPTypeSaleReportRootObject back, int j) { throw new NotSupportedException(); }
        public virtual DataTable GetLinearList(GetStockReportRootObject json) { throw new NotSupportedException(); }
        public virtual DataSet GetListBySignType(string DbName, string strWhere, string SignType) { throw new NotSupportedException(); }
        public virtual DataTable GetListFZ(string DbName, string editionname, string stypeid, string StartTime, string EndTime, string type, string LoginID, ref DataTable atypeDt, ref DataTable dts) { throw new NotSupportedException(); }
        public virtual DataTable GetPTypeBarCodeCYList(string DbName, string strWhere) { throw new NotSupportedException(); }
        public virtual DataTable GetPTypeCYList(string DbName, string strWhere) { throw new NotSupportedException(); }
        public virtual object GetPTypeSaleBillDetailReport(ReqJsonGetPTypeSaleBillDetailReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetPTypeSaleReport(GetPTypeSaleReportRootObject back,int j) { throw new NotSupportedException(); }
        public virtual DataTable GetPTypeSaleReportByLine(Model.JsonClass.GetPTypeSaleReportRootObject back, int j) { throw new NotSupportedException(); }
        public virtual DataSet GetPTypeStockAreaDetailReport(ReqJsonGetPTypeStockAreaDetailReport json) { throw new NotSupportedException(); }
        public virtual System.Data.DataTable GetPTypeStockQty(GetPTypeStockQty json) { throw new NotSupportedException(); }
        public virtual System.Data.DataTable GetPTypeStockQtyDetail(GetPTypeStockQtyDetail json) { throw new NotSupportedException(); }
        public virtual DataTable GetPTypeUnitCYList(string DbName, string strWhere) { throw new NotSupportedException(); }
        public virtual DataTable GetPayableListfz(string DbName, string STypeID_, string starttime, string endtime, string BTypeID_, ref DataTable dtTotal) { throw new NotSupportedException(); }
        public virtual DataTable GetPriceTrackOnLine(string DbName, string PTypeID, string BTypeID, string STYPEID) { throw new NotSupportedException(); }
        public virtual DataTable GetProcurementDetailStat(GetProcurementDetailObject json, ref string SumQty, ref string SumTotal) { throw new NotSupportedException(); }
        public virtual DataTable GetProcurementGoodsStat(GetProcurementGoodsStatObject json, ref string SumQty, ref string SumTotal) { throw new NotSupportedException(); }
        public virtual DataTable GetProcurementSupplierStat(string DbName, string STypeID_, string BeginDate, string EndDate, string KTypeID_ , string PTypeID_, string ETypeID, string BTypeID_, string DTypeID_, int j, string UserId) { throw new NotSupportedException(); }
        public virtual DataTable GetPtypePrice(string dbName, string pTypeID, string loginID) { throw new NotSupportedException(); }
        public virtual DataTable GetPtypeStock(string DbName, string pTypeID, string loginID, string CountNub, ref string sumQty) { throw new NotSupportedException(); }
        public virtual DataTable GetReceivableListfz(string DbName, string STypeID_, string starttime, string endtime, string BTypeID_, ref DataTable dtTotal) { throw new NotSupportedException(); }
        public virtual DataTable GetSIZECYList(string DbName, string strWhere) { throw new NotSupportedException(); }
        public virtual DataSet GetSTypeBuyPTypeDetailReport(ReqJsonGetSTypeBuyPTypeDetailReport json) { throw new NotSupportedException(); }
        public virtual DataSet GetSTypeBuyPTypeReport(ReqJsonGetSTypeBuyPTypeReport json) { throw new NotSupportedException(); }
        public virtual DataSet GetSTypeBuyReport(ReqJsonGetSTypeBuyReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetSaleDetailReport(string DbName, string SortID, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum, int NotZreo, string DTypeID) { throw new NotSupportedException(); }
        public virtual DataTable GetSaleDetaillxReport(string DbName, string SortID, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum) { throw new NotSupportedException(); }
        public virtual DataTable GetSaleOrderPTypeDetailReport(string DbName, string LoginID, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string STypeID_, string KTypeID_, string BTypeID_, string ETypeID_, string PTypeID_, int CountNub, int NotZreo, int j, ref DataTable SumDt) { throw new NotSupportedException(); }
        public virtual DataTable GetSaleOrderPTypeSumReport(Model.JsonClass.GetSaleOrderPTypeReportObject back, int j, ref DataTable SumDt) { throw new NotSupportedException(); }
        public virtual DataTable GetSizeGroupCYList(string DbName, string strWhere) { throw new NotSupportedException(); }
        public virtual DataTable GetSizeGroupRelationCYList(string DbName, string xiwamaxnumber) { throw new NotSupportedException(); }
        public virtual DataSet GetStatsBoardOfARAPTotalReport(ReqJsonGetStatsBoardOfARAPTotalReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetStatsBoardOfBuyReport(ReqJsonGetStatsBoardOfBuySaleReport json) { throw new NotSupportedException(); }
        public virtual DataSet GetStatsBoardOfBuySaleTrendReport(ReqJsonGetCollectionReport json) { throw new NotSupportedException(); }
        /// <summary>
        /// Overloads the DataSet method above on the request type; this one returns a DataTable and
        /// hands its sum back through sumtotal.
        /// </summary>
        public virtual DataTable GetStatsBoardOfBuySaleTrendReport(ReqJsonGetStatsBoardOfBuySaleTrendReport json, ref string sumtotal) { throw new NotSupportedException(); }
        public virtual DataTable GetStatsBoardOfInstantSumReports(ReqJsonGetStatsBoardOfInstantSumReports json) { throw new NotSupportedException(); }
        public virtual DataTable GetStatsBoardOfInventoryTopReport(ReqJsonGetStatsBoardOfInventoryTopReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetStatsBoardOfSaleReport(ReqJsonGetStatsBoardOfBuySaleReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetStatsBoardOfSaleTopReportOfBtype(ReqJsonGetStatsBoardOfSaleTopReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetStatsBoardOfSaleTopReportOfEtype(ReqJsonGetStatsBoardOfSaleTopReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetStatsBoardOfSaleTopReportOfPtype(ReqJsonGetStatsBoardOfSaleTopReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetStatsBoardOfSaleTopReportOfStock(ReqJsonGetStatsBoardOfSaleTopReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetStockAreaReport(string DbName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, string KNum, string LoginID, string CargoID, string ColorID, string SizeID) { throw new NotSupportedException(); }
        public virtual DataTable GetStockMXReport(GetStockFZReportRootObject json) { throw new NotSupportedException(); }
        public virtual DataTable GetStockReport(GetStockReportRootObject json, int len) { throw new NotSupportedException(); }
        public virtual DataTable GetStockSaleBranchReport(Model.JsonClass.GetStockSaleBranchReport json,ref DataTable dtSum) { throw new NotSupportedException(); }
        public virtual DataTable GetStockSalePTypeDistrReport(GetStockSalePTypeDistrReport json, ref DataTable dtBody) { throw new NotSupportedException(); }
        public virtual DataTable GetStockSalePTypeReport(Model.JsonClass.GetStockSalePTypeReport json,ref DataTable dtSum) { throw new NotSupportedException(); }
        public virtual DataTable GetStockSaleStockReport(Model.JsonClass.GetStockSaleStockReport json) { throw new NotSupportedException(); }
        public virtual System.Data.DataTable GetVipCard(GetVipCardRootObject json) { throw new NotSupportedException(); }
        public virtual DataTable GetVipCardBirthday(string DbName, string STypeID_, string BeginDate, string EndDate) { throw new NotSupportedException(); }
        public virtual DataTable GetVipCardConsumeReport(ReqJsonGetVipCardConsumeReport json) { throw new NotSupportedException(); }
        public virtual DataTable GetVipCardConsumption(string DbName, string VipCardCode, string LoginId, string StartDate, string EndDate, string CardType, string VipCardName, string VipCardPhone) { throw new NotSupportedException(); }
        public virtual System.Data.DataTable GetVipCardInfo(string vipCardNo, string DbName) { throw new NotSupportedException(); }
        public virtual DataTable GetVipCardRecharge(string DbName, string VipCardCode, string LoginId, string StartDate, string EndDate,string CountNub) { throw new NotSupportedException(); }
        public virtual DataTable GetVipStoredCard(ReqJsonGetVipStoredCard json) { throw new NotSupportedException(); }
        public virtual bool IfDataTrue(string DbName, string billnumberid, string BillType) { throw new NotSupportedException(); }
        public virtual bool IfEXistsBillcode(string DbName, string billnumberid, string billtypeid) { throw new NotSupportedException(); }
        public virtual bool IfoverExists(string DbName, string billtype, string vchcode) { throw new NotSupportedException(); }
        public virtual bool IfusedExists(string DbName, string billtype, string vchcode) { throw new NotSupportedException(); }
        public virtual bool IfztExists(string DbName, string billtype, string vchcode) { throw new NotSupportedException(); }
        public virtual string InsertPtype(string DbName, Model.JsonClass.InsertP UPback) { throw new NotSupportedException(); }
        public virtual string InsertVipCard(string DbName, Model.InsertVip back) { throw new NotSupportedException(); }
        public virtual bool IsLastLevel(Model.JsonClass.SubmitBillAudit json, string billtype) { throw new NotSupportedException(); }
        public virtual bool IsUserAudits(string billID, string BillIndexType, string dBName, string loginID) { throw new NotSupportedException(); }
        public virtual DataTable PTypeHistorySaleReportData(GetPTypeHistorySaleReport json, ref DataTable sumdt) { throw new NotSupportedException(); }
        public virtual void SelectBranchAddress(string DbName, Model.Belrator_UserSignData Signing) { throw new NotSupportedException(); }
        public virtual bool SubAudits(string billID, string billTypeID, string billIndexType, string loginID, string dBName) { throw new NotSupportedException(); }
        public virtual bool SubmitSendBillCheck(ReqJsonSubmitSendBillCheck json) { throw new NotSupportedException(); }
        public virtual string UnCheckBill(Model.JsonClass.SubmitBillAudit json) { throw new NotSupportedException(); }
        public virtual void UpdateBelrator_BillArApTotal(string billID, string dbName, string sumTotal) { throw new NotSupportedException(); }
        public virtual string UpdatePtypeFZ(string DbName, Model.JsonClass.UpdatePFZ UPback) { throw new NotSupportedException(); }
        public virtual string VipCardRecharge(string DbName, string CardNO, string ETypeID_, string STypeID_, string PayAtypeID_, string PayMoney, string Preferential, string Comment, string LoginID,string BillCode) { throw new NotSupportedException(); }
        public virtual DataTable Wx_GetUserDepositPTypeDetail(ReqJsonwx_GetUserDepositPTypeDetail json) { throw new NotSupportedException(); }
        public virtual DataTable Wx_GetUserDepositPTypeList(ReqJsonwx_GetUserDepositPTypeList json) { throw new NotSupportedException(); }
        public virtual DataTable Wx_GetUserIntegralDetail(ReqJsonwx_GetUserIntegralDetail json) { throw new NotSupportedException(); }
        public virtual DataTable Wx_GetUserStoredDetail(ReqJsonwx_GetUserStoredDetail json) { throw new NotSupportedException(); }
        public virtual DataTable Wx_GetUserVipCardInfo(ReqJsonwx_GetUserVipCardInfo json) { throw new NotSupportedException(); }
        public virtual DataTable Wx_UserBindVipCard(ReqJsonwx_UserBindVipCard json) { throw new NotSupportedException(); }
        public virtual ResponseJson Wx_UserModifyPassWord(ReqJsonwx_UserModifyPassWord json) { throw new NotSupportedException(); }
        public virtual string images(string DbName, string ptypeid) { throw new NotSupportedException(); }
    }
}
