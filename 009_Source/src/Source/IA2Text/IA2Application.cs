/*
 * Base class for an editor application: it wraps the editor's accessible, builds its window and
 * document, and reports which features the editor supports. Create checks that it runs on the
 * automation worker thread and picks the Chrome, Gecko or LibreOffice subclass from the editor
 * type. The constructor creates the window first and the document second, through virtual factory
 * methods that subclasses override.
 */
using AutomationCommon;
using ManagedIAccessible2;
using MethodBoundaryAspect.Fody.Attributes;
using PRITENOTextObjectModel;
using System;
using System.Runtime.CompilerServices;

namespace IA2Text;

public abstract partial class IA2Application : IA2Object, IApplication
{
    /// <summary>
    /// suppressDispose makes Dispose a no-op, so only ForceDispose releases the application and its
    /// document.
    /// </summary>
    internal IA2Application(Accessible2Info editor, EditorInfo editorInfo) : base(suppressDispose: true)
    {
        AccessibleInfo = editor ?? throw new ArgumentNullException(nameof(editor));
        Editor = AccessibleInfo.Accessible;
        EditorInfo = editorInfo ?? throw new ArgumentNullException(nameof(editorInfo));
        // These virtual calls run before any subclass constructor body, so overrides must not rely
        // on subclass fields.
        Window = CreateWindow();
        Document = CreateDocument();
    }

    public override IA2Application Application => this;

    public Accessible2 Editor { get; }

    public IA2Window Window { get; }

    public IA2Document Document { get; }

    protected abstract IA2Document CreateDocument();

    /// <summary>
    /// Chrome and Gecko require an AccessibleTextInfo, otherwise the cast throws
    /// InvalidCastException; unknown editor types throw NotSupportedException.
    /// </summary>
    public static IA2Application Create(Accessible2Info editor, EditorInfo editorInfo)
    {
        ((WorkerThread)AutomationThread.Current).VerifyAccess();
        if (editor == null)
        {
            throw new ArgumentNullException(nameof(editor));
        }
        if (editorInfo == null)
        {
            throw new ArgumentNullException(nameof(editorInfo));
        }

        IA2Application application = editorInfo.Type switch
        {
            EditorType.Chrome => new ChromeApplication((AccessibleTextInfo)editor, editorInfo),
            EditorType.Gecko => new GeckoApplication((AccessibleTextInfo)editor, editorInfo),
            EditorType.LibreOffice => new LibreOfficeApplication(editor, editorInfo),
            _ => throw new NotSupportedException()
        };

        return application;
    }

    public Accessible2Info AccessibleInfo { get; }
    public EditorInfo EditorInfo { get; }

    public bool CanGetDistanceBetweenRangeEndpoints => false;
    public bool SupportsBoundingRectangles => true;
    public virtual bool SupportsInlineAssistant => true;

    /// <summary>
    /// Every app except LibreOffice reports support.
    /// </summary>
    public virtual bool SupportsRephraseOnDemand
    {
        get
        {
            switch (EditorInfo.App)
            {
                default:
                    return true;
                case EditorApp.LibreOffice:
                    return false;
            }
        }
    }

    public virtual bool SupportsReports => false;

    [IA2Operation]
    public bool IsAlive
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        get
        {
            try
            {
                return IsAliveCore();
            }
            catch
            {
                return false;
            }
        }
    }

    bool IApplication.AreHighlightRangesLive => false;

    public IDisposable OpenUndoContext(string name)
    {
        return null;
    }

    protected virtual IA2Window CreateWindow()
    {
        return new IA2Window(Editor, this);
    }

    /// <summary>
    /// Subclasses can add checks; LibreOffice also requires a readable state.
    /// </summary>
    protected virtual bool IsAliveCore()
    {
        return Editor.IsAlive();
    }

    /// <summary>
    /// The document is force-disposed first, because a plain Dispose may be suppressed.
    /// </summary>
    protected override void DisposeCore()
    {
        Document.ForceDispose();
        base.DisposeCore();
    }
}
