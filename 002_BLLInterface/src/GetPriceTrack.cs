/*
 * Reads item price history through a data layer chosen by EditionName and maps it into response
 * objects. GetPriceTrackOnLine copies the returned table, adds any missing discount and date
 * columns, and turns every row into a PriceTrack of trimmed strings; GetBranchPriceTrack takes
 * only the first row of its table and wraps it, or an exception message, in a ResponseJson.
 */
using System;
using System.Collections.Generic;
using DBUtility.PhoneInterface;
using Newtonsoft.Json.Linq;
using Model.JsonClass;
using Newtonsoft.Json;
using System.Data;

namespace BLL.Interface
{
        public class GetPriceTrack
        {
            public List<PriceTrack> GetPriceTrackOnLine(string DbName, string EditionName,string PTypeID, string BTypeID, string STYPEID, string CountNub)
            {
                BasePhoneInterface myDal = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
                List<PriceTrack> outputs = new List<PriceTrack>();
                DataTable dt = myDal.GetPriceTrackOnLine(DbName, PTypeID, BTypeID, STYPEID).Copy();
               
                int count = dt.Rows.Count;
                // Missing columns are added as empty string columns, so the row reads below yield
                // an empty string instead of throwing for an unknown column name.
                if (!dt.Columns.Contains("BuyDiscount"))
                {
                    dt.Columns.Add("BuyDiscount", typeof(string));
                }
                if (!dt.Columns.Contains("BuyDate"))
                {
                    dt.Columns.Add("BuyDate", typeof(string));
                }
                if (!dt.Columns.Contains("SaleDate"))
                {
                    dt.Columns.Add("SaleDate", typeof(string));
                }
                if (!dt.Columns.Contains("SaleDiscount"))
                {
                    dt.Columns.Add("SaleDiscount", typeof(string));
                }
                for (int i = 0; i < count; i++)
                {
                    // The lowercase names buydiscount and salediscount still resolve because
                    // DataColumnCollection falls back to a case-insensitive match; BuyPrice is
                    // read from the CostPrice column.
                    outputs.Add(new PriceTrack()
                    {
                        UnitID_= dt.Rows[i]["UnitID_"].ToString().Trim(),
                        BTypeID_=dt.Rows[i]["BTypeID_"].ToString().Trim(),
                        PTypeID_=dt.Rows[i]["PTypeID_"].ToString().Trim(),
                        BuyPrice=dt.Rows[i]["CostPrice"].ToString().Trim(),
                        SalePrice=dt.Rows[i]["SalePrice"].ToString().Trim(),
                        BuyDiscount= dt.Rows[i]["buydiscount"].ToString().Trim(),
                        SaleDiscount= dt.Rows[i]["salediscount"].ToString().Trim(),
                        BuyDate= dt.Rows[i]["BuyDate"].ToString().Trim(),
                        SaleDate= dt.Rows[i]["SaleDate"].ToString().Trim()
                    });
                }
                return outputs;
            }

            /// <summary>
            /// 商品分店价格
            /// </summary>
            public ResponseJson GetBranchPriceTrack(ReqJsonGetBranchPriceTrack json)
            {
                ResponseJson res = new ResponseJson();
                try
                {
                    BasePhoneInterface myDal = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                    DataTable dt = myDal.GetBranchPriceTrack(json);
                    object data = new object();
                    // With no table or no rows, data stays a bare object, so the response carries
                    // no fields; any rows after the first are ignored.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        data = new
                        {
                            SendDate = dt.Rows[0]["SendDate"].ToString(),
                            SendPrice = dt.Rows[0]["SendPrice"].ToString(),
                            SendDiscount = dt.Rows[0]["SendDiscount"].ToString(),
                            UnitId = dt.Rows[0]["UnitID"].ToString(),
                        };
                    }

                    res.ToResJsonObj(data);
                }
                catch (Exception ex)
                {
                    // Any exception from the data layer or a missing column is returned as its
                    // message.
                    res.ToResJsonObj(ex.Message);
                }
                return res;
            }



        /// <summary>
        /// Price track entry; every field is the trimmed text of one result column.
        /// </summary>
        public class PriceTrack
        {
                public string UnitID_ { get; set; }
                public string BTypeID_ { get; set; }
                public string PTypeID_ { get; set; }
                public string BuyPrice { get; set; }
                public string SalePrice { get; set; }
                public string BuyDiscount { get; set; }
                public string SaleDiscount { get; set; }
                public string BuyDate { get; set; }
                public string SaleDate { get; set; }
        }
    }
    

}
