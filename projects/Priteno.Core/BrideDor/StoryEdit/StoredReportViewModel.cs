using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace BrideDor.StoryEdit
{
    /// <summary>A report of the user's report history as the panel docks it: busy while it loads, then its HTML and table of contents, or an error.</summary>
    public class StoredReportViewModel : ViewModelBase
    {
        private bool _isBusy = true;
        private bool _hasError;
        private string _html;
        private string _toc;

        public StoredReportViewModel(ReportHistoryItemInfo item, RelayCommand backCommand)
        {
            Item = item;
            BackCommand = backCommand;
        }

        public ReportHistoryItemInfo Item { get; }

        public bool IsBusy
        {
            get => _isBusy;
            internal set => Set(ref _isBusy, value);
        }

        public bool HasError
        {
            get => _hasError;
            internal set => Set(ref _hasError, value);
        }

        public string Html
        {
            get => _html;
            internal set => Set(ref _html, value);
        }

        public string Toc
        {
            get => _toc;
            internal set => Set(ref _toc, value);
        }

        /// <summary>Back to the feedback history.</summary>
        public RelayCommand BackCommand { get; }
    }
}
