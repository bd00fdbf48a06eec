/*
 * Walks the children of a Chrome document's accessible and yields paragraphs lazily. A text child
 * becomes a paragraph when GetParagraphInfo recognises one. Otherwise, unless it is inline, its
 * descendants are searched instead. Children without a text interface are skipped.
 */
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using System.Collections.Generic;

namespace IA2Text
{
	internal partial class ChromeParagraphExtractor : IParagraphExtractor
	{
		public IEnumerable<IA2Paragraph> GetParagraphs()
		{
			return GetParagraphs(_document.Accessible, topLevel: true);
		}

		private IEnumerable<IA2Paragraph> GetDocumentParagraph()
		{
			yield return new IA2Paragraph(_document.Accessible, isListItem: false, _document);
		}

		private IEnumerable<IA2Paragraph> GetParagraphs(AccessibleText ancestor, bool topLevel)
		{
			Accessible[] children = ancestor.GetChildren();
			for (int i = 0; i < children.Length; i++)
			{
				Accessible child = children[i];
				// Each child is disposed when the loop moves past it, and also when the caller
				// stops enumerating early.
				using (Accessible p = child)
				{
					AccessibleText accessibleText = child.AsAccessibleText();
					if (accessibleText != null)
					{
						bool isInlineElement;
						ParagraphInfo paragraphInfo = GetParagraphInfo(new AccessibleTextInfo(accessibleText), topLevel, out isInlineElement);
						if (paragraphInfo != null)
						{
							yield return new IA2Paragraph(accessibleText, paragraphInfo.IsListItem, _document);
							// A matched child's descendants are not searched, so nothing inside a
							// recognised paragraph is yielded separately.
							continue;
						}
						if (!isInlineElement)
						{
							foreach (IA2Paragraph current in GetDescendantParagraphs(p, slow: false))
							{
								yield return current;
							}
						}
					}
				}
			}
		}
	}
}
