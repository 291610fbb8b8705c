using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DBUtility.DBManager;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace DBUtility.PhoneInterface
{
    //调用Jlyh30平台基础资料
    internal class FZBANV30 : FZSIIV30
    {
        #region 果易实现平台功能

        #region 果易创建商品

        /// <summary>
        /// Creates a product in two phases. The FzInsertP procedure inserts the base row. The row
        /// is then found again by user code and full name, and barcodes, color/size links, prices
        /// and an image are added against its type id. Returns that type id on success. It returns
        /// "商品编号重复!" or "BarCodeRepeat" before anything is written when the user code or the
        /// barcode already exists, and returns "商品新增成功，但是条码重复!" when the post-insert barcode check
        /// fails.
        /// </summary>
        public override string InsertPtype(string DbName, Model.JsonClass.InsertP UPback)
        {
            DbHelperSQL sql = SQLDBManger.getDbHelper(DbName);
            Dictionary<string, object> fill = new Dictionary<string, object>();
            DataTable fillDT = new DataTable();
            // The marker is prepended before the comment is copied into Pars["Comment"] below, so
            // the stored comment always begins with it, even when the caller sent an empty
            // comment.
            UPback.Comment = "【果易新增】" + UPback.Comment;
            Dictionary<string, object> Pars = new Dictionary<string, object>();

            //检查商品编号
            try
            {
                // Each duplicate check runs only when its value is non-empty, so an empty user
                // code or barcode skips its check. A null UserCode or Barcode throws on
                // ToString(). The empty catch swallows that, and also any query failure, so
                // creation carries on without the checks.
                if (UPback.UserCode.ToString() != "")
                {
                    string sqlstr=@"  SELECT COUNT(*) num FROM dbo.Ptype WHERE UserCode='"+Esc(UPback.UserCode)+@"'  ";
                    DataTable d=sql.Query(sqlstr).Tables[0];
                    // COUNT(*) always returns exactly one row, so Rows[0] is present, and any
                    // positive count means another product, deleted or not, already has this
                    // value.
                    if (int.Parse(d.Rows[0][0].ToString())>0)
                    {
                        return "商品编号重复!";
                    }
                }
                //检查条码
                if (UPback.Barcode.ToString() != "")
                {
                    string sqlstr = @" SELECT COUNT(*) num FROM ptype WHERE BarCode='" + Esc(UPback.Barcode) + @"'   ";
                    DataTable d = sql.Query(sqlstr).Tables[0];
                    if (int.Parse(d.Rows[0][0].ToString())>0)
                    {
                        return "BarCodeRepeat";
                    }
                }
            }
            catch {}


            // Format ends up as the PlanId of the matching BarCodePlan row and is passed as
            // Formatid to FzInsertP and GeneratePtypeBar; it falls back to "1".
            string Format = "";
            string BarPlan="";
            // The codes "1", "2" and "3" are turned into the PlanDetail text used for the lookup,
            // and any other value is taken as that text directly. For example, "3" becomes
            // "商品+尺码+颜色", while "商品" passes through unchanged.
            if (UPback.BarPlan == "1")
            {
                BarPlan = "商品";
            }
            else if (UPback.BarPlan == "2")
            {
                BarPlan = "商品+颜色+尺码";
            }
            else if (UPback.BarPlan == "3")
            {
                BarPlan = "商品+尺码+颜色";
            }
            else
            {
                BarPlan = UPback.BarPlan;
            }
            // No matching plan row, or a PlanId that is empty, both leave Format at "1".
            DataTable dt=sql.Query("SELECT PlanId FROM BarCodePlan WHERE PlanDetail='"+Esc(BarPlan)+"'").Tables[0];
            if (dt.Rows.Count>0)
            {
                if (dt.Rows[0][0].ToString()!="")
                {
                    Format = dt.Rows[0][0].ToString();
                }
                else
                {
                    Format = "1";
                }
            }
            else
            {
                Format = "1";
            }
            
            // litype becomes the cspz value for FzInsertP and GeneratePtypeBar. After empty lists
            // are replaced by "1": color "1" with size "1" gives "3", color "1" with any other
            // size gives "2", any other color with size "1" gives "1", and two non-"1" lists leave
            // "0". Example: ColorIdList "4,7" and SizeIdList "" gives size "1", so litype is "1".
            string litype = "0";//尺码颜色

            // The replacement is written back into UPback, so the Pars entries, the
            // GeneratePtypeBar call and the PtypeColor/PtypeSize inserts below all see "1" instead
            // of an empty or whitespace-only list; a null list throws here and is not caught.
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
                    litype = "3"; //均有
                }
                else
                {
                    litype = "2";
                }
            }
            else
            {
                if (UPback.SizeIdList == "1")
                {
                    litype = "1";
                }
            }

            // Parameter set for FzInsertP. Prices, discounts and custom fields are fixed defaults.
            // Name and namepy both take NamePy, UnitRate1 is always "1" and UnitRate2 comes from
            // UnitRate3. Every key has to be present because the dictionary is passed to the
            // procedure as a whole.
            Pars["Parid"] = UPback.Parid;
            Pars["dbname"] = "PTYPE";
            Pars["FullName"] = UPback.FullName;
            Pars["Name"] = UPback.NamePy;
            Pars["UserCode"] = UPback.UserCode;
            Pars["Standard"] = UPback.Standard;
            Pars["Type"] = UPback.Type;
            Pars["Area"] = UPback.Area;
            Pars["Unit1"] = UPback.Unit1;
            Pars["Unit2"] = UPback.Unit2;
            Pars["UnitRate1"] = "1";
            Pars["UnitRate2"] = UPback.UnitRate3;
            Pars["preprice1"] = "0";
            Pars["preprice2"] = "0";
            Pars["preprice3"] = "0";
            Pars["preprice4"] = "0";
            Pars["retailprice"] = "0";
            Pars["minprice"] = "0";
            Pars["LifeMonth"] = "1";
            Pars["LifeDay"] = "1";
            Pars["CostMode"] = "0";
            Pars["Comment"] = UPback.Comment;
            Pars["namepy"] = UPback.NamePy;
            Pars["Barcode"] = UPback.Barcode;
            Pars["sizegroupid"] = UPback.Sizegroupid;
            Pars["colorgroupid"] = "1";
            Pars["breakwarn"] = "0";
            Pars["Formatid"] = Format;
            Pars["cspz"] = litype;
            Pars["backRec"] = "";
            Pars["material"] = "";
            Pars["season"] = "";
            Pars["category"] = "";
            Pars["year"] = "";
            Pars["trade"] = "1";
            Pars["stop"] = "";
            Pars["discount"] = "1";
            Pars["discount1"] = "1";
            Pars["discount2"] = "1";
            Pars["discount3"] = "1";
            Pars["newtypeid"] = "";
            // StopDate is a fixed far-future constant rather than a caller value.
            Pars["StopDate"] = "2050-12-31";
            Pars["ColorIdList"] = UPback.ColorIdList;//颜色
            Pars["SizeIdList"] = UPback.SizeIdList;//尺码
            Pars["iPa1"] = "0";
            Pars["iPa2"] = "0";
            Pars["iPa3"] = "0";
            Pars["iPa4"] = "0";

            // An empty or null Issuedate defaults to today's date in yyyy-MM-dd form; a supplied
            // value is passed on unchanged.
            Pars["Issuedate"] = string.IsNullOrEmpty(UPback.Issuedate)?DateTime.Now.ToString("yyyy-MM-dd"):UPback.Issuedate;
            Pars["btypeid"] = UPback.BTypeID_;//供应商
            Pars["changerule"] = "3";
            Pars["Custom1"] = "";// 用户自定义1
            Pars["Custom2"] = ""; // 用户自定义2 
            Pars["Custom3"] = "";// 用户自定义3
            Pars["Custom4"] = "";// 用户自定义4
            Pars["Custom5"] = "";// 用户自定义5

            #region 多单位参数

            Pars["singleunit"] = "0";
            Pars["BuyUnit"] = "1";
            Pars["SaleUnit"] = "1";
            Pars["PhUnit"] = "1";
            Pars["GoodsUnit"] = "1";

            #endregion

            Pars["AttributeId1"] = "";//自定义属性
            Pars["AttributeId2"] = "";
            Pars["AttributeId3"] = "";
            Pars["AttributeId4"] = "";
            Pars["AttributeId5"] = "";
            Pars["AttributeId6"] = "";
            Pars["AttributeId7"] = "";
            Pars["AttributeId8"] = "";
            
            Pars["UseDays"] = "0";
            
            Pars["downWarn"] = "0";//库存下限预警
            // The table returned by the procedure is copied into fillDT, but the new type id is
            // obtained by the lookup that follows rather than from this result.
            fillDT = sql.sql_table_fzban("FzInsertP", fillDT, Pars).Copy();





            //具体补充信息
            string result = "";
            // The new row is located by the pair user code and full name, both escaped; the first
            // column of the match is the type id used by every later step.
            string SqlCheck = "select typeid from ptype where usercode='"+Esc(UPback.UserCode)+"' and fullname='"+Esc(UPback.FullName)+"' ";
            DataTable dtc = sql.Query(SqlCheck).Tables[0];
            // The detail steps need exactly one match. Zero or several matches go to the else
            // branch, which returns without adding barcodes, links, prices or image.
            if (dtc.Rows.Count==1)
            {
                //检查条码编号是否重复
                string sqlstr = @" SELECT COUNT(*) num FROM ptype WHERE BarCode='" + dtc.Rows[0][0].ToString() + @"' and TypeID!='" + dtc.Rows[0][0].ToString() + @"'  ";
                // A positive count stores the duplicate message in result and skips barcode
                // generation. The link, price and image steps still run, and the message is
                // returned instead of the type id.
                DataTable d = sql.Query(sqlstr).Tables[0];
                if (int.Parse(d.Rows[0][0].ToString()) > 0)
                {
                    result = "商品新增成功，但是条码重复!";
                }
                else
                {
                    try
                    {
                        // GeneratePtypeBar receives the same Format and cspz computed above plus
                        // the caller's barcode and lists. Because the lists were already
                        // normalised, the ternaries here always pick the list itself. Any
                        // exception from the procedure is swallowed.
                        Pars = new Dictionary<string, object>
                        {
                            {"Formatid",         Format},
                            {"PtypeID",          dtc.Rows[0][0].ToString()},
                            {"cspz",             litype},
                            {"Barcode",          UPback.Barcode},
                            {"ColorIdList",      UPback.ColorIdList.ToString()==""?"1":UPback.ColorIdList.ToString()},
                            {"SizeIdList",       UPback.SizeIdList ==""?"1":UPback.SizeIdList.ToString()},
                            {"AttributeId1",     "0"},
                            {"AttributeId2",     "0"},
                            {"AttributeId3",     "0"},
                            {"AttributeId4",     "0"},
                            {"AttributeId5",     "0"},
                            {"AttributeId6",     "0"},
                            {"AttributeId7",     "0"},
                            {"AttributeId8",     "0"},
                            {"Btypeid",          ""},
                            {"mode",             ""},
                            {"Standard",         ""},
                            {"type",             ""},
                        };
                        sql.sql_table_runfz("GeneratePtypeBar", Pars);
                    }
                    catch {}
                }


                #region 新增Ptype颜色尺码表
                //颜色
                try
                {
                    // One PtypeColor row is written per color id, with TransferFlag '0'. A comma
                    // list is split and each element inserted, so "3,5" gives two rows and "3,"
                    // gives "3" plus an empty id. A list without commas is inserted as one value,
                    // which after normalisation is at least "1". An exception stops the remaining
                    // inserts silently.
                    if (UPback.ColorIdList.Trim().Length > 0)
                    {
                        if (UPback.ColorIdList.Contains(","))
                        {
                            string[] col=UPback.ColorIdList.Split(',');
                            for (int i = 0; i < col.Length; i++)
                            {
                                sql.ExecuteSql(@" INSERT INTO dbo.PtypeColor ( PtypeId, ColorId, TransferFlag ) VALUES  ( '" + dtc.Rows[0][0].ToString() + "','" + Esc(col[i]) + "', '0' ) ");
                            }
                        }
                        else
                        {
                            sql.ExecuteSql(@" INSERT INTO dbo.PtypeColor ( PtypeId, ColorId, TransferFlag ) VALUES  ( '" + dtc.Rows[0][0].ToString() + "','" + Esc(UPback.ColorIdList) + "', '0' ) ");
                        }
                    }
                }
                catch
                {
                }
                //尺码
                try
                {
                    // Same as the color step, writing PtypeSize rows; each size insert is
                    // independent of the color inserts, so one may succeed while the other fails.
                    if (UPback.SizeIdList.Trim().Length > 0)
                    {
                        if (UPback.SizeIdList.Contains(","))
                        {
                            string[] col = UPback.SizeIdList.Split(',');
                            for (int i = 0; i < col.Length; i++)
                            {
                                sql.ExecuteSql(@" INSERT INTO dbo.PtypeSize ( PtypeId, SizeId, TransferFlag ) VALUES  ( '" + dtc.Rows[0][0].ToString() + "','" + Esc(col[i]) + "', '0' ) ");
                            }
                        }
                        else
                        {
                            sql.ExecuteSql(@" INSERT INTO dbo.PtypeSize ( PtypeId, SizeId, TransferFlag ) VALUES  ( '" + dtc.Rows[0][0].ToString() + "','" + Esc(UPback.SizeIdList) + "', '0' ) ");
                        }
                    }
                }
                catch
                {
                }

                #endregion




                #region 价格方案

                // All existing price rows for the new id are removed first with DeletePtypePrice,
                // through a helper fetched again by DbName, so only the entries in PriceList
                // remain afterwards.
                Pars = new Dictionary<string, object>
                {
                    {"ptypeid",   dtc.Rows[0][0].ToString() }
                };
                bool delestat = SQLDBManger.getDbHelper(DbName).sql_table_runfz("DeletePtypePrice", Pars);

                // Each entry is written with fzWriteBasePrice. PriceType "88881" also sets
                // Ptype.MininumPrice and is stored under "ZDSJ". "RetailPrice" also sets
                // Ptype.RetailPrice and is stored under "LSSJ1". Other types pass through.
                // Example: {"RetailPrice","59"} sets RetailPrice '59' and writes price type
                // "LSSJ1". This loop has no try, so a null PriceList or a failing write ends the
                // method with an exception.
                foreach (var Pricelist in UPback.PriceList)
                {
                    string Pricetype = Pricelist.PriceType;
                    if (Pricelist.PriceType == "88881")
                    {
                        string UpdateSql = "UPDATE Ptype SET MininumPrice='" + Esc(Pricelist.PriceValue) + "' WHERE TypeID='" + dtc.Rows[0][0].ToString() + "'";
                        sql.ExecuteSql(UpdateSql);
                        Pricetype = "ZDSJ";
                    }
                    if (Pricelist.PriceType == "RetailPrice")
                    {
                        string UpdateSql = "UPDATE Ptype SET RetailPrice='" + Esc(Pricelist.PriceValue) + "' WHERE TypeID='" + dtc.Rows[0][0].ToString() + "'";
                        sql.ExecuteSql(UpdateSql);
                        Pricetype = "LSSJ1";
                    }

                    Pars = new Dictionary<string, object>
                    {
                        {"priceTypeid",Pricetype },
                        {"Ptypeid",dtc.Rows[0][0].ToString()},
                        {"price",Pricelist.PriceValue}            
                    };
                    sql.sql_table_runfzz("fzWriteBasePrice", Pars);


                }


                #endregion

                #region 新增图片

                // The image is a base64 string. It is decoded, saved through
                // ImageClass.SavePtypeImage, which returns a URL, recorded as slot '1' in
                // Belrator_PtypeImage, and stored as raw bytes in PTypeGraph. A null Img passes
                // this test and then fails in FromBase64String; that failure and any later one are
                // swallowed.
                if(UPback.Img != "")
                {
                    try
                    {
                        string ptypeid_ = dtc.Rows[0][0].ToString();
                        
                        //更改 修改调用接口保存图片的方式，和客户端一致
                        byte[] image = Convert.FromBase64String(UPback.Img);
                        string urladdr = ImageClass.SavePtypeImage(image, DbName);
                        // The current slot-1 URL is read before the delete/insert batch so that
                        // its file can still be removed afterwards.
                        var strquery = "select ImageUrl FROM  Belrator_PtypeImage where PtypeID_='" + ptypeid_ + "' and NubCount='1'";
                        DataTable dtimg = sql.Query(strquery).Tables[0];//用于删除原有的图片

                        //本地
                        string strsql = " delete from Belrator_PtypeImage where NubCount='1' and PtypeID_='" + ptypeid_ + "';  insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values ('" + ptypeid_ + "','1','" + urladdr + "',CONVERT(VARCHAR(50),GETDATE(),121))";                        
                        // The delete and insert run as one batch, and the old image file is
                        // removed only when that batch reports affected rows and an old URL
                        // existed.
                        bool b = (sql.ExecuteNonQuery(strsql) > 0);
                        if (b && dtimg.Rows.Count>0 && dtimg!=null)
                        {
                            ImageClass.DeletedPtypeImage(dtimg.Rows[0]["ImageUrl"].ToString());
                        }


                        // The bytes go in as the @image parameter, not as text. The row is first
                        // inserted with only PTypeID and then updated with Graph, and this insert
                        // runs unconditionally.
                        SqlParameter[] sqlp = new[]
                            {
                                new SqlParameter("@image", image)
                            };
                        strsql = "insert into PTypeGraph (PTypeID)  values ('" + ptypeid_ + "') ";
                        sql.ExecuteSql(strsql);
                        strsql = " update    PTypeGraph  set PTypeID='" + ptypeid_ + "',Graph=@image  where PTypeID ='" + ptypeid_ + "'";
                        sql.ExecuteSql(strsql.ToString(), sqlp);
                    }
                    catch { }
                }

                #endregion
                // An empty result means no duplicate barcode was found, so the new type id becomes
                // the return value.
                if (result == "")
                {
                    result = dtc.Rows[0][0].ToString();
                }
                return result;
            }
            else
            {
               // With several matches the first type id is returned without any detail steps; with
               // no match Rows[0] throws and the exception leaves the method.
               result = dtc.Rows[0][0].ToString();
               return result;
            }
        }
       #endregion

        #region 果易修改商品

        /// <summary>
        /// Updates the product PTypeID_ in place and returns "SUC" when result stays empty. It
        /// returns "商品编号重复!" or "商品条码重复!" on duplicates and "BarCodeRepeat" when the later barcode
        /// check fails. It returns "FAI" when the main update reports a negative count, a barcode
        /// or color step fails, or any exception reaches the outer catch. Later "FAI" assignments
        /// overwrite an earlier "BarCodeRepeat".
        /// </summary>
        public override string UpdatePtypeFZ(string DbName, Model.JsonClass.UpdatePFZ UPback)
        {
            DbHelperSQL sql = SQLDBManger.getDbHelper(DbName);
            string result = "";
            Dictionary<string, object> fill = new Dictionary<string, object>();
            DataTable fillDT = new DataTable();
            // The marker is prepended to whatever comment the caller sent; the combined update
            // below writes it to Ptype.Comment.
            UPback.Comment = "【果易修改】" + UPback.Comment;


            #region 参数

            Dictionary<string, object> Pars = new Dictionary<string, object>();

            #endregion


            try
            {

                //检查商品编号
                string sqlstr = @" SELECT COUNT(*) num  FROM ptype WHERE UserCode='" + Esc(UPback.UserCode) + @"' and TypeID!='" + Esc(UPback.PTypeID_) + @"' AND  Deleted=0 ";
                // Unlike InsertPtype, this check runs even for an empty UserCode, and it ignores
                // deleted rows and the product being edited. An empty code therefore conflicts
                // with any other live product whose code is empty.
                DataTable d = sql.Query(sqlstr).Tables[0];
                if (int.Parse(d.Rows[0][0].ToString()) > 0)
                {
                    return "商品编号重复!";
                }


                string issuedate = "";
                string stopdate = "";
                sqlstr = @" SELECT * FROM ptype WHERE TypeID='" + Esc(UPback.PTypeID_) + @"' ";
                d = sql.Query(sqlstr).Tables[0];
                if (d.Rows.Count>0)
                {
                    issuedate = d.Rows[0]["IssueDate"].ToString();
                    stopdate = d.Rows[0]["StopDate"].ToString();
                }
                
                

                //检查条码编号
                sqlstr = @" SELECT COUNT(*) num FROM ptype WHERE BarCode='" + Esc(UPback.Barcode) + @"' and TypeID!='" + Esc(UPback.PTypeID_) + @"'  ";
                // The count always runs, but only a non-empty Barcode can return the duplicate
                // message; this check, unlike the user-code one, also counts deleted rows.
                d = sql.Query(sqlstr).Tables[0];
                if (UPback.Barcode.ToString() != "" && int.Parse(d.Rows[0][0].ToString()) > 0)
                {
                    return "商品条码重复!";
                }



                // Each of UserCode, FullName and BarCode is written here only when non-empty. The
                // combined update further down writes these columns again unconditionally, so an
                // empty value sent by the caller still ends up stored there.
                if (UPback.UserCode.ToString() != "")
                {
                    sqlstr = @" UPDATE ptype SET UserCode='" + Esc(UPback.UserCode) + @"'   WHERE TypeID='" + Esc(UPback.PTypeID_) + @"' ";
                    sql.ExecuteSql(sqlstr);
                }
                if (UPback.FullName.ToString() != "")
                {
                    sqlstr = @" UPDATE ptype SET FullName='" + Esc(UPback.FullName) + @"'   WHERE TypeID='" + Esc(UPback.PTypeID_) + @"' ";
                    sql.ExecuteSql(sqlstr);
                }
                if (UPback.Barcode.ToString() != "")
                {
                    sqlstr = @" UPDATE ptype SET BarCode='" + Esc(UPback.Barcode) + @"'   WHERE TypeID='" + Esc(UPback.PTypeID_) + @"' ";
                    sql.ExecuteSql(sqlstr);
                }



                //重置时间戳

                try
                {
                    // XW_GetUpdateTag is asked for a new tag for BaseType "Ptype" and the first
                    // cell is written to Ptype.UpdateTag. The SQLite copy later reads that column
                    // as XiWaMaxNumber. An empty result table or any failure is ignored and the
                    // old tag stays.
                    Pars = new Dictionary<string, object>();

                    Pars["BaseType"] = "Ptype";
                    Pars["UpdateTag"] = "";

                    DataTable backinsert = new DataTable();
                    backinsert = sql.sql_table_updatebtype("XW_GetUpdateTag", backinsert, Pars).Copy();
                    sqlstr = @"   UPDATE ptype SET UpdateTag='" + backinsert.Rows[0][0].ToString() + "' WHERE TypeId='" + Esc(UPback.PTypeID_) + @"';  ";
                    sql.ExecuteSql(sqlstr);
                }
                catch { }






                //商品条码方案
                string Format = "";
                // Here BarPlan is used directly as PlanDetail text, with no mapping of the codes
                // "1"/"2"/"3" as in InsertPtype. A code such as "2" therefore matches only a plan
                // whose detail text is "2", and otherwise Format falls back to "1".
                DataTable dt = sql.Query("SELECT PlanId FROM BarCodePlan WHERE PlanDetail='" + Esc(UPback.BarPlan) + "'").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0][0].ToString() != "")
                    {
                        Format = dt.Rows[0][0].ToString();
                    }
                    else
                    {
                        Format = "1";
                    }
                }
                else
                {
                    Format = "1";
                }




                //尺码颜色设置
                string cc = "1";//颜色
                string ss = "2";//尺码
                if (UPback.ColorIdList.Length == 0)
                {
                    if (UPback.SizeIdList.Length == 0)
                    {
                        cc = "1"; ss = "2";
                    }
                    else
                    {
                        cc = "1"; ss = "2";
                    }
                }
                else
                {
                    if (UPback.SizeIdList.Length == 0)
                    {
                        cc = "1"; ss = "1";
                    }
                    else
                    {
                        cc = "1"; ss = "2";
                    }
                }
                // litype follows the same table as in InsertPtype, and the empty lists are again
                // replaced by "1" on UPback before the combined update stores them.
                string litype = "0";//尺码颜色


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
                        litype = "3"; //均有
                    }
                    else
                    {
                        litype = "2";
                    }
                }
                else
                {
                    if (UPback.SizeIdList == "1")
                    {
                        litype = "1";
                    }
                }


                //判断是否修改了供应商btypeid1
                string sqlstrd="";
                // When the caller gives no BTypeID_, the current btypeid1 of the row is copied
                // into UPback so the combined update writes back the same supplier instead of an
                // empty one.
                sqlstrd = "SELECT Standard,Area,btypeid1,Type FROM dbo.Ptype WHERE TypeID='" + Esc(UPback.PTypeID_) + "'";
                DataTable ddtd = DBManager.SQLDBManger.getDbHelper(DbName).Query(sqlstrd).Tables[0];
                if (ddtd.Rows.Count > 0 && ddtd!=null)
                {
                    if (string.IsNullOrEmpty(UPback.BTypeID_))
                    {
                        UPback.BTypeID_ = ddtd.Rows[0]["btypeid1"].ToString();
                    }
                }


                    //OHGOD-58557 传入参数Issuedate
                    sqlstr = @"update ptype  set Issuedate='"+Esc(UPback.Issuedate) +"', btypeid1='"+Esc(UPback.BTypeID_)+"',FullName='" + Esc(UPback.FullName) + "', FORMATID='" + Format + "', Name='" + Esc(UPback.NamePy) + "',UserCode='" + Esc(UPback.UserCode) + "',Standard='" + Esc(UPback.Standard) + "',Type='" + Esc(UPback.Type) + "',Area='" + Esc(UPback.Area) + @"',Comment='" + Esc(UPback.Comment) + @"', namepy='" + Esc(UPback.NamePy) + "', Barcode='" + Esc(UPback.Barcode) + "', sizegroupid='" + Esc(UPback.Sizegroupid) + "', ColorIdList='" + Esc(UPback.ColorIdList) + "', SizeIdList='" + Esc(UPback.SizeIdList) + "' where TypeID='" + Esc(UPback.PTypeID_) + "'";
                    // The combined update writes every listed column from UPback, including
                    // Issuedate as given with no default for empty. Only a negative count returns
                    // "FAI". A zero count, such as an unknown PTypeID_, does not stop the method.
                    if (sql.ExecuteNonQuery(sqlstr) < 0)
                    {
                        return "FAI";
                    }






                //具体补充信息
                string SqlCheck = "select typeid from ptype where usercode='" + Esc(UPback.UserCode) + "' and fullname='" + Esc(UPback.FullName) + "' ";
                // The product is looked up again by the new user code and full name. Barcode, link
                // and price steps run only on exactly one match, and the inserts use that match's
                // id. With no match, the image step below reaches dtc.Rows[0][0] after saving the
                // image URL, and that exception falls into its own empty catch.
                DataTable dtc = sql.Query(SqlCheck).Tables[0];
                if (dtc.Rows.Count == 1)
                {
                    //检查条码编号是否重复
                    string sqlstrxx = @" SELECT COUNT(*) num FROM ptype WHERE BarCode='" + Esc(UPback.Barcode) + @"' and BarCode<>'' and TypeID!='" + Esc(UPback.PTypeID_) + @"'  ";
                    // The check skips empty barcodes and the product itself. A positive count sets
                    // "BarCodeRepeat" and leaves the existing ptypebar rows untouched, because the
                    // delete and regenerate below are skipped.
                    DataTable df = sql.Query(sqlstrxx).Tables[0];
                    if (int.Parse(df.Rows[0][0].ToString()) > 0)
                    {
                        result = "BarCodeRepeat";
                    }
                    else
                    {
                        try
                        {
                            // Existing ptypebar rows are deleted before GeneratePtypeBar rebuilds
                            // them from the current Format, cspz, barcode and lists. A failure in
                            // either call sets "FAI", possibly after the delete has already run.
                            string sql1 = @" DELETE ptypebar  WHERE Ptypeid = '" + Esc(UPback.PTypeID_) + "'";
                            sql.ExecuteNonQuery(sql1);

                            Pars = new Dictionary<string, object>
                        {
                            {"Formatid",         Format},
                            {"PtypeID",          dtc.Rows[0][0].ToString()},
                            {"cspz",             litype},
                            {"Barcode",          UPback.Barcode},
                            {"ColorIdList",      UPback.ColorIdList.ToString()==""?"1":UPback.ColorIdList.ToString()},
                            {"SizeIdList",       UPback.SizeIdList ==""?"1":UPback.SizeIdList.ToString()},
                            {"AttributeId1",     "0"},
                            {"AttributeId2",     "0"},
                            {"AttributeId3",     "0"},
                            {"AttributeId4",     "0"},
                            {"AttributeId5",     "0"},
                            {"AttributeId6",     "0"},
                            {"AttributeId7",     "0"},
                            {"AttributeId8",     "0"},
                            {"Btypeid",          ""},
                            {"mode",             ""},
                            {"Standard",         ""},
                            {"type",             ""},
                        };
                            sql.sql_table_runfz("GeneratePtypeBar", Pars);
                        }
                        catch
                        {
                            result = "FAI";
                        }
                    }


                    #region 新增Ptype颜色尺码表
                    //颜色
                    try
                    {
                        // Each listed color id is deleted and re-inserted in one batch, so
                        // repeating an id does not leave duplicate PtypeColor rows. Link rows for
                        // ids no longer in the list are not removed. A failure sets "FAI".
                        if (UPback.ColorIdList.Trim().Length > 0)
                        {
                            if (UPback.ColorIdList.Contains(","))
                            {
                                string[] col = UPback.ColorIdList.Split(',');
                                for (int i = 0; i < col.Length; i++)
                                {
                                    sql.ExecuteSql(@"delete from PtypeColor where PtypeId='" + Esc(UPback.PTypeID_) + @"' and ColorId='" + Esc(col[i]) + @"' ;INSERT INTO dbo.PtypeColor ( PtypeId, ColorId ) VALUES  ( '" + dtc.Rows[0][0].ToString() + "','" + Esc(col[i]) + "' ) ");
                                }
                            }
                            else
                            {
                                sql.ExecuteSql(@" delete from PtypeColor where PtypeId='" + Esc(UPback.PTypeID_) + @"' and ColorId='" + Esc(UPback.ColorIdList) + @"' ;INSERT INTO dbo.PtypeColor ( PtypeId, ColorId ) VALUES  ( '" + dtc.Rows[0][0].ToString() + "','" + Esc(UPback.ColorIdList) + "' ) ");
                            }
                        }
                    }
                    catch
                    {
                        result = "FAI";
                    }
                    //尺码
                    try
                    {
                        // Same delete-then-insert per size id; failures here are swallowed and do
                        // not change result.
                        if (UPback.SizeIdList.Trim().Length > 0)
                        {
                            if (UPback.SizeIdList.Contains(","))
                            {
                                string[] col = UPback.SizeIdList.Split(',');
                                for (int i = 0; i < col.Length; i++)
                                {
                                    sql.ExecuteSql(@"  delete from PtypeSize where PtypeId='" + Esc(UPback.PTypeID_) + @"' and SizeId='" + Esc(col[i]) + @"' ;INSERT INTO dbo.PtypeSize ( PtypeId, SizeId ) VALUES  ( '" + dtc.Rows[0][0].ToString() + "','" + Esc(col[i]) + "' ) ");
                                }
                            }
                            else
                            {
                                sql.ExecuteSql(@"  delete from PtypeSize where PtypeId='" + Esc(UPback.PTypeID_) + @"' and SizeId='" + Esc(UPback.SizeIdList) + @"' ;INSERT INTO dbo.PtypeSize ( PtypeId, SizeId ) VALUES  ( '" + dtc.Rows[0][0].ToString() + "','" + Esc(UPback.SizeIdList) + @"') ");
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }


                    //更新字段
                    try
                    {
                        // Ptype.ColorIdList and SizeIdList are rebuilt from all
                        // PtypeColor/PtypeSize rows of the product. Each id is appended with a
                        // trailing comma and the last comma is cut off. Example: rows 3 and 5 give
                        // "3,5,", which is stored as "3,5", and no rows give ''. This replaces the
                        // list written by the combined update, including ids kept from earlier
                        // edits.
                        sql.ExecuteSql(" DECLARE @StrColorID VARCHAR(3000);\r\n                                                                    DECLARE @LinkStr VARCHAR(100);\r\n                                                                    SET @StrColorID = '';\r\n                                                                    SET @LinkStr=',';\r\n                                                                    SELECT @StrColorID = @StrColorID+Cast(Cast(ColorId as FLOAT) as varchar(20))+@LinkStr  FROM PtypeColor WHERE PtypeId='" + Esc(UPback.PTypeID_) + "'\r\n                                                                    UPDATE Ptype SET ColorIdList=CASE WHEN Len(@StrColorID)>0 THEN SUBSTRING(@StrColorID,1,Len(@StrColorID)-1)  ELSE '' END \r\n                                                                    WHERE TypeID='" + Esc(UPback.PTypeID_) + "'");
                        sql.ExecuteSql(" DECLARE @StrSizeID VARCHAR(3000);\r\n                                                                    DECLARE @LinkStr VARCHAR(100);\r\n                                                                    SET @StrSizeID = '';\r\n                                                                    SET @LinkStr=',';\r\n                                                                    SELECT @StrSizeID = @StrSizeID+Cast(Cast(SizeID as FLOAT) as varchar(20))+@LinkStr  FROM PtypeSize WHERE PtypeId='" + Esc(UPback.PTypeID_) + "'\r\n                                                                    UPDATE Ptype SET SizeIdList=CASE WHEN Len(@StrSizeID)>0 THEN SUBSTRING(@StrSizeID,1,Len(@StrSizeID)-1)  ELSE '' END \r\n                                                                    WHERE TypeID='" + Esc(UPback.PTypeID_) + "' ");
                    }
                    catch (Exception)
                    {
                    }

                    #endregion




                    #region 零售价和最低售价方案
                    // A blank PriceValue becomes "0" for the Ptype column updates and deletes the
                    // ptypeprice row of that type instead of writing one. Example: {"88881",""}
                    // sets MininumPrice '0' and deletes the "ZDSJ" row. There is no delete-all
                    // first, so price types absent from the list keep their rows. Any failure ends
                    // the loop silently.
                    try
                    {
                        foreach (var Pricelist in UPback.PriceList)
                        {
                            string price = string.IsNullOrWhiteSpace(Pricelist.PriceValue) ? "0" : Pricelist.PriceValue;
                            string Pricetype = Pricelist.PriceType;
                            if (Pricelist.PriceType == "88881")
                            {
                                string UpdateSql = "UPDATE Ptype SET MininumPrice='" + Esc(price) + "' WHERE TypeID='" + Esc(UPback.PTypeID_) + "'";
                                sql.ExecuteSql(UpdateSql);
                                Pricetype = "ZDSJ";
                            }
                            if (Pricelist.PriceType == "RetailPrice")
                            {
                                string UpdateSql = "UPDATE Ptype SET RetailPrice='" + Esc(price) + "' WHERE TypeID='" + Esc(UPback.PTypeID_) + "'";
                                sql.ExecuteSql(UpdateSql);
                                Pricetype = "LSSJ1";
                            }

                            if (string.IsNullOrWhiteSpace(Pricelist.PriceValue))
                            {
                                string deletedSql = "DELETE  ptypeprice WHERE ptypeid = '" + Esc(UPback.PTypeID_) + "' AND PriceTypeid='" + Esc(Pricetype) + "'";
                                sql.ExecuteSql(deletedSql);
                            }
                            else
                            {
                                Pars = new Dictionary<string, object>
                                {
                                    {"priceTypeid",Pricetype },
                                    {"Ptypeid",UPback.PTypeID_},
                                    {"price",Pricelist.PriceValue}            
                                };
                                sql.sql_table_runfzz("fzWriteBasePrice", Pars);
                            }
                        }
                    }
                    catch{}
                    #endregion
                }

                #region 新增图片

                // The image steps match InsertPtype. The difference is that the PTypeGraph row is
                // inserted only if missing, so an existing row is updated with the new bytes
                // rather than duplicated.
                if (UPback.Img != "")
                {
                    try
                    {

                        //更改 修改调用接口保存图片的方式，和客户端一致
                        byte[] image = Convert.FromBase64String(UPback.Img);
                        string urladdr = ImageClass.SavePtypeImage(image, DbName);
                        var strquery = "select ImageUrl FROM  Belrator_PtypeImage where PtypeID_='" + Esc(UPback.PTypeID_) + "' and NubCount='1'";
                        DataTable dtimg = sql.Query(strquery).Tables[0];//用于删除原有的图片

                        //本地
                        string strsql = " delete from Belrator_PtypeImage where NubCount='1' and PtypeID_='" + Esc(UPback.PTypeID_) + "';  insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values ('" + Esc(UPback.PTypeID_) + "','1','" + urladdr + "',CONVERT(VARCHAR(50),GETDATE(),121))";
                        bool b = (sql.ExecuteNonQuery(strsql) > 0);
                        if (b && dtimg.Rows.Count > 0 && dtimg != null)
                        {
                            ImageClass.DeletedPtypeImage(dtimg.Rows[0]["ImageUrl"].ToString());
                        }

                        SqlParameter[] sqlp = new[]
                        {
                            new SqlParameter("@image", image)
                        };

                        strsql = "if not exists (select 1 from PTypeGraph where PTypeID='" + dtc.Rows[0][0].ToString() + "') insert into PTypeGraph (PTypeID)  values ('" + dtc.Rows[0][0].ToString() + "') ";
                        sql.ExecuteSql(strsql);
                        strsql = " update    PTypeGraph  set PTypeID='" + dtc.Rows[0][0].ToString() + "',Graph=@image  where PTypeID ='" + dtc.Rows[0][0].ToString() + "'";
                        sql.ExecuteSql(strsql.ToString(), sqlp);
                    }
                    catch { }
                }
                #endregion
            }
            catch
            {
                // Any exception not caught by an inner block, including failed queries and parse
                // errors, turns the whole call into "FAI".
                result = "FAI";
            }
            // No step set a message or "FAI", so the update counts as a success.
            if (result == "")
            {
                result = "SUC";
            }
            return result;
        }

        #endregion

        #region 沟通Sqlite
        //重新设置最新价格体系
        public override bool Belrator_PriceType_BasicInfoData_FillSqlite(string DbName, string connectstr, string typeid, string EditionName)
        {
            // Rebuilds the Belrator_ helper tables in the main database in a fixed order and
            // returns false as soon as a checked ExecuteSql reports a negative count. Two steps
            // ignore their result. Then, only when typeid is "2", it copies master data into
            // SQLite through SQLiteFill.SQLiteDataFill one table at a time and returns false at
            // the first failed copy. Tables already copied stay in place.
            int result = -1;
            bool b = false;
            StringBuilder strsql = new StringBuilder();
            strsql.Append(" Delete From Belrator_PriceType;");
            strsql.Append(" Insert Into Belrator_PriceType(PriceType,Type,SaleOrBuy,FullName,Comment,isDiscount )");
            // Price type ids are turned into the codes the mobile side uses: 'ZDSJ' becomes
            // '88881', 'LSSJ1' becomes 'RetailPrice', and others stay. Only 'LSSJ1' gets Type
            // 'DefaultSalePrice', ids starting with 'YSZK' get an empty SaleOrBuy, and type 'D'
            // sets isDiscount '1'. The enabled list plus VipPrice, LSSJ1 and ZDSJ are included
            // when present in PriceType.
            strsql.Append(" SELECT CASE WHEN PriceTypeID = 'ZDSJ' THEN '88881'  WHEN PriceTypeID = 'LSSJ1' THEN 'RetailPrice'  ELSE PriceTypeID END, \r\n                                                            CASE WHEN PriceTypeID = 'LSSJ1' THEN 'DefaultSalePrice' ELSE '' END,\r\n                                                            CASE WHEN PriceTypeID LIKE 'YSZK%' THEN '' ELSE 'Sale'  END AS SaleOrBuy, \r\n                                                            PriceName AS FullName, DisplayName AS Comment,CASE WHEN type = 'D' THEN '1' ELSE '0' END\r\n                                                         FROM PriceType\r\n                                                         WHERE PriceTypeID IN ( \r\n                                                                SELECT PriceType  FROM Belrator_PriceTypeEnabled \r\n                                                                UNION ALL SELECT 'VipPrice'\r\n                                                                UNION ALL SELECT 'LSSJ1' \r\n                                                                UNION ALL SELECT 'ZDSJ' ) ");
            result = SQLDBManger.getDbHelper(DbName).ExecuteSql(strsql.ToString());
            // The delete and the insert run as one batch, so a negative count leaves the table in
            // whatever state the batch reached and returns false.
            if (result < 0) return b;

            #region 调用PriceType表的DisplayName字段的值
            strsql.Length = 0;
            // PriceTypeID is set to the mapped codes, so it holds '88881' and 'RetailPrice' rather
            // than 'ZDSJ' and 'LSSJ1'; PriceName is then set to the code for the RetailPrice row
            // only.
            strsql.Append(" Update Belrator_PriceType Set PriceTypeID=PriceType;"); 
            strsql.Append(" Update Belrator_PriceType Set PriceName=PriceType where PriceType='RetailPrice';");
            result = SQLDBManger.getDbHelper(DbName).ExecuteSql(strsql.ToString());
            if (result < 0) return b;


            strsql.Length = 0;
            // FullName is replaced by PriceType.DisplayName where the ids still match. The two
            // remapped rows no longer share an id with PriceType, so they keep the FullName taken
            // from PriceName in the insert.
            strsql.Append("  update Belrator_PriceType set FullName =PriceType.DisplayName from PriceType  where PriceType.PriceTypeID=Belrator_PriceType.PriceTypeID;");
            result = SQLDBManger.getDbHelper(DbName).ExecuteSql(strsql.ToString());
            if (result < 0) return b;
            #endregion

            #region 修改价格权限表的数据问题

            strsql.Length = 0;
            // Login '00000' is rebuilt on every run to hold every price type in
            // Belrator_PriceType.
            strsql.Append(@" delete from Belrator_UserPriceLimit WHERE LoginId='00000';  ");
            strsql.Append(@"  INSERT INTO Belrator_UserPriceLimit(LoginId,PriceType,FullName )  ");
            strsql.Append("    select '00000', PriceType,FullName from Belrator_PriceType  order by PriceTypeID     ");
            // The '00000' rows are copied from the rebuilt Belrator_PriceType, so they use the
            // mapped codes; the result of this batch is not checked.
            SQLDBManger.getDbHelper(DbName).ExecuteSql(strsql.ToString());
            #endregion
            #region 新增员工

            strsql.Length = 0;
            strsql.Append("  Insert Into Belrator_Employee(TypeID_,ParID,leveal,sonnum,Soncount,UserCode,FullName,NamePy) ");
            // The NOT EXISTS subquery does not refer to the outer row, so it is true only while
            // Belrator_Employee is empty. The copy therefore seeds the table once and adds nothing
            // on later runs. Only non-deleted leaf employees (sonnum '0') and the root '00000' are
            // copied.
            strsql.Append(" Select a.TypeID,a.ParID,a.Leveal,a.Sonnum,a.Soncount,a.UserCode,a.FullName,a.NamePy From Employee a  where not exists(select b.TypeID_ from Belrator_Employee b) and a.deleted='0'  and( a.sonnum='0' or a.typeid='00000');  ");
            result = SQLDBManger.getDbHelper(DbName).ExecuteSql(strsql.ToString());
            if (result < 0) return b;

            #endregion
           #region 新增计量单位

            strsql.Length = 0;
            strsql.Append(" Insert Into Belrator_Units(UnitID_,UserCode,FullName,xiwamaxtime)");
            // Every distinct trimmed Unit1 not already in Belrator_Units is added with a
            // five-character id from a new GUID, an empty user code and the current time. NULL
            // units are skipped, but a blank one is trimmed to '' and added. If any existing
            // FullName is NULL, NOT IN matches nothing and no units are added.
            strsql.Append(" Select SUBSTRING(CAST(NEWID() AS VARCHAR(50)),1,5) as UnitID_,'' as UserCode,LTrim(RTrim(Unit1)) AS FullName,'" + (DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss") + "' From PType");
            strsql.Append(" Where Unit1 Is Not Null and LTrim(RTrim(Unit1)) Not In");
            strsql.Append(" (Select Distinct FullName From Belrator_Units)");
            strsql.Append(" Group By LTrim(RTrim(Unit1));");
            result = SQLDBManger.getDbHelper(DbName).ExecuteSql(strsql.ToString());
            if (result < 0) return b;


            strsql.Length = 0;
            strsql.Append(" Insert Into Belrator_Units(UnitID_,UserCode,FullName,xiwamaxtime)");
            // Runs after the Unit1 step, so a name already added from Unit1 is skipped here;
            // otherwise the rules are the same.
            strsql.Append(" Select SUBSTRING(CAST(NEWID() AS VARCHAR(50)),1,5) as UnitID_,'' as UserCode,LTrim(RTrim(Unit2)) AS FullName,'" + (DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss") + "' From PType");
            strsql.Append(" Where Unit2 Is Not Null and LTrim(RTrim(Unit2)) Not In");
            strsql.Append(" (Select Distinct FullName From Belrator_Units)");
            strsql.Append(" Group By LTrim(RTrim(Unit2));");
            result = SQLDBManger.getDbHelper(DbName).ExecuteSql(strsql.ToString());
            if(result<0) return b;

            //添加
            strsql.Length = 0;
            // Rows with an empty xiwamaxtime are stamped with the current time; the result is not
            // checked.
            strsql.Append(" update Belrator_Units set  xiwamaxtime='" + (DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss") + "' where xiwamaxtime=''  ");
            SQLDBManger.getDbHelper(DbName).ExecuteSql(strsql.ToString());
            #endregion
            // Only typeid "2" copies master data into SQLite. Any other value returns true once
            // the Belrator_* tables are rebuilt.
            if (typeid == "2")
            {
                #region 供应商及供应商分类 1

                strsql.Length = 0;
                // Copies the AType rows under the four listed TypeID prefixes into SQLite table
                // "AType", skipping deleted ones. A ParID of '00001' or '00002' is rewritten to
                // '00000'. TypeID '0000100888' gets Type '2', '0000200888' gets '1', and every
                // other row gets '0'.
                strsql.Append(" Select BranchID as STypeID_,TypeID as TypeID_,case when  ParID='00001'  or ParID='00002' then '00000' else ParID end ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,updatetag XiWaMaxNumber,CASE WHEN TypeID='0000100888' THEN '2'  WHEN TypeID='0000200888' THEN '1'   ELSE  '0' END as Type  From AType Where (TypeID like '0000100003%' or TypeID like '0000100004%' or TypeID like '0000200888'  or TypeID like '0000100888') and Deleted='0'");
                //供应商字段结束

                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "AType", connectstr, EditionName); //费用类别开始
                // Each copy step returns false on failure and the method stops there, leaving the
                // SQLite tables filled so far as they are.
                if (!b) { return false; }
                #endregion

                #region 费用类别 2

                strsql.Length = 0;
                // All AType rows whose ParID starts with '0000400003' go to "FeiYong". Only rows
                // whose ParID is exactly '0000400003' are rebased to '00000'. Example: ParID
                // '0000400003' becomes '00000', while a deeper ParID keeps its value.
                strsql.Append(
                    " Select TypeID as ATypeID,BranchID as STypeID_,TypeID as TypeID_,case when  ParID='0000400003'   then '00000' else ParID end ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,updatetag XiWaMaxNumber  From AType  Where (ParID like '0000400003%') and Deleted='0'  ORDER BY TypeID;");
                //分类字段结束

                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "FeiYong", connectstr, EditionName); //商品开始
                if (!b) { return false; }
                #endregion

                #region 商品 3

                //商品字段开始
                strsql.Length = 0;
                // Copies every live product (not root, not stopped, not deleted) to "PType", with
                // the barcode trimmed and updatetag exposed as XiWaMaxNumber. BarPlan comes from a
                // LEFT JOIN and is NULL when FormatID matches no plan. Each UserDefinedN subquery
                // picks the attribute whose assist type is mapped to SysID N. If one yields more
                // than one row, SQL Server raises an error for the whole statement.
                strsql.Append(" Select TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,rtrim(ltrim(BarCode)) as BarCode,FullName,Standard,\r\n                                            Type,Area,NamePy,Unit1,'0' as UseLifeDay,'' as PerMitNo,ColorIdList,SizeIdList,'0' as Preprice1,'0' as Preprice2,'0' as Preprice3,\r\n                                            RetailPrice,recprice AS BuyPrice,'0' AS MinSalePrice,ptype.Comment,Porder RowIndex, IssueDate, updatetag XiWaMaxNumber,'' Vendor,\r\n                                            '' HaveStandard,'' NoStandard,SizeGroupid,ColorGroupid,btypeid1 BTypeID_,BarCodePlan.PlanDetail BarPlan,\r\n                                            (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n                                            WHERE PAB.PtypeId=PType.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=1) AS UserDefined1,\r\n                                            (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n                                            WHERE PAB.PtypeId=PType.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=2) AS UserDefined2,\r\n                                            (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n                                            WHERE PAB.PtypeId=PType.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=3) AS UserDefined3,\r\n                                            (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n                                            WHERE PAB.PtypeId=PType.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=4) AS UserDefined4,\r\n                                            (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n                                            WHERE PAB.PtypeId=PType.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=5) AS UserDefined5,\r\n                                            (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n                                            WHERE PAB.PtypeId=PType.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=6) AS UserDefined6\r\n                                        From PType LEFT JOIN BarCodePlan ON  PType.FormatID=BarCodePlan.PlanId    where TypeID<>'00000' and stop='0' and deleted='0'");
                //商品字段结束
                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "PType", connectstr, EditionName); //尺码表开始
                if (!b) { return false; }

                #endregion
                #region   尺码 4
                strsql.Length = 0;
                // Sizes, size groups, group relations and colors are copied whole without any
                // deleted filter, each with tag '0' where that column exists.
                strsql.Append(" Select SizeID,Name as SizeName,BarCode,SysRow,Remark as Comment,UpdateTag XiWaMaxNumber ,'0' tag,[Order]  From SIZE");
                //尺码表字段结束


                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "SIZE", connectstr, EditionName); //尺码组开始
                if (!b) { return false; }
                #endregion

                #region 尺码组 5
                strsql.Length = 0;
                strsql.Append(" select sizegroupid,name,remark,  updatetag XiWaMaxNumber,'0' tag  from sizegroup");
                //尺码组字段结束


                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "sizegroup", connectstr, EditionName); //尺码组对应尺码开始
                if (!b) { return false; }
                #endregion

                #region 尺码组对应尺码 6
                strsql.Length = 0;
                strsql.Append(" select sizegroupid,sizeid,rec  from SizeGroupRelation");
                //尺码组对应尺码字段结束


                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "SizeGroupRelation", connectstr, EditionName); //颜色表开始
                if (!b) { return false; }
                #endregion

                #region 颜色表 7
                strsql.Length = 0;
                strsql.Append(" Select ColorID,Name as ColorName,BarCode,SysRow,Remark as Comment,UpdateTag XiWaMaxNumber,'0' tag,[Order] From Color");
                //颜色表字段结束

                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "Color", connectstr, EditionName); //单位信息开始
                if (!b) { return false; }
                #endregion

                #region 单位信息 8
                strsql.Length = 0;
                // Unit and unit price rows for "PTypeUnit" come from the result set of
                // PR_Belrator_UpdateUnitsPrice called with @SysType=1 and @XiWaMaxNum=0.
                strsql.Append("EXEC PR_Belrator_UpdateUnitsPrice @SysType=1,@XiWaMaxNum=0");
                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "PTypeUnit", connectstr, EditionName); //条码开始
                if (!b) { return false; }
                #endregion

                #region 条码 9
                // The barcode source follows the BraCodeType setting. "系统码" reads
                // PtypeBar.FullBarCode with SysRow Pri, and "厂家码" reads MultiBarList.BarCode with
                // SysRow Pri+1. A missing row or any other value takes the UNION ALL of both. Each
                // source keeps only live products, base unit rows (UnitNum '1') and non-empty
                // codes.
                var b2 = SQLDBManger.getDbHelper(DbName).Query("SELECT  TypeValues FROM  Belrator_Sysdata WHERE TypeName='BraCodeType'").Tables[0];
                if ((b2 != null) && (b2.Rows.Count > 0) && (b2.Rows[0][0].ToString() == "系统码"))
                {
                    strsql.Length = 0;
                    strsql.Append(" select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment  from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' AND b.FullBarCode<>''");


                }
                else if ((b2 != null) && (b2.Rows.Count > 0) && (b2.Rows[0][0].ToString() == "厂家码"))
                {
                    strsql.Length = 0;
                    strsql.Append(" select b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri+1 AS SysRow,'' as Comment  from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' AND b.BarCode<>''");

                }
                else
                {
                    strsql.Length = 0;
                    strsql.Append(" select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment  from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' AND b.FullBarCode<>'' UNION ALL select b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri+1 AS SysRow,'' as Comment  from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' AND b.BarCode<>''");
                }
                //条码字段结束

                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "PTypeBarCode", connectstr, EditionName); //往来单位开始
                if (!b) { return false; }
                #endregion

                #region 往来单位 10

                strsql.Length = 0;
                // Copies live partner rows under the four TypeID prefixes, rewriting price type
                // 'LSSJ1' to 'RetailPrice' to match Belrator_PriceType. ZT is '2' for the
                // 00001/00007 prefixes and '1' for 00002/00006. The LEFT JOIN and GROUP BY give
                // one row per distinct price/discount combination, so a partner with two
                // distribution rows of different price types appears twice.
                strsql.Append(
                    " Select B.BranchId as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address as Area,tel1 as Tel,Person,tel2 as MoPhone,PostCode,taxno as TaxNumber,Account as BankAccount, Bank as BankName,faxno as Fax,Email,NamePy,Case bb.PriceTypeid When 'LSSJ1' Then 'RetailPrice' ELSE bb.PriceTypeid   End  AS PriceType,Comment,0 ROWINDEX,ARTotal,APTotal,'0' AS ArApDate,'0' as IsClient  ,'' Address ,CASE WHEN typeid LIKE '00001%' OR TypeId LIKE '00007%'  THEN '2' WHEN typeid LIKE '00002%' OR TypeId LIKE '00006%' THEN '1' ELSE '3' END AS ZT ,0 ROWINDEX ,Address,b.updatetag XiWaMaxNumber,'' ETypeID   ,  isnull(bb.DiscountTypeId,'0')  AS DiscountType,b.ARWarnUp ARLimit From BType b LEFT JOIN BtypeDistribute bb  ON b.TypeId=bb.BtypeId    where TypeID<>'00000' and (  TypeId LIKE '00001%' OR TypeId LIKE '00002%'  OR TypeId LIKE '00006%' OR TypeId LIKE '00007%' )  and deleted='0' and stop='0'     group by TypeID,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address,tel1,Person,tel2,PostCode,taxno,Account    ,Bank,faxno,Email,NamePy ,bb.PriceTypeid,Comment,ARTotal,APTotal,typeid ,UpdateTag, bb.DiscountTypeId,b.ARWarnUp,B.BranchId");
                //往来单位字段结束
                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "BType", connectstr, EditionName); //业务员开始
                if (!b) { return false; }
                #endregion

                #region 业务员 11
                strsql.Length = 0;
                // Root employee '00000' is included with IsEmployee '0'; every other live,
                // non-stopped employee gets '1'.
                strsql.Append(
                    " Select BranchId as STypeID_,Case when TypeID='00000' Then '0' Else '1' End as IsEmployee, TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Tel,address as Area,'' as Birthday,NamePy,Comment,0 ROWINDEX,updatetag XiWaMaxNumber From Employee where deleted='0' and stop='0'   ");
                //业务员字段结束


                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "Employee", connectstr, EditionName); //仓库开始
                if (!b) { return false; }
                #endregion

                #region 仓库 12
                strsql.Length = 0;
                // Stock '00000' and stock '99999' are left out of the copy together with deleted
                // stocks; stopped stocks are not filtered.
                strsql.Append(
                    " Select BranchId as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,0 ROWINDEX,updatetag XiWaMaxNumber From Stock where TypeID!='00000' and TypeID!='99999' and Deleted='0'");
                //仓库字段结束


                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "Stock", connectstr, EditionName); //部门开始
                if (!b) { return false; }
                #endregion

                #region 部门 13
                strsql.Length = 0;
                strsql.Append(
                    " Select BranchId as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,0 ROWINDEX,updatetag XiWaMaxNumber From Department where deleted='0' and TypeID!='00000' ");
                //部门字段结束
                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "Department", connectstr, EditionName); //库存开始
                if (!b) { return false; }
                #endregion

                #region 库存 14

                //库存字段开始
                strsql.Length = 0;
                // Every detail row of every stock header is copied, joined on OrderID, with
                // quantity and total from the detail and price from the header side; there is no
                // filter on product state.
                strsql.Append(
                    @" Select A.KTypeID as KTypeID_,A.PTypeID as PTypeID_,B.ColorID,B.SizeID, '' as GoodsNumber,'' as ProduceDate, '' as ValidDate,'' as InOutFactoryDate,GoodsOrder,'0' as IsPrivateAdd,B.Qty,Price,B.Total  From GoodsStocks A,Goodsstockdetail B where A.OrderID=B.OrderID");
                //库存字段结束

                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "GoodsStocks", connectstr, EditionName); //门店信息开始
                if (!b) { return false; }
                #endregion
                #region 门店 16

                // The LEFT JOIN keeps branches without a distribution row, giving them '' price
                // and discount types; a branch with several Type 0 rows appears once per row.
                strsql.Length = 0;
                // The store's retail price type uses the same mobile codes as Belrator_PriceType.
                // Only BtypeDistribute rows with Type 0 are joined, and a missing match gives ''.
                strsql.Append("Select BranchType  as BranchType,Branch.BranchID as TypeID_,'' AS Type,'' AS TypeName,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address, \r\n                                        '' as Person,Tel,'' as MoPhone,NamePy as NamePy,Comment,UpdateTag XiWaMaxNumber ,\r\n                                        ISNULL(CASE WHEN PriceTypeID ='ZDSJ' THEN '88881' WHEN PriceTypeID ='LSSJ1' THEN 'RetailPrice'  ELSE PriceTypeID  END,'') RetailPriceType,\r\n                                        ISNULL(DiscountTypeId,'') RetailDiscountType\r\n                                    From Branch\r\n                                           LEFT JOIN BtypeDistribute ON Branch.BranchID=BtypeDistribute.BranchId AND BtypeDistribute.Type=0\r\n                                    where Branch.BranchID!='00000' and Deleted='0';");
                //门店字段结束
                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "SType", connectstr, EditionName); //会员卡类型开始
                if (!b) { return false; }
                #endregion

                #region 会员卡类型  17

                strsql.Length = 0;
                // Only card types with IsStop '1' that are referenced by at least one VipCardbound
                // row are copied; price, discount and points columns are sent empty.
                strsql.Append(
                    @"SELECT OrderID AS VipTypeID,Name AS VipCardName,  '' AS DisType, '' DisName,''AS PriceType,''AS PriceName,'' as VipCardJF,Comment  From VipCardTypes where IsStop='1' AND OrderID IN (SELECT  CardTypeId FROM VipCardbound)"
                    );
                //会员卡类型字段结束

                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "Belrator_VipCardType", connectstr, EditionName); //会员卡信息开始
                if (!b) { return false; }
                #endregion

                #region 会员卡信息  18

                strsql.Length = 0;
                // Non-deleted cards joined to their type are copied, with birthday, make date and
                // valid date converted by style 120 to text of the form yyyy-mm-dd hh:mi:ss.
                strsql.Append(@"SELECT VS.CardID AS VipCardID,VS.CardNo AS VipCardNO,VS.HolderName AS VipPerson,VS.HolderPY AS NamePy,  vs.BtypeID AS BTypeID,VS.CardTypeID AS VipTypeID,ISNULL(vs.Sex,'') AS SexType,  Convert(Varchar(100),VS.Birthday,120)AS VipBirthday,VS.HolderTel AS VipTel,VS.HolderAdd AS VipAddress,  '' AS PostCode,VS.HolderID AS VipIDCard,'' AS Distribute,  Convert(Varchar(100),VS.makedate,120)AS CreateDate,Convert(Varchar(100),VS.validdate,120)AS EndDate, ''as VipCardName,'' as VipCardName,  VS.Comment,0 xiwamaxnumber FROM VipCardTypes VT,VipCards VS  WHERE VT.OrderID=VS.CardTypeID and VS.Deleted='0';");
                //会员卡信息字段结束
                b = SQLiteFill.SQLiteDataFill(SQLDBManger.getDbHelper(DbName), strsql.ToString(), "Belrator_VipCardInfo", connectstr, EditionName);
                if (!b) { return false; }
                #endregion

            }
            // Reached when typeid is not "2" or when every copy succeeded.
            return true;
        }
        #endregion

        //SQL字符串值转义
        private static string Esc(object value)
        {
            // Makes a value fit inside a single-quoted SQL literal by doubling each quote, for
            // example "O'Neil" becomes "O''Neil". A null value becomes an empty string, and no
            // other characters are changed.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        //日志记录
        private static void WriteLog(bool firstflag, string content)
        {
            // Entries go to a Log folder under the application's UserData folder, which is created
            // on first use; there is one file per day, named from the date in yyyyMMdd form
            // followed by "Log.txt".
            string dirPath = System.Web.HttpRuntime.AppDomainAppPath + "UserData\\" + "\\Log\\";
            if (!System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.CreateDirectory(dirPath);
            }
            DateTime n = System.DateTime.Now;
            string fileName =dirPath + n.ToString("yyyyMMdd") + "Log.txt";
            StringBuilder str = new StringBuilder();
            System.IO.StreamWriter sr;
            // Each entry is the current time, the content and a dashed separator. WriteLine adds a
            // further line break, so entries are separated by a blank line.
            str.Append(n + ":" + content + "\r\n");
            str.Append("-----------------------------------------------------------\r\n");
            // A new daily file is created, or the existing one is opened for appending. The writer
            // is flushed and closed right after the single write, so the file is not held open
            // between calls.
            if (!System.IO.File.Exists(fileName))
            {
                sr = System.IO.File.CreateText(fileName);
            }
            else
            {
                sr = System.IO.File.AppendText(fileName);
            }
            sr.WriteLine(str.ToString());
            sr.Flush();
            sr.Close();
        }

        #region 沟通手机
        /// <summary>
        /// 得到总数的语句
        /// </summary>
        /// <param name="barTypeDT"></param>
        /// <returns></returns>
        public string PTypeBarCodeCYListSqlCount(DataTable barTypeDT)
        {
            // The first cell of barTypeDT holds the BraCodeType setting and selects the same three
            // sources as the SQLite copy. A null or empty table, or any other value, falls to the
            // combined branch. That branch counts the UNION ALL of both sources without the Color
            // and Size joins the paging query uses.
            string sql = "";
            if ((barTypeDT != null) && (barTypeDT.Rows.Count > 0) && (barTypeDT.Rows[0][0].ToString() == "系统码"))
            {

                sql =
                    @" select COUNT(1)  from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' AND b.FullBarCode<>'';";

            }
            else if ((barTypeDT != null) && (barTypeDT.Rows.Count > 0) && (barTypeDT.Rows[0][0].ToString() == "厂家码"))
            {
                sql =
                    @" select COUNT(1)   from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' AND b.BarCode<>'';";

            }
            else
            {
                sql = @" select COUNT(1) FROM   (select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,e.UnitID_, b.SizeID as SizeID,Pri AS SysRow,'' as Comment   from PType A,PtypeBar B,Belrator_PTypeUnits e  where e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' AND b.FullBarCode<>'' UNION ALL select b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,e.UnitID_, b.SizeID as SizeID,Pri+1 AS SysRow,'' as Comment  from PType A,MultiBarList B,Belrator_PTypeUnits e  where e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' AND b.BarCode<>'') T";

            }
            return sql;
        }

        /// <summary>
        /// Returns the SQL for page index (zero-based) of the barcode list, with the same source
        /// choice as the count query. The "系统码" branch numbers all rows in a temp table by an
        /// IDENTITY ordered by product and code and returns 500000 per page. For example, index 2
        /// returns IDs 1000001 to 1500000. The other branches page by 200000.
        /// </summary>
        public string PTypeBarCodeCYListSqlS(DataTable barTypeDT, int index)
        {
            string sql = "";
            if ((barTypeDT != null) && (barTypeDT.Rows.Count > 0) && (barTypeDT.Rows[0][0].ToString() == "系统码"))
            {
                sql = string.Format(@"
                                            CREATE TABLE #PtypeInfo(
	                                            TypeID VARCHAR(50),
                                            )		       
                                            CREATE CLUSTERED INDEX #PtypeInfo_k ON #PtypeInfo(TypeID)   
                                            INSERT INTO #PtypeInfo ( TypeID )
                                            SELECT A.TypeID FROM dbo.Ptype A WHERE a.Stop='0' and a.deleted='0'    
                                            CREATE TABLE #PTypeB(
	                                            ID INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
	                                            PTypeID_ VARCHAR(50),
	                                            FullBarCode VARCHAR(230),
	                                            ColorID INT,
	                                            ColorName VARCHAR(30),
	                                            UnitID_ NVARCHAR(150),
	                                            ColorBar VARCHAR(100),
	                                            SizeID INT,
	                                            SizeName VARCHAR(30),
	                                            SizeBar VARCHAR(100),
	                                            SysRow INT,
	                                            Comment VARCHAR(100)
                                            )		                
                                            INSERT INTO    #PTypeB ( PTypeID_, FullBarCode, ColorID, ColorName, UnitID_, ColorBar, SizeID, SizeName, SizeBar,SysRow, Comment )
                                            SELECT  b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_,
                                                    '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment
                                            FROM   #PtypeInfo A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e
                                            WHERE   b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID
                                                    and a.TypeID=b.PtypeID AND UnitNum='1' AND b.FullBarCode<>''
                                                    ORDER BY B.PtypeID,B.FullBarCode ;
                                            SELECT PTypeID_, FullBarCode, ColorID, ColorName, UnitID_, ColorBar, SizeID, SizeName, SizeBar, SysRow, Comment FROM   #PTypeB WHERE ID BETWEEN {0} AND {1} ;
                                            DROP TABLE #PTypeInfo     ", index * 500000 + 1,
                                 (index + 1) * 500000);
            }
            else if ((barTypeDT != null) && (barTypeDT.Rows.Count > 0) && (barTypeDT.Rows[0][0].ToString() == "厂家码"))
            {
                // Keyset-style paging without row numbers: the inner TOP {1} takes the first
                // index*200000 rows in the same order, and the outer TOP {0} returns the next
                // 200000 rows not equal to any of them on product, code, color, unit and size.
                // Index 0 makes the inner TOP 0, so nothing is excluded.
                sql = string.Format(@"SELECT TOP {0} B.PtypeID AS PTypeID_, B.BarCode AS FullBarCode, B.ColorID AS ColorID, c.Name AS ColorName, e.UnitID_,
                                                '' AS ColorBar, B.SizeID AS SizeID, d.Name AS SizeName, '' AS SizeBar, PRI + 1 AS SysRow,
                                                '' AS Comment
                                        FROM    Ptype A ,
                                                MultiBarList B ,
                                                Color c ,
                                                Size d ,
                                                Belrator_PTypeUnits e
                                        WHERE   B.ColorID = c.ColorID AND B.SizeID = d.SizeId AND e.PTypeID_ = A.TypeID 
		                                        AND A.Stop = '0' AND A.deleted = '0' AND A.TypeID = B.PtypeID AND UnitNum = '1' AND b.BarCode<>''
		                                        AND NOT EXISTS (
			                                        SELECT 1 FROM (
				                                        SELECT  TOP {1} B.PtypeID AS PTypeID_, B.BarCode AS FullBarCode, B.ColorID AS ColorID, c.Name AS ColorName, e.UnitID_,
						                                        '' AS ColorBar, B.SizeID AS SizeID, d.Name AS SizeName
				                                        FROM    Ptype A ,
						                                        MultiBarList B ,
						                                        Color c ,
						                                        Size d ,
						                                        Belrator_PTypeUnits e
				                                        WHERE   B.ColorID = c.ColorID AND B.SizeID = d.SizeId AND e.PTypeID_ = A.TypeID 
						                                        AND A.Stop = '0' AND A.deleted = '0' AND A.TypeID = B.PtypeID AND UnitNum = '1' AND b.BarCode<>''
				                                        ORDER BY B.PtypeID,B.BarCode,B.ColorID,e.UnitID_, B.SizeID 
                                                    ) T WHERE T.PTypeID_=B.PtypeID AND B.BarCode=T.FullBarCode AND B.ColorID=T.ColorID AND e.UnitID_=T.UnitID_ AND B.SizeID=T.SizeID 
		                                        )
		                                        ORDER BY B.PtypeID,B.BarCode,B.ColorID,e.UnitID_, B.SizeID ", 200000, index * 200000);
            }
            else
            {
                // The same exclusion paging over the UNION ALL of both sources. The match also
                // compares ColorBar, which is always '' on both sides. Example: index 1 skips the
                // first 200000 sorted rows and returns up to the next 200000.
                sql = string.Format(@" 
                                        SELECT TOP {0} T.PTypeID_, T.FullBarCode, T.ColorID, T.ColorName, T.UnitID_, T.ColorBar, T.SizeID, T.SizeName, T.SizeBar,T.SysRow, T.Comment
                                        FROM   ( SELECT    B.PtypeID AS PTypeID_, B.FullBarCode AS FullBarCode, B.ColorID AS ColorID, c.Name AS ColorName,
                                                        e.UnitID_, '' AS ColorBar, B.SizeID AS SizeID, d.Name AS SizeName, '' AS SizeBar,
                                                        PRI AS SysRow, '' AS Comment
                                                FROM      Ptype A ,
                                                        PtypeBar B ,
                                                        Color c ,
                                                        Size d ,
                                                        Belrator_PTypeUnits e
                                                WHERE     B.ColorID = c.ColorID AND B.SizeID = d.SizeId AND e.PTypeID_ = A.TypeID AND A.Stop = '0' AND A.deleted = '0' AND A.TypeID = B.PtypeID AND UnitNum = '1' AND b.FullBarCode<>''
                                                UNION ALL
                                                SELECT    B.PtypeID AS PTypeID_, B.BarCode AS FullBarCode, B.ColorID AS ColorID, c.Name AS ColorName,
                                                        e.UnitID_, '' AS ColorBar, B.SizeID AS SizeID, d.Name AS SizeName, '' AS SizeBar,
                                                        PRI + 1 AS SysRow, '' AS Comment
                                                FROM      Ptype A ,
                                                        MultiBarList B ,
                                                        Color c ,
                                                        Size d ,
                                                        Belrator_PTypeUnits e
                                                WHERE     B.ColorID = c.ColorID AND B.SizeID = d.SizeId AND e.PTypeID_ = A.TypeID AND A.Stop = '0' AND A.deleted = '0' AND A.TypeID = B.PtypeID AND UnitNum = '1' AND b.BarCode<>''
                                            ) T WHERE NOT EXISTS (
			                                    SELECT 1 FROM (
				                                        SELECT TOP {1} T.PTypeID_, T.FullBarCode, T.ColorID, T.ColorName, T.UnitID_, T.ColorBar, T.SizeID, T.SizeName, T.SizeBar,T.SysRow, T.Comment
				                                        FROM   ( SELECT    B.PtypeID AS PTypeID_, B.FullBarCode AS FullBarCode, B.ColorID AS ColorID, c.Name AS ColorName,
									                                    e.UnitID_, '' AS ColorBar, B.SizeID AS SizeID, d.Name AS SizeName, '' AS SizeBar,
									                                    PRI AS SysRow, '' AS Comment
						                                        FROM      Ptype A ,
									                                    PtypeBar B ,
									                                    Color c ,
									                                    Size d ,
									                                    Belrator_PTypeUnits e
						                                        WHERE     B.ColorID = c.ColorID AND B.SizeID = d.SizeId AND e.PTypeID_ = A.TypeID AND A.Stop = '0' AND A.deleted = '0' AND A.TypeID = B.PtypeID AND UnitNum = '1' AND b.FullBarCode<>''
						                                        UNION ALL
						                                        SELECT    B.PtypeID AS PTypeID_, B.BarCode AS FullBarCode, B.ColorID AS ColorID, c.Name AS ColorName,
									                                    e.UnitID_, '' AS ColorBar, B.SizeID AS SizeID, d.Name AS SizeName, '' AS SizeBar,
									                                    PRI + 1 AS SysRow, '' AS Comment
						                                        FROM      Ptype A ,
									                                    MultiBarList B ,
									                                    Color c ,
									                                    Size d ,
									                                    Belrator_PTypeUnits e
						                                        WHERE     B.ColorID = c.ColorID AND B.SizeID = d.SizeId AND e.PTypeID_ = A.TypeID AND A.Stop = '0' AND A.deleted = '0' AND A.TypeID = B.PtypeID AND UnitNum = '1' AND b.BarCode<>''
						                                    ) T2
						                                    ORDER BY T2.PTypeID_,T2.FullBarCode,T2.ColorID,T2.UnitID_,T2.ColorBar, T2.SizeID
			                                    ) T1 WHERE T.PTypeID_=T1.PTypeID_ AND T1.FullBarCode=T.FullBarCode AND T1.ColorID=T.ColorID AND T1.UnitID_=T.UnitID_ AND T1.ColorBar=T.ColorBar AND T1.SizeID=T.SizeID 
                                            )
                                            ORDER BY T.PTypeID_,T.FullBarCode,T.ColorID,T.UnitID_,T.ColorBar, T.SizeID ", 200000, index * 200000);
            }


            return sql;
        }
        #endregion


        //传入会员卡信息
        public override string InsertVipCard(string DbName, Model.InsertVip back)
        {
            #region 传入参数


            // Inserts a VIP card through FN_FZSetVipCard and returns the new card id from the
            // first cell of its result. When that result is empty, including when the call threw,
            // the id is looked up by card number and holder name. An empty id returns "卡号已存在！",
            // and any exception outside the procedure call returns "-1".
            Dictionary<string, object> fill = new Dictionary<string, object>();
            Dictionary<string, object> Pars = new Dictionary<string, object>();

            DataTable dt = new DataTable();
            //会员编号处理

            try
            {
                Pars = new Dictionary<string, object>();

                // CardId "0" is passed for a new card. The password goes through SysPassWord with
                // mode 1, and HolderPY is derived from the holder name by GetChineseSpell.Convert.
                // An empty begin date becomes today, an empty end date becomes a fixed far-future
                // date, and babysex repeats SexType.
                Pars["CardId"] = "0";
                Pars["HolderName"] = back.Person;
                Pars["HolderTel"] = back.Mobile;
                Pars["Birthday"] = back.Birthday;
                Pars["HolderID"] = back.IDCard;
                Pars["HandOutDate"] = string.IsNullOrEmpty(back.BeginDate) ? DateTime.Now.ToString("yyyy-MM-dd") : back.BeginDate;
                Pars["Email"] = back.Email;
                Pars["sex"] = back.SexType;
                Pars["HolderAdd"] = back.Address;
                Pars["Holderwork"] = back.Company;
                Pars["Comment"] = back.Comment;
                Pars["AllConsume"] = "0";
                Pars["AllIntegral"] = "0";
                Pars["LJXFJFJE"] = "0";
                Pars["isover"] = "0";
                Pars["PassWord"] = SysPassWord(back.PWD, 1);
                Pars["Custom1"] = "";
                Pars["Custom2"] = "";
                Pars["Custom3"] = "";
                Pars["Custom4"] = "";
                Pars["Custom5"] = "";
                Pars["BranchID"] = back.STypeID; //门店    
                Pars["CardNo"] = back.CardNO;//卡号
                Pars["Typeid"] = back.CardTypeID;//卡类型
                Pars["makeDate"] = DateTime.Now.ToString("yyyy-MM-dd");
                Pars["State"] = "1";//正常
                Pars["validDate"] = string.IsNullOrEmpty(back.EndDate) ? "2099-01-01" : back.EndDate;
                Pars["HolderPY"] = GetChineseSpell.Convert(back.Person);
                Pars["UndoIntegral"] = "0";
                Pars["BirthType"] = "0";
                Pars["etypeid"] = "";
                Pars["momname"] = "";
                Pars["expectbornday"] = "";
                Pars["babyname"] = "";
                Pars["babybirthday"] = "";
                Pars["babyBirthType"] = "2";
                Pars["babysex"] = back.SexType;
                Pars["paperdiaper"] = "";
                Pars["Milkpowder1"] = "";
                Pars["Milkpowder2"] = "";
                Pars["Milkpowder3"] = "";
                Pars["Milkpowder4"] = "";
                try
                {
                    // A failing procedure call is swallowed, leaving dt as an empty table, so
                    // control moves to the lookup path instead of returning an error.
                    dt = SQLDBManger.getDbHelper(DbName).sql_table_erp("FN_FZSetVipCard", dt, Pars).Copy();
                }
                catch
                {

                }

                string typeidstr = "";
                // The id is the trimmed first cell of the first row returned by the procedure.
                if (dt.Rows.Count > 0)
                {
                    typeidstr = dt.Rows[0][0].ToString().Trim();
                }
                else
                {
                    //应对写入异常
                    string sql = "  select CardID from VipCards where CardNo='" + Esc(back.CardNO) + "' and HolderName='" + Esc(back.Person) + "' ";
                    // Fallback lookup: the first card with this card number and holder name
                    // supplies the id, and with no match the id stays empty and the method reports
                    // the card as existing.
                    DataTable dtmiss = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
                    if (dtmiss.Rows.Count > 0)
                    {
                        typeidstr = dtmiss.Rows[0][0].ToString();
                        // A photo is stored only on this fallback path. The base64 is decoded,
                        // read back through a MemoryStream into the same bytes, and inserted into
                        // VIPGraph as @image. Invalid base64 throws and the outer catch returns
                        // "-1".
                        if (!string.IsNullOrEmpty(back.Graph))
                        {
                            //照片处理
                            byte[] imageZoom = Convert.FromBase64String(back.Graph);
                            var movedTime = new MemoryStream(imageZoom);
                            var movedTimeReader = new BinaryReader(movedTime);
                            imageZoom = movedTimeReader.ReadBytes(Convert.ToInt32(movedTime.Length));
                            string strImage = "  insert into VIPGraph(CardID,Graph) values('" + typeidstr + "',@image ) ";
                            int jg = SQLDBManger.getDbHelper(DbName).WriteImage(strImage, imageZoom);

                        }

                    }
                    else
                    {
                        typeidstr = "";
                    }

                }
                // A whitespace-only id counts as empty as well, so it also produces the
                // existing-card message.
                if (typeidstr.Trim() == "")
                {
                    return "卡号已存在！";
                }
                // The table is disposed only on the success path; every other exit returns before
                // this line.
                dt.Dispose();
                //无异常直接返回 id
                return typeidstr;
            }
            catch
            {
                //错误返回-1
                return "-1";
            }

            #endregion
        }
    }
}

    #endregion
