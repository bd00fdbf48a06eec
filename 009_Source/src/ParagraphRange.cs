/*
 * Range covering one whole paragraph. It starts at 0 and ends at the paragraph's current character
 * count, read on each access, and its bounds cannot be set.
 */
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using System;
using System.Runtime.CompilerServices;

namespace IA2Text
{
    internal partial class ParagraphRange : IA2Range
    {
        private readonly IA2Paragraph _para;

        public ParagraphRange(IA2Paragraph paragraph)
            : base(paragraph.Accessible, paragraph.Document)
        {
            this._para = paragraph;
        }

        #region Properties

        public override bool IsLive => true;

        public override int StartOffset
        {
            get => 0;
            // Bounds are tied to the paragraph, so setting either one throws
            // NotSupportedException.
            internal set => throw new NotSupportedException();
        }

        public override int EndOffset { [IA2Operation] get => _para.Accessible.NCharacters; internal set => throw new NotSupportedException(); }

        #endregion

        #region Methods

        [IA2Operation]
        public override IA2Paragraph GetParagraph()
        {
            return _para;
        }

        [IA2Operation]
        public override bool HasCaret()
        {
            // A non-negative caret offset on the start object means the caret lies in this
            // paragraph.
            return StartObject.CaretOffset >= 0;
        }

        #endregion
    }
}
