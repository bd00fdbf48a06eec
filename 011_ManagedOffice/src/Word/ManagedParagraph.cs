/*
 * Wraps one Word paragraph and hands out wrapped views of its range, format, style and
 * neighbouring paragraphs, plus its ParaID and TextID, and lets callers assign a new style.
 */
using PRITENOTextObjectModel;
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
    public class ManagedParagraph : ManagedObject
    {
        public Paragraph ManagedObject => InnerObject as Paragraph;

        /// <summary>
        /// The range is tagged with the origin para.
        /// </summary>
        public ManagedRange Range => Wrap(ManagedObject.Range, x => new ManagedRange(x, "para"));
        public ManagedParagraphFormat Format => Wrap(ManagedObject.Format, x => new ManagedParagraphFormat(x));
        /// <summary>
        /// Word returns Style as an untyped value, so it is cast with as before wrapping.
        /// </summary>
        public ManagedStyle Style => Wrap(ManagedObject.Style as Style, x => new ManagedStyle(x));
        public ManagedParagraph NextParagraph => Wrap(ManagedObject.Next(), x => new ManagedParagraph(x));
        public ManagedParagraph PreviousParagraph => Wrap(ManagedObject.Previous(), x => new ManagedParagraph(x));
        public int ParaID => ManagedObject.ParaID;
        public int TextID => ManagedObject.TextID;

        public ManagedParagraph(Paragraph comObject) : base(comObject) { }

        /// <summary>
        /// Takes object because Word accepts a style name, a built-in style constant or a Style
        /// object here.
        /// </summary>
        public void SetStyle(object prop)
        {
            ManagedObject.Style = prop;
        }
    }
}
