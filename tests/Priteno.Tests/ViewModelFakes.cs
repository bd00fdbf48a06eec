using System;
using System.ComponentModel;
using System.Threading.Tasks;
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

    /// <summary>An editor wrapper over the given blocks, with no text thread: it hands each block to the checker when started.</summary>
    internal sealed class FakeWrapper : IEditorWrapper
    {
        private readonly FakeBlock[] _blocks;

        public FakeWrapper(params FakeBlock[] blocks) => _blocks = blocks;

        public bool Started { get; private set; }
        public bool Disposed { get; private set; }
        public bool IsDocumentEmpty => _blocks.Length == 0;
        public ITaskRunner TextTaskRunner => null;
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<BlockChangedEventArgs> OnBlockChanged;
        public event EventHandler<bool> OnAllBlocksChecked;
        public event EventHandler<VisibleBlocksChangedEventArgs> VisibleBlocksChanged;
        public event EventHandler Reset;

        public void Start(int initialDelayMilliseconds)
        {
            Started = true;
            foreach (var block in _blocks)
                OnBlockChanged?.Invoke(this, new BlockChangedEventArgs(block, BlockPriority.Normal, false));
        }

        public void Stop() => Started = false;
        public void Dispose() => Disposed = true;
        public int TotalBlocks() => _blocks.Length;
        public int KnownBlocks() => _blocks.Length;
        public bool TooLongForRealtime() => false;
        public void AddQueuedChange(IRange para, BlockPriority priority) => throw new NotSupportedException();
        public Task ProcessQueuedChangesAsync() => Task.FromResult(0);
        public void MarkBlockAsChanged(IDocumentBlock block) { }
        public void Update() { }
    }
}
