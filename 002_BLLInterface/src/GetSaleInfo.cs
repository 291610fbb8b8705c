/*
 * Turns sales ranking queries into results for the phone interface. Each method first asks
 * PhoneInterfaceManger for the BasePhoneInterface that matches the request's EditionName, then has
 * that object run the query and return a DataTable. GetSaleTopDataLists copies each row into a
 * GetSaleTopDataList with every field as a string. The other two methods pass the whole table to a
 * ResponseJson.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility.PhoneInterface;
using Model.JsonClass;

namespace BLL.Interface
{
    public class GetSaleInfo
    {
       public List<GetSaleTopDataList> GetSaleTopDataLists(GetSaleTopDataListRootObject json)
        {
            BasePhoneInterface _BasePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            List<GetSaleTopDataList> GetSaleTopDataLists = new List<GetSaleTopDataList>();
            DataTable SalesRanking = _BasePhoneInterface.SalesRanking(json);
            // Rows keep the table's order, so the ranking order is whatever the query returned. An
            // empty table gives an empty list.
            foreach (DataRow pRow in SalesRanking.Rows)
            {
                // The five values are read by column name, so a table missing any of them throws,
                // and a DBNull value becomes an empty string. Comment is always set to an empty
                // string.
                GetSaleTopDataLists.Add(new GetSaleTopDataList()
                {
                    TypeID = pRow["TypeID"].ToString(),
                    UserCode = pRow["UserCode"].ToString(),
                    FullName = pRow["FullName"].ToString(),
                    Qty = pRow["Qty"].ToString(),
                    Total = pRow["Total"].ToString(),
                    Comment=""                  
                }
                );
            }
            return GetSaleTopDataLists;
        }

        public class GetSaleTopDataList
        {
            public string TypeID { get; set; }//类型
            public string UserCode { get; set; }
            public string FullName { get; set; }
            public string Qty { get; set; }
            public string Total { get; set; }
            public string Comment { get; set; }

        }

        /// <summary>
        /// Unlike GetSaleTopDataLists, this method lets no exception escape. Any failure, including
        /// one from choosing the interface version, is caught and its message is passed to
        /// ToResJsonObj on the same response object.
        /// </summary>
        public ResponseJson GetSaleProfitRanking(ReqJsonGetSaleProfitRanking json)
        {
            ResponseJson resjson = new ResponseJson();
            try
            {
                BasePhoneInterface _BasePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataTable info = _BasePhoneInterface.GetSaleProfitRanking(json);
                resjson.ToResJsonObj(info);



            }
            catch (Exception ex)
            {
                resjson.ToResJsonObj(ex.Message);
            }
            return resjson;
        }
        /// <summary>
        /// Follows the same pattern as GetSaleProfitRanking: the table goes into the response on
        /// success, and the exception message goes in on failure.
        /// </summary>
        public ResponseJson GetOnePTypeColorSizeSaleRanking(ReqJsonGetOnePTypeColorSizeSaleRanking json)
        {
            ResponseJson resjson = new ResponseJson();
            try
            {
                BasePhoneInterface _BasePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                DataTable info = _BasePhoneInterface.GetOnePTypeColorSizeSaleRanking(json);
                resjson.ToResJsonObj(info);
                

               
            }
            catch (Exception ex)
            {
                resjson.ToResJsonObj(ex.Message);
            }
            return resjson;
        }
    }
}
