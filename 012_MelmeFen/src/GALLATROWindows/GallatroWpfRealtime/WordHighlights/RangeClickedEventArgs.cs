/*
 * Event data for a click on a highlighted range, carrying the overlaid window and the click point.
 */
using MelmeFen.HighlightsOverlay;
using System.Drawing;

namespace MelmeFen.WordHighlights
{
    public class RangeClickedEventArgs
    {
        public IOverlaidWindow Window { get; }
        public Point Point { get; }

        public RangeClickedEventArgs(IOverlaidWindow window, Point point)
        {
            Window = window;
            Point = point;
        }
    }
}
