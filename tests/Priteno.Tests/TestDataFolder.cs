using System;
using System.IO;

namespace Priteno.Tests
{
    /// <summary>
    /// Points PRITENODataFolder at a folder of the test run's own before the settings first read it.
    /// </summary>
    internal static class TestDataFolder
    {
        /// <summary>The test collection of the tests that write the settings files there.</summary>
        public const string SettingsFile = "settings file";

        public static readonly string Path = Create();

        private static string Create()
        {
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "priteno-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            Environment.SetEnvironmentVariable("PRITENODataFolder", path);
            return path;
        }
    }
}
