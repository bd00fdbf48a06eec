using Microsoft.Win32;
using Xunit;
using ZallaFen;

namespace Priteno.Tests
{
    /// <summary>The desktop app's Squirrel hooks (InstallEventsHandler) over the Squirrel stand-in, as App hands them its arguments.</summary>
    public class InstallHooksTests
    {
        private const string RunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        [Fact]
        public void UninstallRemovesTheRunValue()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                key.SetValue("TelroRia", "\"C:\\TelroRia\\app-1.0.0\\ZallaFen.exe\" --background");
            }

            // Under a test runner the stand-in returns after the hook instead of ending the process.
            new InstallEventsHandler().HandleEvents(new[] { "--squirrel-uninstall", "1.0.0" });

            using (var key = Registry.CurrentUser.OpenSubKey(RunKey))
            {
                Assert.Null(key?.GetValue("TelroRia"));
            }
        }
    }
}
