extern alias office;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrideDor;
using BrideDor.Messages;
using BrideDor.PritenoService;
using BrideDor.StoryEdit;
using BrideDor.ViewModels;
using GalaSoft.MvvmLight.Messaging;
using MelmeFen.WordHighlights;
using TelroRia.SDK.Model;
using Xunit;
using AnalysisViewModel = office::BrideDor.ViewModels.AnalysisViewModel;
using PritenoApiFactory = WixCustomActions.PritenoApiFactory;

namespace Priteno.Tests
{
    /// <summary>
    /// The rules under the Word and Outlook add-ins' joins: sign-in on a 401, report-ready, the sidebar's requests, the
    /// underlines redrawn when the text at the caret changed.
    /// </summary>
    [Collection(TestDataFolder.SettingsFile)]
    public class OfficeJoinsTests
    {
        [Fact]
        public async Task AnalyzeAnswersLoginToA401AndLeavesTheSignInToItsCaller()
        {
            var recipient = new object();
            var requested = 0;
            Messenger.Default.Register<LoginRequestedMessage>(recipient, m => requested++);
            var apiOverride = PritenoSettings.Instance.ApiBasePathOverride;
            AuthenticationService.Current.SignIn(42, "abc", new AppUserDetails(Id: 7));
            try
            {
                using (var server = new LocalApiServer((401, "{\"message\": \"session expired\"}")))
                {
                    PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                    var vm = new TestAnalysisViewModel(new FakeWindow());

                    var result = await vm.Analyze(null, new AnalysisViewModelTests.FakeSelection("Fix teh typo"), CancellationToken.None,
                        new List<string> { "grammar" }, false, false);

                    Assert.Equal(AnalysisResult.Login, result);
                    Assert.True(AuthenticationService.Current.Session.IsInvalid);
                    Assert.Equal(0, requested);
                }
            }
            finally
            {
                Messenger.Default.Unregister(recipient);
                AuthenticationService.Current.SignOut();
                PritenoSettings.Instance.ApiBasePathOverride = apiOverride;
            }
        }

        [Fact]
        public async Task ReportReadyAndTheNotificationDotArriveOnTheThreadThatTurnedAutoCheckOn()
        {
            const string answer = "{\"Items\": [{\"BlobName\": \"b1\", \"Status\": \"Completed\"}]}";
            using (var server = new LocalApiServer((200, answer), (200, answer)))
            {
                var service = new ReportNotificationService(() => new PritenoApiFactory(server.BaseUrl).ReportHistoryApi());
                var uiThread = new QueuedContext();
                var previous = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(uiThread);
                try
                {
                    service.AutoCheck = true;
                    service.AutoCheck = false;
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(previous);
                }
                var raised = 0;
                service.ReportReady += (s, e) => raised++;

                await service.CheckAsync();

                Assert.Equal((0, false), (raised, service.HasNotification));
                uiThread.RunPosted();
                Assert.Equal((1, true), (raised, service.HasNotification));
            }
        }

        [Fact]
        public async Task TheSidebarOffersEachRequestItsHostHandlesWhileItCanRun()
        {
            var vm = new AnalysisViewModel(new PritenoSettings(), new PritenoService(), null, new FakeWindow(), false, false, "doc", "Microsoft Word");
            Assert.False(vm.StartRealtimeCommand.CanExecute(null) || vm.ClearAllHighlightsCommand.CanExecute(null));

            var requests = new List<string>();
            vm.RequestStartRealtime += (s, e) => requests.Add("start");
            vm.RequestClearAllHighlights += (s, e) => requests.Add("clear");
            vm.RequestRefreshReport += (s, e) => requests.Add("refresh");
            vm.RequestViewReport += (s, e) => requests.Add("view " + e.ReportNames);

            Assert.False(vm.RefreshReportCommand.CanExecute(null));
            vm.SidebarVM.ReportTitle = "grammar, style";
            Assert.False(vm.ViewReportCommand.CanExecute(null));
            foreach (var command in new[] { vm.StartRealtimeCommand, vm.ClearAllHighlightsCommand, vm.RefreshReportCommand })
                command.Execute(null);
            vm.ViewReportCommand.Execute("grammar");
            Assert.Equal(new[] { "start", "clear", "refresh", "view grammar" }, requests);

            // realtime on: the list is no report's, and realtime needs no start
            AuthenticationService.Current.SignIn(42, "abc", new AppUserDetails(Id: 7));
            try
            {
                Assert.True(await vm.StartRealtimeChecking(new FakeWrapper()));
                Assert.False(vm.StartRealtimeCommand.CanExecute(null) || vm.RefreshReportCommand.CanExecute(null));
                vm.StopRealtimeChecking();
            }
            finally
            {
                AuthenticationService.Current.SignOut();
            }
        }

        [Fact]
        public async Task ACaretMoveRedrawsTheUnderlinesWhenTheTextThereChangedWhileRealtimeRuns()
        {
            var redraws = 0;
            var vm = new AnalysisViewModel(new PritenoSettings(), new PritenoService(), () => redraws++, new FakeWindow(), false, false, "doc", "Microsoft Word");
            var doc = new FakeWordDocument("First line.\rSecond line.\r");
            void MoveCaretTo(int position) => vm.SetCurrentPosition(new WordRange(doc.Document.Range(position, position), true, ""), false);

            MoveCaretTo(15);
            Assert.Equal(0, redraws);

            AuthenticationService.Current.SignIn(42, "abc", new AppUserDetails(Id: 7));
            try
            {
                Assert.True(await vm.StartRealtimeChecking(new FakeWrapper()));
                MoveCaretTo(15);
                MoveCaretTo(16);
                MoveCaretTo(17);
                Assert.Equal(1, redraws);

                doc.Text = "First line.\rSecond lime.\r";
                MoveCaretTo(18);
                Assert.Equal(2, redraws);
                MoveCaretTo(2);
                Assert.Equal(2, redraws);

                doc.Text = "First line, longer.\rSecond lime.\r";
                MoveCaretTo(3);
                Assert.Equal(3, redraws);

                vm.StopRealtimeChecking();
                doc.Text = "First line.\rSecond lime.\r";
                MoveCaretTo(3);
                Assert.Equal(3, redraws);
            }
            finally
            {
                AuthenticationService.Current.SignOut();
            }
        }

        // The UI thread's context as the service sees it: what it posts waits until the test runs it.
        private sealed class QueuedContext : SynchronizationContext
        {
            private readonly Queue<(SendOrPostCallback, object)> _posted = new Queue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (_posted)
                    _posted.Enqueue((d, state));
            }

            public void RunPosted()
            {
                while (true)
                {
                    (SendOrPostCallback, object) next;
                    lock (_posted)
                    {
                        if (_posted.Count == 0)
                            return;
                        next = _posted.Dequeue();
                    }
                    next.Item1(next.Item2);
                }
            }
        }
    }
}
