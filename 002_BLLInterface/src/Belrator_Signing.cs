/*
 * Business-layer entry for sign-in records used by the phone interface. Nearly every method
 * resolves the edition-specific BasePhoneInterface from EditionName on each call through
 * PhoneInterfaceManger.getPhoneInterfaceVersion, forwards the remaining arguments unchanged and
 * returns the result as is. No instance state is kept between calls. The two list methods add one
 * step: they take the first table of the returned DataSet and pass it to DataTableToList, which
 * maps each row to a Model.Belrator_Signing whose string fields are never null. Most methods take
 * EditionName before DbName, but GetSignTotalDatadal takes DbName first.
 */
using System.Data;
using System.Collections.Generic;
using Maticsoft.DBUtility;//Please add references
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
	/// <summary>
	/// Belrator_Signing
	/// </summary>
	public class Belrator_Signing
	{
		/// <summary>
		/// strWhere is handed to the edition unchanged, with no checking in this method.
		/// </summary>
		public List<Model.Belrator_Signing> BelratorSigningGetList(string EditionName, string DbName, string strWhere)
		{
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataSet dataSet = PhoneVersion.BelratorSigningGetList(DbName, strWhere);
            // Only Tables[0] is mapped and any further tables are ignored. A DataSet with no
            // tables makes this indexer throw.
            return DataTableToList(dataSet.Tables[0]);
			
		}
        /// <summary>
        /// Same as BelratorSigningGetList, with the edition also filtering by SignType. Only the
        /// first table is mapped.
        /// </summary>
        public List<Model.Belrator_Signing> GetListBySignType(string EditionName, string DbName, string strWhere, string SignType)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataSet dataSet = PhoneVersion.GetListBySignType(DbName, strWhere, SignType);
            return DataTableToList(dataSet.Tables[0]);

        }

        //DataTable转换成List模型  
        public List<Model.Belrator_Signing> DataTableToList(DataTable dt)
        {
            // The list is created up front, so an empty table returns an empty list, never null.
            List<Model.Belrator_Signing> modelList = new List<Model.Belrator_Signing>();
            int rowsCount = dt.Rows.Count;

            if (rowsCount > 0)
            {
                Model.Belrator_Signing model;

                // One model is made per row, in row order, so the output has exactly as many
                // entries as the table has rows.
                for (int n = 0; n < rowsCount; n++)
                {
                    // A new model is made on each pass, so the list entries never share one
                    // object.
                    model = new Model.Belrator_Signing();

                    // DataRow's indexer returns DBNull.Value, not null, for database nulls, and
                    // DBNull.ToString() is the empty string, so the != "" test is what actually
                    // catches nulls. Every field ends up as either the column text or "". Each
                    // named column must exist in the table; otherwise the indexer throws
                    // ArgumentException and the whole conversion fails.
                    if (dt.Rows[n]["EmployeeID"] != null && dt.Rows[n]["EmployeeID"].ToString() != "")
                    {
                        model.EmployeeID = dt.Rows[n]["EmployeeID"].ToString();
                    }
                    else
                    {
                        model.EmployeeID = "";
                    }
                    // Column Btypeid fills BtypeId. Column names and property names differ in case
                    // here and in several fields below.
                    if (dt.Rows[n]["Btypeid"] != null && dt.Rows[n]["Btypeid"].ToString() != "")
                    {
                        model.BtypeId = dt.Rows[n]["Btypeid"].ToString();
                    }
                    else
                    {
                        model.BtypeId = "";
                    }
                    if (dt.Rows[n]["EmployeeName"] != null && dt.Rows[n]["EmployeeName"].ToString() != "")
                    {
                        model.EmployeeName = dt.Rows[n]["EmployeeName"].ToString();
                    }
                    else
                    {
                        model.EmployeeName = "";
                    }
                    if (dt.Rows[n]["DepartmentID"] != null && dt.Rows[n]["DepartmentID"].ToString() != "")
                    {
                        model.DepartmentID = dt.Rows[n]["DepartmentID"].ToString();
                    }
                    else
                    {
                        model.DepartmentID = "";
                    }
                    if (dt.Rows[n]["DepartmentName"] != null && dt.Rows[n]["DepartmentName"].ToString() != "")
                    {
                        model.DepartmentName = dt.Rows[n]["DepartmentName"].ToString();
                    }
                    else
                    {
                        model.DepartmentName = "";
                    }
                    // Time is copied as the value's text with no parsing, so a datetime column
                    // comes out in the current culture's default format.
                    if (dt.Rows[n]["Time"] != null && dt.Rows[n]["Time"].ToString() != "")
                    {
                        model.Time = dt.Rows[n]["Time"].ToString();
                    }
                    else
                    {
                        model.Time = "";
                    }
                    // Coordinates stay strings; nothing here parses or range-checks them.
                    if (dt.Rows[n]["longitude"] != null && dt.Rows[n]["longitude"].ToString() != "")
                    {
                        model.longitude = dt.Rows[n]["longitude"].ToString();
                    }
                    else
                    {
                        model.longitude = "";
                    }
                    if (dt.Rows[n]["latitude"] != null && dt.Rows[n]["latitude"].ToString() != "")
                    {
                        model.latitude = dt.Rows[n]["latitude"].ToString();
                    }
                    else
                    {
                        model.latitude = "";
                    }
                    // The upper-case column QIANTYPE feeds QianType, and ONLINETYPE below feeds
                    // OnLinetype.
                    if (dt.Rows[n]["QIANTYPE"] != null && dt.Rows[n]["QIANTYPE"].ToString() != "")
                    {
                        model.QianType = dt.Rows[n]["QIANTYPE"].ToString();
                    }
                    else
                    {
                        model.QianType = "";
                    }
                    if (dt.Rows[n]["ONLINETYPE"] != null && dt.Rows[n]["ONLINETYPE"].ToString() != "")
                    {
                        model.OnLinetype = dt.Rows[n]["ONLINETYPE"].ToString();
                    }
                    else
                    {
                        model.OnLinetype = "";
                    }
                    // The EndTime column fills the differently cased Endtime property.
                    if (dt.Rows[n]["EndTime"] != null && dt.Rows[n]["EndTime"].ToString() != "")
                    {
                        model.Endtime = dt.Rows[n]["EndTime"].ToString();
                    }
                    else
                    {
                        model.Endtime = "";
                    }
                    if (dt.Rows[n]["Address"] != null && dt.Rows[n]["Address"].ToString() != "")
                    {
                        model.Address = dt.Rows[n]["Address"].ToString();
                    }
                    else
                    {
                        model.Address = "";
                    }
                    if (dt.Rows[n]["Accuracy"] != null && dt.Rows[n]["Accuracy"].ToString() != "")
                    {
                        model.Accuracy = dt.Rows[n]["Accuracy"].ToString();
                    }
                    else
                    {
                        model.Accuracy = "";
                    }
                    // The four obligate columns are copied verbatim, and nothing in this class
                    // gives them a meaning.
                    if (dt.Rows[n]["obligate"] != null && dt.Rows[n]["obligate"].ToString() != "")
                    {
                        model.obligate= dt.Rows[n]["obligate"].ToString();
                    }
                    else
                    {
                        model.obligate = "";
                    }
                    if (dt.Rows[n]["obligate1"] != null && dt.Rows[n]["obligate1"].ToString() != "")
                    {
                        model.obligate1 = dt.Rows[n]["obligate1"].ToString();
                    }
                    else
                    {
                        model.obligate1="";
                    }
                    if (dt.Rows[n]["obligate2"] != null && dt.Rows[n]["obligate2"].ToString() != "")
                    {
                        model.obligate2 = dt.Rows[n]["obligate2"].ToString();
                    }
                    else
                    {
                        model.obligate2 = "";
                    }
                    if (dt.Rows[n]["obligate3"] != null && dt.Rows[n]["obligate3"].ToString() != "")
                    {
                        model.obligate3 = dt.Rows[n]["obligate3"].ToString();
                    }
                    else
                    {
                        model.obligate3 = "";
                    }
                    if (dt.Rows[n]["Comment"] != null && dt.Rows[n]["Comment"].ToString() != "")
                    {
                        model.Comment = dt.Rows[n]["Comment"].ToString();
                    }
                    else
                    {
                        model.Comment = "";
                    }
                    // The name arrives in column fullname and is stored as BTypeName, so the query
                    // behind both list methods must return a column with exactly that name.
                    if (dt.Rows[n]["fullname"] != null && dt.Rows[n]["fullname"].ToString() != "")
                    {
                        model.BTypeName = dt.Rows[n]["fullname"].ToString();
                    }
                    else
                    {
                        model.BTypeName = "";
                    }
                    
                    modelList.Add(model);
                }
            }
            return modelList;
        }

		public int GetMaxId(string EditionName, string DbName, string EmployeeID, string Time, string SomeID)
		{
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Returns the edition's integer unchanged. SomeID, Time and EmployeeID are passed
            // through without interpretation here.
            return PhoneVersion.GetMaxId(DbName, EmployeeID, Time, SomeID);
		}

        /// <summary>
        /// 签到结束修改结束时间
        /// </summary>
        public bool BelratorSignCountUpdate(string EditionName, string DbName, string EmployeeID, string Time, string obligate)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The boolean is the edition's own result. Nothing here catches exceptions, so
            // database errors reach the caller.
            return PhoneVersion.BelratorSignCountUpdate(DbName, EmployeeID, Time, obligate);
        }

        /// <summary>
        /// 添加一次签到
        /// </summary>
        public int Belrator_SignCountAdd(string EditionName, string DbName, Model.Belrator_SignCount model)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The integer comes straight from the edition; what it denotes is decided there, not
            // here.
            return PhoneVersion.Belrator_SignCountAdd(DbName, model);
        }

        /// <summary>
        /// 是否已经签到
        /// </summary>
        public bool BelratorSignCountExists(string EditionName, string DbName, Model.Belrator_SignCount model)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // This check and Belrator_SignCountAdd take the same model type, so a caller can check
            // with one before adding with the other. This class does not enforce that order.
            return PhoneVersion.BelratorSignCountExists(DbName, model);
        }

        /// <summary>
        /// 判断今天是否已经签到
        /// </summary>
        public bool TodayExists(string EditionName, string DbName, Model.Belrator_Signing Signing)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Takes a Model.Belrator_Signing rather than a sign-count model. Nothing here reads
            // the local clock; the whole test is made by the edition.
            return PhoneVersion.TodayExists(DbName, Signing);
        }

        /// <summary>
        /// 签到表添加客户
        /// </summary>
        public bool AddBtypeSign(string EditionName, string DbName, string EtypeId, string BtypeId, string BetweenTime, string LeaveAddress)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // All five values, including BetweenTime and LeaveAddress, pass through as raw
            // strings.
            return PhoneVersion.AddBtypeSign(DbName, EtypeId, BtypeId, BetweenTime, LeaveAddress);
        }

        /// <summary>
        /// 获取in和out的签到时间
        /// </summary>
        public string GetBetweenTime(string EditionName, string DbName, Model.Belrator_Signing model)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The returned string is the edition's text as is; this method does not parse it.
            return PhoneVersion.GetBetweenTime(DbName, model);
        }

        /// <summary>
        /// 增加一条签到数据
        /// </summary>
        public int BelratorSigningAdd(string EditionName, string DbName, Model.Belrator_Signing model)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The insert happens in the edition, and its int result is returned unchanged.
            return PhoneVersion.BelratorSigningAdd(DbName, model);
        }

        /// <summary>
        /// 获取访问时间
        /// </summary>
        public string GetLoadTime(string EditionName, string DbName, Model.Belrator_Signing model)
        {
            //根据版本名获取版本
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Returns the edition's string with no parsing or fallback here.
            return PhoneVersion.GetLoadTime(DbName, model);
        }
        /// <summary>
        /// 判断考勤是否超出下班时间
        /// </summary>
        public bool TodayendtimeExists(string EditionName, string DbName, Model.Belrator_Signing model)
        {
            // The edition is resolved fresh on every call, so a different EditionName on the next
            // call reaches a different implementation.
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return PhoneVersion.TodayendtimeExists(DbName, model);
        }

        /// <summary>
        /// 获取距离
        /// </summary>
        public string[] GetDistanceAndDayMileage(string EditionName, string DbName, Model.Belrator_Signing model)
        {
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Returns the edition's string array as is. Its length and element order are set by
            // the edition and not checked here.
            return PhoneVersion.GetDistanceAndDayMileage(DbName, model);
        }

        /// <summary>
        /// Parameter order differs from the other methods: DbName comes before EditionName, so
        /// positional callers must not swap them.
        /// </summary>
        public DataTable GetSignTotalDatadal(string DbName, string EditionName, string BeginDate, string EndDate, string LoginID, string UserID)
        {
            BasePhoneInterface PhoneVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The DataTable is returned without mapping, unlike the two list methods above.
            return PhoneVersion.GetSignTotalDatadal(DbName, BeginDate, EndDate, LoginID, UserID);
        }
	}
    
}
