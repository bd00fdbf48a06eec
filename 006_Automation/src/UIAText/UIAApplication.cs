/*
 * Wraps a UI Automation text editor element as an application object that exposes a document, a
 * window, the caret and a set of capability flags. The static Create factory checks that it is
 * running on the automation thread, then picks a subclass by editor type or falls back to this
 * base class. The constructor copies identifiers from the editor info, builds the document and
 * window through overridable factory methods, and computes the capability flags once into
 * read-only properties. Subclasses change behaviour by overriding those factories,
 * SupportsBoundingRectanglesCore and the virtual properties. Disposal runs the base cleanup first,
 * then disposes the document and the window.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using AutomationCommon;
using PRITENOTextObjectModel;
using UIAutomationClient;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace UIAText;

public class UIAApplication : UIAObject, IApplication
{
    private readonly IUIAutomationTextPattern _textPattern;
    private readonly IUIAutomationTextPattern2? _textPattern2;
    private readonly IUIAutomationElement _editor;

    internal UIAApplication(UIATextEditorInfo editor) : base(true)
    {
        this.UIA = editor.UIA;
        this._editor = editor.Element;
        this._textPattern = editor.TextPattern;
        // TextPattern2 is optional, so this field may be null; GetCaretRange then returns null and
        // reports isActive as 0.
        this._textPattern2 = _editor.GetCurrentPatternOrDefault<IUIAutomationTextPattern2>(UIA_PatternIds.UIA_TextPattern2Id);
        this.EditorInfo = editor.EditorInfo;
        this.EditorRuntimeId = editor.ElementInfo.RuntimeId;
        this.WindowHandle = editor.ElementInfo.NativeWindowHandle;
        this.ParentWindowHandle = editor.ParentWindowHandle;
        this.IsWordCommentEditor = editor.ElementInfo.IsWordCommentEditor;
        // CreateDocument and CreateWindow are virtual and called from this constructor, so a
        // subclass override runs before the subclass constructor body. It also runs before the two
        // capability flags below are set, so an override that reads them sees false.
        this.Document = this.CreateDocument(this._textPattern, this._editor);
        this.Window = this.CreateWindow(this._editor);
        this.CanGetDistanceBetweenRangeEndpoints = this.CanGetDistanceBetweenRangeEndpointsCore();
        // For editor types not in its fixed list, this queries the live document range, so the
        // editor must already respond to UI Automation.
        this.SupportsBoundingRectangles = this.SupportsBoundingRectanglesCore(editor);
    }

    public static UIAApplication Create(UIATextEditorInfo editor, IUIAutomationElement appWindow, IFocusTracker focusTracker)
    {
        AutomationThread.Current.VerifyAccess();
        if (editor is null) {
            throw new ArgumentNullException(nameof(editor));
        }

        if (appWindow is null) {
            throw new ArgumentNullException(nameof(appWindow));
        }

        // Only Scrivener receives the application window and only PowerPoint the focus tracker.
        // FoxIt, Acrobat, PDFExpress and any other type get this base class.
        return editor.EditorInfo.Type switch {
            EditorType.Scrivener => new ScrivenerApplication(editor, appWindow),
            EditorType.OpenOffice => new QtApplication(editor),
            EditorType.Word => new WordApplication(editor),
            EditorType.PowerPoint => new PowerPointApplication(editor, focusTracker),
            EditorType.OneNote => new OneNoteApplication(editor),
            EditorType.RichEdit => new RichEditApplication(editor),
            _ => new UIAApplication(editor)
        };
    }

    public override UIAApplication Application => this;

    public IUIAutomationElement Editor => this._editor;

    public nint WindowHandle { get; }

    public nint ParentWindowHandle { get; }

    public UIADocument Document { get; private set; } = null!;

    public UIAWindow? Window { get; private set; }

    public bool CanGetDistanceBetweenRangeEndpoints { get; }

    /// <summary>
    /// Requires a native window handle because ReplaceSelectedText works by sending a window
    /// message rather than through UI Automation.
    /// </summary>
    public bool CanReplaceSelectedText => this.EditorType == EditorType.RichEdit && this.WindowHandle != IntPtr.Zero;

    public bool SupportsBoundingRectangles { get; }

    public virtual bool ShowHighlightOutsideBoundingBox => true;

    public virtual bool SupportsRephraseOnDemand => true;

    public virtual bool SupportsMultiParaSelection => true;

    /// <summary>
    /// Ranges count as live exactly for the editors where highlights are not tracked: RichEdit,
    /// Word, FoxIt and Acrobat.
    /// </summary>
    public bool AreHighlightRangesLive => !this.ShouldTrackHighlights;

    internal int[] EditorRuntimeId { get; }

    internal bool ShouldTrackHighlights => this.EditorType is not (EditorType.RichEdit or EditorType.Word or EditorType.FoxIt or EditorType.Acrobat);

    internal bool ShouldTrackParagraphs => this.EditorType is not (EditorType.FoxIt or EditorType.Acrobat or EditorType.OneNote);

    /// <summary>
    /// False only when both flags are false, which happens for FoxIt and Acrobat. OneNote skips
    /// paragraph tracking but still tracks highlights, so it tracks ranges.
    /// </summary>
    internal bool ShouldTrackRanges => this.ShouldTrackParagraphs || this.ShouldTrackHighlights;

    internal bool IsWordCommentEditor { get; }

    public virtual TextUnit ParagraphUnit => TextUnit.TextUnit_Paragraph;

    public EditorInfo EditorInfo { get; }

    public EditorApp EditorApp => this.EditorInfo.App;

    public EditorType EditorType => this.EditorInfo.Type;

    internal IUIAutomation6 UIA { get; }

    internal IUIAutomationTextPattern TextPattern => this._textPattern;

    /// <summary>
    /// Gets the range of the current caret.
    /// </summary>
    public UIARange? GetCaretRange(out int isActive)
    {
        if (this._textPattern2 is not null) {
            UIARange? range = null;
            // When the call yields no range, the method returns null but still passes on the
            // isActive value reported by the editor.
            var r = this._textPattern2.GetCaretRange(out isActive);
            if (r is not null) {
                range = new UIARange(r, this.Document, "", false);
            }

            return range;
        }
        else {
            isActive = 0;
            return null;
        }
    }

    [UIAOperation]
    public void ReplaceSelectedText(string text)
    {
        if (!this.CanReplaceSelectedText) {
            throw new NotSupportedException();
        }

        if (this.WindowHandle != IntPtr.Zero) {
            // The string is copied to unmanaged memory for the message, and the finally block
            // frees it even if SendMessage throws.
            var nativeText = Marshal.StringToHGlobalAuto(text);
            try {
                // For EM_REPLACESEL, a nonzero wParam lets the user undo the replacement, and the
                // text replaces the current selection.
                _ = PInvoke.SendMessage(new HWND(this.WindowHandle), PInvoke.EM_REPLACESEL, new WPARAM(1), nativeText);
            }
            finally {
                Marshal.FreeHGlobal(nativeText);
            }
        }
        else {
            throw new InvalidOperationException();
        }
    }

    protected override void DisposeCore()
    {
        base.DisposeCore();
        this.Document.Dispose();
        this.Window!.Dispose();
    }

    public IDisposable? OpenUndoContext(string name)
    {
        // No undo grouping is offered, so callers must accept a null context.
        return null;
    }

    protected virtual UIADocument CreateDocument(IUIAutomationTextPattern textPattern, IUIAutomationElement editor)
    {
        return new UIADocument(textPattern, editor, this);
    }

    protected virtual UIAWindow? CreateWindow(IUIAutomationElement editor)
    {
        return new UIAWindow(editor, this);
    }

    protected virtual bool SupportsBoundingRectanglesCore(UIATextEditorInfo editor)
    {
        switch (this.EditorType) {
            case EditorType.PDFExpress:
            case EditorType.RichEdit:
            case EditorType.OpenOffice:
            case EditorType.Word:
            case EditorType.Acrobat:
            case EditorType.FoxIt:
            case EditorType.PowerPoint:
            case EditorType.OneNote:
                return true;
            default:
                // Check it
                try {
                    // The whole document range is normalised to a character unit. Support is
                    // reported if any of its rectangles is non-empty, and any exception counts as
                    // unsupported.
                    var tr = this._textPattern.DocumentRange;
                    tr.ExpandToEnclosingUnit(TextUnit.TextUnit_Character);
                    return tr.GetBoundingRectanglesEx().Any(x => !x.IsEmpty);
                }
                catch {
                    return false;
                }
        }
    }

    protected virtual bool ShowHighlightOutsideBoundingBoxCore()
    {
        return true;
    }

    /// <summary>
    /// Known editors get a fixed answer; any other type is probed once at construction.
    /// </summary>
    private bool CanGetDistanceBetweenRangeEndpointsCore()
    {
        switch (this.EditorType) {
            case EditorType.OpenOffice:
            case EditorType.RichEdit:
            case EditorType.Scrivener:
            case EditorType.Word:
            case EditorType.PowerPoint:
                return true;
            case EditorType.PDFExpress:
            case EditorType.OneNote:
            case EditorType.FoxIt:
                return false;
            default:
                // Check whether the distance between the document's endpoints can be measured.
                try {
                    var tr = this._textPattern.DocumentRange;
                    // GetText(2) fetches at most two characters, so the probe needs at least two
                    // characters of text and an end-to-start distance of at least 2. For the text
                    // "ab", an editor that returns the real distance gives 2 and passes. An editor
                    // that returns only the sign gives 1 and fails, as does any exception.
                    return (tr.GetText(2)?.Length ?? 0) >= 2 &&
#pragma warning disable 618
                           tr.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, tr, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start) >= 2;
                }
                catch {
                    // Do Nothing
                }

                return false;
        }
    }
}
