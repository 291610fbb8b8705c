using System.Text;
using System.Runtime.InteropServices;
namespace AutoUpdate
{
    // 声明INI文件的写操作函数 WritePrivateProfileString()

    public class IniFiles

    {
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]

        //声明读INI文件的函数 GetPrivateProfileString()

        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);



        /// <summary>
        /// The path is only stored here, and every later read or write passes it to the API afresh.
        /// </summary>
        public IniFiles(string INIPath)

        {

            path = INIPath;

        }
        /// <summary>
        /// 写INI文件
        /// </summary>
        /// <param name="Section">项目名称(如 [TypeName] )</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public void IniWritevalue(string Section, string Key, string value)
        {
            // The API result is ignored, so a failed write is not reported to the caller.
            long OpSttus = WritePrivateProfileString(Section, Key, value, this.path);
        }

        /// <summary>
        /// 读INI文件
        /// </summary>
        /// <param name="Section">项目名称(如 [TypeName] )</param>
        /// <param name="Key"> 键 </param>
        public string IniReadvalue(string Section, string Key)
        /*
         * 
         * 在INI中的存放方式为
         * [Section]
         * Key=
         * 
         */
        {
            StringBuilder temp = new StringBuilder(1024);
            // Values longer than the 1024-character buffer come back cut short, and a missing
            // section or key returns an empty string.
            int i = GetPrivateProfileString(Section, Key, "", temp, 1024, path);
            return temp.ToString();

        }

    }

}
