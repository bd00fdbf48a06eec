/*
 * Range over a whole document; its paragraphs are taken straight from the owning document's
 * paragraph list.
 */
using System.Collections.Generic;
using ManagedIAccessible2;

namespace IA2Text;

internal class DocumentRange : IA2Range
{
    public DocumentRange(AccessibleText accessible, IA2Document document, bool suppressDispose = false)
        : base(accessible, document, suppressDispose)
    {
    }

    public override IEnumerable<IA2Paragraph> GetParagraphs()
    {
        return Document.Paragraphs;
    }
}
