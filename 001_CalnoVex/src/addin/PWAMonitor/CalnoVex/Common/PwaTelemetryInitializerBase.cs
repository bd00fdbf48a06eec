/*
 * Stamps each telemetry item it is given with the operating system name, the product version and,
 * unless the item is marked anonymous, the user id supplied by the subclass. Event telemetry also
 * gets product and productVersion properties, while other telemetry gets the OS version and,
 * optionally, the .NET Framework version as global properties. The OS name is computed once per
 * process; OS and .NET versions are captured in the constructor. Exception telemetry also has the
 * exception's Data entries copied into its properties.
 */
using System;
using JetBrains.Annotations;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;
using SyvaVo;
using Windows.Win32;

namespace CalnoVex
{
    public abstract class PwaTelemetryInitializerBase : ITelemetryInitializer
    {
        /// <summary>
        /// Shared by all instances and computed on the first Initialize call.
        /// </summary>
        private static readonly Lazy<string> _osFullName = new Lazy<string>(GetOSFullName);
        private readonly string _osVersion;
        private readonly string _dotNetVersion;
        private readonly string _product;
        private readonly string _productVersion;
        /// <summary>
        /// When false, _dotNetVersion stays null and the .NET property is never set.
        /// </summary>
        private readonly bool _trackDotNetVersion;

        /// <summary>
        /// Called for every item, including anonymous ones whose id is then not used.
        /// </summary>
        [NotNull] protected abstract string GetUserId();

        protected PwaTelemetryInitializerBase(PWAProduct product, string productVersion, bool trackDotNetVersion)
        {
            _osVersion = OsVersion.Version.ToString();
            _product = $"@pwa/{product}";
            _productVersion = productVersion;
            _trackDotNetVersion = trackDotNetVersion;
            if (_trackDotNetVersion)
            {
                _dotNetVersion = GetDotNetVersion();
            }
        }

        /// <summary>
        /// Runs while an item is being tracked, when properties set by AppInsights.TrackEvent,
        /// including an "anonymous" appUserId, are already present.
        /// </summary>
        public virtual void Initialize(ITelemetry telemetry)
        {
            var userId = GetUserId();
            telemetry.Context.Device.OperatingSystem = _osFullName.Value;
            telemetry.Context.Component.Version = _productVersion;
            var isAnonymous = IsAnonymous(telemetry);
            if (!isAnonymous)
            {
                telemetry.Context.User.Id = userId;
            }
            if (telemetry is EventTelemetry eventTelemetry)
            {
                eventTelemetry.Properties["product"] = _product;
                eventTelemetry.Properties["productVersion"] = _productVersion;
                // Anonymous events keep the "anonymous" appUserId from the caller; an empty id
                // adds no property.
                if (!isAnonymous && !string.IsNullOrEmpty(userId))
                {
                    eventTelemetry.Properties["appUserId"] = userId;
                }
            }
            else
            {
                // Only non-event items get the OS version and .NET global properties.
                telemetry.Context.GlobalProperties["OS Version"] = _osVersion;
                if (_trackDotNetVersion)
                {
                    telemetry.Context.GlobalProperties[".NET Framework Version"] = _dotNetVersion;
                }
            }

            // Each Data entry becomes a "Data."-prefixed property, e.g. key "file" with value
            // "a.txt" gives Data.file=a.txt; entries whose key or value converts to null are
            // skipped.
            if (telemetry is ExceptionTelemetry exceptionTelemetry)
            {
                // Add additional troubleshooting data from exception.Data property
                foreach (System.Collections.DictionaryEntry keyAndValue in exceptionTelemetry.Exception.Data)
                {
                    var key = keyAndValue.Key?.ToString();
                    var value = keyAndValue.Value?.ToString();
                    if (key != null && value != null)
                    {
                        exceptionTelemetry.Properties["Data." + key] = value;
                    }
                }
            }
        }

        /// <summary>
        /// True only when the item supports properties and its appUserId equals "anonymous"
        /// exactly.
        /// </summary>
        private static bool IsAnonymous(ITelemetry telemetry)
        {
            var properties = (telemetry as ISupportProperties)?.Properties;
            return properties != null && properties.TryGetValue("appUserId", out var appUserId) && appUserId == "anonymous";
        }

        [NotNull] private static string GetOSFullName()
        {
            var computerInfo = new ComputerInfo();
            return computerInfo.OSFullName;
        }

        /// <summary>
        /// Reads the Release value from the 32-bit registry view; a missing key or value, or any
        /// exception such as a non-int value failing the cast, yields "Unknown".
        /// </summary>
        [NotNull] private static string GetDotNetVersion()
        {
            try
            {
                // Check the installed .NET version by querying the Windows registry as described by MSDN:
                // http://msdn.microsoft.com/en-us/library/vstudio/hh925568.aspx#net_b
                // This only works from .NET 4.5 onwards, as .NET 4 doesn't need an install and therefore doesn't register itself in Windows registry.
                using (RegistryKey registryKey3 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    if (registryKey3 != null && registryKey3.GetValue("Release") != null)
                    {
                        return CheckFor45PlusVersion((int)registryKey3.GetValue("Release"));
                    }
                }
            }
            catch
            {
                // No .NET Framework
            }
            return "Unknown";
        }

        /// <summary>
        /// Thresholds are checked from highest down, so the first match is the newest version the
        /// release number reaches. Example: 461814 is below 528040 but at least 461808, giving
        /// "4.7.2"; anything below 378389 gives "Unknown".
        /// </summary>
        [NotNull]
        private static string CheckFor45PlusVersion(int releaseKey)
        {
            if (releaseKey >= 528040)
            {
                return "4.8";
            }
            if (releaseKey >= 461808)
            {
                return "4.7.2";
            }
            if (releaseKey >= 461308)
            {
                return "4.7.1";
            }
            if (releaseKey >= 460798)
            {
                return "4.7";
            }
            if (releaseKey >= 394802)
            {
                return "4.6.2";
            }
            if (releaseKey >= 394254)
            {
                return "4.6.1";
            }
            if (releaseKey >= 393295)
            {
                return "4.6";
            }
            if (releaseKey >= 379893)
            {
                return "4.5.2";
            }
            if (releaseKey >= 378675)
            {
                return "4.5.1";
            }
            if (releaseKey >= 378389)
            {
                return "4.5";
            }
            // This code should never execute. A non-null release key should mean that 4.5 or later is installed.
            return "Unknown";
        }
    }
}
