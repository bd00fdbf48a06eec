/*
 * Specializes the IAccessible2 document for HTML editors. The root accessible is treated as text,
 * paragraph discovery is handed to HtmlParagraphExtractor, and the caret range wraps whichever
 * accessible currently holds the caret, or is null when none does.
 */
using System.Collections.Generic;

using ManagedIAccessible2;

using AutomationCommon;

namespace IA2Text {

    internal abstract class HtmlDocument : IA2Document {

        protected HtmlDocument(Accessible2 editor, IA2Application application)
            : base(editor, application) { }

        internal new AccessibleText Accessible {
            get { return (AccessibleText)base.Accessible; }
        }

        internal HtmlEditorType HtmlEditorType {
            // When the application's editor info reports no HTML editor type, the enum's default
            // value is used instead of null.
            get { return Application.EditorInfo.HtmlEditorType ?? default(HtmlEditorType); }
        }

        protected override IEnumerable<IA2Paragraph> GetParagraphs() {
            return new HtmlParagraphExtractor(this).GetParagraphs();
        }

        protected override IA2Range GetCaretRangeCore() {
            var caretAccessible = this.GetAccessibleWithCaret(this.Accessible, out int hypertextOffset);
            if (caretAccessible != null)
                return new CaretRange(caretAccessible, this);

            return null;
        }

    }

}
