using System;
using System.Windows;
using System.Windows.Input;

namespace BrideDor.StoryEdit
{
    /// <summary>
    /// The feedback history in the story-edit panel, in its plainest form: nothing lists the stored reports (the SDK's
    /// ReportHistoryApi has no list call), so it offers to run a critique; a side panel's header to drag it, go back or close.
    /// </summary>
    public partial class ReportsArchiveView : IDisposable
    {
        public ReportsArchiveView()
        {
            InitializeComponent();
        }

        public event EventHandler DragMoveRequested;

        public event EventHandler BackRequested;

        public event EventHandler CloseRequested;

#pragma warning disable CS0067 // raised by the list of stored reports, which nothing fills yet
        public event EventHandler<ReportHistoryItemInfo> OpenReportRequested;
#pragma warning restore CS0067

        public event EventHandler RunCritiqueRequested;

        public void Dispose()
        {
        }

        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => DragMoveRequested?.Invoke(this, EventArgs.Empty);

        private void BackButton_Click(object sender, EventArgs e) => BackRequested?.Invoke(this, EventArgs.Empty);

        private void CloseButton_Click(object sender, EventArgs e) => CloseRequested?.Invoke(this, EventArgs.Empty);

        private void RunCritiqueButton_Click(object sender, RoutedEventArgs e) => RunCritiqueRequested?.Invoke(this, EventArgs.Empty);
    }
}
