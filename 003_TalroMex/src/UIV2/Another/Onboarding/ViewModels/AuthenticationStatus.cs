/*
 * Public authentication-state enum; an unset value defaults to NotAuthenticating (0).
 */
namespace TalroMex.ViewModels
{
    public enum AuthenticationStatus
    {
        NotAuthenticating,
        AuthenticatingInBrowser,
        AuthenticatingInApp,
        Authenticated,
    }

}
