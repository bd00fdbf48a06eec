/*
 * Computes where highlight rectangles for a Word range should be drawn over a window. The public
 * GetHighlightPositions either shifts stored positions by how far the range has moved, or
 * recomputes them. Recomputing measures the range's first and last characters, splits the range
 * into lines, and sizes each line from its font height and its paragraph's spacing, inline shapes
 * and line spacing rule. Each line is then offset by the window origin and divided by the DPI
 * scale. Paragraph data is cached per HighlighterCache and, through the shared
 * _longTermParagraphsCache, across caches; any exception makes the public method return an empty
 * list.
 */
namespace MelmeFen.HighlightsOverlay
{
    using ManagedOffice;
    using MelmeFen.Dpi;
    using MelmeFen.Highlights;
    using MelmeFen.Office;
    using MelmeFen.Realtime;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Rect = System.Windows.Rect;

    /// <summary>
    /// Holds the only per-instance state, the long-term paragraph dictionary, which every cache
    /// created by this instance shares.
    /// </summary>
    internal class HighlightPositionCalculator : IHighlightPositionCalculator
    {
        /// <summary>
        /// Snapshot of the rectangle that wnd.GetPoint reports for a range; record value equality
        /// lets GetParagraphInfo test an unmeasured instance against default.
        /// </summary>
        private readonly record struct RangePosition : IEquatable<RangePosition>
        {
            public readonly int Left;
            public readonly int Top;
            public readonly int Width;
            public readonly int Height;

            /// <summary>
            /// Each construction makes one GetPoint call on the window, which can throw a
            /// COMException that GetParagraphInfo catches for paragraph ends.
            /// </summary>
            public RangePosition(ManagedWindow wnd, ManagedRange range)
            {
                wnd.GetPoint(out int left, out int top, out int width, out int height, range);
                this.Left = left;
                this.Top = top;
                this.Width = width;
                this.Height = height;
            }
        }

        /// <summary>
        /// Used to store positions for ranges or paragraphs that don't appear to change. This cache is persisted across
        /// calls to <see cref="GetHighlightPositions(IOfficeRange,IHighlighterCache,IOverlaidWindow,double,double,bool)"/>
        /// </summary>
        private readonly Dictionary<int, ParagraphInfo> _longTermParagraphsCache = new();
        /// <summary>
        /// One shared instance is returned for every empty or failed result across all calls, so
        /// callers must treat it as read-only.
        /// </summary>
        private static readonly List<HighlightPosition> _EmptyHighlightPositions = new();

        public HighlightPositionCalculator()
        {
        }

        /// <summary>
        /// Each new cache gets its own short-term data but receives this instance's long-term
        /// paragraph dictionary, so paragraph entries outlive any single cache.
        /// </summary>
        public IHighlighterCache CreateHighlighterCache()
        {
            return new HighlighterCache(_longTermParagraphsCache);
        }

        /// <summary>
        /// Returns window-relative, DPI-divided rectangles, one per line of the highlight, or the
        /// shared empty list when the range is null or anything throws.
        /// </summary>
        public IReadOnlyList<HighlightPosition> GetHighlightPositions(
            IOfficeRange highlight,
            IHighlighterCache highlighterCache,
            IOverlaidWindow window,
            double relativeTop,
            double relativeLeft,
            bool canJustMoveRelative)
        {
            try
            {
                // Fast path: with earlier positions available, they are shifted instead of
                // re-measuring lines, paragraphs and fonts.
                if (canJustMoveRelative && highlight.Positions != null && highlight.Positions.Any())
                {
                    return UpdatePositionsRelative(highlight, window);
                }

                // A highlight whose range is null falls through to the empty list.
                if (highlight.GetRange() != null)
                {
                    var zoom = highlighterCache.GetViewZoom(window);

                    var cache = highlighterCache;

                    // The scale is supplied as a delegate, so window.GetScale runs only if the
                    // cache invokes it.
                    var dpiScale = highlighterCache.GetDpiScale(() => window.GetScale().X);

                    // The casts require the concrete HighlighterCache and ManagedWindow; any other
                    // implementation throws into the catch below and yields an empty list.
                    var positionInfo = GetHighlightPositions(highlight, (HighlighterCache)cache, (ManagedWindow)window.Window, zoom, highlight.Offset, dpiScale);
                    foreach (var info in positionInfo)
                    {
                        // Records the unoffset, unscaled rectangle before the two steps below
                        // replace Position; both steps copy AbsolutePosition through unchanged.
                        info.AbsolutePosition = info.Position;
                    }

                    // The offset is subtracted before dividing, so relativeTop and relativeLeft
                    // must be in the same undivided units as GetPoint. Example: Left 300,
                    // relativeLeft 100, dpiScale 1.5 gives (300 - 100) / 1.5 = 133.3.
                    positionInfo = OffsetPositionsForWindow(positionInfo, relativeTop, relativeLeft).ToList();
                    positionInfo = ScaleForDpi(positionInfo, dpiScale).ToList();

                    return positionInfo;
                }
            }
            catch
            {
                // Any failure, including COM errors from Word, hides the highlight instead of
                // propagating.
                return _EmptyHighlightPositions;
            }
            return _EmptyHighlightPositions;
        }

