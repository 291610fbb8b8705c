/*
 * Updates one product row in the ptype table from a phone request, then rebuilds its barcode,
 * colour, size, price and image records; separately, it creates a membership card through a stored
 * procedure. UpdatePtypeFZ first rejects duplicate user codes and barcodes. It then applies
 * single-column updates and one full-row update, and looks the product up again by user code and
 * full name. The barcode, colour, size, price and image steps run only when that lookup finds
 * exactly one row, and most steps sit in their own empty catch, so a failing step is skipped and
 * later ones still run. InsertVipCard maps the request to the procedure's arguments, stores an
 * optional photo and turns the procedure's result into the returned card number or a message.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Model;
using System.IO;
using DBUtility.DBManager;
using Model.JsonClass;
using System;
namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Overrides two methods of FZPJ55; both talk to the database named by DbName through the
    /// helper that SQLDBManger returns for it.
    /// </summary>
    class FZPJ58 : FZPJ55
    {
        /// <summary>
        /// Builds a named parameter and passes an empty string instead of null, so every parameter
        /// the commands below name always carries a value.
        /// </summary>
        private static SqlParameter Param(string name, object value)
        {
            return new SqlParameter(name, value ?? "");
        }

        /// <summary>
        /// Doubles each single quote so the text can sit between quotes in a T-SQL literal, for
        /// example O'Neil becomes O''Neil; Convert.ToString turns null into an empty string. Only
        /// the string-built queries in this file use it.
        /// </summary>
        private static string SqlLiteral(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Returns SUC on success and FAI when the full update reports a negative count or an
        /// exception reaches the outer catch. It returns BarCodeRepeat when the barcode check
        /// before the ptypebar rebuild finds another product, or one of the two early duplicate
        /// messages. It rewrites Comment, ColorIdList, SizeIdList and BTypeID_ on UPback, so the
        /// caller's object is changed.
        /// </summary>
        public override string UpdatePtypeFZ(string DbName, UpdatePFZ UPback)
        {

            DbHelperSQL dbHelperSQL = SQLDBManger.getDbHelper(DbName);

            string temp = "";
            Dictionary<string, object> procedureArgs = new Dictionary<string, object>();

            DataTable tt = new DataTable();
            // Done before any write, so the value sent by the full update always carries the
            // prefix, even when the request comment was null or empty.
            UPback.Comment = "【果易修改】" + UPback.Comment;
            Dictionary<string, object> BarDic = new Dictionary<string, object>();

            try
            {
                // A product that is not deleted and already uses this UserCode blocks the whole
                // update; the product being edited is excluded by its TypeID.
                string str = " SELECT COUNT(*) num  FROM ptype WHERE UserCode='" + SqlLiteral(UPback.UserCode) + "' and TypeID!='" + SqlLiteral(UPback.PTypeID_) + "' AND  Deleted=0 ";
                DataTable dt = dbHelperSQL.Query(str).Tables[0];
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    return "商品编号重复!";
                }

                string issueDate = "";
                string stopDate = "";
                str = " SELECT * FROM ptype WHERE TypeID='" + SqlLiteral(UPback.PTypeID_) + "' ";
                dt = dbHelperSQL.Query(str).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    issueDate = dt.Rows[0]["IssueDate"].ToString();
                    stopDate = dt.Rows[0]["StopDate"].ToString();
                }

                // This query runs even for an empty barcode, but its count is only used when
                // Barcode is non-empty. Unlike the user-code check it does not skip deleted rows.
                // A null Barcode throws on ToString and ends in FAI.
                str = " SELECT COUNT(*) num FROM ptype WHERE BarCode='" + SqlLiteral(UPback.Barcode) + "' and TypeID!='" + SqlLiteral(UPback.PTypeID_) + "'  ";
                dt = dbHelperSQL.Query(str).Tables[0];
                if (UPback.Barcode.ToString() != "" && int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    return "商品条码重复!";
                }
                // Each non-empty field is written on its own first; an empty value leaves the
                // stored column as it was at this stage.
                if (UPback.UserCode.ToString() != "")
                {
                    str = " UPDATE ptype SET UserCode=@UserCode   WHERE TypeID=@TypeID ";
                    dbHelperSQL.ExecuteSql(str, new SqlParameter[] { Param("@UserCode", UPback.UserCode), Param("@TypeID", UPback.PTypeID_) });
                }
                if (UPback.FullName.ToString() != "")
                {
                    str = " UPDATE ptype SET FullName=@FullName   WHERE TypeID=@TypeID ";
                    dbHelperSQL.ExecuteSql(str, new SqlParameter[] { Param("@FullName", UPback.FullName), Param("@TypeID", UPback.PTypeID_) });
                }

                if (UPback.Barcode.ToString() != "")
                {
                    str = " UPDATE ptype SET BarCode=@BarCode   WHERE TypeID=@TypeID ";
                    dbHelperSQL.ExecuteSql(str, new SqlParameter[] { Param("@BarCode", UPback.Barcode), Param("@TypeID", UPback.PTypeID_) });
                }

                try
                {
                    // Asks XW_GetUpdateTag for a tag for the Ptype base type and stores the first
                    // cell of its result on the product. Any error, including an empty result
                    // table, is ignored.
                    procedureArgs = new Dictionary<string, object>();
                    procedureArgs["BaseType"] = "Ptype";
                    procedureArgs["UpdateTag"] = "";
                    DataTable lis = new DataTable();

                    lis = dbHelperSQL.sql_table_updatebtype("XW_GetUpdateTag", lis, procedureArgs).Copy();
                    str = "   UPDATE ptype SET UpdateTag=@UpdateTag WHERE TypeId=@TypeID;  ";
                    dbHelperSQL.ExecuteSql(str, new SqlParameter[] { Param("@UpdateTag", lis.Rows[0][0].ToString()), Param("@TypeID", UPback.PTypeID_) });
                }
                catch { }

                /*商品编码规则*/

                string FormatIdBar = "";
                // Chooses the barcode format: the PlanId of the BarCodePlan row whose PlanDetail
                // equals BarPlan, or 1 when no row matches or the id is empty. The value feeds
                // both the full update and GeneratePtypeBar.
                DataTable dtBarCodePlan = dbHelperSQL.Query("SELECT PlanId FROM BarCodePlan WHERE PlanDetail='" + SqlLiteral(UPback.BarPlan) + "'").Tables[0];
                if (dtBarCodePlan.Rows.Count > 0)
                {
                    if (dtBarCodePlan.Rows[0][0].ToString() != "")
                    {
                        FormatIdBar = dtBarCodePlan.Rows[0][0].ToString();
                    }
                    else
                    {
                        FormatIdBar = "1";
                    }
                }
                else
                {
                    FormatIdBar = "1";
                }

                string cmgbBar = "2";
                string cspzBar = "1";
                // A null ColorIdList or SizeIdList throws here, and the outer catch turns that
                // into FAI.
                if (UPback.ColorIdList.Length == 0)
                {
                    if (UPback.SizeIdList.Length == 0)  // 无颜色 无尺码
                    {
                        cspzBar = "1";  // 非颜色尺码
                        cmgbBar = "2";  // 尺码条码跟随商品条码
                    }
                    else  // 无颜色 有尺码
                    {
                        cspzBar = "1";// 非颜色尺码
                        cmgbBar = "2";   // 尺码条码跟随商品条码
                    }
                }
                else
                {
                    if (UPback.SizeIdList.Length == 0)  // 有颜色 无尺码
                    {
                        cspzBar = "1"; // 非颜色尺码
                        cmgbBar = "1"; //尺码条码不共享
                    }
                    else  // 有颜色 有尺码
                    {
                        cspzBar = "1";  // 非颜色尺码
                        cmgbBar = "2";  // 尺码条码跟随商品条码
                    }
                }
                string DetailstypeBar = "0";
                // An empty or blank list is replaced by 1, which the checks below treat as no
                // colour or no size. The full update, the ptypebar rebuild and the PtypeColor and
                // PtypeSize writes all see the replaced values.
                if (UPback.ColorIdList.ToString().Trim() == "")
                {
                    UPback.ColorIdList = "1";
                }
                if (UPback.SizeIdList.ToString().Trim() == "")
                {
                    UPback.SizeIdList = "1";
                }
                // DetailstypeBar becomes the cspz argument of GeneratePtypeBar. Colour 1 with size
                // 1 gives 3, colour 1 with other sizes gives 2, other colours with size 1 gives 1,
                // and both set keeps 0. For example, colours '' and sizes '3,4' become 1 and
                // '3,4', which gives 2.
                if (UPback.ColorIdList == "1")
                {
                    if (UPback.SizeIdList == "1")
                    {
                        DetailstypeBar = "3";
                    }
                    else
                    {
                        DetailstypeBar = "2";
                    }
                }
                else
                {
                    if (UPback.SizeIdList == "1")
                    {
                        DetailstypeBar = "1";
                    }
                }

                try
                {

                    // Reads the stored row so that an empty BTypeID_ falls back to btypeid1 and an
                    // empty Comment to the stored comment before the full update.
                    string sql_1 = "SELECT Standard,Area,btypeid1,Type,PCustom1,PCustom2,PCustom3,PCustom4,PCustom5,Comment,UseDays,mininumprice,breakwarn,DefCostPrice FROM dbo.Ptype WHERE TypeID='" + SqlLiteral(UPback.PTypeID_) + "'";
                    tt = SQLDBManger.getDbHelper(DbName).Query(sql_1).Tables[0];
                    string fc1 = "";
                    string fc2 = "";
                    string fc3 = "";
                    string fc4 = "";
                    string fc5 = "";
                    int UseDays = 0;
                    int WarnCount = 0;
                    int CostPrice = 0;
                    if (tt.Rows.Count > 0 && tt != null)
                    {
                        fc1 = tt.Rows[0]["PCustom1"].ToString();
                        fc2 = tt.Rows[0]["PCustom2"].ToString();
                        fc3 = tt.Rows[0]["PCustom3"].ToString();
                        fc4 = tt.Rows[0]["PCustom4"].ToString();
                        fc5 = tt.Rows[0]["PCustom5"].ToString();
                        // A DBNull or empty value reads as an empty string here and falls back to
                        // 0 instead of reaching Convert.ToInt32.
                        UseDays = string.IsNullOrEmpty(tt.Rows[0]["UseDays"].ToString()) ? 0 : Convert.ToInt32(tt.Rows[0]["UseDays"]);
                        WarnCount = string.IsNullOrEmpty(tt.Rows[0]["breakwarn"].ToString()) ? 0 : Convert.ToInt32(tt.Rows[0]["breakwarn"]);
                        CostPrice = string.IsNullOrEmpty(tt.Rows[0]["DefCostPrice"].ToString()) ? 0 : Convert.ToInt32(tt.Rows[0]["DefCostPrice"]);
                        if (string.IsNullOrEmpty(UPback.BTypeID_))
                            UPback.BTypeID_ = tt.Rows[0]["btypeid1"].ToString();
                        if (string.IsNullOrEmpty(UPback.Comment))
                            UPback.Comment = tt.Rows[0]["Comment"].ToString();
                    }
                    // This writes every column at once, including the normalised colour and size
                    // lists. Name and namepy both take NamePy. If this fails, the method answers
                    // FAI; the single-column updates above stay in effect.
                    string sql_up = "update ptype set Issuedate=@Issuedate,btypeid1=@BTypeID,FullName=@FullName, FORMATID=@FormatId, Name=@NamePy,UserCode=@UserCode,Standard=@Standard,Type=@Type,Area=@Area,Comment=@Comment, namepy=@NamePy, Barcode=@Barcode, sizegroupid=@Sizegroupid, ColorIdList=@ColorIdList, SizeIdList=@SizeIdList  where TypeID=@TypeID";
                    // A negative affected-row count returns FAI at once and skips every later
                    // step. An exception in this block is swallowed by the catch below, and the
                    // method carries on.
                    if (dbHelperSQL.ExecuteSql(sql_up, new SqlParameter[] {
                        Param("@Issuedate", Convert.ToString(UPback.Issuedate)),
                        Param("@BTypeID", Convert.ToString(UPback.BTypeID_)),
                        Param("@FullName", Convert.ToString(UPback.FullName)),
                        Param("@FormatId", FormatIdBar),
                        Param("@NamePy", Convert.ToString(UPback.NamePy)),
                        Param("@UserCode", Convert.ToString(UPback.UserCode)),
                        Param("@Standard", Convert.ToString(UPback.Standard)),
                        Param("@Type", Convert.ToString(UPback.Type)),
                        Param("@Area", Convert.ToString(UPback.Area)),
                        Param("@Comment", Convert.ToString(UPback.Comment)),
                        Param("@Barcode", Convert.ToString(UPback.Barcode)),
                        Param("@Sizegroupid", Convert.ToString(UPback.Sizegroupid)),
                        Param("@ColorIdList", Convert.ToString(UPback.ColorIdList)),
                        Param("@SizeIdList", Convert.ToString(UPback.SizeIdList)),
                        Param("@TypeID", Convert.ToString(UPback.PTypeID_)) }) < 0)
                    {
                        return "FAI";
                    }

                }
                catch { }
                // Finds the product again by the new UserCode and FullName; its TypeID is the id
                // written into ptypebar, PtypeColor, PtypeSize and PTypeGraph. When no row or
                // several rows match, every remaining step is skipped and the method returns SUC.
                string sql = "select typeid from ptype where usercode='" + SqlLiteral(UPback.UserCode) + "' and fullname='" + SqlLiteral(UPback.FullName) + "' ";
                DataTable tab = dbHelperSQL.Query(sql).Tables[0];
                if (tab.Rows.Count == 1)
                {
                    // Unlike the earlier barcode check, this one filters out empty barcodes in
                    // SQL, so an empty Barcode never gives BarCodeRepeat.
                    string checkBarcode = " SELECT COUNT(*) num FROM ptype WHERE BarCode='" + SqlLiteral(UPback.Barcode) + "' and BarCode<>'' and TypeID!='" + SqlLiteral(UPback.PTypeID_) + "'  ";
                    DataTable dr = dbHelperSQL.Query(checkBarcode).Tables[0];
                    // If another product already carries this barcode, the ptypebar
                    // rows are not rebuilt.
                    if (int.Parse(dr.Rows[0][0].ToString()) > 0)
                    {
                        temp = "BarCodeRepeat";
                    }
                    else
                    {
                        try
                        {
                            // The product's ptypebar rows are deleted first and then regenerated
                            // by GeneratePtypeBar from the format, detail type, barcode and
                            // normalised lists, with the attribute and other arguments passed as 0
                            // or empty. If the procedure throws, the delete has already run and is
                            // not undone.
                            string DelBar = " DELETE ptypebar  WHERE Ptypeid = @TypeID";
                            dbHelperSQL.ExecuteSql(DelBar, new SqlParameter[] { Param("@TypeID", Convert.ToString(UPback.PTypeID_)) });
                            BarDic = new Dictionary<string, object>();
                            BarDic["Formatid"] = FormatIdBar;
                            BarDic["PtypeID"] = tab.Rows[0][0].ToString();
                            BarDic["cspz"] = DetailstypeBar;
                            BarDic["Barcode"] = UPback.Barcode;
                            BarDic["ColorIdList"] = UPback.ColorIdList.ToString() == "" ? "1" : UPback.ColorIdList.ToString();  //颜色
                            BarDic["SizeIdList"] = UPback.SizeIdList == "" ? "1" : UPback.SizeIdList.ToString();  //尺码
                            BarDic["AttributeId1"] = "0";
                            BarDic["AttributeId2"] = "0";
                            BarDic["AttributeId3"] = "0";
                            BarDic["AttributeId4"] = "0";
                            BarDic["AttributeId5"] = "0";
                            BarDic["AttributeId6"] = "0";
                            BarDic["AttributeId7"] = "0";
                            BarDic["AttributeId8"] = "0";
                            BarDic["Btypeid"] = "";
                            BarDic["mode"] = "";
                            BarDic["Standard"] = "";
                            BarDic["type"] = "";
                            //插入ptypebar
                            dbHelperSQL.sql_table_runfz("GeneratePtypeBar", BarDic);
                        }
                        catch { }
                    }

                    //保存更新颜色
                    try
                    {
                        // For each colour id in the list, the PtypeColor row is removed under the
                        // request TypeID and inserted under the looked-up TypeID, so a repeated id
                        // leaves one row when both ids are the same. A list without a comma counts
                        // as one id. Rows for ids not in the list are kept. An error stops the
                        // remaining ids and is ignored.
                        if (UPback.ColorIdList.Trim().Length > 0)
                        {
                            if (UPback.ColorIdList.Contains(","))
                            {
                                var temparrys = UPback.ColorIdList.Split(',');
                                for (int i = 0; i < temparrys.Length; i++)
                                {
                                    dbHelperSQL.ExecuteSql("delete from PtypeColor where PtypeId=@TypeID and ColorId=@ColorId ;" +
                                       "INSERT INTO dbo.PtypeColor ( PtypeId, ColorId ) VALUES  ( @NewTypeID,@ColorId ) ",
                                       new SqlParameter[] { Param("@TypeID", UPback.PTypeID_), Param("@ColorId", temparrys[i].ToString()), Param("@NewTypeID", tab.Rows[0][0].ToString()) });
                                }

                            }
                            else
                                dbHelperSQL.ExecuteSql(" delete from PtypeColor where PtypeId=@TypeID and ColorId=@ColorId ;" +
                                    "INSERT INTO dbo.PtypeColor ( PtypeId, ColorId ) VALUES  ( @NewTypeID,@ColorId ) ",
                                    new SqlParameter[] { Param("@TypeID", UPback.PTypeID_), Param("@ColorId", UPback.ColorIdList), Param("@NewTypeID", tab.Rows[0][0].ToString()) });
                        }
                    }
                    catch (Exception)
                    {


                    }


                    //保存更新尺码
                    try
                    {
                        // Repeats the per-id delete and insert for PtypeSize; sizes '3,4' give two
                        // statements, one for 3 and one for 4.
                        if (UPback.SizeIdList.Trim().Length > 0)
                        {
                            if (UPback.SizeIdList.Contains(","))
                            {
                                var sizeIdLists = UPback.SizeIdList.Split(',');
                                for (int i = 0; i < sizeIdLists.Length; i++)
                                {
                                    dbHelperSQL.ExecuteSql(" delete from PtypeSize where PtypeId=@TypeID and SizeId=@SizeId ;" +
                                       "INSERT INTO dbo.PtypeSize ( PtypeId, SizeId ) VALUES  ( @NewTypeID,@SizeId ) ",
                                       new SqlParameter[] { Param("@TypeID", UPback.PTypeID_), Param("@SizeId", sizeIdLists[i].ToString()), Param("@NewTypeID", tab.Rows[0][0].ToString()) });
                                }

                            }
                            else
                                dbHelperSQL.ExecuteSql("delete from PtypeSize where PtypeId=@TypeID and SizeId=@SizeId ; INSERT INTO dbo.PtypeSize ( PtypeId, SizeId ) VALUES  ( @NewTypeID,@SizeId ) ",
                                    new SqlParameter[] { Param("@TypeID", UPback.PTypeID_), Param("@SizeId", UPback.SizeIdList), Param("@NewTypeID", tab.Rows[0][0].ToString()) });
                        }
                    }
                    catch (Exception)
                    {


                    }
                    //把颜色尺码整合到P
                    try
                    {
                        // Rebuilds ColorIdList and SizeIdList on Ptype from the PtypeColor and
                        // PtypeSize rows, so the stored lists also include ids kept from earlier
                        // saves. Each id is cast to FLOAT and then to text, the ids are joined
                        // with commas, and the trailing comma is cut. Ids 2 and 5 give '2,5,' and
                        // then '2,5'; no rows give an empty list.
                        dbHelperSQL.ExecuteSql(@" DECLARE @StrColorID VARCHAR(3000);
                                                                    DECLARE @LinkStr VARCHAR(100);
                                                                    SET @StrColorID = '';
                                                                    SET @LinkStr=',';
                                                                    SELECT @StrColorID = @StrColorID+Cast(Cast(ColorId as FLOAT) as varchar(20))+@LinkStr  FROM PtypeColor WHERE PtypeId=@TypeID
                                                                    UPDATE Ptype SET ColorIdList=CASE WHEN Len(@StrColorID)>0 THEN SUBSTRING(@StrColorID,1,Len(@StrColorID)-1)  ELSE '' END 
                                                                    WHERE TypeID=@TypeID", new SqlParameter[] { Param("@TypeID", UPback.PTypeID_) });
                        dbHelperSQL.ExecuteSql(@" DECLARE @StrSizeID VARCHAR(3000);
                                                                    DECLARE @LinkStr VARCHAR(100);
                                                                    SET @StrSizeID = '';
                                                                    SET @LinkStr=',';
                                                                    SELECT @StrSizeID = @StrSizeID+Cast(Cast(SizeID as FLOAT) as varchar(20))+@LinkStr  FROM PtypeSize WHERE PtypeId=@TypeID
                                                                    UPDATE Ptype SET SizeIdList=CASE WHEN Len(@StrSizeID)>0 THEN SUBSTRING(@StrSizeID,1,Len(@StrSizeID)-1)  ELSE '' END 
                                                                    WHERE TypeID=@TypeID ", new SqlParameter[] { Param("@TypeID", UPback.PTypeID_) });
                    }
                    catch (Exception)
                    { }
                    try
                    {
                        // Only when both request lists hold a single id (no comma) are all
                        // ptypebar rows of the product overwritten with the request barcode and
                        // those ids. After normalisation, those ids may be 1.
                        if (!UPback.ColorIdList.Contains(",") && !UPback.SizeIdList.Contains(","))
                            dbHelperSQL.ExecuteSql(" update  ptypebar set FullBarCode=@Barcode,ColorID=@ColorId,SizeID=@SizeId where PtypeID=@NewTypeID",
                                new SqlParameter[] { Param("@Barcode", UPback.Barcode), Param("@ColorId", UPback.ColorIdList), Param("@SizeId", UPback.SizeIdList), Param("@NewTypeID", tab.Rows[0][0].ToString()) });
                    }
                    catch { }


                    /****************价格更新***********************/
                    try
                    {
                        // A blank price counts as 0 for the Ptype column and deletes the matching
                        // ptypeprice row; a non-blank price is written through fzWriteBasePrice.
                        // Type 88881 also sets MininumPrice and is stored under ZDSJ. RetailPrice
                        // also sets the RetailPrice column and is stored under LSSJ1. Any other
                        // type passes through as given. A null PriceList or a failing item ends
                        // the loop, and the error is ignored.
                        foreach (var v in UPback.PriceList)
                        {
                            string beiyong = string.IsNullOrWhiteSpace(v.PriceValue) ? "0" : v.PriceValue;
                            string _PriceType = v.PriceType;
                            if (v.PriceType == "88881")
                            {
                                string zdsjsql = "UPDATE Ptype SET MininumPrice=@Price WHERE TypeID=@TypeID";
                                dbHelperSQL.ExecuteSql(zdsjsql, new SqlParameter[] { Param("@Price", beiyong), Param("@TypeID", UPback.PTypeID_) });
                                _PriceType = "ZDSJ";

                            }
                            if (v.PriceType == "RetailPrice")
                            {
                                string lssjsql = "UPDATE Ptype SET RetailPrice=@Price WHERE TypeID=@TypeID";
                                dbHelperSQL.ExecuteSql(lssjsql, new SqlParameter[] { Param("@Price", beiyong), Param("@TypeID", UPback.PTypeID_) });
                                _PriceType = "LSSJ1";

                            }
                            if (string.IsNullOrWhiteSpace(v.PriceValue))
                            {
                                string delPtypeprice = "DELETE  ptypeprice WHERE ptypeid = @TypeID AND PriceTypeid=@PriceType";
                                dbHelperSQL.ExecuteSql(delPtypeprice, new SqlParameter[] { Param("@TypeID", UPback.PTypeID_), Param("@PriceType", _PriceType) });
                            }
                            else
                            {
                                procedureArgs = new Dictionary<string, object>()
                                {
                                    {"priceTypeid", _PriceType},{"Ptypeid", UPback.PTypeID_},{"price", v.PriceValue}
                                };
                                dbHelperSQL.sql_table_runfzz("fzWriteBasePrice", procedureArgs);
                            }
                        }
                    }
                    catch { }



                    // A null Img passes this check and then makes FromBase64String throw; that
                    // error, like any other in the image steps, is ignored.
                    if (UPback.Img != "")
                    {
                        try
                        {
                            // The new image is saved through ImageClass first. The old URL for
                            // slot 1 is read before its row is replaced, so that file can be
                            // removed afterwards.
                            byte[] imageByte = Convert.FromBase64String(UPback.Img);
                            string imgUrl = ImageClass.SavePtypeImage(imageByte, DbName);
                            //查找原来图片
                            string selectImgPath = "select ImageUrl FROM  Belrator_PtypeImage where PtypeID_='" + SqlLiteral(UPback.PTypeID_) + "' and NubCount='1'";
                            DataTable DtImg = dbHelperSQL.Query(selectImgPath).Tables[0]; //原来存在的图片
                            string sql_image = " delete from Belrator_PtypeImage where NubCount='1' and PtypeID_=@TypeID;  insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values (@TypeID,'1',@ImageUrl,CONVERT(VARCHAR(50),GETDATE(),121))";
                            bool fg = dbHelperSQL.ExecuteSql(sql_image, new SqlParameter[] { Param("@TypeID", Convert.ToString(UPback.PTypeID_)), Param("@ImageUrl", Convert.ToString(imgUrl)) }) > 0;
                            // The old file is deleted only when the delete-and-insert reports at
                            // least one affected row and an old row was found.
                            if (fg)
                            {
                                if (DtImg.Rows.Count > 0 && DtImg != null)
                                {
                                    ImageClass.DeletedPtypeImage(DtImg.Rows[0]["ImageUrl"].ToString());
                                }
                            }


                            // PTypeGraph stores the decoded bytes themselves, not the saved URL,
                            // under the looked-up TypeID.
                            SqlParameter[] p = { new SqlParameter("@image", imageByte), Param("@NewTypeID", tab.Rows[0][0].ToString()) };

                            // The insert makes sure a row exists for the update that follows. It
                            // adds a row only when none exists for that id, and the update sets
                            // Graph on it.
                            str = "if not exists (select 1 from PTypeGraph where PTypeID=@NewTypeID) insert into PTypeGraph (PTypeID)  values (@NewTypeID) ";
                            dbHelperSQL.ExecuteSql(str, new SqlParameter[] { Param("@NewTypeID", tab.Rows[0][0].ToString()) });

                            str = " update    PTypeGraph  set PTypeID=@NewTypeID,Graph=@image  where PTypeID =@NewTypeID";

                            bool bol = dbHelperSQL.ExecuteSql(str.ToString(), p) > 0;

                        }
                        catch { }
                    }
                }

            }
            catch { temp = "FAI"; }
            // An empty temp means no step set a result, which includes the case where the lookup
            // did not find exactly one product.
            temp = temp == "" ? "SUC" : temp;


            return temp;


        }


        /// <summary>
        /// Returns the card number from the first cell of the procedure's result, the
        /// duplicate-card message when that number is -9, or -1 when the result is empty or not
        /// numeric or when anything else throws. Other values such as 0 are returned as they are.
        /// </summary>
        public override string InsertVipCard(string DbName, InsertVip back)
        {
            try
            {
                Dictionary<string, object> procedureArgs = new Dictionary<string, object>();
                DataTable data = new DataTable();
                // CardId 0 and the zeroed totals and flags are passed for the new card. An empty
                // begin date defaults to today and an empty end date to 2099-01-01. The password
                // goes through FZSIIV30.SysPassWord with 1, and HolderPY comes from
                // GetChineseSpell.Convert on the holder's name.
                procedureArgs["CardId"] = "0";
                procedureArgs["HolderName"] = back.Person;
                procedureArgs["HolderTel"] = back.Mobile;
                procedureArgs["Birthday"] = back.Birthday;
                procedureArgs["HolderID"] = back.IDCard;
                procedureArgs["HandOutDate"] = string.IsNullOrEmpty(back.BeginDate) ? DateTime.Now.ToString("yyyy-MM-dd") : back.BeginDate;
                procedureArgs["Email"] = back.Email;
                procedureArgs["sex"] = back.SexType;
                procedureArgs["HolderAdd"] = back.Address;
                procedureArgs["Holderwork"] = back.Company;
                procedureArgs["Comment"] = back.Comment;
                procedureArgs["AllConsume"] = "0";
                procedureArgs["AllIntegral"] = "0";
                procedureArgs["LJXFJFJE"] = "0";
                procedureArgs["isover"] = "0";
                procedureArgs["PassWord"] = FZSIIV30.SysPassWord(back.PWD, 1);
                procedureArgs["Custom1"] = "";
                procedureArgs["Custom2"] = "";
                procedureArgs["Custom3"] = "";
                procedureArgs["Custom4"] = "";
                procedureArgs["Custom5"] = "";
                procedureArgs["BranchID"] = back.STypeID;
                procedureArgs["CardNo"] = back.CardNO;
                procedureArgs["Typeid"] = back.CardTypeID;
                procedureArgs["makeDate"] = DateTime.Now.ToString("yyyy-MM-dd");
                procedureArgs["State"] = "1";
                procedureArgs["validDate"] = string.IsNullOrEmpty(back.EndDate) ? "2099-01-01" : back.EndDate;
                procedureArgs["HolderPY"] = GetChineseSpell.Convert(back.Person);
                procedureArgs["UndoIntegral"] = "0";
                procedureArgs["BirthType"] = "0";
                procedureArgs["etypeid"] = "";
                procedureArgs["momname"] = "";
                procedureArgs["expectbornday"] = "";
                procedureArgs["babyname"] = "";
                procedureArgs["babybirthday"] = "";
                procedureArgs["babyBirthType"] = "2";
                procedureArgs["babysex"] = back.SexType;
                procedureArgs["paperdiaper"] = "";
                procedureArgs["Milkpowder1"] = "";
                procedureArgs["Milkpowder2"] = "";
                procedureArgs["Milkpowder3"] = "";
                procedureArgs["Milkpowder4"] = "";
                procedureArgs["RecommendVipID"] = 0;
                procedureArgs["operatorid"] = "";
                procedureArgs["opbranchid "] = "";
                procedureArgs["opsiteid"] = 0;
                procedureArgs["AllowdibsMoney"] = 0;
                procedureArgs["jfold"] = 0;
                procedureArgs["jfnew"] = 0;
                procedureArgs["AllowOwed"] = 0;
                try
                {
                    // A failing procedure call is ignored and leaves data empty; CardNO then stays
                    // empty, int.Parse below throws, and the method returns -1.
                    data = SQLDBManger.getDbHelper(DbName).sql_table_erp("FN_FZSetVipCard", data, procedureArgs).Copy();
                }
                catch { }
                string CardNO = "";
                if (data.Rows.Count > 0)
                {
                    CardNO = data.Rows[0][0].ToString().Trim();
                    if (int.Parse(CardNO) > 0)
                    {

                        byte[] photo;
                        // A photo is stored only for a positive card number and a non-empty Graph.
                        // The stream and reader give back the same bytes that were decoded.
                        if (!string.IsNullOrEmpty(back.Graph))
                        {
                            photo = Convert.FromBase64String(back.Graph);
                            System.IO.MemoryStream ms = new System.IO.MemoryStream(photo);
                            BinaryReader br = new BinaryReader(ms);
                            photo = br.ReadBytes(Convert.ToInt32(ms.Length));

                            // CardNO goes into the SQL text directly; by this point it has parsed
                            // as a positive integer.
                            string picsql = "  insert into VIPGraph(CardID,Graph) values('" + CardNO + "',@image ) ";

                            int pic = DBManager.SQLDBManger.getDbHelper(DbName).WriteImage(picsql, photo);
                        }

                          
                    }

                }
                if (int.Parse(CardNO) == -9)
                {
                    return "卡号已存在！";
                }
                data.Dispose();
                return CardNO;
            }
            catch
            {
                return "-1";
            }




        }
    }
}
