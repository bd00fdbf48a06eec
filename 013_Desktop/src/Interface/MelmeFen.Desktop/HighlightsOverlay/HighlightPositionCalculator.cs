/*
 * Turns a highlight's text range into rectangles placed and sized for the overlay window. The
 * public GetHighlightPositions picks a UIA or IA2 path by the range's runtime type and keeps each
 * non-empty bounding rectangle. It records each rectangle's screen position as AbsolutePosition,
 * shifts it by the window offset, then divides by the DPI scale from the highlighter cache. Any
 * exception, a null range or an unrecognised range type yields the shared empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using IA2Text;
using MelmeFen.Highlights;
using MelmeFen.Office;
using UIAText;

namespace MelmeFen.HighlightsOverlay
{
    internal class HighlightPositionCalculator : IHighlightPositionCalculator
    {
        public IHighlighterCache CreateHighlighterCache()
        {
            return new HighlighterCache();
        }

        public IReadOnlyList<HighlightPosition> GetHighlightPositions(IOfficeRange highlight,
            IHighlighterCache highlighterCache, IOverlaidWindow window, double relativeTop, double relativeLeft, bool canJustMoveRelative)
        {
            try
            {
                // A null range means there is nothing to place, so control falls through to the
                // empty result.
                if (highlight.GetRange() != null)
                {
                    // The lambda is handed to the cache, so the window scale is fetched only when
                    // the cache asks for it.
                    var dpiScale = highlighterCache.GetDpiScale(() => window.GetScale().X);

                    var alertPositionInfo = GetHighlightPositions(highlight, window);

                    // AbsolutePosition must be filled before the offset step, because that step
                    // builds new objects that copy AbsolutePosition; set later, it would hold
                    // offset coordinates instead of screen ones.
                    foreach (var position in alertPositionInfo)
                    {
                        position.AbsolutePosition = position.Position;
                    }
                    // The offset is subtracted before DPI scaling, so it is in the same unscaled
                    // units as the rectangles. For example, Left 300, relativeLeft 100 and scale
                    // 1.5 give (300 - 100) / 1.5 ≈ 133.3.
                    alertPositionInfo = OffsetPositionsForWindow(alertPositionInfo, relativeTop, relativeLeft).ToList();

                    alertPositionInfo = ScaleForDpi(alertPositionInfo, dpiScale).ToList();

                    return alertPositionInfo;
                }
            }
            catch
            {
                
            }
            // This one static list is returned from several paths and shared by every caller, so
            // adding items to it would change every later empty result.
            return _EmptyHighlightPositions;
        }

        private static IEnumerable<HighlightPosition> ScaleForDpi(List<HighlightPosition> alertPositionInfo, float dpiScale)
        {
            return alertPositionInfo.Select(x => ScaleForDpi(x, dpiScale));
        }

        /// <summary>
        /// Only Position is divided by the scale. LastTop, LastLeft and the screen-space
        /// AbsolutePosition pass through unchanged.
        /// </summary>
        private static HighlightPosition ScaleForDpi(HighlightPosition alertPositionInfo, float dpiScale)
        {
            return new HighlightPosition(alertPositionInfo.Position.Left / dpiScale, alertPositionInfo.Position.Top / dpiScale,
                alertPositionInfo.Position.Width / dpiScale, alertPositionInfo.Position.Height / dpiScale,
                alertPositionInfo.LastTop, alertPositionInfo.LastLeft, alertPositionInfo.AbsolutePosition);
        }

        private static IEnumerable<HighlightPosition> OffsetPositionsForWindow(List<HighlightPosition> highlightPositions, double top, double left)
        {
            // Position.Y is the same value as Position.Top. LastTop and LastLeft are reset to zero
            // here.
            return highlightPositions.Select(x => new HighlightPosition(x.Position.Left - left, x.Position.Y - top, x.Position.Width, x.Position.Height,
                0, 0, x.AbsolutePosition));
        }

        private static List<HighlightPosition> GetHighlightPositions(IOfficeRange officeRange, IOverlaidWindow window)
        {
            var range = officeRange.GetRange();
            switch (range)
            {
                case UIARange uiaRange:
                    return GetHighlightPositions(uiaRange);
                case IA2Range ia2Range:
                    return GetHighlightPositions(ia2Range);
                default:
                    return _EmptyHighlightPositions;
            }
        }

        private static List<HighlightPosition> GetHighlightPositions(UIARange range)
        {
            // An empty range returns before any rectangles are requested.
            if (range.IsEmpty)
            {
                return _EmptyHighlightPositions;
            }
            // Zero-size rectangles are dropped. AbsolutePosition starts as an empty Rect and is
            // filled in by the caller.
            return range.GetBoundingRectangles()
                .Where(r => !r.IsEmpty)
                .Select(r => new
                  {
                      Left = r.Left,
                      Top = r.Top,
                      Width = r.Width,
                      Height = r.Height
                  })
                .Select(h => new HighlightPosition(h.Left, h.Top, h.Width, h.Height, 0, 0, new Rect()))
                .ToList();
        }

        private static List<HighlightPosition> GetHighlightPositions(IA2Range range)
        {
            // IA2 ranges must also still be alive before they are queried. Otherwise the result is
            // empty.
            if (range.IsEmpty || !range.IsAlive)
            {
                return _EmptyHighlightPositions;
            }
            return range.GetBoundingRectangles()
                .Where(r => !r.IsEmpty)
                .Select(r => new
                  {
                      Left = r.Left,
                      Top = r.Top,
                      Width = r.Width,
                      Height = r.Height
                  })
                .Select(h => new HighlightPosition(h.Left, h.Top, h.Width, h.Height, 0, 0, new Rect()))
                .ToList();
        }

        private static readonly List<HighlightPosition> _EmptyHighlightPositions = new List<HighlightPosition>();
    }
}
