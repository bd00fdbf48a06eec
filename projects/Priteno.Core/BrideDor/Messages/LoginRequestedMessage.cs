namespace BrideDor.Messages
{
    /// <summary>
    /// Sent when the server turned a request down because the session is no longer valid: the app signs the user in again.
    /// </summary>
    public class LoginRequestedMessage
    {
    }
}
