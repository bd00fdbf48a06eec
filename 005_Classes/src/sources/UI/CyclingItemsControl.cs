/*
 * Shows one item at a time by moving the items' current position every two seconds and publishing
 * the current item through the read-only CurrentItem. Each tick moves the position, the
 * CurrentChanged handler copies the new item out, the timer runs only while the control is
 * visible, and a Reset of the items starts over at the first item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace PRITENO.UI
{
    public class CyclingItemsControl : ItemsControl
    {
        private readonly DispatcherTimer _timer;
        
        static CyclingItemsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CyclingItemsControl), new FrameworkPropertyMetadata(typeof(CyclingItemsControl)));
        }

        public CyclingItemsControl()
        {
            _timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(2)
            };
            _timer.Tick += OnTimerTick;
            
            Items.CurrentChanged += OnCurrentChanged;
            // A new DispatcherTimer starts stopped, so nothing cycles until visibility changes to
            // true.
            IsVisibleChanged += OnIsVisibleChanged;
        }

        private static readonly DependencyPropertyKey CurrentItemPropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(CurrentItem), typeof(object), typeof(CyclingItemsControl), null);

        public static readonly DependencyProperty CurrentItemProperty = CurrentItemPropertyKey.DependencyProperty;
        
        public object CurrentItem
        {
            get { return GetValue(CurrentItemProperty); }
            private set { SetValue(CurrentItemPropertyKey, value); }
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                // MoveCurrentToFirst raises CurrentChanged only if the position or item changes,
                // so CurrentItem is also refreshed directly.
                Items.MoveCurrentToFirst();
                UpdateCurrentItem();
            }
        }

        private void OnCurrentChanged(object sender, EventArgs e)
        {
            UpdateCurrentItem();
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _timer.IsEnabled = IsVisible;
        }

        private void UpdateCurrentItem()
        {
            CurrentItem = Items.CurrentItem;
        }
        
        private void OnTimerTick(object sender, EventArgs e)
        {
            // Past the last item MoveCurrentToNext returns false and leaves no current item, so
            // the position wraps to the first: with three items it goes 0, 1, 2, then back to 0.
            // On an empty list both calls fail and CurrentItem stays null.
            if (!Items.MoveCurrentToNext())
            {
                Items.MoveCurrentToFirst();
            }
        }
    }
}
