using System;
using System.Windows;
using System.Windows.Input;
using TelroRia.SDK.Model;

namespace BrideDor.StoryEdit
{
    /// <summary>
    /// The feedback history in the story-edit panel and the Office task pane: the user's stored reports (a
    /// <see cref="ReportsArchiveViewModel"/>, loaded each time the view shows), each opened by a click; a button to run a
    /// critique; a side panel's header to drag it, go back or close.
    /// </summary>
    public partial class ReportsArchiveView : IDisposable
    {
        private readonly ReportsArchiveViewModel _viewModel = new ReportsArchiveViewModel();

        public ReportsArchiveView()
        {
            InitializeComponent();
            ListRoot.DataContext = _viewModel;
            IsVisibleChanged += (s, e) =>
            {
                if (IsVisible)
                    _ = _viewModel.LoadAsync();
            };
        }

        public event EventHandler DragMoveRequested;

        public event EventHandler BackRequested;

        public event EventHandler CloseRequested;

        public event EventHandler<ReportHistoryItemInfo> OpenReportRequested;

        public event EventHandler RunCritiqueRequested;

        public void Dispose()
        {
            _viewModel.Cleanup();
        }

        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => DragMoveRequested?.Invoke(this, EventArgs.Empty);

        private void BackButton_Click(object sender, EventArgs e) => BackRequested?.Invoke(this, EventArgs.Empty);

        private void CloseButton_Click(object sender, EventArgs e) => CloseRequested?.Invoke(this, EventArgs.Empty);

        private void RunCritiqueButton_Click(object sender, RoutedEventArgs e) => RunCritiqueRequested?.Invoke(this, EventArgs.Empty);

        private void ReportButton_Click(object sender, RoutedEventArgs e)
        {
            var item = (ReportHistoryItem)((FrameworkElement)sender).DataContext;
            OpenReportRequested?.Invoke(this, new ReportHistoryItemInfo(item.BlobName, item.ReportName));
        }
    }
}
