/*
 * Query methods for a WeChat client. Almost every method resolves a version-specific phone
 * interface from an edition name through PhoneInterfaceManger.getPhoneInterfaceVersion, runs one
 * query on it, and copies named columns from the returned DataTable into flat string models. The
 * class has no fields, so each call resolves its interface anew. GetDepartmentList pages rows in
 * memory, while the other list queries pass the page number to the data layer. GetToDayReport
 * joins report rows to users by login id, and GetUserLimits builds a JSON object text by string
 * concatenation.
 */
using System;
using System.Collections.Generic;
using Model.WeChatModel;
using System.Data;
using DBUtility.PhoneInterface;
using DBUtility;
using Model.JsonClass;

namespace BLL.Interface
{
    /// <summary>
    /// Holds no state, so calls can be made in any order and instances are interchangeable.
    /// </summary>
    public class WeChatBaseBll
    {
        /// <summary>
        /// 商品查询
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DBName"></param>
        /// <returns></returns>
        public List<ReturnWhere> GetPtypeList(string DBName, string loginid, string Editionname, string Parid, string UserCode, string FullName, string PY, string Stand, string Type, string CountNub)
        {
            List<ReturnWhere> returnWhereList = new List<ReturnWhere>();
            #region dataTable转换集合
            // The edition name is used only to pick the interface. It is not passed to the query
            // itself.
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(Editionname);

            // The query receives loginid, Parid, UserCode, FullName, PY, Stand, Type and CountNub
            // in that order, which matches this method's signature once Editionname is dropped.
            DataTable dt = basePhoneInterface.GetPtypeList(DBName, loginid, Parid, UserCode, FullName, PY, Stand, Type, CountNub);
            // A null table or one with no rows gives an empty list.
            if (dt != null && dt.Rows.Count != 0)
            {
                ReturnWhere returnWhere = null;
                int row_count = dt.Rows.Count;
                for(int i = 0; i < row_count; i++)
                {
                    // Each cell goes through ToString, so a DBNull becomes "". Any of the six
                    // columns missing from the table makes the lookup throw.
                    returnWhere = new ReturnWhere { ParID = dt.Rows[i]["ParID"].ToString(), FullName = dt.Rows[i]["FullName"].ToString(), Sonnum = dt.Rows[i]["Sonnum"].ToString(), UserCode = dt.Rows[i]["UserCode"].ToString(), TypeID = dt.Rows[i]["TypeID"].ToString(),BarCode=dt.Rows[i]["BarCode"].ToString() };
                    returnWhereList.Add(returnWhere);
                }
            }
            #endregion
            return returnWhereList;
        }

        /// <summary>
        /// 仓库查询列表微信
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DBName"></param>
        /// <returns></returns>
        public List<ReturnWhere> GetStockList(string DBName, string loginid, string EditionName, string parid, string CountNub, string Searchstr, string StypeID)
        {
            List<ReturnWhere> returnWhereList = new List<ReturnWhere>();
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The call order is parid, Searchstr, CountNub, StypeID. Searchstr and CountNub are
            // swapped compared with this method's own parameter order.
            DataTable dt = basePhoneInterface.GetStockList(DBName, loginid, parid, Searchstr, CountNub, StypeID);
            if (dt != null && dt.Rows.Count != 0)
            {
                ReturnWhere returnWhere = null;
                int row_count = dt.Rows.Count;
                for (int i = 0; i < row_count; i++)
                {
                    // Unlike the product list, stock rows also fill Leveal and the
                    // StypeID/StypeName pair, and they have no BarCode.
                    returnWhere = new ReturnWhere { Leveal = dt.Rows[i]["Leveal"].ToString(), ParID = dt.Rows[i]["ParID"].ToString(), FullName = dt.Rows[i]["FullName"].ToString(), Sonnum = dt.Rows[i]["Sonnum"].ToString(), UserCode = dt.Rows[i]["UserCode"].ToString(), TypeID = dt.Rows[i]["TypeID"].ToString(), StypeID = dt.Rows[i]["StypeID"].ToString(), StypeName = dt.Rows[i]["StypeName"].ToString() };
                    returnWhereList.Add(returnWhere);
                }
            }
            return returnWhereList;
        }



