using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using BrideDor;
using BrideDor.Rephrase;
using BrideDor.Spark;
using CalnoVex;
using MelmeFen.Highlights;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Rephrase;
using MelmeFen.SmartTemplate;
using MelmeFen.WordHighlights;
using PRITENOTextObjectModel;
using Xunit;

namespace Priteno.Tests
{
    /// <summary>
    /// The rephrase popup's view model against the local API server. The hop of a choice onto the editor's text thread needs an
    /// ITaskRunner, which Mono cannot load (its Yield returns DispatcherPriorityAwaitable), so the tests put the answer in directly.
    /// </summary>
    [Collection(TestDataFolder.SettingsFile)]
    public class RephrasePopupTests : IDisposable
    {
        private readonly string _apiOverride = PritenoSettings.Instance.ApiBasePathOverride;

        public void Dispose()
        {
            PritenoSettings.Instance.ApiBasePathOverride = _apiOverride;
        }

        [Fact]
        public async Task RephraseListsTheRephraseApisSuggestionsAndTheChosenOneReplacesTheSelection()
        {
            using (var server = new LocalApiServer((200, "{\"Tag\": {\"Suggestions\": [\"This reads better.\", \"This is clearer.\"]}}")))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                var target = new FakeOfficeRange();
                var options = new RephraseOptions { Model = "RephraseCreative", Context = "Before. After.", CurrentSentenceIndex = 1 };
                var vm = new RephrasePopupViewModel(options, "This read bad.", target, null, null);

                await vm.LoadAsync();

                Assert.Equal("Rephrase", vm.Title);
                Assert.Equal(new[] { "This reads better.", "This is clearer." }, vm.Answers);
                Assert.Null(vm.Error);
                Assert.Equal("/api/Rephrase", server.Requests[0].Path);
                Assert.Contains("\"Text\":\"This read bad.\"", server.Requests[0].Body);
                Assert.Contains("\"Model\":\"RephraseCreative\"", server.Requests[0].Body);
                Assert.Contains("\"Context\":\"Before. After.\"", server.Requests[0].Body);
                Assert.Contains("\"SentenceIndex\":1", server.Requests[0].Body);

                vm.Insert(vm.Answers[1]);
                Assert.Equal("This is clearer.", target.Text);
            }
        }

        [Fact]
        public async Task SparkListsTheSmartTemplatesResultsAndTypesTheChosenOneAtTheCaret()
        {
            using (var server = new LocalApiServer((200, "{\"Results\": [\"and they lived happily.\"]}")))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                var editor = new FakeTextEditor();
                var options = new ExtendedRephraseOptions
                {
                    SmartTemplateOptions = new SmartTemplateOptions(SparkContinueManagerBase.TemplateName,
                        new Dictionary<string, string> { [SparkContinueManagerBase.TextContextKey] = "Once upon a time" }, "Spark", FeatureName.SparkContinue),
                };
                var vm = new RephrasePopupViewModel(options, null, null, editor, null);

                await vm.LoadAsync();

                Assert.Equal("Spark", vm.Title);
                Assert.Equal("/api/SmartTemplate", server.Requests[0].Path);
                Assert.Contains("\"TemplateName\":\"spark-continue\"", server.Requests[0].Body);
                Assert.Contains("\"text\":\"Once upon a time\"", server.Requests[0].Body);

                vm.Insert(Assert.Single(vm.Answers));
                Assert.Equal(" and they lived happily.", editor.Typed);
            }
        }

        [Fact]
        public async Task AnApiErrorIsShownInThePopup()
        {
            using (var server = new LocalApiServer((500, "{\"Message\": \"down\"}")))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                var vm = new RephrasePopupViewModel(new RephraseOptions(), "Text.", new FakeOfficeRange(), null, null);

                await vm.LoadAsync();

                Assert.Empty(vm.Answers);
                Assert.Contains("down", vm.Error);
                Assert.False(vm.IsBusy);
            }
        }

        private sealed class FakeTextEditor : ITextEditor
        {
            public string Typed { get; private set; }
            public Rectangle Bounds => Rectangle.Empty;
            public bool IsAvailable => true;
            public bool IsVisible => true;
            public bool IsFocused => true;
            public bool IsTypingText => false;
            public event EventHandler TextTyping { add { } remove { } }
            public event EventHandler TextTyped { add { } remove { } }
            public void TypeText(string text, bool moveCaretToStart, bool prependSpace) => Typed = (prependSpace ? " " : "") + text;
        }

        internal sealed class FakeOfficeRange : IOfficeRange
        {
            public string Text { get; private set; } = "This read bad.";
            public event EventHandler SetUnMarked { add { } remove { } }
            public event EventHandler MarkedStrongChanged { add { } remove { } }
            public event EventHandler VisibilityChanged { add { } remove { } }
            public event EventHandler StyleChanged { add { } remove { } }
            public event EventHandler OnVisibleOnScreenChanged { add { } remove { } }
            public event EventHandler<RangeClickedEventArgs> OnClicked { add { } remove { } }
            public event EventHandler Disposed { add { } remove { } }
            public RectangleF Offset { get; set; }
            public int OffsetStart { get; set; }
            public HighlightPosition[] Positions { get; set; }
            public Color UnderlineColor { get; set; }
            public RangeUnderlineStyle UnderlineStyle { get; set; }
            public bool IsVisibleOnScreen { get; set; }
            public RangeBackgroundStyle BackgroundStyle { get; set; }
            public bool IsFilteredOut { get; set; }
            public bool IsInvisible => false;
            public bool IsReadOnly => false;
            public bool IsDisposed => false;
            public bool CanGetEndpoints => true;
            public bool CanGetDistanceBetweenEndpoints => true;
            public bool SupportsBoundingRectangles => false;
            public ITaskRunner TaskRunner => null;
            public bool IsMarked => false;
            public string GetText(bool excludeDeletions = false) => Text;
            public void SetText(string text, bool placeCursorAfterNewText) => Text = text;
            public void UnMark() { }
            public void Mark() { }
            public int GetStart() => 0;
            public int GetStartRelativeToParagraph(string paraReducedText, ITextOffsetMap paraTextOffsetMap) => 0;
            public int GetEnd() => Text.Length;
            public void UpdateOriginalText() { }
            public void ScrollIntoView() { }
            public void Select() { }
            public void SelectEnd() { }
            public void SetFocus() { }
            public bool InRange(IOfficeRange range) => false;
            public IRange GetRange() => null;
            public IRange GetParagraphRange() => null;
            public void SetInvisible(bool isInvisible = true) { }
            public bool ShouldBeVisible(bool ignoreFiltering = false) => true;
            public bool HasChanged() => false;
            public void MarkStrong() { }
            public void MarkNotStrong() { }
            public void NotifyClicked(object sender, Point point, IOverlaidWindow window) { }
            public bool Selected { get; set; }
            public bool HasSelection() => Selected;
            public void Dispose() { }
        }
    }
}
