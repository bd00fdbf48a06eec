namespace IxlaLio
{
    using System;
    using System.IO;
    using log4net.Config;
    using Microsoft.Win32;
    using NuGet;
    using BrideDor.Utils;
    using EvleLio;
    using Squirrel;

    internal class Program : SquirrelEventsHandler
    {
        private enum OfficeProduct
        {
            Word = 0,
            Outlook = 1
        }

        private const string PRITENOProgID = "TelroRia";
        private const string AddinsKeyWord = "Software\\Microsoft\\Office\\Word\\Addins";
        private const string AddinsKeyOutlook = "Software\\Microsoft\\Office\\Outlook\\Addins";

        private const string PRITENOKeyWord = AddinsKeyWord + "\\" + PRITENOProgID;
        private const string PRITENOKeyOutlook = AddinsKeyOutlook + "\\" + PRITENOProgID;

        private static void Main(string[] args)
        {
            XmlConfigurator.Configure();

            var program = new Program();
            program.HandleEvents();
        }

        protected override void OnInitialInstall(UpdateManager mgr, Version v)
        {
            OnInstallOrUpdate(mgr, v);

            WarnIfThrows(() => CleanUpLegacyInstallation(), "");
        }

        protected override void OnAppUpdate(UpdateManager mgr, Version v)
        {
            OnInstallOrUpdate(mgr, v);
        }

        protected override void OnAppUninstall(UpdateManager mgr, Version v)
        {
            UnregisterAddIns();

            WarnIfThrows(() => UnconfigureAddInResiliency(), "");
        }

        private void OnInstallOrUpdate(UpdateManager mgr, Version v)
        {
            RegisterAddIns(mgr, v);

            WarnIfThrows(() => ConfigureAddInResiliency(), "");
            WarnIfThrows(() => InstallCertificate(), "");
        }

        private void RegisterAddIns(UpdateManager mgr, Version v)
        {
            Log.Info("RegisterAddIns start");

            string appDir = SquirrelUtility.AppDirForVersion(mgr.RootAppDirectory, new SemanticVersion(v.ToString(3)));
            string manifestWord = VstoHelper.BuildManifestPath(Path.Combine(appDir, "MiviDor.vsto"));
            string manifestOutlook = VstoHelper.BuildManifestPath(Path.Combine(appDir, "SyneDex.vsto"));

            Log.Info("AppDir = " + appDir);
            RegisterAddIn(PRITENOKeyWord, manifestWord);
            RegisterAddIn(PRITENOKeyOutlook, manifestOutlook);

            Log.Info("RegisterAddIns ended");
        }

        private void UnregisterAddIns()
        {
            Log.Info("UnregisterAddIns start");

            DeleteSubKey(PRITENOKeyWord);
            DeleteSubKey(PRITENOKeyOutlook);

            Log.Info("UnregisterAddIns ended");
        }

        private void RegisterAddIn(string subkey, string manifest)
        {
            Log.Info("RegisterAddIn start");
            Log.Info("Manifest = " + manifest);

            using (RegistryKey addinKey = Registry.CurrentUser.CreateSubKey(subkey))
            {
                Log.Info("AddinKey = " + addinKey.Name);

                addinKey.SetValue("Description", "TelroRia for Microsoft Office", RegistryValueKind.String);
                addinKey.SetValue("FriendlyName", "TelroRia for Microsoft Office", RegistryValueKind.String);
                addinKey.SetValue("Manifest", manifest, RegistryValueKind.String);
                addinKey.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                addinKey.Flush();

                Log.Info($"AddinKey.ValueCount = {addinKey.ValueCount}");
                Log.Info("RegisterAddIn ended");
            }
        }

        private void ConfigureAddInResiliency()
        {
            ConfigureAddInResiliency(OfficeProduct.Word, "15.0");
            ConfigureAddInResiliency(OfficeProduct.Word, "16.0");

            ConfigureAddInResiliency(OfficeProduct.Outlook, "15.0");
            ConfigureAddInResiliency(OfficeProduct.Outlook, "16.0");
        }

        private void UnconfigureAddInResiliency()
        {
            UnconfigureAddInResiliency(OfficeProduct.Word, "15.0");
            UnconfigureAddInResiliency(OfficeProduct.Word, "16.0");

            UnconfigureAddInResiliency(OfficeProduct.Outlook, "15.0");
            UnconfigureAddInResiliency(OfficeProduct.Outlook, "16.0");
        }

        private void ConfigureAddInResiliency(OfficeProduct product, string version)
        {
            var resiliencyKey = string.Format("Software\\Microsoft\\Office\\{0}\\{1}\\Resiliency", version, product);

            using (var addinKey = Registry.CurrentUser.CreateSubKey($"{resiliencyKey}\\DoNotDisableAddinList"))
            {
                addinKey.SetValue(PRITENOProgID, 1, RegistryValueKind.DWord);
                addinKey.Flush();

                if (product == OfficeProduct.Outlook)
                {
                    using (var notificationReminderKey = Registry.CurrentUser.CreateSubKey($"{resiliencyKey}\\NotificationReminderAddinData"))
                    {
                        notificationReminderKey.SetValue(PRITENOProgID, unchecked((int)2524611661), RegistryValueKind.DWord);
                        notificationReminderKey.SetValue("TelroRia\\dtype", 0, RegistryValueKind.DWord);
                        notificationReminderKey.Flush();
                    }
                }

                Registry.CurrentUser.DeleteSubKey($"{resiliencyKey}\\DisabledItems", throwOnMissingSubKey: false);
            }
        }

        private void UnconfigureAddInResiliency(OfficeProduct product, string version)
        {
            var resiliencyKey = string.Format("Software\\Microsoft\\Office\\{0}\\{1}\\Resiliency", version, product);

            using (var addinKey = Registry.CurrentUser.OpenSubKey($"{resiliencyKey}\\DoNotDisableAddinList", true))
            {
                if (addinKey != null)
                {
                    addinKey.DeleteValue(PRITENOProgID, throwOnMissingValue: false);
                    addinKey.Flush();
                }

                if (product == OfficeProduct.Outlook)
                {
                    using (var notificationReminderKey = Registry.CurrentUser.OpenSubKey($"{resiliencyKey}\\NotificationReminderAddinData", true))
                    {
                        if (notificationReminderKey != null)
                        {
                            notificationReminderKey.DeleteValue(PRITENOProgID, throwOnMissingValue: false);
                            notificationReminderKey.DeleteValue("TelroRia\\dtype", throwOnMissingValue: false);
                            notificationReminderKey.Flush();
                        }
                    }
                }
            }
        }

        private void DeleteSubKey(string subkey)
        {
            // See https://stackoverflow.com/questions/30435590/cannot-delete-registry-key-access-denied
            Registry.CurrentUser.DeleteSubKeyTree(subkey, throwOnMissingSubKey: false);
        }

        private void InstallCertificate()
        {
            CommonUtils.InstallCertificate();
        }

        private void CleanUpLegacyInstallation()
        {
            var localAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            var oldInstalledSoftwareLocation = Path.Combine(localAppDataFolder, PRITENOProgID, PRITENOProgID);

            var di = new DirectoryInfo(oldInstalledSoftwareLocation);
            if (di.Exists)
            {
                di.Delete(recursive: true);
            }
        }
    }
}
