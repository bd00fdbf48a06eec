using System;

namespace MelmeFen.HighlightsOverlay;

/// <summary>
/// A window over a UI Automation editor (the UIA twin of <see cref="IIA2Editor"/>): the desktop AnalysisViewModel picks
/// the UIA tag cache for it.
/// </summary>
public interface IUIAEditor : IOverlaidWindow, IDisposable
{
}
