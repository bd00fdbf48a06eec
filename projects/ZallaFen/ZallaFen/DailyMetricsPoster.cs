using System;
using System.Threading;
using CalnoVex;

namespace ZallaFen
{
    /// <summary>Posts the app's daily usage metric while it runs: now, then once a day until disposed (App.OnStartup).</summary>
    internal static class DailyMetricsPoster
    {
        public static IDisposable Start() =>
            new Timer(_ => AppInsights.TrackEvent(ProductMetricsType.Usage, "Daily Active", null), null, TimeSpan.Zero, TimeSpan.FromDays(1));
    }
}
