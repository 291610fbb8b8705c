/*
 * Builds SQL text by string concatenation for rows of the Belrator_BillIndex_List table and runs
 * it through the helper that DBManager.SQLDBManger.getDbHelper returns for the database named by
 * DbName. Add inserts only the model properties that are set and returns the new identity. Update
 * rewrites a fixed set of columns on the row found by Num, writing null for any property that is
 * missing. GetModel, the two GetList overloads, GetRecordCount and GetListByPage read rows back;
 * the list, count and paging methods splice the caller's where and order text into the statement
 * unchanged. No state is kept between calls: each method fetches the helper again for its DbName.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DBUtility;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 数据访问类:Belrator_BillIndex_List
    /// </summary>
    public class Belrator_BillIndex_List
    {
        /// <summary>
        /// Passes DbName, the Num column and this table name to the helper's GetMaxID and returns
        /// its result as is; how the value is computed lives in the helper.
        /// </summary>
        public int GetMaxId(string DbName)
        {
            return DBManager.SQLDBManger.getDbHelper(DbName).GetMaxID(DbName, "Num", "Belrator_BillIndex_List");
        }
        public bool Exists(string DbName, string BillNumberID)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) always yields exactly one row, holding the number of detail rows with this
            // BillNumberID.
            strSql.Append("select count(1) from Belrator_BillIndex_List");
            strSql.Append(" where BillNumberID='" + SqlText.Escape(BillNumberID) + "' ");
            // The helper's Exists turns that count into the returned bool.
            return DBManager.SQLDBManger.getDbHelper(DbName).Exists(strSql.ToString());
        }


        /// <summary>
        /// Inserts one detail row built from the model and returns the identity of the new row, or
        /// 0 when no identity comes back. EDITIONNAME only decides whether PreferenTotal is
        /// written, and it must not be null because Contains is called on it.
        /// </summary>
        public int Add(string EDITIONNAME, string DbName, Model.Belrator_BillIndex_List model)
        {

            // strSql1 collects the column names and strSql2 the matching values. Each branch
            // appends to both lists in the same order, each entry followed by a comma, so the nth
            // column always lines up with the nth value.
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSql1 = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();
            // A property is left out of the insert when it is null, so the column takes whatever
            // the table supplies for it. An empty string is still written, as the literal ''.
            if (model.BillNumberID != null)
            {
                strSql1.Append("BillNumberID,");
                strSql2.Append("'" + SqlText.Escape(model.BillNumberID) + "',");
            }
            // Every value, numeric ones included, is written as a quoted string literal, so any
            // type conversion is left to the database.
            if (model.SourceQty != null)
            {
                strSql1.Append("SourceQty,");
                strSql2.Append("'" + SqlText.Escape(model.SourceQty) + "',");
            }
            // StockQty is the only column that is always written. A null StockQty is stored as
            // '0', so the column list is never empty, even when every other property is null.
            if (model.StockQty != null)
            {
                strSql1.Append("StockQty,");
                strSql2.Append("'" + SqlText.Escape(model.StockQty) + "',");
            }
            else
            {

                strSql1.Append("StockQty,");
                strSql2.Append("'0',");

            }
            if (model.Stockuniqueid != null)
            {
                strSql1.Append("stockuniqueid,");
                strSql2.Append("'" + SqlText.Escape(model.Stockuniqueid) + "',");
            }
            if (model.DetailRowID != null)
            {
                strSql1.Append("DetailRowID,");
                strSql2.Append("'" + SqlText.Escape(model.DetailRowID) + "',");
            }

            if (model.DistTotal != null)
            {
                strSql1.Append("DistTotal,");
                strSql2.Append("'" + SqlText.Escape(model.DistTotal) + "',");
            }
            // String.Contains is ordinal and case-sensitive, so an edition name containing
            // lowercase "fz" does not match. For other editions PreferenTotal is skipped even when
            // it is set.
            if (EDITIONNAME.Contains("FZ"))
            {
                if (model.PreferenTotal != null)
                {
                    strSql1.Append("PreferenTotal,");
                    strSql2.Append("'" + SqlText.Escape(model.PreferenTotal) + "',");
                }
            }
            if (model.UsedType != null)
            {
                strSql1.Append("UsedType,");
                strSql2.Append("'" + SqlText.Escape(model.UsedType) + "',");
            }
            // The model property DetailType_ is written to the column DetailType, without the
            // underscore.
            if (model.DetailType_ != null)
            {
                strSql1.Append("DetailType,");
                strSql2.Append("'" + SqlText.Escape(model.DetailType_) + "',");
            }
            if (model.PTypeID_ != null)
            {
                strSql1.Append("PTypeID_,");
                strSql2.Append("'" + SqlText.Escape(model.PTypeID_) + "',");
            }
            if (model.PTypeName != null)
            {
                strSql1.Append("PTypeName,");
                strSql2.Append("'" + SqlText.Escape(model.PTypeName) + "',");
            }
            if (model.KTypeID_ != null)
            {
                strSql1.Append("KTypeID_,");
                strSql2.Append("'" + SqlText.Escape(model.KTypeID_) + "',");
            }
            if (model.KTypeID2_ != null)
            {
                strSql1.Append("KTypeID2_,");
                strSql2.Append("'" + SqlText.Escape(model.KTypeID2_) + "',");
            }
            if (model.UnitID_ != null)
            {
                strSql1.Append("UnitID_,");
                strSql2.Append("'" + SqlText.Escape(model.UnitID_) + "',");
            }
            if (model.UintNum != null)
            {
                strSql1.Append("UintNum,");
                strSql2.Append("'" + SqlText.Escape(model.UintNum) + "',");
            }
            if (model.UintName != null)
            {
                strSql1.Append("UintName,");
                strSql2.Append("'" + SqlText.Escape(model.UintName) + "',");
            }
            if (model.UintRate != null)
            {
                strSql1.Append("UintRate,");
                strSql2.Append("'" + SqlText.Escape(model.UintRate) + "',");
            }
            if (model.PDAQty != null)
            {
                strSql1.Append("PDAQty,");
                strSql2.Append("'" + SqlText.Escape(model.PDAQty) + "',");
            }
            // PDAPrice is skipped when it is only whitespace, not just when it is null. Every
            // other field would still insert an empty string as ''.
            if (model.PDAPrice != null && model.PDAPrice.Trim().Length != 0)
            {
                strSql1.Append("PDAPrice,");
                strSql2.Append("'" + SqlText.Escape(model.PDAPrice) + "',");
            }
            if (model.PDADiscount != null)
            {
                strSql1.Append("PDADiscount,");
                strSql2.Append("'" + SqlText.Escape(model.PDADiscount) + "',");
            }
            if (model.PDADistPrice != null)
            {
                strSql1.Append("PDADistPrice,");
                strSql2.Append("'" + SqlText.Escape(model.PDADistPrice) + "',");
            }

            if (model.GoodSorder != null)
            {
                strSql1.Append("GoodSorder,");
                strSql2.Append("'" + SqlText.Escape(model.GoodSorder) + "',");
            }
            if (model.GoodsNumber != null)
            {
                strSql1.Append("GoodsNumber,");
                strSql2.Append("'" + SqlText.Escape(model.GoodsNumber) + "',");
            }
            if (model.ProduceDate != null)
            {
                strSql1.Append("ProduceDate,");
                strSql2.Append("'" + SqlText.Escape(model.ProduceDate) + "',");
            }
            if (model.ValidDate != null)
            {
                strSql1.Append("ValidDate,");
                strSql2.Append("'" + SqlText.Escape(model.ValidDate) + "',");
            }
            if (model.Serial != null)
            {
                strSql1.Append("Serial,");
                strSql2.Append("'" + SqlText.Escape(model.Serial) + "',");
            }
            if (model.ColorID != null)
            {
                strSql1.Append("ColorID,");
                strSql2.Append("'" + SqlText.Escape(model.ColorID) + "',");
            }
            if (model.ColorName != null)
            {
                strSql1.Append("ColorName,");
                strSql2.Append("'" + SqlText.Escape(model.ColorName) + "',");
            }
            if (model.SizeID != null)
            {
                strSql1.Append("SizeID,");
                strSql2.Append("'" + SqlText.Escape(model.SizeID) + "',");
            }
            if (model.SizeName != null)
            {
                strSql1.Append("SizeName,");
                strSql2.Append("'" + SqlText.Escape(model.SizeName) + "',");
            }
            if (model.OrderID != null)
            {
                strSql1.Append("OrderID,");
                strSql2.Append("'" + SqlText.Escape(model.OrderID) + "',");
            }
            if (model.Comment != null)
            {
                strSql1.Append("Comment,");
                strSql2.Append("'" + SqlText.Escape(model.Comment) + "',");
            }
            strSql.Append("insert into Belrator_BillIndex_List(");
            // Remove(Length - 1) drops the trailing comma from each list. For example,
            // "BillNumberID,StockQty," becomes "BillNumberID,StockQty", and the value list is
            // trimmed the same way.
            strSql.Append(strSql1.ToString().Remove(strSql1.Length - 1));
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(strSql2.ToString().Remove(strSql2.Length - 1));
            strSql.Append(")");
            // select @@IDENTITY runs in the same batch as the insert, so GetSingle returns the
            // identity value generated by it.
            strSql.Append(";select @@IDENTITY");

            object obj = DBManager.SQLDBManger.getDbHelper(DbName).GetSingle(strSql.ToString());
            // A null result counts as a failed insert. Every row of this BillNumberID is then
            // deleted from both Belrator_BillIndex and this table, which removes the whole bill
            // and not just this line, and 0 is returned.
            if (obj == null)
            {
                string sqlstr = "delete from Belrator_BillIndex where BillNumberID='" + SqlText.Escape(model.BillNumberID) + "';";
                sqlstr += "delete from Belrator_BillIndex_list where BillNumberID='" + SqlText.Escape(model.BillNumberID) + "';";
                DBManager.SQLDBManger.getDbHelper(DbName).ExecuteNonQuery(sqlstr);
                return 0;
            }
            else
            {
                // @@IDENTITY comes back as a decimal, and Convert.ToInt32 turns it into the int
                // that callers receive.
                return Convert.ToInt32(obj);
            }


        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(string DbName, Model.Belrator_BillIndex_List model)
        {
            // Unlike Add, every column listed below except BillNumberID is always assigned, and a
            // null property sets its column to SQL null. Callers must therefore pass a fully
            // loaded model, for example one from GetModel, or they will clear data. SourceQty,
            // StockQty, stockuniqueid, DistTotal, PreferenTotal, UsedType, GoodSorder,
            // GoodsNumber, ProduceDate, ValidDate, Serial and OrderID are not updated here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Belrator_BillIndex_List set ");
            // BillNumberID is the one column that stays unchanged when its property is null.
            if (model.BillNumberID != null)
            {
                strSql.Append("BillNumberID='" + SqlText.Escape(model.BillNumberID) + "',");
            }

            if (model.DetailRowID != null)
            {
                strSql.Append("DetailRowID='" + SqlText.Escape(model.DetailRowID) + "',");
            }
            else
            {
                strSql.Append("DetailRowID= null ,");
            }
            if (model.PTypeID_ != null)
            {
                strSql.Append("PTypeID_='" + SqlText.Escape(model.PTypeID_) + "',");
            }
            else
            {
                strSql.Append("PTypeID_= null ,");
            }
            if (model.PTypeName != null)
            {
                strSql.Append("PTypeName='" + SqlText.Escape(model.PTypeName) + "',");
            }
            else
            {
                strSql.Append("PTypeName= null ,");
            }
            if (model.KTypeID_ != null)
            {
                strSql.Append("KTypeID_='" + SqlText.Escape(model.KTypeID_) + "',");
            }
            else
            {
                strSql.Append("KTypeID_= null ,");
            }
            if (model.KTypeID2_ != null)
            {
                strSql.Append("KTypeID2_='" + SqlText.Escape(model.KTypeID2_) + "',");
            }
            else
            {
                strSql.Append("KTypeID2_= null ,");
            }
            if (model.UnitID_ != null)
            {
                strSql.Append("UnitID_='" + SqlText.Escape(model.UnitID_) + "',");
            }
            else
            {
                strSql.Append("UnitID_= null ,");
            }
            if (model.UintNum != null)
            {
                strSql.Append("UintNum='" + SqlText.Escape(model.UintNum) + "',");
            }
            else
            {
                strSql.Append("UintNum= null ,");
            }
            if (model.UintName != null)
            {
                strSql.Append("UintName='" + SqlText.Escape(model.UintName) + "',");
            }
            else
            {
                strSql.Append("UintName= null ,");
            }
            if (model.UintRate != null)
            {
                strSql.Append("UintRate='" + SqlText.Escape(model.UintRate) + "',");
            }
            else
            {
                strSql.Append("UintRate= null ,");
            }
            if (model.PDAQty != null)
            {
                strSql.Append("PDAQty='" + SqlText.Escape(model.PDAQty) + "',");
            }
            else
            {
                strSql.Append("PDAQty= null ,");
            }
            // A whitespace-only PDAPrice is stored as null, matching the check in Add that skips
            // such a value.
            if (model.PDAPrice != null && model.PDAPrice.Trim().Length != 0)
            {
                strSql.Append("PDAPrice='" + SqlText.Escape(model.PDAPrice) + "',");
            }
            else
            {
                strSql.Append("PDAPrice= null ,");
            }

            if (model.DetailType_ != null)
            {
                strSql.Append("DetailType='" + SqlText.Escape(model.DetailType_) + "',");
            }
            else
            {
                strSql.Append("DetailType= null ,");
            }
            if (model.PDADiscount != null)
            {
                strSql.Append("PDADiscount='" + SqlText.Escape(model.PDADiscount) + "',");
            }
            else
            {
                strSql.Append("PDADiscount= null ,");
            }
            if (model.PDADistPrice != null)
            {
                strSql.Append("PDADistPrice='" + SqlText.Escape(model.PDADistPrice) + "',");
            }
            else
            {
                strSql.Append("PDADistPrice= null ,");
            }
            if (model.ColorID != null)
            {
                strSql.Append("ColorID='" + SqlText.Escape(model.ColorID) + "',");
            }
            else
            {
                strSql.Append("ColorID= null ,");
            }
            if (model.ColorName != null)
            {
                strSql.Append("ColorName='" + SqlText.Escape(model.ColorName) + "',");
            }
            else
            {
                strSql.Append("ColorName= null ,");
            }
            if (model.SizeID != null)
            {
                strSql.Append("SizeID='" + SqlText.Escape(model.SizeID) + "',");
            }
            else
            {
                strSql.Append("SizeID= null ,");
            }
            if (model.SizeName != null)
            {
                strSql.Append("SizeName='" + SqlText.Escape(model.SizeName) + "',");
            }
            else
            {
                strSql.Append("SizeName= null ,");
            }
            if (model.Comment != null)
            {
                strSql.Append("Comment='" + SqlText.Escape(model.Comment) + "',");
            }
            else
            {
                strSql.Append("Comment= null ,");
            }
            // Every branch ends its assignment with a comma, and Comment is appended last, so the
            // last comma in the text is always the trailing one, even if a value contains commas.
            // Removing it leaves a valid set list before the where clause.
            int n = strSql.ToString().LastIndexOf(",");
            strSql.Remove(n, 1);
            // Num is concatenated without quotes, so the row is matched on its numeric key.
            strSql.Append(" where Num=" + model.Num + "");
            int rows = DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql.ToString());
            // Returns true when the helper reports at least one row changed, and false when no row
            // has this Num.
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
        /// 删除一条数据
        /// </summary>
        public bool Delete(string DbName, string BillNumberID)
        {

            // Deletes every detail row with this BillNumberID, not one line, and leaves the
            // Belrator_BillIndex row in place. Returns true if at least one row was removed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Belrator_BillIndex_List ");
            strSql.Append(" where BillNumberID='" + SqlText.Escape(BillNumberID) + "'");
            int rows = DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql.ToString());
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
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string DbName, string Numlist)
        {
            // Numlist goes inside in (...) exactly as given, so it must be a comma-separated list
            // of Num values such as 3,7,12. An empty string produces "in ()", which the database
            // rejects.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Belrator_BillIndex_List ");
            strSql.Append(" where Num in (" + Numlist + ")  ");
            int rows = DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql.ToString());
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
        /// 得到一个对象实体
        /// </summary>
        public Model.Belrator_BillIndex_List GetModel(string DbName, int Num)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1  ");
            // The select names many columns, but only those checked below are copied into the
            // model. Any other model property keeps its default value.
            strSql.Append(" Num,BillNumberID,DetailRowID,STypeID_,IsPayAType,DetailType,PTypeID_,PTypeUserCode,PTypeName,KTypeID_,KTypeID2_,UnitID_,UintNum,UintName,UintRate,PDAQty,PDAPrice,PDADiscount,PDADistPrice,UnitPrice,GoodsNumber,ProduceDate,ValidDate,Serial,ColorID,ColorName,SizeID,SizeName,OrderCode,OrderDlyID,OrderBakID,CostPrice,RetailPrice,Discount,BillQTY,BillPrice,BillDistPrice,BillTotal,BillDistTotal,TaxRate,Tax,TaxTotal,PriceTrack,DlyOrder,Comment ");
            strSql.Append(" from Belrator_BillIndex_List ");
            strSql.Append(" where Num=" + Num + "");

            Model.Belrator_BillIndex_List model = new Model.Belrator_BillIndex_List();


            // Returns null when no row has this Num.
            DataSet ds = DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A database NULL arrives as DBNull, and DBNull's ToString() is an empty string.
                // The != "" test is therefore what skips NULL columns; the != null test alone
                // would let them through.
                if (ds.Tables[0].Rows[0]["Num"] != null && ds.Tables[0].Rows[0]["Num"].ToString() != "")
                {
                    // int.Parse is applied to the text form of the Num column.
                    model.Num = int.Parse(ds.Tables[0].Rows[0]["Num"].ToString());
                }
                if (ds.Tables[0].Rows[0]["BillNumberID"] != null && ds.Tables[0].Rows[0]["BillNumberID"].ToString() != "")
                {
                    model.BillNumberID = ds.Tables[0].Rows[0]["BillNumberID"].ToString();
                }
                if (ds.Tables[0].Rows[0]["DetailRowID"] != null && ds.Tables[0].Rows[0]["DetailRowID"].ToString() != "")
                {
                    model.DetailRowID = ds.Tables[0].Rows[0]["DetailRowID"].ToString();
                }

                // The DetailType column is read into the property DetailType_, the reverse of the
                // mapping in Add and Update.
                if (ds.Tables[0].Rows[0]["DetailType"] != null && ds.Tables[0].Rows[0]["DetailType"].ToString() != "")
                {
                    model.DetailType_ = ds.Tables[0].Rows[0]["DetailType"].ToString();
                }
                if (ds.Tables[0].Rows[0]["PTypeID_"] != null && ds.Tables[0].Rows[0]["PTypeID_"].ToString() != "")
                {
                    model.PTypeID_ = ds.Tables[0].Rows[0]["PTypeID_"].ToString();
                }
                if (ds.Tables[0].Rows[0]["PTypeName"] != null && ds.Tables[0].Rows[0]["PTypeName"].ToString() != "")
                {
                    model.PTypeName = ds.Tables[0].Rows[0]["PTypeName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["KTypeID_"] != null && ds.Tables[0].Rows[0]["KTypeID_"].ToString() != "")
                {
                    model.KTypeID_ = ds.Tables[0].Rows[0]["KTypeID_"].ToString();
                }
                if (ds.Tables[0].Rows[0]["KTypeID2_"] != null && ds.Tables[0].Rows[0]["KTypeID2_"].ToString() != "")
                {
                    model.KTypeID2_ = ds.Tables[0].Rows[0]["KTypeID2_"].ToString();
                }
                if (ds.Tables[0].Rows[0]["UnitID_"] != null && ds.Tables[0].Rows[0]["UnitID_"].ToString() != "")
                {
                    model.UnitID_ = ds.Tables[0].Rows[0]["UnitID_"].ToString();
                }
                if (ds.Tables[0].Rows[0]["UintNum"] != null && ds.Tables[0].Rows[0]["UintNum"].ToString() != "")
                {
                    model.UintNum = ds.Tables[0].Rows[0]["UintNum"].ToString();
                }
                if (ds.Tables[0].Rows[0]["UintName"] != null && ds.Tables[0].Rows[0]["UintName"].ToString() != "")
                {
                    model.UintName = ds.Tables[0].Rows[0]["UintName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["UintRate"] != null && ds.Tables[0].Rows[0]["UintRate"].ToString() != "")
                {
                    model.UintRate = ds.Tables[0].Rows[0]["UintRate"].ToString();
                }
                if (ds.Tables[0].Rows[0]["PDAQty"] != null && ds.Tables[0].Rows[0]["PDAQty"].ToString() != "")
                {
                    model.PDAQty = ds.Tables[0].Rows[0]["PDAQty"].ToString();
                }
                if (ds.Tables[0].Rows[0]["PDAPrice"] != null && ds.Tables[0].Rows[0]["PDAPrice"].ToString() != "")
                {
                    model.PDAPrice = ds.Tables[0].Rows[0]["PDAPrice"].ToString();
                }
                if (ds.Tables[0].Rows[0]["PDADiscount"] != null && ds.Tables[0].Rows[0]["PDADiscount"].ToString() != "")
                {
                    model.PDADiscount = ds.Tables[0].Rows[0]["PDADiscount"].ToString();
                }
                if (ds.Tables[0].Rows[0]["PDADistPrice"] != null && ds.Tables[0].Rows[0]["PDADistPrice"].ToString() != "")
                {
                    model.PDADistPrice = ds.Tables[0].Rows[0]["PDADistPrice"].ToString();
                }

                if (ds.Tables[0].Rows[0]["Comment"] != null && ds.Tables[0].Rows[0]["Comment"].ToString() != "")
                {
                    model.Comment = ds.Tables[0].Rows[0]["Comment"].ToString();
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string DbName, string strWhere)
        {
            // Returns every row of the table when strWhere is empty or only whitespace. A null
            // strWhere throws at Trim.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Num,BillNumberID,DetailRowID,STypeID_,DetailType,IsPayAType,PTypeID_,PTypeUserCode,PTypeName,KTypeID_,KTypeID2_,UnitID_,UintNum,UintName,UintRate,PDAQty,PDAPrice,PDADiscount,PDADistPrice,UnitPrice,GoodsNumber,ProduceDate,ValidDate,Serial,ColorID,ColorName,SizeID,SizeName,OrderCode,OrderDlyID,OrderBakID,CostPrice,RetailPrice,Discount,BillQTY,BillPrice,BillDistPrice,BillTotal,BillDistTotal,TaxRate,Tax,TaxTotal,PriceTrack,DlyOrder,Comment ");
            strSql.Append(" FROM Belrator_BillIndex_List ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string DbName, int Top, string strWhere, string filedOrder)
        {
            // A Top of 0 or less omits the top clause. For example, Top 5, strWhere
            // "BillNumberID='X'" and filedOrder "Num desc" give "select top 5 ... where
            // BillNumberID='X' order by Num desc".
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" Num,BillNumberID,DetailRowID,STypeID_,IsPayAType,DetailType,PTypeID_,PTypeUserCode,PTypeName,KTypeID_,KTypeID2_,UnitID_,UintNum,UintName,UintRate,PDAQty,PDAPrice,PDADiscount,PDADistPrice,UnitPrice,GoodsNumber,ProduceDate,ValidDate,Serial,ColorID,ColorName,SizeID,SizeName,OrderCode,OrderDlyID,OrderBakID,CostPrice,RetailPrice,Discount,BillQTY,BillPrice,BillDistPrice,BillTotal,BillDistTotal,TaxRate,Tax,TaxTotal,PriceTrack,DlyOrder,Comment ");
            strSql.Append(" FROM Belrator_BillIndex_List ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // order by is always appended, so filedOrder must hold a non-empty sort expression.
            strSql.Append(" order by " + filedOrder);
            return DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }

        /// <summary>
        /// 获得记录总数
        /// </summary>
        public int GetRecordCount(string DbName, string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) FROM Belrator_BillIndex_List ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // count(1) always returns a row, so the 0 branch only covers a null result from the
            // helper.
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
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
        {
            // Numbers the filtered rows from 1 in the chosen order, and the outer query keeps
            // those whose number is from startIndex to endIndex inclusive. For example, with 20
            // rows per page, page 3 is startIndex 41 and endIndex 60.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // orderby gets the prefix "T.", so only its first column is qualified. For
                // example, "Num desc, PTypeName" becomes "T.Num desc, PTypeName". A blank orderby
                // falls back to Num descending.
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.Num desc");
            }
            strSql.Append(")AS Row, T.*  from Belrator_BillIndex_List T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                // This where clause is inside the numbered query, so rows are filtered before
                // ROW_NUMBER counts them and the page numbers count only matching rows.
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
        }
    }
}
