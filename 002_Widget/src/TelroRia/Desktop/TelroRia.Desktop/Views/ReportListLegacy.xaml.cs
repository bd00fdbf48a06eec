/*
 * A report list that creates its own view model in the constructor, binds it to the inner
 * ItemsControl, and forwards group expand and collapse events from its template to that view
 * model. Item clicks are raised outward through ItemClick together with the clicked item. Dispose
 * calls the view model's Cleanup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZallaFen.ViewModels;

namespace ZallaFen.Views
{
    /// <summary>
    /// Interaction logic for ReportListLegacy.xaml.
    /// </summary>
    public partial class ReportListLegacy : UserControl, IDisposable
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(ReportListLegacy), new PropertyMetadata());

        private readonly ReportListViewModelLegacy _vm;

        public ReportListLegacy()
        {
            InitializeComponent();

            this._vm = new ReportListViewModelLegacy();
            // Only the ItemsControl gets this view model as its DataContext, so the control's own
            // DataContext stays inherited from its parent.
            this.ItemsControl.DataContext = this._vm;
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public event EventHandler<ReportListItemClickEventArgsLegacy>? ItemClick;

        public void Dispose()
        {
            this._vm.Cleanup();
        }

        private void OnItemClick(object sender, RoutedEventArgs e)
        {
            // Clicks from elements bound to anything other than a ReportListItemLegacy raise no
            // event.
            if (e.OriginalSource is FrameworkElement fe && fe.DataContext is ReportListItemLegacy item)
            {
                ItemClick?.Invoke(this, new ReportListItemClickEventArgsLegacy(item));
            }
        }

        private void OnGroupExpanded(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is FrameworkElement fe && fe.DataContext is ReportListItemGroupLegacy group)
            {
                this._vm.HandleGroupExpanded(group);
            }
        }

        private void OnGroupCollapsed(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is FrameworkElement fe && fe.DataContext is ReportListItemGroupLegacy group)
            {
                this._vm.HandleGroupCollapsed(group);
            }
        }
    }

    /// <summary>
    /// Carries the clicked item to ItemClick handlers; the item is fixed at construction.
    /// </summary>
    public class ReportListItemClickEventArgsLegacy
    {
        public ReportListItemClickEventArgsLegacy(ReportListItemLegacy item)
        {
            this.Item = item;
        }

        public ReportListItemLegacy Item { get; }
    }
}
