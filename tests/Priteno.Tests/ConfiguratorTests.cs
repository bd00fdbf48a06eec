using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using Xunit;

namespace Priteno.Tests
{
    public class ConfiguratorTests
    {
        private const string WordKey = "Software\\Microsoft\\Office\\Word\\Addins\\TelroRia";
        private const string OutlookKey = "Software\\Microsoft\\Office\\Outlook\\Addins\\TelroRia";
        private const string WordResiliencyKey = "Software\\Microsoft\\Office\\16.0\\Word\\Resiliency\\DoNotDisableAddinList";

        [Fact]
        public void SquirrelInstallRegistersTheAddInsAndUninstallRemovesThem()
        {
            Assert.Equal(0, RunConfigurator("--squirrel-install", "1.2.3"));

            using (var word = Registry.CurrentUser.OpenSubKey(WordKey))
            using (var outlook = Registry.CurrentUser.OpenSubKey(OutlookKey))
            using (var resiliency = Registry.CurrentUser.OpenSubKey(WordResiliencyKey))
            {
                Assert.NotNull(word);
                Assert.Equal("TelroRia for Microsoft Office", word.GetValue("FriendlyName"));
                Assert.Equal(3, word.GetValue("LoadBehavior"));
                var manifest = (string)word.GetValue("Manifest");
                Assert.StartsWith("file:", manifest);
                Assert.EndsWith("/app-1.2.3/MiviDor.vsto|vstolocal", manifest);
                Assert.EndsWith("/app-1.2.3/SyneDex.vsto|vstolocal", (string)outlook.GetValue("Manifest"));
                Assert.Equal(1, resiliency.GetValue("TelroRia"));
            }

            var store = new X509Store(StoreName.TrustedPublisher, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                Assert.Contains(store.Certificates.Cast<X509Certificate2>(), c => c.Subject == "CN=TelroRia Test Publisher");
            }
            finally
            {
                store.Close();
            }

            Assert.Equal(0, RunConfigurator("--squirrel-uninstall", "1.2.3"));

            Assert.Null(Registry.CurrentUser.OpenSubKey(WordKey));
            Assert.Null(Registry.CurrentUser.OpenSubKey(OutlookKey));
            using (var resiliency = Registry.CurrentUser.OpenSubKey(WordResiliencyKey))
            {
                Assert.Null(resiliency?.GetValue("TelroRia"));
            }
        }

        private static int RunConfigurator(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PritenoConfigurator.exe");
            var onMono = Type.GetType("Mono.Runtime") != null;
            var startInfo = new ProcessStartInfo(onMono ? "mono" : exe, (onMono ? "\"" + exe + "\" " : "") + string.Join(" ", args))
            {
                UseShellExecute = false,
            };
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
