/*
 * A list control whose Header and ItemsSource are dependency properties for binding, and which
 * handles click and check events raised by elements inside its items. A click is passed to the
 * clicked item's own OnClick. Checking an item expands it and collapses the other items in every
 * group of ItemsSource. Expand and collapse actions are sent as UI action metrics, tagged with the
 * item title and the optional MetricsLocation. A flag holds back the collapse metrics that the
 * expand logic itself causes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZallaFen.ViewModels;
using CalnoVex;
using AppInsights = CalnoVex.AppInsights;
using ProductMetricsLocation = CalnoVex.ProductMetricsLocation;
using ProductMetricsType = CalnoVex.ProductMetricsType;

namespace ZallaFen.Views
{
    /// <summary>
    /// Interaction logic for ReportList.xaml.
    /// </summary>
    public partial class ReportList : UserControl
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(ReportList), new PropertyMetadata());
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ReportList), new PropertyMetadata());

        /// <summary>
        /// True only while HandleItemExpanded is collapsing sibling items, so collapse
        /// notifications that arrive during that loop are not tracked as user actions.
        /// </summary>
        private bool _ignoreGroupCollapsedEvents;

        public ReportList()
        {
            InitializeComponent();
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public ProductMetricsLocation? MetricsLocation { get; set; }

        private void OnItemClick(object sender, RoutedEventArgs e)
        {
            // e.OriginalSource is the element actually clicked inside the item template, and its
            // DataContext is the bound item; clicks on elements bound to anything else are
            // ignored.
            if (e.OriginalSource is FrameworkElement fe && fe.DataContext is IReportListItem item)
            {
                item.OnClick();
            }
        }

        private void OnItemChecked(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is FrameworkElement fe && fe.DataContext is ReportListItem item)
            {
                this.HandleItemExpanded(item);
            }
        }

        private void OnItemUnchecked(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is FrameworkElement fe && fe.DataContext is ReportListItem item)
            {
                this.HandleItemCollapsed(item);
            }
        }

        private void HandleItemExpanded(ReportListItem item)
        {
            this.TrackUIAction("Expand Report Group", item.Title);

            // Reset in finally so that an exception from the loop or from an IsExpanded setter
            // cannot leave collapse tracking switched off.
            this._ignoreGroupCollapsedEvents = true;
            try
            {
                // Only ReportListItem children of ReportListItemGroup entries are visited, so
                // items that sit directly in ItemsSource and not in a group keep their expanded
                // state.
                foreach (var group in this.ItemsSource.OfType<ReportListItemGroup>())
                {
                    foreach (var child in group.Items.OfType<ReportListItem>())
                    {
                        if (child != item)
                        {
                            child.IsExpanded = false;
                        }
                    }
                }
            }
            finally
            {
                this._ignoreGroupCollapsedEvents = false;
            }
        }

        private void HandleItemCollapsed(ReportListItem group)
        {
            if (this._ignoreGroupCollapsedEvents)
            {
                return;
            }

            this.TrackUIAction("Collapse Report Group", group.Title);
        }

        private void TrackUIAction(string eventName, string group)
        {
            // The group title goes into the event's property dictionary under the "group" key; the
            // location is null when MetricsLocation was never set.
            AppInsights.TrackEvent(
                ProductMetricsType.UIActions,
                eventName,
                this.MetricsLocation,
                null,
                new Dictionary<string, string>
                {
                    ["group"] = group,
                });
        }
    }
}
