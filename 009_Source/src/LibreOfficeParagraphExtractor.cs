/*
 * Lazily turns the document's direct accessible children into paragraphs, yielding one for each
 * child that exposes text and has the paragraph role, always with the list-item flag false.
 */
using AutomationCommon;
using ManagedIAccessible2;
using System.Collections.Generic;
using Windows.Win32.UI.Accessibility;
using Windows.Win32.Foundation;
using Windows.Win32;

namespace IA2Text
{
    internal partial class LibreOfficeParagraphExtractor : IParagraphExtractor
    {
        private const int IA2RoleParagraph = 0x41E;

        public IEnumerable<IA2Paragraph> GetParagraphs()
        {
            foreach (var accessible in _document.Accessible.GetChildren())
            {
                using (accessible)
                {
                    // Each child wrapper is disposed once enumeration moves past it, whether or
                    // not it produced a paragraph.
                    if (accessible.AsAccessibleText() is ManagedIAccessible2.AccessibleText accText && accText.Role == IA2RoleParagraph)
                    {
                        yield return new LibreOfficeParagraph(accText: accText, false, _document);
                    }
                }
            }
        }
    }
}
