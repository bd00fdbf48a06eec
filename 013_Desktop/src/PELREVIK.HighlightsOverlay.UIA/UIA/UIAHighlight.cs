/*
 * Wraps a UIARange as a highlight whose underline uses the given color, with an optional
 * background style that defaults to None.
 */
namespace MelmeFen.WordHighlights
{
    using Office;
    using System.Drawing;
    using UIAText;

    public class UIAHighlight : UIARangeWrapper
    {
        public UIAHighlight(UIARange range, Color color, string originalText, RangeBackgroundStyle backgroundStyle = RangeBackgroundStyle.None)
            : base(range, originalText)
        {
            this.UnderlineColor = color;
            this.BackgroundStyle = backgroundStyle;
        }
    }
}
