/*
 * Tests the site in memory through a factory client. SignIn posts a username to the cookie login,
 * and the client keeps that cookie, so later requests come from a signed-in editor. The tests then
 * check the settings API and the back office page.
 */
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Umbraco.Cms.Core.Dashboards;
using Xunit;

namespace ValtaRa.Tests
{
    public class SiteTests
    {
        private readonly WebApplicationFactory<Program> _factory = new();

        private async Task<HttpClient> SignIn()
        {
            var client = _factory.CreateClient();
            // The factory's client stores cookies and follows the redirect to /umbraco, so the
            // client it returns is already signed in.
            await client.PostAsync("/umbraco/login", new StringContent("username=editor", null, "application/x-www-form-urlencoded"));
            return client;
        }

        [Fact]
        public async Task GetSettingsServesTheSettingsToSignedInEditorsOnly()
        {
            var url = "/umbraco/backoffice/api/ValtaRaApi/GetSettings";
            // A new client has no cookie, and the site turns the login redirect into a 401.
            Assert.Equal(HttpStatusCode.Unauthorized, (await _factory.CreateClient().GetAsync(url)).StatusCode);
            Assert.Equal("{\"source\":\"https://dashboard.example/\",\"id\":\"site-overview\"}", await (await SignIn()).GetStringAsync(url));
        }

        [Fact]
        public async Task BackOfficeShowsTheValtaRaDashboardFirst()
        {
            var client = await SignIn();
            var page = await client.GetStringAsync("/umbraco");
            Assert.Contains("{\"bellenorService\":\"/umbraco/backoffice/api/ValtaRaApi/\"}", page);
            Assert.Contains("<body><div ng-include=\"'/App_Plugins/Bellenor/dashboard/ValtaRa.html'\">", page);
            Assert.DoesNotContain(new ContentDashboard().View, page);
            // Matches every Bellenor path in the page up to the closing quote. There must be
            // exactly four, and each must be served with 200 OK.
            var files = Regex.Matches(page, "/App_Plugins/Bellenor/[^\"']+");
            Assert.Equal(4, files.Count);
            foreach (Match file in files)
            {
                Assert.Equal(HttpStatusCode.OK, (await client.GetAsync(file.Value)).StatusCode);
            }
        }
    }
}
