/*
 * Adds a product to the Ptype tables of the database chosen by DbName and returns its typeid or a
 * message. InsertPtype first rejects a user code or barcode that already exists. It then resolves
 * a barcode format id and a color/size flag and hands a mostly fixed parameter set to FzInsertP.
 * It finds the new row again by user code and full name; when exactly one row matches, it
 * generates barcodes, writes color and size links, rewrites prices and optionally stores an image.
 * SqlText escapes the caller-supplied values placed into inline SQL text, and barcode generation,
 * the color and size links and the image each catch and drop their own errors.
 */
using Newtonsoft.Json;
using System.Web.UI;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DBUtility;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using Newtonsoft.Json.Linq;
using Model.JsonClass;
using DBUtility.DBManager;
using System.Linq;


namespace DBUtility.PhoneInterface
{
    class FZBANV90 : FZBANV58
    {
        /// <summary>
        /// Turns the value into text and doubles each single quote so it can sit inside a quoted
        /// T-SQL literal, so O'Neil becomes O''Neil. Convert.ToString gives an empty string for a
        /// null object.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Returns the new typeid on success, "商品编号重复!" or "BarCodeRepeat" when the pre-insert
        /// checks find the user code or barcode, or a fixed message when the post-insert count
        /// query finds a match. UPback itself is changed along the way: its Comment is prefixed and
        /// blank color or size lists are defaulted.
        /// </summary>
        public override string InsertPtype(string DbName, Model.JsonClass.InsertP UPback)
        {
            DbHelperSQL DbHelp = DBManager.SQLDBManger.getDbHelper(DbName);

            Dictionary<string, object> paras = new Dictionary<string, object>();
            DataTable ret = new DataTable();
            // The marker is prefixed on the caller's object, so it is both stored with the product
            // and visible to the caller afterwards.
            UPback.Comment = "【果易新增】" + UPback.Comment;

            Dictionary<string, object> paras3 = new Dictionary<string, object>();

            #region 防止并发导致的重复
            // Both count checks run before any write. If either query throws, the empty catch lets
            // the insert go ahead unchecked. An empty user code or barcode skips its own check.
            try
            {
                if (UPback.UserCode.ToString() != "")
                {
                    string strUser = "  SELECT COUNT(*) num FROM dbo.Ptype WHERE UserCode='" + SqlText(UPback.UserCode) + "'  ";

                    DataTable dtUser = DBManager.SQLDBManger.getDbHelper(DbName).Query(strUser).Tables[0];

                    int num = int.Parse(dtUser.Rows[0][0].ToString());

                    if (num > 0)
                    {
                        return "商品编号重复!";
                    }
                }
                if (UPback.Barcode.ToString() != "")
                {
                    string strbar = " SELECT COUNT(*) num FROM ptype WHERE BarCode='" + SqlText(UPback.Barcode) + "'   ";

                    DataTable dtBar = DBManager.SQLDBManger.getDbHelper(DbName).Query(strbar).Tables[0];

                    int numbar = int.Parse(dtBar.Rows[0][0].ToString());


                    if (numbar > 0)
                    {
                        return "BarCodeRepeat";
                    }
                }
            }
            catch
            {

            }
            #endregion

            string formatid = "";
            string BrcPlan = "";//条码规则
            // BarPlan codes 1, 2 and 3 map to fixed plan descriptions. Any other value is taken as
            // the description itself and looked up verbatim in BarCodePlan.
            if (UPback.BarPlan == "1")
            {
                BrcPlan = "商品";
            }
            else if (UPback.BarPlan == "2")
            {
                BrcPlan = "商品+颜色+尺码";
            }
            else if (UPback.BarPlan == "3")
            {
                BrcPlan = "商品+尺码+颜色";
            }
            else
            {
                BrcPlan = UPback.BarPlan;
            }

            DataTable dtFormat = DbHelp.Query("SELECT PlanId FROM BarCodePlan WHERE PlanDetail='" + SqlText(BrcPlan) + "'").Tables[0];
            // No matching plan, or an empty PlanId, falls back to format id "1". For example,
            // BarPlan "2" uses the PlanId of the row whose PlanDetail equals the second
            // description.
            if (dtFormat.Rows.Count > 0)
            {
                if (dtFormat.Rows[0][0].ToString() != "")
                {
                    formatid = dtFormat.Rows[0][0].ToString();
                }
                else
                {
                    formatid = "1";
                }
            }
            else
            {
                formatid = "1";
            }

            //OK.颜色尺码设置
            string cspz = "0";
            // Blank lists are set to "1" before cspz is derived and before both lists are sent on,
            // so every later step sees "1" rather than an empty string.
            if (UPback.ColorIdList.ToString().Trim() == "")
            {
                UPback.ColorIdList = "1";
            }
            if (UPback.SizeIdList.ToString().Trim() == "")
            {
                UPback.SizeIdList = "1";
            }
            // cspz records which lists hold ids other than "1". Both "1" gives 3, only sizes gives
            // 2, only colors gives 1, and both gives 0. For example, colors "4,7" with blank sizes
            // gives 1.
            if (UPback.ColorIdList == "1")
            {
                if (UPback.SizeIdList == "1")
                {
                    cspz = "3";//无数据
                }
                else
                {
                    cspz = "2";//只有尺码
                }
            }
            else
            {
                if (UPback.SizeIdList == "1")
                {
                    cspz = "1";//只有颜色
                }
            }

            //商品新增：A【SP】 
            paras["Parid"] = UPback.Parid;
            // Besides the caller's fields, FzInsertP receives fixed defaults: zero prices,
            // discounts of 1, and empty custom, attribute and category fields.
            paras["dbname"] = "PTYPE";
            paras["FullName"] = UPback.FullName;
            //【NamePy1】
            paras["Name"] = UPback.NamePy;
            paras["UserCode"] = UPback.UserCode;
            //【MingGui1】
            paras["Standard"] = UPback.Standard;
            paras["Type"] = UPback.Type;
            paras["Area"] = UPback.Area;
            paras["Unit1"] = UPback.Unit1;
            paras["Unit2"] = UPback.Unit2;
            paras["UnitRate1"] = "1";
            //【JianSuan2】
            paras["UnitRate2"] = UPback.UnitRate3;

            paras["preprice1"] = "0";
            paras["preprice2"] = "0";
            paras["preprice3"] = "0";
            paras["preprice4"] = "0";
            paras["retailprice"] = "0";
            paras["minprice"] = "0";

            paras["LifeMonth"] = "1";
            paras["LifeDay"] = "1";
            paras["CostMode"] = "0";
            paras["Comment"] = UPback.Comment;

            paras["namepy"] = UPback.NamePy;
            paras["Barcode"] = UPback.Barcode;
            paras["sizegroupid"] = UPback.Sizegroupid;
            paras["colorgroupid"] = "1";
            paras["breakwarn"] = "0";
            paras["Formatid"] = formatid;
            paras["cspz"] = cspz;

            paras["backRec"] = "";
            paras["material"] = "";
            paras["season"] = "";
            paras["category"] = "";
            paras["year"] = "";
            paras["trade"] = "1";
            paras["stop"] = "";
            paras["discount"] = "1";
            paras["discount1"] = "1";
            paras["discount2"] = "1";
            paras["discount3"] = "1";
            paras["newtypeid"] = "";
            paras["StopDate"] = "2050-12-31";

            paras["ColorIdList"] = UPback.ColorIdList;
            paras["SizeIdList"] = UPback.SizeIdList;

            paras["iPa1"] = "0";
            paras["iPa2"] = "0";
            paras["iPa3"] = "0";
            paras["iPa4"] = "0";
            // An empty or null Issuedate becomes today's date formatted as yyyy-MM-dd.
            paras["Issuedate"] = string.IsNullOrEmpty(UPback.Issuedate) ? System.DateTime.Now.ToString("yyyy-MM-dd") : UPback.Issuedate;
            paras["btypeid"] = UPback.BTypeID_;
            paras["changerule"] = "2";
            paras["Custom1"] = "";
            paras["Custom2"] = "";
            paras["Custom3"] = "";
            paras["Custom4"] = "";
            paras["Custom5"] = "";
            paras["singleunit"] = "0";
            paras["BuyUnit"] = "1";

            paras["SaleUnit"] = "1";
            paras["PhUnit"] = "1";
            paras["GoodsUnit"] = "1";
            paras["AttributeId1"] = "";
            paras["AttributeId2"] = "";
            paras["AttributeId3"] = "";
            paras["AttributeId4"] = "";
            paras["AttributeId5"] = "";
            paras["AttributeId6"] = "";
            paras["AttributeId7"] = "";
            paras["AttributeId8"] = "";
            paras["UseDays"] = "0";
            paras["downWarn"] = "0";

            // Success is judged by the lookup that follows rather than by this call.
            ret = DbHelp.sql_table_fzban("FzInsertP", ret, paras).Copy();

            //OK.检查商品是否新增成功
            string reString = "";
            // The new product is found again by user code plus full name. Only an exactly single
            // match counts as success, and that row's typeid feeds every later step.
            string strPandp = "select typeid from ptype where usercode='" + SqlText(UPback.UserCode) + "' and fullname='" + SqlText(UPback.FullName) + "' ";
            DataTable dtPandp = DbHelp.Query(strPandp).Tables[0];
            if (dtPandp.Rows.Count == 1)
            {
                #region 新增颜色尺码及价格
                string strbar = " SELECT COUNT(*) num FROM ptype WHERE BarCode='" + dtPandp.Rows[0][0].ToString() + "' and TypeID!='" + dtPandp.Rows[0][0].ToString() + "'  ";

                DataTable dtBar = DbHelp.Query(strbar).Tables[0];

                int numbar = int.Parse(dtBar.Rows[0][0].ToString());


                if (numbar > 0)
                {
                    reString = "商品新增成功，但是条码重复!";
                }
                else
                {
                    // GeneratePtypeBar runs only when the count query finds no match. Any failure
                    // here is dropped, and the method still returns the typeid.
                    try
                    {
                        paras = new Dictionary<string, object>();
                        paras["Formatid"] = formatid;
                        paras["PtypeID"] = dtPandp.Rows[0][0].ToString();
                        paras["cspz"] = cspz;
                        paras["Barcode"] = UPback.Barcode;
                        paras["ColorIdList"] = UPback.ColorIdList.ToString() == "" ? "1" : UPback.ColorIdList.ToString();
                        paras["SizeIdList"] = UPback.SizeIdList == "" ? "1" : UPback.SizeIdList.ToString();
                        paras["AttributeId1"] = "0";
                        paras["AttributeId2"] = "0";
                        paras["AttributeId3"] = "0";
                        paras["AttributeId4"] = "0";
                        paras["AttributeId5"] = "0";
                        paras["AttributeId6"] = "0";
                        paras["AttributeId7"] = "0";
                        paras["AttributeId8"] = "0";
                        paras["Btypeid"] = "";
                        paras["mode"] = "";
                        paras["Standard"] = "";
                        paras["type"] = "";
                        DBManager.SQLDBManger.getDbHelper(DbName).sql_table_runfz("GeneratePtypeBar", paras);
                    }
                    catch
                    {

                    }
                }
                try
                {
                    // Because blank lists were set to "1" above, this branch always runs and at
                    // least one PtypeColor row is attempted. A comma list such as "3,5" becomes
                    // one row per id, with no trimming. An exception skips the remaining inserts
                    // without affecting the result.
                    if (UPback.ColorIdList.Trim().Length > 0)
                    {
                        if (UPback.ColorIdList.Contains(","))
                        {
                            string[] mylist = UPback.ColorIdList.Split(',');
                            for (int ID = 0; ID < mylist.Length; ID++)
                            {
                                DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(" INSERT INTO dbo.PtypeColor ( PtypeId, ColorId, TransferFlag ) VALUES  ( '" + dtPandp.Rows[0][0].ToString() + "','" + SqlText(mylist[ID]) + "', '0' ) ");
                            }
                        }
                        else
                        {
                            DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(" INSERT INTO dbo.PtypeColor ( PtypeId, ColorId, TransferFlag ) VALUES  ( '" + dtPandp.Rows[0][0].ToString() + "','" + SqlText(UPback.ColorIdList) + "', '0' ) ");
                        }
                    }
                }
                catch
                {

                }
                try
                {
                    // Follows the same pattern as the color links, writing PtypeSize rows from
                    // SizeIdList.
                    if (UPback.SizeIdList.Trim().Length > 0)
                    {
                        if (UPback.SizeIdList.Contains(","))
                        {
                            string[] mylist = UPback.SizeIdList.Split(',');
                            for (int ID = 0; ID < mylist.Length; ID++)
                            {
                                DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(" INSERT INTO dbo.PtypeSize ( PtypeId, SizeId, TransferFlag ) VALUES  ( '" + dtPandp.Rows[0][0].ToString() + "','" + SqlText(mylist[ID]) + "', '0' ) ");
                            }
                        }
                        else
                        {
                            DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(" INSERT INTO dbo.PtypeSize ( PtypeId, SizeId, TransferFlag ) VALUES  ( '" + dtPandp.Rows[0][0].ToString() + "','" + SqlText(UPback.SizeIdList) + "', '0' ) ");
                        }
                    }
                }
                catch
                {

                }

                // DeletePtypePrice is called for the new typeid before the loop writes each
                // PriceList entry through fzWriteBasePrice. Unlike the steps above, errors from
                // here on are not caught and leave the method.
                paras = new Dictionary<string, object> { { "ptypeid", dtPandp.Rows[0][0].ToString() } };
                DbHelp.sql_table_runfz("DeletePtypePrice", paras);

                foreach (PriceList priceinfo in UPback.PriceList)
                {
                    string priceType = priceinfo.PriceType;
                    // Two price types also set a Ptype column directly and are renamed before
                    // fzWriteBasePrice. "88881" sets MininumPrice and becomes "ZDSJ", and
                    // "RetailPrice" sets RetailPrice and becomes "LSSJ1". All other types pass
                    // through unchanged.
                    if (priceinfo.PriceType == "88881")
                    {
                        string sqlUpdate = "UPDATE Ptype SET MininumPrice='" + SqlText(priceinfo.PriceValue) + "' WHERE TypeID='" + dtPandp.Rows[0][0].ToString() + "'";
                        DbHelp.ExecuteSql(sqlUpdate);
                        priceType = "ZDSJ";
                    }
                    if (priceinfo.PriceType == "RetailPrice")
                    {
                        string sqlUpdate = "UPDATE Ptype SET RetailPrice='" + SqlText(priceinfo.PriceValue) + "' WHERE TypeID='" + dtPandp.Rows[0][0].ToString() + "'";
                        DbHelp.ExecuteSql(sqlUpdate);
                        priceType = "LSSJ1";
                    }

                    paras3 = new Dictionary<string, object> { { "priceTypeid", priceType }, { "Ptypeid", dtPandp.Rows[0][0].ToString() }, { "price", priceinfo.PriceValue } };
                    DbHelp.sql_table_runfzz("fzWriteBasePrice", paras3);
                }
                #endregion

                #region 保存图片
                // Img holds base64 image data. A failure while decoding, saving the file or
                // writing to the database is ignored and does not change the return value.
                if (UPback.Img != "")
                {
                    try
                    {
                        string pty = dtPandp.Rows[0][0].ToString();
                        byte[] img = Convert.FromBase64String(UPback.Img);

                        string SImageUrl = ImageClass.SavePtypeImage(img, DbName);
                        //新增商品成功前可能存在图片。
                        string str1 = "select ImageUrl FROM  Belrator_PtypeImage where PtypeID_='" + pty + "' and NubCount='1'";

                        // The earlier NubCount 1 image URL is read before the delete-and-insert
                        // batch replaces the row, so its file is removed only after the new row
                        // has been written.
                        DataTable dt = DbHelp.Query(str1).Tables[0];

                        string str = " delete from Belrator_PtypeImage where NubCount='1' and PtypeID_='" + pty + "';  insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values ('" + pty + "','1','" + SqlText(SImageUrl) + "',CONVERT(VARCHAR(50),GETDATE(),121))";
                        bool fh = DbHelp.ExecuteNonQuery(str) > 0;

                        if (fh && (dt.Rows.Count > 0) && (dt != null))
                        {
                            //更新成功，删除以前的
                            ImageClass.DeletedPtypeImage(dt.Rows[0]["ImageUrl"].ToString());
                        }

                        // The raw bytes go into PTypeGraph through the @image parameter. A row is
                        // inserted first so that the following update has a row to fill.
                        SqlParameter[] parameters = new SqlParameter[1]
                         {   new SqlParameter("@image",img)
                         };
                        string strsqladd = "insert into PTypeGraph (PTypeID)  values ('" + pty + "') ";
                        DbHelp.ExecuteSql(strsqladd);
                        strsqladd = " update    PTypeGraph  set PTypeID='" + pty + "',Graph=@image  where PTypeID ='" + pty + "'";
                        DbHelp.ExecuteSql(strsqladd.ToString(), parameters);
                    }
                    catch
                    {
                        //无需返回信息
                    }
                }
                #endregion
                //返回typeid
                if (reString == "")
                {
                    // With no barcode message set, the typeid itself is the success result.
                    reString = dtPandp.Rows[0][0].ToString();
                }
                return reString;
            }
            else
            {
                // When several rows match, the first row's typeid is returned without colors,
                // sizes, prices or an image being written.
                reString = dtPandp.Rows[0][0].ToString();
                return reString;
            }
        }
    }
}
