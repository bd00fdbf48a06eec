/*
 * Two internal enums (no access modifier); members take values from 0, so
 * ReceivedAuthorizationResponse=0, SignedIn=1.
 */
namespace TalroMex
{
    enum WebAuthenticatorStatus
    {
        ReceivedAuthorizationResponse,
        SignedIn,
    }
    enum WebAuthenticatorMode
    {
        LogIn,
        SignUp,
    }
}
