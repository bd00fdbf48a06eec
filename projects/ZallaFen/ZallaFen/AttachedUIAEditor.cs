using System;
using System.Drawing;
using System.Threading.Tasks;
using AutomationCommon;
using BrideDor.Spark;
using BrideDor.ViewModels;
using CalnoVex;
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
    /// An editor read through UI Automation: its <see cref="UIAApplication"/> (made by <see cref="UIAApplication.Create"/> for
    /// the kind of editor), the <see cref="UIATextEditor"/> over it, and, for realtime checking, a <see cref="UIADocumentWrapper"/>. The
    /// desktop AnalysisViewModel gives it the UIA tag cache (it is an <see cref="IUIAEditor"/>) and the UIA dirty checker
    /// (its document is a <see cref="UIADocument"/>).
    /// </summary>
    public class AttachedUIAEditor : AttachedEditorBase, IUIAEditor
    {
        private UIAApplication _application;
        private UIATextEditor _textEditor;
        private bool _isInitialized;

        private AttachedUIAEditor(UIATextEditorInfo editor, FocusTracker focusTracker, AttachedEditorManager manager)
            : base(editor.UIA, editor.ParentWindowHandle, editor.EditorInfo, focusTracker, manager)
        {
            EditorId = editor.ElementInfo.RuntimeId;
            EditorName = editor.ElementInfo.Name;
        }

        /// <summary>The editor element's runtime id.</summary>
        public int[] EditorId { get; }

        private string EditorName { get; }

        /// <summary>Attaches to <paramref name="editor"/> (on the automation thread); null when it can't be read.</summary>
        public static async Task<AttachedUIAEditor> CreateAsync(UIATextEditorInfo editor, FocusTracker focusTracker, AttachedEditorManager manager)
        {
            AutomationThread.Current.VerifyAccess();

            var attached = new AttachedUIAEditor(editor, focusTracker, manager);
            try
            {
                attached._application = UIAApplication.Create(editor, attached.ParentWindow, focusTracker);
                attached._textEditor = CreateTextEditor(attached._application, editor);
                await TaskRunner.Instance.InvokeAsync(attached.InitializeUI);
                attached._isInitialized = true;
                attached._application.Document.TextSelectionChanged += (s, e) => attached.OnSelectionChanged();
                return attached;
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
                await attached.DisposeAsync();
                return null;
            }
        }

        private static UIATextEditor CreateTextEditor(UIAApplication application, UIATextEditorInfo editor)
        {
            switch (editor.EditorInfo.Type)
            {
                case EditorType.Word:
                    return editor.ElementInfo.IsWordCommentEditor
                        ? new WordCommentEditor(application, editor)
                        : new WordEditor(application, editor);
                case EditorType.PowerPoint:
                    return new PowerPointTextControl(application, editor);
                case EditorType.OneNote:
                    return new OneNoteTextEditor(application, editor);
                case EditorType.Scrivener:
                    return new ScrivenerDocumentEditor(application, editor);
                default:
                    return new UIATextEditor(application, editor);
            }
        }

        public override IAutomationTextEditor TextEditor => _textEditor;

        public override bool SupportsVisibleWindow => false;
        public override bool SupportsHighlights => SupportsBoundingRectangles;
        public override HighlightPlacement HighlightPlacement =>
            _application.ShowHighlightOutsideBoundingBox ? HighlightPlacement.OutsideBoundingBox : HighlightPlacement.InsideBoundingBox;
        public override bool SupportsInlineAssistant => true;
        public override bool SupportsRephraseOnDemand => _application.SupportsRephraseOnDemand;
        public override bool SupportsSparkContinue => true;
        public override bool SupportsMultiParaSelection => _application.SupportsMultiParaSelection;
        public override bool SupportsReports => true;

        protected override bool IsInitialized => _isInitialized;
        protected override bool SupportsBoundingRectangles => _application.SupportsBoundingRectangles;
        protected override bool IsEditorAlive => _textEditor.IsAlive;
        protected override IApplication Application => _application;
        protected override IWindow Window => _application.Window;
        protected override string EditorElementName => EditorName;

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

        public override IRange GetRangeForAnalysis() => _application.Document.Content.Clone();

        public override Rectangle GetCaretPosition()
        {
            TryGetCaretPosition(out var rect);
            return rect;
        }

        public override bool TryGetCaretPosition(out Rectangle rect)
        {
            using (var caret = _application.GetCaretRange(out _))
            {
                var rects = caret?.GetBoundingRectangles();
                if (rects != null && rects.Length > 0)
                {
                    rect = rects[0];
                    return true;
                }
            }
            rect = Rectangle.Empty;
            return false;
        }

        public override (int, int) GetVisibleScreenLimitsAsDocPosition() => (-1, -1);

        protected override IEditorWrapper CreateEditorWrapper(AnalysisViewModel vm) =>
            new UIADocumentWrapper(_application.Document, this, AppSettings.Instance);

        protected override ISparkContinueManager CreateSparkContinueManager() =>
            new UIASparkContinueManager(AnalysisVM, HighlightWindow, () => _application.Document.Selection);

        internal override IRange GetSelection() => _application.Document.Selection;

        internal override IRange CloneSelection(IRange selection, bool track) => ((UIARange)selection).Clone(track: track);

        internal override void ClearSelection(IRange selection)
        {
            using (var end = ((UIARange)selection).Clone())
            {
                end.Collapse(RangeEndpoint.End);
                end.Select();
            }
        }

        public override IDocument GetDocument() => _application.Document;

        protected override async ValueTask DisposeAsyncCore()
        {
            await base.DisposeAsyncCore();
            _textEditor?.Dispose();
            _application?.ForceDispose();
        }
    }
}
