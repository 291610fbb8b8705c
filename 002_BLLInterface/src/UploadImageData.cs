/*
 * Mostly one-line forwards. Each method picks the edition-specific BasePhoneInterface from
 * EditionName, passes the other arguments to the same-named method, and returns its result
 * unchanged. No state is held, so every call resolves the interface again. ToDataTable is the only
 * local logic: it turns a list of objects into a table by reflection.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using Model.JsonClass;
using DBUtility.DBManager;
using DBUtility;
using DBUtility.PhoneInterface;



namespace BLL.Interface
{
    public class UploadImageData
    {
        /// <summary>
        /// 把list对象转换成DataTable
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public DataTable ToDataTable(System.Collections.IList list)
        {
            // An empty list yields a table with no columns and no rows.
            DataTable result = new DataTable();
            if (list.Count > 0)
            {
                // Columns come from the first element's runtime type, so every element must expose
                // the same properties for GetValue to succeed. A nullable value-type property such
                // as int? makes Columns.Add throw, since DataTable does not accept Nullable<T>
                // column types.
                System.Reflection.PropertyInfo[] propertys = list[0].GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo pi in propertys)
                {
                    result.Columns.Add(pi.Name, pi.PropertyType);
                }

                for (int i = 0; i < list.Count; i++)
                {
                    System.Collections.ArrayList tempList = new System.Collections.ArrayList();
                    foreach (System.Reflection.PropertyInfo pi in propertys)
                    {
                        // Values are read in the same property order the columns were added in, so
                        // each array lines up with the columns.
                        object obj = pi.GetValue(list[i], null);
                        tempList.Add(obj);
                    }
                    object[] array = tempList.ToArray();
                    // Passing true accepts changes, so the loaded rows end up Unchanged rather
                    // than Added. With no primary key, every array becomes a new row.
                    result.LoadDataRow(array, true);
                }
            }
            return result;
        }


        /// <summary>
        /// strWhere is handed on as given, with no checking here.
        /// </summary>
        public DataTable ManageNoticeGetList(string EditionName, string DbName, string strWhere)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).ManageNoticeGetList(DbName, strWhere);
        }

        public DataTable ManagePromotionGetList(string EditionName, string DbName, string strWhere)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).ManagePromotionGetList(DbName, strWhere);
        }


        public bool GetIfAudit(string EditionName, string DbName, string ETypeID_)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetIfAudit(DbName, ETypeID_);
        }


        public string ZtUnique(string EditionName, string DbName)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).ZtUnique(DbName);
        }
        
        public DataTable ManageRecommendedGetList(string EditionName, string DbName, string strWhere)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).ManageRecommendedGetList(DbName, strWhere);
        }

        public int UploadImagelistAdd(string EditionName, string DbName, Model.UploadImage_list model)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UploadImagelistAdd(DbName, model);
        }

        public DataTable GetImageTypeById(string EditionName, string DbName, string id)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetImageTypeById(DbName, id);
        }

        /// <summary>
        /// This and the three methods after it forward the BillNumberID to the same-named existence
        /// or delete call.
        /// </summary>
        public bool UploadImageExists(string EditionName, string DbName, string BillNumberID)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UploadImageExists(DbName, BillNumberID);
        }


        public bool UploadImageDelete(string EditionName, string DbName, string BillNumberID)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UploadImageDelete(DbName, BillNumberID);
        }

        public bool UpLoadImagelistExists(string EditionName, string DbName, string BillNumberID)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UpLoadImagelistExists(DbName, BillNumberID);
        }

        public bool UpLoadImagelistDelete(string EditionName, string DbName, string BillNumberID)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UpLoadImagelistDelete(DbName, BillNumberID);
        }

        public int UploadImageAdd(string EditionName, string DbName, Model.UploadImage model)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UploadImageAdd(DbName, model);
        }

    }
}
