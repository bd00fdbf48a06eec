namespace TalroMex
{
    enum WebAuthenticatorStatus
    {
        ReceivedAuthorizationResponse,
    }
    enum WebAuthenticatorMode
    {
        LogIn,
        SignUp,
    }
}
