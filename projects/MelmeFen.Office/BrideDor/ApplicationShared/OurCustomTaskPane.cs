using BrideDor.ViewModels;
using MelmeFen.HighlightsOverlay;
using Microsoft.Office.Tools;

namespace BrideDor.ApplicationShared
{
    /// <summary>A document window's task pane, with the analysis shown in it and the highlights drawn over the window.</summary>
    public class OurCustomTaskPane
    {
        public OurCustomTaskPane(CustomTaskPane pane, AnalysisViewModel model, IOverlaidWindow window, HighlightOverlay overlay)
        {
            Pane = pane;
            Model = model;
            Window = window;
            Overlay = overlay;
        }

        public CustomTaskPane Pane { get; }

        public AnalysisViewModel Model { get; }

        public IOverlaidWindow Window { get; }

        public HighlightOverlay Overlay { get; }
    }
}
