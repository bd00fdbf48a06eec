using System;
using Microsoft.Win32;
using Squirrel;
using Xunit;
using ZallaFen;

namespace Priteno.Tests
{
    /// <summary>The desktop app's Squirrel hooks (InstallEventsHandler, which App hands Squirrel's events at start) over the Squirrel stand-in.</summary>
    public class InstallHooksTests
    {
        private const string RunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        // Squirrel reads the event from the process's command line, which a test cannot set: the hook is called as Squirrel calls it.
        private class Hooks : InstallEventsHandler
        {
            public void Uninstall()
            {
                using (var mgr = new UpdateManager(string.Empty))
                {
                    OnAppUninstall(mgr, new Version(1, 0, 0));
                }
            }
        }

        [Fact]
        public void UninstallRemovesTheRunValue()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                key.SetValue("TelroRia", "\"C:\\TelroRia\\app-1.0.0\\ZallaFen.exe\" --background");
            }

            new Hooks().Uninstall();

            using (var key = Registry.CurrentUser.OpenSubKey(RunKey))
            {
                Assert.Null(key?.GetValue("TelroRia"));
            }
        }
    }
}
