using System;
using BrideDor;
using BrideDor.PritenoService;
using BrideDor.ViewModels;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using System.Drawing;
using MelmeFen.Highlights;
using MelmeFen.HighlightsOverlay;
using PRITENOTextObjectModel;

namespace Priteno.Tests
{
    /// <summary>An overlaid window with no editor behind it, for the tests of the view models.</summary>
    internal sealed class FakeWindow : IOverlaidWindow
    {
        public ITaskRunner TextTaskRunner => null;
        public bool SupportsVisibleWindow => false;
        public bool SupportsHighlights => false;
        public bool SupportsInlineAssistant => false;
        public bool CanGetRangeEndpoints => true;
        public HighlightPlacement HighlightPlacement => default;
        public nint GetHwnd() => 0;
        public IDocument GetDocument() => null;
        public IWindow Window => null;
        public ITextEditor TextEditor => null;
        public Rectangle Bounds => Rectangle.Empty;
        public PointF GetScale() => new PointF(1, 1);
        public Windows.Win32.UI.HiDpi.DPI_AWARENESS_CONTEXT GetDpiAwarenessContext() => default;
        public Rectangle GetCaretPosition() => Rectangle.Empty;
        public bool TryGetCaretPosition(out Rectangle rect) { rect = Rectangle.Empty; return false; }
        public bool HavePointersChanged() => false;
        public ValueTuple<int, int> GetVisibleScreenLimitsAsDocPosition() => (0, int.MaxValue);
        public void SetOverlayPosition(nint overlayHwnd) { }
        public bool IsDisposed => false;
        public event EventHandler Deactivated { add { } remove { } }
        public event EventHandler Disposed { add { } remove { } }
        public void Dispose() { }
    }

    /// <summary>The analysis view model with the parts a subclass adds left empty.</summary>
    internal class TestAnalysisViewModel : AnalysisViewModelBase
    {
        public TestAnalysisViewModel(IOverlaidWindow window)
            : base(new PritenoSettings(), new PritenoService(), null, window, false, "doc", "Test", true, vm => null)
        {
        }

        public override ApiLanguageEnum DefaultAnalysisLanguage => ApiLanguageEnum.EnUS;
        protected override bool IsEmail => false;
        public override void LoadDocumentTypeData(IDocument doc) { }
        public override void SaveDocumentTypeData(IDocument doc) { }
        protected override IEditorDirtyChecker CreateEditorDirtyChecker(IOverlaidWindow window) => null;

        /// <summary>The block and tags the last report handed to the tag cache: its ApplyHighlightsAsync cannot run on Mono (its
        /// state machine holds a DispatcherPriorityAwaiter, which Mono's WindowsBase lacks).</summary>
        public (IDocumentRange Block, IExtendedDocTag[] Tags) AppliedReport { get; private set; }

        protected override System.Threading.Tasks.Task ApplyReportTagsAsync(IDocumentRange block, IExtendedDocTag[] tags, string text, System.Threading.CancellationToken ct)
        {
            AppliedReport = (block, tags);
            return System.Threading.Tasks.Task.FromResult(0);
        }
    }
}
