/*
 * Computes on-screen highlight positions for an Office range in an overlaid window, drawing DPI
 * scale and view zoom from a cache object it creates.
 */
using System.Collections.Generic;
using MelmeFen.Highlights;
using MelmeFen.Office;

namespace MelmeFen.HighlightsOverlay
{
    public interface IHighlightPositionCalculator
    {
        IHighlighterCache CreateHighlighterCache();
        IReadOnlyList<HighlightPosition> GetHighlightPositions(IOfficeRange highlight, IHighlighterCache highlighterCache, IOverlaidWindow window, double relativeTop, double relativeLeft, bool canJustMoveRelative);
    }
}
