/*
 * Exercises sign-in, the anonymous redirect and password change against the site SiteFixture
 * serves, each test on a fresh client. All tests share the admin account with password 123qwe, so
 * a test that changes it must put it back before it ends.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace IXDELOR.ERV.Tests
{
    /// <summary>
    /// Tests in the "Site" collection run one at a time under xUnit, so the temporary password
    /// change below does not overlap the other sign-ins.
    /// </summary>
    [Collection("Site")]
    public class AccountTests
    {
        private readonly SiteFixture _site;

        public AccountTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public async Task Admin_signs_in_and_reaches_the_employees()
        {
            var client = _site.NewClient();

            // A successful login answers with a redirect, and following its Location once gives a
            // second redirect, to /Employees.
            var response = await client.Login("admin", "123qwe");
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);

            var home = await client.Http.GetAsync(response.Headers.Location);
            Assert.Equal("/Employees", home.Headers.Location.OriginalString);

            var about = await client.GetPage("/About");
            Assert.Contains(">admin</a>", about);
            Assert.Contains("3.0.0.0", about);
        }

        [Fact]
        public async Task Wrong_password_stays_on_the_login_page_with_the_message()
        {
            var response = await _site.NewClient().Login("admin", "wrong");

            // A failed login is not redirected: the form comes back with status 200, carrying the
            // HTML-encoded message and the username field.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var html = await response.Content.ReadAsStringAsync();
            Assert.Contains("Neispravno korisni&#x10D;ko ime ili lozinka.", html);
            Assert.Contains("name=\"UsernameOrEmailAddress\"", html);
        }

        [Fact]
        public async Task Anonymous_request_is_sent_to_the_login_page()
        {
            var response = await _site.NewClient().Http.GetAsync("/Employees");

            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.StartsWith("/Account/Login", response.Headers.Location.PathAndQuery);
        }

        [Fact]
        public async Task Changed_password_signs_in_and_the_same_password_is_refused()
        {
            var client = await _site.SignedInClient();
            var changed = await client.PostForm("/Account/Settings", "/Account/Settings",
                new Dictionary<string, string> { ["UpdatePassword.Password"] = "second2" });
            Assert.Equal(HttpStatusCode.Redirect, changed.StatusCode);

            // The finally block puts 123qwe back with a new sign-in using second2, even when the
            // assertion above fails; the other tests sign in with 123qwe.
            try
            {
                var client2 = await _site.SignedInClient("admin", "second2");
                var same = await client2.PostForm("/Account/Settings", "/Account/Settings",
                    new Dictionary<string, string> { ["UpdatePassword.Password"] = "second2" });
                Assert.Contains("Nova lozinka ne smije biti jednaka", await same.Content.ReadAsStringAsync());
            }
            finally
            {
                var restore = await (await _site.SignedInClient("admin", "second2")).PostForm("/Account/Settings", "/Account/Settings",
                    new Dictionary<string, string> { ["UpdatePassword.Password"] = "123qwe" });
                Assert.Equal(HttpStatusCode.Redirect, restore.StatusCode);
            }
        }
    }
}
