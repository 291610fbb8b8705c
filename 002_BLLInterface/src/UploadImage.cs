/*
 * Builds the photo list for the phone client. The edition-specific interface returns one row per
 * photo bill for the request's filters. For each row, the reply data-access helper is asked for
 * that bill's replies, which are attached to the item. Errors come back in the response with
 * Success "0", and the nested classes are the response shapes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Model.JsonClass;
using Newtonsoft.Json.Linq;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    public class UploadImage : BaseInterfaceBLL
    {
        public ResponseJson GetPhotoList(GetPhotoListObject json)
        {
            ResponseJson res = new ResponseJson();
            try
            {
                List<GetPhotoListData> list = new List<GetPhotoListData>();

                BasePhoneInterface  bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

                DataTable dt = bpi.GetPhotoList(json.LoginID, json.DbName, json.BeginDate, json.EndDate, json.ImageTypeID, json.UserID, json.BranchID, json.CountNub);

                DBUtility.PhoneInterface.Belrator_UpLoadImage_Reply rpHelper = new DBUtility.PhoneInterface.Belrator_UpLoadImage_Reply();

                // Each photo row triggers its own reply query, so the reply lookups grow with the
                // number of rows returned.
                foreach (DataRow row in dt.Rows)
                {
                    //获取回复信息
                    DataTable dtReply = rpHelper.GetPhotoReplyList(json.DbName, row["BillId"].ToString().Trim(), json.UserID, row["ImageTypeID"].ToString().Trim());
                    List<PhotoReply> rpList = new List<PhotoReply>();
                    // A null or empty reply table leaves an empty list, so ReplyList is never
                    // null.
                    if (dtReply != null && dtReply.Rows.Count > 0)
                    {
                        foreach (DataRow row1 in dtReply.Rows)
                        {
                            rpList.Add(new PhotoReply() 
                            { 
                                Num = row1["Num"].ToString(), LoginID = row1["LoginID"].ToString(),
                                LoginName = row1["LoginName"].ToString(), DateTime = row1["DateTime"].ToString(),
                                Content = row1["Content"].ToString(), Comment=row1["Comment"].ToString() 
                            });
                        }
                    }
                    // ImageList carries the ImgIn value as one trimmed string without splitting
                    // it.
                    list.Add(new GetPhotoListData() 
                    {
                        BillID = row["BillId"].ToString().Trim(), BillDate = row["billdate"].ToString().Trim(),
                        Address=row["address"].ToString().Trim(),BranchID= row["BranchID"].ToString().Trim(),BranchName=row["BranchName"].ToString().Trim(),
                        ImageTypeID=row["ImageTypeID"].ToString().Trim(),ImageTypeName=row["Typename"].ToString().Trim(),
                         UserID=row["etypeid"].ToString().Trim(),UserName=row["fullname"].ToString().Trim(),
                          ImageList=row["ImgIn"].ToString().Trim(),
                        ReplyList =rpList
                    });
                }

                // Success and data are set only after every row is converted, so a failure on any
                // row returns no partial list.
                res.Success = "1"; res.ResData = list;
                return res;
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing column in either table, is reported through
                // MsgType instead of propagating.
                res.Success = "0"; res.MsgType = ex.Message;
                return res;
            }
        }

        public class GetPhotoListData 
        {
            public string BillID { get; set; }

            public string BillDate { get; set; }
            public string Address { get; set; }

            public string BranchID { get; set; }
            public string BranchName { get; set; }

            public string UserID { get; set; }
            public string UserName { get; set; }

            public string ImageTypeID { get; set; }
            public string ImageTypeName { get; set; }

            public string ImageList { get; set; }

            public List<PhotoReply> ReplyList { get; set; }
        
        }
        public class PhotoReply 
        {
            public string Num { get; set; }
            public string LoginID { get; set; }
            public string LoginName { get; set; }            
            public string DateTime { get; set; }
            public string Content { get; set; }
            public string Comment { get; set; }
        }
    }
}
