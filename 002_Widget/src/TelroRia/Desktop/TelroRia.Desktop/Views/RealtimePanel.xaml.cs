using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using PRITENO.UI;
using BrideDor.ViewModels;
using MelmeFen.ViewModels.Tags;
using AppInsights = CalnoVex.AppInsights;
using ProductMetricsLocation = CalnoVex.ProductMetricsLocation;
using ProductMetricsType = CalnoVex.ProductMetricsType;

namespace ZallaFen.Views
{
    /// <summary>
    /// Interaction logic for RealtimePanel.xaml
    /// </summary>
    public partial class RealtimePanel : UserControl, ISidePanel, IDisposable
    {
        private readonly IAttachedEditor _editor;
        private readonly Window _parentWindow;

        public RealtimePanel(IAttachedEditor editor, Window parentWindow)
        {
            InitializeComponent();
            _editor = editor;
            _parentWindow = parentWindow;
        }

        public event EventHandler? DragMove;

        public void OnShow()
        {
            // noop
        }

        public void OnClose()
        {
            // noop
        }

        public void Dispose()
        {
            // noop
        }

        private void ScrollToSelectedEdit(object? sender, DocTagViewModel curEdit)
        {
            Dispatcher.BeginInvoke(new Action(() => Sidebar.ScrollIntoView(curEdit)), DispatcherPriority.DataBind);
        }

        /// <summary>
        /// This handler ties the auto-scrolling to the selected edit.
        /// Requires the layout being hooked up and initialized, which is why this isn't hooked up in the constructor.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is AnalysisViewModel oldVm)
            {
                // listen for selection changes to then scroll the entire tag cluster into view.
                oldVm.OnSelectionChanged -= ScrollToSelectedEdit;
            }

            if (e.NewValue is AnalysisViewModel newVm)
            {
                // listen for selection changes to then scroll the entire tag cluster into view.
                newVm.OnSelectionChanged += ScrollToSelectedEdit;
            }
        }

        private void DragButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove?.Invoke(this, EventArgs.Empty);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            _parentWindow.Hide();
            this.TrackUIAction("Collapse realtime panel");
        }

        private void TrackUIAction(string eventName)
        {
            AppInsights.TrackEvent(ProductMetricsType.UIActions, eventName, ProductMetricsLocation.Sidebar);
        }
    }
}
