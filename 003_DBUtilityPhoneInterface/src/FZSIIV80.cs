/*
 * Reads and writes one SQL Server accounting schema for a phone client. Each method gets a helper
 * from SQLDBManger.getDbHelper for the named database, then either builds SQL text or fills a
 * parameter dictionary for a stored procedure, and returns a DataTable or a status string.
 * Creating or updating a product writes the Ptype row first, then barcodes, colour and size links,
 * prices and an image, in that order, because each later step needs the type id. The change-list
 * methods return rows whose updatetag is above a numeric marker, and one method copies base data
 * into an SQLite file. Report methods add user-rights joins chosen from flags refreshed by a
 * GetUserPower call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Model.JsonClass;
using DBUtility.DBManager;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Model;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Subclass of FZSIIV30 that overrides product maintenance, report, sync-list, bill-view and
    /// member-card operations. It keeps no fields of its own; KNum, ANum, SNum and similar flags it
    /// reads are inherited members that GetUserPower can refresh.
    /// </summary>
    class FZSIIV80 : FZSIIV30
    {
        /// <summary>
        /// Creates a product and returns its new type id, or an error text. It rejects a duplicate
        /// user code or barcode, resolves the barcode plan and colour/size mode, and inserts
        /// through FzInsertP. It then finds the new type id by user code and full name, and only
        /// after that generates barcodes, links colours and sizes, replaces prices and stores the
        /// image. Errors in the duplicate checks, barcode generation, link inserts and image step
        /// are swallowed, so a product can exist with some of those parts missing.
        /// </summary>
        public override string InsertPtype(string DbName, InsertP UPback)
        {
            // cnn is used only by the price loop; every other step calls getDbHelper again with
            // the same DbName.
            DbHelperSQL cnn = SQLDBManger.getDbHelper(DbName);
            Dictionary<string, object> pra = new Dictionary<string, object>();
            DataTable dt = new DataTable();
            Dictionary<string, object> par = new Dictionary<string, object>();
            // The marker prefix is added before any check, so it is already on UPback.Comment when
            // an error text is returned early. Every stored comment created here starts with it.
            UPback.Comment = "【果易新增】" + UPback.Comment;
            // Both duplicate checks sit in a try with an empty catch. If a query fails, or
            // UserCode or Barcode is null so ToString throws, the checks are skipped and the
            // insert still goes ahead.
            try
            {
                // Only a non-empty user code is checked. Products created with an empty code never
                // collide here.
                if (UPback.UserCode.ToString() != "")
                {
                    string sql1 = "  SELECT COUNT(*) num FROM dbo.Ptype WHERE UserCode=@UserCode  ";
                    DataTable dt1 = SQLDBManger.getDbHelper(DbName).Query(sql1, TextParameter("@UserCode", UPback.UserCode)).Tables[0];
                    // COUNT(*) always yields exactly one row, so Rows[0][0] exists. Any count
                    // above zero returns the duplicate-code message before anything is written.
                    if (int.Parse(dt1.Rows[0][0].ToString()) > 0)
                    {
                        return "商品编号重复!";
                    }
                }
                // A barcode clash returns the fixed token BarCodeRepeat rather than a message
                // text, so callers must compare against that exact string.
                if (UPback.Barcode.ToString() != "")
                {
                    string sql1 = " SELECT COUNT(*) num FROM ptype WHERE BarCode=@Barcode   ";

                    DataTable dt1 = SQLDBManger.getDbHelper(DbName).Query(sql1, TextParameter("@Barcode", UPback.Barcode)).Tables[0];
                    if (int.Parse(dt1.Rows[0][0].ToString()) > 0) { return "BarCodeRepeat"; }
                }
            }
            catch { }
            string strbarpaln = "";
            string strplanid = "";
            // BarPlan codes map to PlanDetail texts: '1' to the product-only layout, '2' to
            // product+colour+size, '3' to product+size+colour. Any other code leaves strplanid
            // empty, so the lookup below searches for an empty PlanDetail.
            if (UPback.BarPlan == "1")
            {
                strplanid = "商品";
            }
            else if (UPback.BarPlan == "2")
            {
                strplanid = "商品+颜色+尺码";
            }
            else if (UPback.BarPlan == "3")
            {
                strplanid = "商品+尺码+颜色";
            }
            // The plan id is looked up by its detail text. A missing row or an empty PlanId falls
            // back to plan '1', so even an unknown BarPlan still produces a Formatid.
            DataTable dt11 = SQLDBManger.getDbHelper(DbName).Query("SELECT PlanId FROM BarCodePlan WHERE PlanDetail='" + strplanid + "'").Tables[0];
            if (dt11.Rows.Count > 0)
            {
                if (dt11.Rows[0][0].ToString() != "")
                {
                    strbarpaln = dt11.Rows[0][0].ToString();
                }
                else
                {
                    strbarpaln = "1";
                }
            }
            else
            {
                strbarpaln = "1";
            }
            string strsize = "0";
            // Blank colour or size lists become '1' before the mode is chosen. This lets the later
            // comparisons against '1' catch blank input too, and '1' is also the value stored on
            // the row and linked in PtypeColor or PtypeSize.
            if (UPback.ColorIdList.ToString().Trim() == "")
            {
                UPback.ColorIdList = "1";
            }
            if (UPback.SizeIdList.ToString().Trim() == "")
            {
                UPback.SizeIdList = "1";

            }
            // cspz records which lists were given. Both '1' gives '3'; colours '1' with real sizes
            // gives '2'; real colours with sizes '1' gives '1'; both real keeps '0'. Example:
            // ColorIdList '4,7' and SizeIdList '' becomes '4,7' and '1', takes the outer else and
            // the inner if, and gives '1'.
            if (UPback.ColorIdList == "1")
            {

                if (UPback.SizeIdList == "1")
                {
                    strsize = "3";
                }
                else
                {
                    strsize = "2";
                }
            }
            else
            {

                if (UPback.SizeIdList == "1")
                {
                    strsize = "1";
                }
            }
            // Parameters for FzInsertP. Prices are inserted as zero and written later by the price
            // loop. Name and namepy both receive NamePy, and colorgroupid is fixed at '1'.
            // StopDate is 90 days after Issuedate, or a fixed far-future date when Issuedate is
            // empty; an Issuedate that Convert.ToDateTime cannot parse throws out of the method
            // before the insert runs. Issuedate itself defaults to today in yyyy-MM-dd form.
            pra = new Dictionary<string, object>
            {
                    {"Parid", UPback.Parid},
                    {"dbname","PTYPE"},
                    {"FullName", UPback.FullName },
                    {"Name", UPback.NamePy },
                    {"UserCode", UPback.UserCode },
                    {"Standard", UPback.Standard },
                    {"Type", UPback.Type },
                    {"Area",UPback.Area },
                    {"Unit1", UPback.Unit1 },
                    {"Unit2", UPback.Unit2},
                    {"UnitRate1", "1"},

                    {"UnitRate2", UPback.UnitRate3},
                    {"preprice1", 0},
                    {"preprice2", 0},
                    {"preprice3", 0},
                    {"preprice4", 0},

                    {"retailprice", 0},
                    {"minprice", 0},
                    {"LifeMonth", "1" },
                    {"LifeDay", "1"},
                    {"CostMode", "0"},

                    {"Comment", UPback.Comment},
                    {"namepy", UPback.NamePy},
                    {"Barcode", UPback.Barcode},
                    {"sizegroupid", UPback.Sizegroupid},
                    {"colorgroupid", "1"},

                    {"breakwarn", "0"},
                    {"Formatid",strbarpaln},
                    {"cspz", strsize},
                    {"backRec", "" },
                    {"material", "" },
                    {"season", "" },

                    {"category", "" },
                    {"year","" },
                    {"trade","" },
                    {"stop", "" },

                    {"discount", "1"},
                    {"discount1", "1"},
                    {"discount2", "1"},
                    {"discount3", "1"},
                    {"newtypeid","" },
                    {"StopDate", string.IsNullOrEmpty(UPback.Issuedate)?"2050-12-31":Convert.ToDateTime(UPback.Issuedate).AddDays(90).ToString("yyyy-MM-dd") },

                    {"ColorIdList",UPback.ColorIdList},
                    {"SizeIdList",UPback.SizeIdList},
                    {"iPa1","0"},
                    {"iPa2","0"},
                    {"iPa3","0"},
                    {"iPa4","0"},
                    {"Issuedate",string.IsNullOrEmpty(UPback.Issuedate)? DateTime.Now.ToString("yyyy-MM-dd"):UPback.Issuedate},
                    {"btypeid",UPback.BTypeID_},
                    {"changerule","3" },
                    {"Custom1","" },
                    {"Custom2" ,""},
                    {"Custom3","" },
                    {"Custom4" ,""},
                    {"Custom5" ,""},
                    {"singleunit","0"},
                    {"BuyUnit","1"},

                    {"SaleUnit","1"},
                    {"PhUnit","1"},
                    {"GoodsUnit","1"},
                    {"AttributeId1","" },
                    {"AttributeId2","" },
                    {"AttributeId3","" },
                    {"AttributeId4","" },
                    {"AttributeId5","" },
                    {"AttributeId6","" },
                    {"AttributeId7","" },
                    {"AttributeId8","" },
                    { "UseDays","0" },
                    { "downWarn","0" }
            };

            // The type id used by every later step is not taken from this call's result. It is
            // found by the next query on user code and full name.
            dt = SQLDBManger.getDbHelper(DbName).sql_table_fzban("FzInsertP", dt, pra).Copy();

            string sizeplan = "";
            // The follow-up steps need exactly one match. If two products share the same user code
            // and full name, which can happen when UserCode is empty, control goes to the else
            // branch. That branch returns the first id and skips barcodes, links, prices and the
            // image.
            string sql = "select typeid from ptype where usercode=@UserCode and fullname=@FullName ";
            DataTable dt22 = SQLDBManger.getDbHelper(DbName).Query(sql, TextParameter("@UserCode", UPback.UserCode), TextParameter("@FullName", UPback.FullName)).Tables[0];
            if (dt22.Rows.Count == 1)
            {
                string sql0 = " SELECT COUNT(*) num FROM ptype WHERE BarCode='" + dt22.Rows[0][0].ToString() + "' and TypeID!='" + dt22.Rows[0][0].ToString() + "'  ";

                DataTable dt0 = SQLDBManger.getDbHelper(DbName).Query(sql0).Tables[0];
                // A positive count skips barcode generation only. Links, prices and the image
                // still run below.
                if (int.Parse(dt0.Rows[0][0].ToString()) > 0)
                {
                    sizeplan = "商品新增成功，但是条码重复!";
                }
                else
                {
                    try
                    {
                        // The Formatid and cspz values written to the product row are passed
                        // again, so GeneratePtypeBar works from the same plan and colour/size
                        // mode. The lists are already defaulted to '1', and the eight attribute
                        // slots are sent as '0'.
                        pra = new Dictionary<string, object>
                        {
                                {"Formatid",strbarpaln},
                                {"PtypeID",dt22.Rows[0][0].ToString()},
                                {"cspz", strsize},

                                {"Barcode", UPback.Barcode},
                                {"ColorIdList",UPback.ColorIdList.ToString() == "" ? "1" : UPback.ColorIdList.ToString()},
                                {"SizeIdList", UPback.SizeIdList == "" ? "1" : UPback.SizeIdList.ToString()},
                                {"AttributeId1","0" },
                                {"AttributeId2","0" },
                                {"AttributeId3","0" },
                                {"AttributeId4","0" },
                                {"AttributeId5","0" },
                                {"AttributeId6","0" },
                                {"AttributeId7","0" },
                                {"AttributeId8","0" },
                                {"Btypeid","" },
                                {"mode","" },
                                {"Standard","" },
                                {"type","" }
                        };
                        // Failures in barcode generation are swallowed, and the product stays
                        // created without generated barcodes.
                        SQLDBManger.getDbHelper(DbName).sql_table_run80U("GeneratePtypeBar", pra);
                    }
                    catch
                    {
                    }

                }
                try
                {
                    // btypeid1 is set separately from the insert, which passed the same value as
                    // btypeid. It shares a try with the colour links, so a failure here also skips
                    // them.
                    string s = "update ptype set btypeid1=@BTypeID_ where TypeID='" + dt22.Rows[0][0].ToString() + "'";
                    SQLDBManger.getDbHelper(DbName).ExecuteSql(s, TextParameter("@BTypeID_", UPback.BTypeID_));
                    // Each comma-separated colour id becomes one PtypeColor row, and a single id
                    // is inserted as is. Example: '3,12' inserts two rows, and a defaulted '1'
                    // inserts a row for colour 1.
                    if (UPback.ColorIdList.Trim().Length > 0)
                    {
                        if (UPback.ColorIdList.Contains(","))
                        {
                            // The split pieces are passed with new SqlParameter, which infers the
                            // database type from the string value, while the single-id path uses
                            // TextParameter.
                            string[] colorid = UPback.ColorIdList.Split(',');
                            for (int i = 0; i < colorid.Length; i++)
                            {
                                SQLDBManger.getDbHelper(DbName).ExecuteSql(" INSERT INTO dbo.PtypeColor ( PtypeId, ColorId ) VALUES  ( '" + dt22.Rows[0][0].ToString() + "',@ColorId ) ", new SqlParameter("@ColorId", colorid[i]));
                            }
                        }
                        else
                        {
                            SQLDBManger.getDbHelper(DbName).ExecuteSql(" INSERT INTO dbo.PtypeColor ( PtypeId, ColorId ) VALUES  ( '" + dt22.Rows[0][0].ToString() + "',@ColorId ) ", TextParameter("@ColorId", UPback.ColorIdList));
                        }
                    }
                }
                catch { }
                try
                {
                    // Sizes follow the colour pattern in their own try, so a colour failure does
                    // not stop size links. The array is named colorid here but holds size ids.
                    if (UPback.SizeIdList.Trim().Length > 0)
                    {
                        if (UPback.SizeIdList.Contains(","))
                        {
                            string[] colorid = UPback.SizeIdList.Split(',');
                            for (int i = 0; i < colorid.Length; i++)
                            {
                                SQLDBManger.getDbHelper(DbName).ExecuteSql(" INSERT INTO dbo.PtypeSize ( PtypeId, SizeId ) VALUES  ( '" + dt22.Rows[0][0].ToString() + "',@SizeId) ", new SqlParameter("@SizeId", colorid[i]));
                            }
                        }
                        else
                        {
                            SQLDBManger.getDbHelper(DbName).ExecuteSql(" INSERT INTO dbo.PtypeSize ( PtypeId, SizeId ) VALUES  ( '" + dt22.Rows[0][0].ToString() + "',@SizeId ) ", TextParameter("@SizeId", UPback.SizeIdList));
                        }

                    }
                }
                catch { }
                // DeletePtypePrice clears the product's prices before the loop, so PriceList alone
                // defines the stored prices afterwards.
                pra = new Dictionary<string, object> { { "ptypeid", dt22.Rows[0][0].ToString() } };
                bool fal = SQLDBManger.getDbHelper(DbName).sql_table_runfz("DeletePtypePrice", pra);
                // Each price goes through fzWriteBasePrice. Two client price types also update a
                // Ptype column and are renamed to server ids: '88881' writes MininumPrice and is
                // sent as ZDSJ, and 'RetailPrice' writes RetailPrice and is sent as LSSJ1. Other
                // types pass through unchanged. This is the reverse of the mapping the SQLite fill
                // uses when it builds the price type table.
                foreach (var item in UPback.PriceList)
                {
                    string pricevalue = item.PriceValue;
                    string pricetype = item.PriceType;
                    if (item.PriceType == "88881")
                    {
                        string writepricesql = "UPDATE Ptype SET MininumPrice=@PriceValue WHERE TypeID='" + dt22.Rows[0][0].ToString() + "'";
                        cnn.ExecuteSql(writepricesql, TextParameter("@PriceValue", pricevalue));
                        pricetype = "ZDSJ";
                    }
                    if (item.PriceType == "RetailPrice")
                    {
                        string sql1 = "UPDATE Ptype SET RetailPrice=@PriceValue WHERE TypeID='" + dt22.Rows[0][0].ToString() + "'";
                        cnn.ExecuteSql(sql1, TextParameter("@PriceValue", pricevalue));
                        pricetype = "LSSJ1";
                    }

                    pra = new Dictionary<string, object>
                        {
                            {"priceTypeid",pricetype},
                            {"Ptypeid",dt22.Rows[0][0].ToString()},
                            {"price",item.PriceValue}
                        };
                    // fzWriteBasePrice gets the raw PriceValue. Unlike the update path, a blank
                    // value is written as given here, not turned into a delete.
                    cnn.sql_table_runfzz("fzWriteBasePrice", pra);
                }
                // The image is optional, and an empty Img skips this block. Every step inside
                // shares one try, so any failure leaves the product without a picture and the
                // method still returns the type id.
                if (UPback.Img != "")
                {
                    DbHelperSQL dbSQL = SQLDBManger.getDbHelper(DbName);
                    try
                    {
                        string pTypeID = dt22.Rows[0][0].ToString();
                        // Convert.FromBase64String throws on text that is not valid Base64. The
                        // catch below swallows it, so a bad image is skipped silently.
                        byte[] buffer = Convert.FromBase64String(UPback.Img);
                        // The file is saved first. Then the slot-1 row of the image table is
                        // replaced with a delete plus insert sent as one batch.
                        string imagePath = ImageClass.SavePtypeImage(buffer, DbName);
                        string oldPath = "select ImageUrl FROM  Belrator_PtypeImage where PtypeID_='" + pTypeID + "' and NubCount='1'";
                        DataTable dtOldPath = dbSQL.Query(oldPath).Tables[0];
                        string imageSQL = " delete from Belrator_PtypeImage where NubCount='1' and PtypeID_='" + pTypeID + "';  insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values ('" + pTypeID + "','1','" + imagePath + "',CONVERT(VARCHAR(50),GETDATE(),121))";
                        // The old file is deleted only when the batch reported affected rows and a
                        // slot-1 row existed before. A failed replace therefore keeps the old file
                        // that the row still names.
                        bool is_saved = dbSQL.ExecuteNonQuery(imageSQL) > 0;
                        if (is_saved && dtOldPath.Rows.Count > 0 && dtOldPath != null)
                        {
                            ImageClass.DeletedPtypeImage(dtOldPath.Rows[0]["ImageUrl"].ToString());
                        }
                        // The raw bytes also go into PTypeGraph: an empty row is inserted, then
                        // its Graph column is set through the @image parameter. The images method
                        // reads this column back.
                        SqlParameter[] sqlParam = { new SqlParameter("@image", buffer) };
                        sql = "insert into PTypeGraph (PTypeID)  values ('" + pTypeID + "') ";
                        dbSQL.ExecuteSql(sql);
                        sql = " update    PTypeGraph  set PTypeID='" + pTypeID + "',Graph=@image  where PTypeID ='" + pTypeID + "'";
                        dbSQL.ExecuteSql(sql.ToString(), sqlParam);
                    }
                    catch
                    { }
                }
                // On the normal path the caller receives the new type id, not a status word.
                sizeplan = dt22.Rows[0][0].ToString();
                return sizeplan;
            }
            else
            {
                sizeplan = dt22.Rows[0][0].ToString();

                return sizeplan;
            }

        }
        /// <summary>
        /// Updates the product whose TypeID is PTypeID_ and returns 'SUC', 'FAI', a duplicate
        /// message, or an empty string when the id matches no single row. The first try validates
        /// and writes the Ptype row, and any exception there returns 'FAI'. The second part
        /// regenerates barcodes, sets UpdateTag, adds colour and size links, rebuilds the list
        /// columns, applies prices and stores the image. Most of those steps handle their own
        /// errors.
        /// </summary>
        public override string UpdatePtypeFZ(string DbName, UpdatePFZ UPback)
        {
            DbHelperSQL db = SQLDBManger.getDbHelper(DbName);
            string sizeplan = "";
            string strplanid = "";
            Dictionary<string, object> pra = new Dictionary<string, object>();
            DataTable dt = new DataTable();

            // A different marker is prepended on every update, so it stacks onto whatever Comment
            // text the caller sends back.
            UPback.Comment = "【果易修改】" + UPback.Comment;
            Dictionary<string, object> par1 = new Dictionary<string, object>();
            string strsize = "0";
            try
            {
                // A duplicate user code blocks the update only when it belongs to another product
                // that is not deleted. TypeID!=@PTypeID_ excludes the product's own row.
                string sql = " SELECT COUNT(*) num  FROM ptype WHERE UserCode=@UserCode and TypeID!=@PTypeID_ AND  Deleted=0 ";
                DataTable dt1 = db.Query(sql, TextParameter("@UserCode", UPback.UserCode), TextParameter("@PTypeID_", UPback.PTypeID_)).Tables[0];
                if (int.Parse(dt1.Rows[0][0].ToString()) > 0)
                {
                    return "商品编号重复!";
                }
                sql = " SELECT * FROM ptype WHERE TypeID=@PTypeID_ ";
                dt1 = db.Query(sql, TextParameter("@PTypeID_", UPback.PTypeID_)).Tables[0];
                string Issuedate = "";
                string StopDate = "";
                string Standard = "";
                string Area = "";
                sql = " SELECT * FROM ptype WHERE TypeID=@PTypeID_ ";
                dt1 = db.Query(sql, TextParameter("@PTypeID_", UPback.PTypeID_)).Tables[0];
                if (dt1.Rows.Count > 0)
                {
                    Issuedate = dt1.Rows[0]["IssueDate"].ToString();
                    StopDate = dt1.Rows[0]["StopDate"].ToString();
                    Standard = dt1.Rows[0]["Standard"].ToString();
                    Area = dt1.Rows[0]["Area"].ToString();
                }
                // This barcode query has no Deleted filter, so deleted products still count. It
                // runs even when Barcode is empty, but the count only matters for a non-empty
                // barcode.
                sql = " SELECT COUNT(*) num FROM ptype WHERE BarCode=@Barcode and TypeID!=@PTypeID_  ";

                dt1 = db.Query(sql, TextParameter("@Barcode", UPback.Barcode), TextParameter("@PTypeID_", UPback.PTypeID_)).Tables[0];
                if (UPback.Barcode.ToString() != "" && int.Parse(dt1.Rows[0][0].ToString()) > 0) { return "商品条码重复!"; }
                // Non-empty UserCode, FullName and Barcode are written one column at a time first.
                // The combined UPDATE below then writes these columns again, including empty
                // values.
                if (UPback.UserCode.ToString() != "")
                {
                    sql = " UPDATE ptype SET UserCode=@UserCode   WHERE TypeID=@PTypeID_ ";
                    db.ExecuteSql(sql, TextParameter("@UserCode", UPback.UserCode), TextParameter("@PTypeID_", UPback.PTypeID_));
                }
                if (UPback.FullName.ToString() != "")
                {
                    sql = " UPDATE ptype SET FullName=@FullName   WHERE TypeID=@PTypeID_ ";
                    db.ExecuteSql(sql, TextParameter("@FullName", UPback.FullName), TextParameter("@PTypeID_", UPback.PTypeID_));
                }
                if (UPback.Barcode.ToString() != "")
                {
                    sql = " UPDATE ptype SET BarCode=@Barcode   WHERE TypeID=@PTypeID_ ";
                    db.ExecuteSql(sql, TextParameter("@Barcode", UPback.Barcode), TextParameter("@PTypeID_", UPback.PTypeID_));
                }
                // BarPlan is matched directly against the PlanDetail text here, while InsertPtype
                // first maps the codes '1' to '3' to that text. A missing row or an empty PlanId
                // falls back to '1'.
                DataTable dt12 = db.Query("SELECT PlanId FROM BarCodePlan WHERE PlanDetail=@BarPlan", TextParameter("@BarPlan", UPback.BarPlan)).Tables[0];
                if (dt12.Rows.Count > 0)
                {
                    if (dt12.Rows[0][0].ToString() != "")
                    {
                        strplanid = dt12.Rows[0][0].ToString();
                    }
                    else
                    {
                        strplanid = "1";
                    }
                }
                else
                {
                    strplanid = "1";
                }

                // Same defaulting and cspz rules as InsertPtype, so the same colour and size lists
                // give the same mode on insert and update.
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
                        strsize = "3";
                    }
                    else
                    {
                        strsize = "2";
                    }
                }
                else
                {

                    if (UPback.SizeIdList == "1")
                    {
                        strsize = "1";
                    }
                }
                // FORMATID is concatenated from strplanid, which is either a PlanId value or '1';
                // all other values are parameters. StopDate, prices and units are not part of this
                // statement.
                sql = "update ptype set Issuedate=@Issuedate,btypeid1=@BTypeID_," +
                    "FullName=@FullName, FORMATID='" + strplanid + "', Name=@NamePy,UserCode=@UserCode" +
                    ",Type=@Type,Standard=@Standard,Area=@Area" +
                    ", Comment=@Comment, namepy=@NamePy, Barcode=" +
                    "@Barcode, sizegroupid=@Sizegroupid, ColorIdList=@ColorIdList, SizeIdList=@SizeIdList where TypeID=@PTypeID_";
                // Only a negative return from ExecuteSql counts as failure. Zero affected rows,
                // for an id that does not exist, passes here and leads to the empty-string result
                // below.
                if (db.ExecuteSql(sql, TextParameter("@Issuedate", UPback.Issuedate), TextParameter("@BTypeID_", UPback.BTypeID_), TextParameter("@FullName", UPback.FullName), TextParameter("@NamePy", UPback.NamePy), TextParameter("@UserCode", UPback.UserCode), TextParameter("@Type", UPback.Type), TextParameter("@Standard", UPback.Standard),
                    TextParameter("@Area", UPback.Area), TextParameter("@Comment", UPback.Comment), TextParameter("@Barcode", UPback.Barcode), TextParameter("@Sizegroupid", UPback.Sizegroupid), TextParameter("@ColorIdList", UPback.ColorIdList), TextParameter("@SizeIdList", UPback.SizeIdList), TextParameter("@PTypeID_", UPback.PTypeID_)) < 0)
                {
                    return "FAI";
                }


            }
            catch
            {
                return "FAI";
            }
            try
            {
                // The product is read again by id. Only exactly one row continues; otherwise the
                // method returns the initial empty sizeplan.
                string sql = "select typeid from ptype where typeid=@PTypeID_  ";
                DataTable dt2 = db.Query(sql, TextParameter("@PTypeID_", UPback.PTypeID_)).Tables[0];
                if (dt2.Rows.Count == 1)
                {
                    try
                    {
                        // Existing barcodes are deleted before GeneratePtypeBar so the set is
                        // rebuilt for the current plan and lists. If generation then throws, the
                        // catch swallows it and the product is left with no PtypeBar rows.
                        string Sql = " DELETE ptypebar  WHERE Ptypeid = @PTypeID_";
                        db.ExecuteSql(Sql, TextParameter("@PTypeID_", UPback.PTypeID_));
                        par1 = new Dictionary<string, object>
                        {
                                {"Formatid",strplanid},
                                {"PtypeID",dt2.Rows[0][0].ToString()},
                                {"cspz", strsize},

                                {"Barcode", UPback.Barcode},
                                {"ColorIdList",UPback.ColorIdList.ToString() == "" ? "1" : UPback.ColorIdList.ToString()},
                                {"SizeIdList", UPback.SizeIdList == "" ? "1" : UPback.SizeIdList.ToString()},
                                {"AttributeId1","0" },
                                {"AttributeId2","0" },
                                {"AttributeId3","0" },
                                {"AttributeId4","0" },
                                {"AttributeId5","0" },
                                {"AttributeId6","0" },
                                {"AttributeId7","0" },
                                {"AttributeId8","0" },
                                {"Btypeid","" },
                                {"mode","" },
                                {"Standard","" },
                                {"type","" }
                        };
                        db.sql_table_run80U("GeneratePtypeBar", par1);
                    }
                    catch
                    {
                    }
                    try
                    {
                        // XW_GetUpdateTag with BaseType 'Ptype' supplies the tag written to
                        // ptype.UpdateTag. The sync lists, such as GetPTypeBarCodeCYList, pick
                        // products by comparing updatetag with the client's marker, so this value
                        // decides whether the edit shows up there.
                        pra = new Dictionary<string, object>
                        {
                                {"BaseType","Ptype"},
                                {"UpdateTag",""}
                        };
                        DataTable dt3 = new DataTable();
                        dt3 = db.sql_table_updatebtype("XW_GetUpdateTag", dt3, pra).Copy();
                        // Rows[0][0] is read without a row-count check. An empty result throws and
                        // reaches the outer catch, which sets 'FAI'.
                        string s = "   UPDATE ptype SET UpdateTag='" + dt3.Rows[0][0].ToString() + "' WHERE TypeId=@PTypeID_;  ";
                        db.ExecuteSql(s, TextParameter("@PTypeID_", UPback.PTypeID_));
                        try
                        {
                            // Each listed colour id is deleted and then inserted again, so
                            // repeating an id leaves one row. Ids already linked but missing from
                            // the list are kept, so this step only adds links and never removes
                            // them.
                            if (UPback.ColorIdList.Trim().Length > 0)
                            {
                                if (UPback.ColorIdList.Contains(","))
                                {
                                    string[] colorid = UPback.ColorIdList.Split(',');
                                    for (int i = 0; i < colorid.Length; i++)
                                    {
                                        db.ExecuteSql("delete from PtypeColor where PtypeId=@PTypeID_ and ColorId=@ColorId ;INSERT INTO dbo.PtypeColor ( PtypeId, ColorId ) VALUES  ( @PTypeID_,@ColorId ) ", TextParameter("@PTypeID_", UPback.PTypeID_), new SqlParameter("@ColorId", colorid[i]));
                                    }
                                }
                                else
                                {
                                    db.ExecuteSql("delete from PtypeColor where PtypeId=@PTypeID_ and ColorId=@ColorId ; INSERT INTO dbo.PtypeColor ( PtypeId, ColorId ) VALUES  ( @PTypeID_,@ColorId ) ", TextParameter("@PTypeID_", UPback.PTypeID_), TextParameter("@ColorId", UPback.ColorIdList));
                                }
                            }
                        }
                        catch { }
                        try
                        {
                            // Sizes use the same delete-then-insert pattern with their own try.
                            if (UPback.SizeIdList.Trim().Length > 0)
                            {
                                if (UPback.SizeIdList.Contains(","))
                                {
                                    string[] colorid = UPback.SizeIdList.Split(',');
                                    for (int i = 0; i < colorid.Length; i++)
                                    {
                                        db.ExecuteSql("delete from PtypeSize where PtypeId=@PTypeID_ and SizeId=@SizeId ; INSERT INTO dbo.PtypeSize ( PtypeId, SizeId ) VALUES  ( @PTypeID_,@SizeId ) ", TextParameter("@PTypeID_", UPback.PTypeID_), new SqlParameter("@SizeId", colorid[i]));
                                    }
                                }
                                else
                                {
                                    db.ExecuteSql("delete from PtypeSize where PtypeId=@PTypeID_ and SizeId=@SizeId ; INSERT INTO dbo.PtypeSize ( PtypeId, SizeId ) VALUES  ( @PTypeID_,@SizeId) ", TextParameter("@PTypeID_", UPback.PTypeID_), TextParameter("@SizeId", UPback.SizeIdList));
                                }

                            }
                        }
                        catch { }
                        try
                        {
                            // The list columns are rebuilt from the link tables, so ColorIdList
                            // and SizeIdList end up holding every linked id, including ones linked
                            // earlier. Each id is cast through FLOAT to text and joined with
                            // commas, then the last comma is cut off. Example: links 3 and 12
                            // build '3,12,' and store '3,12'; no links store ''.
                            db.ExecuteSql(" DECLARE @StrColorID VARCHAR(3000);\r\n                                                                    DECLARE @LinkStr VARCHAR(100);\r\n                                                                    SET @StrColorID = '';\r\n                                                                    SET @LinkStr=',';\r\n                                                                    SELECT @StrColorID = @StrColorID+Cast(Cast(ColorId as FLOAT) as varchar(20))+@LinkStr  FROM PtypeColor WHERE PtypeId=@PTypeID_\r\n                                                                    UPDATE Ptype SET ColorIdList=CASE WHEN Len(@StrColorID)>0 THEN SUBSTRING(@StrColorID,1,Len(@StrColorID)-1)  ELSE '' END \r\n                                                                    WHERE TypeID=@PTypeID_", TextParameter("@PTypeID_", UPback.PTypeID_));
                            db.ExecuteSql(" DECLARE @StrSizeID VARCHAR(3000);\r\n                                                                    DECLARE @LinkStr VARCHAR(100);\r\n                                                                    SET @StrSizeID = '';\r\n                                                                    SET @LinkStr=',';\r\n                                                                    SELECT @StrSizeID = @StrSizeID+Cast(Cast(SizeID as FLOAT) as varchar(20))+@LinkStr  FROM PtypeSize WHERE PtypeId=@PTypeID_\r\n                                                                    UPDATE Ptype SET SizeIdList=CASE WHEN Len(@StrSizeID)>0 THEN SUBSTRING(@StrSizeID,1,Len(@StrSizeID)-1)  ELSE '' END \r\n                                                                    WHERE TypeID=@PTypeID_ ", TextParameter("@PTypeID_", UPback.PTypeID_));
                        }
                        catch (Exception)
                        {
                        }
                        // For blank values, pricevalue becomes '0' and is written to MininumPrice
                        // or RetailPrice, while the ptypeprice row for the mapped type is deleted
                        // rather than written. Example: 'RetailPrice' with '' sets RetailPrice to
                        // 0 and deletes the LSSJ1 row. An exception in this loop reaches the outer
                        // catch and returns 'FAI'.
                        foreach (var item in UPback.PriceList)
                        {
                            string pricevalue = string.IsNullOrWhiteSpace(item.PriceValue) ? "0" : item.PriceValue;

                            string pricetype = item.PriceType;
                            if (item.PriceType == "88881")
                            {
                                string writepricesql = "UPDATE Ptype SET MininumPrice=@PriceValue WHERE TypeID=@PTypeID_";
                                db.ExecuteSql(writepricesql, TextParameter("@PriceValue", pricevalue), TextParameter("@PTypeID_", UPback.PTypeID_));
                                pricetype = "ZDSJ";
                            }
                            if (item.PriceType == "RetailPrice")
                            {
                                string sql1 = "UPDATE Ptype SET RetailPrice=@PriceValue WHERE TypeID=@PTypeID_";
                                db.ExecuteSql(sql1, TextParameter("@PriceValue", pricevalue), TextParameter("@PTypeID_", UPback.PTypeID_));
                                pricetype = "LSSJ1";
                            }
                            // The test reads item.PriceValue, not pricevalue, because pricevalue
                            // has already been replaced with '0' for blanks.
                            if (string.IsNullOrWhiteSpace(item.PriceValue))
                            {
                                string sql1 = "DELETE  ptypeprice WHERE ptypeid = @PTypeID_ AND PriceTypeid=@PriceType";
                                db.ExecuteSql(sql1, TextParameter("@PTypeID_", UPback.PTypeID_), TextParameter("@PriceType", pricetype));
                            }
                            else
                            {
                                pra = new Dictionary<string, object>
                            {
                                {"priceTypeid",pricetype},
                                {"Ptypeid",UPback.PTypeID_},
                                {"price",item.PriceValue}
                            };
                                db.sql_table_runfzz("fzWriteBasePrice", pra);
                            }
                        }
                        // Image handling matches InsertPtype, except that the type id is bound as
                        // a parameter in the image-table statements and PTypeGraph gets a row only
                        // when none exists.
                        if (UPback.Img != "")
                        {
                            try
                            {
                                byte[] buffer = Convert.FromBase64String(UPback.Img);
                                string imagePath = ImageClass.SavePtypeImage(buffer, DbName);
                                string oldPath = "select ImageUrl FROM  Belrator_PtypeImage where PtypeID_=@PTypeID_ and NubCount='1'";
                                DataTable dtOldPath = db.Query(oldPath, TextParameter("@PTypeID_", UPback.PTypeID_)).Tables[0];
                                string imageSQL = " delete from Belrator_PtypeImage where NubCount='1' and PtypeID_=@PTypeID_;  insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values (@PTypeID_,'1','" + imagePath + "',CONVERT(VARCHAR(50),GETDATE(),121))";
                                bool is_saved = db.ExecuteSql(imageSQL, TextParameter("@PTypeID_", UPback.PTypeID_)) > 0;
                                if (is_saved && dtOldPath.Rows.Count > 0 && dtOldPath != null)
                                {
                                    ImageClass.DeletedPtypeImage(dtOldPath.Rows[0]["ImageUrl"].ToString());
                                }
                                SqlParameter[] sqlParam = { new SqlParameter("@image", buffer) };
                                // The existence test keeps one PTypeGraph row per product across
                                // repeated updates before the Graph column is overwritten.
                                sql = "if not exists (select 1 from PTypeGraph where PTypeID='" + dt2.Rows[0][0].ToString() + "') insert into PTypeGraph (PTypeID)  values ('" + dt2.Rows[0][0].ToString() + "') ";
                                db.ExecuteSql(sql);
                                sql = " update    PTypeGraph  set PTypeID='" + dt2.Rows[0][0].ToString() + "',Graph=@image  where PTypeID ='" + dt2.Rows[0][0].ToString() + "'";
                                db.ExecuteSql(sql.ToString(), sqlParam);
                            }
                            catch { }
                        }
                        // 'SUC' is reached even when barcode, link, list-rebuild or image steps
                        // failed, because each of those swallows its own errors. Only the
                        // UpdateTag and price steps can turn the result into 'FAI'.
                        sizeplan = "SUC";
                    }
                    catch
                    {
                        sizeplan = "FAI";
                    }
                }
            }
            catch
            {

                sizeplan = "FAI";
            }
            return sizeplan;
        }
        /// <summary>
        /// Returns price-trace rows for one business unit and several products, each joined to its
        /// unit rows. Cost and sale prices are rounded to two decimals and returned as text, and a
        /// null price becomes '0.00'. buydiscount keeps two decimals and salediscount keeps four.
        /// </summary>
        public override DataTable GetPriceTrackOnLine(string DbName, string PTypeID, string BTypeID, string STYPEID)
        {
            DataTable dt = new DataTable();

            // PTypeID is a comma list turned into a quoted IN list: 'A1,B2' becomes 'A1','B2', and
            // a single id becomes one quoted value.
            PTypeID = PTypeID.Replace(",", "','");
            PTypeID = "" + "'" + PTypeID + "'" + "";
            string sql1 = "SELECT WPU.UnitID_ ,cast( buydiscount as decimal(18,2)) buydiscount,cast(salediscount  as decimal(18,4)) salediscount, BtypeID AS BTypeID_,PtypeID AS PTypeID_,   Cast(Cast(ISNULL(costprice,'0') as decimal(18,2)) as varchar(20))  as CostPrice,  Cast(Cast(ISNULL(saleprice,'0') as decimal(18,2)) as varchar(20))  AS SalePrice  FROM  PriceTrace  left join Belrator_PTypeUnits WPU on  PriceTrace.PtypeID=WPU.PTypeID_ where  BtypeID='" + BTypeID + "' and  PtypeID in(" + PTypeID + ") ";

            return SQLDBManger.getDbHelper(DbName).sql_table(sql1.ToString(), dt);
        }
        /// <summary>
        /// Returns true on every call without running a query.
        /// </summary>
        public override bool GetIfAudit(string DbName, string ETypeID_)
        {

            return true;
        }
        /// <summary>
        /// Returns the product's PTypeGraph image as Base64, or '-1' when dt holds no row. Query
        /// failures are swallowed and also give '-1'. The method reads dt, the table it passed in,
        /// and ignores sql_table's return value.
        /// </summary>
        public override string images(string DbName, string ptypeid)
        {
            string sql = "";
            sql = "SELECT Graph FROM PTypeGraph WHERE ptypeId = '" + ptypeid + "'";
            DataTable dt = new DataTable();
            string Reststr = "";
            try
            {
                SQLDBManger.getDbHelper(DbName).sql_table(sql, dt);
            }
            catch (Exception)
            {
            }
            if (dt.Rows.Count > 0)
            {
                // Graph is cast to byte[] and encoded with ToBase64String, the reverse of the
                // decoding done when InsertPtype or UpdatePtypeFZ stored it.
                byte[] bytesImg = (byte[])(dt.Rows[0]["Graph"]);
                Reststr = Convert.ToBase64String(bytesImg);
                return Reststr;
            }
            else
            {
                return "-1";
            }
        }
        /// <summary>
        /// Lists dealer logins that are not stopped, not deleted and not SysType '8', each joined
        /// to its business unit name. BTypePriceType is returned blank, and loginuserid and
        /// loginusername are exposed as ETypeID_ and EFullName.
        /// </summary>
        public override DataTable GetCYListDealers(string DbName,string strWhere)
        {
            DataTable dt = new DataTable();
            string sql = "";

            sql = " Select num,STypeID_,LoginID,LoginName,TypeID_,PassWord,SysType as SysID,IsStop,LoginSet,Deleted,xiwamaxtime,Btypeid,Btypename,''  AS   BTypePriceType,loginuserid ETypeID_ ,loginusername EFullName    From Belrator_DealersUser left join BType on  Belrator_DealersUser.Btypeid=BType.typeid Where  IsStop ='0' and deleted='0' and SysType<>'8'";

            return SQLDBManger.getDbHelper(DbName).sql_table(sql.ToString(), dt);
        }
        /// <summary>
        /// Returns size groups whose updatetag is above the marker in strWhere. The tag itself
        /// comes back as a column, so every row carries its own change number.
        /// </summary>
        public override DataTable GetSizeGroupCYList(string DbName,string strWhere)
        {
            DataTable dt = new DataTable();
            StringBuilder strSql = new StringBuilder();

            strSql.Append("  select sizegroupid,name,remark,  updatetag xiwamaxnumber from sizegroup where updatetag>" + UpdateMarker(strWhere));
            return SQLDBManger.getDbHelper(DbName).sql_table(strSql.ToString(), dt);

        }
        /// <summary>
        /// Parses strWhere as a long and prints it back, so only a canonical integer is spliced
        /// into the query. Example: ' 0120 ' becomes '120'. Non-numeric text throws FormatException
        /// and values beyond the long range throw OverflowException, so the calling list method
        /// fails before any SQL runs.
        /// </summary>
        private static string UpdateMarker(string strWhere)
        {
            return long.Parse(strWhere.Trim()).ToString();
        }
        /// <summary>
        /// Colour rows changed after the marker, with Name renamed to ColorName and Remark to
        /// Comment. [Order] is bracketed because ORDER is a reserved word.
        /// </summary>
        public override DataTable GetColorCYList(string DbName,string strWhere)
        {
           
            StringBuilder strSql = new StringBuilder();
            DataTable dt = new DataTable();

            strSql.Append("  Select ColorID,Name as ColorName,BarCode,SysRow,Remark as Comment,UpdateTag xiwamaxnumber,[Order] From Color where updatetag>" + UpdateMarker(strWhere));
            return SQLDBManger.getDbHelper(DbName).sql_table(strSql.ToString(), dt);
        }
        /// <summary>
        /// Size rows changed after the marker, shaped like the colour list.
        /// </summary>
        public override DataTable GetSIZECYList(string DbName,string strWhere)
        {
            DataTable dt = new DataTable();
            StringBuilder strSql = new StringBuilder();

            strSql.Append("  Select SizeID,Name as SizeName,BarCode,SysRow,Remark as Comment,updatetag xiwamaxnumber,[Order]  From SIZE where updatetag>" + UpdateMarker(strWhere));
            return SQLDBManger.getDbHelper(DbName).sql_table(strSql.ToString(), dt);
        }
        /// <summary>
        /// Barcode rows for products that are neither stopped nor deleted, joined to colour, size
        /// and unit rows. The inner joins drop any barcode whose colour, size or unit row is
        /// missing.
        /// </summary>
        public override DataTable GetPTypeBarCodeCYList(string DbName,string strWhere)
        {
            DataTable dt = new DataTable();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_,  ");
            strSql.Append(" '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment  ");
            strSql.Append(" from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e ");
            strSql.Append(" where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID ");
            // The marker is compared with the product's updatetag (A), not with the barcode row.
            // UpdatePtypeFZ sets that tag, which is why editing a product republishes all its
            // barcodes.
            strSql.Append(" and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID " +
                "AND A.updatetag>" + UpdateMarker(strWhere));


            return SQLDBManger.getDbHelper(DbName).sql_table(strSql.ToString(), dt);
        }
        /// <summary>
        /// Lets a stored procedure produce the unit rows changed after the marker, with SysType
        /// '1'.
        /// </summary>
        public override DataTable GetPTypeUnitCYList(string DbName, string strWhere)
        {
            DataTable dt = new DataTable();

            // The trailing '-- int' is a T-SQL line comment and has no effect on the call.
            string sql = "EXEC PR_Belrator_UpdateUnitsPrice @SysType = '1',@IxveRixMaxNum = "+UpdateMarker(strWhere)+"-- int";
            return SQLDBManger.getDbHelper(DbName).sql_table(sql, dt);
        }

        /// <summary>
        /// Returns every detail line of one voucher with UsedType '3', joined to product, colour,
        /// size and pack data. Each line also carries the voucher's summed quantity and retail
        /// total.
        /// </summary>
        public override DataTable GetFZFZGetBillCourseDetail(string DbName, string Vchcode)
        {
            DataTable dt = new DataTable();
            StringBuilder strSql = new StringBuilder();

            // s is joined by vchcode, so every line repeats the same SumQty and SumRetailTotal for
            // the voucher.
            strSql.Append("   SELECT s.SumQty,s.SumRetailTotal ,a.DlyOrder,a.Vchcode, a.PtypeId PtypeId,p.UserCode pusercode,p.FullName pfullname,b.ColorId ColorID,Color.Name colorname, ");
            strSql.Append(" size.SizeId SizeId,size.Name sizename,b.phrows as orderPhrows,b.dlyorder as orderDlyorder,b.ColorId as orderColorid,b.sizeid as orderSizeid ");
            strSql.Append("  ,a.BillType,a.VchType,a.BranchID,a.AtypeId,a.BtypeId,a.EtypeId,a.KtypeId,a.Dtypeid,   ");
            strSql.Append("   a.CostMode,b.ColorId,a.Discount,a.VipCardID,a.VipDiscount,     ");
            strSql.Append("   a.DiscountPrice  as DiscountPrice, a.TaxPrice  as TaxPrice, a.Price  as Price,  ABS(b.Qty)  as Qty, ");
            strSql.Append("  a.retailprice  as retailprice,   a.JoinCostPrice  as JoinCostPrice,  b.CostTotal,b.Total,b.TaxTotal,b.Tax_Total,b.BargainTotal,b.DiscountTotal,     ");
            strSql.Append("  a.Tax,a.[Date],a.UsedType,a.Period,a.Unit,b.[Convert],   b.JoinCostTotal,a.MarketDiscount, ");
            strSql.Append("   a.MarketDiscount1,b.SaleMoney,convert(int,a.IfSupply) as IfSupply,a.Comment,     ");
            strSql.Append("   a.dlyorder as roworder,a.SaleMode,a.CustValue1,a.CustValue2,a.CustValue3,a.CustValue4,a.CustValue5,a.CustValue6,opid,     ");
            // Colour and size ids are left-padded to five characters: colour 7 becomes '00007',
            // while an id of more than five digits keeps only its last five.
            strSql.Append("  right('00000'+cast(b.ColorId as varchar),5) as PCTYPEID,  ");
            strSql.Append("   right('00000'+cast(b.SIZEid as varchar),5)  as PSTYPEID,   ");
            strSql.Append("  CAST(' 'AS VARCHAR(50)) as SysBar,   CAST(' 'AS VARCHAR(50)) as MutiBar,  b.SaleMoney as ExactMoney,(a.retailprice*b.Qty) as RetailTotal,' ' as CostType,0.00 as RecPrice,0 as RowColor,     ");
            // '2' = '3' is false, so Assist1 always comes from GetptypeuniquecodeStr for the line
            // and size.
            strSql.Append("    case when '2' = '3' then  CAST(''AS VARCHAR(50)) else  dbo.GetptypeuniquecodeStr(b.dlyorder,b.sizeid) end as Assist1,      ");
            strSql.Append("  pmm.usercode as PackCode,pmm.PMName as PackName,cast(pmm.qty as varchar) AS PackZS,a.packqty,pmm.pmid, pmd.qty as pmqty,packrate, ");
            // hsl is the inverse unit rate rounded to six places: UnitRate1 4 gives 0.25, and
            // UnitRate1 3 gives 0.333333.
            strSql.Append("   round(1/UnitRate1,6)  as hsl,     ");
            // SingleUnit is forced to 0 unless the voucher type appears in vt, the distinct
            // vchtypes whose display and self flags are 1 for columns 13 to 16.
            strSql.Append("      case when vt.vchtype is null then 0 else p.SingleUnit end as SingleUnit, 1 as UseBaseUnit,   ");
            strSql.Append("    p.unit1  as unit1,        p.unit2  as unit2,p.sizegroupid as psgid,'100.00' as cxzk     ");
            strSql.Append("     ,CAST(' 'AS VARCHAR(50)) as zhsl,0.00 as qty2   FROM dlydatadetail b inner join dlydata a on a.dlyorder = b.dlyorder ");
            strSql.Append("  inner join ptype p on a.ptypeid = p.typeid      ");
            strSql.Append("   left join ( select distinct vchtype from vchcon where display = 1 and self = 1 and columnno = 13 ");
            strSql.Append("   or display = 1  and self = 1 and columnno = 14  or display = 1 and self = 1 and columnno = ");
            strSql.Append("   15 or display = 1 and self = 1 and columnno = 16 ");
            strSql.Append("    ) vt on a.vchtype = vt.vchtype ");
            strSql.Append("  left join pmmain pmm on a.packcode = pmm.pmid     ");
            strSql.Append("    left join pmdetail pmd on pmm.pmid = pmd.pmid and b.sizeid = pmd.pstypeid   ");
            strSql.Append("   left join Color on Color.ColorID=b.ColorID left join size on size.SizeId=b.SizeID   ");
            // Only lines with positive quantity count toward the voucher sums, so returned lines
            // add nothing. Qty in the main select is ABS(b.Qty), so it is positive either way.
            strSql.Append("  LEFT JOIN (SELECT a.vchcode vchcode,SUM((a.retailprice*b.Qty)) SumRetailTotal,SUM(b.Qty)SumQty  FROM dlydatadetail b inner join dlydata a on a.dlyorder = b.dlyorder  WHERE a.vchcode ='" + Vchcode + "'   and  b.Qty >0   and a.Usedtype='3' GROUP BY a.vchcode) s ");
            strSql.Append(" ON s.vchcode = a.Vchcode ");
            strSql.Append("  WHERE a.vchcode = '" + Vchcode + "'     and a.Usedtype='3'    ");
            return SQLDBManger.getDbHelper(DbName).sql_table(strSql.ToString(), dt);
        }
        /// <summary>
        /// Lists bill-course records through a stored procedure with BillCenterType '3' and vchtype
        /// '218' fixed. The caller's dates, branch, stock, state, product, employee, number,
        /// save-start date and login are passed; the remaining filters are blank or fixed.
        /// </summary>
        public override DataTable GetFZFZGetBillCourse(string DbName, string BeginDate, string EndDate, string State, string EtypeID_, string BillCode, string KtypeID_, string KtypeID2_, string PtypeID_, string SaveBeginDate, string SaveEnddate, string LoginID, string StypeID_)
        {
            DataTable dt = new DataTable();

            // saveenddate is a fixed far-future value, so only SaveBeginDate narrows the save-date
            // range. CurrOperatorID is fixed at '00000' and AuditStatus at '100'.
            Dictionary<string, object> pra = new Dictionary<string, object>
                {
                        {"BillCenterType","3"},
                        {"vchtype","218"},
                        {"begindate",BeginDate},
                        {"enddate",EndDate},
                        {"BranchId",StypeID_},
                        {"Ktypeid",KtypeID_},
                        {"Btypeid",""},
                        {"BillState",State},
                        {"Ptypeid",PtypeID_},
                        {"Etypeid",EtypeID_},
                        {"InputNo",""},
                        {"Atypeid",""},
                        {"number",BillCode},
                        {"summary",""},
                        {"Comment",""},
                        {"CustField",""},
                        {"InputNo2",""},
                        {"InputNo3",""},
                        {"InputNo4",""},
                        {"InputNo5",""},
                        {"PHID","0"},
                        {"ExpandId","-1"},
                        {"CurrOperatorID","00000"},
                        {"AuditStatus","100"},
                        {"dlyndxcomment",""},
                        {"savebegindate",SaveBeginDate},
                        {"saveenddate","9999-12-12"},
                        {"loginid",LoginID},
                        {"accounttime",""}

                };
            return SQLDBManger.getDbHelper(DbName).sql_table_erpfzyaohuo("pr_belratorFZGetBillCourse_CS", dt, pra);

        }
        /// <summary>
        /// Sums sold quantity per product over the sale-type vouchers in a date range, optionally
        /// limited by user rights on products and business units. Only the product columns and Qty
        /// carry data; the other columns are empty placeholders.
        /// </summary>
        public override DataTable GetFZSaleDetaillxReport(string DbName, string SortID, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum)
        {
            // GetUserPower gets PNum, BNum and ENum by ref, so the flags the caller passes in can
            // be replaced before they choose the joins. ENum is then set to '1'.
            GetUserPower(DbName, UserId, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

            DataTable dt = new DataTable();
            StringBuilder strSql = new StringBuilder();
            string strSql9 = "";
            ENum = "1";
            string strSql2 = "";
            string strSql3 = "";
            string strSqlB = "";


            string strSql1 = string.Empty;

            // PNum '1' adds no rights join. Otherwise the product-rights table is left-joined, and
            // strSql3 filters it by UserId in WHERE, which keeps only products with a rights row
            // for that user.
            if (PNum == "1")
            {
                strSql2 = "   ";

                strSql3 = " ";

            }
            else
            {

                strSql2 = " left join Belrator_PRight W  on W.RightID=P.typeId ";

                strSql3 = " and w.Etypeid='" + UserId + "'  ";
            }
            // BNum works the same way for business units, through the business-unit rights table
            // joined on BT.
            if (BNum == "1")
            {
                strSqlB = "   ";
                strSql1 = "";
            }
            else
            {
                strSqlB = "  left join  Belrator_BRight wb on BT.typeId=wb.RightID  ";

                strSql1 = " and wb.Etypeid='" + UserId + "'";
            }
            strSql.Append(" Select '' BillCode,'' unit1,'' busercode,'' bfullname,'' date,P.TypeID AS PTypeID_,P.UserCode as PTypeCode,P.FullName as PTypeName,'' SizeID,'' Size, '' ColorID,'' ColorName,    ");
            strSql.Append("   '' Type,    ");
            // Quantities are negated so that values stored as negatives read as positive. A whole
            // total is printed with two decimals, anything else with one: 12 gives '12.00', and
            // 3.25 fails the int test and gives '3.3'.
            strSql.Append(" CASE WHEN Cast(SUM(-c.Qty)  as int)=SUM(-c.Qty)    THEN Cast(Cast(SUM(-c.Qty) as decimal(18,2)) as varchar(20))    ");
            strSql.Append(" ELSE Cast(Cast(SUM(-c.Qty)    as decimal(18,1)) as varchar(20)) END  as Qty, '' Price ,'' Total     ");
            strSql.Append(" From Dlyndx A,DlyData B,DlyDataDetail C,Color D,Size E,PType p " + strSql2 + " ,BType BT  " + strSqlB);

            // Only non-red (RedWord 'F'), posted (Draft '2') vouchers of types 11, 12, 45, 24, 222
            // and 224 are counted. GetSaleDetaillxReport uses the same set.
            strSql.Append(" Where A.vchcode=B.vchcode and (A.vchtype='11' Or A.vchtype='12' Or A.vchtype='45' Or A.vchtype='24'  or A.vchtype='222' Or A.vchtype='224' ) and A.RedWord='F' and A.Draft='2'    ");

            strSql.Append(" and  B.PTypeID=P.TypeID    AND B.Vchcode =C.Vchcode  AND B.DlyOrder =C.DlyOrder    " + strSql3 + strSql1 + strSql9);

            strSql.Append(" AND C.SizeID =E.SizeId AND C.ColorID=D.ColorID  AND P.Deleted='0' and  BT.TypeID=A.BTypeID   ");
            strSql.Append(" and A.Date>= '" + BeginDate + "' and A.Date<='" + EndDate + "' ");
            // Id filters are prefix matches, so an empty PTypeID_, BTypeID_, KTypeID_ or ETypeID
            // matches everything, and a parent id also matches its children.
            strSql.Append(" and P.TypeID LIKE '" + PTypeID_ + "%'  and BT.TypeID  Like  '" + BTypeID_ + "%'   ");
            strSql.Append("  And A.KTypeID like '" + KTypeID_ + "%' and A.ETypeID like  '" + ETypeID + "%'    ");
            // Grouping only by product merges all colours, sizes and business units into one row
            // per product.
            strSql.Append("   GROUP BY  P.TypeID,P.UserCode,P.FullName  ");

            strSql.Append("  ");
            return SQLDBManger.getDbHelper(DbName).sql_table(strSql.ToString(), dt);
        }

        /// <summary>
        /// Lists leaf business units with their net receivable and payable balances, optionally
        /// hiding zero balances and sorting by the caller's choice. The query is wrapped in z so
        /// that the filter and ORDER BY can use the computed ARTotal, APTotal and BTypeID_ aliases,
        /// which SQL Server does not allow in the WHERE clause of the same select.
        /// </summary>
        public override DataTable GetBTypeAPTotalLinerReport(GetBTypeAPTotalReportRootObject json, int len)
        {
            // This overload takes no ref flags; BNum, used below for the rights joins, is read
            // after the call.
            GetUserPower(json.DbName, json.LoginID);

            string sqlArTotalWhere = string.Empty;
            // isShowAPZero or isShowARZero '0' hides rows whose AP or AR total is zero. Both can
            // apply together.
            if (json.isShowAPZero == "0")
            {
                sqlArTotalWhere = " and APTotal !=0";
            }
            if (json.isShowARZero == "0")
            {
                sqlArTotalWhere += " And ARTotal!=0";
            }
            // A blank order clause from GetOrderBySql falls back to ordering by BTypeID_.
            string strOrderSql = json.GetOrderBySql(json.SortParam);
            strOrderSql = string.IsNullOrWhiteSpace(strOrderSql) ? " ORDER BY BTypeID_ " : strOrderSql;

            // Per unit, receivable and payable are netted: Ar 500 and Ap 200 give AR 300 and AP 0,
            // while Ar 100 and Ap 250 give AR 0 and AP 150. A unit with no branch rows has null
            // totals; the CASE test is then unknown, so ELSE turns them into 0. Units under
            // '00006' and '00007' are excluded, and BTypeID_ '00000' applies no prefix filter.
            string Sql = @"
                        SELECT  * FROM( 
                                SELECT B.TypeID as BTypeID_,B.ParID,B.Sonnum as Sonnum, B.FullName as BTypeName, Cast( CASE WHEN Cast(BB.ARTotal as int)=BB.ARTotal THEN Cast(Cast(BB.ARTotal as decimal(18,8)) as varchar(20)) 
                                            ELSE Cast(Cast(IsNull(BB.ARTotal,'0') as decimal(18,8)) as varchar(20)) END  as decimal(18,8)) as ARTotal , 
                                            Cast( CASE WHEN Cast(BB.APTotal as int)=BB.APTotal THEN Cast(Cast(BB.APTotal as decimal(18,8)) as varchar(20))  
                                            ELSE Cast(Cast(IsNull(BB.APTotal,'0') as decimal(18,8)) as varchar(20)) END  as decimal(18,8)) as APTotal 
                                FROM  BType B
                                        " + GetLimitSqlStr(BNum, "BNum", "B.TypeId", json.LoginID) + @" 
                                        LEFT JOIN (
                                                    SELECT  br.btypeid,ArTotal,ApTotal
                                                    FROM ( 	
                                                            SELECT a.TypeID btypeid, SUM(ISNULL(b.ArTotal, 0)) ArTotal,SUM(ISNULL(b.ApTotal, 0)) ApTotal 
                                                            FROM Btype A  
                                                                        LEFT JOIN  (	
                                                                                SELECT Btypeid,CASE WHEN ArTotal >= ApTotal THEN ArTotal - ApTotal ELSE 0 END AS ARTotal, 
                                                                                         CASE WHEN ArTotal < ApTotal THEN APTotal - ARTotal ELSE 0 END AS APTotal  
                                                                                FROM (	
                                                                                    SELECT sum(ArTotal) as ArTotal ,sum(ApTotal) as Aptotal,btypeid 
                                                                                    FROM branchbtype a 
                                                                                                " + GetLimitSqlStr(BNum, "BNum", "a.BTypeID", json.LoginID) + @" 
                                                                                    WHERE 1=1  AND
                                                                                        EXISTS(SELECT 1 FROM (SELECT typeid FROM dbo.FN_GetPowerRangeBList('00000', '" + json.BTypeID_ + @"', '1,2,3,4,5,6,7')) b WHERE a.btypeid = b.typeid) 
                                                                                    GROUP BY btypeid 
                                                                                ) T  
                                                                        ) B  	ON A.TypeID =  B.BTypeID 
                                                            WHERE a.typeid NOT IN ( '00006', '00007' ) 
                                                            GROUP BY a.TypeID 
                                                    ) br 
                                        )bb on BB.btypeid=B.TypeID
                                WHERE  B.typeid NOT LIKE '00006%' and  B.typeid NOT LIKE '00007%' and B.Deleted='0'  AND  B.sonnum='0'
                                        AND b.TypeID like '" + (json.BTypeID_ == "00000" ? "" : json.BTypeID_) + "%' " +
                                ") z WHERE 1=1" + sqlArTotalWhere + strOrderSql;

            // QueryTable runs the finished text without parameters.
            return SQLDBManger.getDbHelper(json.DbName).QueryTable(Sql);

        } 
        
        #region 应收分析账

        /// <summary>
        /// Returns the opening balance of one business unit before starttime as text, or '0' when
        /// the procedure returns no row.
        /// </summary>
        public override string GetBeforeTotal(string type, string BTypeID_, string starttime, string STypeID_, string DbName)
        {
            // The account id depends on the unit's first five characters: ids starting '00001' use
            // '0000200001', and all others use '0000100005'. Substring throws for ids shorter than
            // five characters. BranchId is fixed at '00001'.
            Dictionary<string, object> pra = new Dictionary<string, object>
            {
                { "szSelect","Btype"},
                {"szAtypeid",BTypeID_.Substring(0, 5)!="00001"?"0000100005":"0000200001"},
                {"szPtypeid","" },
                {"szBtypeid",BTypeID_ },
                {"szEtypeid","" },
                {"szKtypeid","" },
                {"Enddate", starttime },
                {"dQty","" },
                {"dTotal","" },
                {"BranchId","00001"},
                {"OperatorId","00000"},
                {"IsStop",0 },
                {"includeYS",0 },
                {"includeYF",0 },
                {"ViewAllStock",0 }
            };
            DataTable dt = new DataTable();
            dt = SQLDBManger.getDbHelper(DbName).sql_table_fzye("FZGetCurrentTotal", dt, pra).Copy();
            // Only the first cell of the first row is used.
            if (dt.Rows.Count > 0 && dt != null)
            {
                return dt.Rows[0][0].ToString();
            }
            else
            {
                return "0";
            }


        }
        /// <summary>
        /// Returns the receivable detail of one business unit between two dates, and through
        /// dtTotal the opening balance as of starttime. Both calls use account '0000100005'.
        /// </summary>
        public override DataTable GetReceivableListfz(string DbName, string STypeID_, string starttime, string endtime, string BTypeID_, ref DataTable dtTotal)
        {
            Dictionary<string, object> pra = new Dictionary<string, object>
            {
                { "szSelect","Btype"},
                {"szAtypeid","0000100005"},
                {"szPtypeid","" },
                {"szBtypeid",BTypeID_ },
                {"szEtypeid","" },
                {"szKtypeid","" },
                {"Enddate", starttime },
                {"dQty","" },
                {"dTotal","" },
                {"BranchId",STypeID_},
                {"OperatorId","00000"},
                {"IsStop",0 },
                {"includeYS",0 },
                {"includeYF",0 },
                {"ViewAllStock",0 }
            };
            // dtTotal is replaced by a copy of the procedure's table, so the caller gets a new
            // instance through the ref parameter.
            dtTotal = SQLDBManger.getDbHelper(DbName).sql_table_fzye("FZGetCurrentTotal", dtTotal, pra).Copy();
            DataTable dt = new DataTable();
            // cMode 'BK' and IncludeYSYF '1' are sent along with the unit and date range. The
            // remaining filters are blank, fixed or '-1', and Branchid is fixed at '00001' for
            // this call.
            Dictionary<string, object> par = new Dictionary<string, object>
                    {
                        {"cMode","BK"},
                        {"szAtypeId","0000100005"},
                        {"szPtypeId",""},
                        {"szBtypeId",BTypeID_},
                        {"szEtypeId",""},
                        {"szKtypeId",""},
                        {"szPeriod",""},
                        {"szBeginData",starttime},
                        {"szEndData",endtime},
                        {"ifjs","0"},
                        {"ifstop",""},
                        {"ifdraft",""},
                        {"ifpost",""},
                        {"SaleTraitname",""},
                        {"deptid",""},
                        {"CustType",""},
                        {"Branchid","00001"},
                        {"OperatorId","00000"},
                        {"IncludeYSYF","1"},
                        {"attrib","-1"},
                        {"attribTypeid","-1"},
                        {"showDetail","0"},
                        {"IncludeOAP",""},
                        {"AtypeIDRecList",""},
                        {"ViewAllStock","7276192"}
                    };
            dt = SQLDBManger.getDbHelper(DbName).sql_table_erpfz("FZMXZBGetAllList_CS", dt, par);
            // A first cell equal to 'B' is treated as no data and replaced with an empty table, so
            // callers never see that row.
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0].ToString() == "B")
                {
                    dt = new DataTable();
                }
            }

            return dt;
        }
        #endregion


        /// <summary>
        /// Sums sold quantity and money per business unit, product, colour and size over the same
        /// voucher types as GetFZSaleDetaillxReport, with optional rights limits. It returns
        /// formatted text for Qty, Price and Total.
        /// </summary>
        public override DataTable GetSaleDetaillxReport(string DbName, string SortID, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum)
        {

            // GetUserPower can replace PNum, BNum and ENum through ref before they choose the
            // joins.
            GetUserPower(DbName, UserId, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);

            DataTable dt = new DataTable();
            StringBuilder strSql = new StringBuilder();


            string strSql2 = "";
            string strSql3 = "";
            string strSqlB = "";

            string strSql1 = string.Empty;
            // Without full product rights, the FROM starts from the product-rights table
            // left-joined to PType for UserId, and strSql3 ties the rights row to the product.
            if (PNum == "1")
            {
                strSql2 = " PType p ";
                strSql3 = " ";
            }
            else
            {

                strSql2 = " Belrator_PRight W left join PType P on W.RightID=P.typeId and w.Etypeid='" + UserId + "'";
                strSql3 = "AND B.TypeID=w.rightid";
            }
            // Without full business-unit rights, rows are limited to units named in the rights
            // table for UserId through strSql1.
            if (BNum == "1")
            {
                strSqlB = "  ,BType BT";
                strSql1 = "";

            }
            else
            {
                strSqlB = " ,Belrator_BRight wb left join BType BT on BT.typeId=wb.RightID and wb.Etypeid='" + UserId + "' ";
                strSql1 = " and A.BTypeID=wb.RightID ";
            }
            strSql.Append(" Select '' BillDate,BT.TypeId AS BTypeID_,BT.UserCode AS BTypeCode,BT.FullName as BTypeName, P.TypeID AS PTypeID_,P.UserCode as PTypeCode,P.FullName as PTypeName,    ");
            strSql.Append("   '' Type,  P.Unit1 as Unit, D.ColorID,D.Name Color,E.SizeID,E.Name Size,    ");
            strSql.Append(" CASE WHEN Cast(SUM(-c.Qty)  as int)=SUM(-c.Qty)    THEN Cast(Cast(SUM(-c.Qty) as decimal(18,2)) as varchar(20))    ");
            strSql.Append(" ELSE Cast(Cast(SUM(-c.Qty)    as decimal(18,1)) as varchar(20)) END  as Qty,     ");
            // Price is total money divided by total quantity, and '0' when the quantity sum is
            // zero. Money -300 over quantity -4 gives 75, printed '75.00'; 7.25 fails the int test
            // and prints '7.3'.
            strSql.Append(" case when sum(-b.qty)=0  then '0' else case WHEN Cast(sum(-B.SaleMoney)/sum(-B.qty) as int)=sum(-B.SaleMoney)/sum(-B.qty) THEN Cast(Cast(sum(-B.SaleMoney)/sum(-B.qty) as decimal(18,2)) as varchar(20))  ELSE Cast(Cast(sum(-B.SaleMoney)/sum(-B.qty) as decimal(18,1)) as varchar(20)) end END as Price,  ");
            strSql.Append(" CASE WHEN Cast(sum(-c.SaleMoney) as int)=sum(-c.SaleMoney)    ");
            strSql.Append(" THEN Cast(Cast(sum(-c.SaleMoney)  as decimal(18,2)) as varchar(20))     ");
            strSql.Append(" ELSE Cast(Cast(sum(-c.SaleMoney)  as decimal(18,1)) as varchar(20)) END as Total      ");
            strSql.Append(" From Dlyndx A,DlyData B,DlyDataDetail C,Color D,Size E," + strSql2 + strSqlB + "  ");
            strSql.Append(" Where A.vchcode=B.vchcode and (A.vchtype='11' Or A.vchtype='12' Or A.vchtype='45' Or A.vchtype='24'  or A.vchtype='222' Or A.vchtype='224' ) and A.RedWord='F' and A.Draft='2'    ");

            strSql.Append(" and  B.PTypeID=P.TypeID " + strSql3 + " AND B.Vchcode =C.Vchcode  AND B.DlyOrder =C.DlyOrder    ");

            strSql.Append(" AND C.SizeID =E.SizeId AND C.ColorID=D.ColorID  AND P.Deleted='0' and  BT.TypeID=A.BTypeID " + strSql1 + "  ");
            strSql.Append(" and A.Date>= '" + BeginDate + "' and A.Date<='" + EndDate + "' ");
            strSql.Append(" and P.TypeID LIKE '" + PTypeID_ + "%'  and BT.TypeID  Like  '" + BTypeID_ + "%'   ");
            strSql.Append("  And A.KTypeID like '" + KTypeID_ + "%' and A.ETypeID like  '" + ETypeID + "%'    ");
            // c.Qty is in the grouping, so lines with different quantities stay separate rows,
            // sorted by that quantity in descending order.
            strSql.Append(" GROUP BY  P.TypeID,P.UserCode,P.FullName, ");

            strSql.Append(" P.Unit1, D.ColorID,D.Name,E.SizeID,E.Name,  BT.TypeId,BT.UserCode,BT.FullName,c.Qty order by cast(c.Qty as DECIMAL(10,2)) desc  ");

            dt = SQLDBManger.getDbHelper(DbName).sql_table(strSql.ToString(), dt);
            return dt;
        }

        #region 应付分析账

        /// <summary>
        /// Payable counterpart of GetReceivableListfz, using account '0000200001' and passing
        /// STypeID_ as the branch to both procedures.
        /// </summary>
        public override DataTable GetPayableListfz(string DbName, string STypeID_, string starttime, string endtime, string BTypeID_, ref DataTable dtTotal)
        {
            Dictionary<string, object> pra = new Dictionary<string, object>
            {
                { "szSelect","Btype"},
                {"szAtypeid","0000200001"},
                {"szPtypeid","" },
                {"szBtypeid",BTypeID_ },
                {"szEtypeid","" },
                {"szKtypeid","" },
                {"Enddate", starttime },
                {"dQty","" },
                {"dTotal","" },
                {"BranchId",STypeID_},
                {"OperatorId","00000"},
                {"IsStop",0 },
                {"includeYS",0 },
                {"includeYF",0 },
                {"ViewAllStock",0 }
            };
            dtTotal = SQLDBManger.getDbHelper(DbName).sql_table_fzye("FZGetCurrentTotal", dtTotal, pra).Copy();
            // The opening balance's first cell is negated and stored back as text: -350 becomes
            // '350' and 120 becomes '-120'. A DBNull there would make Convert.ToDecimal throw.
            if (dtTotal != null && dtTotal.Rows.Count > 0)
            {
                decimal a = -Convert.ToDecimal(dtTotal.Rows[0][0]);
                dtTotal.Rows[0][0] = a.ToString();
            }
            // Same list parameters as the receivable version, apart from the account and Branchid.
            Dictionary<string, object> par = new Dictionary<string, object>
                    {
                        {"cMode","BK"},
                        {"szAtypeId","0000200001"},
                        {"szPtypeId",""},
                        {"szBtypeId",BTypeID_},
                        {"szEtypeId",""},
                        {"szKtypeId",""},
                        {"szPeriod",""},
                        {"szBeginData",starttime},
                        {"szEndData",endtime},
                        {"ifjs","0"},
                        {"ifstop",""},
                        {"ifdraft",""},
                        {"ifpost",""},
                        {"SaleTraitname",""},
                        {"deptid",""},
                        {"CustType",""},
                        {"Branchid",STypeID_},
                        {"OperatorId","00000"},
                        {"IncludeYSYF","1"},
                        {"attrib","-1"},
                        {"attribTypeid","-1"},
                        {"showDetail","0"},
                        {"IncludeOAP",""},
                        {"AtypeIDRecList",""},
                        {"ViewAllStock","7276192"}
                    };
            DataTable dt = new DataTable();
            dt = SQLDBManger.getDbHelper(DbName).sql_table_erpfz("FZMXZBGetAllList_CS", dt, par);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0].ToString() == "B")
                {
                    dt = new DataTable();
                }
            }
            return dt;
        }

        #endregion

        /// <summary>
        /// Rebuilds the price type, price limit, employee and unit tables on SQL Server. When
        /// typeid is '2', it then copies base data into the SQLite target through
        /// SQLiteFill.SQLiteDataFill. Any checked step that fails returns false at once, leaving
        /// earlier steps applied. Returns true when all steps pass, or when typeid is not '2' after
        /// the server-side steps.
        /// </summary>
        public override bool Belrator_PriceType_BasicInfoData_FillSqlite(string DbName, string connectstr, string typeid, string EditionName)
        {
            DbHelperSQL cnn = SQLDBManger.getDbHelper(DbName);
            int line = -1;

            bool result = false;
            StringBuilder strSql = new StringBuilder();
            #region 价格类型
            // The price type table is emptied and refilled from PriceType for enabled types plus
            // VipPrice, LSSJ1 and ZDSJ. ZDSJ is renamed '88881' and LSSJ1 'RetailPrice', the ids
            // the product price loops translate back. Types starting YSZK get an empty SaleOrBuy,
            // and type 'D' sets isDiscount '1'.
            strSql.Append(" Delete From Belrator_PriceType;");
            strSql.Append(" Insert Into Belrator_PriceType(PriceType,Type,SaleOrBuy,FullName,Comment,isDiscount )");
            strSql.Append(@" SELECT CASE WHEN PriceTypeID = 'ZDSJ' THEN '88881'  WHEN PriceTypeID = 'LSSJ1' THEN 'RetailPrice'  ELSE PriceTypeID END, 
                                                            CASE WHEN PriceTypeID = 'LSSJ1' THEN 'DefaultSalePrice' ELSE '' END,
                                                            CASE WHEN PriceTypeID LIKE 'YSZK%' THEN '' ELSE 'Sale'  END AS SaleOrBuy, 
                                                            PriceName AS FullName, DisplayName AS Comment,CASE WHEN type = 'D' THEN '1' ELSE '0' END
                                                         FROM  PriceType
                                                         WHERE PriceTypeID IN ( 
                                                                SELECT PriceType  FROM Belrator_PriceTypeEnabled 
                                                                UNION ALL SELECT 'VipPrice'
                                                                UNION ALL SELECT 'LSSJ1' 
                                                                UNION ALL SELECT 'ZDSJ' ) ");
            // Only a negative row count is treated as failure; zero inserted rows still continue.
            line = cnn.ExecuteSql(strSql.ToString());
            if (line < 0)
            {
                return result;
            }
            strSql.Length = 0;
            // PriceTypeID is copied from the renamed PriceType, and the RetailPrice row also takes
            // it as PriceName.
            strSql.Append(" Update Belrator_PriceType Set PriceTypeID=PriceType;");
            strSql.Append(" Update Belrator_PriceType Set PriceName=PriceType where PriceType='RetailPrice';");
            line = cnn.ExecuteSql(strSql.ToString());
            if (line < 0)
            {
                return result;
            }
            strSql.Length = 0;
            // FullName is refreshed from DisplayName where the ids still match the server table,
            // so the renamed RetailPrice and 88881 rows keep the PriceName they were inserted
            // with.
            strSql.Append("  update Belrator_PriceType set FullName =PriceType.DisplayName from PriceType  where PriceType.PriceTypeID=Belrator_PriceType.PriceTypeID;");
            line = cnn.ExecuteSql(strSql.ToString());
            if (line < 0)
            {
                return result;
            }
            strSql = new StringBuilder();
            // Login '00000' is reset to a price limit on every price type.
            strSql.Append(" delete from Belrator_UserPriceLimit WHERE LoginId='00000';  ");
            strSql.Append("  INSERT INTO Belrator_UserPriceLimit(LoginId,PriceType,FullName )  ");
            strSql.Append("    select '00000', PriceType,FullName from Belrator_PriceType  order by PriceTypeID     ");
            cnn.ExecuteSql(strSql.ToString());
            strSql.Length = 0;
            // The subquery has no link to the outer row, so employees are copied only while the
            // employee mirror table is completely empty. Only leaf employees and the root '00000'
            // are copied, and deleted ones are skipped.
            strSql.Append("  Insert Into Belrator_Employee(TypeID_,ParID,leveal,sonnum,Soncount,UserCode,FullName,NamePy) ");
            strSql.Append(" Select a.TypeID,a.ParID,a.Leveal,a.Sonnum,a.Soncount,a.UserCode,a.FullName,a.NamePy From Employee a  where not exists(select b.TypeID_ from Belrator_Employee b) and a.deleted='0'  and( a.sonnum='0' or a.typeid='00000');  ");
            line = cnn.ExecuteSql(strSql.ToString());
            if (line < 0)
            {
                return result;
            }
            #endregion

            #region 单位
            // New unit names from Unit1 are added once each, trimmed and grouped. UnitID_ is the
            // first five characters of a NEWID string, that is five hex digits, and the row is
            // stamped with the current time as text.
            strSql = new StringBuilder();
            strSql.Append(" Insert Into Belrator_Units(UnitID_,UserCode,FullName,xiwamaxtime)");
            // Names already in the unit table are skipped. Because the Unit2 pass runs after this
            // one, a name used in both columns is added only once.
            strSql.Append(" Select SUBSTRING(CAST(NEWID() AS VARCHAR(50)),1,5) as UnitID_,'' as UserCode,LTrim(RTrim(Unit1)) AS FullName,'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' From PType");
            strSql.Append(" Where Unit1 Is Not Null and LTrim(RTrim(Unit1)) Not In");
            strSql.Append(" (Select Distinct FullName From Belrator_Units)");
            strSql.Append(" Group By LTrim(RTrim(Unit1));");
            line = cnn.ExecuteSql(strSql.ToString());
            if (line < 0)
            {
                return result;
            }
            strSql.Length = 0;
            strSql.Append(" Insert Into Belrator_Units(UnitID_,UserCode,FullName,xiwamaxtime)");
            strSql.Append(" Select SUBSTRING(CAST(NEWID() AS VARCHAR(50)),1,5) as UnitID_,'' as UserCode,LTrim(RTrim(Unit2)) AS FullName,'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' From PType");
            strSql.Append(" Where Unit2 Is Not Null and LTrim(RTrim(Unit2)) Not In");
            strSql.Append(" (Select Distinct FullName From Belrator_Units)");
            strSql.Append(" Group By LTrim(RTrim(Unit2));");
            line = cnn.ExecuteSql(strSql.ToString());
            if (line < 0)
            {
                return result;
            }
            strSql.Length = 0;
            // Rows whose timestamp column is empty get the current time, so every unit row carries
            // one.
            strSql.Append(" update Belrator_Units set  xiwamaxtime='" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where xiwamaxtime=''  ");
            cnn.ExecuteSql(strSql.ToString());
            #endregion

            // Only typeid '2' exports to SQLite. Each block below fills one target table and stops
            // the whole method at the first failure.
            if (typeid == "2")
            {
                #region 客户类型

                string sql = "";
                // Accounts under three fixed prefixes and two fixed ids are exported. Parents
                // '00001' and '00002' become '00000', so their children appear as roots. Type is
                // '2' for id 0000100888, '1' for 0000200888, and '0' otherwise.
                sql = " Select BranchID as STypeID_,TypeID as TypeID_,case when  ParID='00001'  or ParID='00002' then '00000' else ParID end ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,updatetag XiWaMaxNumber,CASE WHEN TypeID='0000100888' THEN '2'  WHEN TypeID='0000200888' THEN '1'   ELSE  '0' END as Type  From AType Where (TypeID like '0000100003%' or TypeID like '0000100004%' or TypeID like '0000200888'  or TypeID like '0000100888') and Deleted='0'";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "AType", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 费用类别
                // Accounts under parent '0000400003' are exported, with that parent rewritten to
                // '00000'.
                sql = " Select TypeID as ATypeID,BranchID as STypeID_,TypeID as TypeID_,case when  ParID='0000400003'   then '00000' else ParID end ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,updatetag XiWaMaxNumber  From AType  Where (ParID like '0000400003%') and Deleted='0'  ORDER BY TypeID;";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "FeiYong", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 商品款号

                // Active products are exported with their barcode plan text and six attribute
                // slots. Each slot is filled by the attribute whose assist type is registered
                // under SysID 1 to 6.
                sql = @"select TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,rtrim(ltrim(BarCode)) as BarCode,FullName,Standard, 
                                        Type,Area,NamePy,'0' as UseLifeDay,'' as PerMitNo,ColorIdList,SizeIdList,PType.Comment,Porder RowIndex,IssueDate,updatetag XiWaMaxNumber, 
                                        '' Vendor,'' HaveStandard,'' NoStandard,SizeGroupid,ColorGroupid ,btypeid1 BTypeID_,BarCodePlan.PlanDetail BarPlan,
                                        ISNULL(AttributeId1.AttributeId,'') UserDefined1,ISNULL(AttributeId2.AttributeId,'') UserDefined2,ISNULL(AttributeId3.AttributeId,'') UserDefined3,ISNULL(AttributeId4.AttributeId,'') UserDefined4,ISNULL(AttributeId5.AttributeId,'') UserDefined5,ISNULL(AttributeId6.AttributeId,'') UserDefined6
                                    FROM PType 
                                                LEFT JOIN BarCodePlan ON  PType.FormatID=BarCodePlan.PlanId
                                                LEFT JOIN (  
	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=1
                                                ) AttributeId1 ON AttributeId1.PtypeId=PType.TypeID 
                                                LEFT JOIN (  
	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=2
                                                ) AttributeId2 ON AttributeId2.PtypeId=PType.TypeID 
                                                LEFT JOIN (  
	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=3
                                                ) AttributeId3 ON AttributeId3.PtypeId=PType.TypeID 
                                                LEFT JOIN (  
	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=4
                                                ) AttributeId4 ON AttributeId4.PtypeId=PType.TypeID 
                                                LEFT JOIN (  
	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=5
                                                ) AttributeId5 ON AttributeId5.PtypeId=PType.TypeID 
                                                LEFT JOIN (  
	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=6
                                                ) AttributeId6 ON AttributeId6.PtypeId=PType.TypeID 
                                    WHERE TypeID<>'00000' and stop='0' and deleted='0'";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "PType", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 尺码

                // Sizes, size groups, their relations and colours are exported in full, not only
                // changes, with tag '0'.
                sql = " Select SizeID,Name as SizeName,BarCode,SysRow,Remark as Comment,UpdateTag XiWaMaxNumber ,'0' tag,[Order]  From SIZE";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "SIZE", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 尺码组

                sql = " select sizegroupid,name,remark,  updatetag XiWaMaxNumber,'0' tag  from sizegroup";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "sizegroup", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 尺码关系
                // Relations carry only the group id, size id and rec, with no change tag.
                sql = " select sizegroupid,sizeid,rec  from SizeGroupRelation";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "SizeGroupRelation", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 颜色

                sql = " Select ColorID,Name as ColorName,BarCode,SysRow,Remark as Comment,UpdateTag XiWaMaxNumber,'0' tag,[Order] From Color";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "Color", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 多单位商品

                // Marker 0 asks the unit procedure for all rows, unlike GetPTypeUnitCYList, which
                // passes the client's marker.
                sql = " EXEC PR_Belrator_UpdateUnitsPrice @SysType=1,@IxveRixMaxNum=0";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "PTypeUnit", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 商品条码

                // The barcode source follows the BraCodeType setting. One value selects PtypeBar
                // full barcodes, another selects MultiBarList barcodes, and anything else,
                // including a missing row, exports the union of both. Only base units (UnitNum
                // '1') and non-empty codes are exported.
                DataTable barType = cnn.Query("SELECT  TypeValues FROM  Belrator_Sysdata WHERE TypeName='BraCodeType'").Tables[0];
                if (barType != null && barType.Rows.Count > 0 && barType.Rows[0][0].ToString() == "系统码")
                {
                    sql = " select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, " +
                        "'' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment  " +
                        "from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e " +
                        "where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID " +
                        " and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' AND b.FullBarCode<>''";
                }
                else if (barType != null && barType.Rows.Count > 0 && barType.Rows[0][0].ToString() == "厂家码")
                {
                    // MultiBarList rows get SysRow Pri+1, which keeps them distinct from PtypeBar
                    // rows with the same Pri.
                    sql = " select b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri+1 AS SysRow,'' as Comment  from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' AND b.BarCode<>'' ";
                }
                else
                {
                    sql = " select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, " +
                        "'' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment  " +
                        "from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e " +
                        "where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID " +
                        " and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' AND b.FullBarCode<>'' UNION ALL " +
                        "select b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, " +
                        "'' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri+1 AS SysRow,'' as Comment  from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' AND b.BarCode<>'' ";
                }

                result = SQLiteFill.SQLiteDataFill(cnn, sql, "PTypeBarCode", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 往来单位
                // Business units under six prefixes are exported with their distribution price
                // type, where LSSJ1 becomes RetailPrice. ZT is '2' for 00001 or 00007, '1' for
                // 00002 or 00006, '4' for 00004, and '3' otherwise. GROUP BY merges identical rows
                // produced by the distribution join.
                sql = " Select B.BranchID as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address as Area,tel1 as Tel,Person,tel2 as MoPhone,PostCode,taxno as TaxNumber,Account as BankAccount, Bank as BankName,faxno as Fax,Email,NamePy,Case bb.PriceTypeid When 'LSSJ1' Then 'RetailPrice' ELSE bb.PriceTypeid   End  AS PriceType,Comment,0 ROWINDEX,ARTotal,APTotal,'0' AS ArApDate,'0' as IsClient  ,'' Address ,CASE WHEN typeid LIKE '00001%' OR TypeId LIKE '00007%' THEN '2' WHEN typeid LIKE '00002%' OR TypeId LIKE '00006%' THEN '1' WHEN typeid LIKE '00004%' THEN '4' ELSE '3' END AS ZT ,0 ROWINDEX ,Address,b.updatetag XiWaMaxNumber,'' ETypeID   ,  isnull(bb.DiscountTypeId,'0')  AS DiscountType,b.ARWarnUp ARLimit From BType b LEFT JOIN BtypeDistribute bb  ON b.TypeId=bb.BtypeId    where TypeID<>'00000' and (  TypeId LIKE '00001%' OR TypeId LIKE '00002%' OR TypeId LIKE '00003%'  OR TypeId LIKE '00006%' OR TypeId LIKE '00004%' OR TypeId LIKE '00007%')  and deleted='0' and stop='0'     group by TypeID,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address,tel1,Person,tel2,PostCode,taxno,Account    ,Bank,faxno,Email,NamePy ,bb.PriceTypeid,Comment,ARTotal,APTotal,typeid ,UpdateTag, bb.DiscountTypeId,b.ARWarnUp,B.BranchID ";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "BType", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 员工

                // Employees with IsEmployee '0' for the root '00000' and '1' for everyone else.
                sql = " Select BranchId as STypeID_,Case when TypeID='00000' Then '0' Else '1' End as IsEmployee, TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Tel,address as Area,'' as Birthday,NamePy,Comment,0 ROWINDEX,updatetag XiWaMaxNumber From Employee where deleted='0' and stop='0'   ";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "Employee", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion
                #region 仓库

                // Stores other than '00000' and '99999' that are not deleted.
                sql = " Select BranchID as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,0 ROWINDEX,updatetag XiWaMaxNumber From Stock where TypeID!='00000' and TypeID!='99999' and Deleted='0'";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "Stock", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion
                #region 部门

                sql = " Select BranchID as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,0 ROWINDEX,updatetag XiWaMaxNumber From Department where deleted='0' and TypeID!='00000' ";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "Department", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 期初数据

                // Opening stock lines are joined from the stock header and detail tables by
                // OrderID.
                sql = " Select A.KTypeID as KTypeID_,A.PTypeID as PTypeID_,B.ColorID,B.SizeID, '' as GoodsNumber,'' as ProduceDate, '' as ValidDate,'' as InOutFactoryDate,GoodsOrder,'0' as IsPrivateAdd,B.Qty,Price,B.Total  From GoodsStocks A,Goodsstockdetail B where A.OrderID=B.OrderID";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "GoodsStocks", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 仓店管理

                // Branches are exported with two price settings from the distribution table, Type
                // 0 as retail and Type 4 as send. ZDSJ and LSSJ1 become '88881' and RetailPrice,
                // spaces are removed, and nulls become ''.
                sql = @"Select BranchType as BranchType,Branch.BranchID as TypeID_,'' AS Type,'' AS TypeName,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address, 
                                        '' as Person,Tel,'' as MoPhone,NamePy as NamePy,Comment,UpdateTag XiWaMaxNumber,
                                       REPLACE(ISNULL(CASE WHEN retailorice.PriceTypeID ='ZDSJ' THEN '88881' WHEN retailorice.PriceTypeID ='LSSJ1' 
                                            THEN 'RetailPrice'  ELSE retailorice.PriceTypeID  END,''),' ','') RetailPriceType,
                                       REPLACE(ISNULL(retailorice.DiscountTypeId,''),' ','') RetailDiscountType,
                                       REPLACE(ISNULL(CASE WHEN SendPrice.PriceTypeID ='ZDSJ' THEN '88881' WHEN SendPrice.PriceTypeID ='LSSJ1' 
                                            THEN 'RetailPrice'  ELSE SendPrice.PriceTypeID  END,''),' ','') SendPriceType,
                                       REPLACE(ISNULL(SendPrice.DiscountTypeId,''),' ','') SendDiscountType
                                    From Branch 
                                        LEFT JOIN BtypeDistribute retailorice ON Branch.BranchID=retailorice.BranchId AND retailorice.Type=0
	                                    LEFT JOIN BtypeDistribute SendPrice ON Branch.BranchID=SendPrice.BranchId AND SendPrice.Type=4
                                    where Branch.BranchID!='00000' and Deleted='0';";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "SType", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 会员类型

                // Card types with IsStop '1' that appear in VipCardbound.
                sql = @"SELECT OrderID AS VipTypeID,Name AS VipCardName, 
                                        '' AS DisType, '' DisName,''AS PriceType,''AS PriceName,'' as VipCardJF,Comment 
                                   From VipCardTypes where IsStop='1'  AND OrderID IN (SELECT  CardTypeId FROM VipCardbound)";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "Belrator_VipCardType", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion

                #region 会员卡
                // Cards that are not deleted, with dates in SQL Server style 120, that is
                // yyyy-mm-dd hh:mi:ss.
                sql = @"SELECT VS.CardID AS VipCardID,VS.CardNo AS VipCardNO,VS.HolderName AS VipPerson,VS.HolderPY AS NamePy, 
                                        vs.BtypeID AS BTypeID,VS.CardTypeID AS VipTypeID,ISNULL(vs.Sex,'') AS SexType, 
                                        Convert(Varchar(100),VS.Birthday,120)AS VipBirthday,VS.HolderTel AS VipTel,VS.HolderAdd AS VipAddress,
                                        '' AS PostCode,VS.HolderID AS VipIDCard,'' AS Distribute, 
                                        Convert(Varchar(100),VS.makedate,120)AS CreateDate,Convert(Varchar(100),VS.validdate,120)AS EndDate, ''as VipCardName,'' as VipCardName, 
                                    VS.Comment,0 xiwamaxnumber FROM VipCardTypes VT,VipCards VS 
                                    WHERE VT.OrderID=VS.CardTypeID and VS.Deleted='0';";
                result = SQLiteFill.SQLiteDataFill(cnn, sql, "Belrator_VipCardInfo", connectstr, EditionName);
                if (!result)
                {
                    return false;
                }
                #endregion
            }


            // The non-export path also ends here, so callers cannot tell from the result whether
            // SQLite was filled.
            return true;
        }

        /// <summary>
        /// Builds the row count matching PTypeBarCodeCYListSqlS for the same setting table, so
        /// callers can work out how many 500000-row pages to request. Unlike the SQLite export,
        /// neither method drops empty codes, so the count and the pages agree.
        /// </summary>
        public string PTypeBarCodeCYListSqlCount(DataTable barTypeDT) {

            string barsql = "";
            if (barTypeDT != null && barTypeDT.Rows.Count > 0 && barTypeDT.Rows[0][0].ToString() == "系统码")
            {
                barsql = " select COUNT(b.PtypeID)  from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1'";
            }
            else if (barTypeDT != null && barTypeDT.Rows.Count > 0 && barTypeDT.Rows[0][0].ToString() == "厂家码")
            {
                barsql = " select COUNT(b.PtypeID)  from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' ";
            }
            else
            {
                // In union mode the count runs over the full UNION ALL, so a code in both sources
                // counts twice, matching the paged rows.
                barsql = "   select COUNT(T.PtypeID) FROM (select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment  from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' UNION ALL select b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri+1 AS SysRow,'' as Comment  from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' ) T ";
            }
            
            return barsql;
        }
        /// <summary>
        /// Builds the SQL for one page of barcode rows. ROW_NUMBER over PtypeID numbers the rows,
        /// and the outer select keeps page index.
        /// </summary>
        public string PTypeBarCodeCYListSqlS(DataTable barTypeDT, int index,DbHelperSQL dbHelper)
        {

            string barsql = "";
            if (barTypeDT != null && barTypeDT.Rows.Count > 0 && barTypeDT.Rows[0][0].ToString() == "系统码")
            {
                barsql = string.Format(@"SELECT ROW_NUMBER()OVER(ORDER BY B.PtypeID) SID,b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_,
                                            '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment 
                                            FROM PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e 
                                            WHERE b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID 
                                             and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' ");
            }
            else if (barTypeDT != null && barTypeDT.Rows.Count > 0 && barTypeDT.Rows[0][0].ToString() == "厂家码")
            {
                barsql = string.Format(@"select ROW_NUMBER()OVER(ORDER BY B.PtypeID) SID,b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_,
                                            '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri+1 AS SysRow,'' as Comment 
                                            from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e 
                                            where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID 
                                            and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' ");
            }
            else
            {
                barsql = string.Format(@"SELECT ROW_NUMBER()OVER(ORDER BY B.PtypeID) SID,B.PTypeID_, B.FullBarCode, B.ColorID, B.ColorName, B.UnitID_,
                                                   B.ColorBar, B.SizeID, B.SizeName, B.SizeBar, B.SysRow, B.Comment 
                                            FROM (        
                                            select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_,
                                            '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment 
                                            from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e 
                                            where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID 
                                            and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1'
                                            UNION ALL
                                            select b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_,
                                            '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri+1 AS SysRow,'' as Comment 
                                            from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e 
                                            where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID 
                                            and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1'
                                            ) B ");
            }

            // Page index covers SID index*500000+1 through (index+1)*500000: index 0 gives 1 to
            // 500000, and index 2 gives 1000001 to 1500000.
            return string.Format("  SELECT T.PTypeID_, T.FullBarCode, T.ColorID, T.ColorName, T.UnitID_,T.ColorBar, T.SizeID, T.SizeName, T.SizeBar, T.SysRow, T.Comment FROM ({0}) T WHERE SID BETWEEN {1} AND {2}", barsql, index * 500000 + 1, (index + 1) * 500000);
        }

        #region 往来分析账
        /// <summary>
        /// Returns account movements between two dates for accounts under ATypeID_, and through
        /// dtTotal the summed total before BeginDate. Branch limits come from STypeID_ or from the
        /// user's branch rights.
        /// </summary>
        public override DataTable GetATypeTotalDetailList(string DbName, string BeginDate, string EndDate, string STypeID_, string ATypeID_, string UserID, ref DataTable dtTotal)
        {
            // The ref flags, ANum and SNum among them, can be replaced by GetUserPower before they
            // pick the joins.
            GetUserPower(DbName, UserID, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);


            StringBuilder strSql = new StringBuilder();
            string sbSql_2 = "";
            string sbSqlDefB = "";
            if (UserID == "00000")
            {
                sbSqlDefB = " DlyA    ";
            }
            // ANum decides sbSqlDefB, so it overrides the value set for UserID '00000' just above.
            if (ANum == "1")
            {
                sbSqlDefB = " DlyA    ";
            }
            else
            {
                sbSqlDefB = " DlyA   left join (SELECT RightID,RState FROM dbo.Belrator_ARight where Etypeid='" + UserID + "'  GROUP BY Etypeid,RightID,RState) wa on DlyA.atypeid=wa.RightID   ";
            }
            // The opening total is ISNULL(SUM), so no earlier movement gives 0 rather than null.
            strSql.Append(" SELECT ISNULL(SUM(total), 0) total  ");

            strSql.Append(" FROM   " + sbSqlDefB);

            strSql.Append(" WHERE   EXISTS ( SELECT 1 ");
            // Rows are kept only when their branch appears in FN_GetPowerRangeBCList for the user
            // with '00001'.
            strSql.Append("  FROM   FN_GetPowerRangeBCList('" + UserID + "', '00001') ");

            strSql.Append("  WHERE  BranchID = dlya.branchid ) ");

            strSql.Append("  AND [date] < '" + BeginDate + "' " + sbSql_2);

            // LEFT(atypeid, LEN(x)) = x is a prefix test: '00001' matches '0000100005' but not
            // '0000200001'.
            strSql.Append("  AND LEFT(atypeid,  LEN('" + ATypeID_ + "')) = '" + ATypeID_ + "' ");

            SQLDBManger.getDbHelper(DbName).sql_table(strSql.ToString(), dtTotal);
            string STypeIDIN = "";
            // A comma list in STypeID_ becomes an IN list: 'A,B' gives ('A','B'). Without one,
            // users lacking full branch rights (SNum not '1') are limited to branches in their
            // rights table.
            if (!string.IsNullOrEmpty(STypeID_))
            {
                STypeIDIN = "  and  a.BranchID in ('" + STypeID_.Replace(",", "','") + "') ";
            }
            else
            {
                if (SNum != "1")
                {
                    STypeIDIN = "  and  a.BranchID in (SELECT RightID FROM  Belrator_SRight WHERE Etypeid='" + UserID + "')  ";
                }
            }
            strSql = new StringBuilder();
            // Each row splits the signed total into Increase and Reduce: 120 gives 120 and 0, and
            // -45 gives 0 and 45.
            strSql.Append(" SELECT dn.BtypeId BtypeID,btype.FullName BfullName, dn.EtypeId EtypeID,Employee.FullName EfullName,   a.TypeID AtypeID, dn.Date,  a.[fullname] AfullName,  da.[vchcode],  da.[vchtype] BillTypeID,VchType.Name BillTypeName, ISNULL(da.[total], 0) AS Total,  CASE WHEN da.total > 0 THEN ISNULL(da.total, 0)  ");
            strSql.Append("   ELSE 0   END AS Increase,  CASE WHEN da.total < 0 THEN ABS(ISNULL(da.total, 0))  ELSE 0 END AS Reduce,  da.[date], ISNULL(dn.[number], '') AS number,  ");
            strSql.Append("  ISNULL(dn.[summary], '') AS comment,  dn.redold,   da.redword   ");
            strSql.Append("  FROM    ( SELECT    *   FROM      atype    WHERE     [deleted] <> 1   ) a,   ( SELECT * FROM          " + sbSqlDefB);
            strSql.Append("  WHERE      Date<= '" + EndDate + "'   AND Date >= '" + BeginDate + "'  ) da LEFT JOIN dbo.VchType ON da.VchType=VchType.VchType,");
            strSql.Append(" ( SELECT * FROM      DlyNdx    WHERE     Date <= '" + EndDate + "'   AND Date >= '" + BeginDate + "' ) dn ");
            strSql.Append(" LEFT JOIN dbo.Employee ON Employee.TypeID=dn.EtypeId  LEFT JOIN dbo.Btype ON btype.TypeId=dn.BtypeId  ");
            // LIKE here has no wildcard, so after the prefix cut it acts as an equality test.
            strSql.Append(" WHERE   LEFT(da.[atypeId], LEN('" + ATypeID_ + "')) LIKE '" + ATypeID_ + "'   ");
            strSql.Append(" AND da.[vchcode] = dn.[vchcode]    AND a.[typeid] = da.[atypeid]   AND a.BranchID = da.BranchId  " + STypeIDIN);
            DataTable myDs = new DataTable();

            return SQLDBManger.getDbHelper(DbName).sql_table(strSql.ToString(), myDs);

        }

        #endregion



        /// <summary>
        /// Returns the detail lines of one or more bills for display. IsBusiness picks the table
        /// family: Wooldraft reads the saved-draft tables (BakDly), Woolprocess reads posted data
        /// (DlyData or DlyA), and Woolorder reads order tables. BillTypeID then picks column
        /// shapes. Quantities and money are returned as text.
        /// </summary>
        public override DataTable GetBusinessBillListReport(string DbName, string SortID, string UsedType, string IsBusiness, string BillTypeID, string BillNumberID)
        {
            StringBuilder strSql = new StringBuilder();

            DataTable dt = new DataTable();
            // Both values are bound as parameters. BillNumberIDList, spliced into IN(...) lists,
            // comes from InParameters, which receives ps.
            List<SqlParameter> ps = new List<SqlParameter> { TextParameter("@BillTypeID", BillTypeID), TextParameter("@BillNumberID", BillNumberID) };
            string BillNumberIDList = InParameters("@BillNumberID", BillNumberID, ps);

            #region Sort
            // Without a valid SortID, lines keep their entry order by phrows and dlyorder.
            string strSort = " order by a.phrows,a.dlyorder   ";

            // UnitQty, Total and Price are built as text, so the rows are sorted by the numbers
            // they come from; SQL Server takes a select alias in ORDER BY only on its own, not
            // inside an expression such as a cast.
            if (SortID != null)
            {
                if (SortID.ToString().Trim() == "1")
                {
                    strSort = " order by abs(e.Qty) desc ";
                }
                else if (SortID.ToString().Trim() == "2")
                {
                    strSort = " order by abs(e.Qty) asc  ";
                }
                else if (SortID.ToString().Trim() == "3")
                {
                    strSort = " order by abs(e.total) desc  ";
                }
                else if (SortID.ToString().Trim() == "4")
                {
                    strSort = " order by abs(e.total) asc  ";
                }
                else if (SortID.ToString().Trim() == "5")
                {
                    strSort = " order by abs(a.Price) desc  ";
                }
                else if (SortID.ToString().Trim() == "6")
                {
                    strSort = " order by abs(a.Price) asc  ";
                }
            }

            #endregion
            switch (IsBusiness)
            {

                // Draft branches match every bill number in the IN list.
                case "Wooldraft":
                    // Type 218 excludes stock '99999' and returns UsedType as stored.
                    if (BillTypeID == "218")
                    {
                        strSql.Append("  select   abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder, a.vchcode  Vchcode,a.UsedType,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,b.TypeID PTypeId, b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        // Both CASE branches yield the same decimal(20,8) text, so a whole 3 and
                        // 3.5 come out as '3.00000000' and '3.50000000'.
                        strSql.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strSql.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strSql.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strSql.Append("  Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        // DiscountPrice is Price times Discount/100: price 80 at discount 90 gives
                        // 72, and DiscountTotal is ABS(72 times qty), so qty -3 gives 216. The
                        // Discount column itself is the fraction, 0.9.
                        strSql.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strSql.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        strSql.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strSql.Append(" BakDly   ");
                        // The unit row is matched as SingleUnit+1, so SingleUnit 0 picks unit 1.
                        // Unit text is Unit1 for unit '0', Unit2 for '1', and null otherwise.
                        strSql.Append(" a left join Stock  s on s.typeid =a.ktypeid left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
                        strSql.Append(" bakdlydetail e,size c,color d,  ");
                        strSql.Append(" ptype b   where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID  and s.TypeID<>'99999'  ");
                        strSql.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder    ");
                        strSql.Append("and a.vchcode in(" + BillNumberIDList + ") and a.vchtype=@BillTypeID   " + strSort);
                    }
                    // Type 24 reads its stocks from the bill header: UsedType '1' lines show the
                    // first stock (ktypeid), and other lines the second (KtypeId2).
                    if (BillTypeID == "24")
                    {
                        strSql.Append("  select   abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode Vchcode,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,a.UsedType,case when a.UsedType='1' THEN s.usercode  else    stock.usercode   end KTypeCode,  ");
                        strSql.Append("   case when a.UsedType='1' THEN s.fullname  else    stock.fullname   end KTypeName, b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strSql.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strSql.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strSql.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strSql.Append("  Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        strSql.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strSql.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        strSql.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strSql.Append(" BakDly a left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
                        strSql.Append(" bakdlydetail e,size c,color d,  ");
                        strSql.Append(" ptype b ,dlyndx l left join Stock  s on s.typeid =l.ktypeid left join stock on stock.TypeID=l.KtypeId2  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strSql.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder   ");
                        strSql.Append("and a.vchcode in(" + BillNumberIDList + ") and a.vchtype=@BillTypeID  and a.Vchcode=l.Vchcode " + strSort);
                    }
                    else if (BillTypeID == "4")
                    {
                        // Type 4 lists accounts instead of products, so product, unit, quantity,
                        // colour and size columns are blank and totals come from the row itself.
                        // GROUP BY merges identical lines, and no sort is appended.
                        strSql.Append("    select a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode Vchcode,a.AtypeId  PTypeId,atype.UserCode PTypeCode,Atype.FullName AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, '' Unit,'' unitID_,     ");
                        strSql.Append("  '' UnitQty,      CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(18,2))  ");
                        strSql.Append("  as varchar(20))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,     CASE WHEN Cast( abs(a.total)    ");
                        strSql.Append("  as int)=  abs(a.total)  THEN Cast(Cast(  abs(a.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(a.total)    ");
                        strSql.Append("  as decimal(20,8)) as varchar(2000)) END as Total,      Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as   ");
                        strSql.Append("   Discount,     CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  ");
                        strSql.Append("    as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS   ");
                        strSql.Append("    DiscountPrice,      CASE WHEN Cast(abs(a.Price*(a.Discount/100)) as int)= abs(a.Price*(a.Discount/100)) THEN   ");
                        strSql.Append("    Cast(Cast( abs(a.Price*(a.Discount/100))  as decimal(20,8)) as varchar(2000))     ");
                        strSql.Append("   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)) as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,      ");
                        strSql.Append("   '' Retailprice,    '0'  AS Remark, a.comment  ,'' BarCode, '' ColorID,'' Color,'' SizeID,'' Size  from      BakDly    a left join   ");
                        strSql.Append("     Stock  s on s.typeid =a.ktypeid    left join Atype on a.AtypeId=Atype.TypeID    ");
                        strSql.Append(" where a.vchcode in(" + BillNumberIDList + ") and a.vchtype=@BillTypeID  GROUP by a.VipDiscount,a.DlyOrder ,a.vchcode ,a.AtypeId  ,atype.UserCode ,Atype.FullName,s.usercode, s.fullname , a.Price,a.total,a.Discount,a.comment ");
                    }
                    else if (BillTypeID == "12" || BillTypeID == "100")
                    {
                        strSql.Append("  select  abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode Vchcode,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strSql.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strSql.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strSql.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strSql.Append("  Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        strSql.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strSql.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        // For types 12 and 100 in drafts, UsedType is derived as 2 for a positive
                        // total and 1 otherwise.
                        strSql.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,    '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size,case when e.total>0 then 2 else 1 end as UsedType  from     ");
                        strSql.Append(" BakDly   ");
                        strSql.Append(" a left join Stock  s on s.typeid =a.ktypeid  left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)   ,  ");
                        strSql.Append(" bakdlydetail e,size c,color d,  ");
                        strSql.Append(" ptype b  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strSql.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder    ");
                        strSql.Append("and a.vchcode in(" + BillNumberIDList + ") and a.vchtype=@BillTypeID   " + strSort);
                    }
                    else if (BillTypeID == "35" || BillTypeID == "36" || BillTypeID == "66")
                    {
                        // Account lines of types 35, 36 and 66 need UsedType '1' and an account in
                        // the same branch.
                        strSql.Append(" select  a.Vchcode Vchcode,a.comment, a.dlyorder   OrderID,'' PassQty, '' AS PTypeId,at.UserCode PTypeCode, at.name PTypeName,'' KTypeCode,'' KTypeName,'' Unit,'' unitID_,'' UnitQty,'' Price,CASE WHEN Cast( abs(a.total)  as int)=  abs(a.total)");
                        strSql.Append(" THEN Cast(Cast(  abs(a.total)  as decimal(22,8)) as varchar(200))  ELSE Cast(Cast(  abs(a.total)  ");
                        strSql.Append(" as decimal(22,8)) as varchar(200)) END as Total,'' Discount,'' DiscountPrice,'' DiscountTotal,'' Retailprice,  '0' AS Remark,'' BarCode from BakDly a,Atype at  where a.usedtype='1' and  a.vchcode in ( " + BillNumberIDList + ") and a.vchtype=@BillTypeID ");
                        // UnitQty and Price are blank here, so SortID 1, 2, 5 and 6 keep the line order.
                        strSql.Append(" and a.atypeid=at.typeid  AND a.BranchId=at.BranchID" + (strSort.Contains("e.Qty") || strSort.Contains("a.Price") ? " order by a.phrows,a.dlyorder   " : strSort.Replace("e.total", "a.total")));
                    }
                    else
                    {
                        strSql.Append("  select  abs(e.Tax_Total) Tax_Total,a.comment,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode Vchcode,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,A.UsedType, b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strSql.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strSql.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strSql.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strSql.Append("  Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        strSql.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strSql.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        strSql.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,  '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strSql.Append(" BakDly   ");
                        strSql.Append(" a left join Stock  s on s.typeid =a.ktypeid  left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)   ,  ");
                        strSql.Append(" bakdlydetail e,size c,color d,  ");
                        strSql.Append(" ptype b  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strSql.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder    ");
                        strSql.Append("and a.vchcode in(" + BillNumberIDList + ") and a.vchtype=@BillTypeID   " + strSort);
                    }
                    break;
                // Posted branches mostly match the single bill number through @BillNumberID rather
                // than the IN list.
                case "Woolprocess":
                    if (BillTypeID == "218")
                    {
                        strSql.Append(" select  abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode Vchcode,a.UsedType,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strSql.Append(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strSql.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strSql.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strSql.Append(" Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,     ");
                        strSql.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strSql.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        strSql.Append(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,  '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strSql.Append(" DlyData  ");
                        strSql.Append(" a left join Stock  s on s.typeid =a.ktypeid left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  ,  ");
                        strSql.Append(" DlyDataDetail e,size c,color d,  ");
                        strSql.Append(" ptype b   where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID  and s.TypeID<>'99999'  and a.usedtype='1'    ");
                        strSql.Append(" and  e.SizeID=c.SizeID   and a.DlyOrder=e.DlyOrder   ");
                        // Type 218 here keeps only UsedType '1' lines and also excludes stock
                        // '99999'.
                        strSql.Append("and a.vchcode=@BillNumberID and a.vchtype=@BillTypeID   " + strSort);
                    }
                    if (BillTypeID == "24")
                    {
                        // KTypeCode and KTypeName appear twice in this select, first from the
                        // UsedType-based CASE and then from s.
                        strSql.Append("select   abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode Vchcode,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,a.UsedType,case when a.UsedType='1' THEN s.usercode  else    stock.usercode   end KTypeCode,case when a.UsedType='1' THEN s.fullname  else    stock.fullname   end KTypeName,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strSql.Append("CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strSql.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strSql.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strSql.Append("  Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,     ");
                        strSql.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strSql.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        strSql.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice, '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strSql.Append(" DlyData a left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
                        strSql.Append(" DlyDataDetail e,size c,color d,  ");
                        strSql.Append(" ptype b, dlyndx l left join Stock  s on s.typeid =l.ktypeid left join stock on stock.TypeID=l.KtypeId2  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strSql.Append(" and  e.SizeID=c.SizeID   and a.DlyOrder=e.DlyOrder    ");
                        strSql.Append("and a.vchcode=@BillNumberID and a.vchtype=@BillTypeID   and a.Vchcode=l.Vchcode  " + strSort);
                    }
                    else if (BillTypeID == "4")
                    {
                        // Type 4 on posted data reads DlyA account lines with a non-empty
                        // UsedType. VipDiscount is fixed '100', and only Total carries a value.
                        strSql.Append("    select  '100' VipDiscount,a.DlyOrder DlyOrder,a.vchcode Vchcode,a.AtypeId PTypeId,atype.UserCode PTypeCode,Atype.FullName AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, '' Unit,'' unitID_,    ");
                        strSql.Append("   '' UnitQty,      ");
                        strSql.Append("   '' Price,     CASE WHEN Cast( abs(a.total)      as int)=  abs(a.total)  ");
                        strSql.Append("     THEN Cast(Cast(  abs(a.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(a.total)  ");
                        strSql.Append("       as decimal(20,8)) as varchar(2000)) END as Total, ");
                        strSql.Append("         ''    Discount,    ''       DiscountPrice,      ");
                        strSql.Append("         '' DiscountTotal, ");
                        strSql.Append("                  '' Retailprice,   '0'  AS Remark,'' BarCode, '' ColorID,'' Color,'' SizeID,'' Size  from      DlyA    a ");
                        strSql.Append("   left join        Stock  s on s.typeid =a.ktypeid    left join Atype on a.AtypeId=Atype.TypeID  ");
                        strSql.Append("   where a.vchcode=@BillNumberID and a.vchtype=@BillTypeID  and a.UsedType<>''     ");
                        strSql.Append("     GROUP by a.DlyOrder ,a.vchcode ,a.AtypeId  ,atype.UserCode ,Atype.FullName,s.usercode, s.fullname ,a.total,a.comment ");
                    }
                    else if (BillTypeID == "12" || BillTypeID == "100")
                    {
                        strSql.Append("  select  abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode Vchcode,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strSql.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strSql.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strSql.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strSql.Append("  Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,     ");
                        strSql.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strSql.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        // For posted types 12 and 100, UsedType is 2 for a negative total and 1
                        // otherwise, the opposite sign test from the draft branch.
                        strSql.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size,case when e.total<0 then 2 else 1 end as UsedType  from     ");
                        strSql.Append("DlyData  ");
                        strSql.Append(" a left join Stock  s on s.typeid =a.ktypeid left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
                        strSql.Append(" DlyDataDetail e,size c,color d,  ");
                        strSql.Append(" ptype b   where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strSql.Append(" and  e.SizeID=c.SizeID   and a.DlyOrder=e.DlyOrder    ");
                        strSql.Append("and a.vchcode=@BillNumberID and a.vchtype=@BillTypeID " + strSort);
                    }
                    else if (BillTypeID == "35" || BillTypeID == "36" || BillTypeID == "66" || BillTypeID == "125")
                    {
                        // Types 35, 36, 66 and 125 read DlyA for every bill in the IN list and
                        // sort by dlyorder, ignoring SortID.
                        strSql.Append(" select '100' VipDiscount, a.Vchcode Vchcode,a.comment, a.dlyorder   OrderID,'' PassQty, '' AS PTypeId,at.UserCode PTypeCode, at.name PTypeName,'' KTypeCode,'' KTypeName,'' Unit,'' unitID_,'' UnitQty,'' Price,CASE WHEN Cast( abs(a.total)  as int)=  abs(a.total)");
                        strSql.Append(" THEN Cast(Cast(  abs(a.total)  as decimal(22,8)) as varchar(200))  ELSE Cast(Cast(  abs(a.total)  ");
                        strSql.Append(" as decimal(22,8)) as varchar(200)) END as Total,'' Discount,'' DiscountPrice,'' DiscountTotal,'' Retailprice, '0' AS Remark,'' BarCode from DlyA a,Atype at  where a.usedtype='1' and  a.vchcode in ( " + BillNumberIDList + ") and a.vchtype=@BillTypeID ");
                        strSql.Append(" and a.atypeid=at.typeid  AND a.BranchId=at.BranchID order by a.dlyorder");
                    }
                    else if (BillTypeID == "17")
                    {
                        // Type 17 keeps only lines whose UsedType is empty.
                        string strUsedType = " and a.Usedtype='' ";
                        strSql.Append("  select   abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode Vchcode,a.UsedType,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strSql.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strSql.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strSql.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        // Type 17 sends Discount as 1 and the raw Price and signed total as
                        // DiscountPrice and DiscountTotal, numeric rather than text.
                        strSql.Append("   1 Discount ,a.Price AS DiscountPrice,e.total AS DiscountTotal,   ");
                        strSql.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strSql.Append("DlyData  ");
                        strSql.Append(" a left join Stock  s on s.typeid =a.ktypeid left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
                        strSql.Append(" DlyDataDetail e,size c,color d,  ");
                        strSql.Append(" ptype b   where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strSql.Append(" and  e.SizeID=c.SizeID   and a.DlyOrder=e.DlyOrder    ");
                        strSql.Append("and a.vchcode=@BillNumberID and a.vchtype=@BillTypeID" + strUsedType + "  " + strSort);
                    }
                    else
                    {
                        strSql.Append("  select  abs(e.Tax_Total) Tax_Total,a.comment,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode Vchcode,a.UsedType,abs(e.[Convert]) Preferential, abs(a.BargainTotal) BargainTotal,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        strSql.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        strSql.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        strSql.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        strSql.Append("  Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,     ");
                        strSql.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        strSql.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        strSql.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        strSql.Append("DlyData  ");
                        strSql.Append(" a left join Stock  s on s.typeid =a.ktypeid left join Belrator_PTypeUnits wpu on wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
                        strSql.Append(" DlyDataDetail e,size c,color d,  ");
                        strSql.Append(" ptype b   where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        strSql.Append(" and  e.SizeID=c.SizeID   and a.DlyOrder=e.DlyOrder    ");
                        strSql.Append("and a.vchcode=@BillNumberID and a.vchtype=@BillTypeID  " + strSort);
                    }
                    break;

                // Orders use the same IN list and group lines to merge duplicates produced by the
                // joins, ordering by dlyorder regardless of SortID.
                case "Woolorder":
                    // PayMoneyAccount is a scalar subquery, so if more than one UsedType '2' row
                    // matches, SQL Server raises an error for the whole query.
                    strSql.Append("    select   abs(bdtil.Tax_Total) Tax_Total,'100' VipDiscount,abs(bdtil.BargainTotal) BargainTotal, abs(bdtil.[Convert]) Preferential,a.ColorId ColorID,color.Name Color,bdtil.SizeID SizeID,size.Name Size,  a.Vchcode,a.comment ,wu.UnitID_ unitID_, '1' UnitRate, a.DlyOrder OrderID ,a.DlyOrder,a.ptypeid AS PTypeId,'0.00' as distotal,isnull((select ac.fullname  from BakDly c,atype ac where c.vchcode=a.Vchcode and c.vchtype=@BillTypeID and ac.typeid=c.atypeid and c.usedtype='2' and c.atypeid!='000040000390000' ),'') as PayMoneyAccount,a.Vchcode AS OrderID, b.TypeId AS PTypeId,b.Standard AS PStandard,b.Type AS PType,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, b.unit1 AS Unit,  ");
                    strSql.Append(" CASE WHEN Cast( abs(bdtil.Qty) as int)= abs(bdtil.Qty) THEN Cast(Cast(abs(bdtil.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(bdtil.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,  ");
                    strSql.Append("  CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price, ");
                    strSql.Append("  CASE WHEN Cast( abs(bdtil.total)  as int)=  abs(bdtil.total)  THEN Cast(Cast(  abs(bdtil.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(bdtil.total)  as decimal(20,8)) as varchar(2000)) END as Total, ");
                    strSql.Append("  CASE WHEN Cast( abs(a.Discount/100) as int)= abs(a.Discount/100) THEN Cast(Cast(abs(a.Discount/100)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS Discount, ");
                    strSql.Append("  CASE WHEN Cast(abs(a.DiscountPrice)  as int)= abs(a.DiscountPrice) THEN Cast(Cast(abs(a.DiscountPrice)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(a.DiscountPrice)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,");
                    strSql.Append("  CASE WHEN Cast( abs(bdtil.discounttotal)  as int)= abs(bdtil.discounttotal)  THEN Cast(Cast( abs(bdtil.discounttotal)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(bdtil.discounttotal)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal, ");//a.discount折扣:扣点
                    strSql.Append(" '' AS Retailprice,   ");//零售价格:此版本没有零售价
                    // Remark is the smaller of qty and ToQty: qty 10 with ToQty 4 gives 4, and qty
                    // 3 with ToQty 5 gives 3.
                    strSql.Append("  CASE WHEN bdtil.qty - bdtil.ToQty < 0 THEN bdtil.qty  ELSE bdtil.ToQty END Remark,");
                    strSql.Append("  case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 THEN  ");
                    // Division binds before subtraction, so only ToQty is divided by UnitRate: qty
                    // 10, ToQty 4, rate 2 gives 8. Without a unit or rate the result is 10 - 4 =
                    // 6.
                    strSql.Append("   CAST(ABS(bdtil.qty)-ABS(bdtil.toqty)  /    a.UnitRate as decimal(18,2)) else  CAST(ABS(bdtil.qty)-ABS(bdtil.toqty) as decimal(18,2))  END BarCode ");//备注用.拿BarCode判断是参照订单否则无法显示本次
                    strSql.Append(" from BakDlyOrder a  left join BakDlyOrderDetail  bdtil on bdtil.DlyOrder= a.DlyOrder   left join Color on color.ColorID=a.ColorId left join size on size.SizeId=bdtil.SizeID  left join Stock  s on s.typeid =a.ktypeid ,  ");
                    strSql.Append("  ptype b   left join Belrator_Units wu on wu.FullName=b.unit1  ");
                    strSql.Append("  where a.ptypeid=b.typeId   ");
                    strSql.Append("  and a.vchcode in (" + BillNumberIDList + ") and a.vchtype=@BillTypeID  ");
                    strSql.Append("    group by  bdtil.ToQty,bdtil.BargainTotal , bdtil.[Convert],bdtil.Tax_Total, ");
                    strSql.Append("   a.ptypeid,bdtil.discounttotal,a.Vchcode,b.typeid,b.Standard,b.Type,b.usercode,b.fullname,s.usercode  ");
                    strSql.Append(" ,s.fullname,bdtil.Qty,bdtil.ToQty,a.Price,a.DiscountPrice, bdtil.total ");
                    strSql.Append("  ,a.discount, a.toqty,wu.UnitID_ ,b.Unit1  ,a.DlyOrder,a.UnitRate,a.unit,a.comment ,a.ColorId  ,color.Name  ,bdtil.SizeID  ,size.Name,a.Qty     order by a.dlyorder    ");
                    break;

                // Any other IsBusiness sends a blank statement with the same parameters.
                default:
                    strSql.Append(" ");
                    break;
            }

            return SQLDBManger.getDbHelper(DbName).sql_table(strSql.ToString(), dt, ps.ToArray());
        }

        /// <summary>
        /// Returns header rows for one or more bills, with payment accounts and their totals
        /// gathered first and spliced in as comma lists. The IsBusiness families match
        /// GetBusinessBillListReport. SortID 1 to 4 sort by quantity or total; other values apply
        /// no order.
        /// </summary>
        public override DataTable GetBusinessBillReport(string DbName, string SortID, string IsBusiness, string BillTypeID, string BillNumberID)
        {
            StringBuilder strSql = new StringBuilder();
            // Parameters are prepared as in GetBusinessBillListReport, and the IN lists use
            // BillNumberIDList.
            List<SqlParameter> ps = new List<SqlParameter> { TextParameter("@BillTypeID", BillTypeID), TextParameter("@BillNumberID", BillNumberID) };
            string BillNumberIDList = InParameters("@BillNumberID", BillNumberID, ps);


            // The order text names the SumQty and SumTotal aliases. Each branch replaces them with
            // their source expressions, because an alias inside a cast is not accepted in ORDER
            // BY.
            string strSort = "  ";
            if (SortID != null)
            {
                if (SortID.ToString().Trim() == "1")
                {
                    strSort = " order by cast(SumQty as DECIMAL(20,8)) desc ";
                }
                else if (SortID.ToString().Trim() == "2")
                {
                    strSort = " order by cast(SumQty as DECIMAL(20,8)) asc  ";
                }
                else if (SortID.ToString().Trim() == "3")
                {
                    strSort = " order by cast(SumTotal as DECIMAL(20,8)) desc  ";
                }
                else if (SortID.ToString().Trim() == "4")
                {
                    strSort = " order by cast(SumTotal as DECIMAL(20,8)) asc  ";
                }
            }
            string strSql1 = "";
            string xzk = "";
            // Drafts read payment lines from BakDly and ignore lines carrying a VIP card; posted
            // bills read DlyA. Woolorder leaves strSql1 empty.
            if (IsBusiness == "Wooldraft")
            {
                strSql1 = " BakDly ";
                xzk = " and VipCardID=0";
            }
            else if (IsBusiness == "Woolprocess")
            {
                strSql1 = " DlyA ";
            }

            // Types 35 and 36 take only UsedType '2' lines; all others take UsedType 1 or 2.
            string WhereStr = " (UsedType=1 Or UsedType=2) and ";
            if (BillTypeID == "36" || BillTypeID == "35")
            {
                WhereStr = " UsedType='2' and ";
            }
            // Payment lines exclude a fixed set of account ids and zero totals. Totals keep their
            // sign for vchtype 12 and 100 and are made positive otherwise.
            string strSqlxzk = string.Format(@"SELECT  DISTINCT a.AtypeId,CASE WHEN (a.vchtype = '12' OR a.vchtype = '100') THEN  CAST(a.Total AS DECIMAL(20, 2)) ELSE ABS(CAST(a.Total AS DECIMAL(20, 2))) END  Total,b.FullName FROM " + strSql1 + " a LEFT JOIN dbo.Atype b on a.AtypeId=b.TypeID  AND  a.Vchcode=@BillNumberID WHERE  " + WhereStr + " b.TypeID!='0000100001' and a.AtypeId<>'0000200001' " + xzk + " and a.Total<>'0' AND AtypeId<>'0000100005' AND AtypeId<>'0000300001'  AND AtypeId<>'0000400001'  AND AtypeId<>'000030000200004' ");
            DataTable dt0 = new DataTable();
            // Without a table name the pre-query is skipped and dt0 stays empty, so the account
            // strings stay empty.
            if (strSql1 != "")
                dt0 = SQLDBManger.getDbHelper(DbName).sql_table(strSqlxzk, dt0, TextParameter("@BillNumberID", BillNumberID));
            string AtypeId = string.Empty;
            string Total = string.Empty;
            string atypename = string.Empty;
            // Types 4 and 66 leave the account strings empty.
            if (BillTypeID != "4" && BillTypeID != "66")
            {
                if (dt0.Rows.Count > 0)
                {
                    for (int i = 0; i < dt0.Rows.Count; i++)
                    {
                        // Each list ends with a comma: accounts A and B with totals 10 and 5.5
                        // give 'A,B,' and '10.00,5.50,' in the same order, so the caller can pair
                        // them by position.
                        AtypeId = AtypeId + dt0.Rows[i]["AtypeId"].ToString() + ",";
                        Total = Total + dt0.Rows[i]["Total"].ToString() + ",";
                        atypename = atypename + dt0.Rows[i]["fullname"].ToString() + ",";
                    }
                }
            }
            // Every Wooldraft branch filters draft '1' or '10'; Woolprocess uses draft '2'. All
            // keep RedWord 'F'.
            switch (IsBusiness)
            {
                case "Wooldraft":
                    // Type 11 has no second stock or branch column.
                    if (BillTypeID == "11")
                    {
                        strSql.Append(" select @BillTypeID BillTypeID,@BillNumberID BillID,'" + AtypeId + "' PayMoneyAccount,'" + Total + "' atyeptotal,'" + atypename + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_, ");
                        strSql.Append(" ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strSql.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strSql.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strSql.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strSql.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strSql.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strSql.Append(" from Dlyndx a    LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId  LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strSql.Append(" left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid   ");
                        strSql.Append("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  bakdly where  ");
                        strSql.Append("  UsedType='2')gg  ");
                        strSql.Append(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
                        strSql.Append("  on kk.Vchcode=a.Vchcode ");
                        // The alias replacement turns ' order by cast(SumQty as DECIMAL(20,8))
                        // desc ' into ' order by cast(abs(a.qty) as DECIMAL(20,8)) desc '.
                        strSql.Append(" where a.vchcode in(" + BillNumberIDList + ")  and (draft ='1' or draft ='10') and RedWord='F'    and VchType=@BillTypeID  " + strSort.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        break;
                    }
                    else if (BillTypeID == "12")
                    {
                        // Type 12 keeps the signed header qty, so SumQty and its sort can be
                        // negative.
                        strSql.Append(" select  @BillTypeID BillTypeID,@BillNumberID BillID,a.VchType BillType,d2.TypeID kTypeID2_,d2.FullName KTypeName2,'" + AtypeId + "' PayMoneyAccount,'" + Total + "' atyeptotal,'" + atypename + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_, ");
                        strSql.Append(" ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strSql.Append(" CASE WHEN Cast((a.qty)  as int)= (a.qty)  THEN Cast(Cast((a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast((a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strSql.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strSql.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strSql.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strSql.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strSql.Append(" from Dlyndx a   LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId   LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strSql.Append("  left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid   ");
                        strSql.Append("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  bakdly where  ");
                        strSql.Append("  UsedType='2')gg  ");
                        strSql.Append(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
                        strSql.Append("  on kk.Vchcode=a.Vchcode ");
                        strSql.Append(" where a.vchcode in(" + BillNumberIDList + ")  and  (draft ='1' or draft ='10')  and RedWord='F'    and VchType=@BillTypeID  " + strSort.Replace("SumQty", "(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        break;
                    }
                    else if (BillTypeID == "17" || BillTypeID == "24")
                    {
                        // For types 17 and 24 in drafts, kTypeID2_ comes from ktypeid and kTypeID_
                        // from ktypeid2, the reverse of the default branch.
                        strSql.Append(" select  @BillTypeID BillTypeID,@BillNumberID BillID,a.VchType BillType,d2.TypeID kTypeID2_,d2.FullName KTypeName2,'" + AtypeId + "' PayMoneyAccount,'" + Total + "' atyeptotal,'" + atypename + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_, ");
                        strSql.Append(" ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strSql.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strSql.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strSql.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strSql.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strSql.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strSql.Append(" from Dlyndx a   LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId   LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strSql.Append("  left join Stock d2 on a.ktypeid=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid2=d.typeId  left join employee f on f.typeid=a.etypeid   ");
                        strSql.Append("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  bakdly where  ");
                        strSql.Append("  UsedType='2')gg  ");
                        strSql.Append(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
                        strSql.Append("  on kk.Vchcode=a.Vchcode ");
                        strSql.Append(" where a.vchcode in(" + BillNumberIDList + ")  and  (draft ='1' or draft ='10') and RedWord='F'    and VchType=@BillTypeID  " + strSort.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        break;
                    }
                    else
                    {
                        // The default branch adds the second branch (BranchId2) as StypeID2 and
                        // StypeName2, empty when absent.
                        strSql.Append(" select   ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,@BillTypeID BillTypeID,@BillNumberID BillID,a.VchType BillType,d2.TypeID kTypeID2_,d2.FullName KTypeName2,'" + AtypeId + "' PayMoneyAccount,'" + Total + "' atyeptotal,'" + atypename + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_, ");
                        strSql.Append(" ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strSql.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strSql.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strSql.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strSql.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strSql.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strSql.Append(" from Dlyndx a   LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId   LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strSql.Append("  left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid    left join Branch br on br.BranchID=a.BranchId2   ");
                        strSql.Append("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  bakdly where  ");
                        strSql.Append("  UsedType='2')gg  ");
                        strSql.Append(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
                        strSql.Append("  on kk.Vchcode=a.Vchcode ");
                        strSql.Append(" where a.vchcode in(" + BillNumberIDList + ")  and  (draft ='1' or draft ='10')  and RedWord='F'    and VchType=@BillTypeID  " + strSort.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        break;
                    }

                // Posted branches match the single @BillNumberID.
                case "Woolprocess":
                    if (BillTypeID == "11")
                    {
                        strSql.Append(" select  @BillTypeID BillTypeID,@BillNumberID BillID,'" + AtypeId + "' PayMoneyAccount,'" + Total + "' atyeptotal,'" + atypename + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential,  a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_,  ");
                        strSql.Append(" ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strSql.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
                        strSql.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strSql.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strSql.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strSql.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strSql.Append(" from Dlyndx a   LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId  LEFT JOIN VipCards ON CardID=a.VipCardID  left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strSql.Append(" left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid  ");
                        strSql.Append("   left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  DlyA where  ");
                        strSql.Append("   UsedType='2')gg  ");
                        strSql.Append("  left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk    ");
                        strSql.Append("  on kk.Vchcode=a.Vchcode  ");
                        // SumTotal here prints whole values with eight decimals; the 17/24 and
                        // default posted branches print them with two.
                        strSql.Append(" where a.vchcode=@BillNumberID  and draft ='2' and RedWord='F'    and VchType=@BillTypeID  " + strSort.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        break;

                    }
                    else if (BillTypeID == "17" || BillTypeID == "24")
                    {
                        // Posted types 17 and 24 return kTypeID_ from ktypeid2 and kTypeID2_ from
                        // ktypeid.
                        strSql.Append(" select   @BillTypeID BillTypeID,@BillNumberID BillID, d2.TypeID kTypeID_,d2.FullName KTypeName,'" + AtypeId + "' PayMoneyAccount,'" + Total + "' atyeptotal,'" + atypename + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential,  a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID2_,isnull(d.fullname,'') AS KTypeName2, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_,  ");
                        strSql.Append(" ISNULL(a.summary ,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strSql.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(18,2)) as varchar(20))  ");
                        strSql.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strSql.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strSql.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strSql.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strSql.Append(" from Dlyndx a  LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId   LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strSql.Append("  left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid  ");
                        strSql.Append("   left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  DlyA where  ");
                        strSql.Append("   UsedType='2')gg  ");
                        strSql.Append("  left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk    ");
                        strSql.Append("  on kk.Vchcode=a.Vchcode  ");
                        strSql.Append(" where a.vchcode=@BillNumberID  and draft ='2' and RedWord='F'    and VchType=@BillTypeID  " + strSort.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        break;
                    }
                    else
                    {
                        // The posted default branch also carries the second branch columns.
                        strSql.Append(" select  ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,@BillTypeID BillTypeID,@BillNumberID BillID, d2.TypeID kTypeID2_,d2.FullName KTypeName2,'" + AtypeId + "' PayMoneyAccount,'" + Total + "' atyeptotal,'" + atypename + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential,  a.BranchId STypeID,branch.FullName STypeName ,kk.AtypeId,kk.FullName,kk.UserCode,kk.atyeptotal,a.Preferential,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet, a.etypeid AS eTypeID_,  ");
                        strSql.Append(" ISNULL(a.summary ,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
                        strSql.Append(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(18,2)) as varchar(20))  ");
                        strSql.Append(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
                        strSql.Append(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
                        strSql.Append(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
                        strSql.Append(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
                        strSql.Append("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
                        strSql.Append(" from Dlyndx a  LEFT JOIN dbo.Atype t ON t.TypeID=a.AtypeId   LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
                        strSql.Append("  left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid  left join Branch br on br.BranchID=a.BranchId2   ");
                        strSql.Append("   left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  DlyA where  ");
                        strSql.Append("   UsedType='2')gg  ");
                        strSql.Append("  left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk    ");
                        strSql.Append("  on kk.Vchcode=a.Vchcode  ");
                        strSql.Append(" where a.vchcode=@BillNumberID  and draft ='2' and RedWord='F'    and VchType=@BillTypeID  " + strSort.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
                        break;
                    }

                // Orders aggregate quantity and total per bill from BakDlyOrder in g.
                case "Woolorder":
                    strSql.Append("  select  ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,CASE WHEN a.Subscription<>0 THEN 1 ELSE 0 END AS isUsed, @BillTypeID BillTypeID,a.todate,  a.BranchId STypeID,branch.FullName STypeName,a.Vchcode BillID,a.VchType BillType, a.inputno CheckID,e2.fullname CheckName, c.typeid bTypeID_,a.etypeid eTypeID_,e.typeid dTypeID_, isnull(c.fullname,'') AS BTypeName, isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,  isnull(e.fullname,'') AS DTypeName,  ");
                    // For vchtype 211 the stock columns swap: kTypeID_ comes from ktypeid2 and
                    // kTypeID2_ from ktypeid, with names from the matching joins.
                    strSql.Append("  case when a.VchType='211' then a.KtypeId2 else   d.typeid end AS  kTypeID_,");
                    strSql.Append("  case when a.VchType='211' then s2.fullname else  isnull(d.fullname,'') end AS KTypeName,");
                    strSql.Append(" case when a.VchType='211' then a.KtypeId  else a.ktypeid2 end kTypeID2_,");
                    strSql.Append(" case when a.VchType='211' then isnull(d.fullname,'') else  s2.fullname end KTypeName2, ");
                    // TOP 1 keeps this subquery to one account name even when several payment
                    // lines exist.
                    strSql.Append(" (select top 1 ac.fullname  from BakDly c,atype ac where c.vchcode=a.vchcode and c.vchtype=@BillTypeID and c.atypeid=ac.typeid and c.usedtype='2' ) as PayMoneyAccount,  ISNULL(a.comment,'') AS  Commnet, ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.date,121) billdate,     ");
                    strSql.Append("  CASE WHEN Cast(abs(g.qty)  as int)= abs(g.qty)  THEN Cast(Cast(abs(g.qty)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,    ");
                    strSql.Append("  CASE WHEN Cast( abs(g.Total) as int)= abs(g.Total) THEN Cast(Cast( abs(g.Total) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total) as decimal(20,8)) as varchar(2000)) END as SumTotal,    ");
                    // FreeTotal comes from h, lines on account 0000100001 summed as
                    // -qty*(1-Discount): qty 10 at Discount 0.9 gives -1, shown as 1.
                    strSql.Append("  CASE WHEN Cast( abs(h.YouHui) as int)= abs(h.YouHui) THEN Cast(Cast( abs(h.YouHui) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(h.YouHui) as decimal(20,8)) as varchar(2000)) END  as FreeTotal ,  ");
                    // BillTotal is abs(total) minus abs(YouHui). When a bill has no h row, YouHui
                    // is null and so is BillTotal.
                    strSql.Append("  CASE WHEN Cast(abs(g.Total)-abs(h.YouHui) as int)=abs(g.Total)-abs(h.YouHui)  THEN Cast(Cast( abs(g.Total)-abs(h.YouHui)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total)-abs(h.YouHui)  as decimal(20,8)) as varchar(2000)) END as BillTotal ,    ");
                    strSql.Append("  case WHEN Cast( abs(g.Total) as int)= abs(g.Total) THEN Cast(Cast( abs(g.Total) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total) as decimal(20,8)) as varchar(2000)) END as ReTotal     ");
                    strSql.Append("  from DlyNdxOrder a  left join Branch on Branch.BranchID=a.BranchId    left join Branch br on br.BranchID=a.BranchId2 ");
                    strSql.Append("  left join Department e on a.Dtypeid=e.typeid     ");
                    strSql.Append("  left join employee b on a.etypeid=b.typeId    left join Stock s2  on a.ktypeid2=s2.typeId left join  employee e2 on  e2.typeid=a.InputNo  ");
                    strSql.Append("   left join Stock d2  on a.ktypeid2=d2.typeId left join  employee f2 on  f2.typeid=a.InputNo   ");
                    strSql.Append("   left join  employee f on  f.typeid=a.etypeid left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId left join  ");
                    strSql.Append("   (select Vchcode,SUM(Qty) AS qty, SUM(Total) AS Total FROM     ");
                    strSql.Append("  BakDlyOrder      ");
                    strSql.Append("   where Vchcode in(" + BillNumberIDList + ")  GROUP BY Vchcode ) g ON g.Vchcode=a.Vchcode LEFT JOIN    ");
                    // The IN list is repeated in every subquery so each aggregate only scans the
                    // requested bills.
                    strSql.Append("  (select Vchcode,-SUM(qty*(1-Discount)) AS YouHui FROM BakDlyOrder where ATypeid='0000100001' and Vchcode in(" + BillNumberIDList + ")  GROUP BY Vchcode ) h ON  h.Vchcode=a.Vchcode   ");
                    strSql.Append("  left join (select  Vchcode,SUM(TOTAL) AS SKTOTAL FROM BakDlyOrder    ");
                    strSql.Append("   where ( ATypeid LIKE '0000100003%' OR ATypeid LIKE '0000100004%' ) and Vchcode in(" + BillNumberIDList + ")  GROUP BY Vchcode ) i   ON i.Vchcode=a.Vchcode ");
                    strSql.Append("  where       ");
                    // Sorting uses abs(g.qty) and abs(g.Total) in place of the aliases.
                    strSql.Append("  a.vchcode in(" + BillNumberIDList + ")  and vchtype=@BillTypeID   " + strSort.Replace("SumQty", "abs(g.qty)").Replace("SumTotal", "abs(g.Total)"));
                    break;


                default:
                    strSql.Append(" ");
                    break;
            }

            DataTable dt = new DataTable();
            dt = SQLDBManger.getDbHelper(DbName).sql_table(strSql.ToString(), dt, ps.ToArray());
            return dt;
        }
        /// <summary>
        /// Records a member-card top-up through FZCardsFillMoneyPro under a generated voucher
        /// number, and returns 'true' once the call completes. Any exception propagates to the
        /// caller instead.
        /// </summary>
        public override string VipCardRecharge(string DbName, string CardNO, string ETypeID_, string STypeID_, string PayAtypeID_, string PayMoney, string Preferential, string Comment, string LoginID, string BillCode)
        {
            // FZGetVchNumber is run for the current date and its output parameter @p5 is selected,
            // so the first cell holds the next sequence value.
            string sql = "declare @p5 varchar(50) set @p5 = '0' exec FZGetVchNumber; 1 2,125,'" + DateTime.Now.ToString("yyyy-MM-dd") + "','',@p5 output select @p5";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            // The sequence is padded and cut to five digits: 37 gives '0000037' and then '00037'.
            // The voucher number becomes 'KJPZ-', today's yyyy-MM-dd, '-' and those digits.
            string d = "00000" + dt.Rows[0][0].ToString();
            d = d.Substring(d.Length - 5, 5);
            // A blank bonus is sent as '0', while the paid amount is passed as given.
            Preferential = string.IsNullOrEmpty(Preferential) ? "0" : Preferential;
            string number = "KJPZ-" + DateTime.Now.ToString("yyyy-MM-dd") + "-" + d;
            string res = "false";
            Dictionary<string, object> pra = new Dictionary<string, object>
                    {
                        {"DateTime",DateTime.Now.ToString("yyyy-MM-dd")},
                        {"CardId",CardNO},
                        {"Etypeid",ETypeID_},
                        {"Atypeid",PayAtypeID_},
                        {"BranchId",STypeID_},
                        {"FillMoney",PayMoney},
                        {"TVchcode","0"},
                        {"Comment",Comment},
                        {"IfTrans","0"},
                        {"OperatorId",ETypeID_},
                        {"strNumber",number},
                        {"GiveMoney",Preferential},
                        {"mode","1"}
                    };
            DataTable myDs = new DataTable();
            // ETypeID_ is sent both as the employee and as the operator. The result table is not
            // inspected.
            myDs = SQLDBManger.getDbHelper(DbName).sql_table_cz("FZCardsFillMoneyPro", myDs, pra).Copy();
            res = "true";
            return res;

        }
        /// <summary>
        /// Creates a member card through FN_FZSetVipCard and returns its card id, a card-exists
        /// message, another procedure code, or '-1' on any exception. Only when the returned id is
        /// positive is an optional photo stored in VIPGraph.
        /// </summary>
        public override string InsertVipCard(string DbName, InsertVip back)
        {
            try
            {
                Dictionary<string, object> pra = new Dictionary<string, object>();
                Dictionary<string, object> par = new Dictionary<string, object>();
                DataTable dt = new DataTable();

                // CardId '0' is sent, and the procedure's first result cell is read below as the
                // new id.
                pra["CardId"] = "0";
                pra["HolderName"] = back.Person;
                pra["HolderTel"] = back.Mobile;
                pra["Birthday"] = back.Birthday;
                pra["HolderID"] = back.IDCard;
                pra["HandOutDate"] = string.IsNullOrEmpty(back.BeginDate) ? DateTime.Now.ToString("yyyy-MM-dd") : back.BeginDate;
                pra["Email"] = back.Email;
                pra["sex"] = back.SexType;
                pra["HolderAdd"] = back.Address;
                pra["Holderwork"] = back.Company;
                pra["Comment"] = back.Comment;
                pra["AllConsume"] = "0";
                pra["AllIntegral"] = "0";
                pra["LJXFJFJE"] = "0";
                pra["isover"] = "0";

                // The password is transformed by SysPassWord with mode 1 before it is sent, so the
                // stored value differs from back.PWD.
                pra["PassWord"] = FZSIIV30.SysPassWord(back.PWD, 1);
                pra["Custom1"] = "";
                pra["Custom2"] = "";
                pra["Custom3"] = "";
                pra["Custom4"] = "";
                pra["Custom5"] = "";
                pra["BranchID"] = back.STypeID;
                pra["CardNo"] = back.CardNO;
                pra["Typeid"] = back.CardTypeID;
                pra["makeDate"] = DateTime.Now.ToString("yyyy-MM-dd");
                pra["State"] = "1";
                // An empty EndDate gives a fixed far-future valid date, and an empty BeginDate
                // makes the hand-out date today.
                pra["validDate"] = string.IsNullOrEmpty(back.EndDate) ? "2099-01-01" : back.EndDate;
                // The spelling of the holder name is computed here, not taken from the client.
                pra["HolderPY"] = GetChineseSpell.Convert(back.Person);

                pra["UndoIntegral"] = "0";
                pra["BirthType"] = "0";
                pra["etypeid"] = "";

                pra["momname"] = "";
                pra["expectbornday"] = "";
                pra["babyname"] = "";
                pra["babybirthday"] = "";
                pra["babyBirthType"] = "2";

                pra["babysex"] = back.SexType;
                pra["paperdiaper"] = "";
                pra["Milkpowder1"] = "";
                pra["Milkpowder2"] = "";
                pra["Milkpowder3"] = "";

                pra["Milkpowder4"] = "";

                try
                {
                    // A failing procedure call returns '-1' straight away.
                    dt = SQLDBManger.getDbHelper(DbName).sql_table_erp("FN_FZSetVipCard", dt, pra).Copy();
                }
                catch
                {
                    return "-1";
                }
                string rt = "";
                // rt is parsed with int.Parse. Non-numeric text throws into the outer catch, which
                // also yields '-1'.
                if (dt.Rows.Count > 0)
                {
                    rt = dt.Rows[0][0].ToString().Trim();
                    // Positive means a new card id; -9 returns the duplicate-card message. Zero
                    // and other negative codes fall through and are returned as text.
                    if (int.Parse(rt) > 0)
                    {
                        if (!string.IsNullOrEmpty(back.Graph))
                        {
                            byte[] vs = Convert.FromBase64String(back.Graph);

                            // Reading the whole stream back gives the same bytes that were
                            // decoded, so vs keeps its content.
                            var stream = new System.IO.MemoryStream(vs);
                            var ms = new System.IO.BinaryReader(stream);
                            vs = ms.ReadBytes(System.Convert.ToInt32(stream.Length));

                            // The photo row is keyed by the new card id rt and the bytes go in as
                            // @image. The result of WriteImage is not used for the return value.
                            string ssImage = "  insert into VIPGraph(CardID,Graph) values('" + rt + "',@image ) ";
                            int l = SQLDBManger.getDbHelper(DbName).WriteImage(ssImage, vs);
                        }
                    }
                    else if (int.Parse(rt) == -9)
                    {
                        return "卡号已存在！";
                    }
                }
                // An empty result, with no rows or a blank cell, is also reported as an existing
                // card.
                if (rt.Trim() == "")
                {
                    return "卡号已存在！";
                }
                dt.Dispose();
                return rt;
            }
            catch
            {

            }

            // Reached only when the outer try catches an exception.
            return "-1";
        }

    }
}
