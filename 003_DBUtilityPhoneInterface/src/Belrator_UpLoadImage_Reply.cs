using System.Data;
using System.Data.SqlClient;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 图片批注（Belrator_UpLoadImage_Reply）：对某张拍照单据（BillID + ImageTypeID）的评论。
    /// 批注人的名称取自 Belrator_User。
    /// </summary>
    public class Belrator_UpLoadImage_Reply
    {
        /// <summary>
        /// 提交图片批注，成功返回 "1"，否则 "0"
        /// </summary>
        public string SubmitPhotoReply(string DbName, string BillID, string LoginID, string LoginName, string Content, string Comment, string ImageTypeID)
        {
            // The time is the application server's local clock, sent as text with second precision
            // for the database to convert.
            int rows = SQLDBManger.getDbHelper(DbName).ExecuteSql("INSERT INTO Belrator_UpLoadImage_Reply(BillID,ImageTypeID,LoginID,DateTime,Content,Comment) VALUES(@BillID,@ImageTypeID,@LoginID,@DateTime,@Content,@Comment)",
                new SqlParameter("@BillID", BillID ?? ""), new SqlParameter("@ImageTypeID", ImageTypeID ?? ""), new SqlParameter("@LoginID", LoginID ?? ""),
                new SqlParameter("@DateTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), new SqlParameter("@Content", Content ?? ""), new SqlParameter("@Comment", Comment ?? ""));
            // Returns "1" when any row was inserted, otherwise "0", as a string for the caller to
            // pass on.
            return rows > 0 ? "1" : "0";
        }

        /// <summary>
        /// 图片批注列表（按时间先后），所有人的批注都列出
        /// </summary>
        public DataTable GetPhotoReplyList(string DbName, string BillID, string LoginID, string ImageTypeID)
        {
            // LEFT JOIN keeps a reply even if its login has no Belrator_User row; LoginName is
            // then null. Soft-deleted replies (Deleted not 0) are left out.
            string sql = @"SELECT R.Num,R.LoginID,U.LoginName,R.DateTime,R.Content,R.Comment FROM Belrator_UpLoadImage_Reply R LEFT JOIN Belrator_User U ON U.LoginID=R.LoginID
                           WHERE R.BillID=@BillID AND R.ImageTypeID=@ImageTypeID AND R.Deleted=0 ORDER BY R.DateTime,R.Num";
            return SQLDBManger.getDbHelper(DbName).Query(sql, new SqlParameter("@BillID", BillID ?? ""), new SqlParameter("@ImageTypeID", ImageTypeID ?? "")).Tables[0];
        }
    }
}
