using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrideDor;
using BrideDor.PritenoService;
using BrideDor.ViewModels;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.TextPositionMaps;
using MelmeFen.ViewModels.Interfaces;
using PRITENOTextObjectModel;
using TelroRia.SDK.Model;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class AnalysisViewModelTests : IDisposable
    {
        private const string Answer = "{\"TaskId\": \"t\", \"Status\": \"Completed\", \"Result\": {" +
            "\"Tags\": [{\"Text\": \"teh\", \"StartPos\": 4, \"EndPos\": 6, \"Report\": \"grammar\", \"Category\": \"Spelling\", \"Suggestions\": [\"the\"], \"HelpId\": \"12\"}]," +
            "\"Stats\": {\"ForDocument\": [{\"StatType\": \"WordCount\", \"Values\": [3]}, {\"StatType\": \"Spelling\", \"Values\": [1]}]}}}";

        private readonly string _apiOverride = PritenoSettings.Instance.ApiBasePathOverride;

        public AnalysisViewModelTests()
        {
            AuthenticationService.Current.SignIn(42, "abc", new AppUserDetails(Id: 7));
        }

        public void Dispose()
        {
            AuthenticationService.Current.SignOut();
            PritenoSettings.Instance.ApiBasePathOverride = _apiOverride;
        }

        [Fact]
        public async Task RealtimeCheckingStartsTheCheckerOnTheEditorsBlocksAndStops()
        {
            using (var server = new LocalApiServer(Enumerable.Repeat((200, Answer), 8).ToArray()))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                var vm = new TestAnalysisViewModel(new FakeWindow());
                var wrapper = new FakeWrapper(new FakeBlock(0, 12) { Text = "Fix teh typo" }, new FakeBlock(13, 25) { Text = "Second line." });

                Assert.True(await vm.StartRealtimeChecking(wrapper));

                Assert.True(vm.RealtimeEnabled);
                Assert.True(wrapper.Started);
                Assert.Same(vm, vm.TagCache.AnalysisContext);
                Assert.False(vm.RealtimeVM.IsDocumentEmpty);
                Assert.Equal(100, vm.RealtimeVM.OverallScore);

                // The blocks are queued; the queue processors would take them on the editor's text runner (ITaskRunner).
                // On Mono the path stops there: no ITaskRunner can be loaded, as ITaskRunner.Yield() returns
                // DispatcherPriorityAwaitable, which Mono's WindowsBase lacks; so no check reaches the API here.

                vm.PauseRealtimeChecking();
                Assert.True(vm.RealtimePaused);
                Assert.False(vm.RealtimeEnabled);
                vm.ResumeRealtimeChecking();
                Assert.True(vm.RealtimeEnabled);

                vm.StopRealtimeChecking();
                Assert.False(vm.RealtimeEnabled);
                Assert.True(wrapper.Disposed);
            }
        }

        [Fact]
        public async Task RealtimeCheckingNeedsASignedInUser()
        {
            AuthenticationService.Current.SignOut();
            var vm = new TestAnalysisViewModel(new FakeWindow());

            Assert.False(await vm.StartRealtimeChecking(new FakeWrapper()));
            Assert.False(vm.RealtimeEnabled);
        }

        [Fact]
        public async Task AnalyzeRunsTheReportsOnTheSelection()
        {
            using (var server = new LocalApiServer((200, Answer)))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                var vm = new TestAnalysisViewModel(new FakeWindow()) { WritingStyle = SyvaVo.WritingStyleShared.Business };
                var selection = new FakeSelection("Fix teh typo");

                var result = await vm.Analyze(null, selection, CancellationToken.None, new List<string> { "grammar", "style" }, false, false);

                Assert.Equal(AnalysisResult.Success, result);
                var tag = Assert.Single(vm.SdkTags);
                Assert.Equal(("teh", 4), (tag.Text, tag.StartPos));
                Assert.Equal("grammar, style", vm.SidebarVM.ReportTitle);
                Assert.Contains("\"Reports\":\"grammar,style\"", server.Requests[0].Body);
                Assert.Contains("\"Style\":\"Business\"", server.Requests[0].Body);

                // The report's tags go to the tag cache over the whole checked text.
                var block = Assert.IsType<WholeDocumentRange>(vm.AppliedReport.Block);
                Assert.Equal("Fix teh typo", await block.GetTextAsync(CancellationToken.None));
                var cached = Assert.Single(vm.AppliedReport.Tags);
                Assert.Equal(("teh", "grammar", "Spelling"), (cached.Text, cached.Report, cached.Category));

                // the cache asks the block for the tag's range in the document: the map's range over the selection
                block.GetRange(cached.StartPosInDoc, cached.EndPosInDoc, cached.Color, cached.Text);
                Assert.Equal((selection, 4, 7, "teh"), selection.RangeAsked);

                Assert.Equal(AnalysisResult.TextIsEmpty, await vm.Analyze(null, new FakeSelection(" "), CancellationToken.None, new List<string> { "grammar" }, false, false));
            }
        }

        [Fact]
        public async Task AnalyzeOfASignedOutUserAnswersNoAccessToken()
        {
            AuthenticationService.Current.SignOut();
            var vm = new TestAnalysisViewModel(new FakeWindow());

            Assert.Equal(AnalysisResult.NoAccessToken, await vm.Analyze(null, new FakeSelection("text"), CancellationToken.None, new List<string> { "grammar" }, false, false));
        }

        /// <summary>A document whose whole text is the selection; it records the range the tag cache asks of its text's map.</summary>
        internal sealed class FakeSelection : ISelectionWrapper, ITextPositionMap
        {
            public FakeSelection(string text) => Text = text;
            public (ISelectionWrapper, int, int, string) RangeAsked { get; private set; }
            public ITextPositionMap GetText(IProgress progress, CancellationToken ct = default, bool isCheckOnly = false) => this;
            public string Text { get; }
            public string CurrentText => Text;
            public int Start => 0;
            public int End => Text.Length;
            public ApiLanguageEnum? PredominantLanguage => null;
            public bool HasOtherLanguageText => false;
            public IOfficeRange GetRange(ISelectionWrapper doc, int startPos, int endPos, Color color, string originalText, bool hideProofing, RangeUnderlineStyle underlineStyle)
            {
                RangeAsked = (doc, startPos, endPos, originalText);
                return null;
            }
            public void AddFormatting(ApiTextFormatting textFormatting, TextFormattingExtraData extraData = null) { }
            public ApiTextFormatting[] GetFormatting() => new ApiTextFormatting[0];
            public int MapDocPositionToStringPosition(int position, IDocument doc) => position;
            public void Dispose() { }
        }
    }
}
