using System;
using System.IO;

namespace DBUtility
{
    /// <summary>
    /// 用户画像：记下哪个账套用了哪个功能模块（模块键如 WLTGY_Server_Main_UserConfig）。
    /// 每次使用在站点的 UserData/Log/UserPortrayal.log 里记一行：时间、账套、模块。
    /// </summary>
    public static class UserPortrayal
    {
        private static readonly object locker = new object();

        /// <summary>
        /// 整个账套的使用（未指定模块）
        /// </summary>
        public static void UpLoadUserPortrayal(string DbName)
        {
            UpLoadUserPortrayal("", DbName);
        }

        public static void UpLoadUserPortrayal(string ModuleKey, string DbName)
        {
            try
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData", "Log");
                // Serializes appends within this process so lines from concurrent requests don't
                // interleave.
                lock (locker)
                {
                    Directory.CreateDirectory(folder);
                    // The directory is created on each call; the call does nothing if the
                    // directory exists.
                    File.AppendAllText(Path.Combine(folder, "UserPortrayal.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + DbName + "\t" + ModuleKey + Environment.NewLine);
                }
            }
            catch (IOException)
            {
                //画像记录失败不影响页面
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