        /// <summary>
        /// 客户查询
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DBName"></param>
        /// <returns></returns>
        public List<ReturnWhere> GetCustomerWx(string DBName, string loginid, string editionname, string parid, string usercode, string fullname, string tel, string py, string CountNub)
        {
            List<ReturnWhere> returnWhereList = new List<ReturnWhere>();
            #region dataTable转换集合
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            // Arguments keep this method's order after editionname is dropped: loginid, parid,
            // usercode, fullname, tel, py, CountNub.
            DataTable dt = basePhoneInterface.GetCustomerList(DBName, loginid, parid, usercode, fullname, tel, py, CountNub);
            if (dt != null && dt.Rows.Count != 0)
            {
                ReturnWhere returnWhere = null;
                int row_count = dt.Rows.Count;
                for (int i = 0; i < row_count; i++)
                {
                    // Customer columns are named differently from the models: "sonnum" feeds
                    // Sonnum, "TypeID_" feeds TypeID and "MoPhone" feeds Tel. Address is also
                    // filled here.
                    returnWhere = new ReturnWhere { ParID = dt.Rows[i]["ParID"].ToString(), FullName = dt.Rows[i]["FullName"].ToString(), Sonnum = dt.Rows[i]["sonnum"].ToString(), UserCode = dt.Rows[i]["UserCode"].ToString(), TypeID = dt.Rows[i]["TypeID_"].ToString(), Tel = dt.Rows[i]["MoPhone"].ToString(), Address = dt.Rows[i]["Address"].ToString() };
                    returnWhereList.Add(returnWhere);
                }
            }
            #endregion
            return returnWhereList;
        }

        /// <summary>
        /// 销售员多条件查询
        /// </summary>
        /// <param name="DBName"></param>
        /// <param name="loginid"></param>
        /// <param name="editionname"></param>
        /// <param name="parid"></param>
        /// <param name="CountNub"></param>
        /// <param name="SearchStr"></param>
        /// <returns></returns>
        public List<ReturnWhere> GetEmployeeList(string DBName, string loginid, string editionname, string parid, string CountNub, string SearchStr)
        {
            List<ReturnWhere> returnWhereList = new List<ReturnWhere>();
            #region dataTable转换集合
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            // SearchStr is passed before CountNub, the reverse of this method's parameter order.
            DataTable dt = basePhoneInterface.GetEmployeeList(DBName, loginid, parid, SearchStr, CountNub);
            if (dt != null && dt.Rows.Count != 0)
            {
                ReturnWhere returnWhere = null;
                int row_count = dt.Rows.Count;
                for (int i = 0; i < row_count; i++)
                {
                    returnWhere = new ReturnWhere { 
                        ParID = dt.Rows[i]["ParID"].ToString(), 
                        FullName = dt.Rows[i]["FullName"].ToString(), 
                        Sonnum = dt.Rows[i]["Sonnum"].ToString(), 
                        UserCode = dt.Rows[i]["UserCode"].ToString(), 
                        TypeID = dt.Rows[i]["TypeID"].ToString() 
                    };
                    returnWhereList.Add(returnWhere);
                }
            }
            #endregion
            return returnWhereList;
        }

