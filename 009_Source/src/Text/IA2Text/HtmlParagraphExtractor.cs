/*
 * Walks the children of the document's group accessible and turns each text-bearing child into an
 * IA2Paragraph. When a child does not qualify, the walk searches its descendants instead.
 * Enumeration is lazy, and each child accessible is disposed once its step is processed.
 */
using System.Collections.Generic;

using ManagedIAccessible2;

namespace IA2Text {
    // Extracts paragraphs from an HTML document, exposed via IAccessible2.
    internal partial class HtmlParagraphExtractor : IParagraphExtractor {

        public IEnumerable<IA2Paragraph> GetParagraphs() {
            return this.GetParagraphs(this.GetDocumentGroupAccessible(), true);
        }

        private IEnumerable<IA2Paragraph> GetParagraphs(Accessible2 ancestor, bool topLevel) {
            foreach(var el in ancestor.GetChildren()) {
                // The using block also runs if the caller stops enumerating while suspended inside
                // it.
                using(el) {
                    var textChild = el.AsAccessibleText();
                    if(textChild == null)
                        continue;

                    var info = new AccessibleTextInfo(textChild);

                    bool objectInfoLikelyInvalid, containsParagraphs;
                    var paraInfo = this.GetParagraphInfo(info, topLevel, out objectInfoLikelyInvalid,
                        out containsParagraphs);

                    bool yielded = false;
                    if(paraInfo != null) {
                        yield return new IA2Paragraph(textChild, paraInfo.IsListItem, _document);
                        yielded = true;
                    }

                    // Once a child reports that it contains paragraphs, all later siblings are
                    // skipped. A child that was yielded, or whose info is likely invalid, is not
                    // searched further.
                    if(containsParagraphs)
                        break;

                    if(yielded || objectInfoLikelyInvalid)
                        continue;

                    var descendants = this.GetDescendantParagraphs(el, false);
                    foreach(var descendantPara in descendants)
                        yield return descendantPara;
                }
            }
        }

        private IEnumerable<IA2Paragraph> FallbackToSingleParagraph() {
            yield return new IA2Paragraph(_document.Accessible, isListItem: false, document: _document);
        }

        private IEnumerable<IA2Paragraph> GetParagraphsFineGrainedEnough(Accessible2 docAccessible,
            bool useIARole) {

            // Yields one non-list paragraph spanning the whole document accessible, the same
            // result as FallbackToSingleParagraph.
            yield return new IA2Paragraph(_document.Accessible, isListItem: false, document: _document);
        }
    }

}
