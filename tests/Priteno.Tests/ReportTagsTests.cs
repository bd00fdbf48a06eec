using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using BrideDor;
using BrideDor.PritenoService;
using BrideDor.ViewModels;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.TextPositionMaps;
using MelmeFen.UserInteractions;
using MelmeFen.ViewModels.Interfaces;
using PRITENOTextObjectModel;
using TelroRia.SDK.Model;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class ReportTagsTests : IDisposable
    {
        private const string Answer = "{\"TaskId\": \"t\", \"Status\": \"Completed\", \"Result\": {" +
            "\"Tags\": [{\"Text\": \"teh\", \"StartPos\": 4, \"EndPos\": 6, \"Report\": \"grammar\", \"Category\": \"Spelling\", \"Suggestions\": [\"the\"]}]}}";

        private readonly string _apiOverride = PritenoSettings.Instance.ApiBasePathOverride;

        public ReportTagsTests()
        {
            AuthenticationService.Current.SignIn(42, "abc", new AppUserDetails(Id: 7));
        }

        public void Dispose()
        {
            AuthenticationService.Current.SignOut();
            PritenoSettings.Instance.ApiBasePathOverride = _apiOverride;
        }

        [Fact]
        public async Task AReportsTagsGoToTheTagCacheOverTheWholeCheckedText()
        {
            using (var server = new LocalApiServer((200, Answer)))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                var vm = new TestAnalysisViewModel(new FakeWindow());
                var document = new MadeUpDocument("Fix teh typo");

                Assert.Equal(AnalysisResult.Success, await vm.Analyze(null, document, CancellationToken.None, new List<string> { "grammar" }, false, false));

                var block = Assert.IsType<WholeDocumentRange>(vm.AppliedReport.Block);
                Assert.Equal("Fix teh typo", await block.GetTextAsync(CancellationToken.None));
                var tag = Assert.Single(vm.AppliedReport.Tags);
                Assert.Equal(("teh", "grammar", "Spelling"), (tag.Text, tag.Report, tag.Category));

                // the cache asks the block for the tag's range in the document: the map's range over the selection
                block.GetRange(tag.StartPosInDoc, tag.EndPosInDoc, tag.Color, tag.Text);
                Assert.Equal((document, 4, 7, "teh"), document.RangeAsked);
            }
        }

        /// <summary>A document whose whole text is the selection; it records the range the tag cache asks of its text's map.</summary>
        private sealed class MadeUpDocument : ISelectionWrapper, ITextPositionMap
        {
            public MadeUpDocument(string text) => Text = text;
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
