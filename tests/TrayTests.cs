/*
 * Drives the tray program's settings file, site config writers, account-set list, edition switch,
 * restore and registration through their static entry points. Each test starts from a fresh copy
 * of the settings template and cleared PubClass edition fields, and Dispose deletes the settings
 * file and Web.config. Tests that need a database start their own SqlStandIn server and point the
 * static PubClass SQL fields or DbHelperSQL.connectionString at it. All of this is static state,
 * so the class sits in the shared Maticsoft.DBUtility collection, and xUnit runs that collection's
 * tests one at a time.
 */
using System;
using System.IO;
using System.Xml;
using CalmeVik;
using CalmeVik.PubClass;
using Maticsoft.DBUtility;
using Xunit;

namespace Backend.Tests
{
    // The tray program (009) and the install library (008) it runs. The program reads and writes its files
    // under AppDomain.BaseDirectory with Windows separators; the tests use the same paths.
    // (The "-1" path of IsOpen when the server can't be opened is InstallTests' IsOpen test.)
    [Collection("Maticsoft.DBUtility")]
    public class TrayTests : IDisposable
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string Settings = Dir + "\\SystemConfig\\DataCfgXml.DB";
        static readonly string WebConfig = Dir + "\\Web.config";

        public TrayTests()
        {
            // Overwriting from the template before every test means no test sees what another
            // wrote to the settings.
            File.Copy(Path.Combine(Dir, "SystemConfig", "DataCfgXml_Space.DB"), Settings, true);
            // PubClass fields are static, so values left by a previous test, such as the edition
            // SaveEdition sets, are cleared here.
            PubClass.EditionName = "";
            PubClass.Virtuallnamee = "";
        }

        public void Dispose()
        {
            // File.Delete doesn't throw when the file is absent, so tests that never write
            // Web.config still tear down without error.
            File.Delete(Settings);
            File.Delete(WebConfig);
        }

        static void UseServer(SqlStandIn server)
        {
            // Host and port joined by a comma, the form SQL Server connection strings use for a
            // port.
            PubClass.SqlServer = "127.0.0.1," + server.Port;
            PubClass.SqlUser = "sa";
            PubClass.SqlPwd = "sa";
        }

        [Fact]
        public void Settings_file_reads_and_rewrites_the_elements_the_template_holds()
        {
            // The template copied in the constructor holds this Ports value.
            Assert.Equal("6868", PubXml.GetXml("Ports", "SqlSource"));
            Assert.True(PubXml.UpdateXml("SqlDataBase", "DemoZT", "SqlSource"));
            // UpdateXml reports success even for a name the template lacks; the read below shows
            // nothing was stored under it.
            Assert.True(PubXml.UpdateXml("NoSuchSetting", "x", "SqlSource"));

            Assert.Equal("DemoZT", PubXml.GetXml("SqlDataBase", "SqlSource"));
            // A missing element reads as an empty string, not null.
            Assert.Equal("", PubXml.GetXml("NoSuchSetting", "SqlSource"));
        }

        [Fact]
        public void Stored_settings_are_DES_and_a_plain_value_is_taken_as_it_is()
        {
            // The password is stored encrypted with the SQL-connection DES key, the user name as
            // plain text.
            PubXml.UpdateXml("SqlPwd", DESEncryptHelper.Encrypt("p@ss", PubClass.DES_Key_SqlConn), "SqlSource");
            PubXml.UpdateXml("SqlUser", "sa", "SqlSource");

            // As Sevice.FrmLoad reads them: decrypted, or the stored text when that gives blank.
            foreach (string name in new[] { "SqlPwd", "SqlUser" })
            {
                string stored = PubXml.GetXml(name, "SqlSource");
                string plain = DESEncryptHelper.Decrypt(stored, PubClass.DES_Key_SqlConn);
                // For SqlUser, decrypting plain text gives blank, so the stored text is used; for
                // SqlPwd, decryption gives back the original.
                Assert.Equal(name == "SqlPwd" ? "p@ss" : "sa", string.IsNullOrWhiteSpace(plain) ? stored : plain);
            }
        }