        /// <summary>
        /// Measures the whole range once and moves every stored line rectangle by the same amount.
        /// </summary>
        private static List<HighlightPosition> UpdatePositionsRelative(IOfficeRange highlight, IOverlaidWindow window)
        {
            var rangePosition = new RangePosition((ManagedWindow)window.Window, (ManagedRange)highlight.GetRange());
            return highlight.Positions.Select(x => UpdatePositionRelative(x, window, rangePosition)).ToList();
        }

        /// <summary>
        /// The move is the range's change in Top and Left since the stored LastTop and LastLeft,
        /// divided by the window's X scale. Example: Top moving from 200 to 230 at scale 1.5 adds
        /// 20 to Position.Top. Size is kept, the new range Top and Left become the next baseline,
        /// and AbsolutePosition is reset to an empty Rect.
        /// </summary>
        private static HighlightPosition UpdatePositionRelative(HighlightPosition position, IOverlaidWindow window, RangePosition rangePosition)
        {
            var topDelta = rangePosition.Top - position.LastTop;
            var leftDelta = rangePosition.Left - position.LastLeft;

            var zoom = window.GetScale().X;

            var topDeltaScaled = topDelta / zoom;
            var leftDeltaScaled = leftDelta / zoom;

            return new HighlightPosition(position.Position.Left + leftDeltaScaled, position.Position.Top + topDeltaScaled,
                position.Position.Width, position.Position.Height, rangePosition.Top, rangePosition.Left, new Rect());
        }

        /// <summary>
        /// Lazy; the caller materialises it with ToList straight away.
        /// </summary>
        private static IEnumerable<HighlightPosition> ScaleForDpi(List<HighlightPosition> alertPositionInfo, float dpiScale)
        {
            return alertPositionInfo.Select(x => ScaleForDpi(x, dpiScale));
        }

        /// <summary>
        /// Divides all four sides by the scale; for example 150 by 30 at 1.5 becomes 100 by 20.
        /// LastTop, LastLeft and AbsolutePosition are copied unchanged.
        /// </summary>
        private static HighlightPosition ScaleForDpi(HighlightPosition alertPositionInfo, float dpiScale)
        {
            return new(alertPositionInfo.Position.Left / dpiScale, alertPositionInfo.Position.Top / dpiScale,
                alertPositionInfo.Position.Width / dpiScale, alertPositionInfo.Position.Height / dpiScale, alertPositionInfo.LastTop, alertPositionInfo.LastLeft, alertPositionInfo.AbsolutePosition);
        }

        /// <summary>
        /// Shifts each rectangle by the window origin; Position.Y is the same value as
        /// Position.Top.
        /// </summary>
        private static IEnumerable<HighlightPosition> OffsetPositionsForWindow(List<HighlightPosition> highlightPositions, double top, double left)
        {
            return highlightPositions.Select(x => new HighlightPosition(x.Position.Left - left, x.Position.Y - top,
                x.Position.Width, x.Position.Height, x.LastTop, x.LastLeft, x.AbsolutePosition));
        }

