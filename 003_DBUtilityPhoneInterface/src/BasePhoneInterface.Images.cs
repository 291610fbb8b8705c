using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DBUtility.DBManager;
using Model;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 图片、公告与客户资料：拍照单据（Belrator_UpLoadImage 表头、Belrator_UpLoadImage_list 图片行，类型 Belrator_ImageType）、
    /// 商品图片（Belrator_PtypeImage）、通知（Belrator_Manage*）、客户资料修改记录（Belrator_UpdateCustomer）、
    /// 客户坐标（Belrator_Latitude）与客户线路（Belrator_BtypeCusLode）
    /// </summary>
    public partial class BasePhoneInterface
    {
        #region 拍照单据
        /// <summary>
        /// 新增拍照单据表头（机构存入 StoreID，同签到拍照），返回新增行数，失败为 0
        /// </summary>
        public virtual int UploadImageAdd(string DbName, UploadImage model)
        {
            // The StoreID column is filled from model.BranchID.
            string sql = "INSERT INTO Belrator_UpLoadImage(BillId,StoreID,ImageTypeID,billdate,DeviceID,GPS,address,etypeid,COMMENT) VALUES(@BillId,@StoreID,@ImageTypeID,@billdate,@DeviceID,@GPS,@address,@etypeid,@COMMENT)";
            int rows = SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, TextParameter("@BillId", model.BillID), TextParameter("@StoreID", model.BranchID), TextParameter("@ImageTypeID", model.ImageTypeid),
                TextParameter("@billdate", model.BillDate), TextParameter("@DeviceID", model.DeviceID), TextParameter("@GPS", model.GPS), TextParameter("@address", model.Address),
                TextParameter("@etypeid", model.ETypeID), TextParameter("@COMMENT", model.Comment));
            // Any negative ExecuteSql result is clamped, so callers only ever see 0 or the
            // inserted row count.
            return Math.Max(rows, 0);
        }

        /// <summary>
        /// 删除拍照单据表头
        /// </summary>
        public virtual bool UploadImageDelete(string DbName, string BillNumberID)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("DELETE FROM Belrator_UpLoadImage WHERE BillId=@BillId", TextParameter("@BillId", BillNumberID)) > 0;
        }

        /// <summary>
        /// 拍照单据表头是否已存在
        /// </summary>
        public virtual bool UploadImageExists(string DbName, string BillNumberID)
        {
            return ImageBillCount(DbName, "Belrator_UpLoadImage", BillNumberID) > 0;
        }

        /// <summary>
        /// 新增拍照单据的一张图片，返回新增行数，失败为 0
        /// </summary>
        public virtual int UploadImagelistAdd(string DbName, UploadImage_list model)
        {
            string sql = "INSERT INTO Belrator_UpLoadImage_list(BillId,ImageTypeID,Times,ImgIn,DetailRowID,COMMENT) VALUES(@BillId,@ImageTypeID,@Times,@ImgIn,@DetailRowID,@COMMENT)";
            int rows = SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, TextParameter("@BillId", model.BillID), TextParameter("@ImageTypeID", model.ImageTypeid), TextParameter("@Times", model.Times),
                TextParameter("@ImgIn", model.ImgIn), TextParameter("@DetailRowID", model.Detailrowid), TextParameter("@COMMENT", model.Comment));
            return Math.Max(rows, 0);
        }

        /// <summary>
        /// 删除拍照单据的全部图片行
        /// </summary>
        public virtual bool UpLoadImagelistDelete(string DbName, string BillNumberID)
        {
            // Returns false when the bill had no image rows, so false alone does not mean the
            // delete failed.
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("DELETE FROM Belrator_UpLoadImage_list WHERE BillId=@BillId", TextParameter("@BillId", BillNumberID)) > 0;
        }

        /// <summary>
        /// 拍照单据是否已有图片行
        /// </summary>
        public virtual bool UpLoadImagelistExists(string DbName, string BillNumberID)
        {
            return ImageBillCount(DbName, "Belrator_UpLoadImage_list", BillNumberID) > 0;
        }

        /// <summary>
        /// A table name cannot be bound as a parameter, so it is concatenated into the text. Both
        /// callers pass a fixed name.
        /// </summary>
        private static int ImageBillCount(string DbName, string Table, string BillNumberID)
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query("SELECT COUNT(1) FROM " + Table + " WHERE BillId=@BillId", TextParameter("@BillId", BillNumberID)).Tables[0];
            // COUNT(1) always returns exactly one row, so Rows[0] exists even when nothing
            // matches.
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 按类型ID（TypelId）取拍照类型，Typename 为图片所存的 UserData 子目录名
        /// </summary>
        public virtual DataTable GetImageTypeById(string DbName, string id)
        {
            return SQLDBManger.getDbHelper(DbName).Query("SELECT * FROM Belrator_ImageType WHERE TypelId=@TypelId", TextParameter("@TypelId", id)).Tables[0];
        }

        /// <summary>
        /// 照片查看：期间内的拍照单据，每张单据的每种拍照类型一行，ImgIn 为该类型各图片路径（逗号分隔）。
        /// UserID 为空时列出登录人可管辖的用户；ImageTypeID、BranchID 为空不限；CountNub 为页码（每页10行），空为不分页
        /// </summary>
        public virtual DataTable GetPhotoList(string LoginID, string DbName, string BeginDate, string EndDate, string ImageTypeID, string UserID, string BranchID, string CountNub)
        {
            // The inner JOIN drops bills that have no image rows. Ordering by BillId and
            // ImageTypeID keeps the rows of one bill and type next to each other, which the merge
            // loop below relies on. Comparing only the first 10 characters of billdate makes the
            // whole EndDate day count.
            string sql = @"SELECT A.BillId,A.billdate,A.address,A.StoreID AS BranchID,B.FullName AS BranchName,L.ImageTypeID,T.Typename,A.etypeid,U.FullName AS fullname,L.ImgIn
                           FROM Belrator_UpLoadImage A JOIN Belrator_UpLoadImage_list L ON L.BillId=A.BillId LEFT JOIN Belrator_ImageType T ON T.TypelId=L.ImageTypeID
                           LEFT JOIN Branch B ON B.BranchID=A.StoreID LEFT JOIN Belrator_User U ON U.LoginID=A.etypeid
                           WHERE A.deleted='0' AND SUBSTRING(A.billdate,1,10) BETWEEN @BeginDate AND @EndDate AND "
                         + (string.IsNullOrEmpty(UserID) ? JurisdictionWhere("A.etypeid") : " A.etypeid=@UserID ")
                         + (string.IsNullOrEmpty(ImageTypeID) ? "" : " AND L.ImageTypeID=@ImageTypeID ")
                         + (string.IsNullOrEmpty(BranchID) ? "" : " AND A.StoreID=@BranchID ")
                         + " ORDER BY A.billdate DESC,A.BillId,L.ImageTypeID,L.Num";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql, TextParameter("@LoginID", LoginID), TextParameter("@UserID", UserID), TextParameter("@ImageTypeID", ImageTypeID),
                TextParameter("@BranchID", BranchID), TextParameter("@BeginDate", DateOf(BeginDate)), TextParameter("@EndDate", DateOf(EndDate))).Tables[0];
            DataTable result = dt.Clone();
            foreach (DataRow row in dt.Rows)
            {
                DataRow last = result.Rows.Count > 0 ? result.Rows[result.Rows.Count - 1] : null;
                // Only adjacent rows with the same bill and type are merged. For example, three
                // rows of one bill and type with ImgIn a, b and c become one row with "a,b,c".
                if (last != null && last["BillId"].Equals(row["BillId"]) && last["ImageTypeID"].Equals(row["ImageTypeID"]))
                {
                    // A DBNull ImgIn turns into an empty segment when concatenated, so the result
                    // can be "a," or ",b".
                    last["ImgIn"] = last["ImgIn"] + "," + row["ImgIn"];
                }
                else
                {
                    result.ImportRow(row);
                }
            }
            if (!string.IsNullOrWhiteSpace(CountNub))
            {
                DataTable page = result.Clone();
                // Pages are taken after merging, so a page holds 10 merged rows, not 10 images.
                // Page 3 skips 20 rows. int.Parse throws on a non-numeric CountNub. Page 0 or
                // below gives a negative Skip, which Skip treats as 0, so it returns the first
                // page.
                foreach (DataRow row in result.Rows.Cast<DataRow>().Skip((int.Parse(CountNub) - 1) * 10).Take(10))
                {
                    page.ImportRow(row);
                }
                result = page;
            }
            return result;
        }
        #endregion

        #region 商品图片
        /// <summary>
        /// 商品的全部图片（按上传先后）：Image 为图片数据的 Base64，只存了路径（ImageUrl）的图片给出路径
        /// </summary>
        public virtual DataTable GetPtypeImages(string DbName, string Ptypeid)
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query("SELECT Nub,PtypeID_,Image,ImageUrl FROM Belrator_PtypeImage WHERE PtypeID_=@PtypeID ORDER BY Nub", TextParameter("@PtypeID", Ptypeid)).Tables[0];
            DataTable result = new DataTable();
            result.Columns.Add("Nub");
            result.Columns.Add("PtypeID_");
            result.Columns.Add("Image");
            foreach (DataRow row in dt.Rows)
            {
                // A byte[] image is returned as Base64. Otherwise the ImageUrl value goes into the
                // same Image column. Columns added without a type are strings, so Nub comes back
                // as text.
                result.Rows.Add(row["Nub"], row["PtypeID_"], row["Image"] is byte[] ? Convert.ToBase64String((byte[])row["Image"]) : row["ImageUrl"]);
            }
            return result;
        }

        /// <summary>
        /// 商品图片更新数据：PTypeID_ 为逗号分隔的商品ID，每个商品一张表（PtypeID_,NubCount,ImageUrl,xiwamaxtime）
        /// </summary>
        public virtual DataSet GetPtypeImageList(GetPTypeImageList json)
        {
            DataSet ds = new DataSet();
            // A null or empty PTypeID_ gives an empty DataSet, and empty entries such as those in
            // "a,,b" are skipped. A repeated ID yields a repeated table, and each ID costs one
            // query.
            foreach (string PtypeID in (json.PTypeID_ ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Copy detaches the table from the DataSet that Query returned. A DataTable can
                // belong to only one DataSet, so adding the original would throw.
                DataTable dt = SQLDBManger.getDbHelper(json.DbName).Query("SELECT PtypeID_,NubCount,ImageUrl,xiwamaxtime FROM Belrator_PtypeImage WHERE PtypeID_=@PtypeID ORDER BY Nub", TextParameter("@PtypeID", PtypeID.Trim())).Tables[0].Copy();
                // The name is taken from the count before Add, so tables are PType0, PType1 and so
                // on in ID order. An ID without images still gets an empty table, which keeps
                // positions aligned with the non-empty IDs.
                dt.TableName = "PType" + ds.Tables.Count;
                ds.Tables.Add(dt);
            }
            return ds;
        }
        #endregion

        #region 通知、促销与推荐
        /// <summary>
        /// 通知列表，strWhere 为调用处拼好的条件（可空）
        /// </summary>
        public virtual DataTable ManageNoticeGetList(string DbName, string strWhere)
        {
            return ManageGetList(DbName, "Belrator_ManageNotice", strWhere);
        }

        /// <summary>
        /// 促销列表，strWhere 为调用处拼好的条件（可空）
        /// </summary>
        public virtual DataTable ManagePromotionGetList(string DbName, string strWhere)
        {
            return ManageGetList(DbName, "Belrator_ManagePromotion", strWhere);
        }

        /// <summary>
        /// 推荐列表，strWhere 为调用处拼好的条件（可空）
        /// </summary>
        public virtual DataTable ManageRecommendedGetList(string DbName, string strWhere)
        {
            return ManageGetList(DbName, "Belrator_ManageRecommended", strWhere);
        }

        private static DataTable ManageGetList(string DbName, string Table, string strWhere)
        {
            string sql = "SELECT * FROM " + Table;
            // A whitespace-only strWhere is treated as no condition. Otherwise it is appended
            // verbatim after WHERE, so it must be a complete condition.
            if (!string.IsNullOrWhiteSpace(strWhere))
            {
                sql += " WHERE " + strWhere;
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
        }

        /// <summary>
        /// 帐套唯一值（Belrator_Sysdata 的 ZtUnique，建帐时生成），PDA 提交单据时据此判断帐套是否一致；无此项为 ""
        /// </summary>
        public virtual string ZtUnique(string DbName)
        {
            return SQLDBManger.getDbHelper(DbName).sqltoname("SELECT TypeValues FROM Belrator_Sysdata WHERE TypeName='ZtUnique'", 0);
        }
        #endregion

        #region 客户资料修改记录
        /// <summary>
        /// 客户的门头照片：每条修改记录一行（Image1,Image2,Image3）
        /// </summary>
        public virtual DataTable GetData(string DbName, string BTypeid)
        {
            return SQLDBManger.getDbHelper(DbName).Query("SELECT Image1,Image2,Image3 FROM Belrator_UpdateCustomer WHERE Btypeid=@Btypeid ORDER BY Nub", TextParameter("@Btypeid", BTypeid)).Tables[0];
        }

        /// <summary>
        /// Belrator_UpdateCustomer 中由调用处给值的列（参数名同列名），另有 date 为记录时间
        /// </summary>
        const string CustomerColumns = "Btypeid,loginid,OldAddress,NewAddress,UpdateReason,Person,Mobile,Image1,Image2,Image3,Longitude,Latitude,Distance,LineID,BtypeName,phone,PriceType";

        private static SqlParameter[] CustomerParameters(params string[] Values)
        {
            // Values are matched to CustomerColumns by position, so callers must pass all 17 in
            // column order. Fewer throws IndexOutOfRangeException, and extra values are ignored.
            // @date is always the current local time.
            return CustomerColumns.Split(',').Select((c, i) => TextParameter("@" + c, Values[i])).Concat(new[] { TextParameter("@date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) }).ToArray();
        }

        private static bool CustomerInsert(string DbName, string MoreColumns, SqlParameter[] Parameters)
        {
            // Each column name is prefixed with @ to form the VALUES list. For example,
            // "Btypeid,loginid,...,date,OldPriceType" becomes
            // "@Btypeid,@loginid,...,@date,@OldPriceType". MoreColumns must begin with a comma,
            // and each extra column needs a parameter of the same name.
            string sql = "INSERT INTO Belrator_UpdateCustomer(" + CustomerColumns + ",date" + MoreColumns + ") VALUES(@" + (CustomerColumns + ",date" + MoreColumns).Replace(",", ",@") + ")";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, Parameters) > 0;
        }

        /// <summary>
        /// 提交客户新旧地址及照片（待审核的修改记录）
        /// </summary>
        public virtual bool UploadData(string DbName, string BTypeID, string ETypeID, string OldAddress, string NewAddress, string UpdateReason, string Person, string Mobile, string Image1, string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string btypename, string phone, string priceType, string oldPriceType)
        {
            SqlParameter[] parameters = CustomerParameters(BTypeID, ETypeID, OldAddress, NewAddress, UpdateReason, Person, Mobile, Image1, Image2, Image3, Longitude, Latitude, Distance, LineID, btypename, phone, priceType)
                .Concat(new[] { TextParameter("@OldPriceType", oldPriceType) }).ToArray();
            return CustomerInsert(DbName, ",OldPriceType", parameters);
        }

        /// <summary>
        /// 新增往来单位（BTypeID_ 为上级ID）：由本版本的 AddBtype 建档，返回新客户ID，失败为 "-1"
        /// </summary>
        public virtual string fzUploadData(string DbName, string EditionName, string BTypeID_, string LoginID, string Address, string Person, string Mobile, string BTypeName, string Phone, string Comment, string PriceTypeid, string UserCode, string NamePY, string STypeID)
        {
            return AddBtype(DbName, EditionName, BTypeID_, UserCode, BTypeName, Address, Person, Mobile, Phone, Comment, PriceTypeid, "", "", "", "", "", "", "", "", "", LoginID, "", NamePY, STypeID);
        }

        /// <summary>
        /// 客户是否已有修改记录
        /// </summary>
        public virtual bool UpdateCustomerifexists(string DbName, string BTypeID)
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query("SELECT COUNT(1) FROM Belrator_UpdateCustomer WHERE Btypeid=@Btypeid", TextParameter("@Btypeid", BTypeID)).Tables[0];
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 以新资料更新客户的修改记录
        /// </summary>
        public virtual bool UpdateCustomerupdate(string DbName, string BTypeID, string LoginID, string TelAndAddress, string TelAndAddress2, string UpdateReason, string LinkMan1, string LinkMobile1, string Image1, string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string FullName, string LinkMobile1b, string pricetype)
        {
            // Btypeid is left out of SET because it is the WHERE key. Its parameter is still
            // supplied for the WHERE. Every record of the customer is overwritten, not only the
            // latest one, and the result is true if any row changed.
            string sql = "UPDATE Belrator_UpdateCustomer SET " + string.Join(",", CustomerColumns.Split(',').Skip(1).Select(c => c + "=@" + c)) + ",date=@date WHERE Btypeid=@Btypeid";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, CustomerParameters(BTypeID, LoginID, TelAndAddress, TelAndAddress2, UpdateReason, LinkMan1, LinkMobile1, Image1, Image2, Image3, Longitude, Latitude, Distance, LineID, FullName, LinkMobile1b, pricetype)) > 0;
        }

        /// <summary>
        /// 新客户的第一条修改记录：资料已由建档写入，记为已审核（审核人 EditLoginID）、已上传。ID 为记录号，新增时为空
        /// </summary>
        public bool UpdateCustomerinsertdatashenhe(string DbName, string ID, string BTypeID, string LoginID, string TelAndAddress, string TelAndAddress2, string UpdateReason, string LinkMan1, string LinkMobile1, string Image1, string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string EditLoginID, string FullName, string LinkMobile1b)
        {
            SqlParameter[] parameters = CustomerParameters(BTypeID, LoginID, TelAndAddress, TelAndAddress2, UpdateReason, LinkMan1, LinkMobile1, Image1, Image2, Image3, Longitude, Latitude, Distance, LineID, FullName, LinkMobile1b, "")
                .Concat(new[] { TextParameter("@Checkid", EditLoginID), TextParameter("@CheckDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), TextParameter("@Checkzt", "1"), TextParameter("@Uploadzt", "1") }).ToArray();
            // Check fields are filled at insert time, so this record never passes through the
            // pending state that UploadData creates.
            return CustomerInsert(DbName, ",Checkid,CheckDate,Checkzt,Uploadzt", parameters);
        }

        /// <summary>
        /// 保存客户上传时的坐标（每个客户一行）
        /// </summary>
        public void savedata(string DbName, string BTypeID, string Longitude, string Latitude)
        {
            // Deleting first means repeated saves for the same customer leave a single row with
            // the latest coordinates.
            string sql = "DELETE FROM Belrator_Latitude WHERE Btypeid=@Btypeid; INSERT INTO Belrator_Latitude(Btypeid,Longitude,Latitude,xiwamaxtime) VALUES(@Btypeid,@Longitude,@Latitude,@Time)";
            SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, TextParameter("@Btypeid", BTypeID), TextParameter("@Longitude", Longitude), TextParameter("@Latitude", Latitude), TextParameter("@Time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        }

        /// <summary>
        /// 把新客户加入线路（客户线路关系 Belrator_BtypeCusLode）
        /// </summary>
        public void insertnewbtypeid(string DbName, string BTypeID, string LineID, string LoginID)
        {
            // There is no existence check, so calling this twice for the same customer and line
            // adds two rows. xiwamaxtime and Date get the same timestamp.
            string sql = "INSERT INTO Belrator_BtypeCusLode(Btypeid,Lodeid,loginid,Deleted,xiwamaxtime,Date) VALUES(@Btypeid,@Lodeid,@loginid,'0',@Time,@Time)";
            SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, TextParameter("@Btypeid", BTypeID), TextParameter("@Lodeid", LineID), TextParameter("@loginid", LoginID), TextParameter("@Time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        }
        #endregion
    }
}
