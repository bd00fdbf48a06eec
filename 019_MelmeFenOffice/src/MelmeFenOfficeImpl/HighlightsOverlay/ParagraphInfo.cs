/*
 * Carries measured layout data for one paragraph: pixel spacing, the line-spacing rule, inline
 * shapes, fields, equations and its size. Its methods estimate an expected height from the spacing
 * and compare sizes against a cached copy.
 */
using wdLineSpacing = Microsoft.Office.Interop.Word.WdLineSpacing;

namespace MelmeFen.HighlightsOverlay
{
    internal class ParagraphInfo
    {
        public int? EndOfParagraphYPosition { get; set; }

        public float SpaceBeforePixels { get; set; }

        public float SpaceAfterPixels { get; set; }

        public float LineSpacingPixels { get; set; }

        public wdLineSpacing LineSpacingRule { get; set; }

        public float LineSpacing { get; set; }

        public InlineShapeInfo[] InlineShapes { get; set; }

        public FieldInfo[] Fields { get; set; }

        public OMathInfo[] OMaths { get; set; }

        public int? Width { get; set; }

        public int? Height { get; set; }

        /// <summary>
        /// Predicts the height as one font line plus extra line spacing plus space after, scaled by
        /// zoom, and returns true when that exceeds the measured height by more than 2. Example:
        /// font 10, 1.5 lines (ratio 0.5), space after 4 and zoom 1 give 19, so 16 returns true and
        /// 17 returns false.
        /// </summary>
        public bool NoSpaceBetweenParagraphsOfSameStyle(int height, float fontHeight, float viewZoom)
        {
            var lineSpacingRatio = GetLineSpacingRatio();
            var heightBasedOnViewZoom = (fontHeight + ((float)((decimal)fontHeight * lineSpacingRatio)) + this.SpaceAfterPixels) * viewZoom;
            if (heightBasedOnViewZoom > (height + 2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the spacing beyond a single line: 0.5 for 1.5 lines, 1 for double, LineSpacing
        /// minus 1 for multiple, and 0 otherwise.
        /// </summary>
        public decimal GetLineSpacingRatio()
        {
            switch (LineSpacingRule)
            {
                case wdLineSpacing.wdLineSpaceSingle:
                case wdLineSpacing.wdLineSpaceExactly:
                    return 0;

                case wdLineSpacing.wdLineSpace1pt5:
                    return (decimal)(3.0 / 2.0) - 1;

                case wdLineSpacing.wdLineSpaceDouble:
                    return (decimal)(2.0 / 1.0) - 1;

                case wdLineSpacing.wdLineSpaceMultiple:
                    return (decimal)LineSpacing - 1;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// A null Width or Height on this paragraph never matches, so an unmeasured paragraph
        /// always counts as changed.
        /// </summary>
        public bool HasSameDimensions(ParagraphInfo cachedParagraph)
        {
            return Width != null &&
                   Height != null &&
                   Width == cachedParagraph.Width &&
                   Height == cachedParagraph.Height;
        }
    }
}
