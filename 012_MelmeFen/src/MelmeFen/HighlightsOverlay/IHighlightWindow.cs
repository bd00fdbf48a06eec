/*
 * Exposes whether a highlight window's content is visible, with a change event.
 */
using System.Windows;

namespace MelmeFen.HighlightsOverlay
{
    public interface IHighlightWindow
    {
        bool ContentIsVisible { get; }
        event DependencyPropertyChangedEventHandler ContentIsVisibleChanged;
    }
}
