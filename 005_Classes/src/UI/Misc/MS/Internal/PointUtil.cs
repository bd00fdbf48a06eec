/*
 * Converts between WPF's double-based Rect and the Win32 integer RECT, rounding each edge on its
 * own through DoubleUtil.
 */
using System.Windows;
using Windows.Win32.Foundation;

namespace MS.Internal
{
    internal static class PointUtil
    {
        /// <summary>
        /// Edges round separately, so X 1.4 with Width 2.2 gives left 1 and right 4 (from 3.6), a
        /// width of 3 rather than 2.
        /// </summary>
        internal static RECT FromRect(Rect rect)
        {
            return new RECT
            {
                top = DoubleUtil.DoubleToInt(rect.Y),
                left = DoubleUtil.DoubleToInt(rect.X),
                bottom = DoubleUtil.DoubleToInt(rect.Bottom),
                right = DoubleUtil.DoubleToInt(rect.Right)
            };
        }
        
        /// <summary>
        /// A RECT whose right is below its left gives a negative Width, which Rect rejects with an
        /// exception.
        /// </summary>
        internal static Rect ToRect(RECT rc)
        {
            return new Rect()
            {
                X = rc.left,
                Y = rc.top,
                Width = rc.right - rc.left,
                Height = rc.bottom - rc.top
            };
        }
    }
}
