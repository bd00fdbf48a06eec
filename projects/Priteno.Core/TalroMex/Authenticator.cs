using BrideDor.PritenoService;
using TalroMex.Views;

namespace TalroMex
{
    /// <summary>
    /// Signs the user in: shows the welcome window (sign up / log in through the browser) on first run or when nobody is
    /// signed in, and the in-app log-in page when the user asks for the alternative method.
    /// </summary>
    public class Authenticator
    {
        private bool _inProgress;

        public static Authenticator Current { get; } = new Authenticator();

        /// <summary>
        /// Returns whether the user is signed in afterwards, or null when a sign-in is already going on.
        /// </summary>
        public bool? AuthenticateUser(bool showOnboarding)
        {
            var authService = AuthenticationService.Current;
            if (!showOnboarding && authService.IsSignedIn)
            {
                return true;
            }

            if (_inProgress)
            {
                return null;
            }

            _inProgress = true;
            try
            {
                var window = new WelcomeWindow(authService.IsSignedIn, skipFirstPage: !showOnboarding);
                window.ShowDialog();
                if (window.AuthenticationResult == AuthenticationResult.UseAlternativeMethod)
                {
                    new WelcomeView().ShowLoginPage();
                }

                return authService.IsSignedIn;
            }
            finally
            {
                _inProgress = false;
            }
        }
    }
}
