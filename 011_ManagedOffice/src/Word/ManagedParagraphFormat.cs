/*
 * Read-only wrapper over a Word ParagraphFormat that exposes line spacing and the space before and
 * after values exactly as Word reports them.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
    public class ManagedParagraphFormat : ManagedObject
    {
        public ParagraphFormat ManagedObject => InnerObject as ParagraphFormat;

        public float LineSpacing => ManagedObject.LineSpacing;
        public WdLineSpacing LineSpacingRule => ManagedObject.LineSpacingRule;
        public int SpaceAfterAuto => ManagedObject.SpaceAfterAuto;
        public float SpaceAfter => ManagedObject.SpaceAfter;
        public float SpaceBefore => ManagedObject.SpaceBefore;
        public int SpaceBeforeAuto => ManagedObject.SpaceBeforeAuto;
        /// <summary>
        /// Duplicate yields a separate ParagraphFormat copy from Word, wrapped in its own
        /// ManagedParagraphFormat.
        /// </summary>
        public ManagedParagraphFormat Duplicate => Wrap(ManagedObject.Duplicate, x => new ManagedParagraphFormat(x));

        public ManagedParagraphFormat(ParagraphFormat comObject) : base(comObject) { }

    }
}
