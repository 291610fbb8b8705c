/*
 * Business-layer front for bill headers. Every public method except GetBtypecard passes its
 * arguments to one data access object and returns that object's result unchanged. GetBtypecard
 * instead turns the returned table into a list of flat string records, trimming each value. The
 * database name travels with each call, so one instance can serve any database.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using Model.JsonClass;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
	/// <summary>
	/// 单据头
	/// </summary>
	public class Belrator_BillIndex
	{
        /// <summary>
        /// Created once per instance and shared by every method. No method here sets or reads any
        /// other state.
        /// </summary>
        private readonly DBUtility.PhoneInterface.Belrator_BillIndex dal = new DBUtility.PhoneInterface.Belrator_BillIndex();

        /// <summary>
        /// Row shape for GetBtypecard results. Every value, the quantity included, is kept as text
        /// exactly as read from the table.
        /// </summary>
        public class Data
        {
            /// <summary>
            /// 单据编号
            /// </summary>
            public string Billnumberid {get;set;}
            /// <summary>
            /// 商品编号
            /// </summary>
            public string Ptypeid { get; set; }
            /// <summary>
            /// 商品名称
            /// </summary>
            public string Ptypename { get; set; }
            /// <summary>
            /// 数量
            /// </summary>
            public string Qty { get; set; }
            /// <summary>
            /// 单位ID
            /// </summary>
            public string UnitId_ { get; set; }
            /// <summary>
            /// 单位名称
            /// </summary>
            public string UnitName { get; set; }     
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }
        }

        /// <summary>
        /// 判断是否有处于草稿状态的单据头
        /// </summary>
        /// <param name="vchcode"></param>
        /// <returns></returns>
        public bool Ifyanhuobyvchcode(string DbName, string vchcode)
        {
            // The draft check is done entirely by the data layer's IfDraft for this database and
            // bill code. The boolean comes back as is.
            return dal.IfDraft(DbName, vchcode);

        }

        /// <summary>
        /// 获取往来明细
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="btypeid"></param>
        /// <returns></returns>
        public List<Data> GetBtypecard(string DbName, string btypeid)
        {
            List<Data> items = new List<Data>();
            DataTable dt = new DataTable();
            // Copy() gives a separate table, so the rows read below do not belong to the table the
            // data layer returned.
            dt = dal.GetBtypecard(DbName, btypeid).Copy();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Columns map by name: "unitid" feeds UnitId_ and "FullName" feeds UnitName. Each
                // value is passed through ToString and Trim, so a DBNull becomes an empty string.
                // A column missing from the table throws when its name is looked up.
                items.Add(new Data
                {
                    Billnumberid = dt.Rows[i]["Billnumberid"].ToString().Trim(),
                    Ptypeid = dt.Rows[i]["Ptypeid"].ToString().Trim(),
                    Ptypename = dt.Rows[i]["Ptypename"].ToString().Trim(),
                    Qty = dt.Rows[i]["Qty"].ToString().Trim(),
                    UnitId_ = dt.Rows[i]["unitid"].ToString().Trim(),
                    UnitName = dt.Rows[i]["FullName"].ToString().Trim(),
                    Comment = dt.Rows[i]["Comment"].ToString().Trim()
                });

            }
            // A table with no rows gives an empty list, not null.
            return items;
        }
        /// <summary>
        /// 获取草稿状态
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="BillNumberID"></param>
        /// <returns></returns>
        public string GetState(string DbName, string BillNumberID)
        {
            return dal.GETsTATE(DbName, BillNumberID);
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string DbName,string BillNumberID)
		{
			return dal.Exists(DbName,BillNumberID);
		}


        /// <summary>
        /// The integer returned is whatever the data layer's Add produces for this header. The
        /// edition name is passed through for the data layer to use.
        /// </summary>
        public int Add(string DbName, Model.Belrator_BillIndex model, string EditionName)
        {
            return dal.Add(DbName, model, EditionName);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string DbName,string BillNumberID)
        {
            return dal.Delete(DbName,BillNumberID);
        }
        /// <summary>
        /// The header, its detail lines and the pay list go to the data layer in one call, so the
        /// whole bill is written by a single data-layer method.
        /// </summary>
        public int Insert_BillIndex(string DbName, Model.Belrator_BillIndex model, List<Model.Belrator_BillIndex_List> modelList, string EditionName, List<BillPayList> billPayList)
        {
            return dal.Insert_BillIndex(DbName, model,modelList, EditionName, billPayList);
        }


        /// <summary>
        /// 提交单据
        /// </summary>
        /// <param name="BillNumberID"></param>
        /// <returns></returns>
        public bool SubmitBillSKD(string BillNumberID, string DbName)
        {
            // The argument order here is bill id first, then database name, unlike the other
            // methods in this class.
            return dal.SubmitBillSKD(BillNumberID, DbName);
        }

        /// <summary>
        /// 新增单的提交方法
        /// </summary>
        /// <param name="json"></param>
        /// <param name="billtype"></param>
        /// <returns></returns>
        public int SubmitAuditCheckData(SubmitBillAudit json, string billtype)
        {
            // No separate database name is passed. The data layer receives only the
            // SubmitBillAudit object and the bill type string.
            return dal.SubmitAuditCheckData(json, billtype);
        }
    }
}
