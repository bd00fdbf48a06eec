/*
 * Holds the widget's fixed list of items and tracks which one is active. Each item raises its own
 * activate, deactivate and visibility events, and the view model updates ActiveItem from them.
 * ActiveItem and Editor raise property changes only when the value actually differs. Cleanup
 * disposes the items that implement IDisposable before the base cleanup runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;

namespace ZallaFen.Widget;

public class WidgetViewModel : ViewModelBase
{
    #region properties

    public ObservableCollection<IWidgetItem> Items { get; }

    public IWidgetItem ActiveItem
    {
        get => _activeItem;
        private set
        {
            if (Equals(_activeItem, value))
                return;

            _activeItem = value;
            RaisePropertyChanged(nameof(ActiveItem));
        }
    }

    public IAttachedEditor Editor
    {
        get => _editor;
        internal set
        {
            if (Equals(_editor, value))
                return;

            _editor = value;
            RaisePropertyChanged(nameof(Editor));
        }
    }

    #endregion

    #region fields

    private readonly IWidget _widget;
    private IWidgetItem _activeItem;
    private IAttachedEditor _editor;

    #endregion

    #region constructor

    public WidgetViewModel(IWidget widget, WindowInfo windowInfo)
    {
        _widget = widget ?? throw new ArgumentNullException(nameof(widget));

        // Items are created once in this order; the constructor subscribes to each one, and
        // nothing here unsubscribes.
        Items = new ObservableCollection<IWidgetItem>
        {
            new NotSignedInItem(),
            new RealtimeItem(),
            new ReportsItem(),
            new StoryEditItem(),
            new FocusModeItem(_widget),
            new WidgetItemSeparator(),
            new SettingsItem(_widget, windowInfo)
        };

        foreach (var item in Items)
        {
            item.DesiredVisibilityChanged += Item_DesiredVisibilityChanged;
            item.RequestActivate += Item_RequestActivate;
            item.RequestDeactivate += Item_RequestDeactivate;
        }
    }

    #endregion

    #region public methods

    public override void Cleanup()
    {
        foreach (var item in Items.OfType<IDisposable>())
            item.Dispose();
        
        base.Cleanup();
    }

    #endregion
    
    #region event handling methods

    /// <summary>
    /// An active item that stops wanting to be visible is deactivated, so a hidden item does not
    /// stay active.
    /// </summary>
    private void Item_DesiredVisibilityChanged(object sender, EventArgs e)
    {
        var item = (IWidgetItem)sender;
        if (!item.DesiredVisibility && ActiveItem == item)
            ActiveItem = null;
    }

    /// <summary>
    /// Any item can take over; the previously active item is replaced without being notified.
    /// </summary>
    private void Item_RequestActivate(object sender, EventArgs e)
    {
        ActiveItem = (IWidgetItem)sender;
    }

    /// <summary>
    /// The request is ignored unless the sender is the active item, so a stale request cannot clear
    /// another item.
    /// </summary>
    private void Item_RequestDeactivate(object sender, EventArgs e)
    {
        var item = (IWidgetItem)sender;
        if (ActiveItem == item)
            ActiveItem = null;
    }

    #endregion
}
