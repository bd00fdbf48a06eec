/*
 * View model behind the settings menu. It builds one LanguageOption per supported writing language
 * and keeps at most one selected, in step with the writing language in the shared app settings.
 * The sync runs both ways: picking an option saves the setting, and an outside change to the
 * setting reselects the options. Its commands block the window's process from the widget, for one
 * hour or with no duration, or open a feedback page. Each action is recorded as a metrics event.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using BrideDor.Utils;
using ZallaFen.Views;
using MelmeFen.Utils;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CalnoVex;
using SD = System.Diagnostics;

namespace ZallaFen.Widget
{
    public class SettingsViewModel : ViewModelBase
    {
        private readonly AppSettings _settings;
        private readonly WindowInfo _windowInfo;

        public ObservableCollection<LanguageOption> Languages { get; } = new ObservableCollection<LanguageOption>();

        public SettingsViewModel(WindowInfo windowInfo)
        {
            _windowInfo = windowInfo ?? throw new ArgumentNullException(nameof(windowInfo));
            _settings = AppSettings.Instance;
            // Cleanup removes this subscription to the shared settings instance. Until then, the
            // settings keep this view model reachable through the handler.
            _settings.PropertyChanged += Settings_PropertyChanged;

            foreach (WritingLanguage language in WritingLanguage.SupportedWritingLanguages)
            {
                var option = new LanguageOption(language);
                option.Selected += LanguageOption_Selected;
                Languages.Add(option);
            }

            // Runs after all options are added so the saved language starts selected. Selecting it
            // raises Selected, which deselects the rest but saves nothing, since the language
            // already matches.
            UpdateLanguages();
            DisableTemporarilyCommand = new RelayCommand(DisableTemporarily);
            DisableCommand = new RelayCommand(Disable);
            SendFeedbackCommand = new RelayCommand(SendFeedback);
        }

        public ICommand DisableTemporarilyCommand { get; }
        public ICommand DisableCommand { get; }
        public ICommand SendFeedbackCommand { get; }

        public event EventHandler ShowDisableTip;

        public override void Cleanup()
        {
            _settings.PropertyChanged -= Settings_PropertyChanged;
            base.Cleanup();
        }

        private void UpdateLanguages()
        {
            WritingLanguage battleship = _settings.WritingLanguage;
            foreach (LanguageOption option in Languages)
            {
                option.IsSelected = (option.Language == battleship);
            }
        }

        /// <summary>
        /// Single-selection rule: the newly selected option clears every other option. The settings
        /// are saved only when the language actually differs, so a reselect coming from the
        /// settings side does not save again.
        /// </summary>
        private void LanguageOption_Selected(object sender, EventArgs e)
        {
            LanguageOption selectedOption = (LanguageOption)sender;
            foreach (LanguageOption option in Languages)
            {
                if (option != selectedOption)
                {
                    option.IsSelected = false;
                }
            }

            if (_settings.WritingLanguage != selectedOption.Language)
            {
                _settings.WritingLanguage = selectedOption.Language;
                _settings.Save();
            }
        }

        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(_settings.WritingLanguage):
                    // The update is queued through TaskRunner rather than run inside the settings
                    // notification.
                    TaskRunner.Instance.BeginInvoke(UpdateLanguages);
                    break;
            }
        }

        private void DisableTemporarily()
        {
            TrackUIAction("Block App Temporarily");
            DisableAsync(TimeSpan.FromHours(1));
        }

        private void Disable()
        {
            TrackUIAction("Block App");
            DisableAsync();
        }

        /// <summary>
        /// A null duration blocks with no duration given; the temporary command passes one hour.
        /// The tip event fires only the first time, because HasShownDisableTip guards it and is
        /// then set and saved.
        /// </summary>
        private async Task DisableAsync(TimeSpan? duration = null)
        {
            await WidgetManager.Current.BlockAppAsync(_windowInfo.Process, duration);

            if (!_settings.HasShownDisableTip)
            {
                ShowDisableTip?.Invoke(this, EventArgs.Empty);
                _settings.HasShownDisableTip = true;
                _settings.Save();
                TrackUIAction("Show Tip - Disable");
            }
        }

        private void SendFeedback()
        {
            TrackUIAction("Widget Send Feedback");
            SD.Process.Start("https://feedback.example/widget-feedback");
        }

        private void TrackUIAction(string eventName)
        {
            AppInsights.TrackEvent(ProductMetricsType.AppClick, eventName, ProductMetricsLocation.Widget, null, null, false);
        }
    }
}
