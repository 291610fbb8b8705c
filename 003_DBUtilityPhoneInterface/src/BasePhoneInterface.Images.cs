using System;
using System.Data;
using Model;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 图片、公告与客户资料：members no edition implements (issue 7).
    /// </summary>
    public partial class BasePhoneInterface
    {
        public virtual int UploadImageAdd(string DbName, UploadImage model) { throw new NotImplementedException(); }
        public virtual bool UploadImageDelete(string DbName, string BillNumberID) { throw new NotImplementedException(); }
        public virtual bool UploadImageExists(string DbName, string BillNumberID) { throw new NotImplementedException(); }
        public virtual int UploadImagelistAdd(string DbName, UploadImage_list model) { throw new NotImplementedException(); }
        public virtual bool UpLoadImagelistDelete(string DbName, string BillNumberID) { throw new NotImplementedException(); }
        public virtual bool UpLoadImagelistExists(string DbName, string BillNumberID) { throw new NotImplementedException(); }
        public virtual DataTable GetImageTypeById(string DbName, string id) { throw new NotImplementedException(); }
        public virtual DataTable GetPhotoList(string LoginID, string DbName, string BeginDate, string EndDate, string ImageTypeID, string UserID, string BranchID, string CountNub) { throw new NotImplementedException(); }
        public virtual DataTable GetPtypeImages(string DbName, string Ptypeid) { throw new NotImplementedException(); }
        public virtual DataSet GetPtypeImageList(GetPTypeImageList json) { throw new NotImplementedException(); }
        public virtual DataTable ManageNoticeGetList(string DbName, string strWhere) { throw new NotImplementedException(); }
        public virtual DataTable ManagePromotionGetList(string DbName, string strWhere) { throw new NotImplementedException(); }
        public virtual DataTable ManageRecommendedGetList(string DbName, string strWhere) { throw new NotImplementedException(); }
        public virtual string ZtUnique(string DbName) { throw new NotImplementedException(); }
        public virtual DataTable GetData(string DbName, string BTypeid) { throw new NotImplementedException(); }
        public virtual bool UploadData(string DbName, string BTypeID, string ETypeID, string OldAddress, string NewAddress, string UpdateReason, string Person, string Mobile, string Image1, string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string btypename, string phone, string priceType, string oldPriceType) { throw new NotImplementedException(); }
        public virtual string fzUploadData(string DbName, string EditionName, string BTypeID_, string LoginID, string Address, string Person, string Mobile, string BTypeName, string Phone, string Comment, string PriceTypeid, string UserCode, string NamePY, string STypeID) { throw new NotImplementedException(); }
        public virtual bool UpdateCustomerifexists(string DbName, string BTypeID) { throw new NotImplementedException(); }
        public virtual bool UpdateCustomerupdate(string DbName, string BTypeID, string LoginID, string TelAndAddress, string TelAndAddress2, string UpdateReason, string LinkMan1, string LinkMobile1, string Image1, string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string FullName, string LinkMobile1b, string pricetype) { throw new NotImplementedException(); }
        public bool UpdateCustomerinsertdatashenhe(string DbName, string ID, string BTypeID, string LoginID, string TelAndAddress, string TelAndAddress2, string UpdateReason, string LinkMan1, string LinkMobile1, string Image1, string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string EditLoginID, string FullName, string LinkMobile1b) { throw new NotImplementedException(); }
        public void savedata(string DbName, string BTypeID, string Longitude, string Latitude) { throw new NotImplementedException(); }
        public void insertnewbtypeid(string DbName, string BTypeID, string LineID, string LoginID) { throw new NotImplementedException(); }
    }
}
