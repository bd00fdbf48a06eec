/*
 * Supplies DPI scale, taken from a given function, and view zoom.
 */
using System;

namespace MelmeFen.HighlightsOverlay
{
    public interface IHighlighterCache
    {
        float GetDpiScale(Func<float> getScale);
        float GetViewZoom(IOverlaidWindow window);
    }
}
