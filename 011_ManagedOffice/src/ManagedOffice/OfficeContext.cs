/*
 * Tracks the Office UI theme and raises ThemeChanged when it changes. Initialize starts a WMI
 * registry watcher on a background task, subscribes to system theme changes, and takes a first
 * reading without raising the event. Both change sources call Update, which rereads the registry
 * under a lock, stores the new ThemeId only if it differs, and then posts RaiseThemeChanged to
 * OfficeEnvironment.MainThreadTaskRunner instead of invoking handlers on the calling thread.
 * OfficeVersion must be initialized first, because both the watcher path and the registry read use
 * its major version.
 */
namespace ManagedOffice
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.Win32;
    using Windows.Win32;

    /// <summary>
    /// Provides static services/properties depending on the environment (Word or Outlook).
    /// </summary>
    public static class OfficeContext
    {
        private const string UIThemeValueName = "UI Theme";
        private static readonly object _lock = new object();

        public static ThemeId ThemeId { get; private set; } = ThemeId.White;

        public static event EventHandler ThemeChanged;

        public static void Initialize()
        {
            // Runs the watcher setup off the calling thread; exceptions raised there stay in the
            // returned task, which is not awaited.
            Task.Run((Action)StartThemeWatcher);
            ThemeHelper.SystemThemeChanged += OnSystemThemeChanged;
            // raiseEvent is false so the startup reading sets ThemeId without notifying
            // subscribers; if the registry yields White, matching the default, nothing changes.
            Update(raiseEvent: false);
        }

        private static void StartThemeWatcher()
        {
            var user = System.Security.Principal.WindowsIdentity.GetCurrent().User.Value;
            // The F1 format adds one decimal, so major version 16 becomes "16.0", matching the
            // registry key name.
            var version = OfficeVersion.Version.Major.ToString("F1");
            // WQL string literals need backslashes escaped, so each one is doubled after the path
            // is built under the current user's SID.
            var path = $@"{user}\Software\Microsoft\Office\{version}\Common".Replace(@"\", @"\\");
            // The query watches HKEY_USERS keyed by SID, which covers the same key GetThemeId
            // opens under CurrentUser.
            var query = new System.Management.WqlEventQuery($"SELECT * FROM RegistryValueChangeEvent WHERE Hive='HKEY_USERS' AND KeyPath='{path}' AND ValueName='{UIThemeValueName}'");
            var watcher = new System.Management.ManagementEventWatcher(query);
            watcher.EventArrived += OnUIThemeValueChanged;
            watcher.Start();
        }

        private static void OnUIThemeValueChanged(object sender, System.Management.EventArrivedEventArgs e)
        {
            Update(raiseEvent: true);
        }

        private static void OnSystemThemeChanged(object sender, EventArgs e)
        {
            Update(raiseEvent: true);
        }

        private static ThemeId GetThemeId()
        {
            try
            {
                var version = OfficeVersion.Version.Major.ToString("F1");
                // A missing key gives null and falls through to the White default.
                using var key = Registry.CurrentUser.OpenSubKey($@"Software\Microsoft\Office\{version}\Common");

                if (key != null)
                {
                    var value = key.GetValue(UIThemeValueName);

                    // Only an integer value is mapped; a missing value, another type or an
                    // unlisted number such as 2 or 8 falls through to White.
                    if (value is int)
                    {
                        switch ((int)value)
                        {
                            case 3:
                                return ThemeId.DarkGray;

                            case 4:
                                return ThemeId.Black;

                            case 5:
                                return ThemeId.White;

                            case 6:
                                // Value 6 depends on ThemeHelper.ShouldAppsUseDarkMode, giving
                                // Black when it is true and White otherwise, which is why system
                                // theme changes also trigger Update.
                                return ThemeHelper.ShouldAppsUseDarkMode ? ThemeId.Black : ThemeId.White;

                            case 7:
                                return ThemeId.Colorful;
                        }
                    }
                }
            }
#pragma warning disable ERP022 // Unobserved exception in generic exception handler
            catch
            {
                // ignore
            }
#pragma warning restore ERP022 // Unobserved exception in generic exception handler

            // Reached for every unmapped or failed read, so callers always get a defined theme.
            return ThemeId.White;
        }

        private static void Update(bool raiseEvent)
        {
            var changed = false;

            // The lock makes the read-compare-store a single step, so the watcher and system
            // callbacks racing on different threads cannot both see a change and both raise the
            // event.
            lock (_lock)
            {
                var oldTheme = ThemeId;
                var newTheme = GetThemeId();

                if (newTheme != oldTheme)
                {
                    ThemeId = newTheme;
                    changed = true;
                }
            }

            // Raised outside the lock, so handlers never run while _lock is held.
            if (changed && raiseEvent)
            {
                OfficeEnvironment.MainThreadTaskRunner.BeginInvoke(RaiseThemeChanged);
            }
        }

        private static void RaiseThemeChanged()
        {
            ThemeChanged?.Invoke(null, EventArgs.Empty);
        }
    }

    public enum ThemeId
    {
        /// <summary>
        /// Dark Gray
        /// </summary>
        DarkGray,

        /// <summary>
        /// Black
        /// </summary>
        Black,

        /// <summary>
        /// White
        /// </summary>
        White,

        /// <summary>
        /// Colorful
        /// </summary>
        Colorful,
    }
}