        /// <summary>
        /// Builds one line's rectangle: an explicit fractional offset wins, otherwise the highlight
        /// is placed at the bottom of the line's GetPoint box, less trailing paragraph space, line
        /// spacing and inline shape spacing.
        /// </summary>
        static HighlightPosition GetHighlightPositionInfoFromRangePosition(ManagedRange range, RangePosition rangePosition, ParagraphInfo paragraphInfo,
            HighlighterCache cache, float viewZoom, RectangleF positionOffset, int lastTop, int lastLeft, float dpiScale)
        {
            // An all-zero offset means no offset was set.
            if (positionOffset != default(Rectangle))
            {
                return GetHighlightPositionFromPositionOffset(positionOffset, rangePosition, lastTop, lastLeft);
            }

            float height = rangePosition.Height;

            var additionalMarginHeight = 0f;
            float lineSpacing = 0f;
            float spacingAboveShape = 0f;

            // The font height comes from the whole highlight range, so every line of one highlight
            // uses the same height.
            var fontHeight = GetFontHeight(range, cache, dpiScale);
            if (fontHeight > 0)
            {
                height = fontHeight * viewZoom;
            }

            // A line whose top equals the top of the paragraph's last character is the paragraph's
            // last line, so the space after the paragraph is removed from it. The pixel value is
            // truncated first: 13.3 at zoom 1.2 and scale 1.5 gives 13 * 1.2 * 1.5 = 23.4.
            if (rangePosition.Top == paragraphInfo.EndOfParagraphYPosition)
            {
                additionalMarginHeight += (int)paragraphInfo.SpaceAfterPixels * viewZoom * dpiScale;
            }

            lineSpacing = GetLineSpacing(paragraphInfo, fontHeight) * viewZoom;
            spacingAboveShape = GetShapeSpacing(paragraphInfo, rangePosition, fontHeight);

            // Removes the last-line margin again when ParagraphInfo reports no space between
            // same-style paragraphs for these sizes.
            if (rangePosition.Top == paragraphInfo.EndOfParagraphYPosition &&
                paragraphInfo.NoSpaceBetweenParagraphsOfSameStyle(rangePosition.Height, fontHeight, viewZoom))
            {
                additionalMarginHeight = 0;
            }

            // Example: box Top 100 and Height 40, no margin, height 18, line spacing 4 and no
            // shape spacing give 100 + 40 - 0 - 18 - 4 - 0 = 118.
            var top = rangePosition.Top + rangePosition.Height - additionalMarginHeight - height - lineSpacing - spacingAboveShape;
            return new HighlightPosition(rangePosition.Left, top,
                rangePosition.Width, height, lastTop, lastLeft, new Rect());
        }

        /// <summary>
        /// Offset fields are fractions of the measured range box.
        /// </summary>
        private static HighlightPosition GetHighlightPositionFromPositionOffset(
            RectangleF positionOffset,
            RangePosition range,
            double lastTop,
            double lastLeft)
        {
            var width = range.Width;
            var height = range.Height;
            // Example: range Left 100 and Width 200 with offset Left 0.25 and Width 0.5 give left
            // 150 and width 100.
            var left =  range.Left + (width * positionOffset.Left);
            var top = range.Top + (height * positionOffset.Top);
            var resultingWidth =  range.Width * positionOffset.Width;
            var resultingHeight =  range.Height * positionOffset.Height;

            return new HighlightPosition(left, top,
                resultingWidth, resultingHeight, lastTop, lastLeft, new Rect());
        }

        /// <summary>
        /// Gets the spacing above the rangePosition's shapes
        /// </summary>
        /// <returns>The space above the rangePosition's shapes</returns>
        static float GetShapeSpacing(ParagraphInfo paragraphInfo, RangePosition rangePosition, float fontHeight)
        {
            // Only shapes whose top matches this line's top count. A null shape array yields zero.
            float maxSpacing = 0;
            if (paragraphInfo.InlineShapes != null)
            {
                // Starting the maximum at zero means negative values from shapes shorter than the
                // font never lower the result.
                foreach (var shape in paragraphInfo.InlineShapes.Where(x => x.Position.Top == rangePosition.Top))
                {
                    maxSpacing = Math.Max(GetShapeBelow(shape, fontHeight), maxSpacing);
                }
            }

            return maxSpacing;
        }

        static float GetShapeBelow(InlineShapeInfo inlineShapeInfo, float fontHeight)
        {
            var _ = inlineShapeInfo.ShapeType;
            // Half of how much taller the shape is than the font; a 60 pixel shape with a 20 pixel
            // font gives 20.
            return ((float)inlineShapeInfo.Height - fontHeight) / 2;
        }

