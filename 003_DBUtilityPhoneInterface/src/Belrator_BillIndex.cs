/*
 * Reads and writes bill records through a helper that DBManager.SQLDBManger.getDbHelper picks for
 * each call by database name. The records are bill headers in Belrator_BillIndex, their detail
 * rows, payment rows and audit-check rows. Most statements are built by joining strings, with
 * values passed through SqlText, which doubles single quotes; only Delete and SubmitBillSKD bind
 * parameters. Add inserts a header on its own and returns the new identity. Insert_BillIndex puts
 * a soft-delete update ahead of the statements from BillindexSql, BillindexListSql and
 * BillPayListSql and hands the whole list to ExecuteSqlTran. SubmitBillSKD runs a stored procedure
 * for a bill and then posts it by its vchcode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using DBUtility.DBManager;
using Model;
using Model.JsonClass;
namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 数据访问类:Belrator_BillIndex
    /// </summary>
    public partial class Belrator_BillIndex
    {
        /// <summary>
        /// 转义 SQL 字符串中的单引号
        /// </summary>
        private static string SqlText(object value)
        {
            // Turns any value into its ToString text with each single quote doubled, so "it's"
            // becomes "it''s" inside a quoted SQL literal. A null value gives null, and C#
            // concatenation treats null as empty, so callers that wrap the result in quotes write
            // '' rather than NULL.
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 报损报溢是否保存草稿
        /// </summary>
        public bool IfDraft(string DbName, string vchcode)
        {
            // Only the first column of the first row is checked. The result is true only when the
            // draft value reads exactly "2", and false when no dlyndx row matches the vchcode or
            // the value is anything else.
            bool FlagDraft = false;
            string sql = "SELECT draft FROM dlyndx WHERE vchcode = '" + SqlText(vchcode) + "' ";
            DataTable dtDraft = DBManager.SQLDBManger.getDbHelper(DbName).QueryTable(sql);
            if (dtDraft.Rows.Count > 0)
            {
                if (dtDraft.Rows[0][0].ToString() == "2")
                {
                    FlagDraft = true;
                }
            }
            return FlagDraft;
        }

        /// <summary>
        /// Returns the detail rows of every card bill in Belrator_BtypeCardBillindex that belongs
        /// to the given btypeid, each with its unit's FullName. The left join keeps detail rows
        /// whose unitid has no match in Belrator_Units and leaves FullName null for them. Only the
        /// first result table of the query is returned.
        /// </summary>
        public DataTable GetBtypecard(string DbName, string btypeid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" select Belrator_BtypeCardBillindex_list.*,Belrator_Units.FullName  from "
                                    + "  Belrator_BtypeCardBillindex_list left join Belrator_Units on Belrator_Units.UnitID_="
                                         +"Belrator_BtypeCardBillindex_list.unitid where Billnumberid in (select Billnumberid from "
               +"Belrator_BtypeCardBillindex where Btypeid='" + SqlText(btypeid) + "') ");
            return DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString()).Tables[0];
        }
        //检测单据状态
        public string GETsTATE(string DbName, string BillNumberID)
        {
            // Reads the State column of the bill. When no row has this BillNumberID the method
            // returns an empty string, and when several do only the first row's value is used, so
            // callers must read "" as not found rather than as a state.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT state  from Belrator_BillIndex ");
            strSql.Append(" where BillNumberID='" + SqlText(BillNumberID) + "'  ");
            DataTable dt = DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString()).Tables[0];
            string state = "";
            if (dt.Rows.Count > 0)
            {
                state = dt.Rows[0][0].ToString();
            }
            return state;
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string DbName, string BillNumberID)
        {
            // Passes a count(1) query to the helper's Exists, which decides from that count
            // whether any Belrator_BillIndex row carries this BillNumberID.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Belrator_BillIndex");
            strSql.Append(" where BillNumberID='" + SqlText(BillNumberID) + "' ");
            return DBManager.SQLDBManger.getDbHelper(DbName).Exists(strSql.ToString());
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>       
        public int Add(string DbName, Model.Belrator_BillIndex model,string EditionName)
        {
            //value 不为空的字段 列明集合
            StringBuilder strSql = new StringBuilder();
            // strSql1 collects column names and strSql2 the matching quoted values, each entry
            // ending in a comma. The two are always appended in step, so the nth column lines up
            // with the nth value; adding a column to only one of them would shift every later
            // value.
            StringBuilder strSql1 = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();

            // Each optional field is written only when it is not null, so an omitted column takes
            // whatever the table gives it instead of an empty string.
            if (model.BillNumberID != null)
            {
                strSql1.Append("BillNumberID,");
                strSql2.Append("'" + SqlText(model.BillNumberID) + "',");
            }
            if (model.LoginId != null)
            {
                strSql1.Append("LoginId,");
                strSql2.Append("'" + SqlText(model.LoginId) + "',");

            }
            // Editions whose name contains "FZ" never write the four Cargo columns, even when they
            // are set. Those editions write Explain and PHID further down instead.
            if (model.CargoID != null && !EditionName.Contains("FZ"))
            {
                strSql1.Append("CargoID,");
                strSql2.Append("'" + SqlText(model.CargoID) + "',");
            }
            if (model.CargoID2 != null && !EditionName.Contains("FZ"))
            {
                strSql1.Append("CargoID2,");
                strSql2.Append("'" + SqlText(model.CargoID2) + "',"); 
            }
            if (model.CargoName != null && !EditionName.Contains("FZ"))
            {
                strSql1.Append("CargoName,");
                strSql2.Append("'" + SqlText(model.CargoName) + "',");
                
            }
            if (model.CargoName2 != null && !EditionName.Contains("FZ"))
            {
                strSql1.Append("CargoName2,");
                strSql2.Append("'" + SqlText(model.CargoName2) + "',");
            }
            if (model.PosID != null)
            {
                strSql1.Append("PosID,");
                strSql2.Append("'" + SqlText(model.PosID) + "',");
            }
            if (model.LoginName != null)
            {
                strSql1.Append("LoginName,");
                strSql2.Append("'" + SqlText(model.LoginName) + "',");
            }
            if (model.IfEditBill != null)
            {
                strSql1.Append("IfEditBill,");
                strSql2.Append("'" + SqlText(model.IfEditBill) + "',");
            }
            if (model.UserTypeID != null)
            {
                strSql1.Append("UserTypeID,");
                strSql2.Append("'" + SqlText(model.UserTypeID) + "',");
            }
            if (model.UserFullName != null)
            {
                strSql1.Append("UserFullName,");
                strSql2.Append("'" + SqlText(model.UserFullName) + "',");
            }
            if (model.LoginDate != null)
            {
                strSql1.Append("LoginDate,");
                strSql2.Append("'" + SqlText(model.LoginDate) + "',");
            }
            if (model.BillDate != null)
            {
                strSql1.Append("BillDate,");
                strSql2.Append("'" + SqlText(model.BillDate) + "',");
            }
            if (model.BillType != null)
            {
                strSql1.Append("BillType,");
                strSql2.Append("'" + SqlText(model.BillType) + "',");
            }
            if (model.BillCode != null)
            {
                strSql1.Append("BillCode,");
                strSql2.Append("'" + SqlText(model.BillCode) + "',");
            }
            if (model.BTypeID_ != null)
            {
                strSql1.Append("BTypeID_,");
                strSql2.Append("'" + SqlText(model.BTypeID_) + "',");
            }
            if (model.KTypeID_ != null)
            {
                strSql1.Append("KTypeID_,");
                strSql2.Append("'" + SqlText(model.KTypeID_) + "',");
            }
            if (model.KTypeID2_ != null)
            {
                strSql1.Append("KTypeID2_,");
                strSql2.Append("'" + SqlText(model.KTypeID2_) + "',");
            }
            if (model.ETypeID_ != null)
            {
                strSql1.Append("ETypeID_,");
                strSql2.Append("'" + SqlText(model.ETypeID_) + "',");
            }
            if (model.DTypeID_ != null)
            {
                strSql1.Append("DTypeID_,");
                strSql2.Append("'" + SqlText(model.DTypeID_) + "',");
            }
            if (model.SumQty != null)
            {
                // The model's SumQty and SumTotal go into the columns DlySumQty and DlySumTotal,
                // and an empty string is still written here as ''.
                strSql1.Append("DlySumQty,");
                strSql2.Append("'" + SqlText(model.SumQty) + "',");
            }
            if (model.SumTotal != null)
            {
                strSql1.Append("DlySumTotal,");
                strSql2.Append("'" + SqlText(model.SumTotal) + "',");
            }
            // For these four money and pay-account fields, a whitespace-only value counts as
            // missing and the column is left out; for example "  " trims to length 0 and is
            // skipped.
            if (model.PreferenceMoney != null)
            {
                if (model.PreferenceMoney.ToString().Trim().Length != 0)
                {
                    strSql1.Append("PreferenceMoney,");
                    strSql2.Append("'" + SqlText(model.PreferenceMoney) + "',");
                }
            }
            if (model.PayATypeID_ != null)
            {
                if (model.PayATypeID_.ToString().Trim().Length != 0)
                {
                    strSql1.Append("PayATypeID_,");
                    strSql2.Append("'" + SqlText(model.PayATypeID_) + "',");
                }
            }
            if (model.PayATypeName != null)
            {
                if (model.PayATypeName.ToString().Trim().Length != 0)
                {
                    strSql1.Append("PayATypeName,");
                    strSql2.Append("'" + SqlText(model.PayATypeName) + "',");
                }
            }
            if (model.PayMoney != null)
            {
                if (model.PayMoney.ToString().Trim().Length != 0)
                {
                    strSql1.Append("PayMoney,");
                    strSql2.Append("'" + SqlText(model.PayMoney) + "',");
                }
            }
            
            if (model.PriceTrack != null)
            {
                strSql1.Append("PriceTrack,");
                strSql2.Append("'" + SqlText(model.PriceTrack) + "',");
            }
            
            if (model.Comment != null)
            {
                strSql1.Append("Comment,");
                strSql2.Append("'" + SqlText(model.Comment) + "',");
            }
            // The State column is always written as '1' when model.State is non-null, whatever
            // value it holds. A null State leaves the column out.
            if (model.State != null)
            {
                strSql1.Append("State,");
                strSql2.Append("'1',");
            }
            if (model.Stypeid != null)
            {
                strSql1.Append("STypeID_,");
                strSql2.Append("'" + SqlText(model.Stypeid) + "',");
            }
            if (model.Stypeid2 != null)
            {
                strSql1.Append("STypeID2_,");
                strSql2.Append("'" + SqlText(model.Stypeid2) + "',");
            }
            if (model.VipCardID != null)
            {
                strSql1.Append("VipCardID,");
                strSql2.Append("'" + SqlText(model.VipCardID) + "',");
            }

            if (model.OrderCode != null)
            {
                strSql1.Append(" OrderCode,");
                strSql2.Append("'" + SqlText(model.OrderCode) + "',");
            }
            // Explain and PHID are written only for "FZ" editions, the counterpart of the Cargo
            // columns skipped above.
            if (EditionName.Contains("FZ"))
            {
                if (model.Explain != null)
                {
                    strSql1.Append(" Explain,");
                    strSql2.Append("'" + SqlText(model.Explain) + "',");
                }
                if (model.PHID != null)
                {
                    strSql1.Append(" PHID,");
                    strSql2.Append("'" + SqlText(model.PHID) + "',");
                }
            }
            // Remove(Length - 1) strips the trailing comma from each list. At least one column
            // must have been added, because on an empty builder Length - 1 is -1 and Remove throws
            // ArgumentOutOfRangeException.
            strSql.Append("insert into Belrator_BillIndex(");
            strSql.Append(strSql1.ToString().Remove(strSql1.Length - 1));
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(strSql2.ToString().Remove(strSql2.Length - 1));
            strSql.Append(")");
            // The batch ends with SELECT @@IDENTITY, so GetSingle returns the identity of the row
            // just inserted. A null result maps to 0; otherwise the value is converted to int, so
            // a returned decimal 57 becomes 57.
            strSql.Append(";select @@IDENTITY");
            object obj = DBManager.SQLDBManger.getDbHelper(DbName).GetSingle(strSql.ToString());
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string DbName, string BillNumberID)
        {
            // Unlike most methods here, the id is bound as a VarChar parameter. The method returns
            // true when at least one row was deleted, so deleting a bill that is not there returns
            // false rather than throwing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Belrator_BillIndex ");
            strSql.Append(" where BillNumberID=@BillNumberID ");
            SqlParameter[] parameters = {
					new SqlParameter("@BillNumberID", SqlDbType.VarChar)
			};
            parameters[0].Value = BillNumberID;

            int rows = DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 插入 方法
        /// </summary>
        public int Insert_BillIndex(string DbName, Model.Belrator_BillIndex model, List<Model.Belrator_BillIndex_List> modelList, string EditionName, List<BillPayList> billPayList)
        {
            // rebut becomes -1 when any payment line has a null or empty PayID. In that case
            // nothing is executed and -1 is returned; otherwise the result of ExecuteSqlTran is
            // returned. A null billPayList skips the check.
            int rebut = 0;
            if (billPayList == null)
            {
            }
            else
            {
                foreach (BillPayList bill in billPayList)
                {
                    if (string.IsNullOrEmpty(bill.PayID))
                    {
                        rebut = -1;
                    }
                }
            }

            // The list runs in a fixed order: the soft-delete, the header insert, the detail
            // inserts and then the payment inserts, all passed together in one ExecuteSqlTran
            // call.
            List<string> sqlList = new List<string>();
            // The soft-delete sets Deleted='1' on every header whose BillNumberID starts with this
            // one, so "B100" also matches "B1001". It must come before the header insert, because
            // afterwards it would also mark the new row, whose id matches its own prefix.
            sqlList.Add("UPDATE Belrator_Billindex SET Deleted='1' WHERE BillNumberID like '" + SqlText(model.BillNumberID) + "%';");
            sqlList.Add(BillindexSql(model));
            sqlList.Add(BillindexListSql(modelList));
            sqlList.Add(BillPayListSql(billPayList));
            // The payment check finishes before the database is touched, so a bad PayID leaves
            // every existing row as it was, including the ones the soft-delete would have marked.
            return rebut == -1 ? rebut : DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSqlTran(sqlList);
            
        }

        /// <summary>
        /// Joins one insert into Belrator_BillPay per payment line into a single string, each
        /// ending in a semicolon, and always writes PayName as an empty string. A null or empty
        /// list returns "".
        /// </summary>
        private string BillPayListSql(List<BillPayList> billPayList)
        {
            string insertSql = "";
            if (billPayList == null)
            {
                return insertSql;
            }
            else
            {
                foreach (BillPayList bill in billPayList)
                {
                    insertSql += @"insert into Belrator_BillPay (BillNumberID,PayType,PayID,PayTotal,Comment,PayName) values (
                            '" + SqlText(bill.BillNumberID) + "','"+ SqlText(bill.PayType) +"','"+SqlText(bill.PayID)+"','"+SqlText(bill.PayTotal)+"','"+SqlText(bill.Comment)+"','');";
                }
                return insertSql;
            }
        }

        /// <summary>
        /// Builds the header insert that Insert_BillIndex runs, with these differences from Add. It
        /// takes no EditionName, so it never writes the Cargo columns and writes Explain and PHID
        /// whenever they are non-null. It adds EditBillID, SourceBillType, OrderLink and
        /// BillCheckCode. It skips SumQty and SumTotal when they are empty as well as when null,
        /// and it stores a blank PayMoney as '0' instead of leaving it out.
        /// </summary>
        private string BillindexSql(Model.Belrator_BillIndex model)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSql1 = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();

            if (!string.IsNullOrEmpty(model.EditBillID))
            {
                strSql1.Append("EditBillID,");
                strSql2.Append("'" + SqlText(model.EditBillID) + "',");
            }
            if (!string.IsNullOrEmpty(model.SourceBillType))
            {
                strSql1.Append("SourceBillType,");
                strSql2.Append("'" + SqlText(model.SourceBillType) + "',");
            }
            if (!string.IsNullOrEmpty(model.OrderLink))
            {
                strSql1.Append("OrderLink,");
                strSql2.Append("'" + SqlText(model.OrderLink) + "',");
            }
            if (model.BillNumberID != null)
            {
                strSql1.Append("BillNumberID,");
                strSql2.Append("'" + SqlText(model.BillNumberID) + "',");
            }
            if (model.BillCheckCode != null)
            {
                strSql1.Append("BillCheckCode,");
                strSql2.Append("'" + SqlText(model.BillCheckCode) + "',");
            }
            if (model.LoginId != null)
            {
                strSql1.Append("LoginId,");
                strSql2.Append("'" + SqlText(model.LoginId) + "',");
            }
            if (model.PosID != null)
            {
                strSql1.Append("PosID,");
                strSql2.Append("'" + SqlText(model.PosID) + "',");
            }
            if (model.LoginName != null)
            {
                strSql1.Append("LoginName,");
                strSql2.Append("'" + SqlText(model.LoginName) + "',");
            }
            if (model.IfEditBill != null)
            {
                strSql1.Append("IfEditBill,");
                strSql2.Append("'" + SqlText(model.IfEditBill) + "',");
            }
            if (model.UserTypeID != null)
            {
                strSql1.Append("UserTypeID,");
                strSql2.Append("'" + SqlText(model.UserTypeID) + "',");
            }
            if (model.UserFullName != null)
            {
                strSql1.Append("UserFullName,");
                strSql2.Append("'" + SqlText(model.UserFullName) + "',");
            }
            if (model.LoginDate != null)
            {
                strSql1.Append("LoginDate,");
                strSql2.Append("'" + SqlText(model.LoginDate) + "',");
            }
            if (model.BillDate != null)
            {
                strSql1.Append("BillDate,");
                strSql2.Append("'" + SqlText(model.BillDate) + "',");
            }
            if (model.BillType != null)
            {
                strSql1.Append("BillType,");
                strSql2.Append("'" + SqlText(model.BillType) + "',");
                // When BillType is longer than six characters and its last five letters are
                // "check" in any case, the same value is also written to BillTypeCheck. For
                // example, "SaleCheck" (length 9, tail "Check") qualifies, while "XCheck" (length
                // 6) does not. The length test also keeps Substring within range.
                if (model.BillType.Length > 6 && model.BillType.ToUpper().Substring(model.BillType.Length - 5, 5) == "CHECK")
                {
                    strSql1.Append("BillTypeCheck,");
                    strSql2.Append("'" + SqlText(model.BillType) + "',");
                }
            }
            if (model.BillCode != null)
            {
                strSql1.Append("BillCode,");
                strSql2.Append("'" + SqlText(model.BillCode) + "',");
            }
            if (model.BTypeID_ != null)
            {
                strSql1.Append("BTypeID_,");
                strSql2.Append("'" + SqlText(model.BTypeID_) + "',");
            }
            if (model.KTypeID_ != null)
            {
                strSql1.Append("KTypeID_,");
                strSql2.Append("'" + SqlText(model.KTypeID_) + "',");
            }
            if (model.KTypeID2_ != null)
            {
                strSql1.Append("KTypeID2_,");
                strSql2.Append("'" + SqlText(model.KTypeID2_) + "',");
            }
            if (model.ETypeID_ != null)
            {
                strSql1.Append("ETypeID_,");
                strSql2.Append("'" + SqlText(model.ETypeID_) + "',");
            }
            if (model.DTypeID_ != null)
            {
                strSql1.Append("DTypeID_,");
                strSql2.Append("'" + SqlText(model.DTypeID_) + "',");
            }
            if (!string.IsNullOrEmpty(model.SumQty))
            {
                strSql1.Append("DlySumQty,");
                strSql2.Append("'" + SqlText(model.SumQty) + "',");
            }
            if (!string.IsNullOrEmpty(model.SumTotal))
            {
                strSql1.Append("DlySumTotal,");
                strSql2.Append("'" + SqlText(model.SumTotal) + "',");
            }

            if (model.PreferenceMoney != null)
            {
                if (model.PreferenceMoney.ToString().Trim().Length != 0)
                {
                    strSql1.Append("PreferenceMoney,");
                    strSql2.Append("'" + SqlText(model.PreferenceMoney) + "',");
                }
            }
            if (model.PayATypeID_ != null)
            {
                if (model.PayATypeID_.ToString().Trim().Length != 0)
                {
                    strSql1.Append("PayATypeID_,");
                    strSql2.Append("'" + SqlText(model.PayATypeID_) + "',");
                }
            }
            if (model.PayATypeName != null)
            {
                if (model.PayATypeName.ToString().Trim().Length != 0)
                {
                    strSql1.Append("PayATypeName,");
                    strSql2.Append("'" + SqlText(model.PayATypeName) + "',");
                }
            }

            // PayMoney is never left out when it is non-null: a blank or whitespace value such as
            // " " is stored as '0'.
            if (model.PayMoney != null)
            {
                if (model.PayMoney.ToString().Trim().Length != 0)
                {
                    strSql1.Append("PayMoney,");
                    strSql2.Append("'" + SqlText(model.PayMoney) + "',");
                }
                else
                {
                    strSql1.Append("PayMoney,");
                    strSql2.Append("'0',");
                }

            }


            if (model.PriceTrack != null)
            {
                strSql1.Append("PriceTrack,");
                strSql2.Append("'" + SqlText(model.PriceTrack) + "',");
            }

            if (model.Comment != null)
            {
                strSql1.Append("Comment,");
                strSql2.Append("'" + SqlText(model.Comment) + "',");
            }
            if (model.State != null)
            {
                strSql1.Append("State,");
                strSql2.Append("'1',");
            }

            if (model.Stypeid != null)
            {
                strSql1.Append("STypeID_,");
                strSql2.Append("'" + SqlText(model.Stypeid) + "',");
            }
            if (model.Stypeid2 != null)
            {
                strSql1.Append("STypeID2_,");
                strSql2.Append("'" + SqlText(model.Stypeid2) + "',");
            }
            if (model.VipCardID != null)
            {
                strSql1.Append("VipCardID,");
                strSql2.Append("'" + SqlText(model.VipCardID) + "',");
            }

            if (model.OrderCode != null)
            {
                strSql1.Append(" OrderCode,");
                strSql2.Append("'" + SqlText(model.OrderCode) + "',");
            }
            if (model.Explain != null)
            {
                strSql1.Append(" Explain,");
                strSql2.Append("'" + SqlText(model.Explain) + "',");
            }
            if (model.PHID != null)
            {
                strSql1.Append(" PHID,");
                strSql2.Append("'" + SqlText(model.PHID) + "',");
            }

            strSql.Append("insert into Belrator_BillIndex(");
            strSql.Append(strSql1.ToString().Remove(strSql1.Length - 1));
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(strSql2.ToString().Remove(strSql2.Length - 1));
            // The statement text is returned rather than run, unlike in Add. Insert_BillIndex
            // makes it the second entry of its list, so the trailing SELECT @@IDENTITY runs as
            // part of that batch.
            strSql.Append(");select @@IDENTITY;");
            return strSql.ToString();

        }

        /// <summary>
        /// Builds one insert into Belrator_BillIndex_List per detail item and joins them into a
        /// single string; an empty list gives "". Each item gets its own column list because
        /// different items can have different fields set.
        /// </summary>
        private string BillindexListSql(List<Model.Belrator_BillIndex_List> model)
        {
            //value 不为空的字段 列明集合
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSql1 = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();
            for (int i = 0; i < model.Count; i++)
            {
                // Fresh builders for each item stop one row's columns from carrying into the next
                // row's insert. The builders created before the loop are never used.
                strSql1 = new StringBuilder();
                strSql2 = new StringBuilder();
                if (!string.IsNullOrEmpty(model[i].SourceOrderBillID))
                {
                    strSql1.Append("SourceOrderBillID,");
                    strSql2.Append("'" + SqlText(model[i].SourceOrderBillID) + "',");
                }
                if (!string.IsNullOrEmpty(model[i].SourceOrderDlyOrder))
                {
                    strSql1.Append("SourceOrderDlyOrder,");
                    strSql2.Append("'" + SqlText(model[i].SourceOrderDlyOrder) + "',");
                }
                if (!string.IsNullOrEmpty(model[i].SourceNoticeBillID))
                {
                    strSql1.Append("SourceNoticeBillID,");
                    strSql2.Append("'" + SqlText(model[i].SourceNoticeBillID) + "',");
                }
                if (!string.IsNullOrEmpty(model[i].SourceNoticeDlyOrder))
                {
                    strSql1.Append("SourceNoticeDlyOrder,");
                    strSql2.Append("'" + SqlText(model[i].SourceNoticeDlyOrder) + "',");
                }
                if (!string.IsNullOrEmpty(model[i].VipDiscount))
                {
                    strSql1.Append("VipDiscount,");
                    strSql2.Append("'" + SqlText(model[i].VipDiscount) + "',");
                }
                if (model[i].BillNumberID != null)
                {
                    strSql1.Append("BillNumberID,");
                    strSql2.Append("'" + SqlText(model[i].BillNumberID) + "',");
                }
                // StockQty is always written: a null or empty value becomes '0', so StockQty "" is
                // inserted as '0'. This also means every item has at least one column, so the
                // Remove call below never sees an empty builder.
                if (!string.IsNullOrEmpty(model[i].StockQty))
                {
                    strSql1.Append("StockQty,");
                    strSql2.Append("'" + SqlText(model[i].StockQty) + "',");
                }
                else
                {
                    strSql1.Append("StockQty,");
                    strSql2.Append("'0',");
                }
                // The column names here do not all match the property names exactly. Stockuniqueid
                // goes to stockuniqueid and DetailType_ goes to DetailType, so a change to either
                // side must keep these mappings.
                if (model[i].Stockuniqueid != null)
                {
                    strSql1.Append("stockuniqueid,");
                    strSql2.Append("'" + SqlText(model[i].Stockuniqueid) + "',");
                }
                if (model[i].DetailRowID != null)
                {
                    strSql1.Append("DetailRowID,");
                    strSql2.Append("'" + SqlText(model[i].DetailRowID) + "',");
                }
                if (model[i].DistTotal != null)
                {
                    strSql1.Append("DistTotal,");
                    strSql2.Append("'" + SqlText(model[i].DistTotal) + "',");
                }
                if (model[i].PreferenTotal != null)
                {
                    strSql1.Append("PreferenTotal,");
                    strSql2.Append("'" + SqlText(model[i].PreferenTotal) + "',");
                }
                if (model[i].UsedType != null)
                {
                    strSql1.Append("UsedType,");
                    strSql2.Append("'" + SqlText(model[i].UsedType) + "',");
                }
                if (model[i].DetailType_ != null)
                {
                    strSql1.Append("DetailType,");
                    strSql2.Append("'" + SqlText(model[i].DetailType_) + "',");
                }
                if (model[i].PTypeID_ != null)
                {
                    strSql1.Append("PTypeID_,");
                    strSql2.Append("'" + SqlText(model[i].PTypeID_) + "',");
                }
                if (model[i].PTypeName != null)
                {
                    strSql1.Append("PTypeName,");
                    strSql2.Append("'" + SqlText(model[i].PTypeName) + "',");
                }
                if (model[i].KTypeID_ != null)
                {
                    strSql1.Append("KTypeID_,");
                    strSql2.Append("'" + SqlText(model[i].KTypeID_) + "',");
                }
                if (model[i].KTypeID2_ != null)
                {
                    strSql1.Append("KTypeID2_,");
                    strSql2.Append("'" + SqlText(model[i].KTypeID2_) + "',");
                }
                if (model[i].UnitID_ != null)
                {
                    strSql1.Append("UnitID_,");
                    strSql2.Append("'" + SqlText(model[i].UnitID_) + "',");
                }
                if (model[i].UintNum != null)
                {
                    strSql1.Append("UintNum,");
                    strSql2.Append("'" + SqlText(model[i].UintNum) + "',");
                }
                if (model[i].UintName != null)
                {
                    strSql1.Append("UintName,");
                    strSql2.Append("'" + SqlText(model[i].UintName) + "',");
                }
                if (model[i].UintRate != null)
                {
                    strSql1.Append("UintRate,");
                    strSql2.Append("'" + SqlText(model[i].UintRate) + "',");
                }
                if (model[i].PDAQty != null)
                {
                    strSql1.Append("PDAQty,");
                    strSql2.Append("'" + SqlText(model[i].PDAQty) + "',");
                }

                if (model[i].PDAPrice.Trim().Length != 0)
                {
                    strSql1.Append("PDAPrice,");
                    strSql2.Append("'" + SqlText(model[i].PDAPrice) + "',");
                }

                if (model[i].PDADiscount != null)
                {
                    strSql1.Append("PDADiscount,");
                    strSql2.Append("'" + SqlText(model[i].PDADiscount) + "',");
                }
                if (model[i].PDADistPrice != null)
                {
                    strSql1.Append("PDADistPrice,");
                    strSql2.Append("'" + SqlText(model[i].PDADistPrice) + "',");
                }
                if (model[i].GoodSorder != null)
                {
                    strSql1.Append("GoodSorder,");
                    strSql2.Append("'" + SqlText(model[i].GoodSorder) + "',");
                }
                if (model[i].GoodsNumber != null)
                {
                    strSql1.Append("GoodsNumber,");
                    strSql2.Append("'" + SqlText(model[i].GoodsNumber) + "',");
                }
                if (model[i].ProduceDate != null)
                {
                    strSql1.Append("ProduceDate,");
                    strSql2.Append("'" + SqlText(model[i].ProduceDate) + "',");
                }
                if (model[i].ValidDate != null)
                {
                    strSql1.Append("ValidDate,");
                    strSql2.Append("'" + SqlText(model[i].ValidDate) + "',");
                }
                if (model[i].Serial != null)
                {
                    strSql1.Append("Serial,");
                    strSql2.Append("'" + SqlText(model[i].Serial) + "',");
                }
                if (model[i].ColorID != null)
                {
                    strSql1.Append("ColorID,");
                    strSql2.Append("'" + SqlText(model[i].ColorID) + "',");
                }
                if (model[i].ColorName != null)
                {
                    strSql1.Append("ColorName,");
                    strSql2.Append("'" + SqlText(model[i].ColorName) + "',");
                }
                if (model[i].SizeID != null)
                {
                    strSql1.Append("SizeID,");
                    strSql2.Append("'" + SqlText(model[i].SizeID) + "',");
                }
                if (model[i].SizeName != null)
                {
                    strSql1.Append("SizeName,");
                    strSql2.Append("'" + SqlText(model[i].SizeName) + "',");
                }
                if (model[i].OrderID != null)
                {
                    strSql1.Append("OrderID,");
                    strSql2.Append("'" + SqlText(model[i].OrderID) + "',");
                }
                if (model[i].Comment != null)
                {
                    strSql1.Append("Comment,");
                    strSql2.Append("'" + SqlText(model[i].Comment) + "',");
                }
                // Each statement ends with a semicolon so the joined string can run as one batch
                // of inserts, one per detail item.
                strSql.Append("insert into Belrator_BillIndex_List(");
                strSql.Append(strSql1.ToString().Remove(strSql1.Length - 1));
                strSql.Append(")");
                strSql.Append(" values (");
                strSql.Append(strSql2.ToString().Remove(strSql2.Length - 1));
                strSql.Append(") ;");
            }
            return strSql.ToString();
        }

        /// <summary>
        /// 提交单据 
        /// </summary>
        public bool SubmitBillSKD(string BillNumberID, string DbName)
        {
            // First runs PR_BelratorBillIndex with the bill id bound as a parameter. Posting goes
            // on only if IsRunProcedure reports success; otherwise the method returns false.
            IDataParameter[] parameters = {		
							     new SqlParameter("@BillNumberID", BillNumberID)					  
										};

            if (DBManager.SQLDBManger.getDbHelper(DbName).IsRunProcedure("PR_BelratorBillIndex", parameters))
            {
                string vchcode = string.Empty;
                //查询出来 EFC 需要的参数
                string dlyndx = "select vchcode from Belrator_BillIndex where billnumberid='" + SqlText(BillNumberID) + "' and (state=3  )";

                DataTable dt = DBManager.SQLDBManger.getDbHelper(DbName).Query(dlyndx, 0).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    vchcode = dt.Rows[0]["vchcode"].ToString();
                }
                dt = new DataTable();
                // sql_table_billposting is called with the procedure name PR_BelratorDlyAccount,
                // the vchcode and "0". The bill counts as submitted only when that call returns at
                // least one row.
                dt = DBManager.SQLDBManger.getDbHelper(DbName).sql_table_billposting("PR_BelratorDlyAccount", vchcode, "0");
                if (dt.Rows.Count > 0)
                {
                    return true;
                }
                return false;

            }
            else
            {

                return false;
            }
        }

        /// <summary>
        /// 提交收退票核对盘盈盘亏 详情
        /// </summary>
        public int SubmitAuditCheckData(SubmitBillAudit json, string billtype)
        {
            // The incoming bill type code is first converted with Billtype.ConverToGraspBillID for
            // this database, and that converted value is what each row stores in its BillType
            // column.
            billtype = Billtype.ConverToGraspBillID(billtype, json.DbName);
            //提交之前先删除 旧数据，然后保存新数据
            List<string> sql = new List<string>();
            // The old rows for this AuditCheckBillID are deleted in the same list that inserts the
            // new ones, so resubmitting replaces the check data instead of duplicating it. When
            // AuditCheckData is empty nothing is deleted, an empty list goes to ExecuteSqlTran,
            // and earlier rows stay in place.
            if (json.AuditCheckData.Count > 0)
            {
                string str = string.Format(@"DELETE FROM Belrator_AuditCheckData where AuditCheckBillID='{0}';", SqlText(json.AuditCheckBillID));
                sql.Add(str);
                for (int i = 0; i < json.AuditCheckData.Count; i++)
                {
                    // CreateTime is formatted as yyyy-MM-dd HH:mm:ss from DateTime.Now on each
                    // pass, so rows from one submission can differ by a second if the loop crosses
                    // a second boundary. Every other value goes through SqlText, so a Comment of
                    // "it's" is stored as it's.
                    str = string.Format(@"INSERT INTO dbo.Belrator_AuditCheckData( AuditCheckBillID ,LoginID ,BillType ,BillID ,CreateTime ,PTypeID ,ColorID ,SizeID ,CheckQty ,Comment,DetailID)
                                            VALUES  ( '{0}','{1}','{2}','{3}','{4}','{5}','{6}' ,'{7}' ,'{8}' ,'{9}','{10}' );",
                        SqlText(json.AuditCheckBillID), SqlText(json.LoginID), SqlText(billtype), SqlText(json.BillNumberID), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(json.AuditCheckData[i].PTypeID), SqlText(json.AuditCheckData[i].ColorID), SqlText(json.AuditCheckData[i].SizeID), SqlText(json.AuditCheckData[i].CheckQty), SqlText(json.AuditCheckData[i].Comment), SqlText(json.AuditCheckData[i].DetailID));
                    sql.Add(str);
                }                
            }
            return DBManager.SQLDBManger.getDbHelper(json.DbName).ExecuteSqlTran(sql);
        }
    }
}
