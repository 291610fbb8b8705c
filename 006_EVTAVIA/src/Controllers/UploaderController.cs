/*
 * Handles image uploads for this controller. Under a static lock, it reads the posted files and
 * branches on the "operation" form field. For "commodities", each file's bytes are stored through
 * ImageClass and linked to the "ptypeid" record via the edition manager. For "notices", the image
 * is saved to the notice folder and a notice is then updated or created from the form fields.
 * Callers receive "{}" on success, an error object otherwise, or a raised exception's message as
 * plain content.
 */
using DBUtility;
using Newtonsoft.Json;
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Model;
using BLL;
using System.Net.Mail;
using System.Security.Cryptography;
using DBUtility.WEBEditionName;


namespace EVTAVIA.Controllers
{
    #region 城市和省份实体类
    /// <summary>
    /// Plain string holders; a City links to its Province through the shared PID value.
    /// </summary>
    public class City
    {
        public String CID { get; set; }
        public String PID { get; set; }
        public String CityName { get; set; }
    }

    public class Province
    {
        public String PID { get; set; }
        public String ProvinceName { get; set; }
    }

    #endregion
    public class UploaderController : BaseController
    {
        //将数据转换成JSON格式
        JsonHelper DataToJson = new JsonHelper();

        /// <summary>
        /// Static, so one lock object is shared by every controller instance and upload requests
        /// run one at a time.
        /// </summary>
        static object objs = new object();
        public ActionResult ImagesUploader()
        {
            try
            {

                lock (objs)
                {
                    //通知图片目录
                    string path = Server.MapPath("~/UserData/NoticeImages/");

                    //是否上传
                    int Val = 0;
                    HttpFileCollection file = System.Web.HttpContext.Current.Request.Files;

                    // The manager is chosen by EditionName, and every data call below goes through
                    // it with DBName.
                    BaseWEBEditionName manger = WEBEditionNameManger.GetPhoneInterfaceVersion(EditionName);
                    if (file != null)
                    {
                        if (Request["operation"] == "commodities")
                        {
                            string save = ImageClass.GetImagePath(DBName);
                            string mapath = save.Replace(Server.MapPath("~/"), "");

                            for (int i = 0; i < file.Count; i++)
                            {
                                // The image count for this ptypeid is queried again on each pass,
                                // so it reflects the database state before this file is stored.
                                int value = manger.GetPhotosWallList(Request["ptypeid"], DBName).Rows.Count;

                                HttpPostedFile httpfile = file[i];

                                byte[] body = new byte[httpfile.ContentLength];
                                Stream sr = httpfile.InputStream;
                                sr.Read(body, 0, httpfile.ContentLength);
                                sr.Close();

                                // An empty result stops the loop, and files already processed keep
                                // their additions in Val.
                                string vl = ImageClass.SavePtypeImage(body, DBName);

                                if (vl == "")
                                {
                                    break;
                                }
                                // Below three existing images, the new one gets the next slot
                                // number: with 2 existing, it is added as "3". From three onward,
                                // it goes through NewCommoditiesPhotoes instead.
                                if (value < 3)
                                    Val += manger.AddPtypeImage(Request["ptypeid"].ToString(), (value + 1) + "", vl, DBName);
                                else
                                    Val += manger.NewCommoditiesPhotoes(Request["ptypeid"].ToString(), vl, DBName);

                            }
                        }
                        else if (Request["operation"] == "notices")
                        {
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                            for (int i = 0; i < file.Count; i++)
                            {
                                // The extension runs from the last '.' to the end and keeps the
                                // dot, so "a.photo.png" gives ".png". A value not containing BMP,
                                // JPG, PNG or GIF (case-insensitive) becomes "jpg".
                                string fileExtension = file[0].FileName.Substring(file[0].FileName.LastIndexOf('.'), (file[0].FileName.Length - file[0].FileName.LastIndexOf('.')));
                                if (!fileExtension.ToUpper().Contains("BMP") && !fileExtension.ToUpper().Contains("JPG") && !fileExtension.ToUpper().Contains("PNG") && !fileExtension.ToUpper().Contains("GIF"))
                                {
                                    fileExtension = "jpg";
                                }
                                // The saved name comes only from the current time down to
                                // ten-millionths of a second, using the 12-hour "hh" field.
                                string fileName = DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss-fffffff") + "." + fileExtension;
                                file[0].SaveAs(path + "/" + fileName);
                                // This relative URL, not the physical path, is what gets stored
                                // with the notice.
                                string url = "../UserData/NoticeImages/" + fileName;

                                string bj = Request["edit"];
                                string newTitle = Request["newtitle"];
                                string title = Request["title"];
                                string begindate = Request["begindate"];
                                string enddate = Request["enddate"];
                                string content = Request["content"];
                                string createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                string creator = LoginId;




                                //判断编辑还是新建
                                if (!string.IsNullOrEmpty(bj))
                                {
                                    // A non-empty "edit" field is used as the identifier of the
                                    // notice to update; otherwise a new notice is created with an
                                    // id from GenerateId.
                                    manger.UpdateNotice(null, bj, title, begindate, enddate, content, creator, url, DBName);
                                }
                                else
                                {
                                    string ppp = manger.GenerateId();
                                    manger.NewNotice(ppp, title, begindate, enddate, createTime, content, creator, url, DBName);
                                }
                                // The method returns inside the first pass, so the notices branch
                                // never reaches the Val check below.
                                return Content("{}");

                            }
                        }
                    }

                    // Val sums the values returned by the add calls, so zero means nothing was
                    // recorded.
                    if (Val > 0)
                    {
                        return Content("{}");
                    }
                    else
                    {
                        return Content("{error: '上传失败！'}");
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is returned as raw text, not in the JSON error form.
                return Content(ex.Message);
            }

        }

    }
}
