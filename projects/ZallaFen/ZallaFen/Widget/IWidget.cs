using System;

namespace ZallaFen.Widget
{
    /// <summary>The floating widget, as its items see it.</summary>
    public interface IWidget
    {
        void Expand();

        void NotifyMenuOpened();

        void NotifyMenuClosed();
    }

    /// <summary>An item of the widget's bar.</summary>
    public interface IWidgetItem : IDisposable
    {
        /// <summary>Whether the item wants to be shown.</summary>
        bool DesiredVisibility { get; }

        event EventHandler DesiredVisibilityChanged;

        /// <summary>The item asks to become the widget's active item.</summary>
        event EventHandler RequestActivate;

        /// <summary>The item asks to stop being the widget's active item.</summary>
        event EventHandler RequestDeactivate;
    }

    /// <summary>Which way the widget expands from where it stands.</summary>
    public enum WidgetExpandDirection
    {
        Up,
        Down
    }

    /// <summary>What the realtime item shows.</summary>
    public enum RealtimeItemState
    {
        NoEditor,
        Disabled,
        EmptyEditor,
        Success,
        Positive,
        Negative
    }
}
