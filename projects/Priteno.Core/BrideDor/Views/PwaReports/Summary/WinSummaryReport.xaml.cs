using System;
using System.ComponentModel;
using System.Windows;
using BrideDor.ViewModels.SummaryReport;

namespace BrideDor.Views.PwaReports.Summary
{
    /// <summary>
    /// The window of a summary or critique report over the Office window <see cref="Hwnd"/>: busy while the server works,
    /// then the report's HTML (or what went wrong).
    /// </summary>
    public partial class WinSummaryReport
    {
        public WinSummaryReport(SummaryReportKind kind, IntPtr hwnd)
            : this(new SummaryReportViewModel(kind))
        {
            Hwnd = hwnd;
            OwnerHandle = hwnd;
        }

        /// <summary>The desktop's report window: <paramref name="viewModel"/> (its SummaryReportViewModelBase) runs the report.</summary>
        public WinSummaryReport(SummaryReportViewModel viewModel, Window owner)
            : this(viewModel)
        {
            Owner = owner;
        }

        private WinSummaryReport(SummaryReportViewModel viewModel)
        {
            InitializeComponent();
            VM = viewModel;
            VM.PropertyChanged += VM_PropertyChanged;
            DataContext = VM;
        }

        public SummaryReportViewModel VM { get; }

        /// <summary>The window the report is about (its owner).</summary>
        public IntPtr Hwnd { get; }

        private void VM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (e.PropertyName == nameof(SummaryReportViewModel.Html) && VM.Html != null)
                {
                    Browser.NavigateToString(VM.Html);
                }

                ErrorText.Text = VM.IsDocumentEmpty ? "The document is empty." : "The report could not be made. Please try again.";
                ErrorText.Visibility = VM.HasError || VM.IsDocumentEmpty ? Visibility.Visible : Visibility.Collapsed;
                Browser.Visibility = VM.Html != null && ErrorText.Visibility != Visibility.Visible ? Visibility.Visible : Visibility.Hidden;
            }));
        }
    }
}
