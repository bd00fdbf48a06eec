/*
 * Reports whether accessibility mode is on, reading the PRITENOAccessibility environment variable
 * once on first access and caching the answer for the rest of the process.
 */
using SyvaVo;
using System;

namespace MelmeFen
{
    public static class AccessibilitySettings
    {
        private static readonly Lazy<bool> _IsEnabled = new Lazy<bool>(GetIsEnabled);
       public static bool IsEnabled => _IsEnabled.Value;

        private static bool GetIsEnabled()
        {
            try
            {
                // Only the integer 1 enables it; an unset variable converts to 0, and non-numeric
                // text throws and falls through to false.
                return Convert.ToInt32(Environment.GetEnvironmentVariable("PRITENOAccessibility")) == 1;
            }
            catch
            {
            }

            return false;
        }
    }
}
