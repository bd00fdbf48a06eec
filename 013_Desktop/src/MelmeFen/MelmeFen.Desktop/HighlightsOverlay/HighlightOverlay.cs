/*
 * Concrete highlight overlay: it gives the base a new HighlightPositionCalculator and, through
 * CreateHighlightWindow, builds a HighlightsOverlayWindow from the window, calculator, tag cache
 * and interactions passed to that override.
 */
using AutomationCommon;
using log4net;
using MelmeFen.UserInteractions;

namespace MelmeFen.HighlightsOverlay
{
    public class HighlightOverlay : HighlightOverlayBase
    {
        public HighlightOverlay(IOverlaidWindow window, HighlightTagCache viewModelTagCache, string documentName, IUserInteractions interactions)
            : base(window, new HighlightPositionCalculator(), viewModelTagCache, interactions)
        {
        }

        private protected override HighlightsOverlayWindowBase CreateHighlightWindow(IOverlaidWindow window, IHighlightPositionCalculator highlightPositionCalculator, HighlightTagCache tagCache, IUserInteractions interactions)
        {
            return new HighlightsOverlayWindow(window, highlightPositionCalculator, tagCache, interactions);
        }
    }
}