        /// <summary>
        /// 部门查询
        /// </summary>
        /// <returns></returns>
        public List<ReturnWhere> GetDepartmentList(string DBName, string loginid, string Editionname, string Parid, string CountNub)
        {
            List<ReturnWhere> returnWhereList = new List<ReturnWhere>();
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(Editionname);
            // The department query gets neither a page number nor search text. All matching rows
            // come back, and paging happens below.
            DataTable dt = basePhoneInterface.GetDepartmentList(DBName, loginid, Parid);
            if (dt != null && dt.Rows.Count != 0)
            {
                int count = dt.Rows.Count;
                // CountNub must be an integer string. Otherwise int.Parse throws, and a null value
                // throws ArgumentNullException.
                int countnub = int.Parse(CountNub);
                int startnub;
                int endnub;
                // Page bounds are a start index and an exclusive end index. Page 1 reads rows 0 to
                // 17, 18 rows in all. Page 2 gives start 20*1-2=18 and end 40-2=38, so rows 18 to
                // 37. Page 3 covers rows 38 to 57. The pages join with no gap or overlap.
                if (countnub == 1)
                {
                    startnub = 0;
                    endnub = 2 * 9;
                }
                else
                {
                    startnub = 20 * (countnub - 1) - 1 - 1;
                    endnub = 20 * countnub - 1 - 1;
                }
                // With 30 rows, page 3 starts at 38 > 30 and returns an empty list. When the start
                // equals the count, it passes this test, and the loop then runs zero times after
                // the end is clamped.
                if (startnub > count)
                {
                    return returnWhereList;
                }
                // With 30 rows, page 2 has its end of 38 clamped to 30, so rows 18 to 29 are
                // returned.
                if (endnub > count)
                {
                    endnub = count;
                }

                ReturnWhere returnWhere = null;
                for (int i = startnub; i < endnub; i++)
                {
                    returnWhere = new ReturnWhere
                    {
                        ParID = dt.Rows[i]["ParID"].ToString(),
                        FullName = dt.Rows[i]["FullName"].ToString(),
                        Sonnum = dt.Rows[i]["Sonnum"].ToString(),
                        UserCode = dt.Rows[i]["UserCode"].ToString(),
                        TypeID = dt.Rows[i]["TypeID"].ToString()
                    };
                    returnWhereList.Add(returnWhere);
                }
            }
            return returnWhereList;
        }
        /// <summary>
        /// 获取单据列表
        /// </summary>
        /// <param name="DBName">数据库名称</param>
        /// <param name="loginid">用户名称</param>
        /// <param name="EditionName">版本</param>
        /// <param name="billtype">单据类型</param>
        /// <param name="type">单据类型(CB)</param>
        /// <param name="typename">类型名称(财务)</param>
        /// <returns></returns>
        public List<ReturnBillNameWhere> GetBillTypeList(string DBName, string loginid, string EditionName, string billtype, string type, string typename)
        {
            List<ReturnBillNameWhere> returnBillNameWhereList = new List<ReturnBillNameWhere>();
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The bill type, type and type name filters go to the data layer unchanged, after the
            // login id.
            DataTable dt = basePhoneInterface.GetBillTypeList(DBName, loginid, billtype, type, typename);
            if (dt != null && dt.Rows.Count != 0)
            {
                ReturnBillNameWhere returnBillNameWhere = null;
                int row_count = dt.Rows.Count;
                for (int i = 0; i < row_count; i++)
                {
                    // Columns are read by lowercase names that match the model's lowercase
                    // properties one to one.
                    returnBillNameWhere = new ReturnBillNameWhere
                    {
                        billhead = dt.Rows[i]["billhead"].ToString(),
                        billname = dt.Rows[i]["billname"].ToString(),
                        billtype = dt.Rows[i]["billtype"].ToString(),
                        billtypeid = dt.Rows[i]["billtypeid"].ToString(),
                        typename = dt.Rows[i]["typename"].ToString(),
                    };
                    returnBillNameWhereList.Add(returnBillNameWhere);
                }
            }
            return returnBillNameWhereList;
        }

