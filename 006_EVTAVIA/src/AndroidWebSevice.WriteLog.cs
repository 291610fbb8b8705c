namespace EVTAVIA
{
    using System;
    using System.IO;
    using System.Web;

    public partial class AndroidWebSevice
    {
        /// <summary>
        /// 记录请求日志：UserData/Log/yyyy-MM-dd.txt（时间、方法名、请求内容）
        /// </summary>
        private void WriteLog(string MethodName, string BelratorValue)
        {
            string path = Path.Combine(HttpRuntime.AppDomainAppPath, "UserData", "Log");
            // CreateDirectory returns normally when the folder already exists, so this call can
            // run on every log write.
            Directory.CreateDirectory(path);
            // There is one file per local day. Each call appends one line, and nothing here trims
            // or rotates the file.
            File.AppendAllText(Path.Combine(path, DateTime.Now.ToString("yyyy-MM-dd") + ".txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + MethodName + " " + BelratorValue + Environment.NewLine);
        }
    }
}
