/*
 * Checks that the service's member-card search finds a holder whose name contains an apostrophe.
 * The constructor seeds a card type, a branch and two cards on a fresh SqlStandIn server and maps
 * the database name "VipShop" to its "Vip" catalog. Dispose shuts the server down.
 */
using System;
using System.Linq;
using DBUtility;
using DBUtility.DBManager;
using EVTAVIA;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The member-card query of the FZNetII66 reports.
    /// </summary>
    public class VipCardTests : IDisposable
    {
        const string Db = "VipShop";
        readonly SqlStandIn server = SqlStandIn.Start();

        public VipCardTests()
        {
            // The holder name is written with a doubled apostrophe, SQL's escape, so the stored
            // name holds a single one. Card 8 belongs to a second holder the search must not
            // return.
            server.Exec("Vip",
                "create table VipCardTypes (OrderID int, Name varchar(20), Type int, PriceTypeId varchar(20), DisCountMode int); insert into VipCardTypes values (1,'Gold',2,'90',0);" +
                " create table Branch (BranchID varchar(50), FullName varchar(50)); insert into Branch values ('S1','East');" +
                " create table VipCards (CardID int, CardNo varchar(20), HolderName varchar(20), HolderTel varchar(20), HandOutDept varchar(20), HandOutDate varchar(20), CardTypeID int, CardState int, Deleted int," +
                " ValidDate varchar(20), SaveMoney numeric, UndoIntegral numeric, AllIntegral numeric, AllConsume numeric, IsAllowAdd int, Birthday varchar(20), Comment varchar(50));" +
                " insert into VipCards values (7,'VIP007','O''Brien','13800000000','S1','2024-03-01',1,1,0,'2030-01-01',100,10,10,50,1,'1990-04-02',''),(8,'VIP008','Lily','13900000000','S1','2024-03-02',1,1,0,'2030-01-01',0,0,0,0,1,'1991-05-06','')");
            SQLDBManger.operClassesDict[Db] = new DbHelperSQL { connectionString = server.ConnectionString("Vip") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void GetVipCard_finds_the_card_of_a_holder_whose_name_has_an_apostrophe()
        {
            // The search value carries a raw apostrophe, while the branch filter arrives already
            // quoted as a SQL list item.
            JObject answer = JObject.Parse(new AndroidWebSevice().GetVipCard(JObject.FromObject(new { DbName = Db, EditionName = "FZNetII66", SearchValue = "O'Brien", STypeID = "'S1'", CountNub = "1" }).ToString()));

            Assert.Equal("1", (string)answer["Success"]);
            // Joining all returned cards must give exactly one card, with branch name East looked
            // up from its HandOutDept S1.
            Assert.Equal("VIP007:O'Brien:East", string.Join(",", answer["ResData"].Select(r => r["CardNo"] + ":" + r["HolderName"] + ":" + r["STypeName"])));
        }
    }
}
