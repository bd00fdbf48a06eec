using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;
using Xunit;
using PritenoApiFactory = WixCustomActions.PritenoApiFactory;

namespace Priteno.Tests
{
    public class ApiClientTests
    {
        [Fact]
        public async Task GetUserDetailsPostsTheSignedSessionAndReadsTheUser()
        {
            using (var server = new LocalApiServer((200, "{\"id\": 7, \"isPremium\": true, \"email\": \"a@b.test\"}")))
            {
                var factory = new PritenoApiFactory(server.BaseUrl);

                var user = await factory.AuthApi().GetUserDetailsAsync(factory.CreateSessionInfo(42, "abc"));

                Assert.Equal(7, user.Id);
                Assert.True(user.IsPremium);
                var request = Assert.Single(server.Requests);
                Assert.Equal("POST", request.Method);
                Assert.Equal("/api/Auth/UserDetails", request.Path);
                Assert.Equal("{\"Source\":\"Office\",\"SessionId\":42,\"SessionName\":\"abc\"}", request.Body);
                Assert.Equal("hQiM9wAKMpylTsGD4eA10xHVGiCXEDpkUHEKguzxNg4=", request.Headers["X-SIG"]);
            }
        }

        [Fact]
        public async Task AnErrorStatusBecomesAnApiExceptionWithItsCode()
        {
            using (var server = new LocalApiServer((401, "{\"message\": \"session expired\"}")))
            {
                var factory = new PritenoApiFactory(server.BaseUrl);

                var e = await Assert.ThrowsAsync<ApiException>(() => factory.AuthApi().GetUserDetailsAsync(factory.CreateSessionInfo(42, "abc")));

                Assert.Equal(401, e.ErrorCode);
                Assert.Contains("session expired", e.Message);
            }
        }

        [Fact]
        public async Task SummaryApiPollsThePendingTaskUntilItsResultIsThere()
        {
            using (var server = new LocalApiServer(
                (200, "{\"TaskId\": \"t1\", \"Status\": \"Pending\"}"),
                (200, "{\"TaskId\": \"t1\", \"Status\": \"Pending\"}"),
                (200, "{\"TaskId\": \"t1\", \"Status\": \"Completed\", \"Result\": {\"Text\": \"<p>summary</p>\"}}")))
            {
                var api = new PritenoApiFactory(server.BaseUrl).SummaryApi();
                api.PollInterval = TimeSpan.FromMilliseconds(10);

                var result = await api.PostAsync(new SummaryAnalysisRequest("Some text.", new List<TextFormatting>(), new AnalysisSettings(11, 18, 30, 25, 40, 3, 15.0, 4.0, 2.0, 30.0, 0.0, 0.6, 6.0)));

                Assert.Equal("<p>summary</p>", result.Text);
                Assert.Equal(new[] { "POST /api/Summary", "GET /api/Summary/t1", "GET /api/Summary/t1" },
                    server.Requests.ConvertAll(r => r.Method + " " + r.Path));
            }
        }
    }
}
