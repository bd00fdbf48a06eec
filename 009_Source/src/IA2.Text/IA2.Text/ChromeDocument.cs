/*
 * Chrome document over an editor accessible. It classifies the HTML editor kind once at
 * construction and finds the caret by looking up the accessible that holds it. Paragraph discovery
 * is delegated to ChromeParagraphExtractor.
 */
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using System.Collections.Generic;
using System.Runtime;

namespace IA2Text
{
	internal class ChromeDocument : IA2Document
	{
		internal AccessibleText Accessible => (AccessibleText)(object)base.Accessible;

		internal ChromeDocument(AccessibleText editor, IA2Application application)
			: base(editor, application)
		{
			HtmlEditorType = DetermineEditorType();
		}

		protected override IEnumerable<IA2Paragraph> GetParagraphs()
		{
			return new ChromeParagraphExtractor(this).GetParagraphs();
		}

		protected override IA2Range GetCaretRangeCore()
		{
			int absoluteOffsetInContainer;
			// The absolute offset is not used here. A null accessible means no caret was found,
			// and the method then returns null.
			AccessibleText accessibleWithCaret = GetAccessibleWithCaret(Accessible, out absoluteOffsetInContainer);
			if (accessibleWithCaret != null)
			{
				return new CaretRange(accessibleWithCaret, this);
			}
			return null;
		}

		private HtmlEditorType DetermineEditorType()
		{
			// The checks run in order and the first match wins, so an input or textarea is never
			// classed as Quill whatever its class attribute.
			var accessibleTextInfo = new AccessibleTextInfo(Accessible);
			if (accessibleTextInfo.IsTag("input"))
			{
				return HtmlEditorType.Input;
			}
			if (accessibleTextInfo.IsTag("textarea"))
			{
				return HtmlEditorType.Textarea;
			}
			if (accessibleTextInfo.HasClass("ql-editor"))
			{
				return HtmlEditorType.Quill;
			}
			return HtmlEditorType.Default;
		}
	}
}
