/*
 * Adapts the IA2 application to Gecko editors by overriding its document and window factories, so
 * both are built as Gecko types from the same editor.
 */
using AutomationCommon;
using IAccessible2Lib;
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using System.Windows.Forms;

namespace IA2Text;

internal class GeckoApplication : IA2Application
{
    public GeckoApplication(AccessibleTextInfo editor, EditorInfo editorInfo) : base(editor, editorInfo) { }

    protected override IA2Document CreateDocument()
    {
        // The editor must actually be an AccessibleText, or this cast throws.
        return new GeckoDocument((AccessibleText)Editor, this);
    }

    protected override IA2Window CreateWindow()
    {
        return new IA2Text.Gecko.GeckoWindow(Editor, this);
    }
}
