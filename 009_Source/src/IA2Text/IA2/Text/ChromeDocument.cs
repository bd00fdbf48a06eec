/*
 * HTML document for Chrome editors, adding nothing to its base.
 */
using ManagedIAccessible2;

namespace IA2Text;

internal class ChromeDocument : HtmlDocument
{
    internal ChromeDocument(AccessibleText editor, IA2Application application)
        : base(editor, application)
    {
    }
}
