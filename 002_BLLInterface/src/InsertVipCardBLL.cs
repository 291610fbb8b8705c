/*
 * Prepares a new member card for insertion. Optional text fields that arrive null or empty are set
 * to the empty string, then the card goes to the data interface chosen by EditionName, and that
 * interface's result string is returned.
 */
using System.Collections.Generic;
using Model;
using DBUtility;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    /// <summary>
    /// 描述：手机接口处理类
    /// </summary>
    public class InsertVipCardBLL
    {
        /// <summary>
        /// 插入会员卡
        /// </summary>
        public string InsertVipCard(string DbName, string EditionName, InsertVip back)
        {
            List<InsertVip> listVipCard = new List<InsertVip>();
            BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);

            back.Email = string.IsNullOrEmpty(back.Email) ? "" : back.Email;
            back.Comment = string.IsNullOrEmpty(back.Comment) ? "" : back.Comment;
            back.Company = string.IsNullOrEmpty(back.Company) ? "" : back.Company;
            back.PWD = string.IsNullOrEmpty(back.PWD) ? "" : back.PWD;
            back.STypeID = string.IsNullOrEmpty(back.STypeID) ? "" : back.STypeID;
            return jk.InsertVipCard(DbName, back);
        }
    }
}
