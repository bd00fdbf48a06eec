/*
 * Defines the JSON-backed user settings and proxy modes, stored as wordaddin.settings in the app
 * data folder and loaded through SettingsBase. Several URLs pair a stored override, kept in JSON
 * under the plain name, with a computed property that falls back to a built-in address when the
 * override is blank. The auto-update decision combines the file value with a registry value read
 * from HKLM and then HKCU, and the outcome depends on IsEnterprise. A lazily created shared
 * instance watches the file for changes, while other callers can build their own copies that do
 * not.
 */
using Newtonsoft.Json;

using MelmeFen;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using SyvaVo;
using UrlCombineLib;

namespace BrideDor
{
    public enum ProxyType
    {
        None,

        AutoDetect,

        Manual,

        ManualUrl
    }

    public class PritenoSettings : SettingsBase, IPwaSettings
    {
        public const string AppMetricsKey = "APP_METRICS_KEY_PLACEHOLDER";
        public const string AppMetricsDevelopKey = "APP_METRICS_DEVELOP_KEY_PLACEHOLDER";

        /// <summary>
        /// Created on first access; passing true asks SettingsBase to watch the settings file,
        /// unlike instances built with the default constructor argument.
        /// </summary>
        private static readonly Lazy<PritenoSettings> _instance = new Lazy<PritenoSettings>(() => new PritenoSettings(true));

        public static PritenoSettings Instance => _instance.Value;

        /// <summary>
        /// Milliseconds: 20 * 60 * 1000 = 1,200,000, i.e. twenty minutes.
        /// </summary>
        public static int SdkTimeout { get; } = 20 * 60 * 1000;

        public static int AnalysisTextLengthThreshold { get; } = 25000;

        [DefaultValue(ProxyType.AutoDetect)]
        public ProxyType ProxyType { get; set; } = ProxyType.AutoDetect;

        [DefaultValue(WritingStyleShared.General)]
        public WritingStyleShared WritingStyle { get; set; } = WritingStyleShared.General;

        [DefaultValue(true)]
        public bool ShowCorrectionPopup { get; set; } = true;

        [DefaultValue(true)]
        public bool TextExpansionOn { get; set; } = true;

        [DefaultValue(true)]
        public bool RephraseOn { get; set; } = true;

        private bool _sparksOn = true;

        /// <summary>
        /// Stored in the JSON file under a key different from the property name, so changing the
        /// attribute would stop saved values from loading.
        /// </summary>
        [DefaultValue(true)]
        [JsonProperty("SparkContinueOn")]
        public bool SparksOn
        {
            get => _sparksOn;
            set
            {
                // PropertyChanged fires only on a real change, so setting the same value twice
                // raises nothing.
                if (_sparksOn != value)
                {
                    _sparksOn = value;
                    RaisePropertyChanged(nameof(SparksOn));
                }
            }
        }
        
        [DefaultValue(true)]
        public bool ShowReportsPanelMessage { get; set; } = true;

        [DefaultValue(true)]
        public bool ShowStoryEditPanelMessage { get; set; } = true;

        public string ManualProxyUrl { get; set; }

        public string ProxyServer { get; set; }

        public string Port { get; set; }

        public bool ProxyAuthenticate { get; set; }

        public string ProxyUserName { get; set; }

        public string ProxyPassword { get; set; }

        public string ProxyDomain { get; set; }

        private string _licenceCode;

        public string LicenceCode
        {
            get => _licenceCode;
            // Removes every space before storing, e.g. "AB12 CD34 " becomes "AB12CD34"; null stays
            // null, and tabs or other whitespace are kept.
            set => _licenceCode = value?.Replace(" ", "");
        }

        public string RestrictedReports { get; set; }

        public bool IsEnterprise { get; set; }

        public bool? AutoStartRealtimeWord { get; set; }

        public bool? AutoStartRealtimeOutlook { get; set; }

        public bool ShowFinancialReport { get; set; }

        [Obsolete]
        public bool? NoAutoUpdate { get; set; }
        
        /// <summary>
        /// The registry is read at most once per settings instance, on the first use of
        /// RegistryNoAutoUpdate.
        /// </summary>
        private readonly Lazy<int?> _registryNoAutoUpdate = new Lazy<int?>(() => GetRegistryValue<int?>("NoAutoUpdate"));

        /// <summary>
        /// Maps a registry value of 1 to true, any other integer to false, and a missing or
        /// non-integer value to null.
        /// </summary>
        private bool? RegistryNoAutoUpdate => _registryNoAutoUpdate.Value.HasValue ? _registryNoAutoUpdate.Value == 1 : default(bool?);

        /// <summary>
        /// A value stored in the settings file wins; the registry is consulted only when the file
        /// leaves it null.
        /// </summary>
        [JsonIgnore]
        public bool? ActualNoAutoUpdate => NoAutoUpdate ?? RegistryNoAutoUpdate;

        /// <summary>
        /// Non-enterprise installs update unless opted out: null gives true, true gives false.
        /// Enterprise installs update only on an explicit false, so null blocks updates there.
        /// </summary>
        [JsonIgnore]
        public bool AllowAutoUpdate => !IsEnterprise ? !ActualNoAutoUpdate ?? true : ActualNoAutoUpdate == false;
        
        public DateTimeOffset? SuppressPromotionsUntil { get; set; }

        public bool? IsFirstLoad { get; set; }

        public bool HasAccount { get; set; }

        [JsonProperty("ApiBasePath")]
        public string ApiBasePathOverride { get; set; }

        [JsonIgnore]
        public string ApiBasePath => DefaultIfNullOrWhiteSpace(ApiBasePathOverride, DefaultApiBasePath);

        [JsonProperty("PritenoWebsitePath")]
        public string PritenoWebsitePathOverride { get; set; }

