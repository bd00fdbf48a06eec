/*
 * A non-interactive divider for the widget list whose desired visibility is always true; its
 * events are never raised and Dispose has nothing to release. The static constructor lets styles
 * keyed on this type apply to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZallaFen.Widget;

public class WidgetItemSeparator : Separator, IWidgetItem
{
    static WidgetItemSeparator()
    {
        DefaultStyleKeyProperty.OverrideMetadata(
            typeof(WidgetItemSeparator), new FrameworkPropertyMetadata(typeof(WidgetItemSeparator)));
    }

    public bool DesiredVisibility => true;

    public event EventHandler? DesiredVisibilityChanged;

    public event EventHandler? RequestActivate;

    public event EventHandler? RequestDeactivate;

    public void Dispose()
    {
    }
}