        [Fact]
        public void SetWebConfig_rewrites_the_site_settings_by_position()
        {
            // Template with five entries in the order SetWebConfig writes them; the fifth is keyed
            // RALMEVELVersion.
            File.WriteAllText(WebConfig, "<configuration><appSettings><add key=\"ConnectionString\" value=\"\" /><add key=\"ConnectionTest\" value=\"\" />" +
                "<add key=\"MdVersion\" value=\"\" /><add key=\"SqliteFileData\" value=\"\" /><add key=\"RALMEVELVersion\" value=\"1\" /></appSettings></configuration>");

            // Arguments are the site connection, the edition and the master connection. Both
            // connection strings end with a space, and the asserts check that it survives
            // encryption.
            Assert.True(Sevice.SetWebConfig("server=127.0.0.1,1433;uid=sa;pwd=sa ", "FZNetII66", "server=127.0.0.1,1433;database=master;uid=sa;pwd=sa "));

            XmlDocument doc = new XmlDocument();
            doc.Load(WebConfig);
            // Reads an entry's value by key; a key with no entry makes .Value throw, so each
            // lookup also shows the key exists.
            Func<string, string> value = key => doc.SelectSingleNode("//appSettings/add[@key='" + key + "']/@value").Value;
            Assert.Equal("server=127.0.0.1,1433;uid=sa;pwd=sa ", DESEncryptHelper.Decrypt(value("ConnectionString"), PubClass.DES_Key_SqlConn));
            Assert.Equal("server=127.0.0.1,1433;database=master;uid=sa;pwd=sa ", DESEncryptHelper.Decrypt(value("ConnectionTest"), PubClass.DES_Key_SqlConn));
            Assert.Equal("FZNetII66", value("MdVersion"));
            // The SQLite data source points at the DB folder under the program's base directory.
            Assert.Equal("Data Source=" + Dir + "\\DB\\", value("SqliteFileData"));
            // The template had no GyVersion key, yet the value reads back under it, which is how
            // the test shows entries are written by position.
            Assert.Equal("V7.6.0~2021.11.11", value("GyVersion"));
        }

        [Fact]
        public void Setup_form_writes_the_sites_master_connection_encrypted()
        {
            // Only two entries, and the edition passed below is empty; the setup form's writer
            // still succeeds.
            File.WriteAllText(WebConfig, "<configuration><appSettings><add key=\"ConnectionString\" value=\"\" /><add key=\"ConnectionTest\" value=\"\" /></appSettings></configuration>");

            Assert.True(Frm_SetIntercalate.SetWebConfig("server=127.0.0.1,1433;uid=sa;pwd=sa ", "", "server=127.0.0.1,1433;database=master;uid=sa;pwd=sa "));

            XmlDocument doc = new XmlDocument();
            doc.Load(WebConfig);
            Assert.Equal("server=127.0.0.1,1433;database=master;uid=sa;pwd=sa ", DESEncryptHelper.Decrypt(doc.SelectSingleNode("//appSettings/add[@key='ConnectionTest']/@value").Value, PubClass.DES_Key_SqlConn));
        }

        [Fact]
        public void FrmMain_lists_the_open_account_sets()
        {
            // A server of its own, disposed at the end of the block.
            using (SqlStandIn server = SqlStandIn.Start())
            {
                UseServer(server);
                // Two account sets: Shop with State 0 and Old with State 3.
                server.Exec("RalmevelSystemData", "create table Belrator_ZT (Nub int, ZTCode varchar(100), ZTname varchar(100), EditionType varchar(100), EditionName varchar(100), ShowEditionName varchar(100), SqlDatatBase varchar(100), Virtual varchar(1000), State varchar(100));" +
                    "insert into Belrator_ZT values (1,'001','Shop','2','FZNetII66','FZNetII66','ShopDB','','0'),(2,'002','Old','2','FZNetII66','FZNetII66','OldDB','','3')");

                // Only Shop is listed; the State 3 set is left out.
                Assert.Equal(new object[] { "Shop" }, new[] { FrmMain.GetZtList().Rows[0]["ZTname"] });
                Assert.Equal(1, FrmMain.GetZtList().Rows.Count);
            }
        }

        [Fact]
        public void Frm_ChageVersion_stores_the_edition_in_the_settings()
        {
            // SaveEdition both writes the Edition element and sets the static
            // PubClass.EditionName, and the two asserts below check each.
            Assert.True(Frm_ChageVersion.SaveEdition("FZSIIV30"));

            Assert.Equal("FZSIIV30", PubXml.GetXml("Edition", "SqlSource"));
            Assert.Equal("FZSIIV30", PubClass.EditionName);
        }

        [Fact]
        public void Frm_SystemRestore_is_not_OK_when_the_restore_fails()
        {
            using (SqlStandIn server = SqlStandIn.Start())
            {
                // The stand-in has no stored procedures, so PR_BelratorRestore can't be dropped.
                DbHelperSQL.connectionString = server.ConnectionString("ShopDB");
                // Restore must answer false rather than throw when a step fails.
                Assert.False(Frm_SystemRestore.Restore());
            }
        }

        [Fact]
        public void Frm_Register_reports_the_refusal_and_the_state_stays_trial()
        {
            using (SqlStandIn server = SqlStandIn.Start())
            {
                UseServer(server);
                // One data row with an empty register end time.
                server.Exec("RalmevelSystemData", "create table Belrator_Data (Num int, PCHardWareInfo varchar(4000), FirstStartTime varchar(3000), RegisterEndTime varchar(700), Virtual varchar(100));" +
                    "insert into Belrator_Data values (1,'','2026-01-01','','')");
                // The registration server is a static field set before Register runs, here to port
                // 1 of the local host.
                Renrevex.DBUtility.LineWay.RegisterServer = "127.0.0.1:1";

                // Register returns its message text; this one is the refusal.
                Assert.Equal("注册失败，注册服务器未确认本机！", Frm_Register.Register());
                // GetState still reports the trial state after the refusal.
                Assert.Equal("试用期", Frm_Register.GetState());
            }
        }
    }
}
