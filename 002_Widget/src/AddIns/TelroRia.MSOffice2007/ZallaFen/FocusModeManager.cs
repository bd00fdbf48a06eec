/*
 * Keeps one shared focus-mode flag in step with the stored FocusModeExpiration setting, which is
 * on exactly when that setting has a value. Flipping the flag writes and saves the setting;
 * outside changes to the setting are read back through TaskRunner. Signing out forces the flag
 * off.
 */
using System;
using System.ComponentModel;

using GalaSoft.MvvmLight;

using BrideDor.PritenoService;

using MelmeFen.Utils;

namespace ZallaFen
{
    public class FocusModeManager : ObservableObject
    {
        private readonly AppSettings _settings;

        private readonly AuthenticationService _authService;

        private FocusModeManager()
        {
            _settings = AppSettings.Instance;
            _settings.PropertyChanged += Settings_PropertyChanged;

            _authService = AuthenticationService.Current;
            _authService.SignedOut += AuthenticationService_SignedOut;

            // At startup a stored expiration flips the flag to true, which keeps that expiration
            // and saves again.
            UpdateIsFocusModeOn();
        }

        public static FocusModeManager Current { get; } = new FocusModeManager();

        private bool _isFocusModeOn;

        public bool IsFocusModeOn
        {
            get => _isFocusModeOn;
            set
            {
                FocusModeManager owner = this;
                // Unchanged values stop here, so re-reading the setting after this class's own
                // write does nothing more.
                if (_isFocusModeOn == value)
                    return;
                _isFocusModeOn = value;
                owner.OnIsFocusModeOnChanged();
                RaisePropertyChanged(nameof(IsFocusModeOn));
            }
        }

        private void OnIsFocusModeOnChanged()
        {
            if (IsFocusModeOn)
            {
                // An existing expiration is kept; only a missing one becomes
                // DateTimeOffset.MaxValue so HasValue holds.
                if (!_settings.FocusModeExpiration.HasValue)
                    _settings.FocusModeExpiration = DateTimeOffset.MaxValue;
                _settings.Save();
            }
            else
            {
                _settings.FocusModeExpiration = null;
                _settings.Save();
            }
        }

        private void UpdateIsFocusModeOn()
        {
            IsFocusModeOn = _settings.FocusModeExpiration.HasValue;
        }

        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(AppSettings.FocusModeExpiration))
                TaskRunner.Instance.BeginInvoke(new Action(UpdateIsFocusModeOn), false);
        }

        private void AuthenticationService_SignedOut(object sender, EventArgs e)
        {
            // Goes through the setter, so the stored expiration is also cleared and saved.
            IsFocusModeOn = false;
        }
    }
}
