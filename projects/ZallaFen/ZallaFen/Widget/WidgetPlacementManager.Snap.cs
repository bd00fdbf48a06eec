using System;
using System.Windows;
using System.Windows.Controls;

namespace ZallaFen.Widget;

public partial class WidgetPlacementManager
{
    /// <summary>
    /// Sets the widget's size and places it in a container of the given size (see <see cref="HandleContainerSizeChanged"/>).
    /// </summary>
    public void Initialize(Size widgetSize, Size containerSize)
    {
        WidgetSize = widgetSize;
        _initialized = true;
        HandleContainerSizeChanged(containerSize);
    }

    /// <summary>
    /// Where the widget at <paramref name="widgetRect"/> snaps to: the container edge nearest to it, keeping its place along
    /// that edge, within the container.
    /// </summary>
    public static WidgetPlacement DetermineSnapPlacement(Rect widgetRect, Size containerSize)
    {
        var left = widgetRect.Left;
        var top = widgetRect.Top;
        ConstrainToContainer(ref left, ref top, widgetRect.Size, containerSize);

        var maxLeft = Math.Max(0, containerSize.Width - widgetRect.Width);
        var maxTop = Math.Max(0, containerSize.Height - widgetRect.Height);
        var toLeft = left;
        var toTop = top;
        var toRight = maxLeft - left;
        var toBottom = maxTop - top;
        var nearest = Math.Min(Math.Min(toLeft, toRight), Math.Min(toTop, toBottom));

        if (nearest == toRight)
            return new WidgetPlacement(new Point(maxLeft, top), Dock.Right);
        if (nearest == toLeft)
            return new WidgetPlacement(new Point(0, top), Dock.Left);
        if (nearest == toTop)
            return new WidgetPlacement(new Point(left, 0), Dock.Top);
        return new WidgetPlacement(new Point(left, maxTop), Dock.Bottom);
    }
}
