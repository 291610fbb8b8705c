/*
 * Reads and changes a SQL Server database for phone clients, with the database picked by name on
 * each call through SQLDBManger.getDbHelper. It recomputes a bill's receivable and payable totals,
 * gets a bill code from a stored procedure, lists sign-in records, edits a product with its
 * barcode, colors, sizes, prices and image, and runs several existence checks on bills. Most
 * statements are built by joining strings, and most text values first go through SqlText. The
 * methods share no instance state; IfDataTrue calls GetBillcode to turn a batch number into a
 * Vchcode before it checks the header and detail tables. Many steps discard their exceptions, so
 * callers usually get default results instead of errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Model.JsonClass;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    partial class FZNetII66 : BasePhoneInterface
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Null comes back as null. Otherwise each single quote becomes two, so O'Brien becomes
            // O''Brien and the value can sit inside a T-SQL string literal.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Recomputes the opening balance, the advance amount, the arrears and the closing
        /// receivable/payable of one bill in Belrator_Billindex. It uses the branch-customer
        /// balances joined from BranchBtype and the payments stored in Belrator_BillPay. Any
        /// exception is discarded, so a failed update leaves the row as it was and the caller gets
        /// no signal.
        /// </summary>
        public override void UpdateBelrator_BillArApTotal(string billID, string dbName, string sumTotal)
        {
            try
            {
                // sumTotal goes into the SQL as an expression, not as a quoted value, so it must
                // be a column name or a number. A blank value falls back to the DlySumTotal column
                // of the bill index.
                sumTotal = string.IsNullOrWhiteSpace(sumTotal) ? "DlySumTotal" : sumTotal;
                // For SaleOrder, Sale, SaleBack and SaleBackChange, the balance is AR minus AP
                // minus deposit; other types use AP minus AR minus prepayment. BillArrears is
                // total minus PreferenceMoney minus all payments for the bill. Example, a Sale
                // with ARTotal 500, APTotal 100, deposit 50, total 300, PreferenceMoney 20 and
                // payments 80: BeforeARAPTotal = 350, BillArrears = 200, ARAPTotal = 350 + 300 -
                // 20 - 80 = 550. SaleBack subtracts the bill total instead of adding it. The WHERE
                // list limits the update to six bill types.
                string upBillTotalSql = @"UPDATE wbl SET     
	                                        YRYPTotal = CASE WHEN wbl.BillType IN ('SaleOrder','Sale','SaleBack','SaleBackChange') 
                                                        THEN  ISNULL(deposit,0) ELSE ISNULL(prepayment,0) END,
                                            BeforeARAPTotal = CASE WHEN wbl.BillType IN ('SaleOrder','Sale','SaleBack','SaleBackChange') 
                                                        THEN  ISNULL(ARTotal,0)-ISNULL(APTotal,0) - ISNULL(deposit,0) ELSE ISNULL(APTotal,0)-ISNULL(ARTotal,0) - ISNULL(prepayment,0) END,
                                            BillArrears = " + sumTotal + @" - PreferenceMoney-((SELECT ISNULL(SUM(CAST(PayTotal AS DECIMAL(18,8))),0) FROM dbo.Belrator_BillPay WHERE BillNumberID = '" + SqlText(billID) + @"')),
                                            ARAPTotal = CASE WHEN wbl.BillType IN ('SaleOrder','Sale','SaleBackChange') 
                                                        THEN  ISNULL(ARTotal,0)-ISNULL(APTotal,0) - ISNULL(deposit,0)+" + sumTotal + @" - PreferenceMoney - ((SELECT ISNULL(SUM(CAST(PayTotal AS DECIMAL(18,8))),0) FROM dbo.Belrator_BillPay WHERE BillNumberID = '" + SqlText(billID) + @"')) 
                                                        WHEN wbl.BillType IN ('SaleBack') 
                                                        THEN  ISNULL(ARTotal,0)-ISNULL(APTotal,0) - ISNULL(deposit,0)-" + sumTotal + @" - PreferenceMoney - ((SELECT ISNULL(SUM(CAST(PayTotal AS DECIMAL(18,8))),0) FROM dbo.Belrator_BillPay WHERE BillNumberID = '" + SqlText(billID) + @"')) 
                                                        WHEN  wbl.BillType IN ('BuyBack') 
                                                        THEN  ISNULL(APTotal,0)-ISNULL(ARTotal,0) - ISNULL(prepayment,0)-" + sumTotal + @" - PreferenceMoney - ((SELECT ISNULL(SUM(CAST(PayTotal AS DECIMAL(18,8))),0) FROM dbo.Belrator_BillPay WHERE BillNumberID = '" + SqlText(billID) + @"')) 
                                                        ELSE  ISNULL(APTotal,0)-ISNULL(ARTotal,0) - ISNULL(prepayment,0)+" + sumTotal + @" - PreferenceMoney - ((SELECT ISNULL(SUM(CAST(PayTotal AS DECIMAL(18,8))),0) FROM dbo.Belrator_BillPay WHERE BillNumberID = '" + SqlText(billID) + @"')) END

                                       FROM dbo.Belrator_Billindex wbl
                                             LEFT JOIN BranchBtype brb ON brb.BranchID = wbl.STypeID_ AND wbl.BTypeID_ = brb.BtypeID
                                       WHERE BillNumberID = '" + SqlText(billID) + @"' AND BillType IN ('BuyOrder','SaleOrder','Buy','Sale','SaleBack','SaleBackChange')";
                // Runs as one statement. Because of the LEFT JOIN, a bill with no BranchBtype row
                // for its branch and customer is still updated, and ISNULL treats the missing
                // balances as 0.
                DBManager.SQLDBManger.getDbHelper(dbName).ExecuteSql(upBillTotalSql);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 根据表头表体ID获取单据编码
        /// </summary>
        public override DataTable GetGetBillCodeFromGrasp(string DbName, string LoginID, string nWork, string BillType, string oldBillCode, string BillDate)
        {
            // Starts empty and is passed to the helper to be filled. If anything throws, this
            // empty table is returned.
            DataTable dt = new DataTable();
            // Each key maps to a parameter of PR_Belrator_GetGraspBillCode. BillCode is sent as an
            // empty string along with the inputs.
            Dictionary<string, object> ParticularsDic = new Dictionary<string, object>() { { "nWork", nWork }, { "BillType", BillType }, { "BillDate", BillDate }, { "oldBillCode", oldBillCode }, { "BillCode", "" } };
            try
            {
                // Copy() makes a new DataTable with the same columns and rows, and that table is
                // what the caller gets.
                dt = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table_GetBillCode("PR_Belrator_GetGraspBillCode", dt, ParticularsDic).Copy();
            }
            catch (Exception)
            {
            }
            // A failure in the procedure cannot be told apart from an empty result, because both
            // return an empty table.
            return dt;
        }

        /// <summary>
        /// 根据签到类型来获取列表
        /// </summary>
        /// <param name="SignType">0签到 1签退</param>
        public override DataSet GetListBySignType(string DbName, string strWhere, string SignType)
        {
            string where = "";
            // SignType maps to the opposite stored QianType: "0" selects rows with QianType '1',
            // and "1" selects rows with QianType '0'. Any other value adds no type filter.
            if (SignType == "0")
            {
                where = " and s.QianType='1' ";
            }
            else if (SignType == "1")
            {
                where = " and s.QianType='0' ";
            }
            else
            {

            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  s.LeaveAddress,s.Mileage,s.DayMileage ,s.BetweenTime ,s.LoadTime ,c.typeid Btypeid,S.QIANTYPE,S.ONLINETYPE,c.FullName FullName, EmployeeID,EmployeeName,DepartmentID,DepartmentName,Time,isnull(EndTime,'') EndTime,longitude,latitude,s.Address, ");
            strSql.Append(" Accuracy,s.obligate,s.obligate1,s.obligate2,s.obligate3,s.Comment   FROM Belrator_Signing s left join btype c ");
            // "where 1=1" lets each extra condition start with "and", whether or not the SignType
            // filter was added.
            strSql.Append("  on c.typeid  =s .BtypeID  where 1=1  " + where + "");
            // strWhere is added exactly as given after the fixed filters, so it must begin with a
            // connective such as "and ...". A null strWhere throws at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append("   " + strWhere + "");
            }
            // The GROUP BY names every selected column that is not aggregated, so it only merges
            // rows that are exact duplicates. Results are sorted by EmployeeID, then by Time
            // ascending.
            strSql.Append("  group by  s.LeaveAddress,s.Mileage,s.DayMileage ,s.BetweenTime ,s.LoadTime ,c.typeid ,c.FullName, EmployeeID,EmployeeName,DepartmentID,DepartmentName,Time,EndTime,longitude,latitude,s.Address, ");
            strSql.Append(" Accuracy,s.obligate,s.obligate1,s.obligate2,s.obligate3,s.Comment,S.QIANTYPE,S.ONLINETYPE order by EmployeeID,Time ASC    ");
            // Exceptions here are not caught and go to the caller, unlike most methods in this
            // class.
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        /// <summary>
        /// Edits one product (the ptype row with TypeID PTypeID_) from UPback. It returns "SUC",
        /// "FAI", "BarCodeRepeat", or a message about a duplicate code or barcode. Order of steps:
        /// uniqueness checks, single-field updates, PtypeStr rebuild, UpdateTag, the full update,
        /// then (only if code and name match exactly one row) barcodes, color and size links,
        /// basic-data refresh, prices and image. No transaction covers these steps, so an early
        /// return or a discarded exception leaves earlier writes in place.
        /// </summary>
        public override string UpdatePtypeFZ(string DbName, UpdatePFZ UPback)
        {
            DbHelperSQL dbhelper = DBManager.SQLDBManger.getDbHelper(DbName);
            string strSucOrFail = string.Empty;
            Dictionary<string, object> ParticularsDic = new Dictionary<string, object>();
            DataTable dt = new DataTable();
            // The prefix is added on every call before any check, so it is added again each time
            // the product is edited.
            UPback.Comment = "【果易修改】" + UPback.Comment;
            Dictionary<string, object> dict2 = new Dictionary<string, object>();

            try
            {
                //1判断编码是否重复
                string sql = "";
                // Rejects the edit when another product that is not deleted already has the
                // requested UserCode. The product being edited is left out by its TypeID.
                sql = " SELECT * FROM ptype WHERE UserCode='" + SqlText(UPback.UserCode) + "' and TypeID!='" + SqlText(UPback.PTypeID_) + "' AND  Deleted=0 ";
                DataTable pp = dbhelper.Query(sql).Tables[0];
                if (pp.Rows.Count > 0)
                {
                    // This return happens before any write, so nothing has changed yet.
                    return "商品编号重复!";
                }
                string issuedate = "";
                string Stopdate = "";
                sql = " SELECT * FROM ptype WHERE TypeID='" + SqlText(UPback.PTypeID_) + "' ";
                pp = dbhelper.Query(sql).Tables[0];
                if (pp.Rows.Count > 0)
                {
                    issuedate = pp.Rows[0]["IssueDate"].ToString();
                    Stopdate = pp.Rows[0]["StopDate"].ToString();
                }

                sql = " SELECT COUNT(*) num FROM ptype WHERE BarCode='" + SqlText(UPback.Barcode) + "' and TypeID!='" + SqlText(UPback.PTypeID_) + "' AND  Deleted=0  ";
                pp = dbhelper.Query(sql).Tables[0];
                // Rejects only when a barcode was given and another product that is not deleted
                // already uses it. The count query runs in both cases.
                if (UPback.Barcode.ToString() != "" && int.Parse(pp.Rows[0][0].ToString()) > 0)
                {
                    // This return also comes before any write.
                    return "商品条码重复!";
                }

                string PtypeStr = "";
                // Each field is updated separately, and only when it is not empty. PtypeStr is
                // cleared together with UserCode here and rebuilt below from the stored values.
                if (UPback.UserCode.ToString() != "")
                {
                    sql = " UPDATE ptype SET UserCode='" + SqlText(UPback.UserCode) + "',PtypeStr='" + PtypeStr + "'   WHERE TypeID='" + SqlText(UPback.PTypeID_) + "' ";
                    dbhelper.ExecuteSql(sql);
                }
                if (UPback.FullName.ToString() != "")
                {
                    sql = " UPDATE ptype SET FullName='" + SqlText(UPback.FullName) + "'   WHERE TypeID='" + SqlText(UPback.PTypeID_) + "' ";
                    dbhelper.ExecuteSql(sql);
                }
                if (UPback.Barcode.ToString() != "")
                {
                    sql = " UPDATE ptype SET BarCode='" + SqlText(UPback.Barcode) + "'   WHERE TypeID='" + SqlText(UPback.PTypeID_) + "' ";
                    dbhelper.ExecuteSql(sql);
                }
                // Reads back the stored values, with nulls turned into empty strings, so PtypeStr
                // matches what the row now holds rather than the raw request.
                string p2 = string.Format(" SELECT ISNULL(UserCode, '') UserCode, ISNULL(FullName, '') FullName, ISNULL(Namepy, '') Namepy, ISNULL(BarCode, '') BarCode,ISNULL(Standard,'') Standard FROM dbo.Ptype WHERE TypeID='" + SqlText(UPback.PTypeID_) + "' ");
                DataTable pp54 = dbhelper.Query(p2).Tables[0];
                string usercode = "";
                string ptypefullname = "";
                string ptypenamepy = "";
                string barcode = "";
                string standard = "";
                if (pp54.Rows.Count > 0)
                {
                    usercode = pp54.Rows[0]["UserCode"].ToString();
                    ptypefullname = pp54.Rows[0]["FullName"].ToString();
                    ptypenamepy = pp54.Rows[0]["Namepy"].ToString();
                    barcode = pp54.Rows[0]["BarCode"].ToString();
                    standard = pp54.Rows[0]["Standard"].ToString();
                }
                // Joins five fields with the separator "!@#$". For example, code A01, name Apple,
                // pinyin PG, barcode 123 and an empty standard give
                // "A01!@#$Apple!@#$PG!@#$123!@#$".
                PtypeStr = usercode + "!@#$" + ptypefullname + "!@#$" + ptypenamepy + "!@#$" + barcode + "!@#$" + standard;
                sql = " UPDATE ptype SET PtypeStr='" + SqlText(PtypeStr) + "'   WHERE TypeID='" + SqlText(UPback.PTypeID_) + "' ";
                dbhelper.ExecuteSql(sql);
                //更新Ptype表的UpdateTag
                try
                {
                    // XW_GetUpdateTag is called with the base type Ptype. The first cell of its
                    // result becomes this product's UpdateTag.
                    ParticularsDic = new Dictionary<string, object>() { { "BaseType", "Ptype" }, { "UpdateTag", "" } };
                    DataTable dtAma = new DataTable();
                    dtAma = dbhelper.sql_table_updatebtype("XW_GetUpdateTag", dtAma, ParticularsDic).Copy();
                    sql = "UPDATE ptype SET UpdateTag='" + dtAma.Rows[0][0].ToString() + "' WHERE TypeId='" + SqlText(UPback.PTypeID_) + "';  ";
                    dbhelper.ExecuteSql(sql);
                }
                catch
                {
                    // A failure here sets the status to "FAI", but the steps after it still run.
                    strSucOrFail = "FAI";
                }

                string formatid = "";
                // Finds the barcode plan by its PlanDetail text.
                DataTable dt2 = dbhelper.Query("SELECT PlanId FROM BarCodePlan WHERE PlanDetail='" + SqlText(UPback.BarPlan) + "'").Tables[0];
                if (dt2.Rows.Count > 0)
                {
                    if (dt2.Rows[0][0].ToString() != "")
                    {
                        formatid = dt2.Rows[0][0].ToString();
                    }
                    else
                    {
                        // An empty PlanId, or no matching plan below, falls back to format "1".
                        formatid = "1";
                    }
                }
                else
                {
                    formatid = "1";
                }

                // classid becomes "1" only when colors are given and sizes are not; every other
                // case gives "2". cspz is "1" in all four branches.
                string classid = "2";
                string cspz = "1";
                if (UPback.ColorIdList.Length == 0)
                {
                    if (UPback.SizeIdList.Length == 0)
                    {
                        cspz = "1";
                        classid = "2";
                    }
                    else
                    {
                        cspz = "1";
                        classid = "2";
                    }
                }
                else
                {
                    if (UPback.SizeIdList.Length == 0)
                    {
                        cspz = "1";
                        classid = "1";
                    }
                    else
                    {
                        cspz = "1";
                        classid = "2";
                    }
                }

                // Blank lists are replaced by "1" before the flag is worked out. Both "1" gives 3;
                // colors "1" with real sizes gives 2; real colors with sizes "1" gives 1; both
                // real leaves 0. The later update and the color and size links store these
                // replaced values.
                string AttributeFlagId = "0";
                if (UPback.ColorIdList.ToString().Trim() == "")
                {
                    UPback.ColorIdList = "1";
                }
                if (UPback.SizeIdList.ToString().Trim() == "")
                {
                    UPback.SizeIdList = "1";
                }
                if (UPback.ColorIdList == "1")
                {
                    if (UPback.SizeIdList == "1")
                    {
                        AttributeFlagId = "3";
                    }
                    else
                    {
                        AttributeFlagId = "2";
                    }
                }
                else
                {
                    if (UPback.SizeIdList == "1")
                    {
                        AttributeFlagId = "1";
                    }
                }

                try
                {
                    //在传入参数没传btypeid1的情况下,取原来的值。
                    string sqlPType = @"SELECT Standard,Area,btypeid1,Type FROM dbo.Ptype WHERE TypeID='" + SqlText(UPback.PTypeID_) + "'";
                    dt = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(sqlPType).Tables[0];
                    // Reads the current row so that a request with no BTypeID_ keeps the stored
                    // btypeid1 instead of clearing it.
                    if (dt.Rows.Count > 0 && dt != null)
                    {
                        if (string.IsNullOrEmpty(UPback.BTypeID_))
                        {
                            UPback.BTypeID_ = dt.Rows[0]["btypeid1"].ToString();
                        }
                    }
                    // Writes all editable columns at once from the request, including the ones
                    // already set above. Both Name and namepy take NamePy. Unlike the earlier
                    // single-field updates, empty request values overwrite the stored ones here.
                    string sqlUp = @"update ptype set Issuedate='" + SqlText(UPback.Issuedate) + "',btypeid1='" + SqlText(UPback.BTypeID_) + "',FullName='" + SqlText(UPback.FullName) + "', FORMATID='" + formatid + @"'
                                                    ,Name='" + SqlText(UPback.NamePy) + "',UserCode='" + SqlText(UPback.UserCode) + "',Standard='" + SqlText(UPback.Standard) + "',Type='" + SqlText(UPback.Type) + "',Area='" + SqlText(UPback.Area) + @"'
                                                    ,Comment='" + SqlText(UPback.Comment) + @"', 
                                                    namepy='" + SqlText(UPback.NamePy) + "', Barcode='" + SqlText(UPback.Barcode) + "', sizegroupid='" + SqlText(UPback.Sizegroupid) + "', ColorIdList='" + SqlText(UPback.ColorIdList) + "', SizeIdList='" + SqlText(UPback.SizeIdList) + "' where TypeID='" + SqlText(UPback.PTypeID_) + "'";
                    // A negative affected-row count, or any exception, returns "FAI" at once and
                    // skips every later step.
                    if (dbhelper.ExecuteNonQuery(sqlUp) < 0)
                    {
                        return "FAI";
                    }
                }
                catch
                {
                    return "FAI";
                }

                // Finds the product by the new UserCode and FullName together.
                string sql58 = "select typeid from ptype where usercode='" + SqlText(UPback.UserCode) + "' and fullname='" + SqlText(UPback.FullName) + "' ";
                DataTable dt3 = dbhelper.Query(sql58).Tables[0];
                // The rest runs only when exactly one product matches. New child rows are inserted
                // under the TypeID from dt3, while the deletes use PTypeID_.
                if (dt3.Rows.Count == 1)
                {
                    // Unlike the first barcode check, this query ignores empty barcodes in SQL. A
                    // clash sets the status to "BarCodeRepeat", but the color, size, price and
                    // image steps still run.
                    string sqltr = " SELECT COUNT(*) num FROM ptype WHERE BarCode='" + SqlText(UPback.Barcode) + "' and BarCode<>'' and TypeID!='" + SqlText(UPback.PTypeID_) + "' AND  Deleted=0  ";
                    DataTable ptype31 = dbhelper.Query(sqltr).Tables[0];
                    if (int.Parse(ptype31.Rows[0][0].ToString()) > 0)
                    {
                        strSucOrFail = "BarCodeRepeat";
                    }
                    else
                    {
                        try
                        {
                            // Existing barcode rows for the product are deleted first, then
                            // GeneratePtypeBar recreates them from the format, the barcode and the
                            // color and size lists. cspz, every AttributeId and AttributeFlagId
                            // are sent as "0".
                            string sql11 = " DELETE ptypebar  WHERE Ptypeid = '" + SqlText(UPback.PTypeID_) + "'";
                            dbhelper.ExecuteNonQuery(sql11);
                            dict2 = new Dictionary<string, object>()
                            {
                                {"Formatid" , formatid},
                                {"PtypeID" ,dt3.Rows[0][0].ToString()},
                                {"cspz" , "0"},
                                {"Barcode" , UPback.Barcode},
                                {"ColorIdList" , UPback.ColorIdList.ToString()==""?"1":UPback.ColorIdList.ToString()},
                                {"SizeIdList" , UPback.SizeIdList==""?"1":UPback.SizeIdList.ToString()},
                                {"AttributeId1" , "0"},
                                {"AttributeId2" , "0"},
                                {"AttributeId3" , "0"},
                                {"AttributeId4" , "0"},
                                {"AttributeId5" , "0"},
                                {"AttributeId6" , "0"},
                                {"AttributeId7" , "0"},
                                {"AttributeId8" , "0"},
                                {"AttributeId9" , "0"},
                                {"AttributeId10" , "0"},
                                {"AttributeId11" , "0"},
                                {"AttributeId12" , "0"},
                                {"AttributeId13" , "0"},
                                {"AttributeId14" , "0"},
                                {"AttributeId15" , "0"},
                                {"AttributeId16" , "0"},
                                {"Btypeid" , ""},
                                {"mode" , ""},
                                {"AttributeFlagId" , "0"}
                            };
                            // If barcode creation fails, the exception is discarded and the status
                            // does not change.
                            dbhelper.sql_table_runfz("GeneratePtypeBar", dict2);
                        }
                        catch
                        {
                        }
                    }

                    try
                    {
                        //插入颜色表
                        if (UPback.ColorIdList.Trim().Length > 0)
                        {
                            // A comma-separated list is split so each id gets its own statement.
                            if (UPback.ColorIdList.Contains(","))
                            {
                                string[] ColorId = UPback.ColorIdList.Split(',');
                                for (int i = 0; i < ColorId.Length; i++)
                                {
                                    // Each statement deletes the product's link for that color id
                                    // and then inserts it again with TransferFlag '0'. Links for
                                    // ids not in the list are left alone.
                                    dbhelper.ExecuteSql(@"delete from PtypeColor where PtypeId='" + SqlText(UPback.PTypeID_) + "' and ColorId='" + SqlText(ColorId[i].ToString()) + "' ;" +
                                        "INSERT INTO dbo.PtypeColor ( PtypeId, ColorId, TransferFlag ) VALUES  ( '" + dt3.Rows[0][0].ToString() + "','" + SqlText(ColorId[i].ToString()) + "', '0' ) ");
                                }
                            }
                            else
                            {
                                dbhelper.ExecuteSql(" delete from PtypeColor where PtypeId='" + SqlText(UPback.PTypeID_) + "' and ColorId='" + SqlText(UPback.ColorIdList) + "' ;" +
                                    "INSERT INTO dbo.PtypeColor ( PtypeId, ColorId, TransferFlag ) VALUES  ( '" + dt3.Rows[0][0].ToString() + "','" + SqlText(UPback.ColorIdList) + "', '0' ) ");
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Sizes follow the same delete-then-insert steps as colors, writing
                        // PtypeSize rows.
                        if (UPback.SizeIdList.Trim().Length > 0)
                        {
                            if (UPback.SizeIdList.Contains(","))
                            {
                                string[] SizeId = UPback.SizeIdList.Split(',');
                                for (int k = 0; k < SizeId.Length; k++)
                                {
                                    dbhelper.ExecuteSql(@" delete from PtypeSize where PtypeId='" + SqlText(UPback.PTypeID_) + "' and SizeId='" + SqlText(SizeId[k].ToString()) + "' ;" +
                                        "INSERT INTO dbo.PtypeSize ( PtypeId, SizeId, TransferFlag ) VALUES  ( '" + dt3.Rows[0][0].ToString() + "','" + SqlText(SizeId[k].ToString()) + "', '0' ) ");
                                }
                            }
                            else
                            {
                                dbhelper.ExecuteSql(@" delete from PtypeSize where PtypeId='" + SqlText(UPback.PTypeID_) + "' and SizeId='" + SqlText(UPback.SizeIdList) + "' ;" +
                                        "INSERT INTO dbo.PtypeSize ( PtypeId, SizeId, TransferFlag ) VALUES  ( '" + dt3.Rows[0][0].ToString() + "','" + SqlText(UPback.SizeIdList) + "', '0' ) ");
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Rebuilds ColorIdList from all PtypeColor rows of the product, so it also
                        // includes links kept from before this call. Each id is cast to FLOAT and
                        // then to text, joined with commas, and the last comma is removed. Ids 2
                        // and 5 give "2,5"; no rows give an empty string.
                        dbhelper.ExecuteSql(@" DECLARE @StrColorID VARCHAR(3000);
                                                                    DECLARE @LinkStr VARCHAR(100);
                                                                    SET @StrColorID = '';
                                                                    SET @LinkStr=',';
                                                                    SELECT @StrColorID = @StrColorID+Cast(Cast(ColorId as FLOAT) as varchar(20))+@LinkStr  FROM PtypeColor WHERE PtypeId='" + SqlText(UPback.PTypeID_) + @"'
                                                                    UPDATE Ptype SET ColorIdList=CASE WHEN Len(@StrColorID)>0 THEN SUBSTRING(@StrColorID,1,Len(@StrColorID)-1)  ELSE '' END 
                                                                    WHERE TypeID='" + SqlText(UPback.PTypeID_) + "'");

                        // The same rebuild for SizeIdList, from PtypeSize.
                        dbhelper.ExecuteSql(@" DECLARE @StrSizeID VARCHAR(3000);
                                                                    DECLARE @LinkStr VARCHAR(100);
                                                                    SET @StrSizeID = '';
                                                                    SET @LinkStr=',';
                                                                    SELECT @StrSizeID = @StrSizeID+Cast(Cast(SizeID as FLOAT) as varchar(20))+@LinkStr  FROM PtypeSize WHERE PtypeId='" + SqlText(UPback.PTypeID_) + @"'
                                                                    UPDATE Ptype SET SizeIdList=CASE WHEN Len(@StrSizeID)>0 THEN SUBSTRING(@StrSizeID,1,Len(@StrSizeID)-1)  ELSE '' END 
                                                                    WHERE TypeID='" + SqlText(UPback.PTypeID_) + "' ");
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        // Passes the highest UpdateTag of all products, not only this one, to
                        // xw_GetBasicData with mode "P". Failures are ignored.
                        string sql2 = "  SELECT  MAX(UpdateTag) UpdateTag FROM Ptype  ";
                        DataTable dtUpdateTag = dbhelper.Query(sql2).Tables[0];
                        if (dtUpdateTag.Rows.Count > 0)
                        {
                            dict2 = new Dictionary<string, object>() { { "cMode", "P" }, { "nUpdateTag", dtUpdateTag.Rows[0]["UpdateTag"].ToString() } };
                            bool basicDataOk = dbhelper.sql_table_runfzz("xw_GetBasicData", dict2);
                        }
                    }
                    catch
                    {
                    }
                    #region 修改价格
                    string billbuf = "修改价格前";
                    string strbuf = "商品id" + UPback.PTypeID_ + ",价格:" + JsonConvert.SerializeObject(UPback.PriceList);
                    try
                    {
                        foreach (PriceList item in UPback.PriceList)
                        {
                            // A blank price becomes "0" for the Ptype columns. The PTypePrice step
                            // below tests the raw value, so a blank price deletes that price type
                            // instead of storing 0.
                            string priceValue = string.IsNullOrWhiteSpace(item.PriceValue) ? "0" : item.PriceValue;
                            string priceTypeid;
                            // The "88881" price type is written only to Ptype.MininumPrice and
                            // never to PTypePrice.
                            if (item.PriceType == "88881")
                            {
                                //写最低售价
                                sql = @"UPDATE Ptype SET MininumPrice='" + SqlText(priceValue) + "' WHERE TypeID='" + SqlText(UPback.PTypeID_) + @"'";
                                dbhelper.ExecuteSql(sql);
                            }
                            else
                            {
                                priceTypeid = item.PriceType;
                                // RetailPrice updates the Ptype column and is then stored in
                                // PTypePrice under the id LSSJ1. Any other PriceType text is used
                                // as the price type id as it stands.
                                if (item.PriceType == "RetailPrice")
                                {
                                    sql = @"UPDATE Ptype SET RetailPrice='" + SqlText(priceValue) + "' WHERE TypeID='" + SqlText(UPback.PTypeID_) + @"'";
                                    dbhelper.ExecuteSql(sql);
                                    priceTypeid = "LSSJ1";
                                }
                                //写PTypePrice表
                                if (string.IsNullOrWhiteSpace(item.PriceValue))
                                {
                                    // A blank price removes that product's row for this price
                                    // type.
                                    string sql2 = @"DELETE  ptypeprice WHERE ptypeid = '" + SqlText(UPback.PTypeID_) + "' AND PriceTypeid='" + SqlText(priceTypeid) + @"'";
                                    dbhelper.ExecuteSql(sql2);
                                }
                                else
                                {
                                    dict2 = new Dictionary<string, object>() { { "priceTypeid", priceTypeid }, { "Ptypeid", UPback.PTypeID_ }, { "price", item.PriceValue } };
                                    // Prices that are not blank go through fzWriteBasePrice with
                                    // the raw value. Because the try wraps the whole foreach, one
                                    // failing item ends the loop for all the items after it.
                                    dbhelper.sql_table_runfzz("fzWriteBasePrice", dict2);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    #endregion

                    // The image step runs only for a non-empty base64 string. Invalid base64
                    // throws inside the try and skips the whole step.
                    if (UPback.Img != "")
                    {
                        try
                        {
                            byte[] bImg = Convert.FromBase64String(UPback.Img);
                            // The bytes are saved through ImageClass first. Then the slot-1 row in
                            // Belrator_PtypeImage is replaced with the returned URL and the
                            // current time as text in style 121 (yyyy-mm-dd hh:mi:ss.mmm).
                            string UrlPath = ImageClass.SavePtypeImage(bImg, DbName);//拿到网址
                            // The old URL is read before the row is replaced, so its file can be
                            // deleted afterwards.
                            string strSelect = "select ImageUrl FROM  Belrator_PtypeImage where PtypeID_='" + SqlText(UPback.PTypeID_) + "' and NubCount='1'";
                            DataTable dtImageExists = dbhelper.Query(strSelect).Tables[0];
                            string str = " delete from Belrator_PtypeImage where NubCount='1' and PtypeID_='" + SqlText(UPback.PTypeID_) + "';  insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values ('" + SqlText(UPback.PTypeID_) + "','1','" + SqlText(UrlPath) + "',CONVERT(VARCHAR(50),GETDATE(),121))";
                            bool flag = dbhelper.ExecuteNonQuery(str) > 0;
                            // The old image file is removed only when the delete and insert
                            // changed rows and a row existed before.
                            if (flag && dtImageExists.Rows.Count > 0 && dtImageExists != null)
                            {
                                ImageClass.DeletedPtypeImage(dtImageExists.Rows[0]["ImageUrl"].ToString());//删除原来的图片
                            }
                            // The raw bytes are passed as a parameter, not as text. The update
                            // targets the default graph row (def=1).
                            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@image", bImg) };//保存到数据库

                            sql = " update    PTypeGraph  set PTypeID='" + dt3.Rows[0][0].ToString() + "',Graph=@image  where  def=1 AND   PTypeID ='" + dt3.Rows[0][0].ToString() + "'";
                            // When the update changes no row, a new PTypeGraph row is inserted
                            // with the same bytes.
                            if (dbhelper.ExecuteSql(sql.ToString(), parameters) < 1)
                            {
                                sql = @"insert into PTypeGraph (PTypeID,Graph)  values ('" + dt3.Rows[0][0].ToString() + "',@image) ";
                                dbhelper.ExecuteSql(sql, parameters);
                            }
                        }
                        catch
                        {
                        }

                    }

                    #region 日志
                    billbuf = "修改价格后";
                    strbuf = "商品id:" + UPback.PTypeID_;
                    // Adds each PtypePrice row as PriceTypeid:Price right after the product id
                    // text, with no separator between pairs. Rows LSSJ1 at 10 and P2 at 8 give
                    // "...LSSJ1:10P2:8".
                    sql = @"SELECT * FROM dbo.PtypePrice  WHERE Ptypeid='" + SqlText(UPback.PTypeID_) + "'";
                    DataTable pp101 = dbhelper.Query(sql).Tables[0];
                    if (pp101.Rows.Count > 0)
                    {
                        for (int i = 0; i < pp101.Rows.Count; i++)
                        {
                            strbuf = strbuf + pp101.Rows[i]["PriceTypeid"].ToString() + ":" + pp101.Rows[i]["Price"].ToString();
                        }
                    }
                    #endregion
                }
            }
            catch
            {

            }
            // An empty status maps to "SUC". Otherwise the recorded "FAI" or "BarCodeRepeat" is
            // returned.
            return strSucOrFail == string.Empty ? "SUC" : strSucOrFail;
        }

        /// <summary>
        /// Returns true when the bill for a batch number is not yet fully stored: there is no
        /// indexed Vchcode, no header row, or a header with no detail rows. It returns false only
        /// when the header and every detail query it runs find rows.
        /// </summary>
        public override bool IfDataTrue(string DbName, string billnumberid, string BillType)//判断签借明细表和表头数据是否传输成功
        {
            bool flag = false;
            // GetBillcode returns the newest Vchcode for the batch, or an empty string if none is
            // indexed.
            string vchcode = GetBillcode(DbName, billnumberid);
            if (vchcode == "")
            {
                flag = true;
                return flag;
            }

            string sqlbak = string.Empty;
            string sqlbakdetail = string.Empty;
            // Collection, payment and money-transfer bills are checked in MoneyBill and
            // MoneyBillA. Every other type is checked in bakdly and bakdlydetail.
            if (BillType == "CollectionBill" || BillType == "PayBill" || BillType == "MoveMoneyBill")
            {
                sqlbak = " SELECT * FROM dbo.MoneyBill where Vchcode='" + vchcode + "' ";
                DataTable dtblill = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(sqlbak).Tables[0];
                #region 表头
                if (dtblill.Rows.Count > 0)
                {
                    for (int i = 0; i < dtblill.Rows.Count; i++)
                    {
                        // The detail query depends only on vchcode, so every header row repeats
                        // the same check. One empty result returns true.
                        sqlbakdetail = " SELECT * FROM dbo.MoneyBillA where  Vchcode='" + vchcode + "' ";
                        DataTable dtdetail = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(sqlbakdetail).Tables[0];
                        if (dtdetail.Rows.Count < 1)
                        {
                            flag = true;
                            return flag;
                        }
                        else
                        {

                        }
                    }
                }
                else
                {
                    flag = true;
                    return flag;
                }
                #endregion
            }
            else
            {
                // vchcode is put into the SQL without quotes here. Only header rows whose PHRows
                // is not '0' are counted.
                sqlbak = " SELECT PHRows,DlyOrder FROM bakdly where Vchcode=" + vchcode + " and  PHRows!='0' ";

                DataTable dtbakdly = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(sqlbak).Tables[0];

                #region 表头
                if (dtbakdly.Rows.Count > 0)
                {
                    for (int i = 0; i < dtbakdly.Rows.Count; i++)
                    {
                        // Each header row's PHRows and DlyOrder pair must have at least one
                        // bakdlydetail row. The first pair with none returns true.
                        string sqlbakdlydetail = " SELECT CostTotal,PHRows,* FROM bakdlydetail where PHRows='" + dtbakdly.Rows[i]["PHRows"].ToString() + "' and DlyOrder='" + dtbakdly.Rows[i]["DlyOrder"].ToString() + "'; ";
                        DataTable dtbakdlydetail = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(sqlbakdlydetail).Tables[0];

                        if (dtbakdlydetail.Rows.Count < 1)
                        {
                            flag = true;
                            return flag;
                        }
                    }
                }
                else
                {
                    // Having no header row with a nonzero PHRows also counts as not yet stored.
                    flag = true;
                    return flag;
                }
                #endregion
            }
            // Reached only when every check found data, so false means the header and the details
            // are present.
            return flag;
        }
        /// <summary>
        /// 根据批次号判断数据是否已经入库
        /// </summary>
        public string GetBillcode(string DbName, string billnumberid)
        {
            // A batch number can have several index rows. Sorting by num descending picks the row
            // with the highest num.
            string sqlse = " select top 1 Vchcode from Belrator_BillIndex  where BillNumberID='" + SqlText(billnumberid) + "'  order by num desc ";
            DataTable dt = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(sqlse).Tables[0];
            // The empty string is the "not found" value that IfDataTrue tests for.
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }
        /// <summary>
        /// 判断是否已经存在第三方单号——订单
        /// </summary>
        public override bool IfEXistsBillcode(string DbName, string billnumberid, string billtypeid)
        {
            bool isright = false;
            //根据传入的单据编码获取该单号是否在dlyndx中存在
            string sql = "";
            string sqlcheck = "";
            // Finds the newest BillCode recorded for the batch in Belrator_BillIndex.
            sql = " select top 1 BillCode from Belrator_BillIndex  where BillNumberID='" + SqlText(billnumberid) + "'  order by num desc ";
            DataTable dt = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];

            if (dt.Rows.Count > 0)
            {
                // The bill counts as present only if dlyndx has a row with that Number and draft
                // '2'.
                sqlcheck = " select top 1 * from dlyndx where Number='" + SqlText(dt.Rows[0][0].ToString()) + "' AND draft='2' ";
            }

            // With no index row, sqlcheck stays empty and the method returns false without a
            // second query.
            if (sqlcheck == "")
            {
                return isright;
            }
            else
            {
                DataTable pp = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(sqlcheck).Tables[0];
                if (pp.Rows.Count > 0)
                {
                    isright = true;
                }
            }
            return isright;
        }

        /// <summary>
        /// 判断库存是否启用
        /// </summary>
        public override bool IfoverExists(string DbName, string billtype, string vchcode)
        {
            StringBuilder strSql = new StringBuilder();
            if (billtype == "BuyOrder" || billtype == "SaleOrder")
            {
                // For BuyOrder and SaleOrder, sums ToQty over the order's DlyNdxOrder rows. The
                // cast to DECIMAL(10,0) rounds, so a total of 0.4 becomes 0 and gives false.
                strSql.Append(" SELECT  CAST(SUM(ToQty)  AS DECIMAL(10,0)) AS ToQty FROM DlyNdxOrder WHERE  vchcode='" + SqlText(vchcode) + "' ");
            }
            bool isright = false;

            DataTable ptype1 = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString()).Tables[0];
            // The DBNull test has to come before int.Parse, because SUM over no rows gives NULL.
            // The text of NULL is empty and would not parse.
            if (ptype1.Rows.Count > 0 && ptype1.Rows[0][0] != DBNull.Value)
            {
                // True only when the rounded total is above 0.
                if (int.Parse(ptype1.Rows[0][0].ToString()) > 0)
                {
                    isright = true;
                }
            }
            return isright;
        }

        /// <summary>
        /// 判断是否已经完成采购
        /// </summary>
        public override bool IfusedExists(string DbName, string billtype, string vchcode)
        {
            StringBuilder strSql = new StringBuilder();
            if (billtype == "BuyOrder" || billtype == "SaleOrder")
            {
                // Same ToQty total test as IfoverExists: true only for an order whose summed ToQty
                // rounds to more than 0.
                strSql.Append(" SELECT  CAST(SUM(ToQty)  AS DECIMAL(10,0)) AS ToQty FROM DlyNdxOrder WHERE  vchcode='" + SqlText(vchcode) + "' ");
            }
            bool isright = false;

            DataTable ptype1 = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString()).Tables[0];
            // A NULL sum, which happens when no DlyNdxOrder rows match, returns false.
            if (ptype1.Rows.Count > 0 && ptype1.Rows[0][0] != DBNull.Value)
            {
                if (int.Parse(ptype1.Rows[0][0].ToString()) > 0)
                {
                    isright = true;
                }
            }
            return isright;
        }
        /// <summary>
        /// 判断是否已经完成采购(判断 vchcode 进出存是否已经有数据)
        /// </summary>
        public override bool IfztExists(string DbName, string billtype, string vchcode)
        {
            StringBuilder strSql = new StringBuilder();
            if (billtype == "BuyOrder" || billtype == "SaleOrder")
            {
                // Orders are counted in dlyndxorder by vchcode alone.
                strSql.Append("select count(*) count from dlyndxorder ");
                strSql.Append(" where vchcode='" + SqlText(vchcode) + "'   ");
            }
            else
            {
                strSql.Append("select count(*) count from DlyNdx");
                // Other bill types count only DlyNdx rows whose draft is '1'.
                strSql.Append(" where vchcode='" + SqlText(vchcode) + "' and draft='1'");
            }

            bool isright = false;
            DataTable ptype1 = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString()).Tables[0];
            // COUNT(*) always returns one row, so the row check only guards against an empty
            // result table. True when the count is above 0.
            if (ptype1.Rows.Count > 0)
            {
                if (int.Parse(ptype1.Rows[0][0].ToString()) > 0)
                {
                    isright = true;
                }
            }
            return isright;
        }
    }
}
