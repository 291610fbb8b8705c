/*
 * Business-layer access to image replies on a bill. It wraps a fixed data-access object rather
 * than an edition-specific one and reports results through a ResponseJson whose Success is "1" or
 * "0". Both methods catch every exception and return its message in MsgType instead of throwing.
 */
using DBUtility.PhoneInterface;
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL.Interface
{
    /// <summary>
    /// 图片批注
    /// </summary>
    public class Belrator_UpLoadImage_Reply
    {
        /// <summary>
        /// One data-access instance is created per object at construction and shared by both
        /// methods.
        /// </summary>
        private readonly DBUtility.PhoneInterface.Belrator_UpLoadImage_Reply dal = new DBUtility.PhoneInterface.Belrator_UpLoadImage_Reply();
        #region   接口方法
        #region 提交图片批注
        /// <summary>
        /// 提交图片批注
        /// </summary>
        public Model.JsonClass.ResponseJson SubmitPhotoReply(string DbName, string BillID, string LoginID, string LoginName, string Content, string Comment,string ImageTypeID)
        {
            Model.JsonClass.ResponseJson rj = new Model.JsonClass.ResponseJson();
            try
            {
                // Success is whatever string the data layer returns; this method does not turn it
                // into "1".
                rj.Success = dal.SubmitPhotoReply(DbName, BillID, LoginID, LoginName, Content, Comment, ImageTypeID);
                return rj;
            }
            catch (Exception ex)
            {
                // On failure Detail stays unset here, unlike GetPhotoReplyList, which also fills
                // it.
                rj.Success = "0";
                rj.MsgType = ex.Message;
                return rj;
            }
        }
        #endregion
        #region 图片批注列表
        public Model.JsonClass.ResponseJson GetPhotoReplyList(string DbName, string BillID, string LoginID, string ImageTypeID)
        {
            Model.JsonClass.ResponseJson rj = new Model.JsonClass.ResponseJson();
            try
            {
                List<PhotoReply> list = new List<PhotoReply>();
                DataTable dt = dal.GetPhotoReplyList(DbName, BillID, LoginID, ImageTypeID);
                // A missing column throws inside the loop, lands in the catch and discards the
                // partly built list.
                foreach(DataRow dr in dt.Rows)
                {
                    PhotoReply PR = new PhotoReply();
                    PR.Num = dr["Num"].ToString();
                    PR.LoginID = dr["LoginID"].ToString();
                    PR.LoginName = dr["LoginName"].ToString();
                    PR.DateTime = dr["DateTime"].ToString();
                    PR.Content = dr["Content"].ToString();
                    PR.Comment = dr["Comment"].ToString();
                    list.Add(PR);
                }
                // An empty table still reports success, with an empty list in ResData.
                rj.Success = "1";
                rj.ResData = list;
                return rj;
            }
            catch(Exception ex)
            {
                rj.Success = "0";
                rj.Detail = "获取失败";
                rj.MsgType = ex.Message;
                return rj;
            }
        }
        #endregion

        #endregion

        #region 类集合
        public class PhotoReply
        {
            public string Num { get; set; }

            public string LoginID { get; set; }

            public string LoginName { get; set; }

            public string DateTime { get; set; }

            public string Content { get; set; }

            public string Comment { get; set; }
        }
        #endregion
    }
}
