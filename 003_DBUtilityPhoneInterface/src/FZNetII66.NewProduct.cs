/*
 * Creates a product record from a phone request and builds three result tables for a daily store
 * and payment report, each through the database helper picked by DbName. InsertPtype rejects a
 * duplicate user code or barcode. It maps the bar plan to a plan id and fills a parameter
 * dictionary for the FzInsertP procedure. It then finds the new row by user code and full name,
 * and uses that typeid for barcodes, colour and size links, a sync call, prices and an image.
 * GetListFZ loads the user's permissions first, then fills two tables through ref parameters and
 * returns a per-store summary. EscapeSqlText doubles single quotes in the request text that is
 * joined into the SQL.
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
    partial class FZNetII66 : BasePhoneInterface
    {
        /// <summary>
        /// 资料保存
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="UPback"></param>
        /// <returns></returns>
        public override string InsertPtype(string DbName, InsertP UPback)
        {
            // One helper is resolved here and used for most calls. The sync step further down
            // resolves it again through getDbHelper instead of reusing SQLDB.
            DbHelperSQL SQLDB = SQLDBManger.getDbHelper(DbName);
            Dictionary<string, object> pare = new Dictionary<string, object>();
            // The prefix is added to the caller's object before it is copied into pare["Comment"],
            // so the stored comment always starts with it. Passing the same object in twice adds
            // the prefix twice.
            UPback.Comment = "【果易新增】" + UPback.Comment;
            #region 判断条码和助记

            // Any exception in the duplicate checks, such as a null UserCode or Barcode failing on
            // ToString, is swallowed. The insert then goes ahead without that check.
            try
            {
                // An empty user code skips the uniqueness check. Several products may therefore be
                // saved with no user code.
                if (UPback.UserCode.ToString() != "")
                {
                    // Only rows with Deleted=0 count, so a deleted product's code can be reused.
                    // Quotes are doubled first, so the code O'K is sent as O''K.
                    string ssusercode = "  SELECT COUNT(*) num FROM dbo.Ptype WHERE UserCode='" + EscapeSqlText(UPback.UserCode.ToString()) + "' AND Deleted=0  ";
                    DataTable numdt = SQLDB.Query(ssusercode).Tables[0];
                    if (int.Parse(numdt.Rows[0][0].ToString()) > 0)
                    {
                        // Returns a marker string instead of a typeid. Callers must tell these
                        // markers apart from a real id.
                        return "UsercodeRepeat";
                    }
                }
                if (UPback.Barcode.ToString() != "")
                {
                    string cs = " SELECT COUNT(*) num FROM ptype WHERE BarCode='" + EscapeSqlText(UPback.Barcode) + "' AND Deleted=0   ";
                    DataTable numdt = SQLDB.Query(cs).Tables[0];
                    if (int.Parse(numdt.Rows[0][0].ToString()) > 0)
                    {
                        return "BarCodeRepeat";
                    }
                }
            }
            catch { }
            #endregion


            #region 商品条码规则
            string formatid = "";

            //商品条码规则
            string gcodetype = "";
            // Codes 1, 2 and 3 become the plan description text looked up below. Any other value
            // is used as the description itself.
            if (UPback.BarPlan == "1")//款号
            {
                gcodetype = "商品";

            }
            else if (UPback.BarPlan == "2")//款号+颜色+尺码
            {
                gcodetype = "商品+颜色+尺码";
            }
            else if (UPback.BarPlan == "3")//款号+尺码+颜色
            {
                gcodetype = "商品+尺码+颜色";
            }
            else
            {
                gcodetype = UPback.BarPlan;
            }

            // Finds the plan id whose PlanDetail matches the text. When several rows match, only
            // the first row's PlanId is used.
            DataTable dt1 = SQLDB.Query("SELECT PlanId FROM BarCodePlan WHERE PlanDetail='" + EscapeSqlText(gcodetype) + "'").Tables[0];
            if (dt1.Rows.Count > 0)
            {
                if (dt1.Rows[0][0].ToString() != "")
                {
                    formatid = dt1.Rows[0][0].ToString();
                }
                else
                {
                    // An empty PlanId falls back to plan 1, the same as when no row matches.
                    formatid = "1";
                }
            }
            else
            {
                formatid = "1";
            }


            #endregion

            #region 资料保存try


            //声明参数列表结构
            //1、新增时颜色尺码判断   
            string cspz = "0";
            // Blank colour and size lists are replaced with "1", which the cspz branches below
            // treat as "none". For example, ColorIdList "" with SizeIdList "3,4" becomes "1" and
            // "3,4", giving cspz "2".
            if (UPback.ColorIdList.ToString().Trim() == "")
            {
                UPback.ColorIdList = "1";
            }
            if (UPback.SizeIdList.ToString().Trim() == "")
            {
                UPback.SizeIdList = "1";
            }
            // cspz stays "0" only when both lists hold values other than "1". For example, colours
            // "2,5" with sizes "3" keep "0".
            if (UPback.ColorIdList == "1")
            {
                if (UPback.SizeIdList == "1")
                {
                    cspz = "3";//无颜色无尺码
                }
                else
                {
                    cspz = "2";//无颜色有尺码
                }
            }
            else
            {
                if (UPback.SizeIdList == "1")
                {
                    cspz = "1";//有颜色无尺码

                }
            }
            pare["Parid"] = UPback.Parid;
            pare["dbname"] = "PTYPE";
            pare["FullName"] = UPback.FullName;
            pare["Name"] = UPback.NamePy;
            pare["UserCode"] = UPback.UserCode;
            pare["Standard"] = UPback.Standard;
            pare["Type"] = UPback.Type;

            pare["Area"] = UPback.Area;
            pare["Unit1"] = UPback.Unit1;
            pare["Unit2"] = UPback.Unit2;
            pare["UnitRate1"] = "1";
            // The second unit rate is read from UnitRate3. The first unit rate is always "1".
            pare["UnitRate2"] = UPback.UnitRate3;
            pare["preprice1"] = 0;
            pare["preprice2"] = 0;
            pare["preprice3"] = 0;
            pare["preprice4"] = 0;
            pare["retailprice"] = 0;
            pare["minprice"] = 0;
            pare["LifeMonth"] = "1";
            pare["LifeDay"] = "1";
            pare["CostMode"] = "0";
            pare["Comment"] = UPback.Comment;
            pare["namepy"] = UPback.NamePy;
            pare["Barcode"] = UPback.Barcode;
            pare["sizegroupid"] = UPback.Sizegroupid;
            pare["colorgroupid"] = "1";
            pare["breakwarn"] = "0";
            pare["Formatid"] = formatid;
            pare["cspz"] = cspz;
            pare["backRec"] = "";
            pare["material"] = "";
            pare["season"] = "";
            pare["category"] = "";
            pare["year"] = "";
            pare["trade"] = "";
            pare["stop"] = "";
            pare["discount"] = "1";
            pare["discount1"] = "1";
            pare["discount2"] = "1";
            pare["discount3"] = "1";
            pare["newtypeid"] = "";
            // StopDate is the issue date plus 90 days in yyyy-MM-dd form, or a fixed far-future
            // date when no issue date is given. Issue date text that Convert.ToDateTime cannot
            // parse throws here, outside any catch.
            pare["StopDate"] = !string.IsNullOrEmpty(UPback.Issuedate)
                      ? Convert.ToDateTime(UPback.Issuedate).AddDays(90).ToString("yyyy-MM-dd")
                      : new DateTime(2050, 12, 31).ToString("yyyy-MM-dd");
            pare["ColorIdList"] = UPback.ColorIdList;
            pare["SizeIdList"] = UPback.SizeIdList;
            pare["iPa1"] = "0";
            pare["iPa2"] = "0";
            pare["iPa3"] = "0";
            pare["iPa4"] = "0";
            // With no issue date, today's date in yyyy-MM-dd is stored instead.
            pare["Issuedate"] = !string.IsNullOrEmpty(UPback.Issuedate) ? UPback.Issuedate : DateTime.Now.ToString("yyyy-MM-dd");
            pare["btypeid"] = UPback.BTypeID_;
            pare["changerule"] = "3";
            pare["Custom1"] = "";
            pare["Custom2"] = "";
            pare["Custom3"] = "";
            pare["Custom4"] = "";
            pare["Custom5"] = "";
            pare["singleunit"] = "0";
            pare["BuyUnit"] = "1";
            pare["SaleUnit"] = "1";
            pare["PhUnit"] = "1";
            pare["GoodsUnit"] = "1";
            pare["AttributeId1"] = "0";
            pare["AttributeId2"] = "0";
            pare["AttributeId3"] = "0";
            pare["AttributeId4"] = "0";
            pare["AttributeId5"] = "0";
            pare["AttributeId6"] = "0";
            pare["AttributeId7"] = "0";
            pare["AttributeId8"] = "0";
            pare["AttributeId9"] = "0";
            pare["AttributeId10"] = "0";
            pare["AttributeId11"] = "0";
            pare["AttributeId12"] = "0";
            pare["AttributeId13"] = "0";
            pare["AttributeId14"] = "0";
            pare["AttributeId15"] = "0";
            pare["AttributeId16"] = "0";
            pare["UseGoodNumber"] = "0";
            pare["UseGoodValidDate"] = "0";
            pare["AutoGoodNumber"] = "0";
            pare["ValidDay"] = "0";
            pare["OrderLength"] = "4";
            pare["GoodsNumberRuleID"] = "0";
            pare["DUUnit"] = "";
            pare["StockType"] = "0";
            pare["AccountingCourses"] = "0000100001";
            pare["operatorid"] = "";
            pare["brandid"] = "";
            pare["lengths"] = "";
            pare["widths"] = "";
            pare["heights"] = "";
            pare["roughweight"] = "";
            pare["netweight"] = "";
            pare["volume"] = "";
            pare["buyday"] = "0";
            pare["computation"] = "0";
            pare["integral2"] = "0";




            // FzInsertP is run with the full parameter set. The new product's id is not taken from
            // its result; the lookup below supplies it.
            DataTable dt = new DataTable();
            //新增商品
            dt = SQLDB.sql_table_fznet93("FzInsertP", dt, pare).Copy();

            string result = "";

            //查询商品信息
            string sql = "select typeid from ptype where usercode='" + EscapeSqlText(UPback.UserCode) + "' and fullname='" + EscapeSqlText(UPback.FullName) + "' and Deleted=0 ";
            DataTable queryDt = SQLDB.Query(sql).Tables[0];
            // The barcode, colour, size, sync, price and image steps run only when exactly one
            // product matches.
            if (queryDt.Rows.Count == 1)
            {
                #region 判断条码是否重复
                string s = " SELECT COUNT(*) num FROM ptype WHERE BarCode='" + queryDt.Rows[0][0].ToString() + "' and TypeID!='" + queryDt.Rows[0][0].ToString() + "'  ";
                DataTable numdt = SQLDB.Query(s).Tables[0];
                if (int.Parse(numdt.Rows[0][0].ToString()) > 0)
                {
                    result = "BarCodeRepeat";
                }
                else
                {
                    #region 修改条码
                    // Generates barcodes for the new typeid through GeneratePtypeBar, with cspz
                    // "0" and all attribute ids zero. Any error is swallowed, and the remaining
                    // steps still run.
                    try
                    {
                        pare = new Dictionary<string, object>();
                        pare["Formatid"] = formatid;
                        pare["PtypeID"] = queryDt.Rows[0][0].ToString();
                        pare["cspz"] = "0";
                        pare["Barcode"] = UPback.Barcode;
                        // The lists were already replaced with "1" when blank, so these fallbacks
                        // only see the normalised values.
                        pare["ColorIdList"] = UPback.ColorIdList.ToString() == "" ? "1" : UPback.ColorIdList.ToString();
                        pare["SizeIdList"] = UPback.SizeIdList == "" ? "1" : UPback.SizeIdList.ToString();
                        pare["AttributeId1"] = "0";
                        pare["AttributeId2"] = "0";
                        pare["AttributeId3"] = "0";
                        pare["AttributeId4"] = "0";
                        pare["AttributeId5"] = "0";
                        pare["AttributeId6"] = "0";
                        pare["AttributeId7"] = "0";
                        pare["AttributeId8"] = "0";
                        pare["AttributeId9"] = "0";
                        pare["AttributeId10"] = "0";
                        pare["AttributeId11"] = "0";
                        pare["AttributeId12"] = "0";
                        pare["AttributeId13"] = "0";
                        pare["AttributeId14"] = "0";
                        pare["AttributeId15"] = "0";
                        pare["AttributeId16"] = "0";
                        pare["Btypeid"] = "";
                        pare["mode"] = "";
                        pare["AttributeFlagId"] = "0";
                        SQLDB.sql_table_runfz("GeneratePtypeBar", pare);
                    }
                    catch { }
                    #endregion
                }
                #endregion

                #region 保存商品颜色

                try
                {

                    // Blank lists became "1" earlier, so this branch always runs. A product sent
                    // with no colours gets one PtypeColor row with ColorId 1.
                    if (UPback.ColorIdList.Trim().Length > 0)
                    {
                        if (UPback.ColorIdList.Contains(","))
                        {
                            // A list such as "2,5" gives two rows. A trailing comma in "2," gives
                            // a second row with an empty ColorId.
                            string[] color = UPback.ColorIdList.Split(',');
                            for (int i = 0; i < color.Length; i++)
                            {
                                // Each colour is a separate statement. If one insert fails, the
                                // catch below ends the loop, and colours already inserted stay in
                                // place.
                                SQLDB.ExecuteSql(" INSERT INTO dbo.PtypeColor ( PtypeId, ColorId, TransferFlag ) VALUES  ( '" + queryDt.Rows[0][0].ToString() + "','" + EscapeSqlText(color[i].ToString()) + "', '0' ) ");
                            }
                        }
                        else
                        {
                            SQLDB.ExecuteSql(" INSERT INTO dbo.PtypeColor ( PtypeId, ColorId, TransferFlag ) VALUES  ( '" + queryDt.Rows[0][0].ToString() + "','" + EscapeSqlText(UPback.ColorIdList) + "', '0' ) ");
                        }
                    }
                }
                catch { }
                #endregion

                #region 保存商品尺码
                try
                {
                    // Mirrors the colour step for PtypeSize. A blank size list, stored as "1",
                    // still inserts SizeId 1.
                    if (UPback.SizeIdList.Trim().Length > 0)
                    {

                        if (UPback.SizeIdList.Contains(","))
                        {
                            string[] color = UPback.SizeIdList.Split(',');
                            for (int i = 0; i < color.Length; i++)
                            {
                                SQLDB.ExecuteSql(" INSERT INTO dbo.PtypeSize ( PtypeId, SizeId, TransferFlag ) VALUES  ( '" + queryDt.Rows[0][0].ToString() + "','" + EscapeSqlText(color[i].ToString()) + "', '0' ) ");
                            }
                        }
                        else
                        {
                            SQLDB.ExecuteSql(" INSERT INTO dbo.PtypeSize ( PtypeId, SizeId, TransferFlag ) VALUES  ( '" + queryDt.Rows[0][0].ToString() + "','" + EscapeSqlText(UPback.SizeIdList) + "', '0' ) ");
                        }
                    }
                }
                catch { }
                #endregion
                #region 同步商品

                // Reads the highest UpdateTag across all products and passes it to xw_GetBasicData
                // with mode "P". The returned flag is ignored, and any exception is swallowed.
                sql = "SELECT  MAX(UpdateTag) UpdateTag FROM Ptype  ";
                DataTable tpdt = SQLDB.Query(sql).Tables[0];
                if (tpdt.Rows.Count > 0)
                {
                    try
                    {
                        pare = new Dictionary<string, object>();
                        pare["cMode"] = "P";
                        pare["nUpdateTag"] = tpdt.Rows[0]["UpdateTag"].ToString();
                        bool tempob = SQLDBManger.getDbHelper(DbName).sql_table_runfzzbar("xw_GetBasicData", pare);

                    }
                    catch { }
                }
                #endregion

                #region 删除商品有先存在价格
                // Existing prices for the product are removed first, so the request's price list
                // replaces them rather than merging with them.
                pare = new Dictionary<string, object>();
                pare["ptypeid"] = queryDt.Rows[0][0].ToString();
                bool bresult = SQLDB.sql_table_runfz("DeletePtypePrice", pare);
                #endregion
                #region 保存商品价格

                // Type "88881" writes only the MininumPrice column. Type "RetailPrice" writes the
                // RetailPrice column and is also sent to fzWriteBasePrice as "LSSJ1". Every other
                // type goes to fzWriteBasePrice unchanged. Errors in this loop are not caught
                // here.
                foreach (PriceList pl in UPback.PriceList)
                {
                    string pricetype;
                    if (pl.PriceType == "88881")
                    {
                        string sqlupdate = "UPDATE Ptype SET MininumPrice='" + EscapeSqlText(pl.PriceValue) + "' WHERE TypeID='" + queryDt.Rows[0][0].ToString() + "'";
                        SQLDB.ExecuteSql(sqlupdate);
                    }
                    else
                    {
                        pricetype = pl.PriceType;
                        if (pl.PriceType == "RetailPrice")
                        {
                            string sqlupdate = "UPDATE Ptype SET RetailPrice='" + EscapeSqlText(pl.PriceValue) + "' WHERE TypeID='" + queryDt.Rows[0][0].ToString() + "'";
                            SQLDB.ExecuteSql(sqlupdate);
                            pricetype = "LSSJ1";
                        }

                        pare = new Dictionary<string, object>() { 
            {"priceTypeid",pricetype},
                {"Ptypeid", queryDt.Rows[0][0].ToString()}, 
                {"price",pl.PriceValue}};
                        SQLDB.sql_table_runfzz("fzWriteBasePrice", pare);
                    }
                }
                #endregion
                #region 图片
                // Img must be base64 text. Bad data, or any failure while saving, is caught, and
                // the typeid is still returned without an image.
                if (UPback.Img != "")
                {
                    try
                    {
                        string pid = queryDt.Rows[0][0].ToString();
                        byte[] pic4 = Convert.FromBase64String(UPback.Img);//获取图片二进制
                        // The image file is written before any database change, so a database
                        // failure later can leave this file saved but unreferenced.
                        string path = ImageClass.SavePtypeImage(pic4, DbName);//将二进制转为图片保存到本地，并返回图片名称
                        // The old image name for slot 1 is read before the delete-and-insert
                        // batch. This lets its file be removed once the new row is in.
                        string sqlpic = "select ImageUrl FROM  Belrator_PtypeImage where PtypeID_='" + pid + "' and NubCount='1'";
                        DataTable dtpic = SQLDB.Query(sqlpic).Tables[0];
                        string inertsql = " delete from Belrator_PtypeImage where NubCount='1' and PtypeID_='" + pid
                        + "';  insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values ('"
                         + pid + "','1','" + path + "',CONVERT(VARCHAR(50),GETDATE(),121))";
                        // The delete and the insert run as one batch. Any positive affected-row
                        // count counts as success.
                        bool isIn = SQLDB.ExecuteNonQuery(inertsql) > 0;
                        if (isIn && dtpic.Rows.Count > 0 && dtpic != null)
                        {
                            // The old file is removed only when the batch affected rows and a
                            // previous slot-1 row existed.
                            ImageClass.DeletedPtypeImage(dtpic.Rows[0]["ImageUrl"].ToString());
                        }

                        // The raw image bytes go in as a parameter rather than being joined into
                        // the SQL text.
                        SqlParameter[] picpara = { new SqlParameter("@image", pic4) };
                        //插入主图
                        sqlpic = "insert into PTypeGraph (PTypeID)  values ('" + pid + "') ";
                        SQLDB.ExecuteSql(sqlpic);
                        sqlpic = " update    PTypeGraph  set PTypeID='" + pid + "',Graph=@image  where PTypeID ='" + pid + "'";
                        SQLDB.ExecuteSql(sqlpic.ToString(), picpara);
                    }
                    catch (Exception)
                    {

                    }


                }
                #endregion
                // On success, the caller gets the new product's typeid.
                result = queryDt.Rows[0][0].ToString();
                return result;
            }
            else
            {
                // When several products match, the first typeid is returned, and none of the
                // follow-up writes are made.
                result = queryDt.Rows[0][0].ToString();
                return result;
            }
            #endregion
        }

        /// <summary>
        /// Runs three report queries over one date range and store filter. atypeDt gets the
        /// accounts that have any non-zero payment amount. dts gets one net amount per date, store
        /// and account. The return value holds per-date, per-store purchase, sale and return
        /// quantities and totals.
        /// </summary>
        public override DataTable GetListFZ(string DbName, string editionname, string stypeid, string StartTime, string EndTime, string type, string LoginID, ref DataTable atypeDt, ref DataTable dts)
        {
            // Runs before the limit clauses below are built from PNum, KNum, BNum and SNum.
            GetUserPower(DbName, LoginID);
            DbHelperSQL SQLDB = SQLDBManger.getDbHelper(DbName);
            // Both dates are escaped once and reused in all three queries.
            StartTime = EscapeSqlText(StartTime);
            EndTime = EscapeSqlText(EndTime);

            // The product, store and btype limits are joined into one fragment. It is placed after
            // the joins in every query, and the SNum limit is appended separately with each
            // query's own alias for BranchId.
            string limitSqlWhere = GetLimitSqlStr(PNum, "PNum", "a.PtypeId", LoginID)
                                    + GetLimitSqlStr(KNum, "KNum", "a.ktypeId", LoginID)
                                    + GetLimitSqlStr(BNum, "BNum", "a.btypeId", LoginID); ;

            //解决部门名称显示问题
            string tablesql = @"SELECT p.AtypeId,a.FullName 
                                    FROM  (
                                                SELECT  b.KtypeId  ,a.date,a.AtypeId, a.BranchId,
                                                            (case when (a.vchtype in(11,24) or (a.vchtype =12 and b.total >= 0))  and a.atypeid like '0000100003%' and left(a.comment,7) <> 'zfbpay_' and left(a.comment,6) <> 'wxpay_' then a.total else 0 end ) as xjSum, 
                                                            (case when (a.vchtype in(11,24) or (a.vchtype =12 and b.total >= 0))  and a.atypeid like '0000100004%' and left(a.comment,7) <> 'zfbpay_' and left(a.comment,6) <> 'wxpay_' then a.total else 0 end ) as yhSum, 
                                                            (case when a.atypeid = '000040000300006' then a.total else 0 end ) as djqSum, -(case when a.atypeid = '0000299999' then a.total else 0 end 	) as czkSum,
                                                            (case when   (a.atypeid like '0000100003%' or a.atypeid like '0000100004%' ) and left(a.comment,7) = 'zfbpay_'  then a.total else 0 end ) as zfbSum, 
                                                            (case when  (a.atypeid like '0000100003%' or a.atypeid like '0000100004%' ) and left(a.comment,6) = 'wxpay_' then a.total else 0 end ) as wxSum  , 
                                                            -(case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0) )  and a.atypeid like '0000100003%'and left(a.comment,7) <> 'zfbpay_' and left(a.comment,6) <> 'wxpay_' then a.total else 0 end ) as ReturnxjSum, 
                                                            -(case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0) )  and a.atypeid like '0000100004%' and left(a.comment,7) <> 'zfbpay_' and left(a.comment,6) <> 'wxpay_' then a.total else 0 end ) as ReturnyhSum, 
                                                            -(case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0) )  and a.atypeid = '000040000300006' then a.total else 0 end ) as ReturndjqSum, 
                                                            (case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0))  and a.atypeid = '0000299999' then a.total else 0 end ) as ReturnczkSum,
                                                            -(case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0)) and (a.atypeid like '0000100003%' or a.atypeid like '0000100004%' ) and left(a.comment,7) = 'zfbpay_'  then a.total else 0 end ) as ReturnzfbSum, 
                                                            -(case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0)) and (a.atypeid like '0000100003%' or a.atypeid like '0000100004%' ) and left(a.comment,6) = 'wxpay_'  then a.total else 0 end ) as ReturnwxSum
                                                FROM dlya a   
                                                        JOIN dlyndx b on a.vchcode =b.vchcode 
                                                        " + limitSqlWhere + GetLimitSqlStr(SNum, "SNum", "B.BranchId", LoginID) + @"
                                                WHERE  a.Date>='" + StartTime + @"' AND a.DATE<='" + EndTime + @"'
                                                        AND exists(select 1  from dbo.Employee FilterE  WHERE b.EtypeId = FilterE.TypeId)   
                                                        AND EXISTS(SELECT 1 FROM dbo.VchType vt WHERE vt.vchtype = a.vchtype) AND b.KtypeId!='' 
                                                        " + StrConverToWhereLikes("B.BranchId", stypeid) + @"
                                    ) p  
                                    INNER JOIN Atype a ON p.BranchId=a.BranchID AND p.AtypeId=a.TypeID  
                                    WHERE    p.xjSum <> 0  OR p.yhSum<>0   OR p.djqSum<>0  OR p.czkSum<>0 OR p.zfbSum<>0 OR p.wxSum<>0
                                            OR p.ReturnxjSum <> 0  OR p.ReturnyhSum<>0   OR p.ReturndjqSum<>0  OR p.ReturnczkSum<>0 OR p.ReturnzfbSum<>0 OR p.ReturnwxSum<>0  
                                    GROUP BY p.AtypeId,a.FullName ";
            // The inner query splits each dlya row into six sale columns and six Return columns by
            // vchtype, atypeid prefix and comment prefix. Vchtype 12 counts as a sale when b.total
            // is at least 0 and as a return when it is negative. The outer query keeps rows with
            // any non-zero column and gives one row per account. For example, vchtype 11 with an
            // atypeid starting 0000100003 and a comment starting zfbpay_ adds to zfbSum, not
            // xjSum.
            atypeDt = SQLDB.QueryTable(tablesql);


            // The same inner split is reused. CASE takes the first non-zero net pair in the order
            // xj, yh, djq, czk, zfb, wx. For example, xjSum 100 and ReturnxjSum 30 give total 70,
            // and any later pairs are ignored. If every pair nets to zero, total is NULL.
            string flowsql = @"	SELECT p.KtypeId,p.Date,p.AtypeId,a.FullName,
                                    CASE WHEN SUM(xjSum-ReturnxjSum) <>0 THEN SUM(xjSum-ReturnxjSum)    
                                    WHEN SUM(yhSum-ReturnyhSum) <>0 THEN SUM(yhSum-ReturnyhSum)     
                                    WHEN SUM(djqSum-ReturndjqSum) <>0 THEN SUM(djqSum-ReturndjqSum)    
                                    WHEN SUM(czkSum-ReturnczkSum) <>0 THEN SUM(czkSum-ReturnczkSum)     
                                    WHEN SUM(zfbSum-ReturnzfbSum) <>0 THEN SUM(zfbSum-ReturnzfbSum)   
                                    WHEN SUM(wxSum-ReturnwxSum) <>0 THEN SUM(wxSum-ReturnwxSum) END  AS total
                            FROM (
                                        SELECT  b.KtypeId  ,a.date,a.AtypeId, a.BranchId, 
                                                        (case when (a.vchtype in(11,24) or (a.vchtype =12 and b.total >= 0))  and a.atypeid like '0000100003%' and left(a.comment,7) <> 'zfbpay_' 
                                                        and left(a.comment,6) <> 'wxpay_' then a.total else 0 end ) as xjSum,   
                                                        (case when (a.vchtype in(11,24) or (a.vchtype =12 and b.total >= 0))  and a.atypeid like '0000100004%' and left(a.comment,7) <> 'zfbpay_' and left(a.comment,6) <> 'wxpay_' then a.total else 0 end ) as yhSum,   
                                                        (case when a.atypeid = '000040000300006' then a.total else 0 end ) as djqSum, 
                                                        -(case when a.atypeid = '0000299999' then a.total else 0 end 	) as czkSum,  
                                                        (case when   (a.atypeid like '0000100003%' or a.atypeid like '0000100004%' ) and left(a.comment,7) = 'zfbpay_'  then a.total else 0 end ) as zfbSum, 
                                                        (case when  (a.atypeid like '0000100003%' or a.atypeid like '0000100004%' ) and left(a.comment,6) = 'wxpay_' then a.total else 0 end ) as wxSum  , 
                                                        -(case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0) )  and a.atypeid like '0000100003%'and left(a.comment,7) <> 'zfbpay_' and left(a.comment,6) <> 'wxpay_' then a.total else 0 end ) as ReturnxjSum, 
                                                        -(case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0) )  and a.atypeid like '0000100004%' and left(a.comment,7) <> 'zfbpay_' and left(a.comment,6) <> 'wxpay_' then a.total else 0 end ) as ReturnyhSum,
                                                        -(case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0) )  and a.atypeid = '000040000300006' then a.total else 0 end ) as ReturndjqSum, 
                                                        (case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0) )   and a.atypeid = '0000299999' then a.total else 0 end ) as ReturnczkSum, 
                                                        -(case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0))   and (a.atypeid like '0000100003%' or a.atypeid like '0000100004%' ) and left(a.comment,7) = 'zfbpay_'  then a.total else 0 end ) as ReturnzfbSum, 
                                                        -(case when (a.vchtype in(13,45) or (a.vchtype =12 and b.total < 0))    and (a.atypeid like '0000100003%' or a.atypeid like '0000100004%' ) and left(a.comment,6) = 'wxpay_'  then a.total else 0 end ) as ReturnwxSum
                                        FROM dlya a  
                                                    JOIN dlyndx b on a.vchcode =b.vchcode 
                                                    " + limitSqlWhere + GetLimitSqlStr(SNum, "SNum", "B.BranchId", LoginID) + @"
                                        WHERE  a.Date>='" + StartTime + @"' AND a.DATE<='" + EndTime + @"'
                                                AND EXISTS(SELECT 1  FROM dbo.Employee FilterE  where b.EtypeId = FilterE.TypeId)    
                                                AND EXISTS(SELECT 1 FROM dbo.VchType vt WHERE vt.vchtype = a.vchtype) AND b.KtypeId!=''  
                                                " + StrConverToWhereLikes("B.BranchId", stypeid) + @"
                             ) p  
                            INNER JOIN Atype a ON p.BranchId=a.BranchID AND p.AtypeId=a.TypeID 
                            WHERE   p.xjSum <> 0  OR p.yhSum<>0   OR p.djqSum<>0  OR p.czkSum<>0 OR p.zfbSum<>0 OR p.wxSum<>0
                                    OR p.ReturnxjSum <> 0  OR p.ReturnyhSum<>0   OR p.ReturndjqSum<>0  OR p.ReturnczkSum<>0 OR p.ReturnzfbSum<>0 OR p.ReturnwxSum<>0 
            	            GROUP BY p.date ,p.KtypeId ,p.AtypeId,a.FullName ";
            // dts is grouped by date, store and account, so one account appears once per day and
            // store.
            dts = SQLDB.QueryTable(flowsql);


            // Each of the four UNION branches fills one pair of quantity and total columns and
            // writes '0' in the rest. The outer query sums them per date and store. Sale and
            // return figures use abs, but purchase figures keep their sign. TrueTotal is the
            // absolute sale total minus the absolute sale-return total; for example, sale total
            // -200 and sale return 50 give 150.
            string cksumsql = @"SELECT A.Date BillDate,A.KtypeId KtypeID,stock.FullName KtypeName  ,SUM(abs(A.SALEQYT)) saleqty ,SUM(abs(A.SALETOTAL)) saletotal,  
                                 SUM((A.JINQYT)) purchaseqty,SUM((A.JINTOTAL)) purchasetotal,sum(abs(A.saletuiqty)) saletuiqty,sum(abs(a.saletuitotal)) saletuitotal, 
                                 SUM(abs(A.purtuiqty))  purchasetuiqty,sum(abs(a.purtuitotal))  purchasetuitotal, 
                                 SUM(abs(A.SALETOTAL))-sum(abs(A.saletuitotal))  TrueTotal 
                         FROM ( 
                                     SELECT DATE,KtypeId,SUM(Qty) JINQYT,SUM(Tax_total) JINTOTAL,'0' SALEQYT,'0' SALETOTAL,'0' saletuiqty, '0' saletuitotal,'0' purtuiqty, '0' purtuitotal  
                                     FROM  DlyData a 
                                                " + limitSqlWhere + GetLimitSqlStr(SNum, "SNum", "a.BranchId", LoginID) + @"  
                                     WHERE  (Vchtype='34'  or (Vchtype='6' and Usedtype='1' ))   
                                                 AND a.Date>='" + StartTime + @"' AND a.DATE<='" + EndTime + @"'
                                                 " + StrConverToWhereLikes("a.BranchId", stypeid) + @"
                                     GROUP BY  DATE,KtypeId 
                         UNION 
                                     SELECT DATE,KtypeId,'0' JINQYT,'0' JINTOTAL,SUM(Qty) SALEQYT,SUM(Tax_total) SALETOTAL,'0' saletuiqty, '0' saletuitotal,'0' purtuiqty, '0' purtuitotal 
                                     FROM DlyData a 
                                                " + limitSqlWhere + GetLimitSqlStr(SNum, "SNum", "a.BranchId", LoginID) + @" 
                                     WHERE (Vchtype='11'      OR (vchtype='24'   and Usedtype='2'  )   or Vchtype='12'     )
                                                AND a.Date>='" + StartTime + @"' AND a.DATE<='" + EndTime + @"'
                                                 " + StrConverToWhereLikes("a.BranchId", stypeid) + @"
                                     GROUP BY  DATE,KtypeId 
                         UNION
                                     SELECT DATE,KtypeId,'0' JINQYT,'0' JINTOTAL, '0'  SALEQYT,'0' SALETOTAL,SUM(Qty) saletuiqty, SUM(Tax_total) saletuitotal ,'0' purtuiqty, '0' purtuitotal 
                                     FROM DlyData a 
                                                " + limitSqlWhere + GetLimitSqlStr(SNum, "SNum", "a.BranchId", LoginID) + @" 
                                     WHERE ( (Vchtype='24' and Usedtype='1' )    or Vchtype='45')  
                                                AND a.Date>='" + StartTime + @"' AND a.DATE<='" + EndTime + @"'
                                                 " + StrConverToWhereLikes("a.BranchId", stypeid) + @"
                                     GROUP BY  DATE,KtypeId 
                         UNION 
                                     SELECT DATE,KtypeId,'0' JINQYT,'0' JINTOTAL, '0'  SALEQYT,'0' SALETOTAL,'0' saletuiqty,  '0' saletuitotal ,SUM(Qty) purtuiqty, SUM(Tax_total) purtuitotal
                                     FROM DlyData a 
                                               " + limitSqlWhere + GetLimitSqlStr(SNum, "SNum", "a.BranchId", LoginID) + @" 
                                     WHERE Vchtype='6' 
                                                 AND a.Date>='" + StartTime + @"' AND a.DATE<='" + EndTime + @"'
                                                 " + StrConverToWhereLikes("a.BranchId", stypeid) + @"
                                     GROUP BY  DATE,KtypeId 
                         ) A  
                        LEFT JOIN stock on stock.typeid=A.KtypeId 
                        GROUP BY A.Date,A.KtypeId,stock.FullName ";
            // Vchtype 6 rows with Usedtype 1 add to both the purchase and the purchase-return
            // columns, because two branches select them.
            return SQLDB.QueryTable(cksumsql);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            // Null becomes an empty string. Any other value is converted with ToString, and each
            // single quote is doubled, so it's becomes it''s, which SQL reads back as it's inside
            // a quoted literal.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
    }
}
