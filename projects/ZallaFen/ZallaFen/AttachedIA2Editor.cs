using System;
using System.Drawing;
using System.Threading.Tasks;
using AutomationCommon;
using BrideDor.Spark;
using BrideDor.ViewModels;
using CalnoVex;
using IA2Text;
using MelmeFen;
using MelmeFen.Dpi;
using MelmeFen.Highlights;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Realtime;
using MelmeFen.Utils;
using PRITENOTextObjectModel;
using UIAText;
using ZallaFen.SmartTemplate;

namespace ZallaFen
{
    /// <summary>
    /// An editor read through IAccessible2 (Chrome, Gecko, LibreOffice): its <see cref="IA2Application"/> (made by
    /// <see cref="IA2Application.Create"/> for the element's framework), the <see cref="IA2TextEditor"/> over it, and, for
    /// realtime checking, an <see cref="IA2DocumentWrapper"/>. The desktop AnalysisViewModel gives it the IA2 tag cache (it is
    /// an <see cref="IIA2Editor"/>) and the IA2 dirty checker (its document is an <see cref="IA2Document"/>).
    /// </summary>
    public class AttachedIA2Editor : AttachedEditorBase, IIA2Editor
    {
        private readonly Accessible2Info _editor;
        private IA2Application _application;
        private IA2TextEditor _textEditor;
        private bool _isInitialized;

        private AttachedIA2Editor(Accessible2Info editor, nint parentHwnd, EditorInfo editorInfo, FocusTracker focusTracker, AttachedEditorManager manager)
            : base(UIAHelper.CreateAutomation(), parentHwnd, editorInfo, focusTracker, manager)
        {
            _editor = editor;
            EditorId = editor.UniqueID;
        }

        /// <summary>The editor's IAccessible2 unique id.</summary>
        public int EditorId { get; }

        /// <summary>Attaches to <paramref name="editor"/> (on the automation thread); null when it can't be read.</summary>
        public static async Task<AttachedIA2Editor> CreateAsync(Accessible2Info editor, nint parentHwnd, EditorInfo editorInfo, FocusTracker focusTracker, AttachedEditorManager manager)
        {
            AutomationThread.Current.VerifyAccess();

            var attached = new AttachedIA2Editor(editor, parentHwnd, editorInfo, focusTracker, manager);
            try
            {
                attached._application = IA2Application.Create(editor, EditorInfoHelper.GetIA2ApplicationEditorInfo(editor, editorInfo));
                attached._textEditor = new IA2TextEditor(attached._application, parentHwnd);
                await TaskRunner.Instance.InvokeAsync(attached.InitializeUI);
                attached._isInitialized = true;
                attached._application.Document.CaretMoved += (s, e) => attached.OnSelectionChanged();
                return attached;
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
                await attached.DisposeAsync();
                return null;
            }
        }

        IA2Application IIA2Editor.Application => _application;

        public override IAutomationTextEditor TextEditor => _textEditor;

        public override bool SupportsVisibleWindow => false;
        public override bool SupportsHighlights => SupportsBoundingRectangles;
        public override HighlightPlacement HighlightPlacement => HighlightPlacement.OutsideBoundingBox;
        public override bool SupportsInlineAssistant => _application.SupportsInlineAssistant;
        public override bool SupportsRephraseOnDemand => _application.SupportsRephraseOnDemand;
        public override bool SupportsSparkContinue => true;
        public override bool SupportsMultiParaSelection => true;
        public override bool SupportsReports => _application.SupportsReports;

        protected override bool IsInitialized => _isInitialized;
        protected override bool SupportsBoundingRectangles => _application.SupportsBoundingRectangles;
        protected override bool IsEditorAlive => _application.IsAlive;
        protected override IApplication Application => _application;
        protected override IWindow Window => _application.Window;
        protected override string EditorElementName => _editor.Name;

        internal override bool IsSelectionRephrasable
        {
            get
            {
                using (var selection = _application.Document.Selection)
                {
                    return selection != null && !selection.IsEmpty;
                }
            }
        }

        public override void SetOverlayPosition(nint overlayHwnd)
        {
            using (new DpiContextBlock(GetDpiAwarenessContext()))
            {
                var rect = _textEditor.Bounds;
                SetWindowPosition(overlayHwnd, rect);
                Bounds = rect;
            }
        }

        public override IRange GetRangeForAnalysis() => _application.Document.Range;

        public override Rectangle GetCaretPosition() => _textEditor.CaretBounds;

        public override bool TryGetCaretPosition(out Rectangle rect)
        {
            rect = _textEditor.CaretBounds;
            return !rect.IsEmpty;
        }

        public override (int, int) GetVisibleScreenLimitsAsDocPosition() => (-1, -1);

        protected override IEditorWrapper CreateEditorWrapper(AnalysisViewModel vm) =>
            new IA2DocumentWrapper(_application.Document, this, AppSettings.Instance, _textEditor.Listener);

        protected override ISparkContinueManager CreateSparkContinueManager() =>
            new IA2SparkContinueManager(AnalysisVM, HighlightWindow, () => _application.Document.Selection);

        internal override IRange GetSelection() => _application.Document.Selection;

        internal override IRange CloneSelection(IRange selection, bool track) => ((IA2Range)selection).Clone();

        internal override void ClearSelection(IRange selection) => ((IA2Range)selection).SelectEnd();

        public override IDocument GetDocument() => _application.Document;

        protected override async ValueTask DisposeAsyncCore()
        {
            await base.DisposeAsyncCore();
            _textEditor?.Dispose();
            _application?.ForceDispose();
        }
    }
}
