using System.Net;

namespace BrideDor
{
    /// <summary>
    /// What every host (the Word and Outlook add-ins) sets up first: TLS 1.2 for the calls to the TelroRia API.
    /// </summary>
    public static class CommonInitializer
    {
        public static void Initialize()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }
    }
}
