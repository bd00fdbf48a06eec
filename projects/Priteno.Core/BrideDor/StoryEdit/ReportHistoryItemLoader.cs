using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BrideDor.PritenoService;
using CalnoVex;
using GalaSoft.MvvmLight.Command;
using TelroRia.SDK.Model;

namespace BrideDor.StoryEdit
{
    /// <summary>
    /// Opens a report of the user's report history: docks a <see cref="StoredReportViewModel"/> in the panel
    /// (<see cref="ReportDocked"/>, <see cref="Report"/>) and fills it from the report-history API; the report's Back
    /// raises <see cref="BackRequested"/>. There is no separate report window (yet): the report always docks.
    /// </summary>
    public class ReportHistoryItemLoader : IDisposable
    {
        private CancellationTokenSource _cts;

        public ReportHistoryItemLoader(Window owner)
        {
        }

        public ReportHistoryItemLoader(IntPtr ownerHwnd)
        {
        }

        /// <summary>The report last opened.</summary>
        public StoredReportViewModel Report { get; private set; }

        /// <summary>Whether a report window is open: never, as reports dock.</summary>
        public bool IsReportWindowOpen => false;

        public event EventHandler ReportDocked;

        public event EventHandler BackRequested;

        public void LoadReport(ReportHistoryItemInfo item)
        {
            _ = LoadReportAsync(item);
        }

        internal async Task LoadReportAsync(ReportHistoryItemInfo item)
        {
            _cts?.Cancel();
            var cts = _cts = new CancellationTokenSource();
            var report = Report = new StoredReportViewModel(item, new RelayCommand(() => BackRequested?.Invoke(this, EventArgs.Empty)));
            ReportDocked?.Invoke(this, EventArgs.Empty);
            try
            {
                var response = await PwaApiFactory.ReportHistoryApi().GetReportAsync(new ReportHistoryItemRequest { BlobName = item.BlobName });
                if (cts.IsCancellationRequested)
                {
                    return;
                }

                report.Html = response?.Html;
                report.Toc = response?.TOC;
                report.HasError = response?.Html == null;
            }
            catch (Exception e)
            {
                _ = GlobalExceptionHandler.LogError(e);
                report.HasError = true;
            }
            finally
            {
                report.IsBusy = false;
            }
        }

        public void Dispose()
        {
            _cts?.Cancel();
            Report?.Cleanup();
        }
    }
}
