using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ClassLibraryMD;
using LanvaTro;
using Maticsoft.DBUtility;
using Renrevex.DBUtility;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The install library (008) on the static Maticsoft.DBUtility helpers, against the SQL Server stand-in.
    /// Tests that set the helpers' static connection strings share this collection.
    /// </summary>
    [Collection("Maticsoft.DBUtility")]
    public class InstallTests : IDisposable
    {
        /// <summary>
        /// The static connection strings are process-wide, so tests in this collection run one at a
        /// time.
        /// </summary>
        readonly SqlStandIn sql = SqlStandIn.Start();
        readonly HttpListener registration;
        readonly Install install = new Install();

        public InstallTests()
        {
            // zt is the account set, master is the one IsOpen checks, and RalmevelSystemData holds
            // Belrator_Data for the virtual-server checks.
            DbHelperSQL.connectionString = sql.ConnectionString("zt");
            DbHelperSQL.connectionStringtext = sql.ConnectionString("master");
            DbHelperSQL.connectionStringtextSqlNew = sql.ConnectionString("RalmevelSystemData");
            // The registration service is this machine's refusing stand-in; getmac is its stand-in too.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            registration = RegistrationStandIn.Program.Start(port);
            LineWay.RegisterServer = "127.0.0.1:" + port;
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            string getmac = Path.Combine(dir, "stubs", "getmac");
            // Prepends only once, so building an instance per test does not keep growing PATH. The
            // separator is ':' as on Unix.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(getmac))
                Environment.SetEnvironmentVariable("PATH", getmac + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        public void Dispose()
        {
            registration.Close();
            sql.Dispose();
        }

        [Fact]
        public void IsOpen_IsFalseWhenTheServerDoesNotAnswer()
        {
            Assert.True(install.IsOpen());
            // Nothing listens on port 1. The two-second timeout keeps the failing connect short.
            DbHelperSQL.connectionStringtext = "server=127.0.0.1,1;uid=sa;pwd=sa;database=master;Connect Timeout=2";
            Assert.False(install.IsOpen());
        }

        [Theory]
        [InlineData("FZNetII66", "GraspFZ")]
        [InlineData("CMBV88", "GraspCGMB")]
        [InlineData("Other", "Normal")]
        public void UpdateDataEdition_SetsUserEditionTypeForEdition(string edition, string type)
        {
            // Starts with an empty UserEditionType so the assert sees only what UpdateDataEdition
            // wrote.
            sql.Exec("zt", "create table Belrator_Sysdata(SysID integer, TypeName varchar(100), TypeValues varchar(100)); insert into Belrator_Sysdata values(1,'UserEditionType','');"
                + "create table Belrator_User(LoginID varchar(100));");

            Assert.True(install.UpdateDataEdition(edition));
            Assert.Equal(type, DbHelperSQL.sqltoname("select TypeValues from Belrator_Sysdata where TypeName='UserEditionType'", 0));
        }

        [Fact]
        public void GetSqlProcedure_SerEdition_GivesInstalledVersionThenEdition()
        {
            // The edition row is inserted first, yet the result must list the version row first.
            sql.Exec("zt", "create table Belrator_Sysdata(SysID integer, TypeName varchar(100), TypeValues varchar(100));"
                + "insert into Belrator_Sysdata values(2,'SqlProcedureEdition','FZ'); insert into Belrator_Sysdata values(1,'SqlProcedureVer','V7.6.0[2021.11.11]');");

            System.Data.DataTable dt = install.GetSqlProcedure_SerEdition();

            Assert.Equal("V7.6.0[2021.11.11]", dt.Rows[0]["TypeValues"]);
            Assert.Equal("FZ", dt.Rows[1]["TypeValues"]);
        }

        [Fact]
        public void MD5Encrypt_IsHexThatMD5DecryptReverses()
        {
            string cipher = install.MD5Encrypt("WLTGY02FC00000001,v1", "addresss");

            // Uppercase hex in byte pairs. DESEncryptHelper.Decrypt reverses it too, so both
            // helpers share one cipher for a given key.
            Assert.Matches("^([0-9A-F]{2})+$", cipher);
            Assert.Equal("WLTGY02FC00000001,v1", install.MD5Decrypt(cipher, "addresss"));
            Assert.Equal("WLTGY02FC00000001,v1", DESEncryptHelper.Decrypt(cipher, "addresss"));
        }

        [Fact]
        public void DESEncryptHelper_Decrypt_GivesEmptyForTextThatIsNotItsCipher()
        {
            Assert.Equal("127.0.0.1", DESEncryptHelper.Decrypt(DESEncryptHelper.Encrypt("127.0.0.1", "CHANGEME"), "CHANGEME"));
            // Text that is not its cipher gives an empty string instead of an exception.
            Assert.Equal("", DESEncryptHelper.Decrypt("127.0.0.1", "CHANGEME"));
        }

        [Fact]
        public void Registration_WhenServiceRefuses_GivesNoServerAndNoCode()
        {
            Assert.Equal("false", install.isping());
            Assert.Equal("", install.GetZhuCeinfo(""));
            Assert.Equal("", RSAHelper.DecryptString(install.GetZhuCeinfo("")));
        }

        [Fact]
        public void IFvIRTUAL_And_GetDatacount_AnswerWhetherTheVirtualServerHasARow()
        {
            sql.Exec("RalmevelSystemData", "create table Belrator_Data(Virtual nvarchar(100)); insert into Belrator_Data values('v1');");

            Assert.True(install.IFvIRTUAL("v1"));
            Assert.False(install.IFvIRTUAL("v2"));
            Assert.True(new Belrator_Data().GetDatacount("v1"));
            Assert.False(new Belrator_Data().GetDatacount("v2"));
        }

        /// <summary>
        /// Only the columns Initial_Belrator_UserLimit writes. The two seeded bill names give Sale
        /// and SameSendCheck their module rows.
        /// </summary>
        const string LimitTables =
            "create table Belrator_BillName(SysID integer primary key, BillType varchar(100), BillName varchar(100));"
            + "insert into Belrator_BillName(BillType,BillName) values('Sale','销售出库'); insert into Belrator_BillName(BillType,BillName) values('SameSendCheck','同价配货验收');"
            + "create table Belrator_UserLimitTeam(IsServer int, TeamID varchar(100) primary key, ParID varchar(100), TeamCode varchar(200), TeamName varchar(200), Sonnum int, Soncount int, SortNum int, Comment varchar(1000));"
            + "create table Belrator_UserLimitModel(TeamID varchar(100), LimitID varchar(100) primary key, LimitName varchar(100), SortNum int, BillTag int, HasMain int, HasBillEdit int, HasBillAccount int, HasBillRedAccount int, HasBillQuery int, HasBillCall int, HasBillShare int, HasBillAudit int, HasBillCheck int, HasBillPickCheck int, HeadquartersTag int, SelfShopTag int, ShoppeTag int, JoinShopTag int, Explain varchar(1000), Comment varchar(1000));"
            + "create table Belrator_UserLimitMain(LoginID varchar(100), LimitID varchar(100), LimitName varchar(100), BillTag int, Main int, BillEdit int, BillAccount int, BillRedAccount int, BillQuery int, BillCall int, BillShare int, BillAudit int, BillCheck int, BillPickCheck int, XiWaMaxTime varchar(50), Comment varchar(1000), primary key(LoginID,LimitID));";

        [Fact]
        public void Initial_Belrator_UserLimit_SeedsTeamsModulesAndSuperUserOnce()
        {
            sql.Exec("zt", LimitTables);

            // The second call must succeed and add nothing: the counts below are those of a single
            // seeding.
            Assert.True(install.Initial_Belrator_UserLimit("FZNetII66"));
            Assert.True(install.Initial_Belrator_UserLimit("FZNetII66"));

            Assert.Equal("8", DbHelperSQL.sqltoname("select count(*) from Belrator_UserLimitTeam", 0));
            Assert.Equal("4", DbHelperSQL.sqltoname("select Sonnum from Belrator_UserLimitTeam where TeamID='0000100001'", 0));
            Assert.Equal("1|1|0|0|1", DbHelperSQL.sqltoname("select BillTag||'|'||HasBillAudit||'|'||HasBillCheck||'|'||SelfShopTag||'|'||JoinShopTag from Belrator_UserLimitModel where LimitID='Sale'", 0));
            Assert.Equal("1", DbHelperSQL.sqltoname("select HasBillCheck from Belrator_UserLimitModel where LimitID='SameSendCheck'", 0));
            Assert.Equal("3", DbHelperSQL.sqltoname("select count(*) from Belrator_UserLimitMain where LoginID='00000' and Main=1", 0));
        }

        [Fact]
        public void Initial_Belrator_UserLimit_WithoutTheLimitTables_IsFalse()
        {
            // Without the tables the call reports false instead of throwing.
            Assert.False(install.Initial_Belrator_UserLimit("FZNetII66"));
        }
    }
}
