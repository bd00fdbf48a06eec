using System.Drawing;
using ManagedOffice;
using MelmeFen.Office;

namespace MelmeFen.WordHighlights
{
    /// <summary>
    /// A highlighted Word range drawn by the overlay: a <see cref="WordRange"/>
    /// with the colour and the underline and background styles to draw it with.
    /// </summary>
    public class WordOverlayHighlight : WordRange
    {
        // hideProofing: the callers' wish that Word's own proofing marks be hidden under the highlight; the overlay draws over the
        // document and does not change it, so nothing here uses it.
        public WordOverlayHighlight(ManagedRange range, Color color, bool followedBySameRange, string originalText, bool hideProofing,
            RangeUnderlineStyle underlineStyle = RangeUnderlineStyle.WavyDoubleLine, RangeBackgroundStyle backgroundStyle = RangeBackgroundStyle.None)
            : base(range, followedBySameRange, originalText)
        {
            UnderlineColor = color;
            UnderlineStyle = underlineStyle;
            BackgroundStyle = backgroundStyle;
        }
    }
}
