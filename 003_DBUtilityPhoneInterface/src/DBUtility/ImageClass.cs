/*
 * Stores uploaded images under the site's UserData/DBName/Ptype folder, spread across numbered
 * ImageN subfolders, and deletes them by site-relative path. SavePtypeImage asks GetImagePath for
 * a subfolder with room, decodes the bytes, writes a GUID-named .jpg, and returns a path relative
 * to the site root; DeletedPtypeImage accepts such a path back. All three methods need
 * HttpContext.Current, so they only work inside a web request.
 */
using System;
using System.Linq;
using System.IO;
using System.Web;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DBUtility
{
    public static class ImageClass
    {
        /// <summary>
        /// 获取图片储存路径
        /// </summary>
        /// <returns></returns>
        public static string GetImagePath(string DBName)
        {
            string path = HttpContext.Current.Server.MapPath("~/UserData/" + DBName + "/Ptype");
            var entries = Directory.CreateDirectory(path).GetFileSystemInfos();
            // A subfolder has room while it holds fewer than 4999 entries; plain files directly in
            // Ptype are skipped.
            var di = from t in entries where t is DirectoryInfo && (t as DirectoryInfo).GetFileSystemInfos().Length < 4999 select t;
            var di1 = di.ToList();


            if (di1.Count > 0)
            {
                return (di1[0] as DirectoryInfo).FullName + Path.DirectorySeparatorChar;
            }
            else
            {
                // The new number is one more than the count of all entries, e.g. full Image1 to
                // Image3 gives Image4.
                path = Path.Combine(path, "Image" + (entries.Length + 1));
                Directory.CreateDirectory(path);
                return path + Path.DirectorySeparatorChar;
            }
        }
        ///<summary>
        /// 保存图片为jpg
        ///</summary>
        ///<param name="bytes" >图片数据流</param>
        public static string SavePtypeImage(byte[] bytes, string DBName)
        {
            try
            {
                string path = GetImagePath(DBName);
                string path2 = "";
                using (MemoryStream mStream = new MemoryStream(bytes))
                {
                    Image Ig1 = Image.FromStream(mStream);
                    string imageName = Guid.NewGuid().ToString();
                    path2 = path + imageName + ".jpg";
                    Ig1.Save(path2);
                    Ig1.Dispose();
                }
                bytes = null;

                // Removing the site root and swapping backslashes gives a path like
                // UserData/db/Ptype/Image1/guid.jpg.
                return path2.Replace(HttpContext.Current.Server.MapPath("~/"), "").Replace("\\", "/");
            }
            catch (Exception)
            {
                // Any failure, such as bytes that are not an image, yields an empty string rather
                // than an exception.
                return "";
            }
        }         
        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="imagePath"></param>
        public static void DeletedPtypeImage(string imagePath)
        {
            string basePath = Path.GetFullPath(HttpContext.Current.Server.MapPath("~/UserData/"));
            // The trailing separator stops a sibling folder like UserData2 from passing the prefix
            // check.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            imagePath = Path.GetFullPath(HttpContext.Current.Server.MapPath("~/" + imagePath));
            // Paths resolving outside UserData, for example through "..", are silently ignored.
            if (!imagePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            if (File.Exists(imagePath))
            {
                File.Delete(imagePath);
            }
            
        }
    }
}
