using System;
using System.Data;
using DBUtility;
using DBUtility.DBManager;
using DBUtility.PhoneInterface;
using Xunit;

namespace Backend.Tests
{
    public class DataLayerTests
    {
        const string Rights = "(Etypeid varchar(50), RightID varchar(50), RState varchar(10), xiwamaxtime varchar(50))";

        [Fact]
        public void A_login_with_right_rows_sees_only_those_rows_and_one_without_sees_all()
        {
            using (SqlStandIn server = SqlStandIn.Start())
            {
                // Every rights table is created, even empty ones, because GetUserPower reads all
                // six.
                server.Exec("Rights", "create table Belrator_PRight" + Rights + "; create table Belrator_BRight" + Rights + "; create table Belrator_KRight" + Rights +
                    "; create table Belrator_ARight" + Rights + "; create table Belrator_SRight" + Rights + "; create table Belrator_ERight" + Rights +
                    "; create table Ptype (TypeID varchar(10)); insert into Ptype values ('P1'),('P2'),('P3');" +
                    " insert into Belrator_PRight (Etypeid, RightID) values ('u1','P1'),('u1','P3'),('u2','P2')");
                SQLDBManger.operClassesDict["RightsShop"] = new DbHelperSQL { connectionString = server.ConnectionString("Rights") };
                BasePhoneInterface phone = new BasePhoneInterface();

                // u1 has PRight rows only, so PNum is "0" (limited) while BNum and SNum stay "1".
                phone.GetUserPower("RightsShop", "u1");
                Assert.Equal(new[] { "0", "1", "1" }, new[] { phone.PNum, phone.BNum, phone.SNum });
                // The limited PNum adds a join on u1's rights. The unlimited BNum adds nothing,
                // and the where fragment narrows to u1's rights again.
                string sql = "select P.TypeID from Ptype P" + phone.GetLimitSqlStr(phone.PNum, "PNum", "P.TypeID", "u1") + phone.GetLimitSqlStr(phone.BNum, "BNum", "P.TypeID", "u1")
                    + " where 1=1" + phone.GetLimitSqlStr("P.TypeID", "PNum", "u1") + " order by P.TypeID";
                DataTable dt = SQLDBManger.getDbHelper("RightsShop").QueryTable(sql);
                // P2 belongs to u2 only, so u1 sees P1 and P3.
                Assert.Equal(new object[] { "P1", "P3" }, new[] { dt.Rows[0][0], dt.Rows[1][0] });
                Assert.Equal(2, dt.Rows.Count);

                // A login with no right rows keeps PNum "1" and gets an empty where fragment, so
                // it sees all rows.
                phone.GetUserPower("RightsShop", "nobody");
                Assert.Equal("1", phone.PNum);
                Assert.Equal("", phone.GetLimitSqlStr("P.TypeID", "PNum", "nobody"));
            }
        }

