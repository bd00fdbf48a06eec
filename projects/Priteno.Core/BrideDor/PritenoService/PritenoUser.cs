using System;
using System.Linq;
using System.Threading.Tasks;
using BrideDor.Messages;
using CalnoVex;
using GalaSoft.MvvmLight.Messaging;
using MelmeFen.Utils;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace BrideDor.PritenoService
{
    /// <summary>
    /// The signed-in user. <see cref="Details"/> are fetched through AuthApi the first time they are read (callers read them
    /// on a worker thread to have them early); a 401 marks the session invalid and sends a <see cref="LoginRequestedMessage"/>
    /// on the UI thread, where its handlers sign out and open the sign-in window.
    /// </summary>
    public class PritenoUser : MelmeFen.IUser
    {
        private readonly AuthenticationService _authService;
        private readonly PritenoSettings _settings;
        private readonly object _lock = new object();
        private AppUserDetails _details;

        internal PritenoUser(AuthenticationService authService, PritenoSettings settings)
        {
            _authService = authService;
            _settings = settings;
        }

        /// <summary>The user's details, or null when no one is signed in or the server could not be asked.</summary>
        public AppUserDetails Details
        {
            get
            {
                lock (_lock)
                {
                    if (_details == null && _authService.IsSignedIn)
                    {
                        SetDetails(FetchDetails());
                    }

                    return _details;
                }
            }
        }

        /// <summary>Whether the user pays: as the server says; unknown (null) until the details are there.</summary>
        public bool? IsPremium => Details?.IsPremium;

        /// <summary>Whether the server switched the given feature on for the user.</summary>
        /// <summary>Whether the user may change the simple style guide: a paying user.</summary>
        public bool? CanEditSimpleStyleGuide => IsPremium;

        public bool HasFeature(string feature) =>
            Details?.Features?.Any(f => string.Equals(f, feature, StringComparison.OrdinalIgnoreCase)) == true;

        /// <summary>Whether Outlook asks before it sends an email whose tone is angry.</summary>
        public bool BlockSendingAngryEmails => _settings.BlockSendingAngryEmails;

        public Task SetBlockSendingAngryEmailsAsync(bool value)
        {
            return Task.Run(() =>
            {
                _settings.BlockSendingAngryEmails = value;
                _settings.Save();
            });
        }

        /// <summary>Raised when the details were fetched again, set at sign-in or cleared at sign-out.</summary>
        public event EventHandler DetailsChanged;

        /// <summary>Raised when new details change <see cref="IsPremium"/>.</summary>
        public event EventHandler<MelmeFen.IsPremiumChangedEventArgs> IsPremiumChanged;

        /// <summary>Fetches the details again (see <see cref="UserDataHelper.BeginRefresh"/>).</summary>
        internal void Refresh()
        {
            lock (_lock)
            {
                if (_authService.IsSignedIn)
                {
                    SetDetails(FetchDetails() ?? _details);
                }
            }
        }

        internal void SetDetails(AppUserDetails details)
        {
            if (Equals(_details, details))
            {
                return;
            }

            var wasPremium = _details?.IsPremium;
            _details = details;
            DetailsChanged?.Invoke(this, EventArgs.Empty);
            if (wasPremium != details?.IsPremium)
                IsPremiumChanged?.Invoke(this, new MelmeFen.IsPremiumChangedEventArgs(wasPremium, details?.IsPremium));
        }

        private AppUserDetails FetchDetails()
        {
            var session = _authService.Session;
            try
            {
                var sessionInfo = PwaApiFactory.CreateSessionInfo(session.SessionId, session.SessionName);
                return Task.Run(() => PwaApiFactory.AuthApi().GetUserDetailsAsync(sessionInfo)).GetAwaiter().GetResult();
            }
            catch (ApiException e) when (e.ErrorCode == 401)
            {
                session.IsInvalid = true;
                RequestLogin();
            }
            catch (Exception e)
            {
                _ = GlobalExceptionHandler.LogError(e);
            }

            return null;
        }

        private static void RequestLogin()
        {
            TaskRunner.Instance.BeginInvoke(() => Messenger.Default.Send(new LoginRequestedMessage()));
        }
    }
}
