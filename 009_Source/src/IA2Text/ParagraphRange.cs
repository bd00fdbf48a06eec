using System.Runtime.CompilerServices;

namespace IA2Text
{
    /// <summary>
    /// A range that is backed by a paragraph.  If the accessible is actually a paragraph Document accessible,
    /// then its backing IA2Paragraph will be the whole document. (Then it won't stringify.)
    /// </summary>
    class ParagraphRange : IA2Range
    {
        public ParagraphRange(IA2Paragraph paragraph) : base(paragraph.Accessible, paragraph.Document, serialize:false)
        {
            _para = paragraph;
        }

        [IA2Operation]
        public override IA2Paragraph GetParagraph()
        {
            return _para;
        }

        [IA2Operation]
        public override bool HasCaret()
        {
            return Accessible.CaretOffset >= 0;
        }
    }
}
