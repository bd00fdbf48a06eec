using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using BrideDor;
using MelmeFen;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using Newtonsoft.Json;
using ZallaFen.Settings;

namespace ZallaFen
{
    /// <summary>
    /// The desktop app's own settings, kept as JSON in <c>AppSettings.json</c> in the app-data folder
    /// (<see cref="PritenoConfig.AppDataFolderPath"/>). Setters raise <see cref="SettingsBase.PropertyChanged"/>;
    /// <see cref="SettingsBase.Save"/> writes the file. As the realtime checker's <see cref="IUserSettings"/> it gives the
    /// writing language, and raises <see cref="Changed"/> when the user picks another.
    /// </summary>
    public class AppSettings : SettingsBase, IUserSettings
    {
        private static readonly Lazy<AppSettings> _instance = new Lazy<AppSettings>(() => new AppSettings());

        public static AppSettings Instance => _instance.Value;

        internal AppSettings() : base(reloadIfChanged: false)
        {
        }

        private bool _hasShownOnboarding;
        private int _initializationFailureCount;
        private List<BlockedApp> _blockedApps;
        private DateTimeOffset? _focusModeExpiration;
        private string _writingLanguage;
        private bool _hasShownDisableTip;
        private bool _hasShownWidgetOnboarding2;
        private bool _hasShownCritiqueTip;
        private bool _hasShownManuscriptAnalysisTip;
        private bool _highlightStoryEdit;
        private bool _disableAdaptiveBackground;
        private string _updateUrl;

        public bool HasShownOnboarding { get => _hasShownOnboarding; set => Set(ref _hasShownOnboarding, value); }

        /// <summary>How many start-ups in a row the automation thread failed to initialize in time.</summary>
        public int InitializationFailureCount { get => _initializationFailureCount; set => Set(ref _initializationFailureCount, value); }

        /// <summary>The apps blocked before they moved to the per-app settings (read once by the settings upgrader).</summary>
        public List<BlockedApp> BlockedApps { get => _blockedApps; set => Set(ref _blockedApps, value); }

        public DateTimeOffset? FocusModeExpiration { get => _focusModeExpiration; set => Set(ref _focusModeExpiration, value); }

        /// <summary>The writing language (stored by its <see cref="ZallaFen.WritingLanguage.ApiLanguage"/> name).</summary>
        [JsonIgnore]
        public WritingLanguage WritingLanguage
        {
            get => WritingLanguage.FromName(_writingLanguage);
            set
            {
                if (Set(ref _writingLanguage, value?.ApiLanguage.ToString()))
                    Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        ApiLanguageEnum IUserSettings.Language => WritingLanguage.ApiLanguage;

        public event EventHandler Changed;

        [JsonProperty(nameof(WritingLanguage))]
        private string WritingLanguageName { get => _writingLanguage; set => _writingLanguage = value; }

        public bool HasShownDisableTip { get => _hasShownDisableTip; set => Set(ref _hasShownDisableTip, value); }

        /// <summary>Whether the widget's onboarding carousel was shown (the one the carousel marks, <see cref="HasShownWidgetOnboarding2"/>).</summary>
        [JsonIgnore]
        public bool ActualHasShownWidgetOnboarding => HasShownWidgetOnboarding2;

        public bool HasShownWidgetOnboarding2 { get => _hasShownWidgetOnboarding2; set => Set(ref _hasShownWidgetOnboarding2, value); }

        public bool HasShownCritiqueTip { get => _hasShownCritiqueTip; set => Set(ref _hasShownCritiqueTip, value); }

        public bool HasShownManuscriptAnalysisTip { get => _hasShownManuscriptAnalysisTip; set => Set(ref _hasShownManuscriptAnalysisTip, value); }

        public bool HighlightStoryEdit { get => _highlightStoryEdit; set => Set(ref _highlightStoryEdit, value); }

        public bool DisableAdaptiveBackground { get => _disableAdaptiveBackground; set => Set(ref _disableAdaptiveBackground, value); }

        /// <summary>Where the updater looks for releases.</summary>
        public string UpdateUrl { get => _updateUrl; set => Set(ref _updateUrl, value); }

        public void IncrementInitializationFailureCount()
        {
            InitializationFailureCount++;
            Save();
        }

        public void ResetInitializationFailureCount()
        {
            if (InitializationFailureCount == 0) return;
            InitializationFailureCount = 0;
            Save();
        }

        protected override string GetSettingsPath() => Path.Combine(PritenoConfig.AppDataFolderPath, "AppSettings.json");

        protected override void Load()
        {
            try
            {
                base.Load();
            }
            catch (JsonException)
            {
                // A damaged file: start from the defaults, the next Save writes it anew.
            }
        }

        private bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
