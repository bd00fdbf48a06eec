using CalnoVex;

namespace ZallaFen
{
    /// <summary>Records that a session of the desktop app started (App.OnStartup).</summary>
    internal static class StartSessionTracker
    {
        public static void Start() => AppInsights.TrackEvent(ProductMetricsType.Usage, "Session Start", null);
    }
}
