using System;
using System.IO;

namespace Priteno.Tests
{
    /// <summary>
    /// Points PRITENODataFolder at a folder of the test run's own before the settings first read it.
    /// </summary>
    internal static class TestDataFolder
    {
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
