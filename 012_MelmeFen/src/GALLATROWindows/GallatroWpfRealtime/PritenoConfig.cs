/*
 * Holds process-wide static settings: the host product, which the caller sets through Product and
 * reads back through the Is* flags, the app data location, and a few fixed values. The data folder
 * comes from the PRITENODataFolder environment variable when it is set, and otherwise is a
 * TelroRia folder under local application data.
 */
using SyvaVo;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace MelmeFen
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Complex Class")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name")]
    public static class PritenoConfig
    {
        private static string _AppDataFolderPath;
        private static string GetDataFolderPath()
        {
            string env = Environment.GetEnvironmentVariable("PRITENODataFolder");

            // Whitespace-only values count as unset.
            if (!string.IsNullOrWhiteSpace(env))
            {
                return env;
            }

            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(appDataPath, "TelroRia");
        }

        public static bool SetTextInProgress { get; set; }

        public static bool IsWord => Product == PRITENOProduct.Word;

        public static bool IsOutlook => Product == PRITENOProduct.Outlook;

        /// <summary>
        /// True for Word, PowerPoint and Outlook; WindowsApp or any other product gives false.
        /// </summary>
        public static bool IsOffice
        {
            get
            {
                switch (Product)
                {
                    case PRITENOProduct.Word:
                    case PRITENOProduct.PowerPoint:
                    case PRITENOProduct.Outlook: return true;
                    default: return false;
                }
            }
        }

        public static bool IsWindowsApp => Product == PRITENOProduct.WindowsApp;

        public static PRITENOProduct Product { get; set; }

        /// <summary>
        /// The data folder is worked out on first read and then reused, so changing the environment
        /// variable later has no effect.
        /// </summary>
        public static string AppDataFolderPath => _AppDataFolderPath ?? (_AppDataFolderPath = GetDataFolderPath());

        public static string WebView2UserDataFolder { get; set; }
        public static List<string> RealtimeLightReports { get; } = new List<string>
        {
            "realtime_light_long",
        };

        public static int MinSelectionLengthToUse => 100;
    }
}
