/*
 * Business-layer front for bill detail lines. Most methods pass their arguments to one data access
 * object and return its result. GetModelList runs a filtered query and hands the first table to
 * DataTableToList, which builds one model per row. Filters and sort orders are plain strings
 * handed to the data layer, which decides how to apply them. GetAllList is GetList with an empty
 * filter.
 */
using System.Data;
using System.Collections.Generic;
using Model;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
	/// <summary>
	/// 单据商品
	/// </summary>
	public class Belrator_BillIndex_List
	{
        /// <summary>
        /// One data access object per instance, used by every method in the class.
        /// </summary>
        private readonly DBUtility.PhoneInterface.Belrator_BillIndex_List dal = new DBUtility.PhoneInterface.Belrator_BillIndex_List();
        /// <summary>
        /// 获取商品单据列表id
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public int GetMaxId(string DbName)
        {
            // The next id comes straight from the data layer for the named database.
            return dal.GetMaxId(DbName);
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string DbName,string BillNumberID)
		{
			return dal.Exists(DbName,BillNumberID);
		}

        /// <summary>
        /// The edition name comes first in this overload's argument list, and the same order is
        /// kept when calling the data layer.
        /// </summary>
        public int Add(string EDITIONNAME, string DbName, Model.Belrator_BillIndex_List model)
        {
            return dal.Add(EDITIONNAME, DbName, model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(string DbName,Model.Belrator_BillIndex_List model)
        {
            return dal.Update(DbName,model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string DbName,string BillNumberID)
        {
            return dal.Delete(DbName,BillNumberID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string DbName,string Numlist )
        {
            // Numlist is passed as one string. How it is split or matched is up to the data layer.
            return dal.DeleteList(DbName,Numlist );
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.Belrator_BillIndex_List GetModel(string DbName,int Num)
        {
            // Looks up a single line by its integer Num key, not by the bill number.
            return dal.GetModel(DbName,Num);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string DbName, string strWhere)
        {
            return dal.GetList(DbName,strWhere);
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(string DbName, int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(DbName,Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Belrator_BillIndex_List> GetModelList(string DbName, string strWhere)
        {
            // Only Tables[0] of the returned DataSet is converted. Any further tables are ignored,
            // and a DataSet with no tables throws at the index.
            DataSet ds = dal.GetList(DbName,strWhere);
            return DataTableToList(ds.Tables[0]);
        }

            /// <summary>
        /// 查询dataTable转集合方式
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.Belrator_BillIndex_List> DataTableToList(DataTable dt)
        {
            var modelList = new List<Model.Belrator_BillIndex_List>();
            // The row count is read once. Zero rows skip the loop and return an empty list.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Belrator_BillIndex_List model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Each row gets a fresh model, so no values carry over from the previous row.
                    // A column that is skipped below keeps the property's default value.
                    model = new Model.Belrator_BillIndex_List();
                    // A DBNull cell passes the null test, but its ToString() is "", so the second
                    // test is what skips it. Every column named in this method must exist in the
                    // table, or the lookup throws.
                    if (dt.Rows[n]["Num"] != null && dt.Rows[n]["Num"].ToString() != "")
                    {
                        // Num is the only column parsed to a number. For example, "12" gives 12,
                        // while text such as "1.5" makes int.Parse throw and stops the whole
                        // conversion.
                        model.Num = int.Parse(dt.Rows[n]["Num"].ToString());
                    }
                    if (dt.Rows[n]["BillNumberID"] != null && dt.Rows[n]["BillNumberID"].ToString() != "")
                    {
                        model.BillNumberID = dt.Rows[n]["BillNumberID"].ToString();
                    }
                    if (dt.Rows[n]["DetailRowID"] != null && dt.Rows[n]["DetailRowID"].ToString() != "")
                    {
                        model.DetailRowID = dt.Rows[n]["DetailRowID"].ToString();
                    }
                    // DetailType_ and PTypeID_ are each mapped to their own property.
                    if (dt.Rows[n]["DetailType"] != null && dt.Rows[n]["DetailType"].ToString() != "")
                    {
                        model.DetailType_ = dt.Rows[n]["DetailType"].ToString();
                    }
                    if (dt.Rows[n]["PTypeID_"] != null && dt.Rows[n]["PTypeID_"].ToString() != "")
                    {
                        model.PTypeID_ = dt.Rows[n]["PTypeID_"].ToString();
                    }
                    if (dt.Rows[n]["PTypeName"] != null && dt.Rows[n]["PTypeName"].ToString() != "")
                    {
                        model.PTypeName = dt.Rows[n]["PTypeName"].ToString();
                    }
                    if (dt.Rows[n]["KTypeID_"] != null && dt.Rows[n]["KTypeID_"].ToString() != "")
                    {
                        model.KTypeID_ = dt.Rows[n]["KTypeID_"].ToString();
                    }
                    if (dt.Rows[n]["KTypeID2_"] != null && dt.Rows[n]["KTypeID2_"].ToString() != "")
                    {
                        model.KTypeID2_ = dt.Rows[n]["KTypeID2_"].ToString();
                    }
                    if (dt.Rows[n]["UnitID_"] != null && dt.Rows[n]["UnitID_"].ToString() != "")
                    {
                        model.UnitID_ = dt.Rows[n]["UnitID_"].ToString();
                    }
                    // The column names "UintNum", "UintName" and "UintRate" are read exactly as
                    // spelled, and they feed properties of the same names.
                    if (dt.Rows[n]["UintNum"] != null && dt.Rows[n]["UintNum"].ToString() != "")
                    {
                        model.UintNum = dt.Rows[n]["UintNum"].ToString();
                    }
                    if (dt.Rows[n]["UintName"] != null && dt.Rows[n]["UintName"].ToString() != "")
                    {
                        model.UintName = dt.Rows[n]["UintName"].ToString();
                    }
                    if (dt.Rows[n]["UintRate"] != null && dt.Rows[n]["UintRate"].ToString() != "")
                    {
                        model.UintRate = dt.Rows[n]["UintRate"].ToString();
                    }
                    // Quantity, price, discount and discounted price are copied as text, with no
                    // numeric conversion or checking.
                    if (dt.Rows[n]["PDAQty"] != null && dt.Rows[n]["PDAQty"].ToString() != "")
                    {
                        model.PDAQty = dt.Rows[n]["PDAQty"].ToString();
                    }
                    if (dt.Rows[n]["PDAPrice"] != null && dt.Rows[n]["PDAPrice"].ToString() != "")
                    {
                        model.PDAPrice = dt.Rows[n]["PDAPrice"].ToString();
                    }
                    if (dt.Rows[n]["PDADiscount"] != null && dt.Rows[n]["PDADiscount"].ToString() != "")
                    {
                        model.PDADiscount = dt.Rows[n]["PDADiscount"].ToString();
                    }
                    if (dt.Rows[n]["PDADistPrice"] != null && dt.Rows[n]["PDADistPrice"].ToString() != "")
                    {
                        model.PDADistPrice = dt.Rows[n]["PDADistPrice"].ToString();
                    }
                    
                    if (dt.Rows[n]["Comment"] != null && dt.Rows[n]["Comment"].ToString() != "")
                    {
                        model.Comment = dt.Rows[n]["Comment"].ToString();
                    }
                    // One model is added for every row, even a row whose columns were all empty.
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList(string DbName)
        {
            // An empty filter string is handed to GetList. What an empty filter selects is decided
            // by the data layer.
            return GetList(DbName,"");
        }

        /// <summary>
        /// 获得查询分页数据
        /// </summary>
        public int GetRecordCount(string DbName, string strWhere)
        {
            // The count uses the same kind of where-string as GetList, so a count and a list
            // fetched with one filter should describe the same rows.
            return dal.GetRecordCount(DbName,strWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
        {
            // The start and end indexes are passed as given. How they bound the page is decided in
            // the data layer.
            return dal.GetListByPage(DbName,strWhere, orderby, startIndex, endIndex);
        }

	}
}
