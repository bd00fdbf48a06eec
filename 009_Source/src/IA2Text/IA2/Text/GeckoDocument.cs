/*
 * HTML document that finds the caret by asking its Accessible2 root for the object holding the
 * caret and its offset, returned as accessible text.
 */
using ManagedIAccessible2;

namespace IA2Text;

internal class GeckoDocument : HtmlDocument
{
    internal GeckoDocument(AccessibleText editor, IA2Application application)
        : base(editor, application)
    {
    }

    protected override AccessibleText GetAccessibleWithCaret(AccessibleText acc, out int caretOffset)
    {
        return ((Accessible2)Accessible)
            .GetAccessibleWithCaret(out caretOffset)
            .AsAccessibleText();
    }
}
