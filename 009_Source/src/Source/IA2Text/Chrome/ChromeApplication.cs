/*
 * Application wrapper for Chrome-based editors that reports support for reports, builds a
 * ChromeDocument over the editor's text and picks an Obsidian-specific window when the editor is
 * Obsidian.
 */
using Accessibility;
using AutomationCommon;
using IAccessible2Lib;
using ManagedIAccessible2;
using PRITENOTextObjectModel;

namespace IA2Text;

internal class ChromeApplication : IA2Application
{
    public ChromeApplication(AccessibleTextInfo editor, EditorInfo editorInfo) : base(editor, editorInfo) { }

    public override bool SupportsReports => true;

    /// <summary>
    /// The cast assumes the editor is AccessibleText, which IA2Application.Create ensures by
    /// passing an AccessibleTextInfo for Chrome.
    /// </summary>
    protected override IA2Document CreateDocument() => new ChromeDocument((AccessibleText)Editor, this);

    protected override IA2Window CreateWindow()
    {
        IA2Window window;
        // Runs from the base constructor, before the Document is created.
        if (EditorInfo.App == EditorApp.Obsidian)
        {
            window = new IA2Text.Chrome.ObsidianWindow(Editor, this);
        }
        else
        {
            window = base.CreateWindow();
        }
        return window;
    }
}
