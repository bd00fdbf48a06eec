using System;
using System.Collections.Generic;
using System.Linq;
using BrideDor.Messages;
using BrideDor.PritenoService;
using GalaSoft.MvvmLight.Messaging;
using TelroRia.SDK.Model;

namespace BrideDor
{
    /// <summary>
    /// The feature toggles of the signed-in user: the features the server lists in the user's details
    /// (<see cref="AppUserDetails.Features"/>) and the experiments it assigns (<see cref="AppUserDetails.Experiments"/>),
    /// overridden by <see cref="PritenoSettings.FeatureOverrides"/> and <see cref="PritenoSettings.ExperimentOverrides"/>.
    /// After <see cref="Start"/> the toggles are loaded again whenever the details change, and a
    /// <see cref="FeatureStateChangedMessage"/> is sent for each toggle that was switched.
    /// </summary>
    public class FeatureToggleManager
    {
        private static readonly Lazy<FeatureToggleManager> _instance =
            new Lazy<FeatureToggleManager>(() => new FeatureToggleManager(AuthenticationService.Current, PritenoSettings.Instance));

        private readonly AuthenticationService _authService;
        private readonly PritenoSettings _settings;
        private volatile Dictionary<string, bool> _features = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        private volatile Dictionary<string, bool> _experiments = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        private bool _started;

        public FeatureToggleManager(AuthenticationService authService, PritenoSettings settings)
        {
            _authService = authService ?? throw new ArgumentNullException(nameof(authService));
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
        }

        public static FeatureToggleManager Instance => _instance.Value;

        /// <summary>Loads the toggles (this reads the user's details, so call it off the UI thread or early) and follows their changes.</summary>
        public void Start()
        {
            if (_started)
            {
                return;
            }

            _started = true;
            _authService.User.DetailsChanged += (s, e) => Load();
            Load();
        }

        public bool IsFeatureEnabled(string name) => IsEnabled(_settings.FeatureOverrides, _features, name);

        internal bool IsExperimentEnabled(string name) => IsEnabled(_settings.ExperimentOverrides, _experiments, name);

        private static bool IsEnabled(Dictionary<string, bool?> overrides, Dictionary<string, bool> loaded, string name)
        {
            if (overrides != null && overrides.TryGetValue(name, out var value) && value.HasValue)
            {
                return value.Value;
            }

            return loaded.TryGetValue(name, out var enabled) && enabled;
        }

        private void Load()
        {
            var details = _authService.User.Details;
            var features = (details?.Features ?? new List<string>()).Distinct(StringComparer.OrdinalIgnoreCase)
                .ToDictionary(f => f, f => true, StringComparer.OrdinalIgnoreCase);
            var experiments = (details?.Experiments ?? new Dictionary<string, bool?>())
                .ToDictionary(e => e.Key, e => e.Value == true, StringComparer.OrdinalIgnoreCase);

            var old = _features;
            _features = features;
            _experiments = experiments;

            foreach (var name in old.Keys.Union(features.Keys, StringComparer.OrdinalIgnoreCase).ToList())
            {
                if (IsEnabled(null, old, name) != IsEnabled(null, features, name))
                {
                    Messenger.Default.Send(new FeatureStateChangedMessage(name));
                }
            }
        }
    }

    /// <summary>
    /// The experiments the program asks about by name (see <see cref="FeatureToggleManager"/>).
    /// </summary>
    public static class Experiments
    {
        public static bool InspirationAI => FeatureToggleManager.Instance.IsExperimentEnabled(nameof(InspirationAI));
    }
}
