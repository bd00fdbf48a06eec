using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BrideDor.ExtensionMethods;
using BrideDor.Messages;
using BrideDor.PritenoService;
using GalaSoft.MvvmLight.Messaging;
using TelroRia.SDK.Model;

namespace BrideDor
{
    /// <summary>
    /// The feature toggles of the signed-in user: the features the server lists in the user's details
    /// (<see cref="AppUserDetails.Features"/>), overridden by <see cref="PritenoSettings.FeatureOverrides"/>.
    /// After <see cref="Start"/> the toggles are loaded again whenever the details change, and a
    /// <see cref="FeatureStateChangedMessage"/> is sent for each toggle that was switched, on the thread that called
    /// <see cref="Start"/> (the app's UI thread: the recipients set WPF properties).
    /// </summary>
    public class FeatureToggleManager
    {
        private static readonly Lazy<FeatureToggleManager> _instance =
            new Lazy<FeatureToggleManager>(() => new FeatureToggleManager(AuthenticationService.Current, PritenoSettings.Instance));

        private readonly AuthenticationService _authService;
        private readonly PritenoSettings _settings;
        private volatile Dictionary<string, bool> _features = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        private bool _started;
        private SynchronizationContext _context;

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
            _context = SynchronizationContext.Current;
            _authService.User.DetailsChanged += (s, e) => Load();
            Load();
        }

        public bool IsFeatureEnabled(string name) => IsEnabled(_settings.FeatureOverrides, _features, name);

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

            var old = _features;
            _features = features;

            foreach (var name in old.Keys.Union(features.Keys, StringComparer.OrdinalIgnoreCase).ToList())
            {
                if (IsEnabled(null, old, name) != IsEnabled(null, features, name))
                {
                    var message = new FeatureStateChangedMessage(name);
                    _context.PostOrRun(() => Messenger.Default.Send(message));
                }
            }
        }
    }
}
