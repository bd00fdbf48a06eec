/*
 * States raised through IRealtimeApi.OnConnectionStatusChanged for the checking connection.
 */
namespace MelmeFen.Realtime
{
    public enum ConnectionStatus
    {
        Connected,
        SlowConnection,
        Error,
        Unauthorized
    }
}
