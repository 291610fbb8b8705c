using DBUtility;
using DBUtility.DBManager;
using EVTAVIA;
using Xunit;

namespace Backend.Tests
{
    // The account set that scripts/start-site.sh seeds (scripts/seed/DemoZT.sql), as the started site reads it.
    public class SeedTests : System.IDisposable
    {
        readonly SqlStandIn server = SqlStandIn.Start();

        public SeedTests()
        {
            server.Exec("DemoZT", SqlStandIn.DemoSeed());
            // Requests name the account set by DbName, and the service finds its connection
            // through this entry. It must point at the catalog the seed was run into.
            SQLDBManger.operClassesDict["DemoZT"] = new DbHelperSQL { connectionString = server.ConnectionString("DemoZT") };
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void GetUserLimits_answers_the_seeded_operators_rights()
        {
            Assert.Equal("{\"WLTGY_Server_Main_UserConfig\":\"1\",\"WLTGY_Server_Main_PhotoQuery\":\"1\"}",
                new AndroidWebSevice().GetUserLimits("{\"DbName\":\"DemoZT\",\"EditionName\":\"FZNetII66\",\"LoginID\":\"demo\"}"));
        }
    }
}
