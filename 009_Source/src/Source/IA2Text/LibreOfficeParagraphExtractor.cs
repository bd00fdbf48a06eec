/*
 * Yields a LibreOffice paragraph for each direct child of the document that has a text interface
 * and the paragraph role value.
 */
using System.Collections.Generic;
using ManagedIAccessible2;

namespace IA2Text;

internal partial class LibreOfficeParagraphExtractor : IParagraphExtractor
{
    private readonly LibreOfficeDocument _document;

    private const int ParagraphRole = 1054;

    public LibreOfficeParagraphExtractor(LibreOfficeDocument document)
    {
        _document = document;
    }

    public IEnumerable<IA2Paragraph> GetParagraphs()
    {
        foreach (Accessible child in _document.Accessible.GetChildren())
        {
            using (child)
            {
                AccessibleText accessibleText = child.AsAccessibleText();
                if (accessibleText != null)
                {
                    // Only direct children are checked; their descendants are not searched. Each
                    // child is disposed after it is handled.
                    if (accessibleText.Role == ParagraphRole)
                    {
                        yield return new LibreOfficeParagraph(accessibleText, false, _document);
                    }
                }
            }
        }
    }
}
