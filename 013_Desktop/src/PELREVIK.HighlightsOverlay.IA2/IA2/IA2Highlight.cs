/*
 * Builds a highlight over an IA2 range. It passes the range and text to the base wrapper, then
 * sets the underline color and background style.
 */
namespace MelmeFen.WordHighlights
{
    using System.Drawing;
    using IA2Text;
    using Office;
    using HighlightsOverlay;

    public class IA2Highlight : IA2RangeWrapper
    {
        public IA2Highlight(IA2Range range, Color color, string originalText, RangeBackgroundStyle backgroundStyle = RangeBackgroundStyle.None)
            : base(range, originalText)
        {
            this.UnderlineColor = color;
            this.BackgroundStyle = backgroundStyle;
        }
    }
}
