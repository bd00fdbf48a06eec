using System;
using TelroRia.SDK.Model;

namespace BrideDor.PritenoService
{
    /// <summary>
    /// Who is signed in: the session is kept in <see cref="PritenoSettings"/> (SessionId, SessionName) and outlives the program;
    /// <see cref="User"/> holds the user's details, fetched through AuthApi for that session.
    /// </summary>
    public class AuthenticationService
    {
        private static readonly Lazy<AuthenticationService> _current = new Lazy<AuthenticationService>(() => new AuthenticationService(PritenoSettings.Instance));
        private readonly PritenoSettings _settings;

        public AuthenticationService(PritenoSettings settings)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            if (settings.IsSessionSet())
            {
                Session = new UserSession(settings.SessionId.Value, settings.SessionName);
            }

            User = new PritenoUser(this, settings);
        }

        public static AuthenticationService Current => _current.Value;

        /// <summary>The signed-in session, or null.</summary>
        public UserSession Session { get; private set; }

        public PritenoUser User { get; }

        public bool IsSignedIn => Session != null && !Session.IsInvalid;

        public event EventHandler<SignedInEventArgs> SignedIn;

        public event EventHandler SignedOut;

        /// <summary>
        /// Keeps the session the website handed out, with the details of its user, and saves it in the settings.
        /// </summary>
        public void SignIn(long sessionId, string sessionName, AppUserDetails userDetails)
        {
            _settings.SessionId = sessionId;
            _settings.SessionName = sessionName;
            _settings.Save();

            Session = new UserSession(sessionId, sessionName);
            User.SetDetails(userDetails);
            SignedIn?.Invoke(this, new SignedInEventArgs(userDetails));
        }

        /// <summary>
        /// Forgets the session and its user, in memory and in the settings.
        /// </summary>
        public void SignOut()
        {
            _settings.SessionId = null;
            _settings.SessionName = null;
            _settings.Save();

            Session = null;
            User.SetDetails(null);
            SignedOut?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A session of the TelroRia website; invalid once the server has turned it down.
    /// </summary>
    public class UserSession
    {
        public UserSession(long sessionId, string sessionName)
        {
            SessionId = sessionId;
            SessionName = sessionName;
        }

        public long SessionId { get; }

        public string SessionName { get; }

        public bool IsInvalid { get; set; }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(AppUserDetails userDetails)
        {
            UserDetails = userDetails;
        }

        public AppUserDetails UserDetails { get; }
    }
}
