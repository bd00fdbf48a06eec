/*
 * Holds process-wide product and folder settings. The data folder is computed on first access from
 * the PRITENODataFolder environment variable, or a TelroRia folder under local application data
 * when that is blank, then cached.
 */
using System;

using SyvaVo;

namespace MelmeFen
{
    internal class PritenoConfig
    {
        public static PRITENOProduct Product { get; set; }

        private static string _AppDataFolderPath;

        public static string AppDataFolderPath => _AppDataFolderPath ?? (_AppDataFolderPath = GetDataFolderPath());

        public static string WebView2UserDataFolder { get; set; }

        private static string GetDataFolderPath()
        {
            var folderFromEnv = Environment.GetEnvironmentVariable("PRITENODataFolder");

            return
                !string.IsNullOrWhiteSpace(folderFromEnv)
                    ? folderFromEnv
                    : System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TelroRia");
        }
    }
}