        [Fact]
        public void Attendance_punches_show_in_the_day_state_and_the_list_and_take_a_note()
        {
            using (SqlStandIn server = SqlStandIn.Start())
            {
                server.Exec("KaoQin", "create table Belrator_UserKaoQin (Num integer primary key autoincrement, LoginID varchar(100), Date varchar(100), Week varchar(100), SignType int," +
                    " SignTimer varchar(100), State int, Longitude varchar(100), Latitude varchar(100), Address varchar(100), Distance int, Say varchar(200), Image1 varchar(200)," +
                    " Image2 varchar(200), Image3 varchar(200), PhoneNum varchar(500), Comment varchar(200), TeamID varchar(100), TimeID varchar(100));" +
                    " create table Belrator_UserKaoQinTime (TimeID integer primary key autoincrement, TeamID varchar(100), TimeName varchar(300), BeginTime varchar(100), EndTime varchar(100), Deleted int default 0);" +
                    " create table Belrator_User (LoginID varchar(100), LoginName varchar(60));" +
                    " insert into Belrator_UserKaoQinTime (TeamID, TimeName, BeginTime, EndTime) values ('T1','all day','23:59:59','23:59:59');" +
                    " insert into Belrator_User values ('u1','Wang')");
                SQLDBManger.operClassesDict["KaoQinShop"] = new DbHelperSQL { connectionString = server.ConnectionString("KaoQin") };
                BLL.Interface.Belrator_UserKaoQin kaoQin = new BLL.Interface.Belrator_UserKaoQin();

                // The first punch, with a photo, is accepted.
                Assert.Equal("1", kaoQin.SubmitUserKaoQin("KaoQinShop", "FZNetII66", "u1", "1", "120.1", "30.2", "office", "15", "a.jpg", "", "", "", "139", "T1", "1")[0].Success);
                // The same punch repeated, this time without a photo, answers "0".
                Assert.Equal("0", kaoQin.SubmitUserKaoQin("KaoQinShop", "FZNetII66", "u1", "1", "120.1", "30.2", "office", "15", "", "", "", "", "139", "T1", "1")[0].Success);
                var state = kaoQin.GetUserKaoQinState("KaoQinShop", "u1", "T1");
                Assert.Single(state);
                Assert.Equal("0", state[0].SignInState);
                Assert.Equal("", state[0].SignOut);

                // The note is matched to the punch by the SignIn time read back from the day
                // state.
                Assert.Equal("1", kaoQin.SubmitKaoQinSay("KaoQinShop", "u1", "1", state[0].SignIn, "traffic", "", "1", "T1")[0].Success);
                string today = DateTime.Now.ToString("yyyy-MM-dd");
                // A range from today to today lists the punch made in this run, together with the
                // login name, note, photo and slot name.
                var list = kaoQin.GetUserKaoQinList("KaoQinShop", "u1", today, today, "1", "", "", "T1", "1");
                Assert.Equal(new[] { "Wang", "traffic", "a.jpg", "all day" }, new[] { list[0].LoginName, list[0].SignInSay, list[0].SignInImage1, list[0].TimeName });
            }
        }

        [Fact]
        public void A_photo_reply_is_listed_under_its_bill_with_the_replier_name()
        {
            using (SqlStandIn server = SqlStandIn.Start())
            {
                server.Exec("Photos", "create table Belrator_UpLoadImage_Reply (Num integer primary key autoincrement, BillID varchar(100), ImageTypeID varchar(100), LoginID varchar(100)," +
                    " DateTime varchar(100), Content varchar(8000), Deleted int default 0, Comment varchar(1000)); create table Belrator_User (LoginID varchar(100), LoginName varchar(60));" +
                    " insert into Belrator_User values ('boss','Li')");
                SQLDBManger.operClassesDict["PhotoShop"] = new DbHelperSQL { connectionString = server.ConnectionString("Photos") };
                BLL.Interface.Belrator_UpLoadImage_Reply reply = new BLL.Interface.Belrator_UpLoadImage_Reply();

                Assert.Equal("1", reply.SubmitPhotoReply("PhotoShop", "B1", "boss", "Li", "nice shelf", "", "2").Success);
                // This reply sits under B2 and must not show in the B1 list.
                reply.SubmitPhotoReply("PhotoShop", "B2", "boss", "Li", "other bill", "", "2");
                var rows = (System.Collections.Generic.List<BLL.Interface.Belrator_UpLoadImage_Reply.PhotoReply>)reply.GetPhotoReplyList("PhotoShop", "B1", "u1", "2").ResData;
                Assert.Single(rows);
                Assert.Equal(new[] { "Li", "nice shelf" }, new[] { rows[0].LoginName, rows[0].Content });
            }
        }

        [Fact]
        public void Limit_fragments_join_rights_or_add_a_condition_with_extra_ids()
        {
            BasePhoneInterface phone = new BasePhoneInterface { KNum = "0" };

            // The quote in the login id is doubled inside the SQL literal.
            Assert.Equal(" INNER JOIN (SELECT DISTINCT RightID FROM Belrator_KRight WHERE Etypeid='o''k') Limit_KNum ON Limit_KNum.RightID=GS.KTypeID ",
                phone.GetLimitSqlStr("0", "KNum", "GS.KTypeID", "o'k"));
            // Extra ids are ORed in beside the rights subquery, so they pass even without a rights
            // row.
            Assert.Equal(" AND (GS.KTypeID IN (SELECT RightID FROM Belrator_KRight WHERE Etypeid='u1') OR GS.KTypeID IN ('99999')) ",
                phone.GetLimitSqlStr("GS.KTypeID", "KNum", "u1", new[] { "99999" }));
        }

