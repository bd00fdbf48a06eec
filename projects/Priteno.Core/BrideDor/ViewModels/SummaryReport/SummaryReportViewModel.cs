using System.Threading;
using BrideDor.ViewModels.WordCloud.SettingsWordCloud;
using GalaSoft.MvvmLight;

namespace BrideDor.ViewModels.SummaryReport
{
    /// <summary>A summary or critique report window: busy while the server works, then the report's HTML, or an error.</summary>
    public class SummaryReportViewModel : ViewModelBase
    {
        private bool _isBusy;
        private bool _hasError;
        private bool _isDocumentEmpty;
        private string _html;

        public SummaryReportViewModel(SummaryReportKind reportKind)
        {
            ReportKind = reportKind;
        }

        public SummaryReportKind ReportKind { get; }

        /// <summary>The report's name for the telemetry.</summary>
        public string ReportId => ReportKind == SummaryReportKind.Critique || ReportKind == SummaryReportKind.BetaReader ? "critique" : "summary2n";

        /// <summary>The report's run; cancelling it tells the add-in to close the window.</summary>
        public RegenState CurrentRegenState { get; } = new RegenState { Cts = new CancellationTokenSource() };

        public bool IsBusy
        {
            get => _isBusy;
            set => Set(ref _isBusy, value);
        }

        public bool HasError
        {
            get => _hasError;
            set => Set(ref _hasError, value);
        }

        public bool IsDocumentEmpty
        {
            get => _isDocumentEmpty;
            set => Set(ref _isDocumentEmpty, value);
        }

        /// <summary>The report as the server wrote it.</summary>
        public string Html
        {
            get => _html;
            private set => Set(ref _html, value);
        }

        /// <summary>Starts a new run: busy, with no error and no report.</summary>
        public void SetBusy()
        {
            HasError = false;
            IsDocumentEmpty = false;
            Html = null;
            IsBusy = true;
        }

        public void LoadReportData(string html)
        {
            Html = html;
            HasError = false;
            IsBusy = false;
        }
    }
}
