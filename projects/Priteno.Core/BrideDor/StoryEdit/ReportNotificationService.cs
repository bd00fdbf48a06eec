using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrideDor.ExtensionMethods;
using BrideDor.PritenoService;
using CalnoVex;
using GalaSoft.MvvmLight;
using TelroRia.SDK.Api;
using TelroRia.SDK.Model;

namespace BrideDor.StoryEdit
{
    /// <summary>
    /// Tells the program when a report that runs on the server (e.g. a manuscript analysis) is ready: while
    /// <see cref="AutoCheck"/> is on it asks the report-history API now and then, and raises <see cref="ReportReady"/>
    /// once for each completed report the user has not been told about, and changes <see cref="HasNotification"/>, on the thread
    /// that turned AutoCheck on (its handlers show WPF popups and redraw the ribbon). A handler that shows the report sets Handled.
    /// </summary>
    public class ReportNotificationService : ObservableObject
    {
        private static readonly TimeSpan CheckInterval = TimeSpan.FromMinutes(1);
        private readonly Func<ReportHistoryApi> _api;
        private readonly List<ReportHistoryNotificationItem> _readyReports = new List<ReportHistoryNotificationItem>();
        private readonly HashSet<string> _raised = new HashSet<string>();
        private readonly Timer _timer;
        private bool _autoCheck;
        private bool _hasNotification;
        private SynchronizationContext _context;

        public ReportNotificationService(Func<ReportHistoryApi> api)
        {
            _api = api ?? throw new ArgumentNullException(nameof(api));
            _timer = new Timer(_ =>
            {
                if (AuthenticationService.Current.IsSignedIn)
                {
                    _ = CheckAsync();
                }
            });
        }

        public static ReportNotificationService Instance { get; } = new ReportNotificationService(() => PwaApiFactory.ReportHistoryApi());

        /// <summary>Whether the service asks the server by itself (on while a widget is visible).</summary>
        public bool AutoCheck
        {
            get => _autoCheck;
            set
            {
                if (Set(ref _autoCheck, value))
                {
                    if (value)
                    {
                        _context = SynchronizationContext.Current;
                    }

                    _timer.Change(value ? TimeSpan.Zero : Timeout.InfiniteTimeSpan, value ? CheckInterval : Timeout.InfiniteTimeSpan);
                }
            }
        }

        /// <summary>Whether a completed report waits to be seen.</summary>
        public bool HasNotification
        {
            get => _hasNotification;
            private set => Set(ref _hasNotification, value);
        }

        public event EventHandler<HandledEventArgs> ReportReady;

        /// <summary>The oldest ready report the user has not been told about, or null.</summary>
        public ReportHistoryNotificationItem GetReadyReport()
        {
            lock (_readyReports)
            {
                return _readyReports.FirstOrDefault();
            }
        }

        /// <summary>The user has been told about the report: it is no longer ready, here and on the server.</summary>
        public void MarkReadyReportAsNotified(string blobName)
        {
            lock (_readyReports)
            {
                _readyReports.RemoveAll(r => r.BlobName == blobName);
                HasNotification = _readyReports.Count > 0;
            }

            Task.Run(async () =>
            {
                try
                {
                    await _api().MarkAsNotifiedAsync(new ReportHistoryItemRequest { BlobName = blobName }).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    _ = GlobalExceptionHandler.LogError(e);
                }
            });
        }

        internal async Task CheckAsync()
        {
            ReportHistoryNotificationResponse response;
            try
            {
                response = await _api().GetNotificationsAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _ = GlobalExceptionHandler.LogError(e);
                return;
            }

            var newReports = new List<ReportHistoryNotificationItem>();
            bool hasNotification;
            lock (_readyReports)
            {
                foreach (var item in response?.Items ?? new List<ReportHistoryNotificationItem>())
                {
                    if (item.Status == ReportHistoryItemStatus.Completed && !item.IsUserNotified && _raised.Add(item.BlobName))
                    {
                        _readyReports.Add(item);
                        newReports.Add(item);
                    }
                }

                hasNotification = _readyReports.Count > 0;
            }

            // On the thread that turned AutoCheck on, where the handlers are; inline when none did.
            _context.PostOrRun(() => HasNotification = hasNotification);
            foreach (var _ in newReports)
            {
                _context.PostOrRun(() => ReportReady?.Invoke(this, new HandledEventArgs()));
            }
        }
    }
}
