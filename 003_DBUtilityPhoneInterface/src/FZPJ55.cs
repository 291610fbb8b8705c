/*
 * Creates and updates product records and member cards in the SQL Server database chosen by
 * DbName, and builds the detail queries behind the bill reports, as overrides of FZBANV55. Each
 * method gets a DbHelperSQL for DbName from SQLDBManger and builds its SQL as text. Caller values
 * are escaped with SqlText, which doubles single quotes, or with SqlTextList, which quotes each
 * item of a comma list. InsertPtype and UpdatePtypeFZ follow the same order: duplicate checks, the
 * main product write, a lookup of the product id by code and full name, and then the barcode,
 * colour, size, price and image rows keyed by that id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using DBUtility.DBManager;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// FZPJ55 has no fields. Each method works only from its parameters and the database, so calls
    /// share no state and can run in any order.
    /// </summary>
    class FZPJ55:FZBANV55
    {
        #region  配件-方正-20180527
        /// <summary>
        /// 新增配件
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="UPback"></param>
        /// <returns></returns>
        public override string InsertPtype(string DbName, Model.JsonClass.InsertP UPback)
        {
            // Most statements in this method go through dbRight. The two duplicate checks and the
            // GeneratePtypeBar call get a new helper for the same DbName instead, so they may not
            // run on the same connection.
            DbHelperSQL dbRight = SQLDBManger.getDbHelper(DbName);
            Dictionary<string, object> dict = new Dictionary<string, object>();
            DataTable resp = new DataTable();
            Dictionary<string, object> dict1 = new Dictionary<string, object>();

            // The fixed bracketed insert tag is added before anything is written. The stored
            // Comment therefore always starts with it, even when the request sends an empty
            // comment.
            UPback.Comment = "【果易新增】" + UPback.Comment;
            #region 
            //商品编码存在的时候，则不可以新增保存
            try
            {
                // Both duplicate checks are inside a try with an empty catch. If UserCode or
                // Barcode is null, ToString throws, and the catch also swallows any query failure.
                // In either case the checks are skipped and the insert goes ahead as if no
                // duplicate existed.
                if (UPback.UserCode.ToString() != "")
                {
                    //查询商品编码是否重复
                    string strBarcode = @"  SELECT COUNT(*) num FROM dbo.Ptype WHERE UserCode='" + SqlText(UPback.UserCode.ToString()) + "'  ";
                    // COUNT(*) always returns exactly one row, so reading Rows[0][0] cannot go
                    // past the end. The count is parsed as an int, and any value above zero means
                    // some existing ptype row already has this code.
                    DataTable SelectBarcode = SQLDBManger.getDbHelper(DbName).Query(strBarcode).Tables[0];
                    // The check returns before dict1 is built or any procedure runs, so a repeated
                    // code leaves the database unchanged. The caller gets the marker string
                    // instead of a type id.
                    if (int.Parse(SelectBarcode.Rows[0][0].ToString()) > 0)
                    //说明之前存在此编号的商品
                    {
                        return "UsercodeRepeat";
                    }
                }
                // An empty barcode skips this check, so any number of products can be inserted
                // without a barcode. A non-empty barcode is compared with every ptype row, because
                // this query has no Deleted filter.
                if (UPback.Barcode.ToString() != "")
                {
                    //查询商品条码是否重复
                    string strBarcode = @" SELECT COUNT(*) num FROM ptype WHERE BarCode='" + SqlText(UPback.Barcode) + "'   ";
                    DataTable SelectBarcode = SQLDBManger.getDbHelper(DbName).Query(strBarcode).Tables[0];
                    if (int.Parse(SelectBarcode.Rows[0][0].ToString()) > 0)
                    //说明之前存在此编号的商品
                    {
                        // Callers can tell the two duplicate cases apart only by these exact
                        // marker strings, which are never valid type ids.
                        return "BarCodeRepeat";
                    }
                }
            }
            catch { }
            #endregion  
            // FormatID ends up as the PlanId text of the matching barcode plan, or "1" when no
            // plan matches or the matched PlanId is blank. It is sent to both FzInsertP and
            // GeneratePtypeBar.
            var FormatID = "";//新增商品默认条码规则
            var barPlanName = "";//接收传过来的条码规则内容（是个字符串，不是真正的数字id）
            // BarPlan codes 1, 2 and 3 are turned into the plan texts stored in
            // BarCodePlan.PlanDetail, and any other value is used as the plan text itself. For
            // example, BarPlan "3" looks up the plan whose text lists the product, then size, then
            // colour.
            if (UPback.BarPlan == "1")
            {
                barPlanName = "商品";
            }
            else if (UPback.BarPlan == "2")
            {
                barPlanName = "商品+颜色+尺码";
            }
            else if (UPback.BarPlan == "3")
            {
                barPlanName = "商品+尺码+颜色";
            }
            else
            {
                //预防果易服务端进行了定制化设置，强制转化条码规则样式
                barPlanName = UPback.BarPlan;
            }

            // The plan is found by its display text, not by its id. Only the first returned row is
            // used, so two plans with the same text resolve to whichever row the server returns
            // first.
            DataTable BarCodePlan = dbRight.Query(@"SELECT PlanId FROM BarCodePlan WHERE PlanDetail='" + SqlText(barPlanName) + "'").Tables[0];//pad端传过来的是条码显示出来的字段（eg:商品+颜色+尺码）
            // A missing plan and a blank PlanId both fall back to "1", so FormatID is never empty
            // when it reaches the procedures below.
            if (BarCodePlan.Rows.Count > 0)
            {
                if (BarCodePlan.Rows[0][0].ToString() != "")
                {
                    FormatID = BarCodePlan.Rows[0][0].ToString();
                }
                else
                {
                    FormatID = "1";
                }
            }
            else
            {
                FormatID = "1";
            }

            // cspztype records which lists are the default "1". Both default gives 3, only the
            // colour list default gives 2, only the size list default gives 1, and neither gives
            // 0. For example, ColorIdList "1" with SizeIdList "4,5" gives 2, and ColorIdList "3"
            // with SizeIdList "1" gives 1.
            string cspztype = "0";
            // Blank lists become "1" before cspz is chosen and before they are stored, so an empty
            // list is handled like a list holding only id 1. These two lines are outside any try,
            // so a null list throws out of the method before anything is inserted.
            if (UPback.ColorIdList.ToString().Trim() == "") UPback.ColorIdList = "1";
            if (UPback.SizeIdList.ToString().Trim() == "") UPback.SizeIdList = "1";
            //cspz=3:颜色尺码
            if (UPback.ColorIdList == "1")
            {
                if (UPback.SizeIdList == "1")
                    cspztype = "3";
                else
                    //cspz=2:颜色
                    cspztype = "2";//颜色
            }
            else
            {
                if (UPback.SizeIdList == "1")
                    //cspz=1:尺码
                    cspztype = "1";//尺码
            }

            // dict1 becomes the full parameter set for FzInsertP. Names, codes, units, lists,
            // supplier and issue date come from the request. Prices, discounts, custom fields,
            // attributes and unit choices are fixed defaults. All price parameters start at 0 and
            // are set later from PriceList.
            dict1["Parid"] = UPback.Parid;
            dict1["dbname"] = "PTYPE";
            dict1["FullName"] = UPback.FullName;
            // Name receives the request's NamePy, the same value that namepy receives further
            // down. FullName is the only parameter that takes the request's FullName.
            dict1["Name"] = UPback.NamePy;
            dict1["UserCode"] = UPback.UserCode;
            dict1["Standard"] = UPback.Standard;
            dict1["Type"] = UPback.Type;
            dict1["Area"] = UPback.Area;
            dict1["Unit1"] = UPback.Unit1;
            dict1["Unit2"] = UPback.Unit2;
            // UnitRate1 is always 1 and UnitRate2 takes the request's UnitRate3. colorgroupid
            // further down is always "1", while sizegroupid comes from the request.
            dict1["UnitRate1"] = "1";
            dict1["UnitRate2"] = UPback.UnitRate3;
            dict1["preprice1"] = "0";
            dict1["preprice2"] = "0";
            dict1["preprice3"] = "0";
            dict1["preprice4"] = "0";
            dict1["retailprice"] = "0";
            dict1["minprice"] = "0";
            dict1["LifeMonth"] = "1";
            dict1["LifeDay"] = "1";
            dict1["CostMode"] = "0";
            dict1["Comment"] = UPback.Comment;
            dict1["namepy"] = UPback.NamePy;
            dict1["Barcode"] = UPback.Barcode;
            dict1["sizegroupid"] = UPback.Sizegroupid;
            dict1["colorgroupid"] = "1";
            dict1["breakwarn"] = "0";
            // FormatID is the plan id resolved above, and cspz is the list code computed from the
            // two lists. Both are passed as text, like every other value in dict1.
            dict1["Formatid"] = FormatID;
            // FzInsertP receives cspztype here, but the later GeneratePtypeBar call in this method
            // sends cspz as "0" whatever the lists hold.
            dict1["cspz"] = cspztype;
            dict1["backRec"] = "";
            dict1["material"] = "";
            dict1["season"] = "";
            dict1["category"] = "";
            dict1["year"] = "";
            dict1["trade"] = "";
            dict1["stop"] = "";
            dict1["discount"] = "1";
            dict1["discount1"] = "1";
            dict1["discount2"] = "1";
            dict1["discount3"] = "1";
            dict1["newtypeid"] = "";
            dict1["StopDate"] = "2050-12-31";
            dict1["ColorIdList"] = UPback.ColorIdList;
            dict1["SizeIdList"] = UPback.SizeIdList;
            dict1["iPa1"] = "0";
            dict1["iPa2"] = "0";
            dict1["iPa3"] = "0";
            dict1["iPa4"] = "0";
            // If the request leaves Issuedate null or empty, the server's current date is sent as
            // yyyy-MM-dd. Otherwise the request text is passed through unchanged.
            dict1["Issuedate"] = string.IsNullOrEmpty(UPback.Issuedate) ? DateTime.Now.ToString("yyyy-MM-dd") : UPback.Issuedate;//将启用日期添加上
            dict1["btypeid"] = UPback.BTypeID_;
            dict1["changerule"] = "3";//改价规则-打折
            dict1["Custom1"] = "";
            dict1["Custom2"] = "";
            dict1["Custom3"] = "";
            dict1["Custom4"] = "";
            dict1["Custom5"] = "";
            // The unit flags and the default unit choices are fixed at "0" and "1" for every new
            // product, so a product inserted here always starts with the same unit settings.
            dict1["singleunit"] = "0";
            dict1["BuyUnit"] = "1";
            dict1["SaleUnit"] = "1";
            dict1["PhUnit"] = "1";
            dict1["GoodsUnit"] = "1";
            dict1["AttributeId1"] = "";
            dict1["AttributeId2"] = "";
            dict1["AttributeId3"] = "";
            dict1["AttributeId4"] = "";
            dict1["AttributeId5"] = "";
            dict1["AttributeId6"] = "";
            dict1["AttributeId7"] = "";
            dict1["AttributeId8"] = "";
            dict1["UseDays"] = "0";
            dict1["downWarn"] = "0";
            dict1["DZT"] = "0";

            // FzInsertP is called through sql_table_fzpj with resp as the table to fill and dict1
            // as named parameters. This call is outside any try in this method, so an exception
            // from it leaves the method before the id lookup and the later rows.
            resp = dbRight.sql_table_fzpj("FzInsertP", resp, dict1).Copy();// 官方存储
            string TypeID = "";
            // The new product's id is found by matching both UserCode and FullName, so the later
            // writes depend on that pair naming exactly one row. The earlier UserCode duplicate
            // check is what normally makes the pair unique.
            string strsqlss = " select typeid from ptype where usercode='" + SqlText(UPback.UserCode) + "' and fullname='" + SqlText(UPback.FullName) + "' ";
            DataTable dts = dbRight.Query(strsqlss).Tables[0];
            
            // Only an exact single match goes on to the barcode, colour, size, price and image
            // writes. With several matches the else branch returns the first row's id and none of
            // those rows are written.
            if (dts.Rows.Count == 1)
            {
                //将条码写入ptype表中
                string strBarcode = " SELECT COUNT(*) num FROM ptype WHERE BarCode='" + dts.Rows[0][0].ToString() + "' and TypeID!='" + dts.Rows[0][0].ToString() + "'  ";
                DataTable SelectBarcode = dbRight.Query(strBarcode).Tables[0];
                if (int.Parse(SelectBarcode.Rows[0][0].ToString()) > 0)//说明此条码已存在
                {
                    TypeID = "BarCodeRepeat";
                }
                else
                {
                    // Barcode generation is inside a try with an empty catch. If the procedure
                    // fails, the product stays saved and the method goes on to colours and sizes
                    // without reporting it.
                    try
                    {
                        #region 根据条码规则生成条码（因为增加了国标码编码规则，所以我们要重新调用存储过程设置条码值）
                        //新方案：直接执行后台储储过程
                        dict1 = new Dictionary<string, object>();
                        // dict1 is rebuilt from scratch for GeneratePtypeBar. It holds the plan
                        // id, the new product id, cspz "0", the request barcode, both lists,
                        // sixteen attribute ids set to "0", an empty Btypeid, an empty mode and an
                        // AttributeFlagId of "0".
                        dict1["Formatid"] = FormatID;//条码规则ID
                        dict1["PtypeID"] = dts.Rows[0][0].ToString();
                        dict1["cspz"] = "0";
                        dict1["Barcode"] = UPback.Barcode;
                        dict1["ColorIdList"] = UPback.ColorIdList.ToString() == "" ? "1" : UPback.ColorIdList.ToString();
                        dict1["SizeIdList"] = UPback.SizeIdList == "" ? "1" : UPback.SizeIdList.ToString();
                        dict1["AttributeId1"] = "0";
                        dict1["AttributeId2"] = "0";
                        dict1["AttributeId3"] = "0";
                        dict1["AttributeId4"] = "0";
                        dict1["AttributeId5"] = "0";
                        dict1["AttributeId6"] = "0";
                        dict1["AttributeId7"] = "0";
                        dict1["AttributeId8"] = "0";
                        dict1["AttributeId9"] = "0";
                        dict1["AttributeId10"] = "0";
                        dict1["AttributeId11"] = "0";
                        dict1["AttributeId12"] = "0";
                        dict1["AttributeId13"] = "0";
                        dict1["AttributeId14"] = "0";
                        dict1["AttributeId15"] = "0";
                        dict1["AttributeId16"] = "0";
                        dict1["Btypeid"] = "";
                        //非果易传过来的值
                        dict1["mode"] = "";
                        dict1["AttributeFlagId"] = "0";
                        // The procedure is called with a new helper from SQLDBManger instead of
                        // dbRight, and it receives the parameters by name from dict1.
                        SQLDBManger.getDbHelper(DbName).sql_table_runfz("GeneratePtypeBar", dict1);
                        #endregion
                    }
                    catch { }
                }

                #region 商品的颜色保存
                try
                {
                    // Each id in a comma list gets its own PtypeColor row with TransferFlag 0, and
                    // a single id gets one row. For example, "3,7" inserts one row for colour 3
                    // and one for colour 7. Because the list was defaulted above, every new
                    // product gets at least a row for colour 1.
                    if (UPback.ColorIdList.Trim().Length > 0)
                    {
                        if (UPback.ColorIdList.Contains(","))
                        {
                            string[] arrColorIds = UPback.ColorIdList.Split(',');
                            // One try covers the whole loop, so the first failed insert stops the
                            // remaining colours, and nothing reports which colours were stored.
                            for(int i = 0; i < arrColorIds.Length;i++)
                            { 
                                dbRight.ExecuteSql(@" INSERT INTO dbo.PtypeColor ( PtypeId, ColorId, TransferFlag ) VALUES  ( '"
                                + dts.Rows[0][0].ToString() + "','" + SqlText(arrColorIds[i].ToString()) + "', '0' ) ");
                            }
                        }
                        else
                        {
                            dbRight.ExecuteSql(@" INSERT INTO dbo.PtypeColor ( PtypeId, ColorId, TransferFlag ) VALUES  ( '"
                                + dts.Rows[0][0].ToString() + "','" + SqlText(UPback.ColorIdList) + "', '0' ) ");
                        }
                    }
                }
                catch { }
                #endregion

                #region 商品的尺码保存
                try
                {
                    // Sizes follow the same rules as colours. Each comma item gets its own
                    // PtypeSize row with TransferFlag 0, a single id gets one row, and the
                    // defaulted list means size 1 is written when the request sent none.
                    if (UPback.SizeIdList.Trim().Length > 0)
                    {
                        if (UPback.SizeIdList.Contains(","))
                        {
                            string[] arrSizeIds = UPback.SizeIdList.Split(',');
                            for (int i = 0; i < arrSizeIds.Length; i++)
                            {
                                dbRight.ExecuteSql(@" INSERT INTO dbo.PtypeSize ( PtypeId, SizeId, TransferFlag ) VALUES  ( '"
                                    + dts.Rows[0][0].ToString() + "','" + SqlText(arrSizeIds[i].ToString()) + "', '0' ) ");
                            }
                        }
                        else
                        {
                            dbRight.ExecuteSql(@" INSERT INTO dbo.PtypeSize ( PtypeId, SizeId, TransferFlag ) VALUES  ( '"
                                + dts.Rows[0][0].ToString() + "','" + SqlText(UPback.SizeIdList) + "', '0' ) ");
                        }
                    }
                }
                catch { }
                #endregion

                #region 此处也写一次ptypebar表
                // One ptypebar row links the request barcode to the product. ColorID and SizeID
                // receive the whole list strings as they are. Any failure of this insert is
                // swallowed, and the price writes run either way.
                try
                {
                    dbRight.ExecuteSql(@" INSERT INTO ptypebar ( FullBarCode,PtypeID,ColorID,SizeID  ) VALUES  ( '"
                       + SqlText(UPback.Barcode) + "','" + dts.Rows[0][0].ToString() + "','" + SqlText(UPback.ColorIdList) + "', '" + SqlText(UPback.SizeIdList) + "' ) ");
                }
                catch { }
                #endregion
                #region 保存商品的价格列表（销售价，最低价，零售价）
                // Price rows are rebuilt rather than merged. DeletePtypePrice is called with only
                // the product id before the loop writes each PriceList item through
                // fzWriteBasePrice.
                dict1 = new Dictionary<string, object>();
                dict1["ptypeid"] = dts.Rows[0][0].ToString();

                //共用存储过程：删除-原有的商品价格列表
                var DeleteSuccess = dbRight.sql_table_runfz("DeletePtypePrice", dict1);

                //当然下面每个价格都得重新提交，不然我的新增接口要求传递过来的价格项目都要有值
                //这个地方有个严重的隐患：有些客户可能自定义扩充了价格类型，零售价和最低价只是简称，但是没有任何意义，因为pad端上写死了的...
                foreach (var item in UPback.PriceList)
                {
                    // PriceList is walked without a null check and outside any try. A null list or
                    // a failing statement therefore throws out of the method after the product,
                    // colour, size and barcode rows already exist.
                    var pricetype = item.PriceType;
                    // Two price types get extra handling. "88881" also sets Ptype.MininumPrice and
                    // is written as ZDSJ, and "RetailPrice" also sets Ptype.RetailPrice and is
                    // written as LSSJ1. For example, an item with type RetailPrice and value 59
                    // updates Ptype and then writes 59 under LSSJ1. Every other type is written
                    // under its own code.
                    if (item.PriceType == "88881")//最低价
                    {
                        string sqlstrtab = "UPDATE Ptype SET MininumPrice='" + SqlText(item.PriceValue) + "' WHERE TypeID='" + dts.Rows[0][0].ToString() + "'";
                        dbRight.ExecuteSql(sqlstrtab);
                        pricetype = "ZDSJ";
                    }
                    if (item.PriceType == "RetailPrice")//零售价
                    {
                        string sqlstrtab = "UPDATE Ptype SET RetailPrice='" + SqlText(item.PriceValue) + "' WHERE TypeID='" + dts.Rows[0][0].ToString() + "'";
                        dbRight.ExecuteSql(sqlstrtab);
                        pricetype = "LSSJ1";
                    }

                    dict1 = new Dictionary<string, object>();
                    dict1["priceTypeid"] = pricetype;
                    dict1["Ptypeid"] = dts.Rows[0][0].ToString();
                    dict1["price"] = item.PriceValue;

                    // fzWriteBasePrice gets the mapped type code, the product id and the raw price
                    // text. Unlike the update path, a blank price is passed through here instead
                    // of being turned into a delete.
                    dbRight.sql_table_runfzz("fzWriteBasePrice", dict1);
                }
                #endregion

                #region  图片插入_20181129
                // Null and empty are handled differently: null passes the != "" test,
                // FromBase64String then throws, and the empty catch ends the image step without
                // writing anything.
                if (UPback.Img != "")
                {
                    try
                    {
                        string PtypeID = dts.Rows[0][0].ToString();
                        //get  base64
                        //get  byte
                        byte[] DistImg = Convert.FromBase64String(UPback.Img);
                        // The picture is decoded from base64 and handed to
                        // ImageClass.SavePtypeImage together with DbName. The returned path is
                        // stored in Belrator_PtypeImage. Text that is not valid base64 throws
                        // before anything is saved.
                        string ImageUrl = ImageClass.SavePtypeImage(DistImg, DbName);
                        // The previous slot-1 path is read before the replace batch runs, so its
                        // file can still be located and removed once the new row is in place.
                        string strdel = @"select ImageUrl FROM  Belrator_PtypeImage where PtypeID_='" + PtypeID + "' and NubCount='1'";
                        DataTable dtdel = dbRight.Query(strdel).Tables[0];
                        // The delete and the insert go in one batch for slot NubCount 1, so the
                        // product ends with exactly one slot-1 row when the batch succeeds.
                        // xiwamaxtime receives the server time as text in style 121.
                        string imageSql = " delete from Belrator_PtypeImage where NubCount='1' and PtypeID_='" + PtypeID + "';  insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values ('" + PtypeID + "','1','" + ImageUrl + "',CONVERT(VARCHAR(50),GETDATE(),121))";
                        // bll is true when the batch reports at least one affected row, which the
                        // insert provides when it succeeds.
                        bool bll = dbRight.ExecuteNonQuery(imageSql) > 0 ? true : false;
                        // The old file is removed only when the batch succeeded and a previous row
                        // existed, so a product's first image never triggers a file delete.
                        if (bll && dtdel.Rows.Count > 0 && dtdel != null)
                        {
                            ImageClass.DeletedPtypeImage(dtdel.Rows[0]["ImageUrl"].ToString());//删除上一条数据的物理图片

                        }

                        // The raw bytes are also stored in PTypeGraph. A row keyed by the product
                        // id is inserted first, and then its Graph column is set through the
                        // @image parameter, so the bytes are passed as a parameter rather than
                        // placed in the statement text.
                        SqlParameter[] parameters ={  
                          new SqlParameter("@image", DistImg)   
                          };
                        strsqlss = "insert into PTypeGraph (PTypeID)  values ('" + dts.Rows[0][0].ToString() + "') ";
                        dbRight.ExecuteSql(strsqlss);
                        //插入图片  
                        strsqlss = " update    PTypeGraph  set PTypeID='" + dts.Rows[0][0].ToString() + "',Graph=@image  where PTypeID ='" + dts.Rows[0][0].ToString() + "'";
                        // Unlike the other statements, this one is passed with the parameter
                        // array. It writes Graph for every PTypeGraph row carrying this product
                        // id.
                        dbRight.ExecuteSql(strsqlss.ToString(), parameters);
                    }
                    catch { }
                }
                #endregion
                // On this path the caller receives the new product's TypeID. Any marker set in
                // TypeID earlier in this block is replaced here.
                TypeID = dts.Rows[0][0].ToString();
                return TypeID;
            }
            else
            {
                // When several products match the code and name, the first row's id is returned
                // and none of the follow-up rows are written for any of them.
                TypeID = dts.Rows[0][0].ToString();
                return TypeID;
            }

        }
        #endregion

        #region  报表接口-获取单据详情-方正V55-20180528
        /// <summary>
        /// 报表接口-获取单据详情
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="SortID"></param>
        /// <param name="IsBusiness"></param>
        /// <param name="BillTypeID"></param>
        /// <param name="BillNumberID"></param>
        /// <returns></returns>
        public override DataTable GetBusinessBillReport(string DbName, string SortID, string IsBusiness, string BillTypeID, string BillNumberID)
        {
            // Returns one header query result for a bill. IsBusiness chooses the source: Wooldraft
            // reads Dlyndx rows with draft='1', Woolprocess reads draft='2', and Woolorder reads
            // DlyNdxOrder. BillTypeID then chooses the column set and the joins inside that case.
            StringBuilder strsqlcx = new StringBuilder();
            // BillNumberList is built from the raw text before BillNumberID is escaped, so each
            // comma item is quoted exactly once. For example, "5,8" becomes '5','8' for the IN
            // lists, while BillNumberID keeps the whole escaped text for the equality tests.
            BillTypeID = SqlText(BillTypeID);
            string BillNumberList = SqlTextList(BillNumberID);
            BillNumberID = SqlText(BillNumberID);

            //排序
            var SortIDStr = "";
            // SortID 1 and 2 sort by quantity and 3 and 4 by total, descending for the odd value
            // and ascending for the even one. Null or any other value leaves the order to the
            // server. SumQty and SumTotal are placeholders that each branch replaces with its real
            // expressions.
            if (SortID != null)
            {
                if (SortID.ToString().Trim() == "1")
                    SortIDStr = " order by cast(SumQty as DECIMAL(20,8)) desc ";
                else if (SortID.ToString().Trim() == "2")
                    SortIDStr = " order by cast(SumQty as DECIMAL(20,8)) asc  ";
                else if (SortID.ToString().Trim() == "3")
                    SortIDStr = " order by cast(SumTotal as DECIMAL(20,8)) desc  ";
                else if (SortID.ToString().Trim() == "4")
                    SortIDStr = " order by cast(SumTotal as DECIMAL(20,8)) asc  ";
            }

            // BillTable names the account-line table for the payment summary: DlyA for Woolprocess
            // and BakDly for Wooldraft. For Woolorder and any other value it stays empty, and the
            // summary query is not run.
            var BillTable = "";
            var VipCardFilter = "";
            if (IsBusiness == "Woolprocess")
            {
                //业务单据
                BillTable = "DlyA";
            }
            else if (IsBusiness == "Wooldraft")
            {
                //草稿单据
                BillTable = "BakDly";
                // Draft summaries keep only lines with VipCardID 0.
                VipCardFilter = " and VipCardID=0";
            }

            // Account lines with UsedType 1 or 2 go into the summary. For bill types 35 and 36
            // only UsedType 2 lines are used.
            string usedtypestr = " (UsedType=1 Or UsedType=2) and ";
            // BillTypeID has already been escaped, so the comparisons with "35" and "36" see the
            // same text the queries will contain.
            if (BillTypeID == "36" || BillTypeID == "35")
                usedtypestr = " UsedType='2' and ";
            //相应摘要
            string strTosqlcx = string.Format(@"SELECT  DISTINCT a.AtypeId,CASE WHEN (a.vchtype = '12' OR a.vchtype = '100') THEN  CAST(a.Total AS DECIMAL(20, 2)) ELSE ABS(CAST(a.Total AS DECIMAL(20, 2))) END  Total,b.FullName FROM {1} a LEFT JOIN dbo.Atype b on a.AtypeId=b.TypeID  AND  a.Vchcode='{0}' WHERE " + usedtypestr + "  b.TypeID!='0000100001' AND AtypeId<>'0000100005' AND AtypeId<>'0000300001' AND AtypeId<>'0000400001'  AND AtypeId<>'000030000200004' AND AtypeId<>'0000200001' " + VipCardFilter + " ", BillNumberID, BillTable);

            // The summary lists distinct account ids with amount and name, leaving out a fixed set
            // of account ids. Amounts are made positive except for voucher types 12 and 100, which
            // keep their sign. In the format string, {0} is the escaped bill number and {1} is the
            // table.
            DataTable dttosqlcx = new DataTable();

            // Without a table the summary stays an empty DataTable, so the three account strings
            // below stay empty and are inserted into the header query as empty literals.
            if (BillTable != "")
                dttosqlcx = SQLDBManger.getDbHelper(DbName).sql_table(strTosqlcx, dttosqlcx);
            #region 相应摘要
            string AccountID = string.Empty;
            string AccountTotal = string.Empty;
            string AccountFullName = string.Empty;
            // For bill types other than 4 and 66, the summary rows are flattened into three
            // parallel strings, each ending with a comma. For example, two accounts a and b give
            // AccountID "a,b,", and the same positions in AccountTotal and AccountFullName hold
            // their amounts and names.
            if (BillTypeID != "4" && BillTypeID != "66")
            {
                if (dttosqlcx.Rows.Count > 0)
                {
                    for (int i = 0; i < dttosqlcx.Rows.Count; i++)
                    {
                        // Rows are added in the order the summary query returned them. The i-th
                        // item of each string therefore belongs to the same account, which is the
                        // only link between the three columns.
                        AccountID = AccountID + dttosqlcx.Rows[i]["AtypeId"].ToString() + ",";
                        AccountTotal = AccountTotal + dttosqlcx.Rows[i]["Total"].ToString() + ",";
                        AccountFullName = AccountFullName + dttosqlcx.Rows[i]["fullname"].ToString() + ",";
                    }
                }
            }
            #endregion
            DataTable dt;
            // Each case adds one statement to strsqlcx. The default case adds only a space, so an
            // unknown IsBusiness sends a single space to sql_table as the command.
            switch (IsBusiness)
            {
                // Draft headers come from Dlyndx with draft='1' and RedWord='F', joined by id to
                // Atype, VipCards, Branch, Department, employee, btype and Stock. The account
                // strings from the summary are inserted as literal text columns.
                case "Wooldraft":
                    #region 草稿  销售单  
                    // Type 11 uses abs(a.qty) for SumQty. Its kk subquery reads BakDly lines with
                    // UsedType 2, while the other draft branches read UsedType 3.
                    if (BillTypeID == "11")
                    {
                        #region 销售单
                        //销售单 
                        strsqlcx.Append(" select '" + BillTypeID + "' BillTypeID,'" + BillNumberID + "' BillID,'" + AccountID + "' PayMoneyAccount,'" + AccountTotal + "' atyeptotal,'" + AccountFullName + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_, ");
                        // BillDate is CONVERT style 121 cut to ten characters, so only the
                        // yyyy-mm-dd part of the date is returned.
                        strsqlcx.Append(" ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        // Both arms of each CASE cast to decimal(20,8) and then to varchar, so
                        // every figure comes back as text with eight decimals. For example, a
                        // quantity of 3 becomes "3.00000000".
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        // SumTotal adds Preferential to Total, BillTotal is Total alone and
                        // FreeTotal is Preferential. For example, Total 90 with Preferential 10
                        // gives a SumTotal of "100.00000000".
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strsqlcx.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strsqlcx.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strsqlcx.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        // The joins are all LEFT JOINs on Dlyndx, so a missing branch, stock,
                        // customer or member card gives NULL or, where ISNULL wraps the name, an
                        // empty string, and the header row is still returned.
                        strsqlcx.Append(" from Dlyndx a    LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId  LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strsqlcx.Append(" left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid   ");
                        // kk pairs each voucher's account lines with the Atype code and name.
                        // There is one kk row per distinct account and amount, so a bill with
                        // several such lines returns several header rows.
                        strsqlcx.Append("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  bakdly where  ");
                        strsqlcx.Append("  UsedType='2')gg  ");
                        strsqlcx.Append(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
                        strsqlcx.Append("  on kk.Vchcode=a.Vchcode ");
                        // The sort placeholders become the raw expressions because the selected
                        // figures are text. Sorting that text would put "10.00000000" before
                        // "9.00000000".
                        strsqlcx.Append(" where a.vchcode='" + BillNumberID + "'  and draft ='1' and RedWord='F'    and VchType='" + BillTypeID + "'  " + SortIDStr.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        #endregion
                    }
                    else if (BillTypeID == "12")
                    {
                        #region 销售退货单
                        // Type 12 keeps the signed a.qty instead of abs, and it adds the second
                        // stock d2 from ktypeid2 as kTypeID2_ and KTypeName2, together with the
                        // voucher's own VchType as BillType.
                        strsqlcx.Append(" select '" + BillTypeID + "' BillTypeID,'" + BillNumberID + "' BillID,a.VchType BillType,d2.TypeID kTypeID2_,d2.FullName KTypeName2,'" + AccountID + "' PayMoneyAccount,'" + AccountTotal + "' atyeptotal,'" + AccountFullName + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_, ");
                        strsqlcx.Append(" ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        // Without abs, a negative quantity stays negative in SumQty, and the sort
                        // for this branch below uses the same signed value.
                        strsqlcx.Append(" CASE WHEN Cast((a.qty)  as int)= (a.qty)  THEN Cast(Cast((a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast((a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strsqlcx.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strsqlcx.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strsqlcx.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strsqlcx.Append(" from Dlyndx a   LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId   LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strsqlcx.Append("  left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid   ");
                        strsqlcx.Append("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  bakdly where  ");
                        strsqlcx.Append("  UsedType='3')gg  ");
                        strsqlcx.Append(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
                        strsqlcx.Append("  on kk.Vchcode=a.Vchcode ");
                        strsqlcx.Append(" where a.vchcode='" + BillNumberID + "'  and draft ='1' and RedWord='F'    and VchType='" + BillTypeID + "'  " + SortIDStr.Replace("SumQty", "(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        #endregion
                    }
                    else if (BillTypeID == "17"||BillTypeID == "24")
                    {
                        #region 销售换货单
                        // Types 17 and 24 reverse the stock roles in their joins: d2 joins on
                        // ktypeid and d on ktypeid2. kTypeID2_ therefore reports the first stock
                        // and kTypeID_ the second.
                        strsqlcx.Append(" select '" + BillTypeID + "' BillTypeID,'" + BillNumberID + "' BillID, a.VchType BillType,d2.TypeID kTypeID2_,d2.FullName KTypeName2,'" + AccountID + "' PayMoneyAccount,'" + AccountTotal + "' atyeptotal,'" + AccountFullName + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_, ");
                        strsqlcx.Append(" ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strsqlcx.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strsqlcx.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strsqlcx.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strsqlcx.Append(" from Dlyndx a   LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId   LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        // These two joins are the only difference from the type 12 draft join list
                        // apart from abs on the quantity, so swapping them back changes which
                        // stock each column reports.
                        strsqlcx.Append("  left join Stock d2 on a.ktypeid=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid2=d.typeId  left join employee f on f.typeid=a.etypeid   ");
                        strsqlcx.Append("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  bakdly where  ");
                        strsqlcx.Append("  UsedType='3')gg  ");
                        strsqlcx.Append(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
                        strsqlcx.Append("  on kk.Vchcode=a.Vchcode ");
                        strsqlcx.Append(" where a.vchcode='" + BillNumberID + "'  and draft ='1' and RedWord='F'    and VchType='" + BillTypeID + "'  " + SortIDStr.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        #endregion
                    }
                    else 
                    {
                        #region 采购单，采购退货单，其它入库单，其它出库单，库存调拨入库，库存调拨出库单，报损报溢单
                        // All remaining draft types also return the second branch from BranchId2
                        // as StypeID2 and StypeName2, which become empty strings when there is no
                        // such branch.
                        strsqlcx.Append(" select ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,'" + BillTypeID + "' BillTypeID,'" + BillNumberID + "' BillID,a.VchType BillType,d2.TypeID kTypeID2_,d2.FullName KTypeName2,'" + AccountID + "' PayMoneyAccount,'" + AccountTotal + "' atyeptotal,'" + AccountFullName + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_, ");
                        strsqlcx.Append(" ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strsqlcx.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strsqlcx.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strsqlcx.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strsqlcx.Append(" from Dlyndx a   LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId   LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        // The join on BranchId2 uses the alias br so it does not clash with the
                        // Branch join on BranchId that provides STypeName.
                        strsqlcx.Append("  left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid   left join Branch br on br.BranchID=a.BranchId2 ");
                        strsqlcx.Append("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  bakdly where  ");
                        strsqlcx.Append("  UsedType='3')gg  ");
                        strsqlcx.Append(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
                        strsqlcx.Append("  on kk.Vchcode=a.Vchcode ");
                        strsqlcx.Append(" where a.vchcode='" + BillNumberID + "'  and draft ='1' and RedWord='F'    and VchType='" + BillTypeID + "'  " + SortIDStr.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        #endregion
                    }
                    #endregion
                    break;
                // Posted headers use draft='2'. Their kk subquery reads DlyA lines with UsedType 2
                // for every bill type, unlike the drafts, which read BakDly.
                case "Woolprocess"://业务  
                    #region 销售单  
                    if (BillTypeID == "11")
                    {
                        //销售单 
                        strsqlcx.Append(" select '" + BillTypeID + "' BillTypeID,'" + BillNumberID + "' BillID,'" + AccountID + "' PayMoneyAccount,'" + AccountTotal + "' atyeptotal,'" + AccountFullName + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential,  a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_,  ");
                        strsqlcx.Append(" ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strsqlcx.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strsqlcx.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strsqlcx.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strsqlcx.Append(" from Dlyndx a   LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId  LEFT JOIN VipCards ON CardID=a.VipCardID  left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strsqlcx.Append(" left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid  ");
                        // Only the kk source table changes between draft and posted headers. The
                        // figure columns and the Dlyndx joins are the same as in the matching
                        // draft branch.
                        strsqlcx.Append("   left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  DlyA where  ");
                        strsqlcx.Append("   UsedType='2')gg  ");
                        strsqlcx.Append("  left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk    ");
                        strsqlcx.Append("  on kk.Vchcode=a.Vchcode  ");
                        // The filter keeps the draft='2' rows of the given voucher and bill type,
                        // so asking for a draft number through this case returns no rows.
                        strsqlcx.Append(" where a.vchcode='" + BillNumberID + "'  and draft ='2' and RedWord='F'    and VchType='" + BillTypeID + "'  " + SortIDStr.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                    }
                    else if (BillTypeID == "12")
                    {
                        #region 销售退货单 
                        // As in the draft type 12 branch, the quantity keeps its sign and the
                        // second stock is added as kTypeID2_.
                        strsqlcx.Append(" select    '" + BillTypeID + "' BillTypeID,'" + BillNumberID + "' BillID,d2.TypeID kTypeID2_,d2.FullName KTypeName2,'" + AccountID + "' PayMoneyAccount,'" + AccountTotal + "' atyeptotal,'" + AccountFullName + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential,  a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_,  ");
                        strsqlcx.Append(" ISNULL(a.summary ,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strsqlcx.Append(" CASE WHEN Cast((a.qty)  as int)= (a.qty)  THEN Cast(Cast((a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast((a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strsqlcx.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strsqlcx.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strsqlcx.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strsqlcx.Append(" from Dlyndx a  LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId   LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strsqlcx.Append("  left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid  ");
                        strsqlcx.Append("   left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  DlyA where  ");
                        strsqlcx.Append("   UsedType='2')gg  ");
                        strsqlcx.Append("  left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk    ");
                        strsqlcx.Append("  on kk.Vchcode=a.Vchcode  ");
                        strsqlcx.Append(" where a.vchcode='" + BillNumberID + "'  and draft ='2' and RedWord='F'    and VchType='" + BillTypeID + "'  " + SortIDStr.Replace("SumQty", "(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        #endregion
                    }
                    else if (BillTypeID == "17" || BillTypeID == "24")
                    {
                        #region 销售业务中换货单查询
                        // In the posted 17 and 24 branch the joins follow the usual roles, and the
                        // swap is done in the select list instead: d2 from ktypeid2 is named
                        // kTypeID_ and d from ktypeid is named kTypeID2_.
                        strsqlcx.Append(" select   '" + BillTypeID + "' BillTypeID,'" + BillNumberID + "' BillID, d2.TypeID kTypeID_,d2.FullName KTypeName,'" + AccountID + "' PayMoneyAccount,'" + AccountTotal + "' atyeptotal,'" + AccountFullName + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential,  a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID2_,isnull(d.fullname,'') AS KTypeName2, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_,  ");
                        strsqlcx.Append(" ISNULL(a.summary ,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strsqlcx.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strsqlcx.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strsqlcx.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strsqlcx.Append(" from Dlyndx a  LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId   LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strsqlcx.Append("  left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid  ");
                        strsqlcx.Append("   left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  DlyA where  ");
                        strsqlcx.Append("   UsedType='2')gg  ");
                        strsqlcx.Append("  left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk    ");
                        strsqlcx.Append("  on kk.Vchcode=a.Vchcode  ");
                        strsqlcx.Append(" where a.vchcode='" + BillNumberID + "'  and draft ='2' and RedWord='F'    and VchType='" + BillTypeID + "'  " + SortIDStr.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));

                        #endregion
                    }
                    else
                    {
                        #region 采购单，采购退货单，其它入库单，其它出库单，库存调拨入库，库存调拨出库单，报损报溢单
                        // The remaining posted types return the second branch through br on
                        // BranchId2, the same as the matching draft branch.
                        strsqlcx.Append(" select   ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,'" + BillTypeID + "' BillTypeID,'" + BillNumberID + "' BillID, d2.TypeID kTypeID2_,d2.FullName KTypeName2,'" + AccountID + "' PayMoneyAccount,'" + AccountTotal + "' atyeptotal,'" + AccountFullName + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential,  a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_,  ");
                        strsqlcx.Append(" ISNULL(a.summary ,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strsqlcx.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strsqlcx.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strsqlcx.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strsqlcx.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strsqlcx.Append(" from Dlyndx a  LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId   LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strsqlcx.Append("  left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid   left join Branch br on br.BranchID=a.BranchId2");
                        strsqlcx.Append("   left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  DlyA where  ");
                        strsqlcx.Append("   UsedType='2')gg  ");
                        strsqlcx.Append("  left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk    ");
                        strsqlcx.Append("  on kk.Vchcode=a.Vchcode  ");
                        strsqlcx.Append(" where a.vchcode='" + BillNumberID + "'  and draft ='2' and RedWord='F'    and VchType='" + BillTypeID + "'  " + SortIDStr.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        #endregion
                    }
                    #endregion
                    break;
                // Order headers come from DlyNdxOrder for every number in BillNumberList. They are
                // cross-joined with one-row aggregates over BakDlyOrder for all those numbers
                // together, so each header row carries the combined quantity and total of every
                // listed order.
                case "Woolorder"://订货  
                    #region 获取订货
                    //订货单数据
                    strsqlcx.Append("  select  ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,'" + BillTypeID + "' BillTypeID,a.todate,  a.BranchId STypeID,branch.FullName STypeName,a.Vchcode BillID,a.VchType BillType, a.inputno CheckID,e2.fullname CheckName, c.typeid bTypeID_,f.typeid eTypeID_,e.typeid dTypeID_, isnull(c.fullname,'') AS BTypeName,f.typeid as eTypeID_, isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,  isnull(e.fullname,'') AS DTypeName,  ");
                    // For voucher type 211 the two stock columns swap: kTypeID_ takes KtypeId2 and
                    // kTypeID2_ takes KtypeId, and their names follow.
                    strsqlcx.Append("  case when a.VchType='211' then a.KtypeId2 else   d.typeid end AS  kTypeID_,");
                    strsqlcx.Append("  case when a.VchType='211' then s2.fullname else  isnull(d.fullname,'') end AS KTypeName,");
                    strsqlcx.Append(" case when a.VchType='211' then a.KtypeId  else a.ktypeid2 end kTypeID2_,");
                    strsqlcx.Append(" case when a.VchType='211' then isnull(d.fullname,'') else  s2.fullname end KTypeName2, ");
                    // This is a scalar subquery over the voucher's own account lines with usedtype
                    // 2: it takes the first one, and returns NULL if none match.
                    strsqlcx.Append(" (select top 1 ac.fullname  from BakDly c,atype ac where c.vchcode=a.vchcode and c.vchtype='" + BillTypeID + "' and c.atypeid=ac.typeid and c.usedtype='2' ) as PayMoneyAccount,  ISNULL(a.comment,'') AS  Commnet, ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.date,121) billdate,     ");
                    strsqlcx.Append("  CASE WHEN Cast(abs(g.qty)  as int)= abs(g.qty)  THEN Cast(Cast(abs(g.qty)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,    ");
                    strsqlcx.Append("  CASE WHEN Cast( abs(g.Total) as int)= abs(g.Total) THEN Cast(Cast( abs(g.Total) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total) as decimal(20,8)) as varchar(2000)) END as SumTotal,    ");
                    // FreeTotal is abs(h.YouHui), where YouHui is minus the sum of qty times (1 -
                    // Discount) over the lines on one fixed account. If no line uses that account,
                    // the SUM is NULL, so FreeTotal and BillTotal come back NULL.
                    strsqlcx.Append("  CASE WHEN Cast( abs(h.YouHui) as int)= abs(h.YouHui) THEN Cast(Cast( abs(h.YouHui) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(h.YouHui) as decimal(20,8)) as varchar(2000)) END  as FreeTotal ,  ");
                    // BillTotal is abs of the summed total minus abs of YouHui. For example,
                    // totals of 200 with a YouHui of 20 give "180.00000000". ReTotal repeats the
                    // summed total.
                    strsqlcx.Append("  CASE WHEN Cast(abs(g.Total)-abs(h.YouHui) as int)=abs(g.Total)-abs(h.YouHui)  THEN Cast(Cast( abs(g.Total)-abs(h.YouHui)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total)-abs(h.YouHui)  as decimal(20,8)) as varchar(2000)) END as BillTotal ,    ");
                    strsqlcx.Append("  case WHEN Cast( abs(g.Total) as int)= abs(g.Total) THEN Cast(Cast( abs(g.Total) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total) as decimal(20,8)) as varchar(2000)) END as ReTotal     ");
                    // The stock s2 and the employee e2 are both joined here to give the second
                    // stock's name and CheckName. d2 and f2 are joined on the same keys.
                    strsqlcx.Append("  from DlyNdxOrder a  left join Branch on Branch.BranchID=a.BranchId    left join Branch br on br.BranchID=a.BranchId2  ");
                    strsqlcx.Append("  left join Department e on a.Dtypeid=e.typeid     ");
                    strsqlcx.Append("  left join employee b on a.etypeid=b.typeId    left join Stock s2  on a.ktypeid2=s2.typeId left join  employee e2 on  e2.typeid=a.InputNo  ");
                    strsqlcx.Append("   left join Stock d2  on a.ktypeid2=d2.typeId left join  employee f2 on  f2.typeid=a.InputNo   ");
                    strsqlcx.Append("   left join  employee f on  f.typeid=a.etypeid left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId ,  ");
                    // g sums Qty and Total over all BakDlyOrder lines of the listed numbers. It
                    // has no GROUP BY, so it always yields exactly one row.
                    strsqlcx.Append("   (select SUM(Qty) AS qty, SUM(Total) AS Total FROM     ");
                    strsqlcx.Append("  BakDlyOrder      ");
                    strsqlcx.Append("   where Vchcode in(" + BillNumberList + ")) g,    ");
                    // h applies the same one-row aggregate only to lines on a fixed account id,
                    // and i sums totals on accounts whose ids begin with two fixed prefixes.
                    strsqlcx.Append("  (select -SUM(qty*(1-Discount)) AS YouHui FROM BakDlyOrder where ATypeid='0000100001' and Vchcode in(" + BillNumberList + ")) h,   ");
                    strsqlcx.Append("  (select SUM(TOTAL) AS SKTOTAL FROM BakDlyOrder    ");
                    // The listed numbers go into every IN list through SqlTextList, so each item
                    // is quoted and escaped separately.
                    strsqlcx.Append("   where ( ATypeid LIKE '0000100003%' OR ATypeid LIKE '0000100004%' ) and Vchcode in(" + BillNumberList + ") ) i    ");
                    strsqlcx.Append("  where       ");
                    // The sort placeholders become abs(g.qty) and abs(g.Total). Both come from the
                    // single aggregate row and are the same for every header row.
                    strsqlcx.Append("  a.vchcode in(" + BillNumberList + ")  and vchtype='" + BillTypeID + "'   " + SortIDStr.Replace("SumQty", "abs(g.qty)").Replace("SumTotal", "abs(g.Total)"));
                    #endregion
                    break;
                // The default case covers any other IsBusiness value and adds only a space, so the
                // helper receives a blank command.
                default://维护
                    strsqlcx.Append(" ");
                    break;
            }
            

            dt = new DataTable();
            // The statement runs through sql_table with a new DataTable to fill, and whatever the
            // helper returns is handed back unchanged.
            dt = SQLDBManger.getDbHelper(DbName).sql_table(strsqlcx.ToString(), dt);
            return dt;
        }
        #endregion

        #region 报表接口-获取单据列表详情-方正V55-20180528
        /// <summary>
        /// 报表接口-获取单据列表详情
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="SortID"></param>
        /// <param name="UsedType"></param>
        /// <param name="IsBusiness"></param>
        /// <param name="BillTypeID"></param>
        /// <param name="BillNumberID"></param>
        /// <returns></returns>
        public override DataTable GetBusinessBillListReport(string DbName, string SortID, string UsedType, string IsBusiness, string BillTypeID, string BillNumberID)
        {
            // Returns the line items of a bill rather than its header. IsBusiness selects the
            // draft tables (BakDly with bakdlydetail), the posted tables (DlyData with
            // DlyDataDetail, or DlyA for account lines) or the order tables (BakDlyOrder), and
            // BillTypeID selects the columns and filters.
            StringBuilder strsqlcx = new StringBuilder();
            DataTable dt = new DataTable();
            BillTypeID = SqlText(BillTypeID);
            // As in the header report, BillNumberList is built from the raw text and used for IN
            // lists, while BillNumberID is escaped whole for equality tests.
            string BillNumberList = SqlTextList(BillNumberID);
            BillNumberID = SqlText(BillNumberID);
            //排序
            var SortIDStr = "";
            // UnitQty, Total and Price are built as text, so the rows are sorted by the numbers
            // they come from; SQL Server takes a select alias in ORDER BY only on its own, not
            // inside an expression such as a cast.
            if (SortID != null)
            {
                // Besides quantity and total, SortID 5 and 6 sort by the line's unit price,
                // descending and then ascending. Any other value leaves SortIDStr empty.
                if (SortID.ToString().Trim() == "1")
                    SortIDStr = " order by abs(e.Qty) desc ";
                else if (SortID.ToString().Trim() == "2")
                    SortIDStr = " order by abs(e.Qty) asc  ";
                else if (SortID.ToString().Trim() == "3")
                    SortIDStr = " order by abs(e.total) desc  ";
                else if (SortID.ToString().Trim() == "4")
                    SortIDStr = " order by abs(e.total) asc  ";
                else if (SortID.ToString().Trim() == "5")
                    SortIDStr = " order by abs(a.Price) desc  ";
                else if (SortID.ToString().Trim() == "6")
                    SortIDStr = " order by abs(a.Price) asc  ";
            }
            // Each case adds one statement. The default adds only a space, so an unknown
            // IsBusiness sends a blank command to sql_table.
            switch (IsBusiness)
            {
                case "Wooldraft":
                    #region 草稿
                    // Type 218 reads draft lines joined to their colour and size details and
                    // leaves out the stock whose TypeID is 99999. Each detail row becomes one
                    // output row.
                    if (BillTypeID == "218")
                    {
                        //业务单据
                        strsqlcx.Append("  select  abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,a.UsedType,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,b.TypeID PTypeId, b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        // UnitQty and Total come from the detail row e, while Price and the
                        // discount figures come from the line a. A line split over several colours
                        // and sizes therefore repeats its Price on each row.
                        strsqlcx.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as  decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as  decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as  decimal(20,8)) as varchar(2000)) END as Total,    ");
                        // Discount is a.Discount divided by 100. DiscountPrice multiplies Price by
                        // that fraction, and DiscountTotal also multiplies by the detail quantity,
                        // taking abs.
                        strsqlcx.Append("  Cast(Cast( (a.Discount/100) as   decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as  decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        // The BarCode column carries ptype.Type, Remark is always '0', and
                        // Retailprice is the product's stored retail price taken as abs.
                        strsqlcx.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000)) END AS Retailprice,    '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strsqlcx.Append(" BakDly   ");
                        // The unit record is matched by UnitNum equal to SingleUnit plus 1, so
                        // SingleUnit 0 selects UnitNum 1. Unit itself picks Unit1 for a.unit 0,
                        // Unit2 for 1, and NULL otherwise.
                        strsqlcx.Append(" a left join Stock  s on s.typeid =a.ktypeid left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
                        strsqlcx.Append(" bakdlydetail e,size c,color d,  ");
                        // The comma joins to bakdlydetail, size, color and ptype are inner joins,
                        // so a line with no detail, colour or size row is left out.
                        strsqlcx.Append(" ptype b   where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID  and s.TypeID<>'99999'  ");
                        strsqlcx.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder    ");
                        strsqlcx.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   " + SortIDStr);
                    }
                    // Type 24 takes its stock from the bill header l in dlyndx: lines with
                    // UsedType 1 show the header's first stock, and all other lines show the stock
                    // from ktypeid2.
                    if (BillTypeID == "24")
                    {
                        strsqlcx.Append("  select abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,a.UsedType,case when a.UsedType='1' THEN s.usercode  else    stock.usercode   end KTypeCode,  ");
                        strsqlcx.Append("   case when a.UsedType='1' THEN s.fullname  else    stock.fullname   end KTypeName, b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strsqlcx.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty)  as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as  decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)  as   decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total) as   decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strsqlcx.Append("  Cast(Cast( (a.Discount/100) as   decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as  decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        strsqlcx.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strsqlcx.Append(" BakDly a left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
                        strsqlcx.Append(" bakdlydetail e,size c,color d,  ");
                        // l is joined to the lines through a.Vchcode = l.Vchcode in the WHERE
                        // clause below. Without that condition every header would pair with every
                        // line.
                        strsqlcx.Append(" ptype b ,dlyndx l left join Stock  s on s.typeid =l.ktypeid left join stock on stock.TypeID=l.KtypeId2  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strsqlcx.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder   ");
                        strsqlcx.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'  and a.Vchcode=l.Vchcode " + SortIDStr);
                    }
                    else if (BillTypeID == "35" || BillTypeID == "36" || BillTypeID == "66")
                    {

                        // Types 35, 36 and 66 list account lines instead of products. Each BakDly
                        // line with UsedType 1 for any listed number is returned with the account
                        // code and name in the product columns, and the product columns without a
                        // value are blank.
                        strsqlcx.Append(" select  a.Vchcode Vchcode,a.comment, a.dlyorder   OrderID,'' PassQty, '' AS PTypeId,at.UserCode PTypeCode, at.name PTypeName,'' KTypeCode,'' KTypeName,'' Unit,'' unitID_,'' UnitQty,'' Price,CASE WHEN Cast( abs(a.total)  as int)=  abs(a.total)");
                        strsqlcx.Append(" THEN Cast(Cast(  abs(a.total)  as decimal(22,8)) as varchar(200))  ELSE Cast(Cast(  abs(a.total)  ");
                        // The account must also match the line's BranchId, so an account set up
                        // under another branch drops the line.
                        strsqlcx.Append(" as decimal(22,8)) as varchar(200)) END as Total,'' Discount,'' DiscountPrice,'' DiscountTotal,'' Retailprice, '0' AS Remark,'' BarCode from BakDly a,Atype at  where a.usedtype='1' and  a.vchcode in ( " + BillNumberList + ") and a.vchtype='" + BillTypeID + "' ");
                        // UnitQty and Price are blank here, so only SortID 3 and 4 sort the lines.
                        strsqlcx.Append(" and a.atypeid=at.typeid  AND a.BranchId=at.BranchID" + (SortIDStr.Contains("e.total") ? SortIDStr.Replace("e.total", "a.total") : ""));

                    }
                    else if (BillTypeID == "4" || BillTypeID == "66" || BillTypeID == "36")
                    {
                        // Type 4 lists the account lines of one draft bill, with DISTINCT, showing
                        // price, total and discount figures but no quantity, colour or size. No
                        // SortID order is applied here.
                        strsqlcx.Append("    select DISTINCT a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,a.AtypeId  PTypeId,atype.UserCode PTypeCode,Atype.FullName AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, '' Unit,'' unitID_,     ");
                        // A whole-number Price is cast to decimal(18,2) and varchar(20), and any
                        // other Price to eight decimals. For example, 12 gives "12.00" and 12.5
                        // gives "12.50000000".
                        strsqlcx.Append("  '' UnitQty,      CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(18,2))  ");
                        strsqlcx.Append("  as varchar(20))  ELSE Cast(Cast(abs(a.Price)   as  decimal(20,8)) as varchar(2000)) END AS Price,     CASE WHEN Cast( abs(a.total)    ");
                        strsqlcx.Append("  as int)=  abs(a.total)  THEN Cast(Cast(  abs(a.total)  as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(a.total)    ");
                        strsqlcx.Append("  as  decimal(20,8)) as varchar(2000)) END as Total,      Cast(Cast( (a.Discount/100)  as  decimal(20,8)) as varchar(2000))  as   ");
                        strsqlcx.Append("   Discount,     CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  ");
                        strsqlcx.Append("    as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000)) END AS   ");
                        // DiscountTotal here is Price times the discount fraction with no quantity
                        // factor, because these lines have no detail rows.
                        strsqlcx.Append("    DiscountPrice,      CASE WHEN Cast(abs(a.Price*(a.Discount/100)) as int)= abs(a.Price*(a.Discount/100)) THEN   ");
                        strsqlcx.Append("    Cast(Cast( abs(a.Price*(a.Discount/100))  as  decimal(20,8)) as varchar(2000))     ");
                        strsqlcx.Append("   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)) as  decimal(20,8)) as varchar(2000)) END AS DiscountTotal,      ");
                        strsqlcx.Append("   '' Retailprice,  '0' AS Remark, a.comment  ,'' BarCode, '' ColorID,'' Color,'' SizeID,'' Size  from      BakDly    a left join   ");
                        strsqlcx.Append("     Stock  s on s.typeid =a.ktypeid    left join Atype on a.AtypeId=Atype.TypeID    ");
                        strsqlcx.Append(" where a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'  ");
                    }//销售退货单
                    else if (BillTypeID == "12")
                    {
                        // Type 12 reads draft lines and details like the other product branches,
                        // but it works out UsedType instead of selecting it.
                        strsqlcx.Append("  select abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal, b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strsqlcx.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as  decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)  as   decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as  decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strsqlcx.Append("  Cast(Cast( (a.Discount/100)  as  decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as  decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        // UsedType is 2 when the detail total is positive and 1 otherwise, so each
                        // colour and size row carries its own value.
                        strsqlcx.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000)) END AS Retailprice,    '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size,case when e.total>0 then 2 else 1 end as UsedType   from     ");
                        strsqlcx.Append(" BakDly   ");
                        strsqlcx.Append(" a left join Stock  s on s.typeid =a.ktypeid  left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)   ,  ");
                        strsqlcx.Append(" bakdlydetail e,size c,color d,  ");
                        strsqlcx.Append(" ptype b  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strsqlcx.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder    ");
                        strsqlcx.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   " + SortIDStr);
                    }
                    else
                    {
                        // All other draft types return a.UsedType directly from the line and use
                        // the same detail, size, colour and unit joins as type 12.
                        strsqlcx.Append("  select abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,A.UsedType, b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strsqlcx.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as  decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price) as    decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as  decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total) as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total) as   decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strsqlcx.Append("  Cast(Cast( (a.Discount/100) as   decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as  decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        strsqlcx.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000)) END AS Retailprice,    '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strsqlcx.Append(" BakDly   ");
                        strsqlcx.Append(" a left join Stock  s on s.typeid =a.ktypeid  left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)   ,  ");
                        strsqlcx.Append(" bakdlydetail e,size c,color d,  ");
                        strsqlcx.Append(" ptype b  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strsqlcx.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder    ");
                        strsqlcx.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   " + SortIDStr);
                    }
                    #endregion
                    break;
                case "Woolprocess":
                    #region 业务   
                    // The posted type 218 branch reads DlyData and DlyDataDetail with the same
                    // columns as the draft one.
                    if (BillTypeID == "218")
                    {
                        //业务单据
                        strsqlcx.Append(" select abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,a.UsedType,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as  decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)  as   decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total) as   decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strsqlcx.Append(" Cast(Cast( (a.Discount/100) as   decimal(20,8)) as varchar(2000))  as  Discount,     ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100) as   decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as   decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as   decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000)) END AS Retailprice,    '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strsqlcx.Append(" DlyData  ");
                        strsqlcx.Append(" a left join Stock  s on s.typeid =a.ktypeid left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  ,  ");
                        strsqlcx.Append(" DlyDataDetail e,size c,color d,  ");
                        // Unlike the draft 218 branch, only lines with UsedType 1 are listed here,
                        // besides leaving out stock 99999.
                        strsqlcx.Append(" ptype b   where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID  and s.TypeID<>'99999'  and a.usedtype='1'    ");
                        strsqlcx.Append(" and  e.SizeID=c.SizeID   and a.DlyOrder=e.DlyOrder   ");
                        strsqlcx.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   " + SortIDStr);
                    }
                    // For posted type 24 the stock again comes from the dlyndx header, chosen by
                    // the line's UsedType as in the draft branch.
                    if (BillTypeID == "24")
                    {
                        // This select names KTypeCode and KTypeName twice: first the header stock
                        // chosen by UsedType, then the line's own stock s.
                        strsqlcx.Append("select  abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,a.UsedType,case when a.UsedType='1' THEN s.usercode  else    stock.usercode   end KTypeCode,case when a.UsedType='1' THEN s.fullname  else    stock.fullname   end KTypeName,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strsqlcx.Append("CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as  decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as  decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total) as   decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strsqlcx.Append("  Cast(Cast( (a.Discount/100)  as  decimal(20,8)) as varchar(2000))  as  Discount,     ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100) as   decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as   decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as   decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        strsqlcx.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strsqlcx.Append(" DlyData a left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
                        strsqlcx.Append(" DlyDataDetail e,size c,color d,  ");
                        strsqlcx.Append(" ptype b, dlyndx l left join Stock  s on s.typeid =l.ktypeid left join stock on stock.TypeID=l.KtypeId2  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strsqlcx.Append(" and  e.SizeID=c.SizeID   and a.DlyOrder=e.DlyOrder    ");
                        strsqlcx.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   and a.Vchcode=l.Vchcode  " + SortIDStr);
                    }
                    else if (BillTypeID == "35" || BillTypeID == "36" || BillTypeID == "66")// 销售入库单和零售退货入库单
                    {
                        // The posted 35, 36 and 66 account lines come from DlyA with UsedType 1
                        // for every listed number, matched to Atype by id and branch.
                        strsqlcx.Append(" select  a.Vchcode Vchcode,a.comment, a.dlyorder   OrderID,'' PassQty, '' AS PTypeId,at.UserCode PTypeCode, at.name PTypeName,'' KTypeCode,'' KTypeName,'' Unit,'' unitID_,'' UnitQty,'' Price,CASE WHEN Cast( abs(a.total)  as int)=  abs(a.total)");
                        strsqlcx.Append(" THEN Cast(Cast(  abs(a.total)  as decimal(22,8)) as varchar(200))  ELSE Cast(Cast(  abs(a.total)  ");
                        strsqlcx.Append(" as decimal(22,8)) as varchar(200)) END as Total,'' Discount,'' DiscountPrice,'' DiscountTotal,'' Retailprice,  '0' AS Remark,'' BarCode from DlyA a,Atype at  where a.usedtype='1' and  a.vchcode in ( " + BillNumberList + ") and a.vchtype='" + BillTypeID + "' ");
                        // This branch always orders by line order, so SortID has no effect on it.
                        strsqlcx.Append(" and a.atypeid=at.typeid  AND a.BranchId=at.BranchID order by a.dlyorder");
                    }
                    else if (BillTypeID == "4" || BillTypeID == "66" || BillTypeID == "36")
                    {
                        //订货销售出库单，其它出库单，销售退货出库单
                        strsqlcx.Append("    select DISTINCT a.DlyOrder DlyOrder,a.vchcode vchcode,a.AtypeId PTypeId,atype.UserCode PTypeCode,Atype.FullName AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, '' Unit,'' unitID_,    ");
                        strsqlcx.Append("   '' UnitQty,      ");
                        strsqlcx.Append("   '' Price,     CASE WHEN Cast( abs(a.total)      as int)=  abs(a.total)  ");
                        strsqlcx.Append("     THEN Cast(Cast(  abs(a.total)  as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(a.total)  ");
                        strsqlcx.Append("       as  decimal(20,8)) as varchar(2000)) END as Total, ");
                        strsqlcx.Append("         ''    Discount,    ''       DiscountPrice,      ");
                        strsqlcx.Append("         '' DiscountTotal, ");
                        strsqlcx.Append("                  '' Retailprice,    '0'  AS Remark,'' BarCode, '' ColorID,'' Color,'' SizeID,'' Size  from      DlyA    a ");
                        strsqlcx.Append("   left join        Stock  s on s.typeid =a.ktypeid    left join Atype on a.AtypeId=Atype.TypeID  ");
                        // Only lines whose UsedType is not empty are listed, and no SortID order
                        // is added, so rows come in the server's order.
                        strsqlcx.Append("   where a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'  and a.UsedType<>''    ");
                    }
                    else if (BillTypeID == "12")
                    {
                        //销售退货单
                        strsqlcx.Append("  select abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strsqlcx.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as  decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)  as   decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total) as   decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strsqlcx.Append("  Cast(Cast( (a.Discount/100)  as  decimal(20,8)) as varchar(2000))  as  Discount,     ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as  decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        // Here UsedType is 2 when the line total is negative and 1 otherwise. This
                        // test looks at the line total, while the draft type 12 branch tests the
                        // detail total for being positive.
                        strsqlcx.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size,case when a.total<0 then 2 else 1 end as UsedType  from     ");
                        strsqlcx.Append("DlyData  ");
                        strsqlcx.Append(" a left join Stock  s on s.typeid =a.ktypeid left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
                        strsqlcx.Append(" DlyDataDetail e,size c,color d,  ");
                        strsqlcx.Append(" ptype b   where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strsqlcx.Append(" and  e.SizeID=c.SizeID   and a.DlyOrder=e.DlyOrder    ");
                        strsqlcx.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'" + SortIDStr);
                    }
                    else//采购入库单，采购退货单
                    {
                        // tb adds a UsedType='' filter only for type 17, so that posted list shows
                        // just the lines with an empty UsedType. The other types list every line.
                        string tb = "";
                        if (BillTypeID == "17")
                        {
                            tb = " and a.Usedtype='' ";
                        }
                        strsqlcx.Append("  select abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,a.UsedType,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strsqlcx.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as  decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as  decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strsqlcx.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total) as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as  decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strsqlcx.Append("  Cast(Cast( (a.Discount/100) as   decimal(20,8)) as varchar(2000))  as  Discount,     ");
                        strsqlcx.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as  decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strsqlcx.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as  decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as   decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        strsqlcx.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)  as   decimal(20,8)) as varchar(2000)) END AS Retailprice,     '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strsqlcx.Append("DlyData  ");
                        strsqlcx.Append(" a left join Stock  s on s.typeid =a.ktypeid left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
                        strsqlcx.Append(" DlyDataDetail e,size c,color d,  ");
                        strsqlcx.Append(" ptype b   where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strsqlcx.Append(" and  e.SizeID=c.SizeID   and a.DlyOrder=e.DlyOrder    ");
                        strsqlcx.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'" + tb + "  " + SortIDStr);
                    }
                    #endregion
                    break;
                case "Woolorder":
                    #region 订货
                    //业务订货
                    strsqlcx.Append("    select abs(bdtil.Tax_Total) Tax_Total,a.DlyOrder OrderID, abs(a.BargainTotal) BargainTotal, abs(bdtil.[Convert]) Preferential,a.ColorId ColorID,color.Name Color,bdtil.SizeID SizeID,size.Name Size,  a.Vchcode,a.comment ,wu.UnitID_ unitID_, '1' UnitRate, a.DlyOrder OrderID ,a.DlyOrder,a.ptypeid AS PTypeId,'0.00' as distotal,isnull((select ac.fullname  from BakDly c,atype ac where c.vchcode=a.Vchcode and c.vchtype='" + BillTypeID + "' and ac.typeid=c.atypeid and c.usedtype='2' and c.atypeid!='000040000390000' ),'') as PayMoneyAccount,a.Vchcode AS OrderID, b.TypeId AS PTypeId,b.Standard AS PStandard,b.Type AS PType,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, b.unit1 AS Unit,  ");
                    // UnitQty comes from the size detail bdtil, so each size of an order line is
                    // its own row, while Price, Total and the discount figures repeat from the
                    // line a.
                    strsqlcx.Append(" CASE WHEN Cast( abs(bdtil.Qty) as int)= abs(bdtil.Qty) THEN Cast(Cast(abs(bdtil.Qty) as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(bdtil.Qty) as  decimal(20,8)) as varchar(2000)) END as UnitQty,  ");
                    strsqlcx.Append("  CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price) as    decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as  decimal(20,8)) as varchar(2000)) END AS Price, ");
                    strsqlcx.Append("  CASE WHEN Cast( abs(a.total)  as int)=  abs(a.total)  THEN Cast(Cast(  abs(a.total)  as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(a.total)   as decimal(20,8)) as varchar(2000)) END as Total, ");
                    strsqlcx.Append("  CASE WHEN Cast( abs(a.Discount) as int)= abs(a.Discount) THEN Cast(Cast(abs(a.Discount)  as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(a.Discount) as   decimal(20,8)) as varchar(2000)) END AS Discount, ");
                    strsqlcx.Append("  CASE WHEN Cast(abs(a.DiscountPrice)  as int)= abs(a.DiscountPrice) THEN Cast(Cast(abs(a.DiscountPrice) as   decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(a.DiscountPrice) as   decimal(20,8)) as varchar(2000)) END AS DiscountPrice,");
                    strsqlcx.Append("  CASE WHEN Cast( abs(a.discounttotal)  as int)= abs(a.discounttotal)  THEN Cast(Cast( abs(a.discounttotal)  as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(a.discounttotal) as   decimal(20,8)) as varchar(2000)) END AS DiscountTotal, ");
                    strsqlcx.Append(" '' AS Retailprice, ");
                    // Remark holds the detail's ToQty capped at the ordered qty. For example, qty
                    // 5 with ToQty 7 gives 5, and ToQty 3 gives 3.
                    strsqlcx.Append("  CASE WHEN bdtil.qty - bdtil.ToQty < 0 THEN bdtil.qty  ELSE bdtil.ToQty END Remark,");
                    // The BarCode and PassQty columns hold quantity figures built from ToQty.
                    // ToQty is divided by UnitRate when unit is at least 1 and the rate is above
                    // 0, and used as it is otherwise.
                    strsqlcx.Append("  a.qty-(CASE WHEN Cast( abs(a.ToQty) as int)= abs(a.ToQty) THEN Cast(Cast(abs(a.ToQty) as  decimal(20,8)) as varchar(2000))   ");
                    strsqlcx.Append("  ELSE Cast(Cast( abs(a.ToQty) as decimal(18,2)) as decimal(18,2)) END )- (CASE WHEN Cast( abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / ");
                    strsqlcx.Append("   a.UnitRate else a.toqty end),'0') )  as int)=abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') )    ");
                    strsqlcx.Append("  THEN Cast(Cast( abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') ) as decimal(18,2)) as decimal(18,2))  ");
                    strsqlcx.Append("   ELSE Cast(Cast(abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty /a.UnitRate else a.toqty end),'0') ) as  decimal(20,8)) as varchar(2000)) END) AS BarCode,  ");
                    strsqlcx.Append(" (CASE WHEN Cast( abs(a.ToQty) as int)= abs(a.ToQty) THEN Cast(Cast(abs(a.ToQty) as  decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(a.ToQty) as decimal(18,2)) as decimal(18,2)) END )- (CASE WHEN Cast( abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') )  as int)=abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') )   ");
                    strsqlcx.Append(" THEN Cast(Cast( abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') ) as decimal(18,2)) as decimal(18,2))  ELSE Cast(Cast(abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty /a.UnitRate else a.toqty end),'0') ) as decimal(20,8)) as varchar(2000)) END) AS PassQty   ");
                    // The GROUP BY names every source column the select uses, so rows that come
                    // out identical from the joins are merged into one.
                    strsqlcx.Append(" from BakDlyOrder a  left join BakDlyOrderDetail  bdtil on bdtil.DlyOrder= a.DlyOrder   left join Color on color.ColorID=a.ColorId left join size on size.SizeId=bdtil.SizeID  left join Stock  s on s.typeid =a.ktypeid ,  ");
                    // ptype b is comma-joined and tied to the lines by the WHERE below, while the
                    // unit lookup on b stays a LEFT JOIN, so a product whose unit name has no
                    // Belrator_Units row keeps its line with a NULL unit id.
                    strsqlcx.Append("  ptype b   left join Belrator_Units wu on wu.FullName=b.unit1  ");
                    strsqlcx.Append("  where a.ptypeid=b.typeId   ");
                    // Every listed number is matched through the IN list, so one call can return
                    // the lines of several orders of the same voucher type.
                    strsqlcx.Append("  and a.vchcode in (" + BillNumberList + ") and a.vchtype='" + BillTypeID + "'  ");
                    strsqlcx.Append("    group by   bdtil.ToQty,a.BargainTotal ,  bdtil.[Convert],bdtil.Tax_Total,");
                    strsqlcx.Append("   a.ptypeid,a.discounttotal,a.Vchcode,b.typeid,b.Standard,b.Type,b.usercode,b.fullname,s.usercode  ");
                    strsqlcx.Append(" ,s.fullname,bdtil.Qty,a.ToQty,a.Price,a.DiscountPrice, a.total ");
                    // For order lines e.Qty maps to bdtil.Qty and e.total to a.total. a.Price
                    // needs no change because a is the order line here.
                    strsqlcx.Append("  ,a.discount, a.toqty,wu.UnitID_ ,b.Unit1  ,a.DlyOrder,a.UnitRate,a.unit,a.comment ,a.ColorId  ,color.Name  ,bdtil.SizeID  ,size.Name,a.Qty     " + SortIDStr.Replace("e.Qty", "bdtil.Qty").Replace("e.total", "a.total"));
                    #endregion
                    break;
                default:
                    strsqlcx.Append(" ");
                    break;
            }

            // The built statement runs once through sql_table, and the resulting table is returned
            // unchanged.
            dt = SQLDBManger.getDbHelper(DbName).sql_table(strsqlcx.ToString(),dt);
            return dt;
        }
        #endregion
        #region  会员-新增方正-20180528
        /// <summary>
        /// 会员-新增会员
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="back"></param>
        /// <returns></returns>
        public override string InsertVipCard(string DbName, Model.InsertVip back)
        {
            // The outer try turns any failure, including an empty or non-numeric result, into the
            // string "-1".
            try
            {
                 Dictionary<string, object> dict = new Dictionary<string, object>();
                Dictionary<string, object> dict1 = new Dictionary<string, object>();
                // CardId is sent as "0", and the procedure's first result cell is read as its
                // answer. Counters, integral and the custom and baby fields start as "0" or empty,
                // and State is always "1".
                dict["CardId"] = "0";
                dict["HolderName"] = back.Person;
                dict["HolderTel"] = back.Mobile;
                dict["Birthday"] = back.Birthday;
                dict["HolderID"] = back.IDCard;
                // If BeginDate is null or empty, HandOutDate falls back to today's date in
                // yyyy-MM-dd form. makeDate is always today.
                dict["HandOutDate"] = string.IsNullOrEmpty(back.BeginDate) ? DateTime.Now.ToString("yyyy-MM-dd") : back.BeginDate;
                dict["Email"] = back.Email;
                dict["sex"] = back.SexType;
                dict["HolderAdd"] = back.Address;
                dict["Holderwork"] = back.Company;
                dict["Comment"] = back.Comment;
                dict["AllConsume"] = "0";//金额，累计消费
                dict["AllIntegral"] = "0";//累计积分
                dict["LJXFJFJE"] = "0";
                dict["isover"] = "0";
                // The PassWord parameter is the result of FZSIIV30.SysPassWord for PWD with
                // argument 1, not PWD itself.
                dict["PassWord"] = FZSIIV30.SysPassWord(back.PWD, 1);
                dict["Custom1"] = "";

                dict["Custom2"] = "";
                dict["Custom3"] = "";
                dict["Custom4"] = "";
                dict["Custom5"] = "";
                dict["BranchID"] = back.STypeID;
                dict["CardNo"] = back.CardNO;
                dict["Typeid"] = back.CardTypeID;
                dict["makeDate"] = DateTime.Now.ToString("yyyy-MM-dd");
                dict["State"] = "1";
                // If EndDate is empty, validDate falls back to a fixed far-future date, so a card
                // without an end date can still be saved.
                dict["validDate"] = string.IsNullOrEmpty(back.EndDate) ? "2099-01-01" : back.EndDate;
                // HolderPY is produced from the holder's name by GetChineseSpell.Convert. babysex
                // below copies the holder's SexType.
                dict["HolderPY"] = GetChineseSpell.Convert(back.Person);
                dict["UndoIntegral"] = "0";
                dict["BirthType"] = "0";
                dict["etypeid"] = "";
                dict["momname"] = "";
                dict["expectbornday"] = "";
                dict["babyname"] = "";
                dict["babybirthday"] = "";
                // babyBirthType is always "2", while BirthType is "0", whatever the request holds.
                dict["babyBirthType"] = "2";
                dict["babysex"] = back.SexType;
                dict["paperdiaper"] = "";
                dict["Milkpowder1"] = "";
                dict["Milkpowder2"] = "";
                dict["Milkpowder3"] = "";
                dict["Milkpowder4"] = "";
                DataTable dattab = new DataTable();
                try
                {
                    // A failing procedure call is swallowed, so dattab stays an empty table and
                    // the result below is worked out from no rows.
                    dattab = SQLDBManger.getDbHelper(DbName).sql_table_erp("FN_FZSetVipCard", dattab, dict).Copy();
                }
                catch { }
                var res = "";
                // With no row, res stays empty and int.Parse below throws, so the outer catch
                // returns "-1". A positive first cell is the new card id and leads to the picture
                // save, and -9 becomes the duplicate-card message.
                if (dattab.Rows.Count > 0)
                {
                    res = dattab.Rows[0][0].ToString().Trim();
                    // A first cell that is not an integer throws here and leads to "-1", even
                    // though the procedure has already run.
                    if (int.Parse(res) > 0)
                    {
                        #region 保存会员图片
                        //保存会员图片
                        if (!string.IsNullOrEmpty(back.Graph))
                        {
                            // Graph must be valid base64. Otherwise FromBase64String throws and
                            // the method returns "-1", although the card was already created.
                            Byte[] ByteImg = Convert.FromBase64String(back.Graph);

                            MemoryStream stream = new MemoryStream(ByteImg);

                            BinaryReader br = new BinaryReader(stream);

                            ByteImg = br.ReadBytes(Convert.ToInt32(stream.Length));

                            // The new card id res is placed as text. The picture bytes are handed
                            // to WriteImage separately.
                            string insert2 = @"  insert into VIPGraph(CardID,Graph) values('"+res+"',@image ) ";

                            int updatedvipimg = SQLDBManger.getDbHelper(DbName).WriteImage(insert2, ByteImg);//插入图片
                        }
                        #endregion
                    }
                }
                // -9 is the only result turned into text. Zero and any other negative code are
                // returned below as they came.
                if (int.Parse(res) == -9)
                {
                    return "卡号已存在！";
                }
                dattab.Dispose();
                // On success the caller receives the new card id as trimmed text, and the picture
                // may or may not have been written.
                return res;
            }
            catch { }
            // This is reached only through the outer catch, since every other path returns inside
            // the try.
            return "-1";
        }
        #endregion

        #region  配件改修方正-20190222
        /// <summary>
        /// 修改配件信息
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="UPback"></param>
        /// <returns></returns>
        public override string UpdatePtypeFZ(string DbName, Model.JsonClass.UpdatePFZ UPback)
        {
            // Updates a product in place from the request. The two duplicate checks and a failed
            // main update return early, and the later writes run one by one with their failures caught.
            DbHelperSQL dbRight = SQLDBManger.getDbHelper(DbName);
            // msg stays empty on the normal path and becomes SUC at the end. Only the barcode
            // clash and the outer catch set it earlier.
            string msg = "";
            Dictionary<string, object> dict = new Dictionary<string, object>();
            DataTable resp = new DataTable();
            // Every update adds the fixed bracketed update tag before the comment, even when the
            // request comment is empty.
            UPback.Comment = "【果易修改】" + UPback.Comment;
            Dictionary<string, object> dict1 = new Dictionary<string, object>();
            try
            {
                //查询商品编码是否重复
                string strUserCode = @" SELECT COUNT(*) num  FROM ptype WHERE UserCode='" + SqlText(UPback.UserCode) + "' and TypeID!='" + SqlText(UPback.PTypeID_) + "' AND  Deleted=0 ";
                // This check ignores the product being edited and rows whose Deleted is not 0. It
                // also runs for an empty UserCode, so an empty code clashes with any other live
                // product that has an empty code.
                DataTable SelectUserCode = dbRight.Query(strUserCode).Tables[0];
                if (int.Parse(SelectUserCode.Rows[0][0].ToString()) > 0)
                {
                    return "商品编号重复!";
                }
                string Issuedate = "";//包含商品的启用日期
                string StopDate = "";//包含商品的停用日期
                string strIssuedate = @" SELECT * FROM ptype WHERE TypeID='" + SqlText(UPback.PTypeID_) + "' ";
                DataTable SelectIssuedate = dbRight.Query(strIssuedate).Tables[0];
                if (SelectIssuedate.Rows.Count > 0)
                {
                    Issuedate = SelectIssuedate.Rows[0]["IssueDate"].ToString();
                    StopDate = SelectIssuedate.Rows[0]["StopDate"].ToString();
                }

                //查询商品条码是否重复
                string strBarcode = @" SELECT COUNT(*) num FROM ptype WHERE BarCode='" + SqlText(UPback.Barcode) + "' and BarCode<>'' and TypeID!='" + SqlText(UPback.PTypeID_) + "'  ";
                // Only non-empty barcodes held by other products count as clashes, so clearing a
                // product's barcode never fails this check.
                DataTable SelectBarcode = dbRight.Query(strBarcode).Tables[0];
                if (int.Parse(SelectBarcode.Rows[0][0].ToString()) > 0)
                {
                    return "商品条码重复!";
                }

                //商品编号保存
                if (UPback.UserCode.ToString() != "")
                {
                    // These three single-column updates run only for non-empty values. The main
                    // update below writes the same columns again, this time including empty
                    // values.
                    string strsql = @" UPDATE ptype SET UserCode='" + SqlText(UPback.UserCode) + "'   WHERE TypeID='" + SqlText(UPback.PTypeID_) + "' ";
                    dbRight.ExecuteSql(strsql);
                }
                //商品名称保存
                if (UPback.FullName.ToString() != "")
                {
                    string strsql = @" UPDATE ptype SET FullName='" + SqlText(UPback.FullName) + "'   WHERE TypeID='" + SqlText(UPback.PTypeID_) + "' ";
                    dbRight.ExecuteSql(strsql);
                }
                if (UPback.Barcode.ToString() != "")
                {
                    string strsql = @" UPDATE ptype SET BarCode='" + SqlText(UPback.Barcode) + "'   WHERE TypeID='" + SqlText(UPback.PTypeID_) + "' ";
                    dbRight.ExecuteSql(strsql);
                }

                //商品属性赋默认值
                try
                {
                    // XW_GetUpdateTag is called with BaseType Ptype, and its first cell becomes
                    // the product's UpdateTag. An empty result or a failure is swallowed and the
                    // tag is left as it was.
                    dict = new Dictionary<string, object>();
                    dict["BaseType"] = "Ptype";
                    dict["UpdateTag"] = "";
                    DataTable dt = new DataTable();
                    //获取UpdateTag存储过程 
                    dt = dbRight.sql_table_updatebtype("XW_GetUpdateTag", dt, dict).Copy();
                    //赋值
                    var updt = @"   UPDATE ptype SET UpdateTag='" + dt.Rows[0][0].ToString() + "' WHERE TypeId='" + SqlText(UPback.PTypeID_) + "';  ";
                    // The tag is written before the main update, so even a later FAI leaves the
                    // product with a new UpdateTag.
                    dbRight.ExecuteSql(updt);
                }
                catch { }


                var FormatID = "";
                // Here BarPlan is matched directly as plan text, without the 1, 2 and 3 mapping
                // used when inserting. No match or an empty PlanId gives "1".
                DataTable BarCodePlan = dbRight.Query(@"SELECT PlanId FROM BarCodePlan WHERE PlanDetail='" + SqlText(UPback.BarPlan) + "'").Tables[0];
                if (BarCodePlan.Rows.Count > 0)
                {
                    if (BarCodePlan.Rows[0][0].ToString() != "")
                    {
                        FormatID = BarCodePlan.Rows[0][0].ToString();
                    }
                    else
                    {
                        FormatID = "1";
                    }
                }
                else
                {
                    FormatID = "1";
                }

                var cspz = "2";
                var usermacspz = "1";
                // These length checks throw on a null list. The outer catch then returns FAI
                // without writing anything further.
                if (UPback.ColorIdList.Length == 0)
                {
                    if (UPback.SizeIdList.Length == 0)
                    {
                        usermacspz = "1";
                        cspz = "2";
                    }
                    else
                    {
                        usermacspz = "1";
                        cspz = "2";
                    }
                }
                else
                {
                    if (UPback.SizeIdList.Length == 0)
                    {
                        usermacspz = "1";
                        cspz = "1";
                    }
                    else
                    {
                        usermacspz = "1";
                        cspz = "2";
                    }
                }
                // This uses the same mapping as InsertPtype: both lists default gives 3, only the
                // colour list default gives 2, only the size list default gives 1, and otherwise
                // 0. Unlike the insert, the value is passed to GeneratePtypeBar.
                string cspztype = "0";
                if (UPback.ColorIdList.ToString().Trim() == "") UPback.ColorIdList = "1";
                if (UPback.SizeIdList.ToString().Trim() == "") UPback.SizeIdList = "1";

                if (UPback.ColorIdList == "1")
                {
                    if (UPback.SizeIdList == "1")
                        cspztype = "3";
                    else
                        cspztype = "2";//颜色
                }
                else
                {
                    if (UPback.SizeIdList == "1")
                        cspztype = "1";//尺码
                }



                //实现新方法之前，先保存原先的db表传统字段方式
                try
                {
                    // The current Ptype row is read first so that an empty BTypeID_ or Comment can
                    // be filled from the stored values. If no row is found, the request values are
                    // used as they are.
                    var queryString = "SELECT Standard,Area,btypeid1,Type,PCustom1,PCustom2,PCustom3,PCustom4,PCustom5,Comment,UseDays,mininumprice,breakwarn FROM dbo.Ptype WHERE TypeID='" + SqlText(UPback.PTypeID_) + "'";
                    resp = SQLDBManger.getDbHelper(DbName).Query(queryString).Tables[0];
                    string PCustom1 = "";
                    string PCustom2 = "";
                    string PCustom3 = "";
                    string PCustom4 = "";
                    string PCustom5 = "";
                    int breakwarn = 0;//断码比例
                    int UseDays = 0;
                    if (resp.Rows.Count > 0 && resp != null)
                    {
                        
                        PCustom1 = resp.Rows[0]["PCustom1"].ToString();
                        PCustom2 = resp.Rows[0]["PCustom2"].ToString();
                        PCustom3 = resp.Rows[0]["PCustom3"].ToString();
                        PCustom4 = resp.Rows[0]["PCustom4"].ToString();
                        PCustom5 = resp.Rows[0]["PCustom5"].ToString();
                        UseDays = string.IsNullOrEmpty(resp.Rows[0]["UseDays"].ToString()) ? 0 : Convert.ToInt32(resp.Rows[0]["UseDays"]);
                        breakwarn = string.IsNullOrEmpty(resp.Rows[0]["breakwarn"].ToString()) ? 0 : Convert.ToInt32(resp.Rows[0]["breakwarn"]);
                        if (string.IsNullOrEmpty(UPback.BTypeID_))
                        {
                            UPback.BTypeID_ = resp.Rows[0]["btypeid1"].ToString();//供应商编号不能为空，如果客户端那边传一个空的过来，则获取这个商品的供应商编号
                        }
                        if (string.IsNullOrEmpty(UPback.Comment))
                        {
                            UPback.Comment = resp.Rows[0]["Comment"].ToString();//备注不能为空，如果客户端那边传一个空的过来，则获取这个商品的备注...
                        }

                    }
                    // The main update overwrites the issue date, supplier, names, codes, type,
                    // area, comment, barcode, plan, size group and both lists with the request
                    // values. An exception here is caught below and the method goes on to the
                    // follow-up writes.
                    queryString = "update ptype set Issuedate='" + SqlText(UPback.Issuedate) + "',btypeid1='" + SqlText(UPback.BTypeID_) + "',FullName='" + SqlText(UPback.FullName) + "', FORMATID='" + FormatID + "', Name='" + SqlText(UPback.NamePy) + "',UserCode='" + SqlText(UPback.UserCode) + "',Standard='" + SqlText(UPback.Standard) + "',Type='" + SqlText(UPback.Type) + "',Area='" + SqlText(UPback.Area) + "',Comment='" + SqlText(UPback.Comment) + "', namepy='" + SqlText(UPback.NamePy) + "', Barcode='" + SqlText(UPback.Barcode) + "', sizegroupid='" + SqlText(UPback.Sizegroupid) + "', ColorIdList='" + SqlText(UPback.ColorIdList) + "', SizeIdList='" + SqlText(UPback.SizeIdList) + "'  where TypeID='" + SqlText(UPback.PTypeID_) + "'";
                    
                    // Only a negative affected-row count returns FAI. Zero rows, as when PTypeID_
                    // matches no product, does not stop the method.
                    if (dbRight.ExecuteNonQuery(queryString) < 0)
                    {
                        return "FAI";
                    }



                }
                catch { }
                // The follow-up writes need exactly one product with the new UserCode and
                // FullName. With zero or several matches they are all skipped and the method
                // returns SUC.
                string strsqlss = "select typeid from ptype where usercode='" + SqlText(UPback.UserCode) + "' and fullname='" + SqlText(UPback.FullName) + "' ";
                DataTable dts = dbRight.Query(strsqlss).Tables[0];
                if (dts.Rows.Count == 1)
                {
                    //将条码写入ptype表中
                    string strBarcodeRepeat = " SELECT COUNT(*) num FROM ptype WHERE BarCode='" + SqlText(UPback.Barcode) + "' and BarCode<>'' and TypeID!='" + SqlText(UPback.PTypeID_) + "'  ";
                    // The barcode is checked again after the update. A clash sets BarCodeRepeat
                    // and skips barcode generation, while the colour, size, price and image writes
                    // still run.
                    DataTable SelectBarcodeRepeat = dbRight.Query(strBarcodeRepeat).Tables[0];
                    if (int.Parse(SelectBarcodeRepeat.Rows[0][0].ToString()) > 0)//说明此条码已存在
                    {
                        msg = "BarCodeRepeat";
                    }
                    else
                    {
                        try
                        {
                            // The product's existing ptypebar rows are removed before
                            // GeneratePtypeBar so its barcodes are rebuilt from the current plan
                            // and lists. A failure in either step is swallowed.
                            string strsql = " DELETE ptypebar  WHERE Ptypeid = '" + SqlText(UPback.PTypeID_) + "'";
                            dbRight.ExecuteNonQuery(strsql);
                            #region 根据条码规则生成条码
                            //新方案：直接执行后台储储过程
                            dict1 = new Dictionary<string, object>();
                            // The update sends eight attribute ids, an empty mode, Standard and
                            // type to GeneratePtypeBar, compared with sixteen attribute ids and
                            // AttributeFlagId on the insert path.
                            dict1["Formatid"] = FormatID;//条码规则ID
                            dict1["PtypeID"] = dts.Rows[0][0].ToString();
                            // cspz carries the list code computed above, so the procedure receives
                            // 3 when both lists were left at the default.
                            dict1["cspz"] = "" + cspztype + "";
                            dict1["Barcode"] = UPback.Barcode;
                            dict1["ColorIdList"] = UPback.ColorIdList.ToString() == "" ? "1" : UPback.ColorIdList.ToString();
                            dict1["SizeIdList"] = UPback.SizeIdList == "" ? "1" : UPback.SizeIdList.ToString();
                            dict1["AttributeId1"] = "0";
                            dict1["AttributeId2"] = "0";
                            dict1["AttributeId3"] = "0";
                            dict1["AttributeId4"] = "0";
                            dict1["AttributeId5"] = "0";
                            dict1["AttributeId6"] = "0";
                            dict1["AttributeId7"] = "0";
                            dict1["AttributeId8"] = "0";
                            dict1["Btypeid"] = "";
                            //果易传过来的额外参数
                            dict1["mode"] = "";
                            dict1["Standard"] = "";
                            dict1["type"] = "";
                            // The call goes through dbRight here, while the insert path uses a new
                            // helper.
                            dbRight.sql_table_runfz("GeneratePtypeBar", dict1);

                            #endregion
                        }
                        catch { }
                    }

                    try
                    {
                        // Each listed colour is deleted and inserted again, so every listed colour
                        // ends with one row. Colours already stored but not in the request are
                        // left in place.
                        if (UPback.ColorIdList.Trim().Length > 0)
                        {
                            if (UPback.ColorIdList.Contains(","))
                            {
                                string[] arrColorIds = UPback.ColorIdList.Split(',');
                                for (int i = 0; i < arrColorIds.Length; i++)
                                {
                                    // The delete and the insert are sent as one batch per colour,
                                    // and one try covers the whole loop, so a failure stops the
                                    // colours after it.
                                    dbRight.ExecuteSql("delete from PtypeColor where PtypeId='" + SqlText(UPback.PTypeID_) + "' and ColorId='"
                                        + SqlText(arrColorIds[i].ToString()) + "' ;INSERT INTO dbo.PtypeColor ( PtypeId, ColorId ) VALUES  ( '" + dts.Rows[0][0].ToString() + "','" + SqlText(arrColorIds[i].ToString()) + "' ) ");
                                }
                            }
                            else
                            {
                                dbRight.ExecuteSql(" delete from PtypeColor where PtypeId='" + SqlText(UPback.PTypeID_) + "' and ColorId='"
                                       + SqlText(UPback.ColorIdList) + "' ;INSERT INTO dbo.PtypeColor ( PtypeId, ColorId ) VALUES  ( '" + dts.Rows[0][0].ToString() + "','" + SqlText(UPback.ColorIdList) + "' ) ");
                            }
                        }
                    }
                    catch { }

                    try
                    {
                        // Sizes follow the same rule: each listed size is replaced with one row,
                        // and stored sizes not in the request stay.
                        if (UPback.SizeIdList.Trim().Length > 0)
                        {
                            if (UPback.SizeIdList.Contains(","))
                            {
                                string[] arrSizeIds = UPback.SizeIdList.Split(',');
                                for (int i = 0; i < arrSizeIds.Length; i++)
                                {
                                    dbRight.ExecuteSql(" delete from PtypeSize where PtypeId='" + SqlText(UPback.PTypeID_) + "' and SizeId='"
                                       + SqlText(arrSizeIds[i].ToString()) + "' ;INSERT INTO dbo.PtypeSize ( PtypeId, SizeId ) VALUES  ( '" + dts.Rows[0][0].ToString() + "','" + SqlText(arrSizeIds[i].ToString()) + "' ) ");
                                }
                            }
                            else
                            {
                                dbRight.ExecuteSql("delete from PtypeSize where PtypeId='" + SqlText(UPback.PTypeID_) + "' and SizeId='"
                                       + SqlText(UPback.SizeIdList) + "' ; INSERT INTO dbo.PtypeSize ( PtypeId, SizeId ) VALUES  ( '" + dts.Rows[0][0].ToString() + "','" + SqlText(UPback.SizeIdList) + "' ) ");
                            }
                        }
                    }
                    catch { }
                    //同步data_PtypeColorList
                    try
                    {
                        // ColorIdList is rebuilt from all PtypeColor rows. Each id is cast through
                        // FLOAT to text, the ids are joined with commas, and the final comma is
                        // dropped. For rows 3 and 7 the list holds 3 and 7 separated by a comma,
                        // and no rows give an empty list.
                        dbRight.ExecuteSql(@" DECLARE @StrColorID VARCHAR(3000);
                                                                    DECLARE @LinkStr VARCHAR(100);
                                                                    SET @StrColorID = '';
                                                                    SET @LinkStr=',';
                                                                    SELECT @StrColorID = @StrColorID+Cast(Cast(ColorId as FLOAT) as varchar(20))+@LinkStr  FROM PtypeColor WHERE PtypeId='" + SqlText(UPback.PTypeID_) + @"'
                                                                    UPDATE Ptype SET ColorIdList=CASE WHEN Len(@StrColorID)>0 THEN SUBSTRING(@StrColorID,1,Len(@StrColorID)-1)  ELSE '' END 
                                                                    WHERE TypeID='" + SqlText(UPback.PTypeID_) + "'");
                        // SizeIdList is rebuilt the same way from PtypeSize, so Ptype also lists
                        // sizes that were kept from before this request.
                        dbRight.ExecuteSql(@" DECLARE @StrSizeID VARCHAR(3000);
                                                                    DECLARE @LinkStr VARCHAR(100);
                                                                    SET @StrSizeID = '';
                                                                    SET @LinkStr=',';
                                                                    SELECT @StrSizeID = @StrSizeID+Cast(Cast(SizeID as FLOAT) as varchar(20))+@LinkStr  FROM PtypeSize WHERE PtypeId='" + SqlText(UPback.PTypeID_) + @"'
                                                                    UPDATE Ptype SET SizeIdList=CASE WHEN Len(@StrSizeID)>0 THEN SUBSTRING(@StrSizeID,1,Len(@StrSizeID)-1)  ELSE '' END 
                                                                    WHERE TypeID='" + SqlText(UPback.PTypeID_) + @"' ");
                    }
                    catch (Exception)
                    {
                    }
               
                    //修改商品的条码
                    try
                    {
                        // For a single colour and a single size, this sets the product's ptypebar
                        // row to the request barcode and to that colour and size, overwriting
                        // whatever GeneratePtypeBar produced.
                        if (!UPback.ColorIdList.Contains(",") && !UPback.SizeIdList.Contains(","))
                            dbRight.ExecuteSql(@" update  ptypebar set FullBarCode='" + SqlText(UPback.Barcode) + "',ColorID='" + SqlText(UPback.ColorIdList) + "',SizeID='" + SqlText(UPback.SizeIdList) + "' where PtypeID='" + dts.Rows[0][0].ToString() + "'");
                    }
                    catch { }

                    #region 保存商品的价格（销售价，最低价，零售价...）
                    try
                    {
                        foreach (var item in UPback.PriceList)
                        {
                            // A blank price is written to the Ptype columns as 0, but it is never
                            // sent to fzWriteBasePrice.
                            var v = string.IsNullOrWhiteSpace(item.PriceValue) ? "0" : item.PriceValue;
                            var t = item.PriceType;
                            // As on insert, "88881" also sets MininumPrice and maps to ZDSJ, and
                            // "RetailPrice" also sets RetailPrice and maps to LSSJ1. Other types
                            // keep their own code for both the delete and the write.
                            if (item.PriceType == "88881")//最低价
                            {
                                string sqlstrtab = "UPDATE Ptype SET MininumPrice='" + SqlText(v) + "' WHERE TypeID='" + SqlText(UPback.PTypeID_) + "'";
                                dbRight.ExecuteSql(sqlstrtab);
                                t = "ZDSJ";
                            }
                            if (item.PriceType == "RetailPrice")//零售价
                            {
                                string sqlstrtab = "UPDATE Ptype SET RetailPrice='" + SqlText(v) + "' WHERE TypeID='" + SqlText(UPback.PTypeID_) + "'";
                                dbRight.ExecuteSql(sqlstrtab);
                                t = "LSSJ1";
                            }

                            // The delete uses the mapped code. A blank RetailPrice therefore sets
                            // Ptype.RetailPrice to 0 and deletes the ptypeprice row typed LSSJ1. A
                            // failure stops the remaining items, because one try wraps the whole
                            // loop.
                            if (string.IsNullOrWhiteSpace(item.PriceValue))//当客户此项价格类型 价格空白时，删除数据库中的配置
                            {
                                string sqlstrtab = "DELETE  ptypeprice WHERE ptypeid = '" + SqlText(UPback.PTypeID_) + "' AND PriceTypeid='" + SqlText(t) + "'";
                                dbRight.ExecuteSql(sqlstrtab);
                            }
                            else
                            {
                                //新增及改修
                                dict1 = new Dictionary<string, object>();
                                // A non-blank price is written through fzWriteBasePrice under the
                                // mapped type. Price types that are not in the request keep their
                                // stored rows.
                                dict1["priceTypeid"] = t;
                                dict1["Ptypeid"] = UPback.PTypeID_;
                                dict1["price"] = item.PriceValue;
                                //共用存储过程：保存-商品的价格列表
                                dbRight.sql_table_runfzz("fzWriteBasePrice", dict1);
                            }

                        }
                    }
                    catch { }
                    #endregion

                    #region  图片插入_20181129
                    // The image is replaced the same way as in InsertPtype. Belrator_PtypeImage is
                    // keyed by the request's PTypeID_, and PTypeGraph by the looked-up id.
                    if (UPback.Img != "")
                    {
                        try
                        {

                            //get  base64
                            //get  byte
                            byte[] DistImg = Convert.FromBase64String(UPback.Img);
                            // The new file is saved before the database rows change, so if the
                            // batch fails, the saved file has no row pointing to it.
                            string ImageUrl = ImageClass.SavePtypeImage(DistImg, DbName);
                            string strdel = @"select ImageUrl FROM  Belrator_PtypeImage where PtypeID_='" + SqlText(UPback.PTypeID_) + "' and NubCount='1'";
                            DataTable dtdel = dbRight.Query(strdel).Tables[0];
                            // Slot 1 is cleared and written again in one batch, so the product
                            // keeps at most one slot-1 image row.
                            string imageSql = " delete from Belrator_PtypeImage where NubCount='1' and PtypeID_='" + SqlText(UPback.PTypeID_) + "';  insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values ('" + SqlText(UPback.PTypeID_) + "','1','" + ImageUrl + "',CONVERT(VARCHAR(50),GETDATE(),121))";
                            bool bll = dbRight.ExecuteNonQuery(imageSql) > 0 ? true : false;
                            if (bll && dtdel.Rows.Count > 0 && dtdel != null)
                            {
                                ImageClass.DeletedPtypeImage(dtdel.Rows[0]["ImageUrl"].ToString());//删除上一条数据的物理图片

                            }

                            SqlParameter[] parameters ={  
                          new SqlParameter("@image", DistImg)   
                          };
                            // A PTypeGraph row is added only when none exists for the product,
                            // and the statement below writes the picture into it.
                            strsqlss = "if not exists (select 1 from PTypeGraph where PTypeID='" + dts.Rows[0][0].ToString() + "') insert into PTypeGraph (PTypeID)  values ('" + dts.Rows[0][0].ToString() + "') ";
                            // PTypeGraph gets a row only when none exists for the product, so
                            // repeated updates keep one picture row.
                            dbRight.ExecuteSql(strsqlss);
                            //插入图片  
                            strsqlss = " update    PTypeGraph  set PTypeID='" + dts.Rows[0][0].ToString() + "',Graph=@image  where PTypeID ='" + dts.Rows[0][0].ToString() + "'";
                            // The bytes are passed as the @image parameter, and every PTypeGraph
                            // row with this product id gets the new Graph.
                            dbRight.ExecuteSql(strsqlss.ToString(), parameters);
                        }
                        catch { }
                    }
                    #endregion
                }
            }
            catch
            {
                // Any exception outside the inner catches, such as a failed duplicate query or a
                // null list, ends the method with FAI. Writes already made stay in place.
                msg = "FAI";
            }
            // Besides the two duplicate messages, the method answers FAI when the main update
            // fails or a step outside its own catch throws, BarCodeRepeat when another product
            // holds the barcode, and SUC otherwise.
            msg = msg == "" ? "SUC" : msg;
            return msg;
        }
        #endregion

        /// <summary>
        /// SQL 字符串常量转义（单引号加倍）
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubling each single quote keeps a value inside a T-SQL string literal. For example,
            // it's becomes it''s. Null stays null and adds nothing when concatenated into a
            // statement.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 逗号分隔的值列表转为 SQL 字符串常量列表（每项加引号并转义）
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlTextList(string value)
        {
            // Null input gives null, which adds nothing when concatenated into an IN list.
            if (value == null) return null;
            string[] items = value.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                // Each item is trimmed, escaped and wrapped in quotes. For example, " 5, 8"
                // becomes '5','8', ready to go inside IN ( ).
                items[i] = "'" + SqlText(items[i].Trim()) + "'";
            }
            // The quoted items are joined with commas and no spaces, keeping the order of the
            // input.
            return string.Join(",", items);
        }
    }
}
