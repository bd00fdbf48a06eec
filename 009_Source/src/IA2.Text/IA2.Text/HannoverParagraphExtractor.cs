/*
 * Yields a non-list paragraph for each direct child of the document accessible that exposes text
 * and has role 1054. Each child is disposed once it has been checked. Other children and deeper
 * levels are ignored.
 */
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using IAccessible2Lib;
using System.Collections.Generic;

namespace IA2Text
{

	internal class HannoverParagraphExtractor : IParagraphExtractor
	{
		public IEnumerable<IA2Paragraph> GetParagraphs()
		{
			Accessible[] children = ((Accessible)_document.Accessible).GetChildren();
			for (int num = 0; num < children.Length; num++)
			{
				Accessible paragraphObj = children[num];
				using (Accessible p = paragraphObj)
				{
					AccessibleText accessibleText = paragraphObj.AsAccessibleText();
					if (accessibleText == null)
					{
						continue;
					}
					if (((Accessible2)accessibleText).Role == 1054)
					{
						yield return new IA2Paragraph(accessibleText, isListItem: false, _document);
					}
				}
			}
		}
	}
}
