/*
 * Drives the administration side of the site through HTTP as a browser would, with users, roles,
 * tenants, the user-action log and the licence's feature limits. Each test signs in through the
 * shared "Site" fixture and posts forms or JSON to the pages. It reads the results back from the
 * returned HTML or JSON, or from application services resolved inside `AsAdmin`. Departments,
 * roles and employees a test needs are created first and removed in a `finally`, so one failure
 * does not leave them behind for the other tests in the collection. Private helpers rebuild the
 * posted fields: the user form's hidden fields, the user-action search, the features multipart
 * form and XSRF-guarded PUTs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Abp.Application.Services.Dto;
using Abp.Domain.Repositories;
using Abp.Runtime.Security;
using IXDELOR.ERV.ApplicationSettings;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.Departments;
using IXDELOR.ERV.Departments.Dtos;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Roles;
using IXDELOR.ERV.Roles.Dto;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IXDELOR.ERV.Tests
{
    /// <summary>
    /// Users, roles, tenants, user actions and the licence limits, through their pages.
    /// </summary>
    [Collection("Site")]
    public class AdministrationPageTests
    {
        /// <summary>
        /// Shared across every class in the "Site" collection. State one test changes, such as the
        /// tenant name, is seen by the others unless it is restored.
        /// </summary>
        private readonly SiteFixture _site;

        public AdministrationPageTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public async Task User_limited_to_a_department_is_created_edited_and_deleted_and_sees_only_its_employees()
        {
            // Two departments let the test move the user from one to the other and check that each
            // search follows the move. Each department holds one employee.
            var own = AddDepartment("Odjel 901");
            var other = AddDepartment("Odjel 902");
            var roleId = await AddRole("Skladistar901");
            TestData.AddEmployee(_site, 901, "Ivo Skladistar", own);
            var otherEmployeeId = TestData.AddEmployee(_site, 902, "Eva Prodavac", other);
            try
            {
                var admin = await _site.SignedInClient();
                // The role and the first department are ticked on the form's own hidden fields.
                // Only the password has to be added for a new user.
                var fields = UserFields(await admin.GetPage("/Users/New"), roleId, own);
                fields["User.Password"] = "tajna901";
                // A successful create redirects to the list. A refused one comes back as the form
                // instead (see the next test), so the Location assertion tells the two apart.
                var created = await admin.PostForm("/Users/New", "/Users/New", fields);
                Assert.Equal("/Users", created.Headers.Location.OriginalString);
                Assert.Contains("korisnik901@example.com", await admin.GetPage("/Users"));

                var user = await _site.SignedInClient("korisnik901", "tajna901");
                var search = await user.GetPage("/Employees/Search");
                Assert.Contains("Ivo Skladistar", search);
                Assert.DoesNotContain("Eva Prodavac", search);
                // The other department's employee is unknown to this user. Its edit page gives the
                // not-found page rather than an access-denied page.
                Assert.Contains("Stranica nije pronađena", WebUtility.HtmlDecode(await user.GetPage($"/Employees/Edit/{otherEmployeeId}")));
                // Adding an employee as the limited user also writes a user action under this
                // user's id. That action is searched for after the user is deleted.
                var added = await user.PostForm("/Employees/New", "/Employees/New", new Dictionary<string, string>
                {
                    ["Employee.Number"] = "904", ["Employee.NameAndSurname"] = "Mia Nova", ["Employee.IsEmployed"] = "true", ["EmployeeBook.Oib"] = "12345678904"
                });
                Assert.Equal(HttpStatusCode.Redirect, added.StatusCode);
                // Plain `GetAsync` is used so the redirect can be inspected. The limited user is
                // sent to the access-denied page for both `/Users` and the settings page.
                var refused = await user.Http.GetAsync("/Users");
                Assert.StartsWith("/Account/AccessDenied", refused.Headers.Location.PathAndQuery);
                Assert.Contains("Pristup odbijen", await user.GetPage(refused.Headers.Location.PathAndQuery));
                Assert.StartsWith("/Account/AccessDenied", (await user.Http.GetAsync("/Account/Settings")).Headers.Location.PathAndQuery);
                // The user-action page offers no user filter to a user without the users
                // permission.
                Assert.DoesNotContain("Search.UserId", await user.GetPage("/UserActions"));

                // The new user's id is only available from the repository, since the create
                // response is just a redirect.
                var id = _site.AsAdmin(() => _site.Resolve<IRepository<User, long>>().Single(u => u.UserName == "korisnik901").Id);
                // Re-reading the edit page supplies that page's hidden fields. Ticking the other
                // department replaces the first one.
                fields = UserFields(await admin.GetPage($"/Users/Edit/{id}"), roleId, other);
                fields["User.Name"] = "Ivan";
                var edited = await admin.PostForm($"/Users/Edit/{id}", $"/Users/Edit/{id}", fields);
                Assert.Equal(HttpStatusCode.Redirect, edited.StatusCode);
                Assert.Contains("<td>Ivan</td>", await admin.GetPage("/Users"));
                // A fresh sign-in after the edit shows only the second department's employee.
                search = await (await _site.SignedInClient("korisnik901", "tajna901")).GetPage("/Employees/Search");
                Assert.Contains("Eva Prodavac", search);
                Assert.DoesNotContain("Ivo Skladistar", search);

                var deleted = await admin.PostForm("/Users", $"/Users/Delete/{id}", new Dictionary<string, string>());
                Assert.Equal(HttpStatusCode.Redirect, deleted.StatusCode);
                Assert.DoesNotContain("korisnik901", await admin.GetPage("/Users"));
                var today = DateTime.Now.ToString("yyyy-MM-dd");
                // The deleted user's logged actions are still found by its id, for today's date as
                // both start and end.
                Assert.Contains((await SearchUserActions(admin, id.ToString(), today, today))["data"], a => (string)a["details"] == "Dodan zaposlenik \"Mia Nova\"");

                // Deleting user 1, the admin, is refused. The site redirects back to the list,
                // which then shows the refusal message.
                var adminRefused = await admin.PostForm("/Users", "/Users/Delete/1", new Dictionary<string, string>());
                Assert.Equal("/Users", adminRefused.Headers.Location.OriginalString);
                Assert.Contains("Korisnika admin nije moguće obrisati.", WebUtility.HtmlDecode(await admin.GetPage("/Users")));
                await _site.SignedInClient();
            }
            finally
            {
                // Employee 904 was added through the form by the limited user, so it is deleted
                // here along with the two set up above.
                TestData.DeleteEmployees(_site, 901, 902, 904);
                await DeleteRole(roleId);
                DeleteDepartments(own, other);
            }
        }

        [Fact]
        public async Task User_form_refusals_show_their_messages_and_keep_what_was_typed()
        {
            var department = AddDepartment("Odjel 903");
            var roleId = await AddRole("Blagajnik903");
            try
            {
                var admin = await _site.SignedInClient();
                var page = await admin.GetPage("/Users/New");
                // Each case changes a valid form in one way and names the message the refusal must
                // show. The first removes every `IsChecked` key, which leaves no role ticked. The
                // second removes only the department tick and keeps the role ticked. The last two
                // reuse the admin's own user name and e-mail.
                var cases = new (Action<Dictionary<string, string>> Change, string Message)[]
                {
                    (f => f.Keys.Where(k => k.EndsWith("IsChecked")).ToList().ForEach(k => f.Remove(k)), "Odaberite barem jednu ulogu."),
                    (f => f.Remove(f.Keys.Single(k => k.Contains("RoleOptions") && k.EndsWith("IsChecked"))), "Za svaku odabranu ulogu odaberite barem jedan odjel."),
                    (f => f.Remove("User.Password"), "Lozinka je obavezno polje"),
                    (f => f["User.UserName"] = "admin", "Korisničko ime je već zauzeto."),
                    (f => f["User.EmailAddress"] = "admin@defaulttenant.com", "E-mail adresa je već zauzeta.")
                };

                // Each case starts from fields freshly parsed from the same page, so one case's
                // change never carries into the next.
                foreach (var (change, message) in cases)
                {
                    var fields = UserFields(page, roleId, department);
                    fields["User.Password"] = "tajna903";
                    change(fields);
                    var response = await admin.PostForm("/Users/New", "/Users/New", fields);
                    var html = WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync());
                    Assert.Contains(message, html);
                    // The surname is never touched by a case, so finding it in the returned form
                    // shows that typed values survive a refusal.
                    Assert.Contains($"value=\"{fields["User.Surname"]}\"", html);
                }
            }
            finally
            {
                await DeleteRole(roleId);
                DeleteDepartments(department);
            }
        }

        [Fact]
        public async Task Role_is_created_and_its_permissions_changed_through_the_api()
        {
            var admin = await _site.SignedInClient();
            var created = await admin.PostJson("/Roles", "/api/services/app/Role/Create",
                "{\"name\":\"Skladistar904\",\"displayName\":\"Skladištar\",\"permissions\":[\"Pages.Devices\"]}");
            // The create call answers with the ABP JSON envelope. The new role's id is under
            // `result.id`.
            var id = (int)JObject.Parse(await created.Content.ReadAsStringAsync())["result"]["id"];
            try
            {
                Assert.Contains("<td>Skladistar904</td>", await admin.GetPage("/Roles"));
                // The edit dialog renders the stored permission as a ticked checkbox.
                Assert.Contains("value=\"Pages.Devices\" checked=\"checked\"", await admin.GetPage($"/Roles/EditRoleModal?roleId={id}"));

                // `Put` fetches the XSRF token from the roles page, because the update API needs
                // it as a header.
                var updated = await Put(admin, "/Roles", "/api/services/app/Role/Update",
                    $"{{\"id\":{id},\"name\":\"Skladistar904\",\"displayName\":\"Skladištar smjene\",\"isStatic\":false,\"permissions\":[\"Pages.Users\"]}}");
                Assert.Equal(HttpStatusCode.OK, updated.StatusCode);

                RoleDto role = null;
                await _site.AsAdminAsync(async () => role = await _site.Resolve<IRoleAppService>().GetAsync(new EntityDto<int>(id)));
                Assert.Equal("Skladištar smjene", role.DisplayName);
                // The update replaces the permission list: only `Pages.Users` remains, not
                // `Pages.Devices` as well.
                Assert.Equal(new[] { "Pages.Users" }, role.Permissions);
            }
            finally
            {
                await DeleteRole(id);
            }
        }

        [Fact]
        public async Task Api_serves_only_the_dialogs_and_errors_end_on_the_sites_pages()
        {
            var signedOut = _site.NewClient();
            // Signed out, an application-service URL answers 404, like an unknown page.
            Assert.Equal(HttpStatusCode.NotFound, (await signedOut.Http.GetAsync("/api/services/app/Employee/GetEmployees")).StatusCode);
            var unknown = await signedOut.Http.GetAsync("/nema-je");
            Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
            Assert.Contains("Stranica nije pronađena", WebUtility.HtmlDecode(await unknown.Content.ReadAsStringAsync()));

            var admin = await _site.SignedInClient();
            // Blanking role 1's name is refused before anything is stored. The 400 response lists
            // `name` among the members of its validation errors.
            var blank = await Put(admin, "/Roles", "/api/services/app/Role/Update", "{\"id\":1,\"name\":\"\",\"displayName\":\"\",\"permissions\":[]}");
            Assert.Equal(HttpStatusCode.BadRequest, blank.StatusCode);
            var error = JObject.Parse(await blank.Content.ReadAsStringAsync())["error"];
            Assert.Contains(error["validationErrors"], e => e["members"].Any(m => (string)m == "name"));
        }

        [Fact]
        public async Task Tenant_is_renamed_through_its_dialog()
        {
            var admin = await _site.SignedInClient();
            // The edit dialog must show the name `Default`. This only holds on a later run because
            // the test restores it at its end.
            Assert.Contains("name=\"TenancyName\" value=\"Default\"", await admin.GetPage("/Tenants/EditTenantModal?tenantId=1"));

            var renamed = await Put(admin, "/Tenants", "/api/services/app/Tenant/Update", "{\"id\":1,\"tenancyName\":\"Default\",\"name\":\"Zadani zakupac\",\"isActive\":true}");
            Assert.Equal(HttpStatusCode.OK, renamed.StatusCode);
            Assert.Contains("<td>Zadani zakupac</td>", await admin.GetPage("/Tenants"));

            // Puts the name back to `Default` so the dialog check above and the other tests see
            // the tenant as before.
            await Put(admin, "/Tenants", "/api/services/app/Tenant/Update", "{\"id\":1,\"tenancyName\":\"Default\",\"name\":\"Default\",\"isActive\":true}");
        }

        [Fact]
        public async Task Employee_and_device_saved_through_the_site_show_in_user_actions_by_user_and_date()
        {
            // The device is created directly. The test then edits it through the form, and that
            // edit is logged as an update.
            var deviceId = TestData.AddDevice(_site, 4905);
            try
            {
                var admin = await _site.SignedInClient();
                var employee = await admin.PostForm("/UserActions", "/Employees/New", new Dictionary<string, string>
                {
                    ["Employee.Number"] = "905", ["Employee.NameAndSurname"] = "Luka Lukić", ["Employee.IsEmployed"] = "true", ["EmployeeBook.Oib"] = "12345678905"
                });
                Assert.Equal(HttpStatusCode.Redirect, employee.StatusCode);
                var device = await admin.PostForm("/UserActions", $"/Devices/Edit/{deviceId}", new Dictionary<string, string>
                {
                    ["Device.Number"] = "905", ["Device.Name"] = "Ulaz 905", ["Device.IpAddress"] = TestData.TerminalAddress, ["Device.Port"] = "4905", ["Device.DeviceModel"] = "1"
                });
                Assert.Equal(HttpStatusCode.Redirect, device.StatusCode);

                var today = DateTime.Now.ToString("yyyy-MM-dd");
                var found = await SearchUserActions(admin, "1", today, today);
                // The search echoes the `Draw` value the helper sends, which is 7.
                Assert.Equal(7, (int)found["draw"]);
                var details = found["data"].Select(a => (string)a["details"]).ToList();
                Assert.Contains("Dodan zaposlenik \"Luka Lukić\"", details);
                Assert.Contains("Ažuriran uređaj \"Ulaz 905\"", details);
                Assert.Contains(found["data"], a => (string)a["action"] == "Dodavanje zaposlenika" && (string)a["user"] == "admin");
                // Ordering by the user column rather than by date returns the same number of
                // actions.
                Assert.Equal(details.Count, (await SearchUserActions(admin, "1", today, today, "User"))["data"].Count());

                // An id that matches no user returns an empty list, not every action.
                Assert.Empty((await SearchUserActions(admin, "999999", today, today))["data"]);
                var yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                // With no start date and yesterday as the end date, today's device update is
                // excluded.
                Assert.DoesNotContain((await SearchUserActions(admin, "1", "", yesterday))["data"], a => (string)a["details"] == "Ažuriran uređaj \"Ulaz 905\"");
            }
            finally
            {
                TestData.DeleteEmployees(_site, 905);
                _site.AsAdmin(() => _site.Resolve<IDeviceAppService>().Delete(deviceId));
            }
        }

        [Fact]
        public async Task Features_page_lists_the_limits_downloads_a_request_for_a_raised_value_and_refuses_an_upload()
        {
            var admin = await _site.SignedInClient();
            var page = WebUtility.HtmlDecode(await admin.GetPage("/Application"));
            Assert.Contains("Broj zaposlenika", page);
            Assert.Contains("Broj uređaja", page);
            var limits = _site.Resolve<IApplicationSettingsService>().GetFeatures().ToDictionary(f => f.Name, f => f.Value);

            // Asking for five more employees than the current limit produces a download with a
            // fixed file name. Its content is encrypted with ABP's `SimpleStringCipher`.
            var download = await PostFeatures(admin, int.Parse(limits["MaxEmployeeCount"]) + 5, "FileDownload");
            Assert.Equal("ERV_nadogradnja.txt", download.Content.Headers.ContentDisposition.FileName);
            var request = await download.Content.ReadAsStringAsync();
            // Decrypting the downloaded request shows the raised value as JSON. For example, a
            // limit of 10 gives `"MaxEmployeeCount":15`.
            Assert.Contains($"\"MaxEmployeeCount\":{int.Parse(limits["MaxEmployeeCount"]) + 5}", SimpleStringCipher.Instance.Decrypt(request));

            // The downloaded request itself is uploaded back. It is refused as an upgrade file,
            // and every limit stays as it was.
            var upload = await PostFeatures(admin, int.Parse(limits["MaxEmployeeCount"]), "FileUpload", Encoding.ASCII.GetBytes(request));
            Assert.Contains("Datoteka za nadogradnju nije valjana.", WebUtility.HtmlDecode(await upload.Content.ReadAsStringAsync()));
            Assert.Equal(limits, _site.Resolve<IApplicationSettingsService>().GetFeatures().ToDictionary(f => f.Name, f => f.Value));
        }

        [Fact]
        public async Task Lower_or_unchanged_feature_value_is_refused()
        {
            var admin = await _site.SignedInClient();
            var current = int.Parse(_site.Resolve<IApplicationSettingsService>().GetFeatures().Single(f => f.Name == "MaxEmployeeCount").Value);

            var lower = await PostFeatures(admin, current - 1, "FileDownload");
            // A value one below the current limit is refused with a message naming the current
            // limit.
            Assert.Contains($"Broj zaposlenika: vrijednost ne smije biti manja od trenutne ({current}).", WebUtility.HtmlDecode(await lower.Content.ReadAsStringAsync()));

            var unchanged = await PostFeatures(admin, current, "FileDownload");
            // The current value itself is refused too, because no limit is raised.
            Assert.Contains("Nijedno ograničenje nije povećano.", WebUtility.HtmlDecode(await unchanged.Content.ReadAsStringAsync()));
        }

        private int AddDepartment(string name)
        {
            var departments = _site.Resolve<IDepartmentAppService>();
            _site.AsAdmin(() => departments.Create(new CreateUpdateDepartmentInput { Name = name }));
            // The create call returns nothing the test uses, so the id is found by name. `Single`
            // throws if two departments share the name.
            return departments.GetDepartments(new GetDepartmentsInput()).Single(d => d.Name == name).Id;
        }

        private void DeleteDepartments(params int[] ids)
        {
            _site.AsAdmin(() => ids.ToList().ForEach(id => _site.Resolve<IDepartmentAppService>().Delete(id)));
        }

        private async Task<int> AddRole(string name)
        {
            RoleDto role = null;
            // The role is assigned inside the callback, because `AsAdminAsync` is awaited for its
            // side effect.
            await _site.AsAdminAsync(async () => role = await _site.Resolve<IRoleAppService>().CreateAsync(new CreateRoleDto { Name = name, DisplayName = name }));
            return role.Id;
        }

        private Task DeleteRole(int id)
        {
            return _site.AsAdminAsync(() => _site.Resolve<IRoleAppService>().DeleteAsync(new EntityDto<int>(id)));
        }

        /// <summary>
        /// The user form's hidden fields and the user's data, with the role and one of its
        /// departments ticked.
        /// </summary>
        private static Dictionary<string, string> UserFields(string html, int roleId, int departmentId)
        {
            // Collects only hidden inputs whose `name` attribute follows `type="hidden"`, keyed by
            // name with the raw attribute value.
            var fields = Regex.Matches(html, "type=\"hidden\"[^>]* name=\"([^\"]+)\" value=\"([^\"]*)\"")
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            // Finds the role row whose `RoleId` field holds `roleId` and strips `.RoleId` to get
            // its prefix. For example, `Roles[1].RoleId` with value 5 gives `Roles[1]`. `Single`
            // throws if the role is not on the form.
            var role = fields.Single(f => f.Key.EndsWith("].RoleId") && f.Value == roleId.ToString()).Key.Replace(".RoleId", "");
            // Within that role's prefix, the department option whose value is `departmentId` gives
            // the option prefix, with `.OptionId` removed.
            var option = fields.Single(f => f.Key.StartsWith(role + ".RoleOptions") && f.Value == departmentId.ToString()).Key.Replace(".OptionId", "");

            fields[role + ".IsChecked"] = "true";
            fields[option + ".IsChecked"] = "true";
            // Every caller posts the same user name and e-mail. The first test creates that user
            // and deletes it again.
            fields["User.UserName"] = "korisnik901";
            fields["User.Name"] = "Ivo";
            fields["User.Surname"] = "Ivić";
            fields["User.EmailAddress"] = "korisnik901@example.com";
            fields["User.IsActive"] = "true";
            return fields;
        }

        private static async Task<JObject> SearchUserActions(SiteClient client, string userId, string from, string to, string orderColumn = "Date")
        {
            // Posts the paging fields a DataTables request carries, together with the search
            // filters. Dates are `yyyy-MM-dd` or empty.
            var response = await client.PostForm("/UserActions", "/UserActions/Search", new Dictionary<string, string>
            {
                ["Draw"] = "7", ["Start"] = "0", ["Length"] = "10", ["Search.PageNumber"] = "0", ["Search.PageLength"] = "10", ["Search.OrderColumn"] = orderColumn,
                ["Search.UserId"] = userId, ["Search.BeginningDate"] = from, ["Search.EndingDate"] = to
            });
            // Returns the `result` object of the JSON answer, which holds `draw` and the `data`
            // rows.
            return (JObject)JObject.Parse(await response.Content.ReadAsStringAsync())["result"];
        }

        /// <summary>
        /// Posts the features form as its buttons do: the employee limit set to the given value.
        /// </summary>
        private static async Task<HttpResponseMessage> PostFeatures(SiteClient client, int maxEmployeeCount, string button, byte[] file = null)
        {
            var page = await client.GetPage("/Application");
            var content = new MultipartFormDataContent();
            // Reposts every input whose `name` precedes its `value` attribute. Values are
            // HTML-decoded, because the page encodes them.
            foreach (Match field in Regex.Matches(page, "<input[^>]* name=\"([^\"]+)\"[^>]* value=\"([^\"]*)\""))
            {
                // Only `Features[0].Value` is replaced. The other limits post what the page shows.
                var value = field.Groups[1].Value == "Features[0].Value" ? maxEmployeeCount.ToString() : WebUtility.HtmlDecode(field.Groups[2].Value);
                content.Add(new StringContent(value), field.Groups[1].Value);
            }

            // The pressed button is posted by name, which is how the page tells a download from an
            // upload.
            content.Add(new StringContent("true"), button);
            if (file != null)
            {
                content.Add(new ByteArrayContent(file), "File", "ERV_nadogradnja.txt");
            }

            return await client.Http.PostAsync("/Application", content);
        }

        private static async Task<HttpResponseMessage> Put(SiteClient client, string page, string url, string json)
        {
            // The token is read from the page's `xsrf-token` input. If it is missing, an empty
            // header value is sent.
            var token = Regex.Match(await client.GetPage(page), "id=\"xsrf-token\" value=\"([^\"]+)\"").Groups[1].Value;
            var request = new HttpRequestMessage(HttpMethod.Put, url) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
            request.Headers.Add("X-XSRF-TOKEN", token);
            // Marks the request as AJAX, as the page's own script calls do.
            request.Headers.Add("X-Requested-With", "XMLHttpRequest");
            return await client.Http.SendAsync(request);
        }
    }
}