        /// <summary>
        /// 商品类别多条件查询
        /// </summary>
        /// <param name="DBName"></param>
        /// <param name="loginid"></param>
        /// <param name="EditionName"></param>
        /// <param name="parid"></param>
        /// <param name="CountNub"></param>
        /// <returns></returns>
        public List<ReturnWhere> GetSTypeList(string DBName, string loginid, string EditionName, string parid, string CountNub, string SearchStr)
        {
            List<ReturnWhere> returnWhereList = new List<ReturnWhere>();
            #region dataTable转换集合
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Same call pattern as GetEmployeeList: SearchStr goes before CountNub.
            DataTable dt = basePhoneInterface.GetSTypeList(DBName, loginid, parid, SearchStr, CountNub);
            if (dt != null && dt.Rows.Count != 0)
            {
                ReturnWhere returnWhere = null;
                int row_count = dt.Rows.Count;
                for (int i = 0; i < row_count; i++)
                {
                    // Type rows fill Leveal as well as the five common fields.
                    returnWhere = new ReturnWhere { Leveal = dt.Rows[i]["Leveal"].ToString(), ParID = dt.Rows[i]["ParID"].ToString(), FullName = dt.Rows[i]["FullName"].ToString(), Sonnum = dt.Rows[i]["Sonnum"].ToString(), UserCode = dt.Rows[i]["UserCode"].ToString(), TypeID = dt.Rows[i]["TypeID"].ToString() };
                    returnWhereList.Add(returnWhere);
                }
            }
            #endregion
            return returnWhereList;
        }


        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DBName"></param>
        /// <param name="weichatid"></param>
        /// <returns></returns>
        public GetUserData GetUserList(string EditionName, string DBName, string weichatid)
        {
            // A null or empty edition name is replaced with a fixed default edition before the
            // interface is chosen. GetALLListWeChat applies the same default.
            if (string.IsNullOrEmpty(EditionName))
            {
                EditionName = "FZSIIV88";
            }
            GetUserData getUserData = new GetUserData();
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The user row is looked up by the WeChat id alone within the named database.
            DataTable dt = basePhoneInterface.GetUserList(DBName, weichatid);
            // A null or empty table for the chat id gives an object with no fields set.
            // Only the first row is used.
            if (dt == null || dt.Rows.Count == 0)
            {
                return getUserData;
            }
            // Each of the seven fields is copied with ToString, so DBNull cells become empty
            // strings.
            getUserData.Comment = dt.Rows[0]["Comment"].ToString();
            getUserData.LoginID = dt.Rows[0]["LoginID"].ToString();
            getUserData.Mobile = dt.Rows[0]["Mobile"].ToString();
            getUserData.Person = dt.Rows[0]["Person"].ToString();
            getUserData.State = dt.Rows[0]["State"].ToString();
            getUserData.SysID = dt.Rows[0]["SysID"].ToString();
            getUserData.WeChatID = dt.Rows[0]["WeChatID"].ToString();
            return getUserData;
        }


        /// <summary>
        ///获取今日统计报表
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DBName"></param>
        /// <returns></returns>
        public List<ReportDaySumMaryModel> GetToDayReport(string EditionName, string DBName, string startDate, string enddate)
        {
            List<ReportDaySumMaryModel>  reportDaySumMaryModelList= new List<ReportDaySumMaryModel>();
            ReportDaySumMaryModel reportDaySumMaryModel = null;
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Two queries run. One gets the report rows for the date range, and the other gets
            // users with the filter " 1=1 ", which matches every user row.
            DataTable dt = basePhoneInterface.GetToDayReport(DBName, startDate, enddate);
            DataTable dt_User = basePhoneInterface.GetBelrator_User(DBName," 1=1 ");
            // Both tables must be non-empty, or the result is an empty list.
            if (dt != null && dt.Rows.Count != 0)
            {
                if (dt_User != null && dt_User.Rows.Count != 0)
                {
                    for (int i = 0; i < dt_User.Rows.Count; i++)
                    {
                        // One model is made per user row and added even if no report row matches.
                        // Such a user appears with every field unset, so the list length always
                        // equals the user count.
                        reportDaySumMaryModel = new ReportDaySumMaryModel();
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            // Users and report rows are matched by comparing the two loginid
                            // strings exactly with ==.
                            if (dt_User.Rows[i]["loginid"].ToString() == dt.Rows[j]["loginid"].ToString())
                            {
                                // Three billtype values are handled. For example, rows for one
                                // user with CollectionBill total 100 and SaleBack qty 2, total 50
                                // give CollectionBillTotal "100", backsaleqty "2" and
                                // backsaletotal "50", while the sale fields stay unset. If two
                                // rows of the same billtype match, the later row overwrites the
                                // earlier.
                                if (dt.Rows[j]["billtype"].ToString() == "CollectionBill")
                                {
                                    reportDaySumMaryModel.CollectionBillTotal = dt.Rows[j]["total"].ToString();
                                }
                                if (dt.Rows[j]["billtype"].ToString() == "SaleBack")
                                {
                                    reportDaySumMaryModel.backsaleqty = dt.Rows[j]["qty"].ToString();
                                    reportDaySumMaryModel.backsaletotal = dt.Rows[j]["total"].ToString();
                                }
                                if (dt.Rows[j]["billtype"].ToString() == "saleorsaleorder")
                                {
                                    reportDaySumMaryModel.saleqty = dt.Rows[j]["qty"].ToString();
                                    reportDaySumMaryModel.saletotal = dt.Rows[j]["total"].ToString();
                                }
                                // The login id and name are set from every matching row, including
                                // rows whose billtype is none of the three above.
                                reportDaySumMaryModel.loginid = dt.Rows[j]["loginid"].ToString();
                                reportDaySumMaryModel.loginname = dt.Rows[j]["loginname"].ToString();
                            }
                        }
                        reportDaySumMaryModelList.Add(reportDaySumMaryModel);
                    }
                }
            }
            return reportDaySumMaryModelList;
        }

