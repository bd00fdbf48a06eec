using System;
using BrideDor.StoryEdit;
using PRITENO.UI;

namespace BrideDor.Views.Controls
{
    /// <summary>Tells that a report from the feedback history is ready; its action button asks to open it.</summary>
    public class ReportReadyPopup : TeachingTip
    {
        public ReportReadyPopup(ReportHistoryItemInfo report)
        {
            Title = "Your report is ready";
            Content = report.ReportName;
            ActionButtonContent = "Open report";
            ActionButtonCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                IsOpen = false;
                OpenReportRequested?.Invoke(this, report);
            });
        }

        /// <summary>For a report the notification service says is ready.</summary>
        public ReportReadyPopup(TelroRia.SDK.Model.ReportHistoryNotificationItem report)
            : this(new ReportHistoryItemInfo(report.BlobName, report.ReportName))
        {
        }

        public event EventHandler<ReportHistoryItemInfo> OpenReportRequested;
    }
}
