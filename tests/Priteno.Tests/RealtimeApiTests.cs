using System;
using System.Threading.Tasks;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using TelroRia.SDK.Client;
using Xunit;
using PritenoApiFactory = WixCustomActions.PritenoApiFactory;

namespace Priteno.Tests
{
    public class RealtimeApiTests
    {
        [Fact]
        public async Task CheckTurnsTheAnalysisIntoTagsAndStats()
        {
            using (var server = new LocalApiServer((200, "{\"TaskId\": \"t\", \"Status\": \"Completed\", \"Result\": {" +
                "\"Tags\": [{\"Text\": \"teh\", \"StartPos\": 4, \"EndPos\": 6, \"Report\": \"grammar\", \"Category\": \"spelling\", \"Suggestions\": [\"the\"], \"HelpId\": \"12\"}]," +
                "\"Stats\": {\"ForDocument\": [{\"StatType\": \"WordCount\", \"Values\": [3]}]}}}")))
            {
                var api = new RealtimeApi(new PritenoApiFactory(server.BaseUrl).TextApi());
                ConnectionStatus? status = null;
                api.OnConnectionStatusChanged += (s, e) => status = e;

                var result = await api.CheckAsync("Fix teh typo", false, new ApiTextFormatting[0], ApiStyleEnum.General, null, ApiLanguageEnum.EnUS);

                var tag = Assert.Single(result.Tags);
                Assert.Equal((4, 6, "spelling"), (tag.StartPos, tag.EndPos, tag.Category));
                Assert.Equal(new[] { "the" }, tag.Suggestions);
                Assert.Equal(3, result.Stats.GetDocumentStat("WordCount").Value);
                Assert.Equal(ConnectionStatus.Connected, status);
                Assert.Contains("\"Reports\":\"realtime_light_long\"", server.Requests[0].Body);
                Assert.Contains("\"Text\":\"Fix teh typo\"", server.Requests[0].Body);
            }
        }

        [Fact]
        public async Task AnUnauthorizedCheckReportsTheConnectionStatus()
        {
            using (var server = new LocalApiServer((401, "{}")))
            {
                var api = new RealtimeApi(new PritenoApiFactory(server.BaseUrl).TextApi());
                ConnectionStatus? status = null;
                api.OnConnectionStatusChanged += (s, e) => status = e;

                await Assert.ThrowsAsync<ApiException>(() => api.CheckAsync("text", true, null, ApiStyleEnum.General, null, ApiLanguageEnum.EnUS));

                Assert.Equal(ConnectionStatus.Unauthorized, status);
            }
        }
    }
}
