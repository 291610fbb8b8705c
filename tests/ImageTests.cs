using System;
using System.Data;
using System.Linq;
using DBUtility;
using DBUtility.DBManager;
using DBUtility.PhoneInterface;
using EVTAVIA;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests
{
    public class ImageTests : IDisposable
    {
        const string Db = "ImageShop";
        /// <summary>
        /// Only the tables the tested calls touch. The seeds matter: type names 00001 and 00004
        /// feed GetPhotoList, u1 holds a right on u2 only, and the PTypeGraph and Sysdata rows are
        /// the values GetImages and ZtUnique return.
        /// </summary>
        const string Schema =
            "create table Belrator_UpLoadImage (Num integer primary key, BillId varchar(150), Btypeid varchar(150) default '', ImageTypeID varchar(150) default '', billdate varchar(150) default '', DeviceID varchar(150) default ''," +
            " GPS varchar(150) default '', address varchar(150) default '', etypeid varchar(150) default '', COMMENT varchar(150) default '', deleted varchar(150) default '0', StoreID varchar(300) default '');" +
            "create table Belrator_UpLoadImage_list (Num integer primary key, BillId varchar(150), ImageTypeID varchar(150) default '', Times varchar(150) default '', ImgIn varchar(200) default '', DetailRowID varchar(150) default '', COMMENT varchar(500) default '');" +
            "create table Belrator_ImageType (Num integer primary key, TypelId varchar(150), Typename varchar(200)); insert into Belrator_ImageType (TypelId, Typename) values ('00001','Shelf'),('00004','Door');" +
            "create table Branch (BranchID varchar(50), FullName varchar(100)); insert into Branch values ('S1','North Store');" +
            "create table Belrator_User (LoginID varchar(50), LoginName varchar(50), FullName varchar(50)); insert into Belrator_User values ('u1','Ann','Ann Lee'),('u2','Bob','Bob Ma'),('u3','Cid','Cid Wu');" +
            "create table Belrator_UserRight (LoginID varchar(50), RightID varchar(50)); insert into Belrator_UserRight values ('u1','u2');" +
            "create table Belrator_UpLoadImage_Reply (Num integer primary key, BillID varchar(100), ImageTypeID varchar(100), LoginID varchar(100), DateTime varchar(100), Content varchar(800), Deleted int default 0, Comment varchar(100) default '');" +
            "create table Belrator_PtypeImage (Nub integer primary key, PtypeID_ varchar(300) default '', NubCount varchar(100) default '', Image blob, xiwamaxtime varchar(100) default '', ImageUrl varchar(300) default '');" +
            "create table PTypeGraph (ptypeId varchar(50), Graph blob); insert into PTypeGraph values ('P1', X'0102');" +
            "create table Belrator_Sysdata (TypeName varchar(100), TypeValues varchar(100)); insert into Belrator_Sysdata values ('SerVer','7.6'),('ZtUnique','6F9619FF-8B86');" +
            "create table Belrator_UpdateCustomer (Nub integer primary key, Btypeid varchar(500) default '', loginid varchar(500) default '', date varchar(100) default '', OldAddress varchar(300) default '', NewAddress varchar(300) default ''," +
            " UpdateReason varchar(300) default '', Checkid varchar(100) default '', CheckDate varchar(100) default '', Checkzt varchar(100) default '0', Uploadzt varchar(100) default '0', Person varchar(100) default '', Mobile varchar(100) default ''," +
            " Image1 varchar(1000) default '', Image2 varchar(1000) default '', Image3 varchar(1000) default '', Longitude varchar(100) default '', Latitude varchar(100) default '', Distance varchar(100) default '', LineID varchar(100) default ''," +
            " BtypeName varchar(1500) default '', phone varchar(500) default '', OldPriceType varchar(500) default '', PriceType varchar(500) default '');" +
            "create table Belrator_Latitude (Btypeid varchar(150), Longitude varchar(150), Latitude varchar(150) default '', xiwamaxtime varchar(1000));" +
            "create table Belrator_BtypeCusLode (Num integer primary key, Btypeid varchar(100) default '', Lodeid varchar(500) default '', loginid varchar(500) default '', MonSignNum varchar(500) default '', Deleted varchar(400) default '0', xiwamaxtime varchar(1000) default '', Date varchar(1000) default '', Sort int);" +
            "create table Belrator_ManageNotice (Num integer primary key, NoticeID_ varchar(100), NoticeTitle varchar(160), DeleteD varchar(200) default '0'); insert into Belrator_ManageNotice (NoticeID_, NoticeTitle, DeleteD) values ('N1','Stocktake','0'),('N2','Old','1')";

        /// <summary>
        /// Field initializers run per test instance, so no two tests share a server.
        /// </summary>
        readonly SqlStandIn server = SqlStandIn.Start();
        readonly AndroidWebSevice service = new AndroidWebSevice();
        /// <summary>
        /// Taken once per test; seeded dates and the BeginDate/EndDate filters are both built from
        /// it so the same-day rows fall inside the range.
        /// </summary>
        readonly string today = DateTime.Now.ToString("yyyy-MM-dd");

        public ImageTests()
        {
            server.Exec("Image", Schema);
            // Overwrites any earlier entry for Db, so calls made by this test reach this
            // instance's server and not one already disposed.
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = server.ConnectionString("Image") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Reads back through the same helper the service uses, so the test sees exactly what the
        /// service wrote.
        /// </summary>
        DataTable Rows(string sql)
        {
            return SQLDBManger.getDbHelper(Db).Query(sql).Tables[0];
        }

        static string Json(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        [Fact]
        public void UpMoreImage_replaces_an_earlier_upload_of_the_same_bill()
        {
            // B1 already has a head owned by u9 and two images. After the upload only one head and
            // one image remain, which shows a re-upload replaces the bill's rows instead of adding
            // to them.
            server.Exec("Image", "insert into Belrator_UpLoadImage (BillId, etypeid) values ('B1','u9');" +
                "insert into Belrator_UpLoadImage_list (BillId, ImageTypeID) values ('B1','00001'),('B1','00004')");

            string answer = service.UpMoreImage(Json(new
            {
                EditionName = "FZNetII66", DbName = Db,
                Upbillindex = new { BillID = "B1", BranchID = "S1", BranchName = "North Store", ETypeID_ = "u2", DeviceID = "D1", GPS = "116.0,39.9", Address = "Main St", Comment = "" },
                UPbillList = new[] { new { Billid = "B1", ImageTypeid = "00004", ImgIn = "", Times = today + " 09:00:00", Detailrowid = "1", Comment = "door" } }
            }));

            // The answer is a JSON array whose first element carries ReturnValues.
            Assert.Equal("SUC", (string)JArray.Parse(answer)[0]["ReturnValues"]);
            DataRow head = Rows("select * from Belrator_UpLoadImage").Rows.Cast<DataRow>().Single();
            // The head takes etypeid from ETypeID_ and StoreID from BranchID, not from the earlier
            // row.
            Assert.Equal(new object[] { "u2", "S1", "D1", "Main St" }, new[] { head["etypeid"], head["StoreID"], head["DeviceID"], head["address"] });
            DataRow image = Rows("select * from Belrator_UpLoadImage_list").Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "00004", "1", "door" }, new[] { image["ImageTypeID"], image["DetailRowID"], image["COMMENT"] });
        }

        [Fact]
        public void GetPhotoList_gives_a_row_per_bill_and_photo_type_of_the_users_in_reach_with_replies()
        {
            // B3 is dated outside today's range and B2 belongs to u3, whom u1 has no right to see.
            // So only B1 may come back, and B1 holds two Shelf images to show that images are
            // grouped per type.
            server.Exec("Image", "insert into Belrator_UpLoadImage (BillId, billdate, etypeid, StoreID, address) values" +
                " ('B1','" + today + " 09:00:00','u2','S1','Main St'),('B2','" + today + " 10:00:00','u3','S1',''),('B3','2020-01-01 09:00:00','u2','S1','');" +
                "insert into Belrator_UpLoadImage_list (BillId, ImageTypeID, ImgIn) values ('B1','00001','a.jpg'),('B1','00004','c.jpg'),('B1','00001','b.jpg'),('B2','00001','d.jpg'),('B3','00001','e.jpg');" +
                "insert into Belrator_UpLoadImage_Reply (BillID, ImageTypeID, LoginID, DateTime, Content) values ('B1','00001','u1','" + today + " 11:00:00','Tidy')");

            // CountNub "1" is the first page; empty ImageTypeID, UserID and BranchID put no filter
            // on those fields.
            JArray photos = (JArray)JObject.Parse(service.GetPhotoList(Json(new { EditionName = "FZNetII66", DbName = Db, LoginID = "u1", BeginDate = today, EndDate = today, ImageTypeID = "", UserID = "", BranchID = "", CountNub = "1" })))["ResData"];

            // One row per bill and type. The two Shelf images are joined with a comma in the order
            // they were inserted.
            Assert.Equal(new[] { "B1|00001|Shelf|a.jpg,b.jpg", "B1|00004|Door|c.jpg" }, photos.Select(p => p["BillID"] + "|" + p["ImageTypeID"] + "|" + p["ImageTypeName"] + "|" + p["ImageList"]));
            Assert.Equal(new[] { "North Store", "Bob Ma", "Main St" }, new[] { (string)photos[0]["BranchName"], (string)photos[0]["UserName"], (string)photos[0]["Address"] });
            // The reply is attached only to the type it was written for, with the replier's
            // LoginName looked up from Belrator_User.
            Assert.Equal("Ann", (string)photos[0]["ReplyList"].Single()["LoginName"]);
            Assert.Empty(photos[1]["ReplyList"]);
        }

        [Fact]
        public void GetPtypeImages_gives_stored_pictures_as_base64_and_url_only_ones_as_their_path()
        {
            // P2 is not asked for. P1 has one picture stored as bytes and one with no bytes but a
            // url.
            server.Exec("Image", "insert into Belrator_PtypeImage (PtypeID_, NubCount, Image, ImageUrl) values ('P1','1',X'FFD8FF',''),('P1','2',NULL,'UserData/ImageShop/Ptype/Image1/p.jpg'),('P2','1',X'00','')");

            JArray images = JArray.Parse(service.GetPtypeImages(Json(new { DbName = Db, CountNub = "1", PTypeID_ = "P1" })));

            // The three stored bytes come back as four base64 characters. The url-only picture
            // comes back as its path.
            Assert.Equal(new[] { "/9j/", "UserData/ImageShop/Ptype/Image1/p.jpg" }, images.Select(i => (string)i["Image"]));
            Assert.All(images, i => Assert.Equal("P1", (string)i["PTypeID_"]));
        }

        [Fact]
        public void GetPTypeImageList_lists_the_picture_urls_of_each_product_asked_for()
        {
            // The first url uses backslashes, P1's second picture has an empty url, and P3 is not
            // asked for.
            server.Exec("Image", "insert into Belrator_PtypeImage (PtypeID_, NubCount, ImageUrl, xiwamaxtime) values" +
                " ('P1','1','UserData\\ImageShop\\a.jpg','2024-01-01 10:00:00'),('P1','2','','2024-01-01 10:00:00'),('P2','1','UserData/ImageShop/b.jpg','2024-01-02 10:00:00'),('P3','1','c.jpg','')");

            JArray products = JArray.Parse(service.GetPTypeImageList(Json(new { EditionName = "FZNetII66", DbName = Db, PTypeID_ = "P1,P2" })));

            // Backslashes come back as forward slashes, and a picture with an empty url is left
            // out.
            Assert.Equal(new[] { "P1:1:UserData/ImageShop/a.jpg", "P2:1:UserData/ImageShop/b.jpg" },
                products.SelectMany(p => p["Images"].Select(i => p["PTypeID_"] + ":" + i["ImgNum"] + ":" + i["ImageUrl"])));
            Assert.Equal("2024-01-02 10:00:00", (string)products[1]["Images"][0]["XiwaMaxTime"]);
        }

        [Fact]
        public void GetImages_gives_the_products_graph_as_base64_or_minus_one()
        {
            // The response is a JSON-encoded string. The two bytes seeded for P1 encode to "AQI=",
            // and a product with no graph gives "-1".
            Assert.Equal("AQI=", JsonConvert.DeserializeObject<string>(service.GetImages(Json(new { EditionName = "FZNetII66", DbName = Db, PtypeID_ = "P1" }))));
            Assert.Equal("-1", JsonConvert.DeserializeObject<string>(service.GetImages(Json(new { EditionName = "FZNetII66", DbName = Db, PtypeID_ = "P9" }))));
        }

        [Fact]
        public void ZtUnique_gives_the_account_sets_unique_value()
        {
            Assert.Equal("6F9619FF-8B86", JsonConvert.DeserializeObject<string>(service.ZtUnique(Json(new { EditionName = "FZNetII66", DbName = Db }))));
        }

        [Fact]
        public void LookBtypeImage_lists_the_photos_of_each_change_record_of_the_customer()
        {
            // a.jpg carries a trailing space, and the B2 record must not appear.
            server.Exec("Image", "insert into Belrator_UpdateCustomer (Btypeid, Image1, Image2, Image3) values ('B1','UserData/KeHu/a.jpg ','',''),('B2','x.jpg','',''),('B1','','UserData/KeHu/b.jpg','')");

            JArray photos = JArray.Parse(service.LookBtypeImage(Json(new { DbName = Db, BTypeID_ = "B1" })));

            // One entry per change record of B1 in insert order, with the trailing space trimmed.
            Assert.Equal(new[] { "UserData/KeHu/a.jpg||", "|UserData/KeHu/b.jpg|" }, photos.Select(p => p["Image1"] + "|" + p["Image2"] + "|" + p["Image3"]));
        }

        [Fact]
        public void UploadBtypeAddress_records_the_customers_new_address_for_checking()
        {
            // The request keys priceType and oldPriceType land in PriceType and OldPriceType.
            Assert.True(service.UploadBtypeAddress(Json(new
            {
                DbName = Db, BTypeID_ = "B1", BTypeName = "East Shop", LoginID = "u2", OldAddress = "Old St", NewAddress = "New St", UpdateReason = "moved", Person = "Li", Mobile = "139", Phone = "010",
                Image1 = "", Image2 = "", Image3 = "", Longitude = "116.0", Latitude = "39.9", Distance = "12", LineID = "L1", priceType = "RetailPrice", oldPriceType = "TradePrice"
            })));

            DataRow row = Rows("select * from Belrator_UpdateCustomer").Rows.Cast<DataRow>().Single();
            // Checkzt stays "0", so the record waits for checking.
            Assert.Equal(new object[] { "B1", "u2", "Old St", "New St", "moved", "Li", "139", "010", "East Shop", "L1", "RetailPrice", "TradePrice", "0" },
                new[] { row["Btypeid"], row["loginid"], row["OldAddress"], row["NewAddress"], row["UpdateReason"], row["Person"], row["Mobile"], row["phone"], row["BtypeName"], row["LineID"], row["PriceType"], row["OldPriceType"], row["Checkzt"] });
            Assert.StartsWith(today, row["date"].ToString());
        }

        [Fact]
        public void AddNewBtype_and_FZUploadBtypeAddress_answer_minus_one_when_the_accounting_database_refuses_the_customer()
        {
            // Both calls refuse, so the assert after checks that none of the three side tables got
            // a row.
            Assert.Equal("-1", service.AddNewBtype(Json(new { EditionName = "FZNetII66", DbName = Db, Parid = "00001", UserCode = "C7", FullName = "Shop Seven", Image1 = "", Image2 = "", Image3 = "", Longitude = "116.0", LineID = "L1", LoginID = "u1" })));
            Assert.Equal("-1", service.FZUploadBtypeAddress(Json(new { EditionName = "FZNetII66", DbName = Db, BTypeID_ = "00001", UserCode = "C8", BTypeName = "Shop Eight", LoginID = "u1" })));

            Assert.Equal(0, Rows("select * from Belrator_UpdateCustomer").Rows.Count + Rows("select * from Belrator_Latitude").Rows.Count + Rows("select * from Belrator_BtypeCusLode").Rows.Count);
        }

        [Fact]
        public void A_new_customers_first_record_is_inserted_as_checked_and_later_ones_update_it()
        {
            BasePhoneInterface edition = PhoneInterfaceManger.getPhoneInterfaceVersion("FZNetII66");

            // No record yet. The first insert goes in as checked, with u1 as checker.
            Assert.False(edition.UpdateCustomerifexists(Db, "B7"));
            Assert.True(edition.UpdateCustomerinsertdatashenhe(Db, "", "B7", "u1", "Old St", "Old St", "", "Li", "139", "k.jpg", "", "", "116.0", "39.9", "5", "L1", "u1", "Shop Seven", "139"));
            Assert.True(edition.UpdateCustomerifexists(Db, "B7"));
            // The update replaces the details (Image1 becomes empty, PriceType takes the last
            // argument), while Checkid, Checkzt and Uploadzt keep the values from the insert.
            Assert.True(edition.UpdateCustomerupdate(Db, "B7", "u2", "New St", "New St", "moved", "Wu", "138", "", "", "", "116.1", "39.8", "6", "L2", "Shop Seven", "138", "LSSJ1"));

            DataRow row = Rows("select * from Belrator_UpdateCustomer").Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "u2", "New St", "moved", "Wu", "", "L2", "LSSJ1", "u1", "1", "1" },
                new[] { row["loginid"], row["NewAddress"], row["UpdateReason"], row["Person"], row["Image1"], row["LineID"], row["PriceType"], row["Checkid"], row["Checkzt"], row["Uploadzt"] });
        }

        [Fact]
        public void Saved_coordinates_keep_one_row_per_customer_and_a_new_customer_joins_its_line()
        {
            BasePhoneInterface edition = PhoneInterfaceManger.getPhoneInterfaceVersion("FZNetII66");

            // The second call must overwrite the first, so one row per customer holds the latest
            // coordinates.
            edition.savedata(Db, "B7", "116.0", "39.9");
            edition.savedata(Db, "B7", "116.5", "39.5");
            // The new customer joins line L1 with Deleted "0".
            edition.insertnewbtypeid(Db, "B7", "L1", "u1");

            Assert.Equal("B7 116.5 39.5", string.Join(" ", Rows("select Btypeid, Longitude, Latitude from Belrator_Latitude").Rows.Cast<DataRow>().Single().ItemArray));
            Assert.Equal("B7 L1 u1 0", string.Join(" ", Rows("select Btypeid, Lodeid, loginid, Deleted from Belrator_BtypeCusLode").Rows.Cast<DataRow>().Single().ItemArray));
        }

        [Fact]
        public void ManageNoticeGetList_lists_the_notices_that_meet_the_callers_condition()
        {
            BLL.Interface.UploadImageData data = new BLL.Interface.UploadImageData();

            // The third argument is a raw condition. Empty lists every notice, the deleted one
            // included.
            Assert.Equal(2, data.ManageNoticeGetList("FZNetII66", Db, "").Rows.Count);
            Assert.Equal("Stocktake", data.ManageNoticeGetList("FZNetII66", Db, "DeleteD='0'").Rows.Cast<DataRow>().Single()["NoticeTitle"]);
        }
    }
}
