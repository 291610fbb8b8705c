/*
 * Exercises the site's MVC controllers and the service's phone registration check against two
 * catalogs on a SqlStandIn server. One is the system catalog listing account sets, the other is
 * WebZT, the database of the open set. The constructor seeds both, registers them in SQLDBManger's
 * cache and sets the AppDomain application paths; Dispose undoes each step. Controllers run inside
 * FakeContext, built by Request with a forms identity matching the ticket the login actions write.
 * Uploads and logout use a real HttpContext instead, set as HttpContext.Current.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using DBUtility;
using DBUtility.DBManager;
using EVTAVIA;
using EVTAVIA.Controllers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests
{
    // The site's catalogs are found through SQLDBManger's process-wide cache, so the classes that point
    // "RalmevelSystemData" at a stand-in run one at a time.
    [CollectionDefinition("RalmevelSystemData", DisableParallelization = true)]
    public class RalmevelSystemDataCollection { }

    [Collection("RalmevelSystemData")]
    public class WebTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own server, disposed in Dispose.
        /// </summary>
        readonly SqlStandIn server = SqlStandIn.Start();
        /// <summary>
        /// A unique temporary folder for each test; the trailing slash lets the MapPath overrides
        /// join paths by plain concatenation.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N")) + "/";

        public WebTests()
        {
            // The site as ASP.NET hosts it: application "/" in the folder root.
            Directory.CreateDirectory(root);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", root);
            // Both catalogs are registered by name in the process-wide cache, which is why the
            // class runs alone in its collection.
            foreach (string catalog in new[] { "RalmevelSystemData", "WebZT" })
                SQLDBManger.operClassesDict[catalog] = new DbHelperSQL { connectionString = server.ConnectionString(catalog) };
            // Two account sets: Shop, open with State 0, whose data is in WebZT, and Closed with
            // State 3. Nub is numbered automatically.
            server.Exec("RalmevelSystemData",
                "CREATE TABLE Belrator_ZT (Nub INTEGER PRIMARY KEY AUTOINCREMENT, ZTCode varchar(100), ZTname varchar(100), EditionType varchar(100), EditionName varchar(100), SqlDatatBase varchar(100), Virtual varchar(1000), State varchar(100));" +
                "INSERT INTO Belrator_ZT (ZTCode, ZTname, EditionType, EditionName, SqlDatatBase, Virtual, State) VALUES ('001', 'Shop', '2', 'FZSIIV30', 'WebZT', '', '0'), ('002', 'Closed', '2', 'FZSIIV30', 'OldZT', '', '3')");
            // WebZT holds user u1 (Ann) and two menu limits, of which u1 has only the user
            // configuration with Main 1. It also holds the version values 7.6 and 2021, four
            // number-precision rows, two price priorities and an empty usage table.
            server.Exec("WebZT",
                "CREATE TABLE Belrator_User (Num INTEGER PRIMARY KEY AUTOINCREMENT, SysType int, LoginID varchar(100), LoginName nvarchar(60), PassWord nvarchar(120), IsStop int DEFAULT 0, Deleted int DEFAULT 0);" +
                "INSERT INTO Belrator_User (SysType, LoginID, LoginName, PassWord) VALUES (1, 'u1', 'Ann', 'pw');" +
                "CREATE TABLE Belrator_UserLimitModel (TeamID varchar(100), LimitID varchar(100), LimitName varchar(100), SortNum int);" +
                "INSERT INTO Belrator_UserLimitModel VALUES ('000010000100001', 'WLTGY_Server_Main_UserConfig', 'Users', 1), ('000010000100003', 'WLTGY_Server_Main_WeChatServiceUser', 'WeChat', 2);" +
                "CREATE TABLE Belrator_UserLimitMain (LoginID varchar(100), LimitID varchar(100), Main int);" +
                "INSERT INTO Belrator_UserLimitMain VALUES ('u1', 'WLTGY_Server_Main_UserConfig', 1), ('u1', 'WLTGY_Server_Main_WeChatServiceUser', 0);" +
                "CREATE TABLE Belrator_SysData (TypeName varchar(100), TypeValues varchar(100), XiWaMaxTime varchar(50));" +
                "INSERT INTO Belrator_SysData (TypeName, TypeValues) VALUES ('SerVer', '7.6'), ('SerEdition', '2021'), ('UserPower', 'ON'), ('RetailNotPay', 'OFF');" +
                "CREATE TABLE numberconfig (typename varchar(50), digits int);" +
                "INSERT INTO numberconfig VALUES ('qty', 1), ('price', 2), ('discount', 3), ('total', 4);" +
                "CREATE TABLE Belrator_PricePriority (NUM INTEGER PRIMARY KEY AUTOINCREMENT, PRICEKEY varchar(50), PRICENAME nvarchar(50), SORT int);" +
                "INSERT INTO Belrator_PricePriority (PRICEKEY, PRICENAME, SORT) VALUES ('Retail', 'R', 1), ('Trade', 'T', 2);" +
                "CREATE TABLE Belrator_UserPortrayal (SysID INTEGER PRIMARY KEY AUTOINCREMENT, ModuleID varchar(100), UseDate varchar(50), UseCount int, Comment varchar(1000))");
        }

        public void Dispose()
        {
            // HttpContext.Current is static; clearing it keeps the context set by the upload and
            // logout tests from reaching later tests.
            HttpContext.Current = null;
            // Removing the cache entries keeps other classes from reaching this disposed server.
            SQLDBManger.operClassesDict.Remove("RalmevelSystemData");
            SQLDBManger.operClassesDict.Remove("WebZT");
            server.Dispose();
            // Deletes the folder together with any uploaded images written under it.
            Directory.Delete(root, true);
        }

        // A controller in a request: form fields, body and the forms ticket that Login/FormsAuthen writes.
        T Request<T>(T controller, NameValueCollection form = null, string body = "", bool signedIn = true) where T : Controller
        {
            // Anonymous by default: an empty name and no roles.
            IPrincipal user = new GenericPrincipal(new GenericIdentity(""), null);
            if (signedIn)
                user = new GenericPrincipal(new FormsIdentity(new FormsAuthenticationTicket(1, "Ann,FZSIIV30,WebZT,001,,1", DateTime.Now, DateTime.Now.AddHours(1), false, "u1")), null);
            // A null form becomes an empty one, so actions that read form fields get null values
            // rather than an exception.
            var context = new FakeContext(new FakeRequest(form ?? new NameValueCollection(), body), root, user);
            // The controller reads Request, Response and User through this context; the empty
            // RouteData carries no values.
            controller.ControllerContext = new ControllerContext(new RequestContext(context, new RouteData()), controller);
            return controller;
        }

        /// <summary>
        /// Builds a form from alternating names and values, so Form("a", "1", "b", "2") sets a=1
        /// and b=2; an odd count throws on the missing last value.
        /// </summary>
        static NameValueCollection Form(params string[] pairs)
        {
            var form = new NameValueCollection();
            for (int i = 0; i < pairs.Length; i += 2) form[pairs[i]] = pairs[i + 1];
            return form;
        }

        [Fact]
        public void Login_Default_lists_the_open_account_sets()
        {
            ViewResult view = Request(new LoginController()).Default();

            DataTable dt = view.ViewBag.dt;
            // Assert.Single fails unless exactly one set is listed, so the State 3 set must be
            // left out.
            Assert.Equal("Shop", Assert.Single(dt.Rows.Cast<DataRow>())["ZTname"]);
        }

        [Fact]
        public void Login_GetLogin_signs_in_with_the_account_sets_user_table()
        {
            LoginController login = Request(new LoginController());
            // Signs in to account set 001 as Ann, once with the right password and once with a
            // wrong one, on separate controllers so their cookies don't mix.
            JObject ok = JObject.Parse(((ContentResult)login.GetLogin("", "001", "Ann", "pw")).Content);
            JObject wrong = JObject.Parse(((ContentResult)Request(new LoginController()).GetLogin("", "001", "Ann", "bad")).Content);

            Assert.Equal(0, (int)ok["Code"]);
            // The forms cookie written by GetLogin decrypts to the same ticket Request uses for
            // signed-in tests.
            FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(login.Response.Cookies[FormsAuthentication.FormsCookieName].Value);
            Assert.Equal("Ann,FZSIIV30,WebZT,001,,1", ticket.Name);
            Assert.Equal("u1", ticket.UserData);
            // A wrong password answers Code 1; success answers Code 0.
            Assert.Equal(1, (int)wrong["Code"]);
        }

        [Fact]
        public void Login_GetVersion_reads_the_account_sets_version()
        {
            // The text joins WebZT's SerVer and SerEdition values with a tilde.
            Assert.Equal("当前版本号：7.6~2021", Request(new LoginController()).GetVersion("WebZT"));
        }

        [Fact]
        public void Login_Cancellation_expires_the_cookie_and_returns_to_the_login_page()
        {
            // This test also sets a static HttpContext.Current, with an empty request and a
            // response writing to a discarded StringWriter.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            LoginController login = Request(new LoginController());

            var result = (RedirectToRouteResult)login.Cancellation();

            Assert.Equal("Default", result.RouteValues["action"]);
            // An expiry in the past makes the browser drop the forms cookie.
            Assert.True(login.Response.Cookies[FormsAuthentication.FormsCookieName].Expires < DateTime.Now);
        }

        [Fact]
        public void IPAD_Login_signs_in_and_goes_to_the_iPad_settings_page_of_GUOYI()
        {
            // Posted as form fields by an anonymous user; ViewUrl names the action to land on.
            IPADController ipad = Request(new IPADController(), Form("LoginName", "Ann", "ZtCode", "001", "PassWord", "pw", "ViewUrl", "IpadUserSet"), signedIn: false);

            var result = (RedirectToRouteResult)ipad.Login();

            // The redirect goes to the GUOYI controller, with the action taken from ViewUrl.
            Assert.Equal(new object[] { "GUOYI", "IpadUserSet" }, new[] { result.RouteValues["controller"], result.RouteValues["action"] });
            FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(ipad.Response.Cookies[FormsAuthentication.FormsCookieName].Value);
            // The cookie carries the same ticket name and user data as the one GetLogin writes.
            Assert.Equal(new[] { "Ann,FZSIIV30,WebZT,001,,1", "u1" }, new[] { ticket.Name, ticket.UserData });
        }

        [Fact]
        public void Home_Default_shows_the_users_menu_from_the_ticket()
        {
            ViewResult view = Request(new HomeController()).Default();

            // UserSet lists the user configuration limit, which u1 holds with Main 1.
            Assert.Equal("Users", ((DataTable)view.ViewBag.UserSet).Rows[0]["LimitName"]);
            // u1 holds the WeChat limit with Main 0, and the WeChat menu comes back empty.
            Assert.Empty(((DataTable)view.ViewBag.WeChatSet).Rows);
            // The shown name is the ZTname of account set 001, the set named in the ticket.
            Assert.Equal("Shop", view.ViewBag.ShowEditionName);
            Assert.Equal("Ann", view.ViewBag.LoginName);
            Assert.Equal("当前版本号：7.6~2021", view.ViewBag.GyVersion);
        }

        [Fact]
        public void Home_HomePage_is_a_page()
        {
            Assert.IsType<ViewResult>(Request(new HomeController()).HomePage());
        }

        [Fact]
        public void Home_GetVersion_reads_the_signed_in_account_set()
        {
            // The catalog comes from the signed-in ticket rather than an argument, and gives the
            // same text as Login's GetVersion.
            Assert.Equal("当前版本号：7.6~2021", Request(new HomeController()).GetVersion());
        }

        [Fact]
        public void Home_Permissions_answers_from_the_users_main_rights()
        {
            // Main 1 answers yes; Main 0 answers no.
            Assert.Equal("yes", Request(new HomeController()).Permissions("WLTGY_Server_Main_UserConfig"));
            Assert.Equal("no", Request(new HomeController()).Permissions("WLTGY_Server_Main_WeChatServiceUser"));
        }

        [Fact]
        public void GUOYI_IpadUserSet_shows_the_settings()
        {
            ViewResult view = Request(new GUOYIController()).IpadUserSet();

            Assert.Equal("ON", view.ViewBag.UserPower);
            // TotalPoint is the digits of the total row in numberconfig, 4. It is compared as
            // Int64 because the test doesn't fix its numeric type.
            Assert.Equal(4L, Convert.ToInt64(view.ViewBag.TotalPoint));
            // Prices come ordered by SORT, with Retail at 1 and Trade at 2, so row index 1 is
            // Trade.
            Assert.Equal("Trade", ((DataTable)view.ViewBag.price).Rows[1]["PRICEKEY"]);
        }

        [Fact]
        public void GUOYI_SaveRowAlertUserConfiguration_stores_the_value()
        {
            // The form fields name the setting and its new value.
            var result = (ContentResult)Request(new GUOYIController(), Form("typevalues", "OFF", "typename", "UserPower")).SaveRowAlertUserConfiguration();

            Assert.Equal("OK", result.Content);
            Assert.Equal("OFF", SQLDBManger.getDbHelper("WebZT").GetFirstCell("SELECT TypeValues FROM Belrator_SysData WHERE TypeName='UserPower'"));
        }

        [Fact]
        public void GUOYI_PriceOrder_sorts_the_prices_in_the_posted_order()
        {
            // The posted body lists price keys in the wanted order; FakeRequest serves it through
            // InputStream.
            var result = (ContentResult)Request(new GUOYIController(), body: "{\"data\":[\"Trade\",\"Retail\"]}").PriceOrder();

            Assert.Equal("OK", result.Content);
            // Trade now has the lowest SORT, so it comes first.
            Assert.Equal("Trade", SQLDBManger.getDbHelper("WebZT").GetFirstCell("SELECT PRICEKEY FROM Belrator_PricePriority ORDER BY SORT"));
        }

        [Fact]
        public void Uploader_ImagesUploader_stores_a_products_first_image()
        {
            // Image table created only for this test, in WebZT.
            server.Exec("WebZT", "CREATE TABLE Belrator_PtypeImage (Nub INTEGER PRIMARY KEY AUTOINCREMENT, PtypeID_ varchar(3000), NubCount varchar(100), Image blob, xiwamaxtime nvarchar(1000), ImageUrl varchar(300))");
            byte[] png;
            // A 2 by 2 bitmap saved as PNG gives real image bytes to upload.
            using (var image = new Bitmap(2, 2))
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }
            // A real HttpContext over UploadRequest, so ASP.NET parses the multipart body into the
            // request's files; the query names the operation and product P1.
            HttpContext.Current = new HttpContext(new UploadRequest(root, "operation=commodities&ptypeid=P1", png));
            // The same signed-in ticket Request uses, set here because this context bypasses
            // FakeContext.
            HttpContext.Current.User = new GenericPrincipal(new FormsIdentity(new FormsAuthenticationTicket(1, "Ann,FZSIIV30,WebZT,001,,1", DateTime.Now, DateTime.Now.AddHours(1), false, "u1")), null);
            var uploader = new UploaderController();
            // The controller's context wraps that same HttpContext, so its Request and User match
            // HttpContext.Current.
            uploader.ControllerContext = new ControllerContext(new HttpContextWrapper(HttpContext.Current), new RouteData(), uploader);

            var result = (ContentResult)uploader.ImagesUploader();

            // The action answers with an empty JSON object.
            Assert.Equal("{}", result.Content);
            DataTable images = SQLDBManger.getDbHelper("WebZT").QueryTable("SELECT NubCount, ImageUrl FROM Belrator_PtypeImage WHERE PtypeID_='P1'");
            // The first image stored for P1 is numbered 1.
            Assert.Equal("1", Assert.Single(images.Rows.Cast<DataRow>())["NubCount"]);
            // The stored URL is relative and lies under the catalog named in the ticket.
            Assert.StartsWith("UserData/WebZT/Ptype/", (string)images.Rows[0]["ImageUrl"]);
            // The file is written under the site folder at that relative URL.
            Assert.True(File.Exists(Path.Combine(root, (string)images.Rows[0]["ImageUrl"])));
        }

        [Theory]
        [InlineData("removed", "DeviceLeave")]
        [InlineData("expired", "ServerExpire")]
        [InlineData("seat", "Success")]
        [InlineData("full", "MoreThanUserNum")]
        [InlineData("garbled", "ServerFail")]
        [InlineData("wrong CodeWord", "ServerFail")]
        public void PhoneChecked_answers_the_registration_result(string state, string answer)
        {
            // One registration record allowing one user. Its end date has already passed in the
            // expired case and lies far ahead in the others.
            server.Exec("RalmevelSystemData",
                "CREATE TABLE Belrator_Data (FirstStartTime varchar(50), RegisterTime varchar(50), RegisterEndTime varchar(50), RegisterUsercount varchar(50), RegisterHardWareInfo varchar(200), PCHardWareInfo varchar(200), Type varchar(50), IsStop varchar(50), Virtual varchar(100));" +
                "INSERT INTO Belrator_Data (FirstStartTime, RegisterEndTime, RegisterUsercount, IsStop, Virtual) VALUES ('2020-01-01', '" + (state == "expired" ? "2020-12-31" : "2099-12-31") + "', '1', '0', '')");
            // In the removed case PHONE1 is already registered but marked deleted. In the full
            // case another phone, PHONE0, holds the only seat. The other cases start with no
            // phones registered.
            server.Exec("WebZT",
                "CREATE TABLE Belrator_RegisterUser (Num INTEGER PRIMARY KEY AUTOINCREMENT, Guid varchar(50), Loginid varchar(50), UserName varchar(50), Imie varchar(100), PhoneType varchar(50), PhoneTel varchar(50), UsePeople varchar(50), logindate varchar(50), Virtual varchar(100), Deleted varchar(10) DEFAULT '0', IsStop varchar(10) DEFAULT '0', UpID varchar(50));" +
                (state == "removed" ? "INSERT INTO Belrator_RegisterUser (Guid, Imie, Deleted, Virtual) VALUES ('g1', 'PHONE1', '1', '');" : "") +
                (state == "full" ? "INSERT INTO Belrator_RegisterUser (Guid, Imie, Deleted, Virtual) VALUES ('g0', 'PHONE0', '0', '');" : ""));
            // The garbled case sends a lone brace, which isn't valid JSON, and the wrong CodeWord
            // case sends a different code word. Every other case asks for device PHONE1 of u1 on
            // WebZT.
            string request = state == "garbled" ? "{" : "{\"CodeWord\":\"" + (state == "wrong CodeWord" ? "WrongWord" : "RalmevelWord") + "\",\"DbName\":\"WebZT\",\"DeviceID\":\"PHONE1\",\"LoginID\":\"u1\",\"LoginName\":\"Ann\"}";

            JObject result = JObject.Parse(new AndroidWebSevice().PhoneChecked(request));

            // ResData carries the result word.
            Assert.Equal(answer, (string)result["ResData"]);
            // Only the Success case leaves an active registration for PHONE1; the removed case's
            // deleted row doesn't count.
            Assert.Equal(answer == "Success", SQLDBManger.getDbHelper("WebZT").Query("select * from Belrator_RegisterUser where Imie='PHONE1' and Deleted='0'").Tables[0].Rows.Count > 0);
        }

        // A multipart POST of one file, as ASP.NET's worker request hands it over.
        class UploadRequest : SimpleWorkerRequest
        {
            /// <summary>
            /// Folder the request's virtual paths map into.
            /// </summary>
            readonly string root;
            readonly byte[] body;
            /// <summary>
            /// Application "/" in root, page Uploader/ImagesUploader, with the given query;
            /// response output goes to a discarded writer.
            /// </summary>
            public UploadRequest(string root, string query, byte[] file) : base("/", root, "Uploader/ImagesUploader", query, new StringWriter())
            {
                this.root = root;
                // Part header for one form field named file, with filename a.png, after boundary
                // B.
                byte[] head = Encoding.ASCII.GetBytes("--B\r\nContent-Disposition: form-data; name=\"file\"; filename=\"a.png\"\r\nContent-Type: image/png\r\n\r\n");
                // The body is the part header, then the file bytes, then the closing boundary.
                body = head.Concat(file).Concat(Encoding.ASCII.GetBytes("\r\n--B--\r\n")).ToArray();
            }
            /// <summary>
            /// POST, so ASP.NET reads the body as form data.
            /// </summary>
            public override string GetHttpVerbName() { return "POST"; }
            public override string GetKnownRequestHeader(int index)
            {
                // The content type names boundary B to match the body, and Content-Length is the
                // body's byte count; other headers fall back to the base.
                return index == HeaderContentType ? "multipart/form-data; boundary=B" : index == HeaderContentLength ? body.Length.ToString() : base.GetKnownRequestHeader(index);
            }
            /// <summary>
            /// The whole body is handed over at once.
            /// </summary>
            public override byte[] GetPreloadedEntityBody() { return body; }
            /// <summary>
            /// With the body marked fully preloaded, ASP.NET makes no further reads.
            /// </summary>
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
            /// <summary>
            /// Maps a virtual path into the folder by stripping leading slashes and appending the
            /// rest to root.
            /// </summary>
            public override string MapPath(string path) { return root + path.TrimStart('/'); }
        }

        class FakeContext : HttpContextBase
        {
            readonly HttpRequestBase request;
            /// <summary>
            /// One response for each context, so cookies an action writes are read back from the
            /// same collection.
            /// </summary>
            readonly HttpResponseBase response = new FakeResponse();
            readonly HttpServerUtilityBase server;
            public FakeContext(HttpRequestBase request, string root, IPrincipal user) { this.request = request; server = new FakeServer(root); User = user; }
            public override HttpRequestBase Request { get { return request; } }
            public override HttpResponseBase Response { get { return response; } }
            public override HttpServerUtilityBase Server { get { return server; } }
            /// <summary>
            /// Each read returns a new FakeSession, whose only override, Abandon, does nothing.
            /// </summary>
            public override HttpSessionStateBase Session { get { return new FakeSession(); } }
            public override IPrincipal User { get; set; }
            /// <summary>
            /// A working Items dictionary, since the HttpContextBase member it overrides throws
            /// NotImplementedException.
            /// </summary>
            public override System.Collections.IDictionary Items { get; } = new System.Collections.Hashtable();
        }

        class FakeRequest : HttpRequestBase
        {
            readonly NameValueCollection form;
            readonly string body;
            public FakeRequest(NameValueCollection form, string body) { this.form = form; this.body = body; }
            /// <summary>
            /// The indexer looks only in the form, not in the query string or cookies.
            /// </summary>
            public override string this[string key] { get { return form[key]; } }
            public override NameValueCollection Form { get { return form; } }
            /// <summary>
            /// The query string is always empty.
            /// </summary>
            public override NameValueCollection QueryString { get { return new NameValueCollection(); } }
            /// <summary>
            /// A new stream on each read, so every read of the body starts at its beginning.
            /// </summary>
            public override Stream InputStream { get { return new MemoryStream(Encoding.UTF8.GetBytes(body)); } }
        }

        class FakeResponse : HttpResponseBase
        {
            /// <summary>
            /// Kept for the response's lifetime so tests can read the cookies an action set.
            /// </summary>
            readonly HttpCookieCollection cookies = new HttpCookieCollection();
            public override HttpCookieCollection Cookies { get { return cookies; } }
        }

        class FakeServer : HttpServerUtilityBase
        {
            readonly string root;
            public FakeServer(string root) { this.root = root; }
            /// <summary>
            /// Strips leading ~ and / before joining, so "~/UserData/x" maps to root plus
            /// "UserData/x".
            /// </summary>
            public override string MapPath(string path) { return root + path.TrimStart('~', '/'); }
        }

        class FakeSession : HttpSessionStateBase
        {
            /// <summary>
            /// A no-op so logout can call it; other session members are not overridden.
            /// </summary>
            public override void Abandon() { }
        }
    }
}
