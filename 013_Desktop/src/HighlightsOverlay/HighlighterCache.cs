/*
 * Passes the DPI scale straight through from the supplied delegate on each call and always reports
 * a view zoom of 1.
 */
using System;

namespace MelmeFen.HighlightsOverlay
{
    internal class HighlighterCache : IHighlighterCache
    {
        public float GetDpiScale(Func<float> getScale)
        {
            return getScale();
        }

        public float GetViewZoom(IOverlaidWindow window)
        {
            return 1;
        }
    }
}
