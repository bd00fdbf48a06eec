using System.Collections.Generic;
using System.Threading.Tasks;
using BrideDor.InApp;
using BrideDor.StoryEdit;
using Xunit;
using PritenoApiFactory = WixCustomActions.PritenoApiFactory;

namespace Priteno.Tests
{
    public class NotificationTests
    {
        [Fact]
        public async Task ReportReadyIsRaisedOncePerReadyReport()
        {
            const string answer = "{\"Items\": [{\"BlobName\": \"b1\", \"ReportName\": \"Critique\", \"Status\": \"Completed\"}, {\"BlobName\": \"b2\", \"Status\": \"Pending\"}, {\"BlobName\": \"b3\", \"Status\": \"Completed\", \"IsUserNotified\": true}]}";
            using (var server = new LocalApiServer((200, answer), (200, answer), (200, "")))
            {
                var service = new ReportNotificationService(() => new PritenoApiFactory(server.BaseUrl).ReportHistoryApi());
                var raised = 0;
                service.ReportReady += (s, e) => raised++;

                await service.CheckAsync();
                await service.CheckAsync();

                Assert.Equal(1, raised);
                Assert.True(service.HasNotification);
                Assert.Equal("b1", service.GetReadyReport().BlobName);

                service.MarkReadyReportAsNotified("b1");

                Assert.Null(service.GetReadyReport());
                Assert.False(service.HasNotification);
                await Task.Delay(200);
                Assert.Equal(new[] { "GET /api/ReportHistory/Notifications", "GET /api/ReportHistory/Notifications", "POST /api/ReportHistory/Notified" },
                    server.Requests.ConvertAll(r => r.Method + " " + r.Path));
                Assert.Equal("{\"BlobName\":\"b1\"}", server.Requests[2].Body);
            }
        }

        // A message the widget declines (the user is typing, no app window is active) comes back at the next check; once the
        // widget has shown it (TryShowMessageAsync marks it), it does not.
        [Fact]
        public async Task InAppManagerRaisesAMessageUntilItIsShown()
        {
            const string message = "{\"Id\": \"m1\", \"Title\": \"New\", \"Content\": \"Try the critique\"}";
            using (var server = new LocalApiServer((200, message), (200, message), (200, message), (200, "{\"Id\": \"m2\"}")))
            {
                var manager = new InAppManager(() => new PritenoApiFactory(server.BaseUrl).InAppApi());
                var raised = new List<string>();
                manager.RequestShowMessage += (s, e) =>
                {
                    raised.Add(e.Message.Id + " " + e.Message.Title);
                    if (raised.Count > 1)
                        manager.MarkShown(e.Message);
                };

                for (int i = 0; i < 4; i++)
                    await manager.CheckAsync();

                Assert.Equal(new[] { "m1 New", "m1 New", "m2 " }, raised);
            }
        }
    }
}