        /// <summary>
        /// Feeds GetHighlightPositionInfoFromRangePosition, which multiplies the result by the view
        /// zoom.
        /// </summary>
        static float GetLineSpacing(ParagraphInfo paragraphInfo, float fontHeight)
        {
            // The at-least rule uses the paragraph's stored value as it is; every other rule
            // scales the font height by GetLineSpacingRatio, computed in decimal.
            if (paragraphInfo.LineSpacingRule == Microsoft.Office.Interop.Word.WdLineSpacing.wdLineSpaceAtLeast)
            {
                return paragraphInfo.LineSpacing;
            }
            else
            {
                return (float)(paragraphInfo.GetLineSpacingRatio() * (decimal)fontHeight);
            }
        }

        /// <summary>
        /// Any exception while reading the size gives 0.
        /// </summary>
        static float GetFontSize(ManagedFont font)
        {
            try
            {
                return font.Size;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Any exception gives an empty name, which makes GetFontHeight skip measuring and return
        /// 12.
        /// </summary>
        static string GetFontName(ManagedFont font)
        {
            try
            {
                return font.Name;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns a pixel height for the range's font, cached per HighlighterCache under size text
        /// plus name, for example "11Calibri". If neither the named family nor the default family
        /// can be built, it returns the raw point size uncached. An empty name, a size of 10000 or
        /// more, or any failure while measuring returns 12, also uncached.
        /// </summary>
        static float GetFontHeight(ManagedRange range, HighlighterCache cache, float dpiScale)
        {
            // Measures a sample alphabet with TextRenderer and rescales by the given scale over
            // the primary screen's scale; 20 pixels at scale 1.5 with a primary scale of 1.0 gives
            // 30.
            float MeasureTextHeight(Font font, float scale)
            {
                float MStextDpiScale = DpiContext.Singleton().GetDpiScaleForScreen(Screen.PrimaryScreen);
                var measureString = TextRenderer.MeasureText("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz", font);
                float height = measureString.Height * ( scale / MStextDpiScale );
                return height;
            }

            // The Word font wrapper is disposed on every path, including the cache hit.
            using (ManagedFont font = range.Font)
            {
                var size = GetFontSize(font);
                var name = GetFontName(font);
                // The lookup comes before the size and name checks, so only measured heights are
                // ever found here.
                if (cache != null && cache.FontHeights.TryGetValue(size.ToString() + name, out var height))
                {
                    return height;
                }
                Font systemFont = null;
                try
                {
                    if (!string.IsNullOrEmpty(name) && size < 10000)
                    {
                        try
                        {
                            // GraphicsUnit.Point keeps the GDI font in the same unit as Word's
                            // font size.
                            systemFont = new Font(new FontFamily(name), size, FontStyle.Regular, GraphicsUnit.Point);
                        }
                        catch
                        {
                            try
                            {
                                // An unknown or failing family falls back to the system default
                                // family at the same size.
                                systemFont = new Font(SystemFonts.DefaultFont.FontFamily, size, FontStyle.Regular, GraphicsUnit.Point);
                            }
                            catch
                            {
                                return size;
                            }
                        }

                        // The finally below disposes the GDI font after measuring, including on
                        // this return.
                        height = MeasureTextHeight(systemFont, dpiScale);
                        if (cache != null)
                        {
                            cache.FontHeights[size.ToString() + name] = height;
                        }
                        return height;
                    }
                }
                catch
                {
                }
                finally
                {
                    systemFont?.Dispose();
                }

                // Reached for an empty name, a size of 10000 or more, or an exception swallowed
                // above.
                return 12;
            }
        }

        /// <summary>
        /// Decides whether the range spans one line by comparing the tops of its first and last
        /// characters, then builds one rectangle per line.
        /// </summary>
        static List<HighlightPosition> GetHighlightPositions(IOfficeRange officeRange, HighlighterCache cache, ManagedWindow wnd, float viewZoom, RectangleF offsetPosition, float dpiScale)
        {
            ManagedRange range = (ManagedRange)officeRange.GetRange();

            var startIndex = range.Start;
            var endIndex = range.End;
            // Empty or inverted ranges return the shared empty list without touching Word.
            if (startIndex >= endIndex)
            {
                // Word sometimes throws exceptions if we try to get point sizes sometimes on empty ranges.
                return _EmptyHighlightPositions;
            }

            using ManagedRange tempRange = range.Duplicate("hpc3");

            // One temporary range is reused: it is measured on the first character, then moved to
            // the last character and measured again.
            tempRange.SetRange(startIndex, startIndex + 1);
            RangePosition rangePosStart = new(wnd, tempRange);

            tempRange.SetRange(endIndex - 1, endIndex);
            RangePosition rangePosEnd = new(wnd, tempRange);

            // Equal tops mean one line, which lets SplitRangeByLines skip the word-by-word walk.
            bool allOnOneLine = rangePosStart.Top == rangePosEnd.Top;

            var positions = GetHighlightPositionsFromRange(wnd, officeRange, allOnOneLine, cache, viewZoom, offsetPosition, dpiScale);

            return positions;
        }

        /// <summary>
        /// The whole range's Top and Left become every line's LastTop and LastLeft, the baseline
        /// UpdatePositionRelative later moves from.
        /// </summary>
        static List<HighlightPosition> GetHighlightPositionsFromRange(ManagedWindow wnd,
            IOfficeRange officeRange, bool allOnOneLine, HighlighterCache cache, float viewZoom, RectangleF positionOffset, float dpiScale)
        {
            ManagedRange range = (ManagedRange)officeRange.GetRange();
            RangePosition rangePos = new(wnd, range);

            var result = new List<HighlightPosition>();
            // Paragraph data is loaded once per highlight and shared by every line.
            var paragraphInfo = GetParagraphInfo(officeRange, wnd, cache);

            foreach (ManagedRange subRange in SplitRangeByLines(wnd, range, allOnOneLine))
            {
                // SplitRangeByLines yields new duplicates that the caller owns, so each one is
                // disposed after being measured.
                using (ManagedRange tempRange = subRange)
                {
                    var info = GetHighlightPositionInfoFromRangePosition(range, new RangePosition(wnd, tempRange), paragraphInfo, cache, viewZoom, positionOffset, rangePos.Top, rangePos.Left, dpiScale);
                    result.Add(info);
                }
            }
            return result;
        }


        /// <summary>
        /// Builds or reuses layout data for the highlight's paragraph, keyed by the paragraph's
        /// start character. A short-term hit returns at once. A long-term entry is reused only if
        /// HasSameDimensions matches a fresh measurement; otherwise a new entry goes into both
        /// caches and is completed with shapes, fields, math zones and spacing.
        /// </summary>
        static ParagraphInfo GetParagraphInfo(IOfficeRange officeRange, ManagedWindow wnd, HighlighterCache cache)
        {
            ParagraphInfo paragraphInfo = new();

            ManagedRange paraRange = (ManagedRange)officeRange.GetParagraphRange();
            ManagedApplication app = null;
            try
            {
                var paraRangeStart = paraRange.Start;
                var paraRangeEnd = paraRange.End;

                // Start and End are read inside the try so the finally still disposes paraRange if
                // they throw.
                if (cache != null && cache.ParaInfos.TryGetValue(paraRangeStart, out var res))
                {
                    return res;
                }

                using (ManagedRange tempRange = paraRange.Duplicate("hpc2"))
                {
                    // Positions stay default when measurement fails, and the width and height
                    // below are then skipped.
                    RangePosition paraRangePosStart = new(), paraRangePosEnd = new();

                    tempRange.SetRange(paraRangeStart, paraRangeStart + 1);
                    // Only COMException is swallowed here; other exceptions reach the public
                    // method, which returns an empty list.
                    try
                    {
                        paraRangePosStart = new RangePosition(wnd, tempRange);
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                    }

                    tempRange.SetRange(paraRangeEnd - 1, paraRangeEnd);
                    try
                    {
                        paraRangePosEnd = new RangePosition(wnd, tempRange);
                        // The top of the last character marks the paragraph's last line for the
                        // trailing-space logic.
                        paragraphInfo.EndOfParagraphYPosition = paraRangePosEnd.Top;
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                    }

                    // Example: start Left 100 and Top 200, end Left 400, Width 8, Top 260 and
                    // Height 20 give width 308 and height 80.
                    if (paraRangePosStart != default && paraRangePosEnd != default)
                    {
                        paragraphInfo.Width = (paraRangePosEnd.Left + paraRangePosEnd.Width) - paraRangePosStart.Left;
                        paragraphInfo.Height = (paraRangePosEnd.Top + paraRangePosEnd.Height) - paraRangePosStart.Top;
                    }
                }

                // The long-term entry's stored shapes and spacing are kept, so a paragraph that
                // still measures the same skips the COM calls below.
                if (cache != null && cache.LongtermParaInfos != null && cache.LongtermParaInfos.TryGetValue(paraRangeStart, out var longtermInfo))
                {

                    if (paragraphInfo.HasSameDimensions(longtermInfo))
                    {
                        // Only the end-of-paragraph top is refreshed on the reused entry.
                        longtermInfo.EndOfParagraphYPosition = paragraphInfo.EndOfParagraphYPosition;
                        cache.ParaInfos[paraRangeStart] = longtermInfo;
                        return longtermInfo;
                    }
                }

                // New data is stored under the paragraph start in both caches before shapes,
                // fields and spacing are gathered below.
                if (cache != null)
                {
                    cache.ParaInfos[paraRangeStart] = paragraphInfo;
                    if (cache.LongtermParaInfos != null)
                    {
                        cache.LongtermParaInfos[paraRangeStart] = paragraphInfo;
                    }
                }

                // The debug toggle skips all three scans of inline shapes, fields and math zones.
                if (!DebugFeatureToggle.IgnoreShapesAndFields)
                {
                    List<InlineShapeInfo> inlineShapes = new();
                    using (ManagedInlineShapes shapes = paraRange.InlineShapes)
                    {
                        foreach (var shape in shapes)
                        {
                            // The application object is fetched only when a shape exists; later
                            // code fetches it otherwise, and the finally disposes it.
                            if (app == null)
                            {
                                app = wnd.Application;
                            }
                            using (ManagedInlineShape tempShape = shape)
                            {
                                var shapeHeight = tempShape.Height;
                                // A non-positive shape height is stored as 0 without calling
                                // PointsToPixels.
                                var heightInWordApplicationUnit = shapeHeight <= 0 ? 0 : app.PointsToPixels(shapeHeight, true);
                                ManagedRange tempShapeRange = tempShape.Range;
                                using (tempShapeRange)
                                {
                                    RangePosition initialRange = new(wnd, tempShapeRange);
                                    // Each shape's box is measured from its anchor range so
                                    // GetShapeSpacing can match it to a line by top.
                                    inlineShapes.Add(new InlineShapeInfo(heightInWordApplicationUnit, new Rectangle(initialRange.Left, initialRange.Top, initialRange.Width, initialRange.Height), shape.Type));
                                }
                            }
                        }
                    }
                    paragraphInfo.InlineShapes = inlineShapes.ToArray();

                    List<FieldInfo> fieldInfos = new();
                    using (ManagedFields fields = paraRange.Fields)
                    {
                        foreach (var field in fields)
                        {
                            using (ManagedField tempField = field)
                            {
                                // A field is measured by its result range.
                                ManagedRange tempFieldResult = field.Result;
                                using (tempFieldResult)
                                {
                                    RangePosition initialRange = new(wnd, tempFieldResult);
                                    fieldInfos.Add(new FieldInfo(
                                        new Rectangle(initialRange.Left, initialRange.Top, initialRange.Width, initialRange.Height),
                                        field.Type));
                                }
                            }
                        }
                    }
                    paragraphInfo.Fields = fieldInfos.ToArray();

                    List<OMathInfo> oMathInfos = new();
                    using (ManagedOMaths omaths = paraRange.OMaths)
                    {
                        foreach (var omath in omaths)
                        {
                            using (ManagedOMath tempOMath = omath)
                            {
                                ManagedRange tempOMathrange = omath.Range;
                                using (tempOMathrange)
                                {
                                    RangePosition initialRange = new(wnd, tempOMathrange);
                                    // Every math zone is recorded with centred vertical alignment.
                                    oMathInfos.Add(new OMathInfo(
                                        new Rectangle(initialRange.Left, initialRange.Top, initialRange.Width, initialRange.Height),
                                        Microsoft.Office.Interop.Word.WdOMathVertAlignType.wdOMathVertAlignCenter, omath.Type));
                                }
                            }
                        }
                    }
                    paragraphInfo.OMaths = oMathInfos.ToArray();
                }

                // The conversions below always need the application, even when no shape was seen.
                if (app == null)
                {
                    app = wnd.Application;
                }

                using (var pf = paraRange.ParagraphFormat)
                {
                    using (var paraFormat = pf.Duplicate)
                    {

                        paragraphInfo.LineSpacingRule = paraFormat.LineSpacingRule;

                        // When automatic spacing before is on, a fixed 13 points replaces the
                        // paragraph's value; non-positive spacing becomes 0 pixels.
                        var ptsSpaceBefore = paraFormat.SpaceBeforeAuto == 0 ? paraFormat.SpaceBefore : 13;
                        var spaceBefore = ptsSpaceBefore <= 0 ? 0 : app.PointsToPixels(ptsSpaceBefore, true);
                        paragraphInfo.SpaceBeforePixels = spaceBefore;

                        var ptsSpaceAfter = paraFormat.SpaceAfterAuto == 0 ? paraFormat.SpaceAfter : 13;
                        paragraphInfo.SpaceAfterPixels = ptsSpaceAfter <= 0 ? 0 : app.PointsToPixels(ptsSpaceAfter, true);

                        // Exactly keeps the paragraph's value in points; every rule other than
                        // exactly and multiple gives 0.
                        var ptLineSpacing = paraFormat.LineSpacingRule ==
                                            Microsoft.Office.Interop.Word.WdLineSpacing.wdLineSpaceExactly
                            ? paraFormat.LineSpacing
                            : 0;

                        if (paraFormat.LineSpacingRule ==
                            Microsoft.Office.Interop.Word.WdLineSpacing.wdLineSpaceMultiple)
                        {
                            // Multiple spacing is stored in points per 12-point line, so dividing
                            // by 12 gives the ratio; 18 becomes 1.5.
                            ptLineSpacing = paraFormat.LineSpacing / 12;
                        }

                        // LineSpacingPixels is a pixel conversion, while LineSpacing keeps the
                        // unconverted value: points for exactly, a ratio for multiple.
                        paragraphInfo.LineSpacingPixels = ptLineSpacing <= 0 ? 0 : app.PointsToPixels(ptLineSpacing, true);
                        paragraphInfo.LineSpacing = ptLineSpacing;
                    }
                }
            }
            finally
            {
                // The paragraph range comes from GetParagraphRange and is owned here, so it is
                // disposed even on the early cache returns.
                paraRange.Dispose();
                app?.Dispose();
            }

            return paragraphInfo;
        }

        /// <summary>
        /// Lazy iterator: Word is queried only while the caller enumerates, and the caller owns
        /// each yielded range.
        /// </summary>
        static IEnumerable<ManagedRange> SplitRangeByLines(ManagedWindow wnd, ManagedRange range, bool allOnOneLine)
        {
            // The one-line case still yields a duplicate so the caller can dispose it like any
            // other line.
            if (allOnOneLine)
            {
                yield return range.Duplicate("hpc");
            }
            else
            {
                // Start of the line being collected; it moves to the first word of each new line.
                var tempDictStart = range.Start;

                using ManagedRange tempRange = range.Duplicate("hpc");
                RangePosition pos;

                var tempStart = tempRange.Start;
                // The first character's top is the first line's top.
                tempRange.SetRange(tempStart, tempStart + 1);
                pos = new RangePosition(wnd, tempRange);
                int currTop = pos.Top;

                using ManagedWords words = range.Words;

                // Each word's first character is measured, so a line break is only found at a word
                // boundary.
                foreach (ManagedRange wordRangeObj in words)
                {
                    using (wordRangeObj)
                    {
                        tempRange.SetRange(wordRangeObj.Start, wordRangeObj.Start + 1);
                        pos = new RangePosition(wnd, tempRange);
                        // Example: words starting at 10, 16 and 25 with tops 100, 100 and 120
                        // yield one range from the start to 25, then one from 25 to End.
                        if (pos.Top != currTop)
                        {
                            ManagedRange newRange = range.Duplicate("hpc");
                            // The line ends just before the word that moved down.
                            newRange.SetRange(tempDictStart, wordRangeObj.Start);

                            yield return newRange;

                            tempDictStart = wordRangeObj.Start;
                            currTop = pos.Top;
                        }
                    }
                }

                // The final line always ends at the range end, so at least one range is yielded.
                ManagedRange lastRange = range.Duplicate("hpc");
                lastRange.SetRange(tempDictStart, range.End);

                yield return lastRange;
            }
        }

        /// <summary>
        /// Returns the sample alphabet height multiplied by the ratio of the given scale to the
        /// primary screen's DPI scale.
        /// </summary>
        internal static float MeasureTextHeight(Font font, float dpiScale)
        {
            float MStextDpiScale = DpiContext.Singleton().GetDpiScaleForScreen(Screen.PrimaryScreen);
            var measureString = TextRenderer.MeasureText("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz", font);
            float height = measureString.Height * ( dpiScale / MStextDpiScale );
            return height;
        }
    }
}
