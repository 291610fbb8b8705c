/*
 * Reads and writes unit records, such as image paths, address changes and new units, by forwarding
 * calls to a BasePhoneInterface from PhoneInterfaceManger, and strips punctuation from text.
 * GetData and UploadData always fetch the interface with a fixed key. FzUploadData and AddBtype
 * fetch it by the caller's edition name. No state is shared: each call fetches its own interface
 * object and returns that object's result, except GetData, which first reshapes a DataTable into a
 * list.
 */
using System;
using System.Collections.Generic;
using DBUtility.PhoneInterface;
using System.Data;
namespace BLL.Interface
{
    public class AddBtypeBLL
    {
        #region 查看图片
        /// <summary>
        /// Holds the three trimmed image values of one row returned by GetData.
        /// </summary>
        public class LookBtypee
        {
            public string Image1 { get; set; }
            public string Image2 { get; set; }
            public string Image3 { get; set; }
        }

        /// <summary>
        /// Each table row becomes one LookBtypee read from columns Image1 to Image3; a DBNull value
        /// turns into an empty string through ToString, and an empty table gives an empty list.
        /// </summary>
        public List<LookBtypee> GetData(string DbName, string BTypeid)
        {
            BasePhoneInterface LookBtype = PhoneInterfaceManger.getPhoneInterfaceVersion("HHIIOrTop101");
            List<LookBtypee> list = new List<LookBtypee>();
            DataTable dt = LookBtype.GetData(DbName, BTypeid);
            int rows = dt.Rows.Count;
            for (int i = 0; i < rows; i++)
            {
                list.Add(new LookBtypee
                {
                    Image1 = dt.Rows[i]["Image1"].ToString().Trim(),
                    Image2 = dt.Rows[i]["Image2"].ToString().Trim(),
                    Image3 = dt.Rows[i]["Image3"].ToString().Trim()
                });
            }
            // The table is disposed only after every value has been copied into plain strings, so
            // the returned list does not depend on it.
            dt.Dispose();
            return list;
        }
        #endregion

        #region   上传往来单位图片信息
        /// <summary>
        /// 上传来往单位图片
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="BTypeID"></param>
        public bool UploadData(string DbName, string editionname, string BTypeID, string ETypeID, string OldAddress, string NewAddress, string UpdateReason, string Person, string Mobile, string Image1, string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string btypename, string phone, string priceType, string oldPriceType)
        {
            // The interface comes from the same fixed key as in GetData; the editionname argument
            // is not passed on, and the interface's boolean result is returned unchanged.
            BasePhoneInterface btype = PhoneInterfaceManger.getPhoneInterfaceVersion("HHIIOrTop101");
            return btype.UploadData(DbName, BTypeID, ETypeID, OldAddress, NewAddress, UpdateReason, Person, Mobile, Image1, Image2, Image3, Longitude, Latitude, Distance, LineID, btypename, phone, priceType, oldPriceType);
        }

        #endregion

        #region 新增往来单位
        /// <summary>
        /// 新增往来单位
        /// </summary>
        public string FzUploadData(string DbName, string EditionName, string BTypeID_, string LoginID, string Address, string Person, string Mobile,
              string BTypeName, string Phone, string Comment, string PriceTypeid, string UserCode, string NamePY, string STypeID)
        {
            // The edition name both chooses the interface and is forwarded to it.
            BasePhoneInterface btype = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return btype.fzUploadData(DbName, EditionName, BTypeID_, LoginID, Address, Person, Mobile, BTypeName, Phone, Comment, PriceTypeid, UserCode, NamePY, STypeID);

        }
        public string AddBtype(string DbName, string editionname, string Parid, string UserCode, string FullName, string TelAndAddress, string LinkMan1, string LinkMobile1, string LinkTel1, string LinkComment1, string pricetype, string ETypeID, string UpdateReason, string Image1, string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string LoginId, string GatherBTypeID, string NamePY, string STypeID)
        {

            BasePhoneInterface btype = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            // Turns a null NamePY into an empty string, so the interface never receives null for
            // it.
            NamePY = string.IsNullOrEmpty(NamePY) ? "" : NamePY;
            // A null or empty STypeID is replaced with "00001" before the call.
            STypeID = string.IsNullOrEmpty(STypeID) ? "00001" : STypeID;
            return btype.AddBtype(DbName, editionname, Parid, UserCode, FullName, TelAndAddress, LinkMan1, LinkMobile1, LinkTel1, LinkComment1, pricetype, ETypeID, UpdateReason, Image1, Image2, Image3, Longitude, Latitude, Distance, LineID, LoginId, GatherBTypeID, NamePY, STypeID);

        }
        /// <summary>
        /// Removes each listed punctuation character wherever it appears, e.g. "a,b.c@d" becomes
        /// "abcd"; a null argument throws because Replace is called on it.
        /// </summary>
        public string Trim(string zifu)
        {
            return zifu.Replace(",", "").Replace("'", "").Replace(";", "").Replace(":", "").Replace("/", "").Replace("?", "").Replace("<", "").Replace(">", "").Replace(".", "").Replace("#", "").Replace("%", "").Replace("%", "").Replace("^", "").Replace("//", "").Replace("@", "").Replace("(", "").Replace(")", "").Replace("*", "").Replace("~", "").Replace("`", "").Replace("$", "");
        }
        #endregion

    }
}
