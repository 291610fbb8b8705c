/*
 * Handles product creation and edits to a product's sizes and colors from the phone. Both methods
 * deserialize a JSON string into a request model, pick the data interface by its EditionName and
 * hand the model to it. The edit path first refuses requests that would mix a size or color entry
 * of 1 with other entries, checking both the request and the product's current lists in the
 * database.
 */
using System;
using Model.JsonClass;
using DBUtility;
using Newtonsoft.Json;
using DBUtility.DBManager;
using DBUtility.PhoneInterface;
using System.Data;

namespace BLL.Interface
{
    /// <summary>
    /// 描述：手机接口处理类
    /// </summary>
    public class InsertPtype
    {
        /// <summary>
        /// 添加商品信息
        /// </summary>
        /// <param name="DbName">账套</param>
        /// <param name="BelratorValue">商品信息</param>
        public string GetList(string DbName, string BelratorValue)
        {

            // A deserialization failure throws to the caller, and the interface's result string is
            // returned unchanged.
            InsertP json = (InsertP)JsonConvert.DeserializeObject(BelratorValue, typeof(InsertP));
            BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            string r = "";
            r = jk.InsertPtype(DbName, json);
            return r;

        }
        /// <summary>
        /// 修改商品附属信息
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="BelratorValue"></param>
        /// <returns></returns>
        public string UpdatePtypeFZ(string DbName, string BelratorValue)
        {
            UpdatePFZ json = (UpdatePFZ)JsonConvert.DeserializeObject(BelratorValue, typeof(UpdatePFZ));
            BasePhoneInterface jk = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // A missing or zero size group is refused before anything else is checked or read.
            if (string.IsNullOrEmpty(json.Sizegroupid) || json.Sizegroupid == "0")
            {
                return "修改失败，商品尺码组丢失,请重启APP后重试!";
            }
            // The lists are comma-separated IDs. Wrapping them in commas makes ",1," match only a
            // whole entry, so "1,5" is refused while "11,5" or a lone "1" passes.
            if ((json.SizeIdList.Length > 1 && ("," + json.SizeIdList + ",").Contains(",1,")) ||
                (json.ColorIdList.Length > 1 && ("," + json.ColorIdList + ",").Contains(",1,")))
            {
                return "修改失败，商品已有均码（均色）不允许增加其他尺码（颜色）";
            }
            DbHelperSQL d = SQLDBManger.getDbHelper(DbName);
            // Single quotes in the product ID are doubled so that it stays inside the SQL string
            // literal, and a null ID becomes empty.
            DataTable dt = d.QueryTable("select SizeIdList,ColorIdList from ptype where typeID='" + (json.PTypeID_ ?? "").Replace("'", "''") + "'");
            if (dt != null && dt.Rows.Count > 0)
            {
                string sizeidList = dt.Rows[0]["SizeIdList"].ToString();
                string coloridList = dt.Rows[0]["ColorIdList"].ToString();
                if ((sizeidList == "1" && sizeidList != json.SizeIdList) ||      //变成均码
                    (coloridList == "1" && coloridList != json.ColorIdList))     //变成均色
                {
                    return "修改失败，商品已有均码（均色）不允许增加其他尺码（颜色）";
                }
            }
            else
            {
                // A product ID with no matching row is refused. The update is sent to the
                // interface only after both the request and the stored lists pass these checks.
                return "未找到商品信息";
            }
            return jk.UpdatePtypeFZ(DbName, json);
        }

    }
}
