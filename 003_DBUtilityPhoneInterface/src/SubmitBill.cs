/*
 * Submits and posts bills for the phone interface by calling stored procedures through the helper
 * that getDbHelper returns for the given database name. It also runs a few direct queries, quoting
 * string inputs through SqlEscape and numeric inputs through SqlNumber. IsSubmitBill dispatches on
 * the bill type string to one of several procedures and reports whether the call ran. Posting and
 * FZPosting handle the posting step, and GerVchcodeById maps a bill number to its vchcode.
 * InsertSendCheckBill writes a check-bill header and its lines as one batch. No state is kept
 * between calls, and each method looks up its helper again from the name it is passed.
 */
#region
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using System.Data.SqlClient;
using System.Web;
using DBUtility.DBManager;

using Model.JsonClass;

#endregion

namespace DBUtility.PhoneInterface
{
    public class SubmitBill
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlEscape(object value)
        {
            // Convert.ToString turns a null object into an empty string, so a missing field
            // becomes '' in the SQL. Doubling each single quote keeps a value inside its literal,
            // so it's is written as 'it''s'.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// 将数值转换为SQL数字字面量
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlNumber(object value)
        {
            // Invariant culture on both sides keeps a dot as the decimal separator, so 12.5 is
            // written as 12.5 even where the server culture would print 12,5. Convert.ToDecimal
            // turns null into 0, and a non-numeric value throws before any SQL is sent.
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        #region 进销存ERP经销批发订单分量配量估计 修改日期 2016-07-08
        /// <summary>
        /// 判断分单货号是否有分量配量估计数
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="stockid"></param>
        /// <returns></returns>
        public bool FzGetData(string DbName, string stockid)
        {
            string strsql = " select PdDate from StockPdState where KtypeId='" + SqlEscape(stockid) + "';";
            DataTable dt = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(strsql).Tables[0];
            bool flag = false;
            if (dt.Rows.Count > 0)
            {
                // Only the first returned row decides. A non-empty PdDate gives true, while a
                // DBNull value (whose ToString is empty) gives false, and so does an empty result.
                if (dt.Rows[0][0].ToString() != "")
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }

            return flag;
        }
        #endregion
        public DataTable Posting(string DbName, string vchcode, string newvchcode)
        {
            // The work is done inside the helper's sql_table_billposting call, which gets the
            // procedure name and both voucher codes; its table is returned unchanged.
            DataTable billposting = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table_billposting("PR_BelratorDlyAccount", vchcode, newvchcode);
            return billposting;
        }

        public bool FZPosting(string DbName, string stypeid, string oldvchcode, string yanshouid, string etypeid, string EditionName, string BillNumberID)
        {
            // The edition name picks the argument set. FZNet editions pass only the bill number.
            // Other editions pass branch, old voucher code, operator and employee ids with empty
            // condition and error strings. Both paths call the same procedure and return its run
            // flag.
            if (EditionName.Contains("FZNet"))
            {
                IDataParameter[] parameters = {
					        new SqlParameter("@BillNumberID ", BillNumberID)};

                bool flag = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).IsRunProcedure("PR_BelratorDistributionYS", parameters);
                if (flag)
                {
                    return true;
                }
                else { return false;}
            }
            else
            {
                IDataParameter[] parameters = {
					        new SqlParameter("@Branchid", stypeid),
					        new SqlParameter("@VchCode", oldvchcode),
					        new SqlParameter("@ConditionStr", ""),
					        new SqlParameter("@Oprid",yanshouid ),
					        new SqlParameter("@ErrorStr", ""),
					        new SqlParameter("@etypeid",etypeid ),
					        null};

                bool flag = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).IsRunProcedure("PR_BelratorDistributionYS", parameters);
                if (flag)
                {
                    return true;
                }
                else { return false; }
            }

        }