        /// <summary>
        /// 获取用户勾选功能
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="DBName"></param>
        /// <param name="YZM"></param>
        /// <returns></returns>
        public List<Model.Belrator_UserLimit> GetALLListWeChat(string EditionName, string DBName, string YZM)
        {
            if (string.IsNullOrEmpty(EditionName))
            {
                EditionName = "FZSIIV88";
            }
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = basePhoneInterface.GetALLListWeChat(DBName, YZM);
            // The table goes to the overload below, which builds user limit models, not bill line
            // models.
            return DataTableToList(dt);
        }

        /// <summary>
        /// Same null-and-empty skipping as the detail-line converter. Here Num stays a string and
        /// is not parsed, so no row can throw a parse error.
        /// </summary>
        public List<Model.Belrator_UserLimit> DataTableToList(DataTable dt)
        {
            var modelList = new List<Model.Belrator_UserLimit>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Belrator_UserLimit model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.Belrator_UserLimit();
                    if (dt.Rows[n]["Num"] != null && dt.Rows[n]["Num"].ToString() != "")
                    {
                        model.Num = dt.Rows[n]["Num"].ToString();
                    }
                    if (dt.Rows[n]["TypeID_"] != null && dt.Rows[n]["TypeID_"].ToString() != "")
                    {
                        model.TypeID_ = dt.Rows[n]["TypeID_"].ToString();
                    }
                    if (dt.Rows[n]["Sort"] != null && dt.Rows[n]["Sort"].ToString() != "")
                    {
                        model.Sort = dt.Rows[n]["Sort"].ToString();
                    }
                    if (dt.Rows[n]["SortName"] != null && dt.Rows[n]["SortName"].ToString() != "")
                    {
                        model.SortName = dt.Rows[n]["SortName"].ToString();
                    }
                    if (dt.Rows[n]["LimitType"] != null && dt.Rows[n]["LimitType"].ToString() != "")
                    {
                        model.LimitType = dt.Rows[n]["LimitType"].ToString();
                    }
                    if (dt.Rows[n]["LimitName"] != null && dt.Rows[n]["LimitName"].ToString() != "")
                    {
                        model.LimitName = dt.Rows[n]["LimitName"].ToString();
                    }
                    if (dt.Rows[n]["LimitValue"] != null && dt.Rows[n]["LimitValue"].ToString() != "")
                    {
                        model.LimitValue = dt.Rows[n]["LimitValue"].ToString();
                    }
                    if (dt.Rows[n]["Comment"] != null && dt.Rows[n]["Comment"].ToString() != "")
                    {
                        model.Comment = dt.Rows[n]["Comment"].ToString();
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获取用户权限
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string GetUserLimits(UserLimits json)
        {
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // The limits are filtered by the login id and the Limits value from the request
            // object.
            var dt = basePhoneInterface.GetUserLimits(json.DbName, json.LoginID, json.Limits);
            // Example: rows (A,1) and (B,0) give {"A":"1","B":"0"}. No rows give "{}". Keys and
            // values are inserted as their raw text, with no escaping.
            var str = "{";
            if (dt != null && dt.Rows.Count > 0)
            {
                str = "{";
                foreach (DataRow item in dt.Rows)
                {
                    str = str + "\"" + item["LimitType"] + "\":\"" + item["LimitValue"] + "\",";

                }
                // Removes the comma left after the last pair. This runs only when at least one row
                // was added.
                str = str.Substring(0, str.Length - 1);
            }
            str = str + "}";
            return str;
        }

        /// <summary>
        /// 往来单位详细
        /// </summary>
        public class BTypeDetailInfoData
        {
            /// <summary>
            /// 往来单位编码
            /// </summary>
            public string BTypeCode { get; set; }
            /// <summary>
            /// 往来单位名称
            /// </summary>
            public string BTypeName { get; set; }
            /// <summary>
            /// 往来单位地址
            /// </summary>
            public string Address { get; set; }
            /// <summary>
            /// 往来单位邮编
            /// </summary>
            public string PostCode { get; set; }
            /// <summary>
            /// 往来单位联系电话
            /// </summary>
            public string Tel { get; set; }
            /// <summary>
            /// 往来单位传真
            /// </summary>
            public string Fax { get; set; }
            /// <summary>
            /// 往来单位联系人
            /// </summary>
            public string Person { get; set; }
            /// <summary>
            /// 往来单位手机
            /// </summary>
            public string MoPhone { get; set; }
            /// <summary>
            /// 往来单位电子邮件
            /// </summary>
            public string Email { get; set; }
            /// <summary>
            /// 往来单位纳税税号
            /// </summary>
            public string TaxNumber { get; set; }
            /// <summary>
            /// 往来单位开户行
            /// </summary>
            public string BankName { get; set; }
            /// <summary>
            /// 往来单位账户
            /// </summary>
            public string BankAccount { get; set; }
            /// <summary>
            /// 应收账款余额
            /// </summary>
            public string ARTotal { get; set; }
            /// <summary>
            /// 应扣账款余额
            /// </summary>
            public string APTotal { get; set; }
            /// <summary>
            /// 赊销天数
            /// </summary>
            public string ARCredit { get; set; }
            /// <summary>
            /// 应收账款到期日期
            /// </summary>
            public string ArApDate { get; set; }
            /// <summary>
            /// 供应商备注信息
            /// </summary>
            public string Comment { get; set; }
        }
        /// <summary>
        /// Pairs the stock rows with the total quantity that the data layer returns through its ref
        /// parameter.
        /// </summary>
        public class PtypeStockListSum
        {

            public List<PtypeStockList> BodyList { get; set; }
            public string SumQty { get; set; }
        }
        /// <summary>
        /// 商品库存
        /// </summary>
        public class PtypeStockList
        {
            /// <summary>
            /// 仓库代码
            /// </summary>
            public string KTypeID { get; set; }
            /// <summary>
            /// 仓库名称
            /// </summary>
            public string KTypeName { get; set; }
            /// <summary>
            /// 颜色代码
            /// </summary>
            public string ColorID { get; set; }
            /// <summary>
            /// 颜色名称   
            /// </summary>
            public string ColorName { get; set; }
            /// <summary>
            /// 尺码代码
            /// </summary>
            public string SizeId { get; set; }
            /// <summary>
            /// 尺码名称  
            /// </summary>
            public string SizeName { get; set; }
            /// <summary>
            /// 数量
            /// </summary>
            public string Qty { get; set; }
        }

        /// <summary>
        /// 商品价格
        /// </summary>
        public class PtypePrice
        {
            /// <summary>
            /// 价格名称
            /// </summary>
            public string PriceName { get; set; }
            /// <summary>
            /// 价格
            /// </summary>
            public string Price { get; set; }
            /// <summary>
            /// 价格类型
            /// </summary>
            public string PriceType { get; set; }

        }
        /// <summary>
        /// 往来单位详细信息微信端
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <param name="BTypeID"></param>
        /// <param name="LoginID"></param> 
        /// <returns></returns>
        public BTypeDetailInfoData GetBTypeDetailInfo(string DbName, string EditionName, string BTypeID, string LoginID)
        {
            // Created first, so the method always returns an object, empty if nothing could be
            // read.
            BTypeDetailInfoData bTypeDetailInfoData = new BTypeDetailInfoData();
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = basePhoneInterface.GetBTypeDetailInfo(DbName, BTypeID, LoginID);
            // Any exception while reading, such as a missing column, is swallowed. The object is
            // then returned with whatever fields were set before the failure.
            try
            {
                // Rows.Count is read before the null test, so a null table throws here and ends in
                // the catch, which gives an empty object. Only the first row is used.
                if (dt.Rows.Count > 0 && dt != null)
                {
                    bTypeDetailInfoData.BTypeCode = dt.Rows[0]["usercode"].ToString();
                    bTypeDetailInfoData.BTypeName = dt.Rows[0]["fullname"].ToString();
                    // Address comes from the "area" column. ARCredit and ArApDate are never set by
                    // this method.
                    bTypeDetailInfoData.Address = dt.Rows[0]["area"].ToString();
                    bTypeDetailInfoData.APTotal = dt.Rows[0]["APTotal"].ToString();
                    bTypeDetailInfoData.ARTotal = dt.Rows[0]["ARTotal"].ToString();
                    bTypeDetailInfoData.BankAccount = dt.Rows[0]["BankAccount"].ToString();
                    bTypeDetailInfoData.BankName = dt.Rows[0]["BankName"].ToString();
                    bTypeDetailInfoData.Comment = dt.Rows[0]["Comment"].ToString();
                    bTypeDetailInfoData.Fax = dt.Rows[0]["fax"].ToString();
                    bTypeDetailInfoData.MoPhone = dt.Rows[0]["MoPhone"].ToString();
                    bTypeDetailInfoData.Person = dt.Rows[0]["person"].ToString();
                    bTypeDetailInfoData.PostCode = dt.Rows[0]["postcode"].ToString();
                    bTypeDetailInfoData.TaxNumber = dt.Rows[0]["TaxNumber"].ToString();
                    bTypeDetailInfoData.Tel = dt.Rows[0]["Tel"].ToString();
                    bTypeDetailInfoData.Email = dt.Rows[0]["Email"].ToString();
                }
            }
            catch
            {
            }
            return bTypeDetailInfoData;
        }
        /// <summary>
        /// 获取商品信息微信端
        /// </summary>
        /// <param name="back"></param>
        /// <returns></returns>
        public PtypeStockListSum GetPtypeStock(GetPTypeDetailInfoObject back)
        {
            PtypeStockListSum PtypeStockAll = new PtypeStockListSum();
            List<PtypeStockList> ptypestockList = new List<PtypeStockList>();
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(back.EditionName);
            // Sum starts at "0" and is passed by ref, so it stays "0" unless the data layer
            // assigns it.
            string Sum = "0";
            // The page number CountNub is passed to the query, so the paging of stock rows is done
            // in the data layer.
            DataTable dt = basePhoneInterface.GetPtypeStock(back.DbName, back.PTypeID, back.LoginID, back.CountNub,ref Sum);
            // All returned rows are copied. There is no null check on the table here, so a null
            // table throws.
            foreach (DataRow item in dt.Rows)
            {
                // Columns "ColorId", "KtypeId" and "KtypeName" feed the properties ColorID,
                // KTypeID and KTypeName.
                PtypeStockList ptypestock = new PtypeStockList 
                {
                    ColorID = item["ColorId"].ToString(),
                    ColorName = item["ColorName"].ToString(),
                    KTypeID = item["KtypeId"].ToString(),
                    KTypeName = item["KtypeName"].ToString(),
                    Qty = item["Qty"].ToString(),
                    SizeId = item["SizeId"].ToString(),
                    SizeName = item["SizeName"].ToString()
                };
                ptypestockList.Add(ptypestock);
            }
            PtypeStockAll.BodyList = ptypestockList;
            PtypeStockAll.SumQty = Sum;
            return PtypeStockAll;
        }
        /// <summary>
        /// 微信端获取商品价格信息
        /// </summary>
        /// <param name="back"></param>
        /// <returns></returns>
        public List<PtypePrice> GetPtypePrice(GetPTypeDetailInfoObject back)
        {
            List<PtypePrice> ptypepricedata = new List<PtypePrice>();
            var basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(back.EditionName);
            // Prices are queried for one product and login, with no paging.
            DataTable dt = basePhoneInterface.GetPtypePrice(back.DbName, back.PTypeID, back.LoginID);
            foreach (DataRow item in dt.Rows)
            {
                // Price, name and type are copied as text for each row, with no numeric
                // conversion.
                var ptypeprice = new PtypePrice { Price = item["Price"].ToString(), PriceName = item["PriceName"].ToString(), PriceType = item["PriceType"].ToString() };
                ptypepricedata.Add(ptypeprice);
            }
            return ptypepricedata;
        }



        public void UploadUserPortrayal(UploadUserPortrayal json)
        {
            var dbhelp = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);
            
            // Type "1" uploads for the given module id and database. Type "2" passes only the
            // database name. Any other Type value does nothing.
            if (json.Type == "1")
            {
                UserPortrayal.UpLoadUserPortrayal(json.ModuleID, json.DbName);
            }
            else if (json.Type == "2")
            {
                UserPortrayal.UpLoadUserPortrayal(json.DbName);
            }

        }
    }
}
