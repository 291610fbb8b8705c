/*
 * Serves table downloads for the phone client. Most methods forward either to a new data-access
 * UpdateRalmevelDatabase created per call or to the edition-specific BasePhoneInterface. Requests
 * for a set of listed tables are refused when CheckPriceSort fails for the request's price types,
 * with a message telling the client to take a full new package. The combined BType and PType
 * downloads call GetRalmevelCYDatabase once per table and cast each object result to its holder
 * type to pull out the list. GetPtypeImageList regroups a data set of image tables into one entry
 * per table.
 */
using System;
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
    public class UpdateRalmevelDatabase
    {
        #region WebInterface 调用

        public string Images(string EditionName,string DbName,string ptypeid)
        {
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return bpi.images(DbName,ptypeid);
        }

        public string UpdateRalmevelDatabases(string dbname, string EditionName)
        {
            return new DBUtility.PhoneInterface.UpdateRalmevelDatabase().UpdateRalmevelDatabases(dbname, EditionName);
        }

        public ResponseJson GetRalmevelCYDatabase(UpdateRalmevelCYDatabaseRootObject json)
        {
            ResponseJson res = new ResponseJson();
            try
            {
                BasePhoneInterface bpi=PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

                // Only these seven table names trigger the price-type check; any other table is
                // served without it.
                string[] errPriceArr=new string[]{"Units", "PTypeUnit", "PTypeBarCode", "PType", "Color", "SIZE", "SizeGroup"};
                if(errPriceArr.Contains(json.Table) && !bpi.CheckPriceSort(json.DbName,json.PriceTypes)){
                    // The two-argument call passes an empty first value together with the message
                    // text.
                    res.ToResJsonObj("","服务器价格折扣类型已调整，请全新升级数据包");
                    return res;
                }

                // XiwamaxTime and XiwamaxNumber go in as separate arguments here, and the returned
                // object is put on the response as is.
                object result = new DBUtility.PhoneInterface.UpdateRalmevelDatabase().GetRalmevelCYDatabase(json.EditionName,
                    json.XiwamaxTime, json.XiwamaxNumber, json.Table, json.DbName, json.LoginID);
                 
                res.ToResJsonObj(result);
                
            }
            catch (Exception ex)
            {
                res.ToResJsonObj(ex.Message); 
            }
            return res;
        }


        public string UpdateRalmevelPicDatabases(string dbname, string EditionName, string xiwamaxtime)
        {
            return new DBUtility.PhoneInterface.UpdateRalmevelDatabase().UpdateRalmevelPicDatabases(dbname, EditionName,xiwamaxtime);
        }

        public DataTable GetPTypeImage(string dbname,string EditionName,string ptypeid,string nubcount)
        {
            return new DBUtility.PhoneInterface.UpdateRalmevelDatabase().GetPTypeImage(dbname, EditionName, ptypeid,nubcount);
        }

        public List<GetPTypeImageListData> GetPtypeImageList(GetPTypeImageList json) 
        {
            List<GetPTypeImageListData> result = new List<GetPTypeImageListData>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            DataSet ds= bpi.GetPtypeImageList(json);
            // Each table in the data set yields at most one entry, and null or empty tables are
            // skipped. The first row supplies PTypeID_, so all rows of a table are treated as one
            // item.
            foreach (DataTable dt in ds.Tables)
            {
                if (dt != null && dt.Rows.Count >0)
                {
                    GetPTypeImageListData obj = new GetPTypeImageListData() 
                    { 
                        PTypeID_=dt.Rows[0]["PtypeID_"].ToString(),
                        Images=new List<ImagesItem>()
                    };
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Rows with an empty ImageUrl are dropped, so an item can come back with
                        // an empty Images list. Backslashes become forward slashes, for example
                        // a\b.jpg becomes a/b.jpg.
                        if (!string.IsNullOrEmpty(dr["ImageUrl"].ToString()))
                        {                            
                            ImagesItem item = new ImagesItem()
                            {
                                ImageUrl = dr["ImageUrl"].ToString().Replace("\\", "/"),
                                ImgNum = dr["NubCount"].ToString(),
                                XiwaMaxTime = dr["xiwamaxtime"].ToString(),
                            };
                            obj.Images.Add(item);
                        }
                    }
                    result.Add(obj);
                }
            }
            return result;
        }

        public ResponseJson GetDifDloadInfoByBType(ReqJsonGetDifDloadInfoByBType json)
        {
            ResponseJson res = new ResponseJson();
            try
            {
                DBUtility.PhoneInterface.UpdateRalmevelDatabase up = new DBUtility.PhoneInterface.UpdateRalmevelDatabase();

                // Each table receives the same value for both the time and number arguments. If a
                // call returns something other than the expected holder type, the as cast gives
                // null, reading its field throws, and control lands in the catch.
                DifDloadInfoByBTypeData result = new DifDloadInfoByBTypeData() {
                    BType=(up.GetRalmevelCYDatabase(json.EditionName, json.BType_XiwaMaxNumber, json.BType_XiwaMaxNumber, "BType", json.DbName, json.LoginID) as UpdateRalmevelCYDatabase.Btypes).btype,
                    Belrator_BRight=(up.GetRalmevelCYDatabase(json.EditionName, json.BRight_XiwaMaxTime, json.BRight_XiwaMaxTime, "Belrator_BRight", json.DbName, json.LoginID) as UpdateRalmevelCYDatabase.ralmevel_brightt).Belrator_BRight   
                };

                res.ResData = result; res.Success = "1";
                return res;
            }
            catch (Exception ex)
            {
                // On error the message goes into MsgType and Success keeps its constructed value;
                // ToResJsonObj is not used here.
                res.MsgType = ex.Message;
                return res;
            }

        }


        public class DifDloadInfoByBTypeData 
        {
            public object BType { get; set; }
            public object Belrator_BRight { get; set; }            
        }


        public ResponseJson GetDifDloadInfoByPType(ReqJsonGetDifDloadInfoByPType json)
        {
            ResponseJson res = new ResponseJson();
            try
            {
                BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                // Here the price-type check runs on every request, whatever tables follow.
                if (!bpi.CheckPriceSort(json.DbName, json.PriceTypes))
                {
                    res.ToResJsonObj("", "服务器价格折扣类型已调整，请全新升级数据包");
                    return res;
                }
                DBUtility.PhoneInterface.UpdateRalmevelDatabase up = new DBUtility.PhoneInterface.UpdateRalmevelDatabase();

                // Nine calls run in order. SizeGroupRelation reuses the SizeGroup value, PTypeUnit
                // and PTypeBarCode reuse the PType value, and Belrator_PRight gets empty strings.
                // The first exception or failed cast abandons the whole result.
                DifDloadInfoByPTypeData result = new DifDloadInfoByPTypeData() { 
                    Color=(up.GetRalmevelCYDatabase(json.EditionName, json.Color_XiwaMaxNumber, json.Color_XiwaMaxNumber, "Color", json.DbName, json.LoginID) as UpdateRalmevelCYDatabase.Colorr).Color,
                    Size = (up.GetRalmevelCYDatabase(json.EditionName, json.Size_XiwaMaxNumber, json.Size_XiwaMaxNumber, "SIZE", json.DbName, json.LoginID) as UpdateRalmevelCYDatabase.Sizee).SIZE,
                    SizeGroup = (up.GetRalmevelCYDatabase(json.EditionName, json.SizeGroup_XiwaMaxNumber, json.SizeGroup_XiwaMaxNumber, "SizeGroup", json.DbName, json.LoginID) as UpdateRalmevelCYDatabase.sizegroupp).sizegroup,
                    SizeGroupRelation = (up.GetRalmevelCYDatabase(json.EditionName, json.SizeGroup_XiwaMaxNumber, json.SizeGroup_XiwaMaxNumber, "SizeGroupRelation", json.DbName, json.LoginID) as UpdateRalmevelCYDatabase.SizeGroupRelationn).SizeGroupRelation,
                    PType=(up.GetRalmevelCYDatabase(json.EditionName, json.PType_XiwaMaxNumber, json.PType_XiwaMaxNumber, "PType", json.DbName, json.LoginID) as UpdateRalmevelCYDatabase.PTypes).PType,
                    PTypeUnit=(up.GetRalmevelCYDatabase(json.EditionName, json.PType_XiwaMaxNumber, json.PType_XiwaMaxNumber, "PTypeUnit", json.DbName, json.LoginID) as UpdateRalmevelCYDatabase.PTypeUnitt ).PTypeUnit,
                    PTypeBarCode= (up.GetRalmevelCYDatabase(json.EditionName, json.PType_XiwaMaxNumber, json.PType_XiwaMaxNumber, "PTypeBarCode", json.DbName, json.LoginID) as UpdateRalmevelCYDatabase.PTypeBarCodee).PTypeBarCode,
                    Units=(up.GetRalmevelCYDatabase(json.EditionName, json.Units_XiwaMaxTime, json.Units_XiwaMaxTime, "Units", json.DbName, json.LoginID) as UpdateRalmevelCYDatabase.unitts).Units,        
                     Belrator_PRight=(up.GetRalmevelCYDatabase(json.EditionName, "", "", "Belrator_PRight", json.DbName, json.LoginID) as UpdateRalmevelCYDatabase.ralmevel_prightt).Belrator_PRight
                };

                res.ToResJsonObj(result);
                

                return res;
            }
            catch (Exception ex)
            {
                res.ToResJsonObj(ex.Message);
                return res;
            }

        }

        /// <summary>
        /// One image of an item, with its path normalised to forward slashes.
        /// </summary>
        public class ImagesItem
        {
            public string ImgNum { get; set; }
            public string ImageUrl { get; set; }
            public string XiwaMaxTime { get; set; }
        }

        public class GetPTypeImageListData
        {
            public string PTypeID_ { get; set; }
            public List<ImagesItem> Images { get; set; }
        }

        /// <summary>
        /// Each property holds the list pulled from one table's holder object, so the fields are
        /// typed as object.
        /// </summary>
        public class DifDloadInfoByPTypeData
        {
            public object Units { get; set; }
            public object Color { get; set; }
            public object Size { get; set; }
            public object SizeGroup { get; set; }
            public object SizeGroupRelation { get; set; }
            public object PType { get; set; }
            public object PTypeUnit { get; set; }
            public object PTypeBarCode { get; set; }
            public object Belrator_PRight { get; set; }
        }

        #endregion
    }
}
