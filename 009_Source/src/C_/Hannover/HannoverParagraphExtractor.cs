/*
 * Yields the Hannover document's direct children that have the paragraph role, with no recursion
 * into deeper levels. Children without a text interface are skipped, and no paragraph is marked as
 * a list item.
 */
using System.Collections.Generic;
using ManagedIAccessible2;

namespace IA2Text
{
    internal class HannoverParagraphExtractor : IParagraphExtractor
    {
        /// <summary>
        /// Compared against each child's role.
        /// </summary>
        private const int IA2_ROLE_PARAGRAPH = 0x41E;

        private readonly HannoverDocument _document;

        public HannoverParagraphExtractor(HannoverDocument document)
        {
            _document = document;
        }

        public IEnumerable<IA2Paragraph> GetParagraphs()
        {
            foreach (var child in _document.Accessible.GetChildren())
            {
                // Each child is disposed once its iteration ends, whether or not it was yielded.
                using (child)
                {
                    var text = child.AsAccessibleText();
                    if (text is null)
                    {
                        continue;
                    }

                    if (text.Role == IA2_ROLE_PARAGRAPH)
                    {
                        yield return new(text, false, _document);
                    }
                }
            }
        }
    }
}
