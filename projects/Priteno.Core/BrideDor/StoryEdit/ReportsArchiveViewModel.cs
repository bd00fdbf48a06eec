using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BrideDor.Messages;
using BrideDor.PritenoService;
using CalnoVex;
using GalaSoft.MvvmLight;
using TelroRia.SDK.Model;

namespace BrideDor.StoryEdit
{
    /// <summary>
    /// The feedback history's list: the user's stored reports as the report-history API gives them, loaded again on a
    /// <see cref="RefreshFeedbackHistoryMessage"/>.
    /// </summary>
    public class ReportsArchiveViewModel : ViewModelBase
    {
        private bool _hasError;

        public ReportsArchiveViewModel()
        {
            MessengerInstance.Register<RefreshFeedbackHistoryMessage>(this, m => _ = LoadAsync());
        }

        public ObservableCollection<ReportHistoryItem> Items { get; } = new ObservableCollection<ReportHistoryItem>();

        /// <summary>Whether the last load failed.</summary>
        public bool HasError
        {
            get => _hasError;
            private set => Set(ref _hasError, value);
        }

        /// <summary>Lists the stored reports again; call it on the UI thread, which fills <see cref="Items"/>.</summary>
        public async Task LoadAsync()
        {
            try
            {
                var items = await PwaApiFactory.ReportHistoryApi().GetReportsAsync();
                Items.Clear();
                foreach (var item in items ?? new System.Collections.Generic.List<ReportHistoryItem>())
                    Items.Add(item);
                HasError = false;
            }
            catch (Exception e)
            {
                _ = GlobalExceptionHandler.LogError(e);
                HasError = true;
            }
        }
    }
}
