/*
 * Public outcome enum; an unset value defaults to NotAuthenticated (0).
 */
namespace TalroMex.Views
{
    public enum AuthenticationResult
    {
        NotAuthenticated,
        UseAlternativeMethod,
        Authenticated
    }
}
