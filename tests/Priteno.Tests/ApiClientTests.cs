using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelroRia.SDK.Model;
using Xunit;
using PritenoApiFactory = WixCustomActions.PritenoApiFactory;

namespace Priteno.Tests
{
    public class ApiClientTests
    {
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
