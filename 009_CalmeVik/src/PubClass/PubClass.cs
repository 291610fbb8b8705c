/*
 * Holds process-wide settings as mutable static fields: SQL Server connection parts, the logged-in
 * user, edition details, report date limits and client permission flags. VirtualZt is its one
 * query helper. Any code may read or overwrite these fields, and nothing here synchronizes access.
 */
using Maticsoft.DBUtility;
using System.Data;

namespace CalmeVik.PubClass
{
    public class PubClass
    {
        public static string sqlitedb = string.Empty;//sqlite数据库name
        public static string Virtuallnamee = string.Empty;//账套的name
        public static string SqlDbs = string.Empty;//sqlserver数据库name
        public static string SqlServer = string.Empty;//SQL服务器
        public static string EditionTypee = string.Empty;//版本type
        public static string EditionName = string.Empty;// 版本Name
        public static string ShowEditionName = string.Empty;// 版本显示
        public static string SqlUser = string.Empty;//SQL用户
        public static string SqlPwd = string.Empty;//SQL密码
        public static bool exit = false;//是否退出系统

        public static string LoginUser = string.Empty;//登录用户名称
        public static string LoginUserId = string.Empty;//登录用户编号
        public static string LoginPwd = string.Empty;//登录用户密码
        public static string IfOptZT = "false";//是否选择账套
        public static string RunAddress = string.Empty;//运行地址
        public static bool admin = false;//只有超级用户才可以登录楼层客户端
        public static int port = 6868;//端口号，默认为6868

        public static string PowerLoginid = string.Empty;//是否已经登录主程序
        public static string SystemName = "管家婆果易";//系统平台的名称
        public static string SerVer = "V7.6.0";//系统平台的版本
        public static string SerEdition = "2021.11.11";//软件版本日期
        public static string SignTime = string.Empty;//最近新更时间

        public static string ShangTime = string.Empty;//得到报表时限上限
        public static string XiaTime = string.Empty;//得到报表时限下限
        public static DataTable DtData;
        public static string sqlDtData; //数据版本连接保存


        public static DataTable VirtualZt()
        {
            DataTable dtzt = new DataTable();
            //获取账套
            string sqlJYD = "select * from Belrator_VirtualZT";
            // Returns every row and column of Belrator_VirtualZT as the first table of the query
            // result.
            dtzt = DbHelperSQL.Query(sqlJYD).Tables[0];

            return dtzt;

        }

        public static string SqliteFileData = "";//用于记录 系统平台中sqlite 数据文件的名称
                                                 //下面是用于判断客户端是否有权限查看，以及客户端是否可修改
        public static int BasicInfoCount = 11;
        /// <summary>
        /// Static initializers run in textual order, so BasicInfoCount must stay declared above
        /// this line. The array gets 11 elements, all false, and changing BasicInfoCount later does
        /// not resize it.
        /// </summary>
        public static bool[] BasicInfoType = new bool[BasicInfoCount];
        public static string SalePriceType = "";
        public static string PdaSystemType = "";
        /// <summary>
        /// These client flags are strings, not bools, holding "否" until set.
        /// </summary>
        public static string GetPriceTrackType = "否";//获取客户端是否可以查看价格变化跟踪
        public static string GuideLoginShow = "否";//获取客户端登录界面是否可以更改
        public static string GetSaleBuyTrack = "否";//获取客户端是否查看销售采购跟踪
        public static string GetPTypeSizePM = "否";//获取客户端是否可查看款式尺码排名
        public static int PriceSaleType = 0;//获取客户端的售价类型，默认是主售价1
        public static bool IsSelect = true;

        /// <summary>
        /// If passed to the DES helpers, its ASCII bytes serve as both key and IV, so it must be
        /// exactly 8 ASCII characters.
        /// </summary>
        public static string DES_Key_SqlConn = "CHANGEME";//DES加密的Key
    }
}
