using System;
using System.Linq;
using DBUtility;
using DBUtility.DBManager;
using EVTAVIA;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Product updates and the bill report through the web service, on one stand-in catalog "Logic".
    /// </summary>
    public class LogicFindTests : IDisposable
    {
        const string Db = "LogicShop";
        const string Ptype = "create table ptype (TypeID varchar(50), UserCode varchar(50), FullName varchar(50), Name varchar(50), Namepy varchar(50), BarCode varchar(50), Standard varchar(50)," +
            " Type varchar(50), Area varchar(50), Comment varchar(30) check (length(Comment) <= 30), IssueDate varchar(50), StopDate varchar(50), PtypeStr varchar(500), Deleted int, btypeid1 varchar(50)," +
            " FORMATID varchar(10), sizegroupid varchar(10), ColorIdList varchar(100), SizeIdList varchar(100), UpdateTag int, MininumPrice numeric, RetailPrice numeric, PCustom1 varchar(50)," +
            " PCustom2 varchar(50), PCustom3 varchar(50), PCustom4 varchar(50), PCustom5 varchar(50), UseDays int, breakwarn int, DefCostPrice numeric);" +
            "create table BarCodePlan (PlanId varchar(10), PlanDetail varchar(100)); create table PtypePrice (Ptypeid varchar(50), PriceTypeid varchar(50), Price numeric);";
        readonly SqlStandIn server = SqlStandIn.Start();
        readonly AndroidWebSevice service = new AndroidWebSevice();

        public LogicFindTests()
        {
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = server.ConnectionString("Logic") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        string UpdateProduct(string edition, string comment, object[] prices)
        {
            return JsonConvert.DeserializeObject<string>(service.FZUpdatePtype(Db, JsonConvert.SerializeObject(new
            {
                EditionName = edition, PTypeID_ = "0000100001", UserCode = "P1", FullName = "Wool coat", NamePy = "", Barcode = "6901", Sizegroupid = "1", SizeIdList = "1", ColorIdList = "1",
                Comment = comment, BarPlan = "", Img = "", PriceList = prices
            }), "RalmevelWord"));
        }

        [Fact]
        public void FZUpdatePtype_FZNetII66_answers_FAI_and_stops_when_the_product_update_fails()
        {
            server.Exec("Logic", Ptype + "insert into ptype (TypeID, UserCode, FullName, BarCode, Deleted, sizegroupid, ColorIdList, SizeIdList) values ('0000100001','P1','Wool coat','6901',0,'1','1','1')");

            string answer = UpdateProduct("FZNetII66", "Lined for the coldest winter days", new object[] { new { PriceType = "RetailPrice", PriceValue = "99" } });

            Assert.Equal("FAI", answer);
            Assert.Equal("1", Convert.ToString(SQLDBManger.getDbHelper(Db).GetSingle("select count(*) from ptype where TypeID='0000100001' and RetailPrice is null")));
        }

        [Fact]
        public void FZUpdatePtype_FZPJ58_answers_BarCodeRepeat_when_another_product_holds_the_products_id_as_barcode()
        {
            server.Exec("Logic", Ptype + "insert into ptype (TypeID, UserCode, FullName, BarCode, Deleted, sizegroupid, ColorIdList, SizeIdList) values" +
                " ('0000100001','P1','Wool coat','6901',0,'1','1','1'),('0000100002','P2','Old coat','0000100001',1,'1','1','1')");

            Assert.Equal("BarCodeRepeat", UpdateProduct("FZPJ58", "", new object[0]));
        }
    }
}