        [JsonIgnore]
        public string PritenoWebsitePath => DefaultIfNullOrWhiteSpace(PritenoWebsitePathOverride, DefaultPritenoWebsitePath);

        [JsonProperty("PritenoServiceBasePath")]
        public string PritenoServiceBasePathOverride { get; set; }

        /// <summary>
        /// Without an override, this is the website path combined with en/Appclick/Office, so it
        /// follows any website override.
        /// </summary>
        [JsonIgnore]
        public string PritenoServiceBasePath => DefaultIfNullOrWhiteSpace(PritenoServiceBasePathOverride, GetWebsiteUrl("en/Appclick/Office"));

        [JsonProperty("MetricsTrackUrl")]
        public string MetricsTrackUrlOverride { get; set; }

        [JsonIgnore]
        public string MetricsTrackUrl => DefaultIfNullOrWhiteSpace(MetricsTrackUrlOverride, "https://dc.services.visualstudio.com/v2/track");

        public string[] ExcludedRealtimeCategories { get; set; }
        
        public string LastUsedRephraseModel { get; set; }
        
        public Dictionary<string, bool?> ExperimentOverrides { get; set; }

        public Dictionary<string, bool?> FeatureOverrides { get; set; }

        /// <summary>
        /// Runs from the SettingsBase constructor; C# runs this class's property initializers
        /// first, so file values overwrite the defaults above. Any exception is swallowed, leaving
        /// defaults or a partly populated object. An override equal to the built-in API host
        /// without its trailing slash is cleared and the file rewritten.
        /// </summary>
        protected override void Load()
        {
            try
            {
                base.Load();

                if (ApiBasePathOverride == "https://api.editorsuite.example")
                {
                    ApiBasePathOverride = null;
                    Save();
                }
            }
            catch { }
        }

        [JsonIgnore]
        public string FeedbackUrl { get; } = "https://community.editorsuite.example/c/feature-requests/";

        public bool IsJumpToNextInCategory { get; set; }

        public PritenoSettings(bool reloadIfChanged = false) : base(reloadIfChanged) { }
        
        public long? SessionId { get; set; }
        
        public string SessionName { get; set; }

        [DefaultValue(true)]
        public bool BlockSendingAngryEmails { get; set; } = true;

        /// <summary>
        /// True with a licence code alone, or with both a non-blank session name and a session id;
        /// IsSessionSet checks only the second case.
        /// </summary>
        public bool IsSessionOrLicenseSet()
        {
            return !string.IsNullOrWhiteSpace(LicenceCode) || (!string.IsNullOrWhiteSpace(SessionName) && SessionId.HasValue);
        }

        public bool IsSessionSet()
        {
            return !string.IsNullOrWhiteSpace(SessionName) && SessionId.HasValue;
        }

        protected override string GetSettingsPath()
        {
            return Path.Combine(PritenoConfig.AppDataFolderPath, "wordaddin.settings");
        }

        [JsonIgnore]
        public string MetricsAIKey => AppMetricsKey;

        [JsonIgnore]
        public string TelemetryAIKey
        {
            get
            {
                switch (PritenoConfig.Product)
                {
                    case PRITENOProduct.Office:
                    case PRITENOProduct.WinOutlook:
                    case PRITENOProduct.Word:
                    case PRITENOProduct.Outlook:
                        return "OFFICE_TELEMETRY_KEY_PLACEHOLDER";

                    case PRITENOProduct.WindowsApp:
                        return "WINDOWS_APP_TELEMETRY_KEY_PLACEHOLDER";

                    default:
                        return null;
                }
            }
        }
        
        [JsonIgnore]
        private string DefaultApiBasePath => "https://api.editorsuite.example/";

        [JsonIgnore]
        private string DefaultPritenoWebsitePath => "https://editorsuite.example/";

        public string GetWebsiteUrl(string relativePath)
        {
            return UrlCombine.Combine(PritenoWebsitePath, relativePath);
        }

        /// <summary>
        /// Enterprise installs and pages outside the en/ tree use the built-in website, e.g.
        /// "blog/post" goes to the default site while "en/pricing" uses the configured one.
        /// </summary>
        public string GetPublicWebsiteUrl(string relativePath)
        {
            return UrlCombine.Combine(IsEnterprise || IsCmsPage(relativePath) ? DefaultPritenoWebsitePath : PritenoWebsitePath, relativePath);
        }

        private static string DefaultIfNullOrWhiteSpace(string s, string defaultValue)
        {
            return string.IsNullOrWhiteSpace(s) ? defaultValue : s;
        }

        /// <summary>
        /// Leading slashes are ignored and the en/ prefix matches case-insensitively, so "/EN/x" is
        /// not treated as a CMS page.
        /// </summary>
        private static bool IsCmsPage(string relativePath)
        {
            return !relativePath.TrimStart('/').StartsWith("en/", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Looks in the 64-bit HKLM key first, then HKCU, returning the first value whose stored
        /// type matches T (a DWORD matches int?, a string does not). Registry errors are ignored
        /// and the next hive is tried; with no match the result is default(T).
        /// </summary>
        private static T GetRegistryValue<T>(string name, T defaultValue = default(T))
        {
            try
            {
                using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (var key = hklm?.OpenSubKey("SOFTWARE\\TelroRia"))
                {
                    if (key != null)
                    {
                        var machineValue = key.GetValue(name);

                        if (machineValue is T)
                        {
                            return (T) machineValue;
                        }
                    }
                }
            }
            catch { }

            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\TelroRia"))
                {
                    if (key != null)
                    {
                        var machineValue = key.GetValue(name);

                        if (machineValue is T)
                        {
                            return (T) machineValue;
                        }
                    }
                }
            }
            catch { }

            return default(T);
        }
    }
}
