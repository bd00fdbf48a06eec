using System;

namespace ZallaFen.Settings
{
    /// <summary>
    /// An app the user blocked, as the older <see cref="AppSettings.BlockedApps"/> kept it (now in the per-app settings).
    /// </summary>
    public class BlockedApp
    {
        public string ExecutableName { get; set; }

        public string Name { get; set; }

        /// <summary>Until when the app is blocked; null for ever.</summary>
        public DateTimeOffset? BlockUntil { get; set; }
    }
}
