using System.Text;

namespace DBUtility
{
    /// <summary>
    /// 汉字转拼音首字母（会员姓名的 HolderPY）：按 GB2312 一级汉字的拼音分区取首字母，其它字符原样保留
    /// </summary>
    public static class GetChineseSpell
    {
        // 各拼音首字母在 GB2312 一级汉字区（按拼音排序）的起始区位码
        static readonly int[] AreaCodes = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        public static string Convert(string CnStr)
        {
            if (string.IsNullOrEmpty(CnStr))
            {
                return "";
            }
            Encoding gb2312 = Encoding.GetEncoding("GB2312");
            StringBuilder spell = new StringBuilder();
            foreach (char c in CnStr)
            {
                byte[] bytes = gb2312.GetBytes(c.ToString());
                // Example: bytes 0xB0 and 0xA1 give 0xB0A1. Single-byte characters give 0, which
                // matches no range, so they are kept unchanged.
                int code = bytes.Length == 2 ? bytes[0] * 256 + bytes[1] : 0;
                char letter = c;
                for (int i = 0; i < Letters.Length; i++)
                {
                    // AreaCodes has one more entry than Letters, so i + 1 stays in range. Each
                    // letter covers [start, next start).
                    if (code >= AreaCodes[i] && code < AreaCodes[i + 1])
                    {
                        letter = Letters[i];
                        break;
                    }
                }
                spell.Append(letter);
            }
            return spell.ToString();
        }
    }
}
