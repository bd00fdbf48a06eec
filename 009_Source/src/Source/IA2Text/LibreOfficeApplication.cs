/*
 * LibreOffice application wrapper that turns off the inline assistant, uses LibreOffice window and
 * document types, and tightens the alive check.
 */
using Accessibility;
using AutomationCommon;
using ManagedIAccessible2;

namespace IA2Text;

internal class LibreOfficeApplication : IA2Application
{
    public LibreOfficeApplication(Accessible2Info editor, EditorInfo editorInfo) : base(editor, editorInfo) { }

    public override bool SupportsInlineAssistant => false;

    protected override IA2Window CreateWindow() => new LibreOfficeWindow(Editor, this);

    protected override IA2Document CreateDocument() => new LibreOfficeDocument(Editor, this);

    protected override bool IsAliveCore()
    {
        if (base.IsAliveCore())
        {
            // A live editor whose state cannot be read still counts as not alive.
            return Editor.GetState().HasValue;
        }
        return false;
    }
}