        [Fact]
        public void Id_lists_become_prefix_likes_or_an_in_list_and_blank_lists_add_nothing()
        {
            BasePhoneInterface phone = new BasePhoneInterface();

            // Spaces around ids and a trailing comma are dropped, and each id becomes a prefix
            // LIKE.
            Assert.Equal(" AND (T.BranchID LIKE '00001%' OR T.BranchID LIKE '00002%') ", phone.StrConverToWhereLikes("T.BranchID", "00001, 00002,"));
            // The first argument is the connector placed before the condition, so an empty one
            // starts a group and "OR" continues it.
            Assert.Equal(" AND (   (a.BranchId LIKE '01%')  OR (a.BranchId2 LIKE '01%')  ) ",
                " AND ( " + phone.StrConverToWhereLikes("", "a.BranchId", "01") + phone.StrConverToWhereLikes("OR", "a.BranchId2", "01") + " ) ");
            // An empty array or a null list adds no condition.
            Assert.Equal("", phone.StrConverToWhereLikes("AND", "GS.KtypeID", new string[0]));
            Assert.Equal("", phone.StrConverToWhereLikes("T.KTypeID", null));
            // Quotes inside values are doubled in the IN list.
            Assert.Equal(" AND BillType IN ('Sale','It''s') ", phone.StrConverToWhereIN("BillType", "Sale,It's"));
            // A list of only blanks adds no condition.
            Assert.Equal("", phone.StrConverToWhereIN("BillType", " "));
        }

        [Fact]
        public void Bill_type_names_follow_the_edition_family()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("BillTypeID", typeof(string));
            dt.Rows.Add("222");
            dt.Rows.Add("12");

            // GetBillTypeName fills a BillTypeName column on the passed table in place.
            Billtype.GetBillTypeName("FZNetII66", dt);
            Assert.Equal(new object[] { "JoinPick", "Sale" }, new[] { dt.Rows[0]["BillTypeName"], dt.Rows[1]["BillTypeName"] });
            // The same id maps to different names per edition: 12 is Sale under FZNetII66 but
            // Retail under FZSIIV80.
            Assert.Equal("Retail", Billtype.GetBillType("FZSIIV80", "12"));
            Assert.Equal("BuyOrder", Billtype.GetBillType("ERPA8Top90", "301"));
            // An id unknown to the edition, or an unknown edition, gives an empty string.
            Assert.Equal("", Billtype.GetBillType("FZSIIV80", "222"));
            Assert.Equal("", Billtype.GetBillType("NoSuchEdition", "34"));
        }

        [Fact]
        public void Bill_type_ids_of_the_account_set_convert_both_ways_and_unknown_gives_blank()
        {
            using (SqlStandIn server = SqlStandIn.Start())
            {
                server.Exec("Grasp", "create table Belrator_BillNameGrasp (BillTypeID varchar(10), BillType varchar(50), BillName varchar(50));" +
                    " insert into Belrator_BillNameGrasp values ('226','SamePick','pick'),('11','Sale','sale')");
                SQLDBManger.operClassesDict["GraspShop"] = new DbHelperSQL { connectionString = server.ConnectionString("Grasp") };

                // Both directions look up Belrator_BillNameGrasp in the named account set, and a
                // name with no row gives an empty string.
                Assert.Equal("226", Billtype.ConverToGraspBillID("SamePick", "GraspShop"));
                Assert.Equal("", Billtype.ConverToGraspBillID("LabelBill", "GraspShop"));
                Assert.Equal("Sale", Billtype.ConverToGYBillName("11", "GraspShop"));
            }
        }

        [Fact]
        public void Card_password_round_trips_at_any_length_and_blank_stays_blank()
        {
            string password = "a-card-password-longer-than-the-key-123";
            // Direction 1 encodes and -1 decodes, and a password longer than the key must still
            // round-trip.
            string stored = BasePhoneInterface.SysPassWord(password, 1);

            Assert.Equal("|:|", BasePhoneInterface.SysPassWord("a", 1));
            Assert.StartsWith("|", stored);
            Assert.Equal(password, BasePhoneInterface.SysPassWord(stored, -1));
            // Empty input stays empty in either direction.
            Assert.Equal("", BasePhoneInterface.SysPassWord("", 1));
        }

        [Fact]
        public void Holder_pinyin_takes_the_initial_of_each_chinese_character()
        {
            // Each Chinese character becomes an uppercase initial, and other characters pass
            // through as they are. "张三an1" becomes "ZS" + "an1".
            Assert.Equal("ZSan1", GetChineseSpell.Convert("张三an1"));
        }
    }
}
