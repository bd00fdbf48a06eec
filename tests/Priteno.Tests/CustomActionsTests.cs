using System.IO;
using Microsoft.Win32;
using WixCustomActions;
using WixToolset.Dtf.WindowsInstaller;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class CustomActionsTests
    {
        [Fact]
        public void TrackUninstallSendsTheUninstallEventWithTheSignedInUser()
        {
            using (var server = new LocalApiServer((200, "{\"id\": 123}"), (200, "{}")))
            {
                File.WriteAllText(Path.Combine(TestDataFolder.Path, "wordaddin.settings"),
                    $"{{ \"ApiBasePath\": \"{server.BaseUrl}\", \"MetricsTrackUrl\": \"{server.BaseUrl}v2/track\", \"SessionId\": 1, \"SessionName\": \"s\" }}");
                var log = new StringWriter();

                Assert.Equal(ActionResult.Success, CustomActions.TrackUninstall(new Session(log)));

                Assert.Equal("/api/Auth/UserDetails", server.Requests[0].Path);
                Assert.Equal("/v2/track", server.Requests[1].Path);
                Assert.Contains("\"name\":\"OutsideProductAction\"", server.Requests[1].Body);
                Assert.Contains("\"UserId\":\"123\"", server.Requests[1].Body);
                Assert.Contains("\"ActionName\":\"Uninstall\"", server.Requests[1].Body);
            }
        }

        [Fact]
        public void UninstallAllUsersRunsEachPackagesUninstallerAtNextLogon()
        {
            using (var lm32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var run = lm32.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run"))
            {
                run.DeleteValue("TelroRiaOfficeAddInUninstaller", false);
                run.DeleteValue("TelroRiaDesktopIntegrationUninstaller", false);
            }

            Assert.Equal(ActionResult.Success, CustomActions.UninstallAllUsers(new Session(new StringWriter())));

            using (var lm32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var run = lm32.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run"))
            {
                Assert.Equal("%LOCALAPPDATA%\\TelroRiaOfficeAddIn\\Update.exe --uninstall --no-dead",
                    run.GetValue("TelroRiaOfficeAddInUninstaller", null, RegistryValueOptions.DoNotExpandEnvironmentNames));
                Assert.Equal("%LOCALAPPDATA%\\TelroRiaDesktopIntegration\\Update.exe --uninstall --no-dead",
                    run.GetValue("TelroRiaDesktopIntegrationUninstaller", null, RegistryValueOptions.DoNotExpandEnvironmentNames));
                Assert.Equal(RegistryValueKind.ExpandString, run.GetValueKind("TelroRiaOfficeAddInUninstaller"));
            }
        }
    }
}
