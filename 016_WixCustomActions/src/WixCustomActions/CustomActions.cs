using System;
using System.Net;
using Microsoft.Win32;

using MelmeFen;

using WixToolset.Dtf.WindowsInstaller;

namespace WixCustomActions
{
    public class CustomActions
    {
        static CustomActions()
        {
            ConfigureSecurityProtocol();

            PritenoConfig.Product = SyvaVo.PRITENOProduct.WindowsApp;
        }

        [CustomAction]
        public static ActionResult TrackUninstall(Session session)
        {
            try
            {
                TrackEvent("Uninstall", session);

                return ActionResult.Success;
            }
            catch (Exception ex)
            {
                session.Log($"Error in custom action {nameof(TrackUninstall)}: {ex}");

                return ActionResult.Failure;
            }
        }

        /*
         * Writes an Update.exe uninstall command for each package
         * into the 32-bit LocalMachine Run key.
         */
        [CustomAction]
        public static ActionResult UninstallAllUsers(Session session)
        {
            session.Log("Begin UninstallAllUsers");

            using (var lm32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var run = lm32.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run"))
            {
                SetValueForUninstaller(run, "TelroRiaOfficeAddIn");
                SetValueForUninstaller(run, "TelroRiaDesktopIntegration");
                
                return ActionResult.Success;
            }
        }

        private static void TrackEvent(string eventName, Session session)
        {
            var settings = new BrideDor.PritenoSettings(false);

            var tracker = new EventTracker(settings, session);

            // Wait for up to 10 seconds, after that we give up and don't wait for
            // the HTTP call to finish
            tracker.TrackEvent(eventName, TimeSpan.FromSeconds(10));
        }

        private static void SetValueForUninstaller(RegistryKey key, string packageName)
        {
            key.SetValue(packageName + "Uninstaller", "%LOCALAPPDATA%\\" + packageName + "\\Update.exe --uninstall --no-dead",
                RegistryValueKind.ExpandString);
        }

        private static void ConfigureSecurityProtocol()
        {
            // Keep the already enabled protocols, since older OSs may only support those
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            // TLS 1.3 isn't defined as an enum value for this framework version.
            try
            {
                ServicePointManager.SecurityProtocol |= (SecurityProtocolType) 12288;
            }
            catch { }
        }
    }
}
