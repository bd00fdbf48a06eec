using Microsoft.Win32;
using System;

namespace Windows.Win32
{
    public static class ThemeHelper
    {
        // Used to personalize color to Light or Dark theme
        private static readonly string _regPersonalizeKeyPath
            = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";
        private static readonly object _lock = new object();

        static ThemeHelper()
        {
            SystemEvents.UserPreferenceChanged += OnUserPreferenceChanged;
            Update(false);
        }

        public static event EventHandler? SystemThemeChanged;

        public static bool ShouldAppsUseDarkMode
        {
            get;
            private set;
        }

        private static bool IsSystemThemeLight()
        {
            try
            {
                // fetch the current Apps value in the personalize reg key  
                if (Registry.GetValue(_regPersonalizeKeyPath, "AppsUseLightTheme", null) is not int kind)
                    kind = Registry.GetValue(_regPersonalizeKeyPath, "SystemUsesLightTheme", null) as int?
                        ?? 0;

                // A value of 0 indicates Dark mode, everything else is treated as Light theme
                return kind != 0;
            }
            catch
            {
                // just incase the registry key doesnt exists on some Windows 10 versions 
                return true;
            }
        }

        private static void Update(bool raiseEvent)
        {
            var updated = false;
            lock (_lock)
            {
                var oldValue = !ShouldAppsUseDarkMode;
                var newValue = IsSystemThemeLight();
                if (newValue != oldValue)
                {
                    ShouldAppsUseDarkMode = !newValue;
                    updated = true;
                }
            }
            if (updated & raiseEvent)
                SystemThemeChanged?.Invoke(null, EventArgs.Empty);
        }

        private static void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            if (e.Category == UserPreferenceCategory.Color)
                Update(raiseEvent: true);
        }
    }
}
