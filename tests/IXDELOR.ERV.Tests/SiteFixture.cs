using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Abp.Dependency;
using Abp.Domain.Uow;
using Abp.Runtime.Session;
using IXDELOR.ERV.Web.Startup;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace IXDELOR.ERV.Tests
{
    /// <summary>
    /// The real site on a temporary SQLite file and a temporary terminal folder, shared by every
    /// test: ABP keeps one IoC container per process.
    /// </summary>
    public class SiteFixture : WebApplicationFactory<Startup>
    {
        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "erv-tests-" + Guid.NewGuid().ToString("N"));

        public SiteFixture()
        {
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("ZKEM_STANDIN_DIR", Path.Combine(DataFolder, "terminals"));
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // Added after appsettings.json, so it wins over the site's own file.
            builder.ConfigureAppConfiguration(configuration => configuration.AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:Default"] = $"Data Source={Path.Combine(DataFolder, "erv.db")}"
            }));
        }

        /// <summary>
        /// A browser-like client: keeps cookies, does not follow redirects.
        /// </summary>
        public SiteClient NewClient()
        {
            return new SiteClient(CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false }));
        }

        public async Task<SiteClient> SignedInClient(string userName = "admin", string password = "123qwe")
        {
            var client = NewClient();
            var response = await client.Login(userName, password);
            Assert.Equal(System.Net.HttpStatusCode.Redirect, response.StatusCode);
            return client;
        }

        public T Resolve<T>()
        {
            // The host is built on first use.
            _ = Services;
            return IocManager.Instance.Resolve<T>();
        }

        /// <summary>
        /// Runs service code as the seeded admin of tenant 1, inside a unit of work.
        /// </summary>
        public void AsAdmin(Action action)
        {
            var session = Resolve<IAbpSession>();
            using (session.Use(1, 1))
            using (var uow = Resolve<IUnitOfWorkManager>().Begin())
            {
                action();
                uow.Complete();
            }
        }

        public T AsAdmin<T>(Func<T> func)
        {
            var result = default(T);
            AsAdmin(() => { result = func(); });
            return result;
        }

        public async Task AsAdminAsync(Func<Task> action)
        {
            var session = Resolve<IAbpSession>();
            using (session.Use(1, 1))
            using (var uow = Resolve<IUnitOfWorkManager>().Begin())
            {
                await action();
                await uow.CompleteAsync();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }

    /// <summary>
    /// Gets pages and posts forms with the antiforgery token the page carries, as a browser does.
    /// </summary>
    public class SiteClient
    {
        private static readonly Regex TokenRegex = new Regex("name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"|id=\"xsrf-token\" value=\"([^\"]+)\"");

        public HttpClient Http { get; }

        public SiteClient(HttpClient http)
        {
            Http = http;
        }

        public Task<HttpResponseMessage> Login(string userName, string password)
        {
            return PostForm("/Account/Login", "/Account/Login", new Dictionary<string, string>
            {
                ["UsernameOrEmailAddress"] = userName,
                ["Password"] = password
            });
        }

        public async Task<string> GetPage(string url)
        {
            var response = await Http.GetAsync(url);
            var html = await response.Content.ReadAsStringAsync();
            Assert.True(response.IsSuccessStatusCode, $"GET {url}: {(int)response.StatusCode} {html}");
            return html;
        }

        /// <summary>
        /// Opens the form page, then posts the fields with its antiforgery token.
        /// </summary>
        public async Task<HttpResponseMessage> PostForm(string formPage, string action, IDictionary<string, string> fields)
        {
            var token = Token(await GetPage(formPage));
            var content = new List<KeyValuePair<string, string>>(fields) { new("__RequestVerificationToken", token) };

            return await Http.PostAsync(action, new FormUrlEncodedContent(content));
        }

        /// <summary>
        /// Posts JSON the way the pages' script does.
        /// </summary>
        public async Task<HttpResponseMessage> PostJson(string page, string url, string json)
        {
            var token = Token(await GetPage(page));
            var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json")
            };
            request.Headers.Add("X-XSRF-TOKEN", token);
            request.Headers.Add("X-Requested-With", "XMLHttpRequest");

            return await Http.SendAsync(request);
        }

        private static string Token(string html)
        {
            var match = TokenRegex.Match(html);
            Assert.True(match.Success, "The page carries no antiforgery token.");
            return match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
        }
    }
}
