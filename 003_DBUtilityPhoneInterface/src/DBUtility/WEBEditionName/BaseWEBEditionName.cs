using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility.DBManager;

namespace DBUtility.WEBEditionName
{
    /// <summary>
    /// 后台管理（网页）各版本的公共方法，版本类（FZSIIV30、FZBANV30…）继承本类
    /// </summary>
    public class BaseWEBEditionName
    {
        /// <summary>
        /// 后台登录：返回操作员（LoginID、SysType）
        /// </summary>
        public virtual DataTable Login(string UserName, string PassWord, string DbName)
        {
            // Matches on either LoginID or LoginName. Stopped or deleted users, or a wrong
            // password, give an empty table.
            string sql = "select LoginID,LoginName,SysType from Belrator_User where (LoginID=@UserName or LoginName=@UserName) and PassWord=@PassWord and IsStop='0' and Deleted='0'";
            return SQLDBManger.getDbHelper(DbName).Query(sql, new SqlParameter("@UserName", UserName), new SqlParameter("@PassWord", PassWord)).Tables[0];
        }

        /// <summary>
        /// 操作员是否有某模块权限（大于0有权限）
        /// </summary>
        public virtual int Permissions(string Limit, string LoginID, string DbName)
        {
            string sql = "select count(*) from Belrator_UserLimitMain where LoginID=@LoginID and LimitID=@LimitID and Main='1'";
            // count(*) always returns exactly one row, so Rows[0][0] exists even when there are no
            // permissions.
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).Query(sql, new SqlParameter("@LoginID", LoginID), new SqlParameter("@LimitID", Limit)).Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// 商品图片列表（1~3为主图，之后为照片墙）
        /// </summary>
        public virtual DataTable GetPhotosWallList(string PtypeID, string DbName)
        {
            string sql = "select PtypeID_,NubCount,ImageUrl,xiwamaxtime from Belrator_PtypeImage where PtypeID_=@PtypeID";
            return SQLDBManger.getDbHelper(DbName).Query(sql, new SqlParameter("@PtypeID", PtypeID)).Tables[0];
        }

        /// <summary>
        /// 保存商品主图（NubCount为第几张）
        /// </summary>
        public virtual int AddPtypeImage(string PtypeID, string NubCount, string ImageUrl, string DbName)
        {
            // Delete then insert keeps at most one row per image number per product. SqlClient
            // sums the counts of both statements, so replacing an existing image returns 2.
            string sql = "delete from Belrator_PtypeImage where NubCount=@NubCount and PtypeID_=@PtypeID; insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values (@PtypeID,@NubCount,@ImageUrl,@Time)";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, new SqlParameter("@PtypeID", PtypeID), new SqlParameter("@NubCount", NubCount), new SqlParameter("@ImageUrl", ImageUrl), new SqlParameter("@Time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
        }

        /// <summary>
        /// 保存商品照片墙图片（排在已有图片之后）
        /// </summary>
        public virtual int NewCommoditiesPhotoes(string PtypeID, string ImageUrl, string DbName)
        {
            // The count includes main images, so with three main images the first wall photo gets
            // 4. Numbers follow the row count, not the highest existing number.
            string NubCount = (GetPhotosWallList(PtypeID, DbName).Rows.Count + 1).ToString();
            string sql = "insert into Belrator_PtypeImage (PtypeID_,NubCount,ImageUrl,xiwamaxtime) values (@PtypeID,@NubCount,@ImageUrl,@Time)";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, new SqlParameter("@PtypeID", PtypeID), new SqlParameter("@NubCount", NubCount), new SqlParameter("@ImageUrl", ImageUrl), new SqlParameter("@Time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
        }

        /// <summary>
        /// 生成唯一编号
        /// </summary>
        public virtual string GenerateId()
        {
            long i = 1;
            foreach (byte b in Guid.NewGuid().ToByteArray())
                i *= (b + 1);
            // A negative difference prints as its 16-digit two's-complement hex.
            return string.Format("{0:x}", i - DateTime.Now.Ticks);
        }

        /// <summary>
        /// 新建通知公告（开始、结束日期记在obligate、obligate1，图片地址记在obligate2）
        /// </summary>
        public virtual int NewNotice(string NoticeID, string Title, string BeginDate, string EndDate, string CreateTime, string Content, string EmployeeID, string Url, string DbName)
        {
            // CreateTime is written to both NoticeTime and Time.
            string sql = "insert into Belrator_ManageNotice (NoticeID_,NoticeTitle,Content,NoticeTime,Time,EmployeeID,obligate,obligate1,obligate2) values (@NoticeID,@Title,@Content,@CreateTime,@CreateTime,@EmployeeID,@BeginDate,@EndDate,@Url)";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, new SqlParameter("@NoticeID", NoticeID), new SqlParameter("@Title", Title), new SqlParameter("@Content", Content), new SqlParameter("@CreateTime", CreateTime), new SqlParameter("@EmployeeID", EmployeeID), new SqlParameter("@BeginDate", BeginDate), new SqlParameter("@EndDate", EndDate), new SqlParameter("@Url", Url));
        }

        /// <summary>
        /// 修改通知公告
        /// </summary>
        public virtual int UpdateNotice(string EditionName, string NoticeID, string Title, string BeginDate, string EndDate, string Content, string EmployeeID, string Url, string DbName)
        {
            string sql = "update Belrator_ManageNotice set NoticeTitle=@Title,Content=@Content,EmployeeID=@EmployeeID,obligate=@BeginDate,obligate1=@EndDate,obligate2=@Url where NoticeID_=@NoticeID";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, new SqlParameter("@NoticeID", NoticeID), new SqlParameter("@Title", Title), new SqlParameter("@Content", Content), new SqlParameter("@EmployeeID", EmployeeID), new SqlParameter("@BeginDate", BeginDate), new SqlParameter("@EndDate", EndDate), new SqlParameter("@Url", Url));
        }
    }

    //--------------------------------------------------
    // Bases of the edition chains in AppVerEntirety.cs (FZBANV30 : FZSIIV30, FZMYDPV1_0 : FZPJ59); both are editions in their own right.
    public class FZSIIV30 : BaseWEBEditionName
    {
        public FZSIIV30() : base() { }
    }
    //--------------------------------------------------
    public class FZPJ59 : BaseWEBEditionName
    {
        public FZPJ59() : base() { }
    }
}