        /// <summary>
        /// Picks the procedure from Billtype. Unknown types fall through to PR_BelratorBillIndex,
        /// and the result is whether the procedure ran.
        /// </summary>
        public bool IsSubmitBill(string DbName, string BillNumberID, string Billtype,string EditionName)
        {
            // This one parameter is shared by every branch that runs a procedure; only the
            // check-bill branch replaces it with one named @BillID.
            IDataParameter[] parameters = {
					new SqlParameter("@BillNumberID", BillNumberID)};
            if (Billtype == "StockCheck")//普通盘点

            {
                bool flag = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).IsRunProcedure("PR_BelratorStockCheck", parameters);
                if (flag)
                {
                    return true;
                }
                else { return false; }
            }
            else if (Billtype == "CusStockQty")//客户库存上传
            {
                bool flag = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).IsRunProcedure("PR_BelratorBillIndexCus", parameters);
                if (flag)
                {
                    return true;
                }
                else { return false; }
            }
            else if (Billtype == "PickBill" || Billtype == "CompletionBill")
            {
                // PickBill and CompletionBill run no procedure and report success straight away.
                return true;
            }
            else if (Billtype == "SaleOrderCheck" || Billtype == "BuyOrderCheck" || Billtype == "SaleCheck" || Billtype == "SaleBackCheck" || Billtype == "BuyCheck" || Billtype == "BuyBackCheck" || Billtype == "SameMoveCheck" || Billtype == "DistinctMoveCheck" || Billtype == "JoinPickCheck" || Billtype == "JoinOrderCheck" || Billtype == "SendOrderCheck" || Billtype == "SamePickCheck" || Billtype == "RetailCheck")
            {
                parameters[0] = new SqlParameter("@BillID", BillNumberID);
                bool flag = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).IsRunProcedure("PR_belratorBillCheck", parameters);
                if (flag)
                {
                    return true;
                }
                else { return false; }
            }
            else if (Billtype == "InstantStockCheck" || Billtype == "CargoCheck")
            {
                // InstantStockCheck and CargoCheck reuse the plain StockCheck procedure with the
                // same parameter.
                bool flag = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).IsRunProcedure("PR_BelratorStockCheck", parameters);
                if (flag)
                {
                    return true;
                }
                else { return false; }
            }
            else
            {
                // Any type not matched above, including null or an empty string, ends up here.
                bool flag = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).IsRunProcedure("PR_BelratorBillIndex", parameters);
                if (flag)
                {

                    // The extra step runs only after the index procedure succeeds, and only for
                    // FZNet editions and the listed buy, sale and retail types. Any exception from
                    // it is caught and ignored, including one from a null EditionName, so the
                    // method still returns true.
                    try
                    {
                        if (EditionName.Contains("FZNet"))
                        {
                            if (Billtype == "Buy" || Billtype == "BuyBuyOrder" || Billtype == "SaleOrder" || Billtype == "BuyBack" || Billtype == "Sale" || Billtype == "SaleBack" || Billtype == "SaleBackChange" || Billtype == "Retail")
                            {
                                 DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table_run("PR_Belrator_GoodsVirtual");
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 根据单号获取vchcode
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="billnumberid"></param>
        /// <returns></returns>
        public string GerVchcodeById(string DbName, string billnumberid)
        {
            string vchcode = String.Empty;
            // Only rows in state 3 qualify, and the first row's vchcode is returned. If nothing
            // matches, the result stays an empty string.
            string strsql = "select vchcode from Belrator_BillIndex where billnumberid='" + SqlEscape(billnumberid) + "' and (state=3  )";
            DataTable dt = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(strsql, 0).Tables[0];
            if (dt.Rows.Count > 0)
            {
                vchcode = dt.Rows[0]["vchcode"].ToString();
            }

            return vchcode;
        }

        public bool InsertSendCheckBill(ReqJsonSubmitSendBillCheck json)
        {
            // The check date is taken from the server's current day in yyyy-MM-dd form; it is not
            // read from the request.
            string ctime = DateTime.Now.ToString("yyyy-MM-dd");
            List<string> SendSqlList = new List<string>();
            SendSqlList.Add(@"INSERT INTO dbo.Belrator_SendCheckBillIndex (BillID,BillType,SourceBillType,SourceBillID,BillDate,CheckMode,CheckUserID,CheckDate,Comment)
                    VALUES ('" + SqlEscape(json.BillIndex.BillID) + "','" + SqlEscape(json.BillIndex.BillType) + "','" + SqlEscape(json.BillIndex.SourceBillType) + "','" + SqlEscape(json.BillIndex.SourceBillID) + "','" + SqlEscape(json.BillIndex.BillDate) + "',"
                                        + "'" + SqlEscape(json.BillIndex.CheckMode) + "','" + SqlEscape(json.BillIndex.CheckUserID) + "','" + ctime + "','" + SqlEscape(json.BillIndex.Comment) + "')");
            // One body insert is built per line item. Each one carries the header's BillID so the
            // lines link back to that header.
            foreach (ReqJsonSubmitSendBillCheck_BillBody item in json.BillBody)
            {
                // SourceQty and CheckQty go in unquoted through SqlNumber; every other field is
                // quoted through SqlEscape.
                SendSqlList.Add(@"INSERT INTO dbo.Belrator_SendCheckBillBody (BillID,SourceDlyOrder,PTypeID,UnitID,UnitNum,SourceQty,CheckQty,Comment,ColorID,SizeID)
                                        VALUES  ('" + SqlEscape(json.BillIndex.BillID) + @"','" + SqlEscape(item.SourceDlyOrder) + @"','" + SqlEscape(item.PTypeID) + @"','" + SqlEscape(item.UnitID) + @"','" + SqlEscape(item.UnitNum) + @"',
                                            " + SqlNumber(item.SourceQty) + @"," + SqlNumber(item.CheckQty) + @",'" + SqlEscape(item.Comment) + @"','" + SqlEscape(item.ColorID) + @"','" + SqlEscape(item.SizeID) + "')");
            }
            // All statements go to ExecuteSqlTran together, header first, and success means it
            // returned a positive count. An empty BillBody sends the header insert alone.
            return DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName).ExecuteSqlTran(SendSqlList) > 0;
        }


    }
}
