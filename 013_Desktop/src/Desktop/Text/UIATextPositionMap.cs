/*
 * Builds a position map over a single UI Automation text range and turns character offsets into
 * highlight objects for that range. The constructor stores the range and reads its text at once.
 * Highlight requests come in through the base class's GetRange, which hands them to GetRangeCore
 * here.
 */
using System.Drawing;
using MelmeFen.Office;
using MelmeFen.ViewModels.Interfaces;
using MelmeFen.WordHighlights;
using PRITENOTextObjectModel;
using UIAText;

namespace MelmeFen.Text
{
    /// <summary>
    /// A simple text position map that only supports one contiguous piece of text
    /// without formatting nor other language text
    /// </summary>
    class UIATextPositionMap : SimpleTextPositionMap
    {
        private readonly UIARange _range;

        /// <summary>
        /// Assigns _range before calling Refresh, because Refresh reads _range.Text and the field
        /// would still be null otherwise.
        /// </summary>
        public UIATextPositionMap(UIARange range) : base(range)
        {
            _range = range;

            Refresh();
        }

        protected override IOfficeRange GetRangeCore(ISelectionWrapper doc, int startPos, int endPos,
            Color color, string originalText, bool hideProofing, RangeUnderlineStyle underlineStyle = RangeUnderlineStyle.HIGHLIGHT)
        {
            try
            {
                // endPos is lowered by one before the lookup, so offsets 3 and 8 reach
                // GetHighlightRange as 3 and 7. A null result yields null rather than a highlight.
                var highlightRange = GetHighlightRangeImpl(startPos, endPos - 1, originalText);
                return highlightRange != null ? new UIAHighlight(highlightRange, color, originalText) : null;
            }
            catch
            {
                
            }

            // Reached when the lookup throws, so any failure gives null to the caller instead of
            // an exception.
            return null;
        }

        protected override void Refresh()
        {
            Text = _range.Text;
        }

        private UIARange GetHighlightRangeImpl(int start, int end, string text)
        {
            return _range.GetHighlightRange(start, end, text);
        }
    }
}
