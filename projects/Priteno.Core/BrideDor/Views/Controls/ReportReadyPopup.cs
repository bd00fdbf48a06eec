using System;
using BrideDor.StoryEdit;
using PRITENO.UI;

namespace BrideDor.Views.Controls
{
    /// <summary>Tells that a report from the feedback history is ready (ReportNotificationService.GetReadyReport, as the Word ribbon
    /// and the desktop widget hand it); its action button asks to open it.</summary>
    public class ReportReadyPopup : TeachingTip
    {
        public ReportReadyPopup(TelroRia.SDK.Model.ReportHistoryNotificationItem readyReport)
        {
            var report = new ReportHistoryItemInfo(readyReport.BlobName, readyReport.ReportName);
            Title = "Your report is ready";
            Content = report.ReportName;
            ActionButtonContent = "Open report";
            ActionButtonCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                IsOpen = false;
                OpenReportRequested?.Invoke(this, report);
            });
        }

        public event EventHandler<ReportHistoryItemInfo> OpenReportRequested;
    }
}
