using System;
using System.Linq;
using System.Threading.Tasks;
using BrideDor;
using BrideDor.Messages;
using BrideDor.StoryEdit;
using GalaSoft.MvvmLight.Messaging;
using TelroRia.SDK.Model;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class ReportsArchiveTests : IDisposable
    {
        private readonly string _apiOverride = PritenoSettings.Instance.ApiBasePathOverride;

        public void Dispose() => PritenoSettings.Instance.ApiBasePathOverride = _apiOverride;

        private const string Reports = "[{\"Id\": 3, \"ReportName\": \"Critique\", \"DocumentName\": \"Chapter 1\", \"BlobName\": \"b3\", " +
            "\"Status\": 1, \"ReportCompletedDateTime\": \"2024-05-01T10:00:00\"}]";

        [Fact]
        public async Task TheArchiveListsTheStoredReportsFromTheApiAndReloadsWhenAReportIsStored()
        {
            using (var server = new LocalApiServer((200, Reports), (200, "[]")))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                var vm = new ReportsArchiveViewModel();

                await vm.LoadAsync();

                var item = Assert.Single(vm.Items);
                Assert.Equal(("Critique", "Chapter 1", "b3", ReportHistoryItemStatus.Completed), (item.ReportName, item.DocumentName, item.BlobName, item.Status));
                Assert.Equal("GET /api/ReportHistory", server.Requests[0].Method + " " + server.Requests[0].Path);
                Assert.False(vm.HasError);

                Messenger.Default.Send(new RefreshFeedbackHistoryMessage());
                for (var i = 0; i < 100 && vm.Items.Any(); i++)
                    await Task.Delay(50);

                Assert.Equal(2, server.Requests.Count);
                Assert.Empty(vm.Items);
                vm.Cleanup();
            }
        }
    }
}
